/*
 * Declares the state of a Windows Forms form that edits one BelegBase document. It derives from
 * ZephirBaseForm2 and implements IBelegFormular. The parameterless constructor builds the controls
 * through InitializeComponent. Only when User.Current is set does it then create the Token and a
 * BelegController and read the GAEB license count; otherwise it turns GAEB on and returns early.
 * The six-argument constructor takes a single LizenzTyp and forwards it, wrapped in a one-element
 * array, to the overload that accepts several license types. The many bool and int fields hold
 * per-form state shared by the class's members, and the two events let outside code subscribe to
 * changes.
 */
using WindowsControlLibrary;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Belege;

using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.ProvisionsgruppenModul;

using CallaTia;

using FiBuModul.Kostenstelle;
using FiBuModul;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Zahlungsbedingungen;

using ProjektModul;
using PersonalModul;

namespace WaWi.Belege.BaseGUI;

public partial class BelegEditFormularBase : ZephirBaseForm2, IBelegFormular
{
    /// <summary>
    /// Starts true, unlike the plain bool fields below, which default to false, so any check on it
    /// sees true until the class's own code clears it.
    /// </summary>
    private bool ersteraufruf = true;

    /// <summary>
    /// The document the form edits, protected so derived forms can reach it; the parameterless
    /// constructor never assigns it, so on that path it stays null.
    /// </summary>
    protected BelegBase beleg;

