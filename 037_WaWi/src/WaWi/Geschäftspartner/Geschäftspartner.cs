/*
 * Represents one business partner row of the kunden table, customer or supplier, as an editable
 * object whose related records (address, credit rating, account, subsidies, bank data, contacts)
 * are loaded on demand and cached. A new partner is made by copying the default record (ID 1 for
 * Kunden, 2 otherwise), creating fresh sub-records, drawing a number and inserting the row, all in
 * one transaction; an existing partner is read by Load. Most property setters report the old and
 * new value to History before storing it, and Save writes every field back in one transaction,
 * which requires the edit mode held by the row locker. The static members query and delete kunden
 * rows directly through the current user's connection and pick the Kunden or Lieferant subclass
 * from the row's eTyp.
 */
namespace WaWi.Geschäftspartner
{
    using WindowsControlLibrary;
    using DatabaseLibrary;
    using DatabaseLibrary.Base;
    using DatabaseLibrary.JSON;
    using FiBuModul.Base;
    using FiBuModul.FiBuEinrichtung;
    using FiBuModul.Steuerschlüssel;
    using FiBuModul.Zahlungsbedingungen;
    using Logistik.Lieferbedingungen;
    using Logistik.Transportdienste;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using WaWi.Artikel.Lieferantenkatalog;
    using WaWi.Berichtsgenerator;
    using GeschäftspartnerModul;
    using WindowsControlLibrary.AnschriftControls;
    using WindowsControlLibrary.Änderungsverfolgung;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Base.Helper;
    using WindowsControlLibrary.Belege;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.BankenControls.KontenControls;
    using WindowsControlLibrary.BankenControls.KreditkartenControls;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Interfaces;
    using Fenvito.Personen;
    using WindowsControlLibrary.KategorienControls;
    using WindowsControlLibrary.LaufendeNummern;
    using WindowsControlLibrary.Misc;

    /// <summary>
    /// Abstract base of Kunden and Lieferant. Equality and hash code rest on ID alone, and every
    /// database access goes through the connection of User.Current, so a current user must exist
    /// before any instance is created or any static member is called.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(GeschäftspartnerModul.GeschäftspartnerConverter))]
    public abstract class Geschäftspartner : ILockableDatensatz, IDatensatz, IDatabaseRow, IPerson, IGeschäftspartner
    {
        /// <summary>
        /// IDs of the default customer and default supplier records. IsDefaultGeschäftspartner
        /// compares against the same two values, the static Delete refuses to remove them, and the
        /// new-record constructor copies its starting values from one of them.
        /// </summary>
        public const int DefaultKundenID = 1;
        public const int DefaultLieferantID = 2;
        private WindowsControlLibrary.Änderungsverfolgung.History history;
        private FiBuModul.Base.GeschäftspartnerStatus status;
        protected FiBuModul.Base.GeschäftspartnerTyp geschäftspartnerTyp;
        private FiBuModul.Base.LieferantenTyp lieferantenTyp;
        /// <summary>
        /// Created by CreateDataRowLocker. Editiermodus, LeaveEditmode and Save go through it, so
        /// it must be set before they are called. The new-record constructor and Load with
        /// InitDataRowLocker set it; Load(int) and Load(int, typ) alone do not.
        /// </summary>
        protected DataRowLocker rowLocker;
        private bool archiv;
        private bool auftragssperre;
        private bool deleted;
        private bool direktLieferung;
        private bool infoKreditlimit;
        /// <summary>
        /// True from the new-record constructor until the first successful Save; while it is set,
        /// Reject deletes the inserted row again.
        /// </summary>
        private bool isnew;
        private bool keinePreiseSpeichern;
        /// <summary>
        /// Set once KontaktLaden has run; after that the contact fields are served from memory for
        /// the rest of the instance's life, and later contacts are not seen.
        /// </summary>
        private bool kontaktGeladen;
        private bool leistungsempfängerDrucken;
        private bool liefersperre;
        private bool liefersperreLimit;
        private bool mahnsperre;
        private bool modified;
        private bool nurKomplettLieferung;
        private bool qStGewinnBefreit;
        private bool qStGwStBefreit;
        private bool qStMwStBefreit;
        private bool zeilenumbruch;
        private int anschriftID;
        private int bankverbindungenID;
        private int betreuerid;
        private int boniID;
        private int datevnr;
        private int id;
        private int kostenstelleID;
        private int kostentraegerID;
        /// <summary>
        /// Assigned only in the constructor that inserts a new record; instances loaded by ID keep
        /// null here.
        /// </summary>
        public readonly FiBuParameter fibuParameter;
        private ZephirDate kontaktDate;
        private DB_Connection dbConn;
        private Anschrift anschrift;
        private Bonitaet bonitaet;
        private PersonKonto personKonto;
        private KundenZuschüsse zuschüsse;
        private Steuerschlüssel stSchl;
        private Transportart transportart;
        private Bankverbindungen bankverbindungen;
        private Zahlungsbedingung zahlungsbedingung;
        private WaWi.Geschäftspartner.Ansprechpartner.AnsprechpartnerCollection ansprechpartnerList;
        private string abc = "";
        private string angebotsfrist = "";
        private string auftragsbestätigungsfrist = "";
        private ZahlungsArt zahlungsArt;
        private string eigenenummer = "";
        private string email = "";
        private string fakturanotizen = "";
        private string fax = "";
        private string faxvorw = "";
        private string firmbez1 = "";
        private string firmbez2 = "";
        private string firmbez3 = "";
        private Steuerregelung steuerregelung;
        private SteuerzahlerTyp steuerzahlerTyp;
        private UmsatzsteuerIDArt uStIDArt;
        private RechnungsSchnelldruck rechnungsschnelldruckart;
        private string lieferzeit = "";
        private string matchcode = "";
        private string mobil = "";
        private string mobilvorw = "";
        private string notizen = "";
        private GeschäftspartnerImage image;
        private ZJson jsonversandinfo;
        private ZJson jsonversicherung;
        /// <summary>
        /// Both contact ZJson values are built for the current user's language when the instance is
        /// created, before any constructor body runs.
        /// </summary>
        private ZJson kontaktart = new ZJson(User.Current.ISO639_2B);
        private ZJson letztekontaktart = new ZJson(User.Current.ISO639_2B);
        private Kontaktdaten kontaktdaten;
        private MwStBerechungsart mwStBerechungsart;
        private SteuerNrArt steuerNrArt;
        private KategorienListe kategorienListe;
        private Kreditkarten kreditkarten;
        private int KreditkartenID = -1;
        private int kontoID = -1;
        private SepaMandate sepamandat;
        private Lieferbedingung lieferbedingung;
        private int lieferbedingungID = -1;
        private LetzteWerte letzteWerte;
        private int liefersperreabmahnstufe;
        /// <summary>
        /// Number drawn from the number range in the new-record constructor. It is null for
        /// partners that were loaded, so only Save on a freshly created partner writes the number
        /// back to the range.
        /// </summary>
        private FreieLaufendeNummer KundenNummer;
        private int lieferungAnID;
        private Geschäftspartner lieferungAn;
        private ZephirDate letzteKontakte;
        private int mahnRhyt;
        private int mahnStufeID;
        private ZephirDate mahnungDate;
        private int mTag1;
        private int mTag2;
        private int mTag3;
        private int nummer;
        private int preisliste;
        private int stSchlID;
        public string UST = "";
        private int transArtID;
        private int tourID = -1;
        private ZephirDate zahlungDate;
        private int zahlungsbedingungID = 1;
        private int zahlungAnID;
        private Geschäftspartner zahlungAn;
        private int verkaufsgebietID;
        private int waehrungID;
        /// <summary>
        /// Static hand-over slot: CreateGeschäftspartner(typ, text) stores the text here and the
        /// new-record constructor passes it to History.LogCreation and resets it to null. Being
        /// static, it is shared by every instance in the process, so the store and the construction
        /// have to follow each other with no other creation in between.
        /// </summary>
        private static string wert;
        private int zuschussID = -1;
        private string steuernummer = "0";
        private string telefon = "";
        private string telefonvorw = "";
        private string vdadateiprefix = "";
        private string vdatransferordner = "";
        private string web = "";

        /// <summary>
        /// Runs the new-record constructor with type Kein, so it inserts a new kunden row unless
        /// CheckDemoConstraints stops it first.
        /// </summary>
        protected Geschäftspartner() : this(FiBuModul.Base.GeschäftspartnerTyp.Kein)
        {
        }

        /// <summary>
        /// Loads the existing row with that ID. The type passed on is null, so the query has no
        /// eTyp filter; the row locker is built from the row's VersionHash.
        /// </summary>
        protected Geschäftspartner(int ID) : this(ID, null)
        {
        }

        /// <summary>
        /// Loads a second instance of GP's row by its ID and then records a creation entry in the
        /// History of that new instance.
        /// </summary>
        protected Geschäftspartner(Geschäftspartner GP) : this(GP.ID)
        {
            this.History.LogCreation();
        }

        /// <summary>
        /// Creates and inserts a new partner. If CheckDemoConstraints returns true the constructor
        /// returns at once, leaving every field at its initialiser, including a null connection,
        /// row locker and image.
        /// </summary>
        protected Geschäftspartner(FiBuModul.Base.GeschäftspartnerTyp GeschäftspartnerTyp)
        {
            if (GeschäftspartnerFormular.CheckDemoConstraints(GeschäftspartnerTyp))
            {
                return;
            }

            this.dbConn = User.Current.Datenbankverbindung;
            try
            {
                // Every write from here to Commit shares one transaction; any exception below
                // rolls all of them back before it is passed on.
                this.dbConn.BeginTransaction();
                this.fibuParameter = FiBuParameter.GetFibuParameter(User.Current);
                // The creation entry is logged with the text left in the static wert, which is
                // then cleared so that the next new partner does not reuse it.
                this.History.LogCreation(new ZJson(User.Current.ISO639_2B, wert));
                wert = null;
                // Copies the default customer (ID 1) or, for any class that is not Kunden, the
                // record with ID 2, so the new partner starts with that record's settings. Load
                // switches History on again at its end, which is why the next line turns it off
                // while the fields below are reset.
                this.Load((this is Kunden) ? 1 : 2, GeschäftspartnerTyp);
                this.History.Enabled = false;

                this.jsonversandinfo = new ZJson(User.Current.ISO639_2B);
                this.jsonversicherung = new ZJson(User.Current.ISO639_2B);

                // The assignments below overwrite values copied from the default record: the
                // currency, the type read from that row, the company names, the sub-record IDs,
                // the reminder level and the VDA settings.
                this.WaehrungID = User.Current.Mandant.WährungID;
                this.geschäftspartnerTyp = GeschäftspartnerTyp;
                this.FirmBez1 = "";
                this.FirmBez2 = "";
                this.FirmBez3 = "";
                this.kontoID = -1;
                this.zuschussID = -1;
                this.bankverbindungenID = 0;
                this.KreditkartenID = -1;
                this.mahnStufeID = 0;
                this.VdaDateiPrefix = "";
                this.VdaTransferOrdner = "";

                // Fresh sub-records replace those the default record referred to. The account is a
                // customer or supplier account according to the type and its ID is kept in
                // kontoID; the subsidy record is saved at once so that its ID exists for the
                // insert below.
                this.anschrift = new Anschrift();
                this.bonitaet = new Bonitaet(this.geschäftspartnerTyp);
                this.personKonto = new PersonKonto((this.geschäftspartnerTyp == FiBuModul.Base.GeschäftspartnerTyp.Kunde) ? KontoArt.Kunde : KontoArt.Lieferant);
                this.kontoID = this.personKonto.ID;
                this.zuschüsse = new KundenZuschüsse();
                this.zuschüsse.Save();
                this.zuschussID = this.zuschüsse.ID;

                string Kundensystem = (this.geschäftspartnerTyp == FiBuModul.Base.GeschäftspartnerTyp.Kunde)
                        ? "Kunde"
                        : "Lieferant";

                // The number is drawn within kunden.Nummer under the condition eTyp equal to this
                // type's ID, using the number system named "Kunde" or "Lieferant".
                this.KundenNummer = new FreieLaufendeNummer(Kundensystem, "kunden", "Nummer", "eTyp=" + this.Typ.ID.ToString());
                this.nummer = (int)this.KundenNummer.Nummer;

                // Inserts only type, status, address, credit rating, subsidy and number; kontoID
                // and every other field reach the row on the first Save. The returned key becomes
                // the partner's ID, which the row locker and the image below need.
                this.id = this.dbConn.InsertValues_ID(
                    "Kunden",
                    new Parameter("eTyp", Typ),
                    new Parameter("eStatus", Status),
                    new Parameter("AnschriftID", Anschrift.AnschriftID),
                    new Parameter("BoniID", Bonitaet.BonitaetID),
                    new Parameter("kundenzuschussID", this.zuschussID),
                    new Parameter("nummer", this.KundenNummer.Nummer)
                );

                // This locker is created without a VersionHash, unlike the one Load creates for
                // existing rows.
                this.rowLocker = this.CreateDataRowLocker();
                this.image = new GeschäftspartnerImage(this.ID);

                // History is switched on before Commit and isnew is set after it, so a failed
                // commit leaves isnew false.
                this.History.Enabled = true;
                this.dbConn.Commit();
                this.isnew = true;
            }
            catch (ZephirDuplicateEntryException)
            {
                this.dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten"));
            }
            catch (Exception Ex)
            {
                this.dbConn.Rollback();
                throw Ex;
            }
        }

