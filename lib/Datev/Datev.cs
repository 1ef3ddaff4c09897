using System;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Datev
{
	/// <summary>
	/// Die DATEV-Auslagerung einer Datenart (Debitoren/Kreditoren, Kontenbeschriftungen,
	/// Buchungsstapel): die Dienste "DATEV zurücksetzen" des Hauptfensters und das DATEV-Formular
	/// halten sie im Feld datev.
	/// </summary>
	public partial class Datev
	{
		/// <summary>Die Datenart, deren Sätze das Formular sucht.</summary>
		public DatevSchema typ;

		public Datev(DatevSchema typ)
		{
			this.typ = typ;
		}

		/// <summary>
		/// Datei > Dienste > Belegnummernpool zurücksetzen: nimmt die Rechnungs- und Gutschriftsnummern,
		/// die gelöschte Belege ab dem Datum (ohne Datum: alle) in den Pool zurückgegeben haben, wieder
		/// heraus, so dass neue Belege fortlaufend weiter nummeriert werden.
		/// </summary>
		public static void RechnungsnummerAktualisierung(string datumvon)
		{
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			if (string.IsNullOrEmpty(datumvon))
				dbConn.nonquery("DELETE FROM belegnummern_pool");
			else
				dbConn.nonquery("DELETE FROM belegnummern_pool WHERE DateAusgang>=@Datum", new Parameter("Datum", datumvon));
		}

		/// <summary>
		/// Löscht die zwischengespeicherten DATEV-Sätze der Datenart und kennzeichnet ihre Quellen
		/// (Kunden, Sachkonten, Buchungen und Einkaufsbelege) als nicht ausgelagert, so dass der
		/// nächste Export sie wieder aufnimmt.
		/// </summary>
		public void Reset(DatevSchema schema)
		{
			DB_Connection dbConn = User.Current.Datenbankverbindung;
			dbConn.BeginTransaction();
			try
			{
				if (schema == DatevSchema.Bewegungsdaten)
				{
					dbConn.nonquery("DELETE FROM datevbewegungsdaten");
					dbConn.nonquery("UPDATE buchung SET bDatevAusgelagert=0");
					dbConn.nonquery("UPDATE buchungsvorgang SET bDatevAusgelagert=0");
					dbConn.nonquery("UPDATE einkaufbeleg SET bDatevAusgelagert=0");
				}
				else
				{
					dbConn.nonquery("DELETE FROM datevstammdaten WHERE eDatenTyp=@Typ", new Parameter("Typ", schema.ID));
					if (schema == DatevSchema.StammKonten)
						dbConn.nonquery("UPDATE sachkonto SET bDatevAusgelagert=0");
					else
						dbConn.nonquery("UPDATE kunden SET bDatevAusgelagert=0");
				}
				dbConn.Commit();
			}
			catch (Exception)
			{
				dbConn.Rollback();
				throw;
			}
		}
	}
}
