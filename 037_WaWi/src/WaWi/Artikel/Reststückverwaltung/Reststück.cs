/*
 * Represents one row of the reststuecke table with its measurements, quantities, storage links and
 * image. The constructors with an article insert a minimal row at once, optionally with a
 * generated number, so the object gets a database ID. Load rebuilds an instance from a row and
 * fills missing measurements with zero defaults. Save writes every field back, updating when ID is
 * above 0 and inserting otherwise, and saves the image in the same transaction. The Kopieren
 * methods take over state from another instance or a LagerEinzelobjekt before a Save, and
 * NächsteNummer derives the next free number from the article number and existing rows.
 */
using System;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Misc;
using Misc = WindowsControlLibrary.Misc;
using WindowsControlLibrary.LaufendeNummern;
using System.Collections;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Artikelstamm;

namespace WaWi.Artikel.Reststückverwaltung
{
    /// <summary>
    /// ID 0 means no row exists yet, which Save uses to choose between insert and update.
    /// </summary>
    public class Reststück
    {
        /// <summary>
        /// Used by Save, Delete and DeleteIfNull; the parameterless constructor leaves it null, so
        /// it must be set through db_Conn, Kopieren or Load first.
        /// </summary>
        private DatabaseLibrary.DB_Connection dbconn;

        /// <summary>
        /// An empty number is written as DBNull by both Save and the inserting constructor.
        /// </summary>
        private string reststücknummer="";
        private string bezeichnung;
        private string beschreibung;

        private string seriennummer="";
        private string chargennummer="";

        private string zeichnungsnummer="";

        private WertEinheit länge;
        private WertEinheit breite;
        private WertEinheit höhe;
        private WertEinheit menge;
        private WertEinheit mengePPS;

        private bool archiv;

        private ReststückImage image;

        private int id;
        private int leoID;
        /// <summary>
        /// -1 means no explicit place ID; Save then falls back to the ID of lagerplatz, or to
        /// NullsafeInt(0) without a place.
        /// </summary>
        private int lagerplatzID=-1;
        private int fapID;

        private Artikel.Artikelstamm.Artikel artikel;
        private LagerPlatz lagerplatz;

        /// <summary>
        /// When true, Save inserts a new row only if an inventurID above 0 is passed; updates of
        /// existing rows are not affected.
        /// </summary>
        private bool IsCalledByInventur=false;



        /// <summary>
        /// Used by Load; the image starts with ID 0 and dbconn stays null.
        /// </summary>
        public Reststück()
        {
            this.image = new ReststückImage(0);
        }

        public Reststück(Artikel.Artikelstamm.Artikel artikel, bool mitNummer)
            : this(artikel,mitNummer,null)
        {

        }

        /// <summary>
        /// Only number, VariantenID and LagerObjektID are written here; the other columns stay
        /// empty until a later Save updates the row under the new ID.
        /// </summary>
        public Reststück(Artikel.Artikelstamm.Artikel artikel, bool mitNummer, LagerEinzelobjekt leo)
        {
            this.artikel = artikel;
           
            this.dbconn = User.Current.Datenbankverbindung;
            
            // On failure the transaction is rolled back and the exception is not rethrown, so id
            // stays 0 and a later Save inserts a fresh row.
            try
            {
                dbconn.BeginTransaction();

                if (mitNummer)
                {
                    // The number is generated before the insert so the row is created with it.
                    this.NächsteNummer();
                }

                this.id = dbconn.InsertValues_ID("reststuecke", 
                    new DatabaseLibrary.Parameter("aReststuecknummer", string.IsNullOrEmpty(reststücknummer) ? DBNull.Value : reststücknummer),
                    new DatabaseLibrary.Parameter("VariantenID", this.artikel.VariantenID),
                    new DatabaseLibrary.Parameter("LagerObjektID", leo != null ? DatabaseLibrary.DB_Connection.NullsafeInt(leo.ID) : DatabaseLibrary.DB_Connection.NullsafeInt(0)));
                dbconn.Commit();

                // The image is tied to the new ID only after the commit has succeeded.
                image = new ReststückImage(ID);
                this.image.SetID(this.ID);
            }
            catch
            {
                dbconn.Rollback();
                this.image = new ReststückImage(0);
            }
        }


        #region Properties

        public string Seriennummer
        {
            get { return this.seriennummer; }
            set { this.seriennummer = value; }
        }

        public string Chargennummer
        {
            get { return this.chargennummer; }
            set { this.chargennummer = value; }
        }

        public string Zeichnungsnummer
        {
            get { return this.zeichnungsnummer; }
            set { this.zeichnungsnummer = value; }
        }