        /// <summary>
        /// Loads the existing row with the given ID, restricted to the given type when it is not
        /// null, and creates the row locker from the row's VersionHash.
        /// </summary>
        protected Geschäftspartner(int ID, FiBuModul.Base.GeschäftspartnerTyp GeschäftspartnerTyp)
        {
            this.geschäftspartnerTyp = GeschäftspartnerTyp;
            this.dbConn = User.Current.Datenbankverbindung;
            this.id = ID;
            this.Load(ID, true, this.geschäftspartnerTyp);
        }

        /// <summary>
        /// Supplied by the subclass. It selects the number range, KontoArt and category type,
        /// whereas the geschäftspartnerTyp field holds the type read from the row.
        /// </summary>
        public abstract FiBuModul.Base.GeschäftspartnerTyp Typ { get; }

        /// <summary>
        /// Implemented by the subclass. Delete and the factories call it and ignore the result;
        /// Save afterwards checks Editiermodus itself.
        /// </summary>
        public abstract bool QueryEditmode();

        public ZephirDate LetzteKontakte
        {
            get => this.letzteKontakte;
            set => this.letzteKontakte = value;
        }

        public ZJson Letztekontaktart
        {
            get => this.letztekontaktart;
            set => this.letztekontaktart = value;
        }

        public SepaMandate Sepamandat
        {
            get => this.sepamandat;
            set => this.sepamandat = value;
        }

        /// <summary>
        /// Created on first access, so setters used during construction already report into it; its
        /// Enabled flag is what keeps Load from logging the values it reads.
        /// </summary>
        public History History
        {
            get
            {
                if (this.history == null)
                {
                    this.history = new GeschäftspartnerHistory(this);
                }
                return this.history;
            }
        }

        /// <summary>
        /// Re-queries the contact persons whenever the cached list is null or empty, so a partner
        /// without contact persons runs the query on every access. ResetAnsprechpartner forces a
        /// reload.
        /// </summary>
        public WaWi.Geschäftspartner.Ansprechpartner.AnsprechpartnerCollection Ansprechpartner
        {
            get
            {
                if ((this.ansprechpartnerList == null) || (this.ansprechpartnerList.Count == 0))
                {
                    IList ListSingleColumn = this.dbConn.getSingleColumn_Raw("SELECT AnspID FROM ansprechpartner WHERE KundenID=" + this.ID.ToString());
                    this.ansprechpartnerList = new WaWi.Geschäftspartner.Ansprechpartner.AnsprechpartnerCollection(this, ListSingleColumn);
                }
                return this.ansprechpartnerList;
            }
        }

        public Kontaktdaten Kontaktdaten
        {
            get
            {
                if (this.kontaktdaten == null)
                {
                    this.kontaktdaten = new GeschäftspartnerKontaktdaten(this);
                }
                return this.kontaktdaten;
            }
        }

        /// <summary>
        /// Built once from the KreditkartenID read by Load; Save and Delete both go through this
        /// getter and so act on the same cached object.
        /// </summary>
        public Kreditkarten Kreditkarten
        {
            get
            {
                if (this.kreditkarten == null)
                {
                    this.kreditkarten = new Kreditkarten(this.dbConn, this.KreditkartenID);
                }
                return this.kreditkarten;
            }
        }

        /// <summary>
        /// Loaded on first access and cached; documents created later are not reflected in this
        /// instance.
        /// </summary>
        public LetzteWerte LetzteWerte
        {
            get
            {
                if (this.letzteWerte == null)
                {
                    this.letzteWerte = this.LetzteBelegeWerteLaden();
                }
                return this.letzteWerte;
            }
        }

        public FiBuModul.Base.GeschäftspartnerStatus Status
        {
            get => this.status;

            set
            {
                // History receives the old and the new value before the field changes; the setters
                // below that log follow the same order.
                this.History.OnUpdateValue(Sprachtools.Translate("Status"), this.status, value);
                this.status = value;
            }
        }

