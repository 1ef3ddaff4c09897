using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Timers;
using System.Runtime.InteropServices;

using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Belege;


using DatabaseLibrary;

using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls;
using PPS.Planung.Arbeitsgänge;
using WaWi.Artikel;


namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung {
    public partial class FLSFein : ZephirBaseForm2 {
        #region init
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FLSFein));
            this.panelAll = new System.Windows.Forms.Panel();
            this.panelMain = new System.Windows.Forms.Panel();
            this.zeichnenPanel = new PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichnenPanel();
            this.SplitterBottom = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.panelFoot = new System.Windows.Forms.Panel();
            this.gbMeldungen = new System.Windows.Forms.GroupBox();
            this.panelMeldungenScroll = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.cbAG = new System.Windows.Forms.CheckBox();
            this.cbSchraffieren = new System.Windows.Forms.CheckBox();
            this.zephirLabel7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.la = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbVerspätet = new System.Windows.Forms.CheckBox();
            this.cbLieferdate1 = new System.Windows.Forms.CheckBox();
            this.cbLieferdate = new System.Windows.Forms.CheckBox();
            this.cbVerspätet1 = new System.Windows.Forms.CheckBox();
            this.laLieferdatumGefahr = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laVerspätet = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laTermine = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.panelInfo = new System.Windows.Forms.Panel();
            this.panelWarnug = new System.Windows.Forms.Panel();
            this.panelMKritisch = new System.Windows.Forms.Panel();
            this.cbInfo = new System.Windows.Forms.CheckBox();
            this.cbWarnung = new System.Windows.Forms.CheckBox();
            this.cbKritisch = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lvMeldungen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chSymbol = new System.Windows.Forms.ColumnHeader();
            this.chText = new System.Windows.Forms.ColumnHeader();
            this.chArt = new System.Windows.Forms.ColumnHeader();
            this.chBetroffen = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitterTop = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.gbTop = new System.Windows.Forms.GroupBox();
            this.tabControlTop = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabAnzeige = new System.Windows.Forms.TabPage();
            this.buLetzterToolTip = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.tbToolTip = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.ucWerkbereich = new PPS.Organisationseinheiten.OrganisationseinheitPicker();
            this.label2 = new System.Windows.Forms.Label();
            this.buGoto = new System.Windows.Forms.Button();
            this.dtGoto = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
            this.cbMonat = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.laJahr = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbJahr = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.laBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dtBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dtVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.panelVonBis = new System.Windows.Forms.Panel();
            this.rbMonat = new System.Windows.Forms.RadioButton();
            this.rbVon = new System.Windows.Forms.RadioButton();
            this.cbTimer = new System.Windows.Forms.CheckBox();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbZeiterfassung = new System.Windows.Forms.RadioButton();
            this.rbAbwesenheiten = new System.Windows.Forms.RadioButton();
            this.rbSchichtModelle = new System.Windows.Forms.RadioButton();
            this.tabVorrat = new System.Windows.Forms.TabPage();
            this.lvZuordungen = new LeitstanddragDropListView();
            this.chZRAuftrag = new System.Windows.Forms.ColumnHeader();
            this.chArbeitsgangNr = new System.Windows.Forms.ColumnHeader();
            this.chArbeitsgang = new System.Windows.Forms.ColumnHeader();
            this.chPos = new System.Windows.Forms.ColumnHeader();
            this.chSoll = new System.Windows.Forms.ColumnHeader();
            this.chNetto = new System.Windows.Forms.ColumnHeader();
            this.chBelegNr = new System.Windows.Forms.ColumnHeader();
            this.chKunde = new System.Windows.Forms.ColumnHeader();
            this.chHinweis = new System.Windows.Forms.ColumnHeader();
            this.lvRessourcen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chRessNr = new System.Windows.Forms.ColumnHeader();
            this.chRessBez = new System.Windows.Forms.ColumnHeader();
            this.tabSuche = new System.Windows.Forms.TabPage();
            this.lvArbeitsgänge = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chPosition = new System.Windows.Forms.ColumnHeader();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chAG = new System.Windows.Forms.ColumnHeader();
            this.chSollMenge = new System.Windows.Forms.ColumnHeader();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buAuftragSuchen = new WindowsControlLibrary.SpecialControls.ZephirSuchButton();
            this.tbStatus = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbFertig = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbAnkunft = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbKunde = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbTech = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbFA = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buFinden = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.label4 = new System.Windows.Forms.Label();
            this.laTech = new System.Windows.Forms.Label();
            this.laFA = new System.Windows.Forms.Label();
            this.tabMengenübersicht = new System.Windows.Forms.TabPage();
            this.rbLagerstruktur = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbLageruebersicht = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbMengeliste = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbStueckliste = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.tabAuswertung = new System.Windows.Forms.TabPage();
            this.pnAuswertung = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panelMO = new System.Windows.Forms.Panel();
            this.lvMO = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chMO = new System.Windows.Forms.ColumnHeader();
            this.chMOkostenPlan = new System.Windows.Forms.ColumnHeader();
            this.chMOkostenIst = new System.Windows.Forms.ColumnHeader();
            this.chMOkhSoll = new System.Windows.Forms.ColumnHeader();
            this.chMOkhIst = new System.Windows.Forms.ColumnHeader();
            this.chMOzeitSoll = new System.Windows.Forms.ColumnHeader();
            this.chMOzeitIst = new System.Windows.Forms.ColumnHeader();
            this.chMOkostenRate = new System.Windows.Forms.ColumnHeader();
            this.chMOzeitRate = new System.Windows.Forms.ColumnHeader();
            this.chMObeginn = new System.Windows.Forms.ColumnHeader();
            this.chMOende = new System.Windows.Forms.ColumnHeader();
            this.chMObeginnIst = new System.Windows.Forms.ColumnHeader();
            this.chMOendeIst = new System.Windows.Forms.ColumnHeader();
            this.zephirLabel23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.spAusw3 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.panelAG = new System.Windows.Forms.Panel();
            this.zephirLabel22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lvAG = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chAGpos = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.chAGzuordnung = new System.Windows.Forms.ColumnHeader();
            this.chAGbearbTyp = new System.Windows.Forms.ColumnHeader();
            this.chAGkostenPlan = new System.Windows.Forms.ColumnHeader();
            this.chAGkostenIst = new System.Windows.Forms.ColumnHeader();
            this.chAGkostenPlanAnt = new System.Windows.Forms.ColumnHeader();
            this.chAGkostenIstAnt = new System.Windows.Forms.ColumnHeader();
            this.chAGkhSoll = new System.Windows.Forms.ColumnHeader();
            this.chAGkhIst = new System.Windows.Forms.ColumnHeader();
            this.chAGzeitSoll = new System.Windows.Forms.ColumnHeader();
            this.chAGzeitIst = new System.Windows.Forms.ColumnHeader();
            this.chAGkostenRate = new System.Windows.Forms.ColumnHeader();
            this.chAGzeitRate = new System.Windows.Forms.ColumnHeader();
            this.chAGbeginn = new System.Windows.Forms.ColumnHeader();
            this.chAGende = new System.Windows.Forms.ColumnHeader();
            this.chAGbeginnIst = new System.Windows.Forms.ColumnHeader();
            this.chAGendeIst = new System.Windows.Forms.ColumnHeader();
            this.chAGabgeschlossen = new System.Windows.Forms.ColumnHeader();
            this.chAGzeLäuft = new System.Windows.Forms.ColumnHeader();
            this.spAusw2 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.panelBeleg = new System.Windows.Forms.Panel();
            this.zephirLabel21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lvBelege = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.cbBelege = new System.Windows.Forms.ColumnHeader();
            this.chBelegePos = new System.Windows.Forms.ColumnHeader();
            this.chBelegeKndNr = new System.Windows.Forms.ColumnHeader();
            this.chBelegeKunde = new System.Windows.Forms.ColumnHeader();
            this.chBelegeMenge = new System.Windows.Forms.ColumnHeader();
            this.chBelegeEP = new System.Windows.Forms.ColumnHeader();
            this.chBelegeGP = new System.Windows.Forms.ColumnHeader();
            this.chBelegeLiefer = new System.Windows.Forms.ColumnHeader();
            this.spAusw1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.panelFA = new System.Windows.Forms.Panel();
            this.zephirLabel11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lvFA = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chFA = new System.Windows.Forms.ColumnHeader();
            this.chFAartikel = new System.Windows.Forms.ColumnHeader();
            this.chFAwert = new System.Windows.Forms.ColumnHeader();
            this.chFAkostenPlan = new System.Windows.Forms.ColumnHeader();
            this.chFAkostenIst = new System.Windows.Forms.ColumnHeader();
            this.chFAkostenPlanAnt = new System.Windows.Forms.ColumnHeader();
            this.chFAkostenIstAnt = new System.Windows.Forms.ColumnHeader();
            this.chFAwertIst = new System.Windows.Forms.ColumnHeader();
            this.chFAkhSoll = new System.Windows.Forms.ColumnHeader();
            this.chFAkhIst = new System.Windows.Forms.ColumnHeader();
            this.chFAzeitPlan = new System.Windows.Forms.ColumnHeader();
            this.chFAzeitIst = new System.Windows.Forms.ColumnHeader();
            this.chFAkostenRate = new System.Windows.Forms.ColumnHeader();
            this.chFAzeitRate = new System.Windows.Forms.ColumnHeader();
            this.chFAbeginn = new System.Windows.Forms.ColumnHeader();
            this.chFAende = new System.Windows.Forms.ColumnHeader();
            this.chFAbeginnIst = new System.Windows.Forms.ColumnHeader();
            this.chFAendeIst = new System.Windows.Forms.ColumnHeader();
            this.chFAzeLäuft = new System.Windows.Forms.ColumnHeader();
            this.chFAzn = new System.Windows.Forms.ColumnHeader();
            this.gbAuswertung = new System.Windows.Forms.GroupBox();
            this.la_Bis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laKunde = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laBeleg = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laFauftrag = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laMaschine = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laAG = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laTechnologie = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buAuswerten = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.dt_Bis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dt_Von = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.ucKunde = new WaWi.Geschäftspartner.KundenPicker();
            this.ucBeleg = new WaWi.Belege.BaseGUI.BelegPicker();
            this.ucFerigungsauftrag = new PPS.Fertigungsaufträge.FertigungsauftragPicker();
            this.ucMaschine = new PPS.Ressourcen.RessourcenPicker();
            this.ucArbeitsgang = new PPS.Planung.Arbeitsgänge.ArbeitsgangPicker();
            this.ucTechnologie = new PPS.Planung.Technologien.TechnologiePicker();
            this.tabStatus = new System.Windows.Forms.TabPage();
            this.gbStatus = new System.Windows.Forms.GroupBox();
            this.zephirLabel41 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel42 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel40 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel39 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbPrognose = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbIststunden = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbPlanstunden = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbSollstunden = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.gbFA = new System.Windows.Forms.GroupBox();
            this.tlvFA = new WindowsControlLibrary.SpecialControls.PPSComponentTreeView();
            this.chTnummer = new System.Windows.Forms.ColumnHeader();
            this.chTbezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chTmenge = new System.Windows.Forms.ColumnHeader();
            this.chTwert = new System.Windows.Forms.ColumnHeader();
            this.chTwertant = new System.Windows.Forms.ColumnHeader();
            this.chTplank = new System.Windows.Forms.ColumnHeader();
            this.chTistk = new System.Windows.Forms.ColumnHeader();
            this.chTprognk = new System.Windows.Forms.ColumnHeader();
            this.chTplanz = new System.Windows.Forms.ColumnHeader();
            this.chTistz = new System.Windows.Forms.ColumnHeader();
            this.chTprognz = new System.Windows.Forms.ColumnHeader();
            this.chTbeginnp = new System.Windows.Forms.ColumnHeader();
            this.chTendep = new System.Windows.Forms.ColumnHeader();
            this.chTbeginni = new System.Windows.Forms.ColumnHeader();
            this.chTendei = new System.Windows.Forms.ColumnHeader();
            this.chThinweis = new System.Windows.Forms.ColumnHeader();
            this.chTzn = new System.Windows.Forms.ColumnHeader();
            this.gbMaschinen = new System.Windows.Forms.GroupBox();
            this.zephirLabel43 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel38 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucSollStunden = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.lvMaschinen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chSTmaschNr = new System.Windows.Forms.ColumnHeader();
            this.chSTmaschBez = new System.Windows.Forms.ColumnHeader();
            this.chSTsollh = new System.Windows.Forms.ColumnHeader();
            this.chSTplanh = new System.Windows.Forms.ColumnHeader();
            this.chSTplanhbis = new System.Windows.Forms.ColumnHeader();
            this.chSTplanaus = new System.Windows.Forms.ColumnHeader();
            this.chSTisth = new System.Windows.Forms.ColumnHeader();
            this.chSTistaus = new System.Windows.Forms.ColumnHeader();
            this.chSTplanrest = new System.Windows.Forms.ColumnHeader();
            this.chSTsollk = new System.Windows.Forms.ColumnHeader();
            this.chSTsollks = new System.Windows.Forms.ColumnHeader();
            this.chSTplanks = new System.Windows.Forms.ColumnHeader();
            this.chMengenZurueck = new System.Windows.Forms.ColumnHeader();
            this.chAusschuss = new System.Windows.Forms.ColumnHeader();
            this.ucIstStundenNetto = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucPlanStundenNetto = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.tbSollKosten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel37 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucPlanStundenNettoAngebot = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.zephirLabel36 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel34 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel35 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel32 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dbKostenFL = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel28 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dbPrognose = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel29 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dbIststunden = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel31 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dbPlanstunden = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel33 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dbSollstunden = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel27 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dbGewinn = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dbAuftragswert = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dbSollkosten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.buMonatZurück = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buMonatVor = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.zephirLabel18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobMonat2 = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbJahr2 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.ilButton = new System.Windows.Forms.ImageList(this.components);
            this.miEndgueltug = new System.Windows.Forms.ToolStripMenuItem();
            this.miVarianteSpeichern = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSpeichernAlle = new System.Windows.Forms.ToolStripSplitButton();
            this.tsStundenansicht = new System.Windows.Forms.ToolStripButton();
            this.tsTagesansicht = new System.Windows.Forms.ToolStripButton();
            this.tsWochenansicht = new System.Windows.Forms.ToolStripButton();
            this.tsUndo = new System.Windows.Forms.ToolStripButton();
            this.tsRedo = new System.Windows.Forms.ToolStripButton();
            this.tsAuftragEinplanen = new System.Windows.Forms.ToolStripButton();
            this.tsGrößerZeit = new System.Windows.Forms.ToolStripButton();
            this.tsEinstellungen = new System.Windows.Forms.ToolStripButton();
            this.tsLaden = new System.Windows.Forms.ToolStripButton();
            this.tsKleinerZeit = new System.Windows.Forms.ToolStripButton();
            this.tsGrößerRes = new System.Windows.Forms.ToolStripButton();
            this.tsKleinerRes = new System.Windows.Forms.ToolStripButton();
            this.timerAutoLoad = new System.Windows.Forms.Timer(this.components);
            this.panelAll.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelFoot.SuspendLayout();
            this.gbMeldungen.SuspendLayout();
            this.panelMeldungenScroll.SuspendLayout();
            this.panel5.SuspendLayout();
            this.gbTop.SuspendLayout();
            this.tabControlTop.SuspendLayout();
            this.tabAnzeige.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panelVonBis.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabVorrat.SuspendLayout();
            this.tabSuche.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabMengenübersicht.SuspendLayout();
            this.tabAuswertung.SuspendLayout();
            this.pnAuswertung.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panelMO.SuspendLayout();
            this.panelAG.SuspendLayout();
            this.panelBeleg.SuspendLayout();
            this.panelFA.SuspendLayout();
            this.gbAuswertung.SuspendLayout();
            this.tabStatus.SuspendLayout();
            this.gbStatus.SuspendLayout();
            this.gbFA.SuspendLayout();
            this.gbMaschinen.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(215, 502);
            this.buAbbrechen.Size = new System.Drawing.Size(84, 27);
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
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(308, 502);
            this.buErweitern.Size = new System.Drawing.Size(37, 27);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(121, 502);
            this.buOK.Size = new System.Drawing.Size(84, 27);
            // 
            // panelAll
            // 
            this.panelAll.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.panelAll.Controls.Add(this.panelMain);
            this.panelAll.Controls.Add(this.splitterTop);
            this.panelAll.Controls.Add(this.gbTop);
            this.panelAll.Location = new System.Drawing.Point(0, 45);
            this.panelAll.Name = "panelAll";
            this.panelAll.Size = new System.Drawing.Size(1010, 699);
            this.panelAll.TabIndex = 48;
            this.panelAll.Resize += new System.EventHandler(this.panelAll_Resize);
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.zeichnenPanel);
            this.panelMain.Controls.Add(this.SplitterBottom);
            this.panelMain.Controls.Add(this.panelFoot);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 218);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(1010, 481);
            this.panelMain.TabIndex = 2;
            this.panelMain.Resize += new System.EventHandler(this.FLSFein_Resize);
            // 
            // zeichnenPanel
            // 
            this.zeichnenPanel.AllowDrop = true;
            this.zeichnenPanel.AnzeigeBisLokal = new System.DateTime(1, 1, 2, 0, 0, 0, 0);
            this.zeichnenPanel.AnzeigeObjekte = PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.FLSAnzeigeObjekte.SCHICHTMODELLE;
            this.zeichnenPanel.AnzeigeVonLokal = new System.DateTime(1, 1, 2, 0, 0, 0, 0);
            this.zeichnenPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zeichnenPanel.Location = new System.Drawing.Point(0, 0);
            this.zeichnenPanel.Name = "zeichnenPanel";
            this.zeichnenPanel.ParentWindowFocused = true;
            this.zeichnenPanel.Planungsmodus = PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Planungmodus.Standard;
            this.zeichnenPanel.Size = new System.Drawing.Size(1010, 339);
            this.zeichnenPanel.TabIndex = 53;
            // 
            // SplitterBottom
            // 
            this.SplitterBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.SplitterBottom.Location = new System.Drawing.Point(0, 339);
            this.SplitterBottom.MinExtra = 50;
            this.SplitterBottom.MinSize = 50;
            this.SplitterBottom.Name = "SplitterBottom";
            this.SplitterBottom.Size = new System.Drawing.Size(1010, 15);
            this.SplitterBottom.TabIndex = 52;
            this.SplitterBottom.TabStop = false;
            // 
            // panelFoot
            // 
            this.panelFoot.Controls.Add(this.gbMeldungen);
            this.panelFoot.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFoot.Location = new System.Drawing.Point(0, 354);
            this.panelFoot.Name = "panelFoot";
            this.panelFoot.Size = new System.Drawing.Size(1010, 127);
            this.panelFoot.TabIndex = 51;
            // 
            // gbMeldungen
            // 
            this.gbMeldungen.Controls.Add(this.panelMeldungenScroll);
            this.gbMeldungen.Controls.Add(this.lvMeldungen);
            this.gbMeldungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeldungen.Location = new System.Drawing.Point(0, 0);
            this.gbMeldungen.Name = "gbMeldungen";
            this.gbMeldungen.Size = new System.Drawing.Size(1010, 127);
            this.gbMeldungen.TabIndex = 0;
            this.gbMeldungen.TabStop = false;
            this.gbMeldungen.Text = "Meldungen";
            // 
            // panelMeldungenScroll
            // 
            this.panelMeldungenScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelMeldungenScroll.AutoScroll = true;
            this.panelMeldungenScroll.Controls.Add(this.panel5);
            this.panelMeldungenScroll.Location = new System.Drawing.Point(3, 16);
            this.panelMeldungenScroll.Name = "panelMeldungenScroll";
            this.panelMeldungenScroll.Size = new System.Drawing.Size(222, 315);
            this.panelMeldungenScroll.TabIndex = 1;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.cbAG);
            this.panel5.Controls.Add(this.cbSchraffieren);
            this.panel5.Controls.Add(this.zephirLabel7);
            this.panel5.Controls.Add(this.zephirLabel6);
            this.panel5.Controls.Add(this.la);
            this.panel5.Controls.Add(this.cbVerspätet);
            this.panel5.Controls.Add(this.cbLieferdate1);
            this.panel5.Controls.Add(this.cbLieferdate);
            this.panel5.Controls.Add(this.cbVerspätet1);
            this.panel5.Controls.Add(this.laLieferdatumGefahr);
            this.panel5.Controls.Add(this.laVerspätet);
            this.panel5.Controls.Add(this.laTermine);
            this.panel5.Controls.Add(this.panelInfo);
            this.panel5.Controls.Add(this.panelWarnug);
            this.panel5.Controls.Add(this.panelMKritisch);
            this.panel5.Controls.Add(this.cbInfo);
            this.panel5.Controls.Add(this.cbWarnung);
            this.panel5.Controls.Add(this.cbKritisch);
            this.panel5.Controls.Add(this.label8);
            this.panel5.Controls.Add(this.label7);
            this.panel5.Controls.Add(this.label6);
            this.panel5.Controls.Add(this.label5);
            this.panel5.Location = new System.Drawing.Point(3, 4);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(196, 409);
            this.panel5.TabIndex = 0;
            // 
            // cbAG
            // 
            this.cbAG.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbAG.Location = new System.Drawing.Point(145, 249);
            this.cbAG.Name = "cbAG";
            this.cbAG.Size = new System.Drawing.Size(24, 24);
            this.cbAG.TabIndex = 23;
            this.cbAG.Text = "•";
            this.cbAG.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbAG, "Meldungen anzeigen");
            this.cbAG.UseVisualStyleBackColor = true;
            this.cbAG.CheckedChanged += new System.EventHandler(this.cbAG_CheckedChanged);
            // 
            // cbSchraffieren
            // 
            this.cbSchraffieren.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbSchraffieren.Location = new System.Drawing.Point(145, 221);
            this.cbSchraffieren.Name = "cbSchraffieren";
            this.cbSchraffieren.Size = new System.Drawing.Size(24, 24);
            this.cbSchraffieren.TabIndex = 21;
            this.cbSchraffieren.Text = "•";
            this.cbSchraffieren.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbSchraffieren, "Meldungen anzeigen");
            this.cbSchraffieren.UseVisualStyleBackColor = true;
            this.cbSchraffieren.CheckedChanged += new System.EventHandler(this.cbSchraffieren_CheckedChanged);
            // 
            // zephirLabel7
            // 
            this.zephirLabel7.AutoSize = true;
            this.zephirLabel7.Location = new System.Drawing.Point(17, 254);
            this.zephirLabel7.Name = "zephirLabel7";
            this.zephirLabel7.Size = new System.Drawing.Size(127, 15);
            this.zephirLabel7.TabIndex = 20;
            this.zephirLabel7.Text = "Innerhalb Arbeitsgang";
            this.zephirLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel6
            // 
            this.zephirLabel6.AutoSize = true;
            this.zephirLabel6.Location = new System.Drawing.Point(18, 226);
            this.zephirLabel6.Name = "zephirLabel6";
            this.zephirLabel6.Size = new System.Drawing.Size(99, 15);
            this.zephirLabel6.TabIndex = 19;
            this.zephirLabel6.Text = "Innerhalb Auftrag";
            this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // la
            // 
            this.la.AutoSize = true;
            this.la.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.la.Location = new System.Drawing.Point(7, 199);
            this.la.Name = "la";
            this.la.Size = new System.Drawing.Size(145, 15);
            this.la.TabIndex = 18;
            this.la.Text = "Kollisionen schraffieren:";
            this.la.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbVerspätet
            // 
            this.cbVerspätet.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbVerspätet.Location = new System.Drawing.Point(145, 136);
            this.cbVerspätet.Name = "cbVerspätet";
            this.cbVerspätet.Size = new System.Drawing.Size(24, 24);
            this.cbVerspätet.TabIndex = 17;
            this.cbVerspätet.Text = "•";
            this.cbVerspätet.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbVerspätet, "Meldungen anzeigen");
            this.cbVerspätet.UseVisualStyleBackColor = true;
            this.cbVerspätet.CheckedChanged += new System.EventHandler(this.cbVerspätet_CheckedChanged);
            // 
            // cbLieferdate1
            // 
            this.cbLieferdate1.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbLieferdate1.Location = new System.Drawing.Point(170, 163);
            this.cbLieferdate1.Name = "cbLieferdate1";
            this.cbLieferdate1.Size = new System.Drawing.Size(24, 24);
            this.cbLieferdate1.TabIndex = 16;
            this.cbLieferdate1.Text = "•";
            this.cbLieferdate1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbLieferdate1, "auch ausgeblendete Meldungen anzeigen");
            this.cbLieferdate1.UseVisualStyleBackColor = true;
            this.cbLieferdate1.CheckedChanged += new System.EventHandler(this.cbLieferdate1_CheckedChanged);
            // 
            // cbLieferdate
            // 
            this.cbLieferdate.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbLieferdate.Location = new System.Drawing.Point(145, 163);
            this.cbLieferdate.Name = "cbLieferdate";
            this.cbLieferdate.Size = new System.Drawing.Size(24, 24);
            this.cbLieferdate.TabIndex = 15;
            this.cbLieferdate.Text = "•";
            this.cbLieferdate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbLieferdate, "Meldungen anzeigen");
            this.cbLieferdate.UseVisualStyleBackColor = true;
            this.cbLieferdate.CheckedChanged += new System.EventHandler(this.cbLieferdate_CheckedChanged);
            // 
            // cbVerspätet1
            // 
            this.cbVerspätet1.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbVerspätet1.Location = new System.Drawing.Point(170, 136);
            this.cbVerspätet1.Name = "cbVerspätet1";
            this.cbVerspätet1.Size = new System.Drawing.Size(24, 24);
            this.cbVerspätet1.TabIndex = 14;
            this.cbVerspätet1.Text = "•";
            this.cbVerspätet1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbVerspätet1, "auch ausgeblendete Meldungen anzeigen");
            this.cbVerspätet1.UseVisualStyleBackColor = true;
            this.cbVerspätet1.CheckedChanged += new System.EventHandler(this.cbVerspätet1_CheckedChanged);
            // 
            // laLieferdatumGefahr
            // 
            this.laLieferdatumGefahr.AutoSize = true;
            this.laLieferdatumGefahr.Location = new System.Drawing.Point(18, 168);
            this.laLieferdatumGefahr.Name = "laLieferdatumGefahr";
            this.laLieferdatumGefahr.Size = new System.Drawing.Size(126, 15);
            this.laLieferdatumGefahr.TabIndex = 12;
            this.laLieferdatumGefahr.Text = "Lieferdatum in Gefahr";
            this.laLieferdatumGefahr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laVerspätet
            // 
            this.laVerspätet.AutoSize = true;
            this.laVerspätet.Location = new System.Drawing.Point(17, 141);
            this.laVerspätet.Name = "laVerspätet";
            this.laVerspätet.Size = new System.Drawing.Size(76, 15);
            this.laVerspätet.TabIndex = 11;
            this.laVerspätet.Text = "AG verspätet";
            this.laVerspätet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laTermine
            // 
            this.laTermine.AutoSize = true;
            this.laTermine.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.laTermine.Location = new System.Drawing.Point(9, 113);
            this.laTermine.Name = "laTermine";
            this.laTermine.Size = new System.Drawing.Size(56, 15);
            this.laTermine.TabIndex = 10;
            this.laTermine.Text = "Termine:";
            this.laTermine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelInfo
            // 
            this.panelInfo.Location = new System.Drawing.Point(174, 83);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Size = new System.Drawing.Size(16, 16);
            this.panelInfo.TabIndex = 9;
            // 
            // panelWarnug
            // 
            this.panelWarnug.Location = new System.Drawing.Point(174, 60);
            this.panelWarnug.Name = "panelWarnug";
            this.panelWarnug.Size = new System.Drawing.Size(16, 16);
            this.panelWarnug.TabIndex = 8;
            // 
            // panelMKritisch
            // 
            this.panelMKritisch.Location = new System.Drawing.Point(174, 34);
            this.panelMKritisch.Name = "panelMKritisch";
            this.panelMKritisch.Size = new System.Drawing.Size(16, 16);
            this.panelMKritisch.TabIndex = 7;
            // 
            // cbInfo
            // 
            this.cbInfo.AutoSize = true;
            this.cbInfo.Checked = true;
            this.cbInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbInfo.Location = new System.Drawing.Point(149, 84);
            this.cbInfo.Name = "cbInfo";
            this.cbInfo.Size = new System.Drawing.Size(15, 14);
            this.cbInfo.TabIndex = 6;
            this.cbInfo.UseVisualStyleBackColor = true;
            this.cbInfo.CheckedChanged += new System.EventHandler(this.cbMeldungsart_CheckedChanged);
            // 
            // cbWarnung
            // 
            this.cbWarnung.AutoSize = true;
            this.cbWarnung.Checked = true;
            this.cbWarnung.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWarnung.Location = new System.Drawing.Point(149, 62);
            this.cbWarnung.Name = "cbWarnung";
            this.cbWarnung.Size = new System.Drawing.Size(15, 14);
            this.cbWarnung.TabIndex = 5;
            this.cbWarnung.UseVisualStyleBackColor = true;
            this.cbWarnung.CheckedChanged += new System.EventHandler(this.cbMeldungsart_CheckedChanged);
            // 
            // cbKritisch
            // 
            this.cbKritisch.AutoSize = true;
            this.cbKritisch.Checked = true;
            this.cbKritisch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbKritisch.Location = new System.Drawing.Point(149, 36);
            this.cbKritisch.Name = "cbKritisch";
            this.cbKritisch.Size = new System.Drawing.Size(15, 14);
            this.cbKritisch.TabIndex = 4;
            this.cbKritisch.UseVisualStyleBackColor = true;
            this.cbKritisch.CheckedChanged += new System.EventHandler(this.cbMeldungsart_CheckedChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(18, 83);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(69, 15);
            this.label8.TabIndex = 3;
            this.label8.Text = "Information";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(17, 59);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(57, 15);
            this.label7.TabIndex = 2;
            this.label7.Text = "Warnung";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(17, 36);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(112, 15);
            this.label6.TabIndex = 1;
            this.label6.Text = "Kritisches Problem";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(4, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(81, 15);
            this.label5.TabIndex = 0;
            this.label5.Text = "Meldungsart:";
            // 
            // lvMeldungen
            // 
            this.lvMeldungen.AllowColumnReorder = true;
            this.lvMeldungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvMeldungen.AusgewählteSpalte = 1;
            this.lvMeldungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvMeldungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chSymbol,
            this.chText,
            this.chArt,
            this.chBetroffen});
            this.lvMeldungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMeldungen.FullRowSelect = true;
            this.lvMeldungen.GridLines = true;
            this.lvMeldungen.HideSelection = false;
            this.lvMeldungen.Location = new System.Drawing.Point(228, 16);
            this.lvMeldungen.MultiSelect = true;
            this.lvMeldungen.Name = "lvMeldungen";
            this.lvMeldungen.Protected = false;
            this.lvMeldungen.Size = new System.Drawing.Size(778, 108);
            this.lvMeldungen.SmallImageList = this.imageList1;
            this.lvMeldungen.SortColumn = 1;
            this.lvMeldungen.SortiereSpalte = 1;
            this.lvMeldungen.SpalteAnpassen = true;
            this.lvMeldungen.SpaltenGeschützt = new int[4];
            this.lvMeldungen.TabIndex = 0;
            this.lvMeldungen.UseCompatibleStateImageBehavior = false;
            this.lvMeldungen.View = System.Windows.Forms.View.Details;
            this.lvMeldungen.ItemActivate += new System.EventHandler(this.lvMeldungen_ItemActivate);
            this.lvMeldungen.SelectedIndexChanged += new System.EventHandler(this.lvMeldungen_SelectedIndexChanged);
            // 
            // chSymbol
            // 
            this.chSymbol.Text = "";
            // 
            // chText
            // 
            this.chText.Text = "Beschreibung";
            this.chText.Width = 500;
            // 
            // chArt
            // 
            this.chArt.Text = "Meldungstyp";
            this.chArt.Width = 180;
            // 
            // chBetroffen
            // 
            this.chBetroffen.Text = "betroffen";
            this.chBetroffen.Width = 200;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            // 
            // splitterTop
            // 
            this.splitterTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterTop.Location = new System.Drawing.Point(0, 203);
            this.splitterTop.MinExtra = 50;
            this.splitterTop.MinSize = 45;
            this.splitterTop.Name = "splitterTop";
            this.splitterTop.Size = new System.Drawing.Size(1010, 15);
            this.splitterTop.TabIndex = 1;
            this.splitterTop.TabStop = false;
            // 
            // gbTop
            // 
            this.gbTop.Controls.Add(this.tabControlTop);
            this.gbTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbTop.Location = new System.Drawing.Point(0, 0);
            this.gbTop.Name = "gbTop";
            this.gbTop.Size = new System.Drawing.Size(1010, 203);
            this.gbTop.TabIndex = 0;
            this.gbTop.TabStop = false;
            // 
            // tabControlTop
            // 
            this.tabControlTop.ControlGuid = new System.Guid("b2d41132-168f-41fd-aebc-5424767f62ed");
            this.tabControlTop.Controls.Add(this.tabAnzeige);
            this.tabControlTop.Controls.Add(this.tabVorrat);
            this.tabControlTop.Controls.Add(this.tabSuche);
            this.tabControlTop.Controls.Add(this.tabMengenübersicht);
            this.tabControlTop.Controls.Add(this.tabAuswertung);
            this.tabControlTop.Controls.Add(this.tabStatus);
            this.tabControlTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlTop.Location = new System.Drawing.Point(3, 17);
            this.tabControlTop.Name = "tabControlTop";
            this.tabControlTop.SelectedIndex = 0;
            this.tabControlTop.Size = new System.Drawing.Size(1004, 183);
            this.tabControlTop.TabIndex = 0;
            this.tabControlTop.SelectedIndexChanged += new System.EventHandler(this.tabControlTop_SelectedIndexChanged);
            // 
            // tabAnzeige
            // 
            this.tabAnzeige.BackColor = System.Drawing.SystemColors.Control;
            this.tabAnzeige.Controls.Add(this.buLetzterToolTip);
            this.tabAnzeige.Controls.Add(this.tbToolTip);
            this.tabAnzeige.Controls.Add(this.zephirLabel3);
            this.tabAnzeige.Controls.Add(this.label1);
            this.tabAnzeige.Controls.Add(this.panel4);
            this.tabAnzeige.Controls.Add(this.zephirLabel1);
            this.tabAnzeige.Controls.Add(this.panel2);
            this.tabAnzeige.Location = new System.Drawing.Point(4, 24);
            this.tabAnzeige.Name = "tabAnzeige";
            this.tabAnzeige.Padding = new System.Windows.Forms.Padding(3);
            this.tabAnzeige.Size = new System.Drawing.Size(996, 155);
            this.tabAnzeige.TabIndex = 0;
            this.tabAnzeige.Text = "Anzeige";
            // 
            // buLetzterToolTip
            // 
            this.buLetzterToolTip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buLetzterToolTip.Image = ((System.Drawing.Image) (resources.GetObject("buLetzterToolTip.Image")));
            this.buLetzterToolTip.Location = new System.Drawing.Point(974, 3);
            this.buLetzterToolTip.Name = "buLetzterToolTip";
            this.buLetzterToolTip.Size = new System.Drawing.Size(16, 16);
            this.buLetzterToolTip.TabIndex = 65;
            this.toolTip.SetToolTip(this.buLetzterToolTip, "löscht Inhalt der Textbox \"letzter Tooltip\"");
            this.buLetzterToolTip.Click += new System.EventHandler(this.buLetzterToolTip_Click);
            // 
            // tbToolTip
            // 
            this.tbToolTip.AcceptsReturn = true;
            this.tbToolTip.AcceptsTab = true;
            this.tbToolTip.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbToolTip.BackColor = System.Drawing.Color.Beige;
            this.tbToolTip.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbToolTip.Location = new System.Drawing.Point(550, 22);
            this.tbToolTip.MaxLength = 65000;
            this.tbToolTip.Multiline = true;
            this.tbToolTip.Name = "tbToolTip";
            this.tbToolTip.Protected = true;
            this.tbToolTip.ProtectedSperre = true;
            this.tbToolTip.ReadOnly = true;
            this.tbToolTip.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbToolTip.Size = new System.Drawing.Size(440, 108);
            this.tbToolTip.TabForwardHandling = false;
            this.tbToolTip.TabIndex = 20;
            this.tbToolTip.TabStop = false;
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.AutoSize = true;
            this.zephirLabel3.Location = new System.Drawing.Point(543, 3);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(82, 15);
            this.zephirLabel3.TabIndex = 19;
            this.zephirLabel3.Text = "Letzter Tooltip";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 15);
            this.label1.TabIndex = 18;
            this.label1.Text = "Zeit-Werkbereich";
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.ucWerkbereich);
            this.panel4.Controls.Add(this.label2);
            this.panel4.Controls.Add(this.buGoto);
            this.panel4.Controls.Add(this.dtGoto);
            this.panel4.Controls.Add(this.cbMonat);
            this.panel4.Controls.Add(this.laJahr);
            this.panel4.Controls.Add(this.tbJahr);
            this.panel4.Controls.Add(this.laBis);
            this.panel4.Controls.Add(this.dtBis);
            this.panel4.Controls.Add(this.dtVon);
            this.panel4.Controls.Add(this.panelVonBis);
            this.panel4.Controls.Add(this.cbTimer);
            this.panel4.Location = new System.Drawing.Point(4, 21);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(318, 109);
            this.panel4.TabIndex = 17;
            // 
            // ucWerkbereich
            // 
            this.ucWerkbereich.Location = new System.Drawing.Point(87, 96);
            this.ucWerkbereich.Name = "ucWerkbereich";
            this.ucWerkbereich.Size = new System.Drawing.Size(215, 21);
            this.ucWerkbereich.TabIndex = 14;
            this.ucWerkbereich.TabStop = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(5, 99);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 15);
            this.label2.TabIndex = 13;
            this.label2.Text = "Werkbereich";
            // 
            // buGoto
            // 
            this.buGoto.Location = new System.Drawing.Point(87, 64);
            this.buGoto.Name = "buGoto";
            this.buGoto.Size = new System.Drawing.Size(72, 23);
            this.buGoto.TabIndex = 12;
            this.buGoto.Text = "Gehe zu...";
            this.buGoto.UseVisualStyleBackColor = true;
            this.buGoto.Click += new System.EventHandler(this.buGoto_Click);
            // 
            // dtGoto
            // 
            this.dtGoto.Algorithmus = WindowsControlLibrary.BaseControls.ZephirDateTimePicker.NORMAL;
            this.dtGoto.CustomFormat = null;
            this.dtGoto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtGoto.LeftAllign = false;
            this.dtGoto.Location = new System.Drawing.Point(166, 64);
            this.dtGoto.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dtGoto.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtGoto.Name = "dtGoto";
            this.dtGoto.Protected = false;
            this.dtGoto.Size = new System.Drawing.Size(136, 21);
            this.dtGoto.TabIndex = 11;
            this.dtGoto.TopAllign = false;
            // 
            // cbMonat
            // 
            this.cbMonat.BackColor = System.Drawing.Color.Beige;
            this.cbMonat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbMonat.FormattingEnabled = true;
            this.cbMonat.Location = new System.Drawing.Point(87, 29);
            this.cbMonat.Name = "cbMonat";
            this.cbMonat.SelectedID = 0;
            this.cbMonat.Size = new System.Drawing.Size(88, 23);
            this.cbMonat.TabIndex = 9;
            this.cbMonat.TabStop = false;
            this.cbMonat.SelectedIndexChanged += new System.EventHandler(this.cbMonat_SelectedIndexChanged);
            // 
            // laJahr
            // 
            this.laJahr.Location = new System.Drawing.Point(178, 36);
            this.laJahr.Name = "laJahr";
            this.laJahr.Size = new System.Drawing.Size(34, 15);
            this.laJahr.TabIndex = 8;
            this.laJahr.Text = "Jahr";
            this.laJahr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbJahr
            // 
            this.tbJahr.Location = new System.Drawing.Point(216, 30);
            this.tbJahr.MaxLength = 32767;
            this.tbJahr.Name = "tbJahr";
            this.tbJahr.Size = new System.Drawing.Size(86, 21);
            this.tbJahr.TabIndex = 7;
            this.tbJahr.Leave += new System.EventHandler(this.tbJahr_Leave);
            // 
            // laBis
            // 
            this.laBis.Location = new System.Drawing.Point(178, 8);
            this.laBis.Name = "laBis";
            this.laBis.Size = new System.Drawing.Size(25, 15);
            this.laBis.TabIndex = 6;
            this.laBis.Text = "bis";
            this.laBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtBis
            // 
            this.dtBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtBis.Location = new System.Drawing.Point(216, 5);
            this.dtBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dtBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtBis.Name = "dtBis";
            this.dtBis.Size = new System.Drawing.Size(88, 21);
            this.dtBis.TabIndex = 5;
            this.dtBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dtBis.Uhrzeitmöglich = false;
            this.dtBis.Leave += new System.EventHandler(this.dtBis_Leave);
            // 
            // dtVon
            // 
            this.dtVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtVon.Location = new System.Drawing.Point(87, 5);
            this.dtVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dtVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtVon.Name = "dtVon";
            this.dtVon.Size = new System.Drawing.Size(88, 21);
            this.dtVon.TabIndex = 4;
            this.dtVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dtVon.Uhrzeitmöglich = false;
            this.dtVon.Leave += new System.EventHandler(this.dtVon_Leave);
            // 
            // panelVonBis
            // 
            this.panelVonBis.Controls.Add(this.rbMonat);
            this.panelVonBis.Controls.Add(this.rbVon);
            this.panelVonBis.Location = new System.Drawing.Point(4, 4);
            this.panelVonBis.Name = "panelVonBis";
            this.panelVonBis.Size = new System.Drawing.Size(80, 48);
            this.panelVonBis.TabIndex = 3;
            // 
            // rbMonat
            // 
            this.rbMonat.Location = new System.Drawing.Point(1, 24);
            this.rbMonat.Name = "rbMonat";
            this.rbMonat.Size = new System.Drawing.Size(76, 19);
            this.rbMonat.TabIndex = 1;
            this.rbMonat.TabStop = true;
            this.rbMonat.Text = "Monat";
            this.rbMonat.UseVisualStyleBackColor = true;
            // 
            // rbVon
            // 
            this.rbVon.Location = new System.Drawing.Point(1, 2);
            this.rbVon.Name = "rbVon";
            this.rbVon.Size = new System.Drawing.Size(74, 19);
            this.rbVon.TabIndex = 0;
            this.rbVon.TabStop = true;
            this.rbVon.Text = "Von";
            this.rbVon.UseVisualStyleBackColor = true;
            this.rbVon.CheckedChanged += new System.EventHandler(this.rbVon_CheckedChanged);
            // 
            // cbTimer
            // 
            this.cbTimer.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbTimer.BackColor = System.Drawing.SystemColors.Control;
            this.cbTimer.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbTimer.Location = new System.Drawing.Point(2, 64);
            this.cbTimer.Name = "cbTimer";
            this.cbTimer.Size = new System.Drawing.Size(72, 23);
            this.cbTimer.TabIndex = 0;
            this.cbTimer.Text = "Timer";
            this.cbTimer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbTimer, "Timer für automatisches Neuladen");
            this.cbTimer.UseVisualStyleBackColor = true;
            this.cbTimer.CheckedChanged += new System.EventHandler(this.cbTimer_CheckedChanged);
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.AutoSize = true;
            this.zephirLabel1.Location = new System.Drawing.Point(352, 3);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(153, 15);
            this.zephirLabel1.TabIndex = 15;
            this.zephirLabel1.Text = "Planungsobjekte anzeigen";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.rbZeiterfassung);
            this.panel2.Controls.Add(this.rbAbwesenheiten);
            this.panel2.Controls.Add(this.rbSchichtModelle);
            this.panel2.Location = new System.Drawing.Point(355, 22);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(170, 106);
            this.panel2.TabIndex = 14;
            // 
            // rbZeiterfassung
            // 
            this.rbZeiterfassung.Location = new System.Drawing.Point(6, 54);
            this.rbZeiterfassung.Name = "rbZeiterfassung";
            this.rbZeiterfassung.Size = new System.Drawing.Size(159, 19);
            this.rbZeiterfassung.TabIndex = 2;
            this.rbZeiterfassung.TabStop = true;
            this.rbZeiterfassung.Text = "Zeiterfassung";
            this.rbZeiterfassung.UseVisualStyleBackColor = true;
            this.rbZeiterfassung.CheckedChanged += new System.EventHandler(this.rbZeiterfassung_CheckedChanged);
            // 
            // rbAbwesenheiten
            // 
            this.rbAbwesenheiten.Location = new System.Drawing.Point(6, 28);
            this.rbAbwesenheiten.Name = "rbAbwesenheiten";
            this.rbAbwesenheiten.Size = new System.Drawing.Size(159, 19);
            this.rbAbwesenheiten.TabIndex = 1;
            this.rbAbwesenheiten.TabStop = true;
            this.rbAbwesenheiten.Text = "Abwesenheiten";
            this.rbAbwesenheiten.UseVisualStyleBackColor = true;
            this.rbAbwesenheiten.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged);
            // 
            // rbSchichtModelle
            // 
            this.rbSchichtModelle.Location = new System.Drawing.Point(6, 6);
            this.rbSchichtModelle.Name = "rbSchichtModelle";
            this.rbSchichtModelle.Size = new System.Drawing.Size(159, 19);
            this.rbSchichtModelle.TabIndex = 0;
            this.rbSchichtModelle.TabStop = true;
            this.rbSchichtModelle.Text = "Schichtmodelle";
            this.rbSchichtModelle.UseVisualStyleBackColor = true;
            this.rbSchichtModelle.CheckedChanged += new System.EventHandler(this.rbSchichtModelle_CheckedChanged);
            // 
            // tabVorrat
            // 
            this.tabVorrat.BackColor = System.Drawing.SystemColors.Control;
            this.tabVorrat.Controls.Add(this.lvZuordungen);
            this.tabVorrat.Controls.Add(this.lvRessourcen);
            this.tabVorrat.Location = new System.Drawing.Point(4, 24);
            this.tabVorrat.Name = "tabVorrat";
            this.tabVorrat.Padding = new System.Windows.Forms.Padding(3);
            this.tabVorrat.Size = new System.Drawing.Size(996, 156);
            this.tabVorrat.TabIndex = 1;
            this.tabVorrat.Text = "Zuordnungen";
            // 
            // lvZuordungen
            // 
            this.lvZuordungen.AllowColumnReorder = true;
            this.lvZuordungen.AllowDrop = true;
            this.lvZuordungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvZuordungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvZuordungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chZRAuftrag,
            this.chArbeitsgangNr,
            this.chArbeitsgang,
            this.chPos,
            this.chSoll,
            this.chNetto,
            this.chBelegNr,
            this.chKunde,
            this.chHinweis});
            this.lvZuordungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvZuordungen.FullRowSelect = true;
            this.lvZuordungen.GridLines = true;
            this.lvZuordungen.HideSelection = false;
            this.lvZuordungen.Location = new System.Drawing.Point(3, 22);
            this.lvZuordungen.MultiSelect = true;
            this.lvZuordungen.Name = "lvZuordungen";
            this.lvZuordungen.Protected = false;
            this.lvZuordungen.Size = new System.Drawing.Size(680, 128);
            this.lvZuordungen.SpalteAnpassen = true;
            this.lvZuordungen.SpaltenGeschützt = new int[9];
            this.lvZuordungen.TabIndex = 0;
            this.lvZuordungen.UseCompatibleStateImageBehavior = false;
            this.lvZuordungen.View = System.Windows.Forms.View.Details;
            this.lvZuordungen.ItemActivate += new System.EventHandler(this.lvZuordungen_ItemActivate);
            this.lvZuordungen.SelectedIndexChanged += new System.EventHandler(this.lvZuordungen_SelectedIndexChanged);
            this.lvZuordungen.Leave += new System.EventHandler(this.lvZuordungen_Leave);
            this.lvZuordungen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvZuordungen_MouseDown);
            this.lvZuordungen.MouseLeave += new System.EventHandler(this.lvZuordungen_MouseLeave);
            this.lvZuordungen.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvZuordungen_MouseMove);
            this.lvZuordungen.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvZuordungen_MouseUp);
            // 
            // chZRAuftrag
            // 
            this.chZRAuftrag.Text = "Fertigungsauftrag";
            this.chZRAuftrag.Width = 113;
            // 
            // chArbeitsgangNr
            // 
            this.chArbeitsgangNr.Text = "Arbeitsgang-Nr";
            this.chArbeitsgangNr.Width = 115;
            // 
            // chArbeitsgang
            // 
            this.chArbeitsgang.Text = "Arbeitsgang";
            this.chArbeitsgang.Width = 108;
            // 
            // chPos
            // 
            this.chPos.Text = "FA-Pos";
            // 
            // chSoll
            // 
            this.chSoll.Text = "Sollmenge";
            // 
            // chNetto
            // 
            this.chNetto.Text = "Netto-Zeit";
            // 
            // chBelegNr
            // 
            this.chBelegNr.Text = "Beleg";
            // 
            // chKunde
            // 
            this.chKunde.Text = "Kunde";
            // 
            // chHinweis
            // 
            this.chHinweis.Text = "Kommentar";
            this.chHinweis.Width = 83;
            // 
            // lvRessourcen
            // 
            this.lvRessourcen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvRessourcen.BackColor = System.Drawing.Color.Beige;
            this.lvRessourcen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chRessNr,
            this.chRessBez});
            this.lvRessourcen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvRessourcen.GridLines = true;
            this.lvRessourcen.Location = new System.Drawing.Point(689, 22);
            this.lvRessourcen.MultiSelect = true;
            this.lvRessourcen.Name = "lvRessourcen";
            this.lvRessourcen.Protected = true;
            this.lvRessourcen.Size = new System.Drawing.Size(300, 128);
            this.lvRessourcen.SpalteAnpassen = true;
            this.lvRessourcen.SpaltenGeschützt = new int[2];
            this.lvRessourcen.TabIndex = 2;
            this.lvRessourcen.UseCompatibleStateImageBehavior = false;
            this.lvRessourcen.View = System.Windows.Forms.View.Details;
            // 
            // chRessNr
            // 
            this.chRessNr.Text = "Nummer";
            this.chRessNr.Width = 72;
            // 
            // chRessBez
            // 
            this.chRessBez.Text = "Bezeichnung";
            this.chRessBez.Width = 129;
            // 
            // tabSuche
            // 
            this.tabSuche.BackColor = System.Drawing.SystemColors.Control;
            this.tabSuche.Controls.Add(this.lvArbeitsgänge);
            this.tabSuche.Controls.Add(this.label3);
            this.tabSuche.Controls.Add(this.panel1);
            this.tabSuche.Location = new System.Drawing.Point(4, 24);
            this.tabSuche.Name = "tabSuche";
            this.tabSuche.Padding = new System.Windows.Forms.Padding(3);
            this.tabSuche.Size = new System.Drawing.Size(996, 156);
            this.tabSuche.TabIndex = 2;
            this.tabSuche.Text = "Suche";
            // 
            // lvArbeitsgänge
            // 
            this.lvArbeitsgänge.AllowColumnReorder = true;
            this.lvArbeitsgänge.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvArbeitsgänge.BackColor = System.Drawing.SystemColors.Window;
            this.lvArbeitsgänge.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPosition,
            this.chNummer,
            this.chAG,
            this.chSollMenge});
            this.lvArbeitsgänge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvArbeitsgänge.FullRowSelect = true;
            this.lvArbeitsgänge.GridLines = true;
            this.lvArbeitsgänge.HideSelection = false;
            this.lvArbeitsgänge.Location = new System.Drawing.Point(306, 22);
            this.lvArbeitsgänge.MultiSelect = true;
            this.lvArbeitsgänge.Name = "lvArbeitsgänge";
            this.lvArbeitsgänge.Protected = false;
            this.lvArbeitsgänge.Size = new System.Drawing.Size(677, 124);
            this.lvArbeitsgänge.SpalteAnpassen = true;
            this.lvArbeitsgänge.SpaltenGeschützt = new int[4];
            this.lvArbeitsgänge.TabIndex = 2;
            this.lvArbeitsgänge.UseCompatibleStateImageBehavior = false;
            this.lvArbeitsgänge.View = System.Windows.Forms.View.Details;
            this.lvArbeitsgänge.SelectedIndexChanged += new System.EventHandler(this.lvArbeitsgänge_SelectedIndexChanged);
            // 
            // chPosition
            // 
            this.chPosition.Text = "Pos.";
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nr.";
            // 
            // chAG
            // 
            this.chAG.Text = "Arbeitsgang";
            this.chAG.Width = 88;
            // 
            // chSollMenge
            // 
            this.chSollMenge.Text = "Sollmenge";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(107, 15);
            this.label3.TabIndex = 1;
            this.label3.Text = "Fertigungsauftrag:";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.buAuftragSuchen);
            this.panel1.Controls.Add(this.tbStatus);
            this.panel1.Controls.Add(this.tbFertig);
            this.panel1.Controls.Add(this.tbAnkunft);
            this.panel1.Controls.Add(this.tbKunde);
            this.panel1.Controls.Add(this.tbTech);
            this.panel1.Controls.Add(this.tbFA);
            this.panel1.Controls.Add(this.zephirLabel2);
            this.panel1.Controls.Add(this.buFinden);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.laTech);
            this.panel1.Controls.Add(this.laFA);
            this.panel1.Location = new System.Drawing.Point(7, 22);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(296, 124);
            this.panel1.TabIndex = 0;
            // 
            // buAuftragSuchen
            // 
            this.buAuftragSuchen.Location = new System.Drawing.Point(154, 6);
            this.buAuftragSuchen.Name = "buAuftragSuchen";
            this.buAuftragSuchen.Size = new System.Drawing.Size(19, 21);
            this.buAuftragSuchen.TabIndex = 36;
            this.buAuftragSuchen.UseVisualStyleBackColor = true;
            this.buAuftragSuchen.Click += new System.EventHandler(this.buAuftragSuchen_Click);
            // 
            // tbStatus
            // 
            this.tbStatus.BackColor = System.Drawing.Color.Beige;
            this.tbStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbStatus.Location = new System.Drawing.Point(173, 6);
            this.tbStatus.MaxLength = 32767;
            this.tbStatus.Name = "tbStatus";
            this.tbStatus.Protected = true;
            this.tbStatus.ReadOnly = true;
            this.tbStatus.Size = new System.Drawing.Size(114, 21);
            this.tbStatus.TabIndex = 10;
            this.tbStatus.TabStop = false;
            // 
            // tbFertig
            // 
            this.tbFertig.BackColor = System.Drawing.Color.Beige;
            this.tbFertig.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFertig.Location = new System.Drawing.Point(164, 74);
            this.tbFertig.MaxLength = 32767;
            this.tbFertig.Name = "tbFertig";
            this.tbFertig.Protected = true;
            this.tbFertig.ReadOnly = true;
            this.tbFertig.Size = new System.Drawing.Size(122, 21);
            this.tbFertig.TabIndex = 9;
            this.tbFertig.TabStop = false;
            // 
            // tbAnkunft
            // 
            this.tbAnkunft.BackColor = System.Drawing.Color.Beige;
            this.tbAnkunft.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAnkunft.Location = new System.Drawing.Point(55, 74);
            this.tbAnkunft.MaxLength = 32767;
            this.tbAnkunft.Name = "tbAnkunft";
            this.tbAnkunft.Protected = true;
            this.tbAnkunft.ReadOnly = true;
            this.tbAnkunft.Size = new System.Drawing.Size(108, 21);
            this.tbAnkunft.TabIndex = 8;
            this.tbAnkunft.TabStop = false;
            // 
            // tbKunde
            // 
            this.tbKunde.BackColor = System.Drawing.Color.Beige;
            this.tbKunde.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKunde.Location = new System.Drawing.Point(55, 52);
            this.tbKunde.MaxLength = 32767;
            this.tbKunde.Name = "tbKunde";
            this.tbKunde.Protected = true;
            this.tbKunde.ReadOnly = true;
            this.tbKunde.Size = new System.Drawing.Size(231, 21);
            this.tbKunde.TabIndex = 7;
            this.tbKunde.TabStop = false;
            // 
            // tbTech
            // 
            this.tbTech.BackColor = System.Drawing.Color.Beige;
            this.tbTech.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbTech.Location = new System.Drawing.Point(55, 29);
            this.tbTech.MaxLength = 32767;
            this.tbTech.Name = "tbTech";
            this.tbTech.Protected = true;
            this.tbTech.ReadOnly = true;
            this.tbTech.Size = new System.Drawing.Size(231, 21);
            this.tbTech.TabIndex = 6;
            this.tbTech.TabStop = false;
            // 
            // tbFA
            // 
            this.tbFA.Location = new System.Drawing.Point(55, 6);
            this.tbFA.MaxLength = 32767;
            this.tbFA.Name = "tbFA";
            this.tbFA.Size = new System.Drawing.Size(99, 21);
            this.tbFA.TabIndex = 5;
            this.tbFA.Leave += new System.EventHandler(this.tbFA_Leave);
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.AutoSize = true;
            this.zephirLabel2.Location = new System.Drawing.Point(4, 77);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(30, 15);
            this.zephirLabel2.TabIndex = 4;
            this.zephirLabel2.Text = "Zeit:";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buFinden
            // 
            this.buFinden.Location = new System.Drawing.Point(4, 99);
            this.buFinden.Name = "buFinden";
            this.buFinden.Size = new System.Drawing.Size(283, 23);
            this.buFinden.TabIndex = 3;
            this.buFinden.Text = "Arbeitsgang/Fertigungsauftrag finden";
            this.buFinden.UseVisualStyleBackColor = true;
            this.buFinden.Click += new System.EventHandler(this.buFinden_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 55);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(46, 15);
            this.label4.TabIndex = 2;
            this.label4.Text = "Kunde:";
            // 
            // laTech
            // 
            this.laTech.AutoSize = true;
            this.laTech.Location = new System.Drawing.Point(4, 33);
            this.laTech.Name = "laTech";
            this.laTech.Size = new System.Drawing.Size(36, 15);
            this.laTech.TabIndex = 1;
            this.laTech.Text = "Tech:";
            // 
            // laFA
            // 
            this.laFA.AutoSize = true;
            this.laFA.Location = new System.Drawing.Point(4, 9);
            this.laFA.Name = "laFA";
            this.laFA.Size = new System.Drawing.Size(23, 15);
            this.laFA.TabIndex = 0;
            this.laFA.Text = "FA:";
            // 
            // tabMengenübersicht
            // 
            this.tabMengenübersicht.BackColor = System.Drawing.SystemColors.Control;
            this.tabMengenübersicht.Controls.Add(this.rbLagerstruktur);
            this.tabMengenübersicht.Controls.Add(this.rbLageruebersicht);
            this.tabMengenübersicht.Controls.Add(this.rbMengeliste);
            this.tabMengenübersicht.Controls.Add(this.rbStueckliste);
            this.tabMengenübersicht.Location = new System.Drawing.Point(4, 24);
            this.tabMengenübersicht.Name = "tabMengenübersicht";
            this.tabMengenübersicht.Padding = new System.Windows.Forms.Padding(3);
            this.tabMengenübersicht.Size = new System.Drawing.Size(996, 156);
            this.tabMengenübersicht.TabIndex = 3;
            this.tabMengenübersicht.Text = "Mengenübersicht FA";
            // 
            // rbLagerstruktur
            // 
            this.rbLagerstruktur.AutoSize = true;
            this.rbLagerstruktur.Location = new System.Drawing.Point(8, 79);
            this.rbLagerstruktur.Name = "rbLagerstruktur";
            this.rbLagerstruktur.Size = new System.Drawing.Size(149, 19);
            this.rbLagerstruktur.TabIndex = 3;
            this.rbLagerstruktur.Text = "Lagerstrukturübersicht";
            this.rbLagerstruktur.UseVisualStyleBackColor = true;
            this.rbLagerstruktur.CheckedChanged += new System.EventHandler(this.rbLagerstruktur_CheckedChanged);
            // 
            // rbLageruebersicht
            // 
            this.rbLageruebersicht.AutoSize = true;
            this.rbLageruebersicht.Location = new System.Drawing.Point(8, 59);
            this.rbLageruebersicht.Name = "rbLageruebersicht";
            this.rbLageruebersicht.Size = new System.Drawing.Size(108, 19);
            this.rbLageruebersicht.TabIndex = 2;
            this.rbLageruebersicht.Text = "Lagerübersicht";
            this.rbLageruebersicht.UseVisualStyleBackColor = true;
            this.rbLageruebersicht.CheckedChanged += new System.EventHandler(this.rbLageruebersicht_CheckedChanged);
            // 
            // rbMengeliste
            // 
            this.rbMengeliste.AutoSize = true;
            this.rbMengeliste.Location = new System.Drawing.Point(8, 39);
            this.rbMengeliste.Name = "rbMengeliste";
            this.rbMengeliste.Size = new System.Drawing.Size(121, 19);
            this.rbMengeliste.TabIndex = 1;
            this.rbMengeliste.Text = "Mengenstückliste";
            this.rbMengeliste.UseVisualStyleBackColor = true;
            this.rbMengeliste.CheckedChanged += new System.EventHandler(this.rbMengeliste_CheckedChanged);
            // 
            // rbStueckliste
            // 
            this.rbStueckliste.AutoSize = true;
            this.rbStueckliste.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.rbStueckliste.Checked = true;
            this.rbStueckliste.Location = new System.Drawing.Point(8, 19);
            this.rbStueckliste.Name = "rbStueckliste";
            this.rbStueckliste.Size = new System.Drawing.Size(119, 19);
            this.rbStueckliste.TabIndex = 0;
            this.rbStueckliste.TabStop = true;
            this.rbStueckliste.Text = "Strukturstückliste";
            this.rbStueckliste.UseVisualStyleBackColor = false;
            this.rbStueckliste.CheckedChanged += new System.EventHandler(this.rbStueckliste_CheckedChanged);
            // 
            // tabAuswertung
            // 
            this.tabAuswertung.BackColor = System.Drawing.SystemColors.Control;
            this.tabAuswertung.Controls.Add(this.pnAuswertung);
            this.tabAuswertung.Controls.Add(this.gbAuswertung);
            this.tabAuswertung.Location = new System.Drawing.Point(4, 24);
            this.tabAuswertung.Name = "tabAuswertung";
            this.tabAuswertung.Padding = new System.Windows.Forms.Padding(3);
            this.tabAuswertung.Size = new System.Drawing.Size(996, 156);
            this.tabAuswertung.TabIndex = 4;
            this.tabAuswertung.Text = "Auswertung";
            // 
            // pnAuswertung
            // 
            this.pnAuswertung.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnAuswertung.BackColor = System.Drawing.SystemColors.Control;
            this.pnAuswertung.Controls.Add(this.panel6);
            this.pnAuswertung.Controls.Add(this.spAusw1);
            this.pnAuswertung.Controls.Add(this.panelFA);
            this.pnAuswertung.Location = new System.Drawing.Point(6, 146);
            this.pnAuswertung.Name = "pnAuswertung";
            this.pnAuswertung.Size = new System.Drawing.Size(989, 0);
            this.pnAuswertung.TabIndex = 97;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.panel8);
            this.panel6.Controls.Add(this.spAusw2);
            this.panel6.Controls.Add(this.panelBeleg);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 159);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(989, 0);
            this.panel6.TabIndex = 99;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.panelMO);
            this.panel8.Controls.Add(this.spAusw3);
            this.panel8.Controls.Add(this.panelAG);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(0, 119);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(989, 0);
            this.panel8.TabIndex = 101;
            // 
            // panelMO
            // 
            this.panelMO.BackColor = System.Drawing.SystemColors.Control;
            this.panelMO.Controls.Add(this.lvMO);
            this.panelMO.Controls.Add(this.zephirLabel23);
            this.panelMO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMO.Location = new System.Drawing.Point(0, 159);
            this.panelMO.Name = "panelMO";
            this.panelMO.Size = new System.Drawing.Size(989, 0);
            this.panelMO.TabIndex = 103;
            // 
            // lvMO
            // 
            this.lvMO.AllowColumnReorder = true;
            this.lvMO.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvMO.BackColor = System.Drawing.SystemColors.Window;
            this.lvMO.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMO,
            this.chMOkostenPlan,
            this.chMOkostenIst,
            this.chMOkhSoll,
            this.chMOkhIst,
            this.chMOzeitSoll,
            this.chMOzeitIst,
            this.chMOkostenRate,
            this.chMOzeitRate,
            this.chMObeginn,
            this.chMOende,
            this.chMObeginnIst,
            this.chMOendeIst});
            this.lvMO.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMO.FullRowSelect = true;
            this.lvMO.GridLines = true;
            this.lvMO.HideSelection = false;
            this.lvMO.Location = new System.Drawing.Point(1, 20);
            this.lvMO.MultiSelect = true;
            this.lvMO.Name = "lvMO";
            this.lvMO.Protected = false;
            this.lvMO.Size = new System.Drawing.Size(987, 278);
            this.lvMO.SpalteAnpassen = true;
            this.lvMO.SpaltenGeschützt = new int[13];
            this.lvMO.TabIndex = 95;
            this.lvMO.UseCompatibleStateImageBehavior = false;
            this.lvMO.View = System.Windows.Forms.View.Details;
            // 
            // chMO
            // 
            this.chMO.Text = "Monat";
            this.chMO.Width = 70;
            // 
            // chMOkostenPlan
            // 
            this.chMOkostenPlan.Text = "Plankosten";
            this.chMOkostenPlan.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMOkostenPlan.Width = 100;
            // 
            // chMOkostenIst
            // 
            this.chMOkostenIst.Text = "Istkosten";
            this.chMOkostenIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMOkostenIst.Width = 100;
            // 
            // chMOkhSoll
            // 
            this.chMOkhSoll.Text = "Kosten/h Soll";
            this.chMOkhSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMOkhSoll.Width = 100;
            // 
            // chMOkhIst
            // 
            this.chMOkhIst.Text = "Kosten/h Ist";
            this.chMOkhIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMOkhIst.Width = 100;
            // 
            // chMOzeitSoll
            // 
            this.chMOzeitSoll.Text = "Nettozeit Plan";
            this.chMOzeitSoll.Width = 100;
            // 
            // chMOzeitIst
            // 
            this.chMOzeitIst.Text = "Nettozeit Ist";
            this.chMOzeitIst.Width = 100;
            // 
            // chMOkostenRate
            // 
            this.chMOkostenRate.Text = "Kosten Ist/Soll";
            this.chMOkostenRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMOkostenRate.Width = 100;
            // 
            // chMOzeitRate
            // 
            this.chMOzeitRate.Text = "Zeit Ist/Soll";
            this.chMOzeitRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMOzeitRate.Width = 100;
            // 
            // chMObeginn
            // 
            this.chMObeginn.Text = "Beginn Plan";
            this.chMObeginn.Width = 130;
            // 
            // chMOende
            // 
            this.chMOende.Text = "Ende Plan";
            this.chMOende.Width = 130;
            // 
            // chMObeginnIst
            // 
            this.chMObeginnIst.Text = "Beginn Ist";
            this.chMObeginnIst.Width = 130;
            // 
            // chMOendeIst
            // 
            this.chMOendeIst.Text = "Ende Ist";
            this.chMOendeIst.Width = 130;
            // 
            // zephirLabel23
            // 
            this.zephirLabel23.AutoSize = true;
            this.zephirLabel23.Location = new System.Drawing.Point(4, 2);
            this.zephirLabel23.Name = "zephirLabel23";
            this.zephirLabel23.Size = new System.Drawing.Size(360, 15);
            this.zephirLabel23.TabIndex = 88;
            this.zephirLabel23.Text = "Kosten und Zeiten des ausgewählten Arbeitsganges nach Monat";
            this.zephirLabel23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // spAusw3
            // 
            this.spAusw3.Dock = System.Windows.Forms.DockStyle.Top;
            this.spAusw3.Location = new System.Drawing.Point(0, 144);
            this.spAusw3.MinExtra = 5;
            this.spAusw3.MinSize = 5;
            this.spAusw3.Name = "spAusw3";
            this.spAusw3.Size = new System.Drawing.Size(989, 15);
            this.spAusw3.TabIndex = 102;
            this.spAusw3.TabStop = false;
            // 
            // panelAG
            // 
            this.panelAG.BackColor = System.Drawing.SystemColors.Control;
            this.panelAG.Controls.Add(this.zephirLabel22);
            this.panelAG.Controls.Add(this.lvAG);
            this.panelAG.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAG.Location = new System.Drawing.Point(0, 0);
            this.panelAG.Name = "panelAG";
            this.panelAG.Size = new System.Drawing.Size(989, 144);
            this.panelAG.TabIndex = 101;
            // 
            // zephirLabel22
            // 
            this.zephirLabel22.AutoSize = true;
            this.zephirLabel22.Location = new System.Drawing.Point(4, 2);
            this.zephirLabel22.Name = "zephirLabel22";
            this.zephirLabel22.Size = new System.Drawing.Size(292, 15);
            this.zephirLabel22.TabIndex = 88;
            this.zephirLabel22.Text = "Arbeitsgänge des ausgewählten Fertigungsauftrags";
            this.zephirLabel22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvAG
            // 
            this.lvAG.AllowColumnReorder = true;
            this.lvAG.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvAG.BackColor = System.Drawing.SystemColors.Window;
            this.lvAG.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chAGpos,
            this.columnHeader1,
            this.chAGzuordnung,
            this.chAGbearbTyp,
            this.chAGkostenPlan,
            this.chAGkostenIst,
            this.chAGkostenPlanAnt,
            this.chAGkostenIstAnt,
            this.chAGkhSoll,
            this.chAGkhIst,
            this.chAGzeitSoll,
            this.chAGzeitIst,
            this.chAGkostenRate,
            this.chAGzeitRate,
            this.chAGbeginn,
            this.chAGende,
            this.chAGbeginnIst,
            this.chAGendeIst,
            this.chAGabgeschlossen,
            this.chAGzeLäuft});
            this.lvAG.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAG.FullRowSelect = true;
            this.lvAG.GridLines = true;
            this.lvAG.HideSelection = false;
            this.lvAG.Location = new System.Drawing.Point(1, 20);
            this.lvAG.MultiSelect = true;
            this.lvAG.Name = "lvAG";
            this.lvAG.Protected = false;
            this.lvAG.Size = new System.Drawing.Size(987, 124);
            this.lvAG.SpalteAnpassen = true;
            this.lvAG.SpaltenGeschützt = new int[20];
            this.lvAG.TabIndex = 94;
            this.lvAG.UseCompatibleStateImageBehavior = false;
            this.lvAG.View = System.Windows.Forms.View.Details;
            // 
            // chAGpos
            // 
            this.chAGpos.Text = "Pos.";
            this.chAGpos.Width = 70;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Arbeitsgang";
            this.columnHeader1.Width = 144;
            // 
            // chAGzuordnung
            // 
            this.chAGzuordnung.Text = "Maschine / FL";
            this.chAGzuordnung.Width = 157;
            // 
            // chAGbearbTyp
            // 
            this.chAGbearbTyp.Text = "TA / TS";
            this.chAGbearbTyp.Width = 100;
            // 
            // chAGkostenPlan
            // 
            this.chAGkostenPlan.Text = "Plankosten";
            this.chAGkostenPlan.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAGkostenPlan.Width = 100;
            // 
            // chAGkostenIst
            // 
            this.chAGkostenIst.Text = "Istkosten";
            this.chAGkostenIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAGkostenIst.Width = 100;
            // 
            // chAGkostenPlanAnt
            // 
            this.chAGkostenPlanAnt.Text = "Plankosten ant.";
            this.chAGkostenPlanAnt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAGkostenPlanAnt.Width = 100;
            // 
            // chAGkostenIstAnt
            // 
            this.chAGkostenIstAnt.Text = "Istkosten ant.";
            this.chAGkostenIstAnt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAGkostenIstAnt.Width = 100;
            // 
            // chAGkhSoll
            // 
            this.chAGkhSoll.Text = "Kosten/h Soll";
            this.chAGkhSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAGkhSoll.Width = 100;
            // 
            // chAGkhIst
            // 
            this.chAGkhIst.Text = "Kosten/h Ist";
            this.chAGkhIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAGkhIst.Width = 100;
            // 
            // chAGzeitSoll
            // 
            this.chAGzeitSoll.Text = "Nettozeit Plan";
            this.chAGzeitSoll.Width = 100;
            // 
            // chAGzeitIst
            // 
            this.chAGzeitIst.Text = "Nettozeit Ist";
            this.chAGzeitIst.Width = 100;
            // 
            // chAGkostenRate
            // 
            this.chAGkostenRate.Text = "Kosten Ist/Soll";
            this.chAGkostenRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAGkostenRate.Width = 100;
            // 
            // chAGzeitRate
            // 
            this.chAGzeitRate.Text = "Zeit Ist/Soll";
            this.chAGzeitRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAGzeitRate.Width = 100;
            // 
            // chAGbeginn
            // 
            this.chAGbeginn.Text = "Beginn Plan";
            this.chAGbeginn.Width = 130;
            // 
            // chAGende
            // 
            this.chAGende.Text = "Ende Plan";
            this.chAGende.Width = 130;
            // 
            // chAGbeginnIst
            // 
            this.chAGbeginnIst.Text = "Beginn Ist";
            this.chAGbeginnIst.Width = 130;
            // 
            // chAGendeIst
            // 
            this.chAGendeIst.Text = "Ende Ist";
            this.chAGendeIst.Width = 130;
            // 
            // chAGabgeschlossen
            // 
            this.chAGabgeschlossen.Text = "abgeschl.";
            this.chAGabgeschlossen.Width = 100;
            // 
            // chAGzeLäuft
            // 
            this.chAGzeLäuft.Text = "Zeiterfass.";
            this.chAGzeLäuft.Width = 100;
            // 
            // spAusw2
            // 
            this.spAusw2.Dock = System.Windows.Forms.DockStyle.Top;
            this.spAusw2.Location = new System.Drawing.Point(0, 104);
            this.spAusw2.MinExtra = 5;
            this.spAusw2.MinSize = 5;
            this.spAusw2.Name = "spAusw2";
            this.spAusw2.Size = new System.Drawing.Size(989, 15);
            this.spAusw2.TabIndex = 100;
            this.spAusw2.TabStop = false;
            // 
            // panelBeleg
            // 
            this.panelBeleg.BackColor = System.Drawing.SystemColors.Control;
            this.panelBeleg.Controls.Add(this.zephirLabel21);
            this.panelBeleg.Controls.Add(this.lvBelege);
            this.panelBeleg.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBeleg.Location = new System.Drawing.Point(0, 0);
            this.panelBeleg.Name = "panelBeleg";
            this.panelBeleg.Size = new System.Drawing.Size(989, 104);
            this.panelBeleg.TabIndex = 99;
            // 
            // zephirLabel21
            // 
            this.zephirLabel21.AutoSize = true;
            this.zephirLabel21.Location = new System.Drawing.Point(4, 2);
            this.zephirLabel21.Name = "zephirLabel21";
            this.zephirLabel21.Size = new System.Drawing.Size(396, 15);
            this.zephirLabel21.TabIndex = 88;
            this.zephirLabel21.Text = "zugeordnete Auftragswerte";
            this.zephirLabel21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvBelege
            // 
            this.lvBelege.AllowColumnReorder = true;
            this.lvBelege.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvBelege.BackColor = System.Drawing.SystemColors.Window;
            this.lvBelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.cbBelege,
            this.chBelegePos,
            this.chBelegeKndNr,
            this.chBelegeKunde,
            this.chBelegeMenge,
            this.chBelegeEP,
            this.chBelegeGP,
            this.chBelegeLiefer});
            this.lvBelege.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBelege.FullRowSelect = true;
            this.lvBelege.GridLines = true;
            this.lvBelege.HideSelection = false;
            this.lvBelege.Location = new System.Drawing.Point(1, 20);
            this.lvBelege.MultiSelect = true;
            this.lvBelege.Name = "lvBelege";
            this.lvBelege.Protected = false;
            this.lvBelege.Size = new System.Drawing.Size(987, 84);
            this.lvBelege.SpalteAnpassen = true;
            this.lvBelege.SpaltenGeschützt = new int[8];
            this.lvBelege.TabIndex = 93;
            this.lvBelege.UseCompatibleStateImageBehavior = false;
            this.lvBelege.View = System.Windows.Forms.View.Details;
            // 
            // cbBelege
            // 
            this.cbBelege.Text = "Beleg";
            this.cbBelege.Width = 80;
            // 
            // chBelegePos
            // 
            this.chBelegePos.Text = "Pos.";
            // 
            // chBelegeKndNr
            // 
            this.chBelegeKndNr.Text = "Kunde.-Nr.";
            this.chBelegeKndNr.Width = 100;
            // 
            // chBelegeKunde
            // 
            this.chBelegeKunde.Text = "Kunde";
            this.chBelegeKunde.Width = 130;
            // 
            // chBelegeMenge
            // 
            this.chBelegeMenge.Text = "Menge Artikel";
            this.chBelegeMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBelegeMenge.Width = 100;
            // 
            // chBelegeEP
            // 
            this.chBelegeEP.Text = "Einzelpreis";
            this.chBelegeEP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBelegeEP.Width = 100;
            // 
            // chBelegeGP
            // 
            this.chBelegeGP.Text = "Gesamtpreis";
            this.chBelegeGP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBelegeGP.Width = 100;
            // 
            // chBelegeLiefer
            // 
            this.chBelegeLiefer.Text = "Lieferdatum";
            this.chBelegeLiefer.Width = 100;
            // 
            // spAusw1
            // 
            this.spAusw1.Dock = System.Windows.Forms.DockStyle.Top;
            this.spAusw1.Location = new System.Drawing.Point(0, 144);
            this.spAusw1.MinExtra = 5;
            this.spAusw1.MinSize = 5;
            this.spAusw1.Name = "spAusw1";
            this.spAusw1.Size = new System.Drawing.Size(989, 15);
            this.spAusw1.TabIndex = 98;
            this.spAusw1.TabStop = false;
            // 
            // panelFA
            // 
            this.panelFA.BackColor = System.Drawing.SystemColors.Control;
            this.panelFA.Controls.Add(this.zephirLabel11);
            this.panelFA.Controls.Add(this.lvFA);
            this.panelFA.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFA.Location = new System.Drawing.Point(0, 0);
            this.panelFA.Name = "panelFA";
            this.panelFA.Size = new System.Drawing.Size(989, 144);
            this.panelFA.TabIndex = 97;
            // 
            // zephirLabel11
            // 
            this.zephirLabel11.Location = new System.Drawing.Point(4, 2);
            this.zephirLabel11.Name = "zephirLabel11";
            this.zephirLabel11.Size = new System.Drawing.Size(111, 15);
            this.zephirLabel11.TabIndex = 88;
            this.zephirLabel11.Text = "Fertigungsaufträge";
            this.zephirLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvFA
            // 
            this.lvFA.AllowColumnReorder = true;
            this.lvFA.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFA.BackColor = System.Drawing.SystemColors.Window;
            this.lvFA.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFA,
            this.chFAartikel,
            this.chFAwert,
            this.chFAkostenPlan,
            this.chFAkostenIst,
            this.chFAkostenPlanAnt,
            this.chFAkostenIstAnt,
            this.chFAwertIst,
            this.chFAkhSoll,
            this.chFAkhIst,
            this.chFAzeitPlan,
            this.chFAzeitIst,
            this.chFAkostenRate,
            this.chFAzeitRate,
            this.chFAbeginn,
            this.chFAende,
            this.chFAbeginnIst,
            this.chFAendeIst,
            this.chFAzeLäuft,
            this.chFAzn});
            this.lvFA.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvFA.FullRowSelect = true;
            this.lvFA.GridLines = true;
            this.lvFA.HideSelection = false;
            this.lvFA.Location = new System.Drawing.Point(1, 20);
            this.lvFA.MultiSelect = true;
            this.lvFA.Name = "lvFA";
            this.lvFA.Protected = false;
            this.lvFA.Size = new System.Drawing.Size(987, 124);
            this.lvFA.SpalteAnpassen = true;
            this.lvFA.SpaltenGeschützt = new int[20];
            this.lvFA.TabIndex = 90;
            this.lvFA.UseCompatibleStateImageBehavior = false;
            this.lvFA.View = System.Windows.Forms.View.Details;
            // 
            // chFA
            // 
            this.chFA.Text = "FA";
            this.chFA.Width = 70;
            // 
            // chFAartikel
            // 
            this.chFAartikel.Text = "Artikel";
            this.chFAartikel.Width = 100;
            // 
            // chFAwert
            // 
            this.chFAwert.Text = "Auftragswert";
            this.chFAwert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFAwert.Width = 100;
            // 
            // chFAkostenPlan
            // 
            this.chFAkostenPlan.Text = "Plankosten";
            this.chFAkostenPlan.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFAkostenPlan.Width = 100;
            // 
            // chFAkostenIst
            // 
            this.chFAkostenIst.Text = "Istkosten";
            this.chFAkostenIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFAkostenIst.Width = 100;
            // 
            // chFAkostenPlanAnt
            // 
            this.chFAkostenPlanAnt.Text = "Plankosten ant.";
            this.chFAkostenPlanAnt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFAkostenPlanAnt.Width = 100;
            // 
            // chFAkostenIstAnt
            // 
            this.chFAkostenIstAnt.Text = "Istkosten ant.";
            this.chFAkostenIstAnt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFAkostenIstAnt.Width = 100;
            // 
            // chFAwertIst
            // 
            this.chFAwertIst.Text = "Wert - Istkosten";
            this.chFAwertIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFAwertIst.Width = 100;
            // 
            // chFAkhSoll
            // 
            this.chFAkhSoll.Text = "Kosten/h Soll";
            this.chFAkhSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFAkhSoll.Width = 100;
            // 
            // chFAkhIst
            // 
            this.chFAkhIst.Text = "Kosten/h Ist";
            this.chFAkhIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFAkhIst.Width = 100;
            // 
            // chFAzeitPlan
            // 
            this.chFAzeitPlan.Text = "Nettozeit Plan";
            this.chFAzeitPlan.Width = 100;
            // 
            // chFAzeitIst
            // 
            this.chFAzeitIst.Text = "Nettozeit Ist";
            this.chFAzeitIst.Width = 100;
            // 
            // chFAkostenRate
            // 
            this.chFAkostenRate.Text = "Kosten Ist/Soll";
            this.chFAkostenRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFAkostenRate.Width = 100;
            // 
            // chFAzeitRate
            // 
            this.chFAzeitRate.Text = "Zeit Ist/Soll";
            this.chFAzeitRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chFAzeitRate.Width = 100;
            // 
            // chFAbeginn
            // 
            this.chFAbeginn.Text = "Beginn Plan";
            this.chFAbeginn.Width = 130;
            // 
            // chFAende
            // 
            this.chFAende.Text = "Ende Plan";
            this.chFAende.Width = 130;
            // 
            // chFAbeginnIst
            // 
            this.chFAbeginnIst.Text = "Beginn Ist";
            this.chFAbeginnIst.Width = 130;
            // 
            // chFAendeIst
            // 
            this.chFAendeIst.Text = "Ende Ist";
            this.chFAendeIst.Width = 130;
            // 
            // chFAzeLäuft
            // 
            this.chFAzeLäuft.Text = "Zeiterfass.";
            this.chFAzeLäuft.Width = 100;
            // 
            // chFAzn
            // 
            this.chFAzn.Text = "Zeichn.-Nr.";
            this.chFAzn.Width = 100;
            // 
            // gbAuswertung
            // 
            this.gbAuswertung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAuswertung.Controls.Add(this.la_Bis);
            this.gbAuswertung.Controls.Add(this.laVon);
            this.gbAuswertung.Controls.Add(this.laKunde);
            this.gbAuswertung.Controls.Add(this.laBeleg);
            this.gbAuswertung.Controls.Add(this.laFauftrag);
            this.gbAuswertung.Controls.Add(this.laMaschine);
            this.gbAuswertung.Controls.Add(this.laAG);
            this.gbAuswertung.Controls.Add(this.laTechnologie);
            this.gbAuswertung.Controls.Add(this.buAuswerten);
            this.gbAuswertung.Controls.Add(this.dt_Bis);
            this.gbAuswertung.Controls.Add(this.dt_Von);
            this.gbAuswertung.Controls.Add(this.ucKunde);
            this.gbAuswertung.Controls.Add(this.ucBeleg);
            this.gbAuswertung.Controls.Add(this.ucFerigungsauftrag);
            this.gbAuswertung.Controls.Add(this.ucMaschine);
            this.gbAuswertung.Controls.Add(this.ucArbeitsgang);
            this.gbAuswertung.Controls.Add(this.ucTechnologie);
            this.gbAuswertung.Location = new System.Drawing.Point(3, 3);
            this.gbAuswertung.Name = "gbAuswertung";
            this.gbAuswertung.Size = new System.Drawing.Size(990, 145);
            this.gbAuswertung.TabIndex = 0;
            this.gbAuswertung.TabStop = false;
            this.gbAuswertung.Text = "Auswahlkriterien";
            // 
            // la_Bis
            // 
            this.la_Bis.Location = new System.Drawing.Point(841, 22);
            this.la_Bis.Name = "la_Bis";
            this.la_Bis.Size = new System.Drawing.Size(49, 20);
            this.la_Bis.TabIndex = 16;
            this.la_Bis.Text = "bis";
            this.la_Bis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // laVon
            // 
            this.laVon.Location = new System.Drawing.Point(686, 22);
            this.laVon.Name = "laVon";
            this.laVon.Size = new System.Drawing.Size(55, 20);
            this.laVon.TabIndex = 15;
            this.laVon.Text = "Von";
            this.laVon.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // laKunde
            // 
            this.laKunde.Location = new System.Drawing.Point(356, 77);
            this.laKunde.Name = "laKunde";
            this.laKunde.Size = new System.Drawing.Size(104, 20);
            this.laKunde.TabIndex = 14;
            this.laKunde.Text = "Kunde";
            this.laKunde.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // laBeleg
            // 
            this.laBeleg.Location = new System.Drawing.Point(356, 51);
            this.laBeleg.Name = "laBeleg";
            this.laBeleg.Size = new System.Drawing.Size(104, 20);
            this.laBeleg.TabIndex = 13;
            this.laBeleg.Text = "Beleg";
            this.laBeleg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // laFauftrag
            // 
            this.laFauftrag.Location = new System.Drawing.Point(356, 22);
            this.laFauftrag.Name = "laFauftrag";
            this.laFauftrag.Size = new System.Drawing.Size(104, 20);
            this.laFauftrag.TabIndex = 12;
            this.laFauftrag.Text = "Fert.-Auftrag";
            this.laFauftrag.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // laMaschine
            // 
            this.laMaschine.Location = new System.Drawing.Point(6, 77);
            this.laMaschine.Name = "laMaschine";
            this.laMaschine.Size = new System.Drawing.Size(110, 20);
            this.laMaschine.TabIndex = 11;
            this.laMaschine.Text = "Maschine";
            this.laMaschine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laAG
            // 
            this.laAG.Location = new System.Drawing.Point(6, 51);
            this.laAG.Name = "laAG";
            this.laAG.Size = new System.Drawing.Size(110, 20);
            this.laAG.TabIndex = 10;
            this.laAG.Text = "Arbeitsgang";
            this.laAG.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laTechnologie
            // 
            this.laTechnologie.Location = new System.Drawing.Point(6, 22);
            this.laTechnologie.Name = "laTechnologie";
            this.laTechnologie.Size = new System.Drawing.Size(110, 20);
            this.laTechnologie.TabIndex = 9;
            this.laTechnologie.Text = "Technologie";
            this.laTechnologie.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buAuswerten
            // 
            this.buAuswerten.Location = new System.Drawing.Point(745, 51);
            this.buAuswerten.Name = "buAuswerten";
            this.buAuswerten.Size = new System.Drawing.Size(239, 23);
            this.buAuswerten.TabIndex = 8;
            this.buAuswerten.Text = "Auswerten";
            this.buAuswerten.UseVisualStyleBackColor = true;
            this.buAuswerten.Click += new System.EventHandler(this.buAuswerten_Click);
            // 
            // dt_Bis
            // 
            this.dt_Bis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dt_Bis.Location = new System.Drawing.Point(896, 20);
            this.dt_Bis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dt_Bis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dt_Bis.Name = "dt_Bis";
            this.dt_Bis.Size = new System.Drawing.Size(88, 21);
            this.dt_Bis.TabIndex = 7;
            this.dt_Bis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dt_Bis.Uhrzeitmöglich = false;
            this.dt_Bis.Leave += new System.EventHandler(this.dtBis_Leave);
            // 
            // dt_Von
            // 
            this.dt_Von.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dt_Von.Location = new System.Drawing.Point(747, 20);
            this.dt_Von.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dt_Von.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dt_Von.Name = "dt_Von";
            this.dt_Von.Size = new System.Drawing.Size(88, 21);
            this.dt_Von.TabIndex = 6;
            this.dt_Von.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dt_Von.Uhrzeitmöglich = false;
            this.dt_Von.Leave += new System.EventHandler(this.dtVon_Leave);
            // 
            // ucKunde
            // 
            this.ucKunde.AnsprechpartnerPflicht = false;
            this.ucKunde.KundenNummer = "";
            this.ucKunde.KundeValidieren = true;
            this.ucKunde.Location = new System.Drawing.Point(469, 76);
            this.ucKunde.Name = "ucKunde";
            this.ucKunde.Size = new System.Drawing.Size(211, 21);
            this.ucKunde.TabIndex = 5;
            // 
            // ucBeleg
            // 
            this.ucBeleg.Beleg = null;
            this.ucBeleg.BelegTyp = WindowsControlLibrary.Belege.BelegTyp.Undefiniert;
            this.ucBeleg.BezeichnungVisible = false;
            this.ucBeleg.Location = new System.Drawing.Point(469, 49);
            this.ucBeleg.Name = "ucBeleg";
            this.ucBeleg.Size = new System.Drawing.Size(87, 21);
            this.ucBeleg.TabIndex = 4;
            // 
            // ucFerigungsauftrag
            // 
            this.ucFerigungsauftrag.Fertigungsauftrag = null;
            this.ucFerigungsauftrag.Location = new System.Drawing.Point(469, 21);
            this.ucFerigungsauftrag.Name = "ucFerigungsauftrag";
            this.ucFerigungsauftrag.Size = new System.Drawing.Size(211, 21);
            this.ucFerigungsauftrag.TabIndex = 3;
            // 
            // ucMaschine
            // 
            this.ucMaschine.Location = new System.Drawing.Point(115, 77);
            this.ucMaschine.Name = "ucMaschine";
            this.ucMaschine.Ressource = null;
            this.ucMaschine.RessourcenNummer = "";
            this.ucMaschine.Size = new System.Drawing.Size(232, 22);
            this.ucMaschine.TabIndex = 2;
            this.ucMaschine.Typ = null;
            // 
            // ucArbeitsgang
            // 
            this.ucArbeitsgang.Arbeitsgang = null;
            this.ucArbeitsgang.ArbeitsgangNummer = "";
            this.ucArbeitsgang.Location = new System.Drawing.Point(115, 49);
            this.ucArbeitsgang.Name = "ucArbeitsgang";
            this.ucArbeitsgang.Size = new System.Drawing.Size(232, 21);
            this.ucArbeitsgang.TabIndex = 1;
            // 
            // ucTechnologie
            // 
            this.ucTechnologie.Location = new System.Drawing.Point(115, 21);
            this.ucTechnologie.Name = "ucTechnologie";
            this.ucTechnologie.Size = new System.Drawing.Size(232, 21);
            this.ucTechnologie.TabIndex = 0;
            // 
            // tabStatus
            // 
            this.tabStatus.BackColor = System.Drawing.SystemColors.Control;
            this.tabStatus.Controls.Add(this.gbStatus);
            this.tabStatus.Location = new System.Drawing.Point(4, 24);
            this.tabStatus.Name = "tabStatus";
            this.tabStatus.Size = new System.Drawing.Size(996, 155);
            this.tabStatus.TabIndex = 5;
            this.tabStatus.Text = "Status";
            // 
            // gbStatus
            // 
            this.gbStatus.Controls.Add(this.zephirLabel41);
            this.gbStatus.Controls.Add(this.zephirLabel42);
            this.gbStatus.Controls.Add(this.zephirLabel40);
            this.gbStatus.Controls.Add(this.zephirLabel39);
            this.gbStatus.Controls.Add(this.tbPrognose);
            this.gbStatus.Controls.Add(this.tbIststunden);
            this.gbStatus.Controls.Add(this.tbPlanstunden);
            this.gbStatus.Controls.Add(this.tbSollstunden);
            this.gbStatus.Controls.Add(this.gbFA);
            this.gbStatus.Controls.Add(this.gbMaschinen);
            this.gbStatus.Controls.Add(this.zephirLabel30);
            this.gbStatus.Controls.Add(this.zephirLabel32);
            this.gbStatus.Controls.Add(this.dbKostenFL);
            this.gbStatus.Controls.Add(this.zephirLabel28);
            this.gbStatus.Controls.Add(this.dbPrognose);
            this.gbStatus.Controls.Add(this.zephirLabel29);
            this.gbStatus.Controls.Add(this.dbIststunden);
            this.gbStatus.Controls.Add(this.zephirLabel31);
            this.gbStatus.Controls.Add(this.dbPlanstunden);
            this.gbStatus.Controls.Add(this.zephirLabel33);
            this.gbStatus.Controls.Add(this.dbSollstunden);
            this.gbStatus.Controls.Add(this.zephirLabel26);
            this.gbStatus.Controls.Add(this.zephirLabel27);
            this.gbStatus.Controls.Add(this.dbGewinn);
            this.gbStatus.Controls.Add(this.zephirLabel24);
            this.gbStatus.Controls.Add(this.zephirLabel25);
            this.gbStatus.Controls.Add(this.dbAuftragswert);
            this.gbStatus.Controls.Add(this.zephirLabel20);
            this.gbStatus.Controls.Add(this.zephirLabel19);
            this.gbStatus.Controls.Add(this.dbSollkosten);
            this.gbStatus.Controls.Add(this.buMonatZurück);
            this.gbStatus.Controls.Add(this.buMonatVor);
            this.gbStatus.Controls.Add(this.zephirLabel18);
            this.gbStatus.Controls.Add(this.cobMonat2);
            this.gbStatus.Controls.Add(this.tbJahr2);
            this.gbStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbStatus.Location = new System.Drawing.Point(0, 0);
            this.gbStatus.Name = "gbStatus";
            this.gbStatus.Size = new System.Drawing.Size(996, 155);
            this.gbStatus.TabIndex = 1;
            this.gbStatus.TabStop = false;
            // 
            // zephirLabel41
            // 
            this.zephirLabel41.AutoSize = true;
            this.zephirLabel41.Location = new System.Drawing.Point(676, 121);
            this.zephirLabel41.Name = "zephirLabel41";
            this.zephirLabel41.Size = new System.Drawing.Size(27, 15);
            this.zephirLabel41.TabIndex = 158;
            this.zephirLabel41.Text = "h  =";
            this.zephirLabel41.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel42
            // 
            this.zephirLabel42.AutoSize = true;
            this.zephirLabel42.Location = new System.Drawing.Point(676, 97);
            this.zephirLabel42.Name = "zephirLabel42";
            this.zephirLabel42.Size = new System.Drawing.Size(27, 15);
            this.zephirLabel42.TabIndex = 157;
            this.zephirLabel42.Text = "h  =";
            this.zephirLabel42.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel40
            // 
            this.zephirLabel40.AutoSize = true;
            this.zephirLabel40.Location = new System.Drawing.Point(676, 73);
            this.zephirLabel40.Name = "zephirLabel40";
            this.zephirLabel40.Size = new System.Drawing.Size(27, 15);
            this.zephirLabel40.TabIndex = 156;
            this.zephirLabel40.Text = "h  =";
            this.zephirLabel40.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel39
            // 
            this.zephirLabel39.AutoSize = true;
            this.zephirLabel39.Location = new System.Drawing.Point(676, 49);
            this.zephirLabel39.Name = "zephirLabel39";
            this.zephirLabel39.Size = new System.Drawing.Size(27, 15);
            this.zephirLabel39.TabIndex = 155;
            this.zephirLabel39.Text = "h  =";
            this.zephirLabel39.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbPrognose
            // 
            this.tbPrognose.BackColor = System.Drawing.Color.Beige;
            this.tbPrognose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPrognose.Location = new System.Drawing.Point(708, 120);
            this.tbPrognose.MaxLength = 32767;
            this.tbPrognose.Name = "tbPrognose";
            this.tbPrognose.Protected = true;
            this.tbPrognose.ReadOnly = true;
            this.tbPrognose.Size = new System.Drawing.Size(140, 21);
            this.tbPrognose.TabIndex = 154;
            this.tbPrognose.TabStop = false;
            this.toolTip.SetToolTip(this.tbPrognose, "Fertigungsauftrag oder -angebot");
            // 
            // tbIststunden
            // 
            this.tbIststunden.BackColor = System.Drawing.Color.Beige;
            this.tbIststunden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbIststunden.Location = new System.Drawing.Point(708, 96);
            this.tbIststunden.MaxLength = 32767;
            this.tbIststunden.Name = "tbIststunden";
            this.tbIststunden.Protected = true;
            this.tbIststunden.ReadOnly = true;
            this.tbIststunden.Size = new System.Drawing.Size(140, 21);
            this.tbIststunden.TabIndex = 153;
            this.tbIststunden.TabStop = false;
            this.toolTip.SetToolTip(this.tbIststunden, "Fertigungsauftrag oder -angebot");
            // 
            // tbPlanstunden
            // 
            this.tbPlanstunden.BackColor = System.Drawing.Color.Beige;
            this.tbPlanstunden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPlanstunden.Location = new System.Drawing.Point(708, 72);
            this.tbPlanstunden.MaxLength = 32767;
            this.tbPlanstunden.Name = "tbPlanstunden";
            this.tbPlanstunden.Protected = true;
            this.tbPlanstunden.ReadOnly = true;
            this.tbPlanstunden.Size = new System.Drawing.Size(140, 21);
            this.tbPlanstunden.TabIndex = 152;
            this.tbPlanstunden.TabStop = false;
            this.toolTip.SetToolTip(this.tbPlanstunden, "Fertigungsauftrag oder -angebot");
            // 
            // tbSollstunden
            // 
            this.tbSollstunden.BackColor = System.Drawing.Color.Beige;
            this.tbSollstunden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSollstunden.Location = new System.Drawing.Point(708, 48);
            this.tbSollstunden.MaxLength = 32767;
            this.tbSollstunden.Name = "tbSollstunden";
            this.tbSollstunden.Protected = true;
            this.tbSollstunden.ReadOnly = true;
            this.tbSollstunden.Size = new System.Drawing.Size(140, 21);
            this.tbSollstunden.TabIndex = 151;
            this.tbSollstunden.TabStop = false;
            this.toolTip.SetToolTip(this.tbSollstunden, "Fertigungsauftrag oder -angebot");
            // 
            // gbFA
            // 
            this.gbFA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbFA.Controls.Add(this.tlvFA);
            this.gbFA.Location = new System.Drawing.Point(4, 316);
            this.gbFA.Name = "gbFA";
            this.gbFA.Size = new System.Drawing.Size(988, 364);
            this.gbFA.TabIndex = 140;
            this.gbFA.TabStop = false;
            this.gbFA.Text = "Fertigungsaufträge";
            // 
            // tlvFA
            // 
            this.tlvFA.AllowColumnReorder = true;
            this.tlvFA.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlvFA.BackColor = System.Drawing.SystemColors.Window;
            this.tlvFA.CollapseOnDblClick = true;
            this.tlvFA.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTnummer,
            this.chTbezeichnung,
            this.chTmenge,
            this.chTwert,
            this.chTwertant,
            this.chTplank,
            this.chTistk,
            this.chTprognk,
            this.chTplanz,
            this.chTistz,
            this.chTprognz,
            this.chTbeginnp,
            this.chTendep,
            this.chTbeginni,
            this.chTendei,
            this.chThinweis,
            this.chTzn});
            this.tlvFA.Comparer = null;
            this.tlvFA.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvFA.FullRowSelect = false;
            this.tlvFA.GridLines = true;
            this.tlvFA.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.tlvFA.HideSelection = false;
            this.tlvFA.IsSortable = false;
            this.tlvFA.Location = new System.Drawing.Point(4, 16);
            this.tlvFA.MultiSelect = true;
            this.tlvFA.Name = "tlvFA";
            this.tlvFA.Protected = false;
            this.tlvFA.Size = new System.Drawing.Size(979, 344);
            this.tlvFA.SpalteAnpassen = true;
            this.tlvFA.SpaltenGeschützt = new int[17];
            this.tlvFA.SucheErmöglichen = false;
            this.tlvFA.TabIndex = 141;
            this.tlvFA.UseCompatibleStateImageBehavior = false;
            // 
            // chTnummer
            // 
            this.chTnummer.Text = "Nummer / Position";
            this.chTnummer.Width = 140;
            // 
            // chTbezeichnung
            // 
            this.chTbezeichnung.Text = "Bezeichnung";
            this.chTbezeichnung.Width = 120;
            // 
            // chTmenge
            // 
            this.chTmenge.Text = "Menge / Zuordnung";
            this.chTmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chTmenge.Width = 120;
            // 
            // chTwert
            // 
            this.chTwert.Text = "Auftragswert";
            this.chTwert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chTwert.Width = 100;
            // 
            // chTwertant
            // 
            this.chTwertant.Text = "Auftragsw. ant.";
            this.chTwertant.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chTwertant.Width = 120;
            // 
            // chTplank
            // 
            this.chTplank.Text = "Plankosten ant.";
            this.chTplank.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chTplank.Width = 100;
            // 
            // chTistk
            // 
            this.chTistk.Text = "Istkosten ant.";
            this.chTistk.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chTistk.Width = 100;
            // 
            // chTprognk
            // 
            this.chTprognk.Text = "Kosten progn.";
            this.chTprognk.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chTprognk.Width = 100;
            // 
            // chTplanz
            // 
            this.chTplanz.Text = "Planzeit ant.";
            this.chTplanz.Width = 100;
            // 
            // chTistz
            // 
            this.chTistz.Text = "Istzeit ant.";
            this.chTistz.Width = 100;
            // 
            // chTprognz
            // 
            this.chTprognz.Text = "Zeit progn.";
            this.chTprognz.Width = 100;
            // 
            // chTbeginnp
            // 
            this.chTbeginnp.Text = "Beginn Plan";
            this.chTbeginnp.Width = 130;
            // 
            // chTendep
            // 
            this.chTendep.Text = "Ende Plan / Liefert.";
            this.chTendep.Width = 130;
            // 
            // chTbeginni
            // 
            this.chTbeginni.Text = "Beginn Ist";
            this.chTbeginni.Width = 130;
            // 
            // chTendei
            // 
            this.chTendei.Text = "Ende ist";
            this.chTendei.Width = 130;
            // 
            // chThinweis
            // 
            this.chThinweis.Text = "Status";
            this.chThinweis.Width = 100;
            // 
            // chTzn
            // 
            this.chTzn.Text = "Zeichn.-Nr.";
            this.chTzn.Width = 100;
            // 
            // gbMaschinen
            // 
            this.gbMaschinen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbMaschinen.Controls.Add(this.zephirLabel43);
            this.gbMaschinen.Controls.Add(this.zephirLabel38);
            this.gbMaschinen.Controls.Add(this.ucSollStunden);
            this.gbMaschinen.Controls.Add(this.lvMaschinen);
            this.gbMaschinen.Controls.Add(this.ucIstStundenNetto);
            this.gbMaschinen.Controls.Add(this.ucPlanStundenNetto);
            this.gbMaschinen.Controls.Add(this.tbSollKosten);
            this.gbMaschinen.Controls.Add(this.zephirLabel37);
            this.gbMaschinen.Controls.Add(this.ucPlanStundenNettoAngebot);
            this.gbMaschinen.Controls.Add(this.zephirLabel36);
            this.gbMaschinen.Controls.Add(this.zephirLabel34);
            this.gbMaschinen.Controls.Add(this.zephirLabel35);
            this.gbMaschinen.Location = new System.Drawing.Point(4, 152);
            this.gbMaschinen.Name = "gbMaschinen";
            this.gbMaschinen.Size = new System.Drawing.Size(988, 160);
            this.gbMaschinen.TabIndex = 130;
            this.gbMaschinen.TabStop = false;
            this.gbMaschinen.Text = "Maschinen";
            // 
            // zephirLabel43
            // 
            this.zephirLabel43.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel43.AutoSize = true;
            this.zephirLabel43.Location = new System.Drawing.Point(966, 17);
            this.zephirLabel43.Name = "zephirLabel43";
            this.zephirLabel43.Size = new System.Drawing.Size(14, 15);
            this.zephirLabel43.TabIndex = 138;
            this.zephirLabel43.Text = "?";
            this.zephirLabel43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel38
            // 
            this.zephirLabel38.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel38.Location = new System.Drawing.Point(702, 40);
            this.zephirLabel38.Name = "zephirLabel38";
            this.zephirLabel38.Size = new System.Drawing.Size(115, 24);
            this.zephirLabel38.TabIndex = 120;
            this.zephirLabel38.Text = "Sollstunden netto";
            this.zephirLabel38.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucSollStunden
            // 
            this.ucSollStunden.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ucSollStunden.ComboboxProtected = true;
            this.ucSollStunden.EinheitenListe = null;
            this.ucSollStunden.EinheitenUmrechnen = true;
            this.ucSollStunden.Location = new System.Drawing.Point(823, 40);
            this.ucSollStunden.Name = "ucSollStunden";
            this.ucSollStunden.Protected = true;
            this.ucSollStunden.Size = new System.Drawing.Size(136, 24);
            this.ucSollStunden.TabIndex = 134;
            this.ucSollStunden.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucSollStunden.TextboxProtected = true;
            this.ucSollStunden.TextboxProtectedSperre = false;
            // 
            // lvMaschinen
            // 
            this.lvMaschinen.AllowColumnReorder = true;
            this.lvMaschinen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvMaschinen.BackColor = System.Drawing.SystemColors.Window;
            this.lvMaschinen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chSTmaschNr,
            this.chSTmaschBez,
            this.chSTsollh,
            this.chSTplanh,
            this.chSTplanhbis,
            this.chSTplanaus,
            this.chSTisth,
            this.chSTistaus,
            this.chSTplanrest,
            this.chSTsollk,
            this.chSTsollks,
            this.chSTplanks,
            this.chMengenZurueck,
            this.chAusschuss});
            this.lvMaschinen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMaschinen.FullRowSelect = true;
            this.lvMaschinen.GridLines = true;
            this.lvMaschinen.HideSelection = false;
            this.lvMaschinen.Location = new System.Drawing.Point(4, 16);
            this.lvMaschinen.Margin = new System.Windows.Forms.Padding(0);
            this.lvMaschinen.MultiSelect = true;
            this.lvMaschinen.Name = "lvMaschinen";
            this.lvMaschinen.Protected = false;
            this.lvMaschinen.Size = new System.Drawing.Size(683, 140);
            this.lvMaschinen.SpalteAnpassen = true;
            this.lvMaschinen.SpaltenGeschützt = new int[14];
            this.lvMaschinen.TabIndex = 131;
            this.lvMaschinen.UseCompatibleStateImageBehavior = false;
            this.lvMaschinen.View = System.Windows.Forms.View.Details;
            // 
            // chSTmaschNr
            // 
            this.chSTmaschNr.Text = "Nr.";
            this.chSTmaschNr.Width = 58;
            // 
            // chSTmaschBez
            // 
            this.chSTmaschBez.Text = "Bezeichnung";
            this.chSTmaschBez.Width = 157;
            // 
            // chSTsollh
            // 
            this.chSTsollh.Text = "Sollzeit";
            this.chSTsollh.Width = 120;
            // 
            // chSTplanh
            // 
            this.chSTplanh.Text = "Planzeit";
            this.chSTplanh.Width = 120;
            // 
            // chSTplanhbis
            // 
            this.chSTplanhbis.Text = "Planzeit bis jetzt";
            this.chSTplanhbis.Width = 120;
            // 
            // chSTplanaus
            // 
            this.chSTplanaus.Text = "Ausl. Plan";
            this.chSTplanaus.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSTplanaus.Width = 100;
            // 
            // chSTisth
            // 
            this.chSTisth.Text = "Istzeit (bis jetzt)";
            this.chSTisth.Width = 120;
            // 
            // chSTistaus
            // 
            this.chSTistaus.Text = "Ausl. Ist";
            this.chSTistaus.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSTistaus.Width = 120;
            // 
            // chSTplanrest
            // 
            this.chSTplanrest.Text = "Planzeit Rest";
            this.chSTplanrest.Width = 120;
            // 
            // chSTsollk
            // 
            this.chSTsollk.Text = "Sollkosten";
            this.chSTsollk.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSTsollk.Width = 100;
            // 
            // chSTsollks
            // 
            this.chSTsollks.Text = "?/h Soll";
            this.chSTsollks.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSTsollks.Width = 100;
            // 
            // chSTplanks
            // 
            this.chSTplanks.Text = "?/h Plan";
            this.chSTplanks.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSTplanks.Width = 100;
            // 
            // chMengenZurueck
            // 
            this.chMengenZurueck.Text = "Zurückgemeldete Mengen";
            // 
            // chAusschuss
            // 
            this.chAusschuss.Text = "Ausschuss";
            // 
            // ucIstStundenNetto
            // 
            this.ucIstStundenNetto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ucIstStundenNetto.ComboboxProtected = true;
            this.ucIstStundenNetto.EinheitenListe = null;
            this.ucIstStundenNetto.Location = new System.Drawing.Point(823, 112);
            this.ucIstStundenNetto.Name = "ucIstStundenNetto";
            this.ucIstStundenNetto.Protected = true;
            this.ucIstStundenNetto.Size = new System.Drawing.Size(136, 24);
            this.ucIstStundenNetto.TabIndex = 137;
            this.ucIstStundenNetto.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucIstStundenNetto.TextboxProtected = true;
            this.ucIstStundenNetto.TextboxProtectedSperre = false;
            // 
            // ucPlanStundenNetto
            // 
            this.ucPlanStundenNetto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ucPlanStundenNetto.ComboboxProtected = true;
            this.ucPlanStundenNetto.EinheitenListe = null;
            this.ucPlanStundenNetto.Location = new System.Drawing.Point(823, 88);
            this.ucPlanStundenNetto.Name = "ucPlanStundenNetto";
            this.ucPlanStundenNetto.Protected = true;
            this.ucPlanStundenNetto.Size = new System.Drawing.Size(136, 24);
            this.ucPlanStundenNetto.TabIndex = 136;
            this.ucPlanStundenNetto.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucPlanStundenNetto.TextboxProtected = true;
            this.ucPlanStundenNetto.TextboxProtectedSperre = false;
            // 
            // tbSollKosten
            // 
            this.tbSollKosten.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSollKosten.BackColor = System.Drawing.Color.Beige;
            this.tbSollKosten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSollKosten.Location = new System.Drawing.Point(823, 16);
            this.tbSollKosten.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbSollKosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSollKosten.Name = "tbSollKosten";
            this.tbSollKosten.Protected = true;
            this.tbSollKosten.ReadOnly = true;
            this.tbSollKosten.Size = new System.Drawing.Size(136, 21);
            this.tbSollKosten.TabIndex = 132;
            this.tbSollKosten.TabStop = false;
            this.tbSollKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // zephirLabel37
            // 
            this.zephirLabel37.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel37.Location = new System.Drawing.Point(702, 112);
            this.zephirLabel37.Name = "zephirLabel37";
            this.zephirLabel37.Size = new System.Drawing.Size(115, 24);
            this.zephirLabel37.TabIndex = 112;
            this.zephirLabel37.Text = "Iststunden netto";
            this.zephirLabel37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucPlanStundenNettoAngebot
            // 
            this.ucPlanStundenNettoAngebot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ucPlanStundenNettoAngebot.ComboboxProtected = true;
            this.ucPlanStundenNettoAngebot.EinheitenListe = null;
            this.ucPlanStundenNettoAngebot.Location = new System.Drawing.Point(823, 64);
            this.ucPlanStundenNettoAngebot.Name = "ucPlanStundenNettoAngebot";
            this.ucPlanStundenNettoAngebot.Protected = true;
            this.ucPlanStundenNettoAngebot.Size = new System.Drawing.Size(136, 24);
            this.ucPlanStundenNettoAngebot.TabIndex = 135;
            this.ucPlanStundenNettoAngebot.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucPlanStundenNettoAngebot.TextboxProtected = true;
            this.ucPlanStundenNettoAngebot.TextboxProtectedSperre = false;
            // 
            // zephirLabel36
            // 
            this.zephirLabel36.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel36.Location = new System.Drawing.Point(702, 88);
            this.zephirLabel36.Name = "zephirLabel36";
            this.zephirLabel36.Size = new System.Drawing.Size(115, 24);
            this.zephirLabel36.TabIndex = 111;
            this.zephirLabel36.Text = "Planstunden";
            this.zephirLabel36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel34
            // 
            this.zephirLabel34.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel34.Location = new System.Drawing.Point(702, 17);
            this.zephirLabel34.Name = "zephirLabel34";
            this.zephirLabel34.Size = new System.Drawing.Size(115, 20);
            this.zephirLabel34.TabIndex = 109;
            this.zephirLabel34.Text = "Sollkosten";
            this.zephirLabel34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel35
            // 
            this.zephirLabel35.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel35.Location = new System.Drawing.Point(702, 64);
            this.zephirLabel35.Name = "zephirLabel35";
            this.zephirLabel35.Size = new System.Drawing.Size(115, 24);
            this.zephirLabel35.TabIndex = 110;
            this.zephirLabel35.Text = "Angebote netto";
            this.zephirLabel35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel30
            // 
            this.zephirLabel30.AutoSize = true;
            this.zephirLabel30.Location = new System.Drawing.Point(372, 97);
            this.zephirLabel30.Name = "zephirLabel30";
            this.zephirLabel30.Size = new System.Drawing.Size(14, 15);
            this.zephirLabel30.TabIndex = 104;
            this.zephirLabel30.Text = "?";
            this.zephirLabel30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel32
            // 
            this.zephirLabel32.Location = new System.Drawing.Point(12, 97);
            this.zephirLabel32.Name = "zephirLabel32";
            this.zephirLabel32.Size = new System.Drawing.Size(234, 20);
            this.zephirLabel32.TabIndex = 103;
            this.zephirLabel32.Text = "Kosten Fremdleistungen anteilig";
            this.zephirLabel32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbKostenFL
            // 
            this.dbKostenFL.BackColor = System.Drawing.Color.Beige;
            this.dbKostenFL.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dbKostenFL.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dbKostenFL.Location = new System.Drawing.Point(252, 96);
            this.dbKostenFL.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.dbKostenFL.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dbKostenFL.Name = "dbKostenFL";
            this.dbKostenFL.Protected = true;
            this.dbKostenFL.ReadOnly = true;
            this.dbKostenFL.Size = new System.Drawing.Size(108, 21);
            this.dbKostenFL.TabIndex = 102;
            this.dbKostenFL.TabStop = false;
            this.dbKostenFL.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // zephirLabel28
            // 
            this.zephirLabel28.Location = new System.Drawing.Point(428, 121);
            this.zephirLabel28.Name = "zephirLabel28";
            this.zephirLabel28.Size = new System.Drawing.Size(126, 20);
            this.zephirLabel28.TabIndex = 100;
            this.zephirLabel28.Text = "Prognose";
            this.zephirLabel28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip.SetToolTip(this.zephirLabel28, "Iststunden von Monatsanfang bis jetzt + Sollstunden von jetzt bis Monatsende");
            // 
            // dbPrognose
            // 
            this.dbPrognose.BackColor = System.Drawing.Color.Beige;
            this.dbPrognose.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dbPrognose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dbPrognose.Location = new System.Drawing.Point(560, 120);
            this.dbPrognose.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dbPrognose.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dbPrognose.Name = "dbPrognose";
            this.dbPrognose.Protected = true;
            this.dbPrognose.ReadOnly = true;
            this.dbPrognose.Size = new System.Drawing.Size(108, 21);
            this.dbPrognose.TabIndex = 124;
            this.dbPrognose.TabStop = false;
            this.dbPrognose.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // zephirLabel29
            // 
            this.zephirLabel29.Location = new System.Drawing.Point(428, 97);
            this.zephirLabel29.Name = "zephirLabel29";
            this.zephirLabel29.Size = new System.Drawing.Size(126, 20);
            this.zephirLabel29.TabIndex = 98;
            this.zephirLabel29.Text = "Iststunden bis jetzt";
            this.zephirLabel29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbIststunden
            // 
            this.dbIststunden.BackColor = System.Drawing.Color.Beige;
            this.dbIststunden.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dbIststunden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dbIststunden.Location = new System.Drawing.Point(560, 96);
            this.dbIststunden.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dbIststunden.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dbIststunden.Name = "dbIststunden";
            this.dbIststunden.Protected = true;
            this.dbIststunden.ReadOnly = true;
            this.dbIststunden.Size = new System.Drawing.Size(108, 21);
            this.dbIststunden.TabIndex = 123;
            this.dbIststunden.TabStop = false;
            this.dbIststunden.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // zephirLabel31
            // 
            this.zephirLabel31.Location = new System.Drawing.Point(428, 73);
            this.zephirLabel31.Name = "zephirLabel31";
            this.zephirLabel31.Size = new System.Drawing.Size(126, 20);
            this.zephirLabel31.TabIndex = 95;
            this.zephirLabel31.Text = "Planstunden";
            this.zephirLabel31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbPlanstunden
            // 
            this.dbPlanstunden.BackColor = System.Drawing.Color.Beige;
            this.dbPlanstunden.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dbPlanstunden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dbPlanstunden.Location = new System.Drawing.Point(560, 72);
            this.dbPlanstunden.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dbPlanstunden.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dbPlanstunden.Name = "dbPlanstunden";
            this.dbPlanstunden.Protected = true;
            this.dbPlanstunden.ReadOnly = true;
            this.dbPlanstunden.Size = new System.Drawing.Size(108, 21);
            this.dbPlanstunden.TabIndex = 122;
            this.dbPlanstunden.TabStop = false;
            this.dbPlanstunden.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // zephirLabel33
            // 
            this.zephirLabel33.Location = new System.Drawing.Point(428, 49);
            this.zephirLabel33.Name = "zephirLabel33";
            this.zephirLabel33.Size = new System.Drawing.Size(126, 20);
            this.zephirLabel33.TabIndex = 92;
            this.zephirLabel33.Text = "Sollstunden";
            this.zephirLabel33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbSollstunden
            // 
            this.dbSollstunden.BackColor = System.Drawing.Color.Beige;
            this.dbSollstunden.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dbSollstunden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dbSollstunden.Location = new System.Drawing.Point(560, 48);
            this.dbSollstunden.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dbSollstunden.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dbSollstunden.Name = "dbSollstunden";
            this.dbSollstunden.Protected = true;
            this.dbSollstunden.ReadOnly = true;
            this.dbSollstunden.Size = new System.Drawing.Size(108, 21);
            this.dbSollstunden.TabIndex = 121;
            this.dbSollstunden.TabStop = false;
            this.dbSollstunden.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // zephirLabel26
            // 
            this.zephirLabel26.AutoSize = true;
            this.zephirLabel26.Location = new System.Drawing.Point(372, 121);
            this.zephirLabel26.Name = "zephirLabel26";
            this.zephirLabel26.Size = new System.Drawing.Size(14, 15);
            this.zephirLabel26.TabIndex = 90;
            this.zephirLabel26.Text = "?";
            this.zephirLabel26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel27
            // 
            this.zephirLabel27.Location = new System.Drawing.Point(12, 121);
            this.zephirLabel27.Name = "zephirLabel27";
            this.zephirLabel27.Size = new System.Drawing.Size(234, 20);
            this.zephirLabel27.TabIndex = 89;
            this.zephirLabel27.Text = "Auftragswert - Sollkosten - Kosten FL";
            this.zephirLabel27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbGewinn
            // 
            this.dbGewinn.BackColor = System.Drawing.Color.Beige;
            this.dbGewinn.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dbGewinn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dbGewinn.Location = new System.Drawing.Point(252, 120);
            this.dbGewinn.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.dbGewinn.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.dbGewinn.Name = "dbGewinn";
            this.dbGewinn.Protected = true;
            this.dbGewinn.ReadOnly = true;
            this.dbGewinn.Size = new System.Drawing.Size(108, 21);
            this.dbGewinn.TabIndex = 104;
            this.dbGewinn.TabStop = false;
            this.dbGewinn.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // zephirLabel24
            // 
            this.zephirLabel24.AutoSize = true;
            this.zephirLabel24.Location = new System.Drawing.Point(372, 73);
            this.zephirLabel24.Name = "zephirLabel24";
            this.zephirLabel24.Size = new System.Drawing.Size(14, 15);
            this.zephirLabel24.TabIndex = 87;
            this.zephirLabel24.Text = "?";
            this.zephirLabel24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel25
            // 
            this.zephirLabel25.Location = new System.Drawing.Point(12, 72);
            this.zephirLabel25.Name = "zephirLabel25";
            this.zephirLabel25.Size = new System.Drawing.Size(234, 21);
            this.zephirLabel25.TabIndex = 86;
            this.zephirLabel25.Text = "Auftragswert anteilig";
            this.zephirLabel25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbAuftragswert
            // 
            this.dbAuftragswert.BackColor = System.Drawing.Color.Beige;
            this.dbAuftragswert.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dbAuftragswert.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dbAuftragswert.Location = new System.Drawing.Point(252, 72);
            this.dbAuftragswert.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.dbAuftragswert.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dbAuftragswert.Name = "dbAuftragswert";
            this.dbAuftragswert.Protected = true;
            this.dbAuftragswert.ReadOnly = true;
            this.dbAuftragswert.Size = new System.Drawing.Size(108, 21);
            this.dbAuftragswert.TabIndex = 85;
            this.dbAuftragswert.TabStop = false;
            this.dbAuftragswert.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // zephirLabel20
            // 
            this.zephirLabel20.AutoSize = true;
            this.zephirLabel20.Location = new System.Drawing.Point(372, 49);
            this.zephirLabel20.Name = "zephirLabel20";
            this.zephirLabel20.Size = new System.Drawing.Size(14, 15);
            this.zephirLabel20.TabIndex = 84;
            this.zephirLabel20.Text = "?";
            this.zephirLabel20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel19
            // 
            this.zephirLabel19.Location = new System.Drawing.Point(12, 48);
            this.zephirLabel19.Name = "zephirLabel19";
            this.zephirLabel19.Size = new System.Drawing.Size(234, 21);
            this.zephirLabel19.TabIndex = 83;
            this.zephirLabel19.Text = "Sollkosten";
            this.zephirLabel19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbSollkosten
            // 
            this.dbSollkosten.BackColor = System.Drawing.Color.Beige;
            this.dbSollkosten.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dbSollkosten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dbSollkosten.Location = new System.Drawing.Point(252, 48);
            this.dbSollkosten.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.dbSollkosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dbSollkosten.Name = "dbSollkosten";
            this.dbSollkosten.Protected = true;
            this.dbSollkosten.ReadOnly = true;
            this.dbSollkosten.Size = new System.Drawing.Size(108, 21);
            this.dbSollkosten.TabIndex = 82;
            this.dbSollkosten.TabStop = false;
            this.dbSollkosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // buMonatZurück
            // 
            this.buMonatZurück.Image = ((System.Drawing.Image)(resources.GetObject("buMonatZurück.Image")));
            this.buMonatZurück.Location = new System.Drawing.Point(292, 16);
            this.buMonatZurück.Name = "buMonatZurück";
            this.buMonatZurück.Size = new System.Drawing.Size(24, 22);
            this.buMonatZurück.TabIndex = 80;
            this.toolTip.SetToolTip(this.buMonatZurück, "bewegt Ansicht auf dem Zeitstrahl nach links");
            this.buMonatZurück.Click += new System.EventHandler(this.buMonatZurück_Click);
            // 
            // buMonatVor
            // 
            this.buMonatVor.Image = ((System.Drawing.Image)(resources.GetObject("buMonatVor.Image")));
            this.buMonatVor.Location = new System.Drawing.Point(316, 16);
            this.buMonatVor.Name = "buMonatVor";
            this.buMonatVor.Size = new System.Drawing.Size(24, 22);
            this.buMonatVor.TabIndex = 81;
            this.toolTip.SetToolTip(this.buMonatVor, "bewegt Ansicht auf dem Zeitstrahl nach rechts");
            this.buMonatVor.Click += new System.EventHandler(this.buMonatVor_Click);
            // 
            // zephirLabel18
            // 
            this.zephirLabel18.Location = new System.Drawing.Point(12, 16);
            this.zephirLabel18.Name = "zephirLabel18";
            this.zephirLabel18.Size = new System.Drawing.Size(106, 21);
            this.zephirLabel18.TabIndex = 79;
            this.zephirLabel18.Text = "Monat";
            this.zephirLabel18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobMonat2
            // 
            this.cobMonat2.BackColor = System.Drawing.SystemColors.Window;
            this.cobMonat2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobMonat2.FormattingEnabled = true;
            this.cobMonat2.Location = new System.Drawing.Point(124, 16);
            this.cobMonat2.Name = "cobMonat2";
            this.cobMonat2.SelectedID = 0;
            this.cobMonat2.Size = new System.Drawing.Size(108, 23);
            this.cobMonat2.TabIndex = 51;
            // 
            // tbJahr2
            // 
            this.tbJahr2.AcceptsReturn = true;
            this.tbJahr2.AcceptsTab = true;
            this.tbJahr2.BackColor = System.Drawing.SystemColors.Window;
            this.tbJahr2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJahr2.Location = new System.Drawing.Point(232, 16);
            this.tbJahr2.MaxLength = 11;
            this.tbJahr2.Name = "tbJahr2";
            this.tbJahr2.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbJahr2.Size = new System.Drawing.Size(60, 21);
            this.tbJahr2.TabForwardHandling = false;
            this.tbJahr2.TabIndex = 52;
            // 
            // ilButton
            // 
            this.ilButton.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButton.ImageStream")));
            this.ilButton.TransparentColor = System.Drawing.Color.Transparent;
            this.ilButton.Images.SetKeyName(0, "Neu.gif");
            this.ilButton.Images.SetKeyName(1, "rückgängig.gif");
            this.ilButton.Images.SetKeyName(2, "wiederholen.gif");
            this.ilButton.Images.SetKeyName(3, "vergrößern2.gif");
            this.ilButton.Images.SetKeyName(4, "verkleinern2.gif");
            this.ilButton.Images.SetKeyName(5, "Filter.gif");
            this.ilButton.Images.SetKeyName(6, "verkleinern2.gif");
            this.ilButton.Images.SetKeyName(7, "vergrößern2.gif");
            // 
            // miEndgueltug
            // 
            this.miEndgueltug.Name = "miEndgueltug";
            this.miEndgueltug.Size = new System.Drawing.Size(238, 22);
            this.miEndgueltug.Text = "Endgültig speichern";
            this.miEndgueltug.Click += new System.EventHandler(this.miEndgueltug_Click);
            // 
            // miVarianteSpeichern
            // 
            this.miVarianteSpeichern.Name = "miVarianteSpeichern";
            this.miVarianteSpeichern.Size = new System.Drawing.Size(238, 22);
            this.miVarianteSpeichern.Text = "Als Planungsvariante speichern";
            this.miVarianteSpeichern.Click += new System.EventHandler(this.miVarianteSpeichern_Click);
            // 
            // tsSpeichernAlle
            // 
            this.tsSpeichernAlle.AutoSize = false;
            this.tsSpeichernAlle.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miEndgueltug,
            this.miVarianteSpeichern});
            this.tsSpeichernAlle.Image = ((System.Drawing.Image)(resources.GetObject("tsSpeichernAlle.Image")));
            this.tsSpeichernAlle.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsSpeichernAlle.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsSpeichernAlle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsSpeichernAlle.Name = "tsSpeichernAlle";
            this.tsSpeichernAlle.Size = new System.Drawing.Size(81, 36);
            this.tsSpeichernAlle.Text = "Speichern";
            this.tsSpeichernAlle.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsSpeichernAlle.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsSpeichernAlle.ToolTipText = "Speichert die Planungen";
            // 
            // tsStundenansicht
            // 
            this.tsStundenansicht.Name = "tsStundenansicht";
            this.tsStundenansicht.Size = new System.Drawing.Size(23, 23);
            // 
            // tsTagesansicht
            // 
            this.tsTagesansicht.Name = "tsTagesansicht";
            this.tsTagesansicht.Size = new System.Drawing.Size(23, 23);
            // 
            // tsWochenansicht
            // 
            this.tsWochenansicht.Name = "tsWochenansicht";
            this.tsWochenansicht.Size = new System.Drawing.Size(23, 23);
            // 
            // tsUndo
            // 
            this.tsUndo.AutoSize = false;
            this.tsUndo.Image = ((System.Drawing.Image)(resources.GetObject("tsUndo.Image")));
            this.tsUndo.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsUndo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsUndo.Name = "tsUndo";
            this.tsUndo.Size = new System.Drawing.Size(70, 36);
            this.tsUndo.Text = "Rückg.";
            this.tsUndo.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsUndo.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsUndo.ToolTipText = "Macht die letzte Änderung bzw. das letzte Redo rückgängig";
            // 
            // tsRedo
            // 
            this.tsRedo.AutoSize = false;
            this.tsRedo.Image = ((System.Drawing.Image)(resources.GetObject("tsRedo.Image")));
            this.tsRedo.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsRedo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsRedo.Name = "tsRedo";
            this.tsRedo.Size = new System.Drawing.Size(70, 36);
            this.tsRedo.Text = "Wiederh.";
            this.tsRedo.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsRedo.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsRedo.ToolTipText = "Macht das letzte Undo rückgängig";
            // 
            // tsAuftragEinplanen
            // 
            this.tsAuftragEinplanen.AutoSize = false;
            this.tsAuftragEinplanen.Image = ((System.Drawing.Image)(resources.GetObject("tsAuftragEinplanen.Image")));
            this.tsAuftragEinplanen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsAuftragEinplanen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsAuftragEinplanen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsAuftragEinplanen.Name = "tsAuftragEinplanen";
            this.tsAuftragEinplanen.Size = new System.Drawing.Size(70, 36);
            this.tsAuftragEinplanen.Text = "FA laden";
            this.tsAuftragEinplanen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsAuftragEinplanen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsAuftragEinplanen.ToolTipText = "Plant einen Fertigungsauftrag in den Leitstand ein";
            // 
            // tsGrößerZeit
            // 
            this.tsGrößerZeit.AutoSize = false;
            this.tsGrößerZeit.Image = ((System.Drawing.Image)(resources.GetObject("tsGrößerZeit.Image")));
            this.tsGrößerZeit.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsGrößerZeit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsGrößerZeit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsGrößerZeit.Name = "tsGrößerZeit";
            this.tsGrößerZeit.Size = new System.Drawing.Size(70, 36);
            this.tsGrößerZeit.Text = "Zeitskala +";
            this.tsGrößerZeit.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsGrößerZeit.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsGrößerZeit.ToolTipText = "Zoomt in den Anzeigebereich hinein Strg + \'+\'";
            // 
            // tsEinstellungen
            // 
            this.tsEinstellungen.AutoSize = false;
            this.tsEinstellungen.Image = ((System.Drawing.Image)(resources.GetObject("tsEinstellungen.Image")));
            this.tsEinstellungen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsEinstellungen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsEinstellungen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsEinstellungen.Name = "tsEinstellungen";
            this.tsEinstellungen.Size = new System.Drawing.Size(70, 36);
            this.tsEinstellungen.Text = "Einstellen";
            this.tsEinstellungen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsEinstellungen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsEinstellungen.ToolTipText = "Einstellungen";
            // 
            // tsLaden
            // 
            this.tsLaden.AutoSize = false;
            this.tsLaden.Image = ((System.Drawing.Image)(resources.GetObject("tsLaden.Image")));
            this.tsLaden.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsLaden.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsLaden.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsLaden.Name = "tsLaden";
            this.tsLaden.Size = new System.Drawing.Size(70, 36);
            this.tsLaden.Text = "Laden";
            this.tsLaden.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsLaden.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsLaden.ToolTipText = "Lädt die Ressorucenplanung";
            // 
            // tsKleinerZeit
            // 
            this.tsKleinerZeit.AutoSize = false;
            this.tsKleinerZeit.Image = ((System.Drawing.Image)(resources.GetObject("tsKleinerZeit.Image")));
            this.tsKleinerZeit.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsKleinerZeit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsKleinerZeit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsKleinerZeit.Name = "tsKleinerZeit";
            this.tsKleinerZeit.Size = new System.Drawing.Size(70, 36);
            this.tsKleinerZeit.Text = "Zeitskala -";
            this.tsKleinerZeit.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsKleinerZeit.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsKleinerZeit.ToolTipText = "Zoomt aus dem Anzeigebereich heraus Strg + \'-\'";
            // 
            // tsGrößerRes
            // 
            this.tsGrößerRes.AutoSize = false;
            this.tsGrößerRes.Image = ((System.Drawing.Image)(resources.GetObject("tsGrößerRes.Image")));
            this.tsGrößerRes.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsGrößerRes.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsGrößerRes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsGrößerRes.Name = "tsGrößerRes";
            this.tsGrößerRes.Size = new System.Drawing.Size(70, 36);
            this.tsGrößerRes.Text = "Ressource";
            this.tsGrößerRes.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsGrößerRes.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsGrößerRes.ToolTipText = "Zeigt die Ressourcen in breiten Balken an  Strg+Umschalt+\'+\'";
            // 
            // tsKleinerRes
            // 
            this.tsKleinerRes.AutoSize = false;
            this.tsKleinerRes.Image = ((System.Drawing.Image)(resources.GetObject("tsKleinerRes.Image")));
            this.tsKleinerRes.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsKleinerRes.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsKleinerRes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsKleinerRes.Name = "tsKleinerRes";
            this.tsKleinerRes.Size = new System.Drawing.Size(70, 36);
            this.tsKleinerRes.Text = "Ressource";
            this.tsKleinerRes.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsKleinerRes.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsKleinerRes.ToolTipText = "Zeigt die Ressourcen in schmalen Balken an Strg+Umschalt+\'-\'";
            // 
            // timerAutoLoad
            // 
            this.timerAutoLoad.Interval = 10000;
            this.timerAutoLoad.Tick += new System.EventHandler(this.timerAutoLoad_Tick);
            // 
            // FLSFein
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1010, 735);
            this.Controls.Add(this.panelAll);
            this.MinimumSize = new System.Drawing.Size(1010, 700);
            this.Name = "FLSFein";
            this.Text = "Fertigungsleitstand";
            this.Move += new System.EventHandler(this.FLSFein_Move);
            this.Controls.SetChildIndex(this.panelAll, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.panelAll.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelFoot.ResumeLayout(false);
            this.gbMeldungen.ResumeLayout(false);
            this.panelMeldungenScroll.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.gbTop.ResumeLayout(false);
            this.tabControlTop.ResumeLayout(false);
            this.tabAnzeige.ResumeLayout(false);
            this.tabAnzeige.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panelVonBis.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabVorrat.ResumeLayout(false);
            this.tabSuche.ResumeLayout(false);
            this.tabSuche.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabMengenübersicht.ResumeLayout(false);
            this.tabMengenübersicht.PerformLayout();
            this.tabAuswertung.ResumeLayout(false);
            this.pnAuswertung.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panelMO.ResumeLayout(false);
            this.panelMO.PerformLayout();
            this.panelAG.ResumeLayout(false);
            this.panelAG.PerformLayout();
            this.panelBeleg.ResumeLayout(false);
            this.panelBeleg.PerformLayout();
            this.panelFA.ResumeLayout(false);
            this.gbAuswertung.ResumeLayout(false);
            this.tabStatus.ResumeLayout(false);
            this.gbStatus.ResumeLayout(false);
            this.gbStatus.PerformLayout();
            this.gbFA.ResumeLayout(false);
            this.gbMaschinen.ResumeLayout(false);
            this.gbMaschinen.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
#if false // FLSFein.cs declares these fields

        private Panel panelAll;
        private Panel panelMain;
        private ZeichnenPanel zeichnenPanel;
        private Label label1;
        private Panel panel4;
        private Panel panel2;
        private TabPage tabSuche;
        private TabPage tabVorrat;
        private TabPage tabMengenübersicht;
        private TabPage tabAuswertung;
        private GroupBox gbAuswertung;
        private ZephirComboBox cobMonat2;
        private IntegerTextBox tbJahr2;
        private TabPage tabStatus;
        private ImageList ilButton;
        private PPS.Ressourcen.RessourcenPicker ucMaschine;
        private PPS.Planung.Arbeitsgänge.ArbeitsgangPicker ucArbeitsgang;
        private PPS.Planung.Technologien.TechnologiePicker ucTechnologie;
        private ZephirLabel zephirLabel1;
        private ZephirLabel zephirLabel26;
        private ZephirLabel zephirLabel27;
        private DecimalTextBox dbGewinn;
        private ZephirLabel zephirLabel24;
        private ZephirLabel zephirLabel25;
        private DecimalTextBox dbAuftragswert;
        private ZephirLabel zephirLabel20;
        private ZephirLabel zephirLabel19;
        private DecimalTextBox dbSollkosten;
        private ZephirButton buMonatZurück;
        private ZephirButton buMonatVor;
        private ZephirLabel zephirLabel18;
        private ZephirLabel zephirLabel11;
        private ZephirComboBox cbMonat;
        private ZephirLabel laMaschine;
        private ZephirLabel laAG;
        private ZephirLabel laTechnologie;
        private ZephirButton buAuswerten;
        private ZephirDatePicker dt_Bis;
        private ZephirDatePicker dt_Von;
        private ZephirLabel laKunde;
        private ZephirLabel laBeleg;
        private ZephirLabel laFauftrag;
        private ZephirLabel laVon;
        private ZephirLabel la_Bis;
        private Panel pnAuswertung;
        private ZephirSplitter spAusw1;
        private Panel panelFA;
        private ZephirListView lvFA;
        private ColumnHeader chFA;
        private ColumnHeader chFAartikel;
        private ColumnHeader chFAwert;
        private ColumnHeader chFAkostenPlan;
        private ColumnHeader chFAkostenIst;
        private ColumnHeader chFAkostenPlanAnt;
        private ColumnHeader chFAkostenIstAnt;
        private ColumnHeader chFAzeitPlan;
        private ColumnHeader chFAzeitIst;
        private ColumnHeader chFAkostenRate;
        private ColumnHeader chFAzeitRate;
        private ColumnHeader chFAbeginn;
        private ColumnHeader chFAende;
        private ColumnHeader chFAbeginnIst;
        private ColumnHeader chFAendeIst;
        private ColumnHeader chFAzn;
        private ColumnHeader chFAwertIst;
        private ColumnHeader chFAkhSoll;
        private ColumnHeader chFAkhIst;
        private Panel panel6;
        private Panel panel8;
        private Panel panelMO;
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
        private ZephirLabel zephirLabel23;
        private ZephirSplitter spAusw3;
        private Panel panelAG;
        private ZephirLabel zephirLabel22;
        private ZephirListView lvAG;
        private ColumnHeader chAGpos;
        private ColumnHeader columnHeader1;
        private ColumnHeader chAGzuordnung;
        private ColumnHeader chAGbearbTyp;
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
        private ZephirSplitter spAusw2;
        private Panel panelBeleg;
        private ZephirListView lvBelege;
        private ColumnHeader cbBelege;
        private ColumnHeader chBelegePos;
        private ColumnHeader chBelegeKunde;
        private ColumnHeader chBelegeMenge;
        private ColumnHeader chBelegeEP;
        private ColumnHeader chBelegeGP;
        private ColumnHeader chBelegeLiefer;
        private ColumnHeader chBelegeKndNr;
        private ZephirLabel zephirLabel21;
        private WaWi.Geschäftspartner.KundenPicker ucKunde;
        private WaWi.Belege.BaseGUI.BelegPicker ucBeleg;
        private PPS.Fertigungsaufträge.FertigungsauftragPicker ucFerigungsauftrag;
        private ToolStripMenuItem miEndgueltug;
        private ToolStripMenuItem miVarianteSpeichern;
        private ToolStripSplitButton tsSpeichernAlle;
        private ToolStripButton tsStundenansicht;
        private ToolStripButton tsTagesansicht;
        private ToolStripButton tsWochenansicht;
        private ToolStripButton tsUndo;
        private ToolStripButton tsRedo;
        private ToolStripButton tsAuftragEinplanen;
        private ToolStripButton tsGrößerZeit;
        private ToolStripButton tsEinstellungen;
        private ToolStripButton tsLaden;
        private ToolStripButton tsKleinerZeit;
        private ToolStripButton tsGrößerRes;
        private ToolStripButton tsKleinerRes;
        private Panel panelVonBis;
        private RadioButton rbMonat;
        private RadioButton rbVon;
        private CheckBox cbTimer;
        private RadioButton rbZeiterfassung;
        private RadioButton rbAbwesenheiten;
        private RadioButton rbSchichtModelle;
        /// <summary>
        /// Custom list view that serves as the drag source for pending assignments. The mouse
        /// handlers wired in InitializeComponent drive the drag from here onto the timeline.
        /// </summary>
        private LeitstanddragDropListView lvZuordungen;
        private ColumnHeader chZRAuftrag;
        private ColumnHeader chArbeitsgang;
        private ColumnHeader chPos;
        private ColumnHeader chNetto;
        private ColumnHeader chBelegNr;
        private ColumnHeader chKunde;
        private ColumnHeader chHinweis;
        private ZephirListView lvRessourcen;
        private ColumnHeader chRessNr;
        private ColumnHeader chRessBez;
        private ZephirListView lvArbeitsgänge;
        private ColumnHeader chPosition;
        private ColumnHeader chNummer;
        private ColumnHeader chAG;
        private ColumnHeader chSollMenge;
        private ZephirSuchButton buAuftragSuchen;
        private ZephirTextBox tbStatus;
        private ZephirTextBox tbFertig;
        private ZephirTextBox tbAnkunft;
        private ZephirTextBox tbKunde;
        private ZephirTextBox tbTech;
        private ZephirTextBox tbFA;
        private ZephirLabel zephirLabel2;
        private ZephirButton buFinden;
        private Label label4;
        private Label laTech;
        private Label laFA;
        private ZephirRadioButton rbLagerstruktur;
        private ZephirRadioButton rbLageruebersicht;
        private ZephirRadioButton rbMengeliste;
        private ZephirRadioButton rbStueckliste;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucPlanStundenNetto;
        private DecimalTextBox tbSollKosten;
        private ZephirLabel zephirLabel37;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucPlanStundenNettoAngebot;
        private ZephirLabel zephirLabel36;
        private ZephirLabel zephirLabel34;
        private ZephirLabel zephirLabel35;
        private ZephirLabel zephirLabel30;
        private ZephirLabel zephirLabel32;
        private DecimalTextBox dbKostenFL;
        private ZephirLabel zephirLabel28;
        private DecimalTextBox dbPrognose;
        private ZephirLabel zephirLabel29;
        private DecimalTextBox dbIststunden;
        private ZephirLabel zephirLabel31;
        private DecimalTextBox dbPlanstunden;
        private ZephirLabel zephirLabel33;
        private DecimalTextBox dbSollstunden;
        private ZephirLabel zephirLabel38;
        private GroupBox gbMaschinen;
        private ZephirListView lvMaschinen;
        private ColumnHeader chSTmaschNr;
        private ColumnHeader chSTmaschBez;
        private ColumnHeader chSTplanh;
        private ColumnHeader chSTistaus;
        private ColumnHeader chSTplanrest;
        private ColumnHeader chSTsollk;
        private ColumnHeader chSTplanks;
        private ColumnHeader chMengenZurueck;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucIstStundenNetto;
        private ZephirLabel zephirLabel43;
        private ZephirLabel zephirLabel39;
        private ZephirTextBox tbPrognose;
        private ZephirTextBox tbIststunden;
        private ZephirTextBox tbPlanstunden;
        private ZephirTextBox tbSollstunden;
        private GroupBox gbFA;
        private PPSComponentTreeView tlvFA;
        private ColumnHeader chTnummer;
        private ColumnHeader chTbezeichnung;
        private ColumnHeader chTmenge;
        private ColumnHeader chTwert;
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
        /// <summary>
        /// Bottom splitter between the timeline and the message area. MinSize and MinExtra of 50
        /// keep both sides at least 50 pixels tall.
        /// </summary>
        private ZephirSplitter SplitterBottom;
        private Panel panelFoot;
        private GroupBox gbMeldungen;
        private Panel panelMeldungenScroll;
        private Panel panel5;
        private ZephirLabel la;
        private ZephirLabel laVerspätet;
        private ZephirLabel laTermine;
        private Panel panelInfo;
        private Panel panelWarnug;
        private Panel panelMKritisch;
        private CheckBox cbInfo;
        private CheckBox cbWarnung;
        private CheckBox cbKritisch;
        private Label label8;
        private Label label7;
        private Label label6;
        private Label label5;
        private ZephirListView lvMeldungen;
        private ColumnHeader chSymbol;
        private ColumnHeader chText;
        private ColumnHeader chArt;
        private ColumnHeader chBetroffen;
        private ImageList imageList1;
        /// <summary>
        /// Top splitter below the tab strip. MinSize 45 lets the tab area shrink almost to its
        /// header row, while MinExtra 50 keeps room for the main area.
        /// </summary>
        private ZephirSplitter splitterTop;
        private GroupBox gbTop;
        private ZephirTabControl tabControlTop;
        private TabPage tabAnzeige;
        private ZephirButton buLetzterToolTip;
        private ZephirTextBox tbToolTip;
        private ZephirLabel zephirLabel3;
        private ZephirLabel zephirLabel41;
        private ZephirLabel zephirLabel42;
        private ZephirLabel zephirLabel40;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucSollStunden;
        private CheckBox cbVerspätet;
        private CheckBox cbLieferdate1;
        private CheckBox cbLieferdate;
        private CheckBox cbVerspätet1;
        private ZephirLabel laLieferdatumGefahr;
        /// <summary>
        /// Fully qualified because System.Timers is also imported, and a plain Timer would be
        /// ambiguous. This timer raises Tick on the UI thread, so its handler may touch controls
        /// directly.
        /// </summary>
        private System.Windows.Forms.Timer timerAutoLoad;
        private CheckBox cbAG;
        private CheckBox cbSchraffieren;
        private ZephirLabel zephirLabel7;
        private ZephirLabel zephirLabel6;
        private Label label2;
        private Button buGoto;
        private ZephirDateTimePicker dtGoto;
        private PPS.Organisationseinheiten.OrganisationseinheitPicker ucWerkbereich;
        private ZephirLabel laJahr;
        private IntegerTextBox tbJahr;
        private ZephirLabel laBis;
        private ZephirDatePicker dtBis;
#endif
    }
}
