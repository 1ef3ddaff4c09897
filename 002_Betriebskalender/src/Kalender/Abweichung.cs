/*
 * Represents one row of the Abweichung table of a company calendar. It loads the row by ID,
 * creates new rows with a running number inside a transaction, and saves or deletes edits under a
 * DataRowLocker edit lock. BetrifftTag decides whether the record applies to a given date. It
 * parses the Type string once into a recurrence mode: once, weekly, yearly, monthly by day of
 * month, or monthly by n-th working day. The parsed result and the minute values from VonInMinuten
 * and BisInMinuten are cached in private fields until Reset clears them. Static members load row
 * sets as a ZephirDataTable or as per-calendar lists, with an optional process-wide list cache
 * switched by CacheDataFromDB_Abweichungen.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Text;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Globalization;

namespace Betriebskalender.Kalender
{
	public class Abweichung : ILockableDatensatz
	{ 
		#region attributes

		/// <summary>
		/// Connection taken from the constructing user; every load, insert, update and delete of
		/// the instance goes through it.
		/// </summary>
		private DB_Connection dbConn;
		private User user;
		
		/// <summary>
		/// Lock and version handle for this row. It is set by the loading and creating constructors
		/// and by Delete. Instances from GetAbweichungenSortiert and from Abweichung(false) start
		/// without one.
		/// </summary>
		private DataRowLocker rowLocker;

		private DateTime startdatum;
		/// <summary>
		/// A null end date means the record never expires; BetrifftTag treats it as open-ended.
		/// </summary>
		private ZephirDate enddatum;
		private AbweichungStatus abwStatus;
		private AbweichungKnotenStatus abwKnotenStatus;

		/// <summary>
		/// Set only by the creating constructors; Save writes the number back through it only when
		/// it is non-null.
		/// </summary>
		private LaufnummerAlpha lfdnr = null;
		private bool deleted = false;
		private bool isnew = false;
		private bool modified = false;
		/// <summary>
		/// Holds ARBEITSTAG or MONATSTAG and matters only when _modus is MONATLICH; the default 0
		/// equals ARBEITSTAG.
		/// </summary>
		private int _tagModus = 0;
		private int abweichungID;
		private const int ARBEITSTAG = 0;
		private int kalenderID = 0;
		private int knotenID = 0;
		private const int MONATSTAG = 1;
		private string aAbweichungnummer;
		private string abweichungTyp;
		private string bemerkung;
		private string endzeit;
		private string startzeit;
		private string type;
		/// <summary>
		/// Weekday used in weekly mode; if no Tag name matches the Type text, it keeps its previous
		/// value, initially Montag.
		/// </summary>
		private Tag _wochenTag = Tag.Montag;
		/// <summary>
		/// Maps year*12+month to the day of the n-th working day in that month, or to 0 when the
		/// month has none; cleared by Reset.
		/// </summary>
		private Dictionary<int, int> _monatsMap = new Dictionary<int, int>();

		/// <summary>
		/// -1 means not yet parsed and -3 means parsing failed; _vonMin uses -2 for failure. Both
		/// getters clamp negatives to 0.
		/// </summary>
		private int _bisMin = -1;
		private int _tagNummer = 1;
		private int _vonMin = -1;
		/// <summary>
		/// An empty string means Type has not been parsed yet; afterwards it holds one of the four
		/// translated mode strings.
		/// </summary>
		private string _modus = "";
		/// <summary>
		/// Null disables caching; otherwise it holds one loaded list per calendar ID, shared by all
		/// instances.
		/// </summary>
		private static Dictionary<int, List<Abweichung>> ht_cacheAbweichungen = null;

		/// <summary>
		/// Translated once at type initialisation; BetrifftTag compares Type prefixes against
		/// these, so stored Type texts must use the same language. JÄHRLICH and MONATLICH include
		/// the trailing comma and space.
		/// </summary>
		public static string EINMAL = Sprachtools.Translate("Ein Mal");
		public static string JÄHRLICH = Sprachtools.Translate("Jährlich, ");
		public static string MONATLICH = Sprachtools.Translate("Monatlich, ");
		public static string WÖCHENTLICH = Sprachtools.Translate("Wöchentlich, ");
		
		#endregion attributes

		#region constructors

		/// <summary>
		/// Used by GetAbweichungenSortiert to fill fields directly; it leaves user, dbConn and
		/// rowLocker unset.
		/// </summary>
		private Abweichung()
		{
		}
		/// <summary>
		/// Loads the row with the given ID and throws ZephirRecordNotFoundException when none
		/// exists. The status comes from the integer column ABemerkung, while the remark text comes
		/// from aBemerkung. Start and end times are reduced to "HH:mm" strings, the format
		/// ParseHoursMinutes expects.
		/// </summary>
		public Abweichung(int ID)//Datensatz aus der Datenbank laden
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			
			abweichungID = ID;
			
			//Abweichung aus der Abweichungtabelle laden.
			using (IDataReaderEx dbdat = dbConn.getResultReaderEx("Select * from Abweichung where AbweichungID=" + ID.ToString()))
			{
				if (!dbdat.Read())
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die Abweichung wurde nicht gefunden!"));

				aAbweichungnummer = dbdat.GetString("aAbweichungNummer");
				bemerkung = dbdat.GetString("aBemerkung");
				this.Startdatum = dbdat.GetDateTime("Startdatum");
				this.Enddatum = dbdat.GetZephirDate("Enddatum");
				this.Startzeit = dbdat.GetDateTime("Startzeit").ToString("HH:mm");
				this.Endzeit = dbdat.GetDateTime("Endzeit").ToString("HH:mm");
				this.Type = dbdat.GetString("Type");
				this.kalenderID = dbdat.GetInt32("kalenderid");
				this.knotenID = dbdat.GetInt32("knotenID");
				this.abwStatus = AbweichungStatus.GetByID(dbdat.GetInt32("ABemerkung"));
				this.abwKnotenStatus = AbweichungKnotenStatus.GetByID(dbdat.GetInt32("eStatus"));
			}

			//RowVersionsinfo erstellen
			rowLocker = this.CreateRowVersionInfo();
		}
		/// <summary>
		/// With Leer false only the new and modified flags are set: no row is inserted, no number
		/// is drawn and the ID stays 0. With Leer true, a row is inserted, locked and put into edit
		/// mode in one transaction. Any failure rolls back and is rethrown as ApplicationException
		/// carrying only the message.
		/// </summary>
		public Abweichung(bool Leer)//Neue anlegen
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			isnew = true;
			this.modified = true;
			if (Leer)
			{
				try
				{ 
					dbConn.BeginTransaction();

					lfdnr = new LaufnummerAlpha(NummerTyp.Abweichung, "Abweichung", "aAbweichungNummer");
					aAbweichungnummer = lfdnr.Nummer;

                    // When the running-number generator yields an empty number, the highest
                    // integer value already in the column is incremented instead.
                    if (aAbweichungnummer == "" && aAbweichungnummer == "")
                        aAbweichungnummer = Laufnummer.Increment(LaufnummerAlpha.GetMaxValueIntFromVarchar("Abweichung", "aAbweichungNummer"));

					// The ID is reserved before the insert here, whereas the User constructor
					// takes the ID returned by InsertValues_ID.
					abweichungID = dbConn.NextAvailableID("Abweichung", "abweichungID");

					// Only ID and number are written now; all other columns are filled later by
					// Save.
					dbConn.InsertValues("Abweichung",       new Parameter("AbweichungID", abweichungID)
						, new Parameter("aAbweichungNummer", aAbweichungnummer));

					//RowversionTable erstellen
					this.rowLocker = this.CreateDataRowLocker();

					//Set this record in edit mode
					this.QueryEditmode();
                    // Committing after locking and entering edit mode means a lock failure also
                    // rolls back the inserted row.
                    dbConn.Commit();
				}
				catch (Exception dbex)
				{
					dbConn.Rollback();
					throw new ApplicationException(dbex.Message);
				}
			}
		}
		/// <summary>
		/// Delegates to the two-argument constructor with an empty Nummer.
		/// </summary>
		public Abweichung(User User) : this(User, "")
		{
		}
		/// <summary>
		/// Inserts a new row under the given user and obtains its ID from the insert. It then locks
		/// the row and enters edit mode before committing.
		/// </summary>
		public Abweichung(User User, string Nummer)
		{
			user = User;
			dbConn = user.Datenbankverbindung;

			isnew = true;
			this.modified = true;

			try
			{ 
				dbConn.BeginTransaction();

				lfdnr = new LaufnummerAlpha(NummerTyp.Abweichung, "Abweichung", "aAbweichungNummer");
				aAbweichungnummer = lfdnr.Nummer;

				// Fallback when the generator yields no number: the current maximum of the column
				// is incremented.
				if (aAbweichungnummer == "")
					aAbweichungnummer = Laufnummer.Increment(LaufnummerAlpha.GetMaxValue("Abweichung", "aAbweichungNummer"));

				abweichungID = dbConn.InsertValues_ID("Abweichung",       
					new Parameter("aAbweichungNummer", aAbweichungnummer));		


				//RowversionTable erstellen
				this.rowLocker = this.CreateDataRowLocker();

				//Set this record in edit mode
				this.QueryEditmode();
				dbConn.Commit();
			}
			catch (Exception dbex)
			{
				dbConn.Rollback();
				// A duplicate is recognised only by the text "Duplicate Entry" in the database
				// message; it is reported with the number and the original exception as inner
				// exception.
				if (dbex.Message.Contains("Duplicate Entry"))
					throw new ApplicationException(Sprachtools.Translate("Es existiert bereits ein Datensatz mit der Nummer \"{0}\"", aAbweichungnummer), dbex);
				else
					throw new ApplicationException(dbex.Message);
			}
		}

		#endregion constructors

		#region properties

		public AbweichungStatus AbweichungStatus
		{
			get { return this.abwStatus; }
			set { this.abwStatus = value; }
		}
		public AbweichungKnotenStatus AbweichungKnotenStatus
		{
			get { return this.abwKnotenStatus; }
			set { this.abwKnotenStatus = value; }
		}
		/// <summary>
		/// The getter strips the time part while the setter keeps the full value; BetrifftTag reads
		/// the field and applies .Date itself.
		/// </summary>
		public DateTime Startdatum
		{
			get { return startdatum.Date; }
			set { startdatum = value; }
		}
		public ZephirDate Enddatum
		{
			get { return enddatum; }
			set { enddatum = value; }
		}

		/// <summary>
		/// Setting true creates an empty cache only if none exists, so existing entries survive.
		/// Setting false discards all cached lists. Cached lists are not refreshed while caching
		/// stays on.
		/// </summary>
		public static bool CacheDataFromDB_Abweichungen
		{
			get
			{ return ht_cacheAbweichungen != null; }
			set
			{
				if (!value && ht_cacheAbweichungen != null)
				{
					ht_cacheAbweichungen = null;
				}
				else if (value && ht_cacheAbweichungen == null)
				{
					ht_cacheAbweichungen = new Dictionary<int, List<Abweichung>>();
				}
			}
		}
		public bool Deleted
		{
			get
			{ return deleted; }
		}

		public bool Editiermodus
		{
			get
			{ return this.rowLocker.Editiermodus; }
		}

		public bool IsNew
		{
			get
			{ return isnew; }
		}
		public bool Modified
		{
			get
			{ return modified; }
		}

		/// <summary>
		/// Same field as ID; the setter changes which row Save and Delete target.
		/// </summary>
		public int AbwID
		{
			get
			{ return abweichungID; }
			set
			{ abweichungID = value; }
		}

		/// <summary>
		/// Parses Endzeit on first use and keeps the result until Reset, so later Endzeit changes
		/// have no effect before Reset. A parsed 00:00 becomes 1440 so that midnight means end of
		/// day, and "17:30" gives 1050. A parse failure stores -3 and yields 0.
		/// </summary>
		public int BisInMinuten
		{
			get
			{
				try
				{
					if (_bisMin == -1)
					{
						_bisMin = ParseHoursMinutes(endzeit);
					}
				}
				catch
				{
					_bisMin = -3;
				}
				if (_bisMin == 0)
				{
					_bisMin = 24 * 60;
				}
				return Math.Max(_bisMin, 0);
			}
		}
		public int ID
		{
			get
			{ return abweichungID; }
		}
		public int KalenderID
		{
			get
			{ return kalenderID; }
			set
			{ kalenderID = value; }
		}
		public int KnotenID
		{
			get
			{ return knotenID; }
			set
			{ knotenID = value; }
		}
		/// <summary>
		/// Parses Startzeit on first use and keeps it until Reset; "08:15" gives 495. A parse
		/// failure stores -2 and yields 0.
		/// </summary>
		public int VonInMinuten
		{
			get
			{
				try
				{
					if (_vonMin == -1)
					{
						_vonMin = ParseHoursMinutes(startzeit);
					}
				}
				catch
				{
					_vonMin = -2;
				}
				return Math.Max(_vonMin, 0);
			}
		}

		public string Abweichungnummer
		{
			get
			{ return aAbweichungnummer; }
			set
			{
				try
				{ aAbweichungnummer = value; }
				catch (FormatException ex)
				{ throw new ApplicationException(ex.Message); }
			}
		}
		public string AbweichungTyp
		{
			get
			{ return abweichungTyp; }
			set
			{ abweichungTyp = value; }
		}
		public string Bemerkung
		{
			get
			{ return bemerkung; }
			set
			{ bemerkung = value; }
		}
		public string Endzeit
		{
			get
			{ return endzeit; }
			set
			{ endzeit = value; }
		}
		public string Startzeit
		{
			get
			{ return startzeit; }
			set
			{ startzeit = value; }
		}
		public string Type
		{
			get
			{ return type; }
			set
			{ type = value; }
		}

		#endregion properties

		#region private

		/// <summary>
		/// Returns whether this record applies to Datum. On the first call, or after Reset, it
		/// classifies Type into a mode and caches the mode parameters. It then tests the time
		/// range, the end date and the mode-specific rule.
		/// </summary>
		public bool BetrifftTag(DateTime Datum)
		{
			// Dates before the start day never match; Datum keeps its time part here, so any time
			// on the start day still passes.
			if (this.startdatum.Date > Datum)
			{
				return false;
			}
			if (_modus == "")
			{
				// An empty Type counts as a one-time record.
				if (type == "")
				{
					type = EINMAL;
				}
				// Any Type ending in "s" is weekly, checked before the yearly and monthly
				// prefixes. The text without the final "s" is compared case-insensitively and
				// trimmed with each Tag name, so "Montags" selects the Tag whose name reduces to
				// "montag".
				if (type.Substring(type.Length - 1, 1) == "s")
				{
					_modus = WÖCHENTLICH;

					foreach (Tag check_tag in Tag.GetValues())
					{
						if (check_tag.Bezeichnung.ToLower().Trim() == type.Substring(0, type.Length - 1).ToLower().Trim())
						{
							_wochenTag = check_tag;
							break;
						}
					}
				}
				else if (type.Length >= JÄHRLICH.Length && type.Substring(0, JÄHRLICH.Length) == JÄHRLICH)
				{
					// Yearly records match every year on the day and month of the start date.
					_modus = JÄHRLICH;
				}
				else if (type.Length >= MONATLICH.Length && type.Substring(0, MONATLICH.Length) == MONATLICH && type.Substring(type.Length - 3, 3) == "(a)")
				{
					// A monthly Type ending in "(a)" means the n-th working day of the month. n is
					// read from the two characters after the prefix, so a prefix followed by "12
					// (a)" gives 12. If parsing fails, the previous _tagNummer, initially 1,
					// remains.
					_modus = MONATLICH;
					_tagModus = ARBEITSTAG;

					try
					{
						_tagNummer = int.Parse(type.Substring(MONATLICH.Length, 2).Trim());
					}
					catch
					{ }
				}
				else if (type.Length >= MONATLICH.Length && type.Substring(0, MONATLICH.Length) == MONATLICH && type.Substring(type.Length - 3, 3) == "(m)")
				{
					// A monthly Type ending in "(m)" means a fixed day of the month, with the
					// number parsed the same way.
					_modus = MONATLICH;
					_tagModus = MONATSTAG;

					try
					{
						_tagNummer = int.Parse(type.Substring(MONATLICH.Length, 2).Trim());
					}
					catch
					{ }
				}
				else
				{
					// Unrecognised Type texts are normalised to EINMAL in the type field itself,
					// so a later Save stores the normalised text.
					type = EINMAL;
					_modus = EINMAL;
				}
			}
			// Applies only when the start time is not after the end time and Datum is not after
			// the end date. A null end date never limits it.
			if (this.VonInMinuten <= this.BisInMinuten && (this.enddatum == null || this.enddatum.Date.Date >= Datum.Date))
			{
				if (this._modus == EINMAL)
				{
					return Datum.Date == this.startdatum.Date;
				}
				if (this._modus == WÖCHENTLICH)
				{
					// DayOfWeek counts Sunday as 0, so the Tag ID is reduced modulo 7; a Tag ID of
					// 7 matches Sunday.
					return (int)Datum.DayOfWeek == this._wochenTag.ID % 7;
				}
				if (this._modus == JÄHRLICH)
				{
					return Datum.Day == this.startdatum.Day && Datum.Month == this.startdatum.Month;
				}
				// Fixed-day mode: months shorter than _tagNummer never match, for example day 31
				// in April.
				if (this._tagModus == MONATSTAG)
				{
					return Datum.Day == this._tagNummer;
				}
				{
					// One key per calendar month; March 2024 gives 2024*12+3 = 24291.
					int dat_int = Datum.Year * 12 + Datum.Month;

					// Each month is computed once and then answered from the map, including months
					// stored with 0.
					if (this._monatsMap.ContainsKey(dat_int))
					{
						return this._monatsMap[dat_int] == Datum.Day;
					}  

					Betriebskalendar b = null;

					// If the calendar cannot be loaded, the method returns false without caching,
					// so the next call tries again.
					try
					{
						b = Betriebskalendar.GetBetriebskalender(this.kalenderID);
					}
					catch
					{
						return false;
					}

					DateTime d2 = new DateTime(Datum.Year, Datum.Month, 1, 0, 0, 0);
					bool flag = false;


					int j = 0;
					// Walks day by day from the 1st until n working days are counted or the month
					// ends.
					while (j < this._tagNummer && d2.Month == Datum.Month)
					{
						flag = false;
						// A day counts only if the calendar works on holidays, or if the holiday
						// lookup for that single day does not return exactly one entry; then the
						// weekday checkbox decides.
						if (b.ArbeitAnFeiertage || Betriebskalendar.FeiertageList(d2, d2, User.Current.Mandant.DefaultLandID).Count != 1)
						{
							// Converts DayOfWeek, where Sunday is 0, to a Monday-based index 0 to
							// 6, with Sunday as 6.
							int weekday_id = (int)d2.DayOfWeek - 1;

							if (weekday_id == -1)
							{
								weekday_id = 6;
							}

							flag = b.ArbeitstageCheckboxes[weekday_id];
							if (flag)
							{
								j++;
							}
						}
						// After the loop, d2 is one day past the last examined day.
						d2 = d2.AddDays(1.0);
					}
					// The last examined day is the result only if it was a working day, the count
					// reached n and it lies in the month; otherwise 0 means no match. Example:
					// n=3, Monday to Friday working, no holidays, month starting on Saturday. The
					// 1st and 2nd are skipped and the 3rd to 5th count, so the result is 5.
					int num2 = !flag || (j != this._tagNummer) || (d2.AddDays(-1.0).Month != Datum.Month) ? 0 : d2.AddDays(-1.0).Day;
					this._monatsMap.Add(dat_int, num2);

					return Datum.Day == num2;
				}
			}
			return false;
		}


		/// <summary>
		/// Both locker factories use User.Current rather than the stored user, and ID and AbwID
		/// read the same field.
		/// </summary>
		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(User.Current, "Abweichung", "AbweichungID", this.ID);
		}

		private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(User.Current, "Abweichung", "AbweichungID", AbwID);
		}

		/// <summary>
		/// Uses no instance state and builds the same query as the static overload, but with
		/// User.Current's connection. Haupt_Knoten selects all rows. A KalID above 0 selects that
		/// calendar plus node rows without a calendar for the node or its parent. Otherwise a
		/// KnotID above 0 selects rows of the node, or node rows without a calendar for the parent,
		/// since AND binds before OR in SQL.
		/// </summary>
		public ZephirDataTable Datatable_Abweichung_Laden(int KalID,int KnotID, bool Haupt_Knoten, int ParentKnotenID)
		{
			string SqlQuery="";

			if (Haupt_Knoten)
			{
				SqlQuery=  "SELECT * FROM Abweichung";
			}
            else if(KalID > 0)
            {
                SqlQuery = "SELECT * FROM Abweichung WHERE kalenderID = " + KalID.ToString() + " OR (knotenID = " + KnotID.ToString() + " AND kalenderID = 0) OR (knotenID = " + ParentKnotenID.ToString() + " AND kalenderID = 0)";
            }
            else if (KnotID > 0)
			{
                SqlQuery = "SELECT * FROM Abweichung WHERE knotenID = " + KnotID.ToString() + " AND kalenderID >= 0 OR (knotenID = " + ParentKnotenID.ToString() + " AND kalenderID = 0)";
			}

			// All displayed columns, including dates and status IDs, are described as strings;
			// AbweichungID is passed as the key column.
			ColumnDescriptor[] cds = new ColumnDescriptor[] { 
				new ColumnDescriptor( "aAbweichungNummer", "string"),
				new ColumnDescriptor("Startdatum", "string"),
				new ColumnDescriptor("Enddatum", "string"),
				new ColumnDescriptor("Startzeit", "string"),
				new ColumnDescriptor("Endzeit", "string"),
				new ColumnDescriptor("Type", "string"),
				new ColumnDescriptor("EStatus", "string"),
				new ColumnDescriptor("ABemerkung", "string"),
			};

			return new ZephirDataTable(User.Current.Datenbankverbindung, "Abweichung", SqlQuery, cds, new string[] { "AbweichungID" });
		}
		/// <summary>
		/// Takes a fresh lock and asks for edit mode first, so a row held by another user raises
		/// the lock message instead of being deleted. Any database error during the delete is
		/// reported as the record still being in use.
		/// </summary>
		public void Delete()
		{
			rowLocker = CreateRowVersionInfo();
			QueryEditmode();
			try
			{
				dbConn.DeleteRow("Abweichung", "AbweichungID=" + AbwID.ToString());
				isnew = false;
				this.deleted = true;
				this.modified = false;
			}
			catch (Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet!"));
			}
		}

		public void LeaveEditmode()
		{
			this.rowLocker.LeaveEditmode();
		}

		/// <summary>
		/// Expects "HH:mm": hours from characters 0 to 1 and minutes from 3 to 4, so "07:45" gives
		/// 465. Shorter strings throw, and both callers catch that.
		/// </summary>
		private int ParseHoursMinutes(string HHmm)
		{
			return int.Parse(HHmm.Substring(0, 2).Trim()) * 60 + int.Parse(HHmm.Substring(3, 2).Trim());
		}

		/// <summary>
		/// Passes through the locker's answer; a lock held by another user becomes an
		/// ApplicationException naming that user.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if (this.rowLocker.QueryEditmode())
				{
					return true;
				}

				return false;
			}
			catch (EditmodeFailedException x)
			{
				throw new ApplicationException(Sprachtools.Translate("Die Abweichung kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", x.User.VollName));
			}
		}
		/// <summary>
		/// A record created in this session is deleted, removing its inserted row. Otherwise the
		/// lock is released and the modified flag cleared, but field values are not reloaded.
		/// </summary>
		public void Reject()
		{
			if (isnew)
			{
				Delete();
				return;
			}
			this.LeaveEditmode();
			this.modified = false;
		}


		/// <summary>
		/// Call after changing Type, Startzeit or Endzeit, so that BetrifftTag and the minute
		/// properties parse them again.
		/// </summary>
		public void Reset()
		{
			_modus = "";
			_monatsMap.Clear();
			_vonMin = -1;
			_bisMin = -1;
		}


		/// <summary>
		/// Saves the running number and all editable columns and marks the row version as modified,
		/// all in one transaction. The new and modified flags are cleared only after the commit
		/// succeeds.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();

				if (lfdnr != null)
					lfdnr.Save(aAbweichungnummer);

				dbConn.UpdateValues("Abweichung", "AbweichungID = " + abweichungID.ToString()
				  , new Parameter("Startdatum", Startdatum.Date)
				  , new Parameter("Enddatum", Enddatum)
				  , new Parameter("Startzeit", Startzeit.ToString())
				  , new Parameter("Endzeit", Endzeit.ToString())
				  , new Parameter("knotenID", KnotenID)
				  , new Parameter("kalenderID", KalenderID)
				  , new Parameter("Type", Type)
				  , new Parameter("Estatus", this.abwKnotenStatus)
				  , new Parameter("ABemerkung", this.abwStatus)
				  );

				//Rowlock erstellen
				this.rowLocker.Modify();

				// Flags are reset only after the commit, so a failed save leaves the record marked
				// as new or modified.
				dbConn.Commit();
				isnew = false;
				this.modified = false;
			}
			catch (ZephirDuplicateEntryException x)
			{
				// A duplicate entry is rolled back and reported to the caller; modified stays true.
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Es existiert bereits ein Datensatz mit der Nummer \"{0}\"", aAbweichungnummer), x);
			}
			catch (ZephirIllegalOperationException x)
			{				
				dbConn.Rollback();
				throw new ApplicationException(x.Message);
			}
			catch (Exception x)
			{
				dbConn.Rollback();
				throw new ApplicationException(x.Message);
			}
		}
		/// <summary>
		/// Manual flag setters; Save and Reject also clear the flag.
		/// </summary>
		public void SetModified()
		{
			this.modified = true;
		}
		public void SetModified_false()
		{
			this.modified = false;
		}

		//Statische Methoden die Schichtzeitenverbalten löst.
		public static ZephirDataTable Datatable_Abweichung_Laden(User User,int KalID, int KnotID,bool Haupt_knoten, int ParentKnotenID)
		{
			// Same query selection as the instance overload, but using the given user's
			// connection.
			string SqlQuery="";

			if (Haupt_knoten)
			{
				SqlQuery=  "SELECT * FROM Abweichung";
			}
            else if(KalID > 0)
            {
                SqlQuery = "SELECT * FROM Abweichung WHERE kalenderID = " + KalID.ToString() + " OR (knotenID = " + KnotID.ToString() + " AND kalenderID = 0) OR (knotenID = " + ParentKnotenID.ToString() + " AND kalenderID = 0)";
            }
            else if (KnotID > 0)
			{
                SqlQuery = "SELECT * FROM Abweichung WHERE knotenID = " + KnotID.ToString() + " AND kalenderID >= 0 OR (knotenID = " + ParentKnotenID.ToString() + " AND kalenderID = 0)";
			}

			ColumnDescriptor[] cds = new ColumnDescriptor[] { 
				new ColumnDescriptor( "aAbweichungNummer", "string"),
				new ColumnDescriptor("Startdatum", "string"),
				new ColumnDescriptor("Enddatum", "string"),
				new ColumnDescriptor("Startzeit", "string"),
				new ColumnDescriptor("Endzeit", "string"),
				new ColumnDescriptor("Type", "string"),
				new ColumnDescriptor("EStatus", "string"),
				new ColumnDescriptor("ABemerkung", "string"),
			};

			return new ZephirDataTable(User.Datenbankverbindung, "Abweichung", SqlQuery, cds, new string[] { "AbweichungID" });
		}

		/// <summary>
		/// Returns the calendar's rows except the reduced-work ones, ordered by start time. With
		/// caching on, the first call per calendar stores the list, and later calls return that
		/// same list object. The loaded objects have no locker, user or connection, and knotenID is
		/// not read, so it stays 0.
		/// </summary>
		public static List<Abweichung> GetAbweichungenSortiert(int BetriebskalenderID)
		{
			List<Abweichung> out_list;

			if (ht_cacheAbweichungen == null || !ht_cacheAbweichungen.ContainsKey(BetriebskalenderID))
			{
				// Reduced-work rows are excluded by comparing ABemerkung with the WenigArbeit ID.
				string sql_command = "SELECT * FROM abweichung WHERE ABemerkung != " + AbweichungStatus.WenigArbeit.ID + " " +
					"AND kalenderid = " + BetriebskalenderID.ToString() + " ORDER BY startzeit ASC";

				out_list = new List<Abweichung>();
				using (IDataReaderEx dbdat = User.Current.Datenbankverbindung.getResultReaderEx(sql_command))
				{
					while (dbdat.Read())
					{
						Abweichung abweichung = new Abweichung();
						abweichung.abweichungID = dbdat.GetInt32("abweichungid");
						abweichung.aAbweichungnummer = dbdat.GetString("aAbweichungNummer");
						abweichung.bemerkung = dbdat.GetString("aBemerkung");
						abweichung.Startdatum = dbdat.GetDateTime("Startdatum");
						abweichung.Enddatum = dbdat.GetZephirDate("Enddatum");
						abweichung.Startzeit = dbdat.GetDateTime("Startzeit").ToString("HH:mm");
						abweichung.Endzeit = dbdat.GetDateTime("Endzeit").ToString("HH:mm");
						abweichung.Type = dbdat.GetString("Type");
						abweichung.kalenderID = dbdat.GetInt32("kalenderid");
						abweichung.abwStatus = AbweichungStatus.GetByID(dbdat.GetInt32("ABemerkung"));
						abweichung.abwKnotenStatus = AbweichungKnotenStatus.GetByID(dbdat.GetInt32("eStatus"));

						out_list.Add(abweichung);
					}
				}
			}
			else
			{
				return ht_cacheAbweichungen[BetriebskalenderID];
			}

			// With caching off, nothing is stored and every call queries the database again.
			if (ht_cacheAbweichungen != null)
			{
				ht_cacheAbweichungen.Add(BetriebskalenderID, out_list);
			}

			return out_list;
		}
		#endregion private
	}
}
