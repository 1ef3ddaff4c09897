using System;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Pakete
{
	/// <summary>
	/// Eine Verladung als Datensatz (Tabelle verladung): Nummer im Jahr, Beschreibung, Kunde, Frachtführer- und
	/// Sendungsnummer, geliefert/gedruckt; bearbeitet wird sie nach QueryEditmode (Zeilensperre), Speichern schreibt sie.
	/// </summary>
	public partial class Verladung
	{
		private int id;
		private DataRowLocker locker;

		public int ID { get { return id; } }
		public int Nummer;
		public int Jahr;
		public int KundeID;
		public string Beschreibung = "";
		public string Frachtführernummer = "";
		public string Sendungsnummer = "";
		public bool Geliefert;
		public bool Gedruckt;
		public bool Archiv;

		/// <summary>Eine neue Verladung des laufenden Jahres mit der nächsten freien Nummer.</summary>
		public Verladung()
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			Jahr = db.GetDate().Year;
			Nummer = Convert.ToInt32(db.getScalar("SELECT IFNULL(MAX(nummer),0)+1 FROM verladung WHERE jahr=@jahr", new Parameter("jahr", Jahr)));
		}

		/// <summary>Liest die Verladung VerladungID.</summary>
		public Verladung(int VerladungID)
		{
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM verladung WHERE verladungid=@id", new Parameter("id", VerladungID)))
			{
				if (!dr.Read())
					throw new ArgumentException(Sprachtools.Translate("Die Verladung existiert nicht mehr."));
				id = VerladungID;
				Nummer = dr.GetNullsafeInt("nummer");
				Jahr = dr.GetNullsafeInt("jahr");
				KundeID = dr.GetNullsafeInt("kundeid");
				Beschreibung = dr.IsDBNull("abeschreibung") ? "" : dr.GetString("abeschreibung");
				Frachtführernummer = dr.IsDBNull("afrachtfnr") ? "" : dr.GetString("afrachtfnr");
				Sendungsnummer = dr.IsDBNull("sendungsnummer") ? "" : dr.GetString("sendungsnummer");
				Geliefert = !dr.IsDBNull("bgeliefert") && Convert.ToBoolean(dr.GetValue("bgeliefert"));
				Gedruckt = !dr.IsDBNull("bgedruckt") && Convert.ToBoolean(dr.GetValue("bgedruckt"));
				Archiv = !dr.IsDBNull("barchiv") && Convert.ToBoolean(dr.GetValue("barchiv"));
			}
		}

		public bool IsNew { get { return id == 0; } }

		/// <summary>true, solange die Verladung bearbeitet werden darf (neu oder gesperrt).</summary>
		public bool Editiermodus { get { return IsNew || (locker != null && locker.Editiermodus); } }

		/// <summary>Sperrt die Verladung für diesen Benutzer; wirft, wenn ein anderer sie bearbeitet.</summary>
		public bool QueryEditmode()
		{
			if (IsNew)
				return true;
			if (locker == null)
				locker = new DataRowLocker(User.Current, "verladung", "verladungid", id);
			return locker.QueryEditmode();
		}

		/// <summary>Gibt die Sperre wieder frei.</summary>
		public void LeaveEditmode()
		{
			if (locker != null && locker.Editiermodus)
				locker.LeaveEditmode();
		}

		/// <summary>Schreibt die Verladung (neu: legt sie an).</summary>
		public void Speichern()
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			Parameter[] werte = {
				new Parameter("nummer", Nummer), new Parameter("jahr", Jahr), new Parameter("kundeid", KundeID),
				new Parameter("abeschreibung", Beschreibung ?? ""), new Parameter("afrachtfnr", Frachtführernummer ?? ""),
				new Parameter("sendungsnummer", Sendungsnummer ?? ""), new Parameter("bgeliefert", Geliefert),
				new Parameter("bgedruckt", Gedruckt), new Parameter("barchiv", Archiv), new Parameter("dtgeaendert", db.GetDate())
			};
			if (IsNew)
				id = db.InsertValues_ID("verladung", werte);
			else
				db.UpdateValues("verladung", "verladungid=" + id, werte);
		}

		public override string ToString()
		{
			return Nummer + "/" + Jahr + (Beschreibung.Length > 0 ? " " + Beschreibung : "");
		}
	}

	/// <summary>
	/// Die Lagerbuchungen der Packmittel einer Verladung: eine Lagerbewegung eines Packmittels (lagerbewegung.PackmittelID)
	/// gehört zu ihrer Entnahme (packmittellagerentnahme) und damit zu deren Verladung.
	/// </summary>
	public static partial class PackmittelLagerverwaltung
	{
		/// <summary>Die Verladung der Lagerbewegung LagerbewegungID, 0 wenn sie keine hat.</summary>
		public static int GetVerladungID(int LagerbewegungID)
		{
			object id = User.Current.Datenbankverbindung.getScalar(
				"SELECT p.verladungid FROM lagerbewegung lb JOIN packmittellagerentnahme p ON p.packmittellagerentnahmeid=lb.PackmittelID WHERE lb.LagerbewegungID=@id",
				new Parameter("id", LagerbewegungID));
			return id == null || id == DBNull.Value ? 0 : Convert.ToInt32(id);
		}
	}
}
