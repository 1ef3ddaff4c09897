using System;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Das Protokoll der Wartungsarbeiten an der Datenbank (Tabelle dbwartung: Zeitpunkt, eTyp,
	/// aVersion, aBemerkung), z.B. automatische Korrekturen von Daten.
	/// </summary>
	public static class DBWartung
	{
		/// <summary>Die Art der Wartung (Spalte eTyp).</summary>
		public enum WartungsTyp
		{
			/// <summary>Korrektur von Daten (so schreiben die einmaligen Korrekturen ihre Zeile).</summary>
			Korrektur = 2,
			/// <summary>Behebung eines Fehlers in gespeicherten Definitionen (eigener Wert; 3 schreibt die Inventur-Reparatur).</summary>
			MaskendefinitionsfehlerBehebung = 4
		}

		/// <param name="mitBenutzer">true: Benutzer und Station werden an die Bemerkung angehängt.</param>
		public static void Log(WartungsTyp typ, string bemerkung, bool mitBenutzer)
		{
			User usr = User.Current;
			DB_Connection db = usr.Datenbankverbindung;
			if (mitBenutzer)
				bemerkung += " / Benutzer: " + usr.Username + " / Station: " + Environment.MachineName;
			db.InsertValues("dbwartung",
				new Parameter("Zeitpunkt", db.GetDateTime()),
				new Parameter("eTyp", (int)typ),
				new Parameter("aVersion", usr.Mandant.ZephirVersion),
				new Parameter("aBemerkung", bemerkung ?? ""));
		}
	}
}
