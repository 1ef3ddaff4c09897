/*
 * Declares the state of a Windows Forms window that derives from ZephirBaseForm2 and implements
 * IFertigungsauftragGetter: two constructors, the designer-style control fields, and a smaller set
 * of working fields. Both constructors pass the current user, a combination of CallaTia.LizenzTyp
 * flags and the same fixed string to the base form. They then run InitAlles, so all further setup
 * goes through that one method and differs only by the boolean it receives. The working fields
 * hold the current selection (order, document, assignment), drag state, view settings and lists
 * keyed by int. A block of boolean flags, each named after a control's change handler, all start
 * out true.
 */
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung;
using PPS.Fertigungsaufträge;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Technologien;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls;
using static WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection;
using CheckBox = System.Windows.Forms.CheckBox;
using Control = System.Windows.Forms.Control;
using ListView = System.Windows.Forms.ListView;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung {
    public partial class LeitstandEinzelfertigungFormular : ZephirBaseForm2, IFertigungsauftragGetter {
        /// <summary>
        /// The LizenzTyp values are cast to int, combined with bitwise OR and cast back, so the
        /// base receives one enum value with all three flags set. This is the only constructor that
        /// includes Arbeitszeiterfassung in that combination.
        /// </summary>
        public LeitstandEinzelfertigungFormular(bool nurTerminal) : base(WindowsControlLibrary.Benutzerverwaltung.User.Current,
            (CallaTia.LizenzTyp)((int)CallaTia.LizenzTyp.Arbeitszeiterfassung |
            (int)CallaTia.LizenzTyp.PPSNavigationLeitstand |
            (int)CallaTia.LizenzTyp.ProduktionsDurchlaufPlanung),
            "53") {
            // Runs only after the base constructor has finished, so user and license data handed
            // to the base are already in place when InitAlles starts. The caller's nurTerminal
            // value is passed through unchanged.
            InitAlles(nurTerminal);
        }

        /// <summary>
        /// Not the same as calling the other constructor with false. Both end in InitAlles(false),
        /// but this one requests only two license flags and leaves out Arbeitszeiterfassung.
        /// </summary>
        public LeitstandEinzelfertigungFormular() : base(WindowsControlLibrary.Benutzerverwaltung.User.Current,
                (CallaTia.LizenzTyp)((int)CallaTia.LizenzTyp.PPSNavigationLeitstand |
                                        (int)CallaTia.LizenzTyp.ProduktionsDurchlaufPlanung),
                "53") {
            // Always runs the setup in non-terminal mode, since no argument can change it here.
            InitAlles(false);
        }

        private Font boldFont;
        /// <summary>
        /// Starts false and is set only by code outside the constructors, so anything testing it
        /// during construction sees false.
        /// </summary>
        private bool geladen = false;
        /// <summary>
        /// Starts at 0, the first index of whatever list of time-scale resolutions it selects from.
        /// </summary>
        private int zeitskalenAuflösungIndex = 0;
        private Panel panelFooter;

        private LeitstandEF LeitstandGlobal;
        /// <summary>
        /// Null until assigned. The same holds for aktBeleg and aktuelleZuordnung, so readers must
        /// allow for no current selection.
        /// </summary>
        private Fertigungsauftrag aktAuftrag;
        private IBeleg aktBeleg;
        private LEFarbeitskraftCollection lefac;
        private LeitstandEFNutzereinstellungen userSettings;
        private LEFzuordnung aktuelleZuordnung;
        private ZephirDatePicker dtZeitVon;
        private Panel panelVonBis;
        private ZephirComboBox cobMonat;
        private ZephirLabel lbBis;
        private ZephirDatePicker dtZeitBis;
        private ZeichenPanel panelZeichenbereich;
        private ImageList imageList1;
        private ZephirLabel lbJahr;
        private RadioButton rbVonBis;
        private RadioButton rbMonat;
        private IntegerTextBox tbJahr;
        private GroupBox gbTop;
        private ZephirDateTimePicker dtGoto;
        private ZephirButton buAnfang;
        private ZephirButton buZurück;
        private ZephirButton buEnde;
        private ZephirButton buVor;
        private ZephirListView lvMeldungen;
        private bool sucheAktualisieren;
        /// <summary>
        /// Together with monat this defaults to 0 until assigned. A DateTime built from month 0
        /// throws ArgumentOutOfRangeException, because months run from 1 to 12. Both must therefore
        /// be set before a date is derived from them.
        /// </summary>
        private int jahr;
        private int monat;
        /// <summary>
        /// Like voreinstBis, this holds DateTime.MinValue until it is assigned, because DateTime
        /// fields default to that value.
        /// </summary>
        private DateTime voreinstVon;
        private DateTime voreinstBis;
        /// <summary>
        /// Internal rather than private, so other types in the same assembly can read and set the
        /// drag item and DragDropMode directly.
        /// </summary>
        internal LeitstandEFdragDropItem LEFdragDropItem;
        internal bool DragDropMode = false;
        /// <summary>
        /// Starts at 0. It is an int, so it would wrap to a negative value only after int.MaxValue
        /// increments.
        /// </summary>
        private int dragCount = 0;

        private Panel panelMain;
        private ZephirSplitter splitterBottom;
        /// <summary>
        /// Has no access modifier, which makes it private by default, like the fields declared
        /// explicitly as private.
        /// </summary>
        int panelFooterHeight;
        private int gbTopHeight;
        private Font regularFont;
        private IContainer components;
        private MenuItem miMeldungEinblenden;
        private Button buGoto;
        private ZephirPanel panelAll;
        /// <summary>
        /// Not initialized here, so it stays null until assigned, unlike meldungenListe below. As a
        /// SortedList it keeps its int keys in ascending order, and Add throws on a duplicate key.
        /// </summary>
        private SortedList<int, AuswertungFA> auswertungen;
        private ZephirSplitter splitterTop;
        private ZephirTabControl tabControl;
        private TabPage tabZuordnungen;
        private LeitstandEFdragDropListView lvZuordnungen;
        private TabPage tabAuswertung;
        private ColumnHeader chZRPos;
        private ColumnHeader chZRAGNr;
        private ColumnHeader chZRAGBez;
        private ColumnHeader chZRRüst;
        private ColumnHeader chZRArtNr;
        private ColumnHeader chZRFA;
        private ColumnHeader chZRArtBez;
        private ColumnHeader chZRAuftrag;
        private ColumnHeader chZRKommentar;
        private ColumnHeader chZRZeitBrutto;
        private ColumnHeader chZRZeitNetto;
        private MenuItem miBearbeiten;
        private MenuItem miLöschen;
        /// <summary>
        /// Starts false. It is one flag for two tabs, so a single bool cannot tell which of the two
        /// is active.
        /// </summary>
        private bool tabAuswertungOderStatusAktivBool = false;
        private TabPage tabFilter;
        private ColumnHeader chZRKunden;
        private ImageList imageList2;
        private ColumnHeader chFSymbol;
        private ColumnHeader chFText;
        private ColumnHeader chFArt;
        private ColumnHeader chFBetroffen;
        private MenuItem miAuftragLöschen;
        private GroupBox gbMeldungen;
        private Panel panel2;
        private ZephirLabel lbMPlanung;
        private Panel panelMeldungenScroll;
        private ZephirLabel lbMTermineLieferdatum;
        private ZephirLabel lbMTermineVerspätet;
        private ZephirLabel lbMTermine;
        private ZephirLabel lbMPlanungReihenfolge;
        private ZephirLabel lbMPlanungELFL;
        private ZephirLabel lbMPlanungMasch;
        private ZephirLabel lbMPlanungAK;
        private ZephirLabel lbMKostenAuslastung;
        private ZephirLabel lbMKostenAuftrag;
        private ZephirLabel lbMKosten;
        /// <summary>
        /// The file aliases CheckBox to System.Windows.Forms.CheckBox. This fully qualified
        /// spelling and the short one therefore name the same type, and ZephirCheckBox fields such
        /// as cbFilterFA are a different type.
        /// </summary>
        private System.Windows.Forms.CheckBox cbMPlanungAK1;
        /// <summary>
        /// The Kosten checkboxes exist only with suffix 1, while the Termine and Planung checkboxes
        /// come in pairs 1 and 2. The matching _CheckedChanged_Enabled flags below follow the same
        /// pattern.
        /// </summary>
        private System.Windows.Forms.CheckBox cbMKostenAuslastung1;
        private System.Windows.Forms.CheckBox cbMKostenAuftrag1;
        private System.Windows.Forms.CheckBox cbMTermineLieferdatum2;
        private System.Windows.Forms.CheckBox cbMTermineLieferdatum1;
        private System.Windows.Forms.CheckBox cbMTermineVerspätet2;
        private System.Windows.Forms.CheckBox cbMTermineVerspätet1;


        private System.Windows.Forms.CheckBox cbMPlanungReihenfolge2;
        private System.Windows.Forms.CheckBox cbMPlanungReihenfolge1;

        private System.Windows.Forms.CheckBox cbMPlanungELFL2;
        private System.Windows.Forms.CheckBox cbMPlanungELFL1;

        private System.Windows.Forms.CheckBox cbMPlanungMasch2;
        private System.Windows.Forms.CheckBox cbMPlanungMasch1;

        private System.Windows.Forms.CheckBox cbMPlanungAK2;
        private Panel panelMKritisch;
        private ZephirLabel zephirLabel2;
        private ZephirLabel zephirLabel4;
        private System.Windows.Forms.CheckBox cbMInfo;
        private Panel panelMInfo;
        private ZephirLabel zephirLabel3;
        private System.Windows.Forms.CheckBox cbMWarnung;
        private Panel panelMWarnung;
        private ZephirLabel zephirLabel1;
        private System.Windows.Forms.CheckBox cbMKritisch;
        private ZephirListView lvLefZuordnungen;
        private ColumnHeader chLEFpos;
        private ColumnHeader chLEFarbeitsgang;
        private ColumnHeader chLEFagTyp;
        private ColumnHeader chLEFzuordnung;
        private ColumnHeader chLEFstart;
        private ColumnHeader chLEFende;
        private ColumnHeader chLEFbrutto;
        private ColumnHeader chLEFnetto;
        private ColumnHeader chLEFak;
        private ColumnHeader chLEFbezeichnung;
        private ZephirButton buAuswahlFinden;
        private Panel panel1;
        private ZephirRadioButton rbFaEingabe;
        private ZephirRadioButton rbAuftragEingabe;
        private WindowsControlLibrary.SpecialControls.ZephirSuchButton buFaEingabe;
        private ZephirTextBox tbFaEingabe;
        private TabPage tabSuche;
        private ZephirLabel labelAuswahl;
        private ZephirTextBox tbLetzterToolTip;
        private ZephirRadioButton rbAngebotEingabe;
        private BelegPicker ucAufträge;
        private BelegPicker ucAngebote;

        private string tbFaText = "";
        /// <summary>
        /// Created in its field initializer, which C# runs before the base constructor. The list
        /// therefore exists and is empty before InitAlles runs. Keys are unique and kept sorted
        /// ascending.
        /// </summary>
        private SortedList<int, LEFfehlerArbeitsgang> meldungenListe = new SortedList<int, LEFfehlerArbeitsgang>();

        /// <summary>
        /// Starts at the origin (0, 0) until a drag start position is recorded.
        /// </summary>
        private Point dragStartPoint = new Point(0, 0);
        /// <summary>
        /// "n2" is the standard .NET numeric format: two decimal places with group separators. For
        /// example, 1234.5 formats as 1,234.50 under an English culture. NKSmenge uses the same
        /// format.
        /// </summary>
        private string NKSpreis = "n2";
        private string NKSmenge = "n2";


        /// <summary>
        /// Fourteen per-checkbox flags from here through cbMKostenAuslastung1 all start true. Each
        /// is named after the CheckedChanged handler of the checkbox with the same stem, one flag
        /// per checkbox field above.
        /// </summary>
        private bool cbMPlanungAK1_CheckedChanged_Enabled = true;
        private bool cbMPlanungAK2_CheckedChanged_Enabled = true;
        private bool cbMPlanungMasch1_CheckedChanged_Enabled = true;
        private bool cbMPlanungMasch2_CheckedChanged_Enabled = true;
        private bool cbMPlanungELFL1_CheckedChanged_Enabled = true;
        private bool cbMPlanungELFL2_CheckedChanged_Enabled = true;
        private bool cbMPlanungReihenfolge1_CheckedChanged_Enabled = true;
        private bool cbMPlanungReihenfolge2_CheckedChanged_Enabled = true;
        private bool cbMTermineVerspätet1_CheckedChanged_Enabled = true;
        private bool cbMTermineVerspätet2_CheckedChanged_Enabled = true;
        private bool cbMTermineLieferdatum1_CheckedChanged_Enabled = true;
        private bool cbMTermineLieferdatum2_CheckedChanged_Enabled = true;
        private bool cbMKostenAuftrag1_CheckedChanged_Enabled = true;
        private bool cbMKostenAuslastung1_CheckedChanged_Enabled = true;

        /// <summary>
        /// These two flags also start true and follow the same naming pattern, for the technology
        /// picker and the machine list.
        /// </summary>
        private bool uc_Technologie_AuswahlGeändert_Enabled = true;
        private bool lvMaschinen_SelectedIndexChanged_Enabled = true;
        private ZephirCheckBox cbFilterFA;
        private ZephirCheckBox cbFilterAN;
        private System.Windows.Forms.CheckBox cbTimer;
        private ZephirButton buAuftragJetzt;
        private ZephirButton zephirButton2;
        private ZephirCheckBox cbFilterNichtAbg;
        private ZephirCheckBox cbFilterAbg;
        private System.Windows.Forms.CheckBox cbKollisionAG;
        private System.Windows.Forms.CheckBox cbKollisionAufträge;
        private ZephirLabel zephirLabel6;
        private ZephirLabel zephirLabel7;
        private ZephirLabel zephirLabel5;
        /// <summary>
        /// ucArbeitsgang, ucKunde and ucTechnologie are separate fields from uc_Arbeitsgang,
        /// uc_Kunde and uc_Technologie further down, although they share types. The underscore is
        /// the only difference in the names, so check which one a change refers to.
        /// </summary>
        private ArbeitsgangPicker ucArbeitsgang;
        private KundenPicker ucKunde;
        /// <summary>
        /// A System.Windows.Forms.Timer raises its Tick event on the UI thread. Its handler can
        /// therefore touch these controls without Invoke, but a long-running handler blocks the
        /// window.
        /// </summary>
        private System.Windows.Forms.Timer timerAutoLoad;
        private MenuItem miMeldungAusblenden;
        private TechnologiePicker ucTechnologie;
        private ZephirLabel zephirLabel10;
        private ZephirLabel zephirLabel9;
        private ZephirLabel zephirLabel8;
        private GroupBox gbAuswertung;
        private Panel pnAuswertung;
        private Panel panelAG;
        private ZephirLabel zephirLabel22;
        private Panel panelBeleg;
        private ZephirLabel zephirLabel21;
        private ZephirSplitter spAusw1;
        private Panel panelFA;
        private ZephirLabel zephirLabel23;
        private Panel panel6;
        private Panel panel8;
        private ZephirSplitter spAusw2;
        private Panel panelMO;
        private ZephirSplitter spAusw3;
        private RadioButton rbSollIstDifferenz;
        private RadioButton rbSollIstVerhältnis;
        private Panel panel3;
        private ZephirCheckBox cbNurZeitraum;
        private ZephirCheckBox cbNurFilter;
        private FertigungsauftragPicker uc_FA;
        private ZephirLabel zephirLabel16;
        private ZephirLabel zephirLabel15;
        private ZephirLabel label38;
        private PPS.Ressourcen.RessourcenPicker uc_Maschine;
        /// <summary>
        /// This second ArbeitsgangPicker sits among dt_Von, dt_Bis and buAuswerten. It is distinct
        /// from ucArbeitsgang, just as dt_Von and dt_Bis are distinct from dtZeitVon and dtZeitBis.
        /// </summary>
        private ArbeitsgangPicker uc_Arbeitsgang;
        private KundenPicker uc_Kunde;
        private ZephirLabel zephirLabel12;
        private TechnologiePicker uc_Technologie;
        private ZephirLabel zephirLabel13;
        private BelegPicker uc_Auftrag;
        private ZephirLabel label34;
        private ZephirLabel zephirLabel17;
        private ZephirLabel zephirLabel14;
        private ZephirDatePicker dt_Bis;
        private ZephirDatePicker dt_Von;
        private System.Windows.Forms.Button buAuswerten;
        private ZephirListView lvFA;
        private ColumnHeader chFA;
        private ColumnHeader chFAkostenPlan;
        private ColumnHeader chFAkostenIst;
        private ColumnHeader chFAkostenPlanAnt;
        private ColumnHeader chFAkostenIstAnt;
        private ColumnHeader chFAkhSoll;
        private ColumnHeader chFAkhIst;
        private ColumnHeader chFAzeitPlan;
        private ColumnHeader chFAzeitIst;
        private ColumnHeader chFAkostenRate;
        private ColumnHeader chFAzeitRate;
        private ColumnHeader chFAbeginn;
        private ColumnHeader chFAende;
        private ColumnHeader chFAbeginnIst;
        private ColumnHeader chFAendeIst;
        private ColumnHeader chFAzeLäuft;
        private ColumnHeader chFAzn;
        private ZephirListView lvAG;
        private ColumnHeader chAGpos;
        private ColumnHeader chAGkostenPlan;
        private ColumnHeader chAGkostenIst;
        private ColumnHeader chAGkostenPlanAnt;
        private ColumnHeader chAGkostenIstAnt;
        private ColumnHeader chAGkhSoll;
        private ColumnHeader chAGkhIst;
        private ColumnHeader chAGzeitSoll;
        private ColumnHeader chAGzeitIst;
        private ColumnHeader chAGkostenRate;
        private ColumnHeader chAGzeitRate;
        private ColumnHeader chAGbeginn;
        private ColumnHeader chAGende;
        private ColumnHeader chAGbeginnIst;
        private ColumnHeader chAGendeIst;
        private ColumnHeader chAGabgeschlossen;
        private ColumnHeader chAGzeLäuft;
        private ColumnHeader chAGbearbTyp;
        private ZephirLabel zephirLabel11;
        private ColumnHeader chAG;
        private ColumnHeader chAGzuordnung;
        private ZephirListView lvMO;
        private ColumnHeader chMO;
        private ColumnHeader chMOkostenPlan;
        private ColumnHeader chMOkostenIst;
        private ColumnHeader chMOkhSoll;
        private ColumnHeader chMOkhIst;
        private ColumnHeader chMOzeitSoll;
        private ColumnHeader chMOzeitIst;
        private ColumnHeader chMOkostenRate;
        private ColumnHeader chMOzeitRate;
        private ColumnHeader chMObeginn;
        private ColumnHeader chMOende;
        private ColumnHeader chMObeginnIst;
        private ColumnHeader chMOendeIst;
        private ColumnHeader chFAwert;
        private ColumnHeader chFAwertIst;
        private ZephirListView lvBelege;
        private ColumnHeader chFAartikel;
        /// <summary>
        /// Despite the cb prefix, this field is a ColumnHeader, not a checkbox.
        /// </summary>
        private ColumnHeader cbBelege;
        private ColumnHeader chBelegePos;
        private ColumnHeader chBelegeKndNr;
        private ColumnHeader chBelegeKunde;
        private ColumnHeader chBelegeMenge;
        private ColumnHeader chBelegeEP;
        private ColumnHeader chBelegeGP;
        private ColumnHeader chBelegeLiefer;
        private TabPage tabStatus;
        private GroupBox gbStatus;
        private ZephirButton buMonatZurück;
        private ZephirButton buMonatVor;
        private ZephirLabel zephirLabel18;
        private ZephirComboBox cobMonat2;
        private IntegerTextBox tbJahr2;
        private ZephirLabel zephirLabel29;
        /// <summary>
        /// The figures here are held in DecimalTextBox controls, while tbSollstunden,
        /// tbPlanstunden, tbIststunden and tbPrognose further down are ZephirTextBox fields with
        /// similar names. Updating one does not touch the other.
        /// </summary>
        private DecimalTextBox dbIststunden;
        private ZephirLabel zephirLabel31;
        private DecimalTextBox dbPlanstunden;
        private ZephirLabel zephirLabel33;
        private DecimalTextBox dbSollstunden;
        private ZephirLabel zephirLabel26;
        private ZephirLabel zephirLabel27;
        private DecimalTextBox dbGewinn;
        private ZephirLabel zephirLabel24;
        private ZephirLabel zephirLabel25;
        private DecimalTextBox dbAuftragswert;
        private ZephirLabel zephirLabel20;
        private ZephirLabel zephirLabel19;
        private DecimalTextBox dbSollkosten;
        private ZephirListView lvMaschinen;
        private ColumnHeader chSTmaschNr;
        private ColumnHeader chSTmaschBez;
        private ColumnHeader chSTsollh;
        private ColumnHeader chSTplanh;
        private ColumnHeader chSTplanhbis;
        private ColumnHeader chSTplanaus;
        private ColumnHeader chSTisth;
        private ColumnHeader chSTistaus;
        private ColumnHeader chSTplanrest;
        private ColumnHeader chSTprognoseh;
        private ColumnHeader chSTsollk;
        private ColumnHeader chSTsollks;
        private ZephirLabel zephirLabel28;
        private DecimalTextBox dbPrognose;
        private ZephirLabel zephirLabel30;
        private ZephirLabel zephirLabel32;
        private DecimalTextBox dbKostenFL;
        private ColumnHeader chSTplanks;
        private ColumnHeader chSTprogks;
        private ZephirLabel zephirLabel37;
        private ZephirLabel zephirLabel36;
        private ZephirLabel zephirLabel35;
        private ZephirLabel zephirLabel34;
        /// <summary>
        /// Type is fully qualified because no using directive imports the Einheiten namespace. The
        /// same applies to the other EinheitenControl fields.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucPlanStundenNettoAngebot;
        private DecimalTextBox tbSollKosten;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucPlanStundenNetto;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucIstStundenNetto;
        private GroupBox gbMaschinen;
        private GroupBox gbFA;
        /// <summary>
        /// A PPSComponentTreeView; the chT column headers that follow are declared alongside it.
        /// </summary>
        private PPSComponentTreeView tlvFA;
        private ColumnHeader chTnummer;
        private ColumnHeader chTbezeichnung;
        private ColumnHeader chTmenge;
        private ColumnHeader chTwert;
        private ColumnHeader chTwertant;
        private ColumnHeader chTplank;
        private ColumnHeader chTistk;
        private ColumnHeader chTprognk;
        private ColumnHeader chTplanz;
        private ColumnHeader chTistz;
        private ColumnHeader chTprognz;
        private ColumnHeader chTbeginnp;
        private ColumnHeader chTendep;
        private ColumnHeader chTbeginni;
        private ColumnHeader chTendei;
        private ColumnHeader chThinweis;
        private ColumnHeader chTzn;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucSollStunden;
        private ZephirLabel zephirLabel38;
        private ZephirLabel zephirLabel41;
        private ZephirLabel zephirLabel42;
        private ZephirLabel zephirLabel40;
        private ZephirLabel zephirLabel39;
        private ZephirTextBox tbPrognose;
        private ZephirTextBox tbIststunden;
        private ZephirTextBox tbPlanstunden;
        private ZephirTextBox tbSollstunden;
        private ZephirLabel zephirLabel43;
        private ZephirButton buLetzterToolTip;
        private ToolStripButton tsAuftragEinplanen;
        private ToolStripButton tsAngebotEinplanen;
        private ToolStripButton tsGrößerZeit;
        private ToolStripButton tsKleinerZeit;
        private ToolStripButton tsGrößerRes;
        private ToolStripButton tsKleinerRes;
        private ToolStripButton tsEinstellungen;
        private ToolStripSplitButton tsLaden;
        /// <summary>
        /// The three ToolStripMenuItem view entries and the three ToolStripButton view buttons
        /// below them are separate objects. Keeping them in step, such as checked state, needs code
        /// that sets both.
        /// </summary>
        private ToolStripMenuItem miStundenansicht;
        private ToolStripMenuItem miTagesansicht;
        private ToolStripMenuItem miWochenansicht;
        private ToolStripButton tsStundenansicht;
        private ToolStripButton tsTagesansicht;
        private ToolStripButton tsWochenansicht;
        /// <summary>
        /// The unqualified type name resolves through the using static directive for
        /// TreeListViewItemCollection at the top of the file, which brings its nested types into
        /// scope.
        /// </summary>
        private TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1;
    }
}
