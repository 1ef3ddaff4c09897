/*
 * Models one row of the Abweichung table, which is linked to an operating calendar by kalenderID
 * and to a node by knotenID, and decides which dates that row affects. The creating constructors
 * insert a placeholder row with a fresh running number inside a transaction and take an edit lock.
 * The int constructor loads an existing row, and Save later writes the edited fields back, while
 * Reject deletes a row that is still new. BetrifftTag parses the Type text once into a repetition
 * mode, then answers per date and caches working-day results per month. GetAbweichungenSortiert
 * loads all rows of a calendar into lock-free objects, which can be held in a static cache shared
 * by all callers.
 */
using WindowsControlLibrary.Base;
using System;
using System.Data;
using System.Collections;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Betriebskalender.Betriebskalendar;
using WindowsControlLibrary;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;



namespace Betriebskalender.Betriebskalendar
{
	/// <summary>
	/// isnew and modified start true in both creating constructors and are cleared by Save, Delete,
	/// Reject or SetModified_false.
	/// </summary>
	public class Abweichung : ILockableDatensatz
	{
		/// <summary>
		/// Only JÄHRLICH and MONATLICH are matched as prefixes of Type; WÖCHENTLICH and EINMAL
		/// serve as _modus values, and a weekly Type is recognised by its trailing "s".
		/// </summary>
		public const string WÖCHENTLICH = "Wöchentlich, ";
		public const string EINMAL = "Ein Mal";
		public const string JÄHRLICH = "Jährlich, ";
		public const string MONATLICH = "Monatlich, ";
		/// <summary>
		/// Values for _tagModus, chosen from the "(a)" or "(m)" suffix of a monthly Type.
		/// </summary>
		private const int ARBEITSTAG = 0;
		private const int MONATSTAG = 1;

		private DB_Connection dbConn;
		private User user;
		private bool isnew, modified, deleted;
		private DataRowLocker rowLocker;
		private int abweichungID;
		private string aAbweichungnummer;
		private string bemerkung;
		private DateTime startdatum;
		private FenvitoDate enddatum;
		private string startzeit;
		private string endzeit;
		private string type;
		private string abweichungTyp;
		private int knotenID, kalenderID;
		private AbweichungStatus abwStatus;
		private AbweichungKnotenStatus abwKnotenStatus;
		LaufnummerAlpha lfdnr;

		/// <summary>
		/// Result lists of GetAbweichungenSortiert keyed by calendar ID; null means caching is off.
		/// </summary>
		private static Hashtable ht_cacheAbweichungen;

		private int _tagModus; // 0 = Arbeitstag, 1 = Tagnummer
		/// <summary>
		/// -1 means not parsed yet; -2 and -3 mark a failed parse, so it is not retried until
		/// Reset.
		/// </summary>
		private int _vonMin = -1;
		private int _bisMin = -1;
		/// <summary>
		/// Empty means BetrifftTag has not parsed Type yet.
		/// </summary>
		private string _modus = "";
		/// <summary>
		/// Keeps its previous value, initially 1, when the day number in Type cannot be parsed.
		/// </summary>
		private int _tagNummer = 1;
		private WochenTag _wochenTag = WochenTag.Montag; // Tag im Modus "Wöchentlich"
		/// <summary>
		/// Key Year*12+Month, value the day of the month that is hit, or 0 for none.
		/// </summary>
		private Hashtable _monatsMap = new Hashtable();


