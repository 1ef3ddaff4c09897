using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace AuswertungModul
{
	/// <summary>
	/// Kennzahl mit Bezeichnung und Beschreibung
	/// </summary>
	public class Kennzahlen
	{
		/// <summary>Objekt zur Datenabfrage</summary>
		public DatabaseLibrary.DB_Connection dbConn;

		/// <summary>Aktuell angemeldetes Benutzerobjekt</summary>
		public Benutzerverwaltung.User user;

		private int kzID;

		/// <summary>Bezeichnung der Kennzahl</summary>
		public string Bezeichnung;

		/// <summary>Detailierte Bezeichnung der Kennzahl</summary>
		public string KZBezeichnung;

		/// <summary>Beschreibung der Kennzahl</summary>
		public string Text;

		/// <summary>DataSet für den Report</summary>
		public static DataSet ds;

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="user">Benutzerobjekt</param>
		/// <param name="kzID">ID der Kennzahl</param>
		public Kennzahlen(Benutzerverwaltung.User user, int kzID)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			this.kzID = kzID;

			
			// The ID is concatenated into the SQL text; as an int it can only contribute digits
			// and a sign.
			using(IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM Kennzahlen " +
				" WHERE KZID = "+this.kzID) )
			{
				// An unknown ID throws instead of leaving an object with null texts, so a
				// constructed instance always carries a loaded record.
				if (!dr.Read()) 
					throw(new ApplicationException(
						Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", kzID)));
				// Only the first matching row is read; further rows with the same KZID are
				// ignored.
				this.KZBezeichnung = dr.GetString("aDetailliert");
				this.Bezeichnung = dr.GetString("aBezeichnung");
				this.Text = dr.GetString("aText");
			}
		}

		/// <summary>
		/// ID der Kennzahl
		/// </summary>
		public int ID
		{
			get {
				return kzID;
			}
		}
	}
}