        public string Reststücknummer
        {
            get { return reststücknummer; }
            set { this.reststücknummer = value; }
        }

        public string Bezeichnung
        {
            get { return bezeichnung; }
            set { this.bezeichnung = value; }
        }

        public string Beschreibung
        {
            get { return beschreibung; }
            set { this.beschreibung = value; }
        }

        public bool Archiv
        {
            get { return this.archiv; }
            set { this.archiv = value; }
        }

        /// <summary>
        /// With no image object the getter returns null and the setter drops the value.
        /// </summary>
        public byte[] ImageData
        {
            get 
            {
                if(this.image != null)
                    return this.image.ImageData;

                return null;
            }
            set 
            {
                if (this.image != null)
                    this.image.ImageData = value;
            }
        }

        public int ID
        {
            get { return this.id; }
        }

        public int LagerEinzelobjektID
        {
            get { return this.leoID; }
            set { this.leoID = value; }
        }

        /// <summary>
        /// Reads artikel.ID, so artikel must be set.
        /// </summary>
        public int VariantenID
        {
            get { return this.artikel.ID; }
        }

        public Artikel.Artikelstamm.Artikel Artikel
        {
            get { return this.artikel; }
            set { this.artikel = value; }
        }

        public int FertigungsauftragpositionID
        {
            get { return this.fapID; }
            set { this.fapID = value; }
        }

        public WertEinheit Länge
        {
            get { return this.länge; }
            set { this.länge = value; }
        }

        public WertEinheit Breite
        {
            get { return this.breite; }
            set { this.breite = value; }
        }

        public WertEinheit Höhe
        {
            get { return this.höhe; }
            set { this.höhe = value; }
        }

        public WertEinheit Menge
        {
            get { return this.menge; }
            set { this.menge = value; }
        }

        public WertEinheit MengePPS
        {
            get { return this.mengePPS; }
            set { this.mengePPS = value; }
        }

        /// <summary>
        /// Assigning a place also updates lagerplatzID; assigning null keeps the previous ID.
        /// </summary>
        public LagerPlatz LagerPlatz
        {
            get { return this.lagerplatz; }
            set 
            {
                this.lagerplatz = value;
                if(value != null)
                    this.lagerplatzID = this.lagerplatz.ID;
            }
        }

        /// <summary>
        /// An ID that differs from the held place's ID drops the place object, so place and ID
        /// cannot disagree.
        /// </summary>
        public int LagerPlatzID
        {
            get { return this.lagerplatzID; }
            set 
            {
                this.lagerplatzID = value;
                if (lagerplatz != null)
                    if (this.lagerplatz.ID != this.lagerplatzID)
                        this.lagerplatz = null;
            }
        }

        public DatabaseLibrary.DB_Connection db_Conn
        {
            get { return this.dbconn; }
            set { this.dbconn = value; }
        }

        public ReststückImage Bild
        {
            get { return this.image; }
            set { this.image = value; }
        }
        public bool CallFromInventur
        {
            get { return this.IsCalledByInventur; }
            set { this.IsCalledByInventur = value; }
        }
        #endregion