		/// <summary>
		/// With leer false, only the user, connection and flags are set: no row is inserted and no
		/// lock is taken. With leer true, the number, the insert and the lock form one transaction,
		/// and any failure rolls back and is rethrown carrying only the message.
		/// </summary>
		public Abweichung ( bool leer ) {
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			isnew = true;
			modified = true;

			if ( leer ) {
				try {
					dbConn.BeginTransaction();
					lfdnr = new LaufnummerAlpha(NummerTyp.Abweichung, "Abweichung", "aAbweichungNummer");
					aAbweichungnummer = lfdnr.Nummer;
					if ( aAbweichungnummer == "" && aAbweichungnummer == "" ) {
						// Without a number from the generator, the highest stored number is
						// incremented instead.
						aAbweichungnummer = Laufnummer.Increment(LaufnummerAlpha.GetMaxValueIntFromVarchar("Abweichung", "aAbweichungNummer"));
					}
					abweichungID = dbConn.NextAvailableID("Abweichung", "abweichungID");
					dbConn.InsertValues("Abweichung", new Parameter("AbweichungID", abweichungID), new Parameter("aAbweichungNummer", aAbweichungnummer));
					// The locker needs abweichungID, so it is built only after the insert.
					rowLocker = CreateDataRowLocker();
					QueryEditmode();
					dbConn.Commit();
				}
				catch ( Exception ex ) {
					dbConn.Rollback();
					throw new ApplicationException(ex.Message);
				}
			}
		}


		public Abweichung ( User user ) : this(user, "") {
		}


		/// <summary>
		/// Same flow as the leer constructor, but the ID comes back from InsertValues_ID, and a
		/// duplicate, detected by the error's message text, becomes a translated message naming the
		/// number.
		/// </summary>
		public Abweichung ( User user, string nummer ) {
			this.user = user;
			dbConn = user.Datenbankverbindung;
			isnew = true;
			modified = true;

			try {
				dbConn.BeginTransaction();
				lfdnr = new LaufnummerAlpha(NummerTyp.Abweichung, "Abweichung", "aAbweichungNummer");
				aAbweichungnummer = lfdnr.Nummer;
				if ( aAbweichungnummer == "" ) {
					aAbweichungnummer = Laufnummer.Increment(LaufnummerAlpha.GetMaxValue("Abweichung", "aAbweichungNummer"));
				}
				abweichungID = dbConn.InsertValues_ID("Abweichung", new Parameter("aAbweichungNummer", aAbweichungnummer));
				rowLocker = CreateDataRowLocker();
				QueryEditmode();
				dbConn.Commit();
			}
			catch ( Exception ex ) {
				dbConn.Rollback();
				if ( ex.Message.Contains("Duplicate Entry") ) {
					throw new ApplicationException(Sprachtools.Translate("Es existiert bereits ein Datensatz mit der Nummer \"" + aAbweichungnummer + "\""), ex);
				}
				throw new ApplicationException(ex.Message);
			}
		}


		/// <summary>
		/// Loads an existing row, so isnew stays false. Times are reduced to HH:mm text for the
		/// minute properties. The locker is created, but unlike in the creating constructors no
		/// edit mode is requested here.
		/// </summary>
		public Abweichung ( int id ) {
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			abweichungID = id;

			using ( IDataReaderEx dr = dbConn.getResultReaderEx("Select * from Abweichung where AbweichungID=" + id) ) {
				if ( !dr.Read() ) {
					throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Die Abweichung wurde nicht gefunden!"));
				}

				aAbweichungnummer = dr.GetString("aAbweichungNummer");
				bemerkung = dr.GetString("aBemerkung");

				Startdatum = dr.GetDateTime("Startdatum");
				Enddatum = dr.GetFenvitoDate("Enddatum");

				Startzeit = dr.GetDateTime("Startzeit").ToString("HH:mm");
				Endzeit = dr.GetDateTime("Endzeit").ToString("HH:mm");

				Type = dr.GetString("Type");
				kalenderID = dr.GetInt32("kalenderid");
				knotenID = dr.GetInt32("knotenid");
				abwStatus = AbweichungStatus.GetByID(dr.GetInt32("ABemerkung"));
				abwKnotenStatus = AbweichungKnotenStatus.GetByID(dr.GetInt32("eStatus"));
			}

			rowLocker = CreateRowVersionInfo();
		}

		// Konstruktor fuer den Cache

		private Abweichung () {
		}


		#region ILockableDatensatz Members


		public int ID {
			get { return abweichungID; }
		}


