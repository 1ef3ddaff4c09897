/*
 * Loads, computes and stores user-defined holidays from the feiertage table, each either a fixed
 * date or an offset in days from another user-defined holiday or from a movable holiday. The
 * private loading constructor reads a row, or copies it from a cache shared by one load run, then
 * follows the base reference recursively while a shared dictionary of IDs detects rings. It moves
 * the result into the requested year and applies an optional weekday shift.
 * GetBenutzerdefinierterFeiertage fills the cache with raw rows first and then resolves each row
 * through that constructor. GetDatum computes and memoizes dates for other years, while InsertNew,
 * Save, Reject and Delete write changes back and keep the new and modified flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;

namespace Betriebskalender.Kalender
{
#pragma warning disable CS0169 // Das Feld wird niemals verwendet
   public class BenutzerdefinierterFeiertag
    {
        /// <summary>
        /// Set from the user's connection by both constructors that take a User; instances built by
        /// the parameterless constructor inside GetBenutzerdefinierterFeiertage keep null here and
        /// serve only as data sources for copying.
        /// </summary>
        public DB_Connection dbConn = null;
        public User user = null;

        //Caching
        private Dictionary<Int32 /*Jahr*/,DateTime> dictDates = null;
        /// <summary>
        /// The ring-detection dictionary shared along one chain of loads, keyed by FeiertagID.
        /// </summary>
        private Dictionary<Int32 , BenutzerdefinierterFeiertag> dictVerweiskette = null;

        /// <summary>
        /// The date as stored in the row, before it is moved into a requested year or shifted by a
        /// base reference.
        /// </summary>
        private DateTime basis_datum;
        private DateTime datum;
        public FeiertagStatus Status;
        public bool Basiertauf;
        public bool Benutzerdef;
        private bool deleted;
        private bool isnew;
        private bool modified;
        public int BasiertBeweglFeiertagID;
        public int BasiertFeiertagID;
        public int BLandID;
        public int FeiertagID;
        public int Tage;
        public string AndererFeiertag;
        public string Bezeichnung;
        /// <summary>
        /// -1 means no weekday correction, 0 to 6 follow System.DayOfWeek (0 = Sunday), and 7 moves
        /// Tuesday to Saturday forward to the next Monday.
        /// </summary>
        public int DayOfWeek = -1;
        /// <summary>
        /// When false, GetDatum returns default(DateTime) for every year other than the one in
        /// datum.
        /// </summary>
        public bool Jährlich = true;

        #region Properties
        public DateTime Datum {
            get {
                return datum;
            }
            set { datum=value;dictDates = new Dictionary<int, DateTime>(); }
        }
        public DateTime BasisDatum {
            get {
                return basis_datum;
            }
            set { basis_datum=value; }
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

        #region constructors
        /// <summary>
        /// Used only by GetBenutzerdefinierterFeiertage to hold raw rows; user and dbConn stay
        /// null.
        /// </summary>
        private BenutzerdefinierterFeiertag() {
            dictDates = new Dictionary<int, DateTime>();
            dictVerweiskette = new Dictionary<int, BenutzerdefinierterFeiertag >();
        }
        /// <summary>
        /// Builds a holiday that is not yet stored: FeiertagID stays 0 until InsertNew, and both
        /// dates start at the server's current date.
        /// </summary>
        public BenutzerdefinierterFeiertag(User User,int BLandID) {
            //Vorbereitung auf die Logik
            user=User;
            dbConn=user.Datenbankverbindung;
            dictDates = new Dictionary<int, DateTime>();
            Datum = dbConn.GetDate(); // das hole ich sicherheitshalber vom Server
            BasisDatum = datum;
            this.BLandID=BLandID;
        }

        /// <summary>
        /// Feiertag laden
        /// </summary>
        /// <param name="User"></param>
        /// <param name="ID">Die ID des benutzerdefinierten Feiertages</param>
        /// <param name="Year">Für welches Jahr soll der Feiertag geladen werden? (entspricht beim Laden der Jahresansicht)</param>
        /// <param name="Cache">Cache zum vermeiden von ständigem Laden aus der Datenbank</param>
        /// <param name="DictRingverweisErkennung">Dictionary um einen Ringverweis beim Beziehen der Feiertage zu verhindern</param>
        private BenutzerdefinierterFeiertag(User User,Int32 ID,Int32 Year, Dictionary<Int32 /* FeiertagID */, BenutzerdefinierterFeiertag> Cache ,Dictionary<Int32 , BenutzerdefinierterFeiertag> DictRingverweisErkennung) {
            dictDates = new Dictionary<int, DateTime>();
            dictVerweiskette = DictRingverweisErkennung;
            //Vorbereitung auf die Logik
            user=User;
            dbConn=user.Datenbankverbindung;
            FeiertagID=ID;
            try {
                //Ringbezug auszumachen ist in etwa so schwer, wie Euler-Kreise zu finden, oder einen Kreispfad im Diagramm.
                DictRingverweisErkennung.Add(ID, this);
                // Without a cache, as in single loads and GetDatum, the row is always read from
                // the database.
                if (Cache == null || !Cache.ContainsKey(ID)) {
                    using(IDataReaderEx readerEx= dbConn.getResultReaderEx("SELECT * FROM feiertage WHERE FeiertagID="+FeiertagID.ToString())) {
                        if (!readerEx.Read()) {
                            throw new ApplicationException("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator.".Translate());
                        }
                        Bezeichnung=readerEx.GetString("aFeiertage");
                        Tage=readerEx.GetInt32("Tage");
                        BLandID=readerEx.GetInt32("BLandID");
                        Benutzerdef=readerEx.GetBoolean("bBenutzerdef");
                        Basiertauf=readerEx.GetBoolean("bBasiertAuf");
                        Jährlich=readerEx.GetBoolean("bJaehrlich");
                        BasiertFeiertagID=readerEx.GetInt32("basiertFeiertagID");
                        BasiertBeweglFeiertagID=readerEx.GetInt32("basiertBeweglFeiertagID");
                        Status=(FeiertagStatus) readerEx.GetInt32("eStatus");
                        DayOfWeek=readerEx.GetInt32("eWochentag");
                        Datum=readerEx.GetDateTime("dateFeiertag");
                        basis_datum=datum; //original Datum
                        // A stored 29 February asked for a non-leap year throws here and ends in
                        // the outer catch.
                        if (datum.Year!=Year) {
                            Datum=new DateTime(Year, datum.Month, datum.Day);
                        }
                    }
                    // Registered before the base is resolved, so later loads of the same ID in
                    // this run take the copy branch; being the same object, the cache entry also
                    // receives the resolved date set further down.
                    if (Cache!=null) {
                        Cache.Add(ID,this);
                    }
                }
                else {
                    // Copy branch: the cached Datum is already in the requested year, set by
                    // GetBenutzerdefinierterFeiertage or by an earlier load.
                    BenutzerdefinierterFeiertag f=Cache[ID];
                    Bezeichnung=f.Bezeichnung;
                    BasisDatum=f.BasisDatum;
                    Datum=f.Datum;
                    Tage=f.Tage;
                    BLandID=f.BLandID;
                    Benutzerdef=f.Benutzerdef;
                    Basiertauf=f.Basiertauf;
                    Jährlich=f.Jährlich;
                    BasiertFeiertagID=f.BasiertFeiertagID;
                    BasiertBeweglFeiertagID=f.BasiertBeweglFeiertagID;
                    DayOfWeek=f.DayOfWeek;
                    Status=f.Status;
                }
                if (Basiertauf) {
                    // Only when stepping back Tage days from the date crosses a year boundary.
                    // Example: datum 2024-01-02, Tage 5 gives dt 2023-12-28; that month and day in
                    // 2024 is 2024-12-28, so Tage becomes 2024-01-02 minus 2024-12-28 = -361, and
                    // the row is updated.
                    if (datum.Year!=datum.AddDays(-Tage).Year) {
                        //korrigiere die Basis Tage
                        DateTime dt=datum.AddDays(-Tage);
                        TimeSpan tspan =datum.Subtract(new DateTime(Datum.Year,dt.Month,dt.Day));
                        Tage=tspan.Days;
                        //speichere sie in der DB
                        dbConn.nonquery("UPDATE feiertage SET Tage=@Tage WHERE FeiertagID=@FeiertagID",new Parameter("@Tage",Tage) ,new Parameter("@FeiertagID",FeiertagID));
                    }

                    // The nested constructor throws ApplicationException on any failure, including
                    // a ring. Each of these cases ends in the catch below, which clears the reference
                    // in the database only when the base row no longer exists.
                    try { //die basiert feiertage können auch nicht existieren --> DB wird dann bereinigt
                        // A movable base takes precedence; a user-defined base is loaded with the
                        // same cache and ring dictionary, so its own base chain is resolved and
                        // checked too.
                        if (BasiertBeweglFeiertagID>0) {
                            BeweglicherFeiertag bFeiertag=BeweglicherFeiertag.GetBeweglichenFeiertag(BasiertBeweglFeiertagID,Year);
                            Datum=bFeiertag.Feiertagsdatum.AddDays(Tage);
                        }
                        else if (BasiertFeiertagID>0) {
                            BenutzerdefinierterFeiertag bdFeiertag=new BenutzerdefinierterFeiertag(user,BasiertFeiertagID,Year,Cache,DictRingverweisErkennung);
                            Datum=bdFeiertag.Datum.AddDays(Tage);
                        }
                        // An offset that leaves the year keeps month and day in the requested
                        // year. Example: base 2024-12-28 plus 5 days gives 2025-01-02, which
                        // becomes 2024-01-02.
                        if (datum.Year!=Year) {
                            Datum=new DateTime(Year,datum.Month,datum.Day);
                        }
                    }
                    catch (ApplicationException ) {
                        //der Feiertag, von dem ich abgeleitet wurde, wurde wohl gelöscht, dann bin ich auch nichts mehr, als ein normaler Feiertag
                        if (BasiertFeiertagID>0 && dbConn.getScalar("SELECT FeiertagID FROM feiertage WHERE FeiertagID=?",new Parameter("FeiertagID",BasiertFeiertagID))!=null) throw;
                        BasiertFeiertagID=0;
                        // Clears both reference columns and the flag in the row.
                        dbConn.nonquery("UPDATE feiertage SET basiertFeiertagID=0,basiertBeweglFeiertagID=0,bBasiertAuf=0 WHERE FeiertagID="+FeiertagID.ToString());
                    }
                }
                // Shifts are always forward, by 0 to 6 days.
                if (DayOfWeek>-1) {
                    int dow= (Int32) datum.DayOfWeek;
                    // Example: a Wednesday (dow 3) gives diff -2, plus 7 = 5 days, landing on
                    // Monday; Sunday (0) and Monday (1) stay unchanged.
                    if (DayOfWeek==7) {
                        if (dow>1) { // bei Sonntag 7 - (0=>7) bzw. bei Montag etc. 7-(1..6)
                            int diff=1-dow; // Folgetag: 1-0=1 oder 1-1=0 (Montag-Mi, Donnerstag-So)
                            Datum=datum.AddDays(diff<0?diff+7:diff);
                        }
                    }
                    else if (DayOfWeek!=dow) { //falscher Wochentag abgespeichert, etwa bei Sommerzeit hin und zurück
                        // Example: wanted Monday (1) on a Thursday (4) gives -3, plus 7 = 4 days
                        // forward; wanted Friday (5) on a Tuesday (2) moves 3 days.
                        int diff=DayOfWeek-dow;
                        Datum=datum.AddDays(diff<0?diff+7:diff);
                    }
                }
                // Every loaded instance counts as modified until Save. It is not new, so Reject
                // keeps its stored row.
                isnew=false;
                modified=true;
            }
            catch (Exception) {
                // Every failure, whether missing row, ring, invalid date or database error,
                // reaches the caller as this one ApplicationException, so callers cannot tell the
                // causes apart.
                throw new ApplicationException("Fehler beim Laden der Feiertage aufgetreten.".Translate());
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Removes the row at once; only the flag marks this instance as gone.
        /// </summary>
        public void Delete() {
            dbConn.nonquery("DELETE FROM feiertage WHERE FeiertagID="+FeiertagID.ToString());
            deleted=true;
        }

        //Caching
        public DateTime GetDatum(Int32 Year) {
            // The loaded year, or the year Datum was last set to, returns datum directly without
            // weekday or base recomputation.
            if (datum.Year==Year) return datum; // es ist das Basisdatum
            DateTime dt;
            if (!Jährlich) {
                return default(DateTime);
            }
            if (dictDates.ContainsKey(Year)) {
                return dictDates[Year];
            }
            //sonst berechnen
            if (BasiertBeweglFeiertagID>0) {
                // A movable base is recomputed for Year, and the stored offset Tage is added.
                dt = BeweglicherFeiertag.GetBeweglichenFeiertag(BasiertBeweglFeiertagID,Year).Feiertagsdatum.AddDays(Tage);
            }
            else if (BasiertFeiertagID>0) {
                // No cache is passed, so the base is loaded for the requested year, and a fresh
                // dictionary starts the ring detection for this lookup.
                BenutzerdefinierterFeiertag tag=new BenutzerdefinierterFeiertag(user, BasiertFeiertagID, Year,null,new Dictionary<int, BenutzerdefinierterFeiertag>
                    ());
                // Creating the base may itself rewrite its Tage in the database if its offset
                // crosses a year.
                dt = tag.Datum.AddDays(Tage);
            }
            else {
                //immerhin, den originalen Tag habe wir noch
                dt = new DateTime(Year, datum.Month, datum.Day);
            }
            if (!dictDates.ContainsKey(Year)) 
                dictDates.Add(Year,dt);
            return dt;
        }
        public void InsertNew() {
            this.dbConn.BeginTransaction();
            // The row's FeiertagID becomes the value InsertValues_ID returns. eWochentag and
            // eStatus are not part of the insert; Save writes them.
            FeiertagID=dbConn.InsertValues_ID("feiertage",new Parameter("FeiertagID",FeiertagID),new Parameter("BLandID",BLandID),new Parameter("aFeiertage",Bezeichnung),new Parameter("Tage",Tage),new Parameter("dateFeiertag",Datum),
                new Parameter("bBenutzerdef",Benutzerdef),new Parameter("bBasiertAuf",Basiertauf),
                new Parameter("basiertFeiertagID",BasiertFeiertagID),new Parameter("basiertBeweglFeiertagID",BasiertBeweglFeiertagID),new Parameter("bJaehrlich",Jährlich));
            modified=true;
            // Marks the row as just inserted, so Reject deletes it until Save clears the flag.
            isnew=true;
            this.dbConn.Commit();
        }
        public void Reject() {
            // Only a row inserted since the last Save is deleted; a loaded row keeps its stored
            // values, while the in-memory fields are not reverted.
            if (isnew) Delete();
            modified=false;
        }
        public void Save() {
            // Writes every editable column except BLandID, matched by FeiertagID, so the row must
            // already exist through loading or InsertNew.
            dbConn.UpdateValues("feiertage","FeiertagID="+FeiertagID.ToString(),new Parameter("aFeiertage",Bezeichnung),new Parameter("Tage",Tage),new Parameter("dateFeiertag",Datum),new Parameter("bBenutzerdef",Benutzerdef),
                new Parameter("bBasiertAuf",Basiertauf),
                new Parameter("basiertFeiertagID",BasiertFeiertagID),new Parameter("basiertBeweglFeiertagID",BasiertBeweglFeiertagID),
                new Parameter("eWochentag",DayOfWeek),new Parameter("bJaehrlich",Jährlich),new Parameter("eStatus",(int)Status));
            isnew=false;
            modified=false;
        }
        public void SetModified() {
            modified=true;
        }
        /// <summary>
        /// Links this holiday to a user-defined base at a distance of Abstand days and returns
        /// false if the base cannot be loaded.
        /// </summary>
        public bool SetzeBezug(BenutzerdefinierterFeiertag Tag,int Abstand) {
            Dictionary<Int32 , BenutzerdefinierterFeiertag> rungvermeidung=new Dictionary<int, BenutzerdefinierterFeiertag>();
            // Seeding the dictionary with the own ID makes the reload fail when the target's base
            // chain leads back here; a holiday not yet stored (ID 0) cannot be part of such a
            // chain.
            if (FeiertagID!=0) rungvermeidung.Add(FeiertagID,this); //FeiertagID!=0, wenn wir neu Feiertage bezogen zu uns machen
            try {//passe das Tag an das aktuelle Jahr an
                // Reloads the target from the database for the year of its current date, so its
                // own base chain and weekday shift are applied.
                Tag=new BenutzerdefinierterFeiertag(user,Tag.FeiertagID,Tag.Datum.Year,null,rungvermeidung); //richtiges Tag aus der DB holen, mit dem aktuellen Datum
            }
            catch {
                // Any failure of the reload, not only a ring, ends here.
                return false; //es wäre ein Ringbezug
            }
            BasiertBeweglFeiertagID=0;
            BasiertFeiertagID=Tag.FeiertagID;
            Tage=Abstand;
            Datum=Tag.Datum.AddDays(Abstand);
            // Same year folding as in loading. Example: target 2024-12-30 with Abstand 5 gives
            // 2025-01-04, moved to 2024-01-04, and Tage becomes -361.
            if (Tag.Datum.Year!=Datum.Year) {
                Datum=new DateTime(Tag.Datum.Year, Datum.Month,Datum.Day);
                TimeSpan daysdif=Datum.Subtract(Tag.Datum);
                Tage=daysdif.Days;
            }
            SetModified();
            return true;
        }
        /// <summary>
        /// Links this holiday to a movable holiday, with the same year folding as the other
        /// overload; no ring check is needed, so it always returns true.
        /// </summary>
        public bool SetzeBezug(BeweglicherFeiertag Tag,int Abstand) {
            BasiertBeweglFeiertagID=Tag.ID;
            BasiertFeiertagID=0;
            Tage=Abstand;
            Datum=Tag.Feiertagsdatum.AddDays(Abstand);
            if (Tag.Feiertagsdatum.Year!=Datum.Year) {
                Datum=new DateTime(Tag.Feiertagsdatum.Year, Datum.Month,Datum.Day); // Tage wird neu berechnet
                TimeSpan daysdif=Datum.Subtract(Tag.Feiertagsdatum);
                Tage=daysdif.Days;
            }
            SetModified();
            return true;
        }
        public override string ToString() {
            return Bezeichnung;
        }
        #region static members
        /// <summary>
        /// Loads one holiday without a cache, so the row and its whole base chain are read from the
        /// database.
        /// </summary>
        public static BenutzerdefinierterFeiertag GetBenutzerdefinierterFeiertag(Int32 ID, Int32 Year) {
            return new BenutzerdefinierterFeiertag(User.Current, ID, Year, null,new Dictionary<int, BenutzerdefinierterFeiertag>());
        }
        public static List<BenutzerdefinierterFeiertag> GetBenutzerdefinierterFeiertage(Int32 Year) {
            return GetBenutzerdefinierterFeiertage(Year, 0);
        }
        /// <summary>
        /// liest alle benutzerdefinierten Feiertage in ein Jahr
        /// </summary>
        /// <param name="Year">Das Jahr, in dem der Feiertag zu berechnen ist</param>
        /// <param name="BundeslandID">Bundesland, auf das eingeschränkt wird; bei 0 werden die Feiertage nach Bezeichnung gruppiert</param>
        /// <returns></returns>
        public static List<BenutzerdefinierterFeiertag> GetBenutzerdefinierterFeiertage(Int32 Year,Int32 BundeslandID)
        {
            User usr=User.Current;
            DB_Connection dbConn=usr.Datenbankverbindung;
            Dictionary<Int32 /*FeiertagID*/ ,BenutzerdefinierterFeiertag> Cache=new Dictionary<Int32, BenutzerdefinierterFeiertag>();
            List<BenutzerdefinierterFeiertag> feiertagsliste = new List<BenutzerdefinierterFeiertag>();
            // With BundeslandID 0, rows are grouped by name instead of filtered by state.
            using(IDataReaderEx readerEx = dbConn.getResultReaderEx("SELECT * FROM feiertage WHERE BeweglFeiertagID=0 "+(BundeslandID>0?"AND BLandID="+BundeslandID.ToString():"GROUP BY aFeiertage"))){
                while (readerEx.Read()) {
                    // First pass: raw rows only, with Datum set to the stored month and day in
                    // Year; bases and weekday shifts are resolved in the second pass.
                    BenutzerdefinierterFeiertag feiertag = new BenutzerdefinierterFeiertag();
                    feiertag.FeiertagID = readerEx.GetInt32("FeiertagID");
                    feiertag.Bezeichnung = (string)readerEx["aFeiertage"];
                    feiertag.Tage = readerEx.GetInt32("Tage");
                    feiertag.BLandID = readerEx.GetInt32("BLandID");
                    feiertag.Benutzerdef = readerEx.GetBoolean("bBenutzerdef");
                    feiertag.Basiertauf = readerEx.GetBoolean("bBasiertAuf");
                    feiertag.Jährlich = readerEx.GetBoolean("bJaehrlich");
                    feiertag.BasiertFeiertagID = readerEx.GetInt32("basiertFeiertagID");
                    feiertag.BasiertBeweglFeiertagID = readerEx.GetInt32("basiertBeweglFeiertagID");
                    feiertag.Status = (FeiertagStatus) readerEx.GetInt32("eStatus");
                    feiertag.DayOfWeek = readerEx.GetInt32("eWochentag");
                    feiertag.BasisDatum = readerEx.GetDateTime("dateFeiertag");
                    try {
                        feiertag.Datum = new DateTime(Year, feiertag.BasisDatum.Month, feiertag.BasisDatum.Day);
                    }
                    catch (ArgumentOutOfRangeException) {
                        // Such a row is not in the cache, so a holiday based on it loads that base
                        // from the database and adds it to the cache during the second pass.
                        continue; // 29. Februar in einem Nicht-Schaltjahr: Feiertag wird übergangen
                    }
                    Cache.Add(feiertag.FeiertagID,feiertag);
               }
            }
            // ToList takes a snapshot of the keys because the constructor may add bases to Cache
            // while the loop runs. Each holiday gets its own ring dictionary, so a shared base is
            // not mistaken for a ring.
            foreach (Int32 FTID in Cache.Keys.ToList()) {
                try {
                    feiertagsliste.Add(new BenutzerdefinierterFeiertag(usr,FTID, Year,Cache,new Dictionary<int, BenutzerdefinierterFeiertag>()));
                }
                catch {//fehlerhafte Feiertage werden übergangen
                }
            }
            return feiertagsliste;
        }
        #endregion
        #endregion

    }
   #pragma warning restore CS0169 // Das Feld wird niemals verwendet
}