    /// <summary>
    /// An enum field with no initializer, so it starts at the enum's zero value, not at a chosen
    /// position type.
    /// </summary>
    private NeuPositionsTyp letzterPositionsTyp;
    /// <summary>
    /// Starts null; code that reads it before anything assigns it must allow for a missing Einheit.
    /// </summary>
    private Einheit eOldEinheit;
    private VorundZurückzuStände buttonzustand;
    private bool ändereGP;
    private bool anschriftGeändert;
    private bool bestFälligkeitsdatumGeändert;
    private bool bShown;
    private bool dropDown;
    private bool drucksteuerzeichenGeändert;
    private bool fälligkeitsdatumGeändert;
    /// <summary>
    /// Protected and false by default, so derived forms can read or set it alongside the base
    /// class.
    /// </summary>
    protected bool fehlerBeimSpeichern;
    private bool inBruttoNetto_SelectedIndexChanged;
    private bool inGPPickerValidating;
    private bool IstVerkaufsbelegeAufrufer;
    private bool konditionsartikelmöglich;
    private bool kostenstelleChanged;
    private bool kostenträgerChanged;
    private bool lizenzElektronischeRechnung;
    private bool löschen;
    private bool nummernÄnderung;
    private bool projektGeändert;
    private bool staffeleinfügen;
    private bool steuerschlüsselMaskenladen;
    private bool übernehmen;
    private bool überfuehrt;
    private bool vertreteranteilchanged2;
    private bool vertreterchanged1;
    private bool vertreterchanged2;
    private bool updateNachSchließen;
    /// <summary>
    /// The int fields here have no initializer and start at 0, so any mask built from
    /// clearFlagsMaske or setFlagsMaske clears or sets no bits until it is assigned.
    /// </summary>
    private int clearFlagsMaske;
    private int einfügeIndex;
    private int oldFlags;
    private int oldFlagsVorbeleg;
    private int setFlagsMaske;
    /// <summary>
    /// Each form instance gets its own copy, starting at 1025. It is neither const nor readonly, so
    /// it can be reassigned after construction.
    /// </summary>
    private int PostMsgID = 1025;
    /// <summary>
    /// Like PostMsgID, these are plain instance fields with fixed starting values (1 and 2), not
    /// constants.
    /// </summary>
    private int StSchlMaskeLadenID = 1;
    private int wnks = 2;
    private IContainer components;
    private ZephirLabel label2;
    private ZephirLabel label5;
    private AnschriftsFeld ucAnschrift;
    private ZephirDatePicker dateFällig;
    private ZephirComboBox cobBruttoNetto;
    private ZephirLabel label12;
    private System.Windows.Forms.TabPage tabPageFaktura;
    private BelegeFormularBase belegeFormular;
    private ContextMenuStrip menuNeu;
    private ToolStripMenuItem miArtikel;
    /// <summary>
    /// Each ToolStripMenuItem command here has a twin with the suffix 2 of the older MenuItem type.
    /// ToolStripMenuItem belongs in ContextMenuStrip menus such as menuNeu, while MenuItem belongs
    /// in classic ContextMenu menus such as itemMenu2, so both kinds of menu can offer the same
    /// entries.
    /// </summary>
    private MenuItem miArtikel2;
    private ToolStripMenuItem miText;
    private MenuItem miText2;
    private ToolStripMenuItem miExcelExport;
    private MenuItem miExcelExport2;
    private ToolStripMenuItem miStückliste;
    private MenuItem miStückliste2;
    private DecimalTextBox tbRabatt;
    private ZephirDatePicker dateBeleg;
    private ToolStripMenuItem miFormatPosition;
    private MenuItem miFormatPosition2;
    private ZephirLabel label28;
    private ZephirTextBox tbLieferantAnsp;
    private ZephirLabel label16;
    private ZephirTextBox tbFakturahinweis;
    private ZephirLabel label19;
    private ZahlungsbedingungenPicker ucZahlungbedingungen;
    private ZephirLabel label31;
    private KostenstellePicker ucDefaultKostenstelle;
    private KostenstellePicker ucDefaultKostenträger;
    private ZephirCheckBox cbBestätigt;
    /// <summary>
    /// Filled by the parameterless constructor from
    /// BelegController.CreateBelegControllerStrong(true) only when User.Current is not null;
    /// otherwise it stays null.
    /// </summary>
    private WaWi.Belege.Base.BelegController belegController;
    private EditableListView lvLieferanschriften;
    private System.Windows.Forms.ColumnHeader chOrt;
    private System.Windows.Forms.ColumnHeader chStraße;
    private System.Windows.Forms.ColumnHeader chTransportdienst;
    private System.Windows.Forms.ColumnHeader chLiefertermin;
    private System.Windows.Forms.ColumnHeader chTransportArt;
    private GeschäftspartnerPicker ucGeschäftspartner;
    private ZephirLabel lbGeschäftspartner;
    private ToolStripMenuItem miKatalogartikel;
    private MenuItem miKatalogartikel2;
    private ColumnHeader chKundenID;
    private ColumnHeader chLieferbedingungen;
    private ColumnHeader chVersandInfo;
    private WindowsControlLibrary.BaseControls.ZephirComboBox cobPreisliste;
    private System.Windows.Forms.TabPage tabPageDruck;
    private ZephirLabel lbFällig;
    private System.Windows.Forms.GroupBox groupBox3;
    private DecimalTextBox tbBruttoGesamtwert;
    private ZephirLabel label9;
    private ZephirLabel label33;
    private ZephirLabel label35;
    private ZephirLabel label26;
    private IntegerTextBox tbVersion;
    private DecimalTextBox tbNettoGesamtwert;
    private DecimalTextBox tbSteuer;
    private System.Windows.Forms.GroupBox groupBox4;
    private System.Windows.Forms.GroupBox groupBox5;
    private ZephirLabel lbMarge;
    private DecimalTextBox tbRohgewinnPos;
    private DecimalTextBox tbMargePos;
    private ZephirLabel lbRohgewinn;
    private DecimalTextBox tbRohgewinn;
    private DecimalTextBox tbMarge;
    private System.Windows.Forms.GroupBox grpDruckEinstellungen;
    private ZephirLabel lbPositionenAusgewählt;
    private ZephirLabel lbMargePos;
    private ZephirLabel lbRohgewinnPos;
    private IntegerTextBox tbPositionenAusgewählt;
    private ZephirComboBox cobZahlungsart;
    private ZephirLabel label14;
    private DecimalTextBox tbBelegpreis;
    private ZephirLabel laPreisliste;
    private System.Windows.Forms.ColumnHeader chName;
    private System.Windows.Forms.Panel panelGesamtwerte;
    private System.Windows.Forms.Panel panelKalkulation;
    private UserPicker ucBearbeiter;
    protected BelegPositionenListView lvPositionen;
    private FocusableGroupBox focusableGroupBox1;
    private ZephirCheckBox cbNurKomplettlieferung;
    /// <summary>
    /// Defaults to false, so code that uses it as a guard sees no change in progress until it is
    /// set.
    /// </summary>
    private bool isChanging;
    private DecimalTextBox tbSkontobetrag1;
    private ZephirLabel label1;
    private DecimalTextBox tbSkontobetrag2;
    private ZephirLabel label4;
    private DecimalTextBox tbSkontiert2;
    private DecimalTextBox tbSkontiert1;
    private ZephirLabel label17;
    private ZephirLabel label23;
    private IntegerTextBox tbAuftragswahrscheinlichkeit;
    private ZephirLabel label21;
    private ZephirLabel lbAuftragswarscheinlichkeit;
    private System.Windows.Forms.ImageList imageList2;
    private FiBuModul.FiBuEinrichtung.FiBuParameter fibuParam;
    private System.Windows.Forms.TabPage tabPageVerbuchungsschema;
    private SteuerschlüsselPicker ucSteuerSchlüssel1;
    private SteuerschlüsselPicker ucSteuerSchlüssel2;
    private SteuerschlüsselPicker ucSteuerSchlüssel3;
    private ZephirLabel label20;
    private ZephirLabel label22;
    private System.Windows.Forms.GroupBox grpVerbuchungsschema;
    private ZephirLabel label18;
    private ZephirTextBox tbObjektBez;
    private ZephirLabel label13;
    private ZephirTextBox tbBemerkungen;
    private System.Windows.Forms.GroupBox grpAllgemein;
    private ZephirLabel label3;
    private KostenstellePicker ucDefaultKostenstelle2;
    private KostenstellePicker ucDefaultKostenstelle3;
    private KostenstellePicker ucDefaultKostenträger2;
    private KostenstellePicker ucDefaultKostenträger3;
    private LongIntTextBox tbBelegNummer;
    private ZephirLabel label8;
    private ZephirLabel laWährung;
    private DecimalTextBox tbKurs;
    private ZephirComboBox cobWährung;
    private DecimalTextBox tbSteuerschlüsselbetrag1;
    private ZephirLabel label24;
    private ZephirLabel label25;
    private DecimalTextBox tbSteuerschlüsselbetrag2;
    private DecimalTextBox tbSteuerschlüsselbetrag3;
    private ZephirLabel label30;
    private DecimalTextBox tbStSchlGesamtwertNetto3;
    private DecimalTextBox tbStSchlGesamtwertNetto2;
    private DecimalTextBox tbStSchlGesamtwertNetto1;
    private DecimalTextBox tbStSchlGesamtwertBrutto1;
    private DecimalTextBox tbStSchlGesamtwertBrutto3;
    private DecimalTextBox tbStSchlGesamtwertBrutto2;
    private ZephirCheckBox cbVerbucht;
    private ZephirCheckBox cbRechnungErhalten;
    private ZephirCheckBox cbBezahlt;
    private ZephirCheckBox cbWareErhalten;
    private ZephirCheckBox cbAusgedruckt;
    private ZephirCheckBox cbDATEVausgelagert;
    private ZephirCheckBox cbArchiv;
    private ZephirCheckBox cbAbgeschlossen;
    private ZephirLabel label27;
    private ZephirLabel label34;
    private ZephirLabel label36;
    private ZephirLabel label37;
    private ZephirLabel label38;
    private ZephirLabel label39;
    private ZephirLabel label40;
    private ZephirLabel label41;
    private ZephirLabel label42;
    private ZephirLabel label43;
    private ZephirLabel label44;
    private ZephirLabel label45;
    private ZephirLabel label46;
    private ZephirLabel label47;
    private ZephirDatePicker dateAuftragsbestätigung;
    private ZephirLabel label48;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.GroupBox groupBox6;
    /// <summary>
    /// Protected and false by default; derived forms can set it to change how the class behaves
    /// wherever it is checked.
    /// </summary>
    protected bool skipSpeicherabfrage;
    /// <summary>
    /// A classic ContextMenu, so it takes the MenuItem fields such as miBearbeiten2 and miLöschen2,
    /// not ToolStripMenuItem entries.
    /// </summary>
    private System.Windows.Forms.ContextMenu itemMenu2;
    private System.Windows.Forms.MenuItem miBearbeiten2;
    private System.Windows.Forms.MenuItem miLöschen2;
    private System.Windows.Forms.MenuItem miVerschiebenAn;
    private bool belegdatumGeändert;
    private bool lagerGeändert;
    private bool istgeschlossen;
    private bool proformaTextBoxUpdating;
    private ZephirLabel label49;
    private DecimalTextBox tbProformabetrag;
    private DecimalTextBox tbProformabetragProzent;
    private ZephirLabel label50;
    private ZephirLabel label51;
    private System.Windows.Forms.Panel panelSkonti;
    private ZephirDatePicker dateFällig2;
    private ZephirLabel laFällig2;
    private System.Windows.Forms.ToolStripSeparator miSeparator;
    private ZephirLabel laVertreter2;
    private ZephirLabel laAnteilVertreter2;
    private ProvisionsgruppenModul.VertreterPicker ucVertreter2;
    private ZephirLabel laVertreter1;
    private IntegerTextBox tbVertreterAnteil2;
    private ProvisionsgruppenModul.VertreterPicker ucVertreter1;
    private LagerPicker ucDefaultLager;
    private ZephirLabel label32;
    private ProjektePicker ucProjekt;
    private ZephirLabel label29;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.Panel panel2;
    protected DruckParameterControl ucBelegDruckeinstellungen;
    private DruckEinstellungenControl ucDruckEinstellungen;
    private ZephirCheckBox cbDirektlieferung;
    private System.Windows.Forms.GroupBox grpLogistik;
    private System.Windows.Forms.Button buNummerieren;
    private System.Windows.Forms.ColumnHeader chNummer;
    private ZephirLabel label11;
    private ZephirTextBox tbRMA;
    private ZephirLabel label10;
    private ZephirTextBox tbWährung;
    private System.Windows.Forms.Panel gbWährung;
    private ZephirLabel label52;
    private ZephirLabel label53;
    private System.Windows.Forms.Panel gbProformaBetrag;
    private System.Windows.Forms.Panel gbAuftragswarscheinlichkeit;
    private ZephirLabel label54;
    private ZephirLabel label55;
    private System.Windows.Forms.MenuItem miStaffelnEinfügen;
    /// <summary>
    /// Created by its field initializer, which runs before the constructor body calls
    /// InitializeComponent, so this separator already exists before any designer-assigned control
    /// does.
    /// </summary>
    private ToolStripSeparator separator = new();
    private System.Windows.Forms.MenuItem miStaffelnEinfügenSeparator;
    private System.Windows.Forms.Timer timerBelegDruckeinstellungen;
    private System.Windows.Forms.GroupBox grpBelegdruckEinstellungen;
    private System.Windows.Forms.MenuItem miKopieren2;
    private System.Windows.Forms.MenuItem miLieferdetails;
    private System.Windows.Forms.MenuItem miLieferdetailsSeparator;
    private ZephirLabel laBelegnummer;
    private ZephirDatePicker dateErstellt;
    private ZephirLabel label6;
    private ZephirLabel label7;
    private ZephirDatePicker dateGeändert;
    private ZephirTextBox tbBelegnummer2;
    private ZephirLabel laBelegnummer2;
    private ColumnHeader chAnsprechpartner;
    private EditableComboBox cobAngebotsstatus;
    private Button buPositionDown;
    private Button buPositionUp;
    private EinheitenControl ucGewichtGesamt;
    private ZephirLabel zephirLabel1;
    /// <summary>
    /// Assigned only in the parameterless constructor after the User.Current check, so it is null
    /// whenever that constructor returned early.
    /// </summary>
    WindowsControlLibrary.Base.Helper.Token token;
    /// <summary>
    /// Read-only access to the token field, so callers see null when no current user existed at
    /// construction.
    /// </summary>
    public Token Token { get { return token; } }
    private ZephirLabel labestFällig;
    private ZephirDatePicker datebestFällig;
    private System.Windows.Forms.ToolStripMenuItem miZeileEinfügen;
    private System.Windows.Forms.MenuItem miZeileEinfügen2;
    protected System.Windows.Forms.ToolStripMenuItem miArtikelEKPaktualisieren;
    protected System.Windows.Forms.MenuItem miArtikelEKPaktualisieren2;
    private ToolStripMenuItem miVorbelegeKontextmenü;
    private MenuItem miVorbelegeKontextmenü2;
    private MenuItem miLieferdatumÄndern;
    private ZephirLabel laBetreuer;
    private PersonalPicker ucBetreuer;
    private ZephirLabel zlbVersendet;
    private ZephirDatePicker dateVersendet;
    /// <summary>
    /// Starts true and is protected, so a derived form can turn it off before the class's code acts
    /// on it.
    /// </summary>
    protected bool belegControllerFreigeben = true;
    private System.Windows.Forms.MenuItem miKopieAnzeigen;
    private ToolStripMenuItem miBeistellung;
    private MenuItem miBeistellung2;
    private ToolStripMenuItem miKonditionsartikel;
    private MenuItem miKonditionsartikel2;
    private MenuItem miGebinde;
    private ZephirListView lvFakturaHinweis;
    private ColumnHeader chBeleg;
    private ColumnHeader chFakHinweis;
    private ZephirDatePicker dateKurs;
    private ZephirLabel zephirLabel2;
    private MenuItem menuItem3;
    private MenuItem menuItem4;
    private System.Windows.Forms.Button button1;
    /// <summary>
    /// The explicit false matches the default for bool, so the initializer changes nothing at
    /// runtime.
    /// </summary>
    protected bool überfuehrtzumweiterverwenden = false;
    protected MenuItem miArtikelVKPaktualisieren;
    private ZephirButton buVorbelege;
    /// <summary>
    /// Starts at 0 like the other int fields without an initializer.
    /// </summary>
    private int aktLVPosition;