		public bool Deleted {
			get { return deleted; }
		}


		public bool IsNew {
			get { return isnew; }
		}


		public bool Modified {
			get { return modified; }
		}


		#endregion
		#region ILockableDatensatz Members


		/// <summary>
		/// Setting true creates an empty cache only if none exists. Setting false drops it, so
		/// switching off and on forces fresh loads.
		/// </summary>
		public static bool CacheDataFromDB_Abweichungen {
			get { return !( ht_cacheAbweichungen == null ); }
			set {
				if ( !value && ht_cacheAbweichungen != null ) {
					ht_cacheAbweichungen = null;
				}
				else if ( value && ht_cacheAbweichungen == null ) {
					ht_cacheAbweichungen = new Hashtable();
				}
			}
		}


		#endregion


		/// <summary>
		/// Parses Startzeit on first use; a failed parse is returned as 0 through Math.Max.
		/// </summary>
		public int VonInMinuten {
			get {
				try {
					if ( _vonMin == -1 ) {
						_vonMin = ParseHoursMinutes(startzeit);
					}
				}
				catch {
					_vonMin = -2;
				}
				return Math.Max(_vonMin, 0);
			}
		}


		/// <summary>
		/// An end of 00:00 becomes 1440 so the range runs to the end of the day, e.g. 08:00–00:00
		/// gives 480 to 1440; a failed parse returns 0.
		/// </summary>
		public int BisInMinuten {
			get {
				try {
					if ( _bisMin == -1 ) {
						_bisMin = ParseHoursMinutes(endzeit);
					}
				}
				catch {
					_bisMin = -3;
				}

				if ( _bisMin == 0 ) {
					_bisMin = 24 * 60;
				}
				return Math.Max(_bisMin, 0);
			}
		}


		/// <summary>
		/// Makes the next BetrifftTag call re-read Type, Startzeit and Endzeit and recount working
		/// days; _tagNummer and _wochenTag are not reset and survive a failed re-parse.
		/// </summary>
		public void Reset () {
			_modus = "";
			_monatsMap.Clear();
			_vonMin = -1;
			_bisMin = -1;
		}


		#region Hauptmethoden der Klasse


