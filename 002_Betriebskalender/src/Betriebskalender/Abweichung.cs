/*
 * Models one row of the Abweichung table, a deviation in an operating calendar, and decides for a
 * given date whether it applies. New records get their row, sequence number and edit lock inside
 * one transaction in the constructor; existing ones are read by ID, and Save later writes the
 * fields back and passes the change through the same DataRowLocker. BetrifftTag parses the Type
 * text once and keeps per-month results, so Reset is needed before it sees changed Type, Startzeit
 * or Endzeit values. Static members load a calendar's sorted deviations, optionally through a
 * shared cache, and build grid tables for a calendar or node.
 */
using DatabaseLibrary.Base;
using DatabaseLibrary;
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Runtime.CompilerServices;

using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.LaufendeNummern;
using Stammdaten;

namespace Betriebskalender.Betriebskalender
{
	public class Abweichung : ILockableDatensatz
	{
		/// <summary>
		/// Type texts: a Type starting with the yearly or monthly prefix selects that mode in
		/// BetrifftTag, while the weekly value is only assigned as the parsed mode, since weekly
		/// types are recognised by a trailing "s".
		/// </summary>
		public const string WÖCHENTLICH = "Wöchentlich, ";
		public const string EINMAL = "Ein Mal";
		public const string JÄHRLICH = "Jährlich, ";
		public const string MONATLICH = "Monatlich, ";
		/// <summary>
		/// Selects how _tagNummer is counted in the monthly mode: as the nth working day of the
		/// calendar or as the nth day of the month.
		/// </summary>
		private const int ARBEITSTAG = 0;
		private const int MONATSTAG = 1;

		private DB_Connection dbConn;

		private User user;
		private bool isnew;
		private bool modified;
		private bool deleted;
		/// <summary>
		/// Lock on this row; it stays null when the constructor is called with leer false.
		/// </summary>
		private DataRowLocker rowLocker = null;

		private int abweichungID;
		private string aAbweichungnummer;

		private string bemerkung;

		private DateTime startdatum;
		private ZephirDate enddatum;
		private string startzeit;
		private string endzeit;

		private string type;
		private string abweichungTyp;

		private int knotenID;
		private int kalenderID;
		private AbweichungStatus abwStatus;
		private AbweichungKnotenStatus abwKnotenStatus;

		/// <summary>
		/// Set only by the constructors that insert a row, so only those records pass their number
		/// back to the sequence in Save.
		/// </summary>
		private LaufnummerAlpha lfdnr = null;



		/// <summary>
		/// Deviation lists keyed by calendar ID for GetAbweichungenSortiert; null means caching is
		/// off.
		/// </summary>
		private static Hashtable ht_cacheAbweichungen;


		/// <summary>
		/// Always marks the object new and modified, but inserts a row only when leer is true. The
		/// number comes from the sequence and, if that is empty, from incrementing the largest
		/// numeric value already in aAbweichungNummer. Insert, lock and edit mode share one
		/// transaction, so a lock that can't be taken rolls the insert back; any error is rethrown
		/// as ApplicationException carrying only its message.
		/// </summary>
		public Abweichung(bool leer)
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
            
			isnew = true;
			modified = true;
			if (leer)
			{

				try
				{
					dbConn.BeginTransaction();
					lfdnr = new LaufnummerAlpha(NummerTyp.Abweichung, "Abweichung", "aAbweichungNummer");
					aAbweichungnummer = lfdnr.Nummer;
					if (aAbweichungnummer == "" && aAbweichungnummer == "") { aAbweichungnummer = Laufnummer.Increment(LaufnummerAlpha.GetMaxValueIntFromVarchar("Abweichung", "aAbweichungNummer"));  }

					abweichungID = dbConn.NextAvailableID("Abweichung", "abweichungID");

					dbConn.InsertValues("Abweichung", new Parameter("AbweichungID", abweichungID), new Parameter("aAbweichungNummer", aAbweichungnummer));
					rowLocker = CreateDataRowLocker();
					QueryEditmode();
					dbConn.Commit();
				}
				catch (Exception ex)
				{
					dbConn.Rollback();
					throw new ApplicationException(ex.Message);
				}
			}
		}
        public Abweichung(User user) : this(user, "") { }
        /// <summary>
        /// Works like the leer constructor, but the ID is returned by the insert itself and the
        /// fallback number increments GetMaxValue. A failure whose message contains "Duplicate
        /// Entry" becomes a translated message naming the number.
        /// </summary>
        public Abweichung(User user, string nummer)
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;

