using System;
using System.Windows.Forms;

namespace WaWi.Artikel.Lieferantenkatalog
{
	public partial class Import : System.Windows.Forms.Form
	{
		#region Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Import));
			this.tvDaten = new System.Windows.Forms.TreeView();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.Version = new WindowsControlLibrary.FenvitoLabel();
			this.label28 = new WindowsControlLibrary.FenvitoLabel();
			this.rtInfo = new WindowsControlLibrary.BaseControls.FenvitoRichTextBox();
			this.tbWährung = new WindowsControlLibrary.FenvitoTextBox();
			this.tbAnzahl = new WindowsControlLibrary.FenvitoTextBox();
			this.tbDatum = new WindowsControlLibrary.FenvitoTextBox();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lHertsteller = new WindowsControlLibrary.FenvitoLabel();
			this.ucHersteller = new WaWi.Geschäftspartner.LieferantenPicker();
			this.tbHerstellernummer = new WindowsControlLibrary.FenvitoTextBox();
			this.lHerstellernummer = new WindowsControlLibrary.FenvitoLabel();
			this.cbArtikelSelektiert = new System.Windows.Forms.CheckBox();
			this.tbKürzelReferenzNr = new WindowsControlLibrary.FenvitoTextBox();
			this.tbReferenznummer = new WindowsControlLibrary.FenvitoTextBox();
			this.tbEANnummer = new WindowsControlLibrary.FenvitoTextBox();
			this.tbAlternativeArtikelnummer = new WindowsControlLibrary.FenvitoTextBox();
			this.rtLangtext = new WindowsControlLibrary.BaseControls.FenvitoRichTextBox();
			this.tbKurztext2 = new WindowsControlLibrary.FenvitoTextBox();
			this.tbKurztext1 = new WindowsControlLibrary.FenvitoTextBox();
			this.tbMatchcode = new WindowsControlLibrary.FenvitoTextBox();
			this.tbArtikelnummer = new WindowsControlLibrary.FenvitoTextBox();
			this.label27 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.tbRabattFaktor = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbPreisNachRabatt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.laEinheit = new WindowsControlLibrary.FenvitoLabel();
			this.tbPro = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.tbPreiskennzeichen = new WindowsControlLibrary.FenvitoTextBox();
			this.tbKostenart = new WindowsControlLibrary.FenvitoTextBox();
			this.tbVerpackungsmenge = new WindowsControlLibrary.FenvitoTextBox();
			this.tbPreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label29 = new WindowsControlLibrary.FenvitoLabel();
			this.label18 = new WindowsControlLibrary.FenvitoLabel();
			this.label19 = new WindowsControlLibrary.FenvitoLabel();
			this.label20 = new WindowsControlLibrary.FenvitoLabel();
			this.label23 = new WindowsControlLibrary.FenvitoLabel();
			this.label22 = new WindowsControlLibrary.FenvitoLabel();
			this.label24 = new WindowsControlLibrary.FenvitoLabel();
			this.tbKatalogSeite = new WindowsControlLibrary.FenvitoTextBox();
			this.label16 = new WindowsControlLibrary.FenvitoLabel();
			this.tbRabattInfo = new WindowsControlLibrary.FenvitoTextBox();
			this.label21 = new WindowsControlLibrary.FenvitoLabel();
			this.label15 = new WindowsControlLibrary.FenvitoLabel();
			this.label12 = new WindowsControlLibrary.FenvitoLabel();
			this.label11 = new WindowsControlLibrary.FenvitoLabel();
			this.label10 = new WindowsControlLibrary.FenvitoLabel();
			this.label9 = new WindowsControlLibrary.FenvitoLabel();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.rtFehler = new WindowsControlLibrary.BaseControls.FenvitoRichTextBox();
			this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
			this.tpInfo = new System.Windows.Forms.TabPage();
			this.gbPreis = new System.Windows.Forms.GroupBox();
			this.cbPreis = new System.Windows.Forms.CheckBox();
			this.tbVKP = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbartikelnummerpreis = new WindowsControlLibrary.FenvitoTextBox();
			this.l2Artikelnummer = new WindowsControlLibrary.FenvitoLabel();
			this.lVerkaufspreis = new WindowsControlLibrary.FenvitoLabel();
			this.tbEKP = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.lEinkaufspreis = new WindowsControlLibrary.FenvitoLabel();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.groupBox12 = new System.Windows.Forms.GroupBox();
			this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
			this.tbPaketgröße = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.rbBasisLieferantenartikel = new WindowsControlLibrary.FenvitoRadioButton();
			this.rbLieferantenartikel = new WindowsControlLibrary.FenvitoRadioButton();
			this.rbBasisartikel = new WindowsControlLibrary.FenvitoRadioButton();
			this.groupBox10 = new System.Windows.Forms.GroupBox();
			this.buÜbernehmen2 = new System.Windows.Forms.Button();
			this.tbWarengruppen = new WindowsControlLibrary.FenvitoTextBox();
			this.buWarengruppenLaden = new System.Windows.Forms.Button();
			this.lvKategorien = new WindowsControlLibrary.FenvitoListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.ucEinheit = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenPicker2();
			this.buÜbernehmen = new System.Windows.Forms.Button();
			this.lvEinheiten = new WindowsControlLibrary.FenvitoListView();
			this.chImFile = new System.Windows.Forms.ColumnHeader();
			this.chGeändert = new System.Windows.Forms.ColumnHeader();
			this.groupBox9 = new System.Windows.Forms.GroupBox();
			this.cbNeuHerstellernummer = new System.Windows.Forms.CheckBox();
			this.cbNeuBarcode = new System.Windows.Forms.CheckBox();
			this.cbNeuMatchcode = new System.Windows.Forms.CheckBox();
			this.cbNeuBeschreibung = new System.Windows.Forms.CheckBox();
			this.cbNeuBezeichnung2 = new System.Windows.Forms.CheckBox();
			this.cbNeuBezeichnung1 = new System.Windows.Forms.CheckBox();
			this.cbNeuEinheit = new System.Windows.Forms.CheckBox();
			this.cbNeuNettopreis = new System.Windows.Forms.CheckBox();
			this.cbNeuBruttopreis = new System.Windows.Forms.CheckBox();
			this.grpUpdate = new System.Windows.Forms.GroupBox();
			this.cbUpdateHerstellernummer = new System.Windows.Forms.CheckBox();
			this.cbUpdateBeschreibung = new System.Windows.Forms.CheckBox();
			this.cbUpdateBarcode = new System.Windows.Forms.CheckBox();
			this.cbUpdateMatchcode = new System.Windows.Forms.CheckBox();
			this.cbUpdateBezeichnung2 = new System.Windows.Forms.CheckBox();
			this.cbUpdateBezeichnung1 = new System.Windows.Forms.CheckBox();
			this.cbUpdateEinheit = new System.Windows.Forms.CheckBox();
			this.cbUpdateBruttopreis = new System.Windows.Forms.CheckBox();
			this.cbUpdateNettopreis = new System.Windows.Forms.CheckBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.aktuell = new WindowsControlLibrary.FenvitoLabel();
			this.label13 = new WindowsControlLibrary.FenvitoLabel();
			this.cobWährung = new WindowsControlLibrary.FenvitoComboBox();
			this.tbUmrechnungsfaktor = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.cbPreisUmrechnen = new System.Windows.Forms.CheckBox();
			this.Umrechnungsfaktor = new WindowsControlLibrary.FenvitoLabel();
			this.tpBenutzerdefiniert = new System.Windows.Forms.TabPage();
			this.groupBox11 = new System.Windows.Forms.GroupBox();
			this.cbSatztypen = new WindowsControlLibrary.FenvitoCheckBox();
			this.cobPreisFormat = new WindowsControlLibrary.FenvitoComboBox();
			this.cobRabattFormat = new WindowsControlLibrary.FenvitoComboBox();
			this.label30 = new WindowsControlLibrary.FenvitoLabel();
			this.cobTrennzeichen = new WindowsControlLibrary.FenvitoComboBox();
			this.label31 = new WindowsControlLibrary.FenvitoLabel();
			this.label32 = new WindowsControlLibrary.FenvitoLabel();
			this.gbSatzdefinitionError = new System.Windows.Forms.GroupBox();
			this.rtSatzdefinitionError = new WindowsControlLibrary.BaseControls.FenvitoRichTextBox();
			this.gbGespeicherteDefinitionen = new System.Windows.Forms.GroupBox();
			this.buHinzufügenDateiname = new System.Windows.Forms.Button();
			this.tbDateiname = new WindowsControlLibrary.FenvitoTextBox();
			this.lvDateinamen = new WindowsControlLibrary.FenvitoListView();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.gbKürzel = new System.Windows.Forms.GroupBox();
			this.lvKürzel = new WindowsControlLibrary.FenvitoListView();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chAlias = new System.Windows.Forms.ColumnHeader();
			this.gbVerweise = new System.Windows.Forms.GroupBox();
			this.buHinzufügenVerweise = new System.Windows.Forms.Button();
			this.tbVerweis = new WindowsControlLibrary.FenvitoTextBox();
			this.lvVerweise = new WindowsControlLibrary.FenvitoListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.gbSatztypen = new System.Windows.Forms.GroupBox();
			this.tbSatztypInfo = new WindowsControlLibrary.FenvitoTextBox();
			this.buHinzufügenSatztypen = new System.Windows.Forms.Button();
			this.tbSatztyp = new WindowsControlLibrary.FenvitoTextBox();
			this.lvSatztypen = new WindowsControlLibrary.FenvitoListView();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.gbSatzdefinitionen = new System.Windows.Forms.GroupBox();
			this.buTestSatzdefinition = new System.Windows.Forms.Button();
			this.cobSatzdefinition = new WindowsControlLibrary.FenvitoComboBox();
			this.buHinzufügenSatzdefinition = new System.Windows.Forms.Button();
			this.tbSatzdefinition = new WindowsControlLibrary.FenvitoTextBox();
			this.lvSatzdefinition = new WindowsControlLibrary.FenvitoListView();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.label26 = new WindowsControlLibrary.FenvitoLabel();
			this.buSelektionStart = new System.Windows.Forms.Button();
			this.label25 = new WindowsControlLibrary.FenvitoLabel();
			this.tbArtikelnummerBis = new WindowsControlLibrary.FenvitoTextBox();
			this.label17 = new WindowsControlLibrary.FenvitoLabel();
			this.tbArtikelnummerVon = new WindowsControlLibrary.FenvitoTextBox();
			this.label14 = new WindowsControlLibrary.FenvitoLabel();
			this.buAllesSelektieren = new System.Windows.Forms.Button();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.buNorm = new System.Windows.Forms.ToolBarButton();
			this.cmNorm = new System.Windows.Forms.ContextMenu();
			this.miDatanorm4 = new System.Windows.Forms.MenuItem();
			this.miDatanorm5 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.miAutomatischeErkennung = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.miBenutzerDef = new System.Windows.Forms.MenuItem();
			this.miBenutzerdefinierteNormNeu = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.buLaden = new System.Windows.Forms.ToolBarButton();
			this.cmLaden = new System.Windows.Forms.ContextMenu();
			this.miRabattDatei = new System.Windows.Forms.MenuItem();
			this.miArtikelDatei = new System.Windows.Forms.MenuItem();
			this.miPreisDatei = new System.Windows.Forms.MenuItem();
			this.buImport = new System.Windows.Forms.ToolBarButton();
			this.buHilfe = new System.Windows.Forms.ToolBarButton();
			this.buBeenden = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tpInfo.SuspendLayout();
			this.gbPreis.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.groupBox12.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox10.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.groupBox9.SuspendLayout();
			this.grpUpdate.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.tpBenutzerdefiniert.SuspendLayout();
			this.groupBox11.SuspendLayout();
			this.gbSatzdefinitionError.SuspendLayout();
			this.gbGespeicherteDefinitionen.SuspendLayout();
			this.gbKürzel.SuspendLayout();
			this.gbVerweise.SuspendLayout();
			this.gbSatztypen.SuspendLayout();
			this.gbSatzdefinitionen.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.SuspendLayout();
			// 
			// tvDaten
			// 
			this.tvDaten.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.tvDaten.CheckBoxes = true;
			this.tvDaten.HideSelection = false;
			this.tvDaten.Location = new System.Drawing.Point(0, 144);
			this.tvDaten.Name = "tvDaten";
			this.tvDaten.Size = new System.Drawing.Size(320, 534);
			this.tvDaten.TabIndex = 0;
			this.tvDaten.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvDaten_AfterCheck);
			this.tvDaten.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvDaten_BeforeSelect);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.Version);
			this.groupBox1.Controls.Add(this.label28);
			this.groupBox1.Controls.Add(this.rtInfo);
			this.groupBox1.Controls.Add(this.tbWährung);
			this.groupBox1.Controls.Add(this.tbAnzahl);
			this.groupBox1.Controls.Add(this.tbDatum);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(328, 192);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Datei Informationen";
			// 
			// Version
			// 
			this.Version.AutoSize = true;
			this.Version.Location = new System.Drawing.Point(138, 168);
			this.Version.Name = "Version";
			this.Version.Size = new System.Drawing.Size(24, 15);
			this.Version.TabIndex = 14;
			this.Version.Text = "4/5";
			this.Version.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label28
			// 
			this.label28.AutoSize = true;
			this.label28.Location = new System.Drawing.Point(16, 168);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(118, 15);
			this.label28.TabIndex = 13;
			this.label28.Text = "DATANORM Version:";
			this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rtInfo
			// 
			this.rtInfo.AcceptsTab = true;
			this.rtInfo.BackColor = System.Drawing.Color.Beige;
			this.rtInfo.BilderNichtMöglich = true;
			this.rtInfo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rtInfo.HideSelection = false;
			this.rtInfo.Location = new System.Drawing.Point(16, 72);
			this.rtInfo.Maxspeicherplatz = 0;
			this.rtInfo.Name = "rtInfo";
			this.rtInfo.Palette = null;
			this.rtInfo.Protected = true;
			this.rtInfo.ReadOnly = true;
			this.rtInfo.Size = new System.Drawing.Size(296, 96);
			this.rtInfo.TabIndex = 12;
			this.rtInfo.TabStop = false;
			this.rtInfo.Text = "";
			// 
			// tbWährung
			// 
			this.tbWährung.BackColor = System.Drawing.Color.Beige;
			this.tbWährung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbWährung.Location = new System.Drawing.Point(263, 32);
			this.tbWährung.Name = "tbWährung";
			this.tbWährung.Protected = true;
			this.tbWährung.ReadOnly = true;
			this.tbWährung.Size = new System.Drawing.Size(48, 21);
			this.tbWährung.TabIndex = 11;
			this.tbWährung.TabStop = false;
			// 
			// tbAnzahl
			// 
			this.tbAnzahl.BackColor = System.Drawing.Color.Beige;
			this.tbAnzahl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnzahl.Location = new System.Drawing.Point(144, 32);
			this.tbAnzahl.Name = "tbAnzahl";
			this.tbAnzahl.Protected = true;
			this.tbAnzahl.ReadOnly = true;
			this.tbAnzahl.Size = new System.Drawing.Size(78, 21);
			this.tbAnzahl.TabIndex = 10;
			this.tbAnzahl.TabStop = false;
			// 
			// tbDatum
			// 
			this.tbDatum.BackColor = System.Drawing.Color.Beige;
			this.tbDatum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDatum.Location = new System.Drawing.Point(16, 32);
			this.tbDatum.Name = "tbDatum";
			this.tbDatum.Protected = true;
			this.tbDatum.ReadOnly = true;
			this.tbDatum.Size = new System.Drawing.Size(72, 21);
			this.tbDatum.TabIndex = 9;
			this.tbDatum.TabStop = false;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(144, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(78, 15);
			this.label4.TabIndex = 7;
			this.label4.Text = "Anzahl Artikel";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(16, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(69, 15);
			this.label3.TabIndex = 6;
			this.label3.Text = "Information";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(263, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(57, 15);
			this.label2.TabIndex = 3;
			this.label2.Text = "Währung";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(44, 15);
			this.label1.TabIndex = 1;
			this.label1.Text = "Datum";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.lHertsteller);
			this.groupBox2.Controls.Add(this.ucHersteller);
			this.groupBox2.Controls.Add(this.tbHerstellernummer);
			this.groupBox2.Controls.Add(this.lHerstellernummer);
			this.groupBox2.Controls.Add(this.cbArtikelSelektiert);
			this.groupBox2.Controls.Add(this.tbKürzelReferenzNr);
			this.groupBox2.Controls.Add(this.tbReferenznummer);
			this.groupBox2.Controls.Add(this.tbEANnummer);
			this.groupBox2.Controls.Add(this.tbAlternativeArtikelnummer);
			this.groupBox2.Controls.Add(this.rtLangtext);
			this.groupBox2.Controls.Add(this.tbKurztext2);
			this.groupBox2.Controls.Add(this.tbKurztext1);
			this.groupBox2.Controls.Add(this.tbMatchcode);
			this.groupBox2.Controls.Add(this.tbArtikelnummer);
			this.groupBox2.Controls.Add(this.label27);
			this.groupBox2.Controls.Add(this.groupBox3);
			this.groupBox2.Controls.Add(this.label21);
			this.groupBox2.Controls.Add(this.label15);
			this.groupBox2.Controls.Add(this.label12);
			this.groupBox2.Controls.Add(this.label11);
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Location = new System.Drawing.Point(8, 208);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(654, 374);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Artikel Informationen";
			// 
			// lHertsteller
			// 
			this.lHertsteller.AutoSize = true;
			this.lHertsteller.Location = new System.Drawing.Point(352, 144);
			this.lHertsteller.Name = "lHertsteller";
			this.lHertsteller.Size = new System.Drawing.Size(61, 15);
			this.lHertsteller.TabIndex = 57;
			this.lHertsteller.Text = "Hersteller";
			this.lHertsteller.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucHersteller
			// 
			this.ucHersteller.InStaffelpreiseRabatte = false;
			this.ucHersteller.Location = new System.Drawing.Point(352, 162);
			this.ucHersteller.Name = "ucHersteller";
			this.ucHersteller.Protected = true;
			this.ucHersteller.Size = new System.Drawing.Size(277, 20);
			this.ucHersteller.TabIndex = 56;
			this.ucHersteller.TabStop = false;
			// 
			// tbHerstellernummer
			// 
			this.tbHerstellernummer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbHerstellernummer.BackColor = System.Drawing.Color.Beige;
			this.tbHerstellernummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbHerstellernummer.Location = new System.Drawing.Point(352, 120);
			this.tbHerstellernummer.Name = "tbHerstellernummer";
			this.tbHerstellernummer.Protected = true;
			this.tbHerstellernummer.ReadOnly = true;
			this.tbHerstellernummer.Size = new System.Drawing.Size(136, 21);
			this.tbHerstellernummer.TabIndex = 55;
			this.tbHerstellernummer.TabStop = false;
			// 
			// lHerstellernummer
			// 
			this.lHerstellernummer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lHerstellernummer.AutoSize = true;
			this.lHerstellernummer.Location = new System.Drawing.Point(352, 104);
			this.lHerstellernummer.Name = "lHerstellernummer";
			this.lHerstellernummer.Size = new System.Drawing.Size(108, 15);
			this.lHerstellernummer.TabIndex = 54;
			this.lHerstellernummer.Text = "Herstellernummer";
			this.lHerstellernummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbArtikelSelektiert
			// 
			this.cbArtikelSelektiert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cbArtikelSelektiert.Location = new System.Drawing.Point(16, 351);
			this.cbArtikelSelektiert.Name = "cbArtikelSelektiert";
			this.cbArtikelSelektiert.Size = new System.Drawing.Size(226, 19);
			this.cbArtikelSelektiert.TabIndex = 53;
			this.cbArtikelSelektiert.Text = "Artikel selektiert";
			this.cbArtikelSelektiert.CheckedChanged += new System.EventHandler(this.cbArtikelSelektiert_CheckedChanged);
			// 
			// tbKürzelReferenzNr
			// 
			this.tbKürzelReferenzNr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbKürzelReferenzNr.BackColor = System.Drawing.Color.Beige;
			this.tbKürzelReferenzNr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKürzelReferenzNr.Location = new System.Drawing.Point(502, 80);
			this.tbKürzelReferenzNr.Name = "tbKürzelReferenzNr";
			this.tbKürzelReferenzNr.Protected = true;
			this.tbKürzelReferenzNr.ReadOnly = true;
			this.tbKürzelReferenzNr.Size = new System.Drawing.Size(136, 21);
			this.tbKürzelReferenzNr.TabIndex = 50;
			this.tbKürzelReferenzNr.TabStop = false;
			// 
			// tbReferenznummer
			// 
			this.tbReferenznummer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbReferenznummer.BackColor = System.Drawing.Color.Beige;
			this.tbReferenznummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbReferenznummer.Location = new System.Drawing.Point(352, 80);
			this.tbReferenznummer.Name = "tbReferenznummer";
			this.tbReferenznummer.Protected = true;
			this.tbReferenznummer.ReadOnly = true;
			this.tbReferenznummer.Size = new System.Drawing.Size(136, 21);
			this.tbReferenznummer.TabIndex = 49;
			this.tbReferenznummer.TabStop = false;
			// 
			// tbEANnummer
			// 
			this.tbEANnummer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbEANnummer.BackColor = System.Drawing.Color.Beige;
			this.tbEANnummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEANnummer.Location = new System.Drawing.Point(502, 40);
			this.tbEANnummer.Name = "tbEANnummer";
			this.tbEANnummer.Protected = true;
			this.tbEANnummer.ReadOnly = true;
			this.tbEANnummer.Size = new System.Drawing.Size(136, 21);
			this.tbEANnummer.TabIndex = 48;
			this.tbEANnummer.TabStop = false;
			// 
			// tbAlternativeArtikelnummer
			// 
			this.tbAlternativeArtikelnummer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbAlternativeArtikelnummer.BackColor = System.Drawing.Color.Beige;
			this.tbAlternativeArtikelnummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAlternativeArtikelnummer.Location = new System.Drawing.Point(352, 38);
			this.tbAlternativeArtikelnummer.Name = "tbAlternativeArtikelnummer";
			this.tbAlternativeArtikelnummer.Protected = true;
			this.tbAlternativeArtikelnummer.ReadOnly = true;
			this.tbAlternativeArtikelnummer.Size = new System.Drawing.Size(136, 21);
			this.tbAlternativeArtikelnummer.TabIndex = 47;
			this.tbAlternativeArtikelnummer.TabStop = false;
			// 
			// rtLangtext
			// 
			this.rtLangtext.AcceptsTab = true;
			this.rtLangtext.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.rtLangtext.BackColor = System.Drawing.Color.Beige;
			this.rtLangtext.BilderNichtMöglich = true;
			this.rtLangtext.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rtLangtext.HideSelection = false;
			this.rtLangtext.IsBeschreibung = true;
			this.rtLangtext.Location = new System.Drawing.Point(16, 160);
			this.rtLangtext.Maxspeicherplatz = 0;
			this.rtLangtext.Name = "rtLangtext";
			this.rtLangtext.Palette = null;
			this.rtLangtext.Protected = true;
			this.rtLangtext.ReadOnly = true;
			this.rtLangtext.Size = new System.Drawing.Size(318, 182);
			this.rtLangtext.TabIndex = 46;
			this.rtLangtext.TabStop = false;
			this.rtLangtext.Text = "";
			// 
			// tbKurztext2
			// 
			this.tbKurztext2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbKurztext2.BackColor = System.Drawing.Color.Beige;
			this.tbKurztext2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKurztext2.Location = new System.Drawing.Point(16, 120);
			this.tbKurztext2.Name = "tbKurztext2";
			this.tbKurztext2.Protected = true;
			this.tbKurztext2.ReadOnly = true;
			this.tbKurztext2.Size = new System.Drawing.Size(318, 21);
			this.tbKurztext2.TabIndex = 45;
			this.tbKurztext2.TabStop = false;
			// 
			// tbKurztext1
			// 
			this.tbKurztext1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbKurztext1.BackColor = System.Drawing.Color.Beige;
			this.tbKurztext1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKurztext1.Location = new System.Drawing.Point(16, 80);
			this.tbKurztext1.Name = "tbKurztext1";
			this.tbKurztext1.Protected = true;
			this.tbKurztext1.ReadOnly = true;
			this.tbKurztext1.Size = new System.Drawing.Size(318, 21);
			this.tbKurztext1.TabIndex = 44;
			this.tbKurztext1.TabStop = false;
			// 
			// tbMatchcode
			// 
			this.tbMatchcode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbMatchcode.BackColor = System.Drawing.Color.Beige;
			this.tbMatchcode.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMatchcode.Location = new System.Drawing.Point(176, 40);
			this.tbMatchcode.Name = "tbMatchcode";
			this.tbMatchcode.Protected = true;
			this.tbMatchcode.ReadOnly = true;
			this.tbMatchcode.Size = new System.Drawing.Size(158, 21);
			this.tbMatchcode.TabIndex = 43;
			this.tbMatchcode.TabStop = false;
			// 
			// tbArtikelnummer
			// 
			this.tbArtikelnummer.BackColor = System.Drawing.Color.Beige;
			this.tbArtikelnummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbArtikelnummer.Location = new System.Drawing.Point(16, 40);
			this.tbArtikelnummer.Name = "tbArtikelnummer";
			this.tbArtikelnummer.Protected = true;
			this.tbArtikelnummer.ReadOnly = true;
			this.tbArtikelnummer.Size = new System.Drawing.Size(152, 21);
			this.tbArtikelnummer.TabIndex = 42;
			this.tbArtikelnummer.TabStop = false;
			// 
			// label27
			// 
			this.label27.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label27.AutoSize = true;
			this.label27.Location = new System.Drawing.Point(502, 64);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(107, 15);
			this.label27.TabIndex = 37;
			this.label27.Text = "Kürzel für Ersteller";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox3.Controls.Add(this.tbRabattFaktor);
			this.groupBox3.Controls.Add(this.tbPreisNachRabatt);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Controls.Add(this.laEinheit);
			this.groupBox3.Controls.Add(this.tbPro);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.tbPreiskennzeichen);
			this.groupBox3.Controls.Add(this.tbKostenart);
			this.groupBox3.Controls.Add(this.tbVerpackungsmenge);
			this.groupBox3.Controls.Add(this.tbPreis);
			this.groupBox3.Controls.Add(this.label29);
			this.groupBox3.Controls.Add(this.label18);
			this.groupBox3.Controls.Add(this.label19);
			this.groupBox3.Controls.Add(this.label20);
			this.groupBox3.Controls.Add(this.label23);
			this.groupBox3.Controls.Add(this.label22);
			this.groupBox3.Controls.Add(this.label24);
			this.groupBox3.Controls.Add(this.tbKatalogSeite);
			this.groupBox3.Controls.Add(this.label16);
			this.groupBox3.Controls.Add(this.tbRabattInfo);
			this.groupBox3.Location = new System.Drawing.Point(340, 187);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(308, 181);
			this.groupBox3.TabIndex = 35;
			this.groupBox3.TabStop = false;
			// 
			// tbRabattFaktor
			// 
			this.tbRabattFaktor.BackColor = System.Drawing.Color.Beige;
			this.tbRabattFaktor.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbRabattFaktor.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbRabattFaktor.Location = new System.Drawing.Point(131, 74);
			this.tbRabattFaktor.MaxValue = new decimal(new int[] {
																	1316134902,
																	2328,
																	0,
																	65536});
			this.tbRabattFaktor.MinValue = new decimal(new int[] {
																	 1316134902,
																	 2328,
																	 0,
																	 -2147418112});
			this.tbRabattFaktor.Name = "tbRabattFaktor";
			this.tbRabattFaktor.Protected = true;
			this.tbRabattFaktor.ReadOnly = true;
			this.tbRabattFaktor.Size = new System.Drawing.Size(56, 21);
			this.tbRabattFaktor.TabIndex = 59;
			this.tbRabattFaktor.TabStop = false;
			this.tbRabattFaktor.Value = new decimal(new int[] {
																  0,
																  0,
																  0,
																  131072});
			// 
			// tbPreisNachRabatt
			// 
			this.tbPreisNachRabatt.BackColor = System.Drawing.Color.Beige;
			this.tbPreisNachRabatt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbPreisNachRabatt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPreisNachRabatt.Location = new System.Drawing.Point(149, 119);
			this.tbPreisNachRabatt.MaxValue = new decimal(new int[] {
																		1316134911,
																		2328,
																		0,
																		0});
			this.tbPreisNachRabatt.MinValue = new decimal(new int[] {
																		1316134911,
																		2328,
																		0,
																		-2147483648});
			this.tbPreisNachRabatt.Name = "tbPreisNachRabatt";
			this.tbPreisNachRabatt.Protected = true;
			this.tbPreisNachRabatt.ReadOnly = true;
			this.tbPreisNachRabatt.Size = new System.Drawing.Size(88, 21);
			this.tbPreisNachRabatt.TabIndex = 58;
			this.tbPreisNachRabatt.TabStop = false;
			this.tbPreisNachRabatt.Value = new decimal(new int[] {
																	 0,
																	 0,
																	 0,
																	 131072});
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(187, 77);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(18, 15);
			this.label6.TabIndex = 57;
			this.label6.Text = "%";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laEinheit
			// 
			this.laEinheit.AutoSize = true;
			this.laEinheit.Location = new System.Drawing.Point(184, 32);
			this.laEinheit.Name = "laEinheit";
			this.laEinheit.Size = new System.Drawing.Size(37, 15);
			this.laEinheit.TabIndex = 56;
			this.laEinheit.Text = "Stück";
			this.laEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbPro
			// 
			this.tbPro.BackColor = System.Drawing.Color.Beige;
			this.tbPro.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbPro.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPro.Location = new System.Drawing.Point(131, 29);
			this.tbPro.MaxValue = new decimal(new int[] {
															1316134911,
															2328,
															0,
															0});
			this.tbPro.MinValue = new decimal(new int[] {
															1316134911,
															2328,
															0,
															-2147483648});
			this.tbPro.Name = "tbPro";
			this.tbPro.Protected = true;
			this.tbPro.ReadOnly = true;
			this.tbPro.Size = new System.Drawing.Size(48, 21);
			this.tbPro.TabIndex = 55;
			this.tbPro.TabStop = false;
			this.tbPro.Value = new decimal(new int[] {
														 0,
														 0,
														 0,
														 131072});
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(128, 13);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(25, 15);
			this.label5.TabIndex = 54;
			this.label5.Text = "pro";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbPreiskennzeichen
			// 
			this.tbPreiskennzeichen.BackColor = System.Drawing.Color.Beige;
			this.tbPreiskennzeichen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPreiskennzeichen.Location = new System.Drawing.Point(11, 119);
			this.tbPreiskennzeichen.Name = "tbPreiskennzeichen";
			this.tbPreiskennzeichen.Protected = true;
			this.tbPreiskennzeichen.ReadOnly = true;
			this.tbPreiskennzeichen.Size = new System.Drawing.Size(105, 21);
			this.tbPreiskennzeichen.TabIndex = 53;
			this.tbPreiskennzeichen.TabStop = false;
			this.tbPreiskennzeichen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// tbKostenart
			// 
			this.tbKostenart.BackColor = System.Drawing.Color.Beige;
			this.tbKostenart.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostenart.Location = new System.Drawing.Point(217, 74);
			this.tbKostenart.Name = "tbKostenart";
			this.tbKostenart.Protected = true;
			this.tbKostenart.ReadOnly = true;
			this.tbKostenart.Size = new System.Drawing.Size(48, 21);
			this.tbKostenart.TabIndex = 52;
			this.tbKostenart.TabStop = false;
			this.tbKostenart.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// tbVerpackungsmenge
			// 
			this.tbVerpackungsmenge.BackColor = System.Drawing.Color.Beige;
			this.tbVerpackungsmenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVerpackungsmenge.Location = new System.Drawing.Point(12, 74);
			this.tbVerpackungsmenge.Name = "tbVerpackungsmenge";
			this.tbVerpackungsmenge.Protected = true;
			this.tbVerpackungsmenge.ReadOnly = true;
			this.tbVerpackungsmenge.Size = new System.Drawing.Size(112, 21);
			this.tbVerpackungsmenge.TabIndex = 50;
			this.tbVerpackungsmenge.TabStop = false;
			this.tbVerpackungsmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// tbPreis
			// 
			this.tbPreis.BackColor = System.Drawing.Color.Beige;
			this.tbPreis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbPreis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPreis.Location = new System.Drawing.Point(12, 29);
			this.tbPreis.MaxValue = new decimal(new int[] {
															  1316134911,
															  2328,
															  0,
															  0});
			this.tbPreis.MinValue = new decimal(new int[] {
															  1316134911,
															  2328,
															  0,
															  -2147483648});
			this.tbPreis.Name = "tbPreis";
			this.tbPreis.Protected = true;
			this.tbPreis.ReadOnly = true;
			this.tbPreis.Size = new System.Drawing.Size(88, 21);
			this.tbPreis.TabIndex = 39;
			this.tbPreis.TabStop = false;
			this.tbPreis.Value = new decimal(new int[] {
														   0,
														   0,
														   0,
														   131072});
			// 
			// label29
			// 
			this.label29.AutoSize = true;
			this.label29.Location = new System.Drawing.Point(8, 99);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(105, 15);
			this.label29.TabIndex = 37;
			this.label29.Text = "Preiskennzeichen";
			this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(8, 13);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(79, 15);
			this.label18.TabIndex = 21;
			this.label18.Text = "Preis (Brutto)";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(126, 56);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(81, 15);
			this.label19.TabIndex = 22;
			this.label19.Text = "Rabatt-Faktor";
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(8, 56);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(117, 15);
			this.label20.TabIndex = 23;
			this.label20.Text = "Verpackungsmenge";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(147, 99);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(145, 15);
			this.label23.TabIndex = 32;
			this.label23.Text = "Preis nach Rabatt (Netto)";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label22.Location = new System.Drawing.Point(217, 56);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(60, 15);
			this.label22.TabIndex = 31;
			this.label22.Text = "Kostenart";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(159, 145);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(76, 15);
			this.label24.TabIndex = 33;
			this.label24.Text = "Katalogseite";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKatalogSeite
			// 
			this.tbKatalogSeite.BackColor = System.Drawing.Color.Beige;
			this.tbKatalogSeite.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKatalogSeite.Location = new System.Drawing.Point(159, 164);
			this.tbKatalogSeite.Name = "tbKatalogSeite";
			this.tbKatalogSeite.Protected = true;
			this.tbKatalogSeite.ReadOnly = true;
			this.tbKatalogSeite.Size = new System.Drawing.Size(112, 21);
			this.tbKatalogSeite.TabIndex = 49;
			this.tbKatalogSeite.TabStop = false;
			this.tbKatalogSeite.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(8, 145);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(67, 15);
			this.label16.TabIndex = 51;
			this.label16.Text = "Rabatt-Info";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbRabattInfo
			// 
			this.tbRabattInfo.BackColor = System.Drawing.Color.Beige;
			this.tbRabattInfo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbRabattInfo.Location = new System.Drawing.Point(12, 164);
			this.tbRabattInfo.Name = "tbRabattInfo";
			this.tbRabattInfo.Protected = true;
			this.tbRabattInfo.ReadOnly = true;
			this.tbRabattInfo.Size = new System.Drawing.Size(140, 21);
			this.tbRabattInfo.TabIndex = 52;
			this.tbRabattInfo.TabStop = false;
			// 
			// label21
			// 
			this.label21.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(502, 24);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(84, 15);
			this.label21.TabIndex = 29;
			this.label21.Text = "EAN-Nummer";
			this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label15
			// 
			this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(352, 64);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(103, 15);
			this.label15.TabIndex = 17;
			this.label15.Text = "Referenznummer";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label12
			// 
			this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(352, 24);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(111, 15);
			this.label12.TabIndex = 11;
			this.label12.Text = "alternative Artikelnr.";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(16, 144);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(53, 15);
			this.label11.TabIndex = 10;
			this.label11.Text = "Langtext";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(16, 104);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(56, 15);
			this.label10.TabIndex = 8;
			this.label10.Text = "Kurztext2";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(16, 64);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(56, 15);
			this.label9.TabIndex = 7;
			this.label9.Text = "Kurztext1";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(16, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(87, 15);
			this.label8.TabIndex = 5;
			this.label8.Text = "Artikelnummer";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(176, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(66, 15);
			this.label7.TabIndex = 3;
			this.label7.Text = "Matchcode";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox4
			// 
			this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox4.Controls.Add(this.rtFehler);
			this.groupBox4.Location = new System.Drawing.Point(344, 8);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(318, 192);
			this.groupBox4.TabIndex = 7;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Fehler Informationen";
			// 
			// rtFehler
			// 
			this.rtFehler.AcceptsTab = true;
			this.rtFehler.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.rtFehler.BackColor = System.Drawing.Color.Beige;
			this.rtFehler.BilderNichtMöglich = true;
			this.rtFehler.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rtFehler.HideSelection = false;
			this.rtFehler.Location = new System.Drawing.Point(16, 24);
			this.rtFehler.Maxspeicherplatz = 0;
			this.rtFehler.Name = "rtFehler";
			this.rtFehler.Palette = null;
			this.rtFehler.Protected = true;
			this.rtFehler.ReadOnly = true;
			this.rtFehler.Size = new System.Drawing.Size(286, 152);
			this.rtFehler.TabIndex = 13;
			this.rtFehler.TabStop = false;
			this.rtFehler.Text = "";
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.ControlGuid = new System.Guid("dbc80674-4e6f-4dfd-b478-da53615540a5");
			this.tabControl1.Controls.Add(this.tpInfo);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tpBenutzerdefiniert);
			this.tabControl1.Location = new System.Drawing.Point(328, 54);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(678, 638);
			this.tabControl1.TabIndex = 9;
			// 
			// tpInfo
			// 
			this.tpInfo.Controls.Add(this.groupBox2);
			this.tpInfo.Controls.Add(this.gbPreis);
			this.tpInfo.Controls.Add(this.groupBox1);
			this.tpInfo.Controls.Add(this.groupBox4);
			this.tpInfo.Location = new System.Drawing.Point(4, 24);
			this.tpInfo.Name = "tpInfo";
			this.tpInfo.Size = new System.Drawing.Size(670, 610);
			this.tpInfo.TabIndex = 0;
			this.tpInfo.Text = "Informationen";
			// 
			// gbPreis
			// 
			this.gbPreis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gbPreis.Controls.Add(this.cbPreis);
			this.gbPreis.Controls.Add(this.tbVKP);
			this.gbPreis.Controls.Add(this.tbartikelnummerpreis);
			this.gbPreis.Controls.Add(this.l2Artikelnummer);
			this.gbPreis.Controls.Add(this.lVerkaufspreis);
			this.gbPreis.Controls.Add(this.tbEKP);
			this.gbPreis.Controls.Add(this.lEinkaufspreis);
			this.gbPreis.Location = new System.Drawing.Point(8, 206);
			this.gbPreis.Name = "gbPreis";
			this.gbPreis.Size = new System.Drawing.Size(654, 352);
			this.gbPreis.TabIndex = 54;
			this.gbPreis.TabStop = false;
			this.gbPreis.Text = "Preis Informationen";
			this.gbPreis.Visible = false;
			// 
			// cbPreis
			// 
			this.cbPreis.Location = new System.Drawing.Point(16, 71);
			this.cbPreis.Name = "cbPreis";
			this.cbPreis.Size = new System.Drawing.Size(114, 19);
			this.cbPreis.TabIndex = 53;
			this.cbPreis.Text = "Preis selektiert";
			this.cbPreis.CheckedChanged += new System.EventHandler(this.cbPreis_CheckedChanged);
			// 
			// tbVKP
			// 
			this.tbVKP.BackColor = System.Drawing.Color.Beige;
			this.tbVKP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbVKP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVKP.Location = new System.Drawing.Point(309, 40);
			this.tbVKP.MaxValue = new decimal(new int[] {
															1316134911,
															2328,
															0,
															0});
			this.tbVKP.MinValue = new decimal(new int[] {
															1316134911,
															2328,
															0,
															-2147483648});
			this.tbVKP.Name = "tbVKP";
			this.tbVKP.Protected = true;
			this.tbVKP.ReadOnly = true;
			this.tbVKP.Size = new System.Drawing.Size(88, 21);
			this.tbVKP.TabIndex = 58;
			this.tbVKP.TabStop = false;
			this.tbVKP.Value = new decimal(new int[] {
														 0,
														 0,
														 0,
														 131072});
			// 
			// tbartikelnummerpreis
			// 
			this.tbartikelnummerpreis.BackColor = System.Drawing.Color.Beige;
			this.tbartikelnummerpreis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbartikelnummerpreis.Location = new System.Drawing.Point(16, 40);
			this.tbartikelnummerpreis.Name = "tbartikelnummerpreis";
			this.tbartikelnummerpreis.Protected = true;
			this.tbartikelnummerpreis.ReadOnly = true;
			this.tbartikelnummerpreis.Size = new System.Drawing.Size(152, 21);
			this.tbartikelnummerpreis.TabIndex = 42;
			this.tbartikelnummerpreis.TabStop = false;
			// 
			// l2Artikelnummer
			// 
			this.l2Artikelnummer.AutoSize = true;
			this.l2Artikelnummer.Location = new System.Drawing.Point(16, 24);
			this.l2Artikelnummer.Name = "l2Artikelnummer";
			this.l2Artikelnummer.Size = new System.Drawing.Size(87, 15);
			this.l2Artikelnummer.TabIndex = 5;
			this.l2Artikelnummer.Text = "Artikelnummer";
			this.l2Artikelnummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lVerkaufspreis
			// 
			this.lVerkaufspreis.AutoSize = true;
			this.lVerkaufspreis.Location = new System.Drawing.Point(309, 24);
			this.lVerkaufspreis.Name = "lVerkaufspreis";
			this.lVerkaufspreis.Size = new System.Drawing.Size(82, 15);
			this.lVerkaufspreis.TabIndex = 32;
			this.lVerkaufspreis.Text = "Verkaufspreis";
			this.lVerkaufspreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbEKP
			// 
			this.tbEKP.BackColor = System.Drawing.Color.Beige;
			this.tbEKP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbEKP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEKP.Location = new System.Drawing.Point(187, 40);
			this.tbEKP.MaxValue = new decimal(new int[] {
															1316134911,
															2328,
															0,
															0});
			this.tbEKP.MinValue = new decimal(new int[] {
															1316134911,
															2328,
															0,
															-2147483648});
			this.tbEKP.Name = "tbEKP";
			this.tbEKP.Protected = true;
			this.tbEKP.ReadOnly = true;
			this.tbEKP.Size = new System.Drawing.Size(88, 21);
			this.tbEKP.TabIndex = 39;
			this.tbEKP.TabStop = false;
			this.tbEKP.Value = new decimal(new int[] {
														 0,
														 0,
														 0,
														 131072});
			// 
			// lEinkaufspreis
			// 
			this.lEinkaufspreis.AutoSize = true;
			this.lEinkaufspreis.Location = new System.Drawing.Point(187, 24);
			this.lEinkaufspreis.Name = "lEinkaufspreis";
			this.lEinkaufspreis.Size = new System.Drawing.Size(83, 15);
			this.lEinkaufspreis.TabIndex = 21;
			this.lEinkaufspreis.Text = "Einkaufspreis";
			this.lEinkaufspreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.groupBox12);
			this.tabPage2.Controls.Add(this.groupBox6);
			this.tabPage2.Controls.Add(this.groupBox5);
			this.tabPage2.Location = new System.Drawing.Point(4, 24);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(670, 610);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Optionen";
			// 
			// groupBox12
			// 
			this.groupBox12.Controls.Add(this.fenvitoLabel1);
			this.groupBox12.Controls.Add(this.tbPaketgröße);
			this.groupBox12.Location = new System.Drawing.Point(463, 10);
			this.groupBox12.Name = "groupBox12";
			this.groupBox12.Size = new System.Drawing.Size(201, 78);
			this.groupBox12.TabIndex = 4;
			this.groupBox12.TabStop = false;
			this.groupBox12.Text = "Import";
			// 
			// fenvitoLabel1
			// 
			this.fenvitoLabel1.AutoSize = true;
			this.fenvitoLabel1.Location = new System.Drawing.Point(8, 46);
			this.fenvitoLabel1.Name = "fenvitoLabel1";
			this.fenvitoLabel1.Size = new System.Drawing.Size(71, 15);
			this.fenvitoLabel1.TabIndex = 1;
			this.fenvitoLabel1.Text = "Paketgröße";
			this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbPaketgröße
			// 
			this.tbPaketgröße.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbPaketgröße.Format = "";
			this.tbPaketgröße.Location = new System.Drawing.Point(134, 44);
			this.tbPaketgröße.MaxLength = 10;
			this.tbPaketgröße.MinValue = 1;
			this.tbPaketgröße.Name = "tbPaketgröße";
			this.tbPaketgröße.Size = new System.Drawing.Size(60, 21);
			this.tbPaketgröße.TabIndex = 0;
			this.ToolTip.SetToolTip(this.tbPaketgröße, "Gibt an wie viel Datensätze gleichzeitig gespeichert werden.");
			// 
			// groupBox6
			// 
			this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox6.Controls.Add(this.rbBasisLieferantenartikel);
			this.groupBox6.Controls.Add(this.rbLieferantenartikel);
			this.groupBox6.Controls.Add(this.rbBasisartikel);
			this.groupBox6.Controls.Add(this.groupBox10);
			this.groupBox6.Controls.Add(this.groupBox7);
			this.groupBox6.Controls.Add(this.groupBox9);
			this.groupBox6.Controls.Add(this.grpUpdate);
			this.groupBox6.Location = new System.Drawing.Point(8, 96);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(654, 481);
			this.groupBox6.TabIndex = 3;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Artikel";
			// 
			// rbBasisLieferantenartikel
			// 
			this.rbBasisLieferantenartikel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.rbBasisLieferantenartikel.Location = new System.Drawing.Point(376, 454);
			this.rbBasisLieferantenartikel.Name = "rbBasisLieferantenartikel";
			this.rbBasisLieferantenartikel.Size = new System.Drawing.Size(240, 17);
			this.rbBasisLieferantenartikel.TabIndex = 12;
			this.rbBasisLieferantenartikel.Text = "Stamm- und Lieferantenkatalogartikel";
			this.rbBasisLieferantenartikel.UseVisualStyleBackColor = true;
			// 
			// rbLieferantenartikel
			// 
			this.rbLieferantenartikel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.rbLieferantenartikel.Checked = true;
			this.rbLieferantenartikel.Location = new System.Drawing.Point(120, 454);
			this.rbLieferantenartikel.Name = "rbLieferantenartikel";
			this.rbLieferantenartikel.Size = new System.Drawing.Size(240, 17);
			this.rbLieferantenartikel.TabIndex = 11;
			this.rbLieferantenartikel.TabStop = true;
			this.rbLieferantenartikel.Text = "Lieferantenkatalogartikel";
			this.rbLieferantenartikel.UseVisualStyleBackColor = true;
			// 
			// rbBasisartikel
			// 
			this.rbBasisartikel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.rbBasisartikel.Location = new System.Drawing.Point(15, 454);
			this.rbBasisartikel.Name = "rbBasisartikel";
			this.rbBasisartikel.Size = new System.Drawing.Size(100, 17);
			this.rbBasisartikel.TabIndex = 10;
			this.rbBasisartikel.Text = "Stammartikel";
			this.rbBasisartikel.UseVisualStyleBackColor = true;
			// 
			// groupBox10
			// 
			this.groupBox10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox10.Controls.Add(this.buÜbernehmen2);
			this.groupBox10.Controls.Add(this.tbWarengruppen);
			this.groupBox10.Controls.Add(this.buWarengruppenLaden);
			this.groupBox10.Controls.Add(this.lvKategorien);
			this.groupBox10.Location = new System.Drawing.Point(238, 168);
			this.groupBox10.Name = "groupBox10";
			this.groupBox10.Size = new System.Drawing.Size(407, 273);
			this.groupBox10.TabIndex = 8;
			this.groupBox10.TabStop = false;
			this.groupBox10.Text = "Warengruppen";
			// 
			// buÜbernehmen2
			// 
			this.buÜbernehmen2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buÜbernehmen2.Enabled = false;
			this.buÜbernehmen2.Location = new System.Drawing.Point(311, 241);
			this.buÜbernehmen2.Name = "buÜbernehmen2";
			this.buÜbernehmen2.Size = new System.Drawing.Size(88, 23);
			this.buÜbernehmen2.TabIndex = 41;
			this.buÜbernehmen2.Text = "Laden";
			this.buÜbernehmen2.Click += new System.EventHandler(this.buÜbernehmen2_Click);
			// 
			// tbWarengruppen
			// 
			this.tbWarengruppen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbWarengruppen.BackColor = System.Drawing.SystemColors.Window;
			this.tbWarengruppen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbWarengruppen.Location = new System.Drawing.Point(151, 241);
			this.tbWarengruppen.Name = "tbWarengruppen";
			this.tbWarengruppen.Size = new System.Drawing.Size(152, 21);
			this.tbWarengruppen.TabIndex = 5;
			// 
			// buWarengruppenLaden
			// 
			this.buWarengruppenLaden.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buWarengruppenLaden.Location = new System.Drawing.Point(8, 241);
			this.buWarengruppenLaden.Name = "buWarengruppenLaden";
			this.buWarengruppenLaden.Size = new System.Drawing.Size(137, 23);
			this.buWarengruppenLaden.TabIndex = 1;
			this.buWarengruppenLaden.Text = "Warengruppe";
			this.buWarengruppenLaden.Click += new System.EventHandler(this.buWarengruppenLaden_Click);
			// 
			// lvKategorien
			// 
			this.lvKategorien.AllowColumnReorder = true;
			this.lvKategorien.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lvKategorien.BackColor = System.Drawing.SystemColors.Window;
			this.lvKategorien.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.columnHeader1,
																							this.columnHeader2});
			this.lvKategorien.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvKategorien.FullRowSelect = true;
			this.lvKategorien.GridLines = true;
			this.lvKategorien.HideSelection = false;
			this.lvKategorien.Location = new System.Drawing.Point(8, 16);
			this.lvKategorien.MultiSelect = true;
			this.lvKategorien.Name = "lvKategorien";
			this.lvKategorien.Protected = false;
			this.lvKategorien.Size = new System.Drawing.Size(391, 217);
			this.lvKategorien.SpalteAnpassen = true;
			this.lvKategorien.SpaltenGeschützt = new int[] {
															   0,
															   0};
			this.lvKategorien.TabIndex = 0;
			this.lvKategorien.UseCompatibleStateImageBehavior = false;
			this.lvKategorien.View = System.Windows.Forms.View.Details;
			this.lvKategorien.SelectedIndexChanged += new System.EventHandler(this.lvKategorien_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "im File";
			this.columnHeader1.Width = 180;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "geändert";
			this.columnHeader2.Width = 180;
			// 
			// groupBox7
			// 
			this.groupBox7.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox7.Controls.Add(this.ucEinheit);
			this.groupBox7.Controls.Add(this.buÜbernehmen);
			this.groupBox7.Controls.Add(this.lvEinheiten);
			this.groupBox7.Location = new System.Drawing.Point(16, 168);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(206, 273);
			this.groupBox7.TabIndex = 7;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Einheiten";
			// 
			// ucEinheit
			// 
			this.ucEinheit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ucEinheit.Location = new System.Drawing.Point(11, 241);
			this.ucEinheit.Name = "ucEinheit";
			this.ucEinheit.Size = new System.Drawing.Size(88, 21);
			this.ucEinheit.TabIndex = 41;
			this.ToolTip.SetToolTip(this.ucEinheit, "Die Einheit mit der der Artikel im Einkauf geführt wird");
			// 
			// buÜbernehmen
			// 
			this.buÜbernehmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buÜbernehmen.Location = new System.Drawing.Point(110, 241);
			this.buÜbernehmen.Name = "buÜbernehmen";
			this.buÜbernehmen.Size = new System.Drawing.Size(88, 23);
			this.buÜbernehmen.TabIndex = 40;
			this.buÜbernehmen.Text = "Übernehmen";
			this.buÜbernehmen.Click += new System.EventHandler(this.buÜbernehmen_Click);
			// 
			// lvEinheiten
			// 
			this.lvEinheiten.AllowColumnReorder = true;
			this.lvEinheiten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lvEinheiten.BackColor = System.Drawing.SystemColors.Window;
			this.lvEinheiten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.chImFile,
																						   this.chGeändert});
			this.lvEinheiten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvEinheiten.FullRowSelect = true;
			this.lvEinheiten.GridLines = true;
			this.lvEinheiten.HideSelection = false;
			this.lvEinheiten.Location = new System.Drawing.Point(8, 16);
			this.lvEinheiten.MultiSelect = true;
			this.lvEinheiten.Name = "lvEinheiten";
			this.lvEinheiten.Protected = false;
			this.lvEinheiten.Size = new System.Drawing.Size(190, 217);
			this.lvEinheiten.SpalteAnpassen = true;
			this.lvEinheiten.SpaltenGeschützt = new int[] {
															  0,
															  0};
			this.lvEinheiten.TabIndex = 0;
			this.lvEinheiten.UseCompatibleStateImageBehavior = false;
			this.lvEinheiten.View = System.Windows.Forms.View.Details;
			this.lvEinheiten.SelectedIndexChanged += new System.EventHandler(this.lvEinheiten_SelectedIndexChanged);
			// 
			// chImFile
			// 
			this.chImFile.Text = "im File";
			this.chImFile.Width = 80;
			// 
			// chGeändert
			// 
			this.chGeändert.Text = "geändert";
			this.chGeändert.Width = 80;
			// 
			// groupBox9
			// 
			this.groupBox9.Controls.Add(this.cbNeuHerstellernummer);
			this.groupBox9.Controls.Add(this.cbNeuBarcode);
			this.groupBox9.Controls.Add(this.cbNeuMatchcode);
			this.groupBox9.Controls.Add(this.cbNeuBeschreibung);
			this.groupBox9.Controls.Add(this.cbNeuBezeichnung2);
			this.groupBox9.Controls.Add(this.cbNeuBezeichnung1);
			this.groupBox9.Controls.Add(this.cbNeuEinheit);
			this.groupBox9.Controls.Add(this.cbNeuNettopreis);
			this.groupBox9.Controls.Add(this.cbNeuBruttopreis);
			this.groupBox9.Location = new System.Drawing.Point(16, 20);
			this.groupBox9.Name = "groupBox9";
			this.groupBox9.Size = new System.Drawing.Size(304, 142);
			this.groupBox9.TabIndex = 6;
			this.groupBox9.TabStop = false;
			this.groupBox9.Text = "Neu";
			// 
			// cbNeuHerstellernummer
			// 
			this.cbNeuHerstellernummer.AutoSize = true;
			this.cbNeuHerstellernummer.Checked = true;
			this.cbNeuHerstellernummer.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbNeuHerstellernummer.Location = new System.Drawing.Point(16, 120);
			this.cbNeuHerstellernummer.Name = "cbNeuHerstellernummer";
			this.cbNeuHerstellernummer.Size = new System.Drawing.Size(127, 19);
			this.cbNeuHerstellernummer.TabIndex = 9;
			this.cbNeuHerstellernummer.Text = "Herstellernummer";
			// 
			// cbNeuBarcode
			// 
			this.cbNeuBarcode.AutoSize = true;
			this.cbNeuBarcode.Checked = true;
			this.cbNeuBarcode.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbNeuBarcode.Location = new System.Drawing.Point(16, 96);
			this.cbNeuBarcode.Name = "cbNeuBarcode";
			this.cbNeuBarcode.Size = new System.Drawing.Size(72, 19);
			this.cbNeuBarcode.TabIndex = 4;
			this.cbNeuBarcode.Text = "Barcode";
			// 
			// cbNeuMatchcode
			// 
			this.cbNeuMatchcode.AutoSize = true;
			this.cbNeuMatchcode.Checked = true;
			this.cbNeuMatchcode.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbNeuMatchcode.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbNeuMatchcode.Location = new System.Drawing.Point(156, 96);
			this.cbNeuMatchcode.Name = "cbNeuMatchcode";
			this.cbNeuMatchcode.Size = new System.Drawing.Size(91, 20);
			this.cbNeuMatchcode.TabIndex = 8;
			this.cbNeuMatchcode.Text = "Matchcode";
			// 
			// cbNeuBeschreibung
			// 
			this.cbNeuBeschreibung.AutoSize = true;
			this.cbNeuBeschreibung.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.cbNeuBeschreibung.Location = new System.Drawing.Point(156, 72);
			this.cbNeuBeschreibung.Name = "cbNeuBeschreibung";
			this.cbNeuBeschreibung.Size = new System.Drawing.Size(103, 19);
			this.cbNeuBeschreibung.TabIndex = 7;
			this.cbNeuBeschreibung.Text = "Beschreibung";
			this.cbNeuBeschreibung.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// cbNeuBezeichnung2
			// 
			this.cbNeuBezeichnung2.AutoSize = true;
			this.cbNeuBezeichnung2.Checked = true;
			this.cbNeuBezeichnung2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbNeuBezeichnung2.Location = new System.Drawing.Point(156, 48);
			this.cbNeuBezeichnung2.Name = "cbNeuBezeichnung2";
			this.cbNeuBezeichnung2.Size = new System.Drawing.Size(104, 19);
			this.cbNeuBezeichnung2.TabIndex = 6;
			this.cbNeuBezeichnung2.Text = "Bezeichnung2";
			// 
			// cbNeuBezeichnung1
			// 
			this.cbNeuBezeichnung1.AutoSize = true;
			this.cbNeuBezeichnung1.Checked = true;
			this.cbNeuBezeichnung1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbNeuBezeichnung1.Location = new System.Drawing.Point(156, 24);
			this.cbNeuBezeichnung1.Name = "cbNeuBezeichnung1";
			this.cbNeuBezeichnung1.Size = new System.Drawing.Size(104, 19);
			this.cbNeuBezeichnung1.TabIndex = 5;
			this.cbNeuBezeichnung1.Text = "Bezeichnung1";
			// 
			// cbNeuEinheit
			// 
			this.cbNeuEinheit.AutoSize = true;
			this.cbNeuEinheit.Checked = true;
			this.cbNeuEinheit.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbNeuEinheit.Location = new System.Drawing.Point(16, 72);
			this.cbNeuEinheit.Name = "cbNeuEinheit";
			this.cbNeuEinheit.Size = new System.Drawing.Size(64, 19);
			this.cbNeuEinheit.TabIndex = 3;
			this.cbNeuEinheit.Text = "Einheit";
			// 
			// cbNeuNettopreis
			// 
			this.cbNeuNettopreis.AutoSize = true;
			this.cbNeuNettopreis.Checked = true;
			this.cbNeuNettopreis.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbNeuNettopreis.Location = new System.Drawing.Point(16, 48);
			this.cbNeuNettopreis.Name = "cbNeuNettopreis";
			this.cbNeuNettopreis.Size = new System.Drawing.Size(83, 19);
			this.cbNeuNettopreis.TabIndex = 1;
			this.cbNeuNettopreis.Text = "Nettopreis";
			// 
			// cbNeuBruttopreis
			// 
			this.cbNeuBruttopreis.AutoSize = true;
			this.cbNeuBruttopreis.Checked = true;
			this.cbNeuBruttopreis.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbNeuBruttopreis.Location = new System.Drawing.Point(16, 24);
			this.cbNeuBruttopreis.Name = "cbNeuBruttopreis";
			this.cbNeuBruttopreis.Size = new System.Drawing.Size(86, 19);
			this.cbNeuBruttopreis.TabIndex = 0;
			this.cbNeuBruttopreis.Text = "Bruttopreis";
			// 
			// grpUpdate
			// 
			this.grpUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.grpUpdate.Controls.Add(this.cbUpdateHerstellernummer);
			this.grpUpdate.Controls.Add(this.cbUpdateBeschreibung);
			this.grpUpdate.Controls.Add(this.cbUpdateBarcode);
			this.grpUpdate.Controls.Add(this.cbUpdateMatchcode);
			this.grpUpdate.Controls.Add(this.cbUpdateBezeichnung2);
			this.grpUpdate.Controls.Add(this.cbUpdateBezeichnung1);
			this.grpUpdate.Controls.Add(this.cbUpdateEinheit);
			this.grpUpdate.Controls.Add(this.cbUpdateBruttopreis);
			this.grpUpdate.Controls.Add(this.cbUpdateNettopreis);
			this.grpUpdate.Location = new System.Drawing.Point(328, 20);
			this.grpUpdate.Name = "grpUpdate";
			this.grpUpdate.Size = new System.Drawing.Size(320, 142);
			this.grpUpdate.TabIndex = 4;
			this.grpUpdate.TabStop = false;
			this.grpUpdate.Text = "Update";
			// 
			// cbUpdateHerstellernummer
			// 
			this.cbUpdateHerstellernummer.AutoSize = true;
			this.cbUpdateHerstellernummer.Checked = true;
			this.cbUpdateHerstellernummer.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbUpdateHerstellernummer.Location = new System.Drawing.Point(16, 120);
			this.cbUpdateHerstellernummer.Name = "cbUpdateHerstellernummer";
			this.cbUpdateHerstellernummer.Size = new System.Drawing.Size(127, 19);
			this.cbUpdateHerstellernummer.TabIndex = 19;
			this.cbUpdateHerstellernummer.Text = "Herstellernummer";
			// 
			// cbUpdateBeschreibung
			// 
			this.cbUpdateBeschreibung.AutoSize = true;
			this.cbUpdateBeschreibung.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.cbUpdateBeschreibung.Location = new System.Drawing.Point(165, 72);
			this.cbUpdateBeschreibung.Name = "cbUpdateBeschreibung";
			this.cbUpdateBeschreibung.Size = new System.Drawing.Size(103, 19);
			this.cbUpdateBeschreibung.TabIndex = 17;
			this.cbUpdateBeschreibung.Text = "Beschreibung";
			this.cbUpdateBeschreibung.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// cbUpdateBarcode
			// 
			this.cbUpdateBarcode.AutoSize = true;
			this.cbUpdateBarcode.Checked = true;
			this.cbUpdateBarcode.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbUpdateBarcode.Location = new System.Drawing.Point(16, 96);
			this.cbUpdateBarcode.Name = "cbUpdateBarcode";
			this.cbUpdateBarcode.Size = new System.Drawing.Size(72, 19);
			this.cbUpdateBarcode.TabIndex = 14;
			this.cbUpdateBarcode.Text = "Barcode";
			// 
			// cbUpdateMatchcode
			// 
			this.cbUpdateMatchcode.AutoSize = true;
			this.cbUpdateMatchcode.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbUpdateMatchcode.Location = new System.Drawing.Point(165, 96);
			this.cbUpdateMatchcode.Name = "cbUpdateMatchcode";
			this.cbUpdateMatchcode.Size = new System.Drawing.Size(91, 20);
			this.cbUpdateMatchcode.TabIndex = 18;
			this.cbUpdateMatchcode.Text = "Matchcode";
			// 
			// cbUpdateBezeichnung2
			// 
			this.cbUpdateBezeichnung2.AutoSize = true;
			this.cbUpdateBezeichnung2.Checked = true;
			this.cbUpdateBezeichnung2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbUpdateBezeichnung2.Location = new System.Drawing.Point(165, 48);
			this.cbUpdateBezeichnung2.Name = "cbUpdateBezeichnung2";
			this.cbUpdateBezeichnung2.Size = new System.Drawing.Size(104, 19);
			this.cbUpdateBezeichnung2.TabIndex = 16;
			this.cbUpdateBezeichnung2.Text = "Bezeichnung2";
			// 
			// cbUpdateBezeichnung1
			// 
			this.cbUpdateBezeichnung1.AutoSize = true;
			this.cbUpdateBezeichnung1.Checked = true;
			this.cbUpdateBezeichnung1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbUpdateBezeichnung1.Location = new System.Drawing.Point(165, 24);
			this.cbUpdateBezeichnung1.Name = "cbUpdateBezeichnung1";
			this.cbUpdateBezeichnung1.Size = new System.Drawing.Size(104, 19);
			this.cbUpdateBezeichnung1.TabIndex = 15;
			this.cbUpdateBezeichnung1.Text = "Bezeichnung1";
			// 
			// cbUpdateEinheit
			// 
			this.cbUpdateEinheit.AutoSize = true;
			this.cbUpdateEinheit.Location = new System.Drawing.Point(16, 72);
			this.cbUpdateEinheit.Name = "cbUpdateEinheit";
			this.cbUpdateEinheit.Size = new System.Drawing.Size(64, 19);
			this.cbUpdateEinheit.TabIndex = 13;
			this.cbUpdateEinheit.Text = "Einheit";
			// 
			// cbUpdateBruttopreis
			// 
			this.cbUpdateBruttopreis.AutoSize = true;
			this.cbUpdateBruttopreis.Checked = true;
			this.cbUpdateBruttopreis.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbUpdateBruttopreis.Location = new System.Drawing.Point(16, 24);
			this.cbUpdateBruttopreis.Name = "cbUpdateBruttopreis";
			this.cbUpdateBruttopreis.Size = new System.Drawing.Size(86, 19);
			this.cbUpdateBruttopreis.TabIndex = 11;
			this.cbUpdateBruttopreis.Text = "Bruttopreis";
			// 
			// cbUpdateNettopreis
			// 
			this.cbUpdateNettopreis.AutoSize = true;
			this.cbUpdateNettopreis.Checked = true;
			this.cbUpdateNettopreis.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbUpdateNettopreis.Location = new System.Drawing.Point(16, 48);
			this.cbUpdateNettopreis.Name = "cbUpdateNettopreis";
			this.cbUpdateNettopreis.Size = new System.Drawing.Size(83, 19);
			this.cbUpdateNettopreis.TabIndex = 12;
			this.cbUpdateNettopreis.Text = "Nettopreis";
			// 
			// groupBox5
			// 
			this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox5.Controls.Add(this.aktuell);
			this.groupBox5.Controls.Add(this.label13);
			this.groupBox5.Controls.Add(this.cobWährung);
			this.groupBox5.Controls.Add(this.tbUmrechnungsfaktor);
			this.groupBox5.Controls.Add(this.cbPreisUmrechnen);
			this.groupBox5.Controls.Add(this.Umrechnungsfaktor);
			this.groupBox5.Location = new System.Drawing.Point(8, 8);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(449, 80);
			this.groupBox5.TabIndex = 2;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Währung";
			// 
			// aktuell
			// 
			this.aktuell.Enabled = false;
			this.aktuell.Location = new System.Drawing.Point(280, 24);
			this.aktuell.Name = "aktuell";
			this.aktuell.Size = new System.Drawing.Size(32, 23);
			this.aktuell.TabIndex = 42;
			this.aktuell.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Enabled = false;
			this.label13.Location = new System.Drawing.Point(221, 24);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(46, 15);
			this.label13.TabIndex = 41;
			this.label13.Text = "aktuell:";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobWährung
			// 
			this.cobWährung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobWährung.Location = new System.Drawing.Point(88, 48);
			this.cobWährung.Name = "cobWährung";
			this.cobWährung.SelectedID = 0;
			this.cobWährung.Size = new System.Drawing.Size(120, 23);
			this.cobWährung.Sorted = true;
			this.cobWährung.TabIndex = 40;
			// 
			// tbUmrechnungsfaktor
			// 
			this.tbUmrechnungsfaktor.BackColor = System.Drawing.SystemColors.Window;
			this.tbUmrechnungsfaktor.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbUmrechnungsfaktor.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbUmrechnungsfaktor.Format = "n5";
			this.tbUmrechnungsfaktor.Location = new System.Drawing.Point(8, 48);
			this.tbUmrechnungsfaktor.MaxValue = new decimal(new int[] {
																		  1316134902,
																		  2328,
																		  0,
																		  65536});
			this.tbUmrechnungsfaktor.MinValue = new decimal(new int[] {
																		  1316134902,
																		  2328,
																		  0,
																		  -2147418112});
			this.tbUmrechnungsfaktor.Name = "tbUmrechnungsfaktor";
			this.tbUmrechnungsfaktor.Size = new System.Drawing.Size(64, 21);
			this.tbUmrechnungsfaktor.TabIndex = 2;
			this.tbUmrechnungsfaktor.Value = new decimal(new int[] {
																	   100000,
																	   0,
																	   0,
																	   327680});
			// 
			// cbPreisUmrechnen
			// 
			this.cbPreisUmrechnen.Checked = true;
			this.cbPreisUmrechnen.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbPreisUmrechnen.Location = new System.Drawing.Point(221, 48);
			this.cbPreisUmrechnen.Name = "cbPreisUmrechnen";
			this.cbPreisUmrechnen.Size = new System.Drawing.Size(209, 19);
			this.cbPreisUmrechnen.TabIndex = 1;
			this.cbPreisUmrechnen.Text = "Preise automatisch umrechnen";
			this.cbPreisUmrechnen.CheckedChanged += new System.EventHandler(this.cbPreisUmrechnen_CheckedChanged);
			// 
			// Umrechnungsfaktor
			// 
			this.Umrechnungsfaktor.AutoSize = true;
			this.Umrechnungsfaktor.Location = new System.Drawing.Point(8, 24);
			this.Umrechnungsfaktor.Name = "Umrechnungsfaktor";
			this.Umrechnungsfaktor.Size = new System.Drawing.Size(119, 15);
			this.Umrechnungsfaktor.TabIndex = 0;
			this.Umrechnungsfaktor.Text = "Umrechnungsfaktor:";
			this.Umrechnungsfaktor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tpBenutzerdefiniert
			// 
			this.tpBenutzerdefiniert.Controls.Add(this.groupBox11);
			this.tpBenutzerdefiniert.Controls.Add(this.gbSatzdefinitionError);
			this.tpBenutzerdefiniert.Controls.Add(this.gbGespeicherteDefinitionen);
			this.tpBenutzerdefiniert.Controls.Add(this.gbKürzel);
			this.tpBenutzerdefiniert.Controls.Add(this.gbVerweise);
			this.tpBenutzerdefiniert.Controls.Add(this.gbSatztypen);
			this.tpBenutzerdefiniert.Controls.Add(this.gbSatzdefinitionen);
			this.tpBenutzerdefiniert.Location = new System.Drawing.Point(4, 22);
			this.tpBenutzerdefiniert.Name = "tpBenutzerdefiniert";
			this.tpBenutzerdefiniert.Size = new System.Drawing.Size(670, 612);
			this.tpBenutzerdefiniert.TabIndex = 2;
			this.tpBenutzerdefiniert.Text = "Benutzerdefinierte Norm";
			// 
			// groupBox11
			// 
			this.groupBox11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox11.Controls.Add(this.cbSatztypen);
			this.groupBox11.Controls.Add(this.cobPreisFormat);
			this.groupBox11.Controls.Add(this.cobRabattFormat);
			this.groupBox11.Controls.Add(this.label30);
			this.groupBox11.Controls.Add(this.cobTrennzeichen);
			this.groupBox11.Controls.Add(this.label31);
			this.groupBox11.Controls.Add(this.label32);
			this.groupBox11.Location = new System.Drawing.Point(8, 184);
			this.groupBox11.Name = "groupBox11";
			this.groupBox11.Size = new System.Drawing.Size(654, 72);
			this.groupBox11.TabIndex = 12;
			this.groupBox11.TabStop = false;
			this.groupBox11.Text = "Einstellungen";
			// 
			// cbSatztypen
			// 
			this.cbSatztypen.AutoSize = true;
			this.cbSatztypen.Checked = true;
			this.cbSatztypen.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbSatztypen.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbSatztypen.Location = new System.Drawing.Point(442, 20);
			this.cbSatztypen.Name = "cbSatztypen";
			this.cbSatztypen.Size = new System.Drawing.Size(147, 20);
			this.cbSatztypen.TabIndex = 3;
			this.cbSatztypen.Text = "Satztypen verwenden";
			this.cbSatztypen.CheckedChanged += new System.EventHandler(this.cbSatztypen_CheckedChanged);
			// 
			// cobPreisFormat
			// 
			this.cobPreisFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobPreisFormat.Location = new System.Drawing.Point(297, 16);
			this.cobPreisFormat.Name = "cobPreisFormat";
			this.cobPreisFormat.SelectedID = 0;
			this.cobPreisFormat.Size = new System.Drawing.Size(128, 23);
			this.cobPreisFormat.TabIndex = 1;
			this.cobPreisFormat.SelectedIndexChanged += new System.EventHandler(this.cobPreisFormat_SelectedIndexChanged);
			// 
			// cobRabattFormat
			// 
			this.cobRabattFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobRabattFormat.Location = new System.Drawing.Point(297, 40);
			this.cobRabattFormat.Name = "cobRabattFormat";
			this.cobRabattFormat.SelectedID = 0;
			this.cobRabattFormat.Size = new System.Drawing.Size(128, 23);
			this.cobRabattFormat.TabIndex = 2;
			this.cobRabattFormat.SelectedIndexChanged += new System.EventHandler(this.cobRabattFormat_SelectedIndexChanged);
			// 
			// label30
			// 
			this.label30.AutoSize = true;
			this.label30.Location = new System.Drawing.Point(8, 20);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(81, 15);
			this.label30.TabIndex = 5;
			this.label30.Text = "Trennzeichen";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobTrennzeichen
			// 
			this.cobTrennzeichen.Items.AddRange(new object[] {
																 ",",
																 ";",
																 ":"});
			this.cobTrennzeichen.Location = new System.Drawing.Point(125, 16);
			this.cobTrennzeichen.MaxLength = 1;
			this.cobTrennzeichen.Name = "cobTrennzeichen";
			this.cobTrennzeichen.SelectedID = 0;
			this.cobTrennzeichen.Size = new System.Drawing.Size(40, 23);
			this.cobTrennzeichen.TabIndex = 0;
			this.cobTrennzeichen.SelectedIndexChanged += new System.EventHandler(this.cobTrennzeichen_SelectedIndexChanged);
			this.cobTrennzeichen.Leave += new System.EventHandler(this.cobTrennzeichen_Leave);
			// 
			// label31
			// 
			this.label31.AutoSize = true;
			this.label31.Location = new System.Drawing.Point(176, 20);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(78, 15);
			this.label31.TabIndex = 8;
			this.label31.Text = "Preis Format";
			this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label32
			// 
			this.label32.AutoSize = true;
			this.label32.Location = new System.Drawing.Point(176, 44);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(85, 15);
			this.label32.TabIndex = 10;
			this.label32.Text = "Rabatt Format";
			this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbSatzdefinitionError
			// 
			this.gbSatzdefinitionError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.gbSatzdefinitionError.Controls.Add(this.rtSatzdefinitionError);
			this.gbSatzdefinitionError.Location = new System.Drawing.Point(8, 424);
			this.gbSatzdefinitionError.Name = "gbSatzdefinitionError";
			this.gbSatzdefinitionError.Size = new System.Drawing.Size(344, 160);
			this.gbSatzdefinitionError.TabIndex = 7;
			this.gbSatzdefinitionError.TabStop = false;
			this.gbSatzdefinitionError.Text = "Satzdefinition Fehlermeldungen";
			// 
			// rtSatzdefinitionError
			// 
			this.rtSatzdefinitionError.AcceptsTab = true;
			this.rtSatzdefinitionError.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.rtSatzdefinitionError.BackColor = System.Drawing.Color.Beige;
			this.rtSatzdefinitionError.BilderNichtMöglich = true;
			this.rtSatzdefinitionError.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rtSatzdefinitionError.HideSelection = false;
			this.rtSatzdefinitionError.Location = new System.Drawing.Point(8, 16);
			this.rtSatzdefinitionError.Maxspeicherplatz = 0;
			this.rtSatzdefinitionError.Name = "rtSatzdefinitionError";
			this.rtSatzdefinitionError.Palette = null;
			this.rtSatzdefinitionError.Protected = true;
			this.rtSatzdefinitionError.ReadOnly = true;
			this.rtSatzdefinitionError.Size = new System.Drawing.Size(328, 136);
			this.rtSatzdefinitionError.TabIndex = 5;
			this.rtSatzdefinitionError.TabStop = false;
			this.rtSatzdefinitionError.Text = "";
			// 
			// gbGespeicherteDefinitionen
			// 
			this.gbGespeicherteDefinitionen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gbGespeicherteDefinitionen.Controls.Add(this.buHinzufügenDateiname);
			this.gbGespeicherteDefinitionen.Controls.Add(this.tbDateiname);
			this.gbGespeicherteDefinitionen.Controls.Add(this.lvDateinamen);
			this.gbGespeicherteDefinitionen.Location = new System.Drawing.Point(360, 424);
			this.gbGespeicherteDefinitionen.Name = "gbGespeicherteDefinitionen";
			this.gbGespeicherteDefinitionen.Size = new System.Drawing.Size(302, 160);
			this.gbGespeicherteDefinitionen.TabIndex = 6;
			this.gbGespeicherteDefinitionen.TabStop = false;
			this.gbGespeicherteDefinitionen.Text = "Gespeicherte Definitionen";
			// 
			// buHinzufügenDateiname
			// 
			this.buHinzufügenDateiname.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buHinzufügenDateiname.Location = new System.Drawing.Point(214, 128);
			this.buHinzufügenDateiname.Name = "buHinzufügenDateiname";
			this.buHinzufügenDateiname.Size = new System.Drawing.Size(80, 23);
			this.buHinzufügenDateiname.TabIndex = 2;
			this.buHinzufügenDateiname.Text = "Hinzufügen";
			this.buHinzufügenDateiname.Click += new System.EventHandler(this.buBenutzerdefiniertSpeichern_Click);
			// 
			// tbDateiname
			// 
			this.tbDateiname.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbDateiname.BackColor = System.Drawing.SystemColors.Window;
			this.tbDateiname.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDateiname.Location = new System.Drawing.Point(8, 128);
			this.tbDateiname.MaxLength = 29;
			this.tbDateiname.Name = "tbDateiname";
			this.tbDateiname.Size = new System.Drawing.Size(192, 21);
			this.tbDateiname.TabIndex = 1;
			this.tbDateiname.TextChanged += new System.EventHandler(this.tbDateiname_TextChanged);
			this.tbDateiname.Enter += new System.EventHandler(this.tbDateiname_Enter);
			// 
			// lvDateinamen
			// 
			this.lvDateinamen.AllowColumnReorder = true;
			this.lvDateinamen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lvDateinamen.BackColor = System.Drawing.SystemColors.Window;
			this.lvDateinamen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.columnHeader4});
			this.lvDateinamen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvDateinamen.FullRowSelect = true;
			this.lvDateinamen.GridLines = true;
			this.lvDateinamen.HideSelection = false;
			this.lvDateinamen.Location = new System.Drawing.Point(8, 16);
			this.lvDateinamen.MultiSelect = true;
			this.lvDateinamen.Name = "lvDateinamen";
			this.lvDateinamen.Protected = false;
			this.lvDateinamen.Size = new System.Drawing.Size(286, 104);
			this.lvDateinamen.SpalteAnpassen = true;
			this.lvDateinamen.SpaltenGeschützt = new int[] {
															   0};
			this.lvDateinamen.TabIndex = 0;
			this.lvDateinamen.UseCompatibleStateImageBehavior = false;
			this.lvDateinamen.View = System.Windows.Forms.View.Details;
			this.lvDateinamen.ItemActivate += new System.EventHandler(this.lvDateinamen_ItemActivate);
			this.lvDateinamen.SelectedIndexChanged += new System.EventHandler(this.lvDateinamen_SelectedIndexChanged);
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Name";
			this.columnHeader4.Width = 260;
			// 
			// gbKürzel
			// 
			this.gbKürzel.Controls.Add(this.lvKürzel);
			this.gbKürzel.Location = new System.Drawing.Point(8, 8);
			this.gbKürzel.Name = "gbKürzel";
			this.gbKürzel.Size = new System.Drawing.Size(208, 176);
			this.gbKürzel.TabIndex = 1;
			this.gbKürzel.TabStop = false;
			this.gbKürzel.Text = "Verwendbare Kürzel";
			// 
			// lvKürzel
			// 
			this.lvKürzel.AllowColumnReorder = true;
			this.lvKürzel.BackColor = System.Drawing.Color.Beige;
			this.lvKürzel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.chName,
																					   this.chAlias});
			this.lvKürzel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvKürzel.FullRowSelect = true;
			this.lvKürzel.GridLines = true;
			this.lvKürzel.HideSelection = false;
			this.lvKürzel.Location = new System.Drawing.Point(8, 16);
			this.lvKürzel.MultiSelect = true;
			this.lvKürzel.Name = "lvKürzel";
			this.lvKürzel.Protected = true;
			this.lvKürzel.Size = new System.Drawing.Size(192, 152);
			this.lvKürzel.SpalteAnpassen = true;
			this.lvKürzel.SpaltenGeschützt = new int[] {
														   0,
														   0};
			this.lvKürzel.TabIndex = 0;
			this.lvKürzel.UseCompatibleStateImageBehavior = false;
			this.lvKürzel.View = System.Windows.Forms.View.Details;
			// 
			// chName
			// 
			this.chName.Text = "Name";
			this.chName.Width = 130;
			// 
			// chAlias
			// 
			this.chAlias.Text = "Alias";
			this.chAlias.Width = 39;
			// 
			// gbVerweise
			// 
			this.gbVerweise.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gbVerweise.Controls.Add(this.buHinzufügenVerweise);
			this.gbVerweise.Controls.Add(this.tbVerweis);
			this.gbVerweise.Controls.Add(this.lvVerweise);
			this.gbVerweise.Location = new System.Drawing.Point(224, 8);
			this.gbVerweise.Name = "gbVerweise";
			this.gbVerweise.Size = new System.Drawing.Size(190, 176);
			this.gbVerweise.TabIndex = 0;
			this.gbVerweise.TabStop = false;
			this.gbVerweise.Text = "Verweise";
			// 
			// buHinzufügenVerweise
			// 
			this.buHinzufügenVerweise.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buHinzufügenVerweise.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buHinzufügenVerweise.Location = new System.Drawing.Point(102, 144);
			this.buHinzufügenVerweise.Name = "buHinzufügenVerweise";
			this.buHinzufügenVerweise.Size = new System.Drawing.Size(80, 23);
			this.buHinzufügenVerweise.TabIndex = 2;
			this.buHinzufügenVerweise.Text = "Hinzufügen";
			this.buHinzufügenVerweise.Click += new System.EventHandler(this.buHinzufügenVerweise_Click);
			// 
			// tbVerweis
			// 
			this.tbVerweis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbVerweis.BackColor = System.Drawing.SystemColors.Window;
			this.tbVerweis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVerweis.Location = new System.Drawing.Point(8, 144);
			this.tbVerweis.MaxLength = 10;
			this.tbVerweis.Name = "tbVerweis";
			this.tbVerweis.Size = new System.Drawing.Size(86, 21);
			this.tbVerweis.TabIndex = 1;
			this.tbVerweis.TextChanged += new System.EventHandler(this.tbVerweis_TextChanged);
			this.tbVerweis.Enter += new System.EventHandler(this.tbVerweis_Enter);
			// 
			// lvVerweise
			// 
			this.lvVerweise.AllowColumnReorder = true;
			this.lvVerweise.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lvVerweise.BackColor = System.Drawing.SystemColors.Window;
			this.lvVerweise.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.columnHeader3,
																						 this.columnHeader7});
			this.lvVerweise.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvVerweise.FullRowSelect = true;
			this.lvVerweise.GridLines = true;
			this.lvVerweise.HideSelection = false;
			this.lvVerweise.Location = new System.Drawing.Point(8, 16);
			this.lvVerweise.MultiSelect = true;
			this.lvVerweise.Name = "lvVerweise";
			this.lvVerweise.Protected = false;
			this.lvVerweise.Size = new System.Drawing.Size(174, 120);
			this.lvVerweise.SpalteAnpassen = true;
			this.lvVerweise.SpaltenGeschützt = new int[] {
															 0,
															 0};
			this.lvVerweise.TabIndex = 0;
			this.lvVerweise.UseCompatibleStateImageBehavior = false;
			this.lvVerweise.View = System.Windows.Forms.View.Details;
			this.lvVerweise.ItemActivate += new System.EventHandler(this.lvVerweise_ItemActivate);
			this.lvVerweise.SelectedIndexChanged += new System.EventHandler(this.lvVerweise_SelectedIndexChanged);
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Verweis auf";
			this.columnHeader3.Width = 78;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Verweis von";
			this.columnHeader7.Width = 78;
			// 
			// gbSatztypen
			// 
			this.gbSatztypen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.gbSatztypen.Controls.Add(this.tbSatztypInfo);
			this.gbSatztypen.Controls.Add(this.buHinzufügenSatztypen);
			this.gbSatztypen.Controls.Add(this.tbSatztyp);
			this.gbSatztypen.Controls.Add(this.lvSatztypen);
			this.gbSatztypen.Location = new System.Drawing.Point(422, 8);
			this.gbSatztypen.Name = "gbSatztypen";
			this.gbSatztypen.Size = new System.Drawing.Size(240, 176);
			this.gbSatztypen.TabIndex = 3;
			this.gbSatztypen.TabStop = false;
			this.gbSatztypen.Text = "Satztypen";
			// 
			// tbSatztypInfo
			// 
			this.tbSatztypInfo.BackColor = System.Drawing.SystemColors.Window;
			this.tbSatztypInfo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSatztypInfo.Location = new System.Drawing.Point(64, 144);
			this.tbSatztypInfo.MaxLength = 49;
			this.tbSatztypInfo.Name = "tbSatztypInfo";
			this.tbSatztypInfo.Size = new System.Drawing.Size(80, 21);
			this.tbSatztypInfo.TabIndex = 2;
			this.tbSatztypInfo.TextChanged += new System.EventHandler(this.tbSatztypInfo_TextChanged);
			// 
			// buHinzufügenSatztypen
			// 
			this.buHinzufügenSatztypen.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buHinzufügenSatztypen.Location = new System.Drawing.Point(152, 144);
			this.buHinzufügenSatztypen.Name = "buHinzufügenSatztypen";
			this.buHinzufügenSatztypen.Size = new System.Drawing.Size(80, 23);
			this.buHinzufügenSatztypen.TabIndex = 3;
			this.buHinzufügenSatztypen.Text = "Hinzufügen";
			this.buHinzufügenSatztypen.Click += new System.EventHandler(this.buHinzufügenSatztypen_Click);
			// 
			// tbSatztyp
			// 
			this.tbSatztyp.BackColor = System.Drawing.SystemColors.Window;
			this.tbSatztyp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSatztyp.Location = new System.Drawing.Point(8, 144);
			this.tbSatztyp.MaxLength = 10;
			this.tbSatztyp.Name = "tbSatztyp";
			this.tbSatztyp.Size = new System.Drawing.Size(56, 21);
			this.tbSatztyp.TabIndex = 1;
			this.tbSatztyp.TextChanged += new System.EventHandler(this.tbSatztyp_TextChanged);
			this.tbSatztyp.Enter += new System.EventHandler(this.tbSatztyp_Enter);
			// 
			// lvSatztypen
			// 
			this.lvSatztypen.AllowColumnReorder = true;
			this.lvSatztypen.BackColor = System.Drawing.SystemColors.Window;
			this.lvSatztypen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.columnHeader8,
																						  this.columnHeader5});
			this.lvSatztypen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvSatztypen.FullRowSelect = true;
			this.lvSatztypen.GridLines = true;
			this.lvSatztypen.HideSelection = false;
			this.lvSatztypen.Location = new System.Drawing.Point(8, 16);
			this.lvSatztypen.MultiSelect = true;
			this.lvSatztypen.Name = "lvSatztypen";
			this.lvSatztypen.Protected = false;
			this.lvSatztypen.RecoverBackgroundColor = System.Drawing.Color.Empty;
			this.lvSatztypen.RecoverConditions = new bool[] {
																false,
																false,
																false,
																false,
																false};
			this.lvSatztypen.RecoverIndexes = new int[] {
															-1,
															-1};
			this.lvSatztypen.RecoverText = "";
			this.lvSatztypen.Size = new System.Drawing.Size(224, 120);
			this.lvSatztypen.SpalteAnpassen = true;
			this.lvSatztypen.SpaltenGeschützt = new int[] {
															  0,
															  0};
			this.lvSatztypen.TabIndex = 0;
			this.lvSatztypen.UseCompatibleStateImageBehavior = false;
			this.lvSatztypen.View = System.Windows.Forms.View.Details;
			this.lvSatztypen.ItemActivate += new System.EventHandler(this.lvSatztypen_ItemActivate);
			this.lvSatztypen.SelectedIndexChanged += new System.EventHandler(this.lvSatztypen_SelectedIndexChanged);
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Zeichen im File";
			this.columnHeader8.Width = 100;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Information";
			this.columnHeader5.Width = 110;
			// 
			// gbSatzdefinitionen
			// 
			this.gbSatzdefinitionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gbSatzdefinitionen.Controls.Add(this.buTestSatzdefinition);
			this.gbSatzdefinitionen.Controls.Add(this.cobSatzdefinition);
			this.gbSatzdefinitionen.Controls.Add(this.buHinzufügenSatzdefinition);
			this.gbSatzdefinitionen.Controls.Add(this.tbSatzdefinition);
			this.gbSatzdefinitionen.Controls.Add(this.lvSatzdefinition);
			this.gbSatzdefinitionen.Location = new System.Drawing.Point(8, 264);
			this.gbSatzdefinitionen.Name = "gbSatzdefinitionen";
			this.gbSatzdefinitionen.Size = new System.Drawing.Size(654, 150);
			this.gbSatzdefinitionen.TabIndex = 2;
			this.gbSatzdefinitionen.TabStop = false;
			this.gbSatzdefinitionen.Text = "Satzdefinition für einen Artikel";
			// 
			// buTestSatzdefinition
			// 
			this.buTestSatzdefinition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buTestSatzdefinition.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buTestSatzdefinition.Location = new System.Drawing.Point(598, 120);
			this.buTestSatzdefinition.Name = "buTestSatzdefinition";
			this.buTestSatzdefinition.Size = new System.Drawing.Size(48, 23);
			this.buTestSatzdefinition.TabIndex = 4;
			this.buTestSatzdefinition.Text = "Test";
			this.buTestSatzdefinition.Click += new System.EventHandler(this.buTestSatzdefinition_Click);
			// 
			// cobSatzdefinition
			// 
			this.cobSatzdefinition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cobSatzdefinition.Location = new System.Drawing.Point(8, 120);
			this.cobSatzdefinition.Name = "cobSatzdefinition";
			this.cobSatzdefinition.SelectedID = 0;
			this.cobSatzdefinition.Size = new System.Drawing.Size(80, 23);
			this.cobSatzdefinition.TabIndex = 1;
			this.cobSatzdefinition.Text = "einfach";
			// 
			// buHinzufügenSatzdefinition
			// 
			this.buHinzufügenSatzdefinition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buHinzufügenSatzdefinition.Enabled = false;
			this.buHinzufügenSatzdefinition.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buHinzufügenSatzdefinition.Location = new System.Drawing.Point(518, 120);
			this.buHinzufügenSatzdefinition.Name = "buHinzufügenSatzdefinition";
			this.buHinzufügenSatzdefinition.Size = new System.Drawing.Size(75, 23);
			this.buHinzufügenSatzdefinition.TabIndex = 3;
			this.buHinzufügenSatzdefinition.Text = "Hinzufügen";
			this.buHinzufügenSatzdefinition.Click += new System.EventHandler(this.buHinzufügenSatzdefinition_Click);
			// 
			// tbSatzdefinition
			// 
			this.tbSatzdefinition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbSatzdefinition.BackColor = System.Drawing.SystemColors.Window;
			this.tbSatzdefinition.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSatzdefinition.Location = new System.Drawing.Point(96, 120);
			this.tbSatzdefinition.MaxLength = 99;
			this.tbSatzdefinition.Name = "tbSatzdefinition";
			this.tbSatzdefinition.Size = new System.Drawing.Size(414, 21);
			this.tbSatzdefinition.TabIndex = 2;
			this.tbSatzdefinition.TextChanged += new System.EventHandler(this.tbSatzdefinition_TextChanged);
			this.tbSatzdefinition.Enter += new System.EventHandler(this.tbSatzdefinition_Enter);
			// 
			// lvSatzdefinition
			// 
			this.lvSatzdefinition.AllowColumnReorder = true;
			this.lvSatzdefinition.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lvSatzdefinition.BackColor = System.Drawing.SystemColors.Window;
			this.lvSatzdefinition.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							   this.columnHeader9,
																							   this.columnHeader6});
			this.lvSatzdefinition.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvSatzdefinition.FullRowSelect = true;
			this.lvSatzdefinition.GridLines = true;
			this.lvSatzdefinition.HideSelection = false;
			this.lvSatzdefinition.Location = new System.Drawing.Point(8, 16);
			this.lvSatzdefinition.MultiSelect = true;
			this.lvSatzdefinition.Name = "lvSatzdefinition";
			this.lvSatzdefinition.Protected = false;
			this.lvSatzdefinition.Size = new System.Drawing.Size(638, 96);
			this.lvSatzdefinition.SpalteAnpassen = true;
			this.lvSatzdefinition.SpaltenGeschützt = new int[] {
																   0,
																   0};
			this.lvSatzdefinition.TabIndex = 0;
			this.lvSatzdefinition.UseCompatibleStateImageBehavior = false;
			this.lvSatzdefinition.View = System.Windows.Forms.View.Details;
			this.lvSatzdefinition.ItemActivate += new System.EventHandler(this.lvSatzdefinition_ItemActivate);
			this.lvSatzdefinition.SelectedIndexChanged += new System.EventHandler(this.lvSatzdefinition_SelectedIndexChanged);
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Vorkommen";
			this.columnHeader9.Width = 80;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Satz";
			this.columnHeader6.Width = 520;
			// 
			// groupBox8
			// 
			this.groupBox8.Controls.Add(this.label26);
			this.groupBox8.Controls.Add(this.buSelektionStart);
			this.groupBox8.Controls.Add(this.label25);
			this.groupBox8.Controls.Add(this.tbArtikelnummerBis);
			this.groupBox8.Controls.Add(this.label17);
			this.groupBox8.Controls.Add(this.tbArtikelnummerVon);
			this.groupBox8.Controls.Add(this.label14);
			this.groupBox8.Controls.Add(this.buAllesSelektieren);
			this.groupBox8.Location = new System.Drawing.Point(0, 54);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(320, 96);
			this.groupBox8.TabIndex = 5;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "Selektionsbereich";
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(32, 64);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(200, 24);
			this.label26.TabIndex = 12;
			this.label26.Text = "alles Selektieren";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buSelektionStart
			// 
			this.buSelektionStart.Location = new System.Drawing.Point(234, 40);
			this.buSelektionStart.Name = "buSelektionStart";
			this.buSelektionStart.Size = new System.Drawing.Size(80, 23);
			this.buSelektionStart.TabIndex = 8;
			this.buSelektionStart.Text = "Selektieren";
			this.buSelektionStart.Click += new System.EventHandler(this.buSelektionStart_Click);
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(141, 16);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(88, 24);
			this.label25.TabIndex = 7;
			this.label25.Text = "Artikelnummer";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbArtikelnummerBis
			// 
			this.tbArtikelnummerBis.BackColor = System.Drawing.SystemColors.Window;
			this.tbArtikelnummerBis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbArtikelnummerBis.Location = new System.Drawing.Point(142, 40);
			this.tbArtikelnummerBis.Name = "tbArtikelnummerBis";
			this.tbArtikelnummerBis.Size = new System.Drawing.Size(90, 21);
			this.tbArtikelnummerBis.TabIndex = 6;
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(101, 41);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(43, 18);
			this.label17.TabIndex = 5;
			this.label17.Text = "bis";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbArtikelnummerVon
			// 
			this.tbArtikelnummerVon.BackColor = System.Drawing.SystemColors.Window;
			this.tbArtikelnummerVon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbArtikelnummerVon.Location = new System.Drawing.Point(8, 40);
			this.tbArtikelnummerVon.Name = "tbArtikelnummerVon";
			this.tbArtikelnummerVon.Size = new System.Drawing.Size(90, 21);
			this.tbArtikelnummerVon.TabIndex = 4;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 16);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(88, 24);
			this.label14.TabIndex = 3;
			this.label14.Text = "Artikelnummer";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buAllesSelektieren
			// 
			this.buAllesSelektieren.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buAllesSelektieren.Image = ((System.Drawing.Image)(resources.GetObject("buAllesSelektieren.Image")));
			this.buAllesSelektieren.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buAllesSelektieren.Location = new System.Drawing.Point(8, 64);
			this.buAllesSelektieren.Name = "buAllesSelektieren";
			this.buAllesSelektieren.Size = new System.Drawing.Size(24, 24);
			this.buAllesSelektieren.TabIndex = 11;
			this.buAllesSelektieren.Click += new System.EventHandler(this.buAllesSelektieren_Click);
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.buNorm,
																						this.buLaden,
																						this.buImport,
																						this.buHilfe,
																						this.buBeenden});
			this.toolBar1.ButtonSize = new System.Drawing.Size(77, 46);
			this.toolBar1.Divider = false;
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(1008, 50);
			this.toolBar1.TabIndex = 12;
			this.toolBar1.Wrappable = false;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// buNorm
			// 
			this.buNorm.DropDownMenu = this.cmNorm;
			this.buNorm.ImageIndex = 4;
			this.buNorm.Name = "buNorm";
			this.buNorm.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.buNorm.Text = "Norm";
			// 
			// cmNorm
			// 
			this.cmNorm.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.miDatanorm4,
																				   this.miDatanorm5,
																				   this.menuItem3,
																				   this.miAutomatischeErkennung,
																				   this.menuItem2,
																				   this.miBenutzerDef});
			// 
			// miDatanorm4
			// 
			this.miDatanorm4.Index = 0;
			this.miDatanorm4.Text = "DATANORM 4";
			this.miDatanorm4.Click += new System.EventHandler(this.miDatanorm4_Click);
			// 
			// miDatanorm5
			// 
			this.miDatanorm5.Index = 1;
			this.miDatanorm5.Text = "DATANORM 5";
			this.miDatanorm5.Click += new System.EventHandler(this.miDatanorm5_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.Text = "-";
			// 
			// miAutomatischeErkennung
			// 
			this.miAutomatischeErkennung.Index = 3;
			this.miAutomatischeErkennung.Text = "Automatische Erkennung";
			this.miAutomatischeErkennung.Click += new System.EventHandler(this.miAutomatischeErkennung_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 4;
			this.menuItem2.Text = "-";
			// 
			// miBenutzerDef
			// 
			this.miBenutzerDef.Index = 5;
			this.miBenutzerDef.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.miBenutzerdefinierteNormNeu,
																						  this.menuItem4});
			this.miBenutzerDef.Text = "Benutzerdefinierte Norm";
			// 
			// miBenutzerdefinierteNormNeu
			// 
			this.miBenutzerdefinierteNormNeu.Index = 0;
			this.miBenutzerdefinierteNormNeu.Text = "Neu";
			this.miBenutzerdefinierteNormNeu.Click += new System.EventHandler(this.miBenutzerdefinierteNormNeu_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 1;
			this.menuItem4.Text = "-";
			// 
			// buLaden
			// 
			this.buLaden.DropDownMenu = this.cmLaden;
			this.buLaden.ImageIndex = 3;
			this.buLaden.Name = "buLaden";
			this.buLaden.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.buLaden.Text = "Laden";
			// 
			// cmLaden
			// 
			this.cmLaden.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.miRabattDatei,
																					this.miArtikelDatei,
																					this.miPreisDatei});
			// 
			// miRabattDatei
			// 
			this.miRabattDatei.Index = 0;
			this.miRabattDatei.Text = "Rabatt-Datei (*.RAB)";
			this.miRabattDatei.Click += new System.EventHandler(this.miRabattDatei_Click);
			// 
			// miArtikelDatei
			// 
			this.miArtikelDatei.Index = 1;
			this.miArtikelDatei.Text = "Artikel-Datei (*.001,...)";
			this.miArtikelDatei.Click += new System.EventHandler(this.miArtikelDatei_Click);
			// 
			// miPreisDatei
			// 
			this.miPreisDatei.Index = 2;
			this.miPreisDatei.Text = "Preis-Datei (*.001,...)";
			this.miPreisDatei.Click += new System.EventHandler(this.miPreisDatei_Click);
			// 
			// buImport
			// 
			this.buImport.Enabled = false;
			this.buImport.ImageIndex = 2;
			this.buImport.Name = "buImport";
			this.buImport.Text = "Importieren";
			// 
			// buHilfe
			// 
			this.buHilfe.ImageIndex = 1;
			this.buHilfe.Name = "buHilfe";
			this.buHilfe.Text = "Hilfe";
			// 
			// buBeenden
			// 
			this.buBeenden.ImageIndex = 0;
			this.buBeenden.Name = "buBeenden";
			this.buBeenden.Text = "Beenden";
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "import.ico");
			this.imageList1.Images.SetKeyName(3, "");
			this.imageList1.Images.SetKeyName(4, "");
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.SystemColors.Control;
			this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitter1.CausesValidation = false;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Enabled = false;
			this.splitter1.Location = new System.Drawing.Point(0, 50);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(1008, 4);
			this.splitter1.TabIndex = 13;
			this.splitter1.TabStop = false;
			// 
			// Import
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1008, 693);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.tvDaten);
			this.Controls.Add(this.groupBox8);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximumSize = new System.Drawing.Size(2008, 1680);
			this.MinimumSize = new System.Drawing.Size(1018, 731);
			this.Name = "Import";
			this.Text = "DATANORM 4 Importierung";
			this.Closed += new System.EventHandler(this.Import_Closed);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tpInfo.ResumeLayout(false);
			this.gbPreis.ResumeLayout(false);
			this.gbPreis.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.groupBox12.ResumeLayout(false);
			this.groupBox12.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.groupBox10.ResumeLayout(false);
			this.groupBox10.PerformLayout();
			this.groupBox7.ResumeLayout(false);
			this.groupBox9.ResumeLayout(false);
			this.groupBox9.PerformLayout();
			this.grpUpdate.ResumeLayout(false);
			this.grpUpdate.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.tpBenutzerdefiniert.ResumeLayout(false);
			this.groupBox11.ResumeLayout(false);
			this.groupBox11.PerformLayout();
			this.gbSatzdefinitionError.ResumeLayout(false);
			this.gbGespeicherteDefinitionen.ResumeLayout(false);
			this.gbGespeicherteDefinitionen.PerformLayout();
			this.gbKürzel.ResumeLayout(false);
			this.gbVerweise.ResumeLayout(false);
			this.gbVerweise.PerformLayout();
			this.gbSatztypen.ResumeLayout(false);
			this.gbSatztypen.PerformLayout();
			this.gbSatzdefinitionen.ResumeLayout(false);
			this.gbSatzdefinitionen.PerformLayout();
			this.groupBox8.ResumeLayout(false);
			this.groupBox8.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