		/// <summary>
		/// Records starting after datum and records with status WenigArbeit never apply. The first
		/// call derives _modus from Type; then the time range and Enddatum are checked before the
		/// mode-specific date test.
		/// </summary>
		public bool BetrifftTag ( DateTime datum ) {
			if ( startdatum.Date > datum || AbweichungStatus == AbweichungStatus.WenigArbeit ) {
				return false;
			}

			if ( _modus == "" ) {
				// An empty Type is treated as one-off.
				if ( type == "" ) {
					type = EINMAL;
				}

				// This check runs first, so any Type ending in "s" counts as weekly. The text
				// before the "s" is compared case-insensitively with each weekday's Bezeichnung,
				// e.g. "Montags" against "Montag"; without a match _wochenTag keeps its previous
				// value.
				if ( type.Substring(type.Length - 1, 1) == "s" ) {
					_modus = WÖCHENTLICH;

					WochenTag x;
					foreach ( WochenTag x_loopVariable in WochenTag.GetValues() ) {
						x = x_loopVariable;
						if ( x.Bezeichnung.ToLower().Trim() == type.Substring(0, type.Length - 1).ToLower().Trim() ) {
							_wochenTag = x;
							break;
						}
					}
				}

				else if ( type.Length >= JÄHRLICH.Length && type.Substring(0, JÄHRLICH.Length) == JÄHRLICH ) {
					// A yearly Type only needs the prefix; the day and month come from Startdatum.
					_modus = JÄHRLICH;
				}

				else if ( type.Length >= MONATLICH.Length && type.Substring(0, MONATLICH.Length) == MONATLICH && type.Substring(type.Length - 3, 3) == "(a)" ) {
					// A monthly Type needs the prefix and a suffix: "(a)" counts working days,
					// while "(m)" takes the plain day of the month.
					_modus = MONATLICH;
					_tagModus = ARBEITSTAG;

					try {
						// Reads the two characters after the prefix: "Monatlich, 15 (m)" gives 15,
						// and "Monatlich, 5 (m)" gives "5 ", which is trimmed to 5.
						_tagNummer = int.Parse(type.Substring(MONATLICH.Length, 2).Trim());
					}
					catch {
					}
				}

				else if ( type.Length >= MONATLICH.Length && type.Substring(0, MONATLICH.Length) == MONATLICH && type.Substring(type.Length - 3, 3) == "(m)" ) {
					_modus = MONATLICH;
					_tagModus = MONATSTAG;

					try {
						_tagNummer = int.Parse(type.Substring(MONATLICH.Length, 2).Trim());
					}
					catch {
					}
				}

				else
				{
					// An unrecognised Type is overwritten in the field itself, so a later Save
					// stores EINMAL.
					type = EINMAL;
					_modus = EINMAL;
				}
			}

			// A range whose start lies after its end never applies; otherwise a set Enddatum
			// before datum's day ends the series.
			if ( VonInMinuten <= BisInMinuten ) {
				if ( enddatum != null ) {
					if ( enddatum.Date.Date < datum.Date ) {
						return false;
					}
				}
			}
			else {
				return false;
			}


			// Zeitabweichung liegt in den den Bounds der Grenzen der Zeitabweichnung
			if ( _modus == EINMAL ) {
				// One-off matches only the start day. Weekly compares DayOfWeek, where Sunday is
				// 0, with the weekday ID modulo 7, so an ID of 7 matches Sunday.
				return datum.Date == startdatum.Date;
			}
			else if ( _modus == WÖCHENTLICH ) {
				// Konvertiere die Wochentage auf das .NET Modell
				return ( ( int ) datum.DayOfWeek == _wochenTag.ID % 7 );
			}
			else if ( _modus == JÄHRLICH ) {
				// Day and month must both match, so a start on 29 February matches only in leap
				// years.
				if ( datum.Day == startdatum.Day ) {
					return ( datum.Month == startdatum.Month );
				}
				return false;
			}

			else if ( _tagModus == MONATSTAG ) {
				// Tage eines monats werden direkt verglichen
				return ( datum.Day == _tagNummer );
			}

			// Monatlicher Termin an einem Arbeitstag
			// Monatweise gepuffert da die Arbeitstage 'berechnet'
			// werden müssen
			int key = datum.Year * 12 + datum.Month;
			// Reached only in monthly working-day mode, because "(m)" returned above, where a day
			// number such as 31 never matches shorter months. March 2024 gives key 2024*12+3 =
			// 24291, and a cached 0 means no hit that month.
			if ( _monatsMap.ContainsKey(key) ) {
				return ( ( int ) _monatsMap[key] == datum.Day );
			}

			// Arbeitstage auf wahren/falsch überprüfen
			Betriebskalendar bk;
			// If the calendar cannot be loaded, the result is false and nothing is cached, so the
			// next call tries again.
			try {
				bk = Betriebskalendar.GetBetriebskalender(kalenderID);
			}
			catch {
				return false;
			}

			// Walks from the 1st, counting days whose weekday is ticked. A day with exactly one
			// holiday entry for the Mandant's DefaultLandID is skipped unless the calendar works
			// on holidays.
			DateTime d = new DateTime(datum.Year, datum.Month, 1, 0, 0, 0);
			bool isAbwArbeitstag = false;

			// Arbeitstage finden
			int z;
			// Ends when the _tagNummer-th working day is counted or the month runs out; d is then
			// one day past the last examined day.
			for ( z = 0 ; z < _tagNummer && d.Month == datum.Month ; d = d.AddDays(1) ) {
				// der Termin fällt auf einen normalen Arbeitstag
				isAbwArbeitstag = false;
				if ( bk.ArbeitAnFeiertage || Betriebskalendar.FeiertageList(d, d, User.Current.Mandant.DefaultLandID).Count != 1 ) {
					// liefert eine Zahl von 0-6
					// dabei meint 0 = Montag, 1 = Dienstag etc.
					int day = ( ( int ) d.DayOfWeek - 1 );
					// Sunday gives -1 here and is moved to index 6.
					if ( day == -1 ) {
						day = 6;
					}

					isAbwArbeitstag = bk.ArbeitstageCheckboxes[day];

					if ( isAbwArbeitstag ) {
						z++;
					}
				}
			}


			// Der letzte Monat mit der Anzahl der berechneten Arbeitstage
			// und Datum existiert
			int tagImMonat = ( isAbwArbeitstag == false || z != this._tagNummer ) ? 0 : d.AddDays(-1).Day;

			// The hit is the day before d only if the last examined day was the counted working
			// day number _tagNummer; otherwise it is 0, as it is for _tagNummer 0. Example:
			// _tagNummer 2, a month starting on Saturday, weekends unticked and no holidays. The
			// loop counts the 3rd and 4th, leaves d on the 5th, and caches 4.
			_monatsMap.Add(key, tagImMonat);

			return ( datum.Day == tagImMonat );
		}


