using DatabaseLibrary;

namespace WindowsControlLibrary.Benutzerverwaltung
{
	/// <summary>
	/// Die Tabellen, die Benutzer, Rechte, Einstellungen, Mandant und Sprachen lesen und schreiben,
	/// in ihrer einfachsten Form. Anlegen legt fehlende Tabellen an (bestehende bleiben unberührt).
	/// Spaltennamen wie in Fenvito.Dal.Schema (user, mandant, mandantensprache, sprache, stringkey,
	/// dbverbindungen, profiles, anschrift, land); user.eTyp (Benutzertyp), usereinstellungen und sprachstring
	/// stehen dort nicht und folgen den Abfragen des Programms.
	/// </summary>
	public static class BenutzerSchema
	{
		public static readonly string[] Tabellen = new string[]
		{
			"CREATE TABLE IF NOT EXISTS user (" +
				"UserID INT NOT NULL AUTO_INCREMENT PRIMARY KEY," +
				"AnschriftID INT NOT NULL DEFAULT 0," +
				"BereicheID INT NOT NULL DEFAULT 0," +
				"PersID INT NOT NULL DEFAULT 0," +
				"aUserName VARCHAR(64) NOT NULL," +
				"aUsernummer VARCHAR(32) NOT NULL DEFAULT ''," +
				"aName VARCHAR(64) NOT NULL DEFAULT ''," +
				"aVName VARCHAR(64) NOT NULL DEFAULT ''," +
				"aFunktion VARCHAR(64) NOT NULL DEFAULT ''," +
				"aAbteilung VARCHAR(64) NOT NULL DEFAULT ''," +
				"aVorTel VARCHAR(16) NOT NULL DEFAULT ''," +
				"aTel VARCHAR(32) NOT NULL DEFAULT ''," +
				"aFax VARCHAR(32) NOT NULL DEFAULT ''," +
				"aVorHandy VARCHAR(16) NOT NULL DEFAULT ''," +
				"aHandy VARCHAR(32) NOT NULL DEFAULT ''," +
				"aEmail VARCHAR(255) NOT NULL DEFAULT ''," +
				"dateAngelegt DATETIME NULL," +
				"dateLtzAenderung DATETIME NULL," +
				"bGesperrt TINYINT(1) NOT NULL DEFAULT 0," +
				"CurrentIP VARCHAR(64) NOT NULL DEFAULT ''," +
				"CurrentPort INT NOT NULL DEFAULT 0," +
				"bEingeloggt TINYINT(1) NOT NULL DEFAULT 0," +
				"dateEingeloggt DATETIME NULL," +
				"Rechte_UsrGrpMnd INT NOT NULL DEFAULT 0," +
				"MenuVersID INT NOT NULL DEFAULT 0," +
				"MenuBitArray BLOB NULL," +
				"blobRollenRechte BLOB NULL," +
				"logins INT NOT NULL DEFAULT 0," +
				"eTyp INT NOT NULL DEFAULT 0," +
				"UNIQUE KEY (aUserName))",
			"CREATE TABLE IF NOT EXISTS usereinstellungen (" +
				"UserID INT NOT NULL," +
				"aKlasse VARCHAR(191) NOT NULL," +
				"aSchluessel VARCHAR(191) NOT NULL," +
				"aWert TEXT NULL," +
				"PRIMARY KEY (UserID,aKlasse,aSchluessel))",
			"CREATE TABLE IF NOT EXISTS dbverbindungen (" +
				"ConnID INT NOT NULL AUTO_INCREMENT PRIMARY KEY," +
				"UserID INT NOT NULL DEFAULT 0," +
				"aUserName VARCHAR(64) NOT NULL DEFAULT ''," +
				"ThreadID INT NOT NULL DEFAULT 0," +
				"aIP VARCHAR(64) NOT NULL DEFAULT ''," +
				"aHost VARCHAR(255) NOT NULL DEFAULT ''," +
				"Ticks BIGINT NOT NULL DEFAULT 0," +
				"dateLogin DATETIME NULL," +
				"dateLogout DATETIME NULL," +
				"UID VARCHAR(64) NOT NULL DEFAULT ''," +
				"aComment VARCHAR(255) NOT NULL DEFAULT ''," +
				"MandantenspracheID INT NOT NULL DEFAULT 0)",
			"CREATE TABLE IF NOT EXISTS profiles (" +
				"ProfileID INT NOT NULL AUTO_INCREMENT PRIMARY KEY," +
				"aBezeichnung VARCHAR(255) NOT NULL DEFAULT ''," +
				"bProtected TINYINT(1) NOT NULL DEFAULT 0," +
				"bDefault TINYINT(1) NOT NULL DEFAULT 0," +
				"UserID INT NOT NULL DEFAULT 0," +
				"MandSprachID INT NOT NULL DEFAULT 0," +
				"SearchDelay INT NOT NULL DEFAULT 0)",
			"CREATE TABLE IF NOT EXISTS mandant (" +
				"MandID INT NOT NULL PRIMARY KEY," +
				"aFirm1 VARCHAR(255) NOT NULL DEFAULT ''," +
				"aFirm2 VARCHAR(255) NOT NULL DEFAULT ''," +
				"aFirmenkurzbez VARCHAR(64) NOT NULL DEFAULT ''," +
				"AnschriftID INT NOT NULL DEFAULT 0," +
				"SprachID INT NOT NULL DEFAULT 0," +
				"aVorwahl VARCHAR(32) NOT NULL DEFAULT ''," +
				"aTelefon VARCHAR(64) NOT NULL DEFAULT ''," +
				"aFax VARCHAR(64) NOT NULL DEFAULT ''," +
				"aEmail VARCHAR(255) NOT NULL DEFAULT ''," +
				"aWeb VARCHAR(255) NOT NULL DEFAULT ''," +
				"aUmstID VARCHAR(32) NOT NULL DEFAULT ''," +
				"aSteuerNr VARCHAR(32) NOT NULL DEFAULT ''," +
				"aHandelsregister VARCHAR(255) NOT NULL DEFAULT ''," +
				"bSperre TINYINT(1) NOT NULL DEFAULT 0," +
				"WaehrungID INT NOT NULL DEFAULT 0," +
				"aTransportversicherung VARCHAR(255) NOT NULL DEFAULT ''," +
				"aZephirVersion VARCHAR(32) NOT NULL DEFAULT ''," +
				"BUFANr VARCHAR(16) NOT NULL DEFAULT ''," +
				"BankverbindungenID INT NOT NULL DEFAULT 0," +
				"Einrichtungsstatus INT NOT NULL DEFAULT 0," +
				"fpEnergietarif DECIMAL(18,6) NOT NULL DEFAULT 0," +
				"aGlaeubigerID VARCHAR(64) NOT NULL DEFAULT ''," +
				"eSteuerregelung INT NOT NULL DEFAULT 0," +
				"eUStIDArt INT NOT NULL DEFAULT 0," +
				"eSteuerzahlerTyp INT NOT NULL DEFAULT 0," +
				"bQStGewinnBefreit TINYINT(1) NOT NULL DEFAULT 0," +
				"bQStMwStBefreit TINYINT(1) NOT NULL DEFAULT 0," +
				"bQStGwStBefreit TINYINT(1) NOT NULL DEFAULT 0," +
				"Wirtschaftstaetigkeit INT NOT NULL DEFAULT 0," +
				"TimeOfflineBegin TIME NULL," +
				"TimeOfflineEnd TIME NULL)",
			"CREATE TABLE IF NOT EXISTS sprache (" +
				"glSprachID INT NOT NULL AUTO_INCREMENT PRIMARY KEY," +
				"aSprache VARCHAR(64) NOT NULL DEFAULT ''," +
				"bDefault TINYINT(1) NOT NULL DEFAULT 0," +
				"ISO639_2B CHAR(3) NULL," +
				"csvDefaultCultureNames VARCHAR(255) NOT NULL DEFAULT '')",
			"CREATE TABLE IF NOT EXISTS mandantensprache (" +
				"MandantenspracheID INT NOT NULL AUTO_INCREMENT PRIMARY KEY," +
				"aBezeichnung TEXT NULL," +
				"SprachID INT NOT NULL DEFAULT 0," +
				"Version INT NOT NULL DEFAULT 0," +
				"aCultureName VARCHAR(32) NULL," +
				"ISO639_2B CHAR(3) NULL)",
			"CREATE TABLE IF NOT EXISTS stringkey (" +
				"StringKeyID INT NOT NULL AUTO_INCREMENT PRIMARY KEY," +
				"aKey VARCHAR(255) NOT NULL," +
				"MaxPixelBreite INT NOT NULL DEFAULT 0," +
				"Version INT NOT NULL DEFAULT 0," +
				"hCRC32 BIGINT NOT NULL DEFAULT 0," +
				"KEY (aKey))",
			"CREATE TABLE IF NOT EXISTS sprachstring (" +
				"SprachStringID INT NOT NULL AUTO_INCREMENT PRIMARY KEY," +
				"StringKeyID INT NOT NULL," +
				"MandantenspracheID INT NOT NULL," +
				"aText TEXT NOT NULL," +
				"aTextupdate INT NOT NULL DEFAULT 0," +
				"aComment TEXT NULL," +
				"hCRC32 BIGINT NOT NULL DEFAULT 0," +
				"UNIQUE KEY (StringKeyID,MandantenspracheID))",
			"CREATE TABLE IF NOT EXISTS anschrift (" +
				"AnschriftID INT NOT NULL AUTO_INCREMENT PRIMARY KEY," +
				"BundeslandID INT NOT NULL DEFAULT 0," +
				"LandID INT NOT NULL DEFAULT 0," +
				"aPostfach VARCHAR(64) NOT NULL DEFAULT ''," +
				"aStrasse VARCHAR(255) NOT NULL DEFAULT ''," +
				"aPLZ VARCHAR(16) NOT NULL DEFAULT ''," +
				"aOrt VARCHAR(255) NOT NULL DEFAULT ''," +
				"aBundesland VARCHAR(255) NOT NULL DEFAULT '')",
			"CREATE TABLE IF NOT EXISTS land (" +
				"LandID INT NOT NULL AUTO_INCREMENT PRIMARY KEY," +
				"SprachID INT NOT NULL DEFAULT 0," +
				"aLandname VARCHAR(255) NOT NULL DEFAULT '')"
		};

		/// <summary>
		/// Legt die fehlenden Tabellen in der Datenbank der Verbindung an.
		/// </summary>
		public static void Anlegen(DB_Connection DBConn)
		{
			foreach (string sql in Tabellen)
				DBConn.nonquery(sql);
		}
	}
}