        public LieferantenTyp LieferantenTyp
        {
            get => this.lieferantenTyp;
            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("LieferantentTyp"), this.lieferantenTyp, value);
                this.lieferantenTyp = value;
            }
        }
         
        /// <summary>
        /// Loaded by boniID on first access. The new-record constructor sets the field directly,
        /// and Save writes BonitaetID from this object rather than the boniID field.
        /// </summary>
        public Bonitaet Bonitaet
        {
            get
            {
                if (this.bonitaet == null)
                {
                    this.bonitaet = new Bonitaet(this.boniID);
                }
                return this.bonitaet;
            }
        }

        public MwStBerechungsart MwStBerechungsart
        {
            get => this.mwStBerechungsart;
            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("MwSt Berechungsart"), this.mwStBerechungsart, value);
                this.mwStBerechungsart = value;
            }
        }

        /// <summary>
        /// The getter loads by transArtID only while no object is cached and the ID is valid. The
        /// setter stores the ID first via GetNullSafeID, then logs against the cached field, which
        /// is still null if the getter was never read, and finally caches the new object.
        /// </summary>
        public Transportart Transportart
        {
            get
            {
                if ((this.transportart == null) && DatensatzToolkit.IsValidID(this.transArtID))
                {
                    this.transportart = Transportart.GetByID(this.transArtID);
                }
                return this.transportart;
            }
            set
            {
                this.transArtID = DatensatzToolkit.GetNullSafeID(value);
                this.History.OnUpdateValue(Sprachtools.Translate("Transportart"), this.transportart, value);
                this.transportart = value;
            }
        }

        /// <summary>
        /// Same lazy pattern as Transportart, loading with the current user; Save passes this
        /// object itself as the ZBedID parameter.
        /// </summary>
        public Zahlungsbedingung Zahlungsbedingung
        {
            get
            {
                if ((this.zahlungsbedingung == null) && DatensatzToolkit.IsValidID(this.zahlungsbedingungID))
                {
                    this.zahlungsbedingung = new Zahlungsbedingung(User.Current, this.zahlungsbedingungID);
                }
                return this.zahlungsbedingung;
            }
            set
            {
                this.zahlungsbedingungID = DatensatzToolkit.GetNullSafeID(value);
                this.History.OnUpdateValue(Sprachtools.Translate("Zahlungsbedingung"), this.zahlungsbedingung, value);
                this.zahlungsbedingung = value;
            }
        }

        /// <summary>
        /// Same lazy pattern, loading with the current user; Save writes lieferbedingungID rather
        /// than the object.
        /// </summary>
        public Lieferbedingung Lieferbedingung
        {
            get
            {
                if ((this.lieferbedingung == null) && DatensatzToolkit.IsValidID(this.lieferbedingungID))
                {
                    this.lieferbedingung = new Lieferbedingung(User.Current, this.lieferbedingungID);
                }
                return this.lieferbedingung;
            }
            set
            {
                this.lieferbedingungID = DatensatzToolkit.GetNullSafeID(value);
                this.History.OnUpdateValue(Sprachtools.Translate("Lieferbedingung"), this.lieferbedingung, value);
                this.lieferbedingung = value;
            }
        }

        public ZahlungsArt ZahlungsArt
        {
            get => this.zahlungsArt;
            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Zahlungsart"), this.zahlungsArt, value);
                this.zahlungsArt = value;
            }
        }

        public Steuerregelung Steuerregelung
        {
            get => this.steuerregelung;
            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Steuerregelung"), this.steuerregelung, value);
                this.steuerregelung = value;
            }
        }

        public SteuerzahlerTyp SteuerzahlerTyp
        {
            get => this.steuerzahlerTyp;
            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Steuerzahlertyp"), this.steuerzahlerTyp, value);
                this.steuerzahlerTyp = value;
            }
        }

        public UmsatzsteuerIDArt UStIDArt
        {
            get => this.uStIDArt;
            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Art der UmsatzsteuerID"), this.uStIDArt, value);
                this.uStIDArt = value;
            }
        }

        public SteuerNrArt SteuerNrArt
        {
            get => this.steuerNrArt;
            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Art der Steuernummer"), this.steuerNrArt, value);
                this.steuerNrArt = value;
            }
        }

        public RechnungsSchnelldruck Rechnungsschnelldruckart
        {
            get => this.rechnungsschnelldruckart;
            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Rechnungsdruckart"), this.rechnungsschnelldruckart, value);
                this.rechnungsschnelldruckart = value;
            }
        }

        /// <summary>
        /// Loaded with bankverbindungenID on first access; Save writes this object's ID back to
        /// BankverbindungenID.
        /// </summary>
        public Bankverbindungen Bankverbindungen
        {
            get
            {
                if (this.bankverbindungen == null)
                {
                    this.bankverbindungen = new Bankverbindungen(User.Current, this.bankverbindungenID);
                }

                return this.bankverbindungen;
            }
        }

        /// <summary>
        /// With a valid anschriftID the address is loaded and tied to this History, so address
        /// changes are logged with the partner. Otherwise a new address is created and, for a
        /// partner with a valid ID, its ID is written to the row at once; that update runs with
        /// exceptions enabled and any exception is discarded, so the partner keeps the new address
        /// object either way.
        /// </summary>
        public Anschrift Anschrift
        {
            get
            {
                if (this.anschrift == null)
                {
                    if (DatensatzToolkit.IsValidID(this.anschriftID))
                    {
                        this.anschrift = new Anschrift(this.anschriftID, this.History);
                    }
                    else
                    {
                        this.anschrift = new Anschrift();

                        if (DatensatzToolkit.IsValidID(this.id))
                        {
                            dbConn.EnableExceptions();
                            try
                            {
                                dbConn.UpdateValues("kunden", "KundenID=" + this.id.ToString(), new Parameter("AnschriftID", this.anschrift.ID));
                            }
                            catch
                            {

                            }
                        }
                    }
                }
                return this.anschrift;
            }
        }

        /// <summary>
        /// Follows Typ from the subclass, while the PersonKonto getter below chooses the account
        /// type from the geschäftspartnerTyp field.
        /// </summary>
        public FiBuModul.Base.KontoArt KontoArt =>
            ((this.Typ == FiBuModul.Base.GeschäftspartnerTyp.Kunde)
           ? KontoArt.Kunde
           : KontoArt.Lieferant);

        /// <summary>
        /// Assignments live in kundenkategorienzuordnung keyed by KundenID; customer or supplier
        /// categories are chosen by Typ, and changes are logged through this partner's History.
        /// </summary>
        public KategorienListe KategorienListe
        {
            get
            {
                if (this.kategorienListe == null)
                {
                    this.kategorienListe = new KategorienListe(User.Current, this.ID, "kundenkategorienzuordnung", "KundenID", (this.Typ == FiBuModul.Base.GeschäftspartnerTyp.Kunde) ? KategorienTyp.KundenKategorien : KategorienTyp.LieferantenKategorien, this.History);
                }
                return this.kategorienListe;
            }
        }

        /// <summary>
        /// Without a valid kontoID a new account is created with the partner number as account
        /// number, and its ID is written to the row immediately, outside Save. All balance and
        /// turnover properties below read through this getter, so reading any of them can create
        /// the account.
        /// </summary>
        public PersonKonto PersonKonto
        {
            get
            {
                if (this.personKonto == null)
                {
                    if (DatensatzToolkit.IsValidID(this.kontoID))
                    {
                        this.personKonto = new PersonKonto(this.kontoID);
                    }
                    else
                    {
                        this.personKonto = new PersonKonto((this.geschäftspartnerTyp == FiBuModul.Base.GeschäftspartnerTyp.Kunde) ? KontoArt.Kunde : KontoArt.Lieferant);

                        this.personKonto.KontoNr = this.nummer;
                        this.kontoID = this.personKonto.ID;

                        this.dbConn.UpdateValues("kunden", "KundenID=" + this.id.ToString(), new Parameter("KontoID", DB_Connection.NullsafeInt(this.kontoID)));
                    }
                }
                return this.personKonto;
            }
        }

        /// <summary>
        /// Loaded by stSchlID once. The setter stores object and ID and, unlike the other reference
        /// setters, writes no History entry.
        /// </summary>
        public Steuerschlüssel Steuerschlüssel
        {
            get
            {
                if (DatensatzToolkit.IsValidID(this.stSchlID) && (this.stSchl == null))
                {
                    this.stSchl = new Steuerschlüssel(User.Current, this.stSchlID);
                    return this.stSchl;
                }
                return this.stSchl;
            }
            set
            {
                this.stSchl = value;
                this.stSchlID = DatensatzToolkit.GetNullSafeID(value);
            }
        }

        /// <summary>
        /// Same create-on-demand pattern as PersonKonto: a missing subsidy record is created, saved
        /// and linked to the row at once.
        /// </summary>
        public KundenZuschüsse Zuschüsse
        {
            get
            {
                if (this.zuschüsse == null)
                {
                    if (DatensatzToolkit.IsValidID(this.zuschussID))
                    {
                        this.zuschüsse = new KundenZuschüsse(this.zuschussID);
                    }
                    else
                    {
                        this.zuschüsse = new KundenZuschüsse();
                        this.zuschüsse.Save();
                        this.zuschussID = this.zuschüsse.ID;
                        this.dbConn.UpdateValues("kunden", "KundenID=" + this.ID.ToString(), new Parameter("kundenzuschussID", this.zuschussID));
                    }
                    return this.zuschüsse;
                }
                return this.zuschüsse;
            }
        }

        private List<KundenKondition> kundenkonditionen;

        /// <summary>
        /// Loaded once; the second argument is true when the row's type has the supplier type's ID.
        /// </summary>
        public List<KundenKondition> Kundenkonditionen
        {
            get
            {
                if(this.kundenkonditionen == null)
                {
                    this.kundenkonditionen = KundenKondition.KundenkonditionenLaden(this.ID, this.geschäftspartnerTyp.ID == FiBuModul.Base.GeschäftspartnerTyp.Lieferant.ID);

                }
                return this.kundenkonditionen;
            }
        }


        /// <summary>
        /// Another partner, loaded through CreateGeschäftspartner(int) on first access; for an ID
        /// without a row that factory yields a Kunden built with ID -1. ZahlungAn below works the
        /// same way.
        /// </summary>
        public Geschäftspartner LieferungAn
        {
            get
            {
                if ((this.lieferungAn == null) && DatensatzToolkit.IsValidID(this.lieferungAnID))
                {
                    this.lieferungAn = CreateGeschäftspartner(this.lieferungAnID);
                }

                return this.lieferungAn;
            }
            set
            {
                this.lieferungAnID = DatensatzToolkit.GetNullSafeID(value);
                this.History.OnUpdateValue(Sprachtools.Translate("Lieferung an"), this.lieferungAn, value);
                this.lieferungAn = value;
            }
        }

        public Geschäftspartner ZahlungAn
        {
            get
            {
                if ((this.zahlungAn == null) && DatensatzToolkit.IsValidID(this.zahlungAnID))
                {
                    this.zahlungAn = CreateGeschäftspartner(this.zahlungAnID);
                }
                return this.zahlungAn;
            }
            set
            {
                this.zahlungAnID = DatensatzToolkit.GetNullSafeID(value);
                this.History.OnUpdateValue(Sprachtools.Translate("Zahlung an"), this.zahlungAn, value);
                this.zahlungAn = value;
            }
        }

        /// <summary>
        /// Reading runs KontaktLaden, which loads only once per instance; a value set before the
        /// first read is replaced by that load.
        /// </summary>
        public ZephirDate KontaktDate
        {
            get
            {
                this.KontaktLaden();
                return this.kontaktDate;
            }
            set => this.kontaktDate = value;
        }

        public ZephirDate DatumLtzUmsatz => this.PersonKonto.DatumLtzUmsatz;

        public ZephirDate MahnungDate
        {
            get => this.mahnungDate;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Datum letzte Mahnung"), this.mahnungDate, value);
                this.mahnungDate = value;
            }
        }


        /// <summary>
        /// Queried while the field is null, so if no payment is found the query runs again on every
        /// read.
        /// </summary>
        public ZephirDate ZahlungDate
        {
            get
            {
                if (this.zahlungDate == null)
                {
                    this.LetzteZahlungWerteLaden();
                }
                return this.zahlungDate;
            }
        }

        /// <summary>
        /// Reads and writes the image object set by Load or the new-record constructor; the new
        /// bytes are stored there and saved by Save.
        /// </summary>
        public byte[] ImageData
        {
            get => this.image.ImageData;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Bild"), this.image.ImageData, value);
                this.image.ImageData = value;
            }
        }

        /// <summary>
        /// A new list on each read, in the order qStGewinnBefreit, qStMwStBefreit, qStGwStBefreit;
        /// changing the list does not change the partner.
        /// </summary>
        public List<bool> QStBefreiungsliste =>
            (new List<bool> { qStGewinnBefreit, qStMwStBefreit, qStGwStBefreit });

        public bool Archiv
        {
            get => this.archiv;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Archiv"), this.archiv, value);
                this.archiv = value;
            }
        }

        public bool Auftragssperre
        {
            get => this.auftragssperre;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Auftragssperre"), this.auftragssperre, value);
                this.auftragssperre = value;
            }
        }

        public bool Deleted => this.deleted;

        public bool DirektLieferung
        {
            get => this.direktLieferung;
            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Direktlieferung"), this.direktLieferung, value);
                this.direktLieferung = value;
            }
        }

        /// <summary>
        /// Delegates to rowLocker, so it needs a locker from the new-record constructor or from
        /// Load with InitDataRowLocker.
        /// </summary>
        public bool Editiermodus => this.rowLocker.Editiermodus;

        /// <summary>
        /// Neither loaded nor saved in this class; the value lives only in memory.
        /// </summary>
        public bool InfoKreditlimit { get => this.infoKreditlimit; set => this.infoKreditlimit = value; }

        public bool IsNew => this.isnew;

        public bool KeinePreiseSpeichern
        {
            get => this.keinePreiseSpeichern;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Keine Preise speichern"), this.keinePreiseSpeichern, value);
                this.keinePreiseSpeichern = value;
            }
        }

        public bool LeistungsempfängerDrucken
        {
            get => this.leistungsempfängerDrucken;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Leistungsempfänger drucken"), this.leistungsempfängerDrucken, value);
                this.leistungsempfängerDrucken = value;
            }
        }

        public bool Liefersperre
        {
            get => this.liefersperre;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Liefersperre"), this.liefersperre, value);
                this.liefersperre = value;
            }
        }

        public bool LiefersperreLimit
        {
            get => this.liefersperreLimit;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Liefersperrelimit"), this.liefersperreLimit, value);
                this.liefersperreLimit = value;
            }
        }

        public bool Mahnsperre
        {
            get => this.mahnsperre;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Mahnsperre"), this.mahnsperre, value);
                this.mahnsperre = value;
            }
        }

        public bool Modified => this.modified;

        public bool NurKomplettLieferung
        {
            get => this.nurKomplettLieferung;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Nur Komplettlieferung"), this.nurKomplettLieferung, value);
                this.nurKomplettLieferung = value;
            }
        }

        public bool QStGewinnBefreit
        {
            get => this.qStGewinnBefreit;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Befreiung Quellensteuer Gewinn"), this.qStGewinnBefreit, value);
                this.qStGewinnBefreit = value;
            }
        }

        public bool QStGwStBefreit
        {
            get => this.qStGwStBefreit;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Befreiung Quellensteuer Gewerbe"), this.qStGwStBefreit, value);
                this.qStGwStBefreit = value;
            }
        }

        public bool QStMwStBefreit
        {
            get => this.qStMwStBefreit;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Befreiung Quellensteuer Mehrwertsteuer"), this.qStMwStBefreit, value);
                this.qStMwStBefreit = value;
            }
        }

        public bool VDA4913_Zeilenumbruch
        {
            get => this.zeilenumbruch;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("VDA4913 Zeilenumruch"), this.zeilenumbruch, value);
                this.zeilenumbruch = value;
            }
        }

        /// <summary>
        /// These figures come from PersonKonto and so may create an account on first read.
        /// </summary>
        public decimal LtzUmsatz => this.PersonKonto.LtzUmsatz;

        public decimal OffenePosten => this.PersonKonto.OffenePosten;

        public decimal Saldo2VorJahr => this.PersonKonto.Saldo2VorJahr;

        /// <summary>
        /// Takes the account's SaldoAktuell and removes the following period's net credit:
        /// SaldoAktuell 120, UmsatzHabenFolgePeriode 20 and UmsatzSollFolgePeriode 5 give 120 - (20
        /// - 5) = 105.
        /// </summary>
        public decimal SaldoAktPeriode => (this.PersonKonto.SaldoAktuell - (this.PersonKonto.UmsatzHabenFolgePeriode - this.PersonKonto.UmsatzSollFolgePeriode));

        /// <summary>
        /// Carry-forward plus credit minus debit for the year: Vortrag 100, UmsatzHabenJahr 50 and
        /// UmsatzSollJahr 30 give 100 + (50 - 30) = 120. SaldoVorJahr below uses the same formula
        /// with the prior-year figures.
        /// </summary>
        public decimal SaldoAktuell => (this.PersonKonto.Vortrag + (this.PersonKonto.UmsatzHabenJahr - this.PersonKonto.UmsatzSollJahr));

        public decimal SaldoVorJahr => (this.PersonKonto.VortragVorJahr + (this.PersonKonto.UmsatzHabenVorJahr - this.PersonKonto.UmsatzSollVorJahr));

        public decimal UmsatzHabenAktPeriode => this.PersonKonto.UmsatzHabenAktPeriode;

        public decimal UmsatzHabenFolgePeriode => this.PersonKonto.UmsatzHabenFolgePeriode;

        public decimal UmsatzHabenGesamt => this.PersonKonto.UmsatzHabenGesamt;

        public decimal UmsatzHabenJahr => this.PersonKonto.UmsatzHabenJahr;

        public decimal UmsatzHabenLMVorJahr => this.PersonKonto.UmsatzHabenLMVorJahr;

        public decimal UmsatzHabenVorJahr => this.PersonKonto.UmsatzHabenVorJahr;

        public decimal UmsatzHabenVorPeriode => this.PersonKonto.UmsatzHabenVorPeriode;

        public decimal UmsatzSollAktPeriode => this.PersonKonto.UmsatzSollAktPeriode;

        public decimal UmsatzSollFolgePeriode => this.PersonKonto.UmsatzSollFolgePeriode;

        public decimal UmsatzSollGesamt => this.PersonKonto.UmsatzSollGesamt;

        public decimal UmsatzSollJahr => this.PersonKonto.UmsatzSollJahr;

        public decimal UmsatzSollLMVorJahr => this.PersonKonto.UmsatzSollLMVorJahr;

        public decimal UmsatzSollVorJahr => this.PersonKonto.UmsatzSollVorJahr;

        public decimal UmsatzSollVorPeriode => this.PersonKonto.UmsatzSollVorPeriode;

        public decimal Vortrag => this.PersonKonto.Vortrag;

        public decimal Vortrag2VorJahr => this.PersonKonto.Vortrag2VorJahr;

        public decimal VortragVorJahr => this.PersonKonto.VortragVorJahr;

        /// <summary>
        /// Converts the stored text, such as "2W", to days with IntCharToDays; text it cannot read
        /// gives -1. The other ...Tage properties work the same way.
        /// </summary>
        public int AngebotsfristTage => IntCharToDays(this.Angebotsfrist);

        public int AnschriftID => this.anschriftID;

        public int AuftragsbestätigungsfristTage => IntCharToDays(this.Auftragsbestätigungsfrist);

        /// <summary>
        /// This and the other plain ID properties (cost centre, cost unit, tour, sales area,
        /// currency) change without a History entry.
        /// </summary>
        public int BetreuerID { get => this.betreuerid; set => this.betreuerid = value; }

        public int DatevNr
        {
            get => this.datevnr;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("DatevNr"), this.datevnr, value);
                this.datevnr = value;
            }
        }

        public int ID => this.id;

        public int KontoID => this.PersonKonto.ID;

        public int KontoNr => this.PersonKonto.KontoNr;

        public int KostenStelleID { get => this.kostenstelleID; set => this.kostenstelleID = value; }

        public int KostenTraegerID { get => this.kostentraegerID; set => this.kostentraegerID = value; }

        public int LieferbedingungID { get => this.lieferbedingungID; set => this.lieferbedingungID = value; }

        public int LieferfristTage => IntCharToDays(this.Lieferzeit);

        public int LiefersperreAbMahnstufe
        {
            get => this.liefersperreabmahnstufe;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Liefersperre ab Mahnstufe"), this.liefersperreabmahnstufe, value);
                this.liefersperreabmahnstufe = value;
            }
        }

        public int MahnRhyt
        {
            get => this.mahnRhyt;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Mahnrhythmus"), this.mahnRhyt, value);
                this.mahnRhyt = value;
            }
        }

        public int MahnStufeID
        {
            get => this.mahnStufeID;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Mahnstufe"), this.mahnStufeID, value);
                this.mahnStufeID = value;
            }
        }

        public int MTag1
        {
            get => this.mTag1;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Kulanztage 1. Mahnung"), this.mTag1, value);
                this.mTag1 = value;
            }
        }

        public int MTag2
        {
            get => this.mTag2;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Kulanztage 2. Mahnung"), this.mTag2, value);
                this.mTag2 = value;
            }
        }

        public int MTag3
        {
            get => this.mTag3;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Kulanztage 3. Mahnung"), this.mTag3, value);
                this.mTag3 = value;
            }
        }

        public int Nummer
        {
            get => this.nummer;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Nummer"), this.nummer, value);
                this.nummer = value;
            }
        }

        public int Preisliste
        {
            get => this.preisliste;

            set
            {
                // Logs only on an actual change, and the logged value is one above the stored one:
                // changing to 2 logs 3.
                if (this.preisliste != value)
                {
                    this.History.LogUpdate(Sprachtools.Translate("Preisliste"),
                                           (value + 1));
                }
                this.preisliste = value;
            }
        }

        public int TourID { get => this.tourID; set => this.tourID = value; }

        public int VerkaufsGebietID { get => this.verkaufsgebietID; set => this.verkaufsgebietID = value; }

        public int WaehrungID { get => this.waehrungID; set => this.waehrungID = value; }

        public string ABC
        {
            get => this.abc;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("ABC"), this.abc, value);
                this.abc = value;
            }
        }

        public string Angebotsfrist
        {
            get => this.angebotsfrist;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Angebotsfrist"), this.angebotsfrist, value);
                this.angebotsfrist = value;
            }
        }

        public string Auftragsbestätigungsfrist
        {
            get => this.auftragsbestätigungsfrist;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Auftragsbestätigungsfrist"), this.auftragsbestätigungsfrist, value);
                this.auftragsbestätigungsfrist = value;
            }
        }

        public string BuchungsText => this.PersonKonto.BuchungsText;

        public string EigeneNummer
        {
            get => this.eigenenummer;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Eigene Nummer bei Geschäftspartner"), this.eigenenummer, value);
                this.eigenenummer = value;
            }
        }

        public string Email
        {
            get => this.email;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("E-Mail"), this.email, value);
                this.email = value;
            }
        }

        public string FakturaNotizen
        {
            get => this.fakturanotizen;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Fakturanotizen"), this.fakturanotizen, value);
                this.fakturanotizen = value;
            }
        }

        public string Fax
        {
            get => this.fax;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Fax"), this.fax, value);
                this.fax = value;
            }
        }

        public string FaxVorw
        {
            get => this.faxvorw;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Faxvorwahl"), this.faxvorw, value);
                this.faxvorw = value;
            }
        }

        public string FirmBez1
        {
            get => this.firmbez1;
            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Firmenbezeichnung 1"), this.firmbez1, value);
                this.firmbez1 = value;
            }
        }

        public string FirmBez2
        {
            get => this.firmbez2;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Firmenbezeichnung 2"), this.firmbez2, value);
                this.firmbez2 = value;
            }
        }

        public string FirmBez3
        {
            get => this.firmbez3;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Firmenbezeichnung 3"), this.firmbez3, value);
                this.firmbez3 = value;
            }
        }

        /// <summary>
        /// Joins the three name lines with single spaces, leaving out empty ones, and trims the
        /// result: "A", "" and "C" give "A C".
        /// </summary>
        public string Firmenname => (this.FirmBez1 + (string.IsNullOrEmpty(this.FirmBez2) ? "" : (" " + this.FirmBez2)) + (string.IsNullOrEmpty(this.FirmBez3) ? "" : (" " + this.FirmBez3))).Trim();

        /// <summary>
        /// Reading loads the newest contact once; writing changes the text inside the existing
        /// ZJson without a History entry.
        /// </summary>
        public string Kontaktart
        {
            get
            {
                this.KontaktLaden();
                return this.kontaktart.GetString();
            }
            set => this.kontaktart.SetString(value);
        }

        public string Lieferzeit
        {
            get => this.lieferzeit;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Lieferzeit"), this.lieferzeit, value);
                this.lieferzeit = value;
            }
        }

        public string MatchCode
        {
            get => this.matchcode;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Matchcode"), this.matchcode, value);
                this.matchcode = value;
            }
        }

        public string Mobil
        {
            get => this.mobil;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Mobil"), this.mobil, value);
                this.mobil = value;
            }
        }

        public string MobilVorw
        {
            get => this.mobilvorw;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Mobilvorwahl"), this.mobilvorw, value);
                this.mobilvorw = value;
            }
        }

        public string Notizen
        {
            get => this.notizen;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Notizen"), this.notizen, value);
                this.notizen = value;
            }
        }

        public string Steuernummer
        {
            get => this.steuernummer;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Steuernummer"), this.steuernummer, value);
                this.steuernummer = value;
            }
        }

        public string Telefon
        {
            get => this.telefon;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Telefon"), this.telefon, value);
                this.telefon = value;
            }
        }

        public string TelefonVorw
        {
            get => this.telefonvorw;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Telefonvorwahl"), this.telefonvorw, value);
                this.telefonvorw = value;
            }
        }

        /// <summary>
        /// Removes dots and dashes from UST and keeps at most nine characters: "12.345-6789-01"
        /// becomes "12345678901" and is cut to "123456789".
        /// </summary>
        public string USTElektronischeRechnung
        {
            get
            {
                string text = this.UST;
                text = text.Replace(".", "");
                text = text.Replace("-", "");

                if (text.Length > 9)
                {
                    text = text.Substring(0, 9);
                }

                return text;
            }
        }

        public string VdaDateiPrefix
        {
            get => this.vdadateiprefix;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("VDA4913 Dateiprefix"), this.vdadateiprefix, value);
                this.vdadateiprefix = value;
            }
        }

        public string VdaTransferOrdner
        {
            get => this.vdatransferordner;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("VDA-Transfer-/Archivordner"), this.vdatransferordner, value);
                this.vdatransferordner = value;
            }
        }

        /// <summary>
        /// The setter logs the old and new text and replaces the ZJson with one built from the new
        /// text for the current user's language; VersandInfoJson exposes the JSON that Save writes
        /// to aVersandinfo. Versicherung below works the same way.
        /// </summary>
        public string VersandInfo
        {
            get => this.jsonversandinfo.GetString();

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Versandinfo"), this.jsonversandinfo.GetString(), value);
                this.jsonversandinfo = new ZJson(User.Current.ISO639_2B, value);
            }
        }

        public string VersandInfoJson => this.jsonversandinfo.JSON;

        public string Versicherung
        {
            get => this.jsonversicherung.GetString();

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Versandversicherung"), this.jsonversicherung.GetString(), value);
                this.jsonversicherung = new ZJson(User.Current.ISO639_2B, value);
            }
        }

        public string VersicherungJson => this.jsonversicherung.JSON;

        public string Web
        {
            get => this.web;

            set
            {
                this.History.OnUpdateValue(Sprachtools.Translate("Website"), this.web, value);
                this.web = value;
            }
        }

        /// <summary>
        /// Checks the credit request date of the partner whose ID is passed, not necessarily this
        /// one. No row, a null or an empty date counts as valid; otherwise the date plus
        /// KreditlimitJahre years must not lie before the database's current date, so with
        /// KreditlimitJahre 2 a request made three years ago returns false.
        /// </summary>
        public bool AnfragedatumsPruefung(int Kundenid)
        {
            var Anfragedatum = User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT b.dateAnfragedatum FROM kunden AS k JOIN bonitaet AS b ON k.BoniID =b.BoniID WHERE k.KundenID = " + Kundenid.ToString());
            if (Anfragedatum.Count >= 1 && Anfragedatum[0] != null && !string.IsNullOrEmpty(Anfragedatum[0].ToString()))
            {
                var AnfragedatumDatum = (DateTime)Anfragedatum[0];
                var DatumJetzt = User.Current.Datenbankverbindung.GetDate();
                int LimitZeitraum = FiBuParameter.GetFibuParameter().KreditlimitJahre;
                return AnfragedatumDatum.AddYears(LimitZeitraum) >= DatumJetzt;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Called from Delete inside its transaction, so these deletions are undone if any later
        /// step of Delete fails.
        /// </summary>
        private void AngeboteLöschen()
        {
            // Deletes the positions of the partner's documents of the two BelegTyp values listed
            // before the documents themselves, because positions point at a BelegID.
            foreach (IList Liste in this.dbConn.getmore("Select BelegID FROM Einkaufbeleg WHERE GeschaeftspartnerID=" + this.ID.ToString() + " AND (BelegTyp = " + (-2147483647).ToString() + " OR BelegTyp =" + (-1073741823).ToString() + ")"))
            {
                this.dbConn.nonquery("delete FROM BestellungartikelPositionen WHERE BestellungID =" + ((int)Liste[0]).ToString());
            }

            this.dbConn.nonquery("Delete FROM Einkaufbeleg WHERE GeschaeftspartnerID=" + this.ID.ToString() + " AND (BelegTyp = " + (-2147483647).ToString() + " OR BelegTyp =" + (-1073741823).ToString() + ")", new Parameter[0]);
        }

        /// <summary>
        /// Locker without a version hash, used for a row that was just inserted.
        /// </summary>
        private DataRowLocker CreateDataRowLocker()
        {
            return new DataRowLocker(User.Current, "kunden", "kundenID", this.ID);
        }

        /// <summary>
        /// Locker bound to the VersionHash Load read from the row; each call also writes a marker
        /// line to the trace listeners.
        /// </summary>
        private DataRowLocker CreateDataRowLocker(ulong VersionHash)
        {
            Trace.WriteLine("++++ AUTO-DR-Logger");
            return new DataRowLocker(User.Current, "kunden", "kundenID", this.ID, VersionHash);
        }

        /// <summary>
        /// Deletes the partner and its dependent records in one transaction. VDAhelper.Unmaster
        /// runs first, before the Deleted check and outside that transaction. The static Delete in
        /// the middle refuses the default partners and booked accounts, and its exception rolls
        /// back every step before it.
        /// </summary>
        public void Delete()
        {
            Pakete.VDAhelper.Unmaster(this);

            if (this.Deleted)
            {
                throw new ApplicationException(Sprachtools.Translate("{0} bereits gelöscht!", geschäftspartnerTyp.Bezeichnung));
            }
            this.QueryEditmode();
            try
            {
                this.dbConn.BeginTransaction();

                // Documents removed by AngeboteLöschen are deleted only for an interested party or
                // for a partner without documents of the types HatAufträge counts.
                if ((((status == FiBuModul.Base.GeschäftspartnerStatus.Interessent)) || !this.HatAufträge()))
                {
                    AngeboteLöschen();
                }

                // Re-reads Ansprechpartner on each pass and deletes its first entry; the loop ends
                // only once the collection reports zero entries.
                while (this.Ansprechpartner.Count != 0)
                {
                    this.Ansprechpartner[0].Delete();
                }
                // Detaches contacts and appointments, deletes the subsidy record, the kunden row
                // and the account, or throws for a default partner or a booked account.
                Delete(this.ID);
                try
                {
                    // A constraint error on the address is ignored, leaving the address in place
                    // while the rest is deleted.
                    this.Anschrift.Delete();
                }
                catch (ZephirConstraintException)
                {
                }
                this.Bonitaet.Delete();
                this.Kreditkarten.Delete();
                this.Bankverbindungen.Delete();
                this.History.Delete();
                this.dbConn.Commit();
                this.deleted = true;
                this.modified = false;
            }
            catch (ZephirConstraintException)
            {
                this.dbConn.Rollback();

                if (Lieferantenkatalog.GetLieferantenartikelIDs(this.ID).Length != 0)
                {
                    throw new ApplicationException(Sprachtools.Translate("Der {0} konnte nicht gelöscht werden, da sich noch Katalogartikel auf ihn beziehen.", geschäftspartnerTyp.Bezeichnung));
                }
                throw new ApplicationException(Sprachtools.Translate("Der {0} konnte nicht gelöscht werden, da er noch verwendet wird.", geschäftspartnerTyp.Bezeichnung));
            }
            catch (Exception Ex)
            {
                this.dbConn.Rollback();
                throw Ex;
            }
        }

        /// <summary>
        /// Compares IDs only, so two separately loaded instances of one row are equal, and a Kunden
        /// and a Lieferant with the same ID would be too.
        /// </summary>
        public override bool Equals(object Obj)
        {
            Geschäftspartner Partner = Obj as Geschäftspartner;
            return ((Partner != null) && (Partner.ID == this.ID));
        }

        /// <summary>
        /// The status field changes only after Commit, so a failed update leaves the in-memory
        /// status as it was; History is not told of this change.
        /// </summary>
        public void GeschäftpartnerTypWandeln(FiBuModul.Base.GeschäftspartnerStatus Status)
        {
            try
            {
                // An account is created only when kontoID is exactly 0. This happens before the
                // transaction starts, so that creation is not rolled back. The given Status is
                // stored as eStatus.
                if (this.kontoID == 0)
                {
                    this.personKonto = new PersonKonto((this.geschäftspartnerTyp == FiBuModul.Base.GeschäftspartnerTyp.Kunde) ? KontoArt.Kunde : KontoArt.Lieferant);
                    this.kontoID = this.personKonto.ID;
                }

                this.dbConn.BeginTransaction();

                this.dbConn.UpdateValues("kunden", "KundenID=" + this.id.ToString(),
                    new Parameter("KontoID", DB_Connection.NullsafeInt(this.kontoID)),
                    new Parameter("eStatus", Status)
                );

                this.dbConn.Commit();
                this.status = Status;
            }
            catch (Exception Ex)
            {
                this.dbConn.Rollback();
                throw Ex;
            }
        }

        /// <summary>
        /// Counts every document in einkaufbeleg for this partner, of any BelegTyp; 0 without a
        /// connection, as after CheckDemoConstraints stopped construction.
        /// </summary>
        public int GetAnzahlBelege()
        {
            if (this.dbConn != null)
            {
                return Convert.ToInt32(this.dbConn.getScalar("SELECT COUNT(*) FROM einkaufbeleg WHERE GeschaeftspartnerID=" + this.id.ToString()));
            }
            return 0;
        }

        /// <summary>
        /// Counts contacts whose participant is this ID with either the customer or the supplier
        /// participant type; 0 without a connection.
        /// </summary>
        public int GetAnzahlKontakte()
        {
            if (this.dbConn != null)
            {
                return Convert.ToInt32(this.dbConn.getScalar(
                    "SELECT COUNT(*) FROM kontakte WHERE (eTeilnehmerTyp=" +
                    TeilnehmerTyp.KundeInteressent.ID.ToString() +
                    " OR eTeilnehmerTyp=" +
                    TeilnehmerTyp.LieferantHersteller.ID.ToString() +
                    ") AND TeilnehmerID=" +
                    this.ID.ToString()
                ));
            }
            return 0;
        }

        /// <summary>
        /// Counts appointments of this partner that have a date, are not done and not deleted, with
        /// the same two participant types; 0 without a connection.
        /// </summary>
        public int GetAnzahlTermine()
        {
            if (this.dbConn != null)
            {
                return Convert.ToInt32(this.dbConn.getScalar(
                    "SELECT COUNT(*) FROM termine WHERE dateDatum IS NOT NULL AND bErledigt=0 AND bDeleted=0 AND (eTeilnehmerTyp=" +
                    TeilnehmerTyp.KundeInteressent.ID.ToString() +
                    " OR eTeilnehmerTyp=" +
                    TeilnehmerTyp.LieferantHersteller.ID.ToString() +
                    ") AND TeilnehmerID=" +
                    this.ID.ToString()
                ));
            }
            return 0;
        }

        public override int GetHashCode() => this.ID.GetHashCode();


        /// <summary>
        /// True when at least one document of the four BelegTyp values listed exists; false without
        /// a connection. Delete uses it to decide whether offers may be removed.
        /// </summary>
        public bool HatAufträge()
        {
            if (this.dbConn == null)
            {
                return false;
            }
            return (Convert.ToInt32(this.dbConn.getScalar("SELECT COUNT(*) FROM einkaufbeleg WHERE GeschaeftspartnerID=" + this.ID.ToString() + " AND BelegTyp IN(" + (-1073741815).ToString() + "," + 1073741833.ToString() + "," + (-1073741822).ToString() + "," + (-2147483646).ToString() + ")")) > 0);
        }

        /// <summary>
        /// Reads only the newest contact, ordered by date and then time descending, and fills both
        /// the current and the last contact fields from it; without any contact the dates become
        /// null and the texts empty ZJson values.
        /// </summary>
        private void KontaktLaden()
        {
            if (!this.kontaktGeladen)
            {
                using (IDataReaderEx ResultReaderEx = this.dbConn.getResultReaderEx("SELECT a.akontaktart,k.dateDatum FROM kontaktart a, kontakte k  WHERE (eTeilnehmerTyp = " + WindowsControlLibrary.TeilnehmerTyp.KundeInteressent.ID.ToString() + " OR eTeilnehmerTyp = " + WindowsControlLibrary.TeilnehmerTyp.LieferantHersteller.ID.ToString() + ") AND TeilnehmerID=" + this.ID.ToString() + " AND k.kontaktartid=a.kontaktartid  ORDER BY k.datedatum DESC,k.dateuhrzeit DESC LIMIT 1"))
                {
                    if (ResultReaderEx.Read())
                    {
                        this.kontaktart = new ZJson(User.Current.ISO639_2B, ResultReaderEx.GetString("akontaktart"));
                        this.kontaktDate = ResultReaderEx.GetZephirDate("dateDatum");
                        this.letzteKontakte = ResultReaderEx.GetZephirDate("dateDatum");
                        this.letztekontaktart = new ZJson(User.Current.ISO639_2B, ResultReaderEx.GetString("akontaktart"));
                    }
                    else
                    {
                        this.kontaktart = new ZJson(User.Current.ISO639_2B);
                        this.kontaktDate = null;
                        this.letzteKontakte = null;
                        this.letztekontaktart = new ZJson(User.Current.ISO639_2B);
                    }
                }
                this.kontaktGeladen = true;
            }
        }


        /// <summary>
        /// Fails early when the new amount less the open items exceeds the credit limit, then adds
        /// unbooked invoice amounts and checks again. With limit 1000, ZusatzWert 800 and
        /// OffenePosten 100, the first check sees 700 and passes; 400 unbooked makes 1100, so the
        /// result is false.
        /// </summary>
        public bool KreditAusreichend(decimal ZusatzWert)
        {
            if ((ZusatzWert - this.OffenePosten) > this.Bonitaet.Kreditlimit)
            {
                return false;
            }

            decimal BelegrestBetrag = ZusatzWert - this.OffenePosten;
            BelegrestBetrag += this.LoadRechnungsrestNichtgebucht();

            _ = FiBuParameter.GetFibuParameter().KreditlimitJahre;

            decimal KreditWertAktuell = this.Bonitaet.Kreditlimit;

            if (BelegrestBetrag > (KreditWertAktuell))
            {
                return false;
            }
            return true;
        }

        public void LeaveEditmode() => this.rowLocker.LeaveEditmode();

        /// <summary>
        /// The inner query orders the partner's documents newest first, with a LIMIT of the largest
        /// unsigned 64-bit value that bounds no result. The outer GROUP BY returns one row per
        /// BelegTyp; only offers, orders and invoices are kept, and types without documents leave
        /// their fields as LetzteWerte starts them.
        /// </summary>
        private LetzteWerte LetzteBelegeWerteLaden()
        {
            LetzteWerte letzteBelegeWerte = new LetzteWerte();
            using (IDataReaderEx ReaderEx = this.dbConn.getResultReaderEx("SELECT * FROM (SELECT BelegTyp,fpGesamtwert,dateAusgang FROM einkaufbeleg WHERE GeschaeftspartnerID=? ORDER BY dateAusgang DESC LIMIT 18446744073709551615) AS eb GROUP BY belegtyp",
                new Parameter[] { new Parameter("GeschaeftspartnerID", this.ID) }))
            {
                while (ReaderEx.Read())
                {
                    FenvitoDate dateAusgang = ReaderEx.GetFenvitoDate("dateAusgang");
                    decimal fpGesamtwert = ReaderEx.GetDecimal("fpGesamtwert");
                    BelegTyp belegTyp = (BelegTyp)ReaderEx.GetInt32("Belegtyp");
                    if (belegTyp == BelegTyp.Angebot)
                    {
                        letzteBelegeWerte.AngebotDate = dateAusgang;
                        letzteBelegeWerte.AngebotWert = fpGesamtwert;
                    }
                    else if (belegTyp == BelegTyp.Auftrag)
                    {
                        letzteBelegeWerte.AuftragDate = dateAusgang;
                        letzteBelegeWerte.AuftragWert = fpGesamtwert;
                    }
                    else if (belegTyp == BelegTyp.Rechnung)
                    {
                        letzteBelegeWerte.RechnungDate = dateAusgang;
                        letzteBelegeWerte.RechnungWert = fpGesamtwert;
                    }
                }
                return letzteBelegeWerte;
            }
        }

        /// <summary>
        /// Follows bookings to payments by either link, then payment positions, open-item
        /// assignments and open items up to the partner; the WHERE on k.KundenID drops rows the
        /// LEFT JOINs left unmatched. Only the newest BelegDatum is read; without a row zahlungDate
        /// keeps its value.
        /// </summary>
        private void LetzteZahlungWerteLaden()
        {
            using (IDataReaderEx ReaderEx = this.dbConn.getResultReaderEx("SELECT b.dateBelegDatum\r\n\t\t\t\t\t\tFROM buchung b \r\n\t\t\t\t\t\tLEFT JOIN zahlung z on z.buchungid=b.buchungid OR z.zahlungid=b.zahlungid\r\n\t\t\t\t\t\tLEFT JOIN zahlungsposition zp on zp.zahlungid=z.zahlungid \r\n\t\t\t\t\t\tLEFT JOIN opzahlungzuordnung oz on oz.zahlungspositionid= zp.zahlungspositionid\r\n\t\t\t\t\t\tLEFT JOIN offene_posten op on op.opid=oz.opid \r\n\t\t\t\t\t\tLEFT JOIN kunden k on k.kundenid = op.kundenid \r\n\t\t\t\t\t\tWHERE k.KundenID=" + this.ID.ToString() + " ORDER BY b.dateBelegDatum DESC LIMIT 1"))
            {
                while (ReaderEx.Read())
                {
                    this.zahlungDate = ReaderEx.GetZephirDate("dateBelegDatum");
                }
            }
        }

        /// <summary>
        /// Looks up eTyp first so the full load can filter by it; a missing row throws. No row
        /// locker is created on this path.
        /// </summary>
        public void Load(int KundenID)
        {
            using (IDataReaderEx ReaderEx = this.dbConn.getResultReaderEx("SELECT eTyp FROM kunden WHERE KundenID=" + KundenID.ToString()))
            {
                if (!ReaderEx.Read())
                {
                    throw new ApplicationException(Sprachtools.Translate("Der Geschäftspartner konnte nicht gefunden werden"));
                }
                this.Load(KundenID, false, FiBuModul.Base.GeschäftspartnerTyp.GetByID(ReaderEx.GetInt32("eTyp")));
            }
        }

        /// <summary>
        /// Loads without creating a row locker; the new-record constructor uses this to copy the
        /// default record's values.
        /// </summary>
        public void Load(int KundenID, FiBuModul.Base.GeschäftspartnerTyp Gtyp)
        {
            this.Load(KundenID, false, Gtyp);
        }

        /// <summary>
        /// Copies the row's columns into the fields with History disabled, so loading records no
        /// changes, and enables History at the end. With a type the query also requires a matching
        /// eTyp; a miss throws with the name of the type held in the field at that moment.
        /// </summary>
        protected void Load(int KundenID, bool InitDataRowLocker, FiBuModul.Base.GeschäftspartnerTyp Gtyp)
        {
            this.History.Enabled = false;

            int lieferzeitid;
            int angebotsfristid;
            int auftragsbestätigungsfristid;

            using (IDataReaderEx ReaderEx = this.dbConn.getResultReaderEx("SELECT * FROM kunden WHERE KundenID=" + KundenID.ToString() + (Gtyp != null ? " AND eTyp=" + (int)Gtyp : "")))
            {
                if (!ReaderEx.Read())
                {
                    throw new ApplicationException(Sprachtools.Translate("Der {0} konnte nicht gefunden werden", new object[]
                    {
                        this.geschäftspartnerTyp.Bezeichnung
                    }));
                }
                if (InitDataRowLocker)
                {
                    // The VersionHash read here ties the locker to the row version this load has
                    // seen.
                    this.rowLocker = this.CreateDataRowLocker(Convert.ToUInt64(ReaderEx.GetInt64("VersionHash")));
                }

                this.nummer = ReaderEx.GetInt32("Nummer");
                this.firmbez1 = (string)ReaderEx["aFirm1"];
                this.firmbez2 = (string)ReaderEx["aFirm2"];
                this.firmbez3 = (string)ReaderEx["aFirm3"];
                this.status = FiBuModul.Base.GeschäftspartnerStatus.GetByID(ReaderEx.GetInt32("eStatus"));
                this.geschäftspartnerTyp = FiBuModul.Base.GeschäftspartnerTyp.GetByID(ReaderEx.GetInt32("eTyp"));
                this.lieferantenTyp = LieferantenTyp.GetByID(ReaderEx.GetInt32("eLieferantenTyp"));
                this.kontoID = ReaderEx.GetNullsafeInt("kontoID");
                this.stSchlID = ReaderEx.GetNullsafeInt("StSchlID");
                this.zuschussID = ReaderEx.GetNullsafeInt("kundenzuschussID");
                this.datevnr = int.Parse(ReaderEx["DatevNr"].ToString());
                this.matchcode = ReaderEx.GetString("aMatchCode"); 
                this.web = ReaderEx.GetString("aWeb");
                this.telefon = ReaderEx.GetString("aTelefon");
                this.telefonvorw = ReaderEx.GetString("aTelefonVorw");
                this.fax = ReaderEx.GetString("aFax");
                this.faxvorw = ReaderEx.GetString("aFaxVorw");
                this.mobil = ReaderEx.GetString("aMobil");
                this.mobilvorw = ReaderEx.GetString("aMobilVorw");
                this.email = ReaderEx.GetString("aEmail");
                this.abc = ReaderEx.GetString("aAbc");
                this.notizen = ReaderEx.GetString("aNotizen");
                this.eigenenummer = ReaderEx.GetString("aEigeneNummer");
                this.anschriftID = ReaderEx.GetNullsafeInt("AnschriftID");
                this.transArtID = ReaderEx.GetNullsafeInt("TransportartID");
                this.betreuerid = ReaderEx.GetNullsafeInt("BetreuerID");
                this.verkaufsgebietID = ReaderEx.GetNullsafeInt("VerkaufsgebietID");
                this.preisliste = ReaderEx.GetNullsafeInt("preisliste");
                this.lieferbedingungID = DB_Connection.DBToInt(ReaderEx["LieferbedingungID"]);
                this.tourID = DB_Connection.DBToInt(ReaderEx["TourID"]);


                this.zahlungsArt = ZahlungsArt.GetByID(ReaderEx.GetInt32("eZahlungsart"));
                this.steuerregelung = Steuerregelung.GetByID(ReaderEx.GetNullsafeInt("eSteuerregelung"));
                this.steuerzahlerTyp = SteuerzahlerTyp.GetByID(ReaderEx.GetNullsafeInt("eSteuerzahlerTyp"));
                this.uStIDArt = UmsatzsteuerIDArt.GetByID(ReaderEx.GetInt32("eUStIDArt"));
                this.steuerNrArt = SteuerNrArt.GetByID(ReaderEx.GetInt32("eSteuerNrArt"));

                this.qStGewinnBefreit = ReaderEx.GetBoolean("bQStGewinnBefreit");
                this.qStMwStBefreit = ReaderEx.GetBoolean("bQStMwStBefreit");
                this.qStGwStBefreit = ReaderEx.GetBoolean("bQStGwStBefreit");
                this.rechnungsschnelldruckart = RechnungsSchnelldruck.GetByID(ReaderEx.GetInt32("eRechnungsSchnelldruck"));

                // The three deadlines are stored as TagIDs of the tage table; their texts are
                // resolved after the reader's using block ends, so those lookups do not run while
                // it is open.
                lieferzeitid = ReaderEx.GetInt32("Lieferzeit");
                angebotsfristid = ReaderEx.GetNullsafeInt("Angebotsfrist");
                auftragsbestätigungsfristid = ReaderEx.GetNullsafeInt("Auftragsbestaetigungsfrist");

                this.waehrungID = ReaderEx.GetNullsafeInt("waehrungID");
                this.vdadateiprefix = ReaderEx.GetNullsafeString("aVDADateiPrefix");
                this.vdatransferordner = ReaderEx.GetNullsafeString("aVDATransferOrdner");

                // A currency ID that is not valid falls back to the client's currency.
                if (!(DatensatzToolkit.IsValidID(this.WaehrungID)))
                {
                    this.waehrungID = User.Current.Mandant.WährungID;
                }

                this.bankverbindungenID = DB_Connection.DBToInt(ReaderEx["BankverbindungenID"]);
                this.KreditkartenID = DB_Connection.DBToInt(ReaderEx["KreditkartenID"]);
                this.zahlungsbedingungID = ReaderEx.GetNullsafeInt("ZBedID");
                this.UST = ReaderEx["UST"].ToString();
                this.mwStBerechungsart = MwStBerechungsart.GetByID(ReaderEx.GetInt32("eMehrwertsteuerBerechnungsart"));
                this.steuernummer = ReaderEx["aSteuerNr"].ToString();
                this.kostenstelleID = ReaderEx.GetNullsafeInt("KstStID");
                this.kostentraegerID = ReaderEx.GetNullsafeInt("KstTraeID");
                this.boniID = ReaderEx.GetNullsafeInt("BoniID");
                this.mahnStufeID = ReaderEx.GetNullsafeInt("MahnStufeID");
                this.liefersperreabmahnstufe = ReaderEx.GetNullsafeInt("LieferMahnSt");
                this.mahnungDate = ReaderEx.GetZephirDate("dateLtzMahnung");
                this.mTag1 = ReaderEx.GetInt32("Kulanztage1");
                this.mTag2 = ReaderEx.GetInt32("Kulanztage2");
                this.mTag3 = ReaderEx.GetInt32("Kulanztage3");
                this.mahnRhyt = ReaderEx.GetInt32("MahnRhythmus");
                this.auftragssperre = ReaderEx.GetBoolean("bAuftragssperre");
                this.liefersperre = ReaderEx.GetBoolean("bLiefersperre");
                this.liefersperreLimit = ReaderEx.GetBoolean("bLiefersperreLimit");
                this.mahnsperre = ReaderEx.GetBoolean("bMahnsperre");
                this.fakturanotizen = ReaderEx["aFakturaNotizen"].ToString();
                this.nurKomplettLieferung = ReaderEx.GetBoolean("bNurKomplettLieferung");
                this.direktLieferung = ReaderEx.GetBoolean("bDirektLieferung");

                this.jsonversandinfo = new ZJson(User.Current.ISO639_2B, ReaderEx.GetString("aVersandinfo"));
                this.jsonversicherung = new ZJson(User.Current.ISO639_2B, ReaderEx.GetString("aVersicherung"));

                this.lieferungAnID = ReaderEx.GetNullsafeInt("LieferungAnID");
                this.zahlungAnID = ReaderEx.GetNullsafeInt("ZahlungAnID");
                // Bit 1 of bKeinePreiseSpeichern is KeinePreiseSpeichern and bit 2
                // LeistungsempfängerDrucken: 3 sets both, 2 only the second. Save packs them the
                // same way.
                int preisFlags = ReaderEx.GetInt32("bKeinePreiseSpeichern");
                this.keinePreiseSpeichern = ((preisFlags & 1) == 1);
                this.leistungsempfängerDrucken = ((preisFlags & 2) == 2);
                this.archiv = ReaderEx.GetBoolean("bArchiv");

                this.zeilenumbruch = ReaderEx.GetBoolean("bVDA4913Einstellung");
                // Created only when the Gtyp argument is Kunde; the type read from the row above
                // plays no part in this choice.
                if (Gtyp == FiBuModul.Base.GeschäftspartnerTyp.Kunde)
                {
                    this.sepamandat = new SepaMandate(this, User.Current);
                }
            }

            // Resolves each distinct TagID once: -1 maps to "0" without a query and equal IDs
            // share one lookup, so IDs 5, 5 and -1 cost one query. The values go through the
            // setters, which log nothing because History is still disabled.
            string cmdText = "SELECT " + this.dbConn.Functions.SQL_Cache.ExpressionString + " aTagValue FROM tage WHERE TagID=";
            SortedList<int, string> tagetable = new SortedList<int, string>();
            tagetable.Add(-1, "0");
            if (!tagetable.ContainsKey(lieferzeitid))
            {
                tagetable.Add(lieferzeitid, dbConn.gettext(cmdText + lieferzeitid));
            }
            if (!tagetable.ContainsKey(angebotsfristid))
            {
                tagetable.Add(angebotsfristid, dbConn.gettext(cmdText + angebotsfristid));
            }
            if (!tagetable.ContainsKey(auftragsbestätigungsfristid))
            {
                tagetable.Add(auftragsbestätigungsfristid, dbConn.gettext(cmdText + auftragsbestätigungsfristid));
            }
            this.Lieferzeit = tagetable[lieferzeitid];
            this.Angebotsfrist = tagetable[angebotsfristid];
            this.Auftragsbestätigungsfrist = tagetable[auftragsbestätigungsfristid];
            this.image = new GeschäftspartnerImage(this.ID);
            this.History.Enabled = true;
        }

        /// <summary>
        /// First tries the temporary table built for this partner and returns its RestGesamtpreis.
        /// If building it returns false or any exception occurs, the four sums below are added up
        /// instead.
        /// </summary>
        public decimal LoadRechnungsrestNichtgebucht()
        {
            object B; decimal A;
            try
            {
                TMPBonitaetOPsTable bOP = new TMPBonitaetOPsTable("bop");
                bOP.opmode = OpMode.Query;
                if (bOP.Create_W2(dbConn, "KundenID=" + id.ToString(), " AND eb.GeschaeftspartnerID=" + id.ToString() + " "))
                {
                    dbConn.EnableExceptions();
                    return Convert.ToDecimal(dbConn.getScalar("SELECT " + bOP.RestGesamtpreis.ColumnName + " FROM " + bOP.TableName));
                }
            }
            catch { }
            // Unbooked, unpaid invoices count gross less the amount paid, and unbooked, unpaid
            // invoice cancellations are taken off. When getScalar returns null for an empty sum,
            // Convert.ToDecimal yields 0.
            B = dbConn.getScalar("SELECT SUM(fpGesamtwert+fpSteuerBetrag-IFNULL(fpBezahlt,0)) FROM einkaufbeleg WHERE BelegTyp=" + ((int)BelegTyp.Rechnung).ToString() + " AND bVerbucht=0 AND bBezahlt=0 AND GeschaeftspartnerID=" + ID.ToString());
            A = Convert.ToDecimal(B);
            B = dbConn.getScalar("SELECT SUM(fpGesamtwert+fpSteuerBetrag-IFNULL(fpBezahlt,0)) FROM einkaufbeleg WHERE BelegTyp=" + ((int)BelegTyp.RechnungStorno).ToString() + " AND bVerbucht=0 AND bBezahlt=0 AND GeschaeftspartnerID=" + ID.ToString());
            A -= Convert.ToDecimal(B);
            // Adds the share of delivery-note lines not yet invoiced, after discount and energy
            // surcharge and, for gross documents with a non-zero rate, with tax. Price 100,
            // discount 10, no surcharge, net, quantity 10 of which 4 invoiced: 100 * 0.9 * 1 * 1 *
            // 6 / 10 = 54. Return lines and zero quantities are left out.
            B = dbConn.getScalar("SELECT SUM(eap.fpgesamtpreis*(1-0.01*eb.fpRabatt)*(1+0.01*eb.fpEnergieZuschlag)*IF(eb.eBruttoNetto=1 AND s.fpsteuersatz<>0,1+0.01*s.fpsteuersatz,1)*(eap.fpMenge-eap.fpInRechnung)/eap.fpMenge) AS fpSum " +
                                 "FROM einkaufbeleg eb JOIN einkaufartikelpositionen eap ON eap.BelegID=eb.BelegID AND eap.fpMenge>0 " +
                                 "AND eb.bRechnungErhalten=0 AND eb.BelegTyp=" + ((int)BelegTyp.Lieferschein).ToString() + " AND eb.GeschaeftspartnerID=" + ID.ToString() + " AND eap.fpInRechnung<>eap.fpMenge " +
                                 " JOIN bestellungartikelpositionen bap ON bap.BestellungartikelpositionenID=eap.BestellungartikelpositionenID LEFT JOIN steuerschluessel s ON s.SteuerschluesselID=bap.SteuerschluesselID WHERE eap.bRetourePos=0 AND eap.fpMenge<>0");
            A += Convert.ToDecimal(B);
            // Adds pro-forma invoice amounts less what has been paid on them.
            B = dbConn.getScalar(" SELECT SUM(fpProformarechnungsbetrag-IFNULL(fpBezahlt,0)) FROM einkaufbeleg WHERE GeschaeftspartnerID=" + ID.ToString() + " AND BelegTyp="
                                 + ((int)BelegTyp.Proformarechnung).ToString() + " GROUP BY GeschaeftspartnerID");
            A += Convert.ToDecimal(B);
            return A;
            
        }

        /// <summary>
        /// Leaves edit mode first; a partner that is still new is then deleted through Delete,
        /// which removes the row inserted by the new-record constructor.
        /// </summary>
        public void Reject()
        {
            this.LeaveEditmode();
            if (this.isnew)
            {
                this.Delete();
            }
            this.modified = false;
        }

        public void ResetAnsprechpartner()
        {
            this.ansprechpartnerList = null;
        }

        public void Save()
        {
            this.Save(true);
        }

        /// <summary>
        /// Writes the whole partner in one transaction, after checking edit mode. Sub-records are
        /// saved before the row update, the number range, SEPA mandate, History, locker and image
        /// after it; any failure rolls everything back.
        /// </summary>
        private void Save(bool SaveHistory)
        {
            if (!this.Editiermodus)
            {
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Der {0} kann nicht gespeichert werden da er nicht im Bearbeitungsmodus ist.", this.geschäftspartnerTyp));
            }
            try
            {
                this.dbConn.BeginTransaction();
                // Each deadline text is mapped to a TagID by looking up aTagValue; a text equal to
                // the offer deadline reuses its ID instead of querying again. If no row matches
                // and getScalar returns null, Convert.ToInt32 gives 0.
                int angebotsfristTagID = Convert.ToInt32(this.dbConn.getScalar("SELECT TagID FROM tage WHERE aTagValue=" + DbTools.ValueToDBValue(this.Angebotsfrist)));
                int lieferzeitTagID = (this.Angebotsfrist == this.Lieferzeit) ? angebotsfristTagID : Convert.ToInt32(this.dbConn.getScalar("SELECT TagID FROM tage WHERE aTagValue=" + DbTools.ValueToDBValue(this.Lieferzeit)));
                int auftragsbestätigungsfristTagID = (this.Angebotsfrist == this.Auftragsbestätigungsfrist) ? angebotsfristTagID : Convert.ToInt32(this.dbConn.getScalar("SELECT TagID FROM tage WHERE aTagValue=" + DbTools.ValueToDBValue(this.Auftragsbestätigungsfrist)));
                // Only with SaveHistory are the day counts in tage refreshed: "2W" stores Tag =
                // 14. The third update runs only when its ID differs from both other IDs, so no ID
                // is written twice.
                if (SaveHistory)
                {
                    this.dbConn.nonquery("UPDATE tage SET Tag=" + IntCharToDays(this.Angebotsfrist).ToString() + " WHERE TagID=" + angebotsfristTagID.ToString());
                    if (angebotsfristTagID != lieferzeitTagID)
                    {
                        this.dbConn.nonquery("UPDATE tage SET Tag=" + IntCharToDays(this.Lieferzeit).ToString() + " WHERE TagID=" + lieferzeitTagID.ToString());
                    }
                    if (angebotsfristTagID != auftragsbestätigungsfristTagID && auftragsbestätigungsfristTagID != lieferzeitTagID)
                    {
                        this.dbConn.nonquery("UPDATE tage SET Tag=" + IntCharToDays(this.Auftragsbestätigungsfrist).ToString() + " WHERE TagID=" + auftragsbestätigungsfristTagID.ToString());
                    }
                }
                // Sub-records are saved before the row update, which reads their IDs.
                this.Bankverbindungen.Save();
                this.Kreditkarten.Save();
                this.Anschrift.Save();
                this.Bonitaet.Save();
                // Packs the two flags into one column value: both set give 3, only
                // LeistungsempfängerDrucken gives 2.
                int preisFlags = (this.keinePreiseSpeichern ? 1 : 0) | (this.leistungsempfängerDrucken ? 2 : 0);
                this.dbConn.UpdateValues("kunden", "KundenID=" + this.ID.ToString(), new Parameter[]
                {
                    new Parameter("aEigeneNummer", this.EigeneNummer),
                    new Parameter("kontoID", DB_Connection.NullsafeInt(this.kontoID)),
                    new Parameter("kundenzuschussID", DB_Connection.NullsafeInt(this.zuschussID)),
                    new Parameter("StSchlID", DB_Connection.NullsafeInt(this.stSchlID)),
                    new Parameter("eLieferantenTyp", this.LieferantenTyp),
                    new Parameter("BoniID", this.Bonitaet.BonitaetID),
                    new Parameter("aFirm1", this.FirmBez1),
                    new Parameter("aFirm2", this.FirmBez2),
                    new Parameter("aFirm3", this.FirmBez3),
                    new Parameter("eStatus", this.Status),
                    new Parameter("nummer", this.nummer),
                    new Parameter("Kulanztage1", this.MTag1),
                    new Parameter("Kulanztage2", this.MTag2),
                    new Parameter("Kulanztage3", this.MTag3),
                    new Parameter("bMahnsperre", this.Mahnsperre),
                    new Parameter("MahnRhythmus", this.MahnRhyt),
                    new Parameter("bAuftragssperre", this.Auftragssperre),
                    new Parameter("aFakturaNotizen", this.FakturaNotizen),
                    new Parameter("eMehrwertsteuerBerechnungsart", this.MwStBerechungsart),
                    new Parameter("bLiefersperreLimit", this.LiefersperreLimit),
                    new Parameter("bLiefersperre", this.Liefersperre),


                                   new Parameter("aTelefon", this.Telefon),
                                   new Parameter("aTelefonVorw", this.TelefonVorw),
                                   new Parameter("aFax", this.Fax),
                                   new Parameter("aFaxVorw", this.FaxVorw),
                                   new Parameter("aMobil", this.Mobil),
                                   new Parameter("aMobilVorw", this.MobilVorw),
                                   new Parameter("aEmail", this.Email),
                                   new Parameter("aWeb", this.Web),
                                   new Parameter("aSteuernr", this.Steuernummer),
                                   new Parameter("aMatchcode", this.MatchCode),
                                   new Parameter("aNotizen", this.Notizen),

                    new Parameter("UST", this.UST),
                    new Parameter("WaehrungID", DB_Connection.NullsafeInt(this.WaehrungID)),
                    new Parameter("DatevNr", this.DatevNr),
                    new Parameter("Preisliste", DB_Connection.NullsafeInt(this.preisliste)),
                    new Parameter("BetreuerID", DB_Connection.NullsafeInt(this.BetreuerID)),
                    new Parameter("Angebotsfrist", DB_Connection.NullsafeInt(angebotsfristTagID)),
                    new Parameter("Auftragsbestaetigungsfrist", DB_Connection.NullsafeInt(auftragsbestätigungsfristTagID)),
                    new Parameter("AnschriftID", this.Anschrift),
                    new Parameter("BankverbindungenID", DB_Connection.NullsafeInt(this.Bankverbindungen.ID)),
                    new Parameter("KreditKartenID", DB_Connection.NullsafeInt(this.Kreditkarten.KreditkartenID)),
                    new Parameter("KStStID", DB_Connection.NullsafeInt(this.KostenStelleID)),
                    new Parameter("KStTraeID", DB_Connection.NullsafeInt(this.KostenTraegerID)),
                    new Parameter("VerkaufsgebietID", DB_Connection.NullsafeInt(this.VerkaufsGebietID)),
                    new Parameter("LieferMahnSt", DB_Connection.NullsafeInt(this.LiefersperreAbMahnstufe)),
                    new Parameter("ZBedID", this.Zahlungsbedingung),
                    new Parameter("eZahlungsart", this.ZahlungsArt),
                    new Parameter("eSteuerregelung", DB_Connection.NullsafeInt(this.Steuerregelung.ID)),
                    new Parameter("eSteuerzahlerTyp", DB_Connection.NullsafeInt(this.SteuerzahlerTyp.ID)),
                    new Parameter("eUStIDArt", this.UStIDArt.ID),
                    new Parameter("eSteuerNrArt", this.SteuerNrArt.ID),
                    new Parameter("eRechnungsSchnelldruck", this.Rechnungsschnelldruckart),
                    new Parameter("bQStGewinnBefreit", this.QStGewinnBefreit),
                    new Parameter("bQStMwStBefreit", this.QStMwStBefreit),
                    new Parameter("bQStGwStBefreit", this.QStGwStBefreit),
                    new Parameter("bNurKomplettLieferung", this.nurKomplettLieferung),
                    new Parameter("bDirektLieferung", this.direktLieferung),
                    new Parameter("aVersandinfo", this.jsonversandinfo.JSON),
                    new Parameter("aVersicherung", this.jsonversicherung.JSON),
                    new Parameter("Lieferzeit", lieferzeitTagID),
                    new Parameter("TourID", DB_Connection.NullsafeInt(this.TourID)),
                    new Parameter("LieferungAnID", DB_Connection.NullsafeInt(this.lieferungAnID)),
                    new Parameter("ZahlungAnID", DB_Connection.NullsafeInt(this.zahlungAnID)),
                    new Parameter("LieferbedingungID", DB_Connection.NullsafeInt(this.lieferbedingungID)),
                    new Parameter("TransportartID", DB_Connection.NullsafeInt(this.transArtID)),
                    new Parameter("aABC", this.ABC),
                    new Parameter("aVDADateiPrefix", this.VdaDateiPrefix),
                    new Parameter("aVDATransferOrdner", this.VdaTransferOrdner),
                    new Parameter("bArchiv", this.Archiv),
                    new Parameter("bKeinePreiseSpeichern", preisFlags),
                    new Parameter("bVDA4913Einstellung",this.zeilenumbruch)
                });

                // Only set on a partner created by the new-record constructor, so the number range
                // is updated only on those.
                if (this.KundenNummer != null)
                {
                    this.KundenNummer.Nummer = this.nummer;
                    this.KundenNummer.Save();
                }

                // For customers the pending operation on the SEPA mandate decides whether it is
                // inserted, overwritten or deleted; Nichts skips it.
                if (this.geschäftspartnerTyp == FiBuModul.Base.GeschäftspartnerTyp.Kunde && this.sepamandat.datenbankoperation != SepaMandate.Datenbankoperation.Nichts)
                {
                    switch (this.sepamandat.datenbankoperation)
                    {
                        case SepaMandate.Datenbankoperation.Einfügen:
                            this.sepamandat.Speichern();
                            break;

                        case SepaMandate.Datenbankoperation.Überschreiben:
                            this.sepamandat.überschreiben();
                            break;

                        case SepaMandate.Datenbankoperation.Löschen:
                            this.sepamandat.Löschen();
                            break;
                    }
                }

                // History is written only with SaveHistory, the same flag that controls the tage
                // updates.
                if (SaveHistory)
                {
                    this.History.Save();
                }
                // These steps run after all row writes and inside the same transaction; modified
                // and isnew are reset only once Commit has succeeded.
                this.rowLocker.Modify();
                this.image.Save();
                this.dbConn.Commit();
                this.modified = false;
                this.isnew = false;
            }
            catch (ZephirDuplicateEntryException)
            {
                this.dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten"));
            }
            catch (Exception Ex)
            {
                this.dbConn.Rollback();
                throw Ex;
            }
        }

        /// <summary>
        /// Writes only the last reminder date and reminder level, directly, without the edit-mode
        /// check, transaction or History of Save.
        /// </summary>
        public void SaveLtzMahnung()
        {
            this.dbConn.UpdateValues("kunden", "KundenID=" + this.ID.ToString(), new Parameter("dateLtzMahnung", this.MahnungDate), new Parameter("MahnStufeID", DB_Connection.NullsafeInt(this.MahnStufeID)));
        }

        /// <summary>
        /// Takes effect only when Bankverbindungen was already loaded; otherwise the argument is
        /// ignored.
        /// </summary>
        [Obsolete("Bitte Set-Methode entfernen, Werte dem vorhandenen Bankverbindungenobjekt zuweisen anstatt ein neues Bonitätsobjekt zuzuweisen.")]
        public void SetBankverbindungen(Bankverbindungen Bankverbindungen)
        {
            if (this.bankverbindungen != null)
            {
                this.bankverbindungen = Bankverbindungen;
                this.bankverbindungenID = this.bankverbindungen.BankverbindungenID;
            }
        }

        /// <summary>
        /// Replaces the credit rating with the one loaded by BID and takes boniID from it; no
        /// History entry is written.
        /// </summary>
        [Obsolete("bitte set-methode entfernen, werte dem vorhandenen bonitätsobjekt zuweisen anstatt ein neues bonitätsobjekt zuzuweisen")]
        public void SetBonitätID(int BID)
        {
            this.bonitaet = new Bonitaet(BID);
            this.boniID = this.bonitaet.BonitaetID;
        }

        public void SetModified()
        {
            this.modified = true;
        }

        /// <summary>
        /// Skips both the tage day updates and History.Save.
        /// </summary>
        public void SpeichernOhneHistorie()
        {
            this.Save(false);
        }

        /// <summary>
        /// Returns only the first name line; Firmenname joins all three.
        /// </summary>
        public override string ToString()
        {
            return this.FirmBez1;
        }

        /// <summary>
        /// True when a kunden row with this ID exists.
        /// </summary>
        public static bool ConfirmInDB(int ID)
        {
            using (DataReaderEx Reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT KundenID FROM kunden WHERE KundenID=" + ID.ToString()))
            {
                return Reader.Read();
            }
        }

        /// <summary>
        /// Creates a Kunden for the Kunde type and a Lieferant for any other type, then calls
        /// QueryEditmode on it and ignores the result.
        /// </summary>
        public static Geschäftspartner CreateGeschäftspartner(FiBuModul.Base.GeschäftspartnerTyp Typ)
        {
            Geschäftspartner geschäftspartner;
            if (Typ == FiBuModul.Base.GeschäftspartnerTyp.Kunde)
            {
                geschäftspartner = new Kunden();
            }
            else
            {
                geschäftspartner = new Lieferant();
            }
            geschäftspartner.QueryEditmode();
            return geschäftspartner;
        }

        /// <summary>
        /// Picks the class from the row's eTyp; a missing row yields a Kunden constructed with ID
        /// -1.
        /// </summary>
        public static Geschäftspartner CreateGeschäftspartner(int ID)
        {
            object typWert = User.Current.Datenbankverbindung.getScalar("SELECT eTyp FROM kunden WHERE KundenID=" + ID.ToString());
            int typID;
            if (typWert == null)
            {
                typID = 1;
                ID = -1;
            }
            else
            {
                typID = Convert.ToInt32(typWert);
            }
            if (FiBuModul.Base.GeschäftspartnerTyp.GetByID(typID) == FiBuModul.Base.GeschäftspartnerTyp.Kunde)
            {
                return new Kunden(ID);
            }
            return new Lieferant(ID);
        }

        /// <summary>
        /// Stores Text in the static wert before construction so the new-record constructor can log
        /// it; otherwise identical to the overload above.
        /// </summary>
        public static Geschäftspartner CreateGeschäftspartner(FiBuModul.Base.GeschäftspartnerTyp Typ, string Text)
        {
            wert = Text;
            Geschäftspartner geschäftspartner;
            if (Typ == FiBuModul.Base.GeschäftspartnerTyp.Kunde)
            {
                geschäftspartner = new Kunden();
            }
            else
            {
                geschäftspartner = new Lieferant();
            }
            geschäftspartner.QueryEditmode();
            return geschäftspartner;
        }

        /// <summary>
        /// Removes a partner row and what hangs on it without a transaction of its own; Delete()
        /// calls it inside one. Default partners are refused only after the row is read, and a
        /// booked account stops the delete after contacts were detached and the subsidy record
        /// deleted, so only a caller's rollback restores those.
        /// </summary>
        public static void Delete(int GPID)
        {
            int PersonKontoID;
            int KundenzuschussID;
            FiBuModul.Base.GeschäftspartnerTyp Kundentyp;
            FiBuModul.Base.PersonKonto personKonto = null;
            using (DataReaderEx ReaderEx = User.Current.Datenbankverbindung.getResultReaderEx("SELECT KontoID,KundenzuschussID,eTyp FROM kunden WHERE KundenID=" + GPID.ToString(), new Parameter[0]))
            {
                ReaderEx.Read();
                PersonKontoID = ReaderEx.GetNullsafeInt("KontoID");
                Kundentyp = FiBuModul.Base.GeschäftspartnerTyp.GetByID(ReaderEx.GetInt32("eTyp"));
                KundenzuschussID = ReaderEx.GetNullsafeInt("KundenzuschussID");
            }

            // Wenn die 2 Standardgeschäftspartner gelöscht werden sollen
            if (IsDefaultGeschäftspartner(GPID))
            {
                throw new ApplicationException(Sprachtools.Translate("Die {0} darf nicht gelöscht werden.", Kundentyp.Standardbezeichnung));
            }
            // Contacts and appointments of the partner stay in place, set to participant type Kein
            // and participant ID 0.
            User.Current.Datenbankverbindung.UpdateValues("Kontakte", "(eTeilnehmerTyp=" + TeilnehmerTyp.KundeInteressent.ID.ToString() + " OR eTeilnehmerTyp=" + TeilnehmerTyp.LieferantHersteller.ID.ToString() + ") AND TeilnehmerID=" + GPID.ToString(), new Parameter[]
            {
                new Parameter("eTeilnehmerTyp", TeilnehmerTyp.Kein),
                new Parameter("TeilnehmerID", DB_Connection.NullsafeInt(0))
            });
            User.Current.Datenbankverbindung.UpdateValues("Termine", "(eTeilnehmerTyp=" + TeilnehmerTyp.KundeInteressent.ID.ToString() + " OR eTeilnehmerTyp=" + TeilnehmerTyp.LieferantHersteller.ID.ToString() + ") AND TeilnehmerID=" + GPID.ToString(), new Parameter[]
            {
                new Parameter("eTeilnehmerTyp", TeilnehmerTyp.Kein),
                new Parameter("TeilnehmerID", DB_Connection.NullsafeInt(0))
            });
            KundenZuschüsse kundenZuschüsse = null;
            if (DatensatzToolkit.IsValidID(PersonKontoID))
            {
                personKonto = new FiBuModul.Base.PersonKonto(PersonKontoID);
            }
            if (DatensatzToolkit.IsValidID(KundenzuschussID))
            {
                kundenZuschüsse = new KundenZuschüsse(KundenzuschussID);
            }
            if (kundenZuschüsse != null)
            {
                kundenZuschüsse.Delete();
            }
            if ((personKonto != null) && personKonto.KontoBebucht)
            {
                throw new ApplicationException(Sprachtools.Translate("Das Konto ist bereits bebucht, der {0} kann nicht gelöscht werden.", Kundentyp.ToString()));
            }
            // The account is deleted only after the kunden row.
            User.Current.Datenbankverbindung.DeleteRow("kunden", "KundenID=" + GPID.ToString());
            if (personKonto != null)
            {
                personKonto.Delete();
            }
        }

        /// <summary>
        /// Joins only aFirm1 and aFirm2 in SQL, unlike Firmenname; ID 0 or a missing row gives an
        /// empty string.
        /// </summary>
        public static string FirmenBezeichnung(int ID)
        {
            if (ID != 0)
            {
                object bezeichnung = User.Current.Datenbankverbindung.getScalar("SELECT TRIM(CONCAT(aFirm1,' ',aFirm2)) FROM kunden WHERE KundenID=" + ID.ToString());
                if (bezeichnung != null)
                {
                    return bezeichnung.ToString();
                }
                return "";
            }
            return "";
        }

        /// <summary>
        /// Nummer is set to 0 first and stays 0 when the ID is 0 or no row is found.
        /// </summary>
        public static string FirmenBezeichnung(int ID, ref int Nummer)
        {
            Nummer = 0;
            if (ID != 0)
            {
                using (IDataReaderEx PReaderEx = User.Current.Datenbankverbindung.getResultReaderEx("SELECT Nummer,TRIM(CONCAT(aFirm1,' ',aFirm2)) AS aFirm FROM kunden WHERE KundenID=" + ID.ToString()))
                {
                    if (PReaderEx.Read())
                    {
                        Nummer = PReaderEx.GetInt32("Nummer");
                        return PReaderEx.GetString("aFirm");
                    }
                }
                return "";
            }
            return "";
        }

        /// <summary>
        /// An eTyp of 0 returns null; a type other than customer or supplier throws
        /// ZephirConsistencyException.
        /// </summary>
        public static Geschäftspartner GeschäftspartnerLaden(int ID)
        {
            int typID = Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT eTyp FROM kunden WHERE KundenID=" + ID.ToString()));
            if (typID == 0)
            {
                return null;
            }
            FiBuModul.Base.GeschäftspartnerTyp typ = FiBuModul.Base.GeschäftspartnerTyp.GetByID(typID);
            if (typ == FiBuModul.Base.GeschäftspartnerTyp.Kunde)
            {
                return new Kunden(ID);
            }
            if (typ == FiBuModul.Base.GeschäftspartnerTyp.Lieferant)
            {
                return new Lieferant(ID);
            }
            throw new ZephirConsistencyException();
        }

        /// <summary>
        /// Nummer must parse as an integer or Convert.ToInt32 throws. The row is found by number
        /// regardless of type, and loading is handed to KundeLaden or LieferantLaden; eTyp 0 throws
        /// ZephirRecordNotFoundException.
        /// </summary>
        public static Geschäftspartner GeschäftspartnerLaden(string Nummer)
        {
            int kundennummer = Convert.ToInt32(Nummer);
            int typID = Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT eTyp FROM kunden WHERE Nummer=" + kundennummer.ToString()));
            if (typID == 0)
            {
                throw new ZephirRecordNotFoundException();
            }
            FiBuModul.Base.GeschäftspartnerTyp typ = FiBuModul.Base.GeschäftspartnerTyp.GetByID(typID);
            if (typ == FiBuModul.Base.GeschäftspartnerTyp.Kunde)
            {
                return Kunden.KundeLaden(kundennummer);
            }
            if (typ == FiBuModul.Base.GeschäftspartnerTyp.Lieferant)
            {
                return Lieferant.LieferantLaden(kundennummer);
            }
            throw new ZephirConsistencyException();
        }

        /// <summary>
        /// Returns null for a missing row or an unknown type instead of throwing; eTyp is read as a
        /// 16-bit value.
        /// </summary>
        public static Geschäftspartner GetGeschäftspartner(int ID)
        {
            using (IDataReaderEx ReaderEx = User.Current.Datenbankverbindung.getResultReaderEx("SELECT eTyp FROM kunden WHERE KundenID=" + ID.ToString()))
            {
                if (ReaderEx.Read())
                {
                    int typID = ReaderEx.GetInt16("eTyp");
                    if (typID == FiBuModul.Base.GeschäftspartnerTyp.Kunde.ID)
                    {
                        return new Kunden(ID);
                    }
                    if (typID == FiBuModul.Base.GeschäftspartnerTyp.Lieferant.ID)
                    {
                        return new Lieferant(ID);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the master partner ID from vdamasterkunde, or 0 when the partner has no entry
        /// there.
        /// </summary>
        public static int GetVDAmasterGPID(int GPID)
        {
            using (IDataReaderEx ReaderEx = User.Current.Datenbankverbindung.getResultReaderEx("SELECT masterid FROM vdamasterkunde WHERE kundeid=" + GPID.ToString()))
            {
                if (ReaderEx.Read())
                {
                    return ReaderEx.GetNullsafeInt("masterid");
                }
            }
            return 0;
        }

        /// <summary>
        /// Finds the master groups of the partner in vdamasterkunde and lists every member of those
        /// groups; groups whose master has no vda4905gpzuordnung entry yield nothing. For a group
        /// with master 10 and members 10 and 11, two records come back, the one with member 10
        /// flagged as master.
        /// </summary>
        public static List<Pakete.VDAGPDatensatz> GPDatensätzeNachID(int KundenID)
        {
            string sql = "SELECT m.afirm1 AS Masterkunde, m.nummer AS MasterNr, m.kundenid AS MasterID " +
                          ",k.afirm1 AS Unterkunde, k.nummer AS UnterNr, k.kundenid AS UnterID, vgp.kundenNr AS EmpfängerNR, vgp.LieferantenNr AS SenderNr " +
                          "FROM vdamasterkunde v1 " +
                          "JOIN vdamasterkunde v2 ON v1.masterid = v2.masterid " +
                          "JOIN vda4905gpzuordnung vgp ON v2.masterID = vgp.kundeid " +
                          "JOIN kunden k ON v2.kundeid = k.kundenid " +
                          "JOIN kunden m ON v2.masterid = m.kundenid " +
                          "WHERE v1.kundeID = " + KundenID.ToString();
            List<Pakete.VDAGPDatensatz> list = new List<Pakete.VDAGPDatensatz>();
            using (IDataReaderEx ReaderEx = User.Current.Datenbankverbindung.getResultReaderEx(sql, new Parameter[0]))
            {
                while (ReaderEx.Read())
                {
                    int unterID = ReaderEx.GetInt32("UnterID");
                    int masterID = ReaderEx.GetInt32("MasterID");
                    bool istMaster = unterID == masterID;
                    int masternum = ReaderEx.GetInt32("MasterNr");
                    // The label joins number and name, for example "1001 - Name".
                    string unterbezeichnung = ReaderEx.GetString("UnterNr") + " - " + ReaderEx.GetString("Unterkunde");
                    string senderNr = ReaderEx.GetString("SenderNr");
                    string empfängerNr = ReaderEx.GetString("EmpfängerNR");
                    Pakete.VDAGPDatensatz item = new Pakete.VDAGPDatensatz(istMaster, unterID, masterID, unterbezeichnung, empfängerNr, senderNr, masternum);
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Lists members of the given master group as "number - name", ordered by number.
        /// </summary>
        public static List<string> GPnamenNachMasterID(int Mastergp)
        {
            List<string> list = new List<string>();
            using (IDataReaderEx ReaderEx = User.Current.Datenbankverbindung.getResultReaderEx("SELECT k.aFirm1,k.nummer FROM kunden k JOIN vdamasterkunde m ON m.kundeid=k.kundenid AND m.masterid=" + Mastergp.ToString() + " ORDER BY nummer"))
            {
                while (ReaderEx.Read())
                {
                    list.Add(ReaderEx.GetString("nummer") + " - " + ReaderEx.GetString("aFirm1"));
                }
            }
            return list;
        }

        /// <summary>
        /// Lists only the numbers of the given master group's members, ordered by number.
        /// </summary>
        public static List<string> GPnummernNachMasterID(int Mastergp)
        {
            List<string> list = new List<string>();
            using (IDataReaderEx ReaderEx = User.Current.Datenbankverbindung.getResultReaderEx("SELECT k.nummer FROM kunden k JOIN vdamasterkunde m ON m.kundeid=k.kundenid AND m.masterid=" + Mastergp.ToString() + " ORDER BY nummer"))
            {
                while (ReaderEx.Read())
                {
                    list.Add(ReaderEx.GetString("nummer"));
                }
            }
            return list;
        }

        /// <summary>
        /// Parses a deadline text into days. A plain number from 0 to 999 counts as days, a number
        /// followed by T, W or M (any case) as days, weeks or months. "14" gives 14, "2W" gives 14,
        /// "3M" gives (int)(30.5 * 3) = 91. An empty string returns -1 silently; a null argument
        /// makes S.Equals throw.
        /// </summary>
        public static int IntCharToDays(string S)
        {
            int tage = -1;
            char[] einheiten = new char[]
            {
                'T',
                't',
                'W',
                'w',
                'M',
                'm'
            };
            try
            {
                if (!S.Equals(""))
                {
                    int einheitPosition = S.IndexOfAny(einheiten);
                    // A text without a unit has einheitPosition -1 and is parsed whole; a unit at
                    // position 0, as in "T5", also lands here and int.Parse throws
                    // FormatException.
                    if (einheitPosition <= 0 && int.Parse(S) < 1000 && int.Parse(S) >= 0)
                    {
                        tage = int.Parse(S);
                    }
                    else
                    {
                        // Everything from the first unit letter on is the unit, so "2WT" gives
                        // "WT", matches no case and leaves -1. A number without unit but out of
                        // range, such as "1000" or "-5", reaches this line with position -1, and
                        // Substring throws ArgumentOutOfRangeException.
                        string einheit = S.Substring(S.IndexOfAny(einheiten)).ToUpper();
                        int anzahl = int.Parse(S.Substring(0, einheitPosition));
                        switch (einheit)
                        {
                            case "W":
                                if (anzahl >= 0 && anzahl <= 156)
                                {
                                    tage = anzahl * 7;
                                }
                                break;

                            case "M":
                                if (anzahl >= 0 && anzahl <= 36)
                                {
                                    tage = (int)(30.5 * anzahl);
                                }
                                break;

                            case "T":
                                if (anzahl >= 0 && anzahl <= 999)
                                {
                                    tage = anzahl;
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception Ex) when (Ex is FormatException || Ex is ArgumentOutOfRangeException)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Wert muss zwischen 0 und 999 \nzwischen 0T und 999T \nzwischen 0W und 156W \nzwischen 0M und 36M liegen"));
            }
            return tage;
        }

        /// <summary>
        /// True for the default customer and supplier IDs, the same values as DefaultKundenID and
        /// DefaultLieferantID.
        /// </summary>
        public static bool IsDefaultGeschäftspartner(int ID)
        {
            return (ID == 1 || ID == 2);
        }

        /// <summary>
        /// ID 0 or a missing row gives false; otherwise true only for an eTyp equal to 1.
        /// </summary>
        public static bool IstKunde(int GpID)
        {
            if (GpID == 0)
            {
                return false;
            }
            DB_Connection Conn = User.Current.Datenbankverbindung;
            object typWert = Conn.getScalar("SELECT " + Conn.Functions.SQL_Cache.ExpressionString + " eTyp FROM kunden WHERE KundenID=" + GpID.ToString());
            return (typWert != null) && (Convert.ToInt32(typWert) == 1);
        }

        /// <summary>
        /// Returns the partner number as text, or an empty string for ID 0 or a missing row.
        /// </summary>
        public static string Kundennummer(int ID)
        {
            if (ID != 0)
            {
                object kundennummer = User.Current.Datenbankverbindung.getScalar("SELECT Nummer FROM kunden WHERE KundenID=" + ID.ToString());
                if (kundennummer != null)
                {
                    return kundennummer.ToString();
                }
                return "";
            }
            return "";
        }
    }
}
