using DatabaseLibrary.Base;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.SpecialControls;
using Stammdaten.Länder;
using System.Data;
using WindowsControlLibrary.Globalization;
using Betriebskalender.EinsatzPlanung;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Betriebskalender.Betriebskalender
{
	/// <summary>
	/// Zusammenfassung für Betriebskalendar.
	/// </summary>
	public class Betriebskalendar : ILockableDatensatz
	{
		#region private Datenmember
		private DB_Connection dbConn;
		private User user;

		private bool isnew;
		private bool modified;
		private bool deleted = false;
		private DataRowLocker rowLocker;

		private int betriebskalendarID;
		private int lohnartID;
		DateTime angelegtAm;
		ZephirDate letzteÄnderung;
		private string bemerkung;
		private string bezeichnung;
		private string nummer;

		private int untertypID = 0;
		private WindowsControlLibrary.Strukturen.Struktur untertyp;


		private string aBetriebskalendarnummer;
		private bool arbeitAnFeiertage = false;
		public bool FeierTageAusgefuellt = false;

		// für den Funktion FeiertageList
		private static int alteLandID = 0;

		LaufnummerAlpha lfdnr;

		private const string pausenString = "00:00";
		private const string vonString = "08:00";
		private const string bisString = "17:00";
		#endregion

		// Variablen für die Einsatzplanung //
		#region public Datenmember
		private static int summe_t = 0;
		private static int summe_w = 0;
		private static int summe_m = 0;

		private static int abw_summe_t = 0;
		private static int abw_summe_w = 0;
		private static int abw_summe_m = 0;
		public string[] Wochentage = new string[]{"Montag", "Dienstag", "Mittwoch", "Donnerstag", "Freitag", "Samstag", "Sonntag"};

		// Die Checkboxen für die Arbeitstage im Kalender
		public bool[] ArbeitstageCheckboxes = new bool[7];
		public string[] Von_k = new string[7];
		public string[] Bis_k = new string[7];
		public string[] P_von1 = new string[7];
		public string[] P_bis1 = new string[7];
		public string[] P_von2 = new string[7];
		public string[] P_bis2 = new string[7];

		
		// Variablen für die Einsatzplanung
		public ArrayList knoten_array_von = new ArrayList();
		public ArrayList knoten_array_bis = new ArrayList();
		// normale Wochenarbeitstage
		public ArrayList arbeitstage_ganze_knoten= new ArrayList();
		private static int[] Monatstage = new int[] {31,28,31,30,31,30,31,31,30,31,30,31};

		
		// Array für Feiertage
		public static ArrayList Feiertag = new ArrayList();
		// Liste der benutzerdefinierten Feiertage
		private static ArrayList benutzerdefinierteFeiertage = new ArrayList();
		// Variable, ob die aktuell zwischengespeicherten Feiertage übernommen werden sollen
		private static bool resetFeiertagsCache = false;
		// Legt fest, ob die Feiertage zwischengespeichert werden sollen
		public static bool CacheDataFromDB_Feiertage = false;
		/// <summary>
		/// The flag is cleared again only by FeiertageList after it reloads from the database with
		/// a state ID other than 0.
		/// </summary>
		public static void ResetFeiertagsCache(){
			resetFeiertagsCache = true;
		}
		/// <summary>
		/// Setzt resetFeiertagsCache auf true, wenn die Feiertage nicht zwischengespeichert werden sollen
		/// </summary>
		public static void ResetFeiertagsCacheWennVorgesehen() {
			// The |= keeps a pending reset: a flag already set is never cleared here, and caching
			// only prevents a new one.
			resetFeiertagsCache |= ! CacheDataFromDB_Feiertage;
		}

		public struct Abweichung_struct{
			public int abweichungID;
			public int knotenID;
			public int kalenderID;
			public string type;
			public DateTime startdatum;
			public ZephirDate enddatum;
			public string startzeit;
			public string endzeit;
			public byte bemerkung;

			public Abweichung_struct(int p1, int p2, int p3, string p4, DateTime p5, ZephirDate p6, string p7, string p8, byte p9){
				abweichungID = p1;
				knotenID = p2;
				kalenderID = p3;
				type = p4;
				startdatum = p5;
				enddatum = p6;
				startzeit = p7;
				endzeit = p8;
				bemerkung = p9;
			}
		}

		ArrayList abweichung_array = new ArrayList();
		#endregion// private Datenmember
		
		#region Schichtkalendar
		public Betriebskalendar()
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			isnew = true;
			modified = true;

			try
			{
				// The row is inserted, locked for editing and committed in one transaction. If
				// anything fails, the new ID and number are rolled back together with it.
				dbConn.BeginTransaction();

				angelegtAm = dbConn.GetDateTime();

				betriebskalendarID = dbConn.NextAvailableID("Betriebskalender", "BetriebskalendarID");

				lfdnr = new LaufnummerAlpha(NummerTyp.Betriebskalender, "Betriebskalender", "aBetriebskalendarnummer");
				aBetriebskalendarnummer = lfdnr.Nummer;

				dbConn.InsertValues("Betriebskalender", new Parameter("BetriebskalendarID", betriebskalendarID), new Parameter("aBetriebskalendarnummer", aBetriebskalendarnummer), new Parameter("Dateerstellt", angelegtAm));
				
				// Wenn der Datensatz neu angelegt wird, gleich die Standardzeiten schreiben, aber nicht checken
				// Man kann dies in der GUI ändern
				for(int i = 0; i <= 6; i++){
					Von_k[i] = vonString;
					Bis_k[i] = bisString;
					P_von1[i] = pausenString;
					P_bis1[i] = pausenString;
					P_von2[i] = pausenString;
					P_bis2[i] = pausenString;
				}

				rowLocker = CreateDataRowLocker();

				QueryEditmode();

				dbConn.Commit();
			}
			catch(Exception ae)
			{
				dbConn.Rollback();
				throw new ApplicationException(ae.Message);
			}
		}

		public Betriebskalendar(string OrganisationseinheitNummer){
			user = User.Current;
			dbConn = user.Datenbankverbindung;

			// The ID read here is the default 0; the real ID is taken from the row below.
			betriebskalendarID = this.ID;

			// Quotes are doubled because the number is put straight into the SQL text.
			using(IDataReaderEx reader = dbConn.getResultReaderEx("Select * from Betriebskalender where aBetriebskalendarNummer = '" + OrganisationseinheitNummer.Replace("'", "''") + "'")){
				if(!reader.Read())
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Betriebskalender wurde nicht gefunden!"));

				betriebskalendarID = reader.GetInt32("BetriebskalendarID");
				aBetriebskalendarnummer = reader.GetString("aBetriebskalendarNummer");
				this.Bezeichnung = reader.GetString("aBezeichnung");
				angelegtAm = reader.GetDateTime("dateErstellt");
				letzteÄnderung = reader.GetZephirDate("dateletzteAenderung");
				untertypID = reader.GetNullsafeInt("UnterTypID");
				lohnartID = reader.GetNullsafeInt("LohnartID");
				this.Bemerkung = reader.GetString("Bemerkung");
				this.ArbeitAnFeiertage = reader.GetBoolean("ArbeitFeiertag");

				for(int i = 0 ; i < 7; i++)
				{
					Von_k[i] = reader.GetString((i + 1).ToString() + "_Von");
					Bis_k[i] = reader.GetString((i + 1).ToString() + "_Bis");
					P_von1[i] = reader.GetString((i + 1).ToString() + "_P_Von1");
					P_bis1[i] = reader.GetString((i + 1).ToString() + "_P_Bis1");
					P_von2[i] = reader.GetString((i + 1).ToString() + "_P_Von2");
					P_bis2[i] = reader.GetString((i + 1).ToString() + "_P_Bis2");
					ArbeitstageCheckboxes[i] = reader.GetBoolean((i + 1).ToString() + "_Arbeitstag");
				}
			}

			rowLocker = CreateRowVersionInfo();
		}

		public Betriebskalendar(int id){
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			betriebskalendarID = this.ID;

			using(IDataReaderEx reader = dbConn.getResultReaderEx("Select * from Betriebskalender where BetriebskalendarID=" +id)){
				if(!reader.Read())
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Betriebskalender wurde nicht gefunden!"));

				betriebskalendarID = reader.GetInt32("BetriebskalendarID");
				aBetriebskalendarnummer = reader.GetString("aBetriebskalendarNummer");
				this.Bezeichnung = reader.GetString("aBezeichnung");
				angelegtAm = reader.GetDateTime("dateErstellt");
				letzteÄnderung = reader.GetZephirDate("dateletzteAenderung");
				KnotenID = reader.GetNullsafeInt("UnterTypID");
				lohnartID = reader.GetNullsafeInt("LohnartID");
				this.Bemerkung = reader.GetString("Bemerkung");
				this.ArbeitAnFeiertage = reader.GetBoolean("ArbeitFeiertag");

				for(int i = 0 ; i < 7; i++)
				{
					Von_k[i] = reader.GetString((i + 1).ToString() + "_Von");
					Bis_k[i] = reader.GetString((i + 1).ToString() + "_Bis");
					P_von1[i] = reader.GetString((i + 1).ToString() + "_P_Von1");
					P_bis1[i] = reader.GetString((i + 1).ToString() + "_P_Bis1");
					P_von2[i] = reader.GetString((i + 1).ToString() + "_P_Von2");
					P_bis2[i] = reader.GetString((i + 1).ToString() + "_P_Bis2");
					ArbeitstageCheckboxes[i] = reader.GetBoolean((i + 1).ToString() + "_Arbeitstag");
				}
			}

			rowLocker = CreateRowVersionInfo();
		}
		public static bool CacheDataFromDB_GetBetriebskalender {
			get {
				// The cache is on exactly when the table exists; switching it off drops all cached
				// calendars.
				return ! (ht_cacheBetriebskalender == null);
			}
			set {
				if( !value && ht_cacheBetriebskalender != null ) {
					ht_cacheBetriebskalender = null;
				} else if( value && ht_cacheBetriebskalender == null ) {
					ht_cacheBetriebskalender = new Hashtable();
				}
			}
		}
		private static Hashtable ht_cacheBetriebskalender = null;

		public static Betriebskalendar GetBetriebskalender(int id) {
			if (ht_cacheBetriebskalender == null ) {
				return new Betriebskalendar( id);
			}
			// Cached calendars are shared. Changes to a returned object are seen by every later
			// caller with the same id until the cache is turned off.
			if ( ht_cacheBetriebskalender.ContainsKey(id)){
				return (Betriebskalendar)ht_cacheBetriebskalender[id];
			} else {
				Betriebskalendar tmp = new Betriebskalendar( id);
				ht_cacheBetriebskalender.Add( id, tmp);
				return tmp;
			}
		}

		/// <summary>
		/// Kopiert alle Werte aus dem übergeben ID
		/// Achtung: betriebskalenderID wird NICHT kopiert!
		/// </summary>
		/// <param name="ID">Der Betriebskalender, der im Objekt gespeichert wird, das die Methode ausführt</param>
		public void CopyByID(int ID) {
			// Arrays are assigned by reference, so this object and the temporary copy share the
			// same weekday arrays.
			Betriebskalendar objekt = new Betriebskalendar(ID);

			arbeitAnFeiertage = objekt.arbeitAnFeiertage;
			ArbeitstageCheckboxes = objekt.ArbeitstageCheckboxes;
			P_bis1 = objekt.P_bis1;
			P_von1 = objekt.P_von1;
			P_bis2 = objekt.P_bis2;
			P_von2 = objekt.P_von2;
			untertypID = objekt.untertypID;
			Von_k = objekt.Von_k;
			Bis_k = objekt.Bis_k;
			UnterTyp = objekt.UnterTyp;
		}

		public Betriebskalendar(bool b) {
			user = User.Current;
			dbConn = user.Datenbankverbindung;
		}
		public int ID {
			get {
				return betriebskalendarID;
			}
		}

		public void Save()
		{	
			int[] arbeitstageCheckboxes_int = new int[7];

			for (int i = 0; i < 7; i++)
			{
				if (ArbeitstageCheckboxes[i])
				{
					arbeitstageCheckboxes_int[i] = 1;
				}
				else
				{
					arbeitstageCheckboxes_int[i] = 0;
				}
			}

			try
			{
				dbConn.BeginTransaction();

				ArrayList para = new ArrayList();

				para.Add(new Parameter("aBezeichnung",Bezeichnung));
				para.Add(new Parameter("aBetriebskalendarNummer",aBetriebskalendarnummer));
				para.Add(new Parameter("dateErstellt", AngelegtAm));
				para.Add(new Parameter("dateLetzteAenderung", LetzteÄnderung));

				// UnterTypID is written only when a subtype is set, so an existing value stays in
				// the row otherwise.
				if(UnterTyp != null){
					para.Add(new Parameter("UnterTypID", UnterTyp.StrukturID));
				}

				para.Add(new Parameter("1_Von", Von_k[0]));
				para.Add(new Parameter("2_Von", Von_k[1]));
				para.Add(new Parameter("3_Von", Von_k[2]));
				para.Add(new Parameter("4_Von", Von_k[3]));
				para.Add(new Parameter("5_Von", Von_k[4]));
				para.Add(new Parameter("6_Von", Von_k[5]));
				para.Add(new Parameter("7_Von", Von_k[6]));

				para.Add(new Parameter("1_Bis", Bis_k[0]));
				para.Add(new Parameter("2_Bis", Bis_k[1]));
				para.Add(new Parameter("3_Bis", Bis_k[2]));
				para.Add(new Parameter("4_Bis", Bis_k[3]));
				para.Add(new Parameter("5_Bis", Bis_k[4]));
				para.Add(new Parameter("6_Bis", Bis_k[5]));
				para.Add(new Parameter("7_Bis", Bis_k[6]));

				para.Add(new Parameter("1_P_Von1", P_von1[0]));
				para.Add(new Parameter("2_P_Von1", P_von1[1]));
				para.Add(new Parameter("3_P_Von1", P_von1[2]));
				para.Add(new Parameter("4_P_Von1", P_von1[3]));
				para.Add(new Parameter("5_P_Von1", P_von1[4]));
				para.Add(new Parameter("6_P_Von1", P_von1[5]));
				para.Add(new Parameter("7_P_Von1", P_von1[6]));

				para.Add(new Parameter("1_P_Bis1", P_bis1[0]));
				para.Add(new Parameter("2_P_Bis1", P_bis1[1]));
				para.Add(new Parameter("3_P_Bis1", P_bis1[2]));
				para.Add(new Parameter("4_P_Bis1", P_bis1[3]));
				para.Add(new Parameter("5_P_Bis1", P_bis1[4]));
				para.Add(new Parameter("6_P_Bis1", P_bis1[5]));
				para.Add(new Parameter("7_P_Bis1", P_bis1[6]));

				para.Add(new Parameter("1_P_Von2", P_von2[0]));
				para.Add(new Parameter("2_P_Von2", P_von2[1]));
				para.Add(new Parameter("3_P_Von2", P_von2[2]));
				para.Add(new Parameter("4_P_Von2", P_von2[3]));
				para.Add(new Parameter("5_P_Von2", P_von2[4]));
				para.Add(new Parameter("6_P_Von2", P_von2[5]));
				para.Add(new Parameter("7_P_Von2", P_von2[6]));

				para.Add(new Parameter("1_P_Bis2", P_bis2[0]));
				para.Add(new Parameter("2_P_Bis2", P_bis2[1]));
				para.Add(new Parameter("3_P_Bis2", P_bis2[2]));
				para.Add(new Parameter("4_P_Bis2", P_bis2[3]));
				para.Add(new Parameter("5_P_Bis2", P_bis2[4]));
				para.Add(new Parameter("6_P_Bis2", P_bis2[5]));
				para.Add(new Parameter("7_P_Bis2", P_bis2[6]));

				para.Add(new Parameter("1_Arbeitstag", arbeitstageCheckboxes_int[0]));
				para.Add(new Parameter("2_Arbeitstag", arbeitstageCheckboxes_int[1]));
				para.Add(new Parameter("3_Arbeitstag", arbeitstageCheckboxes_int[2]));
				para.Add(new Parameter("4_Arbeitstag", arbeitstageCheckboxes_int[3]));
				para.Add(new Parameter("5_Arbeitstag", arbeitstageCheckboxes_int[4]));
				para.Add(new Parameter("6_Arbeitstag", arbeitstageCheckboxes_int[5]));
				para.Add(new Parameter("7_Arbeitstag", arbeitstageCheckboxes_int[6]));

				para.Add(new Parameter("Bemerkung", bemerkung));
				para.Add(new Parameter("ArbeitFeiertag", arbeitAnFeiertage));

				Parameter[] param = new Parameter[para.Count];

				para.CopyTo(param);

				dbConn.UpdateValues("Betriebskalender", "BetriebskalendarID = " + betriebskalendarID, param);

				// The row version is updated inside the same transaction, so a failed save leaves
				// it unchanged.
				this.rowLocker.Modify();

				dbConn.Commit();

				isnew = false;
				modified = false;
			}
			catch(ZephirDuplicateEntryException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Die Nummer existiert bereits bitte wählen Sie eine andere aus!"));
			}
			catch(ZephirIllegalOperationException ze){
				dbConn.Rollback();
				throw new ApplicationException(ze.Message);
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw new ApplicationException(e.Message);
			}
		}

		public void Delete()
		{
			// The edit lock must be held before the row and its deviations are removed.
			QueryEditmode();

			try
			{
				dbConn.DeleteRow("Betriebskalender", "BetriebskalendarID=" + this.ID);
				dbConn.DeleteMultipleRows("Abweichung", "KalenderID=" + this.ID);

				isnew = false;
				deleted = true;
				modified = false;
			}
			catch(Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet!"));
			}
		}

		/// <summary>
		/// Erstellt eine Kopie des aktuellen Betriebskalenders
		/// </summary>
		/// <param name="aktBetriebskalendar">der zu kopierende Betriebskalender</param>
		/// <returns>der neue Betriebskalender</returns>
		public Betriebskalendar Copy(Betriebskalendar aktBetriebskalendar)
		{
			Betriebskalendar neuBetriebskalendar = new Betriebskalendar();

			neuBetriebskalendar.Bezeichnung = aktBetriebskalendar.Bezeichnung;
			neuBetriebskalendar.UnterTyp = aktBetriebskalendar.UnterTyp;
			// The copy is saved at once with only name and subtype, then marked new and modified
			// so that Reject deletes it again.
			neuBetriebskalendar.Save();
			neuBetriebskalendar.SetModified();
			neuBetriebskalendar.isnew = true;

			return neuBetriebskalendar;
		}

		public bool Deleted
		{
			get
			{
				return deleted;
			}
		}
		#endregion

		#region Interfaceimplementierung
		public bool IsNew
		{
			get
			{
				return isnew;
			}
		}

		public bool Modified
		{
			get
			{
				return modified;
			}
		}

		public void SetModified()
		{
			modified = true;
		}
		public void SetModified_false( ) {
			modified = false;
		}

		private DataRowLocker CreateDataRowLocker()
		{			
			return new DataRowLocker(User.Current, "Betriebskalender", "BetriebskalendarID", this.ID);
		}

		private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(User.Current, "Betriebskalender", "BetriebskalendarID", betriebskalendarID);
		}
		
		/// <summary>
		/// Öffnet Betriebskalender zum Bearbeiten
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if(rowLocker.QueryEditmode())
					return true;
				else
					return false;
			}
			catch(EditmodeFailedException eme)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Der Betriebskalender kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", eme.User.VollName));
			}
		}
		
		/// <summary>
		/// Verläßt Editmode
		/// </summary>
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
		
		public void Reject()
		{
			// A record that was never saved is deleted on reject; an existing one only releases
			// its edit lock.
			if(isnew)
				this.Delete();
			else
				LeaveEditmode();

			modified = false;

		}
		#endregion

		#region Eigenschaften(Properties)
		public DateTime AngelegtAm
		{
			get
			{
				return angelegtAm; 
			}
			set
			{
				angelegtAm = value;
			}
		}
		public ZephirDate LetzteÄnderung
		{
			get
			{
				return letzteÄnderung;
			}
		}
		public string Bemerkung
		{
			get
			{
				return bemerkung;
			}
			
			set
			{
				bemerkung = value;
			}
		}
		public string Bezeichnung
		{
			get
			{
				return bezeichnung;
			}
			set
			{
				bezeichnung = value;
			}
		}
		public string Nummer
		{
			get
			{
				return nummer;
			}
			set
			{
				nummer = value;
			}
		}
		public int BetriebskalenderID
		{
			get
			{
				return betriebskalendarID;
			}
			set
			{
				betriebskalendarID = value;
			}
		}
		
		public WindowsControlLibrary.Strukturen.Struktur Typ
		{
			get
			{
				return new WindowsControlLibrary.Strukturen.Struktur(User.Current, (int)WindowsControlLibrary.SpecialControls.StrukturHauptKnoten.Kalender);
			}
		}
		
		public WindowsControlLibrary.Strukturen.Struktur UnterTyp
		{
			get
			{
				if(untertyp != null)
					return untertyp;
				else if(untertypID != 0)
					return untertyp = new WindowsControlLibrary.Strukturen.Struktur(User.Current, untertypID); 
				else 
					return null;
			}
			set
			{
				untertyp = value;
			}
		}
		
		public string Betriebskalendarnummer
		{
			get
			{
				return aBetriebskalendarnummer;
			}

			set
			{	
				try
				{
					aBetriebskalendarnummer = value;
				}

				catch(FormatException kfe)
				{
					throw new ApplicationException(kfe.Message);
				}
			}
		}
		
		public int HauptKnotenID
		{
			get
			{
				return (int) WindowsControlLibrary.SpecialControls.StrukturHauptKnoten.Kalender;
			}
		}
		public int KnotenID
		{
			get
			{
				return untertypID;
			}
			set
			{
				untertypID = value;
			}
		}

		public bool ArbeitAnFeiertage
		{
			get
			{
				return arbeitAnFeiertage;
			}

			set
			{
				arbeitAnFeiertage = value;
			}
		}

		public ArrayList Abweichung_array
		{
			get
			{
				return abweichung_array;
			}
			set
			{
				abweichung_array = value;
			}
		}
		#endregion // Properties

		#region Einsatzplanung

		
		public int TagSchichtenAbweichung(DateTime date)
		{		
			string startzeit;
			DateTime datum;
			ZephirDate endDatum;
			string endzeit;
			string abweichung_typ;
			byte abweichung_bemerkung;

			bool extra = false;

			string[] startArray = null;
			string[] endArray = null;
			int dauer;

			// Feststellen, ob Extraschicht vorhanden ist
			// dayOfWeek = Tag der in das Kapazitätsfeld eingegeben wird
			int dayOfWeek = (int)date.DayOfWeek;
			if(dayOfWeek == 0) dayOfWeek = 7;
			int kapazitaet = 0;

			foreach(Abweichung_struct temp in abweichung_array){

				abweichung_typ = temp.type;
				datum = temp.startdatum.Date;
				endDatum = temp.enddatum;

				// Feststellen der Extraarbeit wird festgestellt
				if(abweichung_typ == "Ein Mal"){
				
					// Prüfung ob Extraschicht vorhanden ist is nur nötig wenn es ein Starttag ist
					if(date.Date.CompareTo(datum) >= 0 ){
						if(endDatum != (ZephirDate)null)
							if(date.Date.CompareTo(endDatum.Date) > 0)
								continue;
						extra = true;
					}

				}
			}

			foreach(Abweichung_struct temp in abweichung_array){

				startzeit = temp.startzeit.ToString();
				datum = temp.startdatum.Date;
				endzeit = temp.endzeit.ToString();
				endDatum = temp.enddatum;
				abweichung_typ = temp.type;
				abweichung_bemerkung = temp.bemerkung;

				bool gilt = false;

				// Betriebskalenderknotenabweichung
				if(abweichung_typ == Wochentage[dayOfWeek-1].ToLower() + "s"){
					if(date.Date.CompareTo(datum) >= 0)
						if(endDatum == (ZephirDate)null || date.Date.CompareTo(endDatum.Date) <= 0)
							gilt = true;
				}
				
				// Ein Mal
				if(abweichung_typ == "Ein Mal"){
					if(date.Date.CompareTo(datum) >= 0)
						if(endDatum == (ZephirDate)null  || date.Date.CompareTo(endDatum.Date) <= 0)
							gilt = true;
				}

				// Monatlich m
				if(abweichung_typ == "Monatlich, " + date.ToString("dd") + ". (m)"){
					if(date.Date.CompareTo(datum) >= 0)
						if(endDatum == (ZephirDate)null  || date.Date.CompareTo(endDatum.Date) <= 0)
							gilt = true;
				}

				// Monatlich a
				if(abweichung_typ == "Monatlich, " + date.ToString("dd") + ". (a)"){
					if(date.Date.CompareTo(datum) >= 0)
						if(endDatum == (ZephirDate)null  || date.Date.CompareTo(endDatum.Date) <= 0)
							gilt = true;
				} 


				// Jährlich
				if(abweichung_typ == "Jährlich, " + date.ToString("dd.MM") + "."){
					if(date.Date.CompareTo(datum) >= 0)
						if(endDatum == (ZephirDate)null  || date.Date.CompareTo(endDatum.Date) <= 0)
							gilt = true;
				}

				if(!gilt)
					continue;

				// Arbeitszeit in Minuten umrechnen
				startArray = startzeit.Split(':');
				endArray = endzeit.Split(':');

				dauer = (int.Parse(endArray[0]) * 60 + int.Parse(endArray[1])) - (int.Parse(startArray[0]) * 60 + int.Parse(startArray[1]));
				
				// For a shift running over midnight, only the part up to 24:00 counts for this
				// day. For 22:00–06:00, dauer is -960 and becomes 1440 - 1320 = 120; the remaining
				// 360 minutes are added on the next day through Extra_TagSchichtenAbweichung.
				// Equal non-zero times (08:00–08:00) give 1440 - 480 = 960.
				if(dauer < 0 || (dauer == 0 && int.Parse(endArray[0]) * 60 + int.Parse(endArray[1]) != 0))
					dauer = 1440 - (int.Parse(startArray[0])*60 + int.Parse(startArray[1]));

				// 00:00–00:00 is treated as a full day of 1440 minutes.
				if(dauer == 0)
					dauer = 1440;
				
				// einfügen für Extraarbeit
				if(extra == true)
					if(abweichung_typ == Wochentage[dayOfWeek-1].ToLower() + "s")
						if(date.Date.CompareTo(datum) >= 0)
							if(endDatum == (ZephirDate)null  || date.Date.CompareTo(endDatum.Date) <= 0)
								dauer = 0;

				// Zusammenzählen
				if(abweichung_bemerkung == 1 || abweichung_bemerkung == 3)
					kapazitaet -= dauer;
				else
					kapazitaet += dauer;
								
			}

			// The previous day's deviations that run past midnight add their post-midnight minutes
			// here.
			return kapazitaet + this.Extra_TagSchichtenAbweichung(date);
		}
		
		public int Extra_TagSchichtenAbweichung(DateTime date)
		{		
			string startzeit;
			string endzeit;
			string[] startArray = null;
			string[] endArray = null;

			int kapazitaet = 0;
			int dauer = 0;
			byte abweichung_bemerkung;
			DateTime datum;
			ZephirDate endDatum;
			string abweichung_typ;

			// Prüfung auf den Vortag nach Ein Mal Zeiträumen
			bool extra = false;
			TimeSpan bef_tag = new TimeSpan(1, 0, 0, 0, 0);
			// From here on, date refers to the previous day, whose overnight deviations reach into
			// the requested day.
			date = date.Subtract(bef_tag);
			// dayOfWeek = Tag der in das Kapazitätsfeld eingegeben wird
			int dayOfWeek = (int)date.DayOfWeek;
			if(dayOfWeek == 0) dayOfWeek = 7;

			foreach(Abweichung_struct temp in abweichung_array){

				abweichung_typ = temp.type;
				datum = temp.startdatum.Date;
				endDatum = temp.enddatum;

				// Feststellen der Extraarbeit wird festgestellt
				if(abweichung_typ == "Ein Mal"){
					
					// This check uses the same null test as TagSchichtenAbweichung.
					if(date.Date.CompareTo(datum) >= 0)
						if(endDatum == (ZephirDate)null || date.Date.CompareTo(endDatum.Date) <= 0)
							extra = true;
				}
			}


			foreach(Abweichung_struct temp in abweichung_array){
				
				startzeit = temp.startzeit.ToString();
				endzeit = temp.endzeit.ToString();
				datum = temp.startdatum.Date;
				endDatum = temp.enddatum;
				abweichung_typ = temp.type;
				abweichung_bemerkung = temp.bemerkung;

				bool gilt = false;

				// Betriebskalenderknotenabweichung
				if(abweichung_typ == Wochentage[dayOfWeek-1].ToLower() + "s"){
					if(date.Date.CompareTo(datum) >= 0)
						if(endDatum == (ZephirDate)null || date.Date.CompareTo(endDatum.Date) <= 0)
							gilt = true;
				}

				// Ein Mal
				if(abweichung_typ == "Ein Mal"){
					if(date.Date.CompareTo(datum) >= 0)
						if(endDatum == (ZephirDate)null  || date.Date.CompareTo(endDatum.Date) <= 0)
							gilt = true;
				}

				// Monatlich m
				if(abweichung_typ == "Monatlich, " + date.ToString("dd") + ". (m)"){
					if(date.Date.CompareTo(datum) >= 0)
						if(endDatum == (ZephirDate)null  || date.Date.CompareTo(endDatum.Date) <= 0)
							gilt = true;
				}

				// Monatlich a
				if(abweichung_typ == "Monatlich, " + date.ToString("dd") + ". (a)"){
					if(date.Date.CompareTo(datum) >= 0)
						if(endDatum == (ZephirDate)null  || date.Date.CompareTo(endDatum.Date) <= 0)
							gilt = true;
				}

				// Jährlich
				if(abweichung_typ == "Jährlich, " + date.ToString("dd.MM") + "."){
					if(date.Date.CompareTo(datum) >= 0)
						if(endDatum == (ZephirDate)null  || date.Date.CompareTo(endDatum.Date) <= 0)
							gilt = true;
				}

				if(!gilt)
					continue;

				// Arbeitszeit in Minuten umrechnen
				startArray = startzeit.Split(':');
				endArray = endzeit.Split(':');

				dauer = (int.Parse(endArray[0]) * 60 + int.Parse(endArray[1])) - (int.Parse(startArray[0]) * 60 + int.Parse(startArray[1]));
				
				// Only deviations that pass midnight count here, and only with their end time in
				// minutes. For 22:00–06:00 that is 360.
				if(dauer < 0 || (dauer == 0 && int.Parse(endArray[0]) * 60 + int.Parse(endArray[1]) != 0)){
					dauer = int.Parse(endArray[0]) * 60 + int.Parse(endArray[1]);
					// einfügen für Extraarbeit
					if(extra == true)
						if(abweichung_typ == Wochentage[dayOfWeek-1].ToLower() + "s")
							if(date.Date.CompareTo(datum) >= 0)
								if(endDatum == (ZephirDate)null  || date.Date.CompareTo(endDatum.Date) <= 0)
									dauer = 0;

					// Zusammenzählen
					if(abweichung_bemerkung == 1 || abweichung_bemerkung == 3)
						dauer = - dauer;

					kapazitaet += dauer;
				}
			}
			return kapazitaet;
		}

		public int WocheSchichtenAbweichung(DateTime date)
		{
			int abweichung = 0;

			int dayOfWeek = (int)date.DayOfWeek;
			if(dayOfWeek == 0) dayOfWeek = 7;
			TimeSpan davon = new TimeSpan(dayOfWeek-1, 0, 0, 0, 0);
			// The week is counted from Monday of the current week taken from DateTime.Now; date
			// only supplies the weekday offset.
			DateTime vonWoche = DateTime.Now.Subtract(davon);
			DateTime bisWoche = vonWoche.AddDays(6);
		
			while(vonWoche <= bisWoche){
				abweichung += this.TagSchichtenAbweichung(vonWoche);
				vonWoche = vonWoche.AddDays(1);
			}

			return abweichung;
		}
		
		public int MonatSchichtenAbweichung(DateTime date)
		{
			int abweichung = 0;
			int monatsTage = DateTime.DaysInMonth(date.Year, date.Month);

			// The number of days comes from date's month, but counting starts on the first of the
			// current month.
			DateTime ersterTag = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
			for(int i = 1; i <= monatsTage; i++){
				abweichung += this.TagSchichtenAbweichung(ersterTag);
				ersterTag = ersterTag.AddDays(1);
			}

			return abweichung;
		}

		/// <summary>
		/// füllt die Arry_list ab_array_ links und rechts mit den Abweichungen die zu dieser knotenid and kalenderid 
		/// und zu diesem Wochentag gehören
		/// </summary>
		/// <param name="knotenid">der knoten um den es sich handelt (z.Bsp. Kostenstelle)</param>
		/// <param name="alles">wenn alles = true dann die von allen knoten holen wenn alles ist false dann nur die von der entsprechenden knotenid</param>
		/// <param name="kalenderid">enthält einmal id des strukturknotens wenn al</param>
		/// <param name="knoten">knoten ist true dann werden die Abweichungen des Knotens geholt</param>
		/// <returns></returns>
		public int Abweichung(string knotenid, bool alles, string kalenderid, bool knoten, int parentKnotenID) {
	
			string sqlstr = "";
			string sql2 = "";
			ArrayList ausgelesog = new ArrayList();
			Abweichung_struct i;

			if(knoten) {
				if(! alles) {
					sqlstr = "SELECT * FROM Abweichung WHERE knotenID = "+ int.Parse(knotenid) +" AND kalenderID >= 0 OR (knotenID = " + parentKnotenID + " AND kalenderID = 0)";
				} else {
					sqlstr = "SELECT * from Abweichung ";
				}
			} else {
				sqlstr = "SELECT * FROM Abweichung WHERE kalenderID = " + int.Parse(kalenderid) + " OR (knotenID = " + int.Parse(knotenid) + " AND kalenderID = 0) OR (knotenID = " + parentKnotenID + " AND kalenderID = 0)";
			}

			// Deviations are loaded only once per object; later calls reuse abweichung_array
			// whatever their arguments.
			if(abweichung_array.Count == 0){
				using(IDataReaderEx reader = dbConn.getResultReaderEx(sqlstr)){
					while(reader.Read()) {
						i = new Abweichung_struct(reader.GetInt32("AbweichungID"), reader.GetInt32("KnotenID"), reader.GetInt32("KalenderID"), reader.GetString("Type"), reader.GetDateTime("Startdatum"), reader.GetZephirDate("Enddatum"), reader.GetString("Startzeit"), reader.GetString("Endzeit"), reader.GetByte("ABemerkung"));
						
						sql2 = reader.GetString("AbweichungID");
						ausgelesog.Add(sql2);
						
						abweichung_array.Add(i);
					}
				}
			}
			
			#region Berechnung Ausgabe
			// Tageskapazität gibt die kapazität eines bestimmten tages an y1
			// wochesumme gibt die die wochenkapaziät von montag an bis sonntag an y2
			// monatsumme gibt die kapazität eines monats an  y3
			abw_summe_t = this.TagSchichtenAbweichung(User.Current.Datenbankverbindung.GetDateTime());
			abw_summe_w = this.WocheSchichtenAbweichung(User.Current.Datenbankverbindung.GetDateTime());
			abw_summe_m = this.MonatSchichtenAbweichung(User.Current.Datenbankverbindung.GetDateTime());
			#endregion

			return 0;
		}

		public void KnotenKapazitaet(string knotenid, int DayOfWeek, bool alles){
			string sqlstr = "";

			if(!alles) {
				sqlstr = "SELECT * from Betriebskalender ";
			} else {
				sqlstr = "SELECT * from Betriebskalender ";
			}

			using(IDataReaderEx reader = dbConn.getResultReaderEx(sqlstr)){
				while(reader.Read()){

					string[] von = new string[7];
					string[] bis = new string[7];
					string[] von1 = new string[7];
					string[] bis1 = new string[7];
					string[] von2 = new string[7];
					string[] bis2 = new string[7];
					bool[] arbeit = new bool[7];

					for(int i = 0; i < 7; i++)
					{
						von[i] = reader.GetString((i + 1).ToString() + "_Von");
						bis[i] = reader.GetString((i + 1).ToString() + "_Bis");
						von1[i] = reader.GetString((i + 1).ToString() + "_P_Von1");
						bis1[i] = reader.GetString((i + 1).ToString() + "_P_Bis1");
						von2[i] = reader.GetString((i + 1).ToString() + "_P_Von2");
						bis2[i] = reader.GetString((i + 1).ToString() + "_P_Bis2");
						arbeit[i] = reader.GetBoolean((i + 1).ToString() + "_Arbeitstag");
					}

					this.ArbeitAnFeiertage	= reader.GetBoolean("ArbeitFeiertag");

					// Each row overwrites this object's weekday arrays before its capacities are
					// computed, so the last row stays in the object.
					this.Von_k = von;
					this.Bis_k = bis;
					this.P_von1 = von1;
					this.P_bis1 = bis1;
					this.P_von2 = von2;
					this.P_bis2 = bis2;
					this.ArbeitstageCheckboxes = arbeit;

					// Capacities of all calendars are added onto the static sums. Callers reset
					// them through Tag_Kap, Woch_Kap and Mon_Kap before summing again.
					summe_t += TagKapazitaet(DayOfWeek,DateTime.Now);
					summe_w+= WocheKapazitaet();
					summe_m+= MonateKapazitaet();
				}
			}
		}
		public static int Tag_Kap {
			get {
				return summe_t;
			}
			set {
				summe_t = value;
			}
		}
		
		public static int Woch_Kap {
			get {
				return summe_w;
			}
			set {
				summe_w = value;
			}
		}
		
		public static int Mon_Kap {
			get {
				return summe_m;
			}
			set {
				summe_m = value;
			}
		}
		public static int Tag_Abw {
			get {
				return abw_summe_t;
			}
			set {
				abw_summe_t = value;
			}
		}
		
		public static int Woch_Abw {
			get {
				return abw_summe_w;
			}
			set {
				abw_summe_w = value;
			}
		}
		
		public static int Mon_Abw {
			get {
				return abw_summe_m;
			}
			set {
				abw_summe_m = value;
			}
		}
		
		// die Pause wird in Abhängigkeit vom Tag ermittelt
		// die Pause kann auch über Mitternacht gehen 23:45 - 00:15
		// aus den Pausen wird am Ende die Pausenzeit in einen Rückgabewert umgewandelt
		public int PausenzeitBerechnung(int DayOfWeek)
		{
			int pausenZeit = 0,
				pausenZeit2 = 0;

			// Konvertieren der Pausenzeiten
			string[] pausePlusZeit1Von = P_von1[DayOfWeek].Split(':');
			string[] pausePlusZeit1Bis = P_bis1[DayOfWeek].Split(':');
			string[] pausePlusZeit2Von = P_von2[DayOfWeek].Split(':');
			string[] pausePlusZeit2Bis = P_bis2[DayOfWeek].Split(':');
			// Konvertieren der Arbeitszeiten
			string[] arbZeitVon = Von_k[DayOfWeek].Split(':');
			string[] arbZeitBis = Bis_k[DayOfWeek].Split(':');

			// Variable von Schichten auf Minuten umrechnen (Tag = 1440 Minuten)
			int arbZeitVon_var = int.Parse(arbZeitVon[0])*60 + int.Parse(arbZeitVon[1]);
			int arbZeitBis_var = int.Parse(arbZeitBis[0])*60 + int.Parse(arbZeitBis[1]);

			int pausePlusZeit1Von_var = int.Parse(pausePlusZeit1Von[0])*60 + int.Parse(pausePlusZeit1Von[1]);
			int pausePlusZeit1Bis_var = int.Parse(pausePlusZeit1Bis[0])*60 + int.Parse(pausePlusZeit1Bis[1]);
			int pausePlusZeit2Von_var = int.Parse(pausePlusZeit2Von[0])*60 + int.Parse(pausePlusZeit2Von[1]);
			int pausePlusZeit2Bis_var = int.Parse(pausePlusZeit2Bis[0])*60 + int.Parse(pausePlusZeit2Bis[1]);

			// erste Pause
			// normale Abfrage für Pausen innerhalb der Schicht
			if( arbZeitVon_var <= arbZeitBis_var && pausePlusZeit1Von_var < pausePlusZeit1Bis_var && 
				pausePlusZeit1Von_var >= arbZeitVon_var && pausePlusZeit1Bis_var <= arbZeitBis_var || 
				(
					arbZeitVon_var >= arbZeitBis_var &&
					pausePlusZeit1Von_var < pausePlusZeit1Bis_var &&
					pausePlusZeit1Von_var >= arbZeitVon_var &&
					pausePlusZeit1Bis_var >= arbZeitVon_var
					||
					arbZeitBis_var <= arbZeitVon_var && 
					pausePlusZeit1Von_var > pausePlusZeit1Bis_var && 
					pausePlusZeit1Von_var >= arbZeitVon_var && 
					pausePlusZeit1Bis_var <= arbZeitBis_var
				)
			)
			{
				// A pause crossing midnight counts only up to 24:00 for the starting day. For
				// 23:45–00:15 that is 15 minutes; the other 15 come from
				// PausenzeitExtraBerechnung.
				if(pausePlusZeit1Bis_var >= pausePlusZeit1Von_var)
					pausenZeit = pausePlusZeit1Bis_var - pausePlusZeit1Von_var;
				else
					pausenZeit = 1440 - pausePlusZeit1Von_var;
			}

			// zweite Pause
			if( arbZeitVon_var <= arbZeitBis_var && pausePlusZeit2Von_var < pausePlusZeit2Bis_var && 
				pausePlusZeit2Von_var >= arbZeitVon_var && pausePlusZeit2Bis_var <= arbZeitBis_var || 
				(
					arbZeitVon_var >= arbZeitBis_var &&
					pausePlusZeit2Von_var < pausePlusZeit2Bis_var &&
					pausePlusZeit2Von_var >= arbZeitVon_var &&
					pausePlusZeit2Bis_var >= arbZeitVon_var
					||
					arbZeitBis_var <= arbZeitVon_var && 
					pausePlusZeit2Von_var > pausePlusZeit2Bis_var && 
					pausePlusZeit2Von_var >= arbZeitVon_var && 
					pausePlusZeit2Bis_var <= arbZeitBis_var
				)
			)
			{
				if(pausePlusZeit2Bis_var >= pausePlusZeit2Von_var)
					pausenZeit2 = pausePlusZeit2Bis_var - pausePlusZeit2Von_var;
				else
					pausenZeit2 = 1440 - pausePlusZeit2Von_var;
			}
			
			
			return pausenZeit + pausenZeit2;
		}


		// die Pause am Folgetag einer Schicht über Mitternacht wird in Abhängigkeit vom Tag ermittelt
		// die Pause kann auch über Mitternacht gehen 23:45 - 00:15
		// aus den Pausen wird am Ende die Pausenzeit in einen Rückgabewert umgewandelt
		public int PausenzeitExtraBerechnung(int DayOfWeek)
		{
			int pausenZeit = 0,
				pausenZeit2 = 0;

			// An index of -1 (the day before Monday) wraps to 6, which is Sunday in the 0-based
			// arrays.
			if(DayOfWeek < 0) DayOfWeek = 6;
			// Konvertieren der Pausenzeiten
			string[] pausePlusZeit1Von = P_von1[DayOfWeek].Split(':');
			string[] pausePlusZeit1Bis = P_bis1[DayOfWeek].Split(':');
			string[] pausePlusZeit2Von = P_von2[DayOfWeek].Split(':');
			string[] pausePlusZeit2Bis = P_bis2[DayOfWeek].Split(':');
			// Konvertieren der Arbeitszeiten
			string[] arbZeitVon = Von_k[DayOfWeek].Split(':');
			string[] arbZeitBis = Bis_k[DayOfWeek].Split(':');

			// Variable von Schichten auf Minuten umrechnen (Tag = 1440 Minuten)
			int arbZeitVon_var = int.Parse(arbZeitVon[0])*60 + int.Parse(arbZeitVon[1]);
			int arbZeitBis_var = int.Parse(arbZeitBis[0])*60 + int.Parse(arbZeitBis[1]);

			int pausePlusZeit1Von_var = int.Parse(pausePlusZeit1Von[0])*60 + int.Parse(pausePlusZeit1Von[1]);
			int pausePlusZeit1Bis_var = int.Parse(pausePlusZeit1Bis[0])*60 + int.Parse(pausePlusZeit1Bis[1]);
			int pausePlusZeit2Von_var = int.Parse(pausePlusZeit2Von[0])*60 + int.Parse(pausePlusZeit2Von[1]);
			int pausePlusZeit2Bis_var = int.Parse(pausePlusZeit2Bis[0])*60 + int.Parse(pausePlusZeit2Bis[1]);

			// erste Pause
			if(arbZeitVon_var >= arbZeitBis_var && pausePlusZeit1Von_var < pausePlusZeit1Bis_var && pausePlusZeit1Von_var <= arbZeitBis_var && 				
				(
					(
						(pausePlusZeit1Von_var >= arbZeitVon_var) &&
						(pausePlusZeit1Bis_var >= arbZeitVon_var)
					) ||
					(
					(pausePlusZeit1Von_var <= arbZeitBis_var) && 
					(pausePlusZeit1Bis_var <= arbZeitBis_var)
					)
				)
			)
			{
				pausenZeit = pausePlusZeit1Bis_var - pausePlusZeit1Von_var;
			}

			// A pause crossing midnight inside an overnight shift counts only its part after
			// midnight here. For 23:45–00:15 that is 15 minutes.
			if(arbZeitBis_var <= arbZeitVon_var && pausePlusZeit1Von_var > pausePlusZeit1Bis_var && pausePlusZeit1Von_var >= arbZeitVon_var && pausePlusZeit1Bis_var <= arbZeitBis_var){
				pausenZeit = pausePlusZeit1Bis_var;
			}

			// zweite Pause
			if(arbZeitVon_var >= arbZeitBis_var && pausePlusZeit2Von_var < pausePlusZeit2Bis_var && pausePlusZeit2Von_var <= arbZeitBis_var && 				
				(
					(
						(pausePlusZeit2Von_var >= arbZeitVon_var) &&
						(pausePlusZeit2Bis_var >= arbZeitVon_var)
					) ||
					(
						(pausePlusZeit2Von_var <= arbZeitBis_var) && 
						(pausePlusZeit2Bis_var <= arbZeitBis_var)
					)
				)
			)
			{
				pausenZeit2 = pausePlusZeit2Bis_var - pausePlusZeit2Von_var;
			}

			if(arbZeitBis_var <= arbZeitVon_var && pausePlusZeit2Von_var > pausePlusZeit2Bis_var && pausePlusZeit2Von_var >= arbZeitVon_var && pausePlusZeit2Bis_var <= arbZeitBis_var){
				pausenZeit2 = pausePlusZeit2Bis_var;
			} 
			
			return pausenZeit + pausenZeit2;
		}

		public String PausenzeitBerechnung(string pause1von, string pause1bis, string pause2von, string pause2bis, string von, string bis, bool bExtra)
		{
			int pausenZeit = 0,
				pausenZeit2 = 0;

			// Konvertieren der Pausenzeiten
			string[] pausePlusZeit1Von = pause1von.Split(':');
			string[] pausePlusZeit1Bis = pause1bis.Split(':');
			string[] pausePlusZeit2Von = pause2von.Split(':');
			string[] pausePlusZeit2Bis = pause2bis.Split(':');
			// Konvertieren der Arbeitszeiten
			string[] arbZeitVon = von.Split(':');
			string[] arbZeitBis = bis.Split(':');

			// Variable von Schichten auf Minuten umrechnen (Tag = 1440 Minuten)
			int arbZeitVon_var = int.Parse(arbZeitVon[0])*60 + int.Parse(arbZeitVon[1]);
			int arbZeitBis_var = int.Parse(arbZeitBis[0])*60 + int.Parse(arbZeitBis[1]);

			int pausePlusZeit1Von_var = int.Parse(pausePlusZeit1Von[0])*60 + int.Parse(pausePlusZeit1Von[1]);
			int pausePlusZeit1Bis_var = int.Parse(pausePlusZeit1Bis[0])*60 + int.Parse(pausePlusZeit1Bis[1]);
			int pausePlusZeit2Von_var = int.Parse(pausePlusZeit2Von[0])*60 + int.Parse(pausePlusZeit2Von[1]);
			int pausePlusZeit2Bis_var = int.Parse(pausePlusZeit2Bis[0])*60 + int.Parse(pausePlusZeit2Bis[1]);

			if(!bExtra)
			{
				// erste Pause
				// normale Abfrage für Pausen innerhalb der Schicht
				if( arbZeitVon_var <= arbZeitBis_var && pausePlusZeit1Von_var < pausePlusZeit1Bis_var && 
					pausePlusZeit1Von_var >= arbZeitVon_var && pausePlusZeit1Bis_var <= arbZeitBis_var || 
					(
						arbZeitVon_var >= arbZeitBis_var &&
						pausePlusZeit1Von_var < pausePlusZeit1Bis_var &&
						(
							(
								pausePlusZeit1Von_var >= arbZeitVon_var &&
								pausePlusZeit1Bis_var >= arbZeitVon_var
							)
							||
							(
								pausePlusZeit1Von_var <= arbZeitVon_var &&
								pausePlusZeit1Bis_var <= arbZeitBis_var
							)
						
						)
						||
						arbZeitBis_var <= arbZeitVon_var && 
						pausePlusZeit1Von_var > pausePlusZeit1Bis_var && 
						pausePlusZeit1Von_var >= arbZeitVon_var && 
						pausePlusZeit1Bis_var <= arbZeitBis_var
					)
				)
				{
					// In this overload a midnight-crossing pause is counted whole for the day. For
					// 23:45–00:15 that is 1440 - 1425 + 15 = 30.
					if(pausePlusZeit1Bis_var >= pausePlusZeit1Von_var)
						pausenZeit = pausePlusZeit1Bis_var - pausePlusZeit1Von_var;
					else
						pausenZeit = 1440 - pausePlusZeit1Von_var + pausePlusZeit1Bis_var;
				}

				// zweite Pause
				if( arbZeitVon_var <= arbZeitBis_var && pausePlusZeit2Von_var < pausePlusZeit2Bis_var && 
					pausePlusZeit2Von_var >= arbZeitVon_var && pausePlusZeit2Bis_var <= arbZeitBis_var || 
					(
						arbZeitVon_var >= arbZeitBis_var &&
						pausePlusZeit2Von_var < pausePlusZeit2Bis_var &&
						(
							(
								pausePlusZeit2Von_var >= arbZeitVon_var &&
								pausePlusZeit2Bis_var >= arbZeitVon_var
							)
							||
							(
								pausePlusZeit2Von_var <= arbZeitVon_var &&
								pausePlusZeit2Bis_var <= arbZeitBis_var
							)
						
						)
						||
						arbZeitBis_var <= arbZeitVon_var && 
						pausePlusZeit2Von_var > pausePlusZeit2Bis_var && 
						pausePlusZeit2Von_var >= arbZeitVon_var && 
						pausePlusZeit2Bis_var <= arbZeitBis_var
					)
				)
				{
					if(pausePlusZeit2Bis_var >= pausePlusZeit2Von_var)
						pausenZeit2 = pausePlusZeit2Bis_var - pausePlusZeit2Von_var;
					else
						pausenZeit2 = 1440 - pausePlusZeit2Von_var + pausePlusZeit2Bis_var;
				}
			}
			else
			{
				// erste Pause
				if(arbZeitVon_var >= arbZeitBis_var && pausePlusZeit1Von_var < pausePlusZeit1Bis_var && pausePlusZeit1Von_var <= arbZeitBis_var && 				
					(
						(
							(pausePlusZeit1Von_var >= arbZeitVon_var) &&
							(pausePlusZeit1Bis_var >= arbZeitVon_var)
						) ||
						(
							(pausePlusZeit1Von_var <= arbZeitBis_var) && 
							(pausePlusZeit1Bis_var <= arbZeitBis_var)
						)
					)
				)
				{
					pausenZeit = pausePlusZeit1Bis_var - pausePlusZeit1Von_var;
				}

				// With bExtra only the part after midnight counts, matching
				// PausenzeitExtraBerechnung.
				if(arbZeitBis_var <= arbZeitVon_var && pausePlusZeit1Von_var > pausePlusZeit1Bis_var && pausePlusZeit1Von_var >= arbZeitVon_var && pausePlusZeit1Bis_var <= arbZeitBis_var){
					pausenZeit = pausePlusZeit1Bis_var;
				}

				// zweite Pause
				if(arbZeitVon_var >= arbZeitBis_var && pausePlusZeit2Von_var < pausePlusZeit2Bis_var && pausePlusZeit2Von_var <= arbZeitBis_var && 				
					(
						(
							(pausePlusZeit2Von_var >= arbZeitVon_var) &&
							(pausePlusZeit2Bis_var >= arbZeitVon_var)
						) ||
						(
							(pausePlusZeit2Von_var <= arbZeitBis_var) && 
							(pausePlusZeit2Bis_var <= arbZeitBis_var)
						)
					)
				)
				{
					pausenZeit2 = pausePlusZeit2Bis_var - pausePlusZeit2Von_var;
				}

				if(arbZeitBis_var <= arbZeitVon_var && pausePlusZeit2Von_var > pausePlusZeit2Bis_var && pausePlusZeit2Von_var >= arbZeitVon_var && pausePlusZeit2Bis_var <= arbZeitBis_var){
					pausenZeit2 = pausePlusZeit2Bis_var;
				}
			}
			
			return (pausenZeit + pausenZeit2).ToString();
		}

		
		// Berechnung der KapazitätsZahl anhand vergleich von tagsweiser Abfrage in der DB
		/// <summary>
		/// berechnung der Tageskapazität gibt Wert in Minuten zurück
		/// </summary>
		/// <param name="DayOfWeek">Wochentag, Montag = 1, Sonntag = 0 oder 7</param>
		/// <returns></returns>
		public int TagKapazitaet(int DayOfWeek, DateTime datum)
		{
			user = User.Current;
			string startzeit, endzeit;
			string[] startZeitArray, endZeitArray;
			// Pausen
			String pausenzeitVon1, pausenzeitBis1, pausenzeitVon2, pausenzeitBis2;

			TimeSpan davorzup = new TimeSpan(1, 0, 0, 0, 0);
			DateTime davorDatum = datum.Subtract(davorzup);

			//  Berechnet die Feiertage für die Kapazität des letzten Jahres!
			DateTime jahresEnde = new DateTime(datum.Year, 12, 31);

			// Zusätzliche Feiertage oder Schließungstage werden in eine ArrayList eingetragen
			if(!FeierTageAusgefuellt && !this.ArbeitAnFeiertage) {
				// The holiday list is built once per object, up to the end of the year of datum,
				// and stored in the static Feiertag that all instances share.
				FeiertageList(datum, jahresEnde, user.Mandant.Anschrift.BundID);
				this.FeierTageAusgefuellt = true;
			}
			
			// DayOfWeek = Tag der in das Kapazitätsfeld eingegeben wird
			if(DayOfWeek == 0) DayOfWeek = 7;//wenn wochentag 0 ist dannnsoll es sonntag wo wochenarbeit 6 ist (array...)
			// Array_für die Array(Tag)
			int testKaps = DayOfWeek - 1;
			if(testKaps == 0) testKaps = 7;

			int kapazitaet = 0;

			// Starzeit in ein Array
			startzeit = this.Von_k[DayOfWeek-1];
			// gewünschte Endzeit
			endzeit = this.Bis_k[DayOfWeek-1];

			// erste Pause
			pausenzeitVon1 = this.P_von1[DayOfWeek-1];
			pausenzeitBis1 = this.P_bis1[DayOfWeek-1];

			// zweite Pause
			pausenzeitVon2 = this.P_von2[DayOfWeek-1];
			pausenzeitBis2 = this.P_bis2[DayOfWeek-1];

			startZeitArray = startzeit.Split(':');
			endZeitArray = endzeit.Split(':');					

			pausenzeitVon1.Split(':');
			pausenzeitBis1.Split(':');
			pausenzeitVon2.Split(':');
			pausenzeitBis2.Split(':');

			// Arbeitstdauer kalkulieren
			kapazitaet = (int.Parse(endZeitArray[0]) * 60 + int.Parse(endZeitArray[1])) - (int.Parse(startZeitArray[0]) * 60 + int.Parse(startZeitArray[1]));
				
			// This is the same midnight split as for deviations. For 22:00–06:00 this day gets 120
			// minutes, and Extra_Kapazitaet credits the 360 minutes after midnight to the
			// following day.
			if(kapazitaet < 0 || (kapazitaet == 0 && int.Parse(endZeitArray[0]) * 60 + int.Parse(endZeitArray[1]) != 0))
				kapazitaet = 1440 - (int.Parse(startZeitArray[0])*60 + int.Parse(startZeitArray[1]));
				
			// Arbeitstag = 1440 Minuten (24*60)
			if(kapazitaet == 0)
				kapazitaet = 1440;
			
			// Pausenzeit wird berechnet
			int pausenZeit = this.PausenzeitBerechnung(DayOfWeek-1);

			// A day that is not ticked as a working day contributes neither shift time nor pause,
			// though the previous-day share is still added below.
			if(!this.ArbeitstageCheckboxes[DayOfWeek-1])
			{
				kapazitaet = 0;
				pausenZeit = 0;
			}
			else if(!this.ArbeitAnFeiertage) // wenn nicht grundlegend laufen soll am Feiertag
			{
				foreach(DateTime dt in Feiertag)
				{
					// Holidays are matched by their short date string in the current culture, so
					// time of day is ignored.
					if(dt.ToShortDateString().CompareTo(datum.ToShortDateString()) == 0)
					{
						kapazitaet = 0;
						pausenZeit = 0;
					}
				}
			}
			// Pause abzug
			kapazitaet = kapazitaet - pausenZeit;

			return kapazitaet + this.Extra_Kapazitaet(testKaps, datum);
		}
		public int TagKapazitaet(int DayOfWeek, DateTime datum, bool test)
		{
			user = User.Current;
			string startzeit, endzeit;
			string[] startZeitArray, endZeitArray;
			// Pausen
			String pausenzeitVon1, pausenzeitBis1, pausenzeitVon2, pausenzeitBis2;

			TimeSpan davorzup = new TimeSpan(1, 0, 0, 0, 0);
			DateTime davorDatum = datum.Subtract(davorzup);

			//  Berechnet die Feiertage für die Kapazität des letzten Jahres!
			DateTime jahresEnde = new DateTime(datum.Year, 12, 31);

			// Zusätzliche Feiertage oder Schließungstage werden in eine ArrayList eingetragen
			if(!FeierTageAusgefuellt && !this.ArbeitAnFeiertage) {
				FeiertageList(datum, jahresEnde, user.Mandant.Anschrift.BundID);
				this.FeierTageAusgefuellt = true;
			}
			
			// DayOfWeek = Tag der in das Kapazitätsfeld eingegeben wird
			if(DayOfWeek == 0) DayOfWeek = 7;//wenn wochentag 0 ist dannnsoll es sonntag wo wochenarbeit 6 ist (array...)
			// Array_für die Array(Tag)
			int testKaps = DayOfWeek - 1;
			if(testKaps == 0) testKaps = 7;

			int kapazitaet = 0;

			// Starzeit in ein Array
			startzeit = this.Von_k[DayOfWeek-1];
			// gewünschte Endzeit
			endzeit = this.Bis_k[DayOfWeek-1];

			// erste Pause
			pausenzeitVon1 = this.P_von1[DayOfWeek-1];
			pausenzeitBis1 = this.P_bis1[DayOfWeek-1];

			// zweite Pause
			pausenzeitVon2 = this.P_von2[DayOfWeek-1];
			pausenzeitBis2 = this.P_bis2[DayOfWeek-1];

			startZeitArray = startzeit.Split(':');
			endZeitArray = endzeit.Split(':');					

			pausenzeitVon1.Split(':');
			pausenzeitBis1.Split(':');
			pausenzeitVon2.Split(':');
			pausenzeitBis2.Split(':');

			// Arbeitstdauer kalkulieren
			kapazitaet = (int.Parse(endZeitArray[0]) * 60 + int.Parse(endZeitArray[1])) - (int.Parse(startZeitArray[0]) * 60 + int.Parse(startZeitArray[1]));
				
			if(kapazitaet < 0 || (kapazitaet == 0 && int.Parse(endZeitArray[0]) * 60 + int.Parse(endZeitArray[1]) != 0))
				kapazitaet = 1440 - (int.Parse(startZeitArray[0])*60 + int.Parse(startZeitArray[1]));
				
			// Arbeitstag = 1440 Minuten (24*60)
			if(kapazitaet == 0)
				kapazitaet = 1440;
			
			// Pausenzeit wird berechnet
			int pausenZeit = this.PausenzeitBerechnung(DayOfWeek-1);

			if(!this.ArbeitstageCheckboxes[DayOfWeek-1])
			{
				kapazitaet = 0;
				pausenZeit = 0;
			}
			else if(!this.ArbeitAnFeiertage) // wenn nicht grundlegend laufen soll am Feiertag
			{
				foreach(DateTime dt in Feiertag)
				{
					if(dt.ToShortDateString().CompareTo(datum.ToShortDateString()) == 0)
					{
						kapazitaet = 0;
						pausenZeit = 0;
					}
				}
			}
			// Pause abzug
			kapazitaet = kapazitaet - pausenZeit;

			int dayofweekExtra = (int)datum.DayOfWeek;
			// This overload takes the share of the shift that starts on datum and runs past
			// midnight, and adds it onto datum instead of the next day.
			return kapazitaet + this.Extra_Kapazitaet(dayofweekExtra, datum.AddDays(1));
		}

		/// <summary>
		/// berechnung der KapazitätsZahl anhand vergleich von tagsweiser Abfrage in der DB
		/// extra aus DayofWeek(Abfrage) wegen dem Tag vorgestern
		/// </summary>
		/// <param name="BeforDayOfWeek"></param>
		/// <returns></returns>
		public int Extra_Kapazitaet(int BeforDayOfWeek, DateTime datum)
		{
			string startzeit, endzeit;
			string[] startZeitArray, endZeitArray;
			// Pausen
			string pausenzeitVon1, pausenzeitBis1, pausenzeitVon2, pausenzeitBis2;
			
			TimeSpan davorzup = new TimeSpan(1, 0, 0, 0, 0);
			DateTime davorDatum = datum.Subtract(davorzup);

			int kapazitaet = 0;
			int pausenZeit = 0;

			//  Berechnet die Feiertage für die Kapazität des letzten Jahres!
			DateTime jahresEnde = new DateTime(datum.Year, 12, 31);
			// The weekday uses 1..7 here, with 0 mapped to 7, because the arrays are indexed by
			// weekday - 1.
			if(BeforDayOfWeek == 0) BeforDayOfWeek = 7; // weil vom Array ausgegangen wird

			// Feiertage einlesen „für vorgestern“
			if(!this.ArbeitAnFeiertage)
			{
				// FeiertageList overwrites the shared static Feiertag each time it is called.
				FeiertageList(davorDatum, jahresEnde, user.Mandant.Anschrift.BundID);
				this.FeierTageAusgefuellt = true;
			}
		
			// Starzeit in ein Array
			startzeit = this.Von_k[BeforDayOfWeek-1];
			// gewünschte Endzeit
			endzeit = this.Bis_k[BeforDayOfWeek-1];

			// erste Pause
			pausenzeitVon1 = this.P_von1[BeforDayOfWeek-1];
			pausenzeitBis1 = this.P_bis1[BeforDayOfWeek-1];

			// zweite Pause
			pausenzeitVon2 = this.P_von2[BeforDayOfWeek-1];
			pausenzeitBis2 = this.P_bis2[BeforDayOfWeek-1];
			
			startZeitArray = startzeit.Split(':');
			endZeitArray = endzeit.Split(':');	
			pausenzeitVon1.Split(':');
			pausenzeitBis1.Split(':');
			pausenzeitVon2.Split(':');
			pausenzeitBis2.Split(':');
			
			// endergebnis in Minuten
			kapazitaet = (int.Parse(endZeitArray[0]) * 60 + int.Parse(endZeitArray[1])) - (int.Parse(startZeitArray[0]) * 60 + int.Parse(startZeitArray[1]));
				
			// Only an overnight shift of the previous day contributes. Its share is the end time
			// in minutes, for example 06:00 gives 360. Any other shift contributes 0.
			if(kapazitaet < 0 || (kapazitaet == 0 && int.Parse(endZeitArray[0]) * 60 + int.Parse(endZeitArray[1]) != 0))
			{
				kapazitaet = int.Parse(endZeitArray[0]) * 60 + int.Parse(endZeitArray[1]);
			

				// sieht die arbeitstage an ob an diesem an diesem tag gearbeitet wird
				if(!this.ArbeitstageCheckboxes[BeforDayOfWeek-1]){
					kapazitaet = 0;
				}
				else if(!this.ArbeitAnFeiertage) // wenn nicht lauffen soll am feiertag
				{
					// sieht am kalender ob feiertag wenn
					foreach(DateTime dt in Feiertag)
					{
						// The previous day is compared against the holiday list, since that is the
						// day the shift started.
						if(dt.ToShortDateString().CompareTo(davorDatum.ToShortDateString()) == 0)
						{
							kapazitaet = 0;
						}
					}
				}
				// Pause abzug
				kapazitaet = kapazitaet - pausenZeit;
			} else {
				kapazitaet = 0;
			}

			// Returning early skips the post-midnight pause lookup when nothing was credited.
			if(kapazitaet == 0) {
				return 0;
			}
				
			// feiertag guggen
			int pausenzeitextra = this.PausenzeitExtraBerechnung(BeforDayOfWeek-1);

			if(!this.ArbeitstageCheckboxes[BeforDayOfWeek-1])
			{
				pausenzeitextra = 0;
			}
			else if(!this.ArbeitAnFeiertage) // wenn nicht lauffen soll am feiertag
			{
				// schaut am kalender ob feiertag wenn
				foreach(DateTime dt in Feiertag)
				{
					if(dt.ToShortDateString().CompareTo(davorDatum.ToShortDateString()) == 0)
					{
						kapazitaet = 0;
						pausenzeitextra = 0;
					}
				}
			}
			return kapazitaet - pausenzeitextra;
		}
		
		/// <summary>
		/// Gibt die Wochenkapazität zurück
		/// </summary>
		public int WocheKapazitaet()
		{
			int kapazitaet = 0;

			int dayOfWeek = (int)DateTime.Now.DayOfWeek;			//nicht woe (0) deshalb 
			if(dayOfWeek == 0) dayOfWeek = 7;						// sonntag =7
			TimeSpan davon = new TimeSpan(dayOfWeek-1, 0, 0, 0, 0); // deshalb woe -1
			DateTime vonWoche = DateTime.Now.Subtract(davon);  //vonwoche also der montag 
			DateTime bisWoche = vonWoche.AddDays(6);

			// Feiertage einlesen
			FeiertageList(vonWoche, bisWoche, user.Mandant.Anschrift.BundID);

			for(int i = 1; i <= 7; i ++){					// täglich addieren
				kapazitaet += this.TagKapazitaet(i, vonWoche);
				vonWoche = vonWoche.AddDays(1);
				
			}
			
			return kapazitaet;
		}

		/// <summary>
		/// Gibt die Monatskapazität zurück
		/// </summary>
		public int MonateKapazitaet()
		{
			int kapazitaet = 0;
			int monatsTage = DateTime.DaysInMonth(User.Current.Datenbankverbindung.GetDateTime().Year,User.Current.Datenbankverbindung.GetDateTime().Month);

			DateTime ersterTag = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);

			// Feiertage einlesen
			FeiertageList(ersterTag, ersterTag.AddDays(monatsTage-1), user.Mandant.Anschrift.BundID);

			for(int i = 1; i <= monatsTage; i++){
				kapazitaet += this.TagKapazitaet((int)ersterTag.DayOfWeek, ersterTag);
				ersterTag = ersterTag.AddDays(1);
			}

			return kapazitaet;
		}

		public static ArrayList FeiertageList(DateTime von, DateTime bis, int bundeslandID)
		{
			ArrayList fixe_FeierTage = new ArrayList();

			ArrayList feiertage = new ArrayList();

			// Berechnung der Beweglichen Feiertage
			ArrayList beweglicheFeiertage = BeweglicheFeierTage(von, bis, bundeslandID);

			// alte Bundesland ID merken
			if(alteLandID == 0)
				alteLandID = bundeslandID;

			// Die benutzerdefinierten Feiertage werden nur neu aus der Datenbank gelesen, wenn noch keine vorhanden sind,
			// sich das Bundesland geändert hat oder der Cache zurückgesetzt wurde
			if(benutzerdefinierteFeiertage.Count == 0 || alteLandID != bundeslandID || resetFeiertagsCache)
			{
				if(bundeslandID != 0) // wenn bundeslandID != 0 ist
				{
					DateTime now = User.Current.Datenbankverbindung.GetDate();
					benutzerdefinierteFeiertage = BenutzerdefinierterFeiertag.GetBenutzerdefinierterFeiertage(now.Year, bundeslandID);
					alteLandID = bundeslandID;
					resetFeiertagsCache = false;
				}
				else if(feiertage.Count == 0) // wenn kein Bundesland angegeben ist
				{
					// normale Feiertage
					fixe_FeierTage.Add(new DateTime(2004, 1, 1));	// Neujahr
					fixe_FeierTage.Add(new DateTime(2004, 5, 1));	// Maifeiertag
					fixe_FeierTage.Add(new DateTime(2004, 10, 3));	// Tag der deutschen Einheit
					fixe_FeierTage.Add(new DateTime(2004, 12, 25));	// 1. Weihnachtsfeiertag
					fixe_FeierTage.Add(new DateTime(2004, 12, 26));	// 2. Weihnachtsfeiertag
				}
			}

			for(var jahr = von.Year; jahr <= bis.Year; jahr++)
			{
				foreach(BenutzerdefinierterFeiertag dt in benutzerdefinierteFeiertage) {
					DateTime betreffenderFeierTag;
					// GetDatum may throw for dates such as 29 February in non-leap years; such a
					// holiday is skipped for that year.
					try { // Auf Ausnahmersituationen bei Daten wie 29.02. wird hier geachtet
						betreffenderFeierTag = dt.GetDatum(jahr);
					} catch {
						continue;
					}
					if(betreffenderFeierTag.Date.CompareTo(von.Date) >= 0 && betreffenderFeierTag.Date.CompareTo(bis.Date) <= 0)
						feiertage.Add(betreffenderFeierTag);
				}

				foreach(DateTime dt in fixe_FeierTage)
				{
					// Each fixed holiday is placed into every year of the range and kept only if
					// it falls between von and bis.
					DateTime dt2 = new DateTime(jahr, dt.Month, dt.Day);
					if(dt2.Date.CompareTo(von.Date) >= 0 && dt2.Date.CompareTo(bis.Date) <= 0)
						feiertage.Add(dt2);
				}
						
			}//for jahr
			
			// Movable holidays are appended after the fixed ones, so the list is not sorted by
			// date.
			feiertage.InsertRange(feiertage.Count, beweglicheFeiertage);
			
			// In den feiertag schreiben
			Feiertag = feiertage;
			return feiertage;
		}

		private static DateTime BussBettagBerechnung(int jahr) {
			DateTime dt = new DateTime(jahr, 11, 2);
			int zaehler = 0;
			// Counting from 2 November, the loop stops on the third Wednesday it meets.
			while(zaehler!=3){
				if(dt.Date.DayOfWeek  ==  DayOfWeek.Wednesday)
					zaehler ++;
				if(zaehler!=3)
					dt = dt.AddDays(1);
			}			
			return dt;
		}
		/// <summary>
		/// Beweglichen Feiertage (Karfreitag, Ostersonntag und Ostermontag)
		/// müssen umgewandelt werden!
		/// </summary>
		/// <param name="von">Beginn des Zeitraums</param>
		/// <param name="bis">Ende des Zeitraums</param>
		/// <param name="bundeslandID">das Bundesland</param>
		/// <returns></returns>
		public static ArrayList BeweglicheFeierTage(DateTime von, DateTime bis, int bundeslandID)
		{
			// Hilfsvariablen zum Schleifenzähler und für "bis"

			int snCount;
			int jahrBis;
			int jahrVon;
			
			jahrBis = bis.Year;
		
			jahrVon = von.Year;

			// Fastnacht
			DateTime rosenmontag;
			DateTime fastnachtsdienstag;

			// die zwei "normalen" Feiertage (Karfreitag und Ostermontag)		
			DateTime karFreitag;
			DateTime ostersonntag;
			DateTime ostermontag;

			// die zusätzlichen Feiertage
			DateTime himmelfahrt;
			DateTime pfingstsonntag;
			DateTime pfingstmontag;
			DateTime fronleichnam;
			
			// die Arrayliste, die an den Rest angehängt, bzw. zurückgegeben wird
			ArrayList beweglicheFeiertage = new ArrayList();


			for(snCount = jahrVon; snCount <= jahrBis;snCount++) {
				ostersonntag = OsterFeiertage(snCount);
				// Offsets from Easter Sunday: -48 Rosenmontag, -47 Fastnachtsdienstag, -2
				// Karfreitag, +1 Ostermontag, +39 Himmelfahrt, +49/+50 Pfingsten, +60
				// Fronleichnam.
				rosenmontag = ostersonntag.AddDays(-48);
				fastnachtsdienstag = ostersonntag.AddDays(-47);
				karFreitag = ostersonntag.AddDays(-2);
				ostermontag = ostersonntag.AddDays(1);
				himmelfahrt = ostersonntag.AddDays(39);
				pfingstsonntag = ostersonntag.AddDays(49);
				pfingstmontag = ostersonntag.AddDays(50);
				fronleichnam = ostersonntag.AddDays(60);

				// alles einzeln CompareTo, da sonst evtl. Feiertage aufgenommen werden, die außerhalb liegen
				if(ostersonntag.Date.CompareTo(von.Date)>=0 && ostersonntag.Date.CompareTo(bis.Date)<=0)
					beweglicheFeiertage.Add(ostersonntag);
				if(ostermontag.Date.CompareTo(von.Date)>=0 && ostermontag.Date.CompareTo(bis.Date)<=0)
					beweglicheFeiertage.Add(ostermontag);
				if(karFreitag.Date.CompareTo(von.Date)>=0 && karFreitag.Date.CompareTo(bis.Date)<=0)
					beweglicheFeiertage.Add(karFreitag);
				if(himmelfahrt.Date.CompareTo(von.Date)>=0 && himmelfahrt.Date.CompareTo(bis.Date)<=0)
					beweglicheFeiertage.Add(himmelfahrt);
				if(pfingstsonntag.Date.CompareTo(von.Date)>=0 && pfingstsonntag.Date.CompareTo(bis.Date)<=0)
					beweglicheFeiertage.Add(pfingstsonntag);
				if(pfingstmontag.Date.CompareTo(von.Date)>=0 && pfingstmontag.Date.CompareTo(bis.Date)<=0)
					beweglicheFeiertage.Add(pfingstmontag);
				// Rosenmontag and Fastnachtsdienstag are added only for Rheinland-Pfalz.
				if(bundeslandID == ((EnumWrapper) Stammdaten.Länder.BundeslandEnum.RheinlandPfalz).ID && fastnachtsdienstag.Date.CompareTo(von.Date)>=0 && fastnachtsdienstag.Date.CompareTo(bis.Date)<=0)
					beweglicheFeiertage.Add(fastnachtsdienstag);
				if(bundeslandID == ((EnumWrapper) Stammdaten.Länder.BundeslandEnum.RheinlandPfalz).ID && rosenmontag.Date.CompareTo(von.Date)>=0 && rosenmontag.Date.CompareTo(bis.Date)<=0)
					beweglicheFeiertage.Add(rosenmontag);
				// Fronleichnam is added only for the states listed here.
				if(bundeslandID == ((EnumWrapper) Stammdaten.Länder.BundeslandEnum.BadenWürttemberg).ID || bundeslandID == ((EnumWrapper) Stammdaten.Länder.BundeslandEnum.Bayern).ID || bundeslandID == ((EnumWrapper) Stammdaten.Länder.BundeslandEnum.Hessen).ID || bundeslandID == ((EnumWrapper) Stammdaten.Länder.BundeslandEnum.NordrheinWestfalen).ID || bundeslandID == ((EnumWrapper) Stammdaten.Länder.BundeslandEnum.RheinlandPfalz).ID || bundeslandID == ((EnumWrapper) Stammdaten.Länder.BundeslandEnum.Saarland).ID || bundeslandID == ((EnumWrapper) Stammdaten.Länder.BundeslandEnum.Sachsen).ID) {
					if(fronleichnam.Date.CompareTo(von.Date)>=0 && fronleichnam.Date.CompareTo(bis.Date)<=0)
						beweglicheFeiertage.Add(fronleichnam);
				}
				// The third-Wednesday date is added only for Sachsen.
				if(bundeslandID == ((EnumWrapper) Stammdaten.Länder.BundeslandEnum.Sachsen).ID){		
					if(BussBettagBerechnung(snCount).CompareTo(von.Date) >= 0)
						if(BussBettagBerechnung(snCount).CompareTo(bis.Date) <= 0)
							beweglicheFeiertage.Add(BussBettagBerechnung(snCount));
				}
			}//for(snCount...
			return beweglicheFeiertage;
		}
		
		/// <summary>
		/// Methode für den Kalendermodus => TRUE/FALSE => Feiertag, wenn TRUE/FALSE
		/// </summary>
		/// <param name="von">Start des Zeitraums</param>
		/// <param name="bis">Ende des Zeitraums</param>
		/// <param name="aktdate">der zu prüfende Tag</param>
		public static bool TagIstImZeitraum(DateTime von, DateTime bis, DateTime aktdate)
		{			
			if(aktdate.Date.CompareTo(von.Date) >= 0)
				if(aktdate.Date.CompareTo(bis.Date) <= 0)
					return true;

			return false;
		}

		public static int AnzahlNICHTArbeitstageImZeitraum(DateTime von, DateTime bis, int ID, ArrayList feiertage, String Art)//Mitarbeiter, Knoten, Kostenstellen...)
		{
			int woAnzahl,
				ertseWoNr,
				test = 0,
				anzArbeitsFeierTage = 0,
				historyData;		

			// Halt en Array für sämtliche Berechnungen
			ArrayList arr_schichtModell = new ArrayList();
			// Das Array ausfüllen
			ArrayList arrArbTageList = GetArrArbTagObjAusfuellung(ID, ref arr_schichtModell, true);

			// Each day of the range is counted as non-working if no shift model covers it, if the
			// model has no entry for that day (LviAbstand not 0), or if it is a holiday the
			// scheduled shift does not work on.
			while(von.Date.Date <= bis.Date.Date)
			{
				int group = 0;
				int zaehler2 = 0;

				TimeTableControl.SearchAktSchichtModell(ref group, ref zaehler2, arr_schichtModell, von);
			
				// zaehler2 equal to Count means no history set applies on this day.
				if(zaehler2 == arr_schichtModell.Count){
					von = von.Add(new TimeSpan(1, 0, 0, 0, 0));
					test++;
				} else {
					woAnzahl = ((SchichtModellHistorySet)arr_schichtModell[zaehler2]).WoAnzahl;
					ertseWoNr = ((SchichtModellHistorySet)arr_schichtModell[zaehler2]).anzArbWochen;
					historyData = ((SchichtModellHistorySet)arr_schichtModell[zaehler2]).SchichtModellHistoryID;

					EinsatzHilfsObj eins_hilObj = new EinsatzHilfsObj();
					eins_hilObj.ArrHistorySet = arr_schichtModell;
					ErsteDatensatzHistory da = TimeTableControl.ErsteDatensatzHistory(zaehler2, arrArbTageList, eins_hilObj, von);
					ertseWoNr = da.WoNr;


					// Man untersucht erst wenn der abstand woche einträge aufweist, die diesem Tag von ein entsprechen
					if(da.LviAbstand != 0) {
						test++;
					} else if(feiertage.Count !=0){
						anzArbeitsFeierTage += AnzahlArbeitsFeierTage(feiertage, arrArbTageList, woAnzahl, ertseWoNr, historyData, von);
					}
					von = von.Add(new TimeSpan(1, 0, 0, 0 ,0));
				}
			}

			return  test + anzArbeitsFeierTage;
		}
		// wird in der Funktion ArrArbTagObjAusfuellung gebraucht
		private struct ArrArbTagObjAusfuellung_Parameter {
			public int id;
			public ArrayList arrHilfsObj;
			public bool personal;
			public ArrayList resultat;
			public ArrArbTagObjAusfuellung_Parameter(int id, ArrayList arrHilfsObj, bool personal, ArrayList resultat) {
				this.id = id;
				this.arrHilfsObj = arrHilfsObj;
				this.personal = personal;
				this.resultat = resultat;
			}

		}
		public static bool CacheDataFromDB_GetArrArbTagObjAusfuellung {
			get {
				return !( al_cacheArrArbTagObjAusfuellung == null);
			}
			set {
				if( al_cacheArrArbTagObjAusfuellung == null && value == true ) {
					al_cacheArrArbTagObjAusfuellung = new ArrayList();
				}
				if( al_cacheArrArbTagObjAusfuellung != null && !value ) {
					al_cacheArrArbTagObjAusfuellung = null;
				}
			}
		}

		static ArrayList al_cacheArrArbTagObjAusfuellung = null;

		/// <summary>
		/// Füllt das Array aus, welches für alle Personal notwendig ist
		/// </summary>
		/// <param name="personal">Gibt an, ob Personal oder Leiharbeiter</param>
		/// <param name="id">Aus einem bestimmetn Mitarbeiter wird aus dem Array die Records rausgesucht</param>
		/// <param name="arrHilfsObj">In der Methode wird das Array gefüllt, welches zum zweck hat die vollständige Abfolge von Tagen und während des gesamten Datensatzes betrachten, ob der gesuchte Tag nicht bereits verhanden ist </param>
		/// <returns>zu einem Mitarbeiter den gesuchten Record</returns>
		private static ArrayList GetArrArbTagObjAusfuellung(int id, ref ArrayList arrHilfsObj, bool personal) {
			// Cached entries are keyed by id and personal together; the arrHilfsObj returned
			// through ref is the cached list itself.
			if ( !CacheDataFromDB_GetArrArbTagObjAusfuellung) {
				return ArrArbTagObjAusfuellung( id, ref arrHilfsObj, personal);
			}
			for ( int i = 0; i < al_cacheArrArbTagObjAusfuellung.Count; i++) {
				if ( ((ArrArbTagObjAusfuellung_Parameter)al_cacheArrArbTagObjAusfuellung[i]).id == id && ((ArrArbTagObjAusfuellung_Parameter)al_cacheArrArbTagObjAusfuellung[i]).personal == personal) {

					arrHilfsObj = ((ArrArbTagObjAusfuellung_Parameter)al_cacheArrArbTagObjAusfuellung[i]).arrHilfsObj;

					return ((ArrArbTagObjAusfuellung_Parameter)al_cacheArrArbTagObjAusfuellung[i]).resultat;
				}
			}
			ArrayList resultat = ArrArbTagObjAusfuellung( id, ref arrHilfsObj, personal);

			ArrArbTagObjAusfuellung_Parameter tmp = new ArrArbTagObjAusfuellung_Parameter( id, arrHilfsObj, personal,resultat);
			
			al_cacheArrArbTagObjAusfuellung.Add(tmp);

			return resultat;
			
		}

		private static ArrayList ArrArbTagObjAusfuellung(int ID, ref ArrayList arrHilfsObj, bool personal)
		{
			DatabaseLibrary.DB_Connection dbConn;
			User user = User.Current;
			dbConn = user.Datenbankverbindung;
			ArrayList alArbTagPer = new ArrayList();

			string sqlstr = "";
			if(personal)
				sqlstr = "SELECT Personal.PersID as ID, Personal.avname, Personal.aname, Personal.SchichtModellSetID, SchichtModellHistorySet.SchichtModellHistorySetID, SchichtModell.aBezeichnung, SchichtModell.SchichtModellID, ModellAufbau.SchichtID, BetriebsKal2.aBezeichnung as SchichtART, BetriebsKal2.arbeitfeiertag, ModellAufbau.WochenNummer as WoNummer, ModellAufbau.WochenTag as WoTag, SchichtModellHistorySet.Eintrittsdatum, SchichtModellHistorySet.Austrittsdatum, SchichtModellHistorySet.AnfangsschichtID as BeginWITH_SchichtID, BetriebsKal1.aBezeichnung as BeginWITH, SchichtModell.WoAnzahl " +
"FROM Personal LEFT JOIN SchichtModellHistorySet ON Personal.SchichtModellSetID =  SchichtModellHistorySet.SchichtModellSetID " +
"LEFT JOIN  SchichtModell ON SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID " +
"LEFT JOIN ModellAufbau ON SchichtModell.SchichtModellID = ModellAufbau.SchichtModellID, " +
"Betriebskalender BetriebsKal1, Betriebskalender BetriebsKal2 " +
"WHERE SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID AND SchichtModellHistorySet.AnfangsschichtID = BetriebsKal1.BetriebskalendarID AND ModellAufbau.SchichtID = BetriebsKal2.BetriebskalendarID AND Personal.bMitarbeiternochaktiv = 1 AND Personal.PersID = " + ID + " " +
"ORDER BY Personal.persID, SchichtModellHistorySet.Eintrittsdatum, ModellAufbau.WochenNummer, ModellAufbau.WochenTag";
			else
				sqlstr = "SELECT Leiharbeiter.LeihArbID as ID, Leiharbeiter.avname, Leiharbeiter.aname, Leiharbeiter.SchichtModellSetID, SchichtModellHistorySet.SchichtModellHistorySetID, SchichtModell.aBezeichnung, SchichtModell.SchichtModellID, ModellAufbau.SchichtID, BetriebsKal2.aBezeichnung as SchichtART, BetriebsKal2.arbeitfeiertag, ModellAufbau.WochenNummer as WoNummer, ModellAufbau.WochenTag as WoTag, SchichtModellHistorySet.Eintrittsdatum, SchichtModellHistorySet.Austrittsdatum, SchichtModellHistorySet.AnfangsschichtID as BeginWITH_SchichtID, BetriebsKal1.aBezeichnung as BeginWITH, SchichtModell.WoAnzahl " +
"FROM Leiharbeiter LEFT JOIN SchichtModellHistorySet ON Leiharbeiter.SchichtModellSetID =  SchichtModellHistorySet.SchichtModellSetID " +
"LEFT JOIN SchichtModell ON SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID " +
"LEFT JOIN ModellAufbau ON SchichtModell.SchichtModellID = ModellAufbau.SchichtModellID, " +
"Betriebskalender BetriebsKal1, Betriebskalender BetriebsKal2 " +
"WHERE SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID AND SchichtModellHistorySet.AnfangsschichtID = BetriebsKal1.BetriebskalendarID AND ModellAufbau.SchichtID = BetriebsKal2.BetriebskalendarID AND Leiharbeiter.bNochaktiv = 1 AND Leiharbeiter.LeihArbID = " + ID + " " +
"ORDER BY Leiharbeiter.LeihArbID, SchichtModellHistorySet.Eintrittsdatum, ModellAufbau.WochenNummer, ModellAufbau.WochenTag";

			using(IDataReaderEx reader = dbConn.getResultReaderEx(sqlstr)){
				while(reader.Read())
				{
					EinsatzplanungObj e = new EinsatzplanungObj();
					e.ID = reader.GetInt32("ID");
					e.SchichtModellSetID = reader.GetInt32("SchichtModellSetID");
					e.SchichtModellHistorySetID = reader.GetInt32("SchichtModellHistorySetID");
					e.SchichtModellID = reader.GetInt32("SchichtModellID");
					e.SchichtID = reader.GetInt32("SchichtID");
					e.BeginWithSchichtID = reader.GetInt32("BeginWITH_SchichtID");
					e.WoNummer = reader.GetInt32("WoNummer"); 
					e.WoTag = reader.GetInt32("WoTag");
					e.AbDatum = reader.GetDateTime("Eintrittsdatum");
					e.BisDatum = reader.GetZephirDate("Austrittsdatum");
					e.ArbeitAnFeiertage = reader.GetBoolean("ArbeitFeiertag");
					e.WoAnzahl = reader.GetInt32("WoAnzahl");
					alArbTagPer.Add(e);
				}
			}
		
			int schichtModellHistorySetID = 0;
			int zaehler = 0; // diese beiden, um den Historysatzwechsel zu bekommen
			int zaehler2 = 0;

			int beginWoNr = 0;
			// Dann wird halt noch das array gefüllt, welches eine vollständige Abfolge von Tagern enthält,
			// bzw. von jedem mal der erste genommen wird, dies geschieht in der nächsten for schleife
			foreach(EinsatzplanungObj sm in alArbTagPer)
			{
				SchichtModellHistorySet tmp = new SchichtModellHistorySet();
		
				// beginWoNr keeps the week of the row whose shift is the starting shift for the
				// rows of its history; each history starts again from 0.
				if(schichtModellHistorySetID != sm.SchichtModellHistorySetID)
					beginWoNr = 0;
				if(sm.BeginWithSchichtID == sm.SchichtID)
					beginWoNr = sm.WoNummer;

				tmp.BeginWithWoNummer = beginWoNr;
		
				tmp.WoAnzahl = sm.WoAnzahl;
				tmp.Eintrittsdatum = sm.AbDatum;
				tmp.Austrittsdatum = sm.BisDatum;
				tmp.SchichtModellHistoryID = sm.SchichtModellHistorySetID;

				tmp.anzArbWochen = sm.WoNummer;

				// hier schau ich nach, daß ich den Wert des Wechsels der schicht_modell_history mitbekommen 
				// und daraus ziehe ich zaehler zum 
				if(schichtModellHistorySetID != sm.SchichtModellHistorySetID)
				{
					zaehler2 = zaehler;
					schichtModellHistorySetID = sm.SchichtModellHistorySetID;

				}
			
				// Man muß den zaehler des ersten angefangen records mitbekommen, deshalb kann ich nicht einfach
				// diese if Abfrage aus der vorigen und der angelaufenen holen
				if(zaehler < (alArbTagPer.Count) - 1 && (tmp.SchichtModellHistoryID != ((EinsatzplanungObj) alArbTagPer[zaehler + 1]).SchichtModellHistorySetID)){
					tmp.FirstRecordsNr = zaehler2;
					arrHilfsObj.Add(tmp);
				}
				
				if(zaehler == (alArbTagPer.Count) - 1){
					tmp.FirstRecordsNr = zaehler2;
					arrHilfsObj.Add(tmp);
				}
				zaehler++;
			
			}
			// Funktionsschnittstelle
			return alArbTagPer;
		}
		
		////////////////////////////////////
		// AnzahlArbeitstage.. suche
		///////////////////////////////////

		/// <summary>
		/// Berechnung von Urlaubstagen
		/// anzahl von Tagen die ein Mitarbeiter gearbeitet werden soll im Urlaub
		/// </summary>
		/// <param name="von">von wann es der urlaub anfängt</param>
		/// <param name="bis">bis wan es der Urlaub endet</param>
		/// <returns>Anzahl der Tage die für den Mitarbeiter gearbeitet worden sind</returns>
		public static int AnzahlArbeitstageImZeitraum(DateTime von, DateTime bis, int ID)
		{
			User user = User.Current;
			// Anzahl von Tagen
			int arbeitstagege_var = 0;

			// The holiday cache is reset only when caching is switched off.
			ResetFeiertagsCacheWennVorgesehen();

			ArrayList feiertag = FeiertageList(von, bis, user.Mandant.Anschrift.BundID);
			// Tage zählen
			int AnzahlNICHTArbeitstage = AnzahlNICHTArbeitstageImZeitraum(von, bis, ID, feiertag, "test");

			// Both ends are counted. From the 1st to the 7th this gives 7 days before non-working
			// days are subtracted.
			for(DateTime datum = von; datum.Date.CompareTo(bis.Date) <= 0; datum = datum.AddDays(1))
			{
				arbeitstagege_var++;
			}

			arbeitstagege_var -= AnzahlNICHTArbeitstage;
			return arbeitstagege_var;
		}

		/// <summary>
		/// zählt die Anzahl der Feiertage im angegebenen Zeitraum, an denen laut Schichtmodell gearbeitet würde,
		/// die Schicht aber an Feiertagen nicht läuft
		/// </summary>
		/// <param name="feiertageList">ArrayList mit allen Feiertage, aus der Datenbank</param>
		/// <param name="arbTageList">normale Arbeitszeiten, bspw. Mo, Di</param>
		/// <param name="woAnzahl">Anzahl der Wochen, die das Schichtmodell hat</param>
		/// <param name="ertseWoNr">die erste Wochennummer in der Historysatzabfrage</param>
		/// <param name="historyID">des aktuellen Historydatensatzes</param>
		/// <param name="abDatum">vom </param>
		/// <returns>Anzahl von NICHTArbeitstagen an Feiertagen, die innerhalb des Urlaubzeitraums schon schließen sollten</returns>
		public static int AnzahlArbeitsFeierTage(ArrayList feiertageList, ArrayList arbTageList, int woAnzahl, int ertseWoNr, int historyID, DateTime abDatum)
		{
			int dayOfWeek = 0;		// Montag = 1, Sonntag = 7, siehe DayOfWeek um umrechnen
			int aktWoArbID = 0;
			int gefundenFT = 0;		// Anzahl, liegt der Tag innerhalb der Abfrage, von Feiertagen, an denen normalerweise gearbeitet wird

			foreach(DateTime dt in feiertageList)
			{
				
				// Only the holiday equal to abDatum is checked, so the result is 0 or the number
				// of matching model rows for that day.
				if(abDatum.Date == dt.Date)		// wurde kalkuliert von 0 als Sonntag aus, weshalb man auch auf 7 kommt
				{
					dayOfWeek = (int) dt.DayOfWeek;		// Def. Beginn mit 0 somit Versatz um eins entsteht -> Vorgabe 7 als Sonntag
					if(dayOfWeek == 0) dayOfWeek = 7;//wenn wochentag 0 ist dannnsoll es sonntag wo wochenarbeit 6 ist (array...)

					aktWoArbID = ertseWoNr + TimeTableControl.AbstandWochen(dt, abDatum);
					// Week numbers wrap round the model's length. With woAnzahl = 3, start week 2
					// and a distance of 4 weeks, 6 becomes 3.
					while((aktWoArbID - woAnzahl) > 0)//solange die anzahl der zu durchgehenden Wochen größer als die Gesamtzahl der Wochen des Schichtmodells sind, setze Anzahl runter
					{
						aktWoArbID -= woAnzahl;
					}

					for(int i = 0; i < arbTageList.Count; i++)
					{
						if( ((EinsatzplanungObj) arbTageList[i]).WoNummer == aktWoArbID && 
							((EinsatzplanungObj) arbTageList[i]).WoTag == dayOfWeek && 
							!((EinsatzplanungObj) arbTageList[i]).ArbeitAnFeiertage &&
							((EinsatzplanungObj) arbTageList[i]).SchichtModellHistorySetID == historyID)
						{
							gefundenFT++;
						}
					}
				}
			}

			return gefundenFT;
		}

		////////////////////////////////////
		//  Schichtmodell_Person suchen
		///////////////////////////////////

		/// <summary>
		/// ermittelt die Schicht, in der der Mitarbeiter am angegebenen Tag arbeitet
		/// </summary>
		/// <param name="Datum">der gewünschte Tag</param>
		/// <param name="MitarbeiterID">int Mitarbeiter interne ID</param>
		/// <param name="SchichtID">zurückgabewert der schicht</param>
		/// <param name="von">Beginn der Schicht</param>
		/// <param name="bis">Ende der Schicht</param>
		/// <param name="bPersonal">Personal oder Leiharbeiter</param>
		/// <returns></returns>
		public static bool PersonalToSchicht(DateTime Datum, int MitarbeiterID, ref int SchichtID, ref DateTime von, ref DateTime bis, bool bPersonal)
		{
			DatabaseLibrary.DB_Connection dbConn;
			User user = User.Current;
			dbConn = user.Datenbankverbindung;

			ArrayList tageszaehlerAbBeginWith = new ArrayList();

			// History Liefert die Datensätze
			ArrayList history = GetArrArbTagObjAusfuellung(MitarbeiterID, ref tageszaehlerAbBeginWith, bPersonal);

			// Ermmitelt den Wochentag wo Arbeit oder Feiertag ist
			ArrayList feiertagsListMinuten;

			feiertagsListMinuten = FeiertageList(Datum, Datum, user.Mandant.Anschrift.BundID);

			int aktuelleHistoryID = 0;

			int zaehlerArbTagListCount = 0;
			int TMP = 0;

			bool aktHistorySetFound = false;

			// Das Datum wo dieser Tag das ersten Mal innerhalb des Zeitraums liegt
			foreach(SchichtModellHistorySet el in tageszaehlerAbBeginWith)
			{
				// A set with an end date applies up to and including that date. An open set
				// applies until the next set's entry date, or without limit if it is the last set.
				if(el.Austrittsdatum != (ZephirDate)null && Datum.Date <= el.Austrittsdatum.Date)
				{
					aktuelleHistoryID = el.SchichtModellHistoryID;
					aktHistorySetFound = true;
					break;
				}

				if(zaehlerArbTagListCount < (tageszaehlerAbBeginWith.Count) - 1 && el.Austrittsdatum == (ZephirDate)null && Datum.Date < ((SchichtModellHistorySet) tageszaehlerAbBeginWith[zaehlerArbTagListCount + 1]).Eintrittsdatum.Date)
				{
					aktuelleHistoryID = el.SchichtModellHistoryID;
					aktHistorySetFound = true;
					break;
				}

			
				if(zaehlerArbTagListCount == (tageszaehlerAbBeginWith.Count) - 1 && el.Austrittsdatum == (ZephirDate)null && Datum.Date >= el.Eintrittsdatum.Date)
				{
					aktuelleHistoryID = el.SchichtModellHistoryID;
					aktHistorySetFound = true;
					break;
				}

				TMP++;
				zaehlerArbTagListCount++;
			}

			if(!aktHistorySetFound)
				return false;

			EinsatzHilfsObj eins_hilObj = new EinsatzHilfsObj();
			eins_hilObj.ArrHistorySet = tageszaehlerAbBeginWith;
			// TMP is the index of the matching set in tageszaehlerAbBeginWith.
			ErsteDatensatzHistory da = TimeTableControl.ErsteDatensatzHistory(TMP, history, eins_hilObj, Datum);
			if(da.LviAbstand != 0)
				return false;

			foreach(EinsatzplanungObj el2 in history)
			{
				if(el2.SchichtModellHistorySetID == aktuelleHistoryID && el2.WoNummer == da.WoNr && el2.WoTag == da.WoTag)
				{
					SchichtID = el2.SchichtID;
					break;
				}
			}

			// Schichtabfrage mit einer neu aufgebauen Abfrage
			string sql_v = "SELECT * FROM Betriebskalender WHERE BetriebskalendarID = "+SchichtID;

			string spalte_von = da.WoTag + "_Von";
			string spalte_bis = da.WoTag + "_Bis";
			string spalte_arBtag = da.WoTag + "_Arbeitstag";

			bool workatsday = false;
			bool workafterhistoryfertigImArbeitFeiertag = false;
			using(IDataReaderEx reader = dbConn.getResultReaderEx(sql_v)){
				while(reader.Read()){
					// Prüfung nach Schichtplan, ob am Tag gearbeitet wird und ob an Feiertagen gearbeitet wird
					workatsday =reader.GetBoolean(spalte_arBtag);
					workafterhistoryfertigImArbeitFeiertag = reader.GetBoolean("ArbeitFeiertag");
					// A holiday on Datum, or a day not ticked in the shift, returns false, unless
					// the shift works on holidays.
					if(!workatsday || (feiertagsListMinuten.Count != 0 && !workafterhistoryfertigImArbeitFeiertag))
						return false;

					// Only the shift's times are parsed, so von and bis carry the current date
					// rather than Datum.
					von = DateTime.Parse(reader.GetString(spalte_von));
					bis = DateTime.Parse(reader.GetString(spalte_bis));
				}
			}
			return true;
		}

		/// <summary>
		/// Kapazitätsberechnung ohne SQL Aufrufe der KnotenKapazitaet sondern
		/// von von/bis nach der Schicht ergibt sich welcher Kanpazität er hat
		/// </summary>
		/// <param name="von">Beginn des Zeitraums</param>
		/// <param name="bis">Ende des Zeitraums</param>
		/// <param name="ID">Mitarbeiter interne ID</param>
		/// <param name="bPersonal">Personal oder Leiharbeiter</param>
		/// <returns>0. = Kapazität, 1. = PausenZeit</returns>
		public static int[] KapazitaetZeitraum(DateTime von, DateTime bis, int ID, bool bPersonal)
		{
			int woAnzahl,
				ertseWoNr,
				aktWoArbID, 
				aktuelleHistoryID = 0,				// History_Set ID
				stundenGes = 0,						// Anzahl von Minuten insgesamt
				pausenZeitGes = 0,
				pausenzeitExtra = 0,
				pausenzeitExtraPerDay = 0,
				wochentag = 0,
				wochentag_tmp = 0;

			int[] einzelStInsges = new int[2];		// Einzelstd. 0. = Kapazität, 1. = PausenZeit

			ArrayList arrHilfsObj = new ArrayList();
			ArrayList arrArbTage = GetArrArbTagObjAusfuellung(ID, ref arrHilfsObj, bPersonal);	// Einzelne Abfrage für die Mitarbeiter werden im Array stapeln
			ArrayList tmpFeiertage = new ArrayList();

			DateTime iterationTageAbVon = von;
								
			tmpFeiertage = FeiertageList(iterationTageAbVon, bis, User.Current.Mandant.Anschrift.BundID);

			while(iterationTageAbVon.Date.Date <= bis.Date.Date)
			{	
				int group = 0;
				int zaehler2 = 0;

				TimeTableControl.SearchAktSchichtModell(ref group, ref zaehler2, arrHilfsObj, iterationTageAbVon);
			
				if(zaehler2 == arrHilfsObj.Count)
				{
					// Post-midnight minutes from the previous day's shift are carried forward and
					// added on the next day, even when that day has no shift.
					stundenGes += pausenzeitExtra;
					pausenZeitGes += pausenzeitExtraPerDay;

					pausenzeitExtra = 0;
					pausenzeitExtraPerDay = 0;

					iterationTageAbVon = iterationTageAbVon.AddDays(1);
				}
				else
				{
					woAnzahl = ((SchichtModellHistorySet)arrHilfsObj[zaehler2]).WoAnzahl;
					ertseWoNr = ((SchichtModellHistorySet)arrHilfsObj[zaehler2]).anzArbWochen;
					aktuelleHistoryID = ((SchichtModellHistorySet)arrHilfsObj[zaehler2]).SchichtModellHistoryID;

					aktWoArbID = ertseWoNr;
					
					EinsatzHilfsObj ehiObj = new EinsatzHilfsObj();
					ehiObj.ArrHistorySet = arrHilfsObj;
					ErsteDatensatzHistory da = TimeTableControl.ErsteDatensatzHistory(zaehler2, arrArbTage, ehiObj, iterationTageAbVon);

					aktWoArbID = da.WoNr;

					if(da.LviAbstand != 0)
					{
						stundenGes += pausenzeitExtra;
						pausenZeitGes += pausenzeitExtraPerDay;

						pausenzeitExtra = 0;
						pausenzeitExtraPerDay = 0;

						iterationTageAbVon = iterationTageAbVon.AddDays(1);
					}
					else if(tmpFeiertage.Count != 0 && AnzahlArbeitsFeierTage(tmpFeiertage, arrArbTage, woAnzahl, aktWoArbID, aktuelleHistoryID, iterationTageAbVon) != 0)
					{
						stundenGes += pausenzeitExtra;
						pausenZeitGes += pausenzeitExtraPerDay;

						pausenzeitExtra = 0;
						pausenzeitExtraPerDay = 0;

						iterationTageAbVon = iterationTageAbVon.AddDays(1);
					}
					else
					{
						foreach(EinsatzplanungObj el in arrArbTage)
						{
							// Rows are matched on the history set ID returned in group, together
							// with week number and weekday.
							if(el.SchichtModellHistorySetID == group && el.WoNummer == da.WoNr && el.WoTag == da.WoTag)
							{
								Betriebskalendar schicht = GetBetriebskalender(el.SchichtID);
								// TagKapazitaet already adds the previous day's post-midnight
								// share through Extra_Kapazitaet.
								stundenGes += schicht.TagKapazitaet(iterationTageAbVon.DayOfWeek == 0 ? 7 : (int)iterationTageAbVon.DayOfWeek, iterationTageAbVon);
							
								wochentag = (int) iterationTageAbVon.DayOfWeek;
								if(wochentag == 0) wochentag = 7; //wenn wochentag 0 ist dannnsoll es sonntag wo wochenarbeit 6 ist (array...)

								wochentag_tmp = (int) iterationTageAbVon.AddDays(-1).DayOfWeek;
								if(wochentag_tmp == 0) wochentag_tmp = 7; //wenn wochentag 0 ist dannnsoll es sonntag wo wochenarbeit 6 ist (array...)

								{
									// The current shift's post-midnight part is remembered and
									// added on the following iteration.
									pausenzeitExtra = schicht.Extra_Kapazitaet((int)iterationTageAbVon.DayOfWeek, iterationTageAbVon.AddDays(1));
									
									pausenzeitExtraPerDay = schicht.PausenzeitExtraBerechnung(wochentag - 1);

									pausenZeitGes += schicht.PausenzeitBerechnung(wochentag - 1);

									pausenZeitGes += schicht.PausenzeitExtraBerechnung(wochentag_tmp - 1);
								}
								// On the first day, the share from the day before the range is
								// removed, because that day lies outside the period.
								if(iterationTageAbVon == von)
								{
									stundenGes -= schicht.Extra_Kapazitaet((int)iterationTageAbVon.AddDays(-1).DayOfWeek, iterationTageAbVon);
									
									pausenZeitGes -= schicht.PausenzeitExtraBerechnung(wochentag_tmp - 1);
								}
								// On the last day, the post-midnight part of its own shift is
								// added here, since no further iteration follows.
								if(iterationTageAbVon == bis)
								{
									stundenGes += schicht.Extra_Kapazitaet((int)iterationTageAbVon.DayOfWeek, iterationTageAbVon.AddDays(1));
									
									pausenZeitGes += schicht.PausenzeitExtraBerechnung(wochentag - 1);
								}
								break;
							}
						} 
						iterationTageAbVon = iterationTageAbVon.AddDays(1);
					}
				}
			}

			einzelStInsges[0] = stundenGes;
			einzelStInsges[1] = pausenZeitGes;

			return einzelStInsges;
		}

