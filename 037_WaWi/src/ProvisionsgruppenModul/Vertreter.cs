/*
 * Vertreter represents one row of the vertreter table, with its commission figures, dates and
 * address, and with lists of conditions, open documents and open commissions loaded on demand from
 * related tables. The user-only constructor inserts a placeholder row and draws a new running
 * number. The other two constructors load an existing row by ID or by number. Save writes every
 * field back and persists the running number. Save_Provision writes only the commission totals.
 * GesamtumsatzDirekt and RohgewinnDirekt recompute direct totals from open documents and store
 * them at once. Delete removes dependent rows before the vertreter row, and Reject uses it to
 * discard an unsaved new record.
 */
using WindowsControlLibrary.Benutzerverwaltung;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Collections;
using DatabaseLibrary.Base;
using DatabaseLibrary;
using Stammdaten;
using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.AnschriftControls;
using GeschäftspartnerModul;
using DatabaseLibrary.Misc;
using VertreterBelege = WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterBelege;

namespace ProvisionsgruppenModul
{
    /// <summary>
    /// Die Klasse, die die Eigenschaften und Methoden eines Vertreters repräsentiert.
    /// </summary>
    public class Vertreter:
        IDatensatz,
        DatabaseLibrary.IDatabaseRow
    {
        /// <summary>
        /// Die Datenbankreferenz für das Vertreter-Objekt
        /// </summary>	
		[ZephirNonSerialisable]
		public readonly DB_Connection dbConn;

        #region Eigenschaften

        /// <summary>
        /// The user given to the constructor, whose connection becomes dbConn. Aktiv and the static
        /// members use User.Current instead.
        /// </summary>
        private User user;

        /// <summary>
        /// State flags for IDatensatz: Save clears modified and isnew, Delete sets deleted and
        /// clears modified, and the creating constructor sets isnew and modified.
        /// </summary>
        private bool modified = false;
        private bool isnew = false;
        private bool deleted = false;

        /// <summary>
        /// Primary key of the vertreter row, concatenated into every query, update and delete of
        /// this class.
        /// </summary>
        private int vertreterID;
        /// <summary>
        /// Loads on first use: each vertreterkonditionID is parsed from its string form and wrapped
        /// in a VertreterKonditionen owned by this object. The cache is rebuilt whenever it is null
        /// or empty, so a vertreter without conditions queries the database on every access.
        /// </summary>
        public IList Vertreterkonditionen
        {
            get
            {
                if (vertreterkonditionen == null || vertreterkonditionen.Count == 0)
                {
                    vertreterkonditionen = new ArrayList();
                    IList vertkonIDs = dbConn.getSingleColumn("SELECT vertreterkonditionID FROM vertreterkonditionen WHERE vertreterID = " + vertreterID);
                    foreach (string loop in vertkonIDs)
                    {
                        vertreterkonditionen.Add(new VertreterKonditionen(this, int.Parse(loop)));
                    }
                }
                return vertreterkonditionen;
            }
        }
        /// <summary>
        /// Holds only documents with bAbgeschlossen = 0. The table is walked from First() until
        /// EOF, and each current row becomes one VertreterBelege. As with the conditions, an empty
        /// result is fetched again on every access.
        /// </summary>
        public IList Vertreterbelege
        {
            get
            {
                if(vertreterbelege == null || vertreterbelege.Count == 0)
                {
                    ZephirDataTable belegeDT = new ZephirDataTable(dbConn, "SELECT * FROM vertreterbelege WHERE bAbgeschlossen = 0 AND vertreterID = " + vertreterID);
                    belegeDT.First();
                    vertreterbelege = new ArrayList(belegeDT.RowCount);
                    while (!belegeDT.EOF)
                    {
                        vertreterbelege.Add(new VertreterBelege(this, belegeDT.CurrentDataRow));
                        belegeDT.Next();
                    }
                }
                return vertreterbelege;
            }
        }

        /// <summary>
        /// Open commission records (bAbgeschlossen = 0), each built from its parsed ID. An empty
        /// list is reloaded on each access.
        /// </summary>
        public IList Vertreterprovisionen
        {
            get
            {
                if (vertreterprovisionen == null || vertreterprovisionen.Count == 0)
                {
                    vertreterprovisionen = new ArrayList();
                    IList provisionIDs = dbConn.getSingleColumn("SELECT vertreterprovisionID FROM vertreterprovision WHERE bAbgeschlossen = 0 AND vertreterID = " + vertreterID);
                    foreach (string loop in provisionIDs)
                    {
                        vertreterprovisionen.Add(new VertreterProvision(this, int.Parse(loop)));
                    }
                }
                return vertreterprovisionen;
            }
        }

        /// <summary>
        /// A changed number is written by Save, which turns a duplicate-key failure into the
        /// "Vertreternummer schon vergeben!" error.
        /// </summary>
        public string Nummer
        {
            get
            {
                return vertreternummer;
            }
            set
            {
                vertreternummer = value;
            }
        }

        private int fremdID;
        /// <summary>
        /// Used by both loading constructors to build the Anschrift after the row is read.
        /// </summary>
        private int anschriftID;

        private string name;
        private string vertreternummer;
        /// <summary>
        /// Set only by the creating constructor, so only a Vertreter created that way persists its
        /// running number in Save.
        /// </summary>
        private LaufnummerAlpha lfdnr;
        private string fremdnummer;
        private string notiz;

        private ZephirDate dateEintritt;
        private ZephirDate dateAustritt;
        private ZephirDate dateBerechnenBis;
        /// <summary>
        /// Both IDs start at -1 and are written through DB_Connection.NullsafeInt in Save.
        /// </summary>
        private int kostenstellenID = -1;
        private int kostenträgerID = -1;

        /// <summary>
        /// Commission figures loaded from the fp columns. Save_Provision stores the sum of the last
        /// three as fpGesamtprovision without changing gesamtprovision itself.
        /// </summary>
        decimal gesamtprovision = 0.00m;
        decimal gebuchteprovision = 0.00m;
        decimal provisionAufUmsatz = 0.00m;
        decimal provisionAufRohgewinn = 0.00m;

        private Anschrift anschrift;
		
        int direkt_ProvGrID;

        private IList vertreterkonditionen;
        private IList vertreterbelege;
        private IList vertreterprovisionen;
        /// <summary>
        /// Filled by loading and by GesamtumsatzDirekt/RohgewinnDirekt, and written back by Save.
        /// </summary>
        public decimal Gesamtumsatz_Direkt;
        public decimal Rohgewinn_Direkt;

        public decimal ProvisionAufUmsatz
        {
            get
            {
                return provisionAufUmsatz;
            }
            set
            {
                provisionAufUmsatz = value;
            }
        }

        public decimal ProvisionAufRohgewinn
        {
            get
            {
                return provisionAufRohgewinn;
            }
            set
            {
                provisionAufRohgewinn = value;
            }
        }

        public int Direkt_ProvGrID
        {
            get
            {
                return direkt_ProvGrID;
            }
            set
            {
                direkt_ProvGrID = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string Notiz
        {
            get
            {
                return notiz;
            }
            set
            {
                notiz = value;
            }
        }

        WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterTyp vertretertyp;
        public WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterTyp Vertretertyp
        {
            get{return vertretertyp;}
            set{vertretertyp = value;}
        }

        public int ID { get { return vertreterID; } set { vertreterID = value; } }

        public Benutzerverwaltung.User User { get { return user; } }

        public int FremdID
        {
            get
            {
                return fremdID;
            }
            set
            {
                fremdID = value;
            }
        }

        public string FremdNummer
        {
            get
            {
                return fremdnummer;
            }
            set
            {
                fremdnummer = value;
            }
        }
        public int AnschriftID
        {
            get
            {
                return anschriftID;
            }
            set
            {
                anschriftID = value;
            }
        }

        public ZephirDate DateEintritt
        {
            get
            {
                return dateEintritt;
            }
            set
            {
                dateEintritt = value;
            }
        }

        public ZephirDate DateAustritt
        {
            get
            {
                return dateAustritt;
            }
            set
            {
                dateAustritt = value;
            }
        }

        public ZephirDate DateBerechnenBis
        {
            get
            {
                return dateBerechnenBis;
            }
            set
            {
                dateBerechnenBis = value;
            }
        }

        public int KostenstellenID
        {
            get
            {
                return kostenstellenID;
            }
            set
            {
                kostenstellenID = value;
            }
        }

        public int KostenträgerID
        {
            get
            {
                return kostenträgerID;
            }
            set
            {
                kostenträgerID = value;
            }
        }

        /// <summary>
        /// True when the entry date is unset or on or before the database server date, and the exit
        /// date is unset or strictly after it. For example, with entry today and exit tomorrow the
        /// result is true, and with exit today it is false. Save stores this result as bAktiv,
        /// which the static queries filter on.
        /// </summary>
        public bool Aktiv
        {
            get
            {
                return (
                            ( DateEintritt == null || (DateEintritt != null  && DateEintritt.Date  <= User.Current.Datenbankverbindung.GetDate() ) )
                            &&
                            ( DateAustritt == null || (DateAustritt != null  && DateAustritt.Date  >  User.Current.Datenbankverbindung.GetDate() ) )
                       );
            }
        }

        public Anschrift Anschrift
        {
            get
            {
                return anschrift;
            }
            set
            {
                anschrift = value;
            }
        }

        public decimal Gesamtprovision
        {
            get
            {
                return gesamtprovision;
            }
            set
            {
                gesamtprovision = value;
            }
        }

        public decimal Gebuchteprovision
        {
            get
            {
                return gebuchteprovision;
            }
            set
            {
                gebuchteprovision = value;
            }
        }

        #region IDatensatz Member

        /// <summary>
        /// Deleted has no setter because only Delete may set it.
        /// </summary>
        public bool IsNew { get { return isnew; } set { isnew = value; } }
        public bool Deleted { get { return deleted; } }
        public bool Modified { get { return modified; } set { modified = value; } }
        
        #endregion

        #endregion

        #region Methoden

        #region Konstruktoren

        /// <summary>
        /// Marks the object as changed without touching the database.
        /// </summary>
        public void SetModified()
    {
        this.modified = true;
    }


        /// <summary>
        /// Creates a new vertreter: in one transaction an almost empty row is inserted to obtain
        /// vertreterID, a running number is drawn, and the entry date is set from the server date
        /// with type Personal. Only aName reaches the database here, so the number, dates and type
        /// are written when Save runs. On any failure the transaction is rolled back and the
        /// exception rethrown.
        /// </summary>
        public Vertreter(User user)
        {
            this.user = user;
            try
            {
                dbConn = user.Datenbankverbindung;
                dbConn.BeginTransaction();
                vertreterID = dbConn.InsertValues_ID("vertreter", new Parameter("aName", ""));
                lfdnr = new LaufnummerAlpha(NummerTyp.Vertreter, "vertreter", "Nummer");
                lfdnr.SetAllowAlpha("Vertreter", false);
                this.vertreternummer = lfdnr.Nummer;

                this.dateEintritt = new ZephirDate(user.Datenbankverbindung.GetDate());
                Vertretertyp = WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterTyp.Personal;
                dbConn.Commit();
                isnew = true;
                modified = true;
            }
            catch (System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Konstruktor. Der Vertreter wird aus der Datenbank geladen.
        /// </summary>
        /// <param name="vertreterID">Primärschlüsselwert des Eintrags in der Datenbank</param>	
        public Vertreter(User user, int vertreterID)
		{
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
			this.vertreterID = vertreterID;

			try
			{
                using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM Vertreter WHERE vertreterID = " + this.vertreterID))
                {
                    if (!reader.Read())
                    {
                        throw new ApplicationException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", this.vertreterID));
                    }

                    this.Name = reader.GetString("aName");
                    this.vertretertyp = WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterTyp.GetByID(reader.GetInt32("eVertreterTyp"));
                    this.fremdID = reader.GetNullsafeInt("fremdID");
                    this.anschriftID = reader.GetNullsafeInt("anschriftID");
                    this.Notiz = reader.GetString("aNotiz");
                    this.dateEintritt = reader.GetZephirDate("dateEintritt");
                    this.dateAustritt = reader.GetZephirDate("dateAustritt");
                    this.dateBerechnenBis = reader.GetZephirDate("dateBerechnenBis");
                    this.kostenstellenID = reader.GetNullsafeInt("kostenstelleID");
                    this.kostenträgerID = reader.GetNullsafeInt("kostentraegerID"); 
                    this.gesamtprovision = reader.GetDecimal("fpGesamtprovision");
                    this.gebuchteprovision = reader.GetDecimal("fpGebuchteprovision");
                    this.provisionAufRohgewinn = reader.GetDecimal("fpProvisionAufRohgewinn");
                    this.provisionAufUmsatz = reader.GetDecimal("fpProvisionAufUmsatz");
                    this.Direkt_ProvGrID = reader.GetNullsafeInt("Direkt_ProvGrID");
                    this.fremdnummer = reader.GetString("afremdnummer");
                    this.vertreternummer = reader.GetString("nummer");
                    this.Gesamtumsatz_Direkt = reader.GetDecimal("fpGesamtumsatz_Direkt");
                    this.Rohgewinn_Direkt = reader.GetDecimal("fpRohgewinn_Direkt");
                }
			}
			catch(System.Exception)
			{
                throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Laden des Vertreters #{0}\" aufgetreten", vertreternummer));
			}
            // Built outside the try, so a failure while loading the address is not wrapped in the
            // load error.
            this.Anschrift = new Anschrift(anschriftID);
        }

        /// <summary>
        /// Konstruktor. Der Vertreter wird aus der Datenbank geladen.
        /// </summary>
        /// <param name="nummer">Vertreternummer des Eintrags in der Datenbank</param>	
        public Vertreter(User user, string nummer)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            vertreternummer = nummer;

            try
            {
                using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM Vertreter WHERE nummer = @nummer", new Parameter("nummer", nummer)))
                {
                    if (!reader.Read())
                    {
                        throw new ApplicationException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", this.vertreterID));
                    }

                    this.Name = reader.GetString("aName");
                    this.vertreterID = reader.GetNullsafeInt("vertreterID");
                    this.vertretertyp = WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterTyp.GetByID(reader.GetInt32("eVertreterTyp"));
                    this.fremdID = reader.GetNullsafeInt("fremdID");
                    this.anschriftID = reader.GetNullsafeInt("anschriftID");
                    this.Notiz = reader.GetString("aNotiz");
                    this.dateEintritt = reader.GetZephirDate("dateEintritt");
                    this.dateAustritt = reader.GetZephirDate("dateAustritt");
                    this.dateBerechnenBis = reader.GetZephirDate("dateBerechnenBis");
                    this.kostenstellenID = reader.GetNullsafeInt("kostenstelleID");
                    this.kostenträgerID = reader.GetNullsafeInt("kostentraegerID");
                    this.gesamtprovision = reader.GetDecimal("fpGesamtprovision");
                    this.gebuchteprovision = reader.GetDecimal("fpGebuchteprovision");
                    this.provisionAufRohgewinn = reader.GetDecimal("fpProvisionAufRohgewinn");
                    this.provisionAufUmsatz = reader.GetDecimal("fpProvisionAufUmsatz");
                    this.Direkt_ProvGrID = reader.GetNullsafeInt("Direkt_ProvGrID");
                    this.fremdnummer = reader.GetString("afremdnummer");
                    this.Gesamtumsatz_Direkt = reader.GetDecimal("fpGesamtumsatz_Direkt");
                    this.Rohgewinn_Direkt = reader.GetDecimal("fpRohgewinn_Direkt");
                }
            }
            catch (System.Exception)
            {
                throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Laden des Vertreters #{0}\" aufgetreten", vertreternummer));
            }
            this.Anschrift = new Anschrift(anschriftID);
        }

        #endregion

        #region Öffentliche Methoden

        /// <summary>
        /// Writes all columns in one transaction, including bAktiv evaluated from Aktiv at save
        /// time. The running number is saved after the row update, and the flags are cleared only
        /// after Commit. A duplicate entry rolls back and becomes a readable ApplicationException,
        /// and any other error is rolled back and rethrown.
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();

                    dbConn.UpdateValues(
                        "Vertreter",
                        "VertreterID = " + vertreterID,
                        new Parameter("aName", Name),
                        new Parameter("eVertreterTyp", (int)vertretertyp),
                        new Parameter("fremdID", DB_Connection.NullsafeInt(fremdID)),
                        new Parameter("afremdnummer", fremdnummer),
                        new Parameter("anschriftID", DB_Connection.NullsafeInt(this.anschriftID)),
                        new Parameter("aNotiz", Notiz),
                        new Parameter("kostenstelleID", DB_Connection.NullsafeInt(kostenstellenID)),
                        new Parameter("kostentraegerID", DB_Connection.NullsafeInt(kostenträgerID)),
                        new Parameter("Direkt_ProvGrID", DB_Connection.NullsafeInt(Direkt_ProvGrID)),
                        new Parameter("nummer", vertreternummer),
                        new Parameter("baktiv", Aktiv),
                        new Parameter("dateEintritt", dateEintritt),
                        new Parameter("dateAustritt", dateAustritt),
                        new Parameter("dateBerechnenBis", dateBerechnenBis),
                        new Parameter("fpGesamtprovision", gesamtprovision),
                        new Parameter("fpGebuchteprovision", gebuchteprovision),
                        new Parameter("fpProvisionAufRohgewinn", provisionAufRohgewinn),
                        new Parameter("fpProvisionAufUmsatz", provisionAufUmsatz),
                        new Parameter("fpGesamtumsatz_Direkt", Gesamtumsatz_Direkt),
                        new Parameter("fpRohgewinn_Direkt", Rohgewinn_Direkt));

                if (lfdnr != null) lfdnr.Save(this.vertreternummer);

                dbConn.Commit();

                this.modified = false;
                this.isnew = false;
            }
            catch (ZephirDuplicateEntryException)
            {
                dbConn.Rollback();
                throw new System.ApplicationException(Sprachtools.Translate("Vertreternummer schon vergeben!"));
            }
            catch (System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }

        }

        /// <summary>
        /// Writes only the four commission columns, without a transaction. fpGesamtprovision is
        /// stored as booked plus gross-profit plus revenue commission; for example, 10.00 + 5.00 +
        /// 2.50 stores 17.50.
        /// </summary>
        public void Save_Provision()
        {
            try
            {
                dbConn.UpdateValues(
                    "Vertreter",
                    "vertreterID = " + vertreterID,
                    new Parameter("fpGesamtprovision", gebuchteprovision + provisionAufRohgewinn + provisionAufUmsatz),
                    new Parameter("fpGebuchteprovision", gebuchteprovision),
                    new Parameter("fpProvisionAufRohgewinn", provisionAufRohgewinn),
                    new Parameter("fpProvisionAufUmsatz", provisionAufUmsatz));
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sums fpUmsatz weighted by the Anteil percentage over this vertreter's documents that are
        /// neither booked nor closed and have direct origin. For example, 200 at Anteil 50
        /// contributes 100. A SQL NULL from an empty set gives 0.00. Otherwise the sum is rounded
        /// to two decimals. The result is stored in the field and in the vertreter row at once.
        /// </summary>
        public decimal GesamtumsatzDirekt()
        {
            string value = dbConn.gettext("select SUM(fpUmsatz * Anteil / 100) from vertreterbelege where vertreterID =" + vertreterID + " and bVerbucht = 0 and bAbgeschlossen = 0 and eHerkunft = "+ ZuweisungsHerkunft.Direkt.ID);
            
            Gesamtumsatz_Direkt = value != null ? Math.Round(decimal.Parse(value), 2) : 0.00m;
            
            dbConn.UpdateValues(
                "Vertreter",
                "vertreterID = " + vertreterID,
                new Parameter("fpGesamtumsatz_Direkt", Gesamtumsatz_Direkt));

            return Gesamtumsatz_Direkt;
        }

        /// <summary>
        /// Same filter and weighting as GesamtumsatzDirekt, applied to fpRohgewinn, with the result
        /// stored in Rohgewinn_Direkt and its column.
        /// </summary>
        public decimal RohgewinnDirekt()
        {
            string value = dbConn.gettext("select SUM(fpRohgewinn * Anteil / 100) from vertreterbelege where vertreterID =" + vertreterID + " and bVerbucht = 0 and bAbgeschlossen = 0 and eHerkunft = " + ZuweisungsHerkunft.Direkt.ID);
            
            Rohgewinn_Direkt = value != null ? Math.Round(decimal.Parse(value), 2) : 0.00m;

            dbConn.UpdateValues(
                "Vertreter",
                "vertreterID = " + vertreterID,
                new Parameter("fpRohgewinn_Direkt", Rohgewinn_Direkt));

            return Rohgewinn_Direkt;
        }

        /// <summary>
        /// Returns the same unbooked, open, direct-origin documents that the two direct totals are
        /// computed from.
        /// </summary>
        public ZephirDataTable BelegeDirektzuweisung(DatabaseLibrary.ZephirDate dateBerechnenAb, DatabaseLibrary.ZephirDate dateBerechnenBis)
        {
            string sqlCmd = "select * from vertreterbelege where vertreterID =" + vertreterID + " and bVerbucht = 0 and bAbgeschlossen = 0 and eHerkunft = " + ZuweisungsHerkunft.Direkt.ID;

            return new ZephirDataTable(dbConn, sqlCmd);
        }
		
        /// <summary>
        /// Löscht den Vertreter aus der Datenbank
        /// </summary>
        public void Delete()
        {
            try
            {
                dbConn.BeginTransaction();

                //vertreterprovisionberechnungperiode löschen

                IList provisionberechnungsperiodeid = dbConn.getSingleColumn("select provisionberechnungperiodeID from vertreterprovision where provisionberechnungperiodeID is not Null and vertreterID = " + this.vertreterID);

                foreach (string loop in provisionberechnungsperiodeid)
                {
                    dbConn.nonquery("DELETE FROM vertreterprovisionberechnungperiode WHERE provisionberechnungperiodeID = " + int.Parse(loop));
                }

                //vertreterprovision löschen
                dbConn.nonquery("delete from vertreterprovision where vertreterID = " + this.vertreterID);
                //vertreterbelege löschen
                dbConn.nonquery("delete from vertreterbelege where vertreterID = " + this.vertreterID);
                //vertreterkonditionen löschen
                dbConn.nonquery("delete from vertreterkonditionen where vertreterID = " + this.vertreterID);

                //Vertreter löschen
                dbConn.nonquery("delete from vertreter where vertreterID = " + this.vertreterID);

                dbConn.Commit();

                this.deleted = true;
                this.modified = false;
            }
            catch (System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }
        /// <summary>
        /// A new object already has its row from the constructor, so rejecting it deletes that row.
        /// For existing objects only the modified flag is cleared, and in-memory values are not
        /// reloaded.
        /// </summary>
        public void Reject()
        {
            if (this.isnew) this.Delete();
            
            this.modified = false;
        }

        #endregion

        #region Statische Methoden

        /// <summary>
        /// IDs of vertreter whose stored bAktiv is 1, the flag written by Save.
        /// </summary>
        public static IList VertreterIDs
        {
            get
            {
                IList vertreterIDs = User.Current.Datenbankverbindung.getSingleColumn("SELECT vertreterID FROM vertreter WHERE bAktiv = 1");
                return vertreterIDs;
            }
        }

        /// <summary>
        /// Returns active vertreter joined to their open documents, so a vertreter appears once per
        /// open document and one without open documents does not appear.
        /// </summary>
        public static ZephirDataTable VertreterOhneBelege
        {
            get
            {
                ZephirDataTable vertreterDT = new ZephirDataTable(User.Current.Datenbankverbindung, "SELECT v.VertreterID, v.Nummer, v.aName FROM vertreter v JOIN vertreterbelege vb ON vb.VertreterID=v.VertreterID WHERE v.bAktiv=1 and vb.bAbgeschlossen=0");
                return vertreterDT;
            }
        }

        /// <summary>
        /// Open commission IDs across all vertreter, not only this one.
        /// </summary>
        public static IList VertreterProvisionenIDs
        {
            get
            {
                IList provisionsIDs = User.Current.Datenbankverbindung.getSingleColumn("SELECT vertreterprovisionID FROM vertreterprovision WHERE bAbgeschlossen = 0 ");
                return provisionsIDs;
            }
        }

        #endregion

        /// <summary>
        /// True when the date lies between the entry date and DateBerechnenBis, both bounds
        /// inclusive, with an unset bound treated as open. For example, entry on the 1st and
        /// BerechnenBis on the 31st accept the 31st. Unlike Aktiv, this check ignores the exit
        /// date.
        /// </summary>
        public bool PositionGültigFürVertreter(ZephirDate date)
        {
            return
                (
                    (DateEintritt == null || DateEintritt <= date)
                    &&
                    (DateBerechnenBis == null || DateBerechnenBis >= date)
                );
        }
        public override string ToString()
        {
            return Name;
        }
        #endregion
    }
}
