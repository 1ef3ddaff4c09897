/*
 * Models one operating calendar, a row of the Betriebskalender table, holding a working window,
 * two pauses and a working-day flag per weekday, and turns those "HH:mm" strings into minutes of
 * capacity. Constructors load or create the row, Save writes every editable column back in a
 * transaction, and a DataRowLocker guards editing. The capacity methods split a shift that crosses
 * midnight into the part before midnight (TagKapazitaet) and the part after it (Extra_Kapazitaet).
 * They report 0 for non-working days and holidays. Holidays come from FeiertageList, which also
 * fills the static Feiertag list the capacity methods read, so the order of calls decides which
 * holidays are seen. Static helpers combine a person's shift-model histories with these calendars
 * to count working days and capacity over a date range, with optional static caches.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.SpecialControls;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using Betriebskalender.EinsatzPlanung;

namespace Betriebskalender.Betriebskalendar
{
	public partial class Betriebskalendar : ILockableDatensatz
	{
		#region Membervariablen
		/// <summary>
		/// The lower-cased name plus "s" (for example "montags") is the type string a weekly
		/// deviation must carry. Index 0 is Monday, matching the per-day arrays and column prefix
		/// 1.
		/// </summary>
		public string[] Wochentage=new string[]{"Montag","Dienstag","Mittwoch","Donnerstag","Freitag","Samstag","Sonntag"};
		/// <summary>
		/// Index i holds column (i+1)_Arbeitstag. A false entry makes TagKapazitaet and
		/// Extra_Kapazitaet report 0 for that weekday, and a newly created object starts with all
		/// entries false.
		/// </summary>
		public bool[] ArbeitstageCheckboxes=new bool[7];
		/// <summary>
		/// Start of the working window per weekday as "HH:mm". Every capacity method splits on ':'
		/// and parses two integers, so a value without a colon throws IndexOutOfRangeException and
		/// a non-numeric part throws FormatException.
		/// </summary>
		public string[] Von_k = new string[7];
		/// <summary>
		/// End of the window. An end earlier than the start, or equal to a start other than 00:00,
		/// is treated as a shift that runs past midnight.
		/// </summary>
		public string[] Bis_k=new string[7];
		/// <summary>
		/// First pause per weekday. "00:00" to "00:00" adds no minutes, because none of the pause
		/// cases match when start equals end.
		/// </summary>
		public string[] P_von1=new string[7];
		public string[] P_bis1=new string[7];
		/// <summary>
		/// Second pause, handled by the same rules as the first.
		/// </summary>
		public string[] P_von2=new string[7];
		public string[] P_bis2=new string[7];

		/// <summary>
		/// Taken from the current user in every constructor; all reads and writes of this object go
		/// through it.
		/// </summary>
		private DB_Connection dbConn;
		private User user;
		/// <summary>
		/// True from the creating constructor until Save commits. Copy sets it again, so that
		/// Reject on a copy deletes the row.
		/// </summary>
		private bool isnew;
		private bool modified;
		private bool deleted;
		/// <summary>
		/// Lock and version object for this row. The int and string constructors only create it,
		/// the parameterless constructor also enters edit mode, and the bool constructor leaves it
		/// null.
		/// </summary>
		private DataRowLocker rowLocker;

		private int betriebskalendarID;
		private int lohnartID;
		private DateTime angelegtAm;
		private ZephirDate letzteÄnderung;
		private string bemerkung;
		private string bezeichnung;
		private string nummer;
		/// <summary>
		/// Same field backs KnotenID. UnterTyp reads it only while no Struktur is cached.
		/// </summary>
		private int untertypID;
		/// <summary>
		/// Lazily filled by the UnterTyp getter, or set directly by its setter.
		/// </summary>
		private Struktur untertyp;
		private string aBetriebskalendarnummer;
		private bool arbeitAnFeiertage;
		/// <summary>
		/// Set once TagKapazitaet has loaded the holiday list for this object, after which later
		/// TagKapazitaet calls on the same object do not reload it. This also holds for objects
		/// shared through the GetBetriebskalender cache.
		/// </summary>
		public bool FeierTageAusgefuellt = false;
		/// <summary>
		/// Defaults used only by the parameterless constructor.
		/// </summary>
		private const string pausenString="00:00";
		private const string vonString="08:00";
		private const string bisString="17:00";

		/// <summary>
		/// Shared holiday list read by the capacity methods. Every FeiertageList call replaces it,
		/// so for all instances its range is whatever the most recent caller asked for.
		/// </summary>
		public static ArrayList Feiertag=new ArrayList();


		public ArrayList knoten_array_von = new ArrayList();
		public ArrayList knoten_array_bis = new ArrayList();
		public ArrayList arbeitstage_ganze_knoten = new ArrayList();
		/// <summary>
		/// Deviations loaded by Abweichung only while the list is empty, then read by
		/// TagSchichtenAbweichung and Extra_TagSchichtenAbweichung.
		/// </summary>
		private ArrayList abweichung_array = new ArrayList();
		/// <summary>
		/// User-defined holidays of one state for one year. FeiertageList reloads them when the
		/// list is empty, when the state changes or after a reset.
		/// </summary>
		static private ArrayList benutzerdefinierteFeiertage = new ArrayList();
		/// <summary>
		/// Set by the two reset methods and cleared by FeiertageList after it reloads.
		/// </summary>
		static private bool resetFeiertagsCache = false;
		/// <summary>
		/// Running totals that KnotenKapazitaet adds to for every calendar row. Nothing here resets
		/// them, so callers clear them through Tag_Kap, Woch_Kap and Mon_Kap before a new sum.
		/// </summary>
		static int summe_t =0;
		static int summe_w =0;
		static int summe_m =0;
		/// <summary>
		/// Overwritten by every Abweichung call with today's, this week's and this month's
		/// deviation minutes.
		/// </summary>
		static int abw_summe_t =0;
		static int abw_summe_w =0;
		static int abw_summe_m =0;
		/// <summary>
		/// State whose user-defined holidays are cached. It stays 0 until the first FeiertageList
		/// call.
		/// </summary>
		static int alteLandID=0;
		/// <summary>
		/// Cache of calendar objects by ID. Null means caching is off.
		/// </summary>
		static private Hashtable ht_cacheBetriebskalender = null;
		/// <summary>
		/// When false, ResetFeiertagsCacheWennVorgesehen makes the next FeiertageList call reload
		/// the user-defined holidays.
		/// </summary>
		public static bool CacheDataFromDB_Feiertage = false;

		/// <summary>
		/// Supplies the next alphanumeric calendar number to the creating constructor.
		/// </summary>
		private LaufnummerAlpha lfdnr;
		#endregion

		#region Konstruktoren
		/// <summary>
		/// Creates and inserts a new row in one transaction. It takes the database time, the next
		/// free BetriebskalendarID and the next alphanumeric number, and inserts only those three
		/// columns. It then fills every weekday in memory with 08:00–17:00 and 00:00 pauses. All
		/// other columns are written by the first Save.
		/// </summary>
		public Betriebskalendar()
		{
			user=User.Current;
			dbConn=user.Datenbankverbindung;
			
			// Marked new and modified so that Reject deletes the inserted row if the user never
			// saves.
			isnew=true;
			modified=true;

			try
			{
				#region Betriebskalender anlegen
				dbConn.BeginTransaction();
				angelegtAm = dbConn.GetDateTime();
				betriebskalendarID =(int)dbConn.NextAvailableID("Betriebskalender","BetriebskalendarID");

				lfdnr=new LaufnummerAlpha(NummerTyp.Betriebskalender,"Betriebskalender","aBetriebskalendarnummer");
				aBetriebskalendarnummer=lfdnr.Nummer;

				dbConn.InsertValues("Betriebskalender",
									new Parameter("BetriebskalendarID", betriebskalendarID),
									new Parameter("aBetriebskalendarnummer",aBetriebskalendarnummer),
									new Parameter("Dateerstellt",angelegtAm)
					);
				for(int i=0;i<=6;i++) 

				{
					Von_k[i]=vonString;
					Bis_k[i]=bisString;
					P_von1[i]=pausenString;
					P_bis1[i]=pausenString;
					P_von2[i]=pausenString;
					P_bis2[i]=pausenString;
				}
				#endregion

				// The locker is created and edit mode is requested before the commit. If either
				// fails, the catch below rolls the insert back as well.
				rowLocker = CreateDataRowLocker();

				QueryEditmode();
				dbConn.Commit();
			}
			catch(Exception ex)
			{
				// Any failure undoes the insert. Only the message is carried on in the new
				// ApplicationException.
				dbConn.Rollback();
				throw new System.ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Loads the row whose aBetriebskalendarNummer equals OrganisationseinheitNummer, using a
		/// parameterized query. It throws ZephirRecordNotFoundException when no row matches.
		/// </summary>
		public Betriebskalendar(string OrganisationseinheitNummer)
		{
			user=User.Current;
			dbConn=user.Datenbankverbindung;
			betriebskalendarID = ID;
			using(IDataReaderEx reader2 =  dbConn.getResultReaderEx("Select * from Betriebskalender where aBetriebskalendarNummer = @Nummer", new Parameter[]{new Parameter("@Nummer",OrganisationseinheitNummer)}))
			{
				if (!reader2.Read()) 
					throw new ZephirRecordNotFoundException (Sprachtools.Translate("Der Betriebskalender wurde nicht gefunden!"));

				betriebskalendarID=reader2.GetInt32("BetriebskalendarID");
				aBetriebskalendarnummer=reader2.GetString("aBetriebskalendarNummer");
				Bezeichnung = reader2.GetString("aBezeichnung");
				angelegtAm = reader2.GetDateTime("dateErstellt");
				letzteÄnderung = reader2.GetZephirDate("dateletzteAenderung");
				// Stored straight into untertypID; UnterTyp builds the Struktur from it on first
				// access.
				untertypID = reader2.GetNullsafeInt("UnterTypID");
				lohnartID = reader2.GetNullsafeInt("LohnartID");
				Bemerkung=reader2.GetString("Bemerkung");
		
				ArbeitAnFeiertage=reader2.GetBoolean("ArbeitFeiertag");
				// Column prefix i+1 feeds array index i, so column 1 is Monday and column 7 is
				// Sunday.
				for (int i=0;i<7;i++) 
				{
					Von_k[i]=reader2.GetString((i+1)+"_Von");
					Bis_k[i]=reader2.GetString((i+1)+"_Bis");
					P_von1[i]=reader2.GetString((i+1)+"_P_Von1");
					P_bis1[i]=reader2.GetString((i+1)+"_P_Bis1");
					P_von2[i]=reader2.GetString((i+1)+"_P_Von2");
					P_bis2[i]=reader2.GetString((i+1)+"_P_Bis2");
					ArbeitstageCheckboxes[i]=reader2.GetBoolean((i+1)+"_Arbeitstag");
				}
			}
			// Only creates the locker. Edit mode must be requested through QueryEditmode before
			// the object is changed and saved.
			rowLocker = CreateRowVersionInfo();
		}
		
		/// <summary>
		/// Datensätze werden vorerst alle im Memory gehalten. Vermutlich ist es sinnvoll hier zu differenzieren.
		/// </summary>
		public static bool CacheDataFromDB_GetBetriebskalender
		{
			get
			{
				return (ht_cacheBetriebskalender!=null);
			}
			// Turning caching on keeps any existing entries, and turning it off discards every
			// cached object. After that, GetBetriebskalender reads from the database again on each
			// call.
			set
			{
				if (! value && ht_cacheBetriebskalender!=null)
				{
					ht_cacheBetriebskalender=null;
				}
				if (value && ht_cacheBetriebskalender==null)
				{
					ht_cacheBetriebskalender=new Hashtable();
				}
			}
		}

		/// <summary>
		/// Without the cache, each call builds a fresh object from the database. With the cache,
		/// the first object for an id is kept and returned to every later caller. Changes made on
		/// it, for example to Von_k or FeierTageAusgefuellt, are then seen by every user of that
		/// id.
		/// </summary>
		static public Betriebskalendar GetBetriebskalender(int id)
		{
			if (ht_cacheBetriebskalender==null)
			{
				return new Betriebskalendar(id);
			}

			if (ht_cacheBetriebskalender.ContainsKey(id))
			{
				return (Betriebskalendar) ht_cacheBetriebskalender[id];
			}

			Betriebskalendar rv=new Betriebskalendar(id);
			ht_cacheBetriebskalender.Add(id,rv);
			return rv;

		}

		/// <summary>
		/// Copies working days, times, pauses, the holiday flag and the subtype from the row with
		/// the given ID; name, remark and number stay unchanged. The arrays are taken over by
		/// reference from a temporary object that nothing else holds.
		/// </summary>
		public void CopyByID(int ID)
		{
			Betriebskalendar b =new Betriebskalendar(ID);
			arbeitAnFeiertage=b.arbeitAnFeiertage;
			ArbeitstageCheckboxes=b.ArbeitstageCheckboxes;
			P_bis1=b.P_bis1;
			P_von1=b.P_von1;
			P_bis2=b.P_bis2;
			P_von2=b.P_von2;
			untertypID=b.untertypID;
			Von_k=b.Von_k;
			Bis_k=b.Bis_k;
			UnterTyp=b.UnterTyp;
		}
		
		/// <summary>
		/// Loads the row by primary key, with the same column mapping as the number-based
		/// constructor, except that the subtype is set through KnotenID.
		/// </summary>
		public Betriebskalendar(int id)
		{
			user=User.Current;
			dbConn=user.Datenbankverbindung;
			betriebskalendarID = ID;
			using(IDataReaderEx dr =  dbConn.getResultReaderEx("Select * from Betriebskalender where BetriebskalendarID="+id))
			{
				if (!dr.Read()) 
					throw new ZephirRecordNotFoundException (Sprachtools.Translate("Der Betriebskalender wurde nicht gefunden!"));

				betriebskalendarID=dr.GetInt32("BetriebskalendarID");
				aBetriebskalendarnummer=dr.GetString("aBetriebskalendarNummer");
				Bezeichnung = dr.GetString("aBezeichnung");
				angelegtAm = dr.GetDateTime("dateErstellt");
				letzteÄnderung = dr.GetZephirDate("dateletzteAenderung");
				KnotenID = dr.GetNullsafeInt("UnterTypID");
				lohnartID = dr.GetNullsafeInt("LohnartID");
				Bemerkung=dr.GetString("Bemerkung");
		
				ArbeitAnFeiertage=dr.GetBoolean("ArbeitFeiertag");
				for (int i=0;i<7;i++) 
				{
					Von_k[i]=dr.GetString((i+1)+"_Von");
					Bis_k[i]=dr.GetString((i+1)+"_Bis");
					P_von1[i]=dr.GetString((i+1)+"_P_Von1");
					P_bis1[i]=dr.GetString((i+1)+"_P_Bis1");
					P_von2[i]=dr.GetString((i+1)+"_P_Von2");
					P_bis2[i]=dr.GetString((i+1)+"_P_Bis2");
					ArbeitstageCheckboxes[i]=dr.GetBoolean((i+1)+"_Arbeitstag");
				}
			}
			rowLocker = CreateRowVersionInfo();

		}

		/// <summary>
		/// Builds an empty object with only the user and the connection; no row is read or created.
		/// rowLocker stays null, so the edit-mode members and Save need an object from one of the
		/// other constructors.
		/// </summary>
		public Betriebskalendar(bool b)
		{
			user=User.Current;
			dbConn=user.Datenbankverbindung;
		}

		#endregion

		/// <summary>
		/// Same field as BetriebskalenderID, which also offers a setter.
		/// </summary>
		public int ID
		{
			get
			{
				return betriebskalendarID;
			}
		}

		/// <summary>
		/// Writes every editable column of the row in one transaction and updates the lock's
		/// version through rowLocker.Modify before committing. isnew and modified are cleared only
		/// after the commit succeeds.
		/// </summary>
		public void Save()
		{
	
			// Working-day flags are written as 0 or 1 integers, while ArbeitFeiertag below is
			// passed as a bool.
			int [] arb_Feiertag=new int[7];
			for (int i=0;i<7;i++) 
			{
				if (ArbeitstageCheckboxes[i]==true) 
				{
					arb_Feiertag[i]=1;
				}
					else
				{
					arb_Feiertag[i]=0;
				}
			}
			try
			{
				#region Betriebskalender speichern
				dbConn.BeginTransaction();

				ArrayList values = new ArrayList();

				values.Add(new Parameter("aBezeichnung",Bezeichnung));
				values.Add(new Parameter("aBetriebskalendarNummer",aBetriebskalendarnummer));
				values.Add(new Parameter("dateErstellt",AngelegtAm));
				values.Add(new Parameter("dateLetzteAenderung",LetzteÄnderung));
				// UnterTypID is written only when a subtype is set, so clearing the subtype leaves
				// the stored value as it was.
				if (UnterTyp!=null)
					values.Add(new Parameter("UnterTypID",UnterTyp.StrukturID));

				// Tageswerte
				values.Add(new Parameter("1_Von",Von_k[0]));
				values.Add(new Parameter("2_Von",Von_k[1]));
				values.Add(new Parameter("3_Von",Von_k[2]));
				values.Add(new Parameter("4_Von",Von_k[3]));
				values.Add(new Parameter("5_Von",Von_k[4]));
				values.Add(new Parameter("6_Von",Von_k[5]));
				values.Add(new Parameter("7_Von",Von_k[6]));

				values.Add(new Parameter("1_Bis",Bis_k[0]));
				values.Add(new Parameter("2_Bis",Bis_k[1]));
				values.Add(new Parameter("3_Bis",Bis_k[2]));
				values.Add(new Parameter("4_Bis",Bis_k[3]));
				values.Add(new Parameter("5_Bis",Bis_k[4]));
				values.Add(new Parameter("6_Bis",Bis_k[5]));
				values.Add(new Parameter("7_Bis",Bis_k[6]));

				values.Add(new Parameter("1_P_Von1",P_von1[0]));
				values.Add(new Parameter("2_P_Von1",P_von1[1]));
				values.Add(new Parameter("3_P_Von1",P_von1[2]));
				values.Add(new Parameter("4_P_Von1",P_von1[3]));
				values.Add(new Parameter("5_P_Von1",P_von1[4]));
				values.Add(new Parameter("6_P_Von1",P_von1[5]));
				values.Add(new Parameter("7_P_Von1",P_von1[6]));

				values.Add(new Parameter("1_P_Bis1",P_bis1[0]));
				values.Add(new Parameter("2_P_Bis1",P_bis1[1]));
				values.Add(new Parameter("3_P_Bis1",P_bis1[2]));
				values.Add(new Parameter("4_P_Bis1",P_bis1[3]));
				values.Add(new Parameter("5_P_Bis1",P_bis1[4]));
				values.Add(new Parameter("6_P_Bis1",P_bis1[5]));
				values.Add(new Parameter("7_P_Bis1",P_bis1[6]));

				values.Add(new Parameter("1_P_Von2",P_von2[0]));
				values.Add(new Parameter("2_P_Von2",P_von2[1]));
				values.Add(new Parameter("3_P_Von2",P_von2[2]));
				values.Add(new Parameter("4_P_Von2",P_von2[3]));
				values.Add(new Parameter("5_P_Von2",P_von2[4]));
				values.Add(new Parameter("6_P_Von2",P_von2[5]));
				values.Add(new Parameter("7_P_Von2",P_von2[6]));

				values.Add(new Parameter("1_P_Bis2",P_bis2[0]));
				values.Add(new Parameter("2_P_Bis2",P_bis2[1]));
				values.Add(new Parameter("3_P_Bis2",P_bis2[2]));
				values.Add(new Parameter("4_P_Bis2",P_bis2[3]));
				values.Add(new Parameter("5_P_Bis2",P_bis2[4]));
				values.Add(new Parameter("6_P_Bis2",P_bis2[5]));
				values.Add(new Parameter("7_P_Bis2",P_bis2[6]));
				
				values.Add(new Parameter("1_Arbeitstag",arb_Feiertag[0]));
				values.Add(new Parameter("2_Arbeitstag",arb_Feiertag[1]));
				values.Add(new Parameter("3_Arbeitstag",arb_Feiertag[2]));
				values.Add(new Parameter("4_Arbeitstag",arb_Feiertag[3]));
				values.Add(new Parameter("5_Arbeitstag",arb_Feiertag[4]));
				values.Add(new Parameter("6_Arbeitstag",arb_Feiertag[5]));
				values.Add(new Parameter("7_Arbeitstag",arb_Feiertag[6]));
			
				values.Add(new Parameter("Bemerkung",bemerkung));
				values.Add(new Parameter("ArbeitFeiertag",arbeitAnFeiertage));

				Parameter[] valArray=new Parameter[values.Count];
				values.CopyTo(valArray);
				
				// aBetriebskalendarNummer is part of the update. A number clash reported as
				// ZephirDuplicateEntryException is turned into the translated hint below.
				dbConn.UpdateValues(
					"Betriebskalender",
					"BetriebskalendarID = "+betriebskalendarID,
					valArray);

				rowLocker.Modify();
			
				dbConn.Commit();
				isnew = false;
				modified = false;

				#endregion

			}
		
			catch (ZephirDuplicateEntryException)
			{
				// Every failure path rolls back first and rethrows as ApplicationException. Only
				// the duplicate case replaces the message.
				dbConn.Rollback();
				throw new System.ApplicationException(Sprachtools.Translate("Die Nummer existiert bereits bitte wählen Sie eine andere aus!"));
			}
			catch(ZephirIllegalOperationException inop_ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(inop_ex.Message);
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
			
		}

		/// <summary>
		/// Requires edit mode first, so if another user holds the row, QueryEditmode throws before
		/// anything is deleted. It then removes the row and all Abweichung rows whose KalenderID
		/// equals this ID, without opening a transaction here.
		/// </summary>
		public void Delete()
		{
			QueryEditmode();

			try
			{
				dbConn.DeleteRow("Betriebskalender","BetriebskalendarID="+ID);
				dbConn.DeleteMultipleRows("Abweichung","KalenderID="+ID);
	
				isnew = false;
				deleted = true;
				modified = false;
				return;
			}
				catch(Exception) 
			{
				// Every exception from either delete, whatever its cause, is reported as the
				// record still being in use.
				throw new System.ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet!"));
			}

		}

		/// <summary>
		/// Creates a new record, with its own insert, transaction and edit lock, that takes only
		/// Bezeichnung and UnterTyp from the source. Times and flags keep the defaults of the
		/// parameterless constructor. After Save the copy is marked new and modified again, so
		/// Reject on it deletes it.
		/// </summary>
		public Betriebskalendar Copy(Betriebskalendar aktBetriebskalendar)
		{
			Betriebskalendar newBetriebskalendar = new Betriebskalendar();

			newBetriebskalendar.Bezeichnung = aktBetriebskalendar.Bezeichnung;
			newBetriebskalendar.UnterTyp = aktBetriebskalendar.UnterTyp;

			newBetriebskalendar.Save();
			newBetriebskalendar.SetModified();
			newBetriebskalendar.isnew = true;
			return newBetriebskalendar;
		}

		#region Überschriebene Funktionen
		
		public bool Deleted { get { return deleted; } }
		public bool IsNew { get { return isnew; } }
		public bool Modified { get { return modified; } }
		public void SetModified() { modified = true; }
		public void SetModified_false() { modified = false; }
		/// <summary>
		/// Makes the next FeiertageList call reload the user-defined holidays from the database.
		/// </summary>
		static public void ResetFeiertagsCache()
		{
			resetFeiertagsCache=true;
		}

		static public void ResetFeiertagsCacheWennVorgesehen()
		{
			// Only ever sets the flag and never clears it; FeiertageList clears it after a reload.
			resetFeiertagsCache |= !CacheDataFromDB_Feiertage;
		}

		#endregion

		#region Editiermodusfunktionen

		/// <summary>
		/// Both builders lock the same row, because ID and betriebskalendarID return the same
		/// field.
		/// </summary>
		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(Benutzerverwaltung.User.Current, "Betriebskalender", "BetriebskalendarID", ID);
		}

		private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(Benutzerverwaltung.User.Current, "Betriebskalender", "BetriebskalendarID", betriebskalendarID);
		}

		/// <summary>
		/// Returns what the locker reports. When another user already edits the row, the locker's
		/// EditmodeFailedException becomes an ApplicationException naming that user.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if (rowLocker.QueryEditmode())
					return true;
				else
					return false;
			}
			catch(EditmodeFailedException editex)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Der Betriebskalender kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird",editex.User.VollName));
			}
		}

		public void LeaveEditmode()
		{
			rowLocker.LeaveEditmode();
		}

		public bool Editiermodus
		{
			get
			{
				return rowLocker.Editiermodus;
			}
		}

		/// <summary>
		/// A new, never-saved record is removed completely. An existing one only releases its lock
		/// and drops the modified flag; the field values in memory are not reloaded.
		/// </summary>
		public void Reject()
		{
			if (isnew)
			{
				Delete();
			}
			else
			{
				LeaveEditmode();
				modified = false;
			}
		}
#endregion

		#region Properties

		public DateTime AngelegtAm
		{
			get{return angelegtAm;}
			set{angelegtAm = value;}
		}

		/// <summary>
		/// No setter, so Save writes back the value that was loaded from the database.
		/// </summary>
		public ZephirDate LetzteÄnderung
		{
			get{return letzteÄnderung;}
		}

		public string Bemerkung{
			get{return bemerkung;}
			set{bemerkung=value;}
		}
		public string Bezeichnung{
			get{return bezeichnung;}
			set{bezeichnung=value;}
		}
		public string Nummer{
			get{return nummer;}
			set{nummer=value;}
		}
		/// <summary>
		/// The setter changes the key that Save, Delete and the locker builders use.
		/// </summary>
		public int BetriebskalenderID{
			get{return betriebskalendarID;} 
			set{betriebskalendarID=value;}
			
		}

		public Struktur Typ
		{
			get
			{
				// Creates a new Struktur object on every access.
				return new Struktur(User.Current,9); // Eigenentwicklung hard verlinkt
			}
		}

		/// <summary>
		/// Builds the Struktur from untertypID on first access and caches it; an untertypID of 0
		/// means no subtype. The setter does not change untertypID, and changing KnotenID later
		/// does not replace a Struktur that is already cached.
		/// </summary>
		public Struktur UnterTyp
		{
			get
			{
				if (null != untertyp)
					return untertyp;
				else if (untertypID != 0)
					return (untertyp = new Struktur(User.Current,untertypID));
				else
					return null;
			}
			set { untertyp = value; }
		}
		public string Betriebskalendarnummer
		{
			get{return aBetriebskalendarnummer;}
			set
			{
				try
				{
					aBetriebskalendarnummer=value; 
				}
					catch(FormatException ex)
				{
					throw new ApplicationException(ex.Message);
				}
			}
		}
		public int HauptKnotenID
		{
			get{return 9;}
		}
		/// <summary>
		/// Shares untertypID with UnterTyp; see there for the cached Struktur.
		/// </summary>
		public int KnotenID
		{
			get{return untertypID;}
			set{untertypID=value;}
		}

		public bool ArbeitAnFeiertage
		{
			get{return arbeitAnFeiertage;}
			set{arbeitAnFeiertage=value;}
		}

		/// <summary>
		/// Abweichung reads from the database only while this list is empty, so assigning a filled
		/// list makes it skip the query.
		/// </summary>
		public ArrayList Abweichung_array
		{
			get{return abweichung_array;}
			set{abweichung_array=value;}
		}

		#endregion
		#region Funktionen zur Schichtberechnung

		/// <summary>
		/// Net deviation minutes for one date. Each matching deviation adds its duration, while
		/// bemerkung 1 or 3 subtracts it. Extra_TagSchichtenAbweichung then adds the after-midnight
		/// part of the previous day's deviations. Only the already loaded abweichung_array is used,
		/// so Abweichung must have filled it first.
		/// </summary>
		public int TagSchichtenAbweichung(DateTime date)
		{
			#region Variablen und Feiertage
			string str_startzeit, str_endzeit;
			DateTime aktdate;
			ZephirDate enddate;
			string type;
			int DW=(int) date.DayOfWeek;
			string[] startzeit_hilfsarray = null;
			string[] endzeit_hilfsarray = null;
			int abw_time;
			byte bemerkung;
			bool einmal_gefunden=false;
			int abw_summe=0;

			// DayOfWeek gives Sunday as 0. It is moved to 7 so that DW-1 indexes Wochentage with
			// Monday at 0.
			if (DW == 0) 
			{
				DW=7;
			}

			#endregion
			// alle Einmalabweichungen finden

			foreach (Abweichung_struct aktAbw in abweichung_array)
			{
				// The first pass only finds out whether any one-off deviation ("Ein Mal") covers
				// the date; the second pass uses this to silence weekly deviations.
				type = aktAbw.type;
				aktdate = aktAbw.startdatum.Date;
				enddate = aktAbw.enddatum;

				if (type == "Ein Mal")
				{
					if (date.Date.CompareTo(aktdate) >= 0)
					{
						if (enddate != null)
						{
							if (date.Date.CompareTo(enddate.Date) > 0)
							{
								continue;
							}
						}
						einmal_gefunden = true;
					}
				}
			}

			// vorhandene Abweichungen in Array uebertragen
			foreach (Abweichung_struct aktAbw in abweichung_array)
			{
				#region Variablen für jede Abweichung neu belegen

				// A deviation applies when its type is the weekday string, "Ein Mal", a monthly
				// string built from the date's two-digit day (for example "Monatlich, 05. (m)"),
				// or the yearly "Jährlich, dd.MM." of the date. The date must also lie between the
				// start date and the optional end date, both inclusive.
				str_startzeit = aktAbw.startzeit.ToString();
				str_endzeit = aktAbw.endzeit.ToString();
				aktdate = aktAbw.startdatum.Date;
				enddate = aktAbw.enddatum;
				type = aktAbw.type;
				bemerkung = aktAbw.bemerkung;
				#endregion

				#region Wenn der Wochentag gleich dem gesuchten ist

				// wenn wochentags Abweichung vorhanden
				// aktuelles datum größer als abw-start
				// und aktuelles datum kleiner als abw-ende
				if(type != (Wochentage[DW-1].ToLower()+"s") &&
					type != "Ein Mal" &&
					type != "Monatlich, " + date.ToString("dd") + ". (m)" &&
					type != "Monatlich, " + date.ToString("dd") + ". (a)" &&
					type != "Jährlich, " + date.ToString("dd.MM") + ".")
					continue;

				// Dates before the deviation's start are skipped; the comparison uses dates only.
				if(date.Date.CompareTo(aktdate) < 0)
					continue;

				if((enddate != null) && (date.Date.CompareTo(enddate.Date) > 0))
					continue;
			
				#endregion

				#region Kapazität der Abweichung ermitteln

				startzeit_hilfsarray = str_startzeit.Split(':');
				endzeit_hilfsarray = str_endzeit.Split(':');
	            
				// Duration in minutes from the "HH:mm" strings; for example 09:00–11:30 gives
				// 690-540 = 150.
				abw_time = (Int32.Parse(endzeit_hilfsarray[0]) * 60 + Int32.Parse(endzeit_hilfsarray[1])) - (Int32.Parse(startzeit_hilfsarray[0]) * 60 + Int32.Parse(startzeit_hilfsarray[1]));
					
				// For a deviation crossing midnight only the part up to midnight counts here. For
				// example, 22:00–06:00 gives -960 and then 1440-1320 = 120; the other 360 minutes
				// belong to the next day through Extra_TagSchichtenAbweichung. Equal times other
				// than 00:00, such as 08:00–08:00, also count as crossing and give 960.
				if(abw_time<0 || (abw_time==0 && ((Int32.Parse(endzeit_hilfsarray[0]) * 60 + Int32.Parse(endzeit_hilfsarray[1]))!=0)))
					// von-bis eines Knoten über Mitternacht
				{
					abw_time = 1440 - (Int32.Parse(startzeit_hilfsarray[0]) * 60 + Int32.Parse(startzeit_hilfsarray[1]));
				}

				// 00:00–00:00 stands for the whole day, 1440 minutes.
				if(abw_time==0)
				{
					abw_time = 1440;
				}

				#endregion

				// Schalter ob noch eine einmalige Abweichung vorhanden ist
				if(einmal_gefunden)
				{
					// A one-off deviation covering this date overrides weekly deviations for the
					// same weekday. Their minutes are set to 0, but they still pass through the
					// sign step below.
					if(type == (Wochentage[DW-1].ToLower()+"s"))
						if(date.Date.CompareTo(aktdate) >= 0)
							if((enddate == null) || (date.Date.CompareTo(enddate.Date) <= 0))
							{
								abw_time = 0; 
							}
				}


				// The only effect of bemerkung here is the sign: values 1 and 3 subtract, every
				// other value adds.
				if (bemerkung == 1 || bemerkung == 3)
				{
					abw_summe -= abw_time;
					continue;
				}

				abw_summe += abw_time;
				
			}
			
			return abw_summe + Extra_TagSchichtenAbweichung(date);
		}

		/// <summary>
		/// Minutes of the previous day's deviations that run past midnight. Only that
		/// after-midnight part, the end time in minutes, is summed, with the same sign and one-off
		/// rules as TagSchichtenAbweichung. Deviations that end before midnight add nothing.
		/// </summary>
		public int Extra_TagSchichtenAbweichung(DateTime date)
		{
			#region Variablen und Feiertage
			string str_startzeit, str_endzeit;
			string[] startzeit_hilfsarray = null;
			string[] endzeit_hilfsarray = null;
			int abw_time = 0;
			byte bemerkung;
			int abw_summe=0;
			DateTime aktdate;
			ZephirDate enddate;
			string type;
			bool einmal_gefunden=false;
			TimeSpan ts=new TimeSpan(1,0,0,0);
			// From here on, every weekday and date-range check works on the previous day.
			date=date.Subtract(ts);

			int DW=(int) date.DayOfWeek;
			if (DW==0)
			{
				DW=7;
			}
			#endregion

			// alle Einmalabweichungen finden
			
			foreach (Abweichung_struct aktAbw in abweichung_array)
			{
				type = aktAbw.type;
				aktdate = aktAbw.startdatum.Date;
				enddate = aktAbw.enddatum;

				if (type == "Ein Mal")
				{
					if (date.Date.CompareTo(aktdate) >= 0)
						if ((enddate == null) || (date.Date.CompareTo(enddate.Date) <= 0))
						{
							einmal_gefunden = true;
						}
				}
			}


			// vorhandene Abweichungen in Array uebertragen
			foreach (Abweichung_struct aktAbw in abweichung_array)
			{
				#region Variablen für jede Abweichung neu belegen
				str_startzeit = aktAbw.startzeit.ToString();
				str_endzeit = aktAbw.endzeit.ToString();
				aktdate = aktAbw.startdatum.Date;
				enddate = aktAbw.enddatum;
				type = aktAbw.type;
				bemerkung = aktAbw.bemerkung;
				#endregion

				#region Wenn der Wochentag gleich dem gesuchten ist

				if(type != (Wochentage[DW-1].ToLower()+"s") &&
					type != "Ein Mal" &&
					type != "Monatlich, " + date.ToString("dd") + ". (m)" &&
					type != "Monatlich, " + date.ToString("dd") + ". (a)" &&
					type != "Jährlich, " + date.ToString("dd.MM") + ".")
					continue;

				if(date.Date.CompareTo(aktdate) < 0)
					continue;

				if((enddate != null) && (date.Date.CompareTo(enddate.Date) > 0))
					continue;
				#endregion

				#region Kapazität der Abweichung ermitteln
				
				startzeit_hilfsarray = str_startzeit.Split(':');
				endzeit_hilfsarray = str_endzeit.Split(':');
	
				abw_time = (Int32.Parse(endzeit_hilfsarray[0]) * 60 + Int32.Parse(endzeit_hilfsarray[1])) - (Int32.Parse(startzeit_hilfsarray[0]) * 60 + Int32.Parse(startzeit_hilfsarray[1]));
					
				if(abw_time<0 || (abw_time==0 && ((Int32.Parse(endzeit_hilfsarray[0]) * 60 + Int32.Parse(endzeit_hilfsarray[1]))!=0)))
				{
					// Example: 22:00–06:00 on the previous day adds 360 minutes here.
					abw_time = (Int32.Parse(endzeit_hilfsarray[0]) * 60 + Int32.Parse(endzeit_hilfsarray[1]));

					if(einmal_gefunden)
						if(type == (Wochentage[DW-1].ToLower()+"s"))
							if(date.Date.CompareTo(aktdate) >= 0)
								if((enddate == null) || (date.Date.CompareTo(enddate.Date) <= 0))
								{
									abw_time = 0; 
								}

					if (bemerkung == 1 || bemerkung == 3)
					{
						abw_summe -= abw_time;
					}
					else
					{
						abw_summe += abw_time;
					}
				}	

				#endregion

			}
			return abw_summe;
		}

		/// <summary>
		/// Sums TagSchichtenAbweichung over seven consecutive days. The first day is DW-1 days
		/// before DateTime.Now, where DW (Monday = 1 … Sunday = 7) is taken from date.
		/// </summary>
		public int WocheSchichtenAbweichung(DateTime date)
		{
			int DW = (int)date.DayOfWeek;
			int summe = 0;
			if (DW == 0) 
			{
				DW=7;
			}

			TimeSpan ts = new TimeSpan(DW-1,0,0,0);
			DateTime datum1 = DateTime.Now.Subtract(ts);

			DateTime datum2 = datum1.AddDays(6);
			for(; datum1 <= datum2; datum1 = datum1.AddDays(1))
			{
				summe += TagSchichtenAbweichung(datum1);
			}

			return summe;
		}


		/// <summary>
		/// Takes the number of days from date's month but starts at the first day of the month of
		/// DateTime.Now, adding one TagSchichtenAbweichung per day.
		/// </summary>
		public int MonatSchichtenAbweichung(DateTime date)
		{
			int summe = 0;

			int days_in_month = DateTime.DaysInMonth(date.Year,date.Month);
			DateTime datum1 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);

			for (int i=1;i<=days_in_month;i++)
			{
				summe += TagSchichtenAbweichung(datum1);
				datum1 = datum1.AddDays(1);
			}

			return summe;
		}


		/// <summary>
		/// Loads deviations into abweichung_array on the first call only, while it is empty. It
		/// then recomputes the static day, week and month deviation totals for the database's
		/// current time. The return value is always 0; the results are read through Tag_Abw,
		/// Woch_Abw and Mon_Abw.
		/// </summary>
		public int Abweichung(string knotenid, bool alles, string kalenderid, bool knoten, int parentKnotenID)
		{
			string query="";
			string id="";
			Parameter[] queryParameter=new Parameter[0];
			ArrayList result_array_abw=new ArrayList();
			// With knoten and alles, every Abweichung row is read. With knoten alone, the node's
			// rows with kalenderID >= 0 are read, plus the parent node's rows with kalenderID = 0.
			// Without knoten, this calendar's rows are read, plus rows with kalenderID = 0 of the
			// node and of its parent. In these WHERE clauses AND binds tighter than OR.
			if (knoten)
			{
				if (!alles)
				{
					query = "SELECT * FROM Abweichung WHERE knotenID = @KnotenID AND kalenderID >= 0 "+
											 "OR (knotenID = "+parentKnotenID+" AND kalenderID = 0)";
					queryParameter = new Parameter[]{new Parameter("@KnotenID",knotenid)};
				}
					else
				{
					query = "SELECT * from Abweichung ";
				}
			}
			else
			{
				query = "SELECT * FROM Abweichung WHERE kalenderID = @KalenderID "+
										 "OR (knotenID = @KnotenID AND kalenderID = 0) "+
										 "OR (knotenID = "+parentKnotenID+" AND kalenderID = 0)";
				queryParameter = new Parameter[]{new Parameter("@KalenderID",kalenderid), new Parameter("@KnotenID",knotenid)};
			}

			// Because the list is filled only while empty, later calls with other ids or flags
			// reuse the first result until Abweichung_array is cleared.
			if(abweichung_array.Count==0)
			{
				using(IDataReaderEx reader =  dbConn.getResultReaderEx(query,queryParameter))
				{
					while (reader.Read()) 
					{
						Abweichung_struct i = new Abweichung_struct(
							reader.GetInt32("AbweichungID"), 
							reader.GetInt32("KnotenID"), 
							reader.GetInt32("KalenderID"), 
							reader.GetString("Type"), 
							reader.GetDateTime("Startdatum"), 
							reader.GetZephirDate("Enddatum"),
							reader.GetString("Startzeit"),
							reader.GetString("Endzeit"),
							reader.GetByte("ABemerkung")
							);

						id = reader.GetString("AbweichungID");
						result_array_abw.Add(id);

						abweichung_array.Add(i);
					}
				}
			}

			abw_summe_t = this.TagSchichtenAbweichung(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
			abw_summe_w = this.WocheSchichtenAbweichung(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
			abw_summe_m = this.MonatSchichtenAbweichung(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());

			return 0;
		}

		/// <summary>
		/// Reads every Betriebskalender row, with the same query for both values of alles. It
		/// copies each row's times and flags into this object's fields and adds that row's day,
		/// week and month capacity to the static totals. After the loop, this object holds the
		/// values of the last row read.
		/// </summary>
		public void KnotenKapazitaet(string knotenid, int DayOfWeek, bool alles)
		{
			string query="";
			if (!alles)
			{
				query = "SELECT * from Betriebskalender ";
			}
			else 
			{
				query = "SELECT * from Betriebskalender ";
			}

			using(IDataReaderEx reader =  dbConn.getResultReaderEx(query))
			{
				while (reader.Read()) 
				{
					string[] aktVon = new string[7];
					string[] aktBis = new string[7];
					string[] aktPausenVon_1 = new string[7];
					string[] aktPausenBis_1 = new string[7];
					string[] aktPausenVon_2 = new string[7];
					string[] aktPausenBis_2 = new string[7];
					bool[] aktArbeitstage_k = new bool[7];
				
					// knoten_von, knoten_bis und arbeitstage_checkbox auslesen
					for(int i=0;i<7;i++) 
					{
						aktVon[i]=reader.GetString((i+1)+"_Von");
						aktBis[i]=reader.GetString((i+1)+"_Bis");
						aktPausenVon_1[i]=reader.GetString((i+1)+"_P_Von1");
						aktPausenBis_1[i]=reader.GetString((i+1)+"_P_Bis1");
						aktPausenVon_2[i]=reader.GetString((i+1)+"_P_Von2");
						aktPausenBis_2[i]=reader.GetString((i+1)+"_P_Bis2");
						aktArbeitstage_k[i]=reader.GetBoolean((i+1)+"_Arbeitstag");
					}

					// Array setzen ob Feiertag erlaubt ist oder nicht
					ArbeitAnFeiertage = reader.GetBoolean("ArbeitFeiertag");

					Von_k = aktVon;
					Bis_k = aktBis;
					P_von1 = aktPausenVon_1;
					P_bis1 = aktPausenBis_1;
					P_von2 = aktPausenVon_2;
					P_bis2 = aktPausenBis_2;
					ArbeitstageCheckboxes = aktArbeitstage_k;

				    // DayOfWeek is passed through unchanged and the date is DateTime.Now. Once
				    // TagKapazitaet has filled the holiday list on this object, later rows do not
				    // refill it there.
				    summe_t+=TagKapazitaet(DayOfWeek, DateTime.Now);
                    summe_w+=WocheKapazitaet();
                    summe_m+=MonateKapazitaet();
				}
			}

		}

		/// <summary>
		/// The setters let callers set the totals to 0 before KnotenKapazitaet adds to them.
		/// </summary>
		static public int Tag_Kap
		{
			get{return summe_t;}
			set{summe_t = value;}
		}
		static public int Woch_Kap
		{
			get{return summe_w;}
			set{summe_w = value;}
		}
		static public int Mon_Kap
		{
			get{return summe_m;}
			set{summe_m = value;}
		}

		/// <summary>
		/// Written by Abweichung; the setters allow callers to clear or replace them.
		/// </summary>
		static public int Tag_Abw
		{
			get{return abw_summe_t;}
			set{abw_summe_t = value;}
		}
		static public int Woch_Abw
		{
			get{return abw_summe_w;}
			set{abw_summe_w = value;}
		}
		static public int Mon_Abw
		{
			get{return abw_summe_m;}
			set{abw_summe_m = value;}
		}

		/// <summary>
		/// Pause minutes inside the part of the shift before midnight, for array index DayOfWeek (0
		/// = Monday … 6 = Sunday). A pause counts only if it lies within the shift. In a day shift
		/// it must lie between start and end, and in an overnight shift after the start. A pause
		/// that itself crosses midnight counts only up to midnight.
		/// </summary>
		public int PausenzeitBerechnung(int DayOfWeek)
		{
			int pausenzeit1=0;
			int pausenzeit2=0;
			string[] str_1_von = P_von1[DayOfWeek].Split(':');
			string[] str_1_bis = P_bis1[DayOfWeek].Split(':');
			string[] str_2_von = P_von2[DayOfWeek].Split(':');
			string[] str_2_bis = P_bis2[DayOfWeek].Split(':');

			string[] str_p_von = Von_k[DayOfWeek].Split(':');
			string[] str_p_bis = Bis_k[DayOfWeek].Split(':');

			// All times become minutes since midnight; for example 12:30 gives 750.
			int p_von = Int32.Parse(str_p_von[0]) * 60 + Int32.Parse(str_p_von[1]);
			int p_bis = Int32.Parse(str_p_bis[0]) * 60 + Int32.Parse(str_p_bis[1]);
			int von_1 = Int32.Parse(str_1_von[0]) * 60 + Int32.Parse(str_1_von[1]);
			int bis_1 = Int32.Parse(str_1_bis[0]) * 60 + Int32.Parse(str_1_bis[1]);
			int von_2 = Int32.Parse(str_2_von[0]) * 60 + Int32.Parse(str_2_von[1]);
			int bis_2 = Int32.Parse(str_2_bis[0]) * 60 + Int32.Parse(str_2_bis[1]);

			// Example: shift 08:00–17:00 with pause 12:00–12:30 meets the first case and gives 30.
			// Shift 22:00–06:00 with pause 23:30–00:30 meets the third case and gives 1440-1410 =
			// 30 here. The 30 minutes after midnight come from PausenzeitExtraBerechnung.
			if(	((p_von <= p_bis) && ((von_1 < bis_1) && von_1 >= p_von && bis_1 <= p_bis))		||
			 	((p_von >= p_bis) && (von_1 < bis_1) && (von_1 >= p_von && bis_1 >= p_von)) ||
				((p_bis <= p_von) && ((von_1 > bis_1) && von_1 >= p_von && bis_1 <= p_bis))		)
			{
				if(bis_1 >= von_1)
				{
					pausenzeit1 = bis_1 - von_1;
				}
				else
				{
					pausenzeit1 = 1440 - von_1;
				}
			}

			// The second pause is checked against the same three cases as the first.
			if(	((p_von <= p_bis) && ((von_2 < bis_2) && von_2 >= p_von && bis_2 <= p_bis))		||
				((p_von >= p_bis) && (von_2 < bis_2) && (von_2 >= p_von && bis_2 >= p_von)) ||
				((p_bis <= p_von) && ((von_2 > bis_2) && von_2 >= p_von && bis_2 <= p_bis))		)
			{
				if(bis_2 >= von_2)
				{
					pausenzeit2 = bis_2 - von_2;
				}
				else
				{
					pausenzeit2 = 1440 - von_2;
				}
			}

			return pausenzeit1 + pausenzeit2;
		}

		/// <summary>
		/// Pause minutes after midnight in an overnight shift, for array index DayOfWeek. A shift
		/// whose start lies before its end gives 0.
		/// </summary>
		public int PausenzeitExtraBerechnung(int DayOfWeek) 
		{
			// DayOfWeek = Array-Platz

			int pausenzeit1=0;
			int pausenzeit2=0;

			// A negative index wraps to 6, so a caller passing index -1 gets Sunday.
			if(DayOfWeek < 0)
			{
				DayOfWeek = 6;
			}

			string[] str_1_von = P_von1[DayOfWeek].Split(':');
			string[] str_1_bis = P_bis1[DayOfWeek].Split(':');
			string[] str_2_von = P_von2[DayOfWeek].Split(':');
			string[] str_2_bis = P_bis2[DayOfWeek].Split(':');
			string[] str_p_von = Von_k[DayOfWeek].Split(':');
			string[] str_p_bis = Bis_k[DayOfWeek].Split(':');

			int p_von = int.Parse(str_p_von[0]) * 60 + int.Parse(str_p_von[1]);
			int p_bis = int.Parse(str_p_bis[0]) * 60 + int.Parse(str_p_bis[1]);
			int von_1 = int.Parse(str_1_von[0]) * 60 + int.Parse(str_1_von[1]);
			int bis_1 = int.Parse(str_1_bis[0]) * 60 + int.Parse(str_1_bis[1]);
			int von_2 = int.Parse(str_2_von[0]) * 60 + int.Parse(str_2_von[1]);
			int bis_2 = int.Parse(str_2_bis[0]) * 60 + int.Parse(str_2_bis[1]);

			// Schichtbeginn über Mitternacht
			if((p_von >= p_bis) && ((von_1 < bis_1) && von_1 <= p_bis))  // Periode 1 überlappt
			{
				// Example: shift 22:00–06:00 with pause 02:00–02:30. Since 120 < 150 and 120 <=
				// 360, and then 120 <= 1320 and 150 <= 360, the result is 30.
				if( (von_1 >= p_von && bis_1 >= p_von) || (von_1 <= p_von && bis_1 <= p_bis) )
				{
					pausenzeit1 = bis_1 - von_1; 
				}
			}

			if( (p_bis <= p_von) && ((von_1 > bis_1) && (von_1 >= p_von) && (bis_1 <= p_bis)) )
			{
				// A pause crossing midnight adds only its end minutes; for example 23:30–00:30
				// gives 30.
				pausenzeit1 = (bis_1);
			}

			// Schichtbeginn über Mitternacht
			if((p_von >= p_bis) && ((von_2 < bis_2) && von_2 <= p_bis))  // Periode 2 überlappt
			{
				if( (von_2 >= p_von && bis_2 >= p_von) || (von_2 <= p_von && bis_2 <= p_bis) )
				{
					pausenzeit2 = (bis_2 - von_2); 
				}
			}

			if( (p_bis <= p_von) && ((von_2 > bis_2 && von_2 >= p_von && bis_2 <= p_bis)) )
			{
				pausenzeit2 = (bis_2);
			}

			return pausenzeit1 + pausenzeit2;
		}

		/// <summary>
		/// String variant for callers holding raw values. With bExtra false it returns the full
		/// length of the pauses inside the shift, including parts after midnight; a pause crossing
		/// midnight counts 1440-start+end, so 23:30–00:30 gives 60. With bExtra true it returns
		/// only the after-midnight part, as in PausenzeitExtraBerechnung. The sum comes back as a
		/// decimal string.
		/// </summary>
		public string PausenzeitBerechnung(string pause1von, string pause1bis, string pause2von, string pause2bis, string von, string bis, bool bExtra)
		{
			int pausenzeit1=0;
			int pausenzeit2=0;
			string[] str_1_von = pause1von.Split(':');
			string[] str_1_bis = pause1bis.Split(':');
			string[] str_2_von = pause2von.Split(':');
			string[] str_2_bis = pause2bis.Split(':');
			string[] str_p_von = von.Split(':');
			string[] str_p_bis = bis.Split(':');

			int p_von = int.Parse(str_p_von[0]) * 60 + int.Parse(str_p_von[1]);
			int p_bis = int.Parse(str_p_bis[0]) * 60 + int.Parse(str_p_bis[1]);
			int von_1 = int.Parse(str_1_von[0]) * 60 + int.Parse(str_1_von[1]);
			int bis_1 = int.Parse(str_1_bis[0]) * 60 + int.Parse(str_1_bis[1]);
			int von_2 = int.Parse(str_2_von[0]) * 60 + int.Parse(str_2_von[1]);
			int bis_2 = int.Parse(str_2_bis[0]) * 60 + int.Parse(str_2_bis[1]);

			if(!bExtra)
			{
				// Unlike PausenzeitBerechnung(int), this second case also accepts a pause that
				// lies after midnight within an overnight shift.
				if(	((p_von <= p_bis) && ((von_1 < bis_1) && von_1 >= p_von && bis_1 <= p_bis))		||
					((p_von >= p_bis) && (von_1 < bis_1) && ((von_1 >= p_von && bis_1 >= p_von) || (von_1 <= p_von && bis_1 <= p_bis))) ||
					((p_bis <= p_von) && ((von_1 > bis_1) && von_1 >= p_von && bis_1 <= p_bis))		)
				{
					if(bis_1 >= von_1)
					{
						pausenzeit1 = bis_1 - von_1;
					}
					else
					{
						pausenzeit1 = 1440 - von_1 + bis_1;
					}
				}

				if(	((p_von <= p_bis) && ((von_2 < bis_2) && von_2 >= p_von && bis_2 <= p_bis))		||
					((p_von >= p_bis) && (von_2 < bis_2) && ((von_2 >= p_von && bis_2 >= p_von) || (von_2 <= p_von && bis_2 <= p_bis))) ||
					((p_bis <= p_von) && ((von_2 > bis_2) && von_2 >= p_von && bis_2 <= p_bis))		)
				{
					if(bis_2 >= von_2)
					{
						pausenzeit2 = bis_2 - von_2;
					}
					else
					{
						pausenzeit2 = 1440 - von_2 + bis_2;
					}
				}
			}	
			else	// bExtra!
			{
				// Schichtbeginn über Mitternacht
				if((p_von >= p_bis) && ((von_1 < bis_1) && von_1 <= p_bis))  // Periode 1 überlappt
				{
					if( (von_1 >= p_von && bis_1 >= p_von) || (von_1 <= p_von && bis_1 <= p_bis) )
					{
						pausenzeit1 = bis_1 - von_1; 
					}
				}

				if( (p_bis <= p_von) && ((von_1 > bis_1) && (von_1 >= p_von) && (bis_1 <= p_bis)) )
				{
					pausenzeit1 = (bis_1);
				}

				// Schichtbeginn über Mitternacht
				if((p_von >= p_bis) && ((von_2 < bis_2) && von_2 <= p_bis))  // Periode 2 überlappt
				{
					if( (von_2 >= p_von && bis_2 >= p_von) || (von_2 <= p_von && bis_2 <= p_bis) )
					{
						pausenzeit2 = (bis_2 - von_2); 
					}
				}

				if( (p_bis <= p_von) && ((von_2 > bis_2 && von_2 >= p_von && bis_2 <= p_bis)) )
				{
					pausenzeit2 = (bis_2);
				}
			}
		
			return (pausenzeit1 + pausenzeit2).ToString();
		}

		/// <summary>
		/// Capacity minutes of one date for weekday DayOfWeek, with Sunday as 0 or 7. It takes the
		/// working window up to midnight minus the pauses in it, sets that to 0 on non-working days
		/// or holidays, and adds the after-midnight part of the previous weekday's shift from
		/// Extra_Kapazitaet.
		/// </summary>
		public int TagKapazitaet(int DayOfWeek, DateTime datum)
		{
			user=User.Current;
			string str_von, str_bis, str_p1_von, str_p1_bis, str_p2_von, str_p2_bis;
			string[] hilfsArray=null;
			string[] hilfsArray_2=null;
			TimeSpan ts=new TimeSpan(1,0,0,0);
			datum.Subtract(ts);

			int knoten_zeit = 0;
			int pausenzeit=0;
			int DState = 0;
			DateTime a = new DateTime(datum.Year,12,31);

			// The first call on an object loads holidays from datum to the end of datum's year
			// into the shared Feiertag list, unless holiday work is allowed.
			if(!this.FeierTageAusgefuellt && !this.ArbeitAnFeiertage)
			{
				FeiertageList(datum,a,user.Mandant.Anschrift.BundID);
				this.FeierTageAusgefuellt = true;
			}

			if(DayOfWeek==0) DayOfWeek=7;
			// DState is the previous weekday as 1 … 7. Tuesday (2) gives 1, which is Monday, and
			// Monday gives 0, which is moved to 7 for Sunday.
			DState=DayOfWeek-1;

			if(DState==0) DState=7;	// St

			str_von = Von_k[DayOfWeek-1];
			str_bis = Bis_k[DayOfWeek-1];
			str_p1_von = P_von1[DayOfWeek-1];
			str_p1_bis = P_bis1[DayOfWeek-1];
			str_p2_von = P_von2[DayOfWeek-1];
			str_p2_bis = P_bis2[DayOfWeek-1];

			// von-bis Zeitraum eines Tages in Kapazität umrechnen
			hilfsArray = str_von.Split(':');
			hilfsArray_2 = str_bis.Split(':');
			// Example: 08:00–17:00 gives 1020-480 = 540 minutes.
			knoten_zeit = (Int32.Parse(hilfsArray_2[0]) * 60 + Int32.Parse(hilfsArray_2[1])) - (Int32.Parse(hilfsArray[0]) * 60 + Int32.Parse(hilfsArray[1]));

			// For an overnight window such as 22:00–06:00, only 1440-1320 = 120 minutes count for
			// this date.
			if(knoten_zeit<0 || (knoten_zeit==0 && ((Int32.Parse(hilfsArray_2[0]) * 60 + Int32.Parse(hilfsArray_2[1]))!=0))) // von-bis eines Knoten über Mitternacht
			{
				knoten_zeit = 1440 - (Int32.Parse(hilfsArray[0]) * 60 + Int32.Parse(hilfsArray[1]));
			}

			// Both times at 00:00 mean a full day of 1440 minutes.
			if(knoten_zeit==0)
			{
				knoten_zeit = 1440;
			}

			// Uhrzeit der ersten Tagespause in Kapazität umrechnen
			hilfsArray = str_p1_von.Split(':');
			hilfsArray_2 = str_p1_bis.Split(':');
		
			// Uhrzeit der zweiten Tagespause in Kapazität umrechnen
			hilfsArray = str_p2_von.Split(':');
			hilfsArray_2 = str_p2_bis.Split(':');

			// Umrechnungen Tag, Woche, Monat

			pausenzeit = PausenzeitBerechnung(DayOfWeek-1);

			if (ArbeitstageCheckboxes[DayOfWeek-1]==false) 
			{
				knoten_zeit = 0;
				pausenzeit = 0;
			}
			else
			{
                if(!this.ArbeitAnFeiertage)
				{
					foreach(DateTime aktDate in Feiertag)
					{
						// Holidays are matched by their short date strings in the current culture,
						// so the time of day of either value does not matter.
						if(aktDate.ToShortDateString().CompareTo(datum.ToShortDateString()) == 0)
						{
							knoten_zeit = 0;
							pausenzeit = 0;
						}
					}
				}
			}

			// Sonderregelung 11.11.2003:jeden Tag Mittagspause abziehen und Extrazeit hinzuaddieren
			knoten_zeit -= pausenzeit;

			// Example: a Tuesday at 08:00–17:00 with a 30-minute pause, after a Monday at
			// 22:00–06:00. This gives 540-30 = 510, plus Monday's 360 minutes after midnight minus
			// Monday's pauses after midnight.
			return knoten_zeit + Extra_Kapazitaet(DState,datum);
		}

		/// <summary>
		/// Variant that ignores test and adds the after-midnight part of this date's own shift
		/// instead of the previous day's. Extra_Kapazitaet is called with datum's weekday and
		/// datum+1, so the holiday check inside it looks at datum itself.
		/// </summary>
		public int TagKapazitaet(int DayOfWeek, DateTime datum, bool test)
		{
			user= User.Current;
			string str_von, str_bis, str_p1_von, str_p1_bis, str_p2_von, str_p2_bis;
			string[] hilfsArray=null;
			string[] hilfsArray_2=null;
			TimeSpan ts=new TimeSpan(1,0,0,0);
			datum.Subtract(ts);

			int knoten_zeit = 0;
			int pausenzeit=0;
			int extrazeit=0;
			int DState = 0;
			DateTime a = new DateTime(datum.Year,12,31);


			if(!this.FeierTageAusgefuellt && !this.ArbeitAnFeiertage)
			{
				FeiertageList(datum,a,user.Mandant.Anschrift.BundID);
				this.FeierTageAusgefuellt = true;
			}


			if(DayOfWeek==0) DayOfWeek=7;
			DState=DayOfWeek-1;

			if(DState==0) DState=7;	// St

			str_von = Von_k[DayOfWeek-1];
			str_bis = Bis_k[DayOfWeek-1];
			str_p1_von = P_von1[DayOfWeek-1];
			str_p1_bis = P_bis1[DayOfWeek-1];
			str_p2_von = P_von2[DayOfWeek-1];
			str_p2_bis = P_bis2[DayOfWeek-1];

			// von-bis Zeitraum eines Tages in Kapazität umrechnen
			hilfsArray = str_von.Split(':');
			hilfsArray_2 = str_bis.Split(':');
			knoten_zeit = (Int32.Parse(hilfsArray_2[0]) * 60 + Int32.Parse(hilfsArray_2[1])) - (Int32.Parse(hilfsArray[0]) * 60 + Int32.Parse(hilfsArray[1]));

			if(knoten_zeit<0 || (knoten_zeit==0 && ((Int32.Parse(hilfsArray_2[0]) * 60 + Int32.Parse(hilfsArray_2[1]))!=0))) // von-bis eines Knoten über Mitternacht
			{
				knoten_zeit = 1440 - (Int32.Parse(hilfsArray[0]) * 60 + Int32.Parse(hilfsArray[1]));
			}

			if(knoten_zeit==0)
			{
				knoten_zeit = 1440;
			}

			// Uhrzeit der ersten Tagespause in Kapazität umrechnen
			hilfsArray = str_p1_von.Split(':');
			hilfsArray_2 = str_p1_bis.Split(':');
		
			// Uhrzeit der zweiten Tagespause in Kapazität umrechnen
			hilfsArray = str_p2_von.Split(':');
			hilfsArray_2 = str_p2_bis.Split(':');

			// Umrechnungen Tag, Woche, Monat

			pausenzeit = PausenzeitBerechnung(DayOfWeek-1);

			if (ArbeitstageCheckboxes[DayOfWeek-1]==false) 
			{
				knoten_zeit = 0;
				pausenzeit = 0;
			}
				else
			{
                if(!this.ArbeitAnFeiertage)
				{
					foreach(DateTime aktDate in Feiertag)
					{
						if(aktDate.ToShortDateString().CompareTo(datum.ToShortDateString()) == 0)
						{
							knoten_zeit = 0;
							pausenzeit = 0;
						}
					}
				}
			}

			knoten_zeit -= pausenzeit;

			// (int)datum.DayOfWeek gives Sunday as 0, which Extra_Kapazitaet turns into 7.
			extrazeit = this.Extra_Kapazitaet((int)datum.DayOfWeek, datum.AddDays(1));

			return knoten_zeit + extrazeit;
		}

		/// <summary>
		/// Minutes of an overnight shift of weekday BeforDayOfWeek (1 = Monday … 7 = Sunday, 0 also
		/// meaning Sunday) that fall after midnight, minus the breaks in that part. Returns 0 when
		/// that shift does not cross midnight, the day is not a working day, or the day before
		/// datum is a holiday while holiday work is off.
		/// </summary>
		public int Extra_Kapazitaet(int BeforDayOfWeek, DateTime datum)
		{
			/// sobald ein Datensatz für eine Woche angelegt wird, hat der letzte Tag eine Erweiterung
			/// um mit dem Folgetag zu kapazitieren, grundsätzlich wird der letzte Tag als M-Tag behandelt
			string str_von, str_bis, str_p1_von, str_p1_bis, str_p2_von, str_p2_bis;
			string[] hilfsArray=null;
			string[] hilfsArray_2=null;
			TimeSpan ts=new TimeSpan(1,0,0,0);
			// aktDate is the day on which the overnight shift began, and holidays are checked
			// against it.
			DateTime aktDate = datum.Subtract(ts);
			int knoten_zeit = 0;
			int pausenzeit=0;

			if(BeforDayOfWeek==0) BeforDayOfWeek=7;

			DateTime a = new DateTime(datum.Year,12,31);	
			// Unlike TagKapazitaet, this reloads the shared Feiertag list on every call, from
			// aktDate to the end of datum's year, unless holiday work is allowed.
			if(!this.ArbeitAnFeiertage)
			{
				FeiertageList(aktDate,a,user.Mandant.Anschrift.BundID);
				this.FeierTageAusgefuellt = true;
			}

			str_von = Von_k[BeforDayOfWeek-1];
			str_bis = Bis_k[BeforDayOfWeek-1];
			str_p1_von = P_von1[BeforDayOfWeek-1];
			str_p1_bis = P_bis1[BeforDayOfWeek-1];
			str_p2_von = P_von2[BeforDayOfWeek-1];
			str_p2_bis = P_bis2[BeforDayOfWeek-1];

			// von-bis Zeitraum eines Tages in Kapazität umrechnen
			hilfsArray = str_von.Split(':');
			hilfsArray_2 = str_bis.Split(':');
			knoten_zeit = (Int32.Parse(hilfsArray_2[0]) * 60 + Int32.Parse(hilfsArray_2[1])) - (Int32.Parse(hilfsArray[0]) * 60 + Int32.Parse(hilfsArray[1]));

			if(knoten_zeit<0 || (knoten_zeit==0 && ((Int32.Parse(hilfsArray_2[0]) * 60 + Int32.Parse(hilfsArray_2[1]))!=0))) // von-bis eines Knoten über Mitternacht
			{
				// Only a window that crosses midnight counts here, as its end time in minutes; for
				// example 22:00–06:00 gives 360. A window that stays within one day returns 0
				// straight away.
				knoten_zeit = (Int32.Parse(hilfsArray_2[0]) * 60 + Int32.Parse(hilfsArray_2[1]));
				if (ArbeitstageCheckboxes[BeforDayOfWeek-1]==false) 
				{
					knoten_zeit = 0;
				}
				else if(!this.ArbeitAnFeiertage)
				{
                    // The holiday is checked on the day the shift started, aktDate, one day before
                    // datum. It is skipped when ArbeitAnFeiertage is set.
                    foreach(DateTime aktDate2 in Feiertag)
					{
						if(aktDate2.ToShortDateString().CompareTo(aktDate.ToShortDateString()) == 0)
						{
							knoten_zeit = 0;
						}
					}
				}

			}
			else
			{
				return 0;
			}

			// On a non-working day or a holiday, nothing after midnight is counted.
			if (knoten_zeit==0) 
				return 0;


			// Uhrzeit der ersten Tagespause in Kapazität umrechnen
			hilfsArray = str_p1_von.Split(':');
			hilfsArray_2 = str_p1_bis.Split(':');
		
			// Uhrzeit der zweiten Tagespause in Kapazität umrechnen
			hilfsArray = str_p2_von.Split(':');
			hilfsArray_2 = str_p2_bis.Split(':');

			// Umrechnungen Tag, Woche, Monat
			pausenzeit = PausenzeitExtraBerechnung(BeforDayOfWeek-1);

			// Pauses after midnight are taken off the carried minutes; for example 360 minus a
			// 30-minute pause at 02:00 gives 330.
			if (ArbeitstageCheckboxes[BeforDayOfWeek-1]==false) 
			{

				pausenzeit = 0;
			}
			else if(!this.ArbeitAnFeiertage)
			{
				foreach(DateTime aktDate2 in Feiertag)
				{
					if(aktDate2.ToShortDateString().CompareTo(aktDate.ToShortDateString()) == 0)
					{
						knoten_zeit = 0;
						pausenzeit = 0;
					}
				}
			}

			return knoten_zeit - pausenzeit;
		}

		/// <summary>
		/// Capacity of the current week, Monday to Sunday, starting DW-1 days before DateTime.Now.
		/// Weekday numbers 1 … 7 are passed in order, matching datum1, which starts on Monday. The
		/// week's holidays are loaded first, but TagKapazitaet and Extra_Kapazitaet may replace
		/// that list with wider ranges.
		/// </summary>
		public int WocheKapazitaet()
		{
			int summe = 0;
			int DW=(int) DateTime.Now.DayOfWeek;
			if (DW == 0) 
			{
				DW = 7;
			}

			TimeSpan ts = new TimeSpan(DW-1,0,0,0);
			DateTime datum1 = DateTime.Now.Subtract(ts);

			DateTime datum2 = datum1.AddDays(6);

			FeiertageList(datum1,datum2,Benutzerverwaltung.User.Current.Mandant.Anschrift.BundID);

			for(int i=1;i<=7;i++)
			{
				summe += TagKapazitaet(i,datum1);
				datum1 = datum1.AddDays(1);
			}

			return summe;
		}

		/// <summary>
		/// Takes the number of days from the month of the database date and walks from the first
		/// day of DateTime.Now's month, passing each date's own DayOfWeek.
		/// </summary>
		public int MonateKapazitaet()
		{
			int summe = 0;
			DateTime datum=Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
			int days_in_month = DateTime.DaysInMonth(datum.Year,datum.Month);
			DateTime datum1 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);

			FeiertageList(datum1, datum1.AddDays(days_in_month-1), Benutzerverwaltung.User.Current.Mandant.Anschrift.BundID);
			for (int i=1;i<=days_in_month;i++)
			{
				summe += TagKapazitaet((int) datum1.DayOfWeek, datum1);
				datum1 = datum1.AddDays(1);
			}

			return summe;
		}


		/// <summary>
		/// Returns the holidays between von and bis inclusive and also stores that list in the
		/// static Feiertag field. The user-defined holidays of the state are resolved for each
		/// year, and then the movable feasts from BeweglicheFeierTage are appended. The
		/// user-defined set is cached statically and reloaded only when empty, after a change of
		/// state or after a reset.
		/// </summary>
		public static ArrayList FeiertageList(DateTime von, DateTime bis, int bundeslandID)
		{
			ArrayList arrFeiertage=new ArrayList();
			DateTime date;
			ArrayList arrBenutzerdefinierteFeiertage=new ArrayList();

			ArrayList arrBewFeiertage=BeweglicheFeierTage(von,bis,bundeslandID);

			// The first call takes over the state without counting it as a change.
			if (alteLandID==0)
			{
				alteLandID=bundeslandID;
			}


			if ((benutzerdefinierteFeiertage.Count==0)||(alteLandID!=bundeslandID) || resetFeiertagsCache)
			{
				if (bundeslandID!=0)
				{
					// User-defined holidays are fetched for the database's current year; GetDatum
					// then maps each one to every year of the range.
					DateTime td=Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
					benutzerdefinierteFeiertage=BenutzerdefinierterFeiertag.GetBenutzerdefinierterFeiertage(td.Year,bundeslandID);
					alteLandID = bundeslandID;
					resetFeiertagsCache = false;
				}
				else if (arrBenutzerdefinierteFeiertage.Count==0)
				{
					// Used only for state 0. Only the month and day of these entries matter,
					// because the year is replaced by each loop year below.
					arrFeiertage.Add(new DateTime(2004,1,1));
					arrFeiertage.Add(new DateTime(2004,5,1));
					arrFeiertage.Add(new DateTime(2004,10,3));
					arrFeiertage.Add(new DateTime(2004,12,25));
					arrFeiertage.Add(new DateTime(2004,12,26));
				}
			}

			for (int jahr=von.Year;jahr<=bis.Year;jahr++)
			{
				foreach(BenutzerdefinierterFeiertag b in benutzerdefinierteFeiertage)
				{
					try 
					{
						// A holiday that cannot be resolved for a year, so that GetDatum throws,
						// is skipped without notice.
						date=b.GetDatum(jahr);
						if (date.Date.CompareTo(von.Date)>=0)
							if (date.Date.CompareTo(bis.Date)<=0)
								arrBenutzerdefinierteFeiertage.Add(date);
					} 
					catch (Exception)
					{
					}
				}

				foreach(DateTime tag in arrFeiertage)
				{
					// The year is swapped in for each loop year, so each month and day pair yields
					// one date per year of the range.
					date=new DateTime(jahr,tag.Month,tag.Day);
					if (date.Date.CompareTo(von.Date)>=0)
						if (date.Date.CompareTo(bis.Date)<=0)
							arrBenutzerdefinierteFeiertage.Add(date);
				}
			}
			// Movable feasts are appended after the others. A date that appears in both lists ends
			// up twice, and AnzahlArbeitsFeierTage then counts it twice.
			arrBenutzerdefinierteFeiertage.InsertRange(arrBenutzerdefinierteFeiertage.Count,arrBewFeiertage);

			Feiertag=arrBenutzerdefinierteFeiertage;
			return arrBenutzerdefinierteFeiertage;
		}
		/// <summary>
		/// Starts at day 22 of month 11 and steps back one day at a time until it reaches a
		/// Wednesday, which takes at most six steps.
		/// </summary>
		private static DateTime BussBettagBerechnung(int jahr)
		{
			// sucht den Mittwoch vor dem 23.11
			DateTime BussBettag=new DateTime(jahr,11,22);
			while (BussBettag.Date.DayOfWeek!=DayOfWeek.Wednesday)
			{
				BussBettag=BussBettag.AddDays(-1);
			}
			return BussBettag;
		}

		/// <summary>
		/// Movable feasts for each year from von's year to bis's year, each kept only when it lies
		/// in [von, bis]. All are offsets from the Easter Sunday given by OsterFeiertage.
		/// Rosenmontag and fastnacht are added only for RheinlandPfalz, fronleichnam only for the
		/// seven listed states, and Sachsen also gets the Wednesday from BussBettagBerechnung.
		/// </summary>
		static public ArrayList BeweglicheFeierTage(DateTime von, DateTime bis, int bundeslandID)
		{
			int von_jahr = von.Year;
			int bis_jahr = bis.Year;
			DateTime ostersonntag, rosenmontag, fastnacht, karfreitag, ostermontag, himmmelfahrt, pfingstsonntag, pfingstmontag, fronleichnam;
			ArrayList feiertage=new ArrayList();

			// von_jahr serves as the loop counter, so inside the loop it is the year being
			// processed.
			for(;bis_jahr >= von_jahr;von_jahr++)
			{
				ostersonntag = OsterFeiertage(von_jahr);
				rosenmontag = ostersonntag.AddDays(-48);
				fastnacht = ostersonntag.AddDays(-47);
				karfreitag = ostersonntag.AddDays(-2);
				ostermontag = ostersonntag.AddDays(1);
				himmmelfahrt = ostersonntag.AddDays(39);
				pfingstsonntag = ostersonntag.AddDays(49);
				pfingstmontag = ostersonntag.AddDays(50);
				fronleichnam = ostersonntag.AddDays(60);

				if(ostersonntag.Date.CompareTo(von.Date) >= 0)
					if(ostersonntag.Date.CompareTo(bis.Date) <= 0)
					{
						feiertage.Add(ostersonntag);
					}
				if(ostermontag.Date.CompareTo(von.Date) >= 0)
					if(ostermontag.Date.CompareTo(bis.Date) <= 0)
					{
						feiertage.Add(ostermontag);
					}
				if(karfreitag.Date.CompareTo(von.Date) >= 0)
					if(karfreitag.Date.CompareTo(bis.Date) <= 0)
					{
						feiertage.Add(karfreitag);
					}
				if(himmmelfahrt.Date.CompareTo(von.Date) >= 0)
					if(himmmelfahrt.Date.CompareTo(bis.Date) <= 0)
					{
						feiertage.Add(himmmelfahrt);
					}
				if(pfingstsonntag.Date.CompareTo(von.Date) >= 0)
					if(pfingstsonntag.Date.CompareTo(bis.Date) <= 0)
					{
						feiertage.Add(pfingstsonntag);
					}
				if(pfingstmontag.Date.CompareTo(von.Date) >= 0)
					if(pfingstmontag.Date.CompareTo(bis.Date) <= 0)
					{
						feiertage.Add(pfingstmontag);
					}

				if (bundeslandID==Stammdaten.Länder.BundeslandEnum.RheinlandPfalz.ID)
				{
					if(fastnacht.Date.CompareTo(von.Date) >= 0)
						if(fastnacht.Date.CompareTo(bis.Date) <= 0)
						{
							feiertage.Add(fastnacht);
						}
				}
				if (bundeslandID==Stammdaten.Länder.BundeslandEnum.RheinlandPfalz.ID)
				{
					if(rosenmontag.Date.CompareTo(von.Date) >= 0)
						if(rosenmontag.Date.CompareTo(bis.Date) <= 0)
						{
							feiertage.Add(rosenmontag);
						}
				}
				//fronleichnam in bestimmten Bundesländern
				if (bundeslandID==Stammdaten.Länder.BundeslandEnum.BadenWürttemberg.ID ||
					bundeslandID==Stammdaten.Länder.BundeslandEnum.Bayern.ID ||
					bundeslandID==Stammdaten.Länder.BundeslandEnum.Hessen.ID ||
					bundeslandID==Stammdaten.Länder.BundeslandEnum.NordrheinWestfalen.ID ||
					bundeslandID==Stammdaten.Länder.BundeslandEnum.RheinlandPfalz.ID ||
					bundeslandID==Stammdaten.Länder.BundeslandEnum.Saarland.ID ||
					bundeslandID==Stammdaten.Länder.BundeslandEnum.Sachsen.ID)
				{
					if(fronleichnam.Date.CompareTo(von.Date) >= 0)
						if(fronleichnam.Date.CompareTo(bis.Date) <= 0)
						{
							feiertage.Add(fronleichnam);
						}

				}
				if (bundeslandID==Stammdaten.Länder.BundeslandEnum.Sachsen.ID)
				{
					if (BussBettagBerechnung(von_jahr).Date.CompareTo(von.Date) >= 0)
						if (BussBettagBerechnung(von_jahr).Date.CompareTo(bis.Date) <= 0)
							feiertage.Add(BussBettagBerechnung(von_jahr));
				}

			}
			

			return feiertage;
		}


		/// <summary>
		/// Inclusive at both ends; only the date parts are compared.
		/// </summary>
		public static bool TagIstImZeitraum(DateTime von, DateTime bis, DateTime aktdate)
		{
			if (aktdate.Date.CompareTo(von.Date)>=0)
				if (aktdate.Date.CompareTo(bis.Date)<=0)
					return true;
			return false;
		}

		/// <summary>
		/// Counts the days in [von, bis] that are not working days for the personnel record ID,
		/// always reading the Personal plan. A day counts when no applicable history is found or
		/// when ErsteDatensatzHistory reports a non-zero LviAbstand. Otherwise it adds the number
		/// of plan rows for that holiday whose shift does not allow holiday work.
		/// </summary>
		public static int AnzahlNICHTArbeitstageImZeitraum(DateTime von, DateTime bis, int ID, ArrayList feiertage, string Art)
		{
			int eins = 0;
			int nicht_Arb_tage = 0;
			int weitereArbeitstage=0;

			DateTime lastDate = bis;
			TimeSpan aktAbstandLv_forSwitch = lastDate.Subtract(von);
			ArrayList hilfsObj = new ArrayList();

			// hilfsObj receives the history sets and must start empty. With caching on, it is
			// replaced by the cached list.
			ArrayList arrArbTageObj=GetArrArbTagObjAusfuellung(ID, ref hilfsObj, true);			

			while(von.Date <= bis.Date)
			{
				int aktderGefundene=0,aktIindex=0;

				TimeTableControl.SearchAktSchichtModell(ref  aktderGefundene, ref aktIindex,hilfsObj,von);
				// This code reads an index equal to the list length as no history covering the
				// day.
				if (aktIindex==hilfsObj.Count)
				{
					von=von.AddDays(1);
					nicht_Arb_tage++;
					continue;
				}

				SchichtModellHistorySet hisSetAktuell=(SchichtModellHistorySet)hilfsObj[aktIindex];

				int aktWoAnzahl=hisSetAktuell.WoAnzahl;
				int anzArbWochenTemp=hisSetAktuell.anzArbWochen;
				int aktSchichtModellHistoryID=hisSetAktuell.SchichtModellHistoryID;

				EinsatzHilfsObj Eih=new EinsatzHilfsObj();
				Eih.ArrHistorySet=hilfsObj;

				ErsteDatensatzHistory erste=TimeTableControl.ErsteDatensatzHistory(aktIindex,arrArbTageObj,Eih,von);
				int WocheNr=erste.WoNr;

				if (erste.LviAbstand!=0)
				{
					nicht_Arb_tage++;
				}
				else if (feiertage.Count!=0)
				{
					// Can add more than one for a single day when several plan rows or duplicate
					// holiday dates match.
					weitereArbeitstage=AnzahlArbeitsFeierTage(feiertage,arrArbTageObj,aktWoAnzahl,WocheNr,aktSchichtModellHistoryID,von);
					nicht_Arb_tage+=weitereArbeitstage;
				}

				von=von.AddDays(1);
				continue;

			}

			return eins + nicht_Arb_tage;
		}


		

		/// <summary>
		/// For each holiday equal to abDatum, finds the weekday (Monday = 1 … Sunday = 7) and the
		/// week within the rotation. It counts the plan rows of that history, week and weekday
		/// whose shift does not allow holiday work.
		/// </summary>
		public static int AnzahlArbeitsFeierTage(ArrayList feiertageList,ArrayList arbTageList, int woAnzahl, int ertseWoNr, int historyID, DateTime abDatum)
		{
			int wochenTag=0;
			int woNr=0;
			int cnt=0;

			for (int i=0;i<feiertageList.Count;i++)
			{
				DateTime temp_date=(DateTime)feiertageList[i];
				if (abDatum.Date==temp_date.Date)
				{
					wochenTag=(int)temp_date.DayOfWeek;
					if (wochenTag==0) 
						wochenTag=7;
					// The week number is brought into 1 … woAnzahl by repeated subtraction; for
					// example woNr 7 with woAnzahl 3 becomes 4 and then 1. woAnzahl must be
					// positive, otherwise the loop does not end for a positive woNr.
					woNr=ertseWoNr+TimeTableControl.AbstandWochen(temp_date,abDatum);
					while (woNr-woAnzahl>0)
						woNr-=woAnzahl;
					for (int j=0;j<arbTageList.Count;j++)
					{
						EinsatzplanungObj arbeitstagObj=(EinsatzplanungObj)arbTageList[j];
						if (arbeitstagObj.WoNummer==woNr&&
							arbeitstagObj.WoTag==wochenTag &&
							arbeitstagObj.ArbeitAnFeiertage==false &&
							arbeitstagObj.SchichtModellHistorySetID==historyID)
						{
							cnt++;
						}
					}
				}
			}

			return cnt;
		}

		#region Personal

		/// <summary>
		/// Finds the shift planned for an employee (bPersonal) or a Leiharbeiter on Datum and
		/// returns its start and end through von and bis. It returns false when no history covers
		/// Datum, when ErsteDatensatzHistory reports a non-zero LviAbstand, or when the weekday is
		/// not a working day. It also returns false when Datum is a holiday and the shift does not
		/// allow holiday work.
		/// </summary>
		public static bool PersonalToSchicht(DateTime Datum,int MitarbeiterID,ref int SchichtID, ref DateTime von, ref DateTime bis, bool bPersonal)
		{
			User user=User.Current;
			ArrayList hilfsObj=new ArrayList();
			ArrayList arrArbTageObj=GetArrArbTagObjAusfuellung(MitarbeiterID, ref hilfsObj, bPersonal);
			ArrayList arrFeiertageOfWeek=FeiertageList(Datum,Datum,user.Mandant.Anschrift.BundID);
			int SchichtModellHistoryID=0;
			int aktIindex=0;
			bool gefunden=false;

			// Picks the first history that either has an exit date on or after Datum, or is open
			// and followed by a history starting after Datum, or is the last one, open and started
			// on or before Datum. The first rule does not look at the entry date.
			foreach(SchichtModellHistorySet hisSetObj in hilfsObj)
			{
				if (hisSetObj.Austrittsdatum!=null)
				{
					if (Datum.Date<=hisSetObj.Austrittsdatum.Date)
					{
						SchichtModellHistoryID=hisSetObj.SchichtModellHistoryID;
						gefunden=true;
						break;
					}
				}
				if ((aktIindex<hilfsObj.Count-1)&&(hisSetObj.Austrittsdatum==null))
				{
					if (Datum.Date<((SchichtModellHistorySet)hilfsObj[aktIindex+1]).Eintrittsdatum.Date)
					{
						SchichtModellHistoryID=hisSetObj.SchichtModellHistoryID;
						gefunden=true;
						break;
					}
				}
				if ((aktIindex==hilfsObj.Count-1)&&(hisSetObj.Austrittsdatum==null))
				{
					if (Datum.Date>=hisSetObj.Eintrittsdatum.Date)
					{
						SchichtModellHistoryID=hisSetObj.SchichtModellHistoryID;
						gefunden=true;
						break;
					}

				}
				// Incremented only after the checks, so after a break aktIindex is the index of
				// the chosen history.
				aktIindex++;


			}
			if (gefunden==false)
				return false;

			EinsatzHilfsObj Eih=new EinsatzHilfsObj();
			Eih.ArrHistorySet=hilfsObj;
			ErsteDatensatzHistory erste=TimeTableControl.ErsteDatensatzHistory(aktIindex,arrArbTageObj,Eih,Datum);
			if (erste.LviAbstand!=0)
			{
				return false;
			}

			// If no plan row matches, SchichtID keeps the value the caller passed in.
			foreach(EinsatzplanungObj obj in arrArbTageObj)
			{
				if (obj.SchichtModellHistorySetID==SchichtModellHistoryID&&
					obj.WoNummer==erste.WoNr &&
					obj.WoTag==erste.WoTag)
				{
					SchichtID=obj.SchichtID;
					break;
				}
			}

			DB_Connection dbc=user.Datenbankverbindung;

			string query="SELECT * FROM Betriebskalender WHERE BetriebskalendarID = "+SchichtID;

			// Column names are built from erste.WoTag; for example 3 gives "3_Von" and
			// "3_Arbeitstag".
			string abwTagVon=erste.WoTag+"_Von", abwTagBis=erste.WoTag+"_Bis";
			string tagArbeitsTag=erste.WoTag+"_Arbeitstag";
			bool arbTag=false;
			// This local hides the static Feiertag list inside this method and holds the shift's
			// ArbeitFeiertag flag.
			bool Feiertag=false;


			using(IDataReaderEx reader =  dbc.getResultReaderEx(query))
			{

				while(reader.Read()) 
				{
					
				arbTag=reader.GetBoolean(tagArbeitsTag);
				Feiertag=reader.GetBoolean("ArbeitFeiertag");

				// arrFeiertageOfWeek covers only Datum, so a non-empty list means Datum itself is
				// a holiday.
				if(arbTag==false || (arrFeiertageOfWeek.Count != 0 && Feiertag == false))
				{
					return false;
				}
				
				
					// DateTime.Parse of an "HH:mm" string yields that time on the current date. If
					// the query returns no row, von and bis keep their values and true is still
					// returned.
					von=System.DateTime.Parse(reader.GetString(abwTagVon));
					bis=System.DateTime.Parse(reader.GetString(abwTagBis));
					
				}
			}
			return true;
		}


		#endregion







		// Struktur für die Abweichungen
		public struct Abweichung_struct
		{
			/// <summary>
			/// One Abweichung row as read by Abweichung(). startzeit and endzeit are "HH:mm"
			/// strings, and enddatum may be null when the end is open.
			/// </summary>
			public int abweichungID;
			public int knotenID;
			public int kalenderID;
			public string type;
			public DateTime startdatum;
			public ZephirDate enddatum;
			public string startzeit;
			public string endzeit;
			public byte bemerkung;
			/// <summary>
			/// The parameters p1 … p9 follow the order of the fields declared above.
			/// </summary>
			public Abweichung_struct(
				int p1, int p2, int p3, string p4, DateTime p5, ZephirDate p6, string p7, string p8, byte p9)
			{
				this.abweichungID = p1;
				this.knotenID = p2;
				this.kalenderID = p3;
				this.type = p4;
				this.startdatum = p5;
				this.enddatum = p6;
				this.startzeit = p7;
				this.endzeit = p8;
				this.bemerkung = p9;
			}
		
		}
				
#region Kapazitätsberechnung und Einsatzplanung
		/// <summary>
		/// Datensätze werden vorerst alle im Memory gehalten. Vermutlich ist es sinnvoll hier zu differenzieren.
		/// </summary>
		static ArrayList al_cacheArrArbTagObjAusfuellung =null;
		/// <summary>
		/// Turning caching on creates an empty list and turning it off drops every entry. While
		/// caching is on, entries are never refreshed.
		/// </summary>
		static public bool CacheDataFromDB_GetArrArbTagObjAusfuellung
		{
			get
			{
				return (al_cacheArrArbTagObjAusfuellung!=null);
			}
			set
			{
				if (al_cacheArrArbTagObjAusfuellung==null)
				{
					if (value)
						al_cacheArrArbTagObjAusfuellung=new ArrayList();
				}
				if (al_cacheArrArbTagObjAusfuellung!=null)
				{
					if (! value)
						al_cacheArrArbTagObjAusfuellung=null;
				}
			}
		}




		/// <summary>
		/// One cache entry, keyed by id and personal, holding both the history sets and the plan
		/// rows.
		/// </summary>
		private struct ArrArbTagObjAusfuellung_Parameter
		{
			public int id;
			public ArrayList arrHilfsObj;
			public bool personal;
			public ArrayList resultat;

			public ArrArbTagObjAusfuellung_Parameter(int id, ArrayList arrHilfsObj, bool personal, ArrayList resultat)
			{
				this.id=id;
				this.arrHilfsObj=arrHilfsObj;
				this.personal=personal;
				this.resultat=resultat;
			}

		}

		/// <summary>
		/// With caching on, returns the cached plan rows for (id, personal) and replaces the
		/// caller's arrHilfsObj with the cached history list, so callers share those lists. On a
		/// miss or with caching off it calls ArrArbTagObjAusfuellung, which appends to the caller's
		/// list.
		/// </summary>
		private static ArrayList GetArrArbTagObjAusfuellung(int id, ref ArrayList arrHilfsObj, bool personal)
		{
			if (!CacheDataFromDB_GetArrArbTagObjAusfuellung)
				return ArrArbTagObjAusfuellung(id,ref arrHilfsObj,personal);

			// The lookup is a linear scan over all cached entries.
			if (CacheDataFromDB_GetArrArbTagObjAusfuellung)
			{
				for (int i=0;i<al_cacheArrArbTagObjAusfuellung.Count;i++)
				{
					if (((ArrArbTagObjAusfuellung_Parameter)al_cacheArrArbTagObjAusfuellung[i]).id==id &&
						((ArrArbTagObjAusfuellung_Parameter)al_cacheArrArbTagObjAusfuellung[i]).personal==personal)
					{
						arrHilfsObj=((ArrArbTagObjAusfuellung_Parameter)al_cacheArrArbTagObjAusfuellung[i]).arrHilfsObj;
						return ((ArrArbTagObjAusfuellung_Parameter)al_cacheArrArbTagObjAusfuellung[i]).resultat;
					}
				}
			}

			ArrayList aL= ArrArbTagObjAusfuellung(id,ref arrHilfsObj,personal);

			ArrArbTagObjAusfuellung_Parameter a=new ArrArbTagObjAusfuellung_Parameter(id,arrHilfsObj,personal,aL);
			al_cacheArrArbTagObjAusfuellung.Add(a);
			return aL;

		}

			
		/// <summary>
		/// Reads the shift plan of one active employee or Leiharbeiter: one EinsatzplanungObj per
		/// ModellAufbau row, ordered by history entry date, week and weekday. From these rows it
		/// derives one SchichtModellHistorySet per history and appends it to arrHilfsObj.
		/// </summary>
		static private ArrayList ArrArbTagObjAusfuellung(int ID, ref ArrayList arrHilfsObj, bool personal)
		{
			DB_Connection dbc;
			User user=User.Current;
			dbc=user.Datenbankverbindung;

			ArrayList resultList=new ArrayList();
			EinsatzplanungObj eObj;


			string queryP="";
			// Rows are returned only for active persons, where bMitarbeiternochaktiv or bNochaktiv
			// equals 1.
			if (personal)
				queryP="SELECT Personal.PersID as ID, Personal.avname, Personal.aname, Personal.SchichtModellSetID, SchichtModellHistorySet.SchichtModellHistorySetID, SchichtModell.aBezeichnung, SchichtModell.SchichtModellID, ModellAufbau.SchichtID, BetriebsKal2.aBezeichnung as SchichtART, BetriebsKal2.arbeitfeiertag, ModellAufbau.WochenNummer as WoNummer, ModellAufbau.WochenTag as WoTag, SchichtModellHistorySet.Eintrittsdatum, SchichtModellHistorySet.Austrittsdatum, SchichtModellHistorySet.AnfangsschichtID as BeginWITH_SchichtID, BetriebsKal1.aBezeichnung as BeginWITH, SchichtModell.WoAnzahl FROM Personal LEFT JOIN SchichtModellHistorySet ON Personal.SchichtModellSetID =  SchichtModellHistorySet.SchichtModellSetID LEFT JOIN  SchichtModell ON SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID LEFT JOIN ModellAufbau ON SchichtModell.SchichtModellID = ModellAufbau.SchichtModellID, Betriebskalender BetriebsKal1, Betriebskalender BetriebsKal2 WHERE SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID AND SchichtModellHistorySet.AnfangsschichtID = BetriebsKal1.BetriebskalendarID AND ModellAufbau.SchichtID = BetriebsKal2.BetriebskalendarID AND Personal.bMitarbeiternochaktiv = 1 AND Personal.PersID = "+ID+" ORDER BY Personal.persID, SchichtModellHistorySet.Eintrittsdatum, ModellAufbau.WochenNummer, ModellAufbau.WochenTag";
				else
			queryP="SELECT Leiharbeiter.LeihArbID as ID, Leiharbeiter.avname, Leiharbeiter.aname, Leiharbeiter.SchichtModellSetID, SchichtModellHistorySet.SchichtModellHistorySetID, SchichtModell.aBezeichnung, SchichtModell.SchichtModellID, ModellAufbau.SchichtID, BetriebsKal2.aBezeichnung as SchichtART, BetriebsKal2.arbeitfeiertag, ModellAufbau.WochenNummer as WoNummer, ModellAufbau.WochenTag as WoTag, SchichtModellHistorySet.Eintrittsdatum, SchichtModellHistorySet.Austrittsdatum, SchichtModellHistorySet.AnfangsschichtID as BeginWITH_SchichtID, BetriebsKal1.aBezeichnung as BeginWITH, SchichtModell.WoAnzahl FROM Leiharbeiter LEFT JOIN SchichtModellHistorySet ON Leiharbeiter.SchichtModellSetID =  SchichtModellHistorySet.SchichtModellSetID LEFT JOIN SchichtModell ON SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID LEFT JOIN ModellAufbau ON SchichtModell.SchichtModellID = ModellAufbau.SchichtModellID, Betriebskalender BetriebsKal1, Betriebskalender BetriebsKal2 WHERE SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID AND SchichtModellHistorySet.AnfangsschichtID = BetriebsKal1.BetriebskalendarID AND ModellAufbau.SchichtID = BetriebsKal2.BetriebskalendarID AND Leiharbeiter.bNochaktiv = 1 AND Leiharbeiter.LeihArbID = "+ID+" ORDER BY Leiharbeiter.LeihArbID, SchichtModellHistorySet.Eintrittsdatum, ModellAufbau.WochenNummer, ModellAufbau.WochenTag";

			using(IDataReaderEx reader =  dbc.getResultReaderEx(queryP))
			{
				while(reader.Read()) 
				{
					eObj =  new EinsatzplanungObj();
					eObj.ID = reader.GetInt32("ID");
					eObj.SchichtModellSetID = reader.GetInt32("SchichtModellSetID");
					eObj.SchichtModellHistorySetID = reader.GetInt32("SchichtModellHistorySetID");
					eObj.SchichtModellID = reader.GetInt32("SchichtModellID");
					eObj.SchichtID = reader.GetInt32("SchichtID");
					eObj.BeginWithSchichtID = reader.GetInt32("BeginWITH_SchichtID");
					eObj.WoNummer = reader.GetInt32("WoNummer");
					eObj.WoTag = reader.GetInt32("WoTag");
					eObj.AbDatum = reader.GetDateTime("Eintrittsdatum");
					eObj.BisDatum = reader.GetZephirDate("Austrittsdatum");
					eObj.ArbeitAnFeiertage = reader.GetBoolean("ArbeitFeiertag");
					eObj.WoAnzahl = reader.GetInt32("WoAnzahl");
					resultList.Add(eObj);
				}
			}


			SchichtModellHistorySet hisSet;
			int hisSetID=0,aktSetHistoryID=0, beginWithWo=0;
			int idex=0;
			// The grouping below relies on the rows of one history being consecutive in
			// resultList, in the order the query sorts them.
			foreach(EinsatzplanungObj eObj1 in resultList)
			{
				hisSet = new SchichtModellHistorySet();
				// The week of the row whose shift is the history's start shift becomes
				// BeginWithWoNummer. Each history starts again from 0, so a history without such a
				// row does not take the week of the one before.
				if (hisSetID!=eObj1.SchichtModellHistorySetID)
					beginWithWo=0;
				if (eObj1.BeginWithSchichtID==eObj1.SchichtID)
				{
					beginWithWo=eObj1.WoNummer;
				}
				hisSet.BeginWithWoNummer=beginWithWo;
				hisSet.WoAnzahl=eObj1.WoAnzahl;
				hisSet.Eintrittsdatum=eObj1.AbDatum;
				hisSet.Austrittsdatum=eObj1.BisDatum;
				hisSet.SchichtModellHistoryID=eObj1.SchichtModellHistorySetID;

				// Rows are sorted by week, so the value left by a history's last row is its
				// highest week number.
				hisSet.anzArbWochen=eObj1.WoNummer;

				if (hisSetID!=eObj1.SchichtModellHistorySetID)
				{
					aktSetHistoryID=idex;
					hisSetID=eObj1.SchichtModellHistorySetID;
				}
				// A set is stored only at the last row of its history, that is, when the next row
				// belongs to another history or the list ends. FirstRecordsNr is the index of the
				// history's first row in resultList.
				if (idex<resultList.Count-1)
				{
					if (hisSet.SchichtModellHistoryID!=((EinsatzplanungObj)resultList[idex+1]).SchichtModellHistorySetID) 
					{
						hisSet.FirstRecordsNr=aktSetHistoryID;
						arrHilfsObj.Add(hisSet);
					}
				}
				if (idex==resultList.Count-1)
				{
					hisSet.FirstRecordsNr=aktSetHistoryID;
					arrHilfsObj.Add(hisSet);
				}
				idex++;
			}
			return resultList;
		}

		/// <summary>
		/// Counts the calendar days in [von, bis] inclusive and subtracts
		/// AnzahlNICHTArbeitstageImZeitraum; for example a seven-day range with two non-working
		/// days gives 5.
		/// </summary>
		public static int AnzahlArbeitstageImZeitraum (DateTime von, DateTime bis, int ID)
		{
			User user=User.Current;
			DB_Connection dbc=user.Datenbankverbindung;
			int kapArbTageImZeitraum=0;
			// When holiday caching is off, this makes FeiertageList below reload the user-defined
			// holidays.
			ResetFeiertagsCacheWennVorgesehen();
			ArrayList fertAL = FeiertageList(von,bis,user.Mandant.Anschrift.BundID);
			int anzFeiertage = fertAL.Count;
			int nicht_Arb_tage=AnzahlNICHTArbeitstageImZeitraum(von,bis,ID,fertAL,"test");
			DateTime aktDatum=von;
			while (aktDatum.Date.CompareTo(bis.Date)<=0)
			{
				int wochenTag=(int)aktDatum.DayOfWeek;
				kapArbTageImZeitraum++;
				aktDatum=aktDatum.AddDays(1);
			}
		
			kapArbTageImZeitraum=kapArbTageImZeitraum-nicht_Arb_tage;

			return kapArbTageImZeitraum;
			
		}

		/// <summary>
		/// Month lengths used by OsterFeiertage, which writes 29 into the February slot in leap
		/// years.
		/// </summary>
		private static int[] Monatstage = new int[]{31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31};

		
		/// <summary>
		/// Returns [capacity minutes, pause minutes] for a person's planned shifts over [von, bis].
		/// Each planned day adds TagKapazitaet of its shift, which already includes the previous
		/// day's after-midnight part. The first day subtracts that earlier part, and the last day
		/// adds its own after-midnight part.
		/// </summary>
		public static int[] KapazitaetZeitraum (DateTime von, DateTime bis, int ID, bool bPersonal)
		{
			int knoten_minuten=0,pausenzeitMinuten=0,aktWoAnzahl,anzArbWochenTemp,WocheNr;
			int aktSchichtModellHistoryID, faktFeiertag, wochenTag, wochenTagVortag;
			int extraKapa=0,extraPause=0;
			Betriebskalendar wobKal=null; // Arbeitsschicht

			User user=User.Current;
			int[] resultPauseUndKapa=new int[2];
			ArrayList arrHilfsObj=new ArrayList();
			ArrayList arrArbTageObj=GetArrArbTagObjAusfuellung(ID,ref arrHilfsObj,bPersonal);
			DateTime aktDate=von;
	
			// Also replaces the static Feiertag list, and the TagKapazitaet calls below may
			// replace it again.
			ArrayList arrFeiertage=FeiertageList(aktDate,bis,user.Mandant.Anschrift.BundID);
	
			while (aktDate.Date<=bis.Date.Date)
			{
				int aktderGefundene=0,aktIindex=0;
				
				TimeTableControl.SearchAktSchichtModell(ref  aktderGefundene, ref aktIindex,arrHilfsObj,aktDate);
				if (aktIindex==arrHilfsObj.Count)
				{
					// On a skipped day, the previous day's after-midnight minutes kept in
					// extraKapa and extraPause are added here, because no TagKapazitaet call picks
					// them up.
					knoten_minuten+=extraKapa;
					pausenzeitMinuten+=extraPause;
					extraKapa=0;
					extraPause=0;
					aktDate=aktDate.AddDays(1);
					continue;
				}
				
				SchichtModellHistorySet hisSetAktuell=(SchichtModellHistorySet)arrHilfsObj[aktIindex];

				aktWoAnzahl=hisSetAktuell.WoAnzahl;
				anzArbWochenTemp=hisSetAktuell.anzArbWochen;
				aktSchichtModellHistoryID=hisSetAktuell.SchichtModellHistoryID;

				EinsatzHilfsObj EH=new EinsatzHilfsObj();
				EH.ArrHistorySet=arrHilfsObj;

				ErsteDatensatzHistory erste=TimeTableControl.ErsteDatensatzHistory(aktIindex,arrArbTageObj,EH,aktDate);
				WocheNr=erste.WoNr;
				if (erste.LviAbstand!=0)
				{
					knoten_minuten+=extraKapa;
					pausenzeitMinuten+=extraPause;
					extraKapa=0;
					extraPause=0;
					aktDate=aktDate.AddDays(1);
					continue;
				
				}
				if (arrFeiertage.Count!=0)
				{
					faktFeiertag=AnzahlArbeitsFeierTage(arrFeiertage,arrArbTageObj,aktWoAnzahl,WocheNr,aktSchichtModellHistoryID,aktDate);
					
					// Any holiday plan row without holiday work makes the whole day count as
					// skipped.
					if (faktFeiertag!=0)
					{
						knoten_minuten+=extraKapa;
						pausenzeitMinuten+=extraPause;
						extraKapa=0;
						extraPause=0;
						aktDate=aktDate.AddDays(1);
						continue;
					}
				}
				foreach(EinsatzplanungObj eObj111 in arrArbTageObj)
				{
					if (eObj111.SchichtModellHistorySetID==aktderGefundene &&
						eObj111.WoNummer==erste.WoNr &&
						eObj111.WoTag==erste.WoTag)
					{
						// Shift calendars come from GetBetriebskalender, so they are shared
						// objects when its cache is on.
						wobKal=GetBetriebskalender(eObj111.SchichtID);
						knoten_minuten+=wobKal.TagKapazitaet((int)aktDate.DayOfWeek,aktDate);
						wochenTag=(int)aktDate.DayOfWeek;
						if (wochenTag==0) wochenTag=7;
						DateTime vorherigerTag=aktDate.AddDays(-1);
						wochenTagVortag=(int)vorherigerTag.DayOfWeek;
						if (wochenTagVortag==0) 
							wochenTagVortag=7;
						// Kept so that the next loop iteration can add it if that day is skipped.
						extraKapa=wobKal.Extra_Kapazitaet((int)aktDate.DayOfWeek,aktDate.AddDays(1));
						extraPause=wobKal.PausenzeitExtraBerechnung(wochenTag-1);

						// Pauses are this day's pauses before midnight plus the previous weekday's
						// pauses after midnight.
						pausenzeitMinuten+=wobKal.PausenzeitBerechnung(wochenTag-1);
						pausenzeitMinuten+=wobKal.PausenzeitExtraBerechnung(wochenTagVortag-1);

						// DateTime equality includes the time of day. aktDate starts at von, so
						// this always matches on the first day, while the bis branch below matches
						// only when bis has the same time of day as von.
						if (aktDate==von)
						{
							// Removes the carry-over from the day before von, which TagKapazitaet
							// added.
							knoten_minuten-=wobKal.Extra_Kapazitaet((int)aktDate.AddDays(-1).DayOfWeek,aktDate);
							pausenzeitMinuten-=wobKal.PausenzeitExtraBerechnung(wochenTagVortag-1);
						}
							
						if (aktDate==bis)
						{
							knoten_minuten+=wobKal.Extra_Kapazitaet((int)aktDate.DayOfWeek,aktDate.AddDays(1));
							pausenzeitMinuten+=wobKal.PausenzeitExtraBerechnung(wochenTag-1);
						}
						break;
					}
				}
				aktDate=aktDate.AddDays(1);
				continue;
			}

			resultPauseUndKapa[0]=knoten_minuten;
			resultPauseUndKapa[1]=pausenzeitMinuten;

			return resultPauseUndKapa;
		}
		/// <summary>
		/// Gauss's Easter formula. It returns Easter Sunday as a day counted on from the end of
		/// February, so 22 is the 22nd of March and 32 the 1st of April. Example for 2024: M = 24,
		/// N = -13, a = 10, D = 4, R = 0, OG = 25, sz = 3 and OE = 6, giving 31.
		/// </summary>
		static private int Ostersonntag(int jahr)
		{
			int M, N, Osterdatum = 0;
			if (jahr>1582)
			{
				M=15+(3*(jahr/100)+3)/4-(8*(jahr/100)+13)/25;
				N=2-(3*(jahr/100)+3)/4;
			}
			else 
			{
				M=15;
				N=0;
			}
			int a=jahr%19;
			int D=(19*a+M)%30;
			int R=(D+a/11)/29;
			int OG=21+D-R;
			int sz=7-(jahr+(jahr/4)+N)%7;
			int OE=7-(OG-sz)%7;
			Osterdatum=OG+OE;

			return Osterdatum;
		}


		/// <summary>
		/// Turns that day count into a DateTime by subtracting month lengths. Example for a
		/// non-leap year with az = 35: pftag = 59+35 = 94; subtracting 31, 28 and 31 leaves 4, and
		/// subtracting 30 gives -26 at mon = 4, so tag = 30-26 = 4. For years up to 1582, os keeps
		/// DateTime.Now, and a result on a Saturday is moved one day forward.
		/// </summary>
		static private DateTime OsterFeiertage(int jahr)
		{
			int mon = 0;
			int tag = 0;
			int pftag = 0;
			int az = Ostersonntag(jahr);
			DateTime os=DateTime.Now;
			if(jahr>1582)
			{
				if(DateTime.IsLeapYear(jahr))
					Monatstage[1] = 29;
				pftag = new DateTime(jahr,3,1).DayOfYear-1+az;
				while(pftag>0)
				{
					pftag=pftag-Monatstage[mon];
					mon=mon+1;
				}
				tag=(Monatstage[mon-1]+pftag);
				if (pftag>0) 
					tag=tag+1;
				os=new DateTime(jahr,mon,tag);
											
			}
			if (os.DayOfWeek==DayOfWeek.Saturday)
				os=os.AddDays(1);
			return os;
		}

		#region Wird nicht mehr verwendet.
		
		/// <summary>
		/// Day of the year found by summing the lengths of the earlier months. It returns 0 when
		/// tag exceeds the month's length; for example tag 5, monat 3 in a non-leap year gives
		/// 31+28+5 = 64. It rewrites the shared February length.
		/// </summary>
		[Obsolete("stattdessen könnte man auch DateTime.DayOfYear verwenden")]
		static private int Tag_des_Jahres(int tag, int monat, int jahr)
		{
			int x=0;
			
			Monatstage[1]=28+ist_Schaltjahr(jahr);

			if(tag<=Monatstage[monat-1])
			{
				for(int i=0;i<monat-1;i++)
					x=x+Monatstage[i];
				x=x+tag;
			}
			return x;
		}

		/// <summary>
		/// Returns 1 for years divisible by 4 below 1582, for years divisible by 4 but not by 100,
		/// and for years divisible by 400; otherwise 0.
		/// </summary>
		[Obsolete("stattdessen könnte man auch DateTime.IsLeapYear verwenden")]
		static private int ist_Schaltjahr(int jahr)
		{
			if(0==jahr%4 && jahr<1582)
				return 1;
			else if(0==jahr%4 && 0!=jahr%100)
				return 1;
			else if(0==jahr%4 && 0==jahr%400)
				return 1;
			else
				return 0;
		}

		#endregion


		#endregion
		#endregion

	}
}
