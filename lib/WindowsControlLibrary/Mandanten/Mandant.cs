using System;
using System.Globalization;
using System.Text;
using CallaTia.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.Mandanten
{
	/// <summary>
	/// Der Mandant (die Firma) einer Mandantendatenbank: die eine Zeile der Tabelle mandant.
	/// </summary>
	public partial class Mandant : I_Mandant
	{
		/// <summary>
		/// Einrichtungsschritte, die beim Mandanten noch offen sind (Bits in mandant.Einrichtungsstatus).
		/// </summary>
		public enum EinrichtungsstatusEnum
		{
			OK = 0
		}

		/// <summary>
		/// Erreichbarkeit des Mandanten.
		/// </summary>
		public enum EMandantStatus
		{
			Online = 0,
			Offline = 1
		}

		/// <summary>
		/// Der Einrichtungsstatus: die Bits der offenen Einrichtungsschritte (als int zu lesen und
		/// zu setzen, 0 = EinrichtungsstatusEnum.OK), dazu die Erreichbarkeit des Mandanten zum
		/// Zeitpunkt der Abfrage (Vergleich mit EMandantStatus).
		/// </summary>
		public struct Status : IEquatable<Status>
		{
			private readonly int bits;
			private readonly EMandantStatus erreichbarkeit;

			public Status(int Bits, EMandantStatus Erreichbarkeit)
			{
				bits = Bits;
				erreichbarkeit = Erreichbarkeit;
			}

			public static implicit operator int(Status Wert)
			{
				return Wert.bits;
			}

			public static implicit operator Status(int Bits)
			{
				return new Status(Bits, EMandantStatus.Online);
			}

			public static bool operator ==(Status Wert, EinrichtungsstatusEnum Einrichtung)
			{
				return Wert.bits == (int)Einrichtung;
			}

			public static bool operator !=(Status Wert, EinrichtungsstatusEnum Einrichtung)
			{
				return Wert.bits != (int)Einrichtung;
			}

			public static bool operator ==(Status Wert, EMandantStatus Erreichbarkeit)
			{
				return Wert.erreichbarkeit == Erreichbarkeit;
			}

			public static bool operator !=(Status Wert, EMandantStatus Erreichbarkeit)
			{
				return Wert.erreichbarkeit != Erreichbarkeit;
			}

			public bool Equals(Status Anderer)
			{
				return bits == Anderer.bits && erreichbarkeit == Anderer.erreichbarkeit;
			}

			public override bool Equals(object obj)
			{
				return obj is Status && Equals((Status)obj);
			}

			public override int GetHashCode()
			{
				return bits ^ ((int)erreichbarkeit << 24);
			}

			public override string ToString()
			{
				return bits.ToString(CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// Format der Programmversion: Major.Minor.Build (Build zweistellig).
		/// </summary>
		public const string VersionFormatString = "{0}.{1}.{2:D2}";

		private readonly DB_Connection dbConn;

		private int id;
		private string firma1 = "";
		private string firma2 = "";
		private string firmenkurzbez = "";
		private int anschriftID;
		private int sprachID;
		private string vorwahl = "";
		private string telefon = "";
		private string fax = "";
		private string email = "";
		private string homepage = "";
		private string ustID = "";
		private string steuerNr = "";
		private string handelsregister = "";
		private bool sperre;
		private int währungID;
		private string transportversicherung = "";
		private string zephirVersion = "";
		private string bufaNr = "";
		private int bankverbindungenID;
		private int einrichtungsstatus;
		private decimal energieTarif;
		private string gläubigerID = "";
		private int eSteuerregelung;
		private int eUStIDArt;
		private int eSteuerzahlerTyp;
		private bool qStGewinnBefreit;
		private bool qStMwStBefreit;
		private bool qStGwStBefreit;
		private int wirtschaftstätigkeit;
		private TimeSpan offlineBeginn;
		private TimeSpan offlineEnde;
		private int mandantenspracheID;

		private int landID;
		private int bundeslandID;

		/// <summary>
		/// Liest den Mandanten der Datenbank, mit der die Verbindung besteht.
		/// </summary>
		public Mandant(DB_Connection DBConn)
		{
			if (DBConn == null)
				throw new ArgumentNullException("DBConn");
			dbConn = DBConn;
			Laden();
		}

		private void Laden()
		{
			using (DataReaderEx rd = dbConn.getResultReaderEx(
				"SELECT MandID,aFirm1,aFirm2,aFirmenkurzbez,m.AnschriftID,SprachID,aVorwahl,aTelefon,aFax,aEmail,aWeb," +
				"aUmstID,aSteuerNr,aHandelsregister,bSperre,WaehrungID,aTransportversicherung,aZephirVersion,BUFANr," +
				"BankverbindungenID,Einrichtungsstatus,fpEnergietarif,aGlaeubigerID,eSteuerregelung,eUStIDArt,eSteuerzahlerTyp," +
				"bQStGewinnBefreit,bQStMwStBefreit,bQStGwStBefreit,Wirtschaftstaetigkeit,TimeOfflineBegin,TimeOfflineEnd," +
				"a.LandID,a.BundeslandID FROM mandant m LEFT JOIN anschrift a ON a.AnschriftID=m.AnschriftID ORDER BY MandID LIMIT 1"))
			{
				if (!rd.Read())
					throw new InvalidOperationException(Globalization.Sprachtools.Translate("In der Datenbank '{0}' ist kein Mandant eingetragen.", dbConn.Database));
				id = rd.GetInt32("MandID");
				firma1 = rd.GetNullsafeString("aFirm1") ?? "";
				firma2 = rd.GetNullsafeString("aFirm2") ?? "";
				firmenkurzbez = rd.GetNullsafeString("aFirmenkurzbez") ?? "";
				anschriftID = rd.GetNullsafeInt("AnschriftID");
				sprachID = rd.GetNullsafeInt("SprachID");
				vorwahl = rd.GetNullsafeString("aVorwahl") ?? "";
				telefon = rd.GetNullsafeString("aTelefon") ?? "";
				fax = rd.GetNullsafeString("aFax") ?? "";
				email = rd.GetNullsafeString("aEmail") ?? "";
				homepage = rd.GetNullsafeString("aWeb") ?? "";
				ustID = rd.GetNullsafeString("aUmstID") ?? "";
				steuerNr = rd.GetNullsafeString("aSteuerNr") ?? "";
				handelsregister = rd.GetNullsafeString("aHandelsregister") ?? "";
				sperre = rd.GetNullsafeBoolean("bSperre");
				währungID = rd.GetNullsafeInt("WaehrungID");
				transportversicherung = rd.GetNullsafeString("aTransportversicherung") ?? "";
				zephirVersion = rd.GetNullsafeString("aZephirVersion") ?? "";
				bufaNr = rd.GetNullsafeString("BUFANr") ?? "";
				bankverbindungenID = rd.GetNullsafeInt("BankverbindungenID");
				einrichtungsstatus = rd.GetNullsafeInt("Einrichtungsstatus");
				energieTarif = rd.GetNullsafeDecimal("fpEnergietarif");
				gläubigerID = rd.GetNullsafeString("aGlaeubigerID") ?? "";
				eSteuerregelung = rd.GetNullsafeInt("eSteuerregelung");
				eUStIDArt = rd.GetNullsafeInt("eUStIDArt");
				eSteuerzahlerTyp = rd.GetNullsafeInt("eSteuerzahlerTyp");
				qStGewinnBefreit = rd.GetNullsafeBoolean("bQStGewinnBefreit");
				qStMwStBefreit = rd.GetNullsafeBoolean("bQStMwStBefreit");
				qStGwStBefreit = rd.GetNullsafeBoolean("bQStGwStBefreit");
				wirtschaftstätigkeit = rd.GetNullsafeInt("Wirtschaftstaetigkeit");
				offlineBeginn = Uhrzeit(rd.GetValue(rd.GetOrdinal("TimeOfflineBegin")));
				offlineEnde = Uhrzeit(rd.GetValue(rd.GetOrdinal("TimeOfflineEnd")));
				landID = rd.GetNullsafeInt("LandID");
				bundeslandID = rd.GetNullsafeInt("BundeslandID");
			}

			object msID = dbConn.getScalar("SELECT MandantenspracheID FROM mandantensprache WHERE SprachID=? ORDER BY MandantenspracheID LIMIT 1",
				new Parameter("SprachID", sprachID));
			mandantenspracheID = msID == null ? 1 : Convert.ToInt32(msID, CultureInfo.InvariantCulture);
			StammdatenVerwerfen();
		}

		/// <summary>
		/// Verwirft die nachgeladenen Stammdaten (Anschrift, Bankverbindungen) nach dem Neuladen.
		/// </summary>
		partial void StammdatenVerwerfen();

		/// <summary>
		/// Übernimmt vor dem Speichern die IDs der gesetzten Anschrift und Bankverbindungen.
		/// </summary>
		partial void StammdatenÜbernehmen();

		/// <summary>
		/// Speichert die änderbaren Werte des Mandanten (Firmendaten, Steuernummern, Sperre,
		/// Einrichtungsstatus, Anschrift, Bankverbindungen; beide schreibt der Aufrufer vorher selbst).
		/// </summary>
		public void Save()
		{
			StammdatenÜbernehmen();
			dbConn.UpdateValues("mandant", "MandID=" + id.ToString(CultureInfo.InvariantCulture),
				new Parameter("aFirm1", firma1),
				new Parameter("aFirm2", firma2),
				new Parameter("aFirmenkurzbez", firmenkurzbez),
				new Parameter("aVorwahl", vorwahl),
				new Parameter("aTelefon", telefon),
				new Parameter("aFax", fax),
				new Parameter("aEmail", email),
				new Parameter("aWeb", homepage),
				new Parameter("aUmstID", ustID),
				new Parameter("aSteuerNr", steuerNr),
				new Parameter("aHandelsregister", handelsregister),
				new Parameter("aTransportversicherung", transportversicherung),
				new Parameter("aGlaeubigerID", gläubigerID),
				new Parameter("BUFANr", bufaNr),
				new Parameter("bSperre", sperre),
				new Parameter("Einrichtungsstatus", einrichtungsstatus),
				new Parameter("BankverbindungenID", bankverbindungenID),
				new Parameter("AnschriftID", anschriftID));
		}

		/// <summary>
		/// Liest den Mandanten neu aus der Datenbank (verwirft nicht gespeicherte Änderungen).
		/// </summary>
		public void Refresh()
		{
			Laden();
		}

		// --- Kennung ---------------------------------------------------------------------------

		public int ID
		{
			get { return id; }
		}

		public int MandantNr
		{
			get { return id; }
		}

		/// <summary>
		/// Name der Mandantendatenbank.
		/// </summary>
		public string Datenbank
		{
			get { return dbConn.Database; }
		}

		// --- Firma -----------------------------------------------------------------------------

		public string Firma1
		{
			get { return firma1; }
			set { firma1 = value ?? ""; }
		}

		public string Firma2
		{
			get { return firma2; }
			set { firma2 = value ?? ""; }
		}

		/// <summary>
		/// Beide Firmenzeilen, durch Leerzeichen getrennt.
		/// </summary>
		public string Firma
		{
			get { return (firma1 + " " + firma2).Trim(); }
		}

		/// <summary>
		/// Name des Mandanten für Ausgaben (wie Firma).
		/// </summary>
		public string Bezeichnung
		{
			get { return Firma; }
		}

		public string Firmenkurzbez
		{
			get { return firmenkurzbez; }
			set { firmenkurzbez = value ?? ""; }
		}

		public int AnschriftID
		{
			get { return anschriftID; }
		}

		/// <summary>
		/// Land der Anschrift des Mandanten.
		/// </summary>
		public int LandID
		{
			get { return landID; }
		}

		public int DefaultLandID
		{
			get { return landID; }
		}

		/// <summary>
		/// Bundesland der Anschrift des Mandanten (für Feiertage).
		/// </summary>
		public int DefaultBundID
		{
			get { return bundeslandID; }
		}

		public string Vorwahl
		{
			get { return vorwahl; }
			set { vorwahl = value ?? ""; }
		}

		public string Telefon
		{
			get { return telefon; }
			set { telefon = value ?? ""; }
		}

		public string Fax
		{
			get { return fax; }
			set { fax = value ?? ""; }
		}

		public string Email
		{
			get { return email; }
			set { email = value ?? ""; }
		}

		public string Homepage
		{
			get { return homepage; }
			set { homepage = value ?? ""; }
		}

		public string Handelsregister
		{
			get { return handelsregister; }
			set { handelsregister = value ?? ""; }
		}

		public string Transportversicherung
		{
			get { return transportversicherung; }
			set { transportversicherung = value ?? ""; }
		}

		/// <summary>
		/// Gläubiger-Identifikationsnummer für SEPA-Lastschriften.
		/// </summary>
		public string GläubigerID
		{
			get { return gläubigerID; }
			set { gläubigerID = value ?? ""; }
		}

		// --- Sprache, Währung ----------------------------------------------------------------

		/// <summary>
		/// Sprache des Mandanten (sprache.glSprachID).
		/// </summary>
		public int SprachID
		{
			get { return sprachID; }
		}

		/// <summary>
		/// Mandantensprache (mandantensprache.MandantenspracheID) zur Sprache des Mandanten.
		/// </summary>
		public int MandantenspracheID
		{
			get { return mandantenspracheID; }
		}

		public int WährungID
		{
			get { return währungID; }
		}

		// --- Steuern ---------------------------------------------------------------------------

		/// <summary>
		/// Umsatzsteuer-Identifikationsnummer.
		/// </summary>
		public string UST_ID
		{
			get { return ustID; }
			set { ustID = value ?? ""; }
		}

		/// <summary>
		/// Umsatzsteuer-Identifikationsnummer nur aus Buchstaben und Ziffern.
		/// </summary>
		public string UST_ID_OhneSonderzeichen
		{
			get
			{
				StringBuilder sb = new StringBuilder(ustID.Length);
				foreach (char c in ustID)
				{
					if (char.IsLetterOrDigit(c))
						sb.Append(c);
				}
				return sb.ToString();
			}
		}

		public string SteuerNr
		{
			get { return steuerNr; }
			set { steuerNr = value ?? ""; }
		}

		/// <summary>
		/// Bundesfinanzamtsnummer.
		/// </summary>
		public string BUFA_Nr
		{
			get { return bufaNr; }
			set { bufaNr = value ?? ""; }
		}

		/// <summary>
		/// Steuernummer für elektronische Rechnungen: die USt-ID ohne Sonderzeichen.
		/// </summary>
		public string USTElektronischeRechnung
		{
			get { return UST_ID_OhneSonderzeichen; }
		}

		public bool QStGewinnBefreit
		{
			get { return qStGewinnBefreit; }
		}

		public bool QStMwStBefreit
		{
			get { return qStMwStBefreit; }
		}

		public bool QStGwStBefreit
		{
			get { return qStGwStBefreit; }
		}

		public int Wirtschaftstätigkeit
		{
			get { return wirtschaftstätigkeit; }
		}

		/// <summary>
		/// Strompreis je kWh für die Kostenrechnung.
		/// </summary>
		public decimal EnergieTarif
		{
			get { return energieTarif; }
		}

		// --- Zustand ---------------------------------------------------------------------------

		/// <summary>
		/// Sperre des Mandanten (z.B. während eines Konsistenzchecks); wird sofort gespeichert.
		/// </summary>
		public bool Sperre
		{
			get { return sperre; }
			set
			{
				dbConn.UpdateValues("mandant", "MandID=" + id.ToString(CultureInfo.InvariantCulture), new Parameter("bSperre", value));
				sperre = value;
			}
		}

		/// <summary>
		/// Offene Einrichtungsschritte als Bits (0: eingerichtet), dazu die Erreichbarkeit (siehe Status).
		/// </summary>
		public Status Einrichtungsstatus
		{
			get { return new Status(einrichtungsstatus, MandantOffline ? EMandantStatus.Offline : EMandantStatus.Online); }
			set { einrichtungsstatus = value; }
		}

		/// <summary>
		/// Liest das Offline-Zeitfenster des Mandanten neu.
		/// </summary>
		public void Refresh_Offline_Timespan()
		{
			using (DataReaderEx rd = dbConn.getResultReaderEx("SELECT TimeOfflineBegin,TimeOfflineEnd FROM mandant WHERE MandID=?", new Parameter("MandID", id)))
			{
				if (rd.Read())
				{
					offlineBeginn = Uhrzeit(rd.GetValue(rd.GetOrdinal("TimeOfflineBegin")));
					offlineEnde = Uhrzeit(rd.GetValue(rd.GetOrdinal("TimeOfflineEnd")));
				}
			}
		}

		/// <summary>
		/// Uhrzeit aus einer TIME- oder DATETIME-Spalte; NULL ist 0:00.
		/// </summary>
		private static TimeSpan Uhrzeit(object Wert)
		{
			if (Wert is TimeSpan)
				return (TimeSpan)Wert;
			if (Wert is DateTime)
				return ((DateTime)Wert).TimeOfDay;
			return TimeSpan.Zero;
		}

		/// <summary>
		/// true, wenn die Uhrzeit des Servers im Offline-Zeitfenster des Mandanten liegt
		/// (z.B. während der Datensicherung). Ohne Zeitfenster nie.
		/// </summary>
		public bool MandantOffline
		{
			get
			{
				if (offlineBeginn == offlineEnde)
					return false;
				TimeSpan jetzt = dbConn.GetDateTime().TimeOfDay;
				if (offlineBeginn < offlineEnde)
					return jetzt >= offlineBeginn && jetzt < offlineEnde;
				return jetzt >= offlineBeginn || jetzt < offlineEnde;
			}
		}

		// --- Version ---------------------------------------------------------------------------

		/// <summary>
		/// Version der Datenbank (mandant.aZephirVersion) ohne Revision: Major.Minor.Build.
		/// </summary>
		public string ZephirVersion
		{
			get
			{
				string[] teile = zephirVersion.Split('.');
				return teile.Length > 3 ? string.Join(".", teile, 0, 3) : zephirVersion;
			}
		}

		/// <summary>
		/// Version der Datenbank mit Revision, wie gespeichert.
		/// </summary>
		public string ZephirFullVersion
		{
			get { return zephirVersion; }
		}

		public string FenvitoVersion
		{
			get { return ZephirVersion; }
		}

		/// <summary>
		/// Eine Version "Major.Minor.Build[.Revision]" als Zahl Major*1000000 + Minor*10000 +
		/// Build*100 (+ Revision, wenn MitRevision); 0, wenn sie nicht lesbar ist.
		/// </summary>
		public static long ZephirVersionAsLong(string Version, bool MitRevision)
		{
			if (string.IsNullOrEmpty(Version))
				return 0;
			string[] teile = Version.Split('.');
			if (teile.Length < 3)
				return 0;
			long major, minor, build, revision = 0;
			if (!long.TryParse(teile[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out major)
				|| !long.TryParse(teile[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out minor)
				|| !long.TryParse(teile[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out build))
				return 0;
			if (MitRevision && teile.Length > 3 && !long.TryParse(teile[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out revision))
				revision = 0;
			return major * 1000000L + minor * 10000L + build * 100L + revision;
		}
	}
}
