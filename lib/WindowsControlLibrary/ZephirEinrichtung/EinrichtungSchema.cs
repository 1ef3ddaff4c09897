using DatabaseLibrary;

namespace WindowsControlLibrary.ZephirEinrichtung
{
	/// <summary>
	/// Die Tabellen, die die allgemeine Einrichtung liest (ZephirEinrichtung, die
	/// Schriftart-Voreinstellungen und die Import-/Exportpfade), in ihrer einfachsten Form.
	/// Anlegen legt fehlende Tabellen an (bestehende bleiben unberührt). Spaltennamen wie in
	/// Fenvito.Dal.Schema und den Abfragen des Programms.
	/// </summary>
	public static class EinrichtungSchema
	{
		public static readonly string[] Tabellen = new string[]
		{
			"CREATE TABLE IF NOT EXISTS zephireinrichtung (" +
				"ZephireinrichtungID INT NOT NULL AUTO_INCREMENT PRIMARY KEY," +
				"MengenangabenNKS INT NOT NULL DEFAULT 2," +
				"MengenAnzeigeMinNKS INT NOT NULL DEFAULT 0," +
				"EinzelpreiseNKS INT NOT NULL DEFAULT 2," +
				"WaehrungsangabenNKS INT NOT NULL DEFAULT 2," +
				"aFernsteuerungsExecutable VARCHAR(255) NOT NULL DEFAULT ''," +
				"UmrechnungsfaktorMengeNKS INT NOT NULL DEFAULT 4," +
				"EtikettendruckerDPI INT NOT NULL DEFAULT 203" +
			")",
			"CREATE TABLE IF NOT EXISTS schriftartvoreinstellungen (" +
				"SchriftartVoreinstellungsTypID INT NOT NULL," +
				"UserID INT NOT NULL DEFAULT 0," +
				"aFontFamily VARCHAR(128) NOT NULL DEFAULT ''," +
				"FontSize DECIMAL(6,2) NOT NULL DEFAULT 10," +
				"SchriftFarbe INT NOT NULL DEFAULT 0," +
				"PRIMARY KEY (SchriftartVoreinstellungsTypID, UserID)" +
			")",
			"CREATE TABLE IF NOT EXISTS importexportpfad (" +
				"ImportExportPfadID INT NOT NULL AUTO_INCREMENT PRIMARY KEY," +
				"ePfadTyp INT NOT NULL DEFAULT 0," +
				"aPfad VARCHAR(255) NOT NULL DEFAULT ''," +
				"aBezeichnung VARCHAR(128) NOT NULL DEFAULT ''" +
			")"
		};

		public static void Anlegen(DB_Connection DBConn)
		{
			foreach (string sql in Tabellen)
				DBConn.nonquery(sql);
		}
	}
}
