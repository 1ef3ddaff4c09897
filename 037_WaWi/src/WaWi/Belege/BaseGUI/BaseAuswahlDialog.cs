/*
 * Declares the state and controls of a partial dialog class derived from ZephirBaseDialog, with
 * fields for an article position, a document, its type, user and settings objects, and many
 * boolean flags. Only derived classes can create it, through its protected parameterless
 * constructor. The constructor calls InitializeComponent first, so the control fields are prepared
 * before anything else runs. It then returns early when User.Current is null, and only when a
 * current user exists does it create the blink timer.
 */
using WindowsControlLibrary;
using System.ComponentModel;
using System.Windows.Forms;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Kostenstelle;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel.Quellensteuerschlüssel;
using ProjektModul;
using WaWi.Artikel.Gebindeverwaltung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WaWi.Geschäftspartner;
using ProvisionsgruppenModul;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using MenuItem = System.Windows.Forms.MenuItem;

namespace WaWi.Belege.BaseGUI
{
    public partial class BaseAuswahlDialog : ZephirBaseDialog
    {
        #region private / protected members

        /// <summary>
        /// The constructor shown assigns none of these object fields, so each stays null until some
        /// other member sets it. Derived dialogs can reach the protected ones directly.
        /// </summary>
        protected Lieferantenkatalog katalogartikel;

        protected User user;

        protected IArtikelPosition pos;

        protected ZephirEinrichtung einrichtung;

        protected WaWiEinrichtung.WaWiEinrichtung WawiEinrichtung;

        protected IBeleg beleg;

        protected BelegTyp belegTyp;

        /// <summary>
        /// This field and the next are private, so derived dialogs cannot read or replace them,
        /// unlike the protected fields around them.
        /// </summary>
        private Lieferanschrift vorgängerla;

        private LinkLabel zlk;

        protected FiBuParameter fibuParam;

        /// <summary>
        /// This holds a value of the nested VorundZurückzuStände type of BelegEditFormularBase and
        /// starts at that type's default value.
        /// </summary>
        private BelegEditFormularBase.VorundZurückzuStände buttonzustand;

        /// <summary>
        /// The flag starts false because it has no initializer.
        /// </summary>
        private bool _isProtected;
        /// <summary>
        /// Because the field is readonly, its reference is fixed once the object is built, though
        /// the menu item's own properties can still change. Field initializers run before the
        /// constructor body, so this item exists even when the constructor returns early.
        /// </summary>
        private readonly MenuItem miLieferFix = new MenuItem() ;

        /// <summary>
        /// This flag starts true, while the bool fields without an initializer start false.
        /// Changing either default changes how every new dialog starts.
        /// </summary>
        private bool sachkontoleeren = true;

        private bool datelieferfristGeändert;
        private bool einzelpreisGeändert;

        protected bool einzelpreisIstNull;
        /// <summary>
        /// This flag also starts true, unlike most of the flags in this group.
        /// </summary>
        protected bool extended = true;

        protected bool ekpChanged;
        protected bool GaebMöglich;
        /// <summary>
        /// This flag starts true. Most of the flags around it start false.
        /// </summary>
        protected bool herstellerrabattBerechnen = true;

        /// <summary>
        /// This flag starts true, while the two flags after it start false.
        /// </summary>
        protected bool KonditionenLadenMöglich = true;
        protected bool KonditionsartikelAusgewählt;
        protected bool Kundenbeistellung;

        /// <summary>
        /// This flag starts true. Loading, isnew and the caller flag after it start false.
        /// </summary>
        protected bool KurzLangTextÄnderungWarnung = true;
        protected bool loading;
        protected bool isnew;
        protected bool IstVerkaufsbelegeAufrufer;

        /// <summary>
        /// This flag starts true for each new dialog.
        /// </summary>
        protected bool qStneubestimmen = true;

        /// <summary>
        /// This flag starts true, while rabattGeändert starts false, so a new dialog begins with
        /// the first set and the second unset.
        /// </summary>
        protected bool rabattBerechnet = true;
        protected bool rabattGeändert;

        private bool nächster;

        /// <summary>
        /// This field starts at 1, not at the int default of 0.
        /// </summary>
        private int lagerEinrichtungID = 1;
        private bool obj_1x_geladen;

        /// <summary>
        /// This is a public field, not a property, so any code holding the dialog can set it
        /// directly and no setter logic runs.
        /// </summary>
        public bool Umwandlung;