    /// <summary>
    /// A decimal field that starts at 0m, so any calculation reading it before it is assigned works
    /// with zero.
    /// </summary>
    private decimal WR1;
    protected TabPage tabPageAllgmein;
    /// <summary>
    /// Set by the parameterless constructor: true when User.Current is null, otherwise true only if
    /// Lizenzen.GetLicenseCount(LizenzTyp.GAEB) returns more than 0. For example, a count of 0
    /// gives false and a count of 2 gives true.
    /// </summary>
    private bool enableGAEB;
    /// <summary>
    /// A second Token, kept apart from token; the constructor does not create it, so it stays null
    /// until assigned.
    /// </summary>
    private Token überführungsToken;
    protected ContextMenuStrip ÜberführungsMenu;

    protected TabPage tabPageLogistik;
    private Label label56;
    private ZephirCheckBox cbKonsignation;
    protected ToolStripButton tsSenden;
    protected ToolStripSplitButton tsDruckenDropDown;
    private ToolStripMenuItem miBelegDrucken;
    private ToolStripMenuItem miEtikettDrucken;
    private ToolStripMenuItem miAufkleberDruck;
    protected ToolStripSplitButton tsAbschließen;
    private ToolStripMenuItem miAbschließen;
    private ToolStripMenuItem miVerfügbarkeit;
    private ToolStripMenuItem miArchiv;
    private ToolStripMenuItem miVorbelege;
    private ToolStripMenuItem miReparieren;
    protected ToolStripMenuItem miExportXML;
    protected ToolStripSplitButton tsÜbernehmenDropDown;
    protected ToolStripButton tsÜbernehmen;
    private ToolStripMenuItem miÜbernehmen;
    protected ToolStripMenuItem miGAEBpreiseZuordnung;
    protected ToolStripMenuItem miGAEBimport;
    protected ToolStripSplitButton tsÜberführen;
    protected ToolStripSplitButton tsNeuDropDown;
    private ToolStripSeparator separator5;
    private ZephirLabel lbAbweichendeLieferanschrift;
    private System.Windows.Forms.MenuItem miTechnologie;
    private System.Windows.Forms.MenuItem miDirektartikelZuStammartikel;
    private ZephirLabel lBasisBetrag;
    private DecimalTextBox tbBasisBetrag;
    private System.Windows.Forms.Panel panel4;
    private ZephirTextBox tbFirmenbez;
    private System.Windows.Forms.TabPage tabpageQuellensteuer;
    private ZephirListView lvQuellensteuer;
    private System.Windows.Forms.ColumnHeader chQStArt;
    private System.Windows.Forms.ColumnHeader chQStBetrag;
    private System.Windows.Forms.GroupBox gbQStBefreiung;
    private System.Windows.Forms.GroupBox gbLieferant;
    private DecimalTextBox tbQStGesamtbetrag;
    private DecimalTextBox tbQStZahlbetrag;
    private ZephirLabel lQStGesamtbetrag;
    private ZephirLabel lZahlbetrag;
    private ZephirListView lvQStbefreiung;
    private System.Windows.Forms.ColumnHeader chQStBefreit;
    private System.Windows.Forms.ColumnHeader chQStArtBefreiung;
    private ZephirLabel lSteuerzahlerTypL;
    private ZephirLabel lSteuerregelungL;
    private ZephirButton buKurs;
    private Stammdaten.Orte.OrtePicker ucOrtQStGwSt;
    private ZephirLabel zephirLabel3;
    protected ZephirTabControl tcFormular;
    protected ZephirComboBox zcbBelegdruck;
    private GroupBox gbKunde;
    private ZephirLabel lSteuerzahlerTypK;
    private ZephirLabel lSteuerregelungK;
    protected ZephirCheckBox cbRechnungexportiert;
    private ToolStripMenuItem miProformaBezahlt;
    private ToolStripMenuItem miVkPreiseAktualisieren;
    protected ToolStripMenuItem miAngebotsnummeraktualisieren;
    private ToolStripMenuItem miGiltabAktualisieren;
    private GeschäftspartnerPicker ucRechnungsadresse;
    private Label label15;
    private ZephirTextBox tbRechnungAnspr;
    private ZephirTextBox tbRechnungAdresseFirmBez;
    private ZephirButton buGewichtAktualisieren;
    private ZephirCheckBox cbKonditionsartikel;
    private MenuItem miUpdateKupferpreis;
    private TabPage tabPageDokumente;
    private ZephirLabel zephirLabel4;
    private DecimalTextBox tbEnergieZuschlag;
    private ZephirLabel lEnergiezuschlag;