//------------

		/// <summary>
		/// rechnet für das übergebene Jahr den Ostersonntag als Märztag aus und gibt diesen zurück
		/// </summary>
		/// <param name="jahr">Jahr</param>
		private static int Ostersonntag(int jahr)
		{
			int a = 0,
				b = 0,
				M = 0,
				N = jahr / 100;
		
			// Der Julianische Kalender ist bis 1582
			if(jahr > 1582)
			{
				// Ostersonntag returns Easter Sunday as a day counted from 1 March, so 32 means 1
				// April. For 2024: N=20, a=24, b=-13, c=10, d=4, e=0, f=25, g=3, h=6, giving M=31,
				// which is 31 March.
				a = 15 + (3 * N + 3) /4 - (8 * N + 13) / 25;
				b = (2 - (3 * N + 3) / 4);
			}
			else
			{
				a = 15;
				b = 0;
			}

			int c = jahr % 19;
			int d = (19 * c + a) % 30;
			int e = (d + c / 11) / 29;
			int f = 21 + d - e;
			int g = 7 - (jahr + jahr / 4 + b) % 7;
			int h = 7 - (f - g) % 7;

			M = f + h;
			return M;
		}

		private static DateTime OsterFeiertage(int jahr)
		{
			// Berechnung für alle Feiertage die an Ostern gekoppelt sind
			int monate = 0;
			int tage = 0;
			int tages = 0;

			int ostersonntag = Ostersonntag(jahr);
		
			// For years up to 1582 no date is computed, so tag keeps the current date.
			DateTime tag = DateTime.Now;

			// der julianische Kalender ist bis 1582 gültig
			// danach der gregorianische Kalender
			if(jahr > 1582)
			{
				// Monate des Jahres, Schaltjahr berücksichtigen
				Monatstage[1] = DateTime.IsLeapYear(jahr) ? 29 : 28;

				// Errechnung des Tages im Jahr 
				tages = new DateTime(jahr,3,1).DayOfYear - 1 + ostersonntag;
				// The loop subtracts whole months until tages is no longer positive. For 2024, 91
				// goes to 60, 31 and then 0, leaving monate = 3, and tage below becomes
				// Monatstage[2] + 0 = 31.
				while(tages > 0)
				{
					tages -= Monatstage[monate];
					monate++;
				}

				// Endzahl Tage
				tage = Monatstage[monate - 1] + tages;
			
				if(tages > 0)
					tage++;
			
				tag = new DateTime(jahr, monate, tage);
			}

			// Wenn der Ostersonntag auf den Sabbat fällt, entsteht Ostermontag 
			// automatisch am Sonntag, deshalb muß diese Bedingung gesetzt werden
			if(tag.DayOfWeek == DayOfWeek.Saturday)
				tag = tag.AddDays(1);

			return tag;
		}

		/// <summary>
		/// berechnet den Tag des Jahres
		/// überflüssig
		/// </summary>
		/// <param name="tag"></param>
		/// <param name="monat"></param>
		/// <param name="jahr"></param>
		/// <returns>der Tag des Jahres, 0 bei ungültigem Tag</returns>
		[Obsolete("stattdessen könnte man auch DateTime.DayOfYear verwenden")]
		private static int Tag_des_Jahres(int tag, int monat, int jahr)
		{	
			int tag_des_Jahres = 0;
			Monatstage[1] = 28 + ist_Schaltjahr(jahr);

			// A day past the month's end returns 0.
			if(tag <= Monatstage[monat-1]){
				for(int i = 0; i < monat-1 ; i++){
					tag_des_Jahres += Monatstage[i];
				}
				tag_des_Jahres += tag;
				return tag_des_Jahres;
			}
			return 0;
		}

		
		/// <summary>
		/// SchaltJahrPruefung berechnet ob ein Schaltjahr vorhanden ist
		/// </summary>
		/// <param name="jahr"></param>
		/// <returns>1 bei einem Schaltjahr, sonst 0</returns>
		[Obsolete("stattdessen könnte man auch DateTime.IsLeapYear verwenden")]
		private static int ist_Schaltjahr(int jahr)
		{
			if(jahr % 4 == 0)
			{
				// Before 1582, every fourth year counts as a leap year.
				if(jahr < 1582)
					return 1;

				else 
				{
					if(jahr % 100 != 0) 
						return 1;
					else
						if(jahr % 400 == 0) 
							return 1;
				}

			}
			return 0;
		}
		#endregion // Einsatzplanung
	}
}