        /// <summary>
        /// This flag starts true for each new dialog.
        /// </summary>
        protected bool SelbstkostenpreisBerechnen = true;

        /// <summary>
        /// Both decimal fields start at 0m because nothing in the shown constructor assigns them.
        /// </summary>
        private decimal ekpGenau;
        private decimal rohertrag;

        /// <summary>
        /// This field starts at 0, and the string field after it starts null.
        /// </summary>
        private int originalHeight;
        private string gu_re_pr;
        /// <summary>
        /// This field stays null until the constructor reaches its last statement. It is still null
        /// when User.Current is null, so any code that uses it must allow for null.
        /// </summary>
        private Timer blinkTimer;

        #endregion private / protected members

        #region Controls

        private IContainer components;
        /// <summary>
        /// The controls are public fields, so other classes can read them and even replace them
        /// directly. Their values are set by InitializeComponent, not by any initializer here.
        /// </summary>
        public ZephirCheckBox cbSkontierbar;
        public ZephirLabel label21;
        public ZephirLabel label6;
        public ZephirLabel label22;
        public ZephirLabel label4;
        public ZephirLabel lbGesamtpreis;
        public ZephirLabel label1;
        public ZephirLabel label5;
        public ZephirLabel label3;
        public ZephirLabel laArtikel;
        public ZephirLabel label19;
        public ZephirLabel lbSelbstkostenPreis;
        public ZephirComboBox cobLieferaddresse;
        public ZephirTabControl tabControl;
        public DruckParameterControl ucArtikelDruckParameter;
        public DruckParameterControl ucTeilsummenzugehörigkeit;
        public TabPage tabPageAllgemein;
        public TabPage tabPageObjekte;
        public TabPage tabPageSteuerung;
        public GroupBox groupBox1;
        public GroupBox groupBox2;
        public LagerPicker ucLagerPicker;
        public DecimalTextBox tbMenge;
        public ZephirButton buOK;
        public Button buAbbrechen;
        public Button buErweitert;
        public ZephirButton buLangtext;
        public ZephirButton buKurztext;
        public DecimalTextBox tbRabatt;
        public DecimalTextBox tbGesamtpreis;
        public ZephirTextBox tbBez1;
        public DecimalTextBox tbEinzelpreis;
        public ZephirTextBox tbBez2;
        public DecimalTextBox tbSelbstkostenPreis;
        public ZephirComboBox cobLagerplatz;
        public ImageList Bilder;
        public Panel artikelnummerPanel;
        public ProjektePicker ucProjekt;
        public ZephirLabel label29;
        public ZephirLabel laLager;
        public ZephirLabel laLagerPlatz;
        public ZephirTextBox tbNotizen;
        public ZephirLabel lbStatusText;
        public ZephirCheckBox cbDirektlieferung;
        public ZephirLabel labelRabatt;
        public Button buAbbrechen2;
        public ZephirButton buOK2;
        public Button buAbbrechen3;
        public ZephirButton buOK3;
        public ZephirTextBox tbPosition;
        public ZephirLabel label2;
        public ZephirTextBox tbKundenposition;
        public ZephirLabel label8;
        public GroupBox groupBox3;
        public ZephirLabel laAlternativ;
        public ZephirComboBox cobAlternativ;
        public ZephirCheckBox cbProvisionierbar;
        public PositionsObjekteControl ucObjekte;
        public GroupBox groupBox5;
        public ZephirLabel label9;
        public ZephirTextBox tbArtikelnummer2;
        public ZephirLabel laWährung;
        public TabPage tabPageFaktura;
        public GroupBox groupBox6;
        public IntegerTextBox tbVertreterAnteil2;
        public ZephirLabel laVertreter1;
        public VertreterPicker ucVertreter1;
        public ZephirComboBox cobSteuerSchlüssel;
        public ZephirLabel label18;
        public SachKontoPicker ucSachkonto;
        public KostenstellePicker ucKostenstelle;
        public ZephirLabel label16;
        public ZephirLabel label17;
        public KostenstellePicker ucKostenträger;
        public ZephirLabel lbFiBuKonto;
        public VertreterPicker ucVertreter2;
        public ZephirLabel laVertreter2;
        public ZephirLabel laAnteilVertreter2;
        public ZephirLabel laFälligkeitsdatum;
        public ZephirDatePicker dateLieferfrist;
        public ZephirLabel laFälligkeitsdatum2;
        public ZephirDatePicker dateFällig2;
        public Button buAbbrechen4;
        public ZephirButton buOK4;
        public ZephirLabel label10;
        public GeschäftspartnerPicker ucZugeordneterGeschäftspartner;
        public ZephirLabel laZugeordneterGeschäftspartner;
        public GroupBox groupBox7;
        public GroupBox gbVertreter;
        public ZephirSuchButton buRabattAuswahl;
        public Panel panelExtension;
        public ZephirCheckBox cbPositionReservieren;
        public ZephirLabel laQuellbeleg;
        public GroupBox groupBox4;
        public ZephirLabel zephirLabel2;
        public ZephirTextBox tbVDAzk;
        public ZephirLabel zephirLabel3;
        public ZephirComboBox cobVerwSchl;
        public ZephirTextBox tbVDAlk;
        public ZephirLabel zephirLabel1;
        public ZephirTextBox tbQuellPos;
        public ZephirLabel zephirLabel4;
        public ZephirLabel laQuellPosMenge;
        public ErrorProvider errorProvider;
        public ZephirTextBox tBQuellbeleg;
        public Button buFlNotiz;
        public ZephirButton buEtikettendruck;
        public TabPage tabPageSteuern;
        public ZephirListView lvQuellensteuer;
        public ColumnHeader chSteuerart;
        public ColumnHeader chNr;
        public ColumnHeader chSteuersatz;
        public ColumnHeader chBasisbetrag;
        public ColumnHeader chMinbetrag;
        public ColumnHeader chMaxbetrag;
        public ColumnHeader chFaktor;
        public ColumnHeader chEinzelwert;
        public ColumnHeader chGesamtwert;
        public Button buAbbrechen5;
        public ZephirButton buOK5;
        public EinheitenControl ucGewicht;
        public ZephirLabel laGewicht;
        public SachKontoPicker ucSammelkonto;
        public ZephirLabel laSammelkonto;
        public GroupBox gbQSt;
        public QuellenSteuerschlüsselPicker ucQStGwSt;
        public QuellenSteuerschlüsselPicker ucQStGewinn;
        public QuellenSteuerschlüsselPicker ucQStMwSt;
        public ZephirLabel lQStGewinn;
        public ZephirLabel lQStMwSt;
        public ZephirLabel lQStGwSt;
        public ColumnHeader chVerkaufskonto;
        public ColumnHeader chEinkaufskonto;
        public ColumnHeader chBefreiungskonto;
        public EinheitenPicker2 ucEinheitenPicker;
        public ZephirCheckBox zcbRetoure;
        public ZephirButton buGewichAkualisieren;
        public TabPage tabPageGebinde;
        public ZephirButton buGebindeZuordnungBearbeiten;
        public ZephirPanel buttonPanel;
        public ZephirSplitter splitterDetails;
        public FocusableGroupBox gbArtikelObjekte;
        public FocusableGroupBox gbGebindeObjekte;
        public GebindeauswahlControl ctrlGebindeArtikelObjekte;
        public GebindeauswahlControl ctrlGebindeTrägerObjekte;
        public Button buAbbrechen6;
        public ZephirButton buOK6;
        public ZephirCheckBox cbEinkauf;
        public ZephirPanel zephirPanel1;
        public Button buVor;
        public Button buZurück;
        public ZephirLabel zephirLabel7;
        public DecimalTextBox tbHerstellerrabatt;
        public ZephirLabel lHerstellerrabatt;
        public DecimalTextBox tbEinzelpreisRabattiert;
        public ZephirLabel lEinzelPreisRabattiert;
        public GeschäftspartnerPicker ucGeschäftspartnerDirektartikel;
        public ZephirLabel lGeschäftspartner;
        public PictureHolder pictureHolder;
        public ZephirButton buKonditionsArtikel;
        public ZephirButton buKonfigurator;
        /// <summary>
        /// Unlike the controls above it, this picture box is protected, so only this class and
        /// derived dialogs can reach it.
        /// </summary>
        protected PictureBox pbNegRohertragIcon;

        #endregion Controls

        #region Constructors

        /// <summary>
        /// Being protected, the constructor can only run as part of building a derived dialog.
        /// </summary>
        protected BaseAuswahlDialog()
        {
            // This call comes before the user check, so the controls are prepared even when no
            // current user exists.
            InitializeComponent();

            // With no current user the constructor stops here. Only the timer creation is skipped,
            // and every field initializer has already run.
            if (User.Current == null)
                return;

            // Each dialog with a current user gets its own timer. This constructor sets no
            // interval or event handler on it.
            blinkTimer = new Timer();
        }

        #endregion Constructors
        
    }
}