        /// <summary>
        /// Any failure while reading, including a missing row, is rethrown as
        /// ZephirRecordNotFoundException.
        /// </summary>
        public static Reststück Load(int id)
        {
            Reststück reststück = new Reststück();

            try
            {
                // The LEFT JOIN keeps the remnant row even when no lagereinzelobjekte row matches
                // its LagerObjektID.
                DatabaseLibrary.IDataReaderEx r =
                    User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM reststuecke rs LEFT JOIN lagereinzelobjekte leo ON leo.LagerObjektID = rs.LagerObjektID WHERE rs.ReststueckID = " + id);
                r.Read();

                reststück.id = r.GetInt32("ReststueckID");
                reststück.reststücknummer = r.GetString("aReststuecknummer");
                reststück.artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(r.GetInt32("VariantenID"));
                reststück.Bezeichnung = r.GetString("aBezeichnung");
                reststück.Beschreibung = r.GetString("aBeschreibung");

                reststück.Länge = Misc.WE.GetWertEinheit(r, "fpLaenge");
                reststück.Breite = Misc.WE.GetWertEinheit(r, "fpBreite");
                reststück.Höhe = Misc.WE.GetWertEinheit(r, "fpHoehe");
                reststück.Menge = Misc.WE.GetWertEinheit(r, "fpMenge");
                reststück.MengePPS = Misc.WE.GetWertEinheit(r, "fpMengePPS");

                // Missing length, width and height default to 0 cm, so callers always get non-null
                // dimensions.
                if (reststück.Länge == null)
                    reststück.Länge = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode("cm"));
                if (reststück.Breite == null)
                    reststück.Breite = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode("cm"));
                if (reststück.Höhe == null)
                    reststück.Höhe = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode("cm"));
                // Menge falls back to the base article's VK unit, looked up by match code, and
                // MengePPS to its PPS unit.
                if (reststück.Menge == null)
                    reststück.Menge = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode(reststück.artikel.BasisArtikel.VKEinheit));
                if (reststück.MengePPS == null)
                    reststück.MengePPS = new WertEinheit(0, reststück.artikel.BasisArtikel.PPSEinheit);

                reststück.Archiv = r.GetBoolean("bArchiv");

                reststück.seriennummer = r.GetString("aSeriennummer");
                reststück.chargennummer = r.GetString("aChargenNummer");
                reststück.zeichnungsnummer = r.GetString("aZeichnungsnummer");
                reststück.leoID = r.GetNullsafeInt("LagerObjektID");
                reststück.fapID = r.GetNullsafeInt("FapID");

                // A place is loaded only for IDs above 0; otherwise lagerplatzID keeps its initial
                // -1.
                if (r.GetNullsafeInt("LagerPlatzID") > 0)
                {
                    reststück.lagerplatz = LagerManager.GetLagerPlatz(r.GetNullsafeInt("LagerPlatzID"));
                    reststück.lagerplatzID = reststück.lagerplatz.ID;
                }
                else
                    reststück.lagerplatz = null;
                
                reststück.dbconn = User.Current.Datenbankverbindung;
                reststück.image = new ReststückImage(reststück.ID);
                
                return reststück;
            }
            catch
            {
                // The message holds whatever was read before the failure; if the first read
                // failed, the number is "" and the name null.
                throw new DatabaseLibrary.Base.ZephirRecordNotFoundException("Beim Laden des Reststücks \"" + reststück.Reststücknummer + " - " + reststück.Bezeichnung + "\" ist ein Fehler aufgetreten!");
            }
        }

        public void Delete()
        {
            dbconn.nonquery("DELETE FROM reststuecke WHERE ReststueckID = " + this.ID);
        }
        /// <summary>
        /// Removes the row only when its stored fpMengeWE is NULL or 0; otherwise nothing is
        /// deleted.
        /// </summary>
        public void DeleteIfNull()
        {
            dbconn.nonquery("DELETE FROM reststuecke WHERE (fpMengeWE IS NULL OR fpMengeWE=0) AND ReststueckID = " + this.ID);
        }

        

        public void Save()
        {
            this.Save(null,0);
        }

        public void Save(LagerEinzelobjekt leo)
        {
            this.Save(leo,0);
        }

        /// <summary>
        /// Builds one parameter set for both cases: ID above 0 updates the row, otherwise a row is
        /// inserted unless CallFromInventur is set without an inventurID. Any error rolls back and
        /// is rethrown.
        /// </summary>
        public void Save(LagerEinzelobjekt leo, int inventurID)
        {
            try
            {
                ArrayList liste = new ArrayList();

                // An empty Bezeichnung is replaced by the article's, and a null Menge or MengePPS
                // is written as 0. LagerObjektID comes from leo if given, else from the stored
                // leoID. LagerPlatzID takes the explicit ID unless it is -1; for example
                // lagerplatzID 7 writes 7 even with no place object.
                DatabaseLibrary.Parameter[] InsertParams =
                    { new DatabaseLibrary.Parameter("aReststuecknummer", string.IsNullOrEmpty(reststücknummer) ? DBNull.Value : reststücknummer),
                      new DatabaseLibrary.Parameter("aBezeichnung", string.IsNullOrEmpty(bezeichnung) ? artikel.Bezeichnung : bezeichnung),
                      new DatabaseLibrary.Parameter("aBeschreibung", this.Beschreibung),
                      new WertParameter("fpLaenge", this.Länge),
                      new EinheitParameter("fpLaengeWE", this.Länge),
                      new WertParameter("fpBreite", this.Breite),
                      new EinheitParameter("fpBreiteWE", this.Breite),
                      new WertParameter("fpHoehe", this.Höhe),
                      new EinheitParameter("fpHoeheWE", this.Höhe),
                      new DatabaseLibrary.Parameter("fpMenge", this.Menge == null ? (object)0 : this.Menge.Wert),
                      new EinheitParameter("fpMengeWE", this.Menge),
                      new DatabaseLibrary.Parameter("fpMengePPS", this.MengePPS == null ? (object)0 : this.MengePPS.Wert),
                      new EinheitParameter("fpMengePPSWE", this.MengePPS),
                      new DatabaseLibrary.Parameter("bArchiv", this.Archiv),
                      new DatabaseLibrary.Parameter("VariantenID", this.artikel.VariantenID),
                      new DatabaseLibrary.Parameter("InventurID", DatabaseLibrary.DB_Connection.NullsafeInt(inventurID)),
                      new DatabaseLibrary.Parameter("LagerObjektID", leo != null ? DatabaseLibrary.DB_Connection.NullsafeInt(leo.ID) : DatabaseLibrary.DB_Connection.NullsafeInt(this.leoID)),
                      new DatabaseLibrary.Parameter("LagerPlatzID", LagerPlatzID == -1 ? (LagerPlatz != null ? DatabaseLibrary.DB_Connection.NullsafeInt(this.lagerplatz.ID) : DatabaseLibrary.DB_Connection.NullsafeInt(0)) : this.LagerPlatzID),
                      new DatabaseLibrary.Parameter("FapID", DatabaseLibrary.DB_Connection.NullsafeInt(this.FertigungsauftragpositionID))};


                // An exception from image.Save reaches the catch, so the row change is rolled back
                // with it.
                dbconn.BeginTransaction();

                if (this.ID > 0)
                {
                    dbconn.UpdateValues("reststuecke", "ReststueckID =" + this.ID, InsertParams);
                    if (image != null)
                    {
                        this.image.SetID(this.ID);
                        this.image.Save();
                    }
                }
                else
                    if (IsCalledByInventur == false || inventurID>0)
                    {
                        this.id=dbconn.InsertValues_ID("reststuecke", InsertParams);
                        // The image gets the new ID and is saved with the row.
                        if (image != null)
                        {
                            // The new ID is handed to the image before it is saved, so the image
                            // refers to the inserted row.
                            this.image.SetID(this.id);
                            this.image.Save();
                        }
                    }

                dbconn.Commit();

            }
            catch (Exception ex)
            {
                dbconn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Copies fields but keeps this ID; a null article or connection in the
        /// source leaves the current one.
        /// </summary>
        public void Kopieren(Reststück quelle)
        {
            this.fapID = quelle.fapID;
            this.archiv = quelle.archiv;
            this.artikel = quelle.artikel!=null?quelle.artikel:this.artikel;
            this.beschreibung = quelle.beschreibung;
            this.bezeichnung = quelle.bezeichnung;
            this.breite = quelle.breite;
            this.chargennummer = quelle.chargennummer;
            this.dbconn = quelle.dbconn!=null?quelle.dbconn:this.dbconn;
            this.höhe = quelle.höhe;
            // An image for this ID is created if missing so the source's ImageData can be taken
            // over; the source's image object itself is not adopted.
            if(this.image==null)
                this.image=new ReststückImage(this.id);
            this.ImageData = quelle.ImageData;
            this.lagerplatz = quelle.lagerplatz;
            this.lagerplatzID = quelle.lagerplatzID;
            this.länge = quelle.länge;
            this.menge = quelle.menge;
            this.mengePPS = quelle.mengePPS;
            this.seriennummer = quelle.seriennummer;
            this.zeichnungsnummer = quelle.zeichnungsnummer;
            this.leoID = quelle.leoID;
        }

        /// <summary>
        /// Reloads the article by VariantenID, takes Menge in the VK unit, converts it to the PPS
        /// unit for MengePPS and resets the dimensions to 0 cm. Archiv, reststücknummer and the
        /// image are left unchanged.
        /// </summary>
        public void Kopieren(LagerEinzelobjekt quelle)
        {
            this.fapID = quelle.FertigungsauftragpositionID;
            this.artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(quelle.VariantenID);
            this.beschreibung = quelle.Bemerkungen;
            this.bezeichnung = quelle.Bezeichnung;
            this.chargennummer = quelle.Charge;
            this.dbconn = User.Current.Datenbankverbindung;
            // Assigned to the field directly, so lagerplatzID is not synced; Save uses this
            // place's ID only while lagerplatzID is -1.
            this.lagerplatz = LagerManager.GetLagerPlatz(quelle.LagerplatzID);
            this.menge = new WertEinheit(quelle.Menge, EinheitenTabelle.GetEinheitByMatchCode(this.artikel.BasisArtikel.VKEinheit)); 
            this.mengePPS = new WertEinheit(this.artikel.BasisArtikel.VkEinheitZuPpsEinheit(quelle.Menge),this.artikel.BasisArtikel.PPSEinheit);
            this.seriennummer = quelle.Serial;
            this.zeichnungsnummer = quelle.Zeichnungsnummer;
            this.leoID = quelle.ID;

            this.Länge = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode("cm"));
            this.Breite = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode("cm"));
            this.Höhe = new WertEinheit(0, EinheitenTabelle.GetEinheitByMatchCode("cm"));
        }

        /// <summary>
        /// A is the number of the newest row (highest ID) that starts with the article number and
        /// "-", B that of the newest numbered row of this variant. With neither the result is
        /// "&lt;Artikelnummer&gt;-1"; with only A it is Increment(A); with B it is Increment(B), or
        /// Increment(A) if that equals A, passed through FreieNummer. Example: A "X-4", B "X-3": if
        /// Increment("X-3") yields "X-4", the result is Increment("X-4").
        /// </summary>
        private void NächsteNummer()
        {
            
            DatabaseLibrary.IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx("SELECT aReststuecknummer FROM reststuecke WHERE ReststueckID IN (SELECT MAX(ReststueckID) FROM reststuecke WHERE aReststuecknummer LIKE '" + Maskiert(artikel.Artikelnummer) + "-%')");
            
            // Stays empty when no number with the article prefix exists.
            string firstNumber="";
            if (r.Read())
            {
                firstNumber = r.GetString("aReststuecknummer");
            }
                   
            r = dbconn.getResultReaderEx("SELECT aReststuecknummer FROM reststuecke WHERE ReststueckID IN (SELECT MAX(ReststueckID) FROM reststuecke WHERE aReststuecknummer IS NOT NULL AND VariantenID = " + artikel.ID + ")");
            // Only r.Rows is checked below, to tell whether B exists.
            r.Read();
            
            
            // The branch with only A returns Increment(A) without the FreieNummer check.
            if (r.Rows == 0 && firstNumber == "")
                this.reststücknummer = artikel.Artikelnummer+"-1";

            else if (r.Rows == 0)
                this.reststücknummer = Laufnummer.Increment(firstNumber);
            else
            {
                this.reststücknummer = (Laufnummer.Increment(r.GetString("aReststuecknummer")) == firstNumber) ? Laufnummer.Increment(firstNumber) : Laufnummer.Increment(r.GetString("aReststuecknummer"));
                this.reststücknummer = FreieNummer(dbconn, this.reststücknummer);
            }
            
        }

        /// <summary>
        /// Counts the number up past numbers that other rows already use.
        /// </summary>
        private static string FreieNummer(DatabaseLibrary.DB_Connection db, string nummer)
        {
            // Runs one query per candidate and stops at the first number no row uses.
            while (db.getScalar("SELECT ReststueckID FROM reststuecke WHERE aReststuecknummer=@nr", new DatabaseLibrary.Parameter("nr", nummer)) != null)
                nummer = Laufnummer.Increment(nummer);
            return nummer;
        }

        /// <summary>
        /// Same rule as the private version, but it returns the number instead of storing it, and
        /// both queries use the current user's connection.
        /// </summary>
        public static string NächsteNummer(Artikel.Artikelstamm.Artikel artikel)
        {
            DatabaseLibrary.IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx("SELECT aReststuecknummer FROM reststuecke WHERE ReststueckID IN (SELECT MAX(ReststueckID) FROM reststuecke WHERE aReststuecknummer LIKE '" + Maskiert(artikel.Artikelnummer) + "-%')");

            string firstNumber = "";
            if (r.Read())
            {
                firstNumber = r.GetString("aReststuecknummer");
            }

            r = User.Current.Datenbankverbindung.getResultReaderEx("SELECT aReststuecknummer FROM reststuecke WHERE ReststueckID IN (SELECT MAX(ReststueckID) FROM reststuecke WHERE aReststuecknummer IS NOT NULL AND VariantenID=" + artikel.ID + ")");
            r.Read();


            if (r.Rows == 0 && firstNumber == "")
                return artikel.Artikelnummer + "-1";

            else if (r.Rows == 0)
                return Laufnummer.Increment(firstNumber);
            else
            {
                return FreieNummer(User.Current.Datenbankverbindung, (Laufnummer.Increment(r.GetString("aReststuecknummer")) == firstNumber) ? Laufnummer.Increment(firstNumber) : Laufnummer.Increment(r.GetString("aReststuecknummer")));
            }
        }

        /// <summary>
        /// Doubles single quotes so the text can sit inside the quoted LIKE pattern, for example
        /// A'B becomes A''B; null becomes an empty string.
        /// </summary>
        private static string Maskiert(string text)
        {
            return text == null ? "" : text.Replace("'", "''");
        }
    }
}
