using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Security;
using System.Windows.Forms;
using CallaTia;
using CallaTia.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Mandanten;

namespace WindowsControlLibrary.Benutzerverwaltung
{
	/// <summary>
	/// Ein Benutzer des Programms. Die Anmeldung (StartSeite.TryLogin) öffnet mit dem ersten
	/// Konstruktor die Verbindung zur Mandantendatenbank und macht den Benutzer zu User.Current (seine
	/// Verbindung und ID zu denen des ConnectionHelper);
	/// der zweite Konstruktor liest einen anderen Benutzer (z.B. einen Bearbeiter) über die
	/// Verbindung eines angemeldeten.
	/// Benutzerdaten und Rechte stehen in der Tabelle user (Spalten wie Fenvito.Dal.Schema): die
	/// Rechte je Rolle in blobRollenRechte, ein Byte je Rolle (Rolle "41" ist Byte 0x41, die Bits
	/// sind RoleAccess), die Verwaltungsrechte (CallaTia.Access) in Rechte_UsrGrpMnd. Die Sprache
	/// kommt aus dem Profil des Benutzers (profiles.MandSprachID), die Einstellungen des Benutzers
	/// stehen in usereinstellungen (siehe lib/Mainproject/schema.sql).
	/// </summary>
	public partial class User : I_User, I_Mandant, DatabaseLibrary.IDatabaseRow
	{
		/// <summary>
		/// Name der Benutzertabelle.
		/// </summary>
		public const string TableName = "user";

		private static User current;

		private readonly DB_Connection dbConn;
		private readonly bool demo;
		private int id;
		private string username = "";
		private string vorname = "";
		private string nachname = "";
		private string email = "";
		private string telefon = "";
		private string fax = "";
		private string vorwahlFestnetz = "";
		private string funktion = "";
		private int persID;
		private int anschriftID;
		private int mandantenspracheID;
		private Benutzertyp benutzertyp = Benutzertyp.Standard;
		private int verbindungsID;
		private DateTime loginTime = DateTime.MinValue;
		private string cultureName;

		private Mandant mandant;
		private Sprache sprache;
		private ISOcode isoCode;
		private byte[] rollenRechte;
		private int verwaltungsRechte;
		private Rechte rechte;
		private UserProfile profile;

		/// <summary>
		/// Meldet einen Benutzer an: öffnet die Verbindung zur Datenbank Mandant, liest den
		/// Benutzer Login, trägt die Verbindung in dbverbindungen ein und setzt User.Current.
		/// </summary>
		public User(string Mandant, string Host, uint Port, string Iface, string Login, string Password)
			: this(Mandant, Host, Port, Iface, Login, Password, false)
		{
		}

		/// <summary>
		/// Wie oben; Demo kennzeichnet eine Anmeldung im Demomodus (Befehlszeile).
		/// </summary>
		public User(string Mandant, string Host, uint Port, string Iface, string Login, string Password, bool Demo)
		{
			if (string.IsNullOrEmpty(Iface))
				Iface = "MySQL_Direct";
			demo = Demo;
			dbConn = new DB_Connection(Iface, Mandant, Host, Port, Login, Password);
			try
			{
				bool gesperrt;
				using (DataReaderEx rd = dbConn.getResultReaderEx(SelectUser + " WHERE aUserName=?", new Parameter("aUserName", Login)))
				{
					if (!rd.Read())
						throw new SecurityException(Sprachtools.Translate("Der Benutzer '{0}' ist im Mandanten '{1}' nicht angelegt.", Login, Mandant));
					Lesen(rd);
					gesperrt = rd.GetNullsafeBoolean("bGesperrt");
				}
				if (gesperrt)
					throw new SecurityException(Sprachtools.Translate("Der Benutzer '{0}' ist gesperrt.", Login));
				mandantenspracheID = ProfilSprache();

				loginTime = dbConn.GetDateTime();
				verbindungsID = dbConn.InsertValues_ID("dbverbindungen",
					new Parameter("UserID", id),
					new Parameter("aUserName", username),
					new Parameter("aHost", Host),
					new Parameter("aIP", IP),
					new Parameter("dateLogin", loginTime),
					new Parameter("MandantenspracheID", mandantenspracheID));
				dbConn.nonquery("UPDATE user SET bEingeloggt=1,dateEingeloggt=?,CurrentPort=?,CurrentIP=? WHERE UserID=?",
					new Parameter("dateEingeloggt", loginTime),
					new Parameter("CurrentPort", verbindungsID),
					new Parameter("CurrentIP", IP),
					new Parameter("UserID", id));
			}
			catch
			{
				dbConn.Close();
				throw;
			}

			current = this;
			DatabaseLibrary.Misc.ConnectionHelper.CurrentDBConnection = dbConn;
			DatabaseLibrary.Misc.ConnectionHelper.CurrentUserID = id;
			ReloadSprache(Sprache.overrideMandSprachID > 0 ? Sprache.overrideMandSprachID : mandantenspracheID);
		}

