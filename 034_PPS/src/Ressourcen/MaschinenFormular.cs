/*
 * Maintains machine master records in a tabbed Windows Forms mask, with a search list on the left
 * that chooses the record to show. Selecting a row loads a Maschine by the ID in the row's Tag.
 * MaskenLaden then copies its values into the controls of the visible tab only, or of every tab
 * while bearbeiten is set. Speichern sends the values back through DatenAusDialog before saving,
 * and the toolbar overrides for new, edit, discard, delete, copy and print all work on the shared
 * aktMaschine and the inserting, bearbeiten and isLoadAufträge flags. The Aufträge tab builds an
 * SQL query from its filter boxes and date range in ZeiterfassungBerechnen. For each row the
 * virtual list shows, vlvZeiterfassung_QueryItem adds up booked times and adds them to
 * zeiterfassungGesamt.
 */
using PPS.Organisationseinheiten;
using PPS.Ressourcen.Maschinen;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using AnlagenBuchhaltung.AnlagenGüter;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul;
using PPS.Enumerations;
using PPS.Ressourcen;
using PPS.Ressourcen.Kapazitätsübersicht;
using PPS.Stammdaten;
using WindowsControlLibrary;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.SpecialControls;
using PPS.Planung.Technologien.Logging;
using WindowsControlLibrary.Globalization;
using CallaTia;
using Betriebskalender;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Strukturen;
using PPS.Ressourcen.Meldungen;
namespace PPS.Ressourcen
{
    /// <summary>
    ///		Formular zur Pflege der Maschinen
    /// </summary>
    public class MaschinenFormular : ZephirBaseForm
    {
        /// <summary>
        /// Container for designer components that need disposing, such as imageList1; Dispose
        /// releases it together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private AnlagenBuchhaltung.AnlagenGüter.AnlagengutPicker ucAnlagegut;
        private ColumnHeader chAGBez;
        private ColumnHeader chAGNr;
        private ColumnHeader chAnfangsschicht;
        private ColumnHeader chBDE;
        private ColumnHeader chDBis;
        private ColumnHeader chDVon;
        private ColumnHeader chFA;
        private ColumnHeader chFAP;
        private ColumnHeader chGesamt;
        private ColumnHeader chName;
        private ColumnHeader chOhneBDE;
        private ColumnHeader chPos;
        private ColumnHeader chSchichtmodellNr;
        private ColumnHeader chStatus;
        private ColumnHeader chTechBez;
        private ColumnHeader chTechNr;
        private ColumnHeader chZE;
        /// <summary>
        /// This and the following decimal boxes get their display format and alignment from
        /// installation settings in InitForm, not from the designer.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbInstandKostenProJahr;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbSonstKostenProJahr;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbSonstkostenProStundeBearbeiten;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbSonstkostenProStundeRüsten;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbStromverbrauchRüsten;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbStromverbrauchBearbeiten;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenFix;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenMinTA;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostenMinTS;
        /// <summary>
        /// Value-with-unit controls for running, set-up and processing time and floor space;
        /// InitForm sets their decimal places and a lower bound of zero.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucBearbeitungszeitProTag;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucBenutzungZeitJahr;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucRüstzeitProTag;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucFlächenbedarf;
        private FocusableGroupBox gbZeitplanung;
        private GroupBox gbDocControl;
        private GroupBox gbHistorie;
        private GroupBox gbKosten;
        private GroupBox gbKostenFix;
        private GroupBox gbKostensätze;
        private GroupBox gbKostenVarRüst;
        private GroupBox gbLangtext;
        private GroupBox gbLaufzeit;
        private GroupBox gbStammdaten;
        private GroupBox gbZeitmeldung;
        private ImageList imageList1;
        private FiBuModul.Kostenstelle.KostenstellePicker ucKSTPicker;
        private Label label38;
        /// <summary>
        /// Search panel whose ActiveListView drives record loading: each row's Tag holds a machine
        /// ID that MaschinenListView_SelectedIndexChanged casts to int.
        /// </summary>
        private MaschinenSuchPanel ucMaschine;
        private MehrsprachenTextTab tabSprachenLangtext;
        private MeldungControl ucMeldungen;
        private OrganisationseinheitPicker ucWerkbereich;
        private PictureHolder ucMaschinenbild;
        /// <summary>
        /// Order tracking control bound to the current machine through its Ressource property; it
        /// is excluded from change tracking in InitAuftrag.
        /// </summary>
        private Auftragsverfolgung ucAuftragsverfolgung;
        private WindowsControlLibrary.Strukturen.StrukturenPicker ucTyp;
        private WindowsControlLibrary.Strukturen.StrukturenPicker ucUnterTyp;
        private GroupBox gbAnlagengut;
        private GroupBox gbKostenVarBearb;
        private TabPage tabPageAuftraege;
        private TabPage tabPageFaktura;
        private TabPage tabPageDokumente;
        private TabPage tabPageInfo;
        private TabPage tabPageStammdaten;
        private TabPage tabPagePlanung;
        /// <summary>
        /// Created in InitForm rather than by the designer, so it is null until InitForm has passed
        /// the user check; OnToolbarButtonClick compares clicked buttons against it.
        /// </summary>
        private ToolBarButton buMaschMeldung;
        /// <summary>
        /// Toolbar button for the machine cost rate calculation, also created in InitForm;
        /// UpdateButtons enables it only in edit mode.
        /// </summary>
        private ToolBarButton buMSSR;
        private WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl docControl;
        /// <summary>
        /// The following check boxes filter the time booking queries built in
        /// ZeiterfassungBerechnen and vlvZeiterfassung_QueryItem; each change triggers a new
        /// calculation unless IsLoading is set.
        /// </summary>
        private ZephirCheckBox cbZeitArchAusblenden;
        private ZephirCheckBox cbZeitNurBearb;
        private ZephirCheckBox cbZeitNurEingesteuerte;
        private ZephirCheckBox cbZeitNurRüst;
        private ZephirCheckBox cbZeitNurLaufend;
        /// <summary>
        /// Status picker filled in InitForm from RessourcenStatus values minus Urlaub; it is
        /// protected while editing, so the status is read-only in the mask.
        /// </summary>
        private ZephirComboBox cobStatus;
        private ZephirDatePicker dateAngelegtAm;
        private ZephirDatePicker dateLetzteAenderung;
        /// <summary>
        /// End of the booking date range; its Leave handler copies the date into dtZeitBis, and
        /// that field, not the control, is used in the queries.
        /// </summary>
        private ZephirDatePicker ucZeitBis;
        private ZephirDatePicker dateStillgelegtDatum;
        /// <summary>
        /// Start of the booking date range; InitForm sets it to the first day of the current month
        /// and copies it into dtZeitVon.
        /// </summary>
        private ZephirDatePicker ucZeitVon;
        private ZephirLabel labBezeichnung;
        private ZephirLabel label1;
        private ZephirLabel label2;
        private ZephirLabel label3;
        private ZephirLabel label4;
        private ZephirLabel label5;
        private ZephirLabel label6;
        private ZephirLabel label7;
        private ZephirLabel label8;
        private ZephirLabel label9;
        private ZephirLabel label10;
        private ZephirLabel label11;
        private ZephirLabel label12;
        private ZephirLabel label13;
        private ZephirLabel label14;
        private ZephirLabel label15;
        private ZephirLabel label16;
        private ZephirLabel label17;
        private ZephirLabel label18;
        private ZephirLabel label19;
        private ZephirLabel label20;
        private ZephirLabel label21;
        private ZephirLabel label22;
        private ZephirLabel label23;
        private ZephirLabel label24;
        private ZephirLabel label25;
        private ZephirLabel label26;
        private ZephirLabel label27;
        private ZephirLabel label28;
        private ZephirLabel label29;
        private ZephirLabel label30;
        private ZephirLabel label31;
        private ZephirLabel label32;
        private ZephirLabel label33;
        private ZephirLabel label34;
        private ZephirLabel label35;
        private ZephirLabel label36;
        private ZephirLabel label37;
        private ZephirLabel labSeriennummer;
        /// <summary>
        /// Shows the sum of booked time across the rows QueryItem has processed, formatted by
        /// WertEinheit.Time2String.
        /// </summary>
        private ZephirLabel lbZeitSummiert;
        private ZephirLabel zephirLabel1;
        private ZephirLabel zephirLabel2;
        private ZephirLabel zephirLabel3;
        private ZephirRichTextBox rtbBeschreibung;
        private ZephirTabControl tabControl2;
        private ZephirRichTextBox rtbBeschreibungHistory;
        private ZephirTextBox tbBezeichnung;
        private ZephirTextBox tbMatchCode;
        private ZephirTextBox tbNummer;
        private ZephirTextBox tbSerNum;
        /// <summary>
        /// Virtual list of production order positions; rows are filled on demand by
        /// vlvZeiterfassung_QueryItem from the query set in ZeiterfassungBerechnen.
        /// </summary>
        private ZephirVirtualListView vlvZeiterfassung;
        /// <summary>
        /// Shift model assignments of the machine; each row's Tag holds the SchichtModellHistorySet
        /// that LadenSchichtModell built for it.
        /// </summary>
        public EditableListView lvSchichtModell;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is assigned in InitializeComponent, so the null check covers a form
            // disposed before that ran.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base Dispose releases the child controls and the form's window handle.
            base.Dispose(disposing);
        }