		/// <summary>
		/// Reads "HH:mm" by fixed positions, e.g. "07:30" gives 7*60+30 = 450; shorter or
		/// non-numeric text throws, which the minute properties catch.
		/// </summary>
		private int ParseHoursMinutes ( string HHmm ) {
			return ( int.Parse(HHmm.Substring(0, 2).Trim()) * 60 + int.Parse(HHmm.Substring(3, 2).Trim()) );
		}


		#endregion


		#region Static


		/// <summary>
		/// Liefert alle Abweichungen, die einem bestimmten Betriebskalender zeitlich nach geordnet sind
		/// </summary>
		public static System.Collections.ArrayList GetAbweichungenSortiert ( int betriebskalenderID ) {
			ArrayList arrSchichtliste;
			// Loads from the database when caching is off or this calendar is not cached yet; rows
			// with status WenigArbeit are excluded.
			if ( ht_cacheAbweichungen == null || !ht_cacheAbweichungen.ContainsKey(betriebskalenderID) ) {
				string strQueryAbwLadenSortiert;

				strQueryAbwLadenSortiert = "SELECT * FROM abweichung WHERE ABemerkung != " + AbweichungStatus.WenigArbeit.ID + " AND kalenderid = " + betriebskalenderID + " ORDER BY startzeit ASC";

				Abweichung obj;
				arrSchichtliste = new ArrayList();
				using ( IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(strQueryAbwLadenSortiert) ) {
					while ( dr.Read() ) {
						// These objects carry no connection, user, running number or locker, and
						// knotenID stays unset, so they serve BetrifftTag but have nothing to save
						// or lock with.
						obj = new Abweichung();
						obj.abweichungID = dr.GetInt32("abweichungid");
						obj.aAbweichungnummer = dr.GetString("aAbweichungNummer");
						obj.bemerkung = dr.GetString("aBemerkung");
						obj.Startdatum = dr.GetDateTime("Startdatum");
						obj.Enddatum = dr.GetFenvitoDate("Enddatum");
						obj.Startzeit = dr.GetDateTime("Startzeit").ToString("HH:mm");
						obj.Endzeit = dr.GetDateTime("Endzeit").ToString("HH:mm");
						obj.Type = dr.GetString("Type");
						obj.kalenderID = dr.GetInt32("kalenderid");
						obj.abwStatus = AbweichungStatus.GetByID(dr.GetInt32("ABemerkung"));
						obj.abwKnotenStatus = AbweichungKnotenStatus.GetByID(dr.GetInt32("eStatus"));
						arrSchichtliste.Add(obj);
					}
				}
			}
			else {
				// Every caller gets the same list instance, so BetrifftTag caches and Reset on its
				// objects are shared.
				return ( ArrayList ) ht_cacheAbweichungen[betriebskalenderID];
			}

			// Stores the list only while caching is on; the ContainsKey check above keeps the key
			// from being added twice.
			ht_cacheAbweichungen?.Add(betriebskalenderID, arrSchichtliste);
			return arrSchichtliste;
		}