		/// <summary>
		/// Liest den Benutzer mit der ID über die Verbindung des Benutzers Basis.
		/// </summary>
		public User(User Basis, int ID)
		{
			if (Basis == null)
				throw new ArgumentNullException("Basis");
			dbConn = Basis.dbConn;
			demo = Basis.demo;
			using (DataReaderEx rd = dbConn.getResultReaderEx(SelectUser + " WHERE UserID=?", new Parameter("UserID", ID)))
			{
				if (rd.Read())
					Lesen(rd);
				else
					id = ID;
			}
		}

		private const string SelectUser = "SELECT UserID,aUserName,aVName,aName,aEmail,aVorTel,aTel,aFax,aFunktion,PersID,AnschriftID,eTyp,bGesperrt,Rechte_UsrGrpMnd FROM user";

		private void Lesen(DataReaderEx rd)
		{
			id = rd.GetInt32("UserID");
			username = rd.GetNullsafeString("aUserName") ?? "";
			vorname = rd.GetNullsafeString("aVName") ?? "";
			nachname = rd.GetNullsafeString("aName") ?? "";
			email = rd.GetNullsafeString("aEmail") ?? "";
			vorwahlFestnetz = rd.GetNullsafeString("aVorTel") ?? "";
			telefon = rd.GetNullsafeString("aTel") ?? "";
			fax = rd.GetNullsafeString("aFax") ?? "";
			funktion = rd.GetNullsafeString("aFunktion") ?? "";
			persID = rd.GetNullsafeInt("PersID");
			anschriftID = rd.GetNullsafeInt("AnschriftID");
			benutzertyp = (Benutzertyp)rd.GetNullsafeInt("eTyp");
			verwaltungsRechte = rd.GetNullsafeInt("Rechte_UsrGrpMnd");
		}

