using System;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Geschäftspartner.ProvisionsgruppenModul
{
	/// <summary>
	/// Ein Abrechnungszeitraum der Vertreterprovision (Tabelle vertreterprovisionberechnungperiode): von
	/// MonatAnfang/JahrAnfang bis MonatEnde/JahrEnde. Der jüngste Zeitraum ist der laufende (die
	/// WaWi-Einrichtung merkt ihn sich als AktBerechnungPeriode), die davor sind abgeschlossen.
	/// </summary>
	public class ProvisionBerechnungPeriode
	{
		private const string Tabelle = "vertreterprovisionberechnungperiode";

		private readonly User user;
		private int id;

		public string Name = "";
		public int MonatAnfang;
		public int JahrAnfang;
		public int MonatEnde;
		public int JahrEnde;

		/// <summary>
		/// Ein neuer Zeitraum; er bekommt seine ID beim ersten Save.
		/// </summary>
		public ProvisionBerechnungPeriode(User user)
		{
			this.user = user;
		}

		/// <summary>
		/// Lädt den Zeitraum mit der ID; gibt es ihn nicht, bleibt er leer (ID 0).
		/// </summary>
		public ProvisionBerechnungPeriode(User user, int id) : this(user)
		{
			using (IDataReaderEx dr = user.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM " + Tabelle + " WHERE provisionberechnungperiodeID=@id", new Parameter("id", id)))
			{
				if (dr.Read())
				{
					this.id = id;
					Name = dr.GetNullsafeString("aBezeichnung");
					MonatAnfang = dr.GetNullsafeInt("MonatAnfang");
					JahrAnfang = dr.GetNullsafeInt("JahrAnfang");
					MonatEnde = dr.GetNullsafeInt("MonatEnde");
					JahrEnde = dr.GetNullsafeInt("JahrEnde");
				}
			}
		}

		public int ID
		{
			get { return id; }
		}

		/// <summary>
		/// Schreibt den Zeitraum; ein neuer wird angelegt und bekommt dabei seine ID.
		/// </summary>
		public void Save()
		{
			Parameter[] werte = new Parameter[] {
				new Parameter("aBezeichnung", Name ?? ""),
				new Parameter("MonatAnfang", MonatAnfang),
				new Parameter("JahrAnfang", JahrAnfang),
				new Parameter("MonatEnde", MonatEnde),
				new Parameter("JahrEnde", JahrEnde) };
			DB_Connection dbConn = user.Datenbankverbindung;
			if (id > 0)
				dbConn.UpdateValues(Tabelle, "provisionberechnungperiodeID=" + id, werte);
			else
				id = dbConn.InsertValues_ID(Tabelle, werte);
		}

		/// <summary>
		/// Die ID des letzten abgeschlossenen Zeitraums: der zweitjüngste nach Ende (der jüngste ist
		/// der laufende); 0, wenn es keinen gibt.
		/// </summary>
		public static int LetztePeriodeID()
		{
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT provisionberechnungperiodeID FROM " + Tabelle + " ORDER BY JahrEnde DESC, MonatEnde DESC LIMIT 1,1"))
			{
				return dr.Read() ? dr.GetNullsafeInt("provisionberechnungperiodeID") : 0;
			}
		}

		/// <summary>
		/// Der Name des letzten abgeschlossenen Zeitraums (für Rückfragen); leer, wenn es keinen gibt.
		/// </summary>
		public static string LetztePeriode()
		{
			int letzteID = LetztePeriodeID();
			return letzteID > 0 ? new ProvisionBerechnungPeriode(User.Current, letzteID).ToString() : "";
		}

		/// <summary>
		/// Der Name, sonst der Zeitraum als "M/JJJJ - M/JJJJ".
		/// </summary>
		public override string ToString()
		{
			if (!string.IsNullOrEmpty(Name))
				return Name;
			return MonatAnfang + "/" + JahrAnfang + " - " + MonatEnde + "/" + JahrEnde;
		}
	}
}