		#endregion


		#region Propertys in der Datenbank


		public string Abweichungnummer {
			get { return aAbweichungnummer; }
			set {
				try {
					aAbweichungnummer = value;
				}
				catch ( FormatException ex ) {
					throw new ApplicationException(ex.Message);
				}
			}
		}


		/// <summary>
		/// The getter drops the time part, and Save writes this date-only value.
		/// </summary>
		public DateTime Startdatum {
			get { return startdatum.Date; }
			set { startdatum = value; }
		}


		public FenvitoDate Enddatum {
			get { return enddatum; }
			set { enddatum = value; }
		}


		/// <summary>
		/// After a change, call Reset before VonInMinuten and BisInMinuten reflect it.
		/// </summary>
		public string Startzeit {
			get { return startzeit; }
			set { startzeit = value; }
		}


		public string Endzeit {
			get { return endzeit; }
			set { endzeit = value; }
		}


		/// <summary>
		/// A change takes effect in BetrifftTag only after Reset clears _modus.
		/// </summary>
		public string Type {
			get {
				return type;
			}
			set {
				type = value;
			}
		}

		public int KnotenID {
			get {
				return knotenID;
			}
			set {
				knotenID = value;
			}
		}

		/// <summary>
		/// BetrifftTag loads this calendar to count working days.
		/// </summary>
		public int KalenderID {
			get {
				return kalenderID;
			}
			set {
				kalenderID = value;
			}
		}

		/// <summary>
		/// A settable alias of ID, used by CreateRowVersionInfo and Delete.
		/// </summary>
		public int AbwID {
			get {
				return abweichungID;
			}
			set {
				abweichungID = value;
			}
		}

		public string AbweichungTyp {
			get {
				return abweichungTyp;
			}
			set {
				abweichungTyp = value;
			}
		}

		/// <summary>
		/// Loaded from the ABemerkung column by ID.
		/// </summary>
		public AbweichungStatus AbweichungStatus {
			get {
				return abwStatus;
			}
			set {
				abwStatus = value;
			}
		}

		/// <summary>
		/// Loaded from the eStatus column by ID.
		/// </summary>
		public AbweichungKnotenStatus AbweichungKnotenStatus {
			get {
				return abwKnotenStatus;
			}
			set {
				abwKnotenStatus = value;
			}
		}

		public string Bemerkung {
			get { return bemerkung; }
			set { bemerkung = value; }
		}


		#endregion


		#region Operationen