		/// <summary>
		/// Die Mandantensprache aus dem Profil des Benutzers (sonst dem Standardprofil); 0 wenn keine.
		/// </summary>
		private int ProfilSprache()
		{
			object ms = dbConn.getScalar("SELECT MandSprachID FROM profiles WHERE UserID=? OR bDefault=1 ORDER BY UserID=? DESC,ProfileID LIMIT 1",
				new Parameter("UserID", id), new Parameter("UserID", id));
			return ms == null ? 0 : Convert.ToInt32(ms, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Liest den Benutzer mit der ID (als Text) über die Verbindung des angemeldeten Benutzers;
		/// null, wenn keiner angemeldet oder die ID keine Zahl ist.
		/// </summary>
		public static User UserLaden(string ID)
		{
			int userID;
			if (current == null || !int.TryParse(ID, NumberStyles.Integer, CultureInfo.InvariantCulture, out userID))
				return null;
			return new User(current, userID);
		}

		// --- Anmeldung ------------------------------------------------------------------------

		/// <summary>
		/// Der angemeldete Benutzer (null vor der Anmeldung).
		/// </summary>
		public static User Current
		{
			get { return current; }
		}

		/// <summary>
		/// Die Verbindung zur Mandantendatenbank, die die Anmeldung geöffnet hat.
		/// </summary>
		public DB_Connection Datenbankverbindung
		{
			get { return dbConn; }
		}

		public string Database
		{
			get { return dbConn != null ? dbConn.Database : ""; }
		}

		public int VerbindungsID
		{
			get { return verbindungsID; }
		}

		public DateTime LoginTime
		{
			get { return loginTime; }
		}

		/// <summary>
		/// Name des Arbeitsplatzrechners.
		/// </summary>
		public string Host
		{
			get { return Environment.MachineName; }
		}

		/// <summary>
		/// Erste IPv4-Adresse des Arbeitsplatzrechners ("" wenn keine).
		/// </summary>
		public string IP
		{
			get
			{
				try
				{
					foreach (System.Net.IPAddress a in System.Net.Dns.GetHostAddresses(Environment.MachineName))
					{
						if (a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && !System.Net.IPAddress.IsLoopback(a))
							return a.ToString();
					}
				}
				catch (Exception)
				{
				}
				return "";
			}
		}

		public bool Demo
		{
			get { return demo; }
		}

		/// <summary>
		/// true, wenn der Mandant gerade im Offline-Zeitfenster ist (siehe Mandant.MandantOffline).
		/// </summary>
		public bool MandantOffline
		{
			get { return Mandant != null && Mandant.MandantOffline; }
		}

		/// <summary>
		/// Meldet den Benutzer ab: trägt die Abmeldung ein und schließt die Verbindung.
		/// </summary>
		public void LogoutEx()
		{
			if (dbConn == null)
				return;
			try
			{
				if (verbindungsID != 0)
				{
					dbConn.nonquery("UPDATE dbverbindungen SET dateLogout=? WHERE ConnID=?",
						new Parameter("dateLogout", dbConn.GetDateTime()), new Parameter("ConnID", verbindungsID));
				}
				dbConn.nonquery("UPDATE user SET bEingeloggt=0,CurrentPort=0 WHERE UserID=?", new Parameter("UserID", id));
			}
			finally
			{
				dbConn.Close();
				if (current == this)
					current = null;
			}
		}

		/// <summary>
		/// Liest Benutzerdaten und Rechte neu aus der Datenbank.
		/// </summary>
		public void Refresh()
		{
			using (DataReaderEx rd = dbConn.getResultReaderEx(SelectUser + " WHERE UserID=?", new Parameter("UserID", id)))
			{
				if (rd.Read())
					Lesen(rd);
			}
			rollenRechte = null;
			rechte = null;
			profile = null;
			StammdatenVerwerfen();
		}

		/// <summary>
		/// Verwirft die nachgeladenen Stammdaten (Anschrift, Konfiguration) nach dem Neuladen.
		/// </summary>
		partial void StammdatenVerwerfen();

		/// <summary>
		/// Speichert die geladene Konfiguration.
		/// </summary>
		partial void KonfigurationSpeichern();

		/// <summary>
		/// Speichert die änderbaren Benutzerdaten (Konfiguration) des Benutzers.
		/// </summary>
		public void Update()
		{
			KonfigurationSpeichern();
		}

		/// <summary>
		/// Die Verbindungen (Prozesse) des Datenbankservers: je Eintrag eine ArrayList mit
		/// Id, User, Host, db, Command, Time, State, Info.
		/// </summary>
		public IList GetProcessList()
		{
			return dbConn.getmore("SHOW PROCESSLIST");
		}

		/// <summary>
		/// true, wenn der Datenbankbenutzer temporäre Tabellen anlegen darf.
		/// </summary>
		public bool GrantsForTempTable()
		{
			try
			{
				using (DataReaderEx rd = dbConn.getResultReaderEx("SHOW GRANTS"))
				{
					while (rd.Read())
					{
						string grant = rd.GetString(0).ToUpperInvariant();
						if (grant.Contains("ALL PRIVILEGES") || grant.Contains("CREATE TEMPORARY TABLES"))
							return true;
					}
				}
			}
			catch (Exception)
			{
			}
			return false;
		}

		// --- Personendaten --------------------------------------------------------------------

		public int ID
		{
			get { return id; }
		}

		public int UserID
		{
			get { return id; }
		}

		public int BenutzerID
		{
			get { return id; }
		}

		/// <summary>
		/// true für die mitgelieferten Verwaltungsbenutzer "boss" und "admin".
		/// </summary>
		public bool DefaultAdminUser
		{
			get
			{
				return string.Equals(username, "boss", StringComparison.OrdinalIgnoreCase)
					|| string.Equals(username, "admin", StringComparison.OrdinalIgnoreCase);
			}
		}

		public string Username
		{
			get { return username; }
		}

		public string Vorname
		{
			get { return vorname; }
		}

		public string Nachname
		{
			get { return nachname; }
		}

		/// <summary>
		/// Vor- und Nachname; ohne beide der Anmeldename.
		/// </summary>
		public string VollName
		{
			get
			{
				string name = (vorname + " " + nachname).Trim();
				return name.Length > 0 ? name : username;
			}
		}

		public string EMail
		{
			get { return email; }
		}

		public string Mail
		{
			get { return email; }
		}

		public string Telefon
		{
			get { return telefon; }
		}

		/// <summary>
		/// Vorwahl des Festnetzes (zu Telefon und Fax, die ohne sie stehen).
		/// </summary>
		public string VorwahlFestnetz
		{
			get { return vorwahlFestnetz; }
		}

		public string Fax
		{
			get { return fax; }
		}

		public string Funktion
		{
			get { return funktion; }
		}

		/// <summary>
		/// Der Personaldatensatz des Benutzers (Personal.PersID), 0 wenn keiner.
		/// </summary>
		public int PersID
		{
			get { return persID; }
		}

		public Benutzertyp Benutzertyp
		{
			get { return benutzertyp; }
		}

		/// <summary>
		/// Name der Benutzertabelle (für SQL der Aufrufer).
		/// </summary>
		public string table
		{
			get { return TableName; }
		}

		public override string ToString()
		{
			return VollName;
		}

		// --- Mandant, Sprache, Profil -------------------------------------------------------

		/// <summary>
		/// Der Mandant der Datenbank, an der der Benutzer angemeldet ist.
		/// </summary>
		public Mandant Mandant
		{
			get
			{
				if (mandant == null && dbConn != null)
					mandant = new Mandant(dbConn);
				return mandant;
			}
		}

		/// <summary>
		/// Die Sprache des Benutzers (Mandantensprache).
		/// </summary>
		public Sprache Sprache
		{
			get
			{
				if (sprache == null)
					sprache = new Sprache(dbConn, mandantenspracheID != 0 ? mandantenspracheID : ProfilSprache());
				return sprache;
			}
		}

		/// <summary>
		/// Der ISO-639-2/B-Code der Benutzersprache (z.B. "ger"), der Schlüssel der mehrsprachigen Texte
		/// (ZJson). Deutsch ist <see cref="ISOcode.GER"/> selbst, sodass ein Vergleich damit greift.
		/// </summary>
		public ISOcode ISO639_2B
		{
			get
			{
				string iso = Sprache.ISO639_2B;
				if (string.IsNullOrWhiteSpace(iso) || string.Equals(iso.Trim(), ISOcode.GER.ToString(), StringComparison.OrdinalIgnoreCase))
					return ISOcode.GER;
				if (isoCode == null || isoCode.ToString() != iso.Trim())
					isoCode = new ISOcode(iso);
				return isoCode;
			}
		}

		/// <summary>
		/// Kulturname der Benutzersprache (z.B. "de-DE").
		/// </summary>
		public string CultureName
		{
			get { return cultureName ?? Sprache.CSVkürzel; }
			set { cultureName = value; }
		}

		/// <summary>
		/// Die Mandantensprache des Benutzers (mandantensprache.MandantenspracheID).
		/// </summary>
		public int CurrentSprachID
		{
			get { return Sprache.ID; }
		}

		/// <summary>
		/// Wechselt die Sprache des Benutzers auf die Mandantensprache MandSprachID und lädt deren Texte.
		/// </summary>
		public void ReloadSprache(int MandSprachID)
		{
			Sprache neu = new Sprache(dbConn, MandSprachID);
			sprache = neu;
			mandantenspracheID = neu.ID;
			cultureName = null;
			if (current == this)
				Sprachtools.BenutzerspracheLaden(neu);
		}

		/// <summary>
		/// Das Oberflächenprofil des Benutzers.
		/// </summary>
		public UserProfile Profile
		{
			get
			{
				if (profile == null)
					profile = new UserProfile(this);
				return profile;
			}
		}

		/// <summary>
		/// Registrierungsschlüssel (unter HKEY_CURRENT_USER) der Einstellungen dieses Arbeitsplatzes.
		/// </summary>
		public string RegistryBasePath
		{
			get { return @"Software\Valnefen\ZEPHIR"; }
		}

		/// <summary>
		/// Versionsnummer des Programms als Zahl (Major*1000000 + Minor*10000 + Build*100 + Revision).
		/// </summary>
		public long ClientVersion
		{
			get
			{
				Version v = typeof(User).Assembly.GetName().Version;
				return v.Major * 1000000L + v.Minor * 10000L + v.Build * 100L + v.Revision;
			}
		}

		/// <summary>
		/// Ordner der Programmdaten des Windows-Benutzers (Cache, ELSTER-Protokolle), mit
		/// abschließendem Trennzeichen; wird bei Bedarf angelegt.
		/// </summary>
		public static string AppDataPath
		{
			get
			{
				string pfad = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Valnefen", "ZEPHIR");
				try
				{
					System.IO.Directory.CreateDirectory(pfad);
				}
				catch (Exception)
				{
				}
				return pfad + System.IO.Path.DirectorySeparatorChar;
			}
		}

		/// <summary>
		/// Bildschirmfläche des Hauptbildschirms (kleine Terminals: Breite bis 240).
		/// </summary>
		public static Rectangle Screen_PrimaryScreen_Bounds
		{
			get { return Screen.PrimaryScreen != null ? Screen.PrimaryScreen.Bounds : Rectangle.Empty; }
		}

		/// <summary>
		/// Datenquelle (ODBC-DSN) für Berichte; leer, solange keine gesetzt ist.
		/// </summary>
		public string DSN { get; set; }

		// --- Rechte ---------------------------------------------------------------------------

		/// <summary>
		/// Die Rechte je Rolle: Byte n gehört zur Rolle mit dem Code n (zweistellig hexadezimal).
		/// </summary>
		private byte[] RollenRechte
		{
			get
			{
				if (rollenRechte == null)
					rollenRechte = dbConn.ReadBlob(TableName, "blobRollenRechte", "UserID", id) ?? new byte[0];
				return rollenRechte;
			}
		}

		/// <summary>
		/// Die Rechte des Benutzers an der Rolle (Code "00" bis "FF") als Bitmaske (RoleAccess),
		/// 0 wenn keine oder der Code keine Rolle ist.
		/// </summary>
		public byte RoleByte(string Rolle)
		{
			int index;
			if (string.IsNullOrEmpty(Rolle) || Rolle.Length > 2
				|| !int.TryParse(Rolle, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out index))
				return 0;
			byte[] rechte = RollenRechte;
			return index < rechte.Length ? rechte[index] : (byte)0;
		}

		/// <summary>
		/// true, wenn der Benutzer alle verlangten Rechte an der Rolle hat (mit RoleAccess.Keine:
		/// wenn er an der Rolle kein Recht hat). Eine leere Rolle schützt nichts.
		/// </summary>
		public bool RolePermission(string Rolle, RoleAccess Zugriff)
		{
			if (string.IsNullOrEmpty(Rolle))
				return true;
			int recht = RoleByte(Rolle);
			// "Keine" fragt, ob der Benutzer an der Rolle gar kein Recht hat.
			if (Zugriff == RoleAccess.None)
				return recht == 0;
			return (recht & (int)Zugriff) == (int)Zugriff;
		}

		/// <summary>
		/// Wie RolePermission, liest die Rechte aber vorher neu aus der Datenbank.
		/// </summary>
		internal bool RolePermissionServer(string Rolle, RoleAccess Zugriff)
		{
			rollenRechte = null;
			return RolePermission(Rolle, Zugriff);
		}

		/// <summary>
		/// Wie RolePermission, wirft aber eine SecurityException, wenn ein Recht fehlt.
		/// </summary>
		public void RolePermissionEx(string Rolle, RoleAccess Zugriff)
		{
			if (Zugriff == RoleAccess.None ? false : !RolePermission(Rolle, Zugriff))
				throw new SecurityException(Sprachtools.Translate("Der Benutzer '{0}' hat nicht das Recht '{1}' für die Rolle '{2}'.", VollName, RechteText(Zugriff), Rolle));
		}

		/// <summary>
		/// Die Rechte als Wörter ("Lesen, Schreiben"); die Aliasnamen von RoleAccess bleiben außen vor.
		/// </summary>
		private static string RechteText(RoleAccess Zugriff)
		{
			List<string> teile = new List<string>();
			if ((Zugriff & RoleAccess.List) != 0)
				teile.Add(Sprachtools.Translate("Liste"));
			if ((Zugriff & RoleAccess.Read) != 0)
				teile.Add(Sprachtools.Translate("Lesen"));
			if ((Zugriff & RoleAccess.Write) != 0)
				teile.Add(Sprachtools.Translate("Schreiben"));
			if ((Zugriff & RoleAccess.NEW) != 0)
				teile.Add(Sprachtools.Translate("Neu"));
			if ((Zugriff & RoleAccess.Delete) != 0)
				teile.Add(Sprachtools.Translate("Löschen"));
			if ((Zugriff & RoleAccess.Execute) != 0)
				teile.Add(Sprachtools.Translate("Ausführen"));
			return string.Join(", ", teile.ToArray());
		}

		/// <summary>
		/// true, wenn der Benutzer alle Rechte an der Rolle hat.
		/// </summary>
		public bool IsInRole_FullAccess(string Rolle)
		{
			return !string.IsNullOrEmpty(Rolle) && RolePermission(Rolle, RoleAccess.FullAccess);
		}

		/// <summary>
		/// true, wenn der Benutzer irgendein Recht an der Rolle hat.
		/// </summary>
		public bool IsInRole(string Rolle)
		{
			return RoleByte(Rolle) != 0;
		}

		/// <summary>
		/// Die Zugriffsrechte (Benutzerverwaltung, Mandantenverwaltung) des Benutzers.
		/// </summary>
		public Rechte Rechte
		{
			get
			{
				if (rechte == null)
					rechte = new Rechte(verwaltungsRechte);
				return rechte;
			}
		}

		// --- Einstellungen des Benutzers -------------------------------------------------------

		private string GetValue(Type Klasse, string Schlüssel)
		{
			return dbConn.gettext("SELECT aWert FROM usereinstellungen WHERE UserID=? AND aKlasse=? AND aSchluessel=?",
				new Parameter("UserID", id),
				new Parameter("aKlasse", KlassenName(Klasse)),
				new Parameter("aSchluessel", Schlüssel ?? ""));
		}

		private void SetValue(Type Klasse, string Schlüssel, string Wert)
		{
			dbConn.nonquery("INSERT INTO usereinstellungen (UserID,aKlasse,aSchluessel,aWert) VALUES (?,?,?,?) ON DUPLICATE KEY UPDATE aWert=VALUES(aWert)",
				new Parameter("UserID", id),
				new Parameter("aKlasse", KlassenName(Klasse)),
				new Parameter("aSchluessel", Schlüssel ?? ""),
				new Parameter("aWert", Wert));
		}

		private static string KlassenName(Type Klasse)
		{
			return Klasse == null ? "" : Klasse.FullName;
		}

		public bool GetBoolValue(Type Klasse, string Schlüssel, bool Vorgabe)
		{
			string wert = GetValue(Klasse, Schlüssel);
			if (wert == null)
				return Vorgabe;
			return wert == "1" || string.Equals(wert, "true", StringComparison.OrdinalIgnoreCase);
		}

		public void SetBoolValue(Type Klasse, string Schlüssel, bool Wert)
		{
			SetValue(Klasse, Schlüssel, Wert ? "1" : "0");
		}

		public int GetIntValue(Type Klasse, string Schlüssel, int Vorgabe)
		{
			int wert;
			return int.TryParse(GetValue(Klasse, Schlüssel), NumberStyles.Integer, CultureInfo.InvariantCulture, out wert) ? wert : Vorgabe;
		}

		public void SetIntValue(Type Klasse, string Schlüssel, int Wert)
		{
			SetValue(Klasse, Schlüssel, Wert.ToString(CultureInfo.InvariantCulture));
		}

		public long GetLongValue(Type Klasse, string Schlüssel, long Vorgabe)
		{
			long wert;
			return long.TryParse(GetValue(Klasse, Schlüssel), NumberStyles.Integer, CultureInfo.InvariantCulture, out wert) ? wert : Vorgabe;
		}

		public void SetLongValue(Type Klasse, string Schlüssel, long Wert)
		{
			SetValue(Klasse, Schlüssel, Wert.ToString(CultureInfo.InvariantCulture));
		}

		public DateTime GetDateValue(Type Klasse, string Schlüssel, DateTime Vorgabe)
		{
			DateTime wert;
			return DateTime.TryParseExact(GetValue(Klasse, Schlüssel), "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out wert) ? wert : Vorgabe;
		}

		public void SetDateValue(Type Klasse, string Schlüssel, DateTime Wert)
		{
			SetValue(Klasse, Schlüssel, Wert.ToString("o", CultureInfo.InvariantCulture));
		}

		public string GetStringValue(Type Klasse, string Schlüssel, string Vorgabe)
		{
			return GetValue(Klasse, Schlüssel) ?? Vorgabe;
		}

		public void SetStringValue(Type Klasse, string Schlüssel, string Wert)
		{
			SetValue(Klasse, Schlüssel, Wert);
		}

		public CheckState GetCheckStateValue(Type Klasse, string Schlüssel, CheckState Vorgabe)
		{
			int wert = GetIntValue(Klasse, Schlüssel, (int)Vorgabe);
			return Enum.IsDefined(typeof(CheckState), wert) ? (CheckState)wert : Vorgabe;
		}

		public void SetCheckStateValue(Type Klasse, string Schlüssel, CheckState Wert)
		{
			SetIntValue(Klasse, Schlüssel, (int)Wert);
		}

		// --- Fensterpositionen ----------------------------------------------------------------

		/// <summary>
		/// Wie GetWindowValuesEx unter dem Namen der Klasse, mit Größe.
		/// </summary>
		public void GetWindowValues(Type Klasse, Form Form, ref bool Merker1, ref bool Merker2, ref bool Merker3)
		{
			GetWindowValuesEx(KlassenName(Klasse), Form, true, ref Merker1, ref Merker2, ref Merker3);
		}

		/// <summary>
		/// Wie SetWindowValuesEx unter dem Namen der Klasse.
		/// </summary>
		public void SetWindowValues(Type Klasse, Form Form, bool Merker1, bool Merker2, bool Merker3)
		{
			SetWindowValuesEx(KlassenName(Klasse), Form, Merker1, Merker2, Merker3);
		}

		private const string FensterKlasse = "$Fenster";

		/// <summary>
		/// Schlüssel, unter dem die Belegmaske je Beleg (dahinter die BelegID) den Schalter "Konditionsartikel"
		/// des Benutzers ablegt (SetBoolValue).
		/// </summary>
		public const string Konditionsartikel = "Konditionsartikel";

		/// <summary>
		/// Stellt Lage, Größe und Zustand des Fensters wieder her, die SetWindowValuesEx unter
		/// dem Namen Fenster gespeichert hat. Größe: auch die Größe übernehmen (sonst nur die Lage).
		/// Die drei Merker geben die mit SetWindowValuesEx gespeicherten Schalter zurück; ohne
		/// gespeicherte Werte bleiben Fenster und Merker unverändert.
		/// </summary>
		public void GetWindowValuesEx(string Fenster, Form Form, bool Größe, ref bool Merker1, ref bool Merker2, ref bool Merker3)
		{
			if (Form == null)
				return;
			string wert = dbConn.gettext("SELECT aWert FROM usereinstellungen WHERE UserID=? AND aKlasse=? AND aSchluessel=?",
				new Parameter("UserID", id), new Parameter("aKlasse", FensterKlasse), new Parameter("aSchluessel", Fenster ?? ""));
			if (string.IsNullOrEmpty(wert))
				return;

			// x;y;Breite;Höhe;Zustand;Merker1;Merker2;Merker3
			string[] teile = wert.Split(';');
			int[] zahlen = new int[teile.Length];
			for (int i = 0; i < teile.Length; i++)
			{
				if (!int.TryParse(teile[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out zahlen[i]))
					return;
			}
			if (zahlen.Length < 8)
				return;

			Rectangle lage = new Rectangle(zahlen[0], zahlen[1], zahlen[2], zahlen[3]);
			bool sichtbar = false;
			foreach (Screen s in Screen.AllScreens)
			{
				if (s.WorkingArea.IntersectsWith(lage))
				{
					sichtbar = true;
					break;
				}
			}
			if (sichtbar)
			{
				Form.StartPosition = FormStartPosition.Manual;
				Form.Location = lage.Location;
				if (Größe && Form.FormBorderStyle != FormBorderStyle.FixedDialog && Form.FormBorderStyle != FormBorderStyle.FixedSingle)
					Form.Size = lage.Size;
			}
			if (Größe && (FormWindowState)zahlen[4] == FormWindowState.Maximized)
				Form.WindowState = FormWindowState.Maximized;

			Merker1 = zahlen[5] != 0;
			Merker2 = zahlen[6] != 0;
			Merker3 = zahlen[7] != 0;
		}

		/// <summary>
		/// Speichert Lage, Größe und Zustand des Fensters unter dem Namen Fenster, dazu drei Schalter.
		/// </summary>
		public void SetWindowValuesEx(string Fenster, Form Form, bool Merker1, bool Merker2, bool Merker3)
		{
			if (Form == null)
				return;
			Rectangle lage = Form.WindowState == FormWindowState.Normal ? Form.Bounds : Form.RestoreBounds;
			FormWindowState zustand = Form.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : Form.WindowState;
			string wert = string.Join(";", new string[] {
				lage.X.ToString(CultureInfo.InvariantCulture),
				lage.Y.ToString(CultureInfo.InvariantCulture),
				lage.Width.ToString(CultureInfo.InvariantCulture),
				lage.Height.ToString(CultureInfo.InvariantCulture),
				((int)zustand).ToString(CultureInfo.InvariantCulture),
				Merker1 ? "1" : "0",
				Merker2 ? "1" : "0",
				Merker3 ? "1" : "0" });
			dbConn.nonquery("INSERT INTO usereinstellungen (UserID,aKlasse,aSchluessel,aWert) VALUES (?,?,?,?) ON DUPLICATE KEY UPDATE aWert=VALUES(aWert)",
				new Parameter("UserID", id), new Parameter("aKlasse", FensterKlasse),
				new Parameter("aSchluessel", Fenster ?? ""), new Parameter("aWert", wert));
		}
	}
}
