using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using Logistik;
using DatabaseLibrary;


namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public partial class LeitstandEFOptionenDialog : ZephirDialog
    {
        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LeitstandEFOptionenDialog));
            this.tabControl = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabAllgemein = new System.Windows.Forms.TabPage();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.zephirLabel41 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbTimer = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.zephirLabel40 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.cbAllPfeil2 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAllAngebote = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.rbAllFarbeAG2 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbAllFarbeFA2 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.cbAllKommentar2 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAllArtikel2 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAllBearbTyp2 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAllPosNum2 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbMTermineLieferdatum1 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbMTermineVerspätet1 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbMInfo = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbMWarnung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbMKritisch = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.cbMaschMonatZeiten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbMaschMonatKosten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbKollisionAG = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbKollisionAufträge = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.cbAllPfeil1 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.rbAllFarbeAG1 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbAllFarbeFA1 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.cbAllKommentar1 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAllArtikel1 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAllBearbTyp1 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAllPosNum1 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cobScrollSpeed = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.zephirLabel39 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabMaschinen = new System.Windows.Forms.TabPage();
            this.gbMasch = new System.Windows.Forms.GroupBox();
            this.cbAlleMaschinen = new System.Windows.Forms.CheckBox();
            this.lvMaschinen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chMaschNr = new System.Windows.Forms.ColumnHeader();
            this.chMaschBez = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chSichtbarkeit = new System.Windows.Forms.ColumnHeader();
            this.chBeschreibung = new System.Windows.Forms.ColumnHeader();
            this.tbMaschine = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabMaschDaten = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbMaschROno = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbMaschROyes = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbMaschROauto = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.tbMaschBeschreibung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.gnMaschSichtbarAdmin = new System.Windows.Forms.GroupBox();
            this.rbMaschAdno = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbMaschAdyes = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbMaschAdauto = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.lbNummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMaschNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.lbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbKommentar = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMaschBez = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tabMaschAuswertung = new System.Windows.Forms.TabPage();
            this.cbInStunden = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.lvMaschMonate = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chMSmonat = new System.Windows.Forms.ColumnHeader();
            this.chMSkostenM = new System.Windows.Forms.ColumnHeader();
            this.chMShsoll = new System.Windows.Forms.ColumnHeader();
            this.chMSksoll = new System.Windows.Forms.ColumnHeader();
            this.zephirLabel24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucPlanStundenBruttoAngebot = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.zephirLabel27 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucPlanStundenNettoAngebot = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.zephirLabel21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbAuslastungIst = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbAuslastungPlan = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel34 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMonat = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbSollKosten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucSollStunden = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.tbIstKostensatzBrutto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbIstKostensatzNetto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel29 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucPlanStundenBrutto = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.tbPlanKostensatzNetto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel32 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbPlanKostensatzBrutto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel33 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucPlanStundenNetto = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.tbSollKostensatz = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel31 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucIstStundenBrutto = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucOffeneStunden = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.zephirLabel25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel28 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucIstStundenNetto = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.lvMAmaschine = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chMAmaschine = new System.Windows.Forms.ColumnHeader();
            this.chMAbezeichnung = new System.Windows.Forms.ColumnHeader();
            this.lvMAmonat = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chMAmonat = new System.Windows.Forms.ColumnHeader();
            this.tbIstStundenNetto = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbIstStundenBrutto = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbPlanStundenNetto = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbPlanStundenBrutto = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbPlanStundenNettoAngebot = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbPlanStundenBruttoAngebot = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbOffeneStunden = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbSollStunden = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tabArbeitskräfte = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.cbSchichtmodelle = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.lvArbeitskräfte = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chAKNr = new System.Windows.Forms.ColumnHeader();
            this.chAKName = new System.Windows.Forms.ColumnHeader();
            this.chAKStatus = new System.Windows.Forms.ColumnHeader();
            this.chAKSichtbar = new System.Windows.Forms.ColumnHeader();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.rbAKno = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbAKyes = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbAKauto = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbAKNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbAKName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbZeitschema = new System.Windows.Forms.GroupBox();
            this.buZeitschemaLöschen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buZeitschemaAuswahl = new WindowsControlLibrary.SpecialControls.ZephirSuchButton();
            this.cobZeitschemaAuswahl = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dtZeitschemaBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dtZeitschemaVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dtZeitmodellBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dtZeitmodellVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.lvZeitmodelle = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chSchemaVon = new System.Windows.Forms.ColumnHeader();
            this.chSchemaBis = new System.Windows.Forms.ColumnHeader();
            this.chSchemaZeitmodell = new System.Windows.Forms.ColumnHeader();
            this.chSchemaArt = new System.Windows.Forms.ColumnHeader();
            this.gbEinzeltag = new System.Windows.Forms.GroupBox();
            this.dtEinzeltag = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.buEinzeltagZeitraumLöschen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buEinzeltagLöschen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.lvEinzeltag = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chEinzeltagVon = new System.Windows.Forms.ColumnHeader();
            this.chEinzeltagBis = new System.Windows.Forms.ColumnHeader();
            this.chEinzeltagAnzahl = new System.Windows.Forms.ColumnHeader();
            this.tabAblagen = new System.Windows.Forms.TabPage();
            this.gbAblagen = new System.Windows.Forms.GroupBox();
            this.buAblageLöschen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buAblageNeu = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.tbAblageBez = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbAblageKommentar = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.rbAblage4 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbAblage3 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.zephirLabel7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.rbAblage2 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbAblage1 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.lvAblagen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chAblageBez = new System.Windows.Forms.ColumnHeader();
            this.chAblageKommentar = new System.Windows.Forms.ColumnHeader();
            this.chAblageSichtbarA = new System.Windows.Forms.ColumnHeader();
            this.chAblageSichtbarR = new System.Windows.Forms.ColumnHeader();
            this.tabFremdleister = new System.Windows.Forms.TabPage();
            this.gbFl = new System.Windows.Forms.GroupBox();
            this.buFlLöschen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buFlNeu = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.tbFlBez = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbFlKommentar = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.rbFl4 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbFl3 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.zephirLabel9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.rbFl2 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbFl1 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.lvFl = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chFlBez = new System.Windows.Forms.ColumnHeader();
            this.chFlKommentar = new System.Windows.Forms.ColumnHeader();
            this.chFlSichtbarA = new System.Windows.Forms.ColumnHeader();
            this.chFlSichtbarR = new System.Windows.Forms.ColumnHeader();
            this.tabSpeditionen = new System.Windows.Forms.TabPage();
            this.gbSped = new System.Windows.Forms.GroupBox();
            this.buSpedLöschen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buSpedNeu = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.tbSpedBez = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbSpedKommentar = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.rbSped4 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbSped3 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.zephirLabel11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.rbSped2 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbSped1 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.lvSped = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chSpedBez = new System.Windows.Forms.ColumnHeader();
            this.chSpedKommentar = new System.Windows.Forms.ColumnHeader();
            this.chSpedSichtbarA = new System.Windows.Forms.ColumnHeader();
            this.chSpedSichtbarR = new System.Windows.Forms.ColumnHeader();
            this.buErweitern = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buttonPanel.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabAllgemein.SuspendLayout();
            this.groupBox16.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox17.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.tabMaschinen.SuspendLayout();
            this.gbMasch.SuspendLayout();
            this.tbMaschine.SuspendLayout();
            this.tabMaschDaten.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gnMaschSichtbarAdmin.SuspendLayout();
            this.tabMaschAuswertung.SuspendLayout();
            this.tabArbeitskräfte.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbZeitschema.SuspendLayout();
            this.gbEinzeltag.SuspendLayout();
            this.tabAblagen.SuspendLayout();
            this.gbAblagen.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.tabFremdleister.SuspendLayout();
            this.gbFl.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.tabSpeditionen.SuspendLayout();
            this.gbSped.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(679, 8);
            this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(591, 8);
            this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 491);
            this.buttonPanel.Size = new System.Drawing.Size(765, 40);
            // 
            // tabControl
            // 
            this.tabControl.ControlGuid = new System.Guid("2b088e03-d38b-455d-b962-40dfe3163daa");
            this.tabControl.Controls.Add(this.tabAllgemein);
            this.tabControl.Controls.Add(this.tabMaschinen);
            this.tabControl.Controls.Add(this.tabArbeitskräfte);
            this.tabControl.Controls.Add(this.tabAblagen);
            this.tabControl.Controls.Add(this.tabFremdleister);
            this.tabControl.Controls.Add(this.tabSpeditionen);
            this.tabControl.Location = new System.Drawing.Point(0, 4);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(763, 485);
            this.tabControl.TabIndex = 1001;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabAllgemein
            // 
            this.tabAllgemein.Controls.Add(this.groupBox16);
            this.tabAllgemein.Controls.Add(this.groupBox13);
            this.tabAllgemein.Controls.Add(this.groupBox10);
            this.tabAllgemein.Location = new System.Drawing.Point(4, 24);
            this.tabAllgemein.Name = "tabAllgemein";
            this.tabAllgemein.Size = new System.Drawing.Size(755, 457);
            this.tabAllgemein.TabIndex = 2;
            this.tabAllgemein.Text = "Allgemein";
            // 
            // groupBox16
            // 
            this.groupBox16.Controls.Add(this.zephirLabel41);
            this.groupBox16.Controls.Add(this.tbTimer);
            this.groupBox16.Controls.Add(this.zephirLabel40);
            this.groupBox16.Location = new System.Drawing.Point(3, 3);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(743, 45);
            this.groupBox16.TabIndex = 1;
            this.groupBox16.TabStop = false;
            this.groupBox16.Text = "Globale Einstellungen";
            // 
            // zephirLabel41
            // 
            this.zephirLabel41.AutoSize = true;
            this.zephirLabel41.Location = new System.Drawing.Point(251, 21);
            this.zephirLabel41.Name = "zephirLabel41";
            this.zephirLabel41.Size = new System.Drawing.Size(28, 15);
            this.zephirLabel41.TabIndex = 95;
            this.zephirLabel41.Text = "min";
            this.zephirLabel41.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbTimer
            // 
            this.tbTimer.Location = new System.Drawing.Point(209, 18);
            this.tbTimer.MaxLength = 3;
            this.tbTimer.MaxValue = 120;
            this.tbTimer.MinValue = 1;
            this.tbTimer.Name = "tbTimer";
            this.tbTimer.Size = new System.Drawing.Size(36, 21);
            this.tbTimer.TabIndex = 2;
            this.toolTip.SetToolTip(this.tbTimer, "Dauer zwischen automatischem Neuladen der Anzeige");
            this.tbTimer.Value = 10;
            // 
            // zephirLabel40
            // 
            this.zephirLabel40.AutoSize = true;
            this.zephirLabel40.Location = new System.Drawing.Point(14, 21);
            this.zephirLabel40.Name = "zephirLabel40";
            this.zephirLabel40.Size = new System.Drawing.Size(104, 15);
            this.zephirLabel40.TabIndex = 93;
            this.zephirLabel40.Text = "Zeitintervall Timer";
            this.zephirLabel40.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.groupBox14);
            this.groupBox13.Controls.Add(this.groupBox3);
            this.groupBox13.Location = new System.Drawing.Point(3, 238);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(743, 216);
            this.groupBox13.TabIndex = 300;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "Einstellungen Nur-Lese-Modus";
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.cbAllPfeil2);
            this.groupBox14.Controls.Add(this.cbAllAngebote);
            this.groupBox14.Controls.Add(this.rbAllFarbeAG2);
            this.groupBox14.Controls.Add(this.rbAllFarbeFA2);
            this.groupBox14.Controls.Add(this.cbAllKommentar2);
            this.groupBox14.Controls.Add(this.cbAllArtikel2);
            this.groupBox14.Controls.Add(this.cbAllBearbTyp2);
            this.groupBox14.Controls.Add(this.cbAllPosNum2);
            this.groupBox14.Location = new System.Drawing.Point(5, 20);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(406, 191);
            this.groupBox14.TabIndex = 400;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "Zuordnungen (Balkenobjekte)";
            // 
            // cbAllPfeil2
            // 
            this.cbAllPfeil2.AutoSize = true;
            this.cbAllPfeil2.Checked = true;
            this.cbAllPfeil2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllPfeil2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbAllPfeil2.Location = new System.Drawing.Point(12, 104);
            this.cbAllPfeil2.Name = "cbAllPfeil2";
            this.cbAllPfeil2.Size = new System.Drawing.Size(279, 20);
            this.cbAllPfeil2.TabIndex = 405;
            this.cbAllPfeil2.Text = "Pfeile zur ausgewählten Zuordnung anzeigen";
            // 
            // cbAllAngebote
            // 
            this.cbAllAngebote.AutoSize = true;
            this.cbAllAngebote.Checked = true;
            this.cbAllAngebote.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllAngebote.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbAllAngebote.Location = new System.Drawing.Point(12, 160);
            this.cbAllAngebote.Name = "cbAllAngebote";
            this.cbAllAngebote.Size = new System.Drawing.Size(137, 20);
            this.cbAllAngebote.TabIndex = 408;
            this.cbAllAngebote.Text = "Angebote anzeigen";
            // 
            // rbAllFarbeAG2
            // 
            this.rbAllFarbeAG2.AutoSize = true;
            this.rbAllFarbeAG2.Location = new System.Drawing.Point(204, 132);
            this.rbAllFarbeAG2.Name = "rbAllFarbeAG2";
            this.rbAllFarbeAG2.Size = new System.Drawing.Size(196, 19);
            this.rbAllFarbeAG2.TabIndex = 407;
            this.rbAllFarbeAG2.Text = "Farbe nach Stammarbeitsgang";
            this.rbAllFarbeAG2.UseVisualStyleBackColor = true;
            // 
            // rbAllFarbeFA2
            // 
            this.rbAllFarbeFA2.AutoSize = true;
            this.rbAllFarbeFA2.Checked = true;
            this.rbAllFarbeFA2.Location = new System.Drawing.Point(12, 132);
            this.rbAllFarbeFA2.Name = "rbAllFarbeFA2";
            this.rbAllFarbeFA2.Size = new System.Drawing.Size(187, 19);
            this.rbAllFarbeFA2.TabIndex = 406;
            this.rbAllFarbeFA2.TabStop = true;
            this.rbAllFarbeFA2.Text = "Farbe nach Fertigungsauftrag";
            this.rbAllFarbeFA2.UseVisualStyleBackColor = true;
            // 
            // cbAllKommentar2
            // 
            this.cbAllKommentar2.AutoSize = true;
            this.cbAllKommentar2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbAllKommentar2.Location = new System.Drawing.Point(12, 84);
            this.cbAllKommentar2.Name = "cbAllKommentar2";
            this.cbAllKommentar2.Size = new System.Drawing.Size(277, 20);
            this.cbAllKommentar2.TabIndex = 404;
            this.cbAllKommentar2.Text = "Kommentar in Maschinenübersicht anzeigen";
            // 
            // cbAllArtikel2
            // 
            this.cbAllArtikel2.AutoSize = true;
            this.cbAllArtikel2.Checked = true;
            this.cbAllArtikel2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllArtikel2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbAllArtikel2.Location = new System.Drawing.Point(12, 64);
            this.cbAllArtikel2.Name = "cbAllArtikel2";
            this.cbAllArtikel2.Size = new System.Drawing.Size(188, 20);
            this.cbAllArtikel2.TabIndex = 403;
            this.cbAllArtikel2.Text = "Artikelbezeichnung anzeigen";
            // 
            // cbAllBearbTyp2
            // 
            this.cbAllBearbTyp2.AutoSize = true;
            this.cbAllBearbTyp2.Checked = true;
            this.cbAllBearbTyp2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllBearbTyp2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbAllBearbTyp2.Location = new System.Drawing.Point(12, 44);
            this.cbAllBearbTyp2.Name = "cbAllBearbTyp2";
            this.cbAllBearbTyp2.Size = new System.Drawing.Size(174, 20);
            this.cbAllBearbTyp2.TabIndex = 402;
            this.cbAllBearbTyp2.Text = "Bearbeitungstyp anzeigen";
            // 
            // cbAllPosNum2
            // 
            this.cbAllPosNum2.AutoSize = true;
            this.cbAllPosNum2.Checked = true;
            this.cbAllPosNum2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllPosNum2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbAllPosNum2.Location = new System.Drawing.Point(12, 24);
            this.cbAllPosNum2.Name = "cbAllPosNum2";
            this.cbAllPosNum2.Size = new System.Drawing.Size(297, 20);
            this.cbAllPosNum2.TabIndex = 401;
            this.cbAllPosNum2.Text = "Positionsnummer in Fertigungsauftrag anzeigen";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbMTermineLieferdatum1);
            this.groupBox3.Controls.Add(this.cbMTermineVerspätet1);
            this.groupBox3.Controls.Add(this.cbMInfo);
            this.groupBox3.Controls.Add(this.cbMWarnung);
            this.groupBox3.Controls.Add(this.cbMKritisch);
            this.groupBox3.Location = new System.Drawing.Point(414, 20);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(323, 191);
            this.groupBox3.TabIndex = 500;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Meldungen";
            // 
            // cbMTermineLieferdatum1
            // 
            this.cbMTermineLieferdatum1.AutoSize = true;
            this.cbMTermineLieferdatum1.Checked = true;
            this.cbMTermineLieferdatum1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMTermineLieferdatum1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMTermineLieferdatum1.Location = new System.Drawing.Point(12, 144);
            this.cbMTermineLieferdatum1.Name = "cbMTermineLieferdatum1";
            this.cbMTermineLieferdatum1.Size = new System.Drawing.Size(151, 20);
            this.cbMTermineLieferdatum1.TabIndex = 505;
            this.cbMTermineLieferdatum1.Text = "Lieferdatum in Gefahr";
            // 
            // cbMTermineVerspätet1
            // 
            this.cbMTermineVerspätet1.AutoSize = true;
            this.cbMTermineVerspätet1.Checked = true;
            this.cbMTermineVerspätet1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMTermineVerspätet1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMTermineVerspätet1.Location = new System.Drawing.Point(12, 120);
            this.cbMTermineVerspätet1.Name = "cbMTermineVerspätet1";
            this.cbMTermineVerspätet1.Size = new System.Drawing.Size(101, 20);
            this.cbMTermineVerspätet1.TabIndex = 504;
            this.cbMTermineVerspätet1.Text = "AG verspätet";
            // 
            // cbMInfo
            // 
            this.cbMInfo.AutoSize = true;
            this.cbMInfo.Checked = true;
            this.cbMInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMInfo.Location = new System.Drawing.Point(12, 72);
            this.cbMInfo.Name = "cbMInfo";
            this.cbMInfo.Size = new System.Drawing.Size(94, 20);
            this.cbMInfo.TabIndex = 503;
            this.cbMInfo.Text = "Information";
            // 
            // cbMWarnung
            // 
            this.cbMWarnung.AutoSize = true;
            this.cbMWarnung.Checked = true;
            this.cbMWarnung.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMWarnung.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMWarnung.Location = new System.Drawing.Point(12, 48);
            this.cbMWarnung.Name = "cbMWarnung";
            this.cbMWarnung.Size = new System.Drawing.Size(82, 20);
            this.cbMWarnung.TabIndex = 502;
            this.cbMWarnung.Text = "Warnung";
            // 
            // cbMKritisch
            // 
            this.cbMKritisch.AutoSize = true;
            this.cbMKritisch.Checked = true;
            this.cbMKritisch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMKritisch.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMKritisch.Location = new System.Drawing.Point(12, 24);
            this.cbMKritisch.Name = "cbMKritisch";
            this.cbMKritisch.Size = new System.Drawing.Size(135, 20);
            this.cbMKritisch.TabIndex = 501;
            this.cbMKritisch.Text = "kritisches Problem";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.groupBox17);
            this.groupBox10.Controls.Add(this.cbKollisionAG);
            this.groupBox10.Controls.Add(this.cbKollisionAufträge);
            this.groupBox10.Controls.Add(this.groupBox15);
            this.groupBox10.Controls.Add(this.cobScrollSpeed);
            this.groupBox10.Controls.Add(this.zephirLabel39);
            this.groupBox10.Location = new System.Drawing.Point(3, 52);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(749, 182);
            this.groupBox10.TabIndex = 3;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Nutzereinstellungen";
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.cbMaschMonatZeiten);
            this.groupBox17.Controls.Add(this.cbMaschMonatKosten);
            this.groupBox17.Location = new System.Drawing.Point(414, 108);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new System.Drawing.Size(329, 69);
            this.groupBox17.TabIndex = 210;
            this.groupBox17.TabStop = false;
            this.groupBox17.Text = "Maschinenmonat anlegen";
            // 
            // cbMaschMonatZeiten
            // 
            this.cbMaschMonatZeiten.AutoSize = true;
            this.cbMaschMonatZeiten.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMaschMonatZeiten.Location = new System.Drawing.Point(12, 40);
            this.cbMaschMonatZeiten.Name = "cbMaschMonatZeiten";
            this.cbMaschMonatZeiten.Size = new System.Drawing.Size(200, 20);
            this.cbMaschMonatZeiten.TabIndex = 101;
            this.cbMaschMonatZeiten.Text = "Zeiten aus Ressourcenstamm";
            this.toolTip.SetToolTip(this.cbMaschMonatZeiten, "übernimmt beim Anlegen eines neuen Eintrags die Sollnettozeit aus dem Maschinenstamm");
            // 
            // cbMaschMonatKosten
            // 
            this.cbMaschMonatKosten.AutoSize = true;
            this.cbMaschMonatKosten.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbMaschMonatKosten.Location = new System.Drawing.Point(12, 20);
            this.cbMaschMonatKosten.Name = "cbMaschMonatKosten";
            this.cbMaschMonatKosten.Size = new System.Drawing.Size(205, 20);
            this.cbMaschMonatKosten.TabIndex = 100;
            this.cbMaschMonatKosten.Text = "Kosten aus Ressourcenstamm";
            this.toolTip.SetToolTip(this.cbMaschMonatKosten, "übernimmt beim Anlegen eines neuen Eintrags die Kosten aus dem Maschinenstamm");
            // 
            // cbKollisionAG
            // 
            this.cbKollisionAG.AutoSize = true;
            this.cbKollisionAG.Checked = true;
            this.cbKollisionAG.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbKollisionAG.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbKollisionAG.Location = new System.Drawing.Point(426, 76);
            this.cbKollisionAG.Name = "cbKollisionAG";
            this.cbKollisionAG.Size = new System.Drawing.Size(287, 20);
            this.cbKollisionAG.TabIndex = 209;
            this.cbKollisionAG.Text = "Überschneidung in Arbeitsgängen schraffieren";
            this.toolTip.SetToolTip(this.cbKollisionAG, "schraffiert Zuordnungen, wenn ein Arbeitsgang an mehreren Orten gleichzeitig verpl" +
        "ant ist");
            // 
            // cbKollisionAufträge
            // 
            this.cbKollisionAufträge.AutoSize = true;
            this.cbKollisionAufträge.Checked = true;
            this.cbKollisionAufträge.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbKollisionAufträge.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbKollisionAufträge.Location = new System.Drawing.Point(426, 54);
            this.cbKollisionAufträge.Name = "cbKollisionAufträge";
            this.cbKollisionAufträge.Size = new System.Drawing.Size(259, 20);
            this.cbKollisionAufträge.TabIndex = 208;
            this.cbKollisionAufträge.Text = "Überschneidung in Aufträgen schraffieren";
            this.toolTip.SetToolTip(this.cbKollisionAufträge, "schraffiert Zuordnungen, wenn Auftrag oder Angebot an mehreren Orten gleichzeitig " +
        "verplant ist");
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.cbAllPfeil1);
            this.groupBox15.Controls.Add(this.rbAllFarbeAG1);
            this.groupBox15.Controls.Add(this.rbAllFarbeFA1);
            this.groupBox15.Controls.Add(this.cbAllKommentar1);
            this.groupBox15.Controls.Add(this.cbAllArtikel1);
            this.groupBox15.Controls.Add(this.cbAllBearbTyp1);
            this.groupBox15.Controls.Add(this.cbAllPosNum1);
            this.groupBox15.Location = new System.Drawing.Point(5, 20);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(406, 157);
            this.groupBox15.TabIndex = 4;
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "Zuordnungen (Balkenobjekte)";
            // 
            // cbAllPfeil1
            // 
            this.cbAllPfeil1.AutoSize = true;
            this.cbAllPfeil1.Checked = true;
            this.cbAllPfeil1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllPfeil1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbAllPfeil1.Location = new System.Drawing.Point(12, 100);
            this.cbAllPfeil1.Name = "cbAllPfeil1";
            this.cbAllPfeil1.Size = new System.Drawing.Size(279, 20);
            this.cbAllPfeil1.TabIndex = 106;
            this.cbAllPfeil1.Text = "Pfeile zur ausgewählten Zuordnung anzeigen";
            // 
            // rbAllFarbeAG1
            // 
            this.rbAllFarbeAG1.AutoSize = true;
            this.rbAllFarbeAG1.Location = new System.Drawing.Point(204, 128);
            this.rbAllFarbeAG1.Name = "rbAllFarbeAG1";
            this.rbAllFarbeAG1.Size = new System.Drawing.Size(196, 19);
            this.rbAllFarbeAG1.TabIndex = 108;
            this.rbAllFarbeAG1.Text = "Farbe nach Stammarbeitsgang";
            this.rbAllFarbeAG1.UseVisualStyleBackColor = true;
            // 
            // rbAllFarbeFA1
            // 
            this.rbAllFarbeFA1.AutoSize = true;
            this.rbAllFarbeFA1.Checked = true;
            this.rbAllFarbeFA1.Location = new System.Drawing.Point(12, 128);
            this.rbAllFarbeFA1.Name = "rbAllFarbeFA1";
            this.rbAllFarbeFA1.Size = new System.Drawing.Size(187, 19);
            this.rbAllFarbeFA1.TabIndex = 107;
            this.rbAllFarbeFA1.TabStop = true;
            this.rbAllFarbeFA1.Text = "Farbe nach Fertigungsauftrag";
            this.rbAllFarbeFA1.UseVisualStyleBackColor = true;
            // 
            // cbAllKommentar1
            // 
            this.cbAllKommentar1.AutoSize = true;
            this.cbAllKommentar1.Checked = true;
            this.cbAllKommentar1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllKommentar1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbAllKommentar1.Location = new System.Drawing.Point(12, 80);
            this.cbAllKommentar1.Name = "cbAllKommentar1";
            this.cbAllKommentar1.Size = new System.Drawing.Size(277, 20);
            this.cbAllKommentar1.TabIndex = 103;
            this.cbAllKommentar1.Text = "Kommentar in Maschinenübersicht anzeigen";
            // 
            // cbAllArtikel1
            // 
            this.cbAllArtikel1.AutoSize = true;
            this.cbAllArtikel1.Checked = true;
            this.cbAllArtikel1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllArtikel1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbAllArtikel1.Location = new System.Drawing.Point(12, 60);
            this.cbAllArtikel1.Name = "cbAllArtikel1";
            this.cbAllArtikel1.Size = new System.Drawing.Size(188, 20);
            this.cbAllArtikel1.TabIndex = 102;
            this.cbAllArtikel1.Text = "Artikelbezeichnung anzeigen";
            // 
            // cbAllBearbTyp1
            // 
            this.cbAllBearbTyp1.AutoSize = true;
            this.cbAllBearbTyp1.Checked = true;
            this.cbAllBearbTyp1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllBearbTyp1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbAllBearbTyp1.Location = new System.Drawing.Point(12, 40);
            this.cbAllBearbTyp1.Name = "cbAllBearbTyp1";
            this.cbAllBearbTyp1.Size = new System.Drawing.Size(174, 20);
            this.cbAllBearbTyp1.TabIndex = 101;
            this.cbAllBearbTyp1.Text = "Bearbeitungstyp anzeigen";
            // 
            // cbAllPosNum1
            // 
            this.cbAllPosNum1.AutoSize = true;
            this.cbAllPosNum1.Checked = true;
            this.cbAllPosNum1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllPosNum1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbAllPosNum1.Location = new System.Drawing.Point(12, 20);
            this.cbAllPosNum1.Name = "cbAllPosNum1";
            this.cbAllPosNum1.Size = new System.Drawing.Size(297, 20);
            this.cbAllPosNum1.TabIndex = 100;
            this.cbAllPosNum1.Text = "Positionsnummer in Fertigungsauftrag anzeigen";
            // 
            // cobScrollSpeed
            // 
            this.cobScrollSpeed.FormattingEnabled = true;
            this.cobScrollSpeed.Location = new System.Drawing.Point(622, 25);
            this.cobScrollSpeed.Name = "cobScrollSpeed";
            this.cobScrollSpeed.SelectedID = ((int)(0));
            this.cobScrollSpeed.Size = new System.Drawing.Size(121, 23);
            this.cobScrollSpeed.TabIndex = 200;
            // 
            // zephirLabel39
            // 
            this.zephirLabel39.AutoSize = true;
            this.zephirLabel39.Location = new System.Drawing.Point(422, 28);
            this.zephirLabel39.Name = "zephirLabel39";
            this.zephirLabel39.Size = new System.Drawing.Size(127, 15);
            this.zephirLabel39.TabIndex = 92;
            this.zephirLabel39.Text = "Scrollgeschwindigkeit";
            this.zephirLabel39.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabMaschinen
            // 
            this.tabMaschinen.Controls.Add(this.gbMasch);
            this.tabMaschinen.Location = new System.Drawing.Point(4, 24);
            this.tabMaschinen.Name = "tabMaschinen";
            this.tabMaschinen.Padding = new System.Windows.Forms.Padding(3);
            this.tabMaschinen.Size = new System.Drawing.Size(755, 457);
            this.tabMaschinen.TabIndex = 0;
            this.tabMaschinen.Text = "Maschinen";
            // 
            // gbMasch
            // 
            this.gbMasch.Controls.Add(this.cbAlleMaschinen);
            this.gbMasch.Controls.Add(this.lvMaschinen);
            this.gbMasch.Controls.Add(this.tbMaschine);
            this.gbMasch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMasch.Location = new System.Drawing.Point(3, 3);
            this.gbMasch.Name = "gbMasch";
            this.gbMasch.Size = new System.Drawing.Size(749, 451);
            this.gbMasch.TabIndex = 1;
            this.gbMasch.TabStop = false;
            // 
            // cbAlleMaschinen
            // 
            this.cbAlleMaschinen.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cbAlleMaschinen.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbAlleMaschinen.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbAlleMaschinen.Location = new System.Drawing.Point(609, 14);
            this.cbAlleMaschinen.Name = "cbAlleMaschinen";
            this.cbAlleMaschinen.Size = new System.Drawing.Size(132, 20);
            this.cbAlleMaschinen.TabIndex = 1005;
            this.cbAlleMaschinen.Text = "alle Maschinen";
            this.cbAlleMaschinen.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbAlleMaschinen.Visible = false;
            this.cbAlleMaschinen.CheckedChanged += new System.EventHandler(this.cbAlleMaschinen_CheckedChanged);
            // 
            // lvMaschinen
            // 
            this.lvMaschinen.AllowColumnReorder = true;
            this.lvMaschinen.BackColor = System.Drawing.SystemColors.Window;
            this.lvMaschinen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMaschNr,
            this.chMaschBez,
            this.chStatus,
            this.chSichtbarkeit,
            this.chBeschreibung});
            this.lvMaschinen.Dock = System.Windows.Forms.DockStyle.Left;
            this.lvMaschinen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMaschinen.FullRowSelect = true;
            this.lvMaschinen.GridLines = true;
            this.lvMaschinen.HideSelection = false;
            this.lvMaschinen.Location = new System.Drawing.Point(3, 17);
            this.lvMaschinen.Name = "lvMaschinen";
            this.lvMaschinen.Protected = false;
            this.lvMaschinen.Size = new System.Drawing.Size(307, 431);
            this.lvMaschinen.SpalteAnpassen = true;
            this.lvMaschinen.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0};
            this.lvMaschinen.TabIndex = 0;
            this.lvMaschinen.UseCompatibleStateImageBehavior = false;
            this.lvMaschinen.View = System.Windows.Forms.View.Details;
            this.lvMaschinen.SelectedIndexChanged += new System.EventHandler(this.lvMaschinen_SelectedIndexChanged);
            // 
            // chMaschNr
            // 
            this.chMaschNr.Text = "Masch.-Nr.";
            this.chMaschNr.Width = 100;
            // 
            // chMaschBez
            // 
            this.chMaschBez.Text = "Masch.-Bez.";
            this.chMaschBez.Width = 150;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            this.chStatus.Width = 100;
            // 
            // chSichtbarkeit
            // 
            this.chSichtbarkeit.Text = "Sichtbarkeit";
            this.chSichtbarkeit.Width = 109;
            // 
            // chBeschreibung
            // 
            this.chBeschreibung.Text = "Kommentar";
            this.chBeschreibung.Width = 208;
            // 
            // tbMaschine
            // 
            this.tbMaschine.ControlGuid = new System.Guid("4ff80445-681b-40e2-8e7e-59272efb88bf");
            this.tbMaschine.Controls.Add(this.tabMaschDaten);
            this.tbMaschine.Controls.Add(this.tabMaschAuswertung);
            this.tbMaschine.Location = new System.Drawing.Point(316, 13);
            this.tbMaschine.Name = "tbMaschine";
            this.tbMaschine.SelectedIndex = 0;
            this.tbMaschine.Size = new System.Drawing.Size(433, 435);
            this.tbMaschine.TabIndex = 12;
            this.tbMaschine.SelectedIndexChanged += new System.EventHandler(this.tbMaschine_SelectedIndexChanged);
            // 
            // tabMaschDaten
            // 
            this.tabMaschDaten.Controls.Add(this.groupBox2);
            this.tabMaschDaten.Controls.Add(this.tbMaschBeschreibung);
            this.tabMaschDaten.Controls.Add(this.gnMaschSichtbarAdmin);
            this.tabMaschDaten.Controls.Add(this.lbNummer);
            this.tabMaschDaten.Controls.Add(this.tbMaschNr);
            this.tabMaschDaten.Controls.Add(this.lbBezeichnung);
            this.tabMaschDaten.Controls.Add(this.lbKommentar);
            this.tabMaschDaten.Controls.Add(this.tbMaschBez);
            this.tabMaschDaten.Location = new System.Drawing.Point(4, 24);
            this.tabMaschDaten.Name = "tabMaschDaten";
            this.tabMaschDaten.Padding = new System.Windows.Forms.Padding(3);
            this.tabMaschDaten.Size = new System.Drawing.Size(425, 407);
            this.tabMaschDaten.TabIndex = 0;
            this.tabMaschDaten.Text = "Stammdaten";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.rbMaschROno);
            this.groupBox2.Controls.Add(this.rbMaschROyes);
            this.groupBox2.Controls.Add(this.rbMaschROauto);
            this.groupBox2.Location = new System.Drawing.Point(8, 224);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(401, 186);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Sichtbarkeit Nur-Lese-Modus";
            // 
            // rbMaschROno
            // 
            this.rbMaschROno.AutoSize = true;
            this.rbMaschROno.Location = new System.Drawing.Point(8, 72);
            this.rbMaschROno.Name = "rbMaschROno";
            this.rbMaschROno.Size = new System.Drawing.Size(98, 19);
            this.rbMaschROno.TabIndex = 15;
            this.rbMaschROno.Text = "nicht sichtbar";
            this.rbMaschROno.UseVisualStyleBackColor = true;
            this.rbMaschROno.CheckedChanged += new System.EventHandler(this.rbMaschROno_CheckedChanged);
            // 
            // rbMaschROyes
            // 
            this.rbMaschROyes.AutoSize = true;
            this.rbMaschROyes.Location = new System.Drawing.Point(8, 48);
            this.rbMaschROyes.Name = "rbMaschROyes";
            this.rbMaschROyes.Size = new System.Drawing.Size(69, 19);
            this.rbMaschROyes.TabIndex = 14;
            this.rbMaschROyes.Text = "sichtbar";
            this.rbMaschROyes.UseVisualStyleBackColor = true;
            this.rbMaschROyes.CheckedChanged += new System.EventHandler(this.rbMaschROyes_CheckedChanged);
            // 
            // rbMaschROauto
            // 
            this.rbMaschROauto.AutoSize = true;
            this.rbMaschROauto.Checked = true;
            this.rbMaschROauto.Location = new System.Drawing.Point(8, 24);
            this.rbMaschROauto.Name = "rbMaschROauto";
            this.rbMaschROauto.Size = new System.Drawing.Size(163, 19);
            this.rbMaschROauto.TabIndex = 13;
            this.rbMaschROauto.TabStop = true;
            this.rbMaschROauto.Text = "nur, wenn nicht stillgelegt";
            this.rbMaschROauto.UseVisualStyleBackColor = true;
            this.rbMaschROauto.CheckedChanged += new System.EventHandler(this.rbMaschROauto_CheckedChanged);
            // 
            // tbMaschBeschreibung
            // 
            this.tbMaschBeschreibung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbMaschBeschreibung.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.tbMaschBeschreibung.Location = new System.Drawing.Point(92, 70);
            this.tbMaschBeschreibung.Name = "tbMaschBeschreibung";
            this.tbMaschBeschreibung.Size = new System.Drawing.Size(314, 21);
            this.tbMaschBeschreibung.TabIndex = 8;
            this.tbMaschBeschreibung.Leave += new System.EventHandler(this.tbMaschBeschreibung_Leave);
            // 
            // gnMaschSichtbarAdmin
            // 
            this.gnMaschSichtbarAdmin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gnMaschSichtbarAdmin.Controls.Add(this.rbMaschAdno);
            this.gnMaschSichtbarAdmin.Controls.Add(this.rbMaschAdyes);
            this.gnMaschSichtbarAdmin.Controls.Add(this.rbMaschAdauto);
            this.gnMaschSichtbarAdmin.Location = new System.Drawing.Point(8, 104);
            this.gnMaschSichtbarAdmin.Name = "gnMaschSichtbarAdmin";
            this.gnMaschSichtbarAdmin.Size = new System.Drawing.Size(401, 116);
            this.gnMaschSichtbarAdmin.TabIndex = 1;
            this.gnMaschSichtbarAdmin.TabStop = false;
            this.gnMaschSichtbarAdmin.Text = "Sichtbarkeit Administrator";
            // 
            // rbMaschAdno
            // 
            this.rbMaschAdno.AutoSize = true;
            this.rbMaschAdno.Location = new System.Drawing.Point(8, 72);
            this.rbMaschAdno.Name = "rbMaschAdno";
            this.rbMaschAdno.Size = new System.Drawing.Size(98, 19);
            this.rbMaschAdno.TabIndex = 12;
            this.rbMaschAdno.Text = "nicht sichtbar";
            this.rbMaschAdno.UseVisualStyleBackColor = true;
            this.rbMaschAdno.CheckedChanged += new System.EventHandler(this.rbMaschAdno_CheckedChanged);
            // 
            // rbMaschAdyes
            // 
            this.rbMaschAdyes.AutoSize = true;
            this.rbMaschAdyes.Location = new System.Drawing.Point(8, 48);
            this.rbMaschAdyes.Name = "rbMaschAdyes";
            this.rbMaschAdyes.Size = new System.Drawing.Size(69, 19);
            this.rbMaschAdyes.TabIndex = 11;
            this.rbMaschAdyes.Text = "sichtbar";
            this.rbMaschAdyes.UseVisualStyleBackColor = true;
            this.rbMaschAdyes.CheckedChanged += new System.EventHandler(this.rbMaschAdyes_CheckedChanged);
            // 
            // rbMaschAdauto
            // 
            this.rbMaschAdauto.AutoSize = true;
            this.rbMaschAdauto.Checked = true;
            this.rbMaschAdauto.Location = new System.Drawing.Point(8, 24);
            this.rbMaschAdauto.Name = "rbMaschAdauto";
            this.rbMaschAdauto.Size = new System.Drawing.Size(163, 19);
            this.rbMaschAdauto.TabIndex = 10;
            this.rbMaschAdauto.TabStop = true;
            this.rbMaschAdauto.Text = "nur, wenn nicht stillgelegt";
            this.rbMaschAdauto.UseVisualStyleBackColor = true;
            this.rbMaschAdauto.CheckedChanged += new System.EventHandler(this.rbMaschAdauto_CheckedChanged);
            // 
            // lbNummer
            // 
            this.lbNummer.AutoSize = true;
            this.lbNummer.Location = new System.Drawing.Point(8, 16);
            this.lbNummer.Name = "lbNummer";
            this.lbNummer.Size = new System.Drawing.Size(56, 15);
            this.lbNummer.TabIndex = 3;
            this.lbNummer.Text = "Nummer";
            this.lbNummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMaschNr
            // 
            this.tbMaschNr.BackColor = System.Drawing.Color.Beige;
            this.tbMaschNr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMaschNr.Location = new System.Drawing.Point(92, 12);
            this.tbMaschNr.Name = "tbMaschNr";
            this.tbMaschNr.Protected = true;
            this.tbMaschNr.ReadOnly = true;
            this.tbMaschNr.Size = new System.Drawing.Size(312, 21);
            this.tbMaschNr.TabIndex = 6;
            this.tbMaschNr.TabStop = false;
            // 
            // lbBezeichnung
            // 
            this.lbBezeichnung.AutoSize = true;
            this.lbBezeichnung.Location = new System.Drawing.Point(8, 45);
            this.lbBezeichnung.Name = "lbBezeichnung";
            this.lbBezeichnung.Size = new System.Drawing.Size(78, 15);
            this.lbBezeichnung.TabIndex = 5;
            this.lbBezeichnung.Text = "Bezeichnung";
            this.lbBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbKommentar
            // 
            this.lbKommentar.AutoSize = true;
            this.lbKommentar.Location = new System.Drawing.Point(8, 74);
            this.lbKommentar.Name = "lbKommentar";
            this.lbKommentar.Size = new System.Drawing.Size(72, 15);
            this.lbKommentar.TabIndex = 4;
            this.lbKommentar.Text = "Kommentar";
            this.lbKommentar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMaschBez
            // 
            this.tbMaschBez.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbMaschBez.BackColor = System.Drawing.Color.Beige;
            this.tbMaschBez.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMaschBez.Location = new System.Drawing.Point(92, 41);
            this.tbMaschBez.Name = "tbMaschBez";
            this.tbMaschBez.Protected = true;
            this.tbMaschBez.ReadOnly = true;
            this.tbMaschBez.Size = new System.Drawing.Size(314, 21);
            this.tbMaschBez.TabIndex = 7;
            this.tbMaschBez.TabStop = false;
            // 
            // tabMaschAuswertung
            // 
            this.tabMaschAuswertung.Controls.Add(this.cbInStunden);
            this.tabMaschAuswertung.Controls.Add(this.lvMaschMonate);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel24);
            this.tabMaschAuswertung.Controls.Add(this.ucPlanStundenBruttoAngebot);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel27);
            this.tabMaschAuswertung.Controls.Add(this.ucPlanStundenNettoAngebot);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel21);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel20);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel18);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel15);
            this.tabMaschAuswertung.Controls.Add(this.tbAuslastungIst);
            this.tabMaschAuswertung.Controls.Add(this.tbAuslastungPlan);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel34);
            this.tabMaschAuswertung.Controls.Add(this.tbMonat);
            this.tabMaschAuswertung.Controls.Add(this.tbSollKosten);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel13);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel14);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel23);
            this.tabMaschAuswertung.Controls.Add(this.ucSollStunden);
            this.tabMaschAuswertung.Controls.Add(this.tbIstKostensatzBrutto);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel26);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel16);
            this.tabMaschAuswertung.Controls.Add(this.tbIstKostensatzNetto);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel29);
            this.tabMaschAuswertung.Controls.Add(this.ucPlanStundenBrutto);
            this.tabMaschAuswertung.Controls.Add(this.tbPlanKostensatzNetto);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel32);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel19);
            this.tabMaschAuswertung.Controls.Add(this.tbPlanKostensatzBrutto);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel33);
            this.tabMaschAuswertung.Controls.Add(this.ucPlanStundenNetto);
            this.tabMaschAuswertung.Controls.Add(this.tbSollKostensatz);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel17);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel22);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel31);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel30);
            this.tabMaschAuswertung.Controls.Add(this.ucIstStundenBrutto);
            this.tabMaschAuswertung.Controls.Add(this.ucOffeneStunden);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel25);
            this.tabMaschAuswertung.Controls.Add(this.zephirLabel28);
            this.tabMaschAuswertung.Controls.Add(this.ucIstStundenNetto);
            this.tabMaschAuswertung.Controls.Add(this.lvMAmaschine);
            this.tabMaschAuswertung.Controls.Add(this.lvMAmonat);
            this.tabMaschAuswertung.Controls.Add(this.tbIstStundenNetto);
            this.tabMaschAuswertung.Controls.Add(this.tbIstStundenBrutto);
            this.tabMaschAuswertung.Controls.Add(this.tbPlanStundenNetto);
            this.tabMaschAuswertung.Controls.Add(this.tbPlanStundenBrutto);
            this.tabMaschAuswertung.Controls.Add(this.tbPlanStundenNettoAngebot);
            this.tabMaschAuswertung.Controls.Add(this.tbPlanStundenBruttoAngebot);
            this.tabMaschAuswertung.Controls.Add(this.tbOffeneStunden);
            this.tabMaschAuswertung.Controls.Add(this.tbSollStunden);
            this.tabMaschAuswertung.Location = new System.Drawing.Point(4, 24);
            this.tabMaschAuswertung.Name = "tabMaschAuswertung";
            this.tabMaschAuswertung.Padding = new System.Windows.Forms.Padding(3);
            this.tabMaschAuswertung.Size = new System.Drawing.Size(425, 407);
            this.tabMaschAuswertung.TabIndex = 1;
            this.tabMaschAuswertung.Text = "Kosteneinstellungen";
            // 
            // cbInStunden
            // 
            this.cbInStunden.AutoSize = true;
            this.cbInStunden.Checked = true;
            this.cbInStunden.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbInStunden.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbInStunden.Location = new System.Drawing.Point(188, 189);
            this.cbInStunden.Name = "cbInStunden";
            this.cbInStunden.Size = new System.Drawing.Size(91, 20);
            this.cbInStunden.TabIndex = 69;
            this.cbInStunden.Text = "in Stunden";
            this.toolTip.SetToolTip(this.cbInStunden, "schraffiert Zuordnungen, wenn Auftrag oder Angebot an mehreren Orten gleichzeitig" +
        " verplant ist");
            this.cbInStunden.CheckedChanged += new System.EventHandler(this.cbInStunden_CheckedChanged);
            // 
            // lvMaschMonate
            // 
            this.lvMaschMonate.AllowColumnReorder = true;
            this.lvMaschMonate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lvMaschMonate.BackColor = System.Drawing.SystemColors.Window;
            this.lvMaschMonate.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMSmonat,
            this.chMSkostenM,
            this.chMShsoll,
            this.chMSksoll});
            this.lvMaschMonate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMaschMonate.FullRowSelect = true;
            this.lvMaschMonate.GridLines = true;
            this.lvMaschMonate.HideSelection = false;
            this.lvMaschMonate.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.HinzufügenBearbeiten;
            this.lvMaschMonate.Location = new System.Drawing.Point(2, 4);
            this.lvMaschMonate.Name = "lvMaschMonate";
            this.lvMaschMonate.Protected = false;
            this.lvMaschMonate.Size = new System.Drawing.Size(408, 129);
            this.lvMaschMonate.SpalteAnpassen = true;
            this.lvMaschMonate.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0};
            this.lvMaschMonate.TabIndex = 9;
            this.lvMaschMonate.UseCompatibleStateImageBehavior = false;
            this.lvMaschMonate.View = System.Windows.Forms.View.Details;
            this.lvMaschMonate.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvMaschMonate_ItemHinzufügen);
            this.lvMaschMonate.SelectedIndexChanged += new System.EventHandler(this.lvMaschMonate_SelectedIndexChanged);
            // 
            // chMSmonat
            // 
            this.chMSmonat.Text = "Monat";
            this.chMSmonat.Width = 100;
            // 
            // chMSkostenM
            // 
            this.chMSkostenM.Text = "Sollkosten / Monat";
            this.chMSkostenM.Width = 123;
            // 
            // chMShsoll
            // 
            this.chMShsoll.Text = "Sollstunden / Monat";
            this.chMShsoll.Width = 125;
            // 
            // chMSksoll
            // 
            this.chMSksoll.Text = "Stundensatz soll";
            this.chMSksoll.Width = 111;
            // 
            // zephirLabel24
            // 
            this.zephirLabel24.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel24.AutoSize = true;
            this.zephirLabel24.Location = new System.Drawing.Point(4, 261);
            this.zephirLabel24.Name = "zephirLabel24";
            this.zephirLabel24.Size = new System.Drawing.Size(93, 15);
            this.zephirLabel24.TabIndex = 73;
            this.zephirLabel24.Text = "Angebote brutto";
            this.zephirLabel24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucPlanStundenBruttoAngebot
            // 
            this.ucPlanStundenBruttoAngebot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucPlanStundenBruttoAngebot.ComboboxProtected = true;
            this.ucPlanStundenBruttoAngebot.EinheitenListe = null;
            this.ucPlanStundenBruttoAngebot.Location = new System.Drawing.Point(128, 259);
            this.ucPlanStundenBruttoAngebot.Name = "ucPlanStundenBruttoAngebot";
            this.ucPlanStundenBruttoAngebot.Protected = true;
            this.ucPlanStundenBruttoAngebot.Size = new System.Drawing.Size(136, 24);
            this.ucPlanStundenBruttoAngebot.TabIndex = 75;
            this.ucPlanStundenBruttoAngebot.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucPlanStundenBruttoAngebot.TextboxProtected = true;
            this.ucPlanStundenBruttoAngebot.TextboxProtectedSperre = false;
            // 
            // zephirLabel27
            // 
            this.zephirLabel27.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel27.AutoSize = true;
            this.zephirLabel27.Location = new System.Drawing.Point(4, 285);
            this.zephirLabel27.Name = "zephirLabel27";
            this.zephirLabel27.Size = new System.Drawing.Size(89, 15);
            this.zephirLabel27.TabIndex = 75;
            this.zephirLabel27.Text = "Angebote netto";
            this.zephirLabel27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucPlanStundenNettoAngebot
            // 
            this.ucPlanStundenNettoAngebot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucPlanStundenNettoAngebot.ComboboxProtected = true;
            this.ucPlanStundenNettoAngebot.EinheitenListe = null;
            this.ucPlanStundenNettoAngebot.Location = new System.Drawing.Point(128, 283);
            this.ucPlanStundenNettoAngebot.Name = "ucPlanStundenNettoAngebot";
            this.ucPlanStundenNettoAngebot.Protected = true;
            this.ucPlanStundenNettoAngebot.Size = new System.Drawing.Size(136, 24);
            this.ucPlanStundenNettoAngebot.TabIndex = 77;
            this.ucPlanStundenNettoAngebot.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucPlanStundenNettoAngebot.TextboxProtected = true;
            this.ucPlanStundenNettoAngebot.TextboxProtectedSperre = false;
            // 
            // zephirLabel21
            // 
            this.zephirLabel21.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel21.AutoSize = true;
            this.zephirLabel21.Location = new System.Drawing.Point(380, 165);
            this.zephirLabel21.Name = "zephirLabel21";
            this.zephirLabel21.Size = new System.Drawing.Size(18, 15);
            this.zephirLabel21.TabIndex = 72;
            this.zephirLabel21.Text = "%";
            this.zephirLabel21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel20
            // 
            this.zephirLabel20.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel20.AutoSize = true;
            this.zephirLabel20.Location = new System.Drawing.Point(228, 167);
            this.zephirLabel20.Name = "zephirLabel20";
            this.zephirLabel20.Size = new System.Drawing.Size(18, 15);
            this.zephirLabel20.TabIndex = 71;
            this.zephirLabel20.Text = "%";
            this.zephirLabel20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel18
            // 
            this.zephirLabel18.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel18.Location = new System.Drawing.Point(252, 165);
            this.zephirLabel18.Name = "zephirLabel18";
            this.zephirLabel18.Size = new System.Drawing.Size(30, 20);
            this.zephirLabel18.TabIndex = 70;
            this.zephirLabel18.Text = "Ist";
            this.zephirLabel18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // zephirLabel15
            // 
            this.zephirLabel15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel15.Location = new System.Drawing.Point(4, 165);
            this.zephirLabel15.Name = "zephirLabel15";
            this.zephirLabel15.Size = new System.Drawing.Size(115, 20);
            this.zephirLabel15.TabIndex = 69;
            this.zephirLabel15.Text = "Auslastung Plan";
            this.zephirLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbAuslastungIst
            // 
            this.tbAuslastungIst.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbAuslastungIst.BackColor = System.Drawing.Color.Beige;
            this.tbAuslastungIst.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbAuslastungIst.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAuslastungIst.Location = new System.Drawing.Point(288, 162);
            this.tbAuslastungIst.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbAuslastungIst.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbAuslastungIst.Name = "tbAuslastungIst";
            this.tbAuslastungIst.Protected = true;
            this.tbAuslastungIst.ReadOnly = true;
            this.tbAuslastungIst.Size = new System.Drawing.Size(88, 21);
            this.tbAuslastungIst.TabIndex = 68;
            this.tbAuslastungIst.TabStop = false;
            this.tbAuslastungIst.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbAuslastungPlan
            // 
            this.tbAuslastungPlan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbAuslastungPlan.BackColor = System.Drawing.Color.Beige;
            this.tbAuslastungPlan.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbAuslastungPlan.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAuslastungPlan.Location = new System.Drawing.Point(128, 164);
            this.tbAuslastungPlan.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbAuslastungPlan.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbAuslastungPlan.Name = "tbAuslastungPlan";
            this.tbAuslastungPlan.Protected = true;
            this.tbAuslastungPlan.ReadOnly = true;
            this.tbAuslastungPlan.Size = new System.Drawing.Size(96, 21);
            this.tbAuslastungPlan.TabIndex = 67;
            this.tbAuslastungPlan.TabStop = false;
            this.tbAuslastungPlan.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // zephirLabel34
            // 
            this.zephirLabel34.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel34.Location = new System.Drawing.Point(4, 140);
            this.zephirLabel34.Name = "zephirLabel34";
            this.zephirLabel34.Size = new System.Drawing.Size(115, 20);
            this.zephirLabel34.TabIndex = 66;
            this.zephirLabel34.Text = "aktueller Monat";
            this.zephirLabel34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMonat
            // 
            this.tbMonat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbMonat.BackColor = System.Drawing.Color.Beige;
            this.tbMonat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMonat.Location = new System.Drawing.Point(128, 140);
            this.tbMonat.Name = "tbMonat";
            this.tbMonat.Protected = true;
            this.tbMonat.ReadOnly = true;
            this.tbMonat.Size = new System.Drawing.Size(96, 21);
            this.tbMonat.TabIndex = 65;
            this.tbMonat.TabStop = false;
            // 
            // tbSollKosten
            // 
            this.tbSollKosten.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbSollKosten.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbSollKosten.Location = new System.Drawing.Point(288, 139);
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
            this.tbSollKosten.Size = new System.Drawing.Size(88, 21);
            this.tbSollKosten.TabIndex = 66;
            this.tbSollKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbSollKosten.Leave += new System.EventHandler(this.tbSollKosten_Leave);
            // 
            // zephirLabel13
            // 
            this.zephirLabel13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel13.AutoSize = true;
            this.zephirLabel13.Location = new System.Drawing.Point(4, 213);
            this.zephirLabel13.Name = "zephirLabel13";
            this.zephirLabel13.Size = new System.Drawing.Size(115, 15);
            this.zephirLabel13.TabIndex = 13;
            this.zephirLabel13.Text = "Sollstunden / Monat";
            this.zephirLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel14
            // 
            this.zephirLabel14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel14.AutoSize = true;
            this.zephirLabel14.Location = new System.Drawing.Point(380, 141);
            this.zephirLabel14.Name = "zephirLabel14";
            this.zephirLabel14.Size = new System.Drawing.Size(14, 15);
            this.zephirLabel14.TabIndex = 14;
            this.zephirLabel14.Text = "?";
            this.zephirLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel23
            // 
            this.zephirLabel23.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel23.AutoSize = true;
            this.zephirLabel23.Location = new System.Drawing.Point(380, 380);
            this.zephirLabel23.Name = "zephirLabel23";
            this.zephirLabel23.Size = new System.Drawing.Size(14, 15);
            this.zephirLabel23.TabIndex = 62;
            this.zephirLabel23.Text = "?";
            this.zephirLabel23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucSollStunden
            // 
            this.ucSollStunden.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucSollStunden.ComboboxProtected = false;
            this.ucSollStunden.EinheitenListe = null;
            this.ucSollStunden.Location = new System.Drawing.Point(128, 211);
            this.ucSollStunden.Name = "ucSollStunden";
            this.ucSollStunden.Protected = false;
            this.ucSollStunden.Size = new System.Drawing.Size(136, 24);
            this.ucSollStunden.TabIndex = 70;
            this.ucSollStunden.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucSollStunden.TextboxProtected = false;
            this.ucSollStunden.TextboxProtectedSperre = false;
            this.ucSollStunden.Leave += new System.EventHandler(this.ucSollStunden_Leave);
            // 
            // tbIstKostensatzBrutto
            // 
            this.tbIstKostensatzBrutto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbIstKostensatzBrutto.BackColor = System.Drawing.Color.Beige;
            this.tbIstKostensatzBrutto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbIstKostensatzBrutto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbIstKostensatzBrutto.Location = new System.Drawing.Point(288, 355);
            this.tbIstKostensatzBrutto.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbIstKostensatzBrutto.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbIstKostensatzBrutto.Name = "tbIstKostensatzBrutto";
            this.tbIstKostensatzBrutto.Protected = true;
            this.tbIstKostensatzBrutto.ReadOnly = true;
            this.tbIstKostensatzBrutto.Size = new System.Drawing.Size(88, 21);
            this.tbIstKostensatzBrutto.TabIndex = 87;
            this.tbIstKostensatzBrutto.TabStop = false;
            this.tbIstKostensatzBrutto.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // zephirLabel26
            // 
            this.zephirLabel26.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel26.AutoSize = true;
            this.zephirLabel26.Location = new System.Drawing.Point(380, 356);
            this.zephirLabel26.Name = "zephirLabel26";
            this.zephirLabel26.Size = new System.Drawing.Size(14, 15);
            this.zephirLabel26.TabIndex = 60;
            this.zephirLabel26.Text = "?";
            this.zephirLabel26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel16
            // 
            this.zephirLabel16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel16.AutoSize = true;
            this.zephirLabel16.Location = new System.Drawing.Point(4, 309);
            this.zephirLabel16.Name = "zephirLabel16";
            this.zephirLabel16.Size = new System.Drawing.Size(111, 15);
            this.zephirLabel16.TabIndex = 27;
            this.zephirLabel16.Text = "Planstunden brutto";
            this.zephirLabel16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbIstKostensatzNetto
            // 
            this.tbIstKostensatzNetto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbIstKostensatzNetto.BackColor = System.Drawing.Color.Beige;
            this.tbIstKostensatzNetto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbIstKostensatzNetto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbIstKostensatzNetto.Location = new System.Drawing.Point(288, 379);
            this.tbIstKostensatzNetto.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbIstKostensatzNetto.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbIstKostensatzNetto.Name = "tbIstKostensatzNetto";
            this.tbIstKostensatzNetto.Protected = true;
            this.tbIstKostensatzNetto.ReadOnly = true;
            this.tbIstKostensatzNetto.Size = new System.Drawing.Size(88, 21);
            this.tbIstKostensatzNetto.TabIndex = 90;
            this.tbIstKostensatzNetto.TabStop = false;
            this.tbIstKostensatzNetto.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // zephirLabel29
            // 
            this.zephirLabel29.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel29.AutoSize = true;
            this.zephirLabel29.Location = new System.Drawing.Point(380, 332);
            this.zephirLabel29.Name = "zephirLabel29";
            this.zephirLabel29.Size = new System.Drawing.Size(14, 15);
            this.zephirLabel29.TabIndex = 58;
            this.zephirLabel29.Text = "?";
            this.zephirLabel29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucPlanStundenBrutto
            // 
            this.ucPlanStundenBrutto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucPlanStundenBrutto.ComboboxProtected = true;
            this.ucPlanStundenBrutto.EinheitenListe = null;
            this.ucPlanStundenBrutto.Location = new System.Drawing.Point(128, 307);
            this.ucPlanStundenBrutto.Name = "ucPlanStundenBrutto";
            this.ucPlanStundenBrutto.Protected = true;
            this.ucPlanStundenBrutto.Size = new System.Drawing.Size(136, 24);
            this.ucPlanStundenBrutto.TabIndex = 79;
            this.ucPlanStundenBrutto.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucPlanStundenBrutto.TextboxProtected = true;
            this.ucPlanStundenBrutto.TextboxProtectedSperre = false;
            // 
            // tbPlanKostensatzNetto
            // 
            this.tbPlanKostensatzNetto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbPlanKostensatzNetto.BackColor = System.Drawing.Color.Beige;
            this.tbPlanKostensatzNetto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbPlanKostensatzNetto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPlanKostensatzNetto.Location = new System.Drawing.Point(288, 331);
            this.tbPlanKostensatzNetto.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbPlanKostensatzNetto.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbPlanKostensatzNetto.Name = "tbPlanKostensatzNetto";
            this.tbPlanKostensatzNetto.Protected = true;
            this.tbPlanKostensatzNetto.ReadOnly = true;
            this.tbPlanKostensatzNetto.Size = new System.Drawing.Size(88, 21);
            this.tbPlanKostensatzNetto.TabIndex = 84;
            this.tbPlanKostensatzNetto.TabStop = false;
            this.tbPlanKostensatzNetto.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // zephirLabel32
            // 
            this.zephirLabel32.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel32.AutoSize = true;
            this.zephirLabel32.Location = new System.Drawing.Point(380, 308);
            this.zephirLabel32.Name = "zephirLabel32";
            this.zephirLabel32.Size = new System.Drawing.Size(14, 15);
            this.zephirLabel32.TabIndex = 56;
            this.zephirLabel32.Text = "?";
            this.zephirLabel32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel19
            // 
            this.zephirLabel19.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel19.AutoSize = true;
            this.zephirLabel19.Location = new System.Drawing.Point(4, 333);
            this.zephirLabel19.Name = "zephirLabel19";
            this.zephirLabel19.Size = new System.Drawing.Size(107, 15);
            this.zephirLabel19.TabIndex = 32;
            this.zephirLabel19.Text = "Planstunden netto";
            this.zephirLabel19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbPlanKostensatzBrutto
            // 
            this.tbPlanKostensatzBrutto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbPlanKostensatzBrutto.BackColor = System.Drawing.Color.Beige;
            this.tbPlanKostensatzBrutto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbPlanKostensatzBrutto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPlanKostensatzBrutto.Location = new System.Drawing.Point(288, 307);
            this.tbPlanKostensatzBrutto.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbPlanKostensatzBrutto.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbPlanKostensatzBrutto.Name = "tbPlanKostensatzBrutto";
            this.tbPlanKostensatzBrutto.Protected = true;
            this.tbPlanKostensatzBrutto.ReadOnly = true;
            this.tbPlanKostensatzBrutto.Size = new System.Drawing.Size(88, 21);
            this.tbPlanKostensatzBrutto.TabIndex = 81;
            this.tbPlanKostensatzBrutto.TabStop = false;
            this.tbPlanKostensatzBrutto.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // zephirLabel33
            // 
            this.zephirLabel33.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel33.AutoSize = true;
            this.zephirLabel33.Location = new System.Drawing.Point(380, 213);
            this.zephirLabel33.Name = "zephirLabel33";
            this.zephirLabel33.Size = new System.Drawing.Size(14, 15);
            this.zephirLabel33.TabIndex = 54;
            this.zephirLabel33.Text = "?";
            this.zephirLabel33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucPlanStundenNetto
            // 
            this.ucPlanStundenNetto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucPlanStundenNetto.ComboboxProtected = true;
            this.ucPlanStundenNetto.EinheitenListe = null;
            this.ucPlanStundenNetto.Location = new System.Drawing.Point(128, 331);
            this.ucPlanStundenNetto.Name = "ucPlanStundenNetto";
            this.ucPlanStundenNetto.Protected = true;
            this.ucPlanStundenNetto.Size = new System.Drawing.Size(136, 24);
            this.ucPlanStundenNetto.TabIndex = 82;
            this.ucPlanStundenNetto.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucPlanStundenNetto.TextboxProtected = true;
            this.ucPlanStundenNetto.TextboxProtectedSperre = false;
            // 
            // tbSollKostensatz
            // 
            this.tbSollKostensatz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbSollKostensatz.BackColor = System.Drawing.Color.Beige;
            this.tbSollKostensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbSollKostensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSollKostensatz.Location = new System.Drawing.Point(288, 211);
            this.tbSollKostensatz.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbSollKostensatz.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbSollKostensatz.Name = "tbSollKostensatz";
            this.tbSollKostensatz.Protected = true;
            this.tbSollKostensatz.ReadOnly = true;
            this.tbSollKostensatz.Size = new System.Drawing.Size(88, 21);
            this.tbSollKostensatz.TabIndex = 72;
            this.tbSollKostensatz.TabStop = false;
            this.tbSollKostensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // zephirLabel17
            // 
            this.zephirLabel17.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel17.AutoSize = true;
            this.zephirLabel17.Location = new System.Drawing.Point(286, 188);
            this.zephirLabel17.Name = "zephirLabel17";
            this.zephirLabel17.Size = new System.Drawing.Size(75, 15);
            this.zephirLabel17.TabIndex = 52;
            this.zephirLabel17.Text = "Stundensatz";
            this.zephirLabel17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel22
            // 
            this.zephirLabel22.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel22.AutoSize = true;
            this.zephirLabel22.Location = new System.Drawing.Point(4, 357);
            this.zephirLabel22.Name = "zephirLabel22";
            this.zephirLabel22.Size = new System.Drawing.Size(99, 15);
            this.zephirLabel22.TabIndex = 37;
            this.zephirLabel22.Text = "Iststunden brutto";
            this.zephirLabel22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel31
            // 
            this.zephirLabel31.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel31.Location = new System.Drawing.Point(230, 140);
            this.zephirLabel31.Name = "zephirLabel31";
            this.zephirLabel31.Size = new System.Drawing.Size(56, 20);
            this.zephirLabel31.TabIndex = 51;
            this.zephirLabel31.Text = "Kosten";
            this.zephirLabel31.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // zephirLabel30
            // 
            this.zephirLabel30.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel30.AutoSize = true;
            this.zephirLabel30.Location = new System.Drawing.Point(129, 189);
            this.zephirLabel30.Name = "zephirLabel30";
            this.zephirLabel30.Size = new System.Drawing.Size(41, 15);
            this.zephirLabel30.TabIndex = 50;
            this.zephirLabel30.Text = "Zeiten";
            this.zephirLabel30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucIstStundenBrutto
            // 
            this.ucIstStundenBrutto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucIstStundenBrutto.ComboboxProtected = true;
            this.ucIstStundenBrutto.EinheitenListe = null;
            this.ucIstStundenBrutto.Location = new System.Drawing.Point(128, 355);
            this.ucIstStundenBrutto.Name = "ucIstStundenBrutto";
            this.ucIstStundenBrutto.Protected = true;
            this.ucIstStundenBrutto.Size = new System.Drawing.Size(136, 24);
            this.ucIstStundenBrutto.TabIndex = 85;
            this.ucIstStundenBrutto.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucIstStundenBrutto.TextboxProtected = true;
            this.ucIstStundenBrutto.TextboxProtectedSperre = false;
            // 
            // ucOffeneStunden
            // 
            this.ucOffeneStunden.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucOffeneStunden.ComboboxProtected = true;
            this.ucOffeneStunden.EinheitenListe = null;
            this.ucOffeneStunden.Location = new System.Drawing.Point(128, 235);
            this.ucOffeneStunden.Name = "ucOffeneStunden";
            this.ucOffeneStunden.Protected = true;
            this.ucOffeneStunden.Size = new System.Drawing.Size(136, 24);
            this.ucOffeneStunden.TabIndex = 73;
            this.ucOffeneStunden.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucOffeneStunden.TextboxProtected = true;
            this.ucOffeneStunden.TextboxProtectedSperre = false;
            // 
            // zephirLabel25
            // 
            this.zephirLabel25.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel25.AutoSize = true;
            this.zephirLabel25.Location = new System.Drawing.Point(4, 381);
            this.zephirLabel25.Name = "zephirLabel25";
            this.zephirLabel25.Size = new System.Drawing.Size(95, 15);
            this.zephirLabel25.TabIndex = 42;
            this.zephirLabel25.Text = "Iststunden netto";
            this.zephirLabel25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel28
            // 
            this.zephirLabel28.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel28.AutoSize = true;
            this.zephirLabel28.Location = new System.Drawing.Point(4, 237);
            this.zephirLabel28.Name = "zephirLabel28";
            this.zephirLabel28.Size = new System.Drawing.Size(64, 15);
            this.zephirLabel28.TabIndex = 47;
            this.zephirLabel28.Text = "noch offen";
            this.zephirLabel28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucIstStundenNetto
            // 
            this.ucIstStundenNetto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucIstStundenNetto.ComboboxProtected = true;
            this.ucIstStundenNetto.EinheitenListe = null;
            this.ucIstStundenNetto.Location = new System.Drawing.Point(128, 379);
            this.ucIstStundenNetto.Name = "ucIstStundenNetto";
            this.ucIstStundenNetto.Protected = true;
            this.ucIstStundenNetto.Size = new System.Drawing.Size(136, 24);
            this.ucIstStundenNetto.TabIndex = 88;
            this.ucIstStundenNetto.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucIstStundenNetto.TextboxProtected = true;
            this.ucIstStundenNetto.TextboxProtectedSperre = false;
            // 
            // lvMAmaschine
            // 
            this.lvMAmaschine.AllowColumnReorder = true;
            this.lvMAmaschine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lvMAmaschine.BackColor = System.Drawing.SystemColors.Window;
            this.lvMAmaschine.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMAmaschine,
            this.chMAbezeichnung});
            this.lvMAmaschine.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMAmaschine.FullRowSelect = true;
            this.lvMAmaschine.GridLines = true;
            this.lvMAmaschine.HideSelection = false;
            this.lvMAmaschine.Location = new System.Drawing.Point(128, 4);
            this.lvMAmaschine.Name = "lvMAmaschine";
            this.lvMAmaschine.Protected = false;
            this.lvMAmaschine.Size = new System.Drawing.Size(282, 129);
            this.lvMAmaschine.SpalteAnpassen = true;
            this.lvMAmaschine.SpaltenGeschützt = new int[] {
        0,
        0};
            this.lvMAmaschine.TabIndex = 78;
            this.lvMAmaschine.UseCompatibleStateImageBehavior = false;
            this.lvMAmaschine.View = System.Windows.Forms.View.Details;
            this.lvMAmaschine.Visible = false;
            this.lvMAmaschine.ItemActivate += new System.EventHandler(this.lvMAmaschine_ItemActivate);
            // 
            // chMAmaschine
            // 
            this.chMAmaschine.Text = "Masch.-Nr.";
            this.chMAmaschine.Width = 76;
            // 
            // chMAbezeichnung
            // 
            this.chMAbezeichnung.Text = "Masch.-Bez.";
            this.chMAbezeichnung.Width = 179;
            // 
            // lvMAmonat
            // 
            this.lvMAmonat.AllowColumnReorder = true;
            this.lvMAmonat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lvMAmonat.BackColor = System.Drawing.SystemColors.Window;
            this.lvMAmonat.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMAmonat});
            this.lvMAmonat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMAmonat.FullRowSelect = true;
            this.lvMAmonat.GridLines = true;
            this.lvMAmonat.HideSelection = false;
            this.lvMAmonat.Location = new System.Drawing.Point(2, 4);
            this.lvMAmonat.Name = "lvMAmonat";
            this.lvMAmonat.Protected = false;
            this.lvMAmonat.Size = new System.Drawing.Size(120, 129);
            this.lvMAmonat.SpalteAnpassen = true;
            this.lvMAmonat.SpaltenGeschützt = new int[] {
        0};
            this.lvMAmonat.TabIndex = 77;
            this.lvMAmonat.UseCompatibleStateImageBehavior = false;
            this.lvMAmonat.View = System.Windows.Forms.View.Details;
            this.lvMAmonat.Visible = false;
            this.lvMAmonat.SelectedIndexChanged += new System.EventHandler(this.lvMAmonat_SelectedIndexChanged);
            // 
            // chMAmonat
            // 
            this.chMAmonat.Text = "Monat";
            this.chMAmonat.Width = 97;
            // 
            // tbIstStundenNetto
            // 
            this.tbIstStundenNetto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbIstStundenNetto.BackColor = System.Drawing.Color.Beige;
            this.tbIstStundenNetto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbIstStundenNetto.Location = new System.Drawing.Point(128, 379);
            this.tbIstStundenNetto.MaxLength = 254;
            this.tbIstStundenNetto.Name = "tbIstStundenNetto";
            this.tbIstStundenNetto.Protected = true;
            this.tbIstStundenNetto.ReadOnly = true;
            this.tbIstStundenNetto.Size = new System.Drawing.Size(149, 21);
            this.tbIstStundenNetto.TabIndex = 89;
            this.tbIstStundenNetto.TabStop = false;
            this.tbIstStundenNetto.Visible = false;
            // 
            // tbIstStundenBrutto
            // 
            this.tbIstStundenBrutto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbIstStundenBrutto.BackColor = System.Drawing.Color.Beige;
            this.tbIstStundenBrutto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbIstStundenBrutto.Location = new System.Drawing.Point(128, 355);
            this.tbIstStundenBrutto.MaxLength = 254;
            this.tbIstStundenBrutto.Name = "tbIstStundenBrutto";
            this.tbIstStundenBrutto.Protected = true;
            this.tbIstStundenBrutto.ReadOnly = true;
            this.tbIstStundenBrutto.Size = new System.Drawing.Size(149, 21);
            this.tbIstStundenBrutto.TabIndex = 86;
            this.tbIstStundenBrutto.TabStop = false;
            this.tbIstStundenBrutto.Visible = false;
            // 
            // tbPlanStundenNetto
            // 
            this.tbPlanStundenNetto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPlanStundenNetto.BackColor = System.Drawing.Color.Beige;
            this.tbPlanStundenNetto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPlanStundenNetto.Location = new System.Drawing.Point(128, 331);
            this.tbPlanStundenNetto.MaxLength = 254;
            this.tbPlanStundenNetto.Name = "tbPlanStundenNetto";
            this.tbPlanStundenNetto.Protected = true;
            this.tbPlanStundenNetto.ReadOnly = true;
            this.tbPlanStundenNetto.Size = new System.Drawing.Size(149, 21);
            this.tbPlanStundenNetto.TabIndex = 83;
            this.tbPlanStundenNetto.TabStop = false;
            this.tbPlanStundenNetto.Visible = false;
            // 
            // tbPlanStundenBrutto
            // 
            this.tbPlanStundenBrutto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPlanStundenBrutto.BackColor = System.Drawing.Color.Beige;
            this.tbPlanStundenBrutto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPlanStundenBrutto.Location = new System.Drawing.Point(128, 307);
            this.tbPlanStundenBrutto.MaxLength = 254;
            this.tbPlanStundenBrutto.Name = "tbPlanStundenBrutto";
            this.tbPlanStundenBrutto.Protected = true;
            this.tbPlanStundenBrutto.ReadOnly = true;
            this.tbPlanStundenBrutto.Size = new System.Drawing.Size(149, 21);
            this.tbPlanStundenBrutto.TabIndex = 80;
            this.tbPlanStundenBrutto.TabStop = false;
            this.tbPlanStundenBrutto.Visible = false;
            // 
            // tbPlanStundenNettoAngebot
            // 
            this.tbPlanStundenNettoAngebot.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPlanStundenNettoAngebot.BackColor = System.Drawing.Color.Beige;
            this.tbPlanStundenNettoAngebot.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPlanStundenNettoAngebot.Location = new System.Drawing.Point(128, 283);
            this.tbPlanStundenNettoAngebot.MaxLength = 254;
            this.tbPlanStundenNettoAngebot.Name = "tbPlanStundenNettoAngebot";
            this.tbPlanStundenNettoAngebot.Protected = true;
            this.tbPlanStundenNettoAngebot.ReadOnly = true;
            this.tbPlanStundenNettoAngebot.Size = new System.Drawing.Size(149, 21);
            this.tbPlanStundenNettoAngebot.TabIndex = 78;
            this.tbPlanStundenNettoAngebot.TabStop = false;
            this.tbPlanStundenNettoAngebot.Visible = false;
            // 
            // tbPlanStundenBruttoAngebot
            // 
            this.tbPlanStundenBruttoAngebot.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPlanStundenBruttoAngebot.BackColor = System.Drawing.Color.Beige;
            this.tbPlanStundenBruttoAngebot.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPlanStundenBruttoAngebot.Location = new System.Drawing.Point(128, 259);
            this.tbPlanStundenBruttoAngebot.MaxLength = 254;
            this.tbPlanStundenBruttoAngebot.Name = "tbPlanStundenBruttoAngebot";
            this.tbPlanStundenBruttoAngebot.Protected = true;
            this.tbPlanStundenBruttoAngebot.ReadOnly = true;
            this.tbPlanStundenBruttoAngebot.Size = new System.Drawing.Size(149, 21);
            this.tbPlanStundenBruttoAngebot.TabIndex = 76;
            this.tbPlanStundenBruttoAngebot.TabStop = false;
            this.tbPlanStundenBruttoAngebot.Visible = false;
            // 
            // tbOffeneStunden
            // 
            this.tbOffeneStunden.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbOffeneStunden.BackColor = System.Drawing.Color.Beige;
            this.tbOffeneStunden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbOffeneStunden.Location = new System.Drawing.Point(128, 235);
            this.tbOffeneStunden.MaxLength = 254;
            this.tbOffeneStunden.Name = "tbOffeneStunden";
            this.tbOffeneStunden.Protected = true;
            this.tbOffeneStunden.ReadOnly = true;
            this.tbOffeneStunden.Size = new System.Drawing.Size(149, 21);
            this.tbOffeneStunden.TabIndex = 74;
            this.tbOffeneStunden.TabStop = false;
            this.tbOffeneStunden.Visible = false;
            // 
            // tbSollStunden
            // 
            this.tbSollStunden.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSollStunden.BackColor = System.Drawing.Color.Beige;
            this.tbSollStunden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSollStunden.Location = new System.Drawing.Point(128, 211);
            this.tbSollStunden.MaxLength = 254;
            this.tbSollStunden.Name = "tbSollStunden";
            this.tbSollStunden.Protected = true;
            this.tbSollStunden.ReadOnly = true;
            this.tbSollStunden.Size = new System.Drawing.Size(149, 21);
            this.tbSollStunden.TabIndex = 71;
            this.tbSollStunden.TabStop = false;
            this.tbSollStunden.Visible = false;
            this.tbSollStunden.DoubleClick += new System.EventHandler(this.tbSollStunden_DoubleClick);
            // 
            // tabArbeitskräfte
            // 
            this.tabArbeitskräfte.Controls.Add(this.groupBox6);
            this.tabArbeitskräfte.Controls.Add(this.groupBox1);
            this.tabArbeitskräfte.Location = new System.Drawing.Point(4, 24);
            this.tabArbeitskräfte.Name = "tabArbeitskräfte";
            this.tabArbeitskräfte.Padding = new System.Windows.Forms.Padding(3);
            this.tabArbeitskräfte.Size = new System.Drawing.Size(755, 457);
            this.tabArbeitskräfte.TabIndex = 1;
            this.tabArbeitskräfte.Text = "Arbeitskräfte / Schichtmodelle";
            // 
            // groupBox6
            // 
            this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox6.Controls.Add(this.cbSchichtmodelle);
            this.groupBox6.Controls.Add(this.lvArbeitskräfte);
            this.groupBox6.Controls.Add(this.groupBox4);
            this.groupBox6.Controls.Add(this.zephirLabel1);
            this.groupBox6.Controls.Add(this.tbAKNummer);
            this.groupBox6.Controls.Add(this.tbAKName);
            this.groupBox6.Controls.Add(this.zephirLabel3);
            this.groupBox6.Location = new System.Drawing.Point(3, 233);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(732, 221);
            this.groupBox6.TabIndex = 11;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Schichtmodelle";
            // 
            // cbSchichtmodelle
            // 
            this.cbSchichtmodelle.AutoSize = true;
            this.cbSchichtmodelle.Location = new System.Drawing.Point(8, 24);
            this.cbSchichtmodelle.Name = "cbSchichtmodelle";
            this.cbSchichtmodelle.Size = new System.Drawing.Size(497, 19);
            this.cbSchichtmodelle.TabIndex = 30;
            this.cbSchichtmodelle.Text = "Schichtmodelle der Arbeitskräfte berücksichtigen, wenn kein Zeitmodell angegeben " +
    "ist";
            this.cbSchichtmodelle.UseVisualStyleBackColor = true;
            // 
            // lvArbeitskräfte
            // 
            this.lvArbeitskräfte.AllowColumnReorder = true;
            this.lvArbeitskräfte.BackColor = System.Drawing.SystemColors.Window;
            this.lvArbeitskräfte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chAKNr,
            this.chAKName,
            this.chAKStatus,
            this.chAKSichtbar});
            this.lvArbeitskräfte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvArbeitskräfte.FullRowSelect = true;
            this.lvArbeitskräfte.GridLines = true;
            this.lvArbeitskräfte.HideSelection = false;
            this.lvArbeitskräfte.Location = new System.Drawing.Point(8, 52);
            this.lvArbeitskräfte.Name = "lvArbeitskräfte";
            this.lvArbeitskräfte.Protected = false;
            this.lvArbeitskräfte.Size = new System.Drawing.Size(392, 164);
            this.lvArbeitskräfte.SpalteAnpassen = true;
            this.lvArbeitskräfte.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0};
            this.lvArbeitskräfte.TabIndex = 31;
            this.lvArbeitskräfte.UseCompatibleStateImageBehavior = false;
            this.lvArbeitskräfte.View = System.Windows.Forms.View.Details;
            this.lvArbeitskräfte.SelectedIndexChanged += new System.EventHandler(this.lvArbeitskräfte_SelectedIndexChanged);
            // 
            // chAKNr
            // 
            this.chAKNr.Text = "Nummer";
            this.chAKNr.Width = 72;
            // 
            // chAKName
            // 
            this.chAKName.Text = "Nachname";
            this.chAKName.Width = 113;
            // 
            // chAKStatus
            // 
            this.chAKStatus.Text = "Status";
            this.chAKStatus.Width = 90;
            // 
            // chAKSichtbar
            // 
            this.chAKSichtbar.Text = "Sichtbarkeit";
            this.chAKSichtbar.Width = 92;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.rbAKno);
            this.groupBox4.Controls.Add(this.rbAKyes);
            this.groupBox4.Controls.Add(this.rbAKauto);
            this.groupBox4.Location = new System.Drawing.Point(404, 116);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(322, 100);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Berücksichtigen";
            // 
            // rbAKno
            // 
            this.rbAKno.AutoSize = true;
            this.rbAKno.Location = new System.Drawing.Point(8, 72);
            this.rbAKno.Name = "rbAKno";
            this.rbAKno.Size = new System.Drawing.Size(42, 19);
            this.rbAKno.TabIndex = 34;
            this.rbAKno.Text = "nie";
            this.rbAKno.UseVisualStyleBackColor = true;
            this.rbAKno.CheckedChanged += new System.EventHandler(this.rbAKno_CheckedChanged);
            // 
            // rbAKyes
            // 
            this.rbAKyes.AutoSize = true;
            this.rbAKyes.Location = new System.Drawing.Point(8, 48);
            this.rbAKyes.Name = "rbAKyes";
            this.rbAKyes.Size = new System.Drawing.Size(61, 19);
            this.rbAKyes.TabIndex = 33;
            this.rbAKyes.Text = "immer";
            this.rbAKyes.UseVisualStyleBackColor = true;
            this.rbAKyes.CheckedChanged += new System.EventHandler(this.rbAKyes_CheckedChanged);
            // 
            // rbAKauto
            // 
            this.rbAKauto.AutoSize = true;
            this.rbAKauto.Checked = true;
            this.rbAKauto.Location = new System.Drawing.Point(8, 24);
            this.rbAKauto.Name = "rbAKauto";
            this.rbAKauto.Size = new System.Drawing.Size(196, 19);
            this.rbAKauto.TabIndex = 32;
            this.rbAKauto.TabStop = true;
            this.rbAKauto.Text = "nur, wenn nicht ausgeschieden";
            this.rbAKauto.UseVisualStyleBackColor = true;
            this.rbAKauto.CheckedChanged += new System.EventHandler(this.rbAKauto_CheckedChanged);
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.AutoSize = true;
            this.zephirLabel1.Location = new System.Drawing.Point(408, 88);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(41, 15);
            this.zephirLabel1.TabIndex = 5;
            this.zephirLabel1.Text = "Name";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbAKNummer
            // 
            this.tbAKNummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAKNummer.BackColor = System.Drawing.Color.Beige;
            this.tbAKNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAKNummer.Location = new System.Drawing.Point(476, 52);
            this.tbAKNummer.Name = "tbAKNummer";
            this.tbAKNummer.Protected = true;
            this.tbAKNummer.ReadOnly = true;
            this.tbAKNummer.Size = new System.Drawing.Size(246, 21);
            this.tbAKNummer.TabIndex = 6;
            this.tbAKNummer.TabStop = false;
            // 
            // tbAKName
            // 
            this.tbAKName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAKName.BackColor = System.Drawing.Color.Beige;
            this.tbAKName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAKName.Location = new System.Drawing.Point(476, 84);
            this.tbAKName.Name = "tbAKName";
            this.tbAKName.Protected = true;
            this.tbAKName.ReadOnly = true;
            this.tbAKName.Size = new System.Drawing.Size(246, 21);
            this.tbAKName.TabIndex = 7;
            this.tbAKName.TabStop = false;
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.AutoSize = true;
            this.zephirLabel3.Location = new System.Drawing.Point(408, 56);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(56, 15);
            this.zephirLabel3.TabIndex = 3;
            this.zephirLabel3.Text = "Nummer";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.gbZeitschema);
            this.groupBox1.Controls.Add(this.zephirLabel6);
            this.groupBox1.Controls.Add(this.dtZeitmodellBis);
            this.groupBox1.Controls.Add(this.zephirLabel5);
            this.groupBox1.Controls.Add(this.dtZeitmodellVon);
            this.groupBox1.Controls.Add(this.lvZeitmodelle);
            this.groupBox1.Controls.Add(this.gbEinzeltag);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(732, 226);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Zeitmodell";
            // 
            // gbZeitschema
            // 
            this.gbZeitschema.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbZeitschema.Controls.Add(this.buZeitschemaLöschen);
            this.gbZeitschema.Controls.Add(this.buZeitschemaAuswahl);
            this.gbZeitschema.Controls.Add(this.cobZeitschemaAuswahl);
            this.gbZeitschema.Controls.Add(this.zephirLabel4);
            this.gbZeitschema.Controls.Add(this.zephirLabel2);
            this.gbZeitschema.Controls.Add(this.dtZeitschemaBis);
            this.gbZeitschema.Controls.Add(this.dtZeitschemaVon);
            this.gbZeitschema.Location = new System.Drawing.Point(404, 16);
            this.gbZeitschema.Name = "gbZeitschema";
            this.gbZeitschema.Size = new System.Drawing.Size(322, 202);
            this.gbZeitschema.TabIndex = 9;
            this.gbZeitschema.TabStop = false;
            this.gbZeitschema.Text = "Zeitschema";
            // 
            // buZeitschemaLöschen
            // 
            this.buZeitschemaLöschen.Location = new System.Drawing.Point(8, 172);
            this.buZeitschemaLöschen.Name = "buZeitschemaLöschen";
            this.buZeitschemaLöschen.Size = new System.Drawing.Size(306, 23);
            this.buZeitschemaLöschen.TabIndex = 6;
            this.buZeitschemaLöschen.Text = "Zuordnung löschen";
            this.buZeitschemaLöschen.UseVisualStyleBackColor = true;
            this.buZeitschemaLöschen.Click += new System.EventHandler(this.buZeitschemaLöschen_Click);
            // 
            // buZeitschemaAuswahl
            // 
            this.buZeitschemaAuswahl.CausesValidation = false;
            this.buZeitschemaAuswahl.Location = new System.Drawing.Point(297, 20);
            this.buZeitschemaAuswahl.Name = "buZeitschemaAuswahl";
            this.buZeitschemaAuswahl.Size = new System.Drawing.Size(19, 21);
            this.buZeitschemaAuswahl.TabIndex = 3;
            this.buZeitschemaAuswahl.TabStop = false;
            this.buZeitschemaAuswahl.Click += new System.EventHandler(this.buZeitschemaAuswahl_Click);
            // 
            // cobZeitschemaAuswahl
            // 
            this.cobZeitschemaAuswahl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobZeitschemaAuswahl.FormattingEnabled = true;
            this.cobZeitschemaAuswahl.Location = new System.Drawing.Point(8, 20);
            this.cobZeitschemaAuswahl.Name = "cobZeitschemaAuswahl";
            this.cobZeitschemaAuswahl.SelectedID = ((int)(0));
            this.cobZeitschemaAuswahl.Size = new System.Drawing.Size(288, 23);
            this.cobZeitschemaAuswahl.TabIndex = 2;
            this.cobZeitschemaAuswahl.SelectedIndexChanged += new System.EventHandler(this.cobZeitschemaAuswahl_SelectedIndexChanged);
            // 
            // zephirLabel4
            // 
            this.zephirLabel4.AutoSize = true;
            this.zephirLabel4.Location = new System.Drawing.Point(12, 82);
            this.zephirLabel4.Name = "zephirLabel4";
            this.zephirLabel4.Size = new System.Drawing.Size(24, 15);
            this.zephirLabel4.TabIndex = 15;
            this.zephirLabel4.Text = "bis";
            this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.AutoSize = true;
            this.zephirLabel2.Location = new System.Drawing.Point(12, 54);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(26, 15);
            this.zephirLabel2.TabIndex = 14;
            this.zephirLabel2.Text = "von";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtZeitschemaBis
            // 
            this.dtZeitschemaBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtZeitschemaBis.Location = new System.Drawing.Point(44, 80);
            this.dtZeitschemaBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dtZeitschemaBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtZeitschemaBis.Name = "dtZeitschemaBis";
            this.dtZeitschemaBis.Size = new System.Drawing.Size(88, 21);
            this.dtZeitschemaBis.TabIndex = 5;
            this.dtZeitschemaBis.Leave += new System.EventHandler(this.dtZeitschemaBis_Leave);
            // 
            // dtZeitschemaVon
            // 
            this.dtZeitschemaVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtZeitschemaVon.Location = new System.Drawing.Point(44, 52);
            this.dtZeitschemaVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dtZeitschemaVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtZeitschemaVon.Name = "dtZeitschemaVon";
            this.dtZeitschemaVon.Size = new System.Drawing.Size(88, 21);
            this.dtZeitschemaVon.TabIndex = 4;
            this.dtZeitschemaVon.Leave += new System.EventHandler(this.dtZeitschemaVon_Leave);
            // 
            // zephirLabel6
            // 
            this.zephirLabel6.Location = new System.Drawing.Point(204, 21);
            this.zephirLabel6.Name = "zephirLabel6";
            this.zephirLabel6.Size = new System.Drawing.Size(52, 20);
            this.zephirLabel6.TabIndex = 26;
            this.zephirLabel6.Text = "bis";
            this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dtZeitmodellBis
            // 
            this.dtZeitmodellBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtZeitmodellBis.Location = new System.Drawing.Point(267, 20);
            this.dtZeitmodellBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dtZeitmodellBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtZeitmodellBis.Name = "dtZeitmodellBis";
            this.dtZeitmodellBis.Size = new System.Drawing.Size(88, 21);
            this.dtZeitmodellBis.TabIndex = 2;
            this.dtZeitmodellBis.Leave += new System.EventHandler(this.dtZeitmodellBis_Leave);
            // 
            // zephirLabel5
            // 
            this.zephirLabel5.Location = new System.Drawing.Point(8, 21);
            this.zephirLabel5.Name = "zephirLabel5";
            this.zephirLabel5.Size = new System.Drawing.Size(93, 20);
            this.zephirLabel5.TabIndex = 24;
            this.zephirLabel5.Text = "anzeigen von";
            this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtZeitmodellVon
            // 
            this.dtZeitmodellVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtZeitmodellVon.Location = new System.Drawing.Point(108, 20);
            this.dtZeitmodellVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dtZeitmodellVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtZeitmodellVon.Name = "dtZeitmodellVon";
            this.dtZeitmodellVon.Size = new System.Drawing.Size(88, 21);
            this.dtZeitmodellVon.TabIndex = 1;
            this.dtZeitmodellVon.Leave += new System.EventHandler(this.dtZeitmodellVon_Leave);
            // 
            // lvZeitmodelle
            // 
            this.lvZeitmodelle.AllowColumnReorder = true;
            this.lvZeitmodelle.BackColor = System.Drawing.SystemColors.Window;
            this.lvZeitmodelle.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chSchemaVon,
            this.chSchemaBis,
            this.chSchemaZeitmodell,
            this.chSchemaArt});
            this.lvZeitmodelle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvZeitmodelle.FullRowSelect = true;
            this.lvZeitmodelle.GridLines = true;
            this.lvZeitmodelle.HideSelection = false;
            this.lvZeitmodelle.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.HinzufügenBearbeiten;
            this.lvZeitmodelle.Location = new System.Drawing.Point(8, 44);
            this.lvZeitmodelle.Name = "lvZeitmodelle";
            this.lvZeitmodelle.Protected = false;
            this.lvZeitmodelle.Size = new System.Drawing.Size(392, 174);
            this.lvZeitmodelle.SpalteAnpassen = true;
            this.lvZeitmodelle.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0};
            this.lvZeitmodelle.TabIndex = 3;
            this.lvZeitmodelle.UseCompatibleStateImageBehavior = false;
            this.lvZeitmodelle.View = System.Windows.Forms.View.Details;
            this.lvZeitmodelle.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvZeitmodelle_ItemHinzufügen);
            this.lvZeitmodelle.SelectedIndexChanged += new System.EventHandler(this.lvZeitmodelle_SelectedIndexChanged);
            // 
            // chSchemaVon
            // 
            this.chSchemaVon.Text = "von";
            this.chSchemaVon.Width = 78;
            // 
            // chSchemaBis
            // 
            this.chSchemaBis.Text = "bis";
            this.chSchemaBis.Width = 78;
            // 
            // chSchemaZeitmodell
            // 
            this.chSchemaZeitmodell.Text = "Zeitmodell";
            this.chSchemaZeitmodell.Width = 139;
            // 
            // chSchemaArt
            // 
            this.chSchemaArt.Text = "Art";
            this.chSchemaArt.Width = 70;
            // 
            // gbEinzeltag
            // 
            this.gbEinzeltag.Controls.Add(this.dtEinzeltag);
            this.gbEinzeltag.Controls.Add(this.buEinzeltagZeitraumLöschen);
            this.gbEinzeltag.Controls.Add(this.buEinzeltagLöschen);
            this.gbEinzeltag.Controls.Add(this.lvEinzeltag);
            this.gbEinzeltag.Location = new System.Drawing.Point(404, 16);
            this.gbEinzeltag.Name = "gbEinzeltag";
            this.gbEinzeltag.Size = new System.Drawing.Size(322, 202);
            this.gbEinzeltag.TabIndex = 10;
            this.gbEinzeltag.TabStop = false;
            this.gbEinzeltag.Text = "einzelner Tag";
            this.gbEinzeltag.Visible = false;
            // 
            // dtEinzeltag
            // 
            this.dtEinzeltag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtEinzeltag.Location = new System.Drawing.Point(8, 20);
            this.dtEinzeltag.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dtEinzeltag.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtEinzeltag.Name = "dtEinzeltag";
            this.dtEinzeltag.Size = new System.Drawing.Size(88, 21);
            this.dtEinzeltag.TabIndex = 22;
            this.dtEinzeltag.Leave += new System.EventHandler(this.dtEinzeltag_Leave);
            // 
            // buEinzeltagZeitraumLöschen
            // 
            this.buEinzeltagZeitraumLöschen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buEinzeltagZeitraumLöschen.Location = new System.Drawing.Point(163, 172);
            this.buEinzeltagZeitraumLöschen.Name = "buEinzeltagZeitraumLöschen";
            this.buEinzeltagZeitraumLöschen.Size = new System.Drawing.Size(151, 23);
            this.buEinzeltagZeitraumLöschen.TabIndex = 25;
            this.buEinzeltagZeitraumLöschen.Text = "Zeitraum löschen";
            this.buEinzeltagZeitraumLöschen.UseVisualStyleBackColor = true;
            this.buEinzeltagZeitraumLöschen.Click += new System.EventHandler(this.buEinzeltagZeitraumLöschen_Click);
            // 
            // buEinzeltagLöschen
            // 
            this.buEinzeltagLöschen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buEinzeltagLöschen.Location = new System.Drawing.Point(8, 172);
            this.buEinzeltagLöschen.Name = "buEinzeltagLöschen";
            this.buEinzeltagLöschen.Size = new System.Drawing.Size(151, 23);
            this.buEinzeltagLöschen.TabIndex = 24;
            this.buEinzeltagLöschen.Text = "Zuordnung löschen";
            this.buEinzeltagLöschen.UseVisualStyleBackColor = true;
            this.buEinzeltagLöschen.Click += new System.EventHandler(this.buEinzeltagLöschen_Click);
            // 
            // lvEinzeltag
            // 
            this.lvEinzeltag.AllowColumnReorder = true;
            this.lvEinzeltag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lvEinzeltag.BackColor = System.Drawing.SystemColors.Window;
            this.lvEinzeltag.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chEinzeltagVon,
            this.chEinzeltagBis,
            this.chEinzeltagAnzahl});
            this.lvEinzeltag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvEinzeltag.FullRowSelect = true;
            this.lvEinzeltag.GridLines = true;
            this.lvEinzeltag.HideSelection = false;
            this.lvEinzeltag.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.HinzufügenBearbeiten;
            this.lvEinzeltag.Location = new System.Drawing.Point(8, 44);
            this.lvEinzeltag.Name = "lvEinzeltag";
            this.lvEinzeltag.Protected = false;
            this.lvEinzeltag.Size = new System.Drawing.Size(306, 124);
            this.lvEinzeltag.SpalteAnpassen = true;
            this.lvEinzeltag.SpaltenGeschützt = new int[] {
        0,
        0,
        0};
            this.lvEinzeltag.TabIndex = 23;
            this.lvEinzeltag.UseCompatibleStateImageBehavior = false;
            this.lvEinzeltag.View = System.Windows.Forms.View.Details;
            this.lvEinzeltag.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvEinzeltag_ItemLöschen);
            this.lvEinzeltag.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvEinzeltag_ItemBearbeiten);
            this.lvEinzeltag.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvEinzeltag_ItemHinzufügen);
            // 
            // chEinzeltagVon
            // 
            this.chEinzeltagVon.Text = "von";
            this.chEinzeltagVon.Width = 78;
            // 
            // chEinzeltagBis
            // 
            this.chEinzeltagBis.Text = "bis";
            this.chEinzeltagBis.Width = 89;
            // 
            // chEinzeltagAnzahl
            // 
            this.chEinzeltagAnzahl.Text = "Anz. Arbeitskräfte";
            this.chEinzeltagAnzahl.Width = 160;
            // 
            // tabAblagen
            // 
            this.tabAblagen.Controls.Add(this.gbAblagen);
            this.tabAblagen.Location = new System.Drawing.Point(4, 24);
            this.tabAblagen.Name = "tabAblagen";
            this.tabAblagen.Size = new System.Drawing.Size(755, 457);
            this.tabAblagen.TabIndex = 3;
            this.tabAblagen.Text = "Ablagen";
            // 
            // gbAblagen
            // 
            this.gbAblagen.Controls.Add(this.buAblageLöschen);
            this.gbAblagen.Controls.Add(this.buAblageNeu);
            this.gbAblagen.Controls.Add(this.tbAblageBez);
            this.gbAblagen.Controls.Add(this.tbAblageKommentar);
            this.gbAblagen.Controls.Add(this.groupBox5);
            this.gbAblagen.Controls.Add(this.zephirLabel7);
            this.gbAblagen.Controls.Add(this.zephirLabel8);
            this.gbAblagen.Controls.Add(this.groupBox7);
            this.gbAblagen.Controls.Add(this.lvAblagen);
            this.gbAblagen.Location = new System.Drawing.Point(3, 3);
            this.gbAblagen.Name = "gbAblagen";
            this.gbAblagen.Size = new System.Drawing.Size(732, 451);
            this.gbAblagen.TabIndex = 2;
            this.gbAblagen.TabStop = false;
            // 
            // buAblageLöschen
            // 
            this.buAblageLöschen.BackColor = System.Drawing.SystemColors.Control;
            this.buAblageLöschen.Image = ((System.Drawing.Image)(resources.GetObject("buAblageLöschen.Image")));
            this.buAblageLöschen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buAblageLöschen.Location = new System.Drawing.Point(81, 20);
            this.buAblageLöschen.Name = "buAblageLöschen";
            this.buAblageLöschen.Size = new System.Drawing.Size(75, 40);
            this.buAblageLöschen.TabIndex = 10;
            this.buAblageLöschen.Text = "Löschen";
            this.buAblageLöschen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buAblageLöschen.UseVisualStyleBackColor = false;
            this.buAblageLöschen.Click += new System.EventHandler(this.buAblageLöschen_Click);
            // 
            // buAblageNeu
            // 
            this.buAblageNeu.BackColor = System.Drawing.SystemColors.Control;
            this.buAblageNeu.Image = ((System.Drawing.Image)(resources.GetObject("buAblageNeu.Image")));
            this.buAblageNeu.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buAblageNeu.Location = new System.Drawing.Point(6, 20);
            this.buAblageNeu.Name = "buAblageNeu";
            this.buAblageNeu.Size = new System.Drawing.Size(75, 40);
            this.buAblageNeu.TabIndex = 9;
            this.buAblageNeu.Text = "Neu";
            this.buAblageNeu.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buAblageNeu.UseVisualStyleBackColor = false;
            this.buAblageNeu.Click += new System.EventHandler(this.buAblageNeu_Click);
            // 
            // tbAblageBez
            // 
            this.tbAblageBez.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAblageBez.Location = new System.Drawing.Point(92, 288);
            this.tbAblageBez.MaxLength = 254;
            this.tbAblageBez.Name = "tbAblageBez";
            this.tbAblageBez.Size = new System.Drawing.Size(632, 21);
            this.tbAblageBez.TabIndex = 7;
            this.tbAblageBez.Leave += new System.EventHandler(this.tbAblageBez_Leave);
            // 
            // tbAblageKommentar
            // 
            this.tbAblageKommentar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAblageKommentar.BackColor = System.Drawing.SystemColors.Window;
            this.tbAblageKommentar.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAblageKommentar.Location = new System.Drawing.Point(92, 316);
            this.tbAblageKommentar.Name = "tbAblageKommentar";
            this.tbAblageKommentar.Size = new System.Drawing.Size(632, 21);
            this.tbAblageKommentar.TabIndex = 8;
            this.tbAblageKommentar.Leave += new System.EventHandler(this.tbAblageKommentar_Leave);
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.Controls.Add(this.rbAblage4);
            this.groupBox5.Controls.Add(this.rbAblage3);
            this.groupBox5.Location = new System.Drawing.Point(372, 348);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(352, 95);
            this.groupBox5.TabIndex = 2;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Sichtbarkeit Nur-Lese-Modus";
            // 
            // rbAblage4
            // 
            this.rbAblage4.AutoSize = true;
            this.rbAblage4.Location = new System.Drawing.Point(8, 48);
            this.rbAblage4.Name = "rbAblage4";
            this.rbAblage4.Size = new System.Drawing.Size(98, 19);
            this.rbAblage4.TabIndex = 15;
            this.rbAblage4.Text = "nicht sichtbar";
            this.rbAblage4.UseVisualStyleBackColor = true;
            this.rbAblage4.CheckedChanged += new System.EventHandler(this.rbAblage4_CheckedChanged);
            // 
            // rbAblage3
            // 
            this.rbAblage3.AutoSize = true;
            this.rbAblage3.Checked = true;
            this.rbAblage3.Location = new System.Drawing.Point(8, 24);
            this.rbAblage3.Name = "rbAblage3";
            this.rbAblage3.Size = new System.Drawing.Size(69, 19);
            this.rbAblage3.TabIndex = 14;
            this.rbAblage3.TabStop = true;
            this.rbAblage3.Text = "sichtbar";
            this.rbAblage3.UseVisualStyleBackColor = true;
            this.rbAblage3.CheckedChanged += new System.EventHandler(this.rbAblage3_CheckedChanged);
            // 
            // zephirLabel7
            // 
            this.zephirLabel7.AutoSize = true;
            this.zephirLabel7.Location = new System.Drawing.Point(8, 292);
            this.zephirLabel7.Name = "zephirLabel7";
            this.zephirLabel7.Size = new System.Drawing.Size(78, 15);
            this.zephirLabel7.TabIndex = 5;
            this.zephirLabel7.Text = "Bezeichnung";
            this.zephirLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel8
            // 
            this.zephirLabel8.AutoSize = true;
            this.zephirLabel8.Location = new System.Drawing.Point(8, 320);
            this.zephirLabel8.Name = "zephirLabel8";
            this.zephirLabel8.Size = new System.Drawing.Size(72, 15);
            this.zephirLabel8.TabIndex = 4;
            this.zephirLabel8.Text = "Kommentar";
            this.zephirLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.rbAblage2);
            this.groupBox7.Controls.Add(this.rbAblage1);
            this.groupBox7.Location = new System.Drawing.Point(8, 348);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(360, 95);
            this.groupBox7.TabIndex = 1;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Sichtbarkeit Administrator";
            // 
            // rbAblage2
            // 
            this.rbAblage2.AutoSize = true;
            this.rbAblage2.Location = new System.Drawing.Point(8, 48);
            this.rbAblage2.Name = "rbAblage2";
            this.rbAblage2.Size = new System.Drawing.Size(98, 19);
            this.rbAblage2.TabIndex = 12;
            this.rbAblage2.Text = "nicht sichtbar";
            this.rbAblage2.UseVisualStyleBackColor = true;
            this.rbAblage2.CheckedChanged += new System.EventHandler(this.rbAblage2_CheckedChanged);
            // 
            // rbAblage1
            // 
            this.rbAblage1.AutoSize = true;
            this.rbAblage1.Checked = true;
            this.rbAblage1.Location = new System.Drawing.Point(8, 24);
            this.rbAblage1.Name = "rbAblage1";
            this.rbAblage1.Size = new System.Drawing.Size(69, 19);
            this.rbAblage1.TabIndex = 11;
            this.rbAblage1.TabStop = true;
            this.rbAblage1.Text = "sichtbar";
            this.rbAblage1.UseVisualStyleBackColor = true;
            this.rbAblage1.CheckedChanged += new System.EventHandler(this.rbAblage1_CheckedChanged);
            // 
            // lvAblagen
            // 
            this.lvAblagen.AllowColumnReorder = true;
            this.lvAblagen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvAblagen.BackColor = System.Drawing.SystemColors.Window;
            this.lvAblagen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chAblageBez,
            this.chAblageKommentar,
            this.chAblageSichtbarA,
            this.chAblageSichtbarR});
            this.lvAblagen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAblagen.FullRowSelect = true;
            this.lvAblagen.GridLines = true;
            this.lvAblagen.HideSelection = false;
            this.lvAblagen.Location = new System.Drawing.Point(6, 68);
            this.lvAblagen.Name = "lvAblagen";
            this.lvAblagen.Protected = false;
            this.lvAblagen.Size = new System.Drawing.Size(718, 208);
            this.lvAblagen.SpalteAnpassen = true;
            this.lvAblagen.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0};
            this.lvAblagen.TabIndex = 0;
            this.lvAblagen.UseCompatibleStateImageBehavior = false;
            this.lvAblagen.View = System.Windows.Forms.View.Details;
            this.lvAblagen.SelectedIndexChanged += new System.EventHandler(this.lvAblagen_SelectedIndexChanged);
            // 
            // chAblageBez
            // 
            this.chAblageBez.Text = "Bez. Ablage";
            this.chAblageBez.Width = 120;
            // 
            // chAblageKommentar
            // 
            this.chAblageKommentar.Text = "Kommentar";
            this.chAblageKommentar.Width = 300;
            // 
            // chAblageSichtbarA
            // 
            this.chAblageSichtbarA.Text = "Sichtbarkeit Admin";
            this.chAblageSichtbarA.Width = 120;
            // 
            // chAblageSichtbarR
            // 
            this.chAblageSichtbarR.Text = "Sichtbarkeit Nutzer";
            this.chAblageSichtbarR.Width = 120;
            // 
            // tabFremdleister
            // 
            this.tabFremdleister.Controls.Add(this.gbFl);
            this.tabFremdleister.Location = new System.Drawing.Point(4, 24);
            this.tabFremdleister.Name = "tabFremdleister";
            this.tabFremdleister.Size = new System.Drawing.Size(755, 457);
            this.tabFremdleister.TabIndex = 4;
            this.tabFremdleister.Text = "Fremdleister";
            // 
            // gbFl
            // 
            this.gbFl.Controls.Add(this.buFlLöschen);
            this.gbFl.Controls.Add(this.buFlNeu);
            this.gbFl.Controls.Add(this.tbFlBez);
            this.gbFl.Controls.Add(this.tbFlKommentar);
            this.gbFl.Controls.Add(this.groupBox8);
            this.gbFl.Controls.Add(this.zephirLabel9);
            this.gbFl.Controls.Add(this.zephirLabel10);
            this.gbFl.Controls.Add(this.groupBox9);
            this.gbFl.Controls.Add(this.lvFl);
            this.gbFl.Location = new System.Drawing.Point(3, 3);
            this.gbFl.Name = "gbFl";
            this.gbFl.Size = new System.Drawing.Size(732, 451);
            this.gbFl.TabIndex = 3;
            this.gbFl.TabStop = false;
            // 
            // buFlLöschen
            // 
            this.buFlLöschen.BackColor = System.Drawing.SystemColors.Control;
            this.buFlLöschen.Image = ((System.Drawing.Image)(resources.GetObject("buFlLöschen.Image")));
            this.buFlLöschen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buFlLöschen.Location = new System.Drawing.Point(81, 20);
            this.buFlLöschen.Name = "buFlLöschen";
            this.buFlLöschen.Size = new System.Drawing.Size(75, 40);
            this.buFlLöschen.TabIndex = 10;
            this.buFlLöschen.Text = "Löschen";
            this.buFlLöschen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buFlLöschen.UseVisualStyleBackColor = false;
            this.buFlLöschen.Click += new System.EventHandler(this.buFlLöschen_Click);
            // 
            // buFlNeu
            // 
            this.buFlNeu.BackColor = System.Drawing.SystemColors.Control;
            this.buFlNeu.Image = ((System.Drawing.Image)(resources.GetObject("buFlNeu.Image")));
            this.buFlNeu.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buFlNeu.Location = new System.Drawing.Point(6, 20);
            this.buFlNeu.Name = "buFlNeu";
            this.buFlNeu.Size = new System.Drawing.Size(75, 40);
            this.buFlNeu.TabIndex = 9;
            this.buFlNeu.Text = "Neu";
            this.buFlNeu.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buFlNeu.UseVisualStyleBackColor = false;
            this.buFlNeu.Click += new System.EventHandler(this.buFlNeu_Click);
            // 
            // tbFlBez
            // 
            this.tbFlBez.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFlBez.Location = new System.Drawing.Point(92, 288);
            this.tbFlBez.MaxLength = 254;
            this.tbFlBez.Name = "tbFlBez";
            this.tbFlBez.Size = new System.Drawing.Size(632, 21);
            this.tbFlBez.TabIndex = 7;
            this.tbFlBez.Leave += new System.EventHandler(this.tbFlBez_Leave);
            // 
            // tbFlKommentar
            // 
            this.tbFlKommentar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFlKommentar.BackColor = System.Drawing.SystemColors.Window;
            this.tbFlKommentar.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFlKommentar.Location = new System.Drawing.Point(92, 316);
            this.tbFlKommentar.Name = "tbFlKommentar";
            this.tbFlKommentar.Size = new System.Drawing.Size(632, 21);
            this.tbFlKommentar.TabIndex = 8;
            this.tbFlKommentar.Leave += new System.EventHandler(this.tbFlKommentar_Leave);
            // 
            // groupBox8
            // 
            this.groupBox8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox8.Controls.Add(this.rbFl4);
            this.groupBox8.Controls.Add(this.rbFl3);
            this.groupBox8.Location = new System.Drawing.Point(372, 348);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(354, 95);
            this.groupBox8.TabIndex = 2;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Sichtbarkeit Nur-Lese-Modus";
            // 
            // rbFl4
            // 
            this.rbFl4.AutoSize = true;
            this.rbFl4.Location = new System.Drawing.Point(8, 48);
            this.rbFl4.Name = "rbFl4";
            this.rbFl4.Size = new System.Drawing.Size(98, 19);
            this.rbFl4.TabIndex = 15;
            this.rbFl4.Text = "nicht sichtbar";
            this.rbFl4.UseVisualStyleBackColor = true;
            this.rbFl4.CheckedChanged += new System.EventHandler(this.rbFl4_CheckedChanged);
            // 
            // rbFl3
            // 
            this.rbFl3.AutoSize = true;
            this.rbFl3.Checked = true;
            this.rbFl3.Location = new System.Drawing.Point(8, 24);
            this.rbFl3.Name = "rbFl3";
            this.rbFl3.Size = new System.Drawing.Size(69, 19);
            this.rbFl3.TabIndex = 14;
            this.rbFl3.TabStop = true;
            this.rbFl3.Text = "sichtbar";
            this.rbFl3.UseVisualStyleBackColor = true;
            this.rbFl3.CheckedChanged += new System.EventHandler(this.rbFl3_CheckedChanged);
            // 
            // zephirLabel9
            // 
            this.zephirLabel9.AutoSize = true;
            this.zephirLabel9.Location = new System.Drawing.Point(8, 292);
            this.zephirLabel9.Name = "zephirLabel9";
            this.zephirLabel9.Size = new System.Drawing.Size(78, 15);
            this.zephirLabel9.TabIndex = 5;
            this.zephirLabel9.Text = "Bezeichnung";
            this.zephirLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel10
            // 
            this.zephirLabel10.AutoSize = true;
            this.zephirLabel10.Location = new System.Drawing.Point(8, 320);
            this.zephirLabel10.Name = "zephirLabel10";
            this.zephirLabel10.Size = new System.Drawing.Size(72, 15);
            this.zephirLabel10.TabIndex = 4;
            this.zephirLabel10.Text = "Kommentar";
            this.zephirLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.rbFl2);
            this.groupBox9.Controls.Add(this.rbFl1);
            this.groupBox9.Location = new System.Drawing.Point(8, 348);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(360, 95);
            this.groupBox9.TabIndex = 1;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Sichtbarkeit Administrator";
            // 
            // rbFl2
            // 
            this.rbFl2.AutoSize = true;
            this.rbFl2.Location = new System.Drawing.Point(8, 48);
            this.rbFl2.Name = "rbFl2";
            this.rbFl2.Size = new System.Drawing.Size(98, 19);
            this.rbFl2.TabIndex = 12;
            this.rbFl2.Text = "nicht sichtbar";
            this.rbFl2.UseVisualStyleBackColor = true;
            this.rbFl2.CheckedChanged += new System.EventHandler(this.rbFl2_CheckedChanged);
            // 
            // rbFl1
            // 
            this.rbFl1.AutoSize = true;
            this.rbFl1.Checked = true;
            this.rbFl1.Location = new System.Drawing.Point(8, 24);
            this.rbFl1.Name = "rbFl1";
            this.rbFl1.Size = new System.Drawing.Size(69, 19);
            this.rbFl1.TabIndex = 11;
            this.rbFl1.TabStop = true;
            this.rbFl1.Text = "sichtbar";
            this.rbFl1.UseVisualStyleBackColor = true;
            this.rbFl1.CheckedChanged += new System.EventHandler(this.rbFl1_CheckedChanged);
            // 
            // lvFl
            // 
            this.lvFl.AllowColumnReorder = true;
            this.lvFl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFl.BackColor = System.Drawing.SystemColors.Window;
            this.lvFl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFlBez,
            this.chFlKommentar,
            this.chFlSichtbarA,
            this.chFlSichtbarR});
            this.lvFl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvFl.FullRowSelect = true;
            this.lvFl.GridLines = true;
            this.lvFl.HideSelection = false;
            this.lvFl.Location = new System.Drawing.Point(6, 68);
            this.lvFl.Name = "lvFl";
            this.lvFl.Protected = false;
            this.lvFl.Size = new System.Drawing.Size(718, 208);
            this.lvFl.SpalteAnpassen = true;
            this.lvFl.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0};
            this.lvFl.TabIndex = 0;
            this.lvFl.UseCompatibleStateImageBehavior = false;
            this.lvFl.View = System.Windows.Forms.View.Details;
            this.lvFl.SelectedIndexChanged += new System.EventHandler(this.lvFl_SelectedIndexChanged);
            // 
            // chFlBez
            // 
            this.chFlBez.Text = "Bezeichnung FL";
            this.chFlBez.Width = 120;
            // 
            // chFlKommentar
            // 
            this.chFlKommentar.Text = "Kommentar";
            this.chFlKommentar.Width = 300;
            // 
            // chFlSichtbarA
            // 
            this.chFlSichtbarA.Text = "Sichtbarkeit Admin";
            this.chFlSichtbarA.Width = 120;
            // 
            // chFlSichtbarR
            // 
            this.chFlSichtbarR.Text = "Sichtbarkeit Nutzer";
            this.chFlSichtbarR.Width = 120;
            // 
            // tabSpeditionen
            // 
            this.tabSpeditionen.Controls.Add(this.gbSped);
            this.tabSpeditionen.Location = new System.Drawing.Point(4, 24);
            this.tabSpeditionen.Name = "tabSpeditionen";
            this.tabSpeditionen.Size = new System.Drawing.Size(755, 457);
            this.tabSpeditionen.TabIndex = 5;
            this.tabSpeditionen.Text = "Speditionen";
            // 
            // gbSped
            // 
            this.gbSped.Controls.Add(this.buSpedLöschen);
            this.gbSped.Controls.Add(this.buSpedNeu);
            this.gbSped.Controls.Add(this.tbSpedBez);
            this.gbSped.Controls.Add(this.tbSpedKommentar);
            this.gbSped.Controls.Add(this.groupBox11);
            this.gbSped.Controls.Add(this.zephirLabel11);
            this.gbSped.Controls.Add(this.zephirLabel12);
            this.gbSped.Controls.Add(this.groupBox12);
            this.gbSped.Controls.Add(this.lvSped);
            this.gbSped.Location = new System.Drawing.Point(3, 3);
            this.gbSped.Name = "gbSped";
            this.gbSped.Size = new System.Drawing.Size(732, 451);
            this.gbSped.TabIndex = 3;
            this.gbSped.TabStop = false;
            // 
            // buSpedLöschen
            // 
            this.buSpedLöschen.BackColor = System.Drawing.SystemColors.Control;
            this.buSpedLöschen.Image = ((System.Drawing.Image)(resources.GetObject("buSpedLöschen.Image")));
            this.buSpedLöschen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buSpedLöschen.Location = new System.Drawing.Point(81, 20);
            this.buSpedLöschen.Name = "buSpedLöschen";
            this.buSpedLöschen.Size = new System.Drawing.Size(75, 40);
            this.buSpedLöschen.TabIndex = 10;
            this.buSpedLöschen.Text = "Löschen";
            this.buSpedLöschen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buSpedLöschen.UseVisualStyleBackColor = false;
            this.buSpedLöschen.Click += new System.EventHandler(this.buSpedLöschen_Click);
            // 
            // buSpedNeu
            // 
            this.buSpedNeu.BackColor = System.Drawing.SystemColors.Control;
            this.buSpedNeu.Image = ((System.Drawing.Image)(resources.GetObject("buSpedNeu.Image")));
            this.buSpedNeu.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buSpedNeu.Location = new System.Drawing.Point(6, 20);
            this.buSpedNeu.Name = "buSpedNeu";
            this.buSpedNeu.Size = new System.Drawing.Size(75, 40);
            this.buSpedNeu.TabIndex = 9;
            this.buSpedNeu.Text = "Neu";
            this.buSpedNeu.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buSpedNeu.UseVisualStyleBackColor = false;
            this.buSpedNeu.Click += new System.EventHandler(this.buSpedNeu_Click);
            // 
            // tbSpedBez
            // 
            this.tbSpedBez.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSpedBez.Location = new System.Drawing.Point(92, 288);
            this.tbSpedBez.MaxLength = 254;
            this.tbSpedBez.Name = "tbSpedBez";
            this.tbSpedBez.Size = new System.Drawing.Size(632, 21);
            this.tbSpedBez.TabIndex = 7;
            this.tbSpedBez.Leave += new System.EventHandler(this.tbSpedBez_Leave);
            // 
            // tbSpedKommentar
            // 
            this.tbSpedKommentar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSpedKommentar.BackColor = System.Drawing.SystemColors.Window;
            this.tbSpedKommentar.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSpedKommentar.Location = new System.Drawing.Point(92, 316);
            this.tbSpedKommentar.Name = "tbSpedKommentar";
            this.tbSpedKommentar.Size = new System.Drawing.Size(632, 21);
            this.tbSpedKommentar.TabIndex = 8;
            this.tbSpedKommentar.Leave += new System.EventHandler(this.tbSpedKommentar_Leave);
            // 
            // groupBox11
            // 
            this.groupBox11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox11.Controls.Add(this.rbSped4);
            this.groupBox11.Controls.Add(this.rbSped3);
            this.groupBox11.Location = new System.Drawing.Point(372, 348);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(352, 95);
            this.groupBox11.TabIndex = 2;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Sichtbarkeit Nur-Lese-Modus";
            // 
            // rbSped4
            // 
            this.rbSped4.AutoSize = true;
            this.rbSped4.Location = new System.Drawing.Point(8, 48);
            this.rbSped4.Name = "rbSped4";
            this.rbSped4.Size = new System.Drawing.Size(98, 19);
            this.rbSped4.TabIndex = 15;
            this.rbSped4.Text = "nicht sichtbar";
            this.rbSped4.UseVisualStyleBackColor = true;
            this.rbSped4.CheckedChanged += new System.EventHandler(this.rbSped4_CheckedChanged);
            // 
            // rbSped3
            // 
            this.rbSped3.AutoSize = true;
            this.rbSped3.Checked = true;
            this.rbSped3.Location = new System.Drawing.Point(8, 24);
            this.rbSped3.Name = "rbSped3";
            this.rbSped3.Size = new System.Drawing.Size(69, 19);
            this.rbSped3.TabIndex = 14;
            this.rbSped3.TabStop = true;
            this.rbSped3.Text = "sichtbar";
            this.rbSped3.UseVisualStyleBackColor = true;
            this.rbSped3.CheckedChanged += new System.EventHandler(this.rbSped3_CheckedChanged);
            // 
            // zephirLabel11
            // 
            this.zephirLabel11.AutoSize = true;
            this.zephirLabel11.Location = new System.Drawing.Point(8, 292);
            this.zephirLabel11.Name = "zephirLabel11";
            this.zephirLabel11.Size = new System.Drawing.Size(78, 15);
            this.zephirLabel11.TabIndex = 5;
            this.zephirLabel11.Text = "Bezeichnung";
            this.zephirLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel12
            // 
            this.zephirLabel12.AutoSize = true;
            this.zephirLabel12.Location = new System.Drawing.Point(8, 320);
            this.zephirLabel12.Name = "zephirLabel12";
            this.zephirLabel12.Size = new System.Drawing.Size(72, 15);
            this.zephirLabel12.TabIndex = 4;
            this.zephirLabel12.Text = "Kommentar";
            this.zephirLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.rbSped2);
            this.groupBox12.Controls.Add(this.rbSped1);
            this.groupBox12.Location = new System.Drawing.Point(8, 348);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(360, 95);
            this.groupBox12.TabIndex = 1;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Sichtbarkeit Administrator";
            // 
            // rbSped2
            // 
            this.rbSped2.AutoSize = true;
            this.rbSped2.Location = new System.Drawing.Point(8, 48);
            this.rbSped2.Name = "rbSped2";
            this.rbSped2.Size = new System.Drawing.Size(98, 19);
            this.rbSped2.TabIndex = 12;
            this.rbSped2.Text = "nicht sichtbar";
            this.rbSped2.UseVisualStyleBackColor = true;
            this.rbSped2.CheckedChanged += new System.EventHandler(this.rbSped2_CheckedChanged);
            // 
            // rbSped1
            // 
            this.rbSped1.AutoSize = true;
            this.rbSped1.Checked = true;
            this.rbSped1.Location = new System.Drawing.Point(8, 24);
            this.rbSped1.Name = "rbSped1";
            this.rbSped1.Size = new System.Drawing.Size(69, 19);
            this.rbSped1.TabIndex = 11;
            this.rbSped1.TabStop = true;
            this.rbSped1.Text = "sichtbar";
            this.rbSped1.UseVisualStyleBackColor = true;
            this.rbSped1.CheckedChanged += new System.EventHandler(this.rbSped1_CheckedChanged);
            // 
            // lvSped
            // 
            this.lvSped.AllowColumnReorder = true;
            this.lvSped.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSped.BackColor = System.Drawing.SystemColors.Window;
            this.lvSped.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chSpedBez,
            this.chSpedKommentar,
            this.chSpedSichtbarA,
            this.chSpedSichtbarR});
            this.lvSped.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvSped.FullRowSelect = true;
            this.lvSped.GridLines = true;
            this.lvSped.HideSelection = false;
            this.lvSped.Location = new System.Drawing.Point(6, 68);
            this.lvSped.Name = "lvSped";
            this.lvSped.Protected = false;
            this.lvSped.Size = new System.Drawing.Size(718, 208);
            this.lvSped.SpalteAnpassen = true;
            this.lvSped.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0};
            this.lvSped.TabIndex = 0;
            this.lvSped.UseCompatibleStateImageBehavior = false;
            this.lvSped.View = System.Windows.Forms.View.Details;
            this.lvSped.SelectedIndexChanged += new System.EventHandler(this.lvSped_SelectedIndexChanged);
            // 
            // chSpedBez
            // 
            this.chSpedBez.Text = "Bez. Sped.";
            this.chSpedBez.Width = 120;
            // 
            // chSpedKommentar
            // 
            this.chSpedKommentar.Text = "Kommentar";
            this.chSpedKommentar.Width = 300;
            // 
            // chSpedSichtbarA
            // 
            this.chSpedSichtbarA.Text = "Sichtbarkeit Admin";
            this.chSpedSichtbarA.Width = 120;
            // 
            // chSpedSichtbarR
            // 
            this.chSpedSichtbarR.Text = "Sichtbarkeit Nutzer";
            this.chSpedSichtbarR.Width = 120;
            // 
            // buErweitern
            // 
            this.buErweitern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buErweitern.Location = new System.Drawing.Point(8, 499);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(100, 23);
            this.buErweitern.TabIndex = 13;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.UseVisualStyleBackColor = true;
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // LeitstandEFOptionenDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 531);
            this.Controls.Add(this.buErweitern);
            this.Controls.Add(this.tabControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LeitstandEFOptionenDialog";
            this.Text = "Leitstand manuell - Einstellungen";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.tabControl, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.buttonPanel.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabAllgemein.ResumeLayout(false);
            this.groupBox16.ResumeLayout(false);
            this.groupBox16.PerformLayout();
            this.groupBox13.ResumeLayout(false);
            this.groupBox14.ResumeLayout(false);
            this.groupBox14.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox17.ResumeLayout(false);
            this.groupBox17.PerformLayout();
            this.groupBox15.ResumeLayout(false);
            this.groupBox15.PerformLayout();
            this.tabMaschinen.ResumeLayout(false);
            this.gbMasch.ResumeLayout(false);
            this.tbMaschine.ResumeLayout(false);
            this.tabMaschDaten.ResumeLayout(false);
            this.tabMaschDaten.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gnMaschSichtbarAdmin.ResumeLayout(false);
            this.gnMaschSichtbarAdmin.PerformLayout();
            this.tabMaschAuswertung.ResumeLayout(false);
            this.tabMaschAuswertung.PerformLayout();
            this.tabArbeitskräfte.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.gbZeitschema.ResumeLayout(false);
            this.gbZeitschema.PerformLayout();
            this.gbEinzeltag.ResumeLayout(false);
            this.tabAblagen.ResumeLayout(false);
            this.gbAblagen.ResumeLayout(false);
            this.gbAblagen.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.tabFremdleister.ResumeLayout(false);
            this.gbFl.ResumeLayout(false);
            this.gbFl.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.tabSpeditionen.ResumeLayout(false);
            this.gbSped.ResumeLayout(false);
            this.gbSped.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
