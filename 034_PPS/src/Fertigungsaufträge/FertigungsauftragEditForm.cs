/*
 * Holds the state and the control fields of the edit form for a Fertigungsauftrag, derived from
 * ZephirBaseForm2 and exposed through IFertigungsauftragEditForm. The record being edited lives in
 * aktAuftrag, which the base class reads through the Datensatz override and callers read through
 * AuftragID. Two settings objects are fetched on first use and cached in private fields, while the
 * quantity format string is rebuilt from the settings on every read. The interface constructor
 * only casts its argument and hands it to the typed constructor. Everything else is tabs, list
 * views, pickers, toolstrip buttons and menu items, plus flags that start out false.
 */
using DatabaseLibrary.Base;
using Logistik;
using FormularModul;
using PPS.Einrichtung;
using PPS.Fertigungsaufträge.Druckoptionen;
using PPS.Planung;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Controls;
using PPS.Ressourcen;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Properties;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.ZephirEinrichtung;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Printing;
using System.Net.Mail;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Windows.Forms.VisualStyles;
using PPS.Organisationseinheiten;

namespace PPS.Fertigungsaufträge
{
    public partial class FertigungsauftragEditForm : ZephirBaseForm2, WindowsControlLibrary.Interfaces.IFertigungsauftragEditForm
    {
        /// <summary>
        /// Backing cache for aktPPSEinrichtung; it stays null until that property is first read, so
        /// other code should go through the property rather than read this field directly.
        /// </summary>
        private PPSEinrichtung ppseinrichtung;
        /// <summary>
        /// The record being edited. Datensatz hands it to the base class and AuftragID reads its
        /// ID, so it must be set before either of them is used.
        /// </summary>
        private Fertigungsauftrag aktAuftrag;
        /// <summary>
        /// A second Fertigungsauftrag reference kept alongside aktAuftrag; it starts as null
        /// because it has no initializer.
        /// </summary>
        private Fertigungsauftrag rootAuftrag;

        /// <summary>
        /// Two separate change flags, one for each of the two text kinds named in them; both start
        /// false.
        /// </summary>
        private bool langtextGeändert = false;
        private bool kurztextGeändert = false;


        /// <summary>
        /// Three independent flags, one per list view named in them (lvBGLager, lvNummern,
        /// lvHistory), all initialised to false.
        /// </summary>
        private bool lvBGLagerGeladen = false;
        private bool lvNummernGeladen = false;
        private bool lvHistoryGeladen = false;


        /// <summary>
        /// These use the classic MenuItem type, which belongs to ContextMenu, not to the ToolStrip
        /// family used by the print menu fields below.
        /// </summary>
        MenuItem miUmrechnen;
        MenuItem miUmrechnenEinzeln;

        //Drucken
        ToolStripMenuItem miLetztesFunktionen;
        /// <summary>
        /// Declared without initializers, so these three menu item references are null until
        /// something assigns them; check for null before use.
        /// </summary>
        ToolStripMenuItem miLetztesDruck;
        ToolStripMenuItem miStandardDruck;
        ToolStripMenuItem miGedrücktesItem;
        /// <summary>
        /// String-to-string map created together with the form, so it is never null but starts
        /// empty.
        /// </summary>
        ZDictionary<string, string> htMenüKürzel = new ZDictionary<string, string>();
        //Ende Drucken

        private ZephirEinrichtung einrichtung;
        /// <summary>
        /// A classic ContextMenu, unlike the ToolStripSplitButton tsFunktionen that is declared
        /// further down.
        /// </summary>
        private ContextMenu funktionenMenu;
        /// <summary>
        /// Two independent quick-print flags, both false by default; nothing in their declarations
        /// ties them together.
        /// </summary>
        private bool isSchnellDruckF9 = false;
        private bool isSchnellDruckAltCtrl = false;
        /// <summary>
        /// Public and writable by any caller, defaulting to false; unlike most of the state here it
        /// is not hidden behind a property.
        /// </summary>
        public bool unteraufträgeeinsteuern = false;

