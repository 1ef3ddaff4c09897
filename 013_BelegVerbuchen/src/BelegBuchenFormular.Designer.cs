#region

using WindowsControlLibrary;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;
using WaWi.Belege.BaseGUI;
using ReWeModul.Buchung.GUI;

#endregion
 // ReSharper disable RedundantUsingDirective
// ReSharper restore RedundantUsingDirective

#pragma warning disable 1591

namespace BelegVerbuchen
	{
	partial class BelegBuchenFormular
		{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = new Container();
		private BelegeSuchPanel ucSuchPanel;
		private TabPage tabPage1;
		private ImageList imageList1;
		private GroupBox gbSitzung;
		private FocusableGroupBox gbGesamtwert;
		private GroupBox gbBeleg;
		private ZephirLabel label26;
		private ReWeModul.Sitzung.SitzungPicker ucSitzungPicker;
		private ZephirTabControl tcFormular;
        private ZephirComboBox cobBezug;
        private DecimalTextBox tbGesamtBrutto;
        private DecimalTextBox tbGesamtNetto;
        private DecimalTextBox tbBelegNetto;
        private ZephirLabel label3;
        private DecimalTextBox tbBelegBrutto;
        private ZephirLabel label13;
        private DecimalTextBox tbBelegSteuer;
        private ZephirLabel label20;
        private DecimalTextBox tbRabatte;
        private ZephirLabel label19;
        private ZephirLabel label21;
        private IntegerTextBox tbBelegAnzahl;
        private ZephirLabel label24;
        private DecimalTextBox tbGesamtSteuer;
        private ZephirLabel label23;
        private ZephirLabel label16;
        private ZephirLabel label5;
        private DecimalTextBox tbSteuerBetrag3;
        private IntegerTextBox tbStSchl3;
        private ZephirLabel label18;
        private DecimalTextBox tbSteuerBetrag2;
        private IntegerTextBox tbStSchl2;
        private ZephirLabel label6;
        private DecimalTextBox tbSteuerBetrag1;
        private ZephirLabel label17;
        private IntegerTextBox tbStSchl1;
    	private ZephirLabel label15;
    	private ZephirLabel label14;
        private ZephirLabel label25;
        private DecimalTextBox tbSkonto2;
        private ZephirLabel label11;
        private ZephirDatePicker dateSkTage2;
        private ZephirLabel label9;
        private DecimalTextBox tbSkonto1;
        private ZephirLabel label10;
        private ZephirDatePicker dateFälligNetto;
        private ZephirLabel label12;
        private ZephirDatePicker dateSKTage1;
        private ZephirLabel label7;
        private ZephirLabel label8;
        private ZephirTextBox tbZahlBedText;
        private ZephirTextBox tbKontoArt;
        private ZephirTextBox tbKontoName;
        private ZephirLabel label4;
        private IntegerTextBox tbKontoNr;
        private ZephirComboBox cobZahlungsart;
        private ZephirLabel label31;
        private ZephirLabel label22;
        private ZephirDatePicker dateBelegDatum;
        private ZephirLabel label2;
        private ZephirTextBox tbBelegNr2;
        private ZephirLabel label1;
        private ZephirTextBox tbBelegNr1;
	    private ZephirLabel laWährung;
		protected ToolStripButton tsVerbuchen;
	    protected ToolStripButton tsAlleBuchen;
        private ZephirCheckBox cbFixeTermine;
        private ZephirCheckBox cbFolgemonat;
        private TabPage tabQuellensteuer;
        private QuellensSteuerPanel ucQuellensteuer;
        private DecimalTextBox tbEnergiezuschlag;
        private ZephirLabel zephirLabel1;

	    #region Windows-Designer

		private void InitializeComponent()
			{
			ComponentResourceManager resources = new ComponentResourceManager(typeof (BelegBuchenFormular));
		    buAbbrechen.SetBounds(304, 616, 96, 25);
            this.imageList.ImageStream = ((ImageListStreamer) (resources.GetObject("imageList.ImageStream")));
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
            this.buErweitern.SetBounds(416, 616, 38, 25);
		    this.buOK.SetBounds(200, 616, 96, 25);
		    
            this.tcFormular = new ZephirTabControl(){ControlGuid = new System.Guid("7feba3c6-0a2a-4649-872a-37bcd849e122")};
            this.tabPage1 = new System.Windows.Forms.TabPage();
			this.gbSitzung = new System.Windows.Forms.GroupBox();
			this.label26 = new ZephirLabel();
            this.ucSitzungPicker = new ReWeModul.Sitzung.SitzungPicker();
			this.gbGesamtwert = new FocusableGroupBox();
            this.tbGesamtSteuer = new DecimalTextBox();
			this.label25 = new ZephirLabel();
            this.label24 = new ZephirLabel();
            this.tbGesamtNetto = new DecimalTextBox();
            this.label21 = new ZephirLabel();
            this.tbBelegAnzahl = new IntegerTextBox();
            this.tbGesamtBrutto = new DecimalTextBox();
            this.label22 = new ZephirLabel();
			this.gbBeleg = new System.Windows.Forms.GroupBox();

            this.cbFolgemonat = new ZephirCheckBox();
            this.cbFixeTermine = new ZephirCheckBox();

			this.laWährung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobZahlungsart = new ZephirComboBox();
            this.label31 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKontoArt = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbKontoName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbKontoNr = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.tbSkonto2 = new DecimalTextBox();
            this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateSkTage2 = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSkonto1 = new DecimalTextBox();
            this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateFälligNetto = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateSKTage1 = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbZahlBedText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbRabatte = new DecimalTextBox();
            this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBelegSteuer = new DecimalTextBox();
            this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBelegBrutto = new DecimalTextBox();
            this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBelegNetto = new DecimalTextBox();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSteuerBetrag3 = new DecimalTextBox();
            this.tbStSchl3 = new IntegerTextBox();
            this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSteuerBetrag2 = new DecimalTextBox();
            this.tbStSchl2 = new IntegerTextBox();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSteuerBetrag1 = new DecimalTextBox();
            this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbStSchl1 = new IntegerTextBox();
            this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBelegNr2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.dateBelegDatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.cobBezug = new ZephirComboBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBelegNr1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tabQuellensteuer = new System.Windows.Forms.TabPage();
            this.ucQuellensteuer = new QuellensSteuerPanel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tsVerbuchen = new System.Windows.Forms.ToolStripButton();
            this.tsAlleBuchen = new System.Windows.Forms.ToolStripButton();
            this.ucSuchPanel = new BelegeSuchPanel();
            this.tbEnergiezuschlag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            
			this.gbSitzung.SuspendLayout();
			this.tcFormular.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.gbGesamtwert.SuspendLayout();
			this.gbBeleg.SuspendLayout();
			this.tabQuellensteuer.SuspendLayout();
			this.SuspendLayout();
			// 
			// tcFormular
			// 
			this.tcFormular.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.tcFormular.Controls.Add(this.tabPage1);
			this.tcFormular.Controls.Add(this.tabQuellensteuer);
			this.tcFormular.Location = new System.Drawing.Point(455, 48);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(549, 597);
			this.tcFormular.TabIndex = 1;
			this.tcFormular.TabStop = false;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.gbSitzung);
			this.tabPage1.Controls.Add(this.gbGesamtwert);
			this.tabPage1.Controls.Add(this.gbBeleg);
			this.tabPage1.Location = new System.Drawing.Point(4, 24);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(541, 569);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Beleg";
			
            // gbSitzung
			gbSitzung.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			gbSitzung.Controls.Add(label26);
			gbSitzung.Controls.Add(ucSitzungPicker);
			gbSitzung.Location = new System.Drawing.Point(0, 0);
			gbSitzung.Name = "gbSitzung";
			gbSitzung.Size = new System.Drawing.Size(538, 48);
			gbSitzung.TabIndex = 0;
			gbSitzung.TabStop = false;
			            // 
			            // label26
			            // 
			label26.Location = new System.Drawing.Point(8, 16);
			label26.Name = "label26";
			label26.Size = new System.Drawing.Size(72, 21);
			label26.TabIndex = 2;
			label26.Text = "Sitzung";
			label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			            // 
			            // ucSitzungPicker
			            // 
			this.ucSitzungPicker.BP_Protected = false;
			this.ucSitzungPicker.Location = new System.Drawing.Point(102, 16);
			this.ucSitzungPicker.Name = "ucSitzungPicker";
			this.ucSitzungPicker.Sitzung = null;
			this.ucSitzungPicker.SitzungID = -1;
			this.ucSitzungPicker.Size = new System.Drawing.Size(432, 21);
            this.ucSitzungPicker.TabIndex = 0;
			// 
			// gbGesamtwert
			// 
            this.gbGesamtwert.Controls.Add(this.tbGesamtSteuer);
			this.gbGesamtwert.Controls.Add(this.label25);
            this.gbGesamtwert.Controls.Add(this.label24);
            this.gbGesamtwert.Controls.Add(this.tbGesamtNetto);
            this.gbGesamtwert.Controls.Add( this.label21 );
            this.gbGesamtwert.Controls.Add( this.tbBelegAnzahl );
            this.gbGesamtwert.Controls.Add(this.tbGesamtBrutto);
            this.gbGesamtwert.Controls.Add(this.label22);
            this.gbGesamtwert.ForeColor = System.Drawing.Color.Black;
            this.gbGesamtwert.Location = new System.Drawing.Point(0, 472);
			this.gbGesamtwert.Name = "gbGesamtwert";
			this.gbGesamtwert.Size = new System.Drawing.Size(538, 96);
			this.gbGesamtwert.TabIndex = 3;
			this.gbGesamtwert.TabStop = false;
			this.gbGesamtwert.Text = "Gesamtsumme aller markierten Belege";
			            // 
			            // tbGesamtSteuer
			            // 
            this.tbGesamtSteuer.BackColor = System.Drawing.SystemColors.Window;
            this.tbGesamtSteuer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbGesamtSteuer.Location = new System.Drawing.Point(358, 24);
            this.tbGesamtSteuer.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbGesamtSteuer.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbGesamtSteuer.Name = "tbGesamtSteuer";
            this.tbGesamtSteuer.Size = new System.Drawing.Size(176, 21);
            this.tbGesamtSteuer.TabIndex = 1;
            this.tbGesamtSteuer.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(8, 56);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(82, 21);
            this.label25.TabIndex = 44;
            this.label25.Text = "Brutto";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            			// 
			// label24
			// 
            this.label24.Location = new System.Drawing.Point(278, 24);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(106, 21);
            this.label24.TabIndex = 43;
            this.label24.Text = "Steuer";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            			// 
			// tbGesamtNetto
			// 
            this.tbGesamtNetto.BackColor = System.Drawing.SystemColors.Window;
            this.tbGesamtNetto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbGesamtNetto.Location = new System.Drawing.Point(102, 24);
            this.tbGesamtNetto.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbGesamtNetto.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbGesamtNetto.Name = "tbGesamtNetto";
            this.tbGesamtNetto.Size = new System.Drawing.Size(168, 21);
            this.tbGesamtNetto.TabIndex = 0;
            this.tbGesamtNetto.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            			// 
            // label21
            // 
			this.label21.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label21.ForeColor = System.Drawing.Color.Black;
            this.label21.Location = new System.Drawing.Point(278, 56);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(170, 21);
            this.label21.TabIndex = 33;
            this.label21.Text = "Anzahl Belege";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            			// 
			// tbBelegAnzahl
			// 
            this.tbBelegAnzahl.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegAnzahl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbBelegAnzahl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBelegAnzahl.Format = "";
            this.tbBelegAnzahl.Location = new System.Drawing.Point(454, 56);
            this.tbBelegAnzahl.MaxLength = 11;
            this.tbBelegAnzahl.Name = "tbBelegAnzahl";
            this.tbBelegAnzahl.Size = new System.Drawing.Size(80, 21);
            this.tbBelegAnzahl.TabIndex = 3;
            			// 
			// tbGesamtBrutto
			// 
            this.tbGesamtBrutto.BackColor = System.Drawing.SystemColors.Window;
            this.tbGesamtBrutto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbGesamtBrutto.Location = new System.Drawing.Point(102, 56);
            this.tbGesamtBrutto.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbGesamtBrutto.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbGesamtBrutto.Name = "tbGesamtBrutto";
            this.tbGesamtBrutto.Size = new System.Drawing.Size(168, 21);
            this.tbGesamtBrutto.TabIndex = 2;
            this.tbGesamtBrutto.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            			// 
			// label22
			// 
            this.label22.Location = new System.Drawing.Point(8, 24);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(82, 21);
            this.label22.TabIndex = 5;
            this.label22.Text = "Netto";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            			// 
			// gbBeleg
			// 
			this.gbBeleg.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
            this.gbBeleg.Controls.Add(this.tbEnergiezuschlag);
            this.gbBeleg.Controls.Add(this.zephirLabel1);
            this.gbBeleg.Controls.Add(this.cbFolgemonat);
            this.gbBeleg.Controls.Add(this.cbFixeTermine);
			this.gbBeleg.Controls.Add(this.laWährung);
            this.gbBeleg.Controls.Add(this.cobZahlungsart);
            this.gbBeleg.Controls.Add(this.label31);
			this.gbBeleg.Controls.Add(this.tbKontoArt);
            this.gbBeleg.Controls.Add(this.tbKontoName);
            this.gbBeleg.Controls.Add(this.label4);
            this.gbBeleg.Controls.Add(this.tbKontoNr);
            this.gbBeleg.Controls.Add(this.tbSkonto2);
            this.gbBeleg.Controls.Add(this.label11);
            this.gbBeleg.Controls.Add(this.dateSkTage2);
            this.gbBeleg.Controls.Add(this.label9);
            this.gbBeleg.Controls.Add(this.tbSkonto1);
            this.gbBeleg.Controls.Add(this.label10);
            this.gbBeleg.Controls.Add(this.dateFälligNetto);
            this.gbBeleg.Controls.Add(this.label12);
            this.gbBeleg.Controls.Add(this.dateSKTage1);
            this.gbBeleg.Controls.Add(this.label7);
            this.gbBeleg.Controls.Add(this.label8);
            this.gbBeleg.Controls.Add(this.tbZahlBedText);
            this.gbBeleg.Controls.Add(this.tbRabatte);
            this.gbBeleg.Controls.Add(this.label19);
            this.gbBeleg.Controls.Add(this.tbBelegSteuer);
            this.gbBeleg.Controls.Add(this.label20);
            this.gbBeleg.Controls.Add(this.tbBelegBrutto);
            this.gbBeleg.Controls.Add(this.label13);
            this.gbBeleg.Controls.Add(this.tbBelegNetto);
            this.gbBeleg.Controls.Add(this.label3);
            this.gbBeleg.Controls.Add(this.label23);
            this.gbBeleg.Controls.Add(this.label16);
            this.gbBeleg.Controls.Add(this.label5);
            this.gbBeleg.Controls.Add(this.tbSteuerBetrag3);
            this.gbBeleg.Controls.Add(this.tbStSchl3);
            this.gbBeleg.Controls.Add(this.label18);
            this.gbBeleg.Controls.Add(this.tbSteuerBetrag2);
            this.gbBeleg.Controls.Add(this.tbStSchl2);
            this.gbBeleg.Controls.Add(this.label6);
            this.gbBeleg.Controls.Add(this.tbSteuerBetrag1);
            this.gbBeleg.Controls.Add(this.label17);
            this.gbBeleg.Controls.Add(this.tbStSchl1);
            this.gbBeleg.Controls.Add(this.label15);
            this.gbBeleg.Controls.Add(this.label14);
            this.gbBeleg.Controls.Add(this.label2);
            this.gbBeleg.Controls.Add(this.tbBelegNr2);
            this.gbBeleg.Controls.Add(this.dateBelegDatum);
            this.gbBeleg.Controls.Add(this.cobBezug);
            this.gbBeleg.Controls.Add(this.label1);
            this.gbBeleg.Controls.Add(this.tbBelegNr1);
			this.gbBeleg.Location = new System.Drawing.Point(0, 48);
			this.gbBeleg.Name = "gbBeleg";
			this.gbBeleg.Size = new System.Drawing.Size(538, 424);
			this.gbBeleg.TabIndex = 1;
			this.gbBeleg.TabStop = false;
			this.gbBeleg.Text = "Belegdaten";
			            // 
			            // cbFolgemonat
			            // 
			this.cbFolgemonat.AutoSize = true;
			this.cbFolgemonat.Location = new System.Drawing.Point(173, 344);
			this.cbFolgemonat.Name = "cbFolgemonat";
			this.cbFolgemonat.Size = new System.Drawing.Size(92, 19);
			this.cbFolgemonat.TabIndex = 71;
			this.cbFolgemonat.Text = "Folgemonat";
			this.cbFolgemonat.UseVisualStyleBackColor = true;
			            // 
			            // cbFixeTermine
			            // 
			this.cbFixeTermine.AutoSize = true;
			this.cbFixeTermine.Location = new System.Drawing.Point(173, 312);
			this.cbFixeTermine.Name = "cbFixeTermine";
			this.cbFixeTermine.Size = new System.Drawing.Size(96, 19);
			this.cbFixeTermine.TabIndex = 70;
			this.cbFixeTermine.Text = "Fixe Termine";
			this.cbFixeTermine.UseVisualStyleBackColor = true;
			            // 
			// laWährung
			// 
            this.laWährung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.laWährung.ForeColor = System.Drawing.Color.Red;
            this.laWährung.Location = new System.Drawing.Point(278, 408);
            this.laWährung.Name = "laWährung";
            this.laWährung.Size = new System.Drawing.Size(256, 23);
            this.laWährung.TabIndex = 69;
            this.laWährung.Text = "Belegwährung: ? / Kurs: 1.2222";
            this.laWährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            			// 
			// cobZahlungsart
			// 
            this.cobZahlungsart.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobZahlungsart.Location = new System.Drawing.Point(102, 376);
            this.cobZahlungsart.Name = "cobZahlungsart";
            this.cobZahlungsart.SelectedID = 0;
            this.cobZahlungsart.Size = new System.Drawing.Size(168, 23);
            this.cobZahlungsart.TabIndex = 68;
            			// 
			// label31
			// 
            this.label31.Location = new System.Drawing.Point(8, 376);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(96, 24);
            this.label31.TabIndex = 67;
            this.label31.Text = "Zahlungsart";
            this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            			// 
			// tbKontoArt
			// 
            this.tbKontoArt.BackColor = System.Drawing.SystemColors.Window;
            this.tbKontoArt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKontoArt.Location = new System.Drawing.Point(102, 24);
            this.tbKontoArt.MaxLength = 32767;
            this.tbKontoArt.Name = "tbKontoArt";
            this.tbKontoArt.Size = new System.Drawing.Size(27, 21);
            this.tbKontoArt.TabIndex = 61;
            			// 
			// tbKontoName
			// 
            this.tbKontoName.BackColor = System.Drawing.SystemColors.Window;
            this.tbKontoName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKontoName.Location = new System.Drawing.Point(278, 24);
            this.tbKontoName.MaxLength = 32767;
            this.tbKontoName.Name = "tbKontoName";
            this.tbKontoName.Size = new System.Drawing.Size(256, 21);
            this.tbKontoName.TabIndex = 63;
            			// 
			// label4
			// 
            this.label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label4.Location = new System.Drawing.Point(8, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(70, 32);
            this.label4.TabIndex = 64;
            this.label4.Text = "Personen- konto";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            			// 
			// tbKontoNr
			// 
            this.tbKontoNr.BackColor = System.Drawing.SystemColors.Window;
            this.tbKontoNr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKontoNr.Location = new System.Drawing.Point(135, 24);
            this.tbKontoNr.MaxLength = 11;
            this.tbKontoNr.Name = "tbKontoNr";
            this.tbKontoNr.Size = new System.Drawing.Size(135, 21);
            this.tbKontoNr.TabIndex = 62;
            			// 
			// tbSkonto2
			// 
            this.tbSkonto2.BackColor = System.Drawing.SystemColors.Window;
            this.tbSkonto2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSkonto2.Location = new System.Drawing.Point(102, 344);
            this.tbSkonto2.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbSkonto2.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbSkonto2.Name = "tbSkonto2";
            this.tbSkonto2.Size = new System.Drawing.Size(64, 21);
            this.tbSkonto2.TabIndex = 53;
            this.tbSkonto2.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 344);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(104, 21);
            this.label11.TabIndex = 60;
            this.label11.Text = "Skontosatz 2";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            			// 
			// dateSkTage2
			// 
			this.dateSkTage2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
			this.dateSkTage2.Location = new System.Drawing.Point(446, 376);
			this.dateSkTage2.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateSkTage2.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateSkTage2.Name = "dateSkTage2";
			this.dateSkTage2.Size = new System.Drawing.Size(88, 21);
			this.dateSkTage2.TabIndex = 54;
			this.dateSkTage2.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.dateSkTage2.Uhrzeitmöglich = false;
			            // 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(278, 376);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(154, 19);
			this.label9.TabIndex = 59;
			this.label9.Text = "Fällig mit Skonto2";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSkonto1
			// 
			this.tbSkonto1.BackColor = System.Drawing.SystemColors.Window;
			this.tbSkonto1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSkonto1.Location = new System.Drawing.Point(102, 312);
			this.tbSkonto1.MaxValue = new decimal(new int[] {
			-727379969,
			232,
			0,
			0});
			this.tbSkonto1.MinValue = new decimal(new int[] {
			-727379969,
			232,
			0,
			-2147483648});
			this.tbSkonto1.Name = "tbSkonto1";
			this.tbSkonto1.Size = new System.Drawing.Size(64, 21);
			this.tbSkonto1.TabIndex = 51;
			this.tbSkonto1.Value = new decimal(new int[] {
			0,
			0,
			0,
			131072});
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 312);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(82, 21);
			this.label10.TabIndex = 58;
			this.label10.Text = "Skontosatz 1";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateFälligNetto
			// 
			this.dateFälligNetto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
			this.dateFälligNetto.Location = new System.Drawing.Point(446, 312);
			this.dateFälligNetto.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateFälligNetto.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateFälligNetto.Name = "dateFälligNetto";
			this.dateFälligNetto.Size = new System.Drawing.Size(88, 21);
			this.dateFälligNetto.TabIndex = 50;
			this.dateFälligNetto.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.dateFälligNetto.Uhrzeitmöglich = false;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(278, 312);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(154, 21);
			this.label12.TabIndex = 57;
			this.label12.Text = "Fällig Netto";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateSKTage1
			// 
			this.dateSKTage1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
			this.dateSKTage1.Location = new System.Drawing.Point(446, 344);
			this.dateSKTage1.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateSKTage1.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateSKTage1.Name = "dateSKTage1";
			this.dateSKTage1.Size = new System.Drawing.Size(88, 21);
			this.dateSKTage1.TabIndex = 52;
			this.dateSKTage1.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.dateSKTage1.Uhrzeitmöglich = false;
			            // 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(278, 344);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(154, 19);
			this.label7.TabIndex = 56;
			this.label7.Text = "Fällig mit Skonto1";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			            // 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 280);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(74, 30);
			this.label8.TabIndex = 55;
			this.label8.Text = "Zahlungsbedingung";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			            // 
			// tbZahlBedText
			// 
			this.tbZahlBedText.BackColor = System.Drawing.SystemColors.Window;
			this.tbZahlBedText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZahlBedText.Location = new System.Drawing.Point(102, 280);
			this.tbZahlBedText.MaxLength = 32767;
			this.tbZahlBedText.Name = "tbZahlBedText";
			this.tbZahlBedText.Size = new System.Drawing.Size(163, 21);
			this.tbZahlBedText.TabIndex = 49;
			            // 
			            // tbRabatte
			            // 
			this.tbRabatte.BackColor = System.Drawing.SystemColors.Window;
			this.tbRabatte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbRabatte.Location = new System.Drawing.Point(430, 152);
			this.tbRabatte.MaxValue = new decimal(new int[] {
			-727379969,
			232,
			0,
			0});
			this.tbRabatte.MinValue = new decimal(new int[] {
			-727379969,
			232,
			0,
			-2147483648});
			this.tbRabatte.Name = "tbRabatte";
			this.tbRabatte.Size = new System.Drawing.Size(104, 21);
			this.tbRabatte.TabIndex = 7;
			this.tbRabatte.Value = new decimal(new int[] {
			0,
			0,
			0,
			131072});
			            // 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(278, 152);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(138, 21);
			this.label19.TabIndex = 44;
			this.label19.Text = "Rabatte";
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			            // 
			            // tbBelegSteuer
			            // 
			this.tbBelegSteuer.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegSteuer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegSteuer.Location = new System.Drawing.Point(390, 88);
			this.tbBelegSteuer.MaxValue = new decimal(new int[] {
			1316134911,
			2328,
			0,
			0});
			this.tbBelegSteuer.MinValue = new decimal(new int[] {
			1316134911,
			2328,
			0,
			-2147483648});
			this.tbBelegSteuer.Name = "tbBelegSteuer";
			this.tbBelegSteuer.Size = new System.Drawing.Size(144, 21);
			this.tbBelegSteuer.TabIndex = 3;
			this.tbBelegSteuer.Value = new decimal(new int[] {
			1942892496,
			2874,
			0,
			131072});
			            // 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(278, 88);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(106, 21);
			this.label20.TabIndex = 42;
			this.label20.Text = "Steuer";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			            // 
			            // tbBelegBrutto
			            // 
			this.tbBelegBrutto.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegBrutto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegBrutto.Location = new System.Drawing.Point(102, 120);
			this.tbBelegBrutto.MaxValue = new decimal(new int[] {
			1316134911,
			2328,
			0,
			0});
			this.tbBelegBrutto.MinValue = new decimal(new int[] {
			1316134911,
			2328,
			0,
			-2147483648});
			this.tbBelegBrutto.Name = "tbBelegBrutto";
			this.tbBelegBrutto.Size = new System.Drawing.Size(168, 21);
			this.tbBelegBrutto.TabIndex = 4;
			this.tbBelegBrutto.Value = new decimal(new int[] {
			1942892496,
			2874,
			0,
			131072});
			            // 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 120);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(74, 21);
			this.label13.TabIndex = 40;
			this.label13.Text = "Brutto";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			            // 
			            // tbBelegNetto
			            // 
			this.tbBelegNetto.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegNetto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegNetto.Location = new System.Drawing.Point(102, 88);
			this.tbBelegNetto.MaxValue = new decimal(new int[] {
			1316134911,
			2328,
			0,
			0});
			this.tbBelegNetto.MinValue = new decimal(new int[] {
			1316134911,
			2328,
			0,
			-2147483648});
			this.tbBelegNetto.Name = "tbBelegNetto";
			this.tbBelegNetto.Size = new System.Drawing.Size(168, 21);
			this.tbBelegNetto.TabIndex = 2;
			this.tbBelegNetto.Value = new decimal(new int[] {
			1942892496,
			2874,
			0,
			131072});
			            // 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(74, 21);
			this.label3.TabIndex = 38;
			this.label3.Text = "Netto";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			            // 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(278, 120);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(138, 21);
			this.label23.TabIndex = 32;
			this.label23.Text = "Bezug";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			            // 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(278, 280);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(138, 21);
			this.label16.TabIndex = 31;
			this.label16.Text = "Steuerbetrag 3";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			            // 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(278, 248);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(138, 21);
			this.label5.TabIndex = 30;
			this.label5.Text = "Steuerbetrag 2";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			            // 
			            // tbSteuerBetrag3
			            // 
			this.tbSteuerBetrag3.BackColor = System.Drawing.SystemColors.Window;
			this.tbSteuerBetrag3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSteuerBetrag3.Location = new System.Drawing.Point(430, 280);
			this.tbSteuerBetrag3.MaxValue = new decimal(new int[] {
			1316134911,
			2328,
			0,
			0});
			this.tbSteuerBetrag3.MinValue = new decimal(new int[] {
			1316134911,
			2328,
			0,
			-2147483648});
			this.tbSteuerBetrag3.Name = "tbSteuerBetrag3";
			this.tbSteuerBetrag3.Size = new System.Drawing.Size(104, 21);
			this.tbSteuerBetrag3.TabIndex = 13;
			this.tbSteuerBetrag3.Value = new decimal(new int[] {
			0,
			0,
			0,
			131072});
			            // 
			// tbStSchl3
			// 
			this.tbStSchl3.BackColor = System.Drawing.SystemColors.Window;
			this.tbStSchl3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbStSchl3.Location = new System.Drawing.Point(177, 248);
			this.tbStSchl3.MaxLength = 11;
			this.tbStSchl3.Name = "tbStSchl3";
			this.tbStSchl3.Size = new System.Drawing.Size(88, 21);
			this.tbStSchl3.TabIndex = 12;
			            // 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(8, 248);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(152, 21);
			this.label18.TabIndex = 23;
			this.label18.Text = "StSchl. 3";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			            // 
			            // tbSteuerBetrag2
			            // 
			this.tbSteuerBetrag2.BackColor = System.Drawing.SystemColors.Window;
			this.tbSteuerBetrag2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSteuerBetrag2.Location = new System.Drawing.Point(430, 248);
			this.tbSteuerBetrag2.MaxValue = new decimal(new int[] {
			1316134911,
			2328,
			0,
			0});
			this.tbSteuerBetrag2.MinValue = new decimal(new int[] {
			1316134911,
			2328,
			0,
			-2147483648});
			this.tbSteuerBetrag2.Name = "tbSteuerBetrag2";
			this.tbSteuerBetrag2.Size = new System.Drawing.Size(104, 21);
			this.tbSteuerBetrag2.TabIndex = 11;
			this.tbSteuerBetrag2.Value = new decimal(new int[] {
			0,
			0,
			0,
			131072});
			            // 
			// tbStSchl2
			// 
			this.tbStSchl2.BackColor = System.Drawing.SystemColors.Window;
			this.tbStSchl2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbStSchl2.Location = new System.Drawing.Point(177, 216);
			this.tbStSchl2.MaxLength = 11;
			this.tbStSchl2.Name = "tbStSchl2";
			this.tbStSchl2.Size = new System.Drawing.Size(88, 21);
			this.tbStSchl2.TabIndex = 10;
			            // 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 216);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(152, 21);
			this.label6.TabIndex = 19;
			this.label6.Text = "StSchl. 2";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			            // 
			            // tbSteuerBetrag1
			            // 
			this.tbSteuerBetrag1.BackColor = System.Drawing.SystemColors.Window;
			this.tbSteuerBetrag1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSteuerBetrag1.Location = new System.Drawing.Point(430, 216);
			this.tbSteuerBetrag1.MaxValue = new decimal(new int[] {
			1316134911,
			2328,
			0,
			0});
			this.tbSteuerBetrag1.MinValue = new decimal(new int[] {
			1316134911,
			2328,
			0,
			-2147483648});
			this.tbSteuerBetrag1.Name = "tbSteuerBetrag1";
			this.tbSteuerBetrag1.Size = new System.Drawing.Size(104, 21);
			this.tbSteuerBetrag1.TabIndex = 9;
			this.tbSteuerBetrag1.Value = new decimal(new int[] {
			0,
			0,
			0,
			131072});
			            // 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(278, 216);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(138, 21);
			this.label17.TabIndex = 17;
			this.label17.Text = "Steuerbetrag 1";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			            // 
			            // tbStSchl1
			            // 
			this.tbStSchl1.BackColor = System.Drawing.SystemColors.Window;
			this.tbStSchl1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbStSchl1.Location = new System.Drawing.Point(177, 184);
			this.tbStSchl1.MaxLength = 11;
			this.tbStSchl1.Name = "tbStSchl1";
			this.tbStSchl1.Size = new System.Drawing.Size(88, 21);
			this.tbStSchl1.TabIndex = 8;
			            // 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(8, 184);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(152, 21);
			this.label15.TabIndex = 14;
			this.label15.Text = "StSchl. 1";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			            // 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 152);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(152, 21);
			this.label14.TabIndex = 13;
			this.label14.Text = "Belegdatum";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			            // 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(278, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(106, 21);
			this.label2.TabIndex = 3;
			this.label2.Text = "Belegnr. 2";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			            // 
			            // tbBelegNr2
			            // 
			this.tbBelegNr2.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegNr2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegNr2.Location = new System.Drawing.Point(390, 56);
			this.tbBelegNr2.MaxLength = 32767;
			this.tbBelegNr2.Name = "tbBelegNr2";
			this.tbBelegNr2.Size = new System.Drawing.Size(144, 21);
			this.tbBelegNr2.TabIndex = 1;
			            // 
			            // dateBelegDatum
			            // 
			this.dateBelegDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
			this.dateBelegDatum.Location = new System.Drawing.Point(177, 152);
			this.dateBelegDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBelegDatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateBelegDatum.Name = "dateBelegDatum";
			this.dateBelegDatum.Size = new System.Drawing.Size(88, 21);
			this.dateBelegDatum.TabIndex = 6;
			this.dateBelegDatum.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.dateBelegDatum.Uhrzeitmöglich = false;
			            // 
			            // cobBezug
			            // 
			this.cobBezug.BackColor = System.Drawing.SystemColors.Window;
			this.cobBezug.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cobBezug.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobBezug.Location = new System.Drawing.Point(430, 120);
			this.cobBezug.Name = "cobBezug";
			this.cobBezug.SelectedID = 0;
			this.cobBezug.Size = new System.Drawing.Size(104, 23);
			this.cobBezug.TabIndex = 5;
			            // 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(74, 21);
			this.label1.TabIndex = 3;
			this.label1.Text = "Belegnr. 1";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			            // 
			            // tbBelegNr1
			            // 
			this.tbBelegNr1.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegNr1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegNr1.Location = new System.Drawing.Point(102, 56);
			this.tbBelegNr1.MaxLength = 32767;
			this.tbBelegNr1.Name = "tbBelegNr1";
			this.tbBelegNr1.Size = new System.Drawing.Size(168, 21);
			this.tbBelegNr1.TabIndex = 1;
			// 
			// tabQuellensteuer
			// 
			this.tabQuellensteuer.BackColor = System.Drawing.SystemColors.Control;
			this.tabQuellensteuer.Controls.Add(this.ucQuellensteuer);
			this.tabQuellensteuer.Location = new System.Drawing.Point(4, 24);
			this.tabQuellensteuer.Name = "tabQuellensteuer";
			this.tabQuellensteuer.Padding = new System.Windows.Forms.Padding(3);
			this.tabQuellensteuer.Size = new System.Drawing.Size(541, 569);
			this.tabQuellensteuer.TabIndex = 1;
			this.tabQuellensteuer.Text = "Quellensteuer";
			// 
			// ucQuellensteuer
			// 
			this.ucQuellensteuer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucQuellensteuer.Location = new System.Drawing.Point(3, 3);
			this.ucQuellensteuer.Name = "ucQuellensteuer";
			this.ucQuellensteuer.Size = new System.Drawing.Size(535, 563);
			this.ucQuellensteuer.TabIndex = 0;
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tsVerbuchen
			// 
			this.tsVerbuchen.AutoSize = false;
			this.tsVerbuchen.Image = ((System.Drawing.Image)(resources.GetObject("tsVerbuchen.Image")));
			this.tsVerbuchen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsVerbuchen.ImageScaling = ToolStripItemImageScaling.None;
			this.tsVerbuchen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsVerbuchen.Name = "tsVerbuchen";
			this.tsVerbuchen.Size = new System.Drawing.Size(70, 36);
			this.tsVerbuchen.Text = "Buchen";
			this.tsVerbuchen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsVerbuchen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsVerbuchen.ToolTipText = "F2 - Buchen der ausgewählten Belege";
			//
            // tsAlleBuchen
            // 
            this.tsAlleBuchen.AutoSize = false;
            this.tsAlleBuchen.Image = ((System.Drawing.Image)(resources.GetObject("tsAlleBuchen.Image")));
            this.tsAlleBuchen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsAlleBuchen.ImageScaling = ToolStripItemImageScaling.None;
            this.tsAlleBuchen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsAlleBuchen.Name = "tsAlleBuchen";
            this.tsAlleBuchen.Size = new System.Drawing.Size(70, 36);
            this.tsAlleBuchen.Text = "Alle buchen";
            this.tsAlleBuchen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsAlleBuchen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsAlleBuchen.ToolTipText = "Strg+F2 - Buchen aller abgeschlossenen Belege";
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left)));
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.Location = new System.Drawing.Point(1, 48);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(452, 596);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 0;			
			// 
			// tbEnergiezuschlag
			// 
			this.tbEnergiezuschlag.BackColor = System.Drawing.SystemColors.Window;
			this.tbEnergiezuschlag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEnergiezuschlag.Location = new System.Drawing.Point(430, 184);
			this.tbEnergiezuschlag.MaxValue = new decimal(new int[] {
			-727379969,
			232,
			0,
			0});
			this.tbEnergiezuschlag.MinValue = new decimal(new int[] {
			-727379969,
			232,
			0,
			-2147483648});
			this.tbEnergiezuschlag.Name = "tbEnergiezuschlag";
			this.tbEnergiezuschlag.Size = new System.Drawing.Size(104, 21);
			this.tbEnergiezuschlag.TabIndex = 74;
			this.tbEnergiezuschlag.Value = new decimal(new int[] {
			0,
			0,
			0,
			131072});
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(278, 184);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(138, 21);
			this.zephirLabel1.TabIndex = 75;
			this.zephirLabel1.Text = "Zuschläge";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// BelegBuchenFormular
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1008, 645);
			this.Controls.Add(this.tcFormular);
			this.Controls.Add(this.ucSuchPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BelegBuchenFormular";
			this.Text = "BelegVerbuchen";
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.tcFormular.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.gbSitzung.ResumeLayout(false);
			this.gbGesamtwert.ResumeLayout(false);
			this.gbGesamtwert.PerformLayout();
			this.gbBeleg.ResumeLayout(false);
			this.gbBeleg.PerformLayout();
			this.tabQuellensteuer.ResumeLayout(false);
			this.ResumeLayout(false);
			}
		//###########################################################################################################################
		#endregion
		}
	}