            isnew = true;
            modified = true;

            try
            {
                dbConn.BeginTransaction();
                lfdnr = new LaufnummerAlpha(NummerTyp.Abweichung, "Abweichung", "aAbweichungNummer");
                aAbweichungnummer = lfdnr.Nummer;
                if (aAbweichungnummer == "") { aAbweichungnummer = Laufnummer.Increment(LaufnummerAlpha.GetMaxValue("Abweichung", "aAbweichungNummer")); }
                abweichungID = dbConn.InsertValues_ID("Abweichung", new Parameter("aAbweichungNummer", aAbweichungnummer));
                rowLocker = CreateDataRowLocker();
                QueryEditmode();
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                if (ex.Message.Contains("Duplicate Entry")) throw new ApplicationException(Sprachtools.Translate("Es existiert bereits ein Datensatz mit der Nummer \"" + aAbweichungnummer + "\""), ex);
                else throw new ApplicationException(ex.Message);
            }
        }
        /// <summary>
        /// Loads an existing row, so isnew and modified stay false. Times are formatted as HH:mm,
        /// the form ParseHoursMinutes expects. A locker is created but edit mode is not entered, so
        /// QueryEditmode is needed before editing.
        /// </summary>
        public Abweichung(int id)
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;

			abweichungID = id;
			
			using (IDataReaderEx dr = dbConn.getResultReaderEx("Select * from Abweichung where AbweichungID=" + id))
			{
				if (!dr.Read()) throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die Abweichung wurde nicht gefunden!"));
				aAbweichungnummer = dr.GetString("aAbweichungNummer");
				bemerkung = dr.GetString("aBemerkung");
				Startdatum = dr.GetDateTime("Startdatum");
				Enddatum = dr.GetZephirDate("Enddatum");
				Startzeit = dr.GetDateTime("Startzeit").ToString("HH:mm");
				Endzeit = dr.GetDateTime("Endzeit").ToString("HH:mm");
				Type = dr.GetString("Type");
				kalenderID = dr.GetInt32("kalenderid");
				knotenID = dr.GetInt32("knotenID");
				abwStatus = AbweichungStatus.GetByID(dr.GetInt32("ABemerkung"));
				abwKnotenStatus = AbweichungKnotenStatus.GetByID(dr.GetInt32("eStatus"));
			}
			rowLocker = CreateRowVersionInfo();
		}

		/// <summary>
		/// Used by GetAbweichungenSortiert, which fills the fields directly; no user, connection or
		/// locker is set.
		/// </summary>
		private Abweichung()
		{
		}

		public int ID
		{
			get { return abweichungID; }
		}
		public bool Deleted
		{
			get { return deleted; }
		}
		public bool IsNew
		{
			get { return isnew; }
		}
		public bool Modified
		{
			get { return modified; }
		}

		/// <summary>
		/// Setting true creates an empty cache if none exists; setting false drops it with all
		/// cached lists. Entries are never removed one by one, so rows changed in the database are
		/// seen only after caching is switched off and on again.
		/// </summary>
		public static bool CacheDataFromDB_Abweichungen
		{
			get { return ht_cacheAbweichungen != null; }
			set
			{
				if (!value && ht_cacheAbweichungen != null) ht_cacheAbweichungen = null;
				else if (value && ht_cacheAbweichungen == null) ht_cacheAbweichungen = new Hashtable();
			}
		}

		/// <summary>
		/// -1 means not parsed yet; a parse failure stores -2 so it isn't retried, and the getter
		/// then reports 0. Example: "07:30" gives 450.
		/// </summary>
		int _vonMin = -1;
		public int VonInMinuten
		{
			get
			{
				try
				{
					if (_vonMin == -1) _vonMin = ParseHoursMinutes(startzeit);
				}
				catch
				{
					_vonMin = -2;
				}
				return Math.Max(_vonMin, 0);
			}
		}

		/// <summary>
		/// Cached like VonInMinuten, with -3 on failure; an end of 00:00 is taken as the end of the
		/// day, so "08:00" to "00:00" gives 480 to 1440 instead of an inverted range.
		/// </summary>
		int _bisMin = -1;
		public int BisInMinuten
		{
			get
			{
				try
				{
					if (_bisMin == -1) _bisMin = ParseHoursMinutes(endzeit);
				}
				catch
				{
					_bisMin = -3;
				}
				if (_bisMin == 0) _bisMin = 24 * 60;
				return Math.Max(_bisMin, 0);
			}
		}

		/// <summary>
		/// Clears the parsed Type mode, the per-month results and both cached minute values, so
		/// BetrifftTag and the minute properties read the current fields again.
		/// </summary>
		public void Reset()
		{
			_modus = "";
			_monatsMap.Clear();
			_vonMin = -1;
			_bisMin = -1;
		}

		/// <summary>
		/// Parsed form of Type for BetrifftTag; an empty _modus means Type hasn't been parsed yet.
		/// </summary>
		int _tagModus = 0;
		string _modus = "";
		int _tagNummer = 1;
		WochenTag _wochenTag = WochenTag.Montag;

		/// <summary>
		/// Maps the month key Year*12+Month to the matching day of that month, or 0 when the month
		/// has no such working day.
		/// </summary>
		Hashtable _monatsMap = new Hashtable();

		/// <summary>
		/// Returns false before the start date, for WenigArbeit, when VonInMinuten exceeds
		/// BisInMinuten or after Enddatum; otherwise the parsed mode decides. Only the first call
		/// parses Type, and later calls reuse the result until Reset.
		/// </summary>
		public bool BetrifftTag(DateTime datum)
		{
			if (startdatum.Date > datum || AbweichungStatus == AbweichungStatus.WenigArbeit) return false;

			if (_modus == "")
			{
				if (type == "") type = EINMAL;
				// A trailing "s" means weekly: the text without it is compared case-insensitively
				// with each weekday name, e.g. "Montags" gives Montag; with no match the earlier
				// weekday, Montag by default, stays.
				if (type.Substring(type.Length - 1, 1) == "s")
				{
					_modus = WÖCHENTLICH;
					foreach (WochenTag wochentag in WochenTag.GetValues())
					{
						if (wochentag.Bezeichnung.ToLower().Trim() == type.Substring(0, type.Length - 1).ToLower().Trim())
						{
							this._wochenTag = wochentag;
							break;
						}
					}

				}
				else if (type.Length >= JÄHRLICH.Length && type.Substring(0, JÄHRLICH.Length) == JÄHRLICH)
				{
					_modus = JÄHRLICH;

				}
				else if (type.Length >= MONATLICH.Length && type.Substring(0, MONATLICH.Length) == MONATLICH && type.Substring(type.Length - 3, 3) == "(a)")
				{
					_modus = MONATLICH;
					_tagModus = ARBEITSTAG;
					try
					{
						// The two characters after the prefix are the day number, e.g. "Monatlich,
						// 3 (a)" reads "3 " and gives 3; if they don't parse, the earlier value, 1
						// by default, stays.
						this._tagNummer = int.Parse(type.Substring(MONATLICH.Length, 2).Trim());
					}
					catch
					{
					}
				}
				else if (type.Length >= MONATLICH.Length && type.Substring(0, MONATLICH.Length) == MONATLICH && type.Substring(type.Length - 3, 3) == "(m)")
				{
					_modus = MONATLICH;
					_tagModus = MONATSTAG;
					try
					{
						// Same day-number parsing as the working-day case.
						this._tagNummer = int.Parse(type.Substring(MONATLICH.Length, 2).Trim());
					}
					catch
					{
						
					}
				}
				else
				{
					// Unrecognised text, including an empty Type, is rewritten to the one-off
					// value, so the Type property itself changes.
					this.type = EINMAL;
					this._modus = EINMAL;
				}
			}

			if (VonInMinuten > BisInMinuten || (enddatum != null && enddatum.Date.Date < datum.Date)) return false;

			if (_modus == EINMAL)
			{
				return datum.Date == startdatum.Date;
			}
			else if (_modus == WÖCHENTLICH)
			{
				// DayOfWeek counts Sunday as 0, so a weekday ID of 7 matches Sunday and IDs 1 to 6
				// match Monday to Saturday.
				return (int)datum.DayOfWeek == _wochenTag.ID % 7;
			}
			else if (_modus == JÄHRLICH)
			{
				return datum.Day == startdatum.Day && datum.Month == startdatum.Month;
			}

			else if (_tagModus == MONATSTAG)
			{
				return datum.Day == _tagNummer;
			}
			else // _tagModus == ARBEITSTAG
			{
				// Example: March 2024 gives the key 24291; each month is computed once and then
				// answered from the map.
				int key = datum.Year * 12 + datum.Month;
				if (_monatsMap.ContainsKey(key))
				{
					return (int)(_monatsMap[key]) == datum.Day;
				}

				Betriebskalendar kalender;
				try
				{
					// If the calendar can't be loaded the day doesn't match and nothing is stored,
					// so the next call for that month tries again.
					kalender = Betriebskalendar.GetBetriebskalender(kalenderID);
				}
				catch
				{
					return false;
				}

				DateTime d = new DateTime(datum.Year, datum.Month, 1, 0, 0, 0);
				bool isarbeitstag = false;
				int arbeitstagNr = 0;
				// Walks from the 1st, counting working days until the count reaches _tagNummer or
				// the month ends; d then stands one day past the last day examined.
				for (; arbeitstagNr < _tagNummer && d.Month == datum.Month; d = d.AddDays(1))
				{
					isarbeitstag = false;
					// A day is a candidate when the calendar works on holidays or the holiday list
					// for the tenant's default country doesn't hold exactly one entry for it; the
					// weekday checkbox then decides.
					if (kalender.ArbeitAnFeiertage || Betriebskalendar.FeiertageList(d, d, User.Current.Mandant.DefaultLandID).Count != 1)
					{

						// Maps DayOfWeek to the checkbox index, Monday 0 through Sunday 6.
						int weekDayInd = (int)(d.DayOfWeek) - 1;
						if (weekDayInd == -1) weekDayInd = 6;
						isarbeitstag = kalender.ArbeitstageCheckboxes[weekDayInd];
						if (isarbeitstag)
						{
							arbeitstagNr++;
						}
					}
				}

				// Example: _tagNummer 2, Monday to Friday checked, month starting on a Saturday:
				// the 3rd counts 1, the 4th counts 2, d stops at the 5th, so 4 is stored. If the
				// month runs out first, 0 is stored and no day of it matches.
				int valToSave = isarbeitstag && arbeitstagNr == _tagNummer ? d.AddDays(-1).Day : 0; // wenn alles ok ist, dann wurde als Letztes ein richtiger Tag gefunden
				_monatsMap.Add(key, valToSave);
				return datum.Day == valToSave;

			}
		}

		/// <summary>
		/// Reads hours from characters 0 and 1 and minutes from 3 and 4; shorter or non-numeric
		/// text throws, which the minute properties catch.
		/// </summary>
		private int ParseHoursMinutes(string HHmm)
		{
			int hours = int.Parse(HHmm.Substring(0, 2).Trim());
			int mins = int.Parse(HHmm.Substring(3, 2).Trim());
			return hours * 60 + mins;
		}

		/// <summary>
		/// Returns one calendar's deviations, without WenigArbeit, ordered by start time. With
		/// caching on, later calls return the same ArrayList instance, so any change a caller makes
		/// to it is seen by every later caller.
		/// </summary>
		public static System.Collections.ArrayList GetAbweichungenSortiert(int betriebskalenderID)
		{
			System.Collections.ArrayList returnVal;

			if (ht_cacheAbweichungen == null || !ht_cacheAbweichungen.ContainsKey(betriebskalenderID))
			{

				// Filters ABemerkung, the status column, by the WenigArbeit ID.
				string command = "SELECT * FROM abweichung WHERE ABemerkung != " + (int)AbweichungStatus.WenigArbeit.ID + " AND kalenderid = " + betriebskalenderID + " ORDER BY startzeit ASC";
				// war noch nicht im Cache -> nun aus Datenbank laden
				returnVal = new System.Collections.ArrayList();

				using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(command))
				{
					while (dr.Read())
					{
						Abweichung a = new Abweichung();

						a.abweichungID = dr.GetInt32("abweichungid");
						a.aAbweichungnummer = dr.GetString("aAbweichungNummer");
						a.bemerkung = dr.GetString("aBemerkung");
						a.Startdatum = dr.GetDateTime("Startdatum");
						a.Enddatum = dr.GetZephirDate("Enddatum");
						a.Startzeit = dr.GetDateTime("Startzeit").ToString("HH:mm");
						a.Endzeit = dr.GetDateTime("Endzeit").ToString("HH:mm");
						a.Type = dr.GetString("Type");
						a.kalenderID = dr.GetInt32("kalenderid");
						a.abwStatus = AbweichungStatus.GetByID(dr.GetInt32("ABemerkung"));
						a.abwKnotenStatus = AbweichungKnotenStatus.GetByID(dr.GetInt32("eStatus"));

						returnVal.Add(a);
					}
				}
			}
			else
			{
				// ist schon im Cache -> aus dem Cache holen und zurückgeben
				return (ArrayList)ht_cacheAbweichungen[betriebskalenderID];
			}

			// Stored only while caching is on; with caching off every call reads the database
			// again.
			if (ht_cacheAbweichungen != null) ht_cacheAbweichungen.Add(betriebskalenderID, returnVal);

			return returnVal;
		}
			


		public string Abweichungnummer
		{
			get { return aAbweichungnummer; }
			set
			{
					try
					{
						aAbweichungnummer = value;
					}
					catch (FormatException exc)
					{
						throw new ApplicationException(exc.Message);
					}
			}
		}

		/// <summary>
		/// The getter drops any time part, so Save always writes the date only.
		/// </summary>
		public DateTime Startdatum
		{
			get
			{
				return startdatum.Date;
			}
			set
			{

				startdatum = value;
			}
		}

		public ZephirDate Enddatum
		{
			get { return enddatum; }
			set { enddatum = value; }
		}
        public string Startzeit
        {
            get { return startzeit; }
            set { startzeit = value; }
        }
        public string Endzeit
        {
            get { return endzeit; }
            set { endzeit = value; }
        }
        public string Type
        {
            get { return type; }
            set { type = value; }
        }
        public int KnotenID
		{
			get { return knotenID; }
			set { knotenID = value; }
		}
        public int KalenderID
        {
            get { return kalenderID; }
            set { kalenderID = value; }
        }
        /// <summary>
        /// Reads and writes the same field that ID returns.
        /// </summary>
        public int AbwID
		{

			get { return abweichungID; }
			set { abweichungID = value; }
		}

		public string AbweichungTyp
		{
			get { return abweichungTyp; }
			set { abweichungTyp = value; }
		}

		public AbweichungStatus AbweichungStatus
		{
			get { return this.abwStatus; }
			set
			{
				this.abwStatus = value;
			}
		}

		public AbweichungKnotenStatus AbweichungKnotenStatus
		{
			get { return this.abwKnotenStatus; }
			set
			{
				this.abwKnotenStatus = value;
			}
		}


		public string Bemerkung
		{
			get { return bemerkung; }
			set
			{

				bemerkung = value;
			}
		}

		/// <summary>
		/// Writes all fields in one transaction and marks the record saved. On a duplicate entry
		/// the transaction is rolled back, the flags stay unchanged and an ApplicationException is thrown.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				// Passes the number back to the sequence inside the same transaction as the
				// update.
				if (lfdnr != null)
				{
					lfdnr.Save(aAbweichungnummer);
				}

				dbConn.UpdateValues("Abweichung", "AbweichungID = " + abweichungID, new Parameter("Startdatum", Startdatum.Date), new Parameter("Enddatum", Enddatum), new Parameter("Startzeit", Startzeit.ToString()), new Parameter("Endzeit", Endzeit.ToString()), new Parameter("knotenID", KnotenID), new Parameter("kalenderID", KalenderID), new Parameter("Type", Type), new Parameter("Estatus", abwKnotenStatus), new Parameter("ABemerkung", abwStatus));
				// Modify runs inside the transaction, so its failure also rolls back the update;
				// isnew and modified are cleared only after the commit succeeds.
				rowLocker.Modify();
				dbConn.Commit();
				isnew = false;
				modified = false;
			}
			catch (ZephirDuplicateEntryException exc)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Es existiert bereits ein Datensatz mit der Nummer \"" + aAbweichungnummer + "\""), exc);
			}
			catch (ZephirIllegalOperationException exc2)
			{
				dbConn.Rollback();
				throw new ApplicationException(exc2.Message);
			}
			catch (Exception exc3)
			{
				dbConn.Rollback();
				throw new ApplicationException(exc3.Message);
			}

		}
		/// <summary>
		/// Takes a fresh lock and enters edit mode before the try, so a row held by another user
		/// fails with that message; any failure of the delete itself is reported as the record
		/// still being in use. No transaction is opened here.
		/// </summary>
		public void Delete()
		{
			rowLocker = CreateRowVersionInfo();
			QueryEditmode();
			try
			{

				dbConn.DeleteRow("Abweichung", "AbweichungID=" + AbwID);
				isnew = false;
				deleted = true;
				modified = false;
			}
			catch (Exception)
			{
				throw new ApplicationException((Sprachtools.Translate("Datensatz wird noch verwendet!")));
			}
		}

		/// <summary>
		/// A new record's inserted row is deleted; an existing record only leaves edit mode, and
		/// its field values in memory are not reloaded.
		/// </summary>
		public void Reject()
		{
			if (isnew) Delete();
			else
			{
				LeaveEditmode();
				modified = false;
			}
		}

		public void SetModified()
		{
			modified = true;
		}
		public void SetModified_false()
		{
			modified = false;
		}

		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(User.Current, "Abweichung", "AbweichungID", ID);
		}
		private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(User.Current, "Abweichung", "AbweichungID", this.AbwID);
		}

		/// <summary>
		/// Returns the locker's answer; when another user holds the row, the failure becomes a
		/// translated ApplicationException naming that user.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if (rowLocker.QueryEditmode()) return true;
				return false;
			}
			catch (EditmodeFailedException exc)
			{
				throw new ApplicationException(Sprachtools.Translate("Die Abweichung kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", exc.User.VollName));
			}
		}
		public void LeaveEditmode()
		{
			rowLocker.LeaveEditmode();
		}
		public bool Editiermodus
		{
			get { return this.rowLocker.Editiermodus; }
		}
        /// <summary>
        /// haupt_knoten lists every row; a positive kalID lists that calendar's rows plus rows with
        /// kalenderID 0 of the node or its parent; otherwise a positive knotID lists, since AND
        /// binds before OR, the node's rows with kalenderID 0 or more plus the parent's rows with
        /// kalenderID 0. With neither, the command stays empty. Uses User.Current's connection.
        /// </summary>
        public ZephirDataTable Datatable_Abweichung_Laden(int kalID, int knotID, bool haupt_knoten, int parentKnotenID)
        {
            string command = "";
            if (haupt_knoten)
            {
                command = "SELECT * FROM Abweichung";
            }
            else
            { 
            	    if (kalID > 0)
                    {
                        command = "SELECT * FROM Abweichung WHERE kalenderID = " + kalID + " OR (knotenID = " + knotID + " AND kalenderID = 0) OR (knotenID = " + parentKnotenID + " AND kalenderID = 0)";
                    }
                    else if (knotID > 0)
                    {
                        command = "SELECT * FROM Abweichung WHERE knotenID = " + knotID + " AND kalenderID >= 0 OR (knotenID = " + parentKnotenID + " AND kalenderID = 0)";
                    }
            
            }
            // Every listed column is typed as a string, and AbweichungID is the key column.
            ColumnDescriptor[] descriptor = new ColumnDescriptor[]
			{ 
				new ColumnDescriptor("aAbweichungNummer", "string"), new ColumnDescriptor("Startdatum", "string"), 
                new ColumnDescriptor("Enddatum", "string"), new ColumnDescriptor("Startzeit", "string"), 
                new ColumnDescriptor("Endzeit", "string"), new ColumnDescriptor("Type", "string"),
                new ColumnDescriptor("EStatus", "string"), new ColumnDescriptor("ABemerkung", "string")
            };

            ZephirDataTable zdt = new ZephirDataTable(User.Current.Datenbankverbindung, "Abweichung", command, descriptor, new string[] { "AbweichungID" });
            return zdt;
        }
        
		/// <summary>
		/// Same query rules as the instance version, but runs on the given user's connection.
		/// </summary>
		public static ZephirDataTable Datatable_Abweichung_Laden(User user, int kalID, int knotID, bool haupt_knoten, int parentKnotenID)
		{
            string command = "";
            if (haupt_knoten)
            {
                command = "SELECT * FROM Abweichung";
            }
            else
            {
        	    if (kalID > 0)
                {
                    command = "SELECT * FROM Abweichung WHERE kalenderID = " + kalID + " OR (knotenID = " + knotID + " AND kalenderID = 0) OR (knotenID = " + parentKnotenID + " AND kalenderID = 0)";
                }
                else if (knotID > 0)
                {
                    command = "SELECT * FROM Abweichung WHERE knotenID = " + knotID + " AND kalenderID >= 0 OR (knotenID = " + parentKnotenID + " AND kalenderID = 0)";
                }
                
            }
			ColumnDescriptor[] descriptor = new ColumnDescriptor[]{ 
                new ColumnDescriptor("aAbweichungNummer", "string"), new ColumnDescriptor("Startdatum", "string"), 
                new ColumnDescriptor("Enddatum", "string"), new ColumnDescriptor("Startzeit", "string"), 
                new ColumnDescriptor("Endzeit", "string"), new ColumnDescriptor("Type", "string"),
                new ColumnDescriptor("EStatus", "string"), new ColumnDescriptor("ABemerkung", "string")
            };

			ZephirDataTable zdt = new ZephirDataTable(user.Datenbankverbindung, "Abweichung",command, descriptor, new string[] { "AbweichungID" });
			return zdt;
		}
	}
}
