/*
 * Holds one base article row of the basisartikel table in memory, together with its variants,
 * options, multilingual texts, accounts, tax keys and storage settings, and writes it back. Every
 * instance is filled by Load, which reads one row; related objects such as accounts, tax keys,
 * suppliers, texts and lists are built lazily from the stored IDs the first time their property is
 * read. Most setters first record the old and new value in the default variant's history, but only
 * while variants are loaded, so they can run during Load without loading variants. Changing data
 * needs a row lock taken by QueryEditmode, and Save refuses to run without it. The creating
 * constructors, Save and both Delete methods each run inside one database transaction that is
 * rolled back on any exception, while static helpers answer questions by ID, such as stock
 * presence, open order positions or variant lookup.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Security;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Misc;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Kostenstelle;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Steuerschlüssel.Quellensteuerschlüssel;
using WaWi.Artikel.GlobaleOptionen;
using WaWi.Artikel.Kalkulation;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Optionen;
using WaWi.Artikel.Rabatte;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Customizing;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;
using CallaTia;

namespace WaWi.Artikel.Artikelstamm;

public class BasisArtikel : ILockableDatensatz, ICustomizedRecord, FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.IBasisArtikel
{
    /// <summary>
    /// Cache for the Data property; built on the first read and reused afterwards, so every read of
    /// Data returns the same Record.
    /// </summary>
    private Record _customizing;

    private User User;

    /// <summary>
    /// Row lock on this article's basisartikel row. It is null until a constructor or Load with
    /// InitDataRowLocker true creates it; while it is null, Editiermodus is false and Save refuses
    /// to run.
    /// </summary>
    private DataRowLocker rowLocker;

    /// <summary>
    /// Connection for all reads and transactions of this instance; the constructors take it from
    /// the user, and ÜbernahmeLager replaces it with the current user's connection.
    /// </summary>
    private DB_Connection dbConn;

    /// <summary>
    /// Financial defaults; the creating constructors, the tax-key getters and the
    /// collective-account getters fall back to it when the article has no own value.
    /// </summary>
    public FiBuParameter fibuParameter;

    private BasisartikelImage image;

    /// <summary>
    /// Purchase factor holding the EK quantity, the EK unit, the EK-to-stock factor and its
    /// direction. The setters of EKMenge, FaktorEkZuLager, bFaktorLagerZuEk and EkEinheit never
    /// change it in place: each fetches another factor through GetEinkaufsFaktor, and Save writes
    /// that factor's ID.
    /// </summary>
    private EinkaufsFaktor ekf;

    private WaWiEinheit ekEinheit;

    private WaWiEinheit vkEinheit;

    /// <summary>
    /// Stays null when the loaded row has no valid PPSEinheitID.
    /// </summary>
    private Einheit ppsEinheit;

    private KategorienListe kategorienListe;

    private StrukturenListe strukturenListe;

    private MehrsprachenText kurzBeschr;

    private MehrsprachenText langBeschr;

    private Steuerschlüssel qStGewinnJurPerson;

    private Steuerschlüssel qStGewinnNatPerson;

    private Steuerschlüssel stSchlEK;

    private Steuerschlüssel stSchlVK;

    /// <summary>
    /// Withholding-tax keys assigned to the row loaded last; QuellenSteuerschlüsselGwStkopieren
    /// assigns them to whatever artikelID holds when it runs.
    /// </summary>
    private List<Steuerschlüssel> qStSchlüsselListe;

    private IKontoInterface erlöskonto;

    private IKontoInterface kostenkonto;

    private Kostenstelle kostenstelle;

    private Kostenstelle kostenträger;

    private IKontoInterface sammelkontoEK;

    private IKontoInterface sammelkontoVK;

    /// <summary>
    /// Options keyed by an int; loaded on the first read of Optionen, or filled by
    /// CopyArtikeloptionen for a copy.
    /// </summary>
    private SortedList<int, ArtikelOption2> optionen;

    /// <summary>
    /// Variants of this article. The item at index 0 is the default variant, whose history receives
    /// the change entries of the guarded setters.
    /// </summary>
    private VariantenCollection varianten;

    private Lieferant hersteller;

    private Lieferant lieferant;

    /// <summary>
    /// The defaults from here to artikelTyp are in force only until Load overwrites them from the
    /// row.
    /// </summary>
    private BruttoNetto bruttoNetto = BruttoNetto.Netto;

    private SerienNrVerw serienNrVerw = SerienNrVerw.Keine;

    private ChargenNrVerw chargenNrVerw = ChargenNrVerw.Keine;

    private ZeichnungsNrVerw zeichnungsNrVerw = ZeichnungsNrVerw.Keine;

    private EkpSchema ekpSchema = EkpSchema.EkpManuell;

    private ArtikelTyp artikelTyp = ArtikelTyp.Warenartikel;

    /// <summary>
    /// Null for a freshly created article; Save sets it to the database time before writing the
    /// row.
    /// </summary>
    [ZephirNonSerialisable]
    public ZephirDate ÄnderungsDatum;

    [ZephirNonSerialisable]
    public ZephirDate ErstellungsDatum;

    [ZephirNonSerialisable]
    public ZephirDate LetzterEinkauf;

    [ZephirNonSerialisable]
    public ZephirDate LetzterVerkauf;

    private ZephirDate versionVon;

    private bool änderungssperre;

    private bool archiv;

    private bool artikelsperreEK;

    private bool artikelsperreVK;

    /// <summary>
    /// Reset to false by Load, Save, Delete and Reject; within this class only its public setter
    /// can make it true.
    /// </summary>
    private bool bekFaktorBezugGeändert;

    private bool bestandführung;

    private bool bfaktorPPSZuVk;

    private bool boni;

    private bool deleted;

    /// <summary>
    /// True only while Delete(bool) runs, so the Varianten getter does not build a fresh default
    /// variant once the last stored one has been deleted.
    /// </summary>
    private bool deleting;

    private bool einkaufkonsignation;

    /// <summary>
    /// Set by the creating constructors and cleared by Save; while it is set, Reject deletes the
    /// row again.
    /// </summary>
    private bool isnew;

    private bool kalkulationssperre;

    private bool lagerplatzführung;

    private bool löschmarke;

    private bool löschsperre;

    private bool mlführung;

    private bool modified;

    private bool negativbestandwarnung;

    private bool negativbestandzulassen;

    private bool positionsrabatt;

    private bool provision;

    /// <summary>
    /// Takes the QStSchlüsselkopieren argument of the last Load; QuellenSteuerschlüsselGwStkopieren
    /// clears it on its first run, so the keys are copied at most once per load.
    /// </summary>
    private bool quellensteuerkopieren;

    private bool rohs;

    private bool skonto;

    private bool verkaufkonsignation;

    private bool verfügtbestandüberschreitenzulassen;

    private bool webshop;

    /// <summary>
    /// Minutes with one decimal. Save stores them as whole tenths and Load divides by 10 again, so
    /// 12.3 is stored as 123 and read back as 12.3.
    /// </summary>
    private decimal lohnminuten;

    public static bool ASCII_IMPORT;

    public bool UpdateTechnologie = true;

    public bool UpdateWerkzeug = true;

    private int artikelID;

    /// <summary>
    /// Factor from the VK (stock) unit to the PPS unit; with the default 1 both units convert one
    /// to one.
    /// </summary>
    private decimal faktorLagerZuPPS = decimal.One;

    /// <summary>
    /// The IDs from here down to stSchlVkID start at -1 until Load sets them; the lazy getters only
    /// build an object when IsValidID accepts the ID.
    /// </summary>
    private int defaultherstellerID = -1;

    private int defaultlieferantID = -1;

    private int erlösKontoID = -1;

    private int kostenKontoID = -1;

    private int kostenstelleID = -1;

    private int kostenträgerID = -1;

    private int qSTGewinnJurPersonID = -1;

    private int qStGewinnNatPersonID = -1;

    private int stSchlEkID = -1;

    private int stSchlVkID = -1;

    private int garantieek;

    private int garantievk;

    private int intralandid;

    private int intraregionid;

    private int kurzBeschrID;

    private int langBeschrID;

    private int ppsEinheitID;

    /// <summary>
    /// Zero means the article has no own collective account: the SammelkontoEK and SammelkontoVK
    /// getters then take the financial default and store its ID here.
    /// </summary>
    private int sammelkontoEKID;

    private int sammelkontoVKID;

    private string bauform = "";

    private string fakturahinweis = "";

    private string infofeld = "";

    private string letztesKalkulationsschema = "";

    private string letztesKalkulationsschemaEinkaufsstaffeln = "";

    private string letztesKalkulationsschemaHerstellkosten = "";

    private string matchcode = "";

    private string version = "";

    /// <summary>
    /// Quantity the VK price refers to; the VKMenge setter rejects zero and negative values.
    /// </summary>
    private decimal vkMenge = Decimal.One;

    private string warennummer = "";

    private string zeichnungsnummer = "";

    /// <summary>
    /// Used only by the static lookups, which call Load themselves afterwards; it takes the current
    /// user and that user's connection and loads nothing.
    /// </summary>
    private BasisArtikel()
    {
        User = User.Current;
        dbConn = User.Datenbankverbindung;
        fibuParameter = FiBuParameter.GetFibuParameter();
    }

    /// <summary>
    /// Creates a new article from the preset row with ID 1, which the static Delete refuses to
    /// remove. The preset row and its default variant are loaded first, then a new basisartikel row
    /// is inserted and the remaining state is attached to the new ID: withholding-tax keys,
    /// accounts, tax keys, texts, categories, one copied variant and its default storage place. All
    /// of it runs in one transaction, and the article ends locked for editing and marked new and
    /// modified, so Reject deletes it again.
    /// </summary>
    public BasisArtikel(User User)
    {
        IDbTransaction dbTrans = null;
        try
        {
            this.User = User;
            dbConn = this.User.Datenbankverbindung;
            dbTrans = dbConn.BeginTransaction();
            fibuParameter = FiBuParameter.GetFibuParameter();
            Load(1, true);
            artikelID = 1;
            // Reading DefaultVariante here loads the preset's variants, because artikelID still
            // refers to row 1. The copy made from this variant later must not take over its
            // technology and tool, so both IDs are reset first.
            var vorlagenVariante = DefaultVariante;
            vorlagenVariante.TechnologieID = 0;
            vorlagenVariante.WerkzeugID = 0;
            // Multi-storage handling from the preset is kept only if the storage setup has it
            // switched on; going through the property puts the change into the history.
            if (mlführung && !LagerEinrichtung.GetEinrichtung().MLFührung)
            {
                MLFührung = false;
            }

            ErstellungsDatum = new ZephirDate(dbConn.GetDateTime());
            ÄnderungsDatum = null;
            // From here on artikelID refers to the new row. Only the factor, creation date and
            // unit columns are written now; the other columns keep the table defaults until Save
            // writes the whole row.
            artikelID = dbConn.InsertValues_ID("basisartikel", new Parameter("EKFaktorID", ekf.ID),
                new Parameter("dateAngelegt", ErstellungsDatum), new Parameter("PPSEinheitID", ppsEinheit.ID),
                new Parameter("eEkEinheitModus", EkEinheitModus), new Parameter("eVkEinheitModus", vkEinheit.Modus),
                new Parameter("VkEinheitID", vkEinheit.Einheit.ID));
            // Must run after the insert, because it assigns the preset's withholding-tax keys to
            // the new artikelID, and before QueryEditmode, whose reload uses the copy flag false
            // and would cancel the copy.
            QuellenSteuerschlüsselGwStkopieren(fibuParameter);
            // Accounts and tax keys that are still missing after loading the preset are taken from
            // the financial parameters.
            if (Kostenkonto == null)
            {
                kostenkonto = fibuParameter.Kostenkonto;
            }

            if (Erlöskonto == null)
            {
                erlöskonto = fibuParameter.Erlöskonto;
            }

            if (SteuerschlüsselEK == null)
            {
                stSchlEK = new Steuerschlüssel(this.User, fibuParameter.StSchlEinkaufID);
            }

            if (SteuerschlüsselVK == null)
            {
                stSchlVK = new Steuerschlüssel(this.User, fibuParameter.StSchlVerkaufID);
            }

            // When a collective-account ID is present, the account is replaced through the
            // property setter by the financial default account, which also writes a history entry.
            if (sammelkontoEKID.IsValidID())
            {
                SammelkontoEK = fibuParameter.Verbindlichkeitenkonto;
            }

            if (sammelkontoVKID.IsValidID())
            {
                SammelkontoVK = fibuParameter.Forderungenkonto;
            }

            // The lock is created for the new ID. QueryEditmode then reloads the fields from the
            // new row and calls Load on the preset variants still held in varianten.
            rowLocker = CreateDataRowLocker();
            QueryEditmode();
            // The new variant is built from the preset variant with its history switched off, so
            // the copying leaves no history entries. Clearing varianten afterwards removes the
            // preset variants and leaves the new one as the only, and therefore default, variant.
            Artikel neueVariante = new (vorlagenVariante, this, false, true);
            neueVariante.History.Enabled = false;
            varianten.Clear();
            varianten.Add(neueVariante);
            image = new BasisartikelImage(artikelID);
            // Duplicates the text row named by kurzBeschrID and points the article at the
            // duplicate, so editing this article's text leaves the source text unchanged; the long
            // text below follows the same rule.
            if (kurzBeschrID.IsValidID())
            {
                kurzBeschrID =
                    MehrsprachenText.Duplicate(dbConn, kurzBeschrID);
                kurzBeschr = new MehrsprachenText(kurzBeschrID);
            }

            if (langBeschrID.IsValidID())
            {
                langBeschrID =
                    MehrsprachenText.Duplicate(dbConn, langBeschrID);
                langBeschr = new MehrsprachenText(langBeschrID);
            }

            // Builds the category list of the preset row (ID 1) and copies its assignments to the
            // new ID; the copy becomes this article's list.
            KategorienListe kategorienListe =
                new (this.User, 1, "ArtikelKategorienzuordnung", "BasisArtikelID",
                    KategorienTyp.ArtikelKategorien, DefaultVariante.History);
            this.kategorienListe = kategorienListe.CopyToID(artikelID);
            neueVariante.History.Enabled = true;
            // Gives the new variant the preset's default storage place with its minimum, maximum
            // and norm stock. A result of 0 means the preset has none, and the variant keeps its
            // own setting.
            var lagerplatzID = ÜbernahmeLager(neueVariante.ID, 1);
            if (lagerplatzID != 0)
            {
                neueVariante.DefaultLager = LagerManager.GetLagerPlatz(lagerplatzID);
            }

            // Only after the commit is the article marked new and modified, so an exception
            // earlier never leaves these flags set.
            dbTrans.Commit();
            isnew = true;
            modified = true;
        }
        catch (Exception ex)
        {
            // dbTrans is still null when the failure happened before BeginTransaction returned;
            // otherwise all writes of this constructor are undone before the exception is
            // rethrown.
            dbTrans?.Rollback();
            throw ex;
        }
    }

    /// <summary>
    /// Errstellt eine BasisArtikel-Instanz
    /// </summary>
    public BasisArtikel(User User, int BasisartikelID)
    {
        this.User = User;
        dbConn = this.User.Datenbankverbindung;
        fibuParameter = FiBuParameter.GetFibuParameter();
        Load(BasisartikelID, true, false);
        image = new BasisartikelImage(artikelID);
    }

    /// <summary>
    /// Erstellt eine Kopie von einem bereits bestehenden Artikel in datenbank
    /// </summary>
    public BasisArtikel(BasisArtikel CopyValue, bool AuchRabatteKopieren, bool AuchFakturahinweis)
    {
        // For production articles the PPS library's CheckDemoConstraints is called through
        // reflection with a single null argument. When it returns true the constructor returns at
        // once, leaving an object with no connection, no ID and no loaded data.
        if (CopyValue.ArtikelTyp == WaWi.Artikel.Artikelstamm.ArtikelTyp.Produktionsartikel &&
            (bool)ObjectSupport.InvokeStaticMethod(Dlls.PPS, "PPS.Planung.Technologien.Technologie", "CheckDemoConstraints",
                new object[1]))
        {
            return;
        }

        try
        {
            User = User.Current;
            dbConn = User.Current.Datenbankverbindung;
            // The transaction is kept by dbConn itself, so Commit and Rollback further down go
            // through the connection rather than a transaction object.
            dbConn.BeginTransaction();
            fibuParameter = FiBuParameter.GetFibuParameter();
            ErstellungsDatum = new ZephirDate(dbConn.GetDateTime());
            ÄnderungsDatum = null;
            // Loads the source row into this instance with the withholding-tax copy switched on;
            // the insert right after switches artikelID to the new row.
            Load(CopyValue.ID, true);
            artikelID = dbConn.InsertValues_ID("basisartikel", new Parameter("EKFaktorID", EKFaktorID),
                new Parameter("dateAngelegt", dbConn.GetDateTime()), new Parameter("PPSEinheitID", ppsEinheitID),
                new Parameter("eEkEinheitModus", EkEinheitModus), new Parameter("eVkEinheitModus", VkEinheit.Modus),
                new Parameter("VkEinheitID", VkEinheit.Einheit.ID));
            ArtikelTyp = CopyValue.ArtikelTyp;
            if (!AuchFakturahinweis)
            {
                fakturahinweis = "";
            }

            // Runs before QueryEditmode for the same reason as in the new-article constructor: its
            // reload sets the copy flag to false.
            QuellenSteuerschlüsselGwStkopieren(fibuParameter);
            // The image object is bound to the new ID and receives the source's image bytes.
            image = new BasisartikelImage(artikelID)
            {
                ImageData = CopyValue.ImageData
            };
            // Both texts of the source are duplicated, so the copy owns its own text rows and
            // edits to either article do not affect the other.
            if (CopyValue.KurzBeschreibung.ID.IsValidID())
            {
                kurzBeschrID = MehrsprachenText.Duplicate(User.Current.Datenbankverbindung,
                    CopyValue.KurzBeschreibung.ID);
                kurzBeschr = new MehrsprachenText(kurzBeschrID);
            }

            if (CopyValue.LangBeschreibung.ID.IsValidID())
            {
                langBeschrID = MehrsprachenText.Duplicate(User.Current.Datenbankverbindung,
                    CopyValue.LangBeschreibung.ID);
                langBeschr = new MehrsprachenText(langBeschrID);
            }

            rowLocker = CreateDataRowLocker();
            QueryEditmode();
            // CopyVarianten must run before the category and structure lists below are read,
            // because the KategorienListe getter passes DefaultVariante.History to the list it
            // creates.
            CopyArtikeloptionen(CopyValue);
            CopyVarianten(CopyValue, AuchRabatteKopieren);
            // Categories and structures are added one by one to the lists of the new ID, which the
            // getters create on first use.
            if (CopyValue.KategorienListe != null)
            {
                foreach (Kategorie kategorie in CopyValue.KategorienListe.Items)
                {
                    KategorienListe.Add(kategorie.KategorienID, kategorie.Bezeichnung);
                }
            }

            if (CopyValue.strukturenListe != null)
            {
                foreach (Struktur struktur in CopyValue.strukturenListe.Items)
                {
                    StrukturenListe.Add(struktur.StrukturID, struktur.Bezeichnung);
                }
            }

            // A copy never starts archived; the setter records this in the new default variant's
            // history.
            Archiv = false;
            dbConn.Commit();
            isnew = true;
            modified = true;
        }
        catch (Exception ex)
        {
            dbConn.Rollback();
            throw ex;
        }
    }

    /// <summary>
    /// Customizing record for the basisartikel table, created on the first read and then reused.
    /// </summary>
    public IData Data
    {
        get
        {
            if (_customizing == null)
            {
                _customizing = new Record(this, Fenvito.Dal.Schema.Tables.Basisartikel);
            }

            return _customizing;
        }
    }

    /// <summary>
    /// Produktionsimport is never kept: it is stored as Warenartikel, while the history entry shows
    /// the value that was passed in. Like the other guarded setters, the history call is skipped
    /// while no variant is loaded, so Load can use this setter without loading variants.
    /// </summary>
    public ArtikelTyp ArtikelTyp
    {
        get => artikelTyp;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Artikeltyp"), artikelTyp, value);
            }

            artikelTyp = value == ArtikelTyp.Produktionsimport ? ArtikelTyp.Warenartikel : value;
        }
    }

    public SerienNrVerw SerienNrVerw
    {
        get => serienNrVerw;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Seriennummernverwaltung"),
                    serienNrVerw, value);
            }

            serienNrVerw = value;
        }
    }

    public ChargenNrVerw ChargenNrVerw
    {
        get => chargenNrVerw;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Chargennummernverwaltung"),
                    chargenNrVerw, value);
            }

            chargenNrVerw = value;
        }
    }

    public ZeichnungsNrVerw ZeichnungsNrVerw
    {
        get => zeichnungsNrVerw;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Zeichnungsnummernverwaltung"),
                    zeichnungsNrVerw, value);
            }

            zeichnungsNrVerw = value;
        }
    }

    /// <summary>
    /// Getter and setter both first turn ImmerHerstellungskosten into EkpManuell for articles that
    /// are not production articles, so even a read can change the field.
    /// </summary>
    public EkpSchema EkpSchema
    {
        get
        {
            EkpSchemasetzen();
            return ekpSchema;
        }
        set
        {
            // Scheme IDs below 0 or above EkpSchema.MaxID are ignored without error and without
            // history entry.
            var schemaID = value.ID;
            if (0 > schemaID || schemaID > EkpSchema.MaxID)
            {
                return;
            }

            EkpSchemasetzen();
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("EK-Preis Schema"), ekpSchema, value);
            }

            ekpSchema = value;
        }
    }

    public ZephirDate VersionVon
    {
        get => versionVon;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Datum Versionsänderung"),
                    versionVon, value);
            }

            versionVon = value;
        }
    }

    public BruttoNetto BruttoNetto
    {
        get => bruttoNetto;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Preisbezug"), bruttoNetto, value);
            }

            bruttoNetto = value;
        }
    }

    /// <summary>
    /// Built from defaultherstellerID on the first read while that ID is valid. The setter keeps
    /// object and ID in step, deriving the ID with GetNullSafeID, which also accepts null.
    /// </summary>
    public Lieferant Hersteller
    {
        get
        {
            if (hersteller == null && defaultherstellerID.IsValidID())
            {
                hersteller = new Lieferant(defaultherstellerID);
            }

            return hersteller;
        }
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Hersteller"), hersteller, value);
            }

            hersteller = value;
            defaultherstellerID = DatensatzToolkit.GetNullSafeID(value);
        }
    }

    /// <summary>
    /// Same lazy loading and ID handling as Hersteller, based on defaultlieferantID.
    /// </summary>
    public Lieferant Lieferant
    {
        get
        {
            if (lieferant == null && defaultlieferantID.IsValidID())
            {
                lieferant = new Lieferant(defaultlieferantID);
            }

            return lieferant;
        }
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Lieferant"), lieferant, value);
            }

            lieferant = value;
            defaultlieferantID = DatensatzToolkit.GetNullSafeID(value);
        }
    }

    /// <summary>
    /// A new schema collection is built on every read and searched by the stored schema name; no
    /// result is cached.
    /// </summary>
    public Kalkulationsschema KalkulationsSchema
    {
        get
        {
            KalkulationsschemenCollection kalkulationsschemenCollection = new ();
            return kalkulationsschemenCollection.GetByName(LetztesKalkulationsSchema);
        }
    }

    public Kalkulationsschema KalkulationsSchemaHerstellkosten
    {
        get
        {
            KalkulationsschemenCollection kalkulationsschemenCollection = new ();
            return kalkulationsschemenCollection.GetByName(LetztesKalkulationsschemaHerstellkosten);
        }
    }

    /// <summary>
    /// Replaces the purchase factor directly, without history entry and without the stock check the
    /// factor setters make.
    /// </summary>
    public void Set_EKFaktor(EinkaufsFaktor EKF)
    {
        ekf = EKF;
    }

    /// <summary>
    /// Null is rejected. Another purchase factor is fetched only when the unit's Einheit ID differs
    /// from the current factor's unit; the EK quantity, display factor and direction are carried
    /// over.
    /// </summary>
    public WaWiEinheit EkEinheit
    {
        get => ekEinheit;
        set
        {
            if (value == null)
            {
                throw new ArgumentNullException();
            }

            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("EK-Einheit"), ekf.EkEinheit,
                    value.Einheit);
            }

            if (ekf.EkEinheitID != value.Einheit.ID)
            {
                ekf = EinkaufsFaktor.GetEinkaufsFaktor(ekf.EKMenge, ekf.FaktorEkZuLagerZurAnzeige, value.ID,
                    ekf.bFaktorLagerZuEk);
            }

            ekEinheit = value;
        }
    }

    /// <summary>
    /// Null is rejected; the history records the unit names rather than the unit objects.
    /// </summary>
    public WaWiEinheit VkEinheit
    {
        get => vkEinheit;
        set
        {
            if (value == null)
            {
                throw new ArgumentNullException();
            }

            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("VK-Einheit"),
                    vkEinheit.Bezeichnung, value.Bezeichnung);
            }

            vkEinheit = value;
        }
    }

    public WaWiEinheitModus EkEinheitModus => ekEinheit.Modus;

    public Einheit PPSEinheit
    {
        get => ppsEinheit;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("PPS-Einheit"), ppsEinheit, value);
            }

            ppsEinheit = value;
        }
    }

    public string WarenNummer
    {
        get => warennummer;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Warennummer"), warennummer, value);
            }

            warennummer = value;
        }
    }

    /// <summary>
    /// Created on first read for the current ArtikelID. Its constructor receives
    /// DefaultVariante.History, so the first read also loads the variants when none are loaded.
    /// </summary>
    public KategorienListe KategorienListe
    {
        get
        {
            if (kategorienListe == null)
            {
                kategorienListe = new KategorienListe(User, ArtikelID, "ArtikelKategorienzuordnung",
                    "BasisArtikelID", KategorienTyp.ArtikelKategorien, DefaultVariante.History, -1, true);
            }

            return kategorienListe;
        }
    }
    
    /// <summary>
    /// Created on first read for the current ArtikelID.
    /// </summary>
    public StrukturenListe StrukturenListe
    {
        get
        {
            if (strukturenListe == null)
            {
                strukturenListe = new StrukturenListe(User, ArtikelID, "ArtikelKategorienzuordnung",
                    "BasisArtikelID", true);
            }

            return strukturenListe;
        }
    }

    /// <summary>
    /// Built lazily from kurzBeschrID; Save saves it before writing the row.
    /// </summary>
    public MehrsprachenText KurzBeschreibung
    {
        get
        {
            if (kurzBeschr == null)
            {
                kurzBeschr = new MehrsprachenText(User, kurzBeschrID, false);
            }

            return kurzBeschr;
        }
    }

    public MehrsprachenText LangBeschreibung
    {
        get
        {
            if (langBeschr == null)
            {
                langBeschr = new MehrsprachenText(User, langBeschrID, false);
            }

            return langBeschr;
        }
    }

    /// <summary>
    /// The default storage place lives on the default variant; this property only forwards to it
    /// and adds the history entry.
    /// </summary>
    public LagerPlatz DefaultLager
    {
        get => DefaultVariante.DefaultLager;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Standardlager"), DefaultLager, value);
            }

            DefaultVariante.DefaultLager = value;
        }
    }

    public SortedList<int, ArtikelOption2> Optionen
    {
        get
        {
            if (optionen == null)
            {
                OptionenLaden();
            }

            return optionen;
        }
    }

    /// <summary>
    /// If the first entry is null, the collection is dropped so that Varianten rebuilds it before
    /// index 0 is read again.
    /// </summary>
    public Artikel DefaultVariante
    {
        get
        {
            if (Varianten[0] == null)
            {
                varianten = null;
            }

            return Varianten[0];
        }
    }

    /// <summary>
    /// Rebuilt whenever the collection is null or empty, so an empty article queries again on every
    /// read. With a counted LiteVersion license all stored variants are loaded in ascending ID
    /// order; otherwise one new Artikel is created, but not while deleting or after deletion. The
    /// created Artikel objects are not kept here, so they reach varianten only by adding
    /// themselves, for example through AddVariante.
    /// </summary>
    public VariantenCollection Varianten
    {
        get
        {
            if (varianten == null || varianten.Count == 0)
            {
                varianten = new VariantenCollection();
                if (Lizenzen.GetLicenseCount(LizenzTyp.LiteVersion) > 0)
                {
                    var strArray =
                        dbConn.getSingleColumn(
                            "SELECT DISTINCT VariantenID FROM varianten WHERE BasisArtikelID=" +
                            artikelID + " ORDER BY VariantenID ASC");
                    foreach (string str3 in strArray)
                    {
                        new Artikel(this, int.Parse(str3));
                    }
                }
                else if (!deleting && !deleted)
                {
                    new Artikel(this);
                }
            }

            return varianten;
        }
    }

    /// <summary>
    /// The withholding-tax getters build the key once from the stored ID; the setters replace
    /// object and ID together.
    /// </summary>
    public Steuerschlüssel QStGewinnJurPerson
    {
        get
        {
            if (qSTGewinnJurPersonID.IsValidID() && qStGewinnJurPerson == null)
            {
                qStGewinnJurPerson = new Steuerschlüssel(User, qSTGewinnJurPersonID);
            }

            return qStGewinnJurPerson;
        }
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(
                    Sprachtools.Translate("Quellensteuerschlüssel Gewinn Jur. Person"), qStGewinnJurPerson,
                    value);
            }

            qStGewinnJurPerson = value;
            qSTGewinnJurPersonID = DatensatzToolkit.GetNullSafeID(value);
        }
    }

    public Steuerschlüssel QStGewinnNatPerson
    {
        get
        {
            if (qStGewinnNatPersonID.IsValidID() && qStGewinnNatPerson == null)
            {
                qStGewinnNatPerson = new Steuerschlüssel(User, qStGewinnNatPersonID);
            }

            return qStGewinnNatPerson;
        }
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(
                    Sprachtools.Translate("Quellensteuerschlüssel Gewinn Nat. Person"), qStGewinnNatPerson,
                    value);
            }

            qStGewinnNatPerson = value;
            qStGewinnNatPersonID = DatensatzToolkit.GetNullSafeID(value);
        }
    }

    /// <summary>
    /// Resolves in three steps: the cached key, a key built from stSchlEkID, and otherwise the
    /// financial purchase default. The fallback overwrites stSchlEkID, so after the first read the
    /// article carries the default and Save writes it. Example: stSchlEkID is not valid and the
    /// default ID is 7, so stSchlEkID becomes 7 and the key for 7 is returned.
    /// </summary>
    public Steuerschlüssel SteuerschlüsselEK
    {
        get
        {
            if (stSchlEkID.IsValidID() && stSchlEK == null)
            {
                stSchlEK = new Steuerschlüssel(User, stSchlEkID);
            }

            if (stSchlEK != null)
            {
                return stSchlEK;
            }

            stSchlEkID = fibuParameter.StSchlEinkaufID;
            if (stSchlEkID.IsValidID() && stSchlEK == null) stSchlEK = Steuerschlüssel.LoadSpeicherobjekt(stSchlEkID);

            return stSchlEK;
        }
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Steuerschlüssel Einkauf"),
                    stSchlEK, value);
            }

            stSchlEK = value;
            stSchlEkID = DatensatzToolkit.GetNullSafeID(value);
        }
    }

    /// <summary>
    /// Same three-step resolution as SteuerschlüsselEK, using the financial sales default.
    /// </summary>
    public Steuerschlüssel SteuerschlüsselVK
    {
        get
        {
            if (stSchlVkID.IsValidID() && stSchlVK == null)
            {
                stSchlVK = new Steuerschlüssel(User, stSchlVkID);
            }

            if (stSchlVK != null)
            {
                return stSchlVK;
            }

            stSchlVkID = fibuParameter.StSchlVerkaufID;
            if (stSchlVkID.IsValidID() && stSchlVK == null) stSchlVK = Steuerschlüssel.LoadSpeicherobjekt(stSchlVkID);

            return stSchlVK;
        }
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Steuerschlüssel Verkauf"),
                    stSchlVK, value);
            }

            stSchlVK = value;
            stSchlVkID = DatensatzToolkit.GetNullSafeID(value);
        }
    }

    /// <summary>
    /// Lazy; the ErlöskontoID setter drops the cached account, so the next read builds it from the
    /// new ID.
    /// </summary>
    public IKontoInterface Erlöskonto
    {
        get
        {
            if (erlösKontoID.IsValidID() && erlöskonto == null)
            {
                erlöskonto = new SachKonto(erlösKontoID);
            }

            return erlöskonto;
        }
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Erlöskonto"), erlöskonto, value);
            }

            erlöskonto = value;
            erlösKontoID = DatensatzToolkit.GetNullSafeID(value);
        }
    }

    public IKontoInterface Kostenkonto
    {
        get
        {
            if (kostenKontoID.IsValidID() && kostenkonto == null)
            {
                kostenkonto = new SachKonto(kostenKontoID);
            }

            return kostenkonto;
        }
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Kostenkonto"), kostenkonto, value);
            }

            kostenkonto = value;
            kostenKontoID = DatensatzToolkit.GetNullSafeID(value);
        }
    }

    public IKontoInterface SammelkontoEK
    {
        // An ID of 0 means no own account: the getter then takes the liabilities account from the
        // financial parameters and stores its ID, so the next Save writes it. A cached account
        // while the ID is 0 only gets its ID copied into the field.
        get
        {
            if (sammelkontoEK == null)
            {
                if (sammelkontoEKID != 0)
                {
                    sammelkontoEK = KontoFactory.CreateKonto(User, sammelkontoEKID, KontoArt.Sachkonto);
                }
                else
                {
                    sammelkontoEK = fibuParameter.Verbindlichkeitenkonto;
                    sammelkontoEKID = fibuParameter.Verbindlichkeitenkonto.ID;
                }
            }
            else if (sammelkontoEKID == 0)
            {
                sammelkontoEKID = sammelkontoEK.ID;
            }

            return sammelkontoEK;
        }
        // Null sets the ID to 0, which makes the next read fall back to the financial default.
        // Only a non-null account is written to the history, and that call reads DefaultVariante
        // without the usual check for loaded variants, so it can load them.
        set
        {
            var altesKontoEK = sammelkontoEK;
            sammelkontoEK = value;
            if (sammelkontoEK != null)
            {
                sammelkontoEKID = sammelkontoEK.ID;
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Sammelkonto EK"), altesKontoEK,
                    value);
            }
            else
            {
                sammelkontoEKID = 0;
            }
        }
    }

    public IKontoInterface SammelkontoVK
    {
        // Same rules as SammelkontoEK, with the receivables account as default.
        get
        {
            if (sammelkontoVK == null)
            {
                if (sammelkontoVKID != 0)
                {
                    sammelkontoVK = KontoFactory.CreateKonto(User, sammelkontoVKID, KontoArt.Sachkonto);
                }
                else
                {
                    sammelkontoVK = fibuParameter.Forderungenkonto;
                    sammelkontoVKID = fibuParameter.Forderungenkonto.ID;
                }
            }
            else if (sammelkontoVKID == 0)
            {
                sammelkontoVKID = sammelkontoVK.ID;
            }

            return sammelkontoVK;
        }
        set
        {
            var altesKontoVK = sammelkontoVK;
            sammelkontoVK = value;
            if (sammelkontoVK != null)
            {
                sammelkontoVKID = sammelkontoVK.ID;
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Sammelkonto VK"), altesKontoVK,
                    value);
            }
            else
            {
                sammelkontoVKID = 0;
            }
        }
    }

    /// <summary>
    /// Kostenstelle and Kostenträger load lazily from their IDs; the setters replace object and ID
    /// together.
    /// </summary>
    public Kostenstelle Kostenstelle
    {
        get
        {
            if (kostenstelleID.IsValidID() && kostenstelle == null)
            {
                kostenstelle = new Kostenstelle(User, kostenstelleID);
            }

            return kostenstelle;
        }
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Kostenstelle"), kostenstelle,
                    value);
            }

            kostenstelle = value;
            kostenstelleID = DatensatzToolkit.GetNullSafeID(value);
        }
    }

    public Kostenstelle Kostenträger
    {
        get
        {
            if (kostenträgerID.IsValidID() && kostenträger == null)
            {
                kostenträger = new Kostenstelle(User, kostenträgerID);
            }

            return kostenträger;
        }
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Kostenträger"), kostenträger,
                    value);
            }

            kostenträger = value;
            kostenträgerID = DatensatzToolkit.GetNullSafeID(value);
        }
    }

    public bool Änderungssperre
    {
        get => änderungssperre;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Änderungssperre"), änderungssperre,
                    value);
            }

            änderungssperre = value;
        }
    }

    public bool Archiv
    {
        get => archiv;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Archiv"), archiv, value);
            }

            archiv = value;
        }
    }

    /// <summary>
    /// Uses the in-memory flags; ArtikelSperreDB reads the stored ones instead.
    /// </summary>
    public bool ArtikelSperre => artikelsperreEK || artikelsperreVK;

    /// <summary>
    /// Reads both lock flags from the stored row without touching the fields, so it reflects the
    /// saved state even while unsaved edits exist. A missing row throws.
    /// </summary>
    public bool ArtikelSperreDB
    {
        get
        {
            var readerEx =
                dbConn.getResultReaderEx(
                    "SELECT bArtikelsperreEK,bArtikelsperreVK FROM basisartikel WHERE BasisArtikelID=" +
                    artikelID);
            bool gesperrt;
            using (readerEx)
            {
                if (!readerEx.Read())
                {
                    throw new ApplicationException(Sprachtools.Translate(
                        "Der von Ihnen gesuchte Basisartikel existiert nicht."));
                }

                gesperrt = readerEx.GetBoolean(0) || readerEx.GetBoolean(1);
            }

            return gesperrt;
        }
    }

    public bool ArtikelSperreEK
    {
        get => artikelsperreEK;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Artikelsperre EK"),
                    artikelsperreEK, value);
            }

            artikelsperreEK = value;
        }
    }

    /// <summary>
    /// Unlike ArtikelSperreDB, reading this overwrites the in-memory EK flag with the stored value,
    /// so an unsaved change of ArtikelSperreEK is lost.
    /// </summary>
    public bool ArtikelSperreEK_DB
    {
        get
        {
            using (var dataReaderEx =
                   dbConn.getResultReaderEx(
                       "SELECT bArtikelsperreEK FROM basisartikel WHERE BasisArtikelID=" + artikelID))
            {
                if (!dataReaderEx.Read())
                {
                    throw new ApplicationException(Sprachtools.Translate(
                        "Der von Ihnen gesuchte Basisartikel existiert nicht."));
                }

                artikelsperreEK = dataReaderEx.GetBoolean("bArtikelsperreEK");
            }

            return artikelsperreEK;
        }
    }

    public bool ArtikelSperreVK
    {
        get => artikelsperreVK;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Artikelsperre VK"),
                    artikelsperreVK, value);
            }

            artikelsperreVK = value;
        }
    }

    /// <summary>
    /// Same as ArtikelSperreEK_DB for the VK flag: the stored value replaces the in-memory one.
    /// </summary>
    public bool ArtikelSperreVK_DB
    {
        get
        {
            using (var dataReaderEx =
                   dbConn.getResultReaderEx(
                       "SELECT bArtikelsperreVK FROM basisartikel WHERE BasisArtikelID=" + artikelID))
            {
                if (!dataReaderEx.Read())
                {
                    throw new ApplicationException(Sprachtools.Translate(
                        "Der von Ihnen gesuchte Basisartikel existiert nicht."));
                }

                artikelsperreVK = dataReaderEx.GetBoolean("bArtikelsperreVK");
            }

            return artikelsperreVK;
        }
    }

    [ZephirNonSerialisable]
    public int ArtikelID => artikelID;

    public bool bEkFaktorBezugGeändert
    {
        get => bekFaktorBezugGeändert;
        set => bekFaktorBezugGeändert = value;
    }

    /// <summary>
    /// Switching stock keeping off also clears storage-place keeping directly, without its own
    /// history entry; switching it on leaves storage-place keeping as it was.
    /// </summary>
    public bool Bestandführung
    {
        get => bestandführung;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Bestandsführung"), bestandführung,
                    value);
            }

            bestandführung = value;
            if (!value)
            {
                lagerplatzführung = false;
            }
        }
    }

    private bool bFaktorPPSzuVK => bfaktorPPSZuVk;

    /// <summary>
    /// Does nothing when the value is unchanged. The direction may change only while no stock
    /// object of any variant exists, counting objects even when their quantities sum to zero. The
    /// history shows the direction as a pair of unit names, then a factor with the new direction
    /// and the old quantity, factor and unit is fetched.
    /// </summary>
    public bool bFaktorLagerZuEk
    {
        get => ekf.bFaktorLagerZuEk;
        set
        {
            if (ekf.bFaktorLagerZuEk == value)
            {
                return;
            }

            if (LagerobjekteSindVorhanden(true))
            {
                throw new ZephirIllegalOperationException(
                    Sprachtools.Translate("Der Faktorbezug kann nicht geändert werden da der Artikel noch Bestand hat."));
            }

            if (value)
            {
                if (varianten != null && varianten.Count > 0)
                {
                    DefaultVariante.History.OnUpdateValue(
                        Sprachtools.Translate("Bezug des Umrechnungsfaktors Einheiten EK-VK"),
                        Sprachtools.Translate("EK-Einheit"), Sprachtools.Translate("VK-Einheit"));
                }
            }
            else if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(
                    Sprachtools.Translate("Bezug des Umrechnungsfaktors Einheiten EK-VK"),
                    Sprachtools.Translate("VK-Einheit"), Sprachtools.Translate("EK-Einheit"));
            }

            ekf = EinkaufsFaktor.GetEinkaufsFaktor(ekf.EKMenge, ekf.FaktorEkZuLagerZurAnzeige, ekf.EkEinheitID, value);
        }
    }

    public bool Boni
    {
        get => boni;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Boni"), boni, value);
            }

            boni = value;
        }
    }

    /// <summary>
    /// The getter reads only the default variant; the setter writes every variant, loading them
    /// first if needed.
    /// </summary>
    public bool CacheEKP
    {
        get => DefaultVariante.CacheEKP;
        set
        {
            foreach (Artikel artikel in Varianten)
            {
                artikel.CacheEKP = value;
            }
        }
    }

    [ZephirNonSerialisable]
    public bool Deleted => deleted;

    public bool Dienstleistung => artikelTyp.ID == ArtikelTyp.Dienstleistung.ID;

    /// <summary>
    /// False when no row locker exists.
    /// </summary>
    [ZephirNonSerialisable]
    public bool Editiermodus => rowLocker is { Editiermodus: true };

    public bool EinkaufKonsignation
    {
        get => einkaufkonsignation;
        set => einkaufkonsignation = value;
    }

    [ZephirNonSerialisable]
    public bool IsNew => isnew;

    public bool Kalkulationssperre
    {
        get => kalkulationssperre;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Kalkulationssperre"),
                    kalkulationssperre, value);
            }

            kalkulationssperre = value;
        }
    }

    public bool LagerplatzFührung
    {
        get => lagerplatzführung;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Lagerplatzführung"),
                    lagerplatzführung, value);
            }

            lagerplatzführung = value;
        }
    }

    /// <summary>
    /// Always reads false and ignores assignments, so the value set in Load is dropped and Save
    /// always writes false.
    /// </summary>
    public bool Lebenslauf
    {
        get => false;
        set
        {
        }
    }

    public bool Löschmarke
    {
        get => löschmarke;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Löschmarke"), löschmarke, value);
            }

            löschmarke = value;
        }
    }

    public bool Löschsperre
    {
        get => löschsperre;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Löschsperre"), löschsperre, value);
            }

            löschsperre = value;
        }
    }

    public bool MLFührung
    {
        get => mlführung;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Mehrlagerführung"), mlführung,
                    value);
            }

            mlführung = value;
        }
    }

    [ZephirNonSerialisable]
    public bool Modified => modified;

    public bool Negativbestandwarnung
    {
        get => negativbestandwarnung;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Negativbestandwarnung"),
                    negativbestandwarnung, value);
            }

            negativbestandwarnung = value;
        }
    }

    public bool NegativbestandZulassen
    {
        get => negativbestandzulassen;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Negativbestand zulassen"),
                    negativbestandzulassen, value);
            }

            negativbestandzulassen = value;
        }
    }

    /// <summary>
    /// True as soon as serial, batch or drawing numbers are managed for the article.
    /// </summary>
    public bool Objektverwaltung =>
        serienNrVerw != SerienNrVerw.Keine ||
        chargenNrVerw != ChargenNrVerw.Keine ||
        zeichnungsNrVerw != ZeichnungsNrVerw.Keine;

    public bool PositionsRabatt
    {
        get => positionsrabatt;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Positionsrabatt"),
                    positionsrabatt, value);
            }

            positionsrabatt = value;
        }
    }

    public bool Provision
    {
        get => provision;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Provision"), provision, value);
            }

            provision = value;
        }
    }

    public bool Rohs
    {
        get => rohs;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("RoHS"), rohs, value);
            }

            rohs = value;
        }
    }

    public bool Skonto
    {
        get => skonto;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Skonto"), skonto, value);
            }

            skonto = value;
        }
    }

    public bool VerfügtbestandüberschreitenZulassen
    {
        get => verfügtbestandüberschreitenzulassen;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Bestand - Verfügbar < Minimum Bestand"),
                    verfügtbestandüberschreitenzulassen, value);
            }

            verfügtbestandüberschreitenzulassen = value;
        }
    }

    public bool VerkaufKonsignation
    {
        get => verkaufkonsignation;
        set => verkaufkonsignation = value;
    }

    public bool Webshop
    {
        get => webshop;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Webshop"), webshop, value);
            }

            webshop = value;
        }
    }

    /// <summary>
    /// The old value for the history entry comes from ImageDataReadNoDB; the new bytes go to the
    /// image object and are written by Save.
    /// </summary>
    public byte[] ImageData
    {
        get => image.ImageData;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Artikelbild"),
                    image.ImageDataReadNoDB, value);
            }

            image.ImageData = value;
        }
    }

    /// <summary>
    /// Ignored without error while no variant is loaded, even for invalid values. Otherwise zero or
    /// a negative value throws; a valid one is logged and a factor with the new quantity and the
    /// old factor, unit and direction is fetched.
    /// </summary>
    public decimal EKMenge
    {
        get => ekf.EKMenge;
        set
        {
            if (varianten == null || varianten.Count <= 0)
            {
                return;
            }

            if (value <= Decimal.Zero)
            {
                throw new ArgumentException("EKMenge <= 0");
            }

            DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("EK-Preis pro"), ekf.EKMenge, value);
            ekf = EinkaufsFaktor.GetEinkaufsFaktor(value,
                ekf.FaktorEkZuLagerZurAnzeige,
                ekf.EkEinheitID,
                ekf.bFaktorLagerZuEk);
        }
    }

    /// <summary>
    /// Unchanged values are ignored. Any change is refused while stock objects exist, zero sums
    /// counted, and otherwise leads to a factor with the new value and the old quantity, unit and
    /// direction.
    /// </summary>
    public decimal FaktorEkZuLager
    {
        get => ekf.FaktorEkZuLagerZurAnzeige;
        set
        {
            if (ekf.FaktorEkZuLagerZurAnzeige == value)
            {
                return;
            }

            if (LagerobjekteSindVorhanden(true))
            {
                throw new ZephirIllegalOperationException(
                    Sprachtools.Translate("Der Faktor kann nicht geändert werden, da der Artikel noch Bestand hat."));
            }

            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(
                    Sprachtools.Translate("Umrechnungsfaktor EK-Einheit zu VK-Einheit"),
                    ekf.FaktorEkZuLagerZurAnzeige, value);
            }

            ekf = EinkaufsFaktor.GetEinkaufsFaktor(ekf.EKMenge, value, ekf.EkEinheitID, ekf.bFaktorLagerZuEk);
        }
    }

    /// <summary>
    /// The unit conversions of this class use the Berechnung value; the setter and the history use
    /// the Anzeige value.
    /// </summary>
    public decimal FaktorEkZuLagerZurAnzeige => ekf.FaktorEkZuLagerZurAnzeige;

    public decimal FaktorEkZuLagerZurBerechnung => ekf.FaktorEkZuLagerZurBerechnung;

    public decimal FaktorLagerZuPPS
    {
        get => faktorLagerZuPPS;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(
                    Sprachtools.Translate("Umrechnungsfaktor VK-Einheit zu PPS-Einheit"), faktorLagerZuPPS,
                    value);
            }

            faktorLagerZuPPS = value;
        }
    }

    public int EkEinheitID => ekEinheit.ID;

    public int EKFaktorID => ekf.ID;

    /// <summary>
    /// Setting the ID drops the cached account, so the next read of Erlöskonto builds it from the
    /// new ID.
    /// </summary>
    public int ErlöskontoID
    {
        get => erlösKontoID;
        set
        {
            erlösKontoID = value;
            erlöskonto = null;
        }
    }

    public int HerstellerID
    {
        get => defaultherstellerID;
        set => defaultherstellerID = value;
    }

    /// <summary>
    /// Rounded to one decimal with decimal.Round's default rounding to even: 2.25 becomes 2.2 and
    /// 2.35 becomes 2.4.
    /// </summary>
    public decimal Lohnminuten
    {
        get => lohnminuten;
        set => lohnminuten = decimal.Round(value, 1);
    }

    public int GarantieEK
    {
        get => garantieek;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Garantie Einkauf"), garantieek,
                    value);
            }

            garantieek = value;
        }
    }

    public int GarantieVK
    {
        get => garantievk;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Garantie Verkauf"), garantievk,
                    value);
            }

            garantievk = value;
        }
    }

    [ZephirNonSerialisable]
    public int ID => artikelID;

    public int IntraLandID
    {
        get => intralandid;
        set => intralandid = value;
    }

    public int IntraRegionID
    {
        get => intraregionid;
        set => intraregionid = value;
    }

    public int KostenkontoID
    {
        get => kostenKontoID;
        set
        {
            kostenKontoID = value;
            kostenkonto = null;
        }
    }

    /// <summary>
    /// Same rules as EKMenge: ignored while no variant is loaded, zero or negative values throw,
    /// and valid values are logged before being stored.
    /// </summary>
    public decimal VKMenge
    {
        get => vkMenge;
        set
        {
            if (varianten == null || varianten.Count <= 0)
            {
                return;
            }

            if (value <= Decimal.Zero)
            {
                throw new ArgumentException("VKMenge <= 0");
            }

            DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("VK-Preis pro"), vkMenge, value);
            vkMenge = value;
        }
    }

    public int KurzBeschreibungID => kurzBeschrID;

    public int LangBeschreibungID => langBeschrID;

    public int LieferantID
    {
        get => defaultlieferantID;
        set => defaultlieferantID = value;
    }

    /// <summary>
    /// Drops the cached account; setting 0 makes the getter fall back to the financial default.
    /// </summary>
    public int SammelkontoEKID
    {
        get => sammelkontoEKID;
        set
        {
            sammelkontoEKID = value;
            sammelkontoEK = null;
        }
    }

    public int SammelkontoVKID
    {
        get => sammelkontoVKID;
        set
        {
            sammelkontoVKID = value;
            sammelkontoVK = null;
        }
    }

    /// <summary>
    /// Sets only the ID; a key already cached in stSchlEK stays and is still returned by
    /// SteuerschlüsselEK, and the same holds for the VK ID.
    /// </summary>
    public int SteuerschlüsselEKID
    {
        get => stSchlEkID;
        set => stSchlEkID = value;
    }

    public int SteuerschlüsselVKID
    {
        get => stSchlVkID;
        set => stSchlVkID = value;
    }

    public string Bauform
    {
        get => bauform;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Bauform"), bauform, value);
            }

            bauform = value;
        }
    }

    /// <summary>
    /// Name of the unit held by the purchase factor.
    /// </summary>
    public string EKEinheit => ekf.EkEinheit.Bezeichnung;

    public string Fakturahinweis
    {
        get => fakturahinweis;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Fakturahinweis"), fakturahinweis,
                    value);
            }

            fakturahinweis = value;
        }
    }

    public string Infofeld
    {
        get => infofeld;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Infofeld"), infofeld, value);
            }

            infofeld = value;
        }
    }

    public string LetztesKalkulationsSchema
    {
        get => letztesKalkulationsschema;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Letztes Kalkulationsschema"),
                    letztesKalkulationsschema, value);
            }

            letztesKalkulationsschema = value;
        }
    }

    public string LetztesKalkulationsschemaEinkaufsstaffeln
    {
        get => letztesKalkulationsschemaEinkaufsstaffeln;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(
                    Sprachtools.Translate("Letztes Kalkulationsschema Einkaufsstaffeln"),
                    letztesKalkulationsschemaEinkaufsstaffeln, value);
            }

            letztesKalkulationsschemaEinkaufsstaffeln = value;
        }
    }

    public string LetztesKalkulationsschemaHerstellkosten
    {
        get => letztesKalkulationsschemaHerstellkosten;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(
                    Sprachtools.Translate("Letztes Kalkulationsschema Herstellkosten"),
                    letztesKalkulationsschemaHerstellkosten, value);
            }

            letztesKalkulationsschemaHerstellkosten = value;
        }
    }

    public string Matchcode
    {
        get => matchcode;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Matchcode"), matchcode, value);
            }

            matchcode = value;
        }
    }

    public string Version
    {
        get => version;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Version"), version, value);
            }

            version = value;
        }
    }

    public string VKEinheit => vkEinheit.Bezeichnung;

    public string Zeichnungsnummer
    {
        get => zeichnungsnummer;
        set
        {
            if (varianten != null && varianten.Count > 0)
            {
                DefaultVariante.History.OnUpdateValue(Sprachtools.Translate("Zeichnungsnummer"), zeichnungsnummer,
                    value);
            }

            zeichnungsnummer = value;
        }
    }

    /// <summary>
    /// When no collection exists yet, it is built from the stored variant IDs in ascending order:
    /// the passed object is used for its own ID, and each other ID gets a new Artikel. Those are
    /// built while varianten is already set, so any re-entry here takes the Contains path instead
    /// of querying again. A variant not yet stored is appended at the end.
    /// </summary>
    internal void AddVariante(Artikel Artikel)
    {
        if (varianten == null)
        {
            varianten = new VariantenCollection();
            var gespeicherteVariantenIDs =
                dbConn.getSingleColumn(
                    "SELECT DISTINCT VariantenID FROM varianten WHERE BasisArtikelID=" + artikelID +
                    " ORDER BY VariantenID ASC");
            foreach (string variantenIDText in gespeicherteVariantenIDs)
            {
                var variID = int.Parse(variantenIDText);
                if (variID == Artikel.ID)
                {
                    varianten.Add(Artikel);
                }
                else
                {
                    new Artikel(this, variID);
                }
            }
        }

        if (!varianten.Contains(Artikel))
        {
            varianten.Add(Artikel);
        }
    }

    /// <summary>
    /// Combines several queries with UNION; any row with a base article ID counts as use. The first
    /// branch matches outsourced-work positions of technologies with an order whose status is not
    /// Abgeschlossen; since that comparison stands in WHERE, a technology without any order does
    /// not match. The second matches every own-work assignment of a variant, whatever the status.
    /// The third matches material assignments whose order is missing or not finished.
    /// </summary>
    public bool ArtikelInPPSVerwendet()
    {
        var sql = new StringBuilder("(SELECT v.basisartikelid ")
            .Append("FROM varianten v ")
            .Append("JOIN fremdleistungtechposzuo fltpz ON v.aartikelnummer = fltpz.aartikelnummer ")
            .Append("JOIN techposition pos ON fltpz.techposid=pos.positionid ")
            .Append("JOIN technologie tech ON tech.technologieid=pos.technologieid ")
            .Append("LEFT JOIN fertigungsauftrag fa ON fa.technologieid=tech.technologieid ")
            .Append("WHERE v.basisartikelid = ").Append(ID).Append(" AND fa.estatus<> ")
            .Append((int)FertigungsauftragStatus.Abgeschlossen).Append(")")

            .Append(" UNION ")
            .Append(
                "(SELECT v.basisartikelid FROM eigenleistungbmzuo e JOIN varianten v ON e.variantenid = v.variantenid WHERE v.basisartikelid =")
            .Append(ID).Append(")")
            .Append(" UNION ")
            .Append("(SELECT v.basisartikelid FROM varianten v ")
            .Append("JOIN TechPosMatZuordnung tpmz ON v.variantenid = tpmz.variantenid AND v.basisartikelid = ")
            .Append(ID)
            .Append(" JOIN technologie tech ON tpmz.obertechnologieid=tech.technologieid ")
            .Append("LEFT JOIN fertigungsauftrag fa ON fa.technologieid=tech.technologieid ")
            .Append("WHERE ")
            .Append("(fa.estatus IS NULL OR fa.estatus <> ")
            .Append((int)FertigungsauftragStatus.Abgeschlossen)
            .Append(") AND ")
            .Append("((tpmz.technologieid IS NOT NULL) OR ")
            .Append("(tpmz.technologieid IS NULL AND fa.technologieid = tpmz.obertechnologieid)))");

        // Production articles are also used when a technology number equals one of their article
        // numbers, either as material through techposmatzuordnung or as the original technology of
        // an order that is missing a status or not finished.
        if (artikelTyp == ArtikelTyp.Produktionsartikel)
        {
            sql.Append(" UNION ")
                .Append("(SELECT v.basisartikelid ")
                .Append("FROM techposmatzuordnung t ")
                .Append("JOIN technologie tech ON t.TechnologieID = tech.TechnologieID ")
                .Append("JOIN varianten v ON v.aartikelnummer = tech.atechnologienummer ")
                .Append("WHERE v.basisartikelid = ")
                .Append(ID)
                .Append(") ")

                .Append(" UNION ")
                .Append("(SELECT v.basisartikelid FROM fertigungsauftrag fa ")
                .Append("JOIN technologie tech ON fa.originaltechnologieid=tech.technologieid ")
                .Append("JOIN varianten v ON v.aartikelnummer = tech.atechnologienummer ")
                .Append("WHERE v.basisartikelid = ")
                .Append(ID)
                .Append(" AND (fa.estatus<> ").Append((int)FertigungsauftragStatus.Abgeschlossen)
                .Append(" OR fa.estatus IS NULL))");
        }


        using var dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx(sql.ToString());
        while (dataReaderEx.Read())
        {
            if (!dataReaderEx.IsDBNull("basisartikelid"))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Each option is cloned for this article. An empty source gives an empty list rather than
    /// null, so Optionen will not load options from the database afterwards.
    /// </summary>
    private void CopyArtikeloptionen(BasisArtikel CopyValue)
    {
        optionen = new SortedList<int, ArtikelOption2>(CopyValue.Optionen.Count);
        if (CopyValue.Optionen.Count <= 0)
        {
            return;
        }

        foreach (var keyValuePair in CopyValue.Optionen)
        {
            optionen.Add(keyValuePair.Key, new ArtikelOption2(this, keyValuePair.Value));
        }
    }

    /// <summary>
    /// The default variant is copied first so it lands at index 0; the other variants follow in the
    /// source's order, each with the same discount flag.
    /// </summary>
    private void CopyVarianten(BasisArtikel CopyValue, bool AuchRabatteKopieren)
    {
        varianten ??= new VariantenCollection();

        varianten.Add(
            new Artikel(CopyValue.DefaultVariante, this, AuchRabatteKopieren));
        if (CopyValue.Varianten.Count <= 1)
        {
            return;
        }

        for (var index = 1; index < CopyValue.Varianten.Count; ++index)
        {
            varianten.Add(new Artikel(CopyValue.Varianten[index], this, AuchRabatteKopieren));
        }
    }

    private DataRowLocker CreateDataRowLocker()
    {
        return new DataRowLocker(User, "basisartikel", "BasisartikelID", artikelID);
    }

    /// <summary>
    /// Takes the VersionHash of the loaded row, which Load passes in when InitDataRowLocker is set.
    /// </summary>
    private DataRowLocker CreateDataRowLocker(ulong VersionHash)
    {
        return new DataRowLocker(User, "basisartikel", "BasisartikelID", artikelID, VersionHash);
    }

    /// <summary>
    /// Deletes without asking which supplier catalogue entries go with the article.
    /// </summary>
    public void Delete()
    {
        Delete(false);
    }

    /// <summary>
    /// Deletes the article after a permission check and an optional dialog about supplier catalogue
    /// entries. Edit mode is taken before the transaction starts, so an article locked by another
    /// user throws before anything is written. Inside the transaction, catalogue entries are
    /// handled, the static Delete removes the row and its references, then the history and every
    /// variant are deleted; the flags change only after the commit, and deleting is reset in every
    /// case.
    /// </summary>
    public void Delete(bool QueryLieferantenkatalog)
    {
        try
        {
            // Missing delete permission is only reported to the user; the method returns without
            // deleting and without an exception.
            User.Current.RolePermissionEx("16", RoleAccess.Delete);
        }
        catch (SecurityException)
        {
            ZephirEvents.Notification(Sprachtools.Translate("Keine Berechtigung zum Löschen dieses Artikels."));
            return;
        }

        if (Deleted)
        {
            throw new ApplicationException(Sprachtools.Translate("Artikel bereits gelöscht."));
        }

        List<int> nichtAngehakteLieferantenartikel = new ();
        List<int> angehakteLieferantenartikel = new ();
        // The dialog appears only when it lists entries. Cancel ends the method before anything
        // changes; otherwise unchecked entries lose their link to the article, and the discounts
        // of checked entries are saved before deleting.
        if (QueryLieferantenkatalog)
        {
            using (var lieferantenArtikelMitStammartikelLöschenDlg =
                   new LieferantenartikelMitStammartikelLöschenDlg(Varianten, true))
            {
                if (lieferantenArtikelMitStammartikelLöschenDlg.ListViewItemsCount > 0)
                {
                    if (lieferantenArtikelMitStammartikelLöschenDlg.ShowDialog(ZephirBaseForm4.MainWindow) ==
                        DialogResult.Cancel)
                    {
                        return;
                    }

                    nichtAngehakteLieferantenartikel = lieferantenArtikelMitStammartikelLöschenDlg.UnCheckedLieferantenartikel();
                    angehakteLieferantenartikel = lieferantenArtikelMitStammartikelLöschenDlg.CheckedLieferantenartikel();
                }
            }
        }


        QueryEditmode();
        try
        {
            deleting = true;
            dbConn.BeginTransaction();
            if (nichtAngehakteLieferantenartikel.Count > 0)
            {
                Lieferantenkatalog.Lieferantenkatalog.SetStammartikelNull(nichtAngehakteLieferantenartikel, Varianten);
            }

            if (angehakteLieferantenartikel.Count > 0)
            {
                Lieferantenkatalog.Lieferantenkatalog.SichereFLRabatteVormLöschen(angehakteLieferantenartikel, Varianten);
            }

            Delete(artikelID);
            DefaultVariante.History.Delete();
            // The loop ends only when each variant's Delete removes it from the collection. The
            // deleting flag keeps the Varianten getter from creating a new default variant once
            // the collection is empty.
            while (Varianten.Count != 0)
            {
                Varianten[0].Delete();
            }

            dbConn.Commit();
            deleted = true;
            modified = false;
            bEkFaktorBezugGeändert = false;
        }
        catch (Exception ex)
        {
            dbConn.Rollback();
            throw ex;
        }
        finally
        {
            deleting = false;
        }
    }

    /// <summary>
    /// With FaktorEkZuLagerZurBerechnung 12, 3 EK units become 36 VK units.
    /// </summary>
    public decimal EkEinheitZuVkEinheit(decimal Menge)
    {
        return Menge * FaktorEkZuLagerZurBerechnung;
    }

    /// <summary>
    /// Production cost as EK price scheme is allowed only for production articles; any other type
    /// falls back to the manual scheme.
    /// </summary>
    private void EkpSchemasetzen()
    {
        if (ArtikelTyp != ArtikelTyp.Produktionsartikel && ekpSchema == EkpSchema.ImmerHerstellungskosten)
        {
            ekpSchema = EkpSchema.EkpManuell;
        }
    }

    /// <summary>
    /// Loads the production costs of the default variant only.
    /// </summary>
    public Fertigungskosten[] GetKostenHerstellung()
    {
        return Fertigungskosten.Load(DefaultVariante.ID);
    }

    public bool LagerobjekteSindVorhanden(bool NullSummenAlsVorhanden)
    {
        return LagerobjekteSindVorhanden(ID, NullSummenAlsVorhanden);
    }

    /// <summary>
    /// Does nothing when no row locker exists.
    /// </summary>
    public void LeaveEditmode()
    {
        rowLocker?.LeaveEditmode();
    }

    /// <summary>
    /// Loads without a row locker and without copying withholding-tax keys.
    /// </summary>
    private void Load(string Condition)
    {
        Load(Condition, false, false);
    }

    /// <summary>
    /// Läd einen Basisartikel von der Datenbank.
    /// </summary>
    private void Load(int BasisartikelID, bool QStSchlüsselkopieren)
    {
        Load("WHERE ba.BasisArtikelID=" + BasisartikelID, false, QStSchlüsselkopieren);
    }

    /// <summary>
    /// Läd einen Basisartikel von der Datenbank.
    /// </summary>
    private void Load(int BasisartikelID, bool InitDataRowLocker, bool QStSchlüsselkopieren)
    {
        Load("WHERE ba.BasisArtikelID=" + BasisartikelID, InitDataRowLocker, QStSchlüsselkopieren);
    }

    /// <summary>
    /// Fills every stored field of the instance from one basisartikel row. The reader is disposed
    /// when the method ends, and a missing row throws ZephirRecordNotFoundException.
    /// </summary>
    private void Load(string Condition, bool InitDataRowLocker, bool QStSchlüsselkopieren)
    {
        var sql = "SELECT ba.* FROM basisartikel ba ";
        // Condition is appended unchanged: a WHERE clause, or in the static lookups a JOIN that
        // picks the row through a variant. Only the first row read is used.
        using var dataReader = dbConn.getResultReaderEx(sql + Condition);
        if (!dataReader.Read())
        {
            throw new ZephirRecordNotFoundException(
                Sprachtools.Translate("Der von Ihnen gesuchte Basisartikel existiert nicht."));
        }

        // The flag is set, and the keys of this row are loaded, before anything else, so a later
        // QuellenSteuerschlüsselGwStkopieren copies exactly the keys of this row.
        quellensteuerkopieren = QStSchlüsselkopieren;
        artikelID = dataReader.GetInt32("basisartikelid");
        qStSchlüsselListe =
            Steuerschlüssel.QuellensteuerschlüsselLadenArtikel(artikelID);
        if (InitDataRowLocker)
        {
            rowLocker = CreateDataRowLocker(Convert.ToUInt64(dataReader.GetInt64("VersionHash")));
        }

        defaultherstellerID =
            DB_Connection.DBToInt(dataReader["DefaultHerstellerID"]);
        defaultlieferantID =
            DB_Connection.DBToInt(dataReader["DefaultLieferantID"]);
        matchcode = dataReader.GetString("aMatchCode");
        versionVon = dataReader.GetZephirDate("dateVersionVon");
        version = dataReader.GetString("aVersion");
        zeichnungsnummer = dataReader.GetString("aZeichnungsnummer");
        infofeld = dataReader.GetString("aInfofeld");
        // Goes through the property, which turns Produktionsimport into Warenartikel.
        ArtikelTyp = ArtikelTyp.GetByID(dataReader.GetInt32("eArtikelTyp"));
        ekpSchema = EkpSchema.GetByID(dataReader.GetInt32("eEKPSchema"));
        serienNrVerw = SerienNrVerw.GetByID(dataReader.GetInt32("eSerienNrVerw"));
        // An unknown stored ID gives null, which is replaced by Keine through the property; the
        // same holds for the batch and drawing number settings below.
        if (serienNrVerw == null)
        {
            SerienNrVerw = SerienNrVerw.Keine;
        }

        chargenNrVerw = ChargenNrVerw.GetByID(dataReader.GetInt32("eChargenNrVerw"));
        if (ChargenNrVerw == null)
        {
            ChargenNrVerw = ChargenNrVerw.Keine;
        }

        zeichnungsNrVerw = ZeichnungsNrVerw.GetByID(dataReader.GetInt32("eZeichnungsNrVerw"));
        if (ZeichnungsNrVerw == null)
        {
            ZeichnungsNrVerw = ZeichnungsNrVerw.Keine;
        }

        // The EK unit is taken from the purchase factor; the VK unit is looked up separately by
        // its stored ID.
        ekf = EinkaufsFaktor.GetEinkaufsFaktor(dataReader.GetInt32("EKFaktorID"));
        ekEinheit = new WaWiEinheit(ekf.EkEinheit, (WaWiEinheitModus)dataReader.GetInt32("eEkEinheitModus"));
        vkEinheit = new WaWiEinheit(
            EinheitenTabelle.GetEinheitByID(dataReader.GetInt32("VkEinheitID")),
            (WaWiEinheitModus)dataReader.GetInt32("eVkEinheitModus"));
        vkMenge = dataReader.GetDecimal("fpVKMenge");
        ppsEinheitID = dataReader.GetNullsafeInt("PPSEinheitID");
        if (ppsEinheitID.IsValidID())
        {
            ppsEinheit = EinheitenTabelle.GetEinheitByID(ppsEinheitID);
        }

        faktorLagerZuPPS = dataReader.GetDecimal("fpFaktorVKzuPPS");
        bekFaktorBezugGeändert = false;
        // The column holds tenths of minutes; see the lohnminuten field.
        lohnminuten = dataReader.GetDecimal("deziLohnminuten") / 10;
        archiv = dataReader.GetBoolean("bArchiv");
        löschsperre = dataReader.GetBoolean("bLoeschsperre");
        löschmarke = dataReader.GetBoolean("bLoeschmarke");
        mlführung = dataReader.GetBoolean("bMLFuehrung");
        änderungssperre = dataReader.GetBoolean("bAendersperre");
        verkaufkonsignation = dataReader.GetBoolean("bVerkaufKonsignation");
        einkaufkonsignation = dataReader.GetBoolean("bEinkaufKonsignation");
        bestandführung = dataReader.GetBoolean("bBestandfuehrung");
        lagerplatzführung = dataReader.GetBoolean("bLagerplatzfuehrung");
        Lebenslauf = dataReader.GetBoolean("bLebenslauf");
        negativbestandwarnung = dataReader.GetBoolean("bNegativbestandwarnung");
        negativbestandzulassen = dataReader.GetBoolean("bNegativbestandZulassen");
        verfügtbestandüberschreitenzulassen = dataReader.GetBoolean("bVerfuegtbestandueberschreitenZulassen");
        // Only the IDs are refreshed here; account, tax-key, cost-centre and supplier objects
        // cached earlier stay and are still returned by their getters.
        kostenKontoID = DB_Connection.DBToInt(dataReader["KostenkontoID"]);
        erlösKontoID = DB_Connection.DBToInt(dataReader["ErloesKontoID"]);
        stSchlEkID = DB_Connection.DBToInt(dataReader["StSchlEkID"]);
        stSchlVkID = DB_Connection.DBToInt(dataReader["StSchlVkID"]);
        sammelkontoEKID = dataReader.GetNullsafeInt("SammelkontoEK");
        sammelkontoVKID = dataReader.GetNullsafeInt("SammelkontoVK");
        qStGewinnNatPersonID =
            DB_Connection.DBToInt(dataReader["QStGewinnNatPersID"]);
        qSTGewinnJurPersonID =
            DB_Connection.DBToInt(dataReader["QStGewinnJurPersID"]);
        kostenstelleID = DB_Connection.DBToInt(dataReader["KostenstelleID"]);
        kostenträgerID = DB_Connection.DBToInt(dataReader["KostentraegerID"]);
        kurzBeschrID = dataReader.GetNullsafeInt("kurzBeschrID");
        langBeschrID = dataReader.GetNullsafeInt("langBeschrID");
        bruttoNetto = BruttoNetto.GetByID(dataReader.GetInt32("eBruttoNetto"));
        ErstellungsDatum = dataReader.GetZephirDate("dateAngelegt");
        ÄnderungsDatum = dataReader.GetZephirDate("dateGeaendert");
        LetzterEinkauf = dataReader.GetZephirDate("dateLtzEinkauf");
        LetzterVerkauf = dataReader.GetZephirDate("dateLtzVerkauf");
        artikelsperreEK = dataReader.GetBoolean("bArtikelSperreEK");
        artikelsperreVK = dataReader.GetBoolean("bArtikelSperreVK");
        provision = dataReader.GetBoolean("bProvision");
        rohs = dataReader.GetBoolean("bROHS");
        skonto = dataReader.GetBoolean("bSkonto");
        positionsrabatt = dataReader.GetBoolean("bPositionsRabatt");
        boni = dataReader.GetBoolean("bBoni");
        kalkulationssperre = dataReader.GetBoolean("bKalksperre");
        webshop = dataReader.GetBoolean("bWebshop");
        // Surrounding whitespace of the invoice note is removed on load.
        fakturahinweis = dataReader.GetString("aFakturahinweis").Trim();
        garantieek = dataReader.GetInt32("garantieEK");
        garantievk = dataReader.GetInt32("garantieVK");
        IntraLandID = dataReader.GetNullsafeInt("IntraLandID");
        IntraRegionID = dataReader.GetNullsafeInt("IntraRegionID");
        warennummer = dataReader.GetString("aWarenNr");
        bauform = dataReader.GetString("aBauform");
        letztesKalkulationsschema = dataReader.GetString("aLetztesKalkulationsschema");
        letztesKalkulationsschemaHerstellkosten =
            dataReader.GetString("aLetztesKalkulationsschemaHerstellkosten");
        letztesKalkulationsschemaEinkaufsstaffeln =
            dataReader.GetString("aLetztesKalkulationsschemaEinkaufsstaffeln");
    }
    public void OptionenLaden()
    {
        optionen = ArtikelOption2.AlleArtikelOptionen(artikelID);
    }

    /// <summary>
    /// Goes through Optionen, so options not yet loaded are read first and then saved back.
    /// </summary>
    private void OptionenSpeichern()
    {
        foreach (var artikelOption2 in Optionen.Values)
        {
            artikelOption2.Save();
        }
    }

    /// <summary>
    /// Options may be changed only when a LiteVersion license is counted; the Varianten getter uses
    /// the same count to decide between loading stored variants and creating one new variant.
    /// </summary>
    public bool OptionenVeränderbar()
    {
        return Lizenzen.GetLicenseCount(LizenzTyp.LiteVersion) != 0;
    }

    public decimal PpsEinheitZuEkEinheit(decimal Menge)
    {
        return Menge / (faktorLagerZuPPS * FaktorEkZuLagerZurBerechnung);
    }

    public decimal PpsEinheitZuVkEinheit(decimal Menge)
    {
        return Menge / FaktorLagerZuPPS;
    }

    /// <summary>
    /// Kopiert die aktuellen Steuerschlüssel falls der Artikel noch nicht gespeichert ist
    /// </summary>
    private void QuellenSteuerschlüsselGwStkopieren(FiBuParameter FibuParam)
    {
        if (!FibuParam.Quellensteuermöglich || !quellensteuerkopieren)
        {
            return;
        }

        quellensteuerkopieren = false;
        if (qStSchlüsselListe == null)
        {
            return;
        }

        foreach (var quellensteuerschlüssel in qStSchlüsselListe)
        {
            Steuerschlüssel.ArtikelzuordnungSpeichern(quellensteuerschlüssel.ID, artikelID);
        }
    }

    /// <summary>
    /// Returns false when the locker does not grant edit mode. On success the row is reloaded with
    /// the copy flag false and without a new locker, so the current lock stays. A lock held by
    /// another user is turned into an ApplicationException naming that user.
    /// </summary>
    public bool QueryEditmode()
    {
        try
        {
            if (!rowLocker.QueryEditmode())
            {
                return false;
            }

            // After locking, the row and every variant read so far are reloaded, so edits start
            // from the stored state rather than from what was read before the lock (a copy being
            // made has no variants yet, CopyVarianten adds them).
            Load(artikelID, false);
            foreach (Artikel artikel in varianten ?? new VariantenCollection())
            {
                artikel.Load(true);
            }

            return true;
        }
        catch (EditmodeFailedException ex)
        {
            throw new ApplicationException(Sprachtools.Translate(
                "Der Artikel kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird",
                ex.User.VollName));
        }
    }

    /// <summary>
    /// A new article is deleted again, including the permission check of Delete; an existing one
    /// only loses its modified flags, and its in-memory values are not reloaded.
    /// </summary>
    public void Reject()
    {
        if (isnew)
        {
            Delete();
        }

        modified = false;
        bEkFaktorBezugGeändert = false;
    }

    internal void ResetModified()
    {
        modified = false;
    }

    /// <summary>
    /// Speichert die Daten der Instanz in der Datenbank.
    /// </summary>
    public void Save()
    {
        if (!Editiermodus)
        {
            throw new ZephirIllegalOperationException(
                Sprachtools.Translate("Der Artikel kann nicht gespeichert werden da er nicht im Bearbeitungsmodus ist."));
        }
        try
        {
            dbConn.BeginTransaction();
            // The texts are saved first, before the row that refers to them is written.
            LangBeschreibung.Save();
            KurzBeschreibung.Save();
            ÄnderungsDatum = new ZephirDate(dbConn.GetDateTime());
            // Several values go through getters with side effects: the collective-account and
            // tax-key getters fill in financial defaults, and the supplier, account and
            // cost-centre getters load their objects, so those defaults become stored values here.
            // Lohnminuten is written as whole tenths.
            dbConn.UpdateValues("basisartikel", "BasisArtikelID=" + artikelID,
                new Parameter("eBruttoNetto", bruttoNetto),
                new Parameter("aMatchCode", matchcode), new Parameter("eArtikelTyp", artikelTyp),
                new Parameter("DefaultHerstellerID", Hersteller),
                new Parameter("DefaultLieferantID", Lieferant),
                new Parameter("dateVersionVon", versionVon),
                new Parameter("aversion", version),
                new Parameter("aZeichnungsnummer", zeichnungsnummer),
                new Parameter("kurzBeschrID", KurzBeschreibung),
                new Parameter("langBeschrID", LangBeschreibung),
                new Parameter("kostenkontoID", Kostenkonto),
                new Parameter("ErloeskontoID", Erlöskonto),
                new Parameter("SammelkontoEK", DbTools.NullSafeID(SammelkontoEK.ID)),
                new Parameter("SammelkontoVK", DbTools.NullSafeID(SammelkontoVK.ID)),
                new Parameter("stSchlEkID", SteuerschlüsselEK),
                new Parameter("stSchlVkID", SteuerschlüsselVK),
                new Parameter("QStGewinnNatPersID", DB_Connection.NullsafeInt(qStGewinnNatPersonID)),
                new Parameter("QStGewinnJurPersID", DB_Connection.NullsafeInt(qSTGewinnJurPersonID)),
                new Parameter("stSchlEkID", SteuerschlüsselEK),
                new Parameter("stSchlVkID", SteuerschlüsselVK),
                new Parameter("KostenstelleID", Kostenstelle),
                new Parameter("KostentraegerID", Kostenträger),
                new Parameter("eSerienNrVerw", serienNrVerw),
                new Parameter("eChargenNrVerw", chargenNrVerw),
                new Parameter("eZeichnungsNrVerw", zeichnungsNrVerw),
                new Parameter("bLoeschmarke", löschmarke),
                new Parameter("bLoeschsperre", löschsperre),
                new Parameter("bMLFuehrung", mlführung),
                new Parameter("bAendersperre", änderungssperre),
                new Parameter("bArchiv", archiv),
                new Parameter("bLebenslauf", Lebenslauf),
                new Parameter("bBestandfuehrung", bestandführung),
                new Parameter("bLagerplatzfuehrung", lagerplatzführung),
                new Parameter("bVerkaufKonsignation", verkaufkonsignation),
                new Parameter("bEinkaufKonsignation", einkaufkonsignation),
                new Parameter("bNegativbestandwarnung", negativbestandwarnung),
                new Parameter("bNegativbestandZulassen", negativbestandzulassen),
                new Parameter("bVerfuegtbestandueberschreitenZulassen", verfügtbestandüberschreitenzulassen),
                new Parameter("eEKPSchema", ekpSchema),
                new Parameter("EkFaktorID", ekf.ID),
                new Parameter("eEkEinheitModus", ekEinheit.Modus),
                new Parameter("fpVKMenge", VKMenge),
                new Parameter("VkEinheitID", vkEinheit.ID),
                new Parameter("eVkEinheitModus", vkEinheit.Modus),
                new Parameter("deziLohnminuten", Convert.ToInt32(lohnminuten * 10)),
                new Parameter("bArtikelSperreEK", artikelsperreEK),
                new Parameter("bArtikelSperreVK", artikelsperreVK),
                new Parameter("bProvision", provision),
                new Parameter("bROHS", rohs),
                new Parameter("bSkonto", skonto),
                new Parameter("bPositionsRabatt", positionsrabatt),
                new Parameter("bBoni", boni),
                new Parameter("aFakturahinweis", fakturahinweis),
                new Parameter("garantieEK", garantieek),
                new Parameter("garantieVK", garantievk),
                new Parameter("PPSEinheitID", ppsEinheit),
                new Parameter("fpFaktorVKzuPPS", FaktorLagerZuPPS),
                new Parameter("bFaktorPPSzuVK", bFaktorPPSzuVK),
                new Parameter("IntraLandID", DB_Connection.NullsafeInt(intralandid)),
                new Parameter("IntraRegionID", DB_Connection.NullsafeInt(intraregionid)),
                new Parameter("aWarenNr", warennummer),
                new Parameter("aLetztesKalkulationsschema", letztesKalkulationsschema),
                new Parameter("aLetztesKalkulationsschemaHerstellkosten",
                    letztesKalkulationsschemaHerstellkosten),
                new Parameter("aLetztesKalkulationsschemaEinkaufsstaffeln",
                    letztesKalkulationsschemaEinkaufsstaffeln),
                new Parameter("aBauform", bauform), new Parameter("dateGeaendert", ÄnderungsDatum),
                new Parameter("bKalksperre", kalkulationssperre), new Parameter("bWebshop", webshop),
                new Parameter("aInfofeld", Infofeld));
            rowLocker.Modify();
            if (image != null)
            {
                image.Save();
            }

            // Options and variants are saved in the same transaction, so a failure there also
            // undoes the row update.
            OptionenSpeichern();
            VariantenSpeichern();
            dbConn.Commit();
            modified = false;
            isnew = false;
            bEkFaktorBezugGeändert = false;
        }
        catch (Exception ex)
        {
            dbConn.Rollback();
            throw ex;
        }
    }

    public void SetModified()
    {
        modified = true;
    }

    /// <summary>
    /// Reads DefaultVariante, so calling it can load the variants.
    /// </summary>
    public override string ToString()
    {
        return DefaultVariante.Artikelnummer;
    }

    /// <summary>
    /// Copies the preset's default storage place to a new variant: it reads the storage row of the
    /// base article's default place and inserts a lagervariante row for VarianteID with the same
    /// minimum, maximum and norm stock. Only the first row found is used; the result is that
    /// place's ID, or 0 when none exists.
    /// </summary>
    private int ÜbernahmeLager(int VarianteID, int BasisartikelID)
    {
        var lagerplatzID = 0;
        dbConn = User.Current.Datenbankverbindung;
        try
        {
            var dataReaderEx = dbConn.getResultReaderEx(
                "SELECT l.LagerplatzID,l.fpMinbestand,l.fpMaxbestand,l.fpNormbestand FROM basisartikel b JOIN varianten v ON b.BasisartikelID=v.BasisartikelID JOIN lagervariante l ON v.VariantenID=l.VariantenID AND l.LagerplatzID = v.DefaultLagerplatzID  WHERE b.BasisartikelID=" +
                BasisartikelID);
            using (dataReaderEx)
            {
                if (dataReaderEx.Read())
                {
                    lagerplatzID = dataReaderEx.GetInt32("LagerplatzID");
                    dbConn.InsertValues("lagervariante",
                        new Parameter("VariantenID", VarianteID),
                        new Parameter("LagerplatzID", lagerplatzID),
                        new Parameter("fpMinbestand", dataReaderEx.GetDecimal("fpMinbestand")),
                        new Parameter("fpMaxbestand", dataReaderEx.GetDecimal("fpMaxbestand")),
                        new Parameter("fpNormbestand", dataReaderEx.GetDecimal("fpNormbestand")));
                }
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }

        return lagerplatzID;
    }

    /// <summary>
    /// Ruft die Varianten-PPS-Zuordnungen aus den Artikel Optionen ab
    /// </summary>
    public SortedList VariantenPPSZuoLaden()
    {
        SortedList zuordnungen = new ();
        var laufnummer = 0;
        foreach (var artikelOption in Optionen.Values)
        {
            foreach (GlobalerWert globalerWert in artikelOption.OptionsWerte)
            {
                var optionsWert2 = (ArtikelOptionsWert2)(object)globalerWert;
                foreach (VariantenFertigungZuordnung zuordnung in optionsWert2.VariantenPPSCollection)
                {
                    zuordnungen.Add(laufnummer, zuordnung);
                    ++laufnummer;
                }
            }
        }

        return zuordnungen;
    }
    /// <summary>
    /// Spechert die Varianten-PPS-Zuordnungen und ggf.Preisstaffeln, Zeiten und Rabatte in die Datenbank
    /// </summary>
    private void VariantenSpeichern()
    {
        foreach (Artikel variante in Varianten)
        {
            variante.Save();
        }
    }

    /// <summary>
    /// Inverse of PpsEinheitZuVkEinheit: with FaktorLagerZuPPS 10, 12 VK units become 120 PPS
    /// units; PpsEinheitZuEkEinheit also divides by the EK factor, so 1200 PPS units at factors 10
    /// and 12 are 10 EK units, and a zero factor throws DivideByZeroException.
    /// </summary>
    public decimal VkEinheitZuPpsEinheit(decimal Menge)
    {
        return Menge * FaktorLagerZuPPS;
    }

    /// <summary>
    /// Recalculates a sales staffel price for a production article from its production costs. It
    /// returns null for other article types, when the PPS library gives no costs, when no schema is
    /// passed, or when any exception occurs, which is reported to the user. On success it returns
    /// the cost base at index 0 and the price for Preislistenindex at index 1 and sets Durchgeführt
    /// to true; a failure leaves Durchgeführt untouched.
    /// </summary>
    public decimal[] VKPreisNeuKalkFürProdArtikel(decimal Menge, int Preislistenindex, long Belegnr,
        ref bool Durchgeführt, Kalkulationsschema Schema)
    {
        var ergebnis = new decimal[2];
        if (artikelTyp != ArtikelTyp.Produktionsartikel)
        {
            return null;
        }

        try
        {
            var fertigungskosten =
                (Fertigungskosten)ObjectSupport.InvokeStaticMethod(Dlls.PPS,
                    "PPS.Produktionsartikel.Produktionsartikel", "VerkaufsPreisKalkulation",
                    this, Menge);
            if (fertigungskosten == null)
            {
                return null;
            }

            if (Schema == null)
            {
                ZephirEvents.Notification(
                    Sprachtools.Translate(
                        "Weder im Artikel noch in der Lagereinrichtung ist ein Kalkulationsschema für die Produktion hinterlegt."),
                    Sprachtools.Translate("Kalkulation fehlgeschlagen"));
                return null;
            }

            var rabattCollection =
                RabattCollection.VerkaufArtikelStaffelpreise(new
                    Artikel(this, DefaultVariante.ID));
            Rabatt ersetzterStaffelpreis = null;
            foreach (Rabatt staffelpreis in rabattCollection.Rabatte)
            {
                // Only the last staffel price whose PreisQuelle is neither 0 nor -1 is replaced;
                // new prices from this method store the document number in PreisQuelle.
                if (staffelpreis.PreisQuelle != 0L && staffelpreis.PreisQuelle != -1L)
                {
                    ersetzterStaffelpreis = staffelpreis;
                }
            }

            if (ersetzterStaffelpreis != null)
            {
                ersetzterStaffelpreis.Delete();
            }

            // The staffel quantity is MengeAb converted from PPS to VK units and rounded to two
            // places: MengeAb 250 with FaktorLagerZuPPS 10 gives 25.00.
            var staffelMenge = FMath.Round(PpsEinheitZuVkEinheit(fertigungskosten.MengeAb), 2);
            var neuerStaffelpreis = new Rabatt(rabattCollection) { Menge = staffelMenge, PreisQuelle = Belegnr, DateVon = (ZephirDate)DateTime.Now, };

            // Exactly as many schema values as the price list has entries are copied; a schema
            // with fewer values throws, and the catch turns this into a null result.
            decimal[] schemaWerte = new decimal[neuerStaffelpreis.Preisliste.Length];
            for (var index = 0; index < neuerStaffelpreis.Preisliste.Length; ++index)
            {
                schemaWerte[index] = Schema.Werte[index];
            }

            // The cost base is cost price times factor: 8.50 times 1.2 gives 10.20, which is also
            // returned at index 0.
            var kostenbasis = fertigungskosten.Selbstkostenpreis * fertigungskosten.Faktor;
            Schema.KalkulationsArt.Anwenden(this, schemaWerte, kostenbasis,
                    neuerStaffelpreis.Preisliste,
                    SelbstkostenpreisQuelle.Herstellkosten)
                .CopyTo(neuerStaffelpreis.Preisliste, 0);
            neuerStaffelpreis.KalkulationsschemaID = Schema.ID;
            neuerStaffelpreis.Save();
            ergebnis[0] = fertigungskosten.Selbstkostenpreis * fertigungskosten.Faktor;
            ergebnis[1] = neuerStaffelpreis.Preisliste[Preislistenindex];
            Durchgeführt = true;
            return ergebnis;
        }
        catch (Exception ex)
        {
            ZephirEvents.Notification(ex);
            return null;
        }
    }

    /// <summary>
    /// Copies number, name, trend, EK price date, schema date and inventory value from one variant
    /// to another, and finally gives the target the source's variant ID.
    /// </summary>
    private void VoreinstellungenÜbertragen(Artikel Voreinstellungen, Artikel NeueVariante)
    {
        NeueVariante.Artikelnummer = Voreinstellungen.Artikelnummer;
        NeueVariante.Bezeichnung = Voreinstellungen.Bezeichnung;
        NeueVariante.Tendenz = Voreinstellungen.Tendenz;
        NeueVariante.DateLetzterEKP = Voreinstellungen.DateLetzterEKP;
        NeueVariante.DateSchema = Voreinstellungen.DateSchema;
        NeueVariante.Inventurwert = Voreinstellungen.Inventurwert;
        NeueVariante.DateLetzterEKP = Voreinstellungen.DateLetzterEKP;
        NeueVariante.SetVariantenID(Voreinstellungen.VariantenID);
    }

    /// <summary>
    /// Nachsehen ob der Artikeln im Beleg bereits gebucht wurde
    /// </summary>
    public static string[] CheckArtikelExistsInBeleg(int ID, PositionsTyp Typ)
    {
        var anzahlen = new string[2];
        var positionenSql = "SELECT COUNT(*) FROM bestellungartikelpositionen bap1 WHERE ";
        if (Typ == PositionsTyp.Artikel)
        {
            positionenSql = positionenSql + "bap1.ArtikelID=" + ID;
        }
        else if (Typ == PositionsTyp.Lieferantenartikel)
        {
            positionenSql = positionenSql + "bap1.LieferantenArtikelstammID=" + ID;
        }
        else
        {
            positionenSql = positionenSql + "bap1.KundenArtikelStammID=" + ID;
        }

        // Excludes every order that has a position of this item referenced by a purchase document
        // position whose document is booked.
        var offenePositionenSql = positionenSql +
                   " AND bap1.BestellungID NOT IN( SELECT b.belegid FROM einkaufartikelpositionen eap JOIN einkaufbeleg b2 ON eap.BelegID=b2.BelegID JOIN bestellungartikelpositionen bap ON bap.BestellungArtikelPositionenID=eap.BestellungArtikelPositionenID JOIN einkaufbeleg b ON bap.BestellungID=b.BelegID WHERE b2.bgebucht = 1 AND ";
        if (Typ == PositionsTyp.Artikel)
        {
            offenePositionenSql += string.Format("bap.ArtikelID={0})", ID);
        }
        else if (Typ == PositionsTyp.Lieferantenartikel)
        {
            offenePositionenSql += string.Format("bap.LieferantenArtikelstammID={0})", ID);
        }
        else
        {
            offenePositionenSql += string.Format("bap.KundenArtikelStammID={0})", ID);
        }

        anzahlen[0] = User.Current.Datenbankverbindung.gettext(offenePositionenSql);
        if (Typ == PositionsTyp.Artikel || Typ == PositionsTyp.Lieferantenartikel)
        {
            var anzahl = "0";
            var stücklistenIDs = "(";
            var stücklistenGefunden = false;
            var stücklistenSqlAnfang =
                "SELECT s.StuecklistenID FROM stuecklisten s JOIN stklst_positionen spos ON s.StuecklistenID=spos.StuecklistenID AND spos.art = ";
            // The position kind in the lists is chosen by Typ: 10 for Artikel and 50 for
            // Lieferantenartikel; only lists with BaseStklstID other than 0 are considered.
            if (Typ == PositionsTyp.Artikel)
            {
                stücklistenSqlAnfang += 10;
            }
            else if (Typ == PositionsTyp.Lieferantenartikel)
            {
                stücklistenSqlAnfang += 50;
            }

            var stücklistenSql = stücklistenSqlAnfang + " WHERE BaseStklstID <> 0 AND spos.ArtikelID = " + ID;
            using (var dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx(stücklistenSql))
            {
                while (dataReaderEx.Read())
                {
                    stücklistenGefunden = true;
                    stücklistenIDs = stücklistenIDs + dataReaderEx.GetString("StuecklistenID") + ",";
                }
            }

            if (stücklistenGefunden)
            {
                // The collected IDs end with a comma, which is removed before closing the bracket:
                // "(12,15," becomes "(12,15)".
                var letztesKomma = stücklistenIDs.Length - 1;
                var stücklistenOhneKomma = stücklistenIDs.Remove(letztesKomma, 1);
                var stücklistenInListe = stücklistenOhneKomma + ")";
                var stücklistenPositionenSql = "SELECT COUNT(*) FROM bestellungartikelpositionen bap1 WHERE bap1.StuecklisteID IN " + stücklistenInListe +
                           " AND bap1.BestellungID NOT IN( SELECT b.belegid FROM einkaufartikelpositionen eap JOIN einkaufbeleg b2 ON eap.BelegID=b2.BelegID JOIN bestellungartikelpositionen bap ON bap.BestellungArtikelPositionenID=eap.BestellungArtikelPositionenID JOIN einkaufbeleg b ON bap.BestellungID=b.BelegID WHERE b2.bGebucht=1 AND bap.StuecklisteID IN " + stücklistenInListe + ")";
                anzahl = User.Current.Datenbankverbindung.gettext(stücklistenPositionenSql);
                var oberStücklistenIDs = "(";
                var oberStücklistenGefunden = false;
                // The upper level are lists holding a position of kind 20 that names one of the
                // lists containing the item; only this single level is counted, and its total is
                // added to the direct count.
                var oberStücklistenSqlAnfang =
                    "SELECT s.StuecklistenID FROM stuecklisten s JOIN stklst_positionen spos ON s.StuecklistenID=spos.StuecklistenID JOIN stuecklisten s2  ON s2.StuecklistenID=spos.ArtikelID AND spos.Art=" +
                    20 + " JOIN stklst_positionen spos2 ON s2.StuecklistenID=spos2.StuecklistenID AND spos2.Art=";
                if (Typ == PositionsTyp.Artikel)
                {
                    oberStücklistenSqlAnfang += 10;
                }
                else if (Typ == PositionsTyp.Lieferantenartikel)
                {
                    oberStücklistenSqlAnfang += 50;
                }

                var oberStücklistenSql = oberStücklistenSqlAnfang + " WHERE s.BaseStklstID <> 0 AND spos2.ArtikelID = " + ID;
                using (var dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx(oberStücklistenSql))
                {
                    while (dataReaderEx.Read())
                    {
                        oberStücklistenGefunden = true;
                        oberStücklistenIDs = oberStücklistenIDs + dataReaderEx.GetString("StuecklistenID") + ",";
                    }
                }

                if (oberStücklistenGefunden)
                {
                    var oberLetztesKomma = oberStücklistenIDs.Length - 1;
                    var oberStücklistenOhneKomma = oberStücklistenIDs.Remove(oberLetztesKomma, 1);
                    var oberStücklistenInListe = oberStücklistenOhneKomma + ")";
                    var oberStücklistenPositionenSql = "SELECT COUNT(*) FROM bestellungartikelpositionen bap1 WHERE bap1.StuecklisteID IN " + oberStücklistenInListe +
                               " AND bap1.BestellungID NOT IN( SELECT b.belegid FROM einkaufartikelpositionen eap JOIN einkaufbeleg b2 ON eap.BelegID=b2.BelegID JOIN bestellungartikelpositionen bap ON bap.BestellungArtikelPositionenID=eap.BestellungArtikelPositionenID JOIN einkaufbeleg b ON bap.BestellungID=b.BelegID WHERE b2.bGebucht=1 AND bap.StuecklisteID IN " + oberStücklistenInListe + ")";
                    var anzahlOber = User.Current.Datenbankverbindung.gettext(oberStücklistenPositionenSql);
                    var summe = Convert.ToInt32(anzahl) + Convert.ToInt32(anzahlOber);
                    anzahlen[1] = summe.ToString();
                }
                else
                {
                    // Without any upper lists, index 1 is the direct count alone; without any
                    // lists at all it is "0".
                    anzahlen[1] = anzahl;
                }
            }
            else
            {
                anzahlen[1] = anzahl;
            }
        }

        return anzahlen;
    }

    /// <summary>
    /// Removes a base article row with its texts and references by ID, under the same delete
    /// permission as the instance method, inside one transaction. The preset row 1 is never
    /// deleted. The variant rows themselves are not removed here; Delete(bool) deletes them
    /// afterwards through each Artikel.
    /// </summary>
    public static void Delete(int BasisartikelID)
    {
        if (BasisartikelID == 1)
        {
            throw new ApplicationException(
                Sprachtools.Translate("Art. Voreinstellung darf nicht gelöscht werden."));
        }
        try
        {
            User.Current.RolePermissionEx("16", RoleAccess.Delete);
        }
        catch (SecurityException)
        {
            ZephirEvents.Notification(Sprachtools.Translate("Keine Berechtigung zum Löschen dieses Artikels."));
            return;
        }

        var datenbankverbindung = User.Current.Datenbankverbindung;
        try
        {
            datenbankverbindung.BeginTransaction();
            int kurzTextID;
            int langTextID;
            using (var dataReaderEx = datenbankverbindung.getResultReaderEx("SELECT kurzBeschrID,langBeschrID FROM basisartikel WHERE basisartikelID=" +
                    BasisartikelID))
            {
                if (dataReaderEx.Read())
                {
                    kurzTextID = dataReaderEx.GetNullsafeInt("kurzBeschrID");
                    langTextID = dataReaderEx.GetNullsafeInt("langBeschrID");
                }
                else
                {
                    throw new ApplicationException(Sprachtools.Translate("Der Artikel existiert nicht."));
                }
            }

            // Both text rows are removed by their TexteID before the article row.
            datenbankverbindung.DeleteMultipleRows("sprachtext", "TexteID=" + kurzTextID);
            datenbankverbindung.DeleteMultipleRows("sprachtext", "TexteID=" + langTextID);
            // Discounts that belong to a technology position are kept but detached from this
            // article's variants.
            datenbankverbindung.nonquery(
                "UPDATE rabatte r JOIN varianten v ON r.variantenid=v.variantenid AND v.basisartikelid=" +
                BasisartikelID + " SET r.variantenid=NULL WHERE r.techposid IS NOT NULL");
            // Outsourcing assignments keep their rows and only lose this article's numbers.
            datenbankverbindung.nonquery(
                "UPDATE fremdleistungtechposzuo f JOIN varianten v ON f.aArtikelnummer=v.aArtikelnummer AND v.basisartikelid=" +
                BasisartikelID + " SET f.aartikelnummer=\"\"");
            // Storage objects are deleted only when their quantities sum to zero; otherwise they
            // stay, and a constraint exception from any step becomes the message that stock or use
            // still exists.
            if (!LagerobjekteSindVorhanden(BasisartikelID, false))
            {
                datenbankverbindung.nonquery(
                    "DELETE FROM Lagereinzelobjekte WHERE VariantenID IN (SELECT VariantenID FROM Varianten WHERE BasisartikelID=" +
                    BasisartikelID + " )");
            }

            ObjectSupport.InvokeStaticMethod(Dlls.PPS, "PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition",
                "MaterialAusAbgeschlossenenFAlöschen",
                BasisartikelID);
            datenbankverbindung.nonquery("DELETE FROM basisartikel WHERE BasisArtikelID=" + BasisartikelID);
            datenbankverbindung.Commit();
        }
        catch (ZephirConstraintException ex)
        {
            datenbankverbindung.Rollback();
            throw new ApplicationException(Sprachtools.Translate(
                    "Der Artikel kann nicht gelöscht werden da noch Bestand vorhanden ist oder noch verwendet wird."),
                ex);
        }
        catch (Exception ex)
        {
            datenbankverbindung.Rollback();
            throw ex;
        }
    }

    /// <summary>
    /// Finds the article through one of its variants and creates a row locker with the stored
    /// VersionHash.
    /// </summary>
    public static BasisArtikel GetBasisArtikelByVariantenID(int VariantenID)
    {
        BasisArtikel basisArtikel = new ();
        basisArtikel.Load("JOIN varianten v ON v.BasisartikelID=ba.BasisartikelID AND v.VariantenID=" +
                          VariantenID, true, false);
        basisArtikel.image = new BasisartikelImage(basisArtikel.ID);
        return basisArtikel;
    }

    /// <summary>
    /// Finds the article by a variant's article number; this Load creates no row locker, so the
    /// returned object reports Editiermodus false.
    /// </summary>
    public static BasisArtikel GetBasisArtikelByVariantenNummer(string Nummer)
    {
        BasisArtikel basisArtikel = new ();
        basisArtikel.Load("JOIN varianten v ON v.BasisartikelID=ba.BasisartikelID AND v.aArtikelNummer='" +
                          SqlEscape(Nummer) + "'");

        basisArtikel.image = new BasisartikelImage(basisArtikel.ID);
        return basisArtikel;
    }

    /// <summary>
    /// Counts work steps that use any variant of the given base article as outsourced work; the ID
    /// parameter, not this instance's ID, is used.
    /// </summary>
    public bool ExistiertFremdleistung(int BasisArtikelID)
    {
        return Convert.ToInt32(dbConn.getScalar(
            "SELECT COUNT(*) FROM arbeitsgang ag JOIN varianten v ON ag.fremdleistungArtikelID = v.VariantenID WHERE v.BasisArtikelID=" +
            BasisArtikelID)) > 0;
    }

    /// <summary>
    /// With NullSummenAlsVorhanden every stock object counts, even when quantities cancel out;
    /// otherwise only a non-zero quantity sum counts. Example: objects of +5 and -5 give true in
    /// the first case and false in the second.
    /// </summary>
    public static bool LagerobjekteSindVorhanden(int BaID, bool NullSummenAlsVorhanden)
    {
        if (NullSummenAlsVorhanden)
        {
            return Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM lagereinzelobjekte leo JOIN varianten va ON leo.variantenID=va.variantenID WHERE leo.xNullMengeFlag = 0 AND va.basisartikelID=" +
                                                                              BaID)) > 0;
        }

        return
            Convert.ToDecimal(User.Current.Datenbankverbindung.getScalar(
                "SELECT SUM(leo.fpMenge) AS Summe FROM lagereinzelobjekte leo JOIN varianten v ON v.variantenid=leo.variantenid AND leo.xnullmengeflag=0 WHERE v.basisartikelID=" +
                BaID +
                " ORDER BY leo.lagerplatzid, leo.variantenid")) !=
            Decimal.Zero;
    }

    /// <returns>Die VariantenID der existierenden Variante, sonst 0</returns>
    public static int VarianteExists(int BasisartikelID, string AddOn)
    {
        var scalar = User.Current.Datenbankverbindung.getScalar(
            "SELECT VariantenID FROM Varianten WHERE BasisartikelID=" + BasisartikelID +
            " AND aAddon LIKE '" + SqlEscape(AddOn) +
            "'");
        if (scalar != null)
        {
            return Convert.ToInt32(scalar);
        }

        return 0;
    }

    /// <summary>
    /// Doubles backslashes and single quotes for use inside a quoted SQL string: a'b\c becomes
    /// a''b\\c. Null is returned as null.
    /// </summary>
    private static string SqlEscape(string Value)
    {
        return Value?.Replace("\\", "\\\\").Replace("'", "''");
    }
}