    /// <summary>
    /// Protected, so derived forms share the same WaWiEinrichtung reference; no initializer, so it
    /// starts null.
    /// </summary>
    protected WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung we;
    /// <summary>
    /// Like separator, created by its field initializer and therefore already present before
    /// InitializeComponent runs.
    /// </summary>
    private System.Windows.Forms.MenuItem miLieferFix = new();

    /// <summary>
    /// Starts as DialogResult.None, the enum's zero value, until a result is stored.
    /// </summary>
    private System.Windows.Forms.DialogResult res;

    /// <summary>
    /// Both events are field-like and hold null until a handler subscribes, so raising them needs a
    /// null check or the ?. operator.
    /// </summary>
    public event PositionChangedHandler PositionChanged;
    public event BelegChangedHandler BelegChanged;

    /// <summary>
    /// Passes the base class the zero value of LizenzTyp and the string "00" instead of a license
    /// type chosen by the caller.
    /// </summary>
    public BelegEditFormularBase() : base(default(LizenzTyp), "00")
    {
        // Runs first so the control fields exist before the rest of the constructor or any later
        // code touches them.
        InitializeComponent();
        // With no current user, GAEB is switched on and the constructor returns before creating
        // token and belegController, so both stay null on this path.
        if (User.Current == null)
        {
            enableGAEB = true;
            return;
        }
        // Created only after the user check, so Token is non-null exactly when User.Current was
        // set.
        token = new Token();
        // The controller comes from the factory method with the argument true.
        belegController = BelegController.CreateBelegControllerStrong(true);
        // A license count of 1 or more enables GAEB; a count of 0 or less disables it.
        enableGAEB = Lizenzen.GetLicenseCount(LizenzTyp.GAEB) > 0;
    }

    /// <summary>
    /// Wraps the single Lizenztyp in a one-element array and hands every other argument unchanged
    /// to the overload that takes an array of license types, so the setup logic stays in that
    /// overload.
    /// </summary>
    public BelegEditFormularBase(BelegBase Beleg, LizenzTyp Lizenztyp, string Rolle, BelegeFormularBase BelegeFormular, bool IstVerkaufsbelegeAufrufer, bool ÜbernehmeBelegToken)
        : this(Beleg, new LizenzTyp[] { Lizenztyp }, Rolle, BelegeFormular, IstVerkaufsbelegeAufrufer, ÜbernehmeBelegToken)
    {
    }
}