		/// <summary>
		/// Clears isnew and modified only after the commit. The running number is saved only when
		/// lfdnr was set by a creating constructor, and Bemerkung and the number are not part of
		/// the update. Every failure rolls back and becomes an ApplicationException.
		/// </summary>
		public void Save () {
			try {
				dbConn.BeginTransaction();
				if ( lfdnr != null ) {
					lfdnr.Save(aAbweichungnummer);
				}

				dbConn.UpdateValues("Abweichung", "AbweichungID = " + abweichungID, new Parameter("Startdatum", Startdatum.Date), new Parameter("Enddatum", Enddatum), new Parameter("Startzeit", Startzeit.ToString()), new Parameter("Endzeit", Endzeit.ToString()), new Parameter("knotenID", KnotenID), new Parameter("kalenderID", KalenderID), new Parameter("Type", Type), new Parameter("Estatus", abwKnotenStatus), new Parameter("ABemerkung", abwStatus));
				rowLocker.Modify();
				dbConn.Commit();
				isnew = false;
				modified = false;
			}
			catch ( FenvitoDuplicateEntryException ex ) {
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Es existiert bereits ein Datensatz mit der Nummer \"" + aAbweichungnummer + "\""), ex);
			}
			catch ( FenvitoIllegalOperationException ex ) {
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
			catch ( Exception ex ) {
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}


		/// <summary>
		/// Edit mode is requested outside the try, so a lock held by another user surfaces with its
		/// own message; any failure of the delete itself is reported as the record still being in
		/// use.
		/// </summary>
		public void Delete () {
			rowLocker = CreateRowVersionInfo();
			QueryEditmode();
			try {
				dbConn.DeleteRow("Abweichung", "AbweichungID=" + AbwID);
				isnew = false;
				deleted = true;
				modified = false;
			}
			// Wenn Datensatz im gebrauch ist versuch eine Informationsmeldung anzuzeigen
			catch ( Exception ) {
				throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet!"));
			}
		}

		/// <summary>
		/// For a new record the placeholder row is deleted; otherwise only the lock is released,
		/// and in-memory changes stay but are marked unmodified.
		/// </summary>
		public void Reject () {
			if ( isnew ) {
				Delete();
			}
			else {
				LeaveEditmode();
				modified = false;
			}
		}

		/// <summary>
		/// The property setters never touch modified, so editors flag changes here.
		/// </summary>
		public void SetModified () {
			modified = true;
		}

		public void SetModified_false () {
			modified = false;
		}



		#endregion


		#region Editiermodus


		/// <summary>
		/// ID and AbwID both return abweichungID, so this helper and CreateRowVersionInfo build
		/// equivalent lockers.
		/// </summary>
		private DataRowLocker CreateDataRowLocker () {
			return new DataRowLocker(User.Current, "Abweichung", "AbweichungID", ID);
		}


		private DataRowLocker CreateRowVersionInfo () {
			return new DataRowLocker(User.Current, "Abweichung", "AbweichungID", AbwID);
		}


		/// <summary>
		/// If another user holds the row, the failure is rethrown with a translated message naming
		/// that user.
		/// </summary>
		public bool QueryEditmode () {
			try {
				if ( rowLocker.QueryEditmode() ) {
					return true;
				}
				else {
					return false;
				}
			}
			catch ( EditmodeFailedException ex ) {
				//Editierversuch gescheitert!
				throw new ApplicationException(Sprachtools.Translate("Die Abweichung kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", new string[] { ex.User.VollName }));
			}
		}


		public void LeaveEditmode () {
			rowLocker.LeaveEditmode();
		}


		public bool Editiermodus {
			get { return rowLocker.Editiermodus; }
		}


		#endregion


		#region weitere Methoden

		/// <summary>
		/// The main node gets every row. A calendar gets its own rows plus rows of the node and its
		/// parent that have kalenderID 0. A node alone gets its rows plus its parent's rows that
		/// have kalenderID 0. In any other case the query text stays empty.
		/// </summary>
		public FenvitoDataTable Datatable_Abweichung_Laden ( int kalID, int knotID, bool haupt_knoten, int parentKnotenID ) {
			string strQuery = "";

			if ( haupt_knoten ) {
				strQuery = "SELECT * FROM Abweichung";
			}

			else if ( kalID > 0 ) {
				strQuery = "SELECT * FROM Abweichung WHERE kalenderID = " + kalID + " OR (knotenID = " + knotID + " AND kalenderID = 0) OR (knotenID = " + parentKnotenID + " AND kalenderID = 0)";
			}
			else if ( knotID > 0 ) {
				// AND binds tighter than OR, so this reads as (node and kalenderID >= 0) or
				// (parent node and kalenderID 0).
				strQuery = "SELECT * FROM Abweichung WHERE knotenID = " + knotID + " AND kalenderID >= 0 OR (knotenID = " + parentKnotenID + " AND kalenderID = 0)";
			}

			// All columns, dates and status IDs included, are described as strings, and
			// AbweichungID is the key.
			ColumnDescriptor[] dbCols = new ColumnDescriptor[] {
				new ColumnDescriptor("aAbweichungNummer", "string"),
				new ColumnDescriptor("Startdatum", "string"),
				new ColumnDescriptor("Enddatum", "string"),
				new ColumnDescriptor("Startzeit", "string"),
				new ColumnDescriptor("Endzeit", "string"),
				new ColumnDescriptor("Type", "string"),
				new ColumnDescriptor("EStatus", "string"),
				new ColumnDescriptor("ABemerkung", "string")
			};

			return new FenvitoDataTable(User.Current.Datenbankverbindung, "Abweichung", strQuery, dbCols, new string[] { "AbweichungID" });
		}

		/// <summary>
		/// Same selection as the instance method, but it uses the given user's connection instead
		/// of User.Current.
		/// </summary>
		public static FenvitoDataTable Datatable_Abweichung_Laden ( User user, int kalID, int knotID, bool haupt_knoten, int parentKnotenID ) {
			string strQuery = "";

			if ( haupt_knoten ) {
				strQuery = "SELECT * FROM Abweichung";
			}

			else if ( kalID > 0 ) {
				strQuery = "SELECT * FROM Abweichung WHERE kalenderID = " + kalID + " OR (knotenID = " + knotID + " AND kalenderID = 0) OR (knotenID = " + parentKnotenID + " AND kalenderID = 0)";
			}
			else if ( knotID > 0 ) {
				strQuery = "SELECT * FROM Abweichung WHERE knotenID = " + knotID + " AND kalenderID >= 0 OR (knotenID = " + parentKnotenID + " AND kalenderID = 0)";
			}

			ColumnDescriptor[] dbCols = new ColumnDescriptor[] {
				new ColumnDescriptor("aAbweichungNummer", "string"),
				new ColumnDescriptor("Startdatum", "string"),
				new ColumnDescriptor("Enddatum", "string"),
				new ColumnDescriptor("Startzeit", "string"),
				new ColumnDescriptor("Endzeit", "string"),
				new ColumnDescriptor("Type", "string"),
				new ColumnDescriptor("EStatus", "string"),
				new ColumnDescriptor("ABemerkung", "string")
			};

			return new FenvitoDataTable(user.Datenbankverbindung, "Abweichung", strQuery, dbCols, new string[] { "AbweichungID" });
		}

		#endregion
	}