        /// <summary>
        /// Backing field for EditFormID; it starts at 0 and the property stores any value with no
        /// range check.
        /// </summary>
        private int editformID = 0;
        public int EditFormID
        {
            get { return editformID; }
            set { editformID = value; }
        }

        /// <summary>
        /// Builds a standard .NET numeric format string from the configured number of decimals, for
        /// example a setting of 3 gives "N3", which formats 1234.5 as "1,234.500" with the current
        /// culture's separators.
        /// </summary>
        private static string anzahlNachkomma
        {
            get
            {
                // Unlike the two cached properties below, this calls GetEinrichtung on every read,
                // so a change in the settings object shows up in the next formatted value.
                return "N" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString();
            }
        }

        /// <summary>
        /// Fetches the global settings on first read and caches them in einrichtung; later reads
        /// return the same instance even if the settings change in the meantime.
        /// </summary>
        private ZephirEinrichtung aktEinrichtung
        {
            get
            {
                // If GetEinrichtung ever returns null, the cache stays empty and the next read
                // tries again.
                if (einrichtung == null)
                {
                    // The assignment expression yields the stored value, so the cache is filled
                    // and returned in a single step.
                    return einrichtung = ZephirEinrichtung.GetEinrichtung();
                }

                return einrichtung;
            }
        }

        /// <summary>
        /// Same lazy pattern as aktEinrichtung, but for the PPS settings, cached in ppseinrichtung
        /// after the first successful fetch.
        /// </summary>
        private PPSEinrichtung aktPPSEinrichtung
        {
            get
            {
                if (ppseinrichtung == null)
                {
                    return ppseinrichtung = PPSEinrichtung.GetEinrichtung();
                }

                return ppseinrichtung;
            }
        }

        /// <summary>
        /// Gives the base form the record it works on; it returns whatever aktAuftrag holds at that
        /// moment, null included.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get
            {
                return aktAuftrag;
            }
        }

        /// <summary>
        /// Reads the ID straight from aktAuftrag, so reading it while aktAuftrag is null throws a
        /// NullReferenceException.
        /// </summary>
        public int AuftragID
        {
            get
            {
                return aktAuftrag.ID;
            }
        }

        /// <summary>
        /// The "as" cast yields null, not an exception, when the argument is not a
        /// Fertigungsauftrag, so the typed constructor may receive null here.
        /// </summary>
        public FertigungsauftragEditForm(IFertigungsauftrag aktAuftrag)
            : this(aktAuftrag as Fertigungsauftrag)
        {
        }

