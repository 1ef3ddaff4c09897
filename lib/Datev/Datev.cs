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
	public class Datev
	{
		/// <summary>Die Datenart, deren Sätze das Formular sucht.</summary>
		public DatevSchema typ;

		public Datev(DatevSchema typ)
		{
			this.typ = typ;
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