        #region Vom Windows Form Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaschinenFormular));
            this.tabControl2 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPageStammdaten = new System.Windows.Forms.TabPage();
            this.gbHistorie = new System.Windows.Forms.GroupBox();
            this.label38 = new System.Windows.Forms.Label();
            this.dateStillgelegtDatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateLetzteAenderung = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateAngelegtAm = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobStatus = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.rtbBeschreibungHistory = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            this.gbStammdaten = new System.Windows.Forms.GroupBox();
            this.ucMaschinenbild = new WindowsControlLibrary.SpecialControls.PictureHolder();
            this.ucWerkbereich = new PPS.Organisationseinheiten.OrganisationseinheitPicker();
            this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucUnterTyp = new WindowsControlLibrary.Strukturen.StrukturenPicker();
            this.ucTyp = new WindowsControlLibrary.Strukturen.StrukturenPicker();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.labBezeichnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMatchCode = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSerNum = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.labSeriennummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.rtbBeschreibung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabPagePlanung = new System.Windows.Forms.TabPage();
            this.gbMaschinenauslastung = new System.Windows.Forms.GroupBox();
            this.ucKapazitätsÜbersicht = new PPS.Ressourcen.Kapazitätsübersicht.Kapazitätsübersicht();
            this.splPlanungUndMaschinenauslastung = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.gbZeitplanung = new WindowsControlLibrary.FocusableGroupBox();
            this.lvSchichtModell = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chPos = new System.Windows.Forms.ColumnHeader();
            this.chSchichtmodellNr = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chDVon = new System.Windows.Forms.ColumnHeader();
            this.chDBis = new System.Windows.Forms.ColumnHeader();
            this.chAnfangsschicht = new System.Windows.Forms.ColumnHeader();
            this.tabPageFaktura = new System.Windows.Forms.TabPage();
            this.gbKostenVarBearb = new System.Windows.Forms.GroupBox();
            this.label36 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dtbStromverbrauchBearbeiten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label34 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dtbSonstkostenProStundeBearbeiten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbKostenVarRüst = new System.Windows.Forms.GroupBox();
            this.dtbSonstkostenProStundeRüsten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label32 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label33 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label31 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dtbStromverbrauchRüsten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbAnlagengut = new System.Windows.Forms.GroupBox();
            this.ucAnlagegut = new AnlagenBuchhaltung.AnlagenGüter.AnlagengutPicker();
            this.label37 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbKostenFix = new System.Windows.Forms.GroupBox();
            this.label30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dtbInstandKostenProJahr = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label35 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dtbSonstKostenProJahr = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label29 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbKosten = new System.Windows.Forms.GroupBox();
            this.ucKSTPicker = new FiBuModul.Kostenstelle.KostenstellePicker();
            this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbLaufzeit = new System.Windows.Forms.GroupBox();
            this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucFlächenbedarf = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.label28 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucBearbeitungszeitProTag = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucRüstzeitProTag = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.label27 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucBenutzungZeitJahr = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbKostensätze = new System.Windows.Forms.GroupBox();
            this.label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbKostenMinTS = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbKostenMinTA = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbKostenFix = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabPageDokumente = new System.Windows.Forms.TabPage();
            this.gbDocControl = new System.Windows.Forms.GroupBox();
            this.docControl = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl();
            this.gbLangtext = new System.Windows.Forms.GroupBox();
            this.tabSprachenLangtext = new WindowsControlLibrary.SpecialControls.MehrsprachenTextTab();
            this.tabPageInfo = new System.Windows.Forms.TabPage();
            this.ucMeldungen = new PPS.Ressourcen.Meldungen.MeldungControl();
            this.tabPageAuftraege = new System.Windows.Forms.TabPage();
            this.gbZeitmeldung = new System.Windows.Forms.GroupBox();
            this.lbZeitSummiert = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbZeitNurLaufend = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbZeitNurRüst = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbZeitNurBearb = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucZeitBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucZeitVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.cbZeitNurEingesteuerte = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbZeitArchAusblenden = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.vlvZeiterfassung = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
            this.chFA = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chTechNr = new System.Windows.Forms.ColumnHeader();
            this.chTechBez = new System.Windows.Forms.ColumnHeader();
            this.chFAP = new System.Windows.Forms.ColumnHeader();
            this.chAGNr = new System.Windows.Forms.ColumnHeader();
            this.chAGBez = new System.Windows.Forms.ColumnHeader();
            this.chGesamt = new System.Windows.Forms.ColumnHeader();
            this.chBDE = new System.Windows.Forms.ColumnHeader();
            this.chOhneBDE = new System.Windows.Forms.ColumnHeader();
            this.chZE = new System.Windows.Forms.ColumnHeader();
            this.ucAuftragsverfolgung = new PPS.Ressourcen.Auftragsverfolgung();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.ucMaschine = new PPS.Ressourcen.Maschinen.MaschinenSuchPanel();
            this.tabControl2.SuspendLayout();
            this.tabPageStammdaten.SuspendLayout();
            this.gbHistorie.SuspendLayout();
            this.gbStammdaten.SuspendLayout();
            this.tabPagePlanung.SuspendLayout();
            this.gbMaschinenauslastung.SuspendLayout();
            this.gbZeitplanung.SuspendLayout();
            this.tabPageFaktura.SuspendLayout();
            this.gbKostenVarBearb.SuspendLayout();
            this.gbKostenVarRüst.SuspendLayout();
            this.gbAnlagengut.SuspendLayout();
            this.gbKostenFix.SuspendLayout();
            this.gbKosten.SuspendLayout();
            this.gbLaufzeit.SuspendLayout();
            this.gbKostensätze.SuspendLayout();
            this.tabPageDokumente.SuspendLayout();
            this.gbDocControl.SuspendLayout();
            this.gbLangtext.SuspendLayout();
            this.tabPageInfo.SuspendLayout();
            this.tabPageAuftraege.SuspendLayout();
            this.gbZeitmeldung.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(256, 552);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "drucker.gif");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "Info2.gif");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "Historie.gif");
            this.imageList.Images.SetKeyName(19, "reload.gif");
            this.imageList.Images.SetKeyName(20, "lkw2.gif");
            this.toolBar.Size = new System.Drawing.Size(992, 42);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(344, 552);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(168, 552);
            // 
            // tabControl2
            // 
            this.tabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl2.ControlGuid = new System.Guid("44b61c2e-db9a-4cd0-a3ce-25d265eaf294");
            this.tabControl2.Controls.Add(this.tabPageStammdaten);
            this.tabControl2.Controls.Add(this.tabPagePlanung);
            this.tabControl2.Controls.Add(this.tabPageFaktura);
            this.tabControl2.Controls.Add(this.tabPageDokumente);
            this.tabControl2.Controls.Add(this.tabPageInfo);
            this.tabControl2.Controls.Add(this.tabPageAuftraege);
            this.tabControl2.Location = new System.Drawing.Point(392, 56);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(600, 520);
            this.tabControl2.TabIndex = 5;
            this.tabControl2.SelectedIndexChanged += new System.EventHandler(this.tabControl2_SelectedIndexChanged);
            this.tabControl2.Resize += new System.EventHandler(this.tabControl2_Resize);
            // 
            // tabPageStammdaten
            // 
            this.tabPageStammdaten.Controls.Add(this.gbHistorie);
            this.tabPageStammdaten.Controls.Add(this.gbStammdaten);
            this.tabPageStammdaten.Location = new System.Drawing.Point(4, 24);
            this.tabPageStammdaten.Name = "tabPageStammdaten";
            this.tabPageStammdaten.Size = new System.Drawing.Size(592, 492);
            this.tabPageStammdaten.TabIndex = 0;
            this.tabPageStammdaten.Text = "Stammdaten";
            // 
            // gbHistorie
            // 
            this.gbHistorie.Controls.Add(this.label38);
            this.gbHistorie.Controls.Add(this.dateStillgelegtDatum);
            this.gbHistorie.Controls.Add(this.label11);
            this.gbHistorie.Controls.Add(this.label10);
            this.gbHistorie.Controls.Add(this.dateLetzteAenderung);
            this.gbHistorie.Controls.Add(this.dateAngelegtAm);
            this.gbHistorie.Controls.Add(this.label9);
            this.gbHistorie.Controls.Add(this.label8);
            this.gbHistorie.Controls.Add(this.cobStatus);
            this.gbHistorie.Controls.Add(this.rtbBeschreibungHistory);
            this.gbHistorie.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbHistorie.Location = new System.Drawing.Point(0, 328);
            this.gbHistorie.Name = "gbHistorie";
            this.gbHistorie.Size = new System.Drawing.Size(592, 164);
            this.gbHistorie.TabIndex = 16;
            this.gbHistorie.TabStop = false;
            this.gbHistorie.Text = "Historie";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(400, 44);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(81, 15);
            this.label38.TabIndex = 23;
            this.label38.Text = "stillgelegt am";
            // 
            // dateStillgelegtDatum
            // 
            this.dateStillgelegtDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateStillgelegtDatum.Location = new System.Drawing.Point(496, 40);
            this.dateStillgelegtDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateStillgelegtDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateStillgelegtDatum.Name = "dateStillgelegtDatum";
            this.dateStillgelegtDatum.Size = new System.Drawing.Size(87, 21);
            this.dateStillgelegtDatum.TabIndex = 22;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(11, 71);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(71, 15);
            this.label11.TabIndex = 21;
            this.label11.Text = "Bemerkung";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(400, 20);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(91, 15);
            this.label10.TabIndex = 20;
            this.label10.Text = "letzte Änderung";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateLetzteAenderung
            // 
            this.dateLetzteAenderung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateLetzteAenderung.Location = new System.Drawing.Point(496, 16);
            this.dateLetzteAenderung.MaxDate = new System.DateTime(2999, 1, 1, 0, 0, 0, 0);
            this.dateLetzteAenderung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateLetzteAenderung.Name = "dateLetzteAenderung";
            this.dateLetzteAenderung.Size = new System.Drawing.Size(88, 21);
            this.dateLetzteAenderung.TabIndex = 19;
            // 
            // dateAngelegtAm
            // 
            this.dateAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateAngelegtAm.Location = new System.Drawing.Point(296, 16);
            this.dateAngelegtAm.MaxDate = new System.DateTime(2999, 1, 1, 0, 0, 0, 0);
            this.dateAngelegtAm.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateAngelegtAm.Name = "dateAngelegtAm";
            this.dateAngelegtAm.Size = new System.Drawing.Size(88, 21);
            this.dateAngelegtAm.TabIndex = 18;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(216, 20);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(76, 15);
            this.label9.TabIndex = 17;
            this.label9.Text = "angelegt am";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 20);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(42, 15);
            this.label8.TabIndex = 16;
            this.label8.Text = "Status";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobStatus
            // 
            this.cobStatus.Location = new System.Drawing.Point(88, 16);
            this.cobStatus.Name = "cobStatus";
            this.cobStatus.Size = new System.Drawing.Size(121, 23);
            this.cobStatus.TabIndex = 0;
            // 
            // rtbBeschreibungHistory
            // 
            this.rtbBeschreibungHistory.AcceptsTab = true;
            this.rtbBeschreibungHistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.rtbBeschreibungHistory.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rtbBeschreibungHistory.HideSelection = false;
            this.rtbBeschreibungHistory.Location = new System.Drawing.Point(88, 68);
            this.rtbBeschreibungHistory.Name = "rtbBeschreibungHistory";
            this.rtbBeschreibungHistory.Protected = false;
            this.rtbBeschreibungHistory.Size = new System.Drawing.Size(496, 90);
            this.rtbBeschreibungHistory.TabIndex = 1;
            this.rtbBeschreibungHistory.TabStop = false;
            this.rtbBeschreibungHistory.Text = "";
            // 
            // gbStammdaten
            // 
            this.gbStammdaten.Controls.Add(this.ucMaschinenbild);
            this.gbStammdaten.Controls.Add(this.ucWerkbereich);
            this.gbStammdaten.Controls.Add(this.label16);
            this.gbStammdaten.Controls.Add(this.ucUnterTyp);
            this.gbStammdaten.Controls.Add(this.ucTyp);
            this.gbStammdaten.Controls.Add(this.label7);
            this.gbStammdaten.Controls.Add(this.label6);
            this.gbStammdaten.Controls.Add(this.labBezeichnung);
            this.gbStammdaten.Controls.Add(this.tbMatchCode);
            this.gbStammdaten.Controls.Add(this.label5);
            this.gbStammdaten.Controls.Add(this.tbSerNum);
            this.gbStammdaten.Controls.Add(this.tbNummer);
            this.gbStammdaten.Controls.Add(this.label2);
            this.gbStammdaten.Controls.Add(this.labSeriennummer);
            this.gbStammdaten.Controls.Add(this.tbBezeichnung);
            this.gbStammdaten.Controls.Add(this.rtbBeschreibung);
            this.gbStammdaten.Controls.Add(this.label12);
            this.gbStammdaten.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbStammdaten.Location = new System.Drawing.Point(0, 0);
            this.gbStammdaten.Name = "gbStammdaten";
            this.gbStammdaten.Size = new System.Drawing.Size(592, 328);
            this.gbStammdaten.TabIndex = 14;
            this.gbStammdaten.TabStop = false;
            // 
            // ucMaschinenbild
            // 
            this.ucMaschinenbild.BackColor = System.Drawing.SystemColors.Window;
            this.ucMaschinenbild.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ucMaschinenbild.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMaschinenbild.ImageData = null;
            this.ucMaschinenbild.Location = new System.Drawing.Point(432, 17);
            this.ucMaschinenbild.Name = "ucMaschinenbild";
            this.ucMaschinenbild.Protected = false;
            this.ucMaschinenbild.Size = new System.Drawing.Size(152, 184);
            this.ucMaschinenbild.TabIndex = 37;
            this.ucMaschinenbild.Title = "Bild";
            this.toolTip.SetToolTip(this.ucMaschinenbild, "Maschinenbld");
            // 
            // ucWerkbereich
            // 
            this.ucWerkbereich.Location = new System.Drawing.Point(88, 176);
            this.ucWerkbereich.Name = "ucWerkbereich";
            this.ucWerkbereich.Size = new System.Drawing.Size(336, 22);
            this.ucWerkbereich.TabIndex = 36;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(8, 180);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(76, 15);
            this.label16.TabIndex = 35;
            this.label16.Text = "Werkbereich";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucUnterTyp
            // 
            this.ucUnterTyp.Location = new System.Drawing.Point(88, 112);
            this.ucUnterTyp.Name = "ucUnterTyp";
            this.ucUnterTyp.Protected = false;
            this.ucUnterTyp.Size = new System.Drawing.Size(336, 21);
            this.ucUnterTyp.TabIndex = 3;
            this.ucUnterTyp.AuswahlGeändert += new System.EventHandler(this.ucUnterTyp_AuswahlGeändert);
            this.ucUnterTyp.Validating += new System.ComponentModel.CancelEventHandler(this.ucUnterTyp_Validating);
            // 
            // ucTyp
            // 
            this.ucTyp.Location = new System.Drawing.Point(88, 80);
            this.ucTyp.Name = "ucTyp";
            this.ucTyp.Protected = false;
            this.ucTyp.Size = new System.Drawing.Size(336, 21);
            this.ucTyp.TabIndex = 32;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 116);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(52, 15);
            this.label7.TabIndex = 15;
            this.label7.Text = "Untertyp";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 84);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(26, 15);
            this.label6.TabIndex = 14;
            this.label6.Text = "Typ";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labBezeichnung
            // 
            this.labBezeichnung.AutoSize = true;
            this.labBezeichnung.Location = new System.Drawing.Point(8, 52);
            this.labBezeichnung.Name = "labBezeichnung";
            this.labBezeichnung.Size = new System.Drawing.Size(78, 15);
            this.labBezeichnung.TabIndex = 11;
            this.labBezeichnung.Text = "Bezeichnung";
            this.labBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMatchCode
            // 
            this.tbMatchCode.BackColor = System.Drawing.SystemColors.Window;
            this.tbMatchCode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMatchCode.Location = new System.Drawing.Point(328, 16);
            this.tbMatchCode.Name = "tbMatchCode";
            this.tbMatchCode.Size = new System.Drawing.Size(96, 21);
            this.tbMatchCode.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(248, 20);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(66, 15);
            this.label5.TabIndex = 13;
            this.label5.Text = "Matchcode";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSerNum
            // 
            this.tbSerNum.BackColor = System.Drawing.SystemColors.Window;
            this.tbSerNum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSerNum.Location = new System.Drawing.Point(88, 144);
            this.tbSerNum.Name = "tbSerNum";
            this.tbSerNum.Size = new System.Drawing.Size(336, 21);
            this.tbSerNum.TabIndex = 4;
            // 
            // tbNummer
            // 
            this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummer.Location = new System.Drawing.Point(88, 16);
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(152, 21);
            this.tbNummer.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 15);
            this.label2.TabIndex = 7;
            this.label2.Text = "Nummer";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labSeriennummer
            // 
            this.labSeriennummer.AutoSize = true;
            this.labSeriennummer.Location = new System.Drawing.Point(8, 148);
            this.labSeriennummer.Name = "labSeriennummer";
            this.labSeriennummer.Size = new System.Drawing.Size(63, 15);
            this.labSeriennummer.TabIndex = 8;
            this.labSeriennummer.Text = "Serien-Nr.";
            this.labSeriennummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung.Location = new System.Drawing.Point(88, 48);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(336, 21);
            this.tbBezeichnung.TabIndex = 2;
            // 
            // rtbBeschreibung
            // 
            this.rtbBeschreibung.AcceptsTab = true;
            this.rtbBeschreibung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rtbBeschreibung.HideSelection = false;
            this.rtbBeschreibung.Location = new System.Drawing.Point(88, 208);
            this.rtbBeschreibung.Name = "rtbBeschreibung";
            this.rtbBeschreibung.Protected = false;
            this.rtbBeschreibung.Size = new System.Drawing.Size(496, 112);
            this.rtbBeschreibung.TabIndex = 5;
            this.rtbBeschreibung.TabStop = false;
            this.rtbBeschreibung.Text = "";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 212);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(49, 15);
            this.label12.TabIndex = 22;
            this.label12.Text = "Kurztext";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPagePlanung
            // 
            this.tabPagePlanung.Controls.Add(this.gbMaschinenauslastung);
            this.tabPagePlanung.Controls.Add(this.splPlanungUndMaschinenauslastung);
            this.tabPagePlanung.Controls.Add(this.gbZeitplanung);
            this.tabPagePlanung.Location = new System.Drawing.Point(4, 24);
            this.tabPagePlanung.Name = "tabPagePlanung";
            this.tabPagePlanung.Size = new System.Drawing.Size(592, 492);
            this.tabPagePlanung.TabIndex = 4;
            this.tabPagePlanung.Text = "Planung";
            // 
            // gbMaschinenauslastung
            // 
            this.gbMaschinenauslastung.Controls.Add(this.ucKapazitätsÜbersicht);
            this.gbMaschinenauslastung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMaschinenauslastung.Location = new System.Drawing.Point(0, 112);
            this.gbMaschinenauslastung.Name = "gbMaschinenauslastung";
            this.gbMaschinenauslastung.Size = new System.Drawing.Size(592, 380);
            this.gbMaschinenauslastung.TabIndex = 5;
            this.gbMaschinenauslastung.TabStop = false;
            this.gbMaschinenauslastung.Text = "Maschinenauslastung";
            // 
            // ucKapazitätsÜbersicht
            // 
            this.ucKapazitätsÜbersicht.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucKapazitätsÜbersicht.Location = new System.Drawing.Point(3, 17);
            this.ucKapazitätsÜbersicht.Name = "ucKapazitätsÜbersicht";
            this.ucKapazitätsÜbersicht.Size = new System.Drawing.Size(586, 360);
            this.ucKapazitätsÜbersicht.TabIndex = 3;
            // 
            // splPlanungUndMaschinenauslastung
            // 
            this.splPlanungUndMaschinenauslastung.Dock = System.Windows.Forms.DockStyle.Top;
            this.splPlanungUndMaschinenauslastung.Location = new System.Drawing.Point(0, 96);
            this.splPlanungUndMaschinenauslastung.MinExtra = 50;
            this.splPlanungUndMaschinenauslastung.MinSize = 50;
            this.splPlanungUndMaschinenauslastung.Name = "splPlanungUndMaschinenauslastung";
            this.splPlanungUndMaschinenauslastung.Size = new System.Drawing.Size(592, 16);
            this.splPlanungUndMaschinenauslastung.TabIndex = 4;
            this.splPlanungUndMaschinenauslastung.TabStop = false;
            // 
            // gbZeitplanung
            // 
            this.gbZeitplanung.Controls.Add(this.lvSchichtModell);
            this.gbZeitplanung.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbZeitplanung.ForeColor = System.Drawing.Color.Black;
            this.gbZeitplanung.Location = new System.Drawing.Point(0, 0);
            this.gbZeitplanung.Name = "gbZeitplanung";
            this.gbZeitplanung.Size = new System.Drawing.Size(592, 96);
            this.gbZeitplanung.TabIndex = 3;
            this.gbZeitplanung.TabStop = false;
            this.gbZeitplanung.Text = "Detalierte Zeitplanung";
            // 
            // lvSchichtModell
            // 
            this.lvSchichtModell.AllowColumnReorder = true;
            this.lvSchichtModell.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSchichtModell.BackColor = System.Drawing.SystemColors.Window;
            this.lvSchichtModell.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.chPos,
                        this.chSchichtmodellNr,
                        this.chName,
                        this.chDVon,
                        this.chDBis,
                        this.chAnfangsschicht});
            this.lvSchichtModell.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvSchichtModell.FullRowSelect = true;
            this.lvSchichtModell.GridLines = true;
            this.lvSchichtModell.HideSelection = false;
            this.lvSchichtModell.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.BearbeitenModaler;
            this.lvSchichtModell.Location = new System.Drawing.Point(3, 17);
            this.lvSchichtModell.MultiSelect = true;
            this.lvSchichtModell.Name = "lvSchichtModell";
            this.lvSchichtModell.Protected = false;
            this.lvSchichtModell.Size = new System.Drawing.Size(586, 76);
            this.lvSchichtModell.TabIndex = 2;
            this.lvSchichtModell.UseCompatibleStateImageBehavior = false;
            this.lvSchichtModell.View = System.Windows.Forms.View.Details;
            this.lvSchichtModell.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvSchichtModell_ItemLöschen);
            this.lvSchichtModell.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvSchichtModell_ItemHinzufügen);
            this.lvSchichtModell.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvSchichtModell_ItemBearbeiten);
            // 
            // chPos
            // 
            this.chPos.Text = "Pos.";
            this.chPos.Width = 43;
            // 
            // chSchichtmodellNr
            // 
            this.chSchichtmodellNr.Text = "Nr.";
            this.chSchichtmodellNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chSchichtmodellNr.Width = 47;
            // 
            // chName
            // 
            this.chName.Text = "Schichtmodell";
            this.chName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chName.Width = 150;
            // 
            // chDVon
            // 
            this.chDVon.Text = "ab Datum";
            this.chDVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chDVon.Width = 104;
            // 
            // chDBis
            // 
            this.chDBis.Text = "bis Datum";
            this.chDBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chDBis.Width = 100;
            // 
            // chAnfangsschicht
            // 
            this.chAnfangsschicht.Text = "Anfangsschicht";
            this.chAnfangsschicht.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chAnfangsschicht.Width = 120;
            // 
            // tabPageFaktura
            // 
            this.tabPageFaktura.Controls.Add(this.gbKostenVarBearb);
            this.tabPageFaktura.Controls.Add(this.gbKostenVarRüst);
            this.tabPageFaktura.Controls.Add(this.gbAnlagengut);
            this.tabPageFaktura.Controls.Add(this.gbKostenFix);
            this.tabPageFaktura.Controls.Add(this.gbKosten);
            this.tabPageFaktura.Controls.Add(this.gbLaufzeit);
            this.tabPageFaktura.Controls.Add(this.gbKostensätze);
            this.tabPageFaktura.Location = new System.Drawing.Point(4, 24);
            this.tabPageFaktura.Name = "tabPageFaktura";
            this.tabPageFaktura.Size = new System.Drawing.Size(592, 492);
            this.tabPageFaktura.TabIndex = 1;
            this.tabPageFaktura.Text = "Faktura";
            // 
            // gbKostenVarBearb
            // 
            this.gbKostenVarBearb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbKostenVarBearb.Controls.Add(this.label36);
            this.gbKostenVarBearb.Controls.Add(this.dtbStromverbrauchBearbeiten);
            this.gbKostenVarBearb.Controls.Add(this.label34);
            this.gbKostenVarBearb.Controls.Add(this.dtbSonstkostenProStundeBearbeiten);
            this.gbKostenVarBearb.Controls.Add(this.label22);
            this.gbKostenVarBearb.Controls.Add(this.label23);
            this.gbKostenVarBearb.Location = new System.Drawing.Point(296, 272);
            this.gbKostenVarBearb.Name = "gbKostenVarBearb";
            this.gbKostenVarBearb.Size = new System.Drawing.Size(296, 100);
            this.gbKostenVarBearb.TabIndex = 4;
            this.gbKostenVarBearb.TabStop = false;
            this.gbKostenVarBearb.Text = "Variable Kosten beim Bearbeiten";
            // 
            // label36
            // 
            this.label36.Location = new System.Drawing.Point(8, 24);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(112, 24);
            this.label36.TabIndex = 39;
            this.label36.Text = "Ø Stromverbrauch";
            this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbStromverbrauchBearbeiten
            // 
            this.dtbStromverbrauchBearbeiten.Location = new System.Drawing.Point(128, 24);
            this.dtbStromverbrauchBearbeiten.MaxValue = new decimal(new int[] {
                        1316134902,
                        2328,
                        0,
                        65536});
            this.dtbStromverbrauchBearbeiten.MinValue = new decimal(new int[] {
                        0,
                        0,
                        0,
                        0});
            this.dtbStromverbrauchBearbeiten.Name = "dtbStromverbrauchBearbeiten";
            this.dtbStromverbrauchBearbeiten.Size = new System.Drawing.Size(72, 21);
            this.dtbStromverbrauchBearbeiten.TabIndex = 11;
            this.dtbStromverbrauchBearbeiten.Value = new decimal(new int[] {
                        0,
                        0,
                        0,
                        131072});
            // 
            // label34
            // 
            this.label34.Location = new System.Drawing.Point(208, 24);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(40, 24);
            this.label34.TabIndex = 44;
            this.label34.Text = "kW";
            this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbSonstkostenProStundeBearbeiten
            // 
            this.dtbSonstkostenProStundeBearbeiten.Location = new System.Drawing.Point(128, 56);
            this.dtbSonstkostenProStundeBearbeiten.MaxValue = new decimal(new int[] {
                        1316134902,
                        2328,
                        0,
                        65536});
            this.dtbSonstkostenProStundeBearbeiten.MinValue = new decimal(new int[] {
                        0,
                        0,
                        0,
                        0});
            this.dtbSonstkostenProStundeBearbeiten.Name = "dtbSonstkostenProStundeBearbeiten";
            this.dtbSonstkostenProStundeBearbeiten.Size = new System.Drawing.Size(72, 21);
            this.dtbSonstkostenProStundeBearbeiten.TabIndex = 12;
            this.dtbSonstkostenProStundeBearbeiten.Value = new decimal(new int[] {
                        0,
                        0,
                        0,
                        131072});
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(8, 56);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(104, 24);
            this.label22.TabIndex = 47;
            this.label22.Text = "Sonstige Kosten";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(208, 56);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(80, 24);
            this.label23.TabIndex = 47;
            this.label23.Text = "€ pro Stunde";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbKostenVarRüst
            // 
            this.gbKostenVarRüst.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.gbKostenVarRüst.Controls.Add(this.dtbSonstkostenProStundeRüsten);
            this.gbKostenVarRüst.Controls.Add(this.label32);
            this.gbKostenVarRüst.Controls.Add(this.label33);
            this.gbKostenVarRüst.Controls.Add(this.label31);
            this.gbKostenVarRüst.Controls.Add(this.dtbStromverbrauchRüsten);
            this.gbKostenVarRüst.Controls.Add(this.label13);
            this.gbKostenVarRüst.Location = new System.Drawing.Point(0, 272);
            this.gbKostenVarRüst.Name = "gbKostenVarRüst";
            this.gbKostenVarRüst.Size = new System.Drawing.Size(296, 100);
            this.gbKostenVarRüst.TabIndex = 3;
            this.gbKostenVarRüst.TabStop = false;
            this.gbKostenVarRüst.Text = "Variable Kosten beim Rüsten";
            // 
            // dtbSonstkostenProStundeRüsten
            // 
            this.dtbSonstkostenProStundeRüsten.Location = new System.Drawing.Point(128, 56);
            this.dtbSonstkostenProStundeRüsten.MaxValue = new decimal(new int[] {
                        1316134902,
                        2328,
                        0,
                        65536});
            this.dtbSonstkostenProStundeRüsten.MinValue = new decimal(new int[] {
                        0,
                        0,
                        0,
                        0});
            this.dtbSonstkostenProStundeRüsten.Name = "dtbSonstkostenProStundeRüsten";
            this.dtbSonstkostenProStundeRüsten.Size = new System.Drawing.Size(72, 21);
            this.dtbSonstkostenProStundeRüsten.TabIndex = 10;
            this.dtbSonstkostenProStundeRüsten.Value = new decimal(new int[] {
                        0,
                        0,
                        0,
                        131072});
            // 
            // label32
            // 
            this.label32.Location = new System.Drawing.Point(208, 24);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(40, 24);
            this.label32.TabIndex = 43;
            this.label32.Text = "kW";
            this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label33
            // 
            this.label33.Location = new System.Drawing.Point(8, 56);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(96, 24);
            this.label33.TabIndex = 41;
            this.label33.Text = "Sonstige Kosten";
            this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label31
            // 
            this.label31.Location = new System.Drawing.Point(8, 24);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(112, 24);
            this.label31.TabIndex = 39;
            this.label31.Text = "Ø Stromverbrauch";
            this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbStromverbrauchRüsten
            // 
            this.dtbStromverbrauchRüsten.Location = new System.Drawing.Point(128, 24);
            this.dtbStromverbrauchRüsten.MaxValue = new decimal(new int[] {
                        1316134902,
                        2328,
                        0,
                        65536});
            this.dtbStromverbrauchRüsten.MinValue = new decimal(new int[] {
                        0,
                        0,
                        0,
                        0});
            this.dtbStromverbrauchRüsten.Name = "dtbStromverbrauchRüsten";
            this.dtbStromverbrauchRüsten.Size = new System.Drawing.Size(72, 21);
            this.dtbStromverbrauchRüsten.TabIndex = 9;
            this.dtbStromverbrauchRüsten.Value = new decimal(new int[] {
                        0,
                        0,
                        0,
                        131072});
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(208, 56);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(80, 24);
            this.label13.TabIndex = 46;
            this.label13.Text = "€ pro Stunde";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbAnlagengut
            // 
            this.gbAnlagengut.Controls.Add(this.ucAnlagegut);
            this.gbAnlagengut.Controls.Add(this.label37);
            this.gbAnlagengut.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbAnlagengut.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbAnlagengut.Location = new System.Drawing.Point(0, 372);
            this.gbAnlagengut.Name = "gbAnlagengut";
            this.gbAnlagengut.Size = new System.Drawing.Size(592, 64);
            this.gbAnlagengut.TabIndex = 5;
            this.gbAnlagengut.TabStop = false;
            this.gbAnlagengut.Text = "Anlagengut";
            // 
            // ucAnlagegut
            // 
            this.ucAnlagegut.Anlagengut = null;
            this.ucAnlagegut.AnlagengutNummer = "";
            this.ucAnlagegut.Location = new System.Drawing.Point(128, 24);
            this.ucAnlagegut.Name = "ucAnlagegut";
            this.ucAnlagegut.Size = new System.Drawing.Size(456, 24);
            this.ucAnlagegut.TabIndex = 13;
            this.ucAnlagegut.AuswahlGeändert += new System.EventHandler(this.ucAnlagegut_AuswahlGeändert);
            // 
            // label37
            // 
            this.label37.Location = new System.Drawing.Point(8, 24);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(120, 24);
            this.label37.TabIndex = 47;
            this.label37.Text = "Zugew. Anlagengut";
            this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbKostenFix
            // 
            this.gbKostenFix.Controls.Add(this.label30);
            this.gbKostenFix.Controls.Add(this.dtbInstandKostenProJahr);
            this.gbKostenFix.Controls.Add(this.label35);
            this.gbKostenFix.Controls.Add(this.label24);
            this.gbKostenFix.Controls.Add(this.dtbSonstKostenProJahr);
            this.gbKostenFix.Controls.Add(this.label29);
            this.gbKostenFix.Location = new System.Drawing.Point(0, 216);
            this.gbKostenFix.Name = "gbKostenFix";
            this.gbKostenFix.Size = new System.Drawing.Size(592, 56);
            this.gbKostenFix.TabIndex = 2;
            this.gbKostenFix.TabStop = false;
            this.gbKostenFix.Text = "Fixe Kosten";
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(504, 16);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(64, 24);
            this.label30.TabIndex = 50;
            this.label30.Text = "€ pro Jahr";
            this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbInstandKostenProJahr
            // 
            this.dtbInstandKostenProJahr.Location = new System.Drawing.Point(424, 16);
            this.dtbInstandKostenProJahr.MaxValue = new decimal(new int[] {
                        1316134902,
                        2328,
                        0,
                        65536});
            this.dtbInstandKostenProJahr.MinValue = new decimal(new int[] {
                        0,
                        0,
                        0,
                        0});
            this.dtbInstandKostenProJahr.Name = "dtbInstandKostenProJahr";
            this.dtbInstandKostenProJahr.Size = new System.Drawing.Size(72, 21);
            this.dtbInstandKostenProJahr.TabIndex = 8;
            this.dtbInstandKostenProJahr.Value = new decimal(new int[] {
                        0,
                        0,
                        0,
                        131072});
            // 
            // label35
            // 
            this.label35.Location = new System.Drawing.Point(304, 16);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(96, 24);
            this.label35.TabIndex = 48;
            this.label35.Text = "Instandhaltungs- kosten";
            this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(8, 16);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(96, 24);
            this.label24.TabIndex = 47;
            this.label24.Text = "Sonstige Kosten";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbSonstKostenProJahr
            // 
            this.dtbSonstKostenProJahr.Location = new System.Drawing.Point(128, 16);
            this.dtbSonstKostenProJahr.MaxValue = new decimal(new int[] {
                        1316134902,
                        2328,
                        0,
                        65536});
            this.dtbSonstKostenProJahr.MinValue = new decimal(new int[] {
                        0,
                        0,
                        0,
                        0});
            this.dtbSonstKostenProJahr.Name = "dtbSonstKostenProJahr";
            this.dtbSonstKostenProJahr.Size = new System.Drawing.Size(72, 21);
            this.dtbSonstKostenProJahr.TabIndex = 7;
            this.dtbSonstKostenProJahr.Value = new decimal(new int[] {
                        0,
                        0,
                        0,
                        131072});
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(208, 16);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(80, 24);
            this.label29.TabIndex = 47;
            this.label29.Text = "€ pro Jahr";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbKosten
            // 
            this.gbKosten.Controls.Add(this.ucKSTPicker);
            this.gbKosten.Controls.Add(this.label14);
            this.gbKosten.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbKosten.Location = new System.Drawing.Point(0, 436);
            this.gbKosten.Name = "gbKosten";
            this.gbKosten.Size = new System.Drawing.Size(592, 56);
            this.gbKosten.TabIndex = 6;
            this.gbKosten.TabStop = false;
            this.gbKosten.Text = "Kosten - Leistungsrechnung";
            // 
            // ucKSTPicker
            // 
            this.ucKSTPicker.KSTNummer = "";
            this.ucKSTPicker.KSTValidieren = true;
            this.ucKSTPicker.Location = new System.Drawing.Point(128, 24);
            this.ucKSTPicker.Name = "ucKSTPicker";
            this.ucKSTPicker.Size = new System.Drawing.Size(456, 24);
            this.ucKSTPicker.TabIndex = 14;
            this.ucKSTPicker.TextBoxVisible = true;
            this.ucKSTPicker.Typ = null;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(8, 24);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(72, 23);
            this.label14.TabIndex = 19;
            this.label14.Text = "Kostenstelle";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbLaufzeit
            // 
            this.gbLaufzeit.Controls.Add(this.label15);
            this.gbLaufzeit.Controls.Add(this.label4);
            this.gbLaufzeit.Controls.Add(this.label1);
            this.gbLaufzeit.Controls.Add(this.ucFlächenbedarf);
            this.gbLaufzeit.Controls.Add(this.label28);
            this.gbLaufzeit.Controls.Add(this.ucBearbeitungszeitProTag);
            this.gbLaufzeit.Controls.Add(this.ucRüstzeitProTag);
            this.gbLaufzeit.Controls.Add(this.label27);
            this.gbLaufzeit.Controls.Add(this.label26);
            this.gbLaufzeit.Controls.Add(this.ucBenutzungZeitJahr);
            this.gbLaufzeit.Controls.Add(this.label25);
            this.gbLaufzeit.Location = new System.Drawing.Point(0, 88);
            this.gbLaufzeit.Name = "gbLaufzeit";
            this.gbLaufzeit.Size = new System.Drawing.Size(592, 128);
            this.gbLaufzeit.TabIndex = 1;
            this.gbLaufzeit.TabStop = false;
            this.gbLaufzeit.Text = "Laufzeit und Flächenbedarf";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(272, 88);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(56, 24);
            this.label15.TabIndex = 41;
            this.label15.Text = "pro Tag";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(272, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 24);
            this.label4.TabIndex = 40;
            this.label4.Text = "pro Tag";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(272, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 24);
            this.label1.TabIndex = 39;
            this.label1.Text = "pro Jahr";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucFlächenbedarf
            // 
            this.ucFlächenbedarf.ComboboxProtected = false;
            this.ucFlächenbedarf.EinheitenListe = null;
            this.ucFlächenbedarf.Location = new System.Drawing.Point(432, 24);
            this.ucFlächenbedarf.Name = "ucFlächenbedarf";
            this.ucFlächenbedarf.Protected = false;
            this.ucFlächenbedarf.Size = new System.Drawing.Size(152, 24);
            this.ucFlächenbedarf.TabIndex = 6;
            this.ucFlächenbedarf.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucFlächenbedarf.TextboxProtected = false;
            this.ucFlächenbedarf.TextboxProtectedSperre = false;
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(336, 24);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(96, 24);
            this.label28.TabIndex = 37;
            this.label28.Text = "Flächenbedarf";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucBearbeitungszeitProTag
            // 
            this.ucBearbeitungszeitProTag.ComboboxProtected = false;
            this.ucBearbeitungszeitProTag.EinheitenListe = null;
            this.ucBearbeitungszeitProTag.Location = new System.Drawing.Point(128, 88);
            this.ucBearbeitungszeitProTag.Name = "ucBearbeitungszeitProTag";
            this.ucBearbeitungszeitProTag.Protected = false;
            this.ucBearbeitungszeitProTag.Size = new System.Drawing.Size(136, 24);
            this.ucBearbeitungszeitProTag.TabIndex = 5;
            this.ucBearbeitungszeitProTag.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucBearbeitungszeitProTag.TextboxProtected = false;
            this.ucBearbeitungszeitProTag.TextboxProtectedSperre = false;
            // 
            // ucRüstzeitProTag
            // 
            this.ucRüstzeitProTag.ComboboxProtected = false;
            this.ucRüstzeitProTag.EinheitenListe = null;
            this.ucRüstzeitProTag.Location = new System.Drawing.Point(128, 56);
            this.ucRüstzeitProTag.Name = "ucRüstzeitProTag";
            this.ucRüstzeitProTag.Protected = false;
            this.ucRüstzeitProTag.Size = new System.Drawing.Size(136, 24);
            this.ucRüstzeitProTag.TabIndex = 4;
            this.ucRüstzeitProTag.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucRüstzeitProTag.TextboxProtected = false;
            this.ucRüstzeitProTag.TextboxProtectedSperre = false;
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(8, 88);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(104, 24);
            this.label27.TabIndex = 34;
            this.label27.Text = "Ø Bearbeitungzeit";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(8, 56);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(88, 24);
            this.label26.TabIndex = 33;
            this.label26.Text = "Ø Rüstzeit";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucBenutzungZeitJahr
            // 
            this.ucBenutzungZeitJahr.ComboboxProtected = false;
            this.ucBenutzungZeitJahr.EinheitenListe = null;
            this.ucBenutzungZeitJahr.Location = new System.Drawing.Point(128, 24);
            this.ucBenutzungZeitJahr.Name = "ucBenutzungZeitJahr";
            this.ucBenutzungZeitJahr.Protected = false;
            this.ucBenutzungZeitJahr.Size = new System.Drawing.Size(136, 24);
            this.ucBenutzungZeitJahr.TabIndex = 3;
            this.ucBenutzungZeitJahr.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucBenutzungZeitJahr.TextboxProtected = false;
            this.ucBenutzungZeitJahr.TextboxProtectedSperre = false;
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(8, 24);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(80, 24);
            this.label25.TabIndex = 31;
            this.label25.Text = "Ø Laufzeit";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbKostensätze
            // 
            this.gbKostensätze.Controls.Add(this.label21);
            this.gbKostensätze.Controls.Add(this.label3);
            this.gbKostensätze.Controls.Add(this.label20);
            this.gbKostensätze.Controls.Add(this.tbKostenMinTS);
            this.gbKostensätze.Controls.Add(this.tbKostenMinTA);
            this.gbKostensätze.Controls.Add(this.tbKostenFix);
            this.gbKostensätze.Controls.Add(this.label19);
            this.gbKostensätze.Controls.Add(this.label18);
            this.gbKostensätze.Controls.Add(this.label17);
            this.gbKostensätze.Location = new System.Drawing.Point(0, 0);
            this.gbKostensätze.Name = "gbKostensätze";
            this.gbKostensätze.Size = new System.Drawing.Size(592, 88);
            this.gbKostensätze.TabIndex = 0;
            this.gbKostensätze.TabStop = false;
            this.gbKostensätze.Text = "Maschinenkostensätze";
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(224, 48);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(80, 24);
            this.label21.TabIndex = 34;
            this.label21.Text = "€ pro Minute";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(504, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 24);
            this.label3.TabIndex = 33;
            this.label3.Text = "€ pro Einsatz";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(224, 16);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(80, 24);
            this.label20.TabIndex = 31;
            this.label20.Text = "€ pro Minute";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbKostenMinTS
            // 
            this.tbKostenMinTS.BackColor = System.Drawing.SystemColors.Window;
            this.tbKostenMinTS.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKostenMinTS.Format = "n6";
            this.tbKostenMinTS.Location = new System.Drawing.Point(152, 16);
            this.tbKostenMinTS.MaxValue = new decimal(new int[] {
                        1316134902,
                        2328,
                        0,
                        65536});
            this.tbKostenMinTS.MinValue = new decimal(new int[] {
                        0,
                        0,
                        0,
                        0});
            this.tbKostenMinTS.Name = "tbKostenMinTS";
            this.tbKostenMinTS.Size = new System.Drawing.Size(64, 21);
            this.tbKostenMinTS.TabIndex = 0;
            this.tbKostenMinTS.Value = new decimal(new int[] {
                        0,
                        0,
                        0,
                        393216});
            // 
            // tbKostenMinTA
            // 
            this.tbKostenMinTA.BackColor = System.Drawing.SystemColors.Window;
            this.tbKostenMinTA.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKostenMinTA.Format = "n6";
            this.tbKostenMinTA.Location = new System.Drawing.Point(152, 48);
            this.tbKostenMinTA.MaxValue = new decimal(new int[] {
                        1316134902,
                        2328,
                        0,
                        65536});
            this.tbKostenMinTA.MinValue = new decimal(new int[] {
                        0,
                        0,
                        0,
                        0});
            this.tbKostenMinTA.Name = "tbKostenMinTA";
            this.tbKostenMinTA.Size = new System.Drawing.Size(64, 21);
            this.tbKostenMinTA.TabIndex = 1;
            this.tbKostenMinTA.Value = new decimal(new int[] {
                        0,
                        0,
                        0,
                        393216});
            // 
            // tbKostenFix
            // 
            this.tbKostenFix.BackColor = System.Drawing.SystemColors.Window;
            this.tbKostenFix.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKostenFix.Format = "n6";
            this.tbKostenFix.Location = new System.Drawing.Point(432, 16);
            this.tbKostenFix.MaxValue = new decimal(new int[] {
                        1316134902,
                        2328,
                        0,
                        65536});
            this.tbKostenFix.MinValue = new decimal(new int[] {
                        0,
                        0,
                        0,
                        0});
            this.tbKostenFix.Name = "tbKostenFix";
            this.tbKostenFix.Size = new System.Drawing.Size(56, 21);
            this.tbKostenFix.TabIndex = 2;
            this.tbKostenFix.Value = new decimal(new int[] {
                        0,
                        0,
                        0,
                        393216});
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(8, 16);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(136, 24);
            this.label19.TabIndex = 21;
            this.label19.Text = "Kosten Bearbeiten (TS)";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(8, 48);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(120, 24);
            this.label18.TabIndex = 20;
            this.label18.Text = "Kosten Rüsten (TA)";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(336, 16);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(72, 24);
            this.label17.TabIndex = 19;
            this.label17.Text = "Fixe Kosten";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageDokumente
            // 
            this.tabPageDokumente.Controls.Add(this.gbDocControl);
            this.tabPageDokumente.Controls.Add(this.gbLangtext);
            this.tabPageDokumente.Location = new System.Drawing.Point(4, 24);
            this.tabPageDokumente.Name = "tabPageDokumente";
            this.tabPageDokumente.Size = new System.Drawing.Size(592, 492);
            this.tabPageDokumente.TabIndex = 5;
            this.tabPageDokumente.Text = "Dokumente";
            // 
            // gbDocControl
            // 
            this.gbDocControl.Controls.Add(this.docControl);
            this.gbDocControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbDocControl.Location = new System.Drawing.Point(0, 176);
            this.gbDocControl.Name = "gbDocControl";
            this.gbDocControl.Size = new System.Drawing.Size(592, 316);
            this.gbDocControl.TabIndex = 18;
            this.gbDocControl.TabStop = false;
            // 
            // docControl
            // 
            this.docControl.DocDataTable = null;
            this.docControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.docControl.HalfProtected = false;
            this.docControl.Location = new System.Drawing.Point(3, 17);
            this.docControl.Name = "docControl";
            this.docControl.Protected = false;
            this.docControl.Size = new System.Drawing.Size(586, 296);
            this.docControl.TabIndex = 0;
            // 
            // gbLangtext
            // 
            this.gbLangtext.Controls.Add(this.tabSprachenLangtext);
            this.gbLangtext.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbLangtext.Location = new System.Drawing.Point(0, 0);
            this.gbLangtext.Name = "gbLangtext";
            this.gbLangtext.Size = new System.Drawing.Size(592, 176);
            this.gbLangtext.TabIndex = 1;
            this.gbLangtext.TabStop = false;
            this.gbLangtext.Text = "Langtext";
            // 
            // tabSprachenLangtext
            // 
            this.tabSprachenLangtext.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabSprachenLangtext.ControlGuid = new System.Guid("06813ff4-cbfc-4015-b0b1-3315f01275e7");
            this.tabSprachenLangtext.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabSprachenLangtext.ItemSize = new System.Drawing.Size(52, 18);
            this.tabSprachenLangtext.Location = new System.Drawing.Point(3, 17);
            this.tabSprachenLangtext.MehrsprachenText = null;
            this.tabSprachenLangtext.Name = "tabSprachenLangtext";
            this.tabSprachenLangtext.Protected = false;
            this.tabSprachenLangtext.SelectedIndex = 0;
            this.tabSprachenLangtext.Size = new System.Drawing.Size(586, 156);
            this.tabSprachenLangtext.TabIndex = 0;
            this.tabSprachenLangtext.Text = "MehrsprachenTextTab";
            this.tabSprachenLangtext.User = null;
            // 
            // tabPageInfo
            // 
            this.tabPageInfo.Controls.Add(this.ucMeldungen);
            this.tabPageInfo.Location = new System.Drawing.Point(4, 24);
            this.tabPageInfo.Name = "tabPageInfo";
            this.tabPageInfo.Size = new System.Drawing.Size(592, 492);
            this.tabPageInfo.TabIndex = 2;
            this.tabPageInfo.Text = "Information";
            // 
            // ucMeldungen
            // 
            this.ucMeldungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucMeldungen.Location = new System.Drawing.Point(0, 0);
            this.ucMeldungen.Name = "ucMeldungen";
            this.ucMeldungen.Size = new System.Drawing.Size(592, 492);
            this.ucMeldungen.TabIndex = 0;
            // 
            // tabPageAuftraege
            // 
            this.tabPageAuftraege.Controls.Add(this.gbZeitmeldung);
            this.tabPageAuftraege.Controls.Add(this.ucAuftragsverfolgung);
            this.tabPageAuftraege.Location = new System.Drawing.Point(4, 24);
            this.tabPageAuftraege.Name = "tabPageAuftraege";
            this.tabPageAuftraege.Size = new System.Drawing.Size(592, 492);
            this.tabPageAuftraege.TabIndex = 7;
            this.tabPageAuftraege.Text = "Aufträge";
            // 
            // gbZeitmeldung
            // 
            this.gbZeitmeldung.Controls.Add(this.lbZeitSummiert);
            this.gbZeitmeldung.Controls.Add(this.cbZeitNurLaufend);
            this.gbZeitmeldung.Controls.Add(this.cbZeitNurRüst);
            this.gbZeitmeldung.Controls.Add(this.cbZeitNurBearb);
            this.gbZeitmeldung.Controls.Add(this.zephirLabel3);
            this.gbZeitmeldung.Controls.Add(this.ucZeitBis);
            this.gbZeitmeldung.Controls.Add(this.zephirLabel2);
            this.gbZeitmeldung.Controls.Add(this.ucZeitVon);
            this.gbZeitmeldung.Controls.Add(this.cbZeitNurEingesteuerte);
            this.gbZeitmeldung.Controls.Add(this.cbZeitArchAusblenden);
            this.gbZeitmeldung.Controls.Add(this.zephirLabel1);
            this.gbZeitmeldung.Controls.Add(this.vlvZeiterfassung);
            this.gbZeitmeldung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbZeitmeldung.Location = new System.Drawing.Point(0, 272);
            this.gbZeitmeldung.Name = "gbZeitmeldung";
            this.gbZeitmeldung.Size = new System.Drawing.Size(592, 220);
            this.gbZeitmeldung.TabIndex = 2;
            this.gbZeitmeldung.TabStop = false;
            this.gbZeitmeldung.Text = "Zeitmeldung";
            // 
            // lbZeitSummiert
            // 
            this.lbZeitSummiert.AutoSize = true;
            this.lbZeitSummiert.Location = new System.Drawing.Point(464, 44);
            this.lbZeitSummiert.Name = "lbZeitSummiert";
            this.lbZeitSummiert.Size = new System.Drawing.Size(10, 15);
            this.lbZeitSummiert.TabIndex = 13;
            this.lbZeitSummiert.Text = " ";
            this.lbZeitSummiert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbZeitNurLaufend
            // 
            this.cbZeitNurLaufend.AutoSize = true;
            this.cbZeitNurLaufend.Location = new System.Drawing.Point(368, 64);
            this.cbZeitNurLaufend.Name = "cbZeitNurLaufend";
            this.cbZeitNurLaufend.Size = new System.Drawing.Size(196, 19);
            this.cbZeitNurLaufend.TabIndex = 12;
            this.cbZeitNurLaufend.Text = "nur Zeiterfassungen ohne BDE";
            this.cbZeitNurLaufend.UseVisualStyleBackColor = true;
            this.cbZeitNurLaufend.CheckedChanged += new System.EventHandler(this.cbZeitNurLaufend_CheckedChanged);
            // 
            // cbZeitNurRüst
            // 
            this.cbZeitNurRüst.AutoSize = true;
            this.cbZeitNurRüst.Location = new System.Drawing.Point(255, 64);
            this.cbZeitNurRüst.Name = "cbZeitNurRüst";
            this.cbZeitNurRüst.Size = new System.Drawing.Size(105, 19);
            this.cbZeitNurRüst.TabIndex = 11;
            this.cbZeitNurRüst.Text = "nur Rüstzeiten";
            this.cbZeitNurRüst.UseVisualStyleBackColor = true;
            this.cbZeitNurRüst.CheckedChanged += new System.EventHandler(this.cbZeitNurRüst_CheckedChanged);
            // 
            // cbZeitNurBearb
            // 
            this.cbZeitNurBearb.AutoSize = true;
            this.cbZeitNurBearb.Location = new System.Drawing.Point(16, 64);
            this.cbZeitNurBearb.Name = "cbZeitNurBearb";
            this.cbZeitNurBearb.Size = new System.Drawing.Size(153, 19);
            this.cbZeitNurBearb.TabIndex = 6;
            this.cbZeitNurBearb.Text = "nur Bearbeitungszeiten";
            this.cbZeitNurBearb.UseVisualStyleBackColor = true;
            this.cbZeitNurBearb.CheckedChanged += new System.EventHandler(this.cbZeitNurBearb_CheckedChanged);
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.AutoSize = true;
            this.zephirLabel3.Location = new System.Drawing.Point(464, 20);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(24, 15);
            this.zephirLabel3.TabIndex = 9;
            this.zephirLabel3.Text = "bis";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucZeitBis
            // 
            this.ucZeitBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucZeitBis.Location = new System.Drawing.Point(496, 18);
            this.ucZeitBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucZeitBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucZeitBis.Name = "ucZeitBis";
            this.ucZeitBis.Size = new System.Drawing.Size(87, 21);
            this.ucZeitBis.TabIndex = 8;
            this.ucZeitBis.Leave += new System.EventHandler(this.ucZeitBis_Leave);
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.AutoSize = true;
            this.zephirLabel2.Location = new System.Drawing.Point(272, 20);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(90, 15);
            this.zephirLabel2.TabIndex = 7;
            this.zephirLabel2.Text = "Meldungen von";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucZeitVon
            // 
            this.ucZeitVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucZeitVon.Location = new System.Drawing.Point(368, 18);
            this.ucZeitVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucZeitVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucZeitVon.Name = "ucZeitVon";
            this.ucZeitVon.Size = new System.Drawing.Size(87, 21);
            this.ucZeitVon.TabIndex = 7;
            this.ucZeitVon.Leave += new System.EventHandler(this.ucZeitVon_Leave);
            // 
            // cbZeitNurEingesteuerte
            // 
            this.cbZeitNurEingesteuerte.AutoSize = true;
            this.cbZeitNurEingesteuerte.Location = new System.Drawing.Point(16, 42);
            this.cbZeitNurEingesteuerte.Name = "cbZeitNurEingesteuerte";
            this.cbZeitNurEingesteuerte.Size = new System.Drawing.Size(224, 19);
            this.cbZeitNurEingesteuerte.TabIndex = 5;
            this.cbZeitNurEingesteuerte.Text = "nur eingesteuerte Aufträge anzeigen";
            this.cbZeitNurEingesteuerte.UseVisualStyleBackColor = true;
            this.cbZeitNurEingesteuerte.CheckedChanged += new System.EventHandler(this.cbZeitNurEingesteuerte_CheckedChanged);
            // 
            // cbZeitArchAusblenden
            // 
            this.cbZeitArchAusblenden.AutoSize = true;
            this.cbZeitArchAusblenden.Checked = true;
            this.cbZeitArchAusblenden.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbZeitArchAusblenden.Location = new System.Drawing.Point(16, 18);
            this.cbZeitArchAusblenden.Name = "cbZeitArchAusblenden";
            this.cbZeitArchAusblenden.Size = new System.Drawing.Size(199, 19);
            this.cbZeitArchAusblenden.TabIndex = 3;
            this.cbZeitArchAusblenden.Text = "archivierte Aufträge ausblenden";
            this.cbZeitArchAusblenden.UseVisualStyleBackColor = true;
            this.cbZeitArchAusblenden.CheckedChanged += new System.EventHandler(this.cbZeitArchAusblenden_CheckedChanged);
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.AutoSize = true;
            this.zephirLabel1.Location = new System.Drawing.Point(272, 44);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(142, 15);
            this.zephirLabel1.TabIndex = 2;
            this.zephirLabel1.Text = "erfasste Zeit (summiert):";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vlvZeiterfassung
            // 
            this.vlvZeiterfassung.AllowColumnReorder = true;
            this.vlvZeiterfassung.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vlvZeiterfassung.BackColor = System.Drawing.SystemColors.Window;
            this.vlvZeiterfassung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.chFA,
                        this.chStatus,
                        this.chTechNr,
                        this.chTechBez,
                        this.chFAP,
                        this.chAGNr,
                        this.chAGBez,
                        this.chGesamt,
                        this.chBDE,
                        this.chOhneBDE,
                        this.chZE});
            this.vlvZeiterfassung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.vlvZeiterfassung.FullRowSelect = true;
            this.vlvZeiterfassung.GridLines = true;
            this.vlvZeiterfassung.HideSelection = false;
            this.vlvZeiterfassung.Location = new System.Drawing.Point(3, 88);
            this.vlvZeiterfassung.Name = "vlvZeiterfassung";
            this.vlvZeiterfassung.Protected = false;
            this.vlvZeiterfassung.SekundärSortierung = null;
            this.vlvZeiterfassung.Size = new System.Drawing.Size(586, 127);
            this.vlvZeiterfassung.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.vlvZeiterfassung.TabIndex = 0;
            this.vlvZeiterfassung.UseCompatibleStateImageBehavior = false;
            this.vlvZeiterfassung.View = System.Windows.Forms.View.Details;
            this.vlvZeiterfassung.ItemActivate += new System.EventHandler(this.miZEabschließen_Click);
            this.vlvZeiterfassung.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.vlvZeiterfassung_QueryItem);
            // 
            // chFA
            // 
            this.chFA.Text = "Fertigungsauftrag";
            this.chFA.Width = 118;
            // 
            // chStatus
            // 
            this.chStatus.Text = "FA-Status";
            this.chStatus.Width = 118;
            // 
            // chTechNr
            // 
            this.chTechNr.Text = "Tech.-nummer";
            this.chTechNr.Width = 140;
            // 
            // chTechBez
            // 
            this.chTechBez.Text = "Tech.-bezeichnung";
            this.chTechBez.Width = 140;
            // 
            // chFAP
            // 
            this.chFAP.Text = "Position";
            // 
            // chAGNr
            // 
            this.chAGNr.Text = "Arbeitsgangnummer";
            this.chAGNr.Width = 140;
            // 
            // chAGBez
            // 
            this.chAGBez.Text = "AG-Bezeichnung";
            this.chAGBez.Width = 139;
            // 
            // chGesamt
            // 
            this.chGesamt.Text = "erfasste Zeit (gesamt)";
            this.chGesamt.Width = 139;
            // 
            // chBDE
            // 
            this.chBDE.Text = "Zeit mit BDE";
            this.chBDE.Width = 100;
            // 
            // chOhneBDE
            // 
            this.chOhneBDE.Text = "Zeit ohne BDE";
            this.chOhneBDE.Width = 98;
            // 
            // chZE
            // 
            this.chZE.Text = "Zeiterfassung läuft";
            this.chZE.Width = 117;
            // 
            // ucAuftragsverfolgung
            // 
            this.ucAuftragsverfolgung.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucAuftragsverfolgung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.ucAuftragsverfolgung.Location = new System.Drawing.Point(0, 0);
            this.ucAuftragsverfolgung.Name = "ucAuftragsverfolgung";
            this.ucAuftragsverfolgung.Protected = false;
            this.ucAuftragsverfolgung.Ressource = null;
            this.ucAuftragsverfolgung.Size = new System.Drawing.Size(592, 272);
            this.ucAuftragsverfolgung.TabIndex = 1;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "bild.gif");
            this.imageList1.Images.SetKeyName(2, "1.gif");
            this.imageList1.Images.SetKeyName(3, "");
            // 
            // ucMaschine
            // 
            this.ucMaschine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.ucMaschine.AutomatischeSuche = true;
            this.ucMaschine.Location = new System.Drawing.Point(0, 48);
            this.ucMaschine.Name = "ucMaschine";
            this.ucMaschine.ProtectedSperre = true;
            this.ucMaschine.Size = new System.Drawing.Size(384, 504);
            this.ucMaschine.SucheBeimStart = true;
            this.ucMaschine.TabIndex = 4;
            // 
            // MaschinenFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(992, 581);
            this.Controls.Add(this.ucMaschine);
            this.Controls.Add(this.tabControl2);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MaschinenFormular";
            this.Text = "Maschinen";
            this.Controls.SetChildIndex(this.tabControl2, 0);
            this.Controls.SetChildIndex(this.ucMaschine, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tabControl2.ResumeLayout(false);
            this.tabPageStammdaten.ResumeLayout(false);
            this.gbHistorie.ResumeLayout(false);
            this.gbHistorie.PerformLayout();
            this.gbStammdaten.ResumeLayout(false);
            this.gbStammdaten.PerformLayout();
            this.tabPagePlanung.ResumeLayout(false);
            this.gbMaschinenauslastung.ResumeLayout(false);
            this.gbZeitplanung.ResumeLayout(false);
            this.tabPageFaktura.ResumeLayout(false);
            this.gbKostenVarBearb.ResumeLayout(false);
            this.gbKostenVarBearb.PerformLayout();
            this.gbKostenVarRüst.ResumeLayout(false);
            this.gbKostenVarRüst.PerformLayout();
            this.gbAnlagengut.ResumeLayout(false);
            this.gbKostenFix.ResumeLayout(false);
            this.gbKostenFix.PerformLayout();
            this.gbKosten.ResumeLayout(false);
            this.gbLaufzeit.ResumeLayout(false);
            this.gbKostensätze.ResumeLayout(false);
            this.gbKostensätze.PerformLayout();
            this.tabPageDokumente.ResumeLayout(false);
            this.gbDocControl.ResumeLayout(false);
            this.gbLangtext.ResumeLayout(false);
            this.tabPageInfo.ResumeLayout(false);
            this.tabPageAuftraege.ResumeLayout(false);
            this.gbZeitmeldung.ResumeLayout(false);
            this.gbZeitmeldung.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Looked up once per form instance when fields are initialised, before any constructor
        /// body runs; QueryItem uses it as the unit into which booked times are converted before
        /// display.
        /// </summary>
        Einheit Sekunde = EinheitenTabelle.GetEinheitByID(11);

        /// <summary>
        /// Konstruktor mit Angabe am Programmaufruf.
        /// </summary>
        /// <param name="suche">Gibt an, ob für die Auswahl gesucht wird.</param>
        /// <param name="zugeord">Gibt an, ob die Arbeitsgänge schon zugeordnet sind</param>
        /// <param name="nummer">Vorgabe der Maschinen-Nr</param>
        public MaschinenFormular(bool suche, bool zugeord, string nummer) : base(LizenzTyp.PPS, "51")
        {
            // InitForm must come first: it runs InitializeComponent, and InitAuftrag works on
            // ucAuftragsverfolgung, which exists only afterwards.
            InitForm(suche, zugeord, nummer);
            // Runs after InitForm has installed the change hook on tabControl2, so its removal for
            // the order tracking control takes effect.
            InitAuftrag();
        }

        /// <summary>
        /// Defaultkonstruktor
        /// </summary>
        public MaschinenFormular() : base(LizenzTyp.PPS, "51")
        {
            // Same start-up as the other constructor with no search mode and no preselected
            // machine number.
            InitForm(false, false, null);
            InitAuftrag();
        }

        /// <summary>
        /// Removes change tracking from the order tracking control and closes a progress dialog
        /// that start-up loading may have left open.
        /// </summary>
        private void InitAuftrag()
        {
            // Without a signed-in user, for example in the designer, InitForm has stopped before
            // installing any hooks, so there is nothing to undo.
            if (User.Current == null)
                return;
            // Filling or sorting the order list must not count as a change to the machine record,
            // otherwise the save query would appear on every selection.
            ChangedHandlerDeinstallieren(ucAuftragsverfolgung);
            // Closes any progress dialog opened during start-up, so none stays on screen once the
            // form is built.
            ProgressDialogAsync.DisposeProgressbar();
        }

        /// <summary>
        /// Builds the controls, binds them to the base form, adjusts the toolbar, applies
        /// installation formats and installs the event hooks that keep the mask in step with the
        /// search list.
        /// </summary>
        private void InitForm(bool suche, bool zugeord, string nummer)
        {
            // Kept for UpdateButtons, which passes it to PrepareButtons to set the buttons that do
            // not depend on a record.
            this.suche = suche;

            // The user is kept in a field for DocPfad, which is built in InitForm and in
            // InitDokumente.
            user = Benutzerverwaltung.User.Current;

            // Every later step touches controls, so the designer layout has to exist first.
            InitializeComponent();

            // Binden an Klassenbasis für Formulare
            InitZephirBaseClass(ucMaschine, tabControl2, suche);
            // Without a user the form keeps only its layout and base binding; the remaining steps
            // need the database connection and permissions.
            if (Benutzerverwaltung.User.Current == null)
                return;
            // SortiermodeInit

            vlvZeiterfassung.Sortable = new bool[] { true, true, true, true, true, true, true, false, false, false, false };

            // With the default constructor nummer is null, so no machine is preselected before the
            // search starts.
            ucMaschine.VorauswahlSetzen(nummer);
            ucMaschine.SucheBeginnen();
            ucMaschine.SuchfeldFokussieren();

            // Toolbar anpassen
            buMaschMeldung = new ToolBarButton("Meldungen");
            // AddImageToImageList adds the image to the base toolbar's image list and returns its
            // index there, which the button then uses.
            buMaschMeldung.ImageIndex = base.AddImageToImageList(imageList1.Images[1]);
            buMaschMeldung.ToolTipText = Sprachtools.Translate("öffnet den Maschinenmeldungsdialog");
            buMSSR = new ToolBarButton("MKSR");
            buMSSR.ImageIndex = base.AddImageToImageList(imageList1.Images[2]);
            buMSSR.ToolTipText = Sprachtools.Translate("öffnet die Maschinenkostensatzrechnung");
            // buKopieren is taken out, given a new tooltip and icon and put back at position 2.
            toolBar.Buttons.Remove(buKopieren);
            buKopieren.ToolTipText = Sprachtools.Translate("kopiert die Maschine");
            buKopieren.ImageIndex = base.AddImageToImageList(imageList1.Images[3]);
            toolBar.Buttons.Insert(2, buKopieren);
            // Both buttons go to index 8: after the second insert, MKSR is at 8 and Meldungen
            // moves to 9.
            toolBar.Buttons.Insert(8, buMaschMeldung);
            toolBar.Buttons.Insert(8, buMSSR);

            // Controls initialisieren
            this.LeereMaskeLaden(tabPageStammdaten);
            // Every tab and both order lists start empty until a machine is selected.
            this.LeereMaskeLaden(tabPagePlanung);
            this.LeereMaskeLaden(tabPageFaktura);
            this.LeereMaskeLaden(tabPageDokumente);
            this.LeereMaskeLaden(tabPageInfo);
            this.LeereMaskeLaden(vlvZeiterfassung);
            this.LeereMaskeLaden(ucAuftragsverfolgung.LvAuftrag);

            // Zeitplanung Rahmen Datum Anfangsdatum
            DateTime tmpDate = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().Date;

            // Steps back to the first of the month, for example day 17 plus 1 − 17 = −16 days
            // gives day 1.
            tmpDate = tmpDate.AddDays(1 - tmpDate.Day); // 1. Tag im aktuellen Monat

            // The date comes from the database connection, not the local clock, so the default
            // range follows the server's date.
            ucZeitVon.ZephirValue = new ZephirDate(tmpDate);

            // Called directly so dtZeitVon takes the preset date; with no machine loaded,
            // ZeiterfassungBerechnen only clears the sum label and returns.
            ucZeitVon_Leave(null, null);

            // Datensatzabhängige Felder anpassen
            UpdateButtons();
            // The form opens read-only; Bearbeiten or Neu switch edit mode on.
            Editiermodus(false);

            // KST-Picker initialisieren
            ucKSTPicker.TextBoxVisible = true;
            // Both type pickers share the machine type structure: ucTyp is set as root, ucUnterTyp
            // picks inside the same tree.
            ucTyp.IsRoot = true;
            ucKSTPicker.user = Benutzerverwaltung.User.Current;
            ucTyp.User = Benutzerverwaltung.User.Current;
            ucUnterTyp.User = Benutzerverwaltung.User.Current;
            // Limits the cost centre picker to cost centres.
            ucKSTPicker.Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle;

            ucTyp.StrukturTyp = StrukturTyp.MaschinenTypen;
            ucUnterTyp.StrukturTyp = StrukturTyp.MaschinenTypen;

            // CobStatus suchen und auswählen
            cobStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            // DropDownList lets only listed statuses be chosen; the list is cleared first so
            // repeated initialisation does not add duplicates.
            cobStatus.Items.Clear();
            cobStatus.Items.AddRange(RessourcenStatus.GetValues());
            // Urlaub muss bei Maschinen raus
            cobStatus.Items.Remove(RessourcenStatus.Urlaub);

            // Control-Hook installieren, damit Datensatzänderungsstatus gelesen werden kann
            ChangedHandlerInstallieren(tabControl2);

            // Hook für Browselistview installieren
            ucMaschine.ActiveListView.SelectedIndexChanged += new EventHandler(MaschinenListView_SelectedIndexChanged);
            // Activating a row, for example by double-click, opens the record for editing, but
            // only when buBearbeiten is currently enabled.
            ucMaschine.ActiveListView.ItemActivate += new EventHandler(MaschinenListView_ItemActivate);

            // Both hooks keep buLöschen in step with the selected shift model row, because Löschen
            // also handles deleting a shift model.
            lvSchichtModell.GotFocus += new EventHandler(lvSchichtModell_GotFocus);
            lvSchichtModell.SelectedIndexChanged += new EventHandler(lvSchichtModell_SelectedIndexChanged);

            // Dokumentencontrols initialisieren
            WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad docPfad = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad(user);
            // The key names the document area in which the machine's documents are stored.
            docControl.Initialize("PPSRessourcenDokumente");
            docControl.TreeViewVisible = true;
            ucUnterTyp.BuSuchenVisible = true;
            // Printing is visible from the start but enabled only by MaskenLaden when the Planung
            // tab is shown or the record is in edit mode.
            base.buDrucken.Visible = true;
            base.buDrucken.Enabled = false;
            // The capacity overview is display only and must not mark the record as changed.
            base.ChangedHandlerDeinstallieren(ucKapazitätsÜbersicht);
            // Builds a standard numeric format from the configured number of decimals, for example
            // 4 gives "n4", which shows 1234.5 as 1,234.5000 in an English culture.
            this.tbKostenFix.Format = "n" + this.aktEinrichtung.EinzelpreiseNKS_PPS;
            this.tbKostenFix.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbKostenMinTA.Format = "n" + this.aktEinrichtung.EinzelpreiseNKS_PPS;
            this.tbKostenMinTA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbKostenMinTS.Format = "n" + this.aktEinrichtung.EinzelpreiseNKS_PPS;
            this.tbKostenMinTS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // Time fields use the time decimals setting, floor space and power use the quantity
            // decimals setting, and the cost fields use the unit price setting.
            this.ucBenutzungZeitJahr.MaxNachkommaStellen = this.aktEinrichtung.ZeitangabenNKS;
            this.ucRüstzeitProTag.MaxNachkommaStellen = this.aktEinrichtung.ZeitangabenNKS;
            this.ucBearbeitungszeitProTag.MaxNachkommaStellen = this.aktEinrichtung.ZeitangabenNKS;
            this.ucFlächenbedarf.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
            // new decimal(0, 0, 0, false, 1) is zero with one decimal place, so the lower bound of
            // these controls is zero.
            this.ucBenutzungZeitJahr.MinValue = new decimal(0, 0, 0, false, 1);
            this.ucRüstzeitProTag.MinValue = new decimal(0, 0, 0, false, 1);
            this.ucBearbeitungszeitProTag.MinValue = new decimal(0, 0, 0, false, 1);
            this.ucFlächenbedarf.MinValue = new decimal(0, 0, 0, false, 1);
            this.dtbStromverbrauchRüsten.Format = "n" + this.aktEinrichtung.MengenAngabenNKS_PPS;
            this.dtbStromverbrauchRüsten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtbStromverbrauchBearbeiten.Format = "n" + this.aktEinrichtung.MengenAngabenNKS_PPS;
            this.dtbStromverbrauchBearbeiten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtbSonstkostenProStundeRüsten.Format = "n" + this.aktEinrichtung.EinzelpreiseNKS_PPS;
            this.dtbSonstkostenProStundeRüsten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtbSonstkostenProStundeBearbeiten.Format = "n" + this.aktEinrichtung.EinzelpreiseNKS_PPS;
            this.dtbSonstkostenProStundeBearbeiten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtbSonstKostenProJahr.Format = "n" + this.aktEinrichtung.EinzelpreiseNKS_PPS;
            this.dtbSonstKostenProJahr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtbInstandKostenProJahr.Format = "n" + this.aktEinrichtung.EinzelpreiseNKS_PPS;
            this.dtbInstandKostenProJahr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            tabSprachenLangtext.User = Benutzerverwaltung.User.Current;
            ucWerkbereich.StrukturTyp = StrukturTyp.Werkbereich;
            ucMaschine.SuchfeldFokussieren();
            // The change button is shown; its first menu entry is enabled or disabled on each
            // selection change.
            buÄnderungen.Visible = true;
            // The context menu entries for closing time bookings and opening orders appear only
            // with this role permission; the menu and a double-click on a row close them only with it and the mask's right to edit.
            if (Benutzerverwaltung.User.Current.RolePermission("56", RoleAccess.Ausführen))
            {
                // A menu already attached to the list is reused, so the two entries are added
                // after any existing ones.
                if (this.vlvZeiterfassung.ContextMenu == null)
                    this.vlvZeiterfassung.ContextMenu = new ContextMenu();
                // The same handler is attached to ItemActivate in the designer, so double-clicking
                // a row and this entry do the same thing.
                this.vlvZeiterfassung.ContextMenu.MenuItems.Add(Sprachtools.Translate("Zeiterfassung abschließen"), new EventHandler(this.miZEabschließen_Click));
                this.vlvZeiterfassung.ContextMenu.MenuItems.Add(Sprachtools.Translate("Fertigungsauftrag öffnen"), new EventHandler(this.miFAöffnen_Click));
            }
        }

        /// <summary>
        /// Opens the activated machine for editing when the edit button allows it.
        /// </summary>
        private void MaschinenListView_ItemActivate(object sender, EventArgs e)
        {
            if (buBearbeiten.Enabled)
                Bearbeiten();
        }

        /// <summary>
        /// Loads the machine selected in the search list, or clears the mask when nothing is
        /// selected.
        /// </summary>
        private void MaschinenListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Neu, UpdateListView and other list updates set inserting, so selection changes they
            // cause do not load a record over the one being created.
            if (inserting)
                return;

            // Speicherabfrage handles unsaved changes first; when it returns false, the previous
            // machine stays loaded and the buttons are left as they were.
            if (!Speicherabfrage())
                return;

            // Datensatz laden, wenn eine gültige Selektion vorliegt
            if (ucMaschine.ActiveListView.SelectedItems.Count > 0)
            {
                // Only the first selected row counts; its Tag is the machine ID.
                MaschineLaden((int)ucMaschine.ActiveListView.Items[ucMaschine.ActiveListView.SelectedIndices[0]].Tag);
                ucAuftragsverfolgung.Ressource = aktMaschine;
                // Reset so that MaskenLaden fills the Aufträge tab again for the new machine
                // instead of keeping the previous machine's orders.
                isLoadAufträge = false;
                MaskenLaden();
                // The first change menu entry needs a loaded machine, so it follows the selection
                // state.
                buÄnderungen.DropDownMenu.MenuItems[0].Enabled = true;
            }
            else
            {
                // Clears the mask and sets aktMaschine to null.
                KeineMaschineAusgewählt();

                buÄnderungen.DropDownMenu.MenuItems[0].Enabled = false;
            }
            UpdateButtons();
        }

        /// <summary>
        /// Überträgt den Inhalt der Felder in die dazugehörige Maschinenklasse.
        /// Für alle Felder, die nicht direkt auf das Maschinenobjekt gemappt werden können.
        /// </summary>
        private void DatenAusDialog()
        {
            // Writes the control values back into aktMaschine; Speichern calls it after
            // validation, and an ApplicationException thrown here aborts the save.
            if (this.aktMaschine != null)
            {

                aktMaschine.MaschinenNummer = tbNummer.Text;
                aktMaschine.Bezeichnung = tbBezeichnung.Text;
                aktMaschine.MatchCode = tbMatchCode.Text;
                aktMaschine.BeschreibungRTF = rtbBeschreibung.Rtf;
                aktMaschine.BeschreibungHistoryRTF = rtbBeschreibungHistory.Rtf;
                aktMaschine.SerienNummer = tbSerNum.Text;
                aktMaschine.Typ = ucTyp.Struktur;
                aktMaschine.UnterTyp = ucUnterTyp.Struktur;
                aktMaschine.DatumStillegung = dateStillgelegtDatum.ZephirValue;
                if (!aktMaschine.MaschineStillgelegt && dateStillgelegtDatum.ZephirValue != null)
                {
                    // The comparison uses the date from the database connection, the same
                    // reference that Löschen and OnToolbarButtonClick use.
                    if (dateStillgelegtDatum.ZephirValue.Date < dbConn.GetDate().Date)
                        Löschen();
                }
                if (aktMaschine != null)
                {

                    // A retired machine whose retirement date is cleared or moved into the future
                    // must be reactivated explicitly. Answering No throws, and Speichern catches
                    // it, shows the message and returns false, so nothing is saved.
                    if (aktMaschine.MaschineStillgelegt)
                    {
                        if (dateStillgelegtDatum.ZephirValue == null || dateStillgelegtDatum.ZephirValue.Date > dbConn.GetDate().Date)
                        {
                            if (MessageBox.Show("Maschine wieder aktivieren?", "Achtung", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                aktMaschine.MaschineStillgelegt = false;
                            else
                                throw new ApplicationException("Geben Sie bitte ein anderes Datum ein.");
                        }
                    }
                }

                // Validated before Kostenstelle is read, so text typed into the picker is resolved
                // first.
                this.ucKSTPicker.Validate();
                if (this.aktMaschine != null)
                {
                    this.aktMaschine.KST = this.ucKSTPicker.Kostenstelle;
                    // Created on demand so the cost assignments below also work for a machine that
                    // has no cost object yet.
                    if (this.aktMaschine.Kostenobjekt == null)
                        this.aktMaschine.Kostenobjekt = new PPS.Planung.Kostenobjekt();
                    // Each history entry is built from the stored value before the assignment
                    // below overwrites it, so these lines must stay ahead of the assignments. The
                    // mapping of tbKostenMinTS to KostenTPMasch and tbKostenMinTA to KostenTS must
                    // match MaskenLaden.
                    this.aktMaschine.History.AddEntry(new HistoryCheckEntry(this.aktMaschine.Kostenobjekt.KostenTPMasch, this.tbKostenMinTS.Value, "Kosten TS"));
                    this.aktMaschine.History.AddEntry(new HistoryCheckEntry(this.aktMaschine.Kostenobjekt.KostenTS, this.tbKostenMinTA.Value, "Kosten TA"));
                    this.aktMaschine.History.AddEntry(new HistoryCheckEntry(this.aktMaschine.Kostenobjekt.KostenFix, this.tbKostenFix.Value, "Fixe Kosten"));
                    this.aktMaschine.Kostenobjekt.KostenTPMasch = this.tbKostenMinTS.Value;
                    this.aktMaschine.Kostenobjekt.KostenTS = this.tbKostenMinTA.Value;
                    this.aktMaschine.Kostenobjekt.KostenFix = this.tbKostenFix.Value;
                    // Values are stored with their units; MaskenLaden sets them back through the
                    // same WertEinheit properties.
                    this.aktMaschine.LaufzeitTageProJahr = this.ucBenutzungZeitJahr.WertEinheit;
                    this.aktMaschine.RüstenStundenProTag = this.ucRüstzeitProTag.WertEinheit;
                    this.aktMaschine.BearbeitenStundenProTag = this.ucBearbeitungszeitProTag.WertEinheit;
                    this.aktMaschine.FlächenBedarfQm = this.ucFlächenbedarf.WertEinheit;
                    this.aktMaschine.StromRüsten = this.dtbStromverbrauchRüsten.Value;
                    this.aktMaschine.StromBearbeiten = this.dtbStromverbrauchBearbeiten.Value;
                    this.aktMaschine.SonstigeKostenStundeRüsten = this.dtbSonstkostenProStundeRüsten.Value;
                    this.aktMaschine.SonstigeKostenStundeBearbeiten = this.dtbSonstkostenProStundeBearbeiten.Value;
                    this.aktMaschine.SonstigeKostenJahr = this.dtbSonstKostenProJahr.Value;
                    this.aktMaschine.InstandhaltungKostenJahr = this.dtbInstandKostenProJahr.Value;
                    this.aktMaschine.AnlagenGut = this.ucAnlagegut.Anlagengut;
                    this.aktMaschine.StatusRessource = (RessourcenStatus)this.cobStatus.SelectedItem;
                    // Speichern has already checked that a Werkbereich is set, so the cast gets a
                    // chosen organisational unit.
                    this.aktMaschine.Werkbereich = (Werkbereich)this.ucWerkbereich.Organisationseinheit;
                    this.aktMaschine.ImageData = this.ucMaschinenbild.ImageData;
                    // Speichern calls Save only when this flag is set; it is set on every pass
                    // through this block, so a machine that reached this point is saved.
                    shichtWurdeGewaehlt = true;
                    if (aktMaschine.Wartungsdaten != null)
                    {
                        // Changes to maintenance values are logged into the machine's history
                        // before the values are written back.
                        ucMeldungen.LogHistory(aktMaschine.Wartungsdaten, aktMaschine.History);
                        ucMeldungen.SaveWartungValues(aktMaschine.Wartungsdaten);
                    }
                }
            }
        }

        /// <summary>
        /// Leert die Felder im Dialog, wenn keine Maschine ausgewählt ist.
        /// </summary>
        private void KeineMaschineAusgewählt()
        {
            // Leaves edit mode before the mask is cleared, so no edit state stays attached to the
            // previous record.
            BearbeitenVerlassen(true);
            // When pageflag is set the displayed fields are kept; otherwise every tab and both
            // order lists are emptied.
            if (!pageflag)
            {
                this.vlvZeiterfassung.Items.Clear();
                this.ucAuftragsverfolgung.LvAuftrag.Items.Clear();
                LeereMaskeLaden(tabPageStammdaten);
                LeereMaskeLaden(tabPagePlanung);
                LeereMaskeLaden(tabPageFaktura);
                LeereMaskeLaden(tabPageDokumente);
                LeereMaskeLaden(tabPageInfo);
            }

            this.bearbeiten = false;
            aktMaschine = null;

            this.ucAuftragsverfolgung.Ressource = null;
            // Called with a null machine, so the capacity overview drops the previous machine's
            // data.
            ucKapazitätsÜbersicht.InitKapazitätsÜbersicht(aktMaschine);
            UpdateButtons();
        }

        /// <summary>
        /// New-Event über ToolBar.
        /// </summary>
        /// <remarks>Basisbehandlung: siehe <see cref="IToolBarAktive.Neu">ZephirForm.Neu()</see></remarks>
        protected override void Neu()
        {
            // A call made while a new row is being inserted into the search list is ignored.
            if (inserting)
                return;
            // Unsaved changes to the current machine are handled first; a refusal cancels creating
            // a new one.
            if (Speicherabfrage())
            {
                if (buNeu.Enabled)
                {
                    BearbeitenVerlassen(true);

                    // Clears all tabs at once, so no value from the previous machine is carried
                    // into the new record.
                    LeereMaskeLaden(tabControl2);

                    Editiermodus(true);
                    // With bearbeiten set, MaskenLaden fills every tab, not only the visible one.
                    bearbeiten = true;
                    ucTyp.StrukturTyp = StrukturTyp.MaschinenTypen;
                    ucTyp.Protected = true;
                    tbNummer.Focus();

                    // Neues Objekt
                    aktMaschine = new Maschine();

                    // Listview mit Tag, ID, Text füllen
                    this.inserting = true;
                    // inserting is set around the insert so the search list's selection handler
                    // returns at once instead of loading a record by the new row's ID.
                    ListViewItem newItem = new ListViewItem();
                    // The row is keyed by the new object's ID; UpdateListView later finds it again
                    // through FindByTag after saving.
                    newItem = ucMaschine.ActiveListView.InsertNewItem(aktMaschine.ID);
                    newItem.SubItems[0].Text = aktMaschine.MaschinenNummer;
                    this.inserting = false;

                    // Switching tabs here does not reload the mask, because
                    // tabControl2_SelectedIndexChanged skips new records.
                    tabControl2.SelectedTab = tabPageStammdaten;
                    MaskenLaden();
                    UpdateButtons();
                    // The same fields are protected as in Bearbeiten: units, creation and change
                    // dates, and status cannot be edited.
                    ucBenutzungZeitJahr.ComboboxProtected = true;
                    ucBearbeitungszeitProTag.ComboboxProtected = true;
                    ucRüstzeitProTag.ComboboxProtected = true;
                    ucFlächenbedarf.ComboboxProtected = true;
                    this.dateAngelegtAm.Protected = true;
                    this.dateLetzteAenderung.Protected = true;
                    cobStatus.Protected = true;
                    // Binds the order tracking control to the new machine so its list shows that
                    // machine's state instead of the previous one's.
                    ucAuftragsverfolgung.Ressource = aktMaschine;
                    ucAuftragsverfolgung.Fill();
                }
            }
        }

        /// <summary>
        /// Edit-Event über ToolBar.
        /// </summary>
        /// <remarks>Basisbehandlung: siehe <see cref="IToolBarAktive.Bearbeiten">ZephirForm.Bearbeiten()</see></remarks>
        protected override void Bearbeiten()
        {
            // Nothing happens without a machine or when the record object already reports edit
            // mode.
            if (aktMaschine == null || aktMaschine.Editiermodus)
            {
                return;
            }

            try
            {
                // überprüfen ob datensatz bereits in der anderen maske bearbeitet wird
                if (aktMaschine.QueryEditmode())
                {
                    MaskenLaden();
                }

                // Set before MaskenLaden so that every tab is filled, not only the visible one.
                this.bearbeiten = true;

                // Maske in Bearbeitungsmodus setzen
                Editiermodus(true);
                this.MaskenLaden();
                // MaskenLaden turns edit mode off while it runs, so the messages control is made
                // editable again here with the restored flag.
                this.ucMeldungen.SetEditable(this.editiermodus);

                tbNummer.Focus();

                //Adding control protection for important fields
                this.ucTyp.Protected = true;
                this.dateAngelegtAm.Protected = true;
                this.dateLetzteAenderung.Protected = true;
                this.cobStatus.Protected = true;
                this.ucBenutzungZeitJahr.ComboboxProtected = true;
                this.ucBearbeitungszeitProTag.ComboboxProtected = true;
                this.ucRüstzeitProTag.ComboboxProtected = true;
                this.ucFlächenbedarf.ComboboxProtected = true;
                // Editing a retired machine is allowed; the user is warned and the focus goes to
                // the retirement date, where reactivation starts.
                if (aktMaschine.MaschineStillgelegt)
                {
                    MessageBox.Show(Sprachtools.Translate("Bitte beachten Sie, dass die Maschine bereits stillgelegt wurde."), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    dateStillgelegtDatum.Focus();
                }
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }

            // Runs after a failure too, so the buttons match whatever edit state was reached.
            UpdateButtons();
        }

        /// <summary>
        /// Save-Event über ToolBar.
        /// </summary>
        /// <remarks>Basisbehandlung: siehe <see cref="IToolBarAktive.Speichern">ZephirForm.Speichern()</see></remarks>
        protected override bool Speichern()
        {
            // buSpeichern is enabled only for a new or changed machine, so an unchanged record is
            // not saved again.
            if (ValidateAllControls(tabControl2)
                && buSpeichern.Enabled)
            {
                try
                {
                    // A Werkbereich is required; without one the save stops before any value is
                    // copied into the object.
                    if (ucWerkbereich.Organisationseinheit == null)
                    {
                        ZephirEvents.Notification(Sprachtools.Translate("Bitte Werkbereich auswählen!"));
                        return false;
                    }

                    // May throw ApplicationException, for example when reactivation is declined;
                    // the catch below then returns false.
                    DatenAusDialog();

                    if (aktMaschine != null)
                    {

                        // The multilingual long text is saved first, so it is stored even if the
                        // machine's save later fails.
                        if (tabSprachenLangtext != null) { tabSprachenLangtext.Speichern(); }
                        if (shichtWurdeGewaehlt)
                        {
                            aktMaschine.Save();
                        }
                        else
                        {
                            return false;
                        }

                        // Datensatz in Liste aktualisieren
                        this.UpdateButtons();
                        this.UpdateListView();
                    }
                }
                catch (ApplicationException ex)
                {
                    // Database and validation errors from Save arrive here as ApplicationException
                    // and are shown to the user instead of being thrown on.
                    ZephirEvents.Notification(ex);
                    return false;
                }

                // Returns true after a successful save, and also when no machine was loaded.
                return true;
            }
            else
            {
                // Failed validation leaves edit mode on; only the buttons are refreshed.
                UpdateButtons();
                return false;
            }
        }

        /// <summary>
        /// Cancel-Event über ToolBar.
        /// </summary>
        /// <remarks>Basisbehandlung: siehe <see cref="IToolBarAktive.Verwerfen">ZephirForm.Verwerfen()</see></remarks>
        protected override void Verwerfen()
        {
            // Nur wenn im Editiermodus
            if (editiermodus && buVerwerfen.Enabled && aktMaschine.Modified)
            {
                // Datensatz verwerfen
                aktMaschine.Reject();
                // Reject restores the object's values; edit mode is then left before the list is
                // checked.
                Editiermodus(false);
                // Eintrag in Liste löschen, wenn Datensatz gelöscht wurde
                // Das ist schwierig - was ist, wenn der Datensatz in anderen Masken oder in einer anderen Instanz des Moduls bearbeitet wird?
                if (aktMaschine.Deleted)
                {
                    // If the record is marked Deleted after Reject, its row is removed from the
                    // search list by ID.
                    ucMaschine.ActiveListView.DeleteItem(aktMaschine.ID);
                }
            }
            else
            {
                // Without changes there is nothing to reject; only edit mode is left.
                Editiermodus(false);
            }

            // Clearing bearbeiten before MaskenLaden means only the visible tab is refilled from
            // the restored object.
            this.bearbeiten = false;
            UpdateButtons();
            this.MaskenLaden();
        }

        /// <summary>
        /// Delete-Event über ToolBar.
        /// </summary>
        /// <remarks>Basisbehandlung: siehe <see cref="IToolBarAktive.Löschen">ZephirForm.Löschen()</see></remarks>
        protected override void Löschen()
        {
            // Filled only in the shift model branch below.
            int schichtModellHistoryID = 0;

            // Nur wenn nicht im Editiermodus ist
            if (!editiermodus && buLöschen.Enabled && aktMaschine != null && aktMaschine.MaschineStillgelegt)
            {
                // Hinweis, dass Datensatz gelöcht wird
                DialogResult dbGeklickt =
                    MessageBox.Show(this, Sprachtools.Translate("Diese Maschine wirklich löschen?"),
                    Sprachtools.Translate("Achtung"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                // Only an explicit Yes deletes; No returns at once and skips the shift model check
                // and the button update.
                if (dbGeklickt == DialogResult.Yes)
                {
                    try
                    {
                        // The long text is attached to the tab control first so it can still be
                        // deleted after the machine itself.
                        tabSprachenLangtext.MehrsprachenText = aktMaschine.LangBeschreibung;
                        aktMaschine.Delete();
                        ucMaschine.ActiveListView.DeleteItem(aktMaschine.ID);
                        // The long text is deleted after the machine and after its list row is
                        // removed.
                        if (tabSprachenLangtext.MehrsprachenText != null)
                            tabSprachenLangtext.MehrsprachenText.Delete();
                    }
                    catch (ApplicationException ex)
                    {
                        ZephirEvents.Notification(ex);
                    }
                }
                else
                {
                    // The button update at the end is skipped on this path.
                    return;
                }
            }

            else if (MessageBox.Show(Sprachtools.Translate("Diese Maschine wirklich stilllegen?"), Sprachtools.Translate("Achtung"),
                 MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // A missing retirement date is set to the database date before the machine is
                // retired, so a retired machine has a date.
                if (dateStillgelegtDatum.ZephirValue == null)
                {
                    aktMaschine.DatumStillegung = new ZephirDate(dbConn.GetDate().Date);
                }
                // After retiring, the machine is removed from the search list like a deleted one.
                aktMaschine.MaschineStillegen();
                aktMaschine.MaschineStillgelegt = true;
                ucMaschine.ActiveListView.DeleteItem(aktMaschine.ID);
            }

            // A shift model row is deleted only in edit mode with the shift list focused and a row
            // whose Tag holds a SchichtModellHistorySet.
            if (editiermodus && buLöschen.Enabled && lvSchichtModell.Focused && lvSchichtModell.SelectedItems[0].Tag != null)
            {
                // Hinweis, dass Datensatz gelöcht wird
                DialogResult dbGeklickt =
                    MessageBox.Show(this, Sprachtools.Translate("Dieses Schichtmodell wirklich löschen?"),
                    Sprachtools.Translate("Achtung"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                if (dbGeklickt == DialogResult.Yes)
                {
                    // The row's Tag gives the history entry ID; after deleting it the list is
                    // rebuilt so the numbering stays continuous.
                    schichtModellHistoryID = ((Betriebskalender.SchichtModell.SchichtModellHistorySet)lvSchichtModell.SelectedItems[0].Tag).SchichtModellHistorySetID;
                    aktMaschine.SchichtModellLoeschen(schichtModellHistoryID);
                    LadenSchichtModell();
                }
            }

            UpdateButtons();
        }

        /// <summary>
        /// Print-Event über ToolBar.
        /// </summary>
        /// <remarks>Basisbehandlung: siehe <see cref="IToolBarAktive.Drucken">ZephirForm.Drucken()</see></remarks>

        protected override void Drucken()
        {
            // Builds the monthly capacity report for the current machine and the date shown in the
            // capacity overview; any exception is shown as a notification.
            try
            {
                Kapazitätressourcenauslastung Ressources = new Kapazitätressourcenauslastung();
                Ressources.InitKapazitätMonatauslastung(aktMaschine, ucKapazitätsÜbersicht.GetDate, true);
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Gettereigenschaft für die aktuelle Datensatz.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            // Lets the base form work with the current machine through IDatensatz.
            get
            {
                return this.aktMaschine;
            }
        }

        /// <summary>
        /// Gives the machine chosen in this form to the code that opened it, for example after a
        /// search; it is null when none is selected.
        /// </summary>
        public Maschine GewaehlteMaschine
        {
            get
            {
                return this.aktMaschine;
            }
        }

        /// <summary>
        /// Gives access to the search panel from outside the form.
        /// </summary>
        public MaschinenSuchPanel SPanel
        {
            get
            {
                return this.ucMaschine;
            }
        }

        /// <summary>
        /// Format string from the quantity decimals setting, for example 3 gives "N3".
        /// </summary>
        private string anzahlNachkomma
        {
            get
            {
                return "N" + Convert.ToString(aktEinrichtung.MengenAngabenNKS_PPS).ToString();
            }
        }
        /// <summary>
        /// The installation settings are loaded on first access and then reused, so the many reads
        /// in InitForm cause only one lookup.
        /// </summary>
        private ZephirEinrichtung aktEinrichtung
        {
            get
            {
                if (this.einrichtung == null)
                    return this.einrichtung = ZephirEinrichtung.GetEinrichtung();
                return this.einrichtung;
            }
        }

        /// <summary>
        /// True when no machine is loaded or when no inspection message exists from now on; the
        /// start uses the local clock and the end is open.
        /// </summary>
        private bool ShowInspektionsHinweis
        {
            get
            {
                if (aktMaschine != null)
                {
                    ZephirDate beginn = new ZephirDate(DateTime.Now);
                    ZephirDate ende = null;
                    // A null end means the search has no upper bound from the current time on.
                    var meldungen = Meldung.GetMeldungen(MeldungsTyp.Inspektion, beginn, ende, aktMaschine.RessourcenHeaderID);
                    if (meldungen.Count > 0)
                    {
                        return false;
                    }
                    return true;
                }
                else
                    return true;
            }
        }

        /// <summary>
        /// Same check as ShowInspektionsHinweis, for maintenance messages.
        /// </summary>
        private bool ShowWartungsHinweis
        {
            get
            {
                if (aktMaschine != null)
                {
                    ZephirDate beginn = new ZephirDate(DateTime.Now);
                    ZephirDate ende = null;
                    var meldungen = Meldung.GetMeldungen(MeldungsTyp.Wartung, beginn, ende, aktMaschine.RessourcenHeaderID);
                    if (meldungen.Count > 0)
                    {
                        return false;
                    }
                    return true;
                }
                else
                    return true;
            }
        }

        /// <summary>
        /// Called by the message tab after a message changed: the status is worked out again from the messages.
        /// </summary>
        public void StatusAnzeigeAktualisieren()
        {
            // Without a machine there is no status to show.
            if (aktMaschine == null)
                return;
            // The cached list is cleared before StatusRessource is read; the opposite order would
            // show the old status.
            aktMaschine.AlleMeldungen = null;
            cobStatus.SelectedItem = aktMaschine.StatusRessource;
        }

        /// <summary>
        /// Deleting a shift model needs edit mode and a selected row that carries a
        /// SchichtModellHistorySet.
        /// </summary>
        private void lvSchichtModell_GotFocus(object sender, EventArgs e)
        {
            if (lvSchichtModell.SelectedItems.Count > 0 && editiermodus && lvSchichtModell.SelectedItems[0].Tag != null)
                buLöschen.Enabled = true;
            else
                buLöschen.Enabled = false;
        }

        /// <summary>
        /// Same rule as on focus, applied whenever the selection changes.
        /// </summary>
        private void lvSchichtModell_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvSchichtModell.SelectedItems.Count > 0 && editiermodus && lvSchichtModell.SelectedItems[0].Tag != null)
                buLöschen.Enabled = true;
            else
                buLöschen.Enabled = false;
        }

        /// <summary>
        /// Keeps the order tracking control at half the tab control's height plus 24 pixels, for
        /// example 521 / 2 = 260 with integer division, plus 24 = 284.
        /// </summary>
        private void tabControl2_Resize(object sender, System.EventArgs e)
        {
            this.tabControl2.SuspendLayout();
            this.ucAuftragsverfolgung.Size = new System.Drawing.Size(this.ucAuftragsverfolgung.Size.Width, this.tabControl2.Size.Height / 2 + 24);
            this.tabControl2.ResumeLayout();
        }

        /// <summary>
        /// Lädt bei Rückgabe von ID-Maschine alle Daten des Datensatzes über die DB-Klasse
        /// </summary>
        /// <param name="id">Zu ladende ID</param>

        private void MaschineLaden(int id)
        {
            // Replaces aktMaschine with the machine loaded from the database for the given ID.
            try
            {
                // Maske ist möglicherweise im Bearbeitungsmodus
                BearbeitenVerlassen(false);

                // If loading throws, aktMaschine keeps the previously loaded object and edit mode
                // is switched off in the catch.
                aktMaschine = new Maschine(id);
                IntervallHinweis();
                // When pageflag is set the loaded record goes straight into edit mode; the flag is
                // reset below in every case.
                if (pageflag)
                {
                    aktMaschine.QueryEditmode();
                }
            }
            catch (ApplicationException ex)
            {
                Editiermodus(false);
                ZephirEvents.Notification(ex);
            }
            pageflag = false;
        }


        /// <summary>
        /// Copying from the base toolbar logic goes the same way as the custom copy button.
        /// </summary>
        protected override void Kopieren()
        {
            MaschineKopieren();
        }

        /// <summary>
        /// Prüft, ob der betätigte Button der benutzerdefinierte (Meldungen) ist.
        /// Wenn ja, wird ein zusätzliche Meldung in Ausgabedatei und Datenbank geschrieben.
        /// </summary>
        /// <param name="e">Event Argument</param>
        protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
        {
            // The form's own buttons are handled here and return without calling the base; all
            // other buttons go to the base handling.
            if (e.Button == buMaschMeldung)
            {
                // Opens edit mode first; the message entry starts only if the messages control was
                // initialised, which MaskenLaden does on the Info tab or while bearbeiten is set.
                Bearbeiten();
                if (ucMeldungen.IsInited)
                    ucMeldungen.MeldungEingeben();
                return;
            }
            else if (e.Button == buMSSR)
            {
                Maschinenstundensatzrechnung();
                return;
            }
            else if (e.Button == buKopieren)
            {
                MaschineKopieren();
                return;
            }
            else if (e.Button == buLöschen)// Vor dem Löschen ein in der Zukunft liegendes Stilllegungsdatum auf das aktuelle Datum setzen.
            {
                // UpdateButtons enables buLöschen only with a machine loaded, so aktMaschine is
                // set here when the button was clickable.
                if (aktMaschine.DatumStillegung != null)
                {
                    if (aktMaschine.DatumStillegung.Date > dbConn.GetDate().Date)
                        aktMaschine.DatumStillegung = new ZephirDate(dbConn.GetDate().Date);
                }
                this.Löschen();
                return;
            }
            // New, edit, save, discard and the other standard buttons go through the base
            // handling.
            base.OnToolbarButtonClick(e);
        }

        /// <summary>
        /// Shows the change history of the current machine; the using block disposes the dialog
        /// after it closes.
        /// </summary>
        protected override void ÄnderungsHistorie()
        {
            if (aktMaschine != null)
            {
                using (PPS.Planung.Technologien.Logging.PPSHistoryAnzeigeDialog dialog = new PPS.Planung.Technologien.Logging.PPSHistoryAnzeigeDialog(PPS.Planung.Technologien.Logging.HistoryTables.Maschine, aktMaschine.ID, aktMaschine.MaschinenNummer))
                {
                    dialog.ShowDialog(ZephirBaseForm.MainWindow);
                }
            }
        }

        /// <summary>
        /// Shows the change overview for all machines, independent of the current selection.
        /// </summary>
        protected override void ÄnderungsÜbersicht()
        {
            using (WindowsControlLibrary.Logging.PPSÄnderungsübersichtFormular ä = new WindowsControlLibrary.Logging.PPSÄnderungsübersichtFormular(WindowsControlLibrary.Logging.HistoryTables.Maschine))
            {
                ä.ShowDialog(ZephirBaseForm.MainWindow);
            }
        }

        /// <summary>
        /// Öffnet die Maschinenkostensatzrechnung und übernimmt die Ergebnisse in die Maschine.
        /// </summary>
        private void Maschinenstundensatzrechnung()
        {
            // Unsaved changes must be saved first; SpeicherabfrageOhneVerwerfen offers only
            // saving, not discarding.
            if (!aktMaschine.Modified || SpeicherabfrageOhneVerwerfen())
            {
                PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung.MaschinenstundensatzrechnungDaten mss = new PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung.MaschinenstundensatzrechnungDaten(aktMaschine);
                // Prüfen checks the machine's data with this form as owner for any messages; false
                // stops before the calculation form opens.
                if (mss.Prüfen(this))
                {
                    PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung.MaschinenstundensatzrechnungFormular mssrFormular = new PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung.MaschinenstundensatzrechnungFormular(mss);
                    if (mssrFormular.ShowDialog() == DialogResult.OK)
                    {
                        // On OK the set-up (TA) and processing (TS) rates are always taken over;
                        // the other results only when the user chose to take them over.
                        tbKostenMinTA.Value = mssrFormular.Werte.Ta;
                        tbKostenMinTS.Value = mssrFormular.Werte.Ts;
                        // These values go into the object and into the Faktura controls, so a
                        // later DatenAusDialog writes the control values back again.
                        if (mssrFormular.WerteÜbernehmen)
                        {
                            aktMaschine.NutzungsdauerKalkulatorisch = mssrFormular.Werte.NutzungsdauerKalkulatorisch;
                            aktMaschine.NutzungsdauerBilanziell = mssrFormular.Werte.NutzungsdauerBilanziell;
                            aktMaschine.Anschaffungsjahr = mssrFormular.Werte.Anschaffungsjahr;
                            aktMaschine.Anschaffungskosten = mssrFormular.Werte.Anschaffungskosten;
                            aktMaschine.Wiederbeschaffungskosten = mssrFormular.Werte.Wiederbeschaffungskosten;
                            aktMaschine.Schrottwert = mssrFormular.Werte.Schrottwert;
                            aktMaschine.Zinssatz = mssrFormular.Werte.Zinssatz;
                            ucBenutzungZeitJahr.Wert = mssrFormular.Werte.Laufzeit;
                            ucRüstzeitProTag.Wert = mssrFormular.Werte.Rüstzeit;
                            ucBearbeitungszeitProTag.Wert = mssrFormular.Werte.Bearbeitungszeit;
                            dtbInstandKostenProJahr.Value = mssrFormular.Werte.InstandhaltungskostenProJahr;
                            ucFlächenbedarf.Wert = mssrFormular.Werte.Flächenbedarf;
                            dtbSonstKostenProJahr.Value = mssrFormular.Werte.SonstigeKostenProJahr;
                            dtbStromverbrauchRüsten.Value = mssrFormular.Werte.StromverbrauchRüsten;
                            dtbStromverbrauchBearbeiten.Value = mssrFormular.Werte.StromverbrauchBearbeiten;
                            dtbSonstkostenProStundeRüsten.Value = mssrFormular.Werte.SonstigeKostenProStundeRüsten;
                            dtbSonstkostenProStundeBearbeiten.Value = mssrFormular.Werte.SonstigeKostenProStundeBearbeiten;
                        }
                        // The values were written directly into controls and object fields, so the
                        // record is flagged as changed here.
                        DatensatzWurdeVerändert();
                    }
                }
            }
        }

        /// <summary>
        /// Sets which toolbar buttons are enabled from the current machine, edit mode and the
        /// search list selection.
        /// </summary>
        protected override void UpdateButtons()
        {
            //hier wird je nachdem ob aktMaschine.Modified true oder false ist bzw. ob aktMaschine.IsNew true oder false ist der enabled-Status von verwerfen und speichern entsprechend gesetzt.
            bool bl = (aktMaschine != null && (aktMaschine.Modified || aktMaschine.IsNew));
            // Discard and save need a new or changed machine.
            buVerwerfen.Enabled = bl;
            buSpeichern.Enabled = bl;
            buBearbeiten.Enabled = (aktMaschine != null && !editiermodus);
            // Meldungen starts Bearbeiten, so it needs the edit right (and the licence) as Bearbeiten does.
            buMaschMeldung.Enabled = (!(aktMaschine == null)) && HatRecht(RoleAccess.Edit);
            // The cost rate calculation writes into the mask, so it is offered only in edit mode.
            buMSSR.Enabled = aktMaschine != null && editiermodus;
            // With a search row selected, delete needs a saved machine outside edit mode. Without
            // a selection, new is the only record button enabled.
            if (ucMaschine.ActiveListView.SelectedItems.Count > 0)
            {
                buLöschen.Enabled = aktMaschine != null && !aktMaschine.IsNew && !editiermodus;
                buBearbeiten.Enabled = (aktMaschine != null && !editiermodus);
                // With a row selected, new is enabled only when a machine is loaded.
                buNeu.Enabled = (!(aktMaschine == null));
                buKopieren.Enabled = aktMaschine != null && !editiermodus;
            }
            else
            {
                buBearbeiten.Enabled = false;
                buLöschen.Enabled = false;
                buNeu.Enabled = true;
                buKopieren.Enabled = false;
            }
            //Datensatzunabhängige Buttons aktualisieren
            PrepareButtons(suche);
        }

        /// <summary>
        /// Aktualisiert die Daten im Dialog
        /// </summary>
        protected override void MaskenLaden()
        {
            //Bearbeitungsmodus zwischenspeichern und deaktivieren, um korrekte Funktion der nachfolgenden
            //Methoden zu gewährleisten.
            bool bEditiermodus = editiermodus;

            // The flag is cleared so that filling the controls is not taken as user editing; it is
            // restored at the end.
            editiermodus = false;

            // Without a machine only the filter controls below are unprotected.
            if (aktMaschine != null)
            {
                // Status muss von Hand gesetzt werden
                if (cobStatus.SelectedItem == null && tabControl2.SelectedTab != tabPageStammdaten && !bearbeiten)
                {
                    // The status is set when the picker is empty and another tab is shown, so it
                    // is filled even before the Stammdaten tab is opened.
                    cobStatus.SelectedItem = aktMaschine.StatusRessource;
                    UpdateButtons();
                }
                // Each tab block runs only for the visible tab or when bearbeiten is set, so
                // browsing loads just what is shown.
                if (tabControl2.SelectedTab == tabPageStammdaten || bearbeiten)
                {
                    tbBezeichnung.Text = aktMaschine.Bezeichnung;
                    tbNummer.Text = aktMaschine.MaschinenNummer;
                    tbMatchCode.Text = aktMaschine.MatchCode;
                    this.dateAngelegtAm.Value = aktMaschine.AngelegtAm;
                    this.dateStillgelegtDatum.ZephirValue = aktMaschine.DatumStillegung;
                    this.dateLetzteAenderung.ZephirValue = aktMaschine.LetzteÄnderung;
                    rtbBeschreibung.Rtf = aktMaschine.BeschreibungRTF;
                    tbSerNum.Text = aktMaschine.SerienNummer;
                    rtbBeschreibungHistory.Rtf = aktMaschine.BeschreibungHistoryRTF;
                    cobStatus.SelectedItem = aktMaschine.StatusRessource;
                    ucWerkbereich.Organisationseinheit = aktMaschine.Werkbereich;
                    ucMaschinenbild.ImageData = aktMaschine.ImageData;
                    if (this.aktMaschine.Typ != null)
                        this.ucTyp.StrukturenID = this.aktMaschine.Typ.Root; // nur die ID setzen, da die Zuweisung der Struktur immer einen neuen Eintrag versucht
                    if (this.aktMaschine.UnterTyp != null)
                        this.ucUnterTyp.StrukturenID = this.aktMaschine.UnterTyp.StrukturID;
                    // Called inside this block because setting cobStatus and the pickers may
                    // change the record's Modified state.
                    UpdateButtons();
                }
                // Mirrors DatenAusDialog: KostenTPMasch goes to tbKostenMinTS and KostenTS to
                // tbKostenMinTA.
                if (tabControl2.SelectedTab == tabPageFaktura || bearbeiten)
                {
                    this.ucKSTPicker.Kostenstelle = this.aktMaschine.KST;
                    tbKostenMinTS.Value = this.aktMaschine.Kostenobjekt.KostenTPMasch;
                    tbKostenMinTA.Value = this.aktMaschine.Kostenobjekt.KostenTS;
                    tbKostenFix.Value = this.aktMaschine.Kostenobjekt.KostenFix;
                    this.ucBenutzungZeitJahr.WertEinheit = this.aktMaschine.LaufzeitTageProJahr;
                    this.ucRüstzeitProTag.WertEinheit = this.aktMaschine.RüstenStundenProTag;
                    this.ucBearbeitungszeitProTag.WertEinheit = this.aktMaschine.BearbeitenStundenProTag;
                    this.ucFlächenbedarf.WertEinheit = this.aktMaschine.FlächenBedarfQm;
                    this.dtbStromverbrauchRüsten.Value = this.aktMaschine.StromRüsten;
                    this.dtbStromverbrauchBearbeiten.Value = this.aktMaschine.StromBearbeiten;
                    dtbSonstkostenProStundeRüsten.Value = this.aktMaschine.SonstigeKostenStundeRüsten;
                    dtbSonstkostenProStundeBearbeiten.Value = this.aktMaschine.SonstigeKostenStundeBearbeiten;
                    this.dtbSonstKostenProJahr.Value = this.aktMaschine.SonstigeKostenJahr;
                    this.dtbInstandKostenProJahr.Value = this.aktMaschine.InstandhaltungKostenJahr;
                    ucAnlagegut.Anlagengut = this.aktMaschine.AnlagenGut;
                }
                // The messages control is initialised only for machines with maintenance data;
                // otherwise ucMeldungen.IsInited may stay false.
                if (tabControl2.SelectedTab == tabPageInfo || bearbeiten)
                {
                    if (aktMaschine.Wartungsdaten != null)
                    {
                        ucMeldungen.Init(aktMaschine);
                        // editiermodus was cleared at the top of this method, so the control is
                        // read-only here; Bearbeiten calls SetEditable again afterwards.
                        ucMeldungen.SetEditable(this.editiermodus);
                    }
                }
                if (tabControl2.SelectedTab == tabPagePlanung || bearbeiten)
                {
                    LadenSchichtModell();
                }
                // && binds tighter than ||, so this reads (!isLoadAufträge && Aufträge tab) ||
                // bearbeiten: browsing loads the orders once per machine, editing reloads them on
                // every call.
                if (!isLoadAufträge && tabControl2.SelectedTab == tabPageAuftraege || bearbeiten)
                {
                    this.ucAuftragsverfolgung.Fill();
                    ZeiterfassungBerechnen();
                    // Stays set until another machine is selected in the search list.
                    isLoadAufträge = true;
                }
                if (tabControl2.SelectedTab == tabPageDokumente || bearbeiten)
                {
                    InitDokumente();
                    // The long text is attached again after InitDokumente, which already did the
                    // same.
                    tabSprachenLangtext.MehrsprachenText = aktMaschine.LangBeschreibung;
                }

                // Printing uses the capacity overview, so it is enabled only where that overview
                // was loaded.
                if (tabControl2.SelectedTab == tabPagePlanung || bearbeiten)
                {
                    this.buDrucken.Enabled = true;
                    // The temporary resource is cleared before Init so the overview is built for
                    // aktMaschine.
                    ucKapazitätsÜbersicht.tmpIressource = null;
                    ucKapazitätsÜbersicht.InitKapazitätsÜbersicht(aktMaschine);
                }
                else
                {
                    this.buDrucken.Enabled = false;
                }
            }
            // The Aufträge filters stay usable even when the mask is read-only, because they only
            // change what is displayed.
            this.cbZeitArchAusblenden.Protected = false;
            this.cbZeitNurEingesteuerte.Protected = false;
            this.cbZeitNurLaufend.Protected = false;
            this.cbZeitNurBearb.Protected = false;
            this.cbZeitNurRüst.Protected = false;
            this.ucZeitVon.Protected = false;
            this.ucZeitBis.Protected = false;
            this.vlvZeiterfassung.Protected = false;
            //Bearbeitungsmodus wieder herstellen.Wenn nach true gesetzt -> Bearbeitungsmodus. Sonst nicht.
            editiermodus = bEditiermodus;
        }
        /// <summary>
        /// Binds the document control to the machine's resource header ID and machine number under
        /// the configured PPS resource path.
        /// </summary>
        private void InitDokumente()
        {
            tabSprachenLangtext.MehrsprachenText = aktMaschine.LangBeschreibung;
            WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad docPfad = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad(user);
            docControl.Activate(aktMaschine.RessourcenHeaderID, aktMaschine.Nummer.ToString(), docPfad.PPS_Ressourcen, 1);
        }

        /// <summary>
        /// Liest das Schichtmodell aus der DB aus und listet es in der Oberfläche auf.
        /// </summary>
        private void LadenSchichtModell()
        {
            // Rebuilds the shift model list from scratch; Löschen, ItemHinzufügen and
            // ItemBearbeiten call this after each change.
            lvSchichtModell.Empty();

            DatabaseLibrary.ZephirDataTable dt = aktMaschine.DataTablelvSchichtModell();
            // Position numbers start at 1 and follow the order of the rows the query returns.
            int i = 1;
            foreach (DatabaseLibrary.ZephirDataRow dr in dt)
            {
                // The row is created with one empty sub item per column, so the column-index
                // assignments below do not go out of range.
                System.Windows.Forms.ListViewItem lvi = new ListViewItem(new string[lvSchichtModell.Columns.Count]);
                Betriebskalender.SchichtModell.SchichtModellHistorySet tmpSchichtModellHistorySet = new Betriebskalender.SchichtModell.SchichtModellHistorySet();
                Betriebskalender.SchichtModell.SchichtModell tmpschichtModell = new Betriebskalender.SchichtModell.SchichtModell(true);
                tmpschichtModell.Nummer = dr.GetInt32("AModellNummer").ToString();
                // Model number "0" shows the translated standard name; any other model's
                // description is read through ZJson for the user's ISO639_2B language code.
                tmpschichtModell.Bezeichnung = tmpschichtModell.Nummer == "0" ? Sprachtools.Translate("Standardschichtmodell") : new DatabaseLibrary.JSON.ZJson(User.Current.ISO639_2B, dr.GetString("aBezeichnung")).GetString();
                tmpschichtModell.ID = dr.GetInt32("SchichtModellID");
                tmpSchichtModellHistorySet.SchichtModellHistorySetID = dr.GetInt32("SchichtModellHistorySetID");
                // The machine's set ID is stored with the entry.
                tmpSchichtModellHistorySet.SchichtModellSetID = aktMaschine.SchichtModellSetID;
                tmpSchichtModellHistorySet.Eintrittsdatum = dr.GetZephirDate("Eintrittsdatum");
                tmpSchichtModellHistorySet.Austrittsdatum = dr.GetZephirDate("Austrittsdatum");
                tmpSchichtModellHistorySet.Anfangsschicht = dr.GetString("Anfangsschicht");
                tmpSchichtModellHistorySet.AktSchichtModell = tmpschichtModell;

                // The Tag is what Löschen, lvSchichtModell_ItemBearbeiten and the delete button
                // checks read back.
                lvi.Tag = tmpSchichtModellHistorySet;

                lvi.SubItems[chPos.Index].Text = i.ToString();
                lvi.SubItems[chName.Index].Text = tmpschichtModell.Bezeichnung;
                lvi.SubItems[chDVon.Index].Text = dr.GetZephirDate("Eintrittsdatum").Date.ToShortDateString();
                // Without an exit date the "bis Datum" column stays empty, meaning the model
                // applies with no end date.
                if (dr.GetZephirDate("Austrittsdatum") != null)
                    lvi.SubItems[chDBis.Index].Text = Sprachtools.Translate("{0}", dr.GetZephirDate("Austrittsdatum").Date.ToShortDateString());
                lvi.SubItems[chSchichtmodellNr.Index].Text = dr.GetString("AModellNummer");
                lvi.SubItems[chAnfangsschicht.Index].Text = dr.GetString("Anfangsschicht");
                lvSchichtModell.Items.Add(lvi);
                i++;
            }
        }

        /// <summary>
        /// Aktualisiert das Listenview der Maschinen-Basisklasse
        /// </summary>
        private void UpdateListView()
        {
            // inserting suppresses the selection handler while the panel updates the row, so the
            // record is not reloaded from the database.
            this.inserting = true;
            System.Windows.Forms.ListViewItem lvi = ucMaschine.ActiveListView.FindByTag(aktMaschine.ID);
            // A machine without a row in the list, such as one not returned by the current search,
            // is not added.
            if (lvi != null)
            {
                ucMaschine.UpdateListView(lvi, aktMaschine);
            }
            this.inserting = false;
        }

        /// <summary>
        /// Reloads on tab change only for a saved, unchanged machine outside bearbeiten; in the
        /// other cases all tabs are already filled or reloading would overwrite input.
        /// </summary>
        private void tabControl2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (aktMaschine != null && !aktMaschine.IsNew && !aktMaschine.Modified && !bearbeiten)
                this.MaskenLaden();
        }

        /// <summary>
        /// Adds a shift model assignment through a dialog and saves it to the database at once, not
        /// with the machine's Save.
        /// </summary>
        private void lvSchichtModell_ItemHinzufügen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
        {
            // Runs in edit mode or when editing is allowed; it returns only when neither holds.
            if (!editiermodus && !buBearbeiten.Enabled) return;
            PPS.Ressourcen.Maschinen.SchichtModellZuordnungDialog dlg = new PPS.Ressourcen.Maschinen.SchichtModellZuordnungDialog(aktMaschine.ID);

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Betriebskalender.SchichtModell.SchichtModellHistorySet mSchichtModellHistorySet = dlg.GewaehlteSchichtModellHistorySet;
                // A dialog that returns OK without a chosen entry changes nothing.
                if (mSchichtModellHistorySet != null)
                {
                    mSchichtModellHistorySet.SchichtModellHistorySetSave(aktMaschine.SchichtModellSetID);
                    LadenSchichtModell();
                }
            }
        }

        /// <summary>
        /// Deletion goes through Löschen, which deletes a shift model only in edit mode with the
        /// list focused.
        /// </summary>
        private void lvSchichtModell_ItemLöschen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
        {
            if (!editiermodus && !HatRecht(RoleAccess.Delete)) return;
            Löschen();
        }

        /// <summary>
        /// Editing a shift model row works only in edit mode and, like adding, is written to the
        /// database at once.
        /// </summary>
        private void lvSchichtModell_ItemBearbeiten(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
        {
            int schichtModellHistoryID = 0;
            if (editiermodus)
            {
                Betriebskalender.SchichtModell.SchichtModellHistorySet m = (Betriebskalender.SchichtModell.SchichtModellHistorySet)lvSchichtModell.Items[lvSchichtModell.SelectedIndices[0]].Tag;
                schichtModellHistoryID = m.SchichtModellHistorySetID;
                PPS.Ressourcen.Maschinen.SchichtModellZuordnungDialog dlg = new PPS.Ressourcen.Maschinen.SchichtModellZuordnungDialog(m, aktMaschine.ID);

                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Betriebskalender.SchichtModell.SchichtModellHistorySet mTmp = dlg.GewaehlteSchichtModellHistorySet;
                    // The dialog's entry gets the old row's ID, so the update changes the existing
                    // history entry instead of adding a new one.
                    mTmp.SchichtModellHistorySetID = schichtModellHistoryID;
                    mTmp.SchichtModellHistorySetUpdate();
                    LadenSchichtModell();
                }
            }
        }

        /// <summary>
        /// Kopiert die Maschine
        /// </summary>
        private void MaschineKopieren()
        {
            // The user is asked before anything happens; any answer other than Yes cancels.
            if (MessageBox.Show(Sprachtools.Translate("Wollen Sie die aktuelle Maschine kopieren?"), Sprachtools.Translate("Kopieren"), MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            if (this.aktMaschine != null)
            {
                try
                {
                    // A new, unsaved machine in edit mode is saved first; copying stops if saving
                    // or the follow-up save query fails.
                    if (this.aktMaschine.Editiermodus && this.aktMaschine.IsNew == true)
                    {
                        if (!(Speichern()))
                            return;
                        if (!(Speicherabfrage()))
                            return;
                    }
                    // The source leaves edit mode before Neu replaces aktMaschine with a new
                    // machine, which then receives the copied values.
                    aktMaschine.LeaveEditmode();
                    Maschine source = aktMaschine;
                    Neu();
                    source.Copy(this.aktMaschine);
                    // The copy's long text is attached so the Dokumente tab shows the copied text.
                    tabSprachenLangtext.MehrsprachenText = this.aktMaschine.LangBeschreibung;
                    MaskenLaden();
                    UpdateButtons();
                    this.tbNummer.Focus();

                    // isLoading is set around the row update so handlers that check it do nothing
                    // meanwhile.
                    this.isLoading = true;
                    ListViewItem item = new ListViewItem(new string[ucMaschine.ActiveListView.Columns.Count]);
                    ucMaschine.UpdateListView(item, aktMaschine);
                    this.isLoading = false;
                }
                catch (Exception ex)
                {
                    ZephirEvents.Notification(ex);
                }
            }
        }
        private void IntervallHinweis()
        {
        }
        /// <summary>
        /// Builds the query for the Aufträge list from the filters and date range and hands it to
        /// the virtual list.
        /// </summary>
        private void ZeiterfassungBerechnen()
        {
            try
            {
                // The finally block closes the progress dialog on every path, including the early
                // returns.
                ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("lade Auftragsdaten..."));

                // Cleared first so no total from a previous machine or filter stays visible.
                lbZeitSummiert.Text = "";

                if (aktMaschine == null)
                    return;

                string btTmp, pAzArt;
                // btTmp filters the booking table by running flags and booked seconds, pAzArt
                // filters the status table by status ID; with neither Rüst nor Bearb checked both
                // kinds are combined with OR.
                if (cbZeitNurRüst.Checked)
                {
                    btTmp = "btarunning=1 OR tasec>0";
                    pAzArt = "estatus=" + PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Rüstzeit.ID;
                }
                else if (cbZeitNurBearb.Checked)
                {
                    btTmp = "btsmaschinerunning=1 OR tsmaschsec>0";
                    pAzArt = "estatus=" + PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Zeiterfassung.ID;
                }
                else
                {
                    btTmp = "btsmaschinerunning=1 OR tsmaschsec>0 OR btarunning=1 OR tasec>0";
                    pAzArt = "estatus=" + PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Zeiterfassung.ID + " OR estatus=" + PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Rüstzeit.ID;
                }
                string zeAdd = "";
                // Unless only bookings without BDE are wanted, positions with status entries for
                // this machine are added. Each bound applies only when set, and the end uses "<
                // Bis + 1 day", so all of day D counts when Bis is D.
                if (!cbZeitNurLaufend.Checked)
                {
                    zeAdd = "OR fap.positionid IN (SELECT DISTINCT positionid FROM arbeitsgangstatus WHERE maschinenid=" + aktMaschine.ID +
                        (this.dtZeitVon != default(DateTime) ? " AND dateeintrag >=" + DbTools.DateTimeToDBValueApostr(this.dtZeitVon) : "") +
                        (this.dtZeitBis != default(DateTime) ? " AND dateeintrag <" + DbTools.DateTimeToDBValueApostr(this.dtZeitBis.AddDays(1)) : "") +
                        " AND (" + pAzArt + "))";
                }


                // A machine without a database ID, for example a new unsaved one, has no bookings
                // to query.
                if (aktMaschine == null || aktMaschine.ID == 0)
                    return;

                string strSqlQuery = "SELECT DISTINCT fa.aauftragnummer, fa.estatus, t.atechnologienummer, t.abezeichnung AS techbez, fap.apositionsnummer," +
                    "ag.aarbeitsgangnummer, ag.abezeichnung AS agbez, fap.positionid, fa.auftragid, fa.eart, 1 " +
                    "FROM fertigungsauftrag fa JOIN fertigungsauftragsposition fap ON fa.auftragid=fap.auftragid AND fap.etyp=1 " +
                    ((cbZeitArchAusblenden.Checked) ? "AND fa.barchiv=0 " : "") +
                ((cbZeitNurEingesteuerte.Checked) ? "AND fa.estatus=" + WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Eingesteuert.ID + " " : "") +
                "JOIN arbeitsgang ag ON ag.arbeitsgangid=fap.komponentenid AND ag.beigenleistbar=1 AND (" +
                "fap.positionid IN (SELECT DISTINCT positionid FROM fertigungsauftragpositionzeiterfassung WHERE maschine=" + this.aktMaschine.ID +
                " AND (" + btTmp + "))" + zeAdd +
                ") JOIN technologie t ON fa.originaltechnologieid = t.technologieid";

                // Reset before Init because vlvZeiterfassung_QueryItem adds each row's time to
                // this total.
                zeiterfassungGesamt = 0;
                vlvZeiterfassung.Init(Benutzerverwaltung.User.Current.Datenbankverbindung, strSqlQuery, "aauftragnummer", 150);
                // Shows the sum that QueryItem has added up to this point; a conversion error
                // leaves the label empty.
                try { lbZeitSummiert.Text = WertEinheit.Time2String((uint)zeiterfassungGesamt); }
                catch { }
            }
            finally
            {
                ProgressDialogAsync.DisposeProgressbar();
            }
        }

        /// <summary>
        /// Fills one row of the virtual list and works out its booked times with two further
        /// queries.
        /// </summary>
        private void vlvZeiterfassung_QueryItem(System.Windows.Forms.ListViewItem lvi, DatabaseLibrary.DataRecordEx dr)
        {
            // Must build the same filter strings as ZeiterfassungBerechnen, or row times would not
            // match the row selection.
            string btTmp, pAzArt;
            if (cbZeitNurRüst.Checked)
            {
                btTmp = "btarunning=1 OR tasec>0";
                pAzArt = "estatus=" + PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Rüstzeit.ID;
            }
            else if (cbZeitNurBearb.Checked)
            {
                btTmp = "btsmaschinerunning=1 OR tsmaschsec>0";
                pAzArt = "estatus=" + PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Zeiterfassung.ID;
            }
            else
            {
                btTmp = "btsmaschinerunning=1 OR tsmaschsec>0 OR btarunning=1 OR tasec>0";
                pAzArt = "estatus=" + PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Zeiterfassung.ID + " OR estatus=" + PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Rüstzeit.ID;
            }



            // The order column shows the order type's short code followed by the order number.
            lvi.SubItems[chFA.Index].Text = Sprachtools.Translate("{0}{1}",
                WindowsControlLibrary.Interfaces.FertigungsauftragArt.GetAuftragArtKürzel(dr.GetInt32("eart")),
                dr.GetString("aauftragnummer"));
            // The order ID in this Tag is what miZEabschließen_Click and miFAöffnen_Click use to
            // open the order.
            lvi.SubItems[chFA.Index].Tag = dr.GetInt32("auftragid");
            lvi.SubItems[chStatus.Index].Text = WindowsControlLibrary.Interfaces.FertigungsauftragStatus.GetByID(dr.GetInt32("estatus")).Bezeichnung_Translate;
            lvi.SubItems[chTechNr.Index].Text = dr.GetString("atechnologienummer");
            lvi.SubItems[chTechBez.Index].Text = dr.GetString("techbez");
            lvi.SubItems[chAGNr.Index].Text = dr.GetString("aarbeitsgangnummer");
            lvi.SubItems[chAGBez.Index].Text = dr.GetString("agbez");
            lvi.SubItems[chFAP.Index].Text = dr.GetString("apositionsnummer");
            // The position ID tag is passed to the close-booking dialog through fa.GetPosition.
            lvi.SubItems[chFAP.Index].Tag = dr.GetInt32("positionid");
            int zeitOhne = 0;
            // Running bookings are measured against the database time, not the local clock.
            DateTime now = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
            // MaxValue means no running booking was found; otherwise it ends up holding the
            // earliest start.
            DateTime nowZE = DateTime.MaxValue;
            int zeAktuell = 0;
            // If the end date lies more than a day in the past, each running booking is cut by the
            // seconds from dtZeitBis to now, so it is measured up to dtZeitBis rather than to now.
            // Example: Bis is day D at 00:00 and now is D+3 at 12:00, so the cut is 302400 s. A
            // booking running since D-1 at 00:00 adds 388800 - 302400, which leaves 86400 s (1 day).
            if (dtZeitBis != default(DateTime) && dtZeitBis.AddDays(1) < now)
            {
                TimeSpan diff = now.Subtract(dtZeitBis);
                zeAktuell = (int)(-diff.Ticks / TimeSpan.TicksPerSecond);
            }
            // Reads this position's bookings on this machine, limited by the same
            // running-or-booked filter as the list query.
            string strSqlQuery =
                "SELECT * FROM fertigungsauftragpositionzeiterfassung WHERE positionid=" + dr.GetInt32("positionid") +
                " AND maschine=" + this.aktMaschine.ID +
                " AND (" + btTmp + ")";
            using (IDataReaderEx dr2 = dbConn.getResultReaderEx(strSqlQuery))
            {
                // The offset is applied once per running booking; completed seconds stay whole.
                int zTmp = 0;
                while (dr2.Read())
                {
                    // Set-up time counts unless only processing time is wanted; a running set-up
                    // adds the seconds since its start plus the offset, and completed set-up
                    // seconds are always added.
                    if (!(cbZeitNurBearb.Checked))
                    {
                        if (dr2.GetNullsafeInt("btarunning") == 1)
                        {
                            DateTime start;
                            if ((start = dr2.GetDateTime("datetimestartta")) != default(DateTime) && start < now)
                            {
                                TimeSpan dTmp = now.Subtract(start);
                                zTmp += (int)(dTmp.Ticks / TimeSpan.TicksPerSecond) + zeAktuell;
                                // Keeps the earliest start of all running bookings for the "seit"
                                // column.
                                if (start < nowZE)
                                    nowZE = start;
                            }
                        }
                        zTmp += dr2.GetNullsafeInt("tasec");
                    }
                    // Machine processing time follows the same rule and is skipped only when only
                    // set-up time is wanted. For example, 2 hours running plus 600 booked seconds
                    // gives 7800.
                    if (!(cbZeitNurRüst.Checked))
                    {
                        if (dr2.GetNullsafeInt("btsmaschinerunning") == 1)
                        {
                            DateTime start;
                            if ((start = dr2.GetDateTime("datetimestarttsmaschine")) != default(DateTime) && start < now)
                            {
                                TimeSpan dTmp = now.Subtract(start);
                                zTmp += (int)(dTmp.Ticks / TimeSpan.TicksPerSecond) + zeAktuell;
                                if (start < nowZE)
                                    nowZE = start;
                            }
                        }
                        zTmp += dr2.GetNullsafeInt("tsmaschsec");
                    }
                }
                // Only a positive sum is counted, so an offset larger than the running time cannot
                // lower the total.
                if (zTmp > 0)
                    zeitOhne += zTmp;
            }

            try { lvi.SubItems[chOhneBDE.Index].Text = WertEinheit.Time2String((uint)zeitOhne); }
            catch { }
            // Shows "nein" without a running booking, otherwise the earliest start time.
            lvi.SubItems[chZE.Index].Text = (nowZE == DateTime.MaxValue) ? Sprachtools.Translate("nein") : Sprachtools.Translate("seit {0}", nowZE.ToString());

            // Starts at zero in the Sekunde unit; status amounts of other units are added to it.
            WertEinheit zeit = new WertEinheit(Sekunde);

            // Time recorded with BDE comes from the status table and is read only when bookings
            // with BDE are not excluded, with the same date bounds as the list query.
            if (!(cbZeitNurLaufend.Checked))
            {
                strSqlQuery = "SELECT positionen, positionenwe FROM arbeitsgangstatus WHERE positionid=" + dr.GetInt32("positionid") +
                " AND maschinenid=" + aktMaschine.ID +
                (this.dtZeitVon != default(DateTime) ? " AND dateeintrag >=" + DbTools.DateTimeToDBValueApostr(this.dtZeitVon) : "") +
                (this.dtZeitBis != default(DateTime) ? " AND dateeintrag <" + DbTools.DateTimeToDBValueApostr(this.dtZeitBis.AddDays(1)) : "") +
                " AND (" + pAzArt + ") AND positionenwe IS NOT NULL";
                using (IDataReaderEx axDr = dbConn.getResultReaderEx(strSqlQuery))
                {
                    while (axDr.Read())
                    {
                        // A status row whose value cannot be added is skipped without stopping the
                        // loop.
                        try
                        {
                            zeit += (WE.GetWertEinheit(axDr, "positionen"));
                        }
                        catch { }
                    }
                }
            }
            // Converted into the Sekunde unit before Wert is read, so BDE time and time without
            // BDE are added in the same unit.
            zeit.ConvertTo(Sekunde);

            try { lvi.SubItems[chBDE.Index].Text = WertEinheit.Time2String((uint)zeit.Wert); }
            catch { }
            // The total column is time with BDE plus time without BDE.
            try { lvi.SubItems[chGesamt.Index].Text = WertEinheit.Time2String((uint)zeit.Wert + (uint)zeitOhne); }
            catch { }
            // Adds this row to the running total that ZeiterfassungBerechnen shows in the summary
            // label.
            zeiterfassungGesamt += ((int)zeit.Wert + zeitOhne);
            lvi.SubItems[chGesamt.Index].Tag = aktMaschine.ID;
        }

        /// <summary>
        /// Records a changed subtype in the machine's history and takes it over into the object at
        /// once.
        /// </summary>
        private void ucUnterTyp_AuswahlGeändert(object sender, EventArgs e)
        {
            if (this.aktMaschine != null && this.aktMaschine.UnterTyp != null)
            {
                // The fixed structure ID 3 is excluded from logging and assignment.
                if (ucUnterTyp.StrukturenID != 3)
                {
                    this.aktMaschine.History.Enabled = true;
                    this.aktMaschine.History.AddEntry(new HistoryCheckEntry(this.aktMaschine.UnterTyp.Bezeichnung, this.ucUnterTyp.Struktur.Bezeichnung, "Untertyp"));
                    this.aktMaschine.UnterTyp = this.ucUnterTyp.Struktur;
                }
            }
        }

        /// <summary>
        /// Runs the same steps as the selection handler when the picker is validated.
        /// </summary>
        private void ucUnterTyp_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.aktMaschine != null && this.aktMaschine.UnterTyp != null)
            {
                if (ucUnterTyp.StrukturenID != 3)
                {
                    this.aktMaschine.History.Enabled = true;
                    this.aktMaschine.History.AddEntry(new HistoryCheckEntry(this.aktMaschine.UnterTyp.Bezeichnung, this.ucUnterTyp.Struktur.Bezeichnung, "Untertyp"));
                    this.aktMaschine.UnterTyp = this.ucUnterTyp.Struktur;
                }
            }
        }

        /// <summary>
        /// Adds the usage entry to the context menu of the search list, and only when a machine is
        /// loaded.
        /// </summary>
        protected override void OnContextMenuAnpassen(WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lv)
        {
            if (this.ucMaschine.ActiveListView == lv)
            {
                if (this.aktMaschine != null)
                {
                    itemMenu.MenuItems.Add("-");
                    itemMenu.MenuItems.Add("Verwendung", new EventHandler(miVerwendung_Click));
                }
            }
        }
        /// <summary>
        /// Shows where the machine's resource is used, looked up by its resource header ID.
        /// </summary>
        private void miVerwendung_Click(object sender, System.EventArgs e)
        {
            RessourcenVerwendungsDlg dlg = new RessourcenVerwendungsDlg(aktMaschine.RessourcenHeaderID);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Closes a time booking of the selected row's position through a dialog, then recalculates
        /// the list.
        /// </summary>
        private void miZEabschließen_Click(object sender, EventArgs e)
        {
            if (this.vlvZeiterfassung.SelectedItems.Count == 0 || this.aktMaschine == null)
                return;
            // Needs the mask's edit right and the same role permission that adds the context menu
            // entries.
            if (!(PermSet.Edit && Benutzerverwaltung.User.Current.RolePermission("56", RoleAccess.Ausführen)))
                return;
            ListViewItem lvi = this.vlvZeiterfassung.SelectedItems[0];
            PPS.Fertigungsaufträge.Fertigungsauftrag fa = null;
            bool bGelockt = false;
            // The order is locked through QueryEditmode; if that fails the catch releases it and
            // bGelockt stays false, which is passed to the dialog.
            try
            {
                int auftragsID = (int)this.vlvZeiterfassung.SelectedItems[0].SubItems[chFA.Index].Tag;
                fa = new PPS.Fertigungsaufträge.Fertigungsauftrag(auftragsID);
                fa.QueryEditmode();
                ProgressDialogAsync.DisposeProgressbar();
                bGelockt = true;
            }
            catch (Exception)
            {
                ProgressDialogAsync.DisposeProgressbar();
                if (fa != null)
                    fa.LeaveEditmode();
            }
            // The dialog opens only if the order object was created, whether or not the lock
            // succeeded.
            if (fa != null)
            {
                PPS.Fertigungsaufträge.BDE.ZeiterfassungAbschließenDlg zea = new PPS.Fertigungsaufträge.BDE.ZeiterfassungAbschließenDlg(fa.GetPosition((int)lvi.SubItems[chFAP.Index].Tag), null, aktMaschine, lvi.SubItems[chFA.Index].Text, bGelockt);
                zea.ShowDialog(this);
                // Recalculated after the dialog so closed bookings show at once; the order's edit
                // mode is released afterwards.
                this.ZeiterfassungBerechnen();
                fa.LeaveEditmode();
                ProgressDialogAsync.DisposeProgressbar();
            }
        }

        /// <summary>
        /// Opens the selected row's production order in its edit form, which needs edit permission
        /// on the order mask.
        /// </summary>
        private void miFAöffnen_Click(object sender, EventArgs e)
        {
            if (this.vlvZeiterfassung.SelectedItems.Count == 0 || !new DatensatzPermSet("50", CallaTia.LizenzTyp.PPS, false).Edit)
                return;
            PPS.Fertigungsaufträge.Fertigungsauftrag fa = null;
            try
            {
                int auftragsID = (int)this.vlvZeiterfassung.SelectedItems[0].SubItems[chFA.Index].Tag;
                fa = new PPS.Fertigungsaufträge.Fertigungsauftrag(auftragsID);
                fa.QueryEditmode();
                ProgressDialogAsync.DisposeProgressbar();
                using (Fertigungsaufträge.FertigungsauftragEditForm dlg = new PPS.Fertigungsaufträge.FertigungsauftragEditForm(fa))
                    dlg.ShowDialog(this);
            }
            catch (Exception ex)
            {
                // After an error the order is unmarked as loaded in an edit form and its edit mode
                // is released before the message is shown.
                ProgressDialogAsync.DisposeProgressbar();
                if (fa != null)
                {
                    fa.InEditFormGeladen = false;
                    fa.LeaveEditmode();
                }
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// The chosen asset goes into the machine at once, not only through DatenAusDialog.
        /// </summary>
        private void ucAnlagegut_AuswahlGeändert(object sender, EventArgs e)
        {
            if (aktMaschine != null)
                aktMaschine.AnlagenGut = this.ucAnlagegut.Anlagengut;
        }

        /// <summary>
        /// These three filters recalculate directly unless IsLoading is set.
        /// </summary>
        private void cbZeitArchAusblenden_CheckedChanged(object sender, EventArgs e)
        {
            if (!IsLoading)
                ZeiterfassungBerechnen();
        }
        private void cbZeitNurEingesteuerte_CheckedChanged(object sender, EventArgs e)
        {
            if (!IsLoading)
                ZeiterfassungBerechnen();
        }
        private void cbZeitNurLaufend_CheckedChanged(object sender, EventArgs e)
        {
            if (!IsLoading)
                ZeiterfassungBerechnen();
        }
        /// <summary>
        /// "nur Bearbeitungszeiten" and "nur Rüstzeiten" exclude each other. IsLoading makes the
        /// other box's handler return while it is unchecked, so only one recalculation runs.
        /// </summary>
        private void cbZeitNurBearb_CheckedChanged(object sender, EventArgs e)
        {
            if (IsLoading)
                return;
            IsLoading = true;
            if (cbZeitNurBearb.Checked)
                cbZeitNurRüst.Checked = false;
            ZeiterfassungBerechnen();
            IsLoading = false;
        }
        /// <summary>
        /// The mirror case of cbZeitNurBearb_CheckedChanged, with the same IsLoading guard.
        /// </summary>
        private void cbZeitNurRüst_CheckedChanged(object sender, EventArgs e)
        {
            if (IsLoading)
                return;
            IsLoading = true;
            if (cbZeitNurRüst.Checked)
                cbZeitNurBearb.Checked = false;
            ZeiterfassungBerechnen();
            IsLoading = false;
        }
        /// <summary>
        /// Copies the start date into dtZeitVon and recalculates only when it really changed.
        /// Clearing it removes the lower bound; a start after the end moves the end to the start.
        /// </summary>
        private void ucZeitVon_Leave(object sender, EventArgs e)
        {
            if (IsLoading)
                return;
            if (ucZeitVon.ZephirValue == null)
            {
                if (dtZeitVon != default(DateTime))
                {
                    dtZeitVon = default(DateTime);
                    ZeiterfassungBerechnen();
                }
            }
            else if (dtZeitVon != ucZeitVon.ZephirValue.Date)
            {
                dtZeitVon = ucZeitVon.ZephirValue.Date;
                if (dtZeitBis != default(DateTime) && dtZeitVon > dtZeitBis)
                {
                    dtZeitBis = dtZeitVon;
                    ucZeitBis.ZephirValue = new ZephirDate(dtZeitBis);
                }
                ZeiterfassungBerechnen();
            }
        }
        /// <summary>
        /// The mirror case for the end date: a new end before the start moves the start back to the
        /// end, so the range never turns around.
        /// </summary>
        private void ucZeitBis_Leave(object sender, EventArgs e)
        {
            if (IsLoading)
                return;
            if (ucZeitBis.ZephirValue == null)
            {
                if (dtZeitBis != default(DateTime))
                {
                    dtZeitBis = default(DateTime);
                    ZeiterfassungBerechnen();
                }
            }
            else if (dtZeitBis != ucZeitBis.ZephirValue.Date)
            {
                dtZeitBis = ucZeitBis.ZephirValue.Date;
                if (dtZeitVon != default(DateTime) && dtZeitVon > dtZeitBis)
                {
                    dtZeitVon = dtZeitBis;
                    ucZeitVon.ZephirValue = new ZephirDate(dtZeitVon);
                }
                ZeiterfassungBerechnen();
            }
        }

        /// <summary>
        /// Current machine shown in the mask; null when no search row is selected.
        /// </summary>
        private Maschine aktMaschine;
        /// <summary>
        /// inserting blocks the selection handler during list updates, bearbeiten makes MaskenLaden
        /// fill every tab, suche is the search mode passed to PrepareButtons.
        /// </summary>
        private bool inserting, bearbeiten, suche;
        /// <summary>
        /// Set once the Aufträge tab was filled for the current machine; reset on each new
        /// selection.
        /// </summary>
        private bool isLoadAufträge;
        /// <summary>
        /// Cache behind aktEinrichtung; null until first accessed.
        /// </summary>
        private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung einrichtung;
        /// <summary>
        /// Set in DatenAusDialog; Speichern saves only when it is true.
        /// </summary>
        private bool shichtWurdeGewaehlt;
        /// <summary>
        /// default(DateTime) means no bound; the query builders leave out the date condition in
        /// that case.
        /// </summary>
        private DateTime dtZeitVon = default(DateTime);
        private DateTime dtZeitBis = default(DateTime);
        /// <summary>
        /// Sum of booked seconds across list rows; reset in ZeiterfassungBerechnen and added to per
        /// row in QueryItem.
        /// </summary>
        private int zeiterfassungGesamt = 0;
        private GroupBox gbMaschinenauslastung;
        private WindowsControlLibrary.BaseControls.ZephirSplitter splPlanungUndMaschinenauslastung;
        /// <summary>
        /// Capacity overview on the Planung tab; excluded from change tracking and reset with a
        /// null machine when nothing is selected.
        /// </summary>
        private Kapazitätsübersicht.Kapazitätsübersicht ucKapazitätsÜbersicht;
    }
}
