using System;
using System.Collections;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Lagerverwaltung
{
	/// <summary>
	/// Die Lagereinstellungen des Mandanten (Tabelle LagerEinrichtung, eine Zeile mit der ID 1):
	/// Standardlagerplatz, Mehrlagerführung, Zuschläge, Preislistennamen.
	/// </summary>
	public class LagerEinrichtung
	{
		private static LagerEinrichtung einrichtung;
		private DB_Connection dbConn;

		decimal gemeinkostenZuschlag;
		decimal gewinnUndRisikoZuschlag;
		decimal lohnkostensatz;
		int zweitWährungID;
		int defaultStücklistenPreislistenID;

		public string[] Preislisten;
		public bool MLFührung;
		public LagerPlatz Standardlager;

		private LagerEinrichtung()
		{
			if (User.Current == null)
				return;

			this.dbConn = User.Current.Datenbankverbindung;
			this.Load();
		}

		/// <summary>
		/// Einmal je Prozess angelegt und von allen Aufrufern geteilt; Reload liest sie neu.
		/// </summary>
		public static LagerEinrichtung GetEinrichtung()
		{
			if (einrichtung == null)
				einrichtung = new LagerEinrichtung();
			return einrichtung;
		}

		public int ID
		{
			get { return 1; }
		}

		public decimal GemeinkostenZuschlag
		{
			get { return this.gemeinkostenZuschlag; }
			set { gemeinkostenZuschlag = value; }
		}

		public decimal GewinnUndRisikoZuschlag
		{
			get { return this.gewinnUndRisikoZuschlag; }
			set { gewinnUndRisikoZuschlag = value; }
		}

		public decimal Lohnkostensatz
		{
			get { return this.lohnkostensatz; }
			set { lohnkostensatz = value; }
		}

		public int ZweitWaehrungID
		{
			get { return this.zweitWährungID; }
			set { zweitWährungID = value; }
		}

		public int DefaultStücklistenPreislistenID
		{
			get { return this.defaultStücklistenPreislistenID; }
			set { defaultStücklistenPreislistenID = value; }
		}

		public void Reload()
		{
			this.Load();
		}

		private void Load()
		{
			int standardlagerID;

			using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM LagerEinrichtung WHERE LagerEinrichtungID=" + this.ID))
			{
				if (!dr.Read())
					throw new ApplicationException(Sprachtools.Translate("Der Datensatz der Einkaufeinrichtung konnte nicht gefunden werden"));

				standardlagerID = dr.GetNullsafeInt("StandardlagerID");
				this.MLFührung = dr.GetBoolean("bMLFuehren");
				this.defaultStücklistenPreislistenID = dr.GetNullsafeInt("DefaultStuecklistenPreislistenID");
				this.zweitWährungID = dr.GetNullsafeInt("ZweitWaehrungID");
				this.gemeinkostenZuschlag = dr.IsDBNull("fpGemeinkostenZuschlag") ? 0m : dr.GetDecimal("fpGemeinkostenZuschlag");
				this.gewinnUndRisikoZuschlag = dr.IsDBNull("fpGewinnUndRisikoZuschlag") ? 0m : dr.GetDecimal("fpGewinnUndRisikoZuschlag");
				this.lohnkostensatz = dr.IsDBNull("fpLohnkostensatz") ? 0m : dr.GetDecimal("fpLohnkostensatz");
			}

			// Die Namen der Preislisten in der Reihenfolge der Tabelle.
			IList allePreislisten = this.dbConn.getSingleColumn("SELECT aBez FROM preisliste");
			this.Preislisten = new string[allePreislisten.Count];
			for (int i = 0; i < this.Preislisten.Length; i++)
				this.Preislisten[i] = Convert.ToString(allePreislisten[i]);

			// Ist der gespeicherte Standardlagerplatz nicht ladbar, gilt der Standardplatz aus der
			// Datenbank.
			try
			{
				this.Standardlager = LagerManager.GetLagerPlatz(standardlagerID);
				if (this.Standardlager == null)
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Lagerplatz konnte nicht gefunden werden!"));
			}
			catch
			{
				this.Standardlager = LagerManager.GetStandardLagerDefaultPlatz_DB();
			}
		}
	}
}