        /// <summary>
        /// A Point struct, so it starts at (0, 0) rather than null until a value is stored.
        /// </summary>
        private Point currentMousePosition;
        /// <summary>
        /// A plain flag that starts false; its name matches the cbArchiviert CheckedChanged event.
        /// </summary>
        private bool cbArchiviert_CheckedChanged_Ignore = false;
        /// <summary>
        /// The usual Windows Forms IContainer for components that must be disposed together with
        /// the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox1;
        private ZephirTextBox tbStatus;
        private UserPicker ucBearbeiter;
        /// <summary>
        /// Quantity inputs all use EinheitenControl; ucMehrmenge, ucEingelagert and ucLosgroesse
        /// further down use the same type.
        /// </summary>
        private EinheitenControl ucSollmenge;
        private EinheitenControl ucZusatzmenge;
        private ZephirLabel laStatus;
        private ZephirTextBox tbArt;
        private ZephirLabel laTechnologie;
        private ZephirLabel label1;
        private ZephirLabel laSollmenge;
        private ZephirLabel laZusatzmenge;
        private ZephirLabel laWunschStart;
        private ZephirLabel laWunschFertig;
        private ZephirLabel laAngelegt;
        private ZephirLabel laEinsteuernBis;
        private ZephirLabel laEingesteuert;
        private ZephirLabel laFruehster;
        private ZephirLabel laSpaetester;
        private ZephirLabel laFertiggestellt;
        private System.Windows.Forms.GroupBox groupBox6;
        /// <summary>
        /// The seven ch* column headers declared next to this list view, from chBGPosNr to
        /// chBGChargennr, are its candidate columns.
        /// </summary>
        private ZephirListView lvBGLager;
        private System.Windows.Forms.ColumnHeader chBGPosNr;
        private System.Windows.Forms.ColumnHeader chBGPosBez;
        private System.Windows.Forms.ColumnHeader chBGLagermenge;
        private System.Windows.Forms.ColumnHeader chBGLagerNummer;
        private System.Windows.Forms.ColumnHeader chBGLagerBezeichnung;
        private System.Windows.Forms.ColumnHeader chBGSeriennr;
        private System.Windows.Forms.ColumnHeader chBGChargennr;
        private EinheitenControl ucBGSeriennr;
        private ZephirLabel laBGSeriennr;
        private WaWi.Artikel.Lagerverwaltung.LagerPicker ucBGLager;
        private ZephirLabel laBGLager;
        private System.Windows.Forms.TabPage tabStammdaten;
        private System.Windows.Forms.TabPage tabBDE;
        private System.Windows.Forms.TabPage tabLager;
        private ZephirTabControl tcFormular;
        private System.Windows.Forms.GroupBox gbZeitenKosten;
        /// <summary>
        /// The columns below come in Ist/Soll pairs for setup time, time, machine time and cost,
        /// followed by number, position and status.
        /// </summary>
        private ZephirListView lvZeitenKosten;
        private System.Windows.Forms.ColumnHeader chNummerZeitenKosten;
        private System.Windows.Forms.ColumnHeader chPositionZeitenKosten;
        private System.Windows.Forms.ColumnHeader chStatusZeitenKosten;
        private System.Windows.Forms.ColumnHeader chRüstzeitIst;
        private System.Windows.Forms.ColumnHeader chRüstzeitSoll;
        private System.Windows.Forms.ColumnHeader chIstZeit;
        private System.Windows.Forms.ColumnHeader chSollZeit;
        private System.Windows.Forms.ColumnHeader chIstZeitMaschine;
        private System.Windows.Forms.ColumnHeader chSollZeitMaschine;
        private System.Windows.Forms.ColumnHeader chIstKosten;
        private System.Windows.Forms.ColumnHeader chSollKosten;
        /// <summary>
        /// Standard RadioButtons only clear each other when they share the same parent container,
        /// so the pairing of rbPlanung and rbProduktion depends on where they are placed.
        /// </summary>
        private ZephirRadioButton rbPlanung;
        private ZephirRadioButton rbProduktion;
        /// <summary>
        /// Eight ZephirDateTimePicker fields, one for each date label declared above, from
        /// laWunschStart to laFertiggestellt.
        /// </summary>
        private ZephirDateTimePicker dtWunschstart;
        private ZephirDateTimePicker dtAngelegt;
        private ZephirDateTimePicker dtEinsteuernBis;
        private ZephirDateTimePicker dtEingesteuert;
        private ZephirDateTimePicker dtWunschFertig;
        private ZephirDateTimePicker dtFrühester;
        private ZephirDateTimePicker dtSpätester;
        private ZephirDateTimePicker dtFertiggestellt;
        /// <summary>
        /// A standard PrintDialog; it only has an effect once a PrintDocument or printer settings
        /// are attached to it.
        /// </summary>
        private System.Windows.Forms.PrintDialog printDialog1;
        private ZephirLabel laAuftragsnummer;
        private ZephirTextBox tbAuftragsnummer;
        /// <summary>
        /// A second classic ContextMenu, separate from funktionenMenu.
        /// </summary>
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.GroupBox groupBox7;
        /// <summary>
        /// A plain WinForms ComboBox, not a Zephir control, used next to the serial and batch
        /// number text boxes.
        /// </summary>
        private System.Windows.Forms.ComboBox cobNummernFilter;
        private ZephirTextBox tbChargennummer;
        private ZephirTextBox tbSeriennummer;
        private ZephirLabel laChargennummer;
        private ZephirLabel laSeriennummer;
        private ZephirLabel laNummernFilter;
        private System.Windows.Forms.GroupBox groupBox8;
        private ZephirListView lvNummern;
        private System.Windows.Forms.ColumnHeader chNummernPosition;
        private System.Windows.Forms.ColumnHeader chNummernArtikel;
        private System.Windows.Forms.ColumnHeader chNummernBezeichnung;
        private System.Windows.Forms.ColumnHeader chNummernArt;
        private System.Windows.Forms.ColumnHeader chNummernSeriennr;
        private System.Windows.Forms.ColumnHeader chNummernChargennr;
        private System.Windows.Forms.ColumnHeader chNummernMenge;
        private System.Windows.Forms.ColumnHeader chNummernLager;
        private System.Windows.Forms.ColumnHeader chNummernZeit;
        private System.Windows.Forms.TabPage tabZeitübersicht;
        private System.Windows.Forms.GroupBox groupBox11;
        private ZephirDateTimePicker zdtLieferfrist;
        private ZephirLabel label2;
        private ZephirDateTimePicker zdtAngebotsfrist;
        private ZephirLabel lbAngebotsLieferFrist;
        /// <summary>
        /// Public, unlike the neighbouring controls, so code outside the form can read or change
        /// this quantity control directly.
        /// </summary>
        public EinheitenControl ucMehrmenge;
        private ZephirLabel label4;
        private ZephirLabel label5;
        private ZephirTextBox tbZeichnungsNummer;
        private System.Windows.Forms.TabPage tabDokumente;
        private System.Windows.Forms.GroupBox groupBox13;
        private DocControl docControl;
        private ZephirCheckBox cbArchiviert;
        private System.Windows.Forms.GroupBox groupBox14;
        /// <summary>
        /// A second radio pair, separate from rbPlanung and rbProduktion; the same shared-parent
        /// rule decides whether the two exclude each other.
        /// </summary>
        private ZephirRadioButton rbAusBezProdmenge;
        private ZephirRadioButton rbAusBezGutmenge;
        private System.Windows.Forms.ImageList imageListfortlvHistory;
        private System.Windows.Forms.TabPage tabDruck;
        private System.Windows.Forms.GroupBox gbDruckstatus;
        private System.Windows.Forms.GroupBox groupBox9;
        /// <summary>
        /// Three ZephirCheckBox print flags; cbPackanweisung later on is the fourth of this type.
        /// </summary>
        private ZephirCheckBox cbLohnschein;
        private ZephirCheckBox cbDurchlauf;
        private ZephirCheckBox cbMaterial;
        /// <summary>
        /// Uses its own FertigungsauftragDruckoptionCheckBox type, not ZephirCheckBox like the
        /// print flags beside it.
        /// </summary>
        private FertigungsauftragDruckoptionCheckBox cbDruckoption;
        /// <summary>
        /// First set of sub-order columns; a parallel set with the suffix 2 and an extra article
        /// number column appears further down.
        /// </summary>
        private System.Windows.Forms.ColumnHeader chUAuftragNr;
        private System.Windows.Forms.ColumnHeader chUTechNr;
        private System.Windows.Forms.ColumnHeader chUTechBezeichnung;
        private System.Windows.Forms.ColumnHeader chUSoll;
        private System.Windows.Forms.ColumnHeader chUZusatz;
        private System.Windows.Forms.ColumnHeader chUIst;
        private System.Windows.Forms.ColumnHeader chUNacharbeit;
        private System.Windows.Forms.ColumnHeader chUAusschuss;
        private System.Windows.Forms.ColumnHeader chUFertigZum;
        private System.Windows.Forms.ColumnHeader chUEingesteuertAm;
        private System.Windows.Forms.ColumnHeader chUFertigAm;
        private System.Windows.Forms.ColumnHeader chUMaterialliste;
        private System.Windows.Forms.ColumnHeader chULohnschein;
        private System.Windows.Forms.ColumnHeader chUDurchlaufschein;
        private System.Windows.Forms.ColumnHeader chUStatus;
        private ZephirDateTimePicker zdtVersionVon;
        private ZephirLabel label5c;
        private ZephirTextBox tbVersion;
        private ZephirLabel label5b;
        private ZephirTextBox tbBez2;
        private ZephirLabel laBez2;
        private ZephirLabel laDLZ;
        private System.Windows.Forms.GroupBox groupBox10;
        /// <summary>
        /// Two MehrsprachenTextTab fields, one per text kind, matching the two change flags
        /// kurztextGeändert and langtextGeändert.
        /// </summary>
        private MehrsprachenTextTab tabSprachenKurztext;
        private MehrsprachenTextTab tabSprachenLangtext;
        private ZephirTextBox tbKurztext;
        private ZephirLabel lbKurztext;
        private System.Windows.Forms.ColumnHeader chNummernGebindenr;
        private ZephirLabel laDLZpro;
        private System.Windows.Forms.Panel panel1;
        private EinheitenControl ucEingelagert;
        private ZephirLabel laFertigZu;
        private ZephirLabel laMeldung;
        private ZephirLabel zephirLabel1;
        private ZephirSplitter spZeiterfassung;
        private FertigungsauftragZeiterfassungPanel ucZeiterfassung;
        private ZephirSplitter spMengenKosten;
        private ZephirLabel lWerkbereiche;
        private PPS.Planung.Technologien.TechnologiePicker ucTechnologie;
        private PPS.Organisationseinheiten.OrganisationseinheitPicker ucWerkbereiche;
        /// <summary>
        /// A ToolStripSplitButton runs its own click action from the button part and shows the menu
        /// items from the arrow part; the print menu items below are declared next to it.
        /// </summary>
        private System.Windows.Forms.ToolStripSplitButton tsDruckenDropDown;
        private System.Windows.Forms.ToolStripMenuItem miMaterialliste;
        private System.Windows.Forms.ToolStripMenuItem miMateriallisteKomplett;
        private System.Windows.Forms.ToolStripMenuItem miMateriallisteMitUnterbaugruppen;
        private System.Windows.Forms.ToolStripMenuItem miLohnschein;
        private System.Windows.Forms.ToolStripMenuItem miLohnscheinWB;
        private System.Windows.Forms.ToolStripMenuItem miProdDLSchein;
        private System.Windows.Forms.ToolStripMenuItem miProdDLScheinWB;
        private System.Windows.Forms.ToolStripMenuItem miBDEListe;
        private System.Windows.Forms.ToolStripMenuItem miSammeldruck;
        private System.Windows.Forms.ToolStripMenuItem miQualitaetDok;
        private System.Windows.Forms.ToolStripMenuItem miEtikettenDruck;
        private System.Windows.Forms.ToolStripMenuItem miFehlerSammelKarte;
        private System.Windows.Forms.ToolStripMenuItem miQualitaetMessung;
        /// <summary>
        /// Four SD variants that mirror miMaterialliste, miLohnschein, miProdDLSchein and
        /// miBDEListe.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem miMateriallisteSD;
        private System.Windows.Forms.ToolStripMenuItem miLohnscheinSD;
        private System.Windows.Forms.ToolStripMenuItem miProdDLScheinSD;
        private System.Windows.Forms.ToolStripMenuItem miBDEListeSD;
        private System.Windows.Forms.ToolStripButton tsÄnderungenButton;
        /// <summary>
        /// The second split button; tsÄnderungenButton and tsÜbergabe are plain ToolStripButtons
        /// without a drop-down.
        /// </summary>
        private System.Windows.Forms.ToolStripSplitButton tsÜbernehmen;
        /// <summary>
        /// Split button for the planning actions; the scheduling, dispatching and planning-board
        /// items declared next to it come in pairs of an action and its matching Löschen item.
        /// </summary>
        private System.Windows.Forms.ToolStripSplitButton tsPlanen;
        private System.Windows.Forms.ToolStripMenuItem miTerminierung;
        private System.Windows.Forms.ToolStripMenuItem miDisposition;
        private System.Windows.Forms.ToolStripMenuItem miTerminieren;
        private System.Windows.Forms.ToolStripMenuItem miTermLöschen;
        private System.Windows.Forms.ToolStripMenuItem miPlantafelÖffnen;
        private System.Windows.Forms.ToolStripMenuItem miGrobterminierung;
        private System.Windows.Forms.ToolStripMenuItem miGrobterminierungLöschen;
        private System.Windows.Forms.ToolStripMenuItem miTerminierungKW;
        private System.Windows.Forms.ToolStripMenuItem miTerminierungKWLöschen;
        private System.Windows.Forms.ToolStripMenuItem miDisponieren;
        private System.Windows.Forms.ToolStripMenuItem miDispLöschen;
        private System.Windows.Forms.ToolStripMenuItem miAutoDispo;
        /// <summary>
        /// Split button for the order functions; the items below include paired actions such as
        /// miEinlagerung and miEinlagerungRückgängig.
        /// </summary>
        private System.Windows.Forms.ToolStripSplitButton tsFunktionen;
        private System.Windows.Forms.ToolStripMenuItem miEinsteuern;
        private System.Windows.Forms.ToolStripMenuItem miFertigstellen;
        private System.Windows.Forms.ToolStripMenuItem miMatEntAuto;
        private System.Windows.Forms.ToolStripMenuItem miEinlagerung;
        private System.Windows.Forms.ToolStripMenuItem miEinlagerungRückgängig;
        private System.Windows.Forms.ToolStripMenuItem miAussteuern;
        private System.Windows.Forms.ToolStripMenuItem miNeuLaden;
        private System.Windows.Forms.ToolStripMenuItem miÜberführen;
        private System.Windows.Forms.ToolStripMenuItem miKalkulation;
        /// <summary>
        /// miSynchMain sits beside four sync variants: without sub-orders, with sub-orders,
        /// technology and new technology.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem miSynchMain;
        private System.Windows.Forms.ToolStripMenuItem miVorkalkulation;
        private System.Windows.Forms.ToolStripMenuItem miNachkalkulation;
        private System.Windows.Forms.ToolStripMenuItem miTerminübersicht;
        private System.Windows.Forms.ToolStripMenuItem miDispoübersicht;
        private System.Windows.Forms.ToolStripMenuItem miMaterialKosten;
        private System.Windows.Forms.ToolStripMenuItem miSynchOhneUA;
        private System.Windows.Forms.ToolStripMenuItem miSynchMitUA;
        private System.Windows.Forms.ToolStripMenuItem miSynchTech;
        private System.Windows.Forms.ToolStripMenuItem miSynchNeueTech;
        private System.Windows.Forms.GroupBox groupBox4;
        /// <summary>
        /// Eight column headers follow for this list: number, position, status, and the actual,
        /// target, extra work, rework and scrap quantities.
        /// </summary>
        private ZephirListView lvMengen;
        private System.Windows.Forms.ColumnHeader chNummerMenge;
        private System.Windows.Forms.ColumnHeader chPositionMenge;
        private System.Windows.Forms.ColumnHeader chStatusMenge;
        private System.Windows.Forms.ColumnHeader chIstMenge;
        private System.Windows.Forms.ColumnHeader chSollMenge;
        private System.Windows.Forms.ColumnHeader chMehrarbeitMenge;
        private System.Windows.Forms.ColumnHeader chNacharbeitMenge;
        private System.Windows.Forms.ColumnHeader chAusschussMenge;
        private System.Windows.Forms.TabPage tpUnteraufträge2;
        /// <summary>
        /// One of two PPSComponentTreeView fields; lvListeUnteraufträge2 in tcGanzUnten2 has the
        /// same type and is laid out the same way.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.PPSComponentTreeView lvListeUnteraufträge;
        private System.Windows.Forms.TabPage tpMenge;
        private System.Windows.Forms.TabControl tcGanzUnten;
        private System.Windows.Forms.TabPage tpStruktur;
        /// <summary>
        /// MengenAuswertControl is declared twelve times here: four in tcGanzUnten, four with the
        /// suffix 2, and mengenAuswertControl1 to 4.
        /// </summary>
        private PPS.Planung.Technologien.Controls.MengenAuswertControl ucStruktur;
        private System.Windows.Forms.TabPage tabPage5;
        private PPS.Planung.Technologien.Controls.MengenAuswertControl ucMengen;
        private System.Windows.Forms.TabPage tpLager;
        private PPS.Planung.Technologien.Controls.MengenAuswertControl ucLager;
        private System.Windows.Forms.TabPage tpLagerStruktur;
        private PPS.Planung.Technologien.Controls.MengenAuswertControl ucLagerStruktur;
        private System.Windows.Forms.ToolStripMenuItem miNeuZuordnen;
        private System.Windows.Forms.ToolStripMenuItem miÜbernahme;
        private System.Windows.Forms.ToolStripMenuItem miPackanweisung;
        private ZephirCheckBox cbPackanweisung;
        private ZephirSplitter zephirSplitter1;
        private System.Windows.Forms.ColumnHeader chUAuftragNr2;
        private System.Windows.Forms.ColumnHeader chUTechNr2;
        private System.Windows.Forms.ColumnHeader chUStatus2;
        private System.Windows.Forms.ColumnHeader chUTechBezeichnung2;
        private System.Windows.Forms.ColumnHeader chUSoll2;
        private System.Windows.Forms.ColumnHeader chUZusatz2;
        private System.Windows.Forms.ColumnHeader chUIst2;
        private System.Windows.Forms.ColumnHeader chUNacharbeit2;
        private System.Windows.Forms.ColumnHeader chUAusschuss2;
        private System.Windows.Forms.ColumnHeader chUFertigZum2;
        private System.Windows.Forms.ColumnHeader chUEingesteuertAm2;
        private System.Windows.Forms.ColumnHeader chUFertigAm2;
        private System.Windows.Forms.ColumnHeader chUMaterialliste2;
        private System.Windows.Forms.ColumnHeader chULohnschein2;
        private System.Windows.Forms.ColumnHeader chUDurchlaufschein2;
        private MengenAuswertControl mengenAuswertControl1;
        private MengenAuswertControl mengenAuswertControl2;
        private MengenAuswertControl mengenAuswertControl3;
        private MengenAuswertControl mengenAuswertControl4;
        private System.Windows.Forms.GroupBox groupBox12;
        private ZephirSplitter zephirSplitter3;
        /// <summary>
        /// A second bottom tab control that mirrors tcGanzUnten page by page with the suffix 2.
        /// </summary>
        private System.Windows.Forms.TabControl tcGanzUnten2;
        private System.Windows.Forms.TabPage tpUnteraufträge3;
        private PPSComponentTreeView lvListeUnteraufträge2;
        private System.Windows.Forms.TabPage tpStruktur2;
        private MengenAuswertControl ucStruktur2;
        private System.Windows.Forms.TabPage tpmenge3;
        private MengenAuswertControl ucMengen2;
        private System.Windows.Forms.TabPage tpLager2;
        private MengenAuswertControl ucLager2;
        private System.Windows.Forms.TabPage tpLagerStruktur2;
        private MengenAuswertControl ucLagerStruktur2;
        /// <summary>
        /// Public, so other code can work on the position list without going through the form.
        /// </summary>
        public FertigungsauftragListView lvPositionen;
        private ZephirCheckBox cbMuster;
        private System.Windows.Forms.ToolStripButton tsÜbergabe;
        private ZephirTextBox tbAddon;
        private ZephirLabel zephirLabel2;
        private EinheitenControl ucLosgroesse;
        /// <summary>
        /// Four TreeListViewItemCollectionComparer instances, each a separate object, so sorting
        /// rules set on one do not apply to the others.
        /// </summary>
        private TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1;
        private TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer2;
        private TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer3;
        private TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer4;
        private System.Windows.Forms.TabPage tabKunden;
        private BelegZuordnungControl ucBelegzuordnung;
        private ZephirSplitter zephirSplitter4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox gbHistory;
        /// <summary>
        /// A TreeListView rather than a plain ListView, so history rows can be nested; the columns
        /// below cover quantities, event, caused by, machine and entry date.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.TreeListView.TreeListView lvHistory;
        private System.Windows.Forms.ColumnHeader chTree;
        private System.Windows.Forms.ColumnHeader chPositionenHistory;
        private System.Windows.Forms.ColumnHeader chBezeichnungHistory;
        private System.Windows.Forms.ColumnHeader chSollmengeBDE;
        private System.Windows.Forms.ColumnHeader chIstmengeBDE;
        private System.Windows.Forms.ColumnHeader chDifferenzBDE;
        private System.Windows.Forms.ColumnHeader chStueckzahl;
        private System.Windows.Forms.ColumnHeader chEreignis;
        private System.Windows.Forms.ColumnHeader chVeranlasst;
        private System.Windows.Forms.ColumnHeader chHistoryMaschine;
        private System.Windows.Forms.ColumnHeader chEingetragenAm;
        private System.Windows.Forms.ColumnHeader chAusschussBDE;
        private System.Windows.Forms.ColumnHeader chMehrarbeitBDE;
        private System.Windows.Forms.ColumnHeader chNacharbeitBDE;
        /// <summary>
        /// Filter area for the history list, combining a ComboBox for the work step with two
        /// RessourcenPicker controls, one for staff and one for machine.
        /// </summary>
        private System.Windows.Forms.GroupBox gbHistoryFilter;
        private ZephirButton buBDEKorrektur;
        private Ressourcen.RessourcenPicker ucFilterPersonal;
        private System.Windows.Forms.ComboBox cobFilterArbeitsgang;
        private Ressourcen.RessourcenPicker ucHistoryMaschine;
        private ZephirLabel laHistoryMaschine;
        private ZephirLabel laFilterPersonal;
        private ZephirLabel laFilterArbeitsgang;
        private ZephirTextBox tbBez;
        /// <summary>
        /// A run of generically numbered tab pages; their names give no hint of their content, so
        /// check where they are placed before changing any of them.
        /// </summary>
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.TabPage tabPage9;
        private System.Windows.Forms.TabPage tabPage10;
        private System.Windows.Forms.TabPage tabPage11;
        private System.Windows.Forms.TabPage tabPage12;
        private System.Windows.Forms.TabPage tabPage13;
        private System.Windows.Forms.TabPage tabPage14;
        private System.Windows.Forms.TabPage tabPage15;
        private System.Windows.Forms.TabPage tabPage16;
        private System.Windows.Forms.TabPage tabPage17;
        /// <summary>
        /// A ZeichnenPanel from the FLSFeinterminierung controls namespace, declared among the
        /// numbered tab pages.
        /// </summary>
        private PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichnenPanel ucZeichnenPanel;
        private System.Windows.Forms.TabPage tabPage18;
        private System.Windows.Forms.TabPage tabPage19;
        private ZephirLabel laAddon;
        private System.Windows.Forms.TabPage tabPage20;
        private System.Windows.Forms.TabPage tabPage21;
        private System.Windows.Forms.TabPage tabPage22;
        private System.Windows.Forms.TabPage tabPage23;
        private System.Windows.Forms.ColumnHeader chUArtikelnummer2;
        private System.Windows.Forms.TabPage tabPage24;
        private System.Windows.Forms.TabPage tabPage25;
        /// <summary>
        /// Column headers for the work step code and its language-specific description.
        /// </summary>
        private System.Windows.Forms.ColumnHeader chAGCode;
        private System.Windows.Forms.ColumnHeader chAGSprachVarBez;
        private TabPage tabPage26;
        private System.Windows.Forms.TabPage tabPage27;
    }
}