	/// <summary>
	/// GetByID maps the ABemerkung column back to these values, and WenigArbeit is excluded from
	/// both matching and sorted loading.
	/// </summary>
	public class AbweichungStatus : EnumWrapper
	{
		private AbweichungStatus ( int val, string bez ) : base(val, bez) {
		}

		public static AbweichungStatus[] GetValues () {
			return ( AbweichungStatus[] ) EnumWrapper.GetValues(typeof(AbweichungStatus));
		}

		public static AbweichungStatus GetByID ( int val ) {
			return ( AbweichungStatus ) EnumWrapper.GetByID(typeof(AbweichungStatus), val);
		}


		public static readonly AbweichungStatus Frei = new AbweichungStatus(1, "Frei");
		public static readonly AbweichungStatus MehrArbeit = new AbweichungStatus(2, "mehr Arbeit");
		public static readonly AbweichungStatus WenigArbeit = new AbweichungStatus(3, "weniger Arbeit");
	}



	/// <summary>
	/// Loaded from the eStatus column by ID and written back by Save.
	/// </summary>
	public class AbweichungKnotenStatus : EnumWrapper
	{
		private AbweichungKnotenStatus ( int val, string bez ) : base(val, bez) {
		}

		public static AbweichungKnotenStatus[] GetValues () {
			return ( AbweichungKnotenStatus[] ) EnumWrapper.GetValues(typeof(AbweichungKnotenStatus));
		}

		public static AbweichungKnotenStatus GetByID ( int val ) {
			return ( AbweichungKnotenStatus ) EnumWrapper.GetByID(typeof(AbweichungKnotenStatus), val);
		}


		public static AbweichungKnotenStatus Knoten = new AbweichungKnotenStatus(1, "Knoten");
		public static AbweichungKnotenStatus Schichten = new AbweichungKnotenStatus(2, "Schicht");
	}
}
