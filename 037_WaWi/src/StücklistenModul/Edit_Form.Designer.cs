namespace StücklistenModul
{
	partial class Edit_Form
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Edit_Form));
			this.cmNeu = new System.Windows.Forms.ContextMenu();
			this.miArtikel = new System.Windows.Forms.MenuItem();
			this.miKatalogartikel = new System.Windows.Forms.MenuItem();
			this.miStückliste = new System.Windows.Forms.MenuItem();
			this.miText = new System.Windows.Forms.MenuItem();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.stücklisteEditLV = new StücklistenModul.StücklisteEditListView();
			this.cmRechteMaustaste = new System.Windows.Forms.ContextMenu();
			this.cmiArtikel = new System.Windows.Forms.MenuItem();
			this.cmiKatalogartikel = new System.Windows.Forms.MenuItem();
			this.cmiStückliste = new System.Windows.Forms.MenuItem();
			this.cmiText = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.cmiPositionBearbeiten = new System.Windows.Forms.MenuItem();
			this.cmiPositionKopieren = new System.Windows.Forms.MenuItem();
			this.cmiPositionLöschen = new System.Windows.Forms.MenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.cbSelect = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbCalcLock = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox31 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.lbDatum = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tpFaktura = new System.Windows.Forms.TabPage();
			this.gbAllgemein = new System.Windows.Forms.GroupBox();
			this.zephirLabel8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtbSumLohnminuten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbLohnkostensumme = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtbLohnkostensatz = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtbBrutto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.zcbPreisliste = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.kostenträgerPicker = new FiBuModul.Kostenstelle.KostenstellePicker();
			this.kostenstellePicker = new FiBuModul.Kostenstelle.KostenstellePicker();
			this.steuerschlüsselPicker1 = new FiBuModul.SteuerschlüsselPicker();
			this.ztbNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbBemerkung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zdpDate = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label27 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label29 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtbNetto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbErtrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtbEK = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbMarge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label28 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label32 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label31 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.dtbArtikelMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbArtikelErtrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbArtikelEK = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbArtikelMarge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.dtbGsRabatt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbRabatt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.btRabattAnwenden = new System.Windows.Forms.Button();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tpDruckparameter = new System.Windows.Forms.TabPage();
			this.gbPosInfo = new System.Windows.Forms.GroupBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.zcbObjektInfo = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.zephirRadioButton1 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.zephirRadioButton2 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.zephirRadioButton3 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.zephirRadioButton4 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.zephirRadioButton5 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.zephirRadioButton6 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.gbDSZ_Pos = new System.Windows.Forms.GroupBox();
			this.gbTS_Reset = new System.Windows.Forms.GroupBox();
			this.checkBox48 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox49 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox50 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox51 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox52 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox53 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.checkBox1 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox32 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox29 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox30 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox35 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.gbTS_Print = new System.Windows.Forms.GroupBox();
			this.checkBox42 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox43 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox44 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox45 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox46 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox47 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox54 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox55 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.gbTS_Add = new System.Windows.Forms.GroupBox();
			this.checkBox41 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox40 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox39 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox38 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox37 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.checkBox36 = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tpBildText = new System.Windows.Forms.TabPage();
			this.groupBox7 = new WindowsControlLibrary.FocusableGroupBox();
			this.mehrsprachenTextTab1 = new WindowsControlLibrary.SpecialControls.MehrsprachenTextTab();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.pictureHolder1 = new WindowsControlLibrary.SpecialControls.PictureHolder();
			this.tpKategorien = new System.Windows.Forms.TabPage();
			this.gbStücklistenkategorien = new System.Windows.Forms.GroupBox();
			this.ucStücklistenKategorien = new WindowsControlLibrary.KategorienControls.KategorienListenAnzeige();
			this.cmBerechnen = new System.Windows.Forms.ContextMenu();
			this.miEKneu_rechnen = new System.Windows.Forms.MenuItem();
			this.miPLneu_rechnen = new System.Windows.Forms.MenuItem();
			this.groupBox2.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tpFaktura.SuspendLayout();
			this.gbAllgemein.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.tpDruckparameter.SuspendLayout();
			this.gbPosInfo.SuspendLayout();
			this.gbDSZ_Pos.SuspendLayout();
			this.gbTS_Reset.SuspendLayout();
			this.panel1.SuspendLayout();
			this.gbTS_Print.SuspendLayout();
			this.gbTS_Add.SuspendLayout();
			this.tpBildText.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.tpKategorien.SuspendLayout();
			this.gbStücklistenkategorien.SuspendLayout();
			this.SuspendLayout();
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
			this.imageList.Images.SetKeyName(18, "Historie.gif");
			this.imageList.Images.SetKeyName(19, "reload.gif");
			this.imageList.Images.SetKeyName(20, "lkw2.gif");
			this.toolBar.ButtonSize = new System.Drawing.Size(70, 40);
			this.toolBar.Size = new System.Drawing.Size(1012, 50);
			this.buBearbeiten.Enabled = false;
			this.buBearbeiten.ToolTipText = "Ausgewählte Position bearbeiten";
			this.buDrucken.ToolTipText = "Druckt die aktuelle Stückliste aus";
			this.buDrucken.Visible = true;
			this.buKopieren.Enabled = false;
			this.buKopieren.ToolTipText = "Erstellt eine Kopie der ausgewählten Position";
			this.buKopieren.Visible = true;
			this.buLöschen.Enabled = false;
			this.buLöschen.ToolTipText = "Löscht eine ausgewählte Position";
			this.buNeu.DropDownMenu = this.cmNeu;
			this.buNeu.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.buNeu.ToolTipText = "Erstellt eine neue Stücklistenposition";
			this.buSpeichern.Enabled = false;
			this.buSpeichern.ToolTipText = "Speichert die aktuelle Stückliste";
			this.buVerwerfen.Enabled = false;
			this.cmNeu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miArtikel,
            this.miKatalogartikel,
            this.miStückliste,
            this.miText});
			this.miArtikel.Index = 0;
			this.miArtikel.Shortcut = System.Windows.Forms.Shortcut.Alt1;
			this.miArtikel.Text = "Artikel";
			this.miArtikel.Click += new System.EventHandler(this.miArtikel_Click);
			this.miKatalogartikel.Index = 1;
			this.miKatalogartikel.Shortcut = System.Windows.Forms.Shortcut.Alt2;
			this.miKatalogartikel.Text = "Katalogartikel";
			this.miKatalogartikel.Click += new System.EventHandler(this.miKatalogartikel_Click);
			this.miStückliste.Index = 2;
			this.miStückliste.Shortcut = System.Windows.Forms.Shortcut.Alt3;
			this.miStückliste.Text = "Stückliste";
			this.miStückliste.Click += new System.EventHandler(this.miStückliste_Click);
			this.miText.Index = 3;
			this.miText.Shortcut = System.Windows.Forms.Shortcut.Alt4;
			this.miText.Text = "Text";
			this.miText.Click += new System.EventHandler(this.miText_Click);
			this.groupBox2.Anchor = (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.stücklisteEditLV);
			this.groupBox2.Location = new System.Drawing.Point(4, 272);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(1006, 374);
			this.groupBox2.TabIndex = 39;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = " Positionen";
			this.stücklisteEditLV.AllowColumnReorder = true;
			this.stücklisteEditLV.AllowDrop = true;
			this.stücklisteEditLV.Anchor = (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.stücklisteEditLV.AutoSelect = true;
			this.stücklisteEditLV.BackColor = System.Drawing.SystemColors.Window;
			this.stücklisteEditLV.ContextMenu = this.cmRechteMaustaste;
			this.stücklisteEditLV.ForeColor = System.Drawing.SystemColors.ControlText;
			this.stücklisteEditLV.FullRowSelect = true;
			this.stücklisteEditLV.GridLines = true;
			this.stücklisteEditLV.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.stücklisteEditLV.HideSelection = false;
			this.stücklisteEditLV.Location = new System.Drawing.Point(8, 16);
			this.stücklisteEditLV.Name = "stücklisteEditLV";
			this.stücklisteEditLV.Protected = false;
			this.stücklisteEditLV.Size = new System.Drawing.Size(990, 351);
			this.stücklisteEditLV.TabIndex = 0;
			this.stücklisteEditLV.TabStop = false;
			this.stücklisteEditLV.UseCompatibleStateImageBehavior = false;
			this.stücklisteEditLV.View = System.Windows.Forms.View.Details;
			this.stücklisteEditLV.ItemActivate += new System.EventHandler(this.stücklisteEditLV_ItemActivate);
			this.stücklisteEditLV.Enter += new System.EventHandler(this.stücklisteEditLV_Enter);
			this.stücklisteEditLV.Leave += new System.EventHandler(this.stücklisteEditLV_Leave);
			this.stücklisteEditLV.DragDrop += new System.Windows.Forms.DragEventHandler(this.stücklisteEditLV_DragDrop);
			this.stücklisteEditLV.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.stücklisteEditLV_ItemDrag);
			this.stücklisteEditLV.SelectedIndexChanged += new System.EventHandler(this.stücklisteEditLV_SelectedIndexChanged);
			this.stücklisteEditLV.DoubleClick += new System.EventHandler(this.stücklisteEditLV_DoubleClick);
			this.stücklisteEditLV.DragOver += new System.Windows.Forms.DragEventHandler(this.stücklisteEditLV_DragOver);
			this.cmRechteMaustaste.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.cmiArtikel,
            this.cmiKatalogartikel,
            this.cmiStückliste,
            this.cmiText,
            this.menuItem3,
            this.cmiPositionBearbeiten,
            this.cmiPositionKopieren,
            this.cmiPositionLöschen});
			this.cmRechteMaustaste.Popup += new System.EventHandler(this.cmRechteMaustaste_Popup);
			this.cmiArtikel.Index = 0;
			this.cmiArtikel.Shortcut = System.Windows.Forms.Shortcut.Alt1;
			this.cmiArtikel.Text = "Artikel";
			this.cmiArtikel.Click += new System.EventHandler(this.cmiArtikel_Click);
			this.cmiKatalogartikel.Index = 1;
			this.cmiKatalogartikel.Shortcut = System.Windows.Forms.Shortcut.Alt2;
			this.cmiKatalogartikel.Text = "Katalogartikel";
			this.cmiKatalogartikel.Click += new System.EventHandler(this.cmiKatalogartikel_Click);
			this.cmiStückliste.Index = 2;
			this.cmiStückliste.Shortcut = System.Windows.Forms.Shortcut.Alt3;
			this.cmiStückliste.Text = "Stückliste";
			this.cmiStückliste.Click += new System.EventHandler(this.cmiStückliste_Click);
			this.cmiText.Index = 3;
			this.cmiText.Shortcut = System.Windows.Forms.Shortcut.Alt4;
			this.cmiText.Text = "Text";
			this.cmiText.Click += new System.EventHandler(this.cmiText_Click);
			this.menuItem3.Index = 4;
			this.menuItem3.Text = "-";
			this.cmiPositionBearbeiten.Index = 5;
			this.cmiPositionBearbeiten.Shortcut = System.Windows.Forms.Shortcut.Alt5;
			this.cmiPositionBearbeiten.Text = "Position Bearbeiten";
			this.cmiPositionBearbeiten.Click += new System.EventHandler(this.cmiPositionBearbeiten_Click);
			this.cmiPositionKopieren.Enabled = false;
			this.cmiPositionKopieren.Index = 6;
			this.cmiPositionKopieren.Shortcut = System.Windows.Forms.Shortcut.Alt6;
			this.cmiPositionKopieren.Text = "Position Kopieren";
			this.cmiPositionKopieren.Click += new System.EventHandler(this.cmiPositionKopieren_Click);
			this.cmiPositionLöschen.Index = 7;
			this.cmiPositionLöschen.Shortcut = System.Windows.Forms.Shortcut.Alt7;
			this.cmiPositionLöschen.Text = "Position Löschen";
			this.cmiPositionLöschen.Click += new System.EventHandler(this.cmiPositionLöschen_Click);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "up.gif");
			this.imageList1.Images.SetKeyName(1, "down.gif");
			this.imageList1.Images.SetKeyName(2, "reload.gif");
			this.imageList1.Images.SetKeyName(3, "import.ico");
			this.imageList1.Images.SetKeyName(4, "import.ico");
			this.cbSelect.AutoCheck = false;
			this.cbSelect.Location = new System.Drawing.Point(188, 114);
			this.cbSelect.Name = "cbSelect";
			this.cbSelect.Size = new System.Drawing.Size(68, 20);
			this.cbSelect.TabIndex = 2;
			this.cbSelect.Tag = "18";
			this.cbSelect.Text = "Markiert";
			this.toolTip.SetToolTip(this.cbSelect, "[F12]");
			this.cbSelect.Click += new System.EventHandler(this.cbSelect_Click);
			this.cbCalcLock.AutoCheck = false;
			this.cbCalcLock.Location = new System.Drawing.Point(188, 134);
			this.cbCalcLock.Name = "cbCalcLock";
			this.cbCalcLock.Size = new System.Drawing.Size(164, 20);
			this.cbCalcLock.TabIndex = 3;
			this.cbCalcLock.Tag = "19";
			this.cbCalcLock.Text = "Kalkulationssperre (VkP)";
			this.toolTip.SetToolTip(this.cbCalcLock, "[F11]");
			this.cbCalcLock.Click += new System.EventHandler(this.cbCalcLock_Click);
			this.checkBox31.Location = new System.Drawing.Point(8, 110);
			this.checkBox31.Name = "checkBox31";
			this.checkBox31.Size = new System.Drawing.Size(184, 20);
			this.checkBox31.TabIndex = 5;
			this.checkBox31.Tag = "25";
			this.checkBox31.Text = "Unterdrücken in Faktura (UF)";
			this.toolTip.SetToolTip(this.checkBox31, "[F11]");
			this.checkBox31.Click += new System.EventHandler(this.checkBox36_Click);
			this.lbDatum.AccessibleName = "";
			this.lbDatum.Location = new System.Drawing.Point(469, 44);
			this.lbDatum.Name = "lbDatum";
			this.lbDatum.Size = new System.Drawing.Size(84, 20);
			this.lbDatum.TabIndex = 2;
			this.lbDatum.Text = "Angelegt am";
			this.lbDatum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.tabControl1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.tabControl1.ControlGuid = new System.Guid("842e4ef9-230c-4ce0-b388-f9af7866269d");
			this.tabControl1.Controls.Add(this.tpFaktura);
			this.tabControl1.Controls.Add(this.tpDruckparameter);
			this.tabControl1.Controls.Add(this.tpBildText);
			this.tabControl1.Controls.Add(this.tpKategorien);
			this.tabControl1.Location = new System.Drawing.Point(4, 48);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(1006, 222);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			this.tpFaktura.Controls.Add(this.gbAllgemein);
			this.tpFaktura.Controls.Add(this.groupBox1);
			this.tpFaktura.Controls.Add(this.groupBox3);
			this.tpFaktura.Location = new System.Drawing.Point(4, 24);
			this.tpFaktura.Name = "tpFaktura";
			this.tpFaktura.Size = new System.Drawing.Size(998, 194);
			this.tpFaktura.TabIndex = 0;
			this.tpFaktura.Text = " Faktura ";
			this.gbAllgemein.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.gbAllgemein.Controls.Add(this.zephirLabel8);
			this.gbAllgemein.Controls.Add(this.zephirLabel7);
			this.gbAllgemein.Controls.Add(this.dtbSumLohnminuten);
			this.gbAllgemein.Controls.Add(this.dtbLohnkostensumme);
			this.gbAllgemein.Controls.Add(this.zephirLabel4);
			this.gbAllgemein.Controls.Add(this.zephirLabel3);
			this.gbAllgemein.Controls.Add(this.zephirLabel2);
			this.gbAllgemein.Controls.Add(this.zephirLabel1);
			this.gbAllgemein.Controls.Add(this.dtbLohnkostensatz);
			this.gbAllgemein.Controls.Add(this.label19);
			this.gbAllgemein.Controls.Add(this.label17);
			this.gbAllgemein.Controls.Add(this.dtbBrutto);
			this.gbAllgemein.Controls.Add(this.zcbPreisliste);
			this.gbAllgemein.Controls.Add(this.label24);
			this.gbAllgemein.Controls.Add(this.kostenträgerPicker);
			this.gbAllgemein.Controls.Add(this.kostenstellePicker);
			this.gbAllgemein.Controls.Add(this.steuerschlüsselPicker1);
			this.gbAllgemein.Controls.Add(this.ztbNummer);
			this.gbAllgemein.Controls.Add(this.ztbBezeichnung);
			this.gbAllgemein.Controls.Add(this.ztbBemerkung);
			this.gbAllgemein.Controls.Add(this.zdpDate);
			this.gbAllgemein.Controls.Add(this.label5);
			this.gbAllgemein.Controls.Add(this.label4);
			this.gbAllgemein.Controls.Add(this.label25);
			this.gbAllgemein.Controls.Add(this.label27);
			this.gbAllgemein.Controls.Add(this.label29);
			this.gbAllgemein.Controls.Add(this.dtbNetto);
			this.gbAllgemein.Controls.Add(this.dtbErtrag);
			this.gbAllgemein.Controls.Add(this.label30);
			this.gbAllgemein.Controls.Add(this.dtbEK);
			this.gbAllgemein.Controls.Add(this.dtbMarge);
			this.gbAllgemein.Controls.Add(this.label28);
			this.gbAllgemein.Controls.Add(this.label6);
			this.gbAllgemein.Controls.Add(this.label26);
			this.gbAllgemein.Controls.Add(this.lbDatum);
			this.gbAllgemein.Controls.Add(this.label32);
			this.gbAllgemein.Controls.Add(this.label12);
			this.gbAllgemein.Controls.Add(this.label13);
			this.gbAllgemein.Controls.Add(this.label18);
			this.gbAllgemein.Controls.Add(this.label31);
			this.gbAllgemein.Location = new System.Drawing.Point(0, 0);
			this.gbAllgemein.Name = "gbAllgemein";
			this.gbAllgemein.Size = new System.Drawing.Size(996, 146);
			this.gbAllgemein.TabIndex = 1;
			this.gbAllgemein.TabStop = false;
			this.gbAllgemein.Text = " Allgemein";
			this.zephirLabel8.Location = new System.Drawing.Point(554, 118);
			this.zephirLabel8.Name = "zephirLabel8";
			this.zephirLabel8.Size = new System.Drawing.Size(120, 20);
			this.zephirLabel8.TabIndex = 54;
			this.zephirLabel8.Text = "Gesamtlohnkosten";
			this.zephirLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.zephirLabel7.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.zephirLabel7.Location = new System.Drawing.Point(760, 118);
			this.zephirLabel7.Name = "zephirLabel7";
			this.zephirLabel7.Size = new System.Drawing.Size(16, 20);
			this.zephirLabel7.TabIndex = 53;
			this.zephirLabel7.Text = "€";
			this.zephirLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.dtbSumLohnminuten.BackColor = System.Drawing.Color.Beige;
			this.dtbSumLohnminuten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbSumLohnminuten.Format = "N1";
			this.dtbSumLohnminuten.Location = new System.Drawing.Point(88, 118);
			this.dtbSumLohnminuten.MaxValue = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
			this.dtbSumLohnminuten.MinValue = new decimal(new int[] {
            99999999,
            0,
            0,
            -2147483648});
			this.dtbSumLohnminuten.Name = "dtbSumLohnminuten";
			this.dtbSumLohnminuten.Protected = true;
			this.dtbSumLohnminuten.ReadOnly = true;
			this.dtbSumLohnminuten.Size = new System.Drawing.Size(82, 21);
			this.dtbSumLohnminuten.TabIndex = 47;
			this.dtbSumLohnminuten.TabStop = false;
			this.dtbSumLohnminuten.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
			this.dtbLohnkostensumme.BackColor = System.Drawing.SystemColors.Window;
			this.dtbLohnkostensumme.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbLohnkostensumme.Format = "N2";
			this.dtbLohnkostensumme.Location = new System.Drawing.Point(676, 118);
			this.dtbLohnkostensumme.MaxValue = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
			this.dtbLohnkostensumme.MinValue = new decimal(new int[] {
            99999999,
            0,
            0,
            -2147483648});
			this.dtbLohnkostensumme.Name = "dtbLohnkostensumme";
			this.dtbLohnkostensumme.Size = new System.Drawing.Size(84, 21);
			this.dtbLohnkostensumme.TabIndex = 50;
			this.dtbLohnkostensumme.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.dtbLohnkostensumme.Validating += new System.ComponentModel.CancelEventHandler(this.dtbLohnkostensumme_Validating);
			this.zephirLabel4.Location = new System.Drawing.Point(170, 118);
			this.zephirLabel4.Name = "zephirLabel4";
			this.zephirLabel4.Size = new System.Drawing.Size(30, 20);
			this.zephirLabel4.TabIndex = 48;
			this.zephirLabel4.Text = "min";
			this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.zephirLabel3.Location = new System.Drawing.Point(8, 118);
			this.zephirLabel3.Name = "zephirLabel3";
			this.zephirLabel3.Size = new System.Drawing.Size(83, 20);
			this.zephirLabel3.TabIndex = 46;
			this.zephirLabel3.Text = "Lohnminuten";
			this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.zephirLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.zephirLabel2.Location = new System.Drawing.Point(476, 118);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(33, 20);
			this.zephirLabel2.TabIndex = 45;
			this.zephirLabel2.Text = "€ / h";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.zephirLabel1.Location = new System.Drawing.Point(297, 118);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(96, 20);
			this.zephirLabel1.TabIndex = 43;
			this.zephirLabel1.Text = "Lohnkostensatz";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.dtbLohnkostensatz.BackColor = System.Drawing.SystemColors.Window;
			this.dtbLohnkostensatz.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbLohnkostensatz.Format = "N2";
			this.dtbLohnkostensatz.Location = new System.Drawing.Point(394, 118);
			this.dtbLohnkostensatz.MaxValue = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
			this.dtbLohnkostensatz.MinValue = new decimal(new int[] {
            99999999,
            0,
            0,
            -2147483648});
			this.dtbLohnkostensatz.Name = "dtbLohnkostensatz";
			this.dtbLohnkostensatz.Size = new System.Drawing.Size(82, 21);
			this.dtbLohnkostensatz.TabIndex = 44;
			this.dtbLohnkostensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.dtbLohnkostensatz.Validating += new System.ComponentModel.CancelEventHandler(this.dtbLohnkostensatz_Validating);
			this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.label19.Location = new System.Drawing.Point(760, 93);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(16, 20);
			this.label19.TabIndex = 41;
			this.label19.Text = "€";
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.label17.Location = new System.Drawing.Point(476, 93);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(16, 20);
			this.label17.TabIndex = 39;
			this.label17.Text = "€";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.dtbBrutto.BackColor = System.Drawing.Color.Beige;
			this.dtbBrutto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbBrutto.Format = "N2";
			this.dtbBrutto.Location = new System.Drawing.Point(676, 93);
			this.dtbBrutto.MaxValue = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
			this.dtbBrutto.MinValue = new decimal(new int[] {
            99999999,
            0,
            0,
            -2147483648});
			this.dtbBrutto.Name = "dtbBrutto";
			this.dtbBrutto.Protected = true;
			this.dtbBrutto.ReadOnly = true;
			this.dtbBrutto.Size = new System.Drawing.Size(84, 21);
			this.dtbBrutto.TabIndex = 25;
			this.dtbBrutto.TabStop = false;
			this.dtbBrutto.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.zcbPreisliste.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.zcbPreisliste.Location = new System.Drawing.Point(848, 93);
			this.zcbPreisliste.Name = "zcbPreisliste";
			this.zcbPreisliste.Size = new System.Drawing.Size(136, 23);
			this.zcbPreisliste.TabIndex = 34;
			this.zcbPreisliste.SelectedIndexChanged += new System.EventHandler(this.zcbPreisliste_SelectedIndexChanged);
			this.label24.Location = new System.Drawing.Point(788, 93);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(60, 20);
			this.label24.TabIndex = 33;
			this.label24.Text = "Preisliste";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.kostenträgerPicker.KSTNummer = "";
			this.kostenträgerPicker.KSTValidieren = true;
			this.kostenträgerPicker.Location = new System.Drawing.Point(744, 44);
			this.kostenträgerPicker.Name = "kostenträgerPicker";
			this.kostenträgerPicker.Size = new System.Drawing.Size(240, 21);
			this.kostenträgerPicker.TabIndex = 2;
			this.kostenträgerPicker.TextBoxVisible = true;
			this.kostenträgerPicker.Typ = null;
			this.kostenträgerPicker.AuswahlGeändert += new System.EventHandler(this.kostenträgerPicker_AuswahlGeändert);
			this.kostenstellePicker.KSTNummer = "";
			this.kostenstellePicker.KSTValidieren = true;
			this.kostenstellePicker.Location = new System.Drawing.Point(744, 20);
			this.kostenstellePicker.Name = "kostenstellePicker";
			this.kostenstellePicker.Size = new System.Drawing.Size(240, 21);
			this.kostenstellePicker.TabIndex = 5;
			this.kostenstellePicker.TextBoxVisible = true;
			this.kostenstellePicker.Typ = null;
			this.kostenstellePicker.AuswahlGeändert += new System.EventHandler(this.kostenstellePicker_AuswahlGeändert);
			this.steuerschlüsselPicker1.Location = new System.Drawing.Point(744, 68);
			this.steuerschlüsselPicker1.Name = "steuerschlüsselPicker1";
			this.steuerschlüsselPicker1.NullZulässig = false;
			this.steuerschlüsselPicker1.Size = new System.Drawing.Size(240, 21);
			this.steuerschlüsselPicker1.TabIndex = 7;
			this.steuerschlüsselPicker1.AuswahlGeändert += new System.EventHandler(this.steuerschlüsselPicker1_AuswahlGeändert);
			this.steuerschlüsselPicker1.Validating += new System.ComponentModel.CancelEventHandler(this.steuerschlüsselPicker1_Validating);
			this.ztbNummer.BackColor = System.Drawing.SystemColors.Window;
			this.ztbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbNummer.Location = new System.Drawing.Point(88, 20);
			this.ztbNummer.Name = "ztbNummer";
			this.ztbNummer.Size = new System.Drawing.Size(377, 21);
			this.ztbNummer.TabIndex = 0;
			this.ztbNummer.Validating += new System.ComponentModel.CancelEventHandler(this.ztbNummer_Validating);
			this.ztbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.ztbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbBezeichnung.Location = new System.Drawing.Point(88, 44);
			this.ztbBezeichnung.Name = "ztbBezeichnung";
			this.ztbBezeichnung.Size = new System.Drawing.Size(377, 21);
			this.ztbBezeichnung.TabIndex = 3;
			this.ztbBezeichnung.Validating += new System.ComponentModel.CancelEventHandler(this.ztbBezeichnung_Validating);
			this.ztbBemerkung.BackColor = System.Drawing.SystemColors.Window;
			this.ztbBemerkung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbBemerkung.Location = new System.Drawing.Point(88, 68);
			this.ztbBemerkung.Name = "ztbBemerkung";
			this.ztbBemerkung.Size = new System.Drawing.Size(552, 21);
			this.ztbBemerkung.TabIndex = 6;
			this.ztbBemerkung.Validating += new System.ComponentModel.CancelEventHandler(this.ztbBemerkung_Validating);
			this.zdpDate.BackColor = System.Drawing.SystemColors.Control;
			this.zdpDate.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.zdpDate.Location = new System.Drawing.Point(554, 44);
			this.zdpDate.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.zdpDate.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.zdpDate.Name = "zdpDate";
			this.zdpDate.Size = new System.Drawing.Size(87, 21);
			this.zdpDate.TabIndex = 4;
			this.zdpDate.Validating += new System.ComponentModel.CancelEventHandler(this.zdpDate_Validating);
			this.label5.Location = new System.Drawing.Point(8, 44);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 20);
			this.label5.TabIndex = 10;
			this.label5.Text = "Bezeichnung";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label4.Location = new System.Drawing.Point(8, 20);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 20);
			this.label4.TabIndex = 0;
			this.label4.Text = "Nummer";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label25.BackColor = System.Drawing.SystemColors.Control;
			this.label25.Location = new System.Drawing.Point(664, 20);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(78, 20);
			this.label25.TabIndex = 7;
			this.label25.Text = "Kostenstelle";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label27.BackColor = System.Drawing.SystemColors.Control;
			this.label27.Location = new System.Drawing.Point(664, 68);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(64, 20);
			this.label27.TabIndex = 27;
			this.label27.Text = "StSchl. VK";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label29.Location = new System.Drawing.Point(634, 93);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(40, 20);
			this.label29.TabIndex = 24;
			this.label29.Text = "Brutto";
			this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.dtbNetto.BackColor = System.Drawing.Color.Beige;
			this.dtbNetto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbNetto.Format = "N2";
			this.dtbNetto.Location = new System.Drawing.Point(532, 93);
			this.dtbNetto.MaxValue = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
			this.dtbNetto.MinValue = new decimal(new int[] {
            99999999,
            0,
            0,
            -2147483648});
			this.dtbNetto.Name = "dtbNetto";
			this.dtbNetto.Protected = true;
			this.dtbNetto.ReadOnly = true;
			this.dtbNetto.Size = new System.Drawing.Size(82, 21);
			this.dtbNetto.TabIndex = 23;
			this.dtbNetto.TabStop = false;
			this.dtbNetto.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.dtbErtrag.BackColor = System.Drawing.Color.Beige;
			this.dtbErtrag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbErtrag.Format = "N2";
			this.dtbErtrag.Location = new System.Drawing.Point(394, 93);
			this.dtbErtrag.MaxValue = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
			this.dtbErtrag.MinValue = new decimal(new int[] {
            99999999,
            0,
            0,
            -2147483648});
			this.dtbErtrag.Name = "dtbErtrag";
			this.dtbErtrag.Protected = true;
			this.dtbErtrag.ReadOnly = true;
			this.dtbErtrag.Size = new System.Drawing.Size(82, 21);
			this.dtbErtrag.TabIndex = 21;
			this.dtbErtrag.TabStop = false;
			this.dtbErtrag.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.label30.Location = new System.Drawing.Point(8, 93);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(56, 20);
			this.label30.TabIndex = 16;
			this.label30.Text = "EK-Preis";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.dtbEK.BackColor = System.Drawing.Color.Beige;
			this.dtbEK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbEK.Format = "N2";
			this.dtbEK.Location = new System.Drawing.Point(88, 93);
			this.dtbEK.MaxValue = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
			this.dtbEK.MinValue = new decimal(new int[] {
            99999999,
            0,
            0,
            -2147483648});
			this.dtbEK.Name = "dtbEK";
			this.dtbEK.Protected = true;
			this.dtbEK.ReadOnly = true;
			this.dtbEK.Size = new System.Drawing.Size(82, 21);
			this.dtbEK.TabIndex = 17;
			this.dtbEK.TabStop = false;
			this.dtbEK.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.dtbMarge.BackColor = System.Drawing.Color.Beige;
			this.dtbMarge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbMarge.Format = "F2";
			this.dtbMarge.Location = new System.Drawing.Point(232, 93);
			this.dtbMarge.MaxValue = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
			this.dtbMarge.MinValue = new decimal(new int[] {
            99999999,
            0,
            0,
            -2147483648});
			this.dtbMarge.Name = "dtbMarge";
			this.dtbMarge.Protected = true;
			this.dtbMarge.ReadOnly = true;
			this.dtbMarge.Size = new System.Drawing.Size(72, 21);
			this.dtbMarge.TabIndex = 19;
			this.dtbMarge.TabStop = false;
			this.dtbMarge.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.label28.Location = new System.Drawing.Point(491, 93);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(40, 20);
			this.label28.TabIndex = 22;
			this.label28.Text = "Netto";
			this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label6.Location = new System.Drawing.Point(8, 68);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 20);
			this.label6.TabIndex = 12;
			this.label6.Text = "Bemerkung";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label26.BackColor = System.Drawing.SystemColors.Control;
			this.label26.Location = new System.Drawing.Point(664, 44);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(80, 20);
			this.label26.TabIndex = 4;
			this.label26.Text = "Kostenträger";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label32.Location = new System.Drawing.Point(328, 93);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(64, 20);
			this.label32.TabIndex = 20;
			this.label32.Text = "Rohertrag";
			this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.label12.Location = new System.Drawing.Point(306, 93);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(18, 20);
			this.label12.TabIndex = 35;
			this.label12.Text = "%";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.label13.Location = new System.Drawing.Point(170, 93);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(16, 20);
			this.label13.TabIndex = 36;
			this.label13.Text = "€";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.label18.Location = new System.Drawing.Point(614, 93);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(15, 20);
			this.label18.TabIndex = 40;
			this.label18.Text = "€";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label31.Location = new System.Drawing.Point(192, 93);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(42, 20);
			this.label31.TabIndex = 18;
			this.label31.Text = "Marge";
			this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.groupBox1.Controls.Add(this.dtbArtikelMenge);
			this.groupBox1.Controls.Add(this.dtbArtikelErtrag);
			this.groupBox1.Controls.Add(this.dtbArtikelEK);
			this.groupBox1.Controls.Add(this.dtbArtikelMarge);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.label16);
			this.groupBox1.Controls.Add(this.label14);
			this.groupBox1.Controls.Add(this.label15);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Location = new System.Drawing.Point(0, 146);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(640, 48);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " Faktura Position";
			this.dtbArtikelMenge.BackColor = System.Drawing.Color.Beige;
			this.dtbArtikelMenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbArtikelMenge.Format = "N2";
			this.dtbArtikelMenge.Location = new System.Drawing.Point(540, 20);
			this.dtbArtikelMenge.MaxValue = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
			this.dtbArtikelMenge.MinValue = new decimal(new int[] {
            99999999,
            0,
            0,
            -2147483648});
			this.dtbArtikelMenge.Name = "dtbArtikelMenge";
			this.dtbArtikelMenge.Protected = true;
			this.dtbArtikelMenge.ReadOnly = true;
			this.dtbArtikelMenge.Size = new System.Drawing.Size(82, 21);
			this.dtbArtikelMenge.TabIndex = 4;
			this.dtbArtikelMenge.TabStop = false;
			this.dtbArtikelMenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.dtbArtikelErtrag.BackColor = System.Drawing.Color.Beige;
			this.dtbArtikelErtrag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbArtikelErtrag.Format = "N2";
			this.dtbArtikelErtrag.Location = new System.Drawing.Point(394, 20);
			this.dtbArtikelErtrag.MaxValue = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
			this.dtbArtikelErtrag.MinValue = new decimal(new int[] {
            99999999,
            0,
            0,
            -2147483648});
			this.dtbArtikelErtrag.Name = "dtbArtikelErtrag";
			this.dtbArtikelErtrag.Protected = true;
			this.dtbArtikelErtrag.ReadOnly = true;
			this.dtbArtikelErtrag.Size = new System.Drawing.Size(82, 21);
			this.dtbArtikelErtrag.TabIndex = 8;
			this.dtbArtikelErtrag.TabStop = false;
			this.dtbArtikelErtrag.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.dtbArtikelEK.BackColor = System.Drawing.Color.Beige;
			this.dtbArtikelEK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbArtikelEK.Format = "N2";
			this.dtbArtikelEK.Location = new System.Drawing.Point(88, 20);
			this.dtbArtikelEK.MaxValue = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
			this.dtbArtikelEK.MinValue = new decimal(new int[] {
            99999999,
            0,
            0,
            -2147483648});
			this.dtbArtikelEK.Name = "dtbArtikelEK";
			this.dtbArtikelEK.Protected = true;
			this.dtbArtikelEK.ReadOnly = true;
			this.dtbArtikelEK.Size = new System.Drawing.Size(82, 21);
			this.dtbArtikelEK.TabIndex = 6;
			this.dtbArtikelEK.TabStop = false;
			this.dtbArtikelEK.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.dtbArtikelMarge.BackColor = System.Drawing.Color.Beige;
			this.dtbArtikelMarge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbArtikelMarge.Format = "F2";
			this.dtbArtikelMarge.Location = new System.Drawing.Point(232, 20);
			this.dtbArtikelMarge.MaxValue = new decimal(new int[] {
            1215752191,
            23,
            0,
            196608});
			this.dtbArtikelMarge.MinValue = new decimal(new int[] {
            1215752191,
            23,
            0,
            -2147287040});
			this.dtbArtikelMarge.Name = "dtbArtikelMarge";
			this.dtbArtikelMarge.Protected = true;
			this.dtbArtikelMarge.ReadOnly = true;
			this.dtbArtikelMarge.Size = new System.Drawing.Size(72, 21);
			this.dtbArtikelMarge.TabIndex = 7;
			this.dtbArtikelMarge.TabStop = false;
			this.dtbArtikelMarge.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.label3.Location = new System.Drawing.Point(8, 20);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 20);
			this.label3.TabIndex = 14;
			this.label3.Text = "EK-Preis";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label1.Location = new System.Drawing.Point(494, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(46, 20);
			this.label1.TabIndex = 18;
			this.label1.Text = "Menge";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label10.Location = new System.Drawing.Point(330, 20);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(64, 20);
			this.label10.TabIndex = 16;
			this.label10.Text = "Rohertrag";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.label16.Location = new System.Drawing.Point(306, 20);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(18, 20);
			this.label16.TabIndex = 39;
			this.label16.Text = "%";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.label14.Location = new System.Drawing.Point(170, 20);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(16, 20);
			this.label14.TabIndex = 37;
			this.label14.Text = "€";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.label15.Location = new System.Drawing.Point(476, 20);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(16, 20);
			this.label15.TabIndex = 38;
			this.label15.Text = "€";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label7.Location = new System.Drawing.Point(192, 20);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(42, 20);
			this.label7.TabIndex = 15;
			this.label7.Text = "Marge";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.groupBox3.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.groupBox3.Controls.Add(this.dtbGsRabatt);
			this.groupBox3.Controls.Add(this.dtbRabatt);
			this.groupBox3.Controls.Add(this.label11);
			this.groupBox3.Controls.Add(this.btRabattAnwenden);
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Controls.Add(this.label20);
			this.groupBox3.Location = new System.Drawing.Point(646, 146);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(350, 48);
			this.groupBox3.TabIndex = 4;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = " Gesamtrabatt";
			this.dtbGsRabatt.BackColor = System.Drawing.Color.Beige;
			this.dtbGsRabatt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbGsRabatt.Format = "F3";
			this.dtbGsRabatt.Location = new System.Drawing.Point(262, 20);
			this.dtbGsRabatt.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.dtbGsRabatt.MinValue = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
			this.dtbGsRabatt.Name = "dtbGsRabatt";
			this.dtbGsRabatt.Protected = true;
			this.dtbGsRabatt.ReadOnly = true;
			this.dtbGsRabatt.Size = new System.Drawing.Size(59, 21);
			this.dtbGsRabatt.TabIndex = 37;
			this.dtbGsRabatt.TabStop = false;
			this.dtbGsRabatt.Value = new decimal(new int[] {
            0,
            0,
            0,
            196608});
			this.dtbRabatt.BackColor = System.Drawing.SystemColors.Window;
			this.dtbRabatt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbRabatt.Format = "F3";
			this.dtbRabatt.Location = new System.Drawing.Point(88, 19);
			this.dtbRabatt.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.dtbRabatt.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtbRabatt.Name = "dtbRabatt";
			this.dtbRabatt.Size = new System.Drawing.Size(59, 21);
			this.dtbRabatt.TabIndex = 34;
			this.dtbRabatt.Value = new decimal(new int[] {
            0,
            0,
            0,
            196608});
			this.label11.Location = new System.Drawing.Point(178, 20);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(84, 20);
			this.label11.TabIndex = 36;
			this.label11.Text = "Gesamtrabatt";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btRabattAnwenden.Image = ((System.Drawing.Image)(resources.GetObject("btRabattAnwenden.Image")));
			this.btRabattAnwenden.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btRabattAnwenden.Location = new System.Drawing.Point(147, 19);
			this.btRabattAnwenden.Name = "btRabattAnwenden";
			this.btRabattAnwenden.Size = new System.Drawing.Size(21, 21);
			this.btRabattAnwenden.TabIndex = 35;
			this.toolTip.SetToolTip(this.btRabattAnwenden, "Den Rabatt auf alle Positionen anwenden.");
			this.btRabattAnwenden.Click += new System.EventHandler(this.btRabattAnwenden_Click);
			this.label9.Location = new System.Drawing.Point(6, 20);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(84, 20);
			this.label9.TabIndex = 33;
			this.label9.Text = "Rabatt setzen";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.label20.Location = new System.Drawing.Point(322, 20);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(18, 20);
			this.label20.TabIndex = 38;
			this.label20.Text = "%";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.tpDruckparameter.Controls.Add(this.gbPosInfo);
			this.tpDruckparameter.Controls.Add(this.gbDSZ_Pos);
			this.tpDruckparameter.Location = new System.Drawing.Point(4, 24);
			this.tpDruckparameter.Name = "tpDruckparameter";
			this.tpDruckparameter.Size = new System.Drawing.Size(998, 194);
			this.tpDruckparameter.TabIndex = 3;
			this.tpDruckparameter.Text = " Druck";
			this.gbPosInfo.Controls.Add(this.groupBox4);
			this.gbPosInfo.Controls.Add(this.zcbObjektInfo);
			this.gbPosInfo.Controls.Add(this.zephirRadioButton1);
			this.gbPosInfo.Controls.Add(this.zephirRadioButton2);
			this.gbPosInfo.Controls.Add(this.zephirRadioButton3);
			this.gbPosInfo.Controls.Add(this.zephirRadioButton4);
			this.gbPosInfo.Controls.Add(this.zephirRadioButton5);
			this.gbPosInfo.Controls.Add(this.zephirRadioButton6);
			this.gbPosInfo.Location = new System.Drawing.Point(0, 0);
			this.gbPosInfo.Name = "gbPosInfo";
			this.gbPosInfo.Size = new System.Drawing.Size(264, 194);
			this.gbPosInfo.TabIndex = 1;
			this.gbPosInfo.TabStop = false;
			this.gbPosInfo.Text = " Positions-Info";
			this.groupBox4.Location = new System.Drawing.Point(16, 148);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(232, 4);
			this.groupBox4.TabIndex = 10;
			this.groupBox4.TabStop = false;
			this.zcbObjektInfo.Location = new System.Drawing.Point(16, 160);
			this.zcbObjektInfo.Name = "zcbObjektInfo";
			this.zcbObjektInfo.Size = new System.Drawing.Size(202, 20);
			this.zcbObjektInfo.TabIndex = 9;
			this.zcbObjektInfo.Tag = "9";
			this.zcbObjektInfo.Text = "Objektinformationen generieren";
			this.zcbObjektInfo.CheckedChanged += new System.EventHandler(this.zcbObjektInfo_CheckedChanged);
			this.zephirRadioButton1.Location = new System.Drawing.Point(16, 125);
			this.zephirRadioButton1.Name = "zephirRadioButton1";
			this.zephirRadioButton1.Size = new System.Drawing.Size(120, 20);
			this.zephirRadioButton1.TabIndex = 8;
			this.zephirRadioButton1.Tag = "5";
			this.zephirRadioButton1.Text = "Ohne Positionen";
			this.zephirRadioButton1.Click += new System.EventHandler(this.rbPositionsInfo_Click);
			this.zephirRadioButton2.Location = new System.Drawing.Point(16, 83);
			this.zephirRadioButton2.Name = "zephirRadioButton2";
			this.zephirRadioButton2.Size = new System.Drawing.Size(136, 20);
			this.zephirRadioButton2.TabIndex = 6;
			this.zephirRadioButton2.Tag = "3";
			this.zephirRadioButton2.Text = "Nur markierte Artikel";
			this.zephirRadioButton2.Click += new System.EventHandler(this.rbPositionsInfo_Click);
			this.zephirRadioButton3.Location = new System.Drawing.Point(16, 62);
			this.zephirRadioButton3.Name = "zephirRadioButton3";
			this.zephirRadioButton3.Size = new System.Drawing.Size(128, 20);
			this.zephirRadioButton3.TabIndex = 5;
			this.zephirRadioButton3.Tag = "2";
			this.zephirRadioButton3.Text = "Nur Textpositionen";
			this.zephirRadioButton3.Click += new System.EventHandler(this.rbPositionsInfo_Click);
			this.zephirRadioButton4.Location = new System.Drawing.Point(16, 41);
			this.zephirRadioButton4.Name = "zephirRadioButton4";
			this.zephirRadioButton4.Size = new System.Drawing.Size(168, 20);
			this.zephirRadioButton4.TabIndex = 4;
			this.zephirRadioButton4.Tag = "1";
			this.zephirRadioButton4.Text = "Artikel und Textpositionen";
			this.zephirRadioButton4.Click += new System.EventHandler(this.rbPositionsInfo_Click);
			this.zephirRadioButton5.Location = new System.Drawing.Point(16, 20);
			this.zephirRadioButton5.Name = "zephirRadioButton5";
			this.zephirRadioButton5.Size = new System.Drawing.Size(83, 20);
			this.zephirRadioButton5.TabIndex = 3;
			this.zephirRadioButton5.Tag = "0";
			this.zephirRadioButton5.Text = "Nur Artikel";
			this.zephirRadioButton5.Click += new System.EventHandler(this.rbPositionsInfo_Click);
			this.zephirRadioButton6.Location = new System.Drawing.Point(16, 104);
			this.zephirRadioButton6.Name = "zephirRadioButton6";
			this.zephirRadioButton6.Size = new System.Drawing.Size(224, 20);
			this.zephirRadioButton6.TabIndex = 7;
			this.zephirRadioButton6.Tag = "4";
			this.zephirRadioButton6.Text = "Nur mark. Artikel und Textpositionen";
			this.zephirRadioButton6.Click += new System.EventHandler(this.rbPositionsInfo_Click);
			this.gbDSZ_Pos.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.gbDSZ_Pos.Controls.Add(this.cbSelect);
			this.gbDSZ_Pos.Controls.Add(this.cbCalcLock);
			this.gbDSZ_Pos.Controls.Add(this.gbTS_Reset);
			this.gbDSZ_Pos.Controls.Add(this.panel1);
			this.gbDSZ_Pos.Controls.Add(this.gbTS_Print);
			this.gbDSZ_Pos.Controls.Add(this.gbTS_Add);
			this.gbDSZ_Pos.Location = new System.Drawing.Point(272, 0);
			this.gbDSZ_Pos.Name = "gbDSZ_Pos";
			this.gbDSZ_Pos.Size = new System.Drawing.Size(734, 194);
			this.gbDSZ_Pos.TabIndex = 0;
			this.gbDSZ_Pos.TabStop = false;
			this.gbDSZ_Pos.Text = " Drucksteuerzeichen (Position)";
			this.gbTS_Reset.Controls.Add(this.checkBox48);
			this.gbTS_Reset.Controls.Add(this.checkBox49);
			this.gbTS_Reset.Controls.Add(this.checkBox50);
			this.gbTS_Reset.Controls.Add(this.checkBox51);
			this.gbTS_Reset.Controls.Add(this.checkBox52);
			this.gbTS_Reset.Controls.Add(this.checkBox53);
			this.gbTS_Reset.Location = new System.Drawing.Point(176, 24);
			this.gbTS_Reset.Name = "gbTS_Reset";
			this.gbTS_Reset.Size = new System.Drawing.Size(152, 64);
			this.gbTS_Reset.TabIndex = 1;
			this.gbTS_Reset.TabStop = false;
			this.gbTS_Reset.Text = " Teilsumme rücksetzen";
			this.checkBox48.Location = new System.Drawing.Point(104, 38);
			this.checkBox48.Name = "checkBox48";
			this.checkBox48.Size = new System.Drawing.Size(32, 20);
			this.checkBox48.TabIndex = 5;
			this.checkBox48.Tag = "17";
			this.checkBox48.Text = "6";
			this.checkBox48.Click += new System.EventHandler(this.checkBox36_Click);
			this.checkBox49.Location = new System.Drawing.Point(104, 18);
			this.checkBox49.Name = "checkBox49";
			this.checkBox49.Size = new System.Drawing.Size(32, 20);
			this.checkBox49.TabIndex = 2;
			this.checkBox49.Tag = "14";
			this.checkBox49.Text = "3";
			this.checkBox49.Click += new System.EventHandler(this.checkBox36_Click);
			this.checkBox50.Location = new System.Drawing.Point(58, 38);
			this.checkBox50.Name = "checkBox50";
			this.checkBox50.Size = new System.Drawing.Size(32, 20);
			this.checkBox50.TabIndex = 4;
			this.checkBox50.Tag = "16";
			this.checkBox50.Text = "5";
			this.checkBox50.Click += new System.EventHandler(this.checkBox36_Click);
			this.checkBox51.Location = new System.Drawing.Point(58, 18);
			this.checkBox51.Name = "checkBox51";
			this.checkBox51.Size = new System.Drawing.Size(32, 20);
			this.checkBox51.TabIndex = 1;
			this.checkBox51.Tag = "13";
			this.checkBox51.Text = "2";
			this.checkBox51.Click += new System.EventHandler(this.checkBox36_Click);
			this.checkBox52.Location = new System.Drawing.Point(12, 38);
			this.checkBox52.Name = "checkBox52";
			this.checkBox52.Size = new System.Drawing.Size(32, 20);
			this.checkBox52.TabIndex = 3;
			this.checkBox52.Tag = "15";
			this.checkBox52.Text = "4";
			this.checkBox52.Click += new System.EventHandler(this.checkBox36_Click);
			this.checkBox53.Location = new System.Drawing.Point(12, 18);
			this.checkBox53.Name = "checkBox53";
			this.checkBox53.Size = new System.Drawing.Size(32, 20);
			this.checkBox53.TabIndex = 0;
			this.checkBox53.Tag = "12";
			this.checkBox53.Text = "1";
			this.checkBox53.Click += new System.EventHandler(this.checkBox36_Click);
			this.panel1.Controls.Add(this.checkBox1);
			this.panel1.Controls.Add(this.checkBox32);
			this.panel1.Controls.Add(this.checkBox29);
			this.panel1.Controls.Add(this.checkBox30);
			this.panel1.Controls.Add(this.checkBox31);
			this.panel1.Controls.Add(this.checkBox35);
			this.panel1.Location = new System.Drawing.Point(360, 24);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(224, 132);
			this.panel1.TabIndex = 4;
			this.checkBox1.Location = new System.Drawing.Point(8, 30);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(208, 20);
			this.checkBox1.TabIndex = 1;
			this.checkBox1.Tag = "21";
			this.checkBox1.Text = "Zwischensumme ausgeben (SZ)";
			this.checkBox1.Click += new System.EventHandler(this.checkBox36_Click);
			this.checkBox32.Location = new System.Drawing.Point(8, 50);
			this.checkBox32.Name = "checkBox32";
			this.checkBox32.Size = new System.Drawing.Size(208, 20);
			this.checkBox32.TabIndex = 2;
			this.checkBox32.Tag = "22";
			this.checkBox32.Text = "Zwischensumme rücksetzen (RZ)";
			this.checkBox32.Click += new System.EventHandler(this.checkBox36_Click);
			this.checkBox29.Location = new System.Drawing.Point(8, 10);
			this.checkBox29.Name = "checkBox29";
			this.checkBox29.Size = new System.Drawing.Size(208, 20);
			this.checkBox29.TabIndex = 0;
			this.checkBox29.Tag = "20";
			this.checkBox29.Text = "Laufende Summe ausgeben (SL)";
			this.checkBox29.Click += new System.EventHandler(this.checkBox36_Click);
			this.checkBox30.Location = new System.Drawing.Point(8, 70);
			this.checkBox30.Name = "checkBox30";
			this.checkBox30.Size = new System.Drawing.Size(208, 20);
			this.checkBox30.TabIndex = 3;
			this.checkBox30.Tag = "23";
			this.checkBox30.Text = "Seitenumbruch / Neue Seite (FF)";
			this.checkBox30.Click += new System.EventHandler(this.checkBox36_Click);
			this.checkBox35.Location = new System.Drawing.Point(8, 90);
			this.checkBox35.Name = "checkBox35";
			this.checkBox35.Size = new System.Drawing.Size(160, 20);
			this.checkBox35.TabIndex = 4;
			this.checkBox35.Tag = "24";
			this.checkBox35.Text = "Druck unterdrücken (UB)";
			this.checkBox35.Click += new System.EventHandler(this.checkBox36_Click);
			this.gbTS_Print.Controls.Add(this.checkBox42);
			this.gbTS_Print.Controls.Add(this.checkBox43);
			this.gbTS_Print.Controls.Add(this.checkBox44);
			this.gbTS_Print.Controls.Add(this.checkBox45);
			this.gbTS_Print.Controls.Add(this.checkBox46);
			this.gbTS_Print.Controls.Add(this.checkBox47);
			this.gbTS_Print.Controls.Add(this.checkBox54);
			this.gbTS_Print.Controls.Add(this.checkBox55);
			this.gbTS_Print.Location = new System.Drawing.Point(16, 96);
			this.gbTS_Print.Name = "gbTS_Print";
			this.gbTS_Print.Size = new System.Drawing.Size(152, 64);
			this.gbTS_Print.TabIndex = 0;
			this.gbTS_Print.TabStop = false;
			this.gbTS_Print.Text = " Teilsumme ausgeben";
			this.checkBox42.Location = new System.Drawing.Point(104, 38);
			this.checkBox42.Name = "checkBox42";
			this.checkBox42.Size = new System.Drawing.Size(32, 20);
			this.checkBox42.TabIndex = 5;
			this.checkBox42.Tag = "11";
			this.checkBox42.Text = "6";
			this.checkBox42.Click += new System.EventHandler(this.checkBox36_Click);
			this.checkBox43.Location = new System.Drawing.Point(104, 18);
			this.checkBox43.Name = "checkBox43";
			this.checkBox43.Size = new System.Drawing.Size(32, 20);
			this.checkBox43.TabIndex = 2;
			this.checkBox43.Tag = "8";
			this.checkBox43.Text = "3";
			this.checkBox43.Click += new System.EventHandler(this.checkBox36_Click);
			this.checkBox44.Location = new System.Drawing.Point(60, 38);
			this.checkBox44.Name = "checkBox44";
			this.checkBox44.Size = new System.Drawing.Size(32, 20);
			this.checkBox44.TabIndex = 4;
			this.checkBox44.Tag = "10";
			this.checkBox44.Text = "5";
			this.checkBox44.Click += new System.EventHandler(this.checkBox36_Click);
			this.checkBox45.Location = new System.Drawing.Point(60, 18);
			this.checkBox45.Name = "checkBox45";
			this.checkBox45.Size = new System.Drawing.Size(32, 20);
			this.checkBox45.TabIndex = 2;
			this.checkBox45.Tag = "7";
			this.checkBox45.Text = "2";
			this.checkBox45.Click += new System.EventHandler(this.checkBox36_Click);
			this.checkBox46.Location = new System.Drawing.Point(16, 38);
			this.checkBox46.Name = "checkBox46";
			this.checkBox46.Size = new System.Drawing.Size(32, 20);
			this.checkBox46.TabIndex = 3;
			this.checkBox46.Tag = "9";
			this.checkBox46.Text = "4";
			this.checkBox46.Click += new System.EventHandler(this.checkBox36_Click);
			this.checkBox47.Location = new System.Drawing.Point(16, 18);
			this.checkBox47.Name = "checkBox47";
			this.checkBox47.Size = new System.Drawing.Size(32, 20);
			this.checkBox47.TabIndex = 0;
			this.checkBox47.Tag = "6";
			this.checkBox47.Text = "1";
			this.checkBox47.Click += new System.EventHandler(this.checkBox36_Click);
			this.checkBox54.Location = new System.Drawing.Point(60, 40);
			this.checkBox54.Name = "checkBox54";
			this.checkBox54.Size = new System.Drawing.Size(32, 16);
			this.checkBox54.TabIndex = 9;
			this.checkBox54.Text = "4";
			this.checkBox55.Location = new System.Drawing.Point(16, 40);
			this.checkBox55.Name = "checkBox55";
			this.checkBox55.Size = new System.Drawing.Size(32, 16);
			this.checkBox55.TabIndex = 7;
			this.checkBox55.Text = "2";
			this.gbTS_Add.Controls.Add(this.checkBox41);
			this.gbTS_Add.Controls.Add(this.checkBox40);
			this.gbTS_Add.Controls.Add(this.checkBox39);
			this.gbTS_Add.Controls.Add(this.checkBox38);
			this.gbTS_Add.Controls.Add(this.checkBox37);
			this.gbTS_Add.Controls.Add(this.checkBox36);
			this.gbTS_Add.Location = new System.Drawing.Point(16, 24);
			this.gbTS_Add.Name = "gbTS_Add";
			this.gbTS_Add.Size = new System.Drawing.Size(152, 64);
			this.gbTS_Add.TabIndex = 30;
			this.gbTS_Add.TabStop = false;
			this.gbTS_Add.Text = " Wert + Teilsumme";
			this.checkBox41.Location = new System.Drawing.Point(104, 38);
			this.checkBox41.Name = "checkBox41";
			this.checkBox41.Size = new System.Drawing.Size(32, 20);
			this.checkBox41.TabIndex = 5;
			this.checkBox41.Tag = "5";
			this.checkBox41.Text = "6";
			this.checkBox41.Click += new System.EventHandler(this.checkBox36_Click);
			this.checkBox40.Location = new System.Drawing.Point(104, 18);
			this.checkBox40.Name = "checkBox40";
			this.checkBox40.Size = new System.Drawing.Size(32, 20);
			this.checkBox40.TabIndex = 2;
			this.checkBox40.Tag = "2";
			this.checkBox40.Text = "3";
			this.checkBox40.Click += new System.EventHandler(this.checkBox36_Click);
			this.checkBox39.Location = new System.Drawing.Point(60, 38);
			this.checkBox39.Name = "checkBox39";
			this.checkBox39.Size = new System.Drawing.Size(32, 20);
			this.checkBox39.TabIndex = 4;
			this.checkBox39.Tag = "4";
			this.checkBox39.Text = "5";
			this.checkBox39.Click += new System.EventHandler(this.checkBox36_Click);
			this.checkBox38.Location = new System.Drawing.Point(60, 18);
			this.checkBox38.Name = "checkBox38";
			this.checkBox38.Size = new System.Drawing.Size(32, 20);
			this.checkBox38.TabIndex = 1;
			this.checkBox38.Tag = "1";
			this.checkBox38.Text = "2";
			this.checkBox38.Click += new System.EventHandler(this.checkBox36_Click);
			this.checkBox37.Location = new System.Drawing.Point(16, 38);
			this.checkBox37.Name = "checkBox37";
			this.checkBox37.Size = new System.Drawing.Size(32, 20);
			this.checkBox37.TabIndex = 3;
			this.checkBox37.Tag = "3";
			this.checkBox37.Text = "4";
			this.checkBox37.Click += new System.EventHandler(this.checkBox36_Click);
			this.checkBox36.Location = new System.Drawing.Point(16, 18);
			this.checkBox36.Name = "checkBox36";
			this.checkBox36.Size = new System.Drawing.Size(32, 20);
			this.checkBox36.TabIndex = 0;
			this.checkBox36.Tag = "0";
			this.checkBox36.Text = "1";
			this.checkBox36.Click += new System.EventHandler(this.checkBox36_Click);
			this.tpBildText.Controls.Add(this.groupBox7);
			this.tpBildText.Controls.Add(this.groupBox6);
			this.tpBildText.Location = new System.Drawing.Point(4, 24);
			this.tpBildText.Name = "tpBildText";
			this.tpBildText.Size = new System.Drawing.Size(998, 194);
			this.tpBildText.TabIndex = 2;
			this.tpBildText.Text = " Bild/Text ";
			this.groupBox7.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.groupBox7.Controls.Add(this.mehrsprachenTextTab1);
			this.groupBox7.ForeColor = System.Drawing.Color.Black;
			this.groupBox7.Location = new System.Drawing.Point(252, 0);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(754, 194);
			this.groupBox7.TabIndex = 6;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = " Text";
			this.mehrsprachenTextTab1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.mehrsprachenTextTab1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.mehrsprachenTextTab1.ControlGuid = new System.Guid("b1589954-341c-4efd-b243-838f81a2f245");
			this.mehrsprachenTextTab1.ItemSize = new System.Drawing.Size(52, 19);
			this.mehrsprachenTextTab1.Location = new System.Drawing.Point(4, 16);
			this.mehrsprachenTextTab1.MehrsprachenText = null;
			this.mehrsprachenTextTab1.Name = "mehrsprachenTextTab1";
			this.mehrsprachenTextTab1.Protected = false;
			this.mehrsprachenTextTab1.SelectedIndex = 0;
			this.mehrsprachenTextTab1.Size = new System.Drawing.Size(746, 172);
			this.mehrsprachenTextTab1.TabIndex = 4;
			this.mehrsprachenTextTab1.Text = "MehrsprachenTextTab";
			this.mehrsprachenTextTab1.User = null;
			this.mehrsprachenTextTab1.ContentChanged += new System.EventHandler(this.mehrsprachenTextTab1_ContentChanged);
			this.groupBox6.Controls.Add(this.pictureHolder1);
			this.groupBox6.Location = new System.Drawing.Point(0, 0);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(244, 194);
			this.groupBox6.TabIndex = 5;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = " Bild";
			this.pictureHolder1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.pictureHolder1.BackColor = System.Drawing.SystemColors.Window;
			this.pictureHolder1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureHolder1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.pictureHolder1.ImageData = null;
			this.pictureHolder1.Location = new System.Drawing.Point(8, 26);
			this.pictureHolder1.Name = "pictureHolder1";
			this.pictureHolder1.Protected = false;
			this.pictureHolder1.Size = new System.Drawing.Size(228, 160);
			this.pictureHolder1.TabIndex = 1;
			this.pictureHolder1.TabStop = false;
			this.pictureHolder1.Title = "Bild";
			this.pictureHolder1.ContentChanged += new System.EventHandler(this.pictureHolder1_ContentChanged);
			this.tpKategorien.Controls.Add(this.gbStücklistenkategorien);
			this.tpKategorien.Location = new System.Drawing.Point(4, 24);
			this.tpKategorien.Name = "tpKategorien";
			this.tpKategorien.Size = new System.Drawing.Size(998, 194);
			this.tpKategorien.TabIndex = 4;
			this.tpKategorien.Text = " Kategorien";
			this.gbStücklistenkategorien.Anchor = (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbStücklistenkategorien.Controls.Add(this.ucStücklistenKategorien);
			this.gbStücklistenkategorien.Location = new System.Drawing.Point(0, 0);
			this.gbStücklistenkategorien.Name = "gbStücklistenkategorien";
			this.gbStücklistenkategorien.Size = new System.Drawing.Size(1008, 194);
			this.gbStücklistenkategorien.TabIndex = 0;
			this.gbStücklistenkategorien.TabStop = false;
			this.gbStücklistenkategorien.Text = "Stücklistenkategorien";
			this.ucStücklistenKategorien.KategorienListe = null;
			this.ucStücklistenKategorien.Location = new System.Drawing.Point(6, 20);
			this.ucStücklistenKategorien.Name = "ucStücklistenKategorien";
			this.ucStücklistenKategorien.Protected = false;
			this.ucStücklistenKategorien.Size = new System.Drawing.Size(794, 166);
			this.ucStücklistenKategorien.TabIndex = 0;
			this.cmBerechnen.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miEKneu_rechnen,
            this.miPLneu_rechnen});
			this.miEKneu_rechnen.Index = 0;
			this.miEKneu_rechnen.Text = "EK neu berechnen";
			this.miEKneu_rechnen.Click += new System.EventHandler(this.miEKneu_rechnen_Click);
			this.miPLneu_rechnen.Index = 1;
			this.miPLneu_rechnen.Text = "Nach PL neu berechnen";
			this.miPLneu_rechnen.Click += new System.EventHandler(this.miPLneu_rechnen_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1012, 649);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.groupBox2);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "Edit_Form";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Stückliste bearbeiten";
			this.Load += new System.EventHandler(this.Edit_Form_Load);
			this.Closed += new System.EventHandler(this.Edit_Form_Closed);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Edit_Form_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Edit_Form_KeyDown);
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.tabControl1, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.groupBox2.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tpFaktura.ResumeLayout(false);
			this.gbAllgemein.ResumeLayout(false);
			this.gbAllgemein.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.tpDruckparameter.ResumeLayout(false);
			this.gbPosInfo.ResumeLayout(false);
			this.gbDSZ_Pos.ResumeLayout(false);
			this.gbTS_Reset.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.gbTS_Print.ResumeLayout(false);
			this.gbTS_Add.ResumeLayout(false);
			this.tpBildText.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.tpKategorien.ResumeLayout(false);
			this.gbStücklistenkategorien.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
