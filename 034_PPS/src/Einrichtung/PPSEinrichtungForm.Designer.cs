using System;
using System.ComponentModel;
using System.Windows.Forms;
using PPS.Planung.Technologien.Kalkulation;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Fertigungsaufträge.Druckoptionen;
using PPS.Planung.Technologien.Druckoptionen;

namespace PPS.Einrichtung
{
    public partial class PPSEinrichtungForm : ZephirBaseForm2
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PPSEinrichtungForm));
            this.einheitenControl1 = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tbFertigung = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.gbFertigstellen = new System.Windows.Forms.GroupBox();
            this.cbUAFertigstellen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.gbFL = new System.Windows.Forms.GroupBox();
            this.cbTeilbestellungen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.buFLdruck = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.rbKatalogartikel = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbStammartikel = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gpBedarf = new System.Windows.Forms.GroupBox();
            this.rbBedarfsliste = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbProduktionsliste = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.gpTechnologie = new System.Windows.Forms.GroupBox();
            this.cobTechStartStatus = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.cbBearbBaugrupp = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbFertigungsaufträge = new System.Windows.Forms.GroupBox();
            this.label23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ecAblaufWunschende = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.gbFertigungsangebote = new System.Windows.Forms.GroupBox();
            this.ecAblaufAngebot = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbProduktionsliste = new System.Windows.Forms.GroupBox();
            this.zephirLabel8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.label24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbGreenHigh = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.tbRedLow = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbRedMedium = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbGreenMedium = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucProduktionslistenAnzeigeStart = new WindowsControlLibrary.BaseControls.ZephirNumericUpDown();
            this.tabLager = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbAusschussgrund = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cobLagerhaltungsstrategie = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.lLagerhaltungsstrategie = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobFertigstellen = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.cbKurztextÜbernehmen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbBeiMehrmengenWarnen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAutoAuslagernBeiBde = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAutoEinlagern = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbAutoEinlagernBDE = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.laFertigstellen = new System.Windows.Forms.Label();
            this.cbAutoZeitMeldung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbRestriktiveBDE = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.gbInventurwert = new System.Windows.Forms.GroupBox();
            this.rbInventur3 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbInventur2 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbInventur1 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.gbDisposition = new System.Windows.Forms.GroupBox();
            this.rbDispoManual = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbDispoAuto = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbDispoQuery = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.gbReservierungsStrategie = new System.Windows.Forms.GroupBox();
            this.rbFIFO = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbFIFODate = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.tabKalkulation = new System.Windows.Forms.TabPage();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.rbBGausKalkulation = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbBGwieMaterial = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.rbStandardBGausKalkulation = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbStandardBGausStamm = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbStandardBGmanuell = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.cobEinheit = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbAusBezProdmenge = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbAusBezGutmenge = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.cobKalkschema = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.rbStandardEKPStamm = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbStandardEKPmanuell = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.cbMaterialKosten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbFremdleistungsKosten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbLohnKosten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbMaschinenKosten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.cbPreiseAusPPS = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbDurchlaufzeit = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucStandardStaffel = new PPS.Planung.Technologien.Kalkulation.KalkSchemaPicker();
            this.cbPDFToArtikelstamm = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.percentZeichen4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.percentZeichen3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.percentZeichen2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.percentZeichen1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbZuschlagMaterial = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZuschlagFL = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZuschlagLohn = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZuschlagMaschine = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label27 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laKaFremdLeistung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabPlantafel = new System.Windows.Forms.TabPage();
            this.gbTerminierung = new System.Windows.Forms.GroupBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.rbMatTermBestätigt = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbMatTermBestellungen = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbMatTermVLZ = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbMatTermAus = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.groupBox21 = new System.Windows.Forms.GroupBox();
            this.ucVorlauf = new WindowsControlLibrary.BaseControls.ZephirNumericUpDown();
            this.zephirLabel9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laKwVorlauf = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbKwTerminieung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.groupBox20 = new System.Windows.Forms.GroupBox();
            this.cbGrobterminierung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.groupBox19 = new System.Windows.Forms.GroupBox();
            this.rbTermQuery = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbTermAuto = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.cbUAmitHA = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.rbTermManual = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.cbLeitsatndAnzeigen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.buLef = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.tabDruckOptionen = new System.Windows.Forms.TabPage();
            this.ztcOptionen = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabTechnologie = new System.Windows.Forms.TabPage();
            this.techPrintCheckBox1 = new TechPrintCheckBox();
            this.tabFertigungsauftrag = new System.Windows.Forms.TabPage();
            this.groupBox18 = new System.Windows.Forms.GroupBox();
            this.ucFADruckOption1 = new FertigungsauftragDruckoptionCheckBox();
            this.gbFAD = new System.Windows.Forms.GroupBox();
            this.rbFADfa = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbFADpds = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbFADlohn = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbFADml = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbFADletztes = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabFarben = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lbEntnommenesMaterial = new WindowsControlLibrary.SpecialControls.ColorLabel();
            this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbArbeitsgangFarbe = new WindowsControlLibrary.SpecialControls.ColorLabel();
            this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbTechnologieFarbe = new WindowsControlLibrary.SpecialControls.ColorLabel();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbBaugruppenFarbe = new WindowsControlLibrary.SpecialControls.ColorLabel();
            this.lbRessourcenFarbe = new WindowsControlLibrary.SpecialControls.ColorLabel();
            this.lbMaterialFarbe = new WindowsControlLibrary.SpecialControls.ColorLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabControl1.SuspendLayout();
            this.tbFertigung.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.gbFertigstellen.SuspendLayout();
            this.gbFL.SuspendLayout();
            this.gpBedarf.SuspendLayout();
            this.gpTechnologie.SuspendLayout();
            this.gbFertigungsaufträge.SuspendLayout();
            this.gbFertigungsangebote.SuspendLayout();
            this.gbProduktionsliste.SuspendLayout();
            this.ucProduktionslistenAnzeigeStart.BeginInit();
            this.tabLager.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.gbInventurwert.SuspendLayout();
            this.gbDisposition.SuspendLayout();
            this.gbReservierungsStrategie.SuspendLayout();
            this.tabKalkulation.SuspendLayout();
            this.groupBox16.SuspendLayout();
            this.groupBox17.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.tabPlantafel.SuspendLayout();
            this.gbTerminierung.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.groupBox21.SuspendLayout();
            this.ucVorlauf.BeginInit();
            this.groupBox20.SuspendLayout();
            this.groupBox19.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tabDruckOptionen.SuspendLayout();
            this.ztcOptionen.SuspendLayout();
            this.tabTechnologie.SuspendLayout();
            this.tabFertigungsauftrag.SuspendLayout();
            this.groupBox18.SuspendLayout();
            this.gbFAD.SuspendLayout();
            this.tabFarben.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(221, 568);
            this.buAbbrechen.Size = new System.Drawing.Size(86, 25);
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
            this.buErweitern.Location = new System.Drawing.Point(317, 568);
            this.buErweitern.Size = new System.Drawing.Size(38, 25);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(125, 568);
            this.buOK.Size = new System.Drawing.Size(86, 25);
            // 
            // einheitenControl1
            // 
            this.einheitenControl1.ComboboxProtected = false;
            this.einheitenControl1.EinheitenListe = null;
            this.einheitenControl1.Location = new System.Drawing.Point(0, 0);
            this.einheitenControl1.Name = "einheitenControl1";
            this.einheitenControl1.Protected = false;
            this.einheitenControl1.Size = new System.Drawing.Size(128, 24);
            this.einheitenControl1.TabIndex = 0;
            this.einheitenControl1.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.einheitenControl1.TextboxProtected = false;
            this.einheitenControl1.TextboxProtectedSperre = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Location = new System.Drawing.Point(0, 0);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(200, 100);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            // 
            // tabControl1
            // 
            this.tabControl1.ControlGuid = new System.Guid("526efa14-7e1e-442d-b19f-e2cec931d5ae");
            this.tabControl1.Controls.Add(this.tbFertigung);
            this.tabControl1.Controls.Add(this.tabLager);
            this.tabControl1.Controls.Add(this.tabKalkulation);
            this.tabControl1.Controls.Add(this.tabPlantafel);
            this.tabControl1.Controls.Add(this.tabDruckOptionen);
            this.tabControl1.Controls.Add(this.tabFarben);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 45);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(968, 585);
            this.tabControl1.TabIndex = 47;
            // 
            // tbFertigung
            // 
            this.tbFertigung.Controls.Add(this.groupBox5);
            this.tbFertigung.Location = new System.Drawing.Point(4, 24);
            this.tbFertigung.Name = "tbFertigung";
            this.tbFertigung.Size = new System.Drawing.Size(960, 557);
            this.tbFertigung.TabIndex = 3;
            this.tbFertigung.Text = "Produktion";
            this.tbFertigung.Visible = false;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.gbFertigstellen);
            this.groupBox5.Controls.Add(this.gbFL);
            this.groupBox5.Controls.Add(this.gpBedarf);
            this.groupBox5.Controls.Add(this.gpTechnologie);
            this.groupBox5.Controls.Add(this.gbFertigungsaufträge);
            this.groupBox5.Controls.Add(this.gbFertigungsangebote);
            this.groupBox5.Controls.Add(this.gbProduktionsliste);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox5.Location = new System.Drawing.Point(0, 0);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(960, 557);
            this.groupBox5.TabIndex = 19;
            this.groupBox5.TabStop = false;
            // 
            // gbFertigstellen
            // 
            this.gbFertigstellen.Controls.Add(this.cbUAFertigstellen);
            this.gbFertigstellen.Location = new System.Drawing.Point(8, 326);
            this.gbFertigstellen.Name = "gbFertigstellen";
            this.gbFertigstellen.Size = new System.Drawing.Size(340, 55);
            this.gbFertigstellen.TabIndex = 24;
            this.gbFertigstellen.TabStop = false;
            this.gbFertigstellen.Text = "Fertigstellen von Fertigungsaufträgen";
            // 
            // cbUAFertigstellen
            // 
            this.cbUAFertigstellen.Location = new System.Drawing.Point(10, 26);
            this.cbUAFertigstellen.Name = "cbUAFertigstellen";
            this.cbUAFertigstellen.Size = new System.Drawing.Size(324, 19);
            this.cbUAFertigstellen.TabIndex = 0;
            this.cbUAFertigstellen.Text = "Unteraufträge automatisch fertigstellen";
            this.cbUAFertigstellen.UseVisualStyleBackColor = true;
            // 
            // gbFL
            // 
            this.gbFL.Controls.Add(this.cbTeilbestellungen);
            this.gbFL.Controls.Add(this.buFLdruck);
            this.gbFL.Controls.Add(this.rbKatalogartikel);
            this.gbFL.Controls.Add(this.rbStammartikel);
            this.gbFL.Controls.Add(this.zephirLabel2);
            this.gbFL.Location = new System.Drawing.Point(352, 240);
            this.gbFL.Name = "gbFL";
            this.gbFL.Size = new System.Drawing.Size(450, 141);
            this.gbFL.TabIndex = 23;
            this.gbFL.TabStop = false;
            this.gbFL.Text = "Fremdleistung";
            // 
            // cbTeilbestellungen
            // 
            this.cbTeilbestellungen.Location = new System.Drawing.Point(5, 112);
            this.cbTeilbestellungen.Name = "cbTeilbestellungen";
            this.cbTeilbestellungen.Size = new System.Drawing.Size(439, 19);
            this.cbTeilbestellungen.TabIndex = 41;
            this.cbTeilbestellungen.Text = "Fremdleistungsarbeitsgängen mehrere Bestellungen zuordnen";
            this.cbTeilbestellungen.UseVisualStyleBackColor = true;
            // 
            // buFLdruck
            // 
            this.buFLdruck.Location = new System.Drawing.Point(297, 20);
            this.buFLdruck.Name = "buFLdruck";
            this.buFLdruck.Size = new System.Drawing.Size(150, 24);
            this.buFLdruck.TabIndex = 40;
            this.buFLdruck.Text = "Druckeinstellungen";
            this.buFLdruck.UseVisualStyleBackColor = true;
            this.buFLdruck.Click += new System.EventHandler(this.buFLdruck_Click);
            // 
            // rbKatalogartikel
            // 
            this.rbKatalogartikel.Location = new System.Drawing.Point(16, 72);
            this.rbKatalogartikel.Name = "rbKatalogartikel";
            this.rbKatalogartikel.Size = new System.Drawing.Size(310, 19);
            this.rbKatalogartikel.TabIndex = 39;
            this.rbKatalogartikel.TabStop = true;
            this.rbKatalogartikel.Text = "Katalogartikel";
            this.rbKatalogartikel.UseVisualStyleBackColor = true;
            // 
            // rbStammartikel
            // 
            this.rbStammartikel.Location = new System.Drawing.Point(16, 48);
            this.rbStammartikel.Name = "rbStammartikel";
            this.rbStammartikel.Size = new System.Drawing.Size(310, 19);
            this.rbStammartikel.TabIndex = 38;
            this.rbStammartikel.TabStop = true;
            this.rbStammartikel.Text = "Stammartikel";
            this.rbStammartikel.UseVisualStyleBackColor = true;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(16, 24);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(208, 15);
            this.zephirLabel2.TabIndex = 1;
            this.zephirLabel2.Text = "Artikeltyp in der FL-Bestellung";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gpBedarf
            // 
            this.gpBedarf.Controls.Add(this.rbBedarfsliste);
            this.gpBedarf.Controls.Add(this.rbProduktionsliste);
            this.gpBedarf.Location = new System.Drawing.Point(8, 240);
            this.gpBedarf.Name = "gpBedarf";
            this.gpBedarf.Size = new System.Drawing.Size(340, 78);
            this.gpBedarf.TabIndex = 6;
            this.gpBedarf.TabStop = false;
            this.gpBedarf.Text = "Bedarf an Produktionsartikeln";
            // 
            // rbBedarfsliste
            // 
            this.rbBedarfsliste.Location = new System.Drawing.Point(10, 48);
            this.rbBedarfsliste.Name = "rbBedarfsliste";
            this.rbBedarfsliste.Size = new System.Drawing.Size(318, 19);
            this.rbBedarfsliste.TabIndex = 22;
            this.rbBedarfsliste.Text = "standardmäßig in Bedarfsliste";
            this.rbBedarfsliste.UseVisualStyleBackColor = true;
            // 
            // rbProduktionsliste
            // 
            this.rbProduktionsliste.Checked = true;
            this.rbProduktionsliste.Location = new System.Drawing.Point(10, 23);
            this.rbProduktionsliste.Name = "rbProduktionsliste";
            this.rbProduktionsliste.Size = new System.Drawing.Size(318, 19);
            this.rbProduktionsliste.TabIndex = 21;
            this.rbProduktionsliste.TabStop = true;
            this.rbProduktionsliste.Text = "standardmäßig in Produktionsliste";
            this.rbProduktionsliste.UseVisualStyleBackColor = true;
            // 
            // gpTechnologie
            // 
            this.gpTechnologie.Controls.Add(this.cobTechStartStatus);
            this.gpTechnologie.Controls.Add(this.cbBearbBaugrupp);
            this.gpTechnologie.Controls.Add(this.label21);
            this.gpTechnologie.Location = new System.Drawing.Point(352, 164);
            this.gpTechnologie.Name = "gpTechnologie";
            this.gpTechnologie.Size = new System.Drawing.Size(450, 72);
            this.gpTechnologie.TabIndex = 22;
            this.gpTechnologie.TabStop = false;
            this.gpTechnologie.Text = "Technologie";
            // 
            // cobTechStartStatus
            // 
            this.cobTechStartStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobTechStartStatus.FormattingEnabled = true;
            this.cobTechStartStatus.Location = new System.Drawing.Point(236, 16);
            this.cobTechStartStatus.Name = "cobTechStartStatus";
            this.cobTechStartStatus.SelectedID = 0;
            this.cobTechStartStatus.Size = new System.Drawing.Size(208, 23);
            this.cobTechStartStatus.TabIndex = 38;
            this.cobTechStartStatus.SelectedIndexChanged += new System.EventHandler(this.Einrichtung_Changed);
            // 
            // cbBearbBaugrupp
            // 
            this.cbBearbBaugrupp.Location = new System.Drawing.Point(19, 45);
            this.cbBearbBaugrupp.Name = "cbBearbBaugrupp";
            this.cbBearbBaugrupp.Size = new System.Drawing.Size(425, 19);
            this.cbBearbBaugrupp.TabIndex = 37;
            this.cbBearbBaugrupp.Text = "Bei Bearbeitung einer Baugruppentechnologie warnen";
            this.cbBearbBaugrupp.UseVisualStyleBackColor = true;
            this.cbBearbBaugrupp.CheckedChanged += new System.EventHandler(this.DatensatzGeändertLoading);
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(8, 16);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(222, 24);
            this.label21.TabIndex = 1;
            this.label21.Text = "Technologiestartstatus";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbFertigungsaufträge
            // 
            this.gbFertigungsaufträge.Controls.Add(this.label23);
            this.gbFertigungsaufträge.Controls.Add(this.label22);
            this.gbFertigungsaufträge.Controls.Add(this.ecAblaufWunschende);
            this.gbFertigungsaufträge.Location = new System.Drawing.Point(352, 86);
            this.gbFertigungsaufträge.Name = "gbFertigungsaufträge";
            this.gbFertigungsaufträge.Size = new System.Drawing.Size(450, 78);
            this.gbFertigungsaufträge.TabIndex = 21;
            this.gbFertigungsaufträge.TabStop = false;
            this.gbFertigungsaufträge.Text = "Fertigungsaufträge";
            // 
            // label23
            // 
            this.label23.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label23.Image = ((System.Drawing.Image)(resources.GetObject("label23.Image")));
            this.label23.Location = new System.Drawing.Point(16, 48);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(16, 16);
            this.label23.TabIndex = 1;
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(8, 16);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(436, 24);
            this.label22.TabIndex = 0;
            this.label22.Text = "Anzeige vor Ablauf der Lieferfrist";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ecAblaufWunschende
            // 
            this.ecAblaufWunschende.ComboboxProtected = false;
            this.ecAblaufWunschende.EinheitenListe = null;
            this.ecAblaufWunschende.Location = new System.Drawing.Point(48, 44);
            this.ecAblaufWunschende.Name = "ecAblaufWunschende";
            this.ecAblaufWunschende.Protected = false;
            this.ecAblaufWunschende.Size = new System.Drawing.Size(192, 24);
            this.ecAblaufWunschende.TabIndex = 31;
            this.ecAblaufWunschende.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ecAblaufWunschende.TextboxProtected = false;
            this.ecAblaufWunschende.TextboxProtectedSperre = false;
            this.ecAblaufWunschende.Validated += new System.EventHandler(this.Einrichtung_Changed);
            // 
            // gbFertigungsangebote
            // 
            this.gbFertigungsangebote.Controls.Add(this.ecAblaufAngebot);
            this.gbFertigungsangebote.Controls.Add(this.label20);
            this.gbFertigungsangebote.Controls.Add(this.label19);
            this.gbFertigungsangebote.Location = new System.Drawing.Point(352, 8);
            this.gbFertigungsangebote.Name = "gbFertigungsangebote";
            this.gbFertigungsangebote.Size = new System.Drawing.Size(450, 78);
            this.gbFertigungsangebote.TabIndex = 20;
            this.gbFertigungsangebote.TabStop = false;
            this.gbFertigungsangebote.Text = "Fertigungsangebote";
            // 
            // ecAblaufAngebot
            // 
            this.ecAblaufAngebot.ComboboxProtected = false;
            this.ecAblaufAngebot.EinheitenListe = null;
            this.ecAblaufAngebot.Location = new System.Drawing.Point(48, 44);
            this.ecAblaufAngebot.Name = "ecAblaufAngebot";
            this.ecAblaufAngebot.Protected = false;
            this.ecAblaufAngebot.Size = new System.Drawing.Size(192, 24);
            this.ecAblaufAngebot.TabIndex = 30;
            this.ecAblaufAngebot.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ecAblaufAngebot.TextboxProtected = false;
            this.ecAblaufAngebot.TextboxProtectedSperre = false;
            this.ecAblaufAngebot.Validated += new System.EventHandler(this.Einrichtung_Changed);
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(8, 16);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(436, 24);
            this.label20.TabIndex = 1;
            this.label20.Text = "Anzeige vor Ablauf der Angebotsfrist";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label19
            // 
            this.label19.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label19.Image = ((System.Drawing.Image)(resources.GetObject("label19.Image")));
            this.label19.Location = new System.Drawing.Point(16, 48);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(16, 16);
            this.label19.TabIndex = 0;
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbProduktionsliste
            // 
            this.gbProduktionsliste.Controls.Add(this.zephirLabel8);
            this.gbProduktionsliste.Controls.Add(this.label1);
            this.gbProduktionsliste.Controls.Add(this.label24);
            this.gbProduktionsliste.Controls.Add(this.label9);
            this.gbProduktionsliste.Controls.Add(this.label10);
            this.gbProduktionsliste.Controls.Add(this.tbGreenHigh);
            this.gbProduktionsliste.Controls.Add(this.tbRedLow);
            this.gbProduktionsliste.Controls.Add(this.label8);
            this.gbProduktionsliste.Controls.Add(this.tbRedMedium);
            this.gbProduktionsliste.Controls.Add(this.label13);
            this.gbProduktionsliste.Controls.Add(this.tbGreenMedium);
            this.gbProduktionsliste.Controls.Add(this.label15);
            this.gbProduktionsliste.Controls.Add(this.label14);
            this.gbProduktionsliste.Controls.Add(this.label18);
            this.gbProduktionsliste.Controls.Add(this.label11);
            this.gbProduktionsliste.Controls.Add(this.label17);
            this.gbProduktionsliste.Controls.Add(this.label16);
            this.gbProduktionsliste.Controls.Add(this.label7);
            this.gbProduktionsliste.Controls.Add(this.label3);
            this.gbProduktionsliste.Controls.Add(this.ucProduktionslistenAnzeigeStart);
            this.gbProduktionsliste.Location = new System.Drawing.Point(8, 8);
            this.gbProduktionsliste.Name = "gbProduktionsliste";
            this.gbProduktionsliste.Size = new System.Drawing.Size(340, 228);
            this.gbProduktionsliste.TabIndex = 19;
            this.gbProduktionsliste.TabStop = false;
            this.gbProduktionsliste.Text = "Produktionsliste";
            // 
            // zephirLabel8
            // 
            this.zephirLabel8.Location = new System.Drawing.Point(8, 30);
            this.zephirLabel8.Name = "zephirLabel8";
            this.zephirLabel8.Size = new System.Drawing.Size(168, 18);
            this.zephirLabel8.TabIndex = 30;
            this.zephirLabel8.Text = "Angebotswahrscheinlichkeit";
            this.zephirLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(204, 91);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 15);
            this.label1.TabIndex = 25;
            this.label1.Text = "Tage";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(137, 63);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(194, 24);
            this.label24.TabIndex = 24;
            this.label24.Text = "Filter Anzeigedatum:";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label9.Image = ((System.Drawing.Image)(resources.GetObject("label9.Image")));
            this.label9.Location = new System.Drawing.Point(11, 155);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(16, 16);
            this.label9.TabIndex = 3;
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.label10.Location = new System.Drawing.Point(35, 152);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(13, 21);
            this.label10.TabIndex = 8;
            this.label10.Text = "<";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbGreenHigh
            // 
            this.tbGreenHigh.BackColor = System.Drawing.SystemColors.Window;
            this.tbGreenHigh.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbGreenHigh.Location = new System.Drawing.Point(57, 56);
            this.tbGreenHigh.MaxLength = 2;
            this.tbGreenHigh.MaxValue = 99;
            this.tbGreenHigh.MinValue = 1;
            this.tbGreenHigh.Name = "tbGreenHigh";
            this.tbGreenHigh.Size = new System.Drawing.Size(40, 21);
            this.tbGreenHigh.TabIndex = 4;
            this.tbGreenHigh.Value = 1;
            this.tbGreenHigh.TextChanged += new System.EventHandler(this.Einrichtung_Changed);
            // 
            // tbRedLow
            // 
            this.tbRedLow.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRedLow.Location = new System.Drawing.Point(57, 152);
            this.tbRedLow.MaxLength = 2;
            this.tbRedLow.MaxValue = 99;
            this.tbRedLow.MinValue = 1;
            this.tbRedLow.Name = "tbRedLow";
            this.tbRedLow.Protected = true;
            this.tbRedLow.ReadOnly = true;
            this.tbRedLow.Size = new System.Drawing.Size(40, 21);
            this.tbRedLow.TabIndex = 7;
            this.tbRedLow.TabStop = false;
            this.tbRedLow.Value = 1;
            // 
            // label8
            // 
            this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label8.Image = ((System.Drawing.Image)(resources.GetObject("label8.Image")));
            this.label8.Location = new System.Drawing.Point(11, 123);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(16, 16);
            this.label8.TabIndex = 2;
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbRedMedium
            // 
            this.tbRedMedium.BackColor = System.Drawing.SystemColors.Window;
            this.tbRedMedium.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRedMedium.Location = new System.Drawing.Point(57, 120);
            this.tbRedMedium.MaxLength = 2;
            this.tbRedMedium.MaxValue = 99;
            this.tbRedMedium.MinValue = 1;
            this.tbRedMedium.Name = "tbRedMedium";
            this.tbRedMedium.Size = new System.Drawing.Size(40, 21);
            this.tbRedMedium.TabIndex = 6;
            this.tbRedMedium.Value = 1;
            this.tbRedMedium.TextChanged += new System.EventHandler(this.Einrichtung_Changed);
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(97, 56);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(19, 21);
            this.label13.TabIndex = 15;
            this.label13.Text = "%";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbGreenMedium
            // 
            this.tbGreenMedium.BackColor = System.Drawing.SystemColors.Window;
            this.tbGreenMedium.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbGreenMedium.Location = new System.Drawing.Point(57, 88);
            this.tbGreenMedium.MaxLength = 2;
            this.tbGreenMedium.MaxValue = 99;
            this.tbGreenMedium.MinValue = 1;
            this.tbGreenMedium.Name = "tbGreenMedium";
            this.tbGreenMedium.Size = new System.Drawing.Size(40, 21);
            this.tbGreenMedium.TabIndex = 5;
            this.tbGreenMedium.Value = 1;
            this.tbGreenMedium.TextChanged += new System.EventHandler(this.Einrichtung_Changed);
            // 
            // label15
            // 
            this.label15.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.label15.Location = new System.Drawing.Point(35, 120);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(13, 21);
            this.label15.TabIndex = 13;
            this.label15.Text = ">";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.label14.Location = new System.Drawing.Point(35, 88);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(13, 21);
            this.label14.TabIndex = 12;
            this.label14.Text = ">";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(97, 152);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(19, 21);
            this.label18.TabIndex = 18;
            this.label18.Text = "%";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.label11.Location = new System.Drawing.Point(35, 56);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(13, 21);
            this.label11.TabIndex = 9;
            this.label11.Text = ">";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(97, 120);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(19, 21);
            this.label17.TabIndex = 17;
            this.label17.Text = "%";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(97, 88);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(19, 21);
            this.label16.TabIndex = 16;
            this.label16.Text = "%";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label7.Image = ((System.Drawing.Image)(resources.GetObject("label7.Image")));
            this.label7.Location = new System.Drawing.Point(11, 91);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(16, 16);
            this.label7.TabIndex = 1;
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label3.Image = ((System.Drawing.Image)(resources.GetObject("label3.Image")));
            this.label3.Location = new System.Drawing.Point(11, 59);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(16, 16);
            this.label3.TabIndex = 0;
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucProduktionslistenAnzeigeStart
            // 
            this.ucProduktionslistenAnzeigeStart.Location = new System.Drawing.Point(140, 89);
            this.ucProduktionslistenAnzeigeStart.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.ucProduktionslistenAnzeigeStart.Name = "ucProduktionslistenAnzeigeStart";
            this.ucProduktionslistenAnzeigeStart.Size = new System.Drawing.Size(64, 21);
            this.ucProduktionslistenAnzeigeStart.TabIndex = 8;
            this.ucProduktionslistenAnzeigeStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip.SetToolTip(this.ucProduktionslistenAnzeigeStart, "Hier stellen Sie die Anzahl der Tage ein,\r\n die rückwirkend vom aktuellen Datum " +
        "genutzt werden sollen\r\n um die Produktionsliste zu füllen.");
            this.ucProduktionslistenAnzeigeStart.Validated += new System.EventHandler(this.Einrichtung_Changed);
            // 
            // tabLager
            // 
            this.tabLager.Controls.Add(this.groupBox3);
            this.tabLager.Location = new System.Drawing.Point(4, 24);
            this.tabLager.Name = "tabLager";
            this.tabLager.Size = new System.Drawing.Size(960, 557);
            this.tabLager.TabIndex = 2;
            this.tabLager.Text = "Lager / Artikel / BDE";
            this.tabLager.Visible = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbAusschussgrund);
            this.groupBox3.Controls.Add(this.cobLagerhaltungsstrategie);
            this.groupBox3.Controls.Add(this.lLagerhaltungsstrategie);
            this.groupBox3.Controls.Add(this.cobFertigstellen);
            this.groupBox3.Controls.Add(this.cbKurztextÜbernehmen);
            this.groupBox3.Controls.Add(this.cbBeiMehrmengenWarnen);
            this.groupBox3.Controls.Add(this.cbAutoAuslagernBeiBde);
            this.groupBox3.Controls.Add(this.cbAutoEinlagern);
            this.groupBox3.Controls.Add(this.cbAutoEinlagernBDE);
            this.groupBox3.Controls.Add(this.laFertigstellen);
            this.groupBox3.Controls.Add(this.cbAutoZeitMeldung);
            this.groupBox3.Controls.Add(this.cbRestriktiveBDE);
            this.groupBox3.Controls.Add(this.gbInventurwert);
            this.groupBox3.Controls.Add(this.gbDisposition);
            this.groupBox3.Controls.Add(this.gbReservierungsStrategie);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(960, 557);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            // 
            // cbAusschussgrund
            // 
            this.cbAusschussgrund.Location = new System.Drawing.Point(16, 107);
            this.cbAusschussgrund.Name = "cbAusschussgrund";
            this.cbAusschussgrund.Size = new System.Drawing.Size(790, 19);
            this.cbAusschussgrund.TabIndex = 24;
            this.cbAusschussgrund.Text = "Ausschussgrund bei Betriebsdatenerfassung (BDE) eines Arbeitsganges erforderlich";
            this.toolTip.SetToolTip(this.cbAusschussgrund, "Wenn gesetzt, muss ein Ausschussgrund bei der BDE ausgewählt werden.");
            this.cbAusschussgrund.UseVisualStyleBackColor = true;
            // 
            // cobLagerhaltungsstrategie
            // 
            this.cobLagerhaltungsstrategie.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobLagerhaltungsstrategie.FormattingEnabled = true;
            this.cobLagerhaltungsstrategie.Location = new System.Drawing.Point(402, 223);
            this.cobLagerhaltungsstrategie.Name = "cobLagerhaltungsstrategie";
            this.cobLagerhaltungsstrategie.SelectedID = 0;
            this.cobLagerhaltungsstrategie.Size = new System.Drawing.Size(184, 23);
            this.cobLagerhaltungsstrategie.TabIndex = 23;
            this.toolTip.SetToolTip(this.cobLagerhaltungsstrategie, "Gibt die Lagerhaltungsstrategie bei der automatischen Materialentnahme an.");
            this.cobLagerhaltungsstrategie.SelectedIndexChanged += new System.EventHandler(this.cobLagerhaltungsstrategie_SelectedIndexChanged);
            // 
            // lLagerhaltungsstrategie
            // 
            this.lLagerhaltungsstrategie.Location = new System.Drawing.Point(19, 218);
            this.lLagerhaltungsstrategie.Name = "lLagerhaltungsstrategie";
            this.lLagerhaltungsstrategie.Size = new System.Drawing.Size(332, 27);
            this.lLagerhaltungsstrategie.TabIndex = 22;
            this.lLagerhaltungsstrategie.Text = "Lagerhaltungsstrategie:";
            this.lLagerhaltungsstrategie.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobFertigstellen
            // 
            this.cobFertigstellen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobFertigstellen.FormattingEnabled = true;
            this.cobFertigstellen.Location = new System.Drawing.Point(402, 196);
            this.cobFertigstellen.Name = "cobFertigstellen";
            this.cobFertigstellen.SelectedID = 0;
            this.cobFertigstellen.Size = new System.Drawing.Size(184, 23);
            this.cobFertigstellen.TabIndex = 21;
            this.cobFertigstellen.SelectedIndexChanged += new System.EventHandler(this.cobFertigstellen_SelectedIndexChanged);
            // 
            // cbKurztextÜbernehmen
            // 
            this.cbKurztextÜbernehmen.Location = new System.Drawing.Point(16, 153);
            this.cbKurztextÜbernehmen.Name = "cbKurztextÜbernehmen";
            this.cbKurztextÜbernehmen.Size = new System.Drawing.Size(790, 19);
            this.cbKurztextÜbernehmen.TabIndex = 20;
            this.cbKurztextÜbernehmen.Text = "beim Speichern des Stammartikels Kurztext automatisch in Technologie übernehmen";
            this.toolTip.SetToolTip(this.cbKurztextÜbernehmen, "Wenn gesetzt, wird der Technologiekurztext bei jedem Speichern des Stammartikels " +
        "mit dessen Kurztext überschrieben");
            this.cbKurztextÜbernehmen.UseVisualStyleBackColor = true;
            this.cbKurztextÜbernehmen.CheckedChanged += new System.EventHandler(this.DatensatzGeändert);
            // 
            // cbBeiMehrmengenWarnen
            // 
            this.cbBeiMehrmengenWarnen.Location = new System.Drawing.Point(16, 131);
            this.cbBeiMehrmengenWarnen.Name = "cbBeiMehrmengenWarnen";
            this.cbBeiMehrmengenWarnen.Size = new System.Drawing.Size(790, 19);
            this.cbBeiMehrmengenWarnen.TabIndex = 19;
            this.cbBeiMehrmengenWarnen.Text = "Mehrmengenmeldung bei Betriebsdatenerfassung bestätigen";
            this.toolTip.SetToolTip(this.cbBeiMehrmengenWarnen, "Wenn gesetzt, erscheint bei Mehrmengenmeldungen immer ein Dialog");
            this.cbBeiMehrmengenWarnen.UseVisualStyleBackColor = true;
            this.cbBeiMehrmengenWarnen.CheckedChanged += new System.EventHandler(this.Einrichtung_Changed);
            // 
            // cbAutoAuslagernBeiBde
            // 
            this.cbAutoAuslagernBeiBde.Location = new System.Drawing.Point(16, 62);
            this.cbAutoAuslagernBeiBde.Name = "cbAutoAuslagernBeiBde";
            this.cbAutoAuslagernBeiBde.Size = new System.Drawing.Size(790, 19);
            this.cbAutoAuslagernBeiBde.TabIndex = 18;
            this.cbAutoAuslagernBeiBde.Text = "automatische Materialentnahme bei der Betriebsdatenerfassung (BDE) eines Arbeits" +
    "ganges";
            this.toolTip.SetToolTip(this.cbAutoAuslagernBeiBde, "Wenn gesetzt, wird bei einer BDE automatisch das benötigte Material entnommen.");
            this.cbAutoAuslagernBeiBde.UseVisualStyleBackColor = true;
            this.cbAutoAuslagernBeiBde.CheckedChanged += new System.EventHandler(this.Einrichtung_Changed);
            // 
            // cbAutoEinlagern
            // 
            this.cbAutoEinlagern.Location = new System.Drawing.Point(16, 40);
            this.cbAutoEinlagern.Name = "cbAutoEinlagern";
            this.cbAutoEinlagern.Size = new System.Drawing.Size(790, 19);
            this.cbAutoEinlagern.TabIndex = 17;
            this.cbAutoEinlagern.Text = "automatisches Einlagern der Produktionsartikel bei Fertigstellung eines Fertigun" +
    "gsauftrags";
            this.toolTip.SetToolTip(this.cbAutoEinlagern, "Wenn gesetzt, werden alle Endprodukte beim Fertigstellen des Fertigungsauftrages " +
        "automatisch eingelagert! ");
            this.cbAutoEinlagern.UseVisualStyleBackColor = true;
            this.cbAutoEinlagern.CheckedChanged += new System.EventHandler(this.Einrichtung_Changed);
            // 
            // cbAutoEinlagernBDE
            // 
            this.cbAutoEinlagernBDE.Location = new System.Drawing.Point(16, 18);
            this.cbAutoEinlagernBDE.Name = "cbAutoEinlagernBDE";
            this.cbAutoEinlagernBDE.Size = new System.Drawing.Size(790, 19);
            this.cbAutoEinlagernBDE.TabIndex = 16;
            this.cbAutoEinlagernBDE.Text = "automatisches Einlagern der Produktionsartikel bei der Betriebsdatenerfassung de" +
    "s letzten Arbeitsganges";
            this.toolTip.SetToolTip(this.cbAutoEinlagernBDE, "Wenn gesetzt, werden die durch die BDE zurückgemeldeten Mengen sofort automatisc" +
        "h eingelagert.");
            this.cbAutoEinlagernBDE.UseVisualStyleBackColor = true;
            this.cbAutoEinlagernBDE.CheckedChanged += new System.EventHandler(this.Einrichtung_Changed);
            // 
            // laFertigstellen
            // 
            this.laFertigstellen.Location = new System.Drawing.Point(19, 199);
            this.laFertigstellen.Name = "laFertigstellen";
            this.laFertigstellen.Size = new System.Drawing.Size(377, 18);
            this.laFertigstellen.TabIndex = 14;
            this.laFertigstellen.Text = "Fertigungsauftrag automatisch fertigstellen beim Erreichen:";
            // 
            // cbAutoZeitMeldung
            // 
            this.cbAutoZeitMeldung.Location = new System.Drawing.Point(16, 84);
            this.cbAutoZeitMeldung.Name = "cbAutoZeitMeldung";
            this.cbAutoZeitMeldung.Size = new System.Drawing.Size(790, 19);
            this.cbAutoZeitMeldung.TabIndex = 13;
            this.cbAutoZeitMeldung.Text = "automatische Zeitmeldung ";
            this.toolTip.SetToolTip(this.cbAutoZeitMeldung, "Wenn gesetzt, wird beim Rückmelden von Stückzahlen die entsprechende Ist-Zeit gem" +
        "eldet");
            this.cbAutoZeitMeldung.UseVisualStyleBackColor = true;
            // 
            // cbRestriktiveBDE
            // 
            this.cbRestriktiveBDE.Location = new System.Drawing.Point(16, 175);
            this.cbRestriktiveBDE.Name = "cbRestriktiveBDE";
            this.cbRestriktiveBDE.Size = new System.Drawing.Size(790, 19);
            this.cbRestriktiveBDE.TabIndex = 11;
            this.cbRestriktiveBDE.Text = "Restriktive Betriebsdatenerfassung";
            this.cbRestriktiveBDE.UseVisualStyleBackColor = true;
            this.cbRestriktiveBDE.CheckedChanged += new System.EventHandler(this.cbRestriktiveBDE_CheckedChanged);
            // 
            // gbInventurwert
            // 
            this.gbInventurwert.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbInventurwert.Controls.Add(this.rbInventur3);
            this.gbInventurwert.Controls.Add(this.rbInventur2);
            this.gbInventurwert.Controls.Add(this.rbInventur1);
            this.gbInventurwert.Location = new System.Drawing.Point(12, 450);
            this.gbInventurwert.Name = "gbInventurwert";
            this.gbInventurwert.Size = new System.Drawing.Size(948, 100);
            this.gbInventurwert.TabIndex = 10;
            this.gbInventurwert.TabStop = false;
            this.gbInventurwert.Text = "Inventurwert festlegen aus";
            // 
            // rbInventur3
            // 
            this.rbInventur3.AutoSize = true;
            this.rbInventur3.Location = new System.Drawing.Point(10, 77);
            this.rbInventur3.Name = "rbInventur3";
            this.rbInventur3.Size = new System.Drawing.Size(509, 19);
            this.rbInventur3.TabIndex = 33;
            this.rbInventur3.Text = "manueller Auswahl (Fertigmeldung über Terminal/Kardex verwendet Vorkalkulationswe" +
    "rt)";
            this.toolTip.SetToolTip(this.rbInventur3, "manuelle Eingabe möglich");
            this.rbInventur3.UseVisualStyleBackColor = true;
            // 
            // rbInventur2
            // 
            this.rbInventur2.Location = new System.Drawing.Point(10, 53);
            this.rbInventur2.Name = "rbInventur2";
            this.rbInventur2.Size = new System.Drawing.Size(787, 19);
            this.rbInventur2.TabIndex = 23;
            this.rbInventur2.Text = "Nachkalkulation des Fertigungsauftrages (Fertigmeldung über Terminal/Kardex verw" +
    "endet Vorkalkulationswert)";
            this.toolTip.SetToolTip(this.rbInventur2, "erzeugt bei Einlagerung eine automatische Nachkalkulation");
            this.rbInventur2.UseVisualStyleBackColor = true;
            // 
            // rbInventur1
            // 
            this.rbInventur1.Checked = true;
            this.rbInventur1.Location = new System.Drawing.Point(10, 29);
            this.rbInventur1.Name = "rbInventur1";
            this.rbInventur1.Size = new System.Drawing.Size(787, 19);
            this.rbInventur1.TabIndex = 20;
            this.rbInventur1.TabStop = true;
            this.rbInventur1.Text = "Vorkalkulation des Fertigungsauftrages";
            this.toolTip.SetToolTip(this.rbInventur1, "entnimmt den Wert aus der Vorkalkulation");
            this.rbInventur1.UseVisualStyleBackColor = true;
            // 
            // gbDisposition
            // 
            this.gbDisposition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDisposition.Controls.Add(this.rbDispoManual);
            this.gbDisposition.Controls.Add(this.rbDispoAuto);
            this.gbDisposition.Controls.Add(this.rbDispoQuery);
            this.gbDisposition.Location = new System.Drawing.Point(12, 339);
            this.gbDisposition.Name = "gbDisposition";
            this.gbDisposition.Size = new System.Drawing.Size(948, 105);
            this.gbDisposition.TabIndex = 9;
            this.gbDisposition.TabStop = false;
            this.gbDisposition.Text = "Dispositionsstrategie";
            // 
            // rbDispoManual
            // 
            this.rbDispoManual.Location = new System.Drawing.Point(10, 77);
            this.rbDispoManual.Name = "rbDispoManual";
            this.rbDispoManual.Size = new System.Drawing.Size(777, 19);
            this.rbDispoManual.TabIndex = 33;
            this.rbDispoManual.Text = "immer manuell";
            this.rbDispoManual.UseVisualStyleBackColor = true;
            this.rbDispoManual.CheckedChanged += new System.EventHandler(this.rbDispo_CheckedChanged);
            // 
            // rbDispoAuto
            // 
            this.rbDispoAuto.Location = new System.Drawing.Point(10, 53);
            this.rbDispoAuto.Name = "rbDispoAuto";
            this.rbDispoAuto.Size = new System.Drawing.Size(800, 19);
            this.rbDispoAuto.TabIndex = 23;
            this.rbDispoAuto.Text = "immer automatisch";
            this.rbDispoAuto.UseVisualStyleBackColor = true;
            this.rbDispoAuto.CheckedChanged += new System.EventHandler(this.rbDispo_CheckedChanged);
            // 
            // rbDispoQuery
            // 
            this.rbDispoQuery.Checked = true;
            this.rbDispoQuery.Location = new System.Drawing.Point(10, 29);
            this.rbDispoQuery.Name = "rbDispoQuery";
            this.rbDispoQuery.Size = new System.Drawing.Size(767, 19);
            this.rbDispoQuery.TabIndex = 20;
            this.rbDispoQuery.TabStop = true;
            this.rbDispoQuery.Text = "immer fragen";
            this.rbDispoQuery.UseVisualStyleBackColor = true;
            this.rbDispoQuery.CheckedChanged += new System.EventHandler(this.rbDispo_CheckedChanged);
            // 
            // gbReservierungsStrategie
            // 
            this.gbReservierungsStrategie.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbReservierungsStrategie.Controls.Add(this.rbFIFO);
            this.gbReservierungsStrategie.Controls.Add(this.rbFIFODate);
            this.gbReservierungsStrategie.Location = new System.Drawing.Point(12, 252);
            this.gbReservierungsStrategie.Name = "gbReservierungsStrategie";
            this.gbReservierungsStrategie.Size = new System.Drawing.Size(948, 81);
            this.gbReservierungsStrategie.TabIndex = 3;
            this.gbReservierungsStrategie.TabStop = false;
            this.gbReservierungsStrategie.Text = "Reservierungsstrategie bei der Materialdisposition";
            // 
            // rbFIFO
            // 
            this.rbFIFO.Location = new System.Drawing.Point(10, 53);
            this.rbFIFO.Name = "rbFIFO";
            this.rbFIFO.Size = new System.Drawing.Size(787, 19);
            this.rbFIFO.TabIndex = 18;
            this.rbFIFO.Text = "Materialreservierung nach Dispositionszeitpunkt (FIFO).";
            this.rbFIFO.UseVisualStyleBackColor = true;
            this.rbFIFO.CheckedChanged += new System.EventHandler(this.OnFifoChanged);
            // 
            // rbFIFODate
            // 
            this.rbFIFODate.Checked = true;
            this.rbFIFODate.Location = new System.Drawing.Point(10, 29);
            this.rbFIFODate.Name = "rbFIFODate";
            this.rbFIFODate.Size = new System.Drawing.Size(767, 19);
            this.rbFIFODate.TabIndex = 16;
            this.rbFIFODate.TabStop = true;
            this.rbFIFODate.Text = "Materialreservierung nach Wunschstartdatum des Fertigungsauftrages (FIFO).";
            this.rbFIFODate.UseVisualStyleBackColor = true;
            this.rbFIFODate.CheckedChanged += new System.EventHandler(this.OnFifoChanged);
            // 
            // tabKalkulation
            // 
            this.tabKalkulation.Controls.Add(this.groupBox16);
            this.tabKalkulation.Controls.Add(this.groupBox14);
            this.tabKalkulation.Controls.Add(this.groupBox1);
            this.tabKalkulation.Controls.Add(this.groupBox13);
            this.tabKalkulation.Controls.Add(this.groupBox12);
            this.tabKalkulation.Controls.Add(this.groupBox11);
            this.tabKalkulation.Controls.Add(this.groupBox10);
            this.tabKalkulation.Location = new System.Drawing.Point(4, 24);
            this.tabKalkulation.Name = "tabKalkulation";
            this.tabKalkulation.Size = new System.Drawing.Size(960, 557);
            this.tabKalkulation.TabIndex = 5;
            this.tabKalkulation.Text = "Kalkulation";
            // 
            // groupBox16
            // 
            this.groupBox16.Controls.Add(this.rbBGausKalkulation);
            this.groupBox16.Controls.Add(this.rbBGwieMaterial);
            this.groupBox16.Controls.Add(this.groupBox17);
            this.groupBox16.Location = new System.Drawing.Point(424, 136);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(392, 136);
            this.groupBox16.TabIndex = 66;
            this.groupBox16.TabStop = false;
            this.groupBox16.Text = "Kalkulationsstrategien Baugruppen";
            // 
            // rbBGausKalkulation
            // 
            this.rbBGausKalkulation.Location = new System.Drawing.Point(212, 20);
            this.rbBGausKalkulation.Name = "rbBGausKalkulation";
            this.rbBGausKalkulation.Size = new System.Drawing.Size(174, 19);
            this.rbBGausKalkulation.TabIndex = 68;
            this.rbBGausKalkulation.Text = "Preise aus Kalkulation";
            this.rbBGausKalkulation.UseVisualStyleBackColor = true;
            this.rbBGausKalkulation.CheckedChanged += new System.EventHandler(this.DatensatzGeändert);
            // 
            // rbBGwieMaterial
            // 
            this.rbBGwieMaterial.Location = new System.Drawing.Point(16, 20);
            this.rbBGwieMaterial.Name = "rbBGwieMaterial";
            this.rbBGwieMaterial.Size = new System.Drawing.Size(162, 19);
            this.rbBGwieMaterial.TabIndex = 67;
            this.rbBGwieMaterial.Text = "wie Material";
            this.rbBGwieMaterial.UseVisualStyleBackColor = true;
            this.rbBGwieMaterial.CheckedChanged += new System.EventHandler(this.DatensatzGeändert);
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.rbStandardBGausKalkulation);
            this.groupBox17.Controls.Add(this.rbStandardBGausStamm);
            this.groupBox17.Controls.Add(this.rbStandardBGmanuell);
            this.groupBox17.Location = new System.Drawing.Point(8, 44);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new System.Drawing.Size(378, 84);
            this.groupBox17.TabIndex = 69;
            this.groupBox17.TabStop = false;
            this.groupBox17.Text = "Standard";
            // 
            // rbStandardBGausKalkulation
            // 
            this.rbStandardBGausKalkulation.Location = new System.Drawing.Point(8, 56);
            this.rbStandardBGausKalkulation.Name = "rbStandardBGausKalkulation";
            this.rbStandardBGausKalkulation.Size = new System.Drawing.Size(266, 19);
            this.rbStandardBGausKalkulation.TabIndex = 7;
            this.rbStandardBGausKalkulation.Text = "Preise aus Kalkulation";
            this.rbStandardBGausKalkulation.UseVisualStyleBackColor = true;
            this.rbStandardBGausKalkulation.CheckedChanged += new System.EventHandler(this.DatensatzGeändert);
            // 
            // rbStandardBGausStamm
            // 
            this.rbStandardBGausStamm.Location = new System.Drawing.Point(8, 37);
            this.rbStandardBGausStamm.Name = "rbStandardBGausStamm";
            this.rbStandardBGausStamm.Size = new System.Drawing.Size(266, 19);
            this.rbStandardBGausStamm.TabIndex = 71;
            this.rbStandardBGausStamm.Text = "EKP aus Artikelstamm";
            this.rbStandardBGausStamm.UseVisualStyleBackColor = true;
            this.rbStandardBGausStamm.CheckedChanged += new System.EventHandler(this.DatensatzGeändert);
            // 
            // rbStandardBGmanuell
            // 
            this.rbStandardBGmanuell.Location = new System.Drawing.Point(8, 18);
            this.rbStandardBGmanuell.Name = "rbStandardBGmanuell";
            this.rbStandardBGmanuell.Size = new System.Drawing.Size(266, 19);
            this.rbStandardBGmanuell.TabIndex = 70;
            this.rbStandardBGmanuell.Text = "EKP manuell";
            this.rbStandardBGmanuell.UseVisualStyleBackColor = true;
            this.rbStandardBGmanuell.CheckedChanged += new System.EventHandler(this.DatensatzGeändert);
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.cobEinheit);
            this.groupBox14.Controls.Add(this.zephirLabel6);
            this.groupBox14.Location = new System.Drawing.Point(424, 275);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(392, 72);
            this.groupBox14.TabIndex = 10;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "Anzeigeformat der Durchlaufzeiten";
            // 
            // cobEinheit
            // 
            this.cobEinheit.FormattingEnabled = true;
            this.cobEinheit.Location = new System.Drawing.Point(181, 24);
            this.cobEinheit.Name = "cobEinheit";
            this.cobEinheit.SelectedID = 0;
            this.cobEinheit.Size = new System.Drawing.Size(54, 23);
            this.cobEinheit.TabIndex = 101;
            // 
            // zephirLabel6
            // 
            this.zephirLabel6.Location = new System.Drawing.Point(9, 27);
            this.zephirLabel6.Name = "zephirLabel6";
            this.zephirLabel6.Size = new System.Drawing.Size(129, 20);
            this.zephirLabel6.TabIndex = 0;
            this.zephirLabel6.Text = "Größte Zeiteinheit";
            this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbAusBezProdmenge);
            this.groupBox1.Controls.Add(this.rbAusBezGutmenge);
            this.groupBox1.Location = new System.Drawing.Point(3, 275);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(416, 72);
            this.groupBox1.TabIndex = 59;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Berechnung variabler Ausschuss";
            // 
            // rbAusBezProdmenge
            // 
            this.rbAusBezProdmenge.Location = new System.Drawing.Point(6, 45);
            this.rbAusBezProdmenge.Name = "rbAusBezProdmenge";
            this.rbAusBezProdmenge.Size = new System.Drawing.Size(401, 19);
            this.rbAusBezProdmenge.TabIndex = 61;
            this.rbAusBezProdmenge.Text = "abzügl. von Produktionsmenge";
            this.rbAusBezProdmenge.UseVisualStyleBackColor = true;
            // 
            // rbAusBezGutmenge
            // 
            this.rbAusBezGutmenge.Checked = true;
            this.rbAusBezGutmenge.Location = new System.Drawing.Point(6, 20);
            this.rbAusBezGutmenge.Name = "rbAusBezGutmenge";
            this.rbAusBezGutmenge.Size = new System.Drawing.Size(401, 19);
            this.rbAusBezGutmenge.TabIndex = 60;
            this.rbAusBezGutmenge.TabStop = true;
            this.rbAusBezGutmenge.Text = "zuzügl. zu Gutmenge";
            this.rbAusBezGutmenge.UseVisualStyleBackColor = true;
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.cobKalkschema);
            this.groupBox13.Controls.Add(this.groupBox8);
            this.groupBox13.Location = new System.Drawing.Point(424, 3);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(392, 132);
            this.groupBox13.TabIndex = 62;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "Kalkulationsstrategien Material";
            // 
            // cobKalkschema
            // 
            this.cobKalkschema.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobKalkschema.FormattingEnabled = true;
            this.cobKalkschema.Location = new System.Drawing.Point(8, 20);
            this.cobKalkschema.Name = "cobKalkschema";
            this.cobKalkschema.SelectedID = 0;
            this.cobKalkschema.Size = new System.Drawing.Size(378, 23);
            this.cobKalkschema.TabIndex = 64;
            this.cobKalkschema.SelectedIndexChanged += new System.EventHandler(this.OnKalkulationsSchemaChanged);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.rbStandardEKPStamm);
            this.groupBox8.Controls.Add(this.rbStandardEKPmanuell);
            this.groupBox8.Location = new System.Drawing.Point(8, 48);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(378, 76);
            this.groupBox8.TabIndex = 37;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Standard";
            // 
            // rbStandardEKPStamm
            // 
            this.rbStandardEKPStamm.Location = new System.Drawing.Point(8, 44);
            this.rbStandardEKPStamm.Name = "rbStandardEKPStamm";
            this.rbStandardEKPStamm.Size = new System.Drawing.Size(277, 19);
            this.rbStandardEKPStamm.TabIndex = 65;
            this.rbStandardEKPStamm.Text = "EKP aus Artikelstamm";
            this.rbStandardEKPStamm.UseVisualStyleBackColor = true;
            this.rbStandardEKPStamm.CheckedChanged += new System.EventHandler(this.DatensatzGeändert);
            // 
            // rbStandardEKPmanuell
            // 
            this.rbStandardEKPmanuell.Location = new System.Drawing.Point(8, 20);
            this.rbStandardEKPmanuell.Name = "rbStandardEKPmanuell";
            this.rbStandardEKPmanuell.Size = new System.Drawing.Size(277, 19);
            this.rbStandardEKPmanuell.TabIndex = 64;
            this.rbStandardEKPmanuell.Text = "EKP manuell";
            this.rbStandardEKPmanuell.UseVisualStyleBackColor = true;
            this.rbStandardEKPmanuell.CheckedChanged += new System.EventHandler(this.DatensatzGeändert);
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.cbMaterialKosten);
            this.groupBox12.Controls.Add(this.cbFremdleistungsKosten);
            this.groupBox12.Controls.Add(this.cbLohnKosten);
            this.groupBox12.Controls.Add(this.cbMaschinenKosten);
            this.groupBox12.Location = new System.Drawing.Point(3, 3);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(204, 132);
            this.groupBox12.TabIndex = 34;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Kalkulation berechnen für";
            // 
            // cbMaterialKosten
            // 
            this.cbMaterialKosten.Location = new System.Drawing.Point(8, 104);
            this.cbMaterialKosten.Name = "cbMaterialKosten";
            this.cbMaterialKosten.Size = new System.Drawing.Size(172, 19);
            this.cbMaterialKosten.TabIndex = 16;
            this.cbMaterialKosten.Text = "Materialkosten";
            this.cbMaterialKosten.UseVisualStyleBackColor = true;
            this.cbMaterialKosten.CheckedChanged += new System.EventHandler(this.OnMaterialKosten);
            // 
            // cbFremdleistungsKosten
            // 
            this.cbFremdleistungsKosten.Location = new System.Drawing.Point(8, 77);
            this.cbFremdleistungsKosten.Name = "cbFremdleistungsKosten";
            this.cbFremdleistungsKosten.Size = new System.Drawing.Size(184, 19);
            this.cbFremdleistungsKosten.TabIndex = 14;
            this.cbFremdleistungsKosten.Text = "Fremdleistungskosten";
            this.cbFremdleistungsKosten.UseVisualStyleBackColor = true;
            this.cbFremdleistungsKosten.CheckedChanged += new System.EventHandler(this.OnFremdleitungsKosten);
            // 
            // cbLohnKosten
            // 
            this.cbLohnKosten.Location = new System.Drawing.Point(8, 50);
            this.cbLohnKosten.Name = "cbLohnKosten";
            this.cbLohnKosten.Size = new System.Drawing.Size(185, 19);
            this.cbLohnKosten.TabIndex = 12;
            this.cbLohnKosten.Text = "Lohnkosten";
            this.cbLohnKosten.UseVisualStyleBackColor = true;
            this.cbLohnKosten.CheckedChanged += new System.EventHandler(this.OnLohnKosten);
            // 
            // cbMaschinenKosten
            // 
            this.cbMaschinenKosten.Location = new System.Drawing.Point(8, 26);
            this.cbMaschinenKosten.Name = "cbMaschinenKosten";
            this.cbMaschinenKosten.Size = new System.Drawing.Size(188, 19);
            this.cbMaschinenKosten.TabIndex = 10;
            this.cbMaschinenKosten.Text = "Maschinenkosten";
            this.cbMaschinenKosten.UseVisualStyleBackColor = true;
            this.cbMaschinenKosten.CheckedChanged += new System.EventHandler(this.OnMaschinenKosten);
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.cbPreiseAusPPS);
            this.groupBox11.Controls.Add(this.cbDurchlaufzeit);
            this.groupBox11.Controls.Add(this.zephirLabel1);
            this.groupBox11.Controls.Add(this.ucStandardStaffel);
            this.groupBox11.Controls.Add(this.cbPDFToArtikelstamm);
            this.groupBox11.Location = new System.Drawing.Point(3, 136);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(416, 135);
            this.groupBox11.TabIndex = 55;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Kalkulationseinstellungen";
            // 
            // cbPreiseAusPPS
            // 
            this.cbPreiseAusPPS.AutoSize = true;
            this.cbPreiseAusPPS.Location = new System.Drawing.Point(8, 110);
            this.cbPreiseAusPPS.Name = "cbPreiseAusPPS";
            this.cbPreiseAusPPS.Size = new System.Drawing.Size(216, 19);
            this.cbPreiseAusPPS.TabIndex = 59;
            this.cbPreiseAusPPS.Text = "Rabatte und Staffelpreise aus PPS";
            this.cbPreiseAusPPS.UseVisualStyleBackColor = true;
            this.cbPreiseAusPPS.CheckedChanged += new System.EventHandler(this.OnPreiseAusPPS);
            // 
            // cbDurchlaufzeit
            // 
            this.cbDurchlaufzeit.Location = new System.Drawing.Point(8, 85);
            this.cbDurchlaufzeit.Name = "cbDurchlaufzeit";
            this.cbDurchlaufzeit.Size = new System.Drawing.Size(392, 19);
            this.cbDurchlaufzeit.TabIndex = 58;
            this.cbDurchlaufzeit.Text = "Durchlaufzeit berechnen";
            this.cbDurchlaufzeit.UseVisualStyleBackColor = true;
            this.cbDurchlaufzeit.CheckedChanged += new System.EventHandler(this.OnDurchlaufzeit);
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(5, 30);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(169, 21);
            this.zephirLabel1.TabIndex = 2;
            this.zephirLabel1.Text = "Standard-Staffeldefinition";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucStandardStaffel
            // 
            this.ucStandardStaffel.KalkulationSchema = null;
            this.ucStandardStaffel.Location = new System.Drawing.Point(183, 30);
            this.ucStandardStaffel.Name = "ucStandardStaffel";
            this.ucStandardStaffel.Size = new System.Drawing.Size(213, 21);
            this.ucStandardStaffel.TabIndex = 56;
            this.ucStandardStaffel.AuswahlGeändert += new System.EventHandler(this.OnStaffelChanged);
            // 
            // cbPDFToArtikelstamm
            // 
            this.cbPDFToArtikelstamm.Location = new System.Drawing.Point(8, 61);
            this.cbPDFToArtikelstamm.Name = "cbPDFToArtikelstamm";
            this.cbPDFToArtikelstamm.Size = new System.Drawing.Size(399, 19);
            this.cbPDFToArtikelstamm.TabIndex = 57;
            this.cbPDFToArtikelstamm.Text = "Archivdokument automatisch zum Artikelstamm hinzufügen";
            this.cbPDFToArtikelstamm.UseVisualStyleBackColor = true;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.percentZeichen4);
            this.groupBox10.Controls.Add(this.percentZeichen3);
            this.groupBox10.Controls.Add(this.percentZeichen2);
            this.groupBox10.Controls.Add(this.percentZeichen1);
            this.groupBox10.Controls.Add(this.tbZuschlagMaterial);
            this.groupBox10.Controls.Add(this.tbZuschlagFL);
            this.groupBox10.Controls.Add(this.tbZuschlagLohn);
            this.groupBox10.Controls.Add(this.tbZuschlagMaschine);
            this.groupBox10.Controls.Add(this.label27);
            this.groupBox10.Controls.Add(this.laKaFremdLeistung);
            this.groupBox10.Controls.Add(this.label25);
            this.groupBox10.Controls.Add(this.label2);
            this.groupBox10.Location = new System.Drawing.Point(212, 5);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(207, 132);
            this.groupBox10.TabIndex = 50;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Zuschlagsfaktoren auf";
            // 
            // percentZeichen4
            // 
            this.percentZeichen4.Location = new System.Drawing.Point(185, 102);
            this.percentZeichen4.Name = "percentZeichen4";
            this.percentZeichen4.Size = new System.Drawing.Size(16, 24);
            this.percentZeichen4.TabIndex = 31;
            this.percentZeichen4.Text = "%";
            this.percentZeichen4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // percentZeichen3
            // 
            this.percentZeichen3.Location = new System.Drawing.Point(185, 75);
            this.percentZeichen3.Name = "percentZeichen3";
            this.percentZeichen3.Size = new System.Drawing.Size(16, 24);
            this.percentZeichen3.TabIndex = 30;
            this.percentZeichen3.Text = "%";
            this.percentZeichen3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // percentZeichen2
            // 
            this.percentZeichen2.Location = new System.Drawing.Point(185, 46);
            this.percentZeichen2.Name = "percentZeichen2";
            this.percentZeichen2.Size = new System.Drawing.Size(16, 24);
            this.percentZeichen2.TabIndex = 29;
            this.percentZeichen2.Text = "%";
            this.percentZeichen2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // percentZeichen1
            // 
            this.percentZeichen1.Location = new System.Drawing.Point(185, 21);
            this.percentZeichen1.Name = "percentZeichen1";
            this.percentZeichen1.Size = new System.Drawing.Size(16, 24);
            this.percentZeichen1.TabIndex = 28;
            this.percentZeichen1.Text = "%";
            this.percentZeichen1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbZuschlagMaterial
            // 
            this.tbZuschlagMaterial.Location = new System.Drawing.Point(120, 102);
            this.tbZuschlagMaterial.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.tbZuschlagMaterial.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbZuschlagMaterial.Name = "tbZuschlagMaterial";
            this.tbZuschlagMaterial.Size = new System.Drawing.Size(64, 21);
            this.tbZuschlagMaterial.TabIndex = 54;
            this.tbZuschlagMaterial.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZuschlagFL
            // 
            this.tbZuschlagFL.Location = new System.Drawing.Point(120, 75);
            this.tbZuschlagFL.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.tbZuschlagFL.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbZuschlagFL.Name = "tbZuschlagFL";
            this.tbZuschlagFL.Size = new System.Drawing.Size(64, 21);
            this.tbZuschlagFL.TabIndex = 53;
            this.tbZuschlagFL.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZuschlagLohn
            // 
            this.tbZuschlagLohn.Location = new System.Drawing.Point(120, 48);
            this.tbZuschlagLohn.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.tbZuschlagLohn.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbZuschlagLohn.Name = "tbZuschlagLohn";
            this.tbZuschlagLohn.Size = new System.Drawing.Size(64, 21);
            this.tbZuschlagLohn.TabIndex = 52;
            this.tbZuschlagLohn.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZuschlagMaschine
            // 
            this.tbZuschlagMaschine.Location = new System.Drawing.Point(120, 23);
            this.tbZuschlagMaschine.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.tbZuschlagMaschine.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbZuschlagMaschine.Name = "tbZuschlagMaschine";
            this.tbZuschlagMaschine.Size = new System.Drawing.Size(64, 21);
            this.tbZuschlagMaschine.TabIndex = 51;
            this.tbZuschlagMaschine.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(6, 96);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(97, 24);
            this.label27.TabIndex = 3;
            this.label27.Text = "Material";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laKaFremdLeistung
            // 
            this.laKaFremdLeistung.Location = new System.Drawing.Point(6, 72);
            this.laKaFremdLeistung.Name = "laKaFremdLeistung";
            this.laKaFremdLeistung.Size = new System.Drawing.Size(118, 24);
            this.laKaFremdLeistung.TabIndex = 2;
            this.laKaFremdLeistung.Text = "Fremdleistung";
            this.laKaFremdLeistung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(6, 45);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(97, 24);
            this.label25.TabIndex = 1;
            this.label25.Text = "Lohn";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 24);
            this.label2.TabIndex = 0;
            this.label2.Text = "Maschine";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPlantafel
            // 
            this.tabPlantafel.Controls.Add(this.gbTerminierung);
            this.tabPlantafel.Controls.Add(this.groupBox6);
            this.tabPlantafel.Location = new System.Drawing.Point(4, 24);
            this.tabPlantafel.Name = "tabPlantafel";
            this.tabPlantafel.Size = new System.Drawing.Size(960, 557);
            this.tabPlantafel.TabIndex = 6;
            this.tabPlantafel.Text = "Leitstand / Terminierung";
            // 
            // gbTerminierung
            // 
            this.gbTerminierung.Controls.Add(this.groupBox9);
            this.gbTerminierung.Controls.Add(this.groupBox15);
            this.gbTerminierung.Location = new System.Drawing.Point(0, 90);
            this.gbTerminierung.Name = "gbTerminierung";
            this.gbTerminierung.Size = new System.Drawing.Size(951, 389);
            this.gbTerminierung.TabIndex = 26;
            this.gbTerminierung.TabStop = false;
            this.gbTerminierung.Text = "Kapazitätsplanung";
            // 
            // groupBox9
            // 
            this.groupBox9.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox9.Controls.Add(this.rbMatTermBestätigt);
            this.groupBox9.Controls.Add(this.rbMatTermBestellungen);
            this.groupBox9.Controls.Add(this.rbMatTermVLZ);
            this.groupBox9.Controls.Add(this.rbMatTermAus);
            this.groupBox9.Location = new System.Drawing.Point(432, 16);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(511, 367);
            this.groupBox9.TabIndex = 25;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Berücksichtigung von nicht vorrätigem Material bei Terminierung";
            // 
            // rbMatTermBestätigt
            // 
            this.rbMatTermBestätigt.Location = new System.Drawing.Point(16, 96);
            this.rbMatTermBestätigt.Name = "rbMatTermBestätigt";
            this.rbMatTermBestätigt.Size = new System.Drawing.Size(489, 19);
            this.rbMatTermBestätigt.TabIndex = 72;
            this.rbMatTermBestätigt.Text = "bestätigte Bestellungen, LZ aus Kalkulation, VLZ";
            this.rbMatTermBestätigt.UseVisualStyleBackColor = true;
            this.rbMatTermBestätigt.CheckedChanged += new System.EventHandler(this.DatensatzGeändertLoading);
            // 
            // rbMatTermBestellungen
            // 
            this.rbMatTermBestellungen.Location = new System.Drawing.Point(16, 72);
            this.rbMatTermBestellungen.Name = "rbMatTermBestellungen";
            this.rbMatTermBestellungen.Size = new System.Drawing.Size(489, 19);
            this.rbMatTermBestellungen.TabIndex = 71;
            this.rbMatTermBestellungen.Text = "offene Bestellungen, LZ aus Kalkulation, VLZ";
            this.rbMatTermBestellungen.UseVisualStyleBackColor = true;
            this.rbMatTermBestellungen.CheckedChanged += new System.EventHandler(this.DatensatzGeändertLoading);
            // 
            // rbMatTermVLZ
            // 
            this.rbMatTermVLZ.Location = new System.Drawing.Point(16, 48);
            this.rbMatTermVLZ.Name = "rbMatTermVLZ";
            this.rbMatTermVLZ.Size = new System.Drawing.Size(489, 19);
            this.rbMatTermVLZ.TabIndex = 70;
            this.rbMatTermVLZ.Text = "Lieferzeiten aus Kalkulation, Vorlaufzeiten";
            this.rbMatTermVLZ.UseVisualStyleBackColor = true;
            this.rbMatTermVLZ.CheckedChanged += new System.EventHandler(this.DatensatzGeändertLoading);
            // 
            // rbMatTermAus
            // 
            this.rbMatTermAus.Checked = true;
            this.rbMatTermAus.Location = new System.Drawing.Point(16, 24);
            this.rbMatTermAus.Name = "rbMatTermAus";
            this.rbMatTermAus.Size = new System.Drawing.Size(489, 19);
            this.rbMatTermAus.TabIndex = 69;
            this.rbMatTermAus.TabStop = true;
            this.rbMatTermAus.Text = "aus";
            this.rbMatTermAus.UseVisualStyleBackColor = true;
            this.rbMatTermAus.CheckedChanged += new System.EventHandler(this.DatensatzGeändertLoading);
            // 
            // groupBox15
            // 
            this.groupBox15.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox15.Controls.Add(this.groupBox21);
            this.groupBox15.Controls.Add(this.groupBox20);
            this.groupBox15.Controls.Add(this.groupBox19);
            this.groupBox15.Location = new System.Drawing.Point(3, 16);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(423, 367);
            this.groupBox15.TabIndex = 24;
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "Terminierung";
            // 
            // groupBox21
            // 
            this.groupBox21.Controls.Add(this.ucVorlauf);
            this.groupBox21.Controls.Add(this.zephirLabel9);
            this.groupBox21.Controls.Add(this.laKwVorlauf);
            this.groupBox21.Controls.Add(this.cbKwTerminieung);
            this.groupBox21.Location = new System.Drawing.Point(5, 173);
            this.groupBox21.Name = "groupBox21";
            this.groupBox21.Size = new System.Drawing.Size(412, 74);
            this.groupBox21.TabIndex = 74;
            this.groupBox21.TabStop = false;
            // 
            // ucVorlauf
            // 
            this.ucVorlauf.Location = new System.Drawing.Point(87, 38);
            this.ucVorlauf.Name = "ucVorlauf";
            this.ucVorlauf.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ucVorlauf.Size = new System.Drawing.Size(56, 21);
            this.ucVorlauf.TabIndex = 75;
            this.ucVorlauf.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // zephirLabel9
            // 
            this.zephirLabel9.Location = new System.Drawing.Point(149, 38);
            this.zephirLabel9.Name = "zephirLabel9";
            this.zephirLabel9.Size = new System.Drawing.Size(39, 19);
            this.zephirLabel9.TabIndex = 74;
            this.zephirLabel9.Text = "KW";
            this.zephirLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laKwVorlauf
            // 
            this.laKwVorlauf.Location = new System.Drawing.Point(8, 35);
            this.laKwVorlauf.Name = "laKwVorlauf";
            this.laKwVorlauf.Size = new System.Drawing.Size(74, 24);
            this.laKwVorlauf.TabIndex = 72;
            this.laKwVorlauf.Text = "Vorlauf";
            this.laKwVorlauf.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbKwTerminieung
            // 
            this.cbKwTerminieung.Location = new System.Drawing.Point(9, 13);
            this.cbKwTerminieung.Name = "cbKwTerminieung";
            this.cbKwTerminieung.Size = new System.Drawing.Size(401, 19);
            this.cbKwTerminieung.TabIndex = 71;
            this.cbKwTerminieung.Text = "KW-Terminierung aktivieren";
            this.cbKwTerminieung.UseVisualStyleBackColor = true;
            this.cbKwTerminieung.CheckedChanged += new System.EventHandler(this.cbKwTerminieung_CheckedChanged);
            // 
            // groupBox20
            // 
            this.groupBox20.Controls.Add(this.cbGrobterminierung);
            this.groupBox20.Location = new System.Drawing.Point(5, 132);
            this.groupBox20.Name = "groupBox20";
            this.groupBox20.Size = new System.Drawing.Size(412, 38);
            this.groupBox20.TabIndex = 73;
            this.groupBox20.TabStop = false;
            // 
            // cbGrobterminierung
            // 
            this.cbGrobterminierung.Location = new System.Drawing.Point(9, 13);
            this.cbGrobterminierung.Name = "cbGrobterminierung";
            this.cbGrobterminierung.Size = new System.Drawing.Size(397, 19);
            this.cbGrobterminierung.TabIndex = 69;
            this.cbGrobterminierung.Text = "Grobterminierung aktivieren";
            this.cbGrobterminierung.UseVisualStyleBackColor = true;
            this.cbGrobterminierung.CheckedChanged += new System.EventHandler(this.cbGrobterminierung_CheckedChanged);
            // 
            // groupBox19
            // 
            this.groupBox19.Controls.Add(this.rbTermQuery);
            this.groupBox19.Controls.Add(this.rbTermAuto);
            this.groupBox19.Controls.Add(this.cbUAmitHA);
            this.groupBox19.Controls.Add(this.rbTermManual);
            this.groupBox19.Location = new System.Drawing.Point(5, 17);
            this.groupBox19.Name = "groupBox19";
            this.groupBox19.Size = new System.Drawing.Size(412, 113);
            this.groupBox19.TabIndex = 72;
            this.groupBox19.TabStop = false;
            // 
            // rbTermQuery
            // 
            this.rbTermQuery.Checked = true;
            this.rbTermQuery.Location = new System.Drawing.Point(12, 13);
            this.rbTermQuery.Name = "rbTermQuery";
            this.rbTermQuery.Size = new System.Drawing.Size(380, 19);
            this.rbTermQuery.TabIndex = 64;
            this.rbTermQuery.TabStop = true;
            this.rbTermQuery.Text = "immer fragen";
            this.rbTermQuery.UseVisualStyleBackColor = true;
            this.rbTermQuery.CheckedChanged += new System.EventHandler(this.DatensatzGeändertLoading);
            // 
            // rbTermAuto
            // 
            this.rbTermAuto.Location = new System.Drawing.Point(12, 38);
            this.rbTermAuto.Name = "rbTermAuto";
            this.rbTermAuto.Size = new System.Drawing.Size(380, 19);
            this.rbTermAuto.TabIndex = 65;
            this.rbTermAuto.Text = "immer automatisch";
            this.rbTermAuto.UseVisualStyleBackColor = true;
            this.rbTermAuto.CheckedChanged += new System.EventHandler(this.DatensatzGeändertLoading);
            // 
            // cbUAmitHA
            // 
            this.cbUAmitHA.Location = new System.Drawing.Point(12, 87);
            this.cbUAmitHA.Name = "cbUAmitHA";
            this.cbUAmitHA.Size = new System.Drawing.Size(388, 19);
            this.cbUAmitHA.TabIndex = 70;
            this.cbUAmitHA.Text = "Unteraufträge mit Hauptauftrag terminieren und einsteuern";
            this.cbUAmitHA.UseVisualStyleBackColor = true;
            this.cbUAmitHA.CheckedChanged += new System.EventHandler(this.DatensatzGeändertLoading);
            // 
            // rbTermManual
            // 
            this.rbTermManual.Location = new System.Drawing.Point(12, 63);
            this.rbTermManual.Name = "rbTermManual";
            this.rbTermManual.Size = new System.Drawing.Size(380, 19);
            this.rbTermManual.TabIndex = 66;
            this.rbTermManual.Text = "immer manuell";
            this.rbTermManual.UseVisualStyleBackColor = true;
            this.rbTermManual.CheckedChanged += new System.EventHandler(this.DatensatzGeändertLoading);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.cbLeitsatndAnzeigen);
            this.groupBox6.Controls.Add(this.buLef);
            this.groupBox6.Location = new System.Drawing.Point(0, 0);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(951, 84);
            this.groupBox6.TabIndex = 25;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Leitstand";
            // 
            // cbLeitsatndAnzeigen
            // 
            this.cbLeitsatndAnzeigen.AutoSize = true;
            this.cbLeitsatndAnzeigen.Location = new System.Drawing.Point(17, 25);
            this.cbLeitsatndAnzeigen.Name = "cbLeitsatndAnzeigen";
            this.cbLeitsatndAnzeigen.Size = new System.Drawing.Size(236, 19);
            this.cbLeitsatndAnzeigen.TabIndex = 65;
            this.cbLeitsatndAnzeigen.Text = "Leitstand nach Terminierung anzeigen";
            this.cbLeitsatndAnzeigen.UseVisualStyleBackColor = true;
            // 
            // buLef
            // 
            this.buLef.Location = new System.Drawing.Point(17, 50);
            this.buLef.Name = "buLef";
            this.buLef.Size = new System.Drawing.Size(312, 27);
            this.buLef.TabIndex = 64;
            this.buLef.Text = "Einstellungen \'Fertigungsleitstand\'";
            this.buLef.UseVisualStyleBackColor = true;
            this.buLef.Click += new System.EventHandler(this.buLef_Click);
            // 
            // tabDruckOptionen
            // 
            this.tabDruckOptionen.Controls.Add(this.ztcOptionen);
            this.tabDruckOptionen.Location = new System.Drawing.Point(4, 24);
            this.tabDruckOptionen.Name = "tabDruckOptionen";
            this.tabDruckOptionen.Size = new System.Drawing.Size(960, 557);
            this.tabDruckOptionen.TabIndex = 4;
            this.tabDruckOptionen.Text = "Druckoptionen";
            // 
            // ztcOptionen
            // 
            this.ztcOptionen.ControlGuid = new System.Guid("a89c54fb-2343-4052-b43d-b4960a316556");
            this.ztcOptionen.Controls.Add(this.tabTechnologie);
            this.ztcOptionen.Controls.Add(this.tabFertigungsauftrag);
            this.ztcOptionen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ztcOptionen.ImageList = this.imageList1;
            this.ztcOptionen.Location = new System.Drawing.Point(0, 0);
            this.ztcOptionen.Name = "ztcOptionen";
            this.ztcOptionen.SelectedIndex = 0;
            this.ztcOptionen.Size = new System.Drawing.Size(960, 557);
            this.ztcOptionen.TabIndex = 0;
            // 
            // tabTechnologie
            // 
            this.tabTechnologie.Controls.Add(this.techPrintCheckBox1);
            this.tabTechnologie.ImageIndex = 0;
            this.tabTechnologie.Location = new System.Drawing.Point(4, 24);
            this.tabTechnologie.Name = "tabTechnologie";
            this.tabTechnologie.Padding = new System.Windows.Forms.Padding(3);
            this.tabTechnologie.Size = new System.Drawing.Size(952, 529);
            this.tabTechnologie.TabIndex = 0;
            this.tabTechnologie.Text = "Technologie";
            // 
            // techPrintCheckBox1
            // 
            this.techPrintCheckBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.techPrintCheckBox1.Location = new System.Drawing.Point(3, 3);
            this.techPrintCheckBox1.Name = "techPrintCheckBox1";
            this.techPrintCheckBox1.Size = new System.Drawing.Size(946, 523);
            this.techPrintCheckBox1.TabIndex = 5;
            // 
            // tabFertigungsauftrag
            // 
            this.tabFertigungsauftrag.Controls.Add(this.groupBox18);
            this.tabFertigungsauftrag.Controls.Add(this.gbFAD);
            this.tabFertigungsauftrag.ImageIndex = 0;
            this.tabFertigungsauftrag.Location = new System.Drawing.Point(4, 23);
            this.tabFertigungsauftrag.Name = "tabFertigungsauftrag";
            this.tabFertigungsauftrag.Size = new System.Drawing.Size(952, 530);
            this.tabFertigungsauftrag.TabIndex = 1;
            this.tabFertigungsauftrag.Text = "Fertigungsauftrag";
            // 
            // groupBox18
            // 
            this.groupBox18.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox18.Controls.Add(this.ucFADruckOption1);
            this.groupBox18.Location = new System.Drawing.Point(0, 4);
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.Size = new System.Drawing.Size(948, 140);
            this.groupBox18.TabIndex = 1;
            this.groupBox18.TabStop = false;
            this.groupBox18.Text = "Fertigungsauftrag";
            // 
            // ucFADruckOption1
            // 
            this.ucFADruckOption1.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.ucFADruckOption1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucFADruckOption1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucFADruckOption1.Location = new System.Drawing.Point(8, 12);
            this.ucFADruckOption1.Name = "ucFADruckOption1";
            this.ucFADruckOption1.Size = new System.Drawing.Size(934, 124);
            this.ucFADruckOption1.TabIndex = 0;
            // 
            // gbFAD
            // 
            this.gbFAD.Controls.Add(this.rbFADfa);
            this.gbFAD.Controls.Add(this.rbFADpds);
            this.gbFAD.Controls.Add(this.rbFADlohn);
            this.gbFAD.Controls.Add(this.rbFADml);
            this.gbFAD.Controls.Add(this.rbFADletztes);
            this.gbFAD.Location = new System.Drawing.Point(0, 148);
            this.gbFAD.Name = "gbFAD";
            this.gbFAD.Size = new System.Drawing.Size(516, 153);
            this.gbFAD.TabIndex = 2;
            this.gbFAD.TabStop = false;
            this.gbFAD.Text = "Vorauswahl Schnelldruck";
            // 
            // rbFADfa
            // 
            this.rbFADfa.AutoSize = true;
            this.rbFADfa.Location = new System.Drawing.Point(8, 123);
            this.rbFADfa.Name = "rbFADfa";
            this.rbFADfa.Size = new System.Drawing.Size(303, 19);
            this.rbFADfa.TabIndex = 210;
            this.rbFADfa.Text = "Fertigungsauftrag (mit AG-Übersicht, BDE-Historie)";
            this.rbFADfa.UseVisualStyleBackColor = true;
            this.rbFADfa.CheckedChanged += new System.EventHandler(this.DatensatzGeändert);
            // 
            // rbFADpds
            // 
            this.rbFADpds.AutoSize = true;
            this.rbFADpds.Location = new System.Drawing.Point(8, 97);
            this.rbFADpds.Name = "rbFADpds";
            this.rbFADpds.Size = new System.Drawing.Size(179, 19);
            this.rbFADpds.TabIndex = 209;
            this.rbFADpds.Text = "Produktionsdurchlaufschein";
            this.rbFADpds.UseVisualStyleBackColor = true;
            this.rbFADpds.CheckedChanged += new System.EventHandler(this.DatensatzGeändert);
            // 
            // rbFADlohn
            // 
            this.rbFADlohn.AutoSize = true;
            this.rbFADlohn.Location = new System.Drawing.Point(8, 73);
            this.rbFADlohn.Name = "rbFADlohn";
            this.rbFADlohn.Size = new System.Drawing.Size(90, 19);
            this.rbFADlohn.TabIndex = 208;
            this.rbFADlohn.Text = "Lohnschein";
            this.rbFADlohn.UseVisualStyleBackColor = true;
            this.rbFADlohn.CheckedChanged += new System.EventHandler(this.DatensatzGeändert);
            // 
            // rbFADml
            // 
            this.rbFADml.AutoSize = true;
            this.rbFADml.Location = new System.Drawing.Point(8, 48);
            this.rbFADml.Name = "rbFADml";
            this.rbFADml.Size = new System.Drawing.Size(91, 19);
            this.rbFADml.TabIndex = 207;
            this.rbFADml.Text = "Materialliste";
            this.rbFADml.UseVisualStyleBackColor = true;
            this.rbFADml.CheckedChanged += new System.EventHandler(this.DatensatzGeändert);
            // 
            // rbFADletztes
            // 
            this.rbFADletztes.AutoSize = true;
            this.rbFADletztes.Checked = true;
            this.rbFADletztes.Location = new System.Drawing.Point(8, 23);
            this.rbFADletztes.Name = "rbFADletztes";
            this.rbFADletztes.Size = new System.Drawing.Size(205, 19);
            this.rbFADletztes.TabIndex = 206;
            this.rbFADletztes.TabStop = true;
            this.rbFADletztes.Text = "letztes Druckformular auswählen";
            this.rbFADletztes.UseVisualStyleBackColor = true;
            this.rbFADletztes.CheckedChanged += new System.EventHandler(this.DatensatzGeändert);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            // 
            // tabFarben
            // 
            this.tabFarben.Controls.Add(this.groupBox2);
            this.tabFarben.Location = new System.Drawing.Point(4, 24);
            this.tabFarben.Name = "tabFarben";
            this.tabFarben.Size = new System.Drawing.Size(960, 557);
            this.tabFarben.TabIndex = 1;
            this.tabFarben.Text = "Farben";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lbEntnommenesMaterial);
            this.groupBox2.Controls.Add(this.zephirLabel5);
            this.groupBox2.Controls.Add(this.lbArbeitsgangFarbe);
            this.groupBox2.Controls.Add(this.zephirLabel4);
            this.groupBox2.Controls.Add(this.lbTechnologieFarbe);
            this.groupBox2.Controls.Add(this.zephirLabel3);
            this.groupBox2.Controls.Add(this.lbBaugruppenFarbe);
            this.groupBox2.Controls.Add(this.lbRessourcenFarbe);
            this.groupBox2.Controls.Add(this.lbMaterialFarbe);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(379, 223);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Farbgebung des Technologiebaumes";
            // 
            // lbEntnommenesMaterial
            // 
            this.lbEntnommenesMaterial.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbEntnommenesMaterial.Location = new System.Drawing.Point(321, 189);
            this.lbEntnommenesMaterial.Name = "lbEntnommenesMaterial";
            this.lbEntnommenesMaterial.Protected = false;
            this.lbEntnommenesMaterial.ProtectedSperre = false;
            this.lbEntnommenesMaterial.Size = new System.Drawing.Size(50, 25);
            this.lbEntnommenesMaterial.TabIndex = 24;
            this.lbEntnommenesMaterial.Text = "Text";
            this.lbEntnommenesMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbEntnommenesMaterial.ContentChanged += new System.EventHandler(this.ColorLabel_ContentChanged);
            // 
            // zephirLabel5
            // 
            this.zephirLabel5.Location = new System.Drawing.Point(8, 189);
            this.zephirLabel5.Name = "zephirLabel5";
            this.zephirLabel5.Size = new System.Drawing.Size(295, 24);
            this.zephirLabel5.TabIndex = 22;
            this.zephirLabel5.Text = "Farbe entnommenes Material";
            this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbArbeitsgangFarbe
            // 
            this.lbArbeitsgangFarbe.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbArbeitsgangFarbe.Location = new System.Drawing.Point(321, 155);
            this.lbArbeitsgangFarbe.Name = "lbArbeitsgangFarbe";
            this.lbArbeitsgangFarbe.Protected = false;
            this.lbArbeitsgangFarbe.ProtectedSperre = false;
            this.lbArbeitsgangFarbe.Size = new System.Drawing.Size(50, 25);
            this.lbArbeitsgangFarbe.TabIndex = 21;
            this.lbArbeitsgangFarbe.Text = "Text";
            this.lbArbeitsgangFarbe.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbArbeitsgangFarbe.ContentChanged += new System.EventHandler(this.ColorLabel_ContentChanged);
            // 
            // zephirLabel4
            // 
            this.zephirLabel4.Location = new System.Drawing.Point(8, 155);
            this.zephirLabel4.Name = "zephirLabel4";
            this.zephirLabel4.Size = new System.Drawing.Size(295, 24);
            this.zephirLabel4.TabIndex = 19;
            this.zephirLabel4.Text = "Farbe Arbeitsgang in Listenansicht";
            this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbTechnologieFarbe
            // 
            this.lbTechnologieFarbe.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbTechnologieFarbe.Location = new System.Drawing.Point(321, 122);
            this.lbTechnologieFarbe.Name = "lbTechnologieFarbe";
            this.lbTechnologieFarbe.Protected = false;
            this.lbTechnologieFarbe.ProtectedSperre = false;
            this.lbTechnologieFarbe.Size = new System.Drawing.Size(50, 25);
            this.lbTechnologieFarbe.TabIndex = 18;
            this.lbTechnologieFarbe.Text = "Text";
            this.lbTechnologieFarbe.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbTechnologieFarbe.ContentChanged += new System.EventHandler(this.ColorLabel_ContentChanged);
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.Location = new System.Drawing.Point(8, 122);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(295, 24);
            this.zephirLabel3.TabIndex = 16;
            this.zephirLabel3.Text = "Farbe Technologie in Listenansicht";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbBaugruppenFarbe
            // 
            this.lbBaugruppenFarbe.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbBaugruppenFarbe.Location = new System.Drawing.Point(321, 55);
            this.lbBaugruppenFarbe.Name = "lbBaugruppenFarbe";
            this.lbBaugruppenFarbe.Protected = false;
            this.lbBaugruppenFarbe.ProtectedSperre = false;
            this.lbBaugruppenFarbe.Size = new System.Drawing.Size(50, 25);
            this.lbBaugruppenFarbe.TabIndex = 15;
            this.lbBaugruppenFarbe.Text = "Text";
            this.lbBaugruppenFarbe.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbBaugruppenFarbe.ContentChanged += new System.EventHandler(this.ColorLabel_ContentChanged);
            // 
            // lbRessourcenFarbe
            // 
            this.lbRessourcenFarbe.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbRessourcenFarbe.Location = new System.Drawing.Point(321, 88);
            this.lbRessourcenFarbe.Name = "lbRessourcenFarbe";
            this.lbRessourcenFarbe.Protected = false;
            this.lbRessourcenFarbe.ProtectedSperre = false;
            this.lbRessourcenFarbe.Size = new System.Drawing.Size(50, 25);
            this.lbRessourcenFarbe.TabIndex = 14;
            this.lbRessourcenFarbe.Text = "Text";
            this.lbRessourcenFarbe.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbRessourcenFarbe.ContentChanged += new System.EventHandler(this.ColorLabel_ContentChanged);
            // 
            // lbMaterialFarbe
            // 
            this.lbMaterialFarbe.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbMaterialFarbe.Location = new System.Drawing.Point(321, 24);
            this.lbMaterialFarbe.Name = "lbMaterialFarbe";
            this.lbMaterialFarbe.Protected = false;
            this.lbMaterialFarbe.ProtectedSperre = false;
            this.lbMaterialFarbe.Size = new System.Drawing.Size(50, 25);
            this.lbMaterialFarbe.TabIndex = 13;
            this.lbMaterialFarbe.Text = "Text";
            this.lbMaterialFarbe.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbMaterialFarbe.ContentChanged += new System.EventHandler(this.ColorLabel_ContentChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 88);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(295, 24);
            this.label6.TabIndex = 6;
            this.label6.Text = "Farbe Ressourcen in Listenansicht";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(295, 24);
            this.label5.TabIndex = 4;
            this.label5.Text = "Farbe Baugruppen in Listenansicht";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(295, 24);
            this.label4.TabIndex = 2;
            this.label4.Text = "Farbe Material in Listenansicht";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PPSEinrichtungForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(968, 630);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PPSEinrichtungForm";
            this.Text = "Einrichtung Produktion";
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.tabControl1.ResumeLayout(false);
            this.tbFertigung.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.gbFertigstellen.ResumeLayout(false);
            this.gbFL.ResumeLayout(false);
            this.gpBedarf.ResumeLayout(false);
            this.gpTechnologie.ResumeLayout(false);
            this.gbFertigungsaufträge.ResumeLayout(false);
            this.gbFertigungsangebote.ResumeLayout(false);
            this.gbProduktionsliste.ResumeLayout(false);
            this.gbProduktionsliste.PerformLayout();
            this.ucProduktionslistenAnzeigeStart.EndInit();
            this.tabLager.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.gbInventurwert.ResumeLayout(false);
            this.gbInventurwert.PerformLayout();
            this.gbDisposition.ResumeLayout(false);
            this.gbReservierungsStrategie.ResumeLayout(false);
            this.tabKalkulation.ResumeLayout(false);
            this.groupBox16.ResumeLayout(false);
            this.groupBox17.ResumeLayout(false);
            this.groupBox14.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox13.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox12.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.tabPlantafel.ResumeLayout(false);
            this.gbTerminierung.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox15.ResumeLayout(false);
            this.groupBox21.ResumeLayout(false);
            this.ucVorlauf.EndInit();
            this.groupBox20.ResumeLayout(false);
            this.groupBox19.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.tabDruckOptionen.ResumeLayout(false);
            this.ztcOptionen.ResumeLayout(false);
            this.tabTechnologie.ResumeLayout(false);
            this.tabFertigungsauftrag.ResumeLayout(false);
            this.groupBox18.ResumeLayout(false);
            this.gbFAD.ResumeLayout(false);
            this.gbFAD.PerformLayout();
            this.tabFarben.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
