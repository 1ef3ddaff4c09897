namespace EDIFACT
{
    partial class EdifactExportDialog
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TabPage tab;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button button1;
        private EDIFACT.Controls.TransaktionenSuchPanel transaktionenSuchPanel1;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl1;
        private System.Windows.Forms.TabPage tabTransaktion;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbTaID;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private System.Windows.Forms.GroupBox groupBox2;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbTaErstelldatum;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbTaExportDatum;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbTaStatus;
        private System.Windows.Forms.GroupBox groupBox3;
        private WindowsControlLibrary.BaseControls.ZephirLabel label7;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvProfildaten;
        private System.Windows.Forms.ColumnHeader colPDNachrichtenNr;
        private System.Windows.Forms.ColumnHeader colPDNachrichtenTyp;
        private System.Windows.Forms.ColumnHeader colPDNachrichtenVersion;
        private System.Windows.Forms.ColumnHeader colPDNachrichtenProfil;
        private System.Windows.Forms.TabPage tabEdifact;
        private EDIFACT.ProfilPicker profilPicker1;
        private System.Windows.Forms.Button buVerzeichnisImport;
        private System.Windows.Forms.ColumnHeader colNachrichtenZuordnung;
        private System.Windows.Forms.ImageList imageList3;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbTaDateiname;
        private WindowsControlLibrary.BaseControls.ZephirButton buDatei;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbTaEmpfängerName;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbTaEmpfängerNummer;
        private WindowsControlLibrary.BaseControls.ZephirRichTextBox tbFehler;
        private WindowsControlLibrary.BaseControls.ZephirSplitter zephirSplitter1;
        private WindowsControlLibrary.BaseControls.ZephirRichTextBox tbEdifactNachricht;
        private System.Windows.Forms.TabPage tabFehler;
        private System.Windows.Forms.GroupBox groupBox6;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbTaBezeichnung;
        private WindowsControlLibrary.BaseControls.ZephirLabel label8;
        private System.Windows.Forms.Button button2;
        private WindowsControlLibrary.SpecialControls.TreeListView.TreeListView tlvEdifactStruktur;
        private System.Windows.Forms.ColumnHeader colStruktur;
        private System.Windows.Forms.ColumnHeader colWert;
        private System.Windows.Forms.GroupBox gbStruktur;
        private System.Windows.Forms.GroupBox gbInterchange;
        private System.Windows.Forms.ToolBarButton buExport;
        private System.Windows.Forms.Panel panelFortschritt;
        private System.Windows.Forms.ProgressBar progressBar;
        private WindowsControlLibrary.BaseControls.ZephirLabel labelFortschritt;
        private System.Windows.Forms.ToolBarButton buAktualisieren;
        private System.Windows.Forms.ColumnHeader colNr;
        private System.Windows.Forms.ColumnHeader colPDNachrichtenPos;
        private System.Windows.Forms.Button buSchnittstelle;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EdifactExportDialog));
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer2 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.button1 = new System.Windows.Forms.Button();
            this.tab = new System.Windows.Forms.TabPage();
            this.transaktionenSuchPanel1 = new EDIFACT.Controls.TransaktionenSuchPanel();
            this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabTransaktion = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lvProfildaten = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.colPDNachrichtenPos = new System.Windows.Forms.ColumnHeader();
            this.colPDNachrichtenNr = new System.Windows.Forms.ColumnHeader();
            this.colPDNachrichtenTyp = new System.Windows.Forms.ColumnHeader();
            this.colPDNachrichtenVersion = new System.Windows.Forms.ColumnHeader();
            this.colPDNachrichtenProfil = new System.Windows.Forms.ColumnHeader();
            this.colNachrichtenZuordnung = new System.Windows.Forms.ColumnHeader();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.profilPicker1 = new EDIFACT.ProfilPicker();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buDatei = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbTaDateiname = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbTaStatus = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbTaBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbTaEmpfängerName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbTaEmpfängerNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbTaExportDatum = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbTaErstelldatum = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbTaID = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tabEdifact = new System.Windows.Forms.TabPage();
            this.panelFortschritt = new System.Windows.Forms.Panel();
            this.labelFortschritt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.gbStruktur = new System.Windows.Forms.GroupBox();
            this.tlvEdifactStruktur = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListView();
            this.colStruktur = new System.Windows.Forms.ColumnHeader();
            this.colNr = new System.Windows.Forms.ColumnHeader();
            this.colWert = new System.Windows.Forms.ColumnHeader();
            this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.gbInterchange = new System.Windows.Forms.GroupBox();
            this.tbEdifactNachricht = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            this.tabFehler = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.tbFehler = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            this.imageList3 = new System.Windows.Forms.ImageList(this.components);
            this.buVerzeichnisImport = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.buExport = new System.Windows.Forms.ToolBarButton();
            this.buAktualisieren = new System.Windows.Forms.ToolBarButton();
            this.buSchnittstelle = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabTransaktion.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabEdifact.SuspendLayout();
            this.panelFortschritt.SuspendLayout();
            this.gbStruktur.SuspendLayout();
            this.gbInterchange.SuspendLayout();
            this.tabFehler.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(304, 600);
            this.buAbbrechen.Size = new System.Drawing.Size(72, 22);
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
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(880, 50);
            this.toolBar.Wrappable = true;
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(320, 112);
            this.buErweitern.Size = new System.Drawing.Size(32, 22);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(224, 600);
            this.buOK.Size = new System.Drawing.Size(72, 22);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            // 
            // button1
            // 
            this.button1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button1.Location = new System.Drawing.Point(736, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "button1";
            this.button1.Visible = false;
            // 
            // tab
            // 
            this.tab.Location = new System.Drawing.Point(0, 0);
            this.tab.Name = "tab";
            this.tab.Size = new System.Drawing.Size(200, 100);
            this.tab.TabIndex = 0;
            // 
            // transaktionenSuchPanel1
            // 
            this.transaktionenSuchPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.transaktionenSuchPanel1.AutomatischeSuche = true;
            this.transaktionenSuchPanel1.Location = new System.Drawing.Point(0, 48);
            this.transaktionenSuchPanel1.Name = "transaktionenSuchPanel1";
            this.transaktionenSuchPanel1.ProtectedSperre = true;
            this.transaktionenSuchPanel1.Size = new System.Drawing.Size(360, 576);
            this.transaktionenSuchPanel1.SucheBeimStart = true;
            this.transaktionenSuchPanel1.TabIndex = 49;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.ControlGuid = new System.Guid("4fbb3a83-efd9-4812-be28-6e23a44f104c");
            this.tabControl1.Controls.Add(this.tabTransaktion);
            this.tabControl1.Controls.Add(this.tabEdifact);
            this.tabControl1.Controls.Add(this.tabFehler);
            this.tabControl1.Location = new System.Drawing.Point(368, 48);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(512, 576);
            this.tabControl1.TabIndex = 50;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabTransaktion
            // 
            this.tabTransaktion.Controls.Add(this.groupBox3);
            this.tabTransaktion.Controls.Add(this.groupBox2);
            this.tabTransaktion.Controls.Add(this.groupBox1);
            this.tabTransaktion.Location = new System.Drawing.Point(4, 24);
            this.tabTransaktion.Name = "tabTransaktion";
            this.tabTransaktion.Size = new System.Drawing.Size(504, 548);
            this.tabTransaktion.TabIndex = 0;
            this.tabTransaktion.Text = "Allgemein";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.lvProfildaten);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.profilPicker1);
            this.groupBox3.Location = new System.Drawing.Point(0, 208);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(505, 336);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Tag = "";
            this.groupBox3.Text = "Nachrichten";
            // 
            // lvProfildaten
            // 
            this.lvProfildaten.AllowColumnReorder = true;
            this.lvProfildaten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvProfildaten.BackColor = System.Drawing.Color.Beige;
            this.lvProfildaten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colPDNachrichtenPos,
            this.colPDNachrichtenNr,
            this.colPDNachrichtenTyp,
            this.colPDNachrichtenVersion,
            this.colPDNachrichtenProfil,
            this.colNachrichtenZuordnung});
            this.lvProfildaten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvProfildaten.FullRowSelect = true;
            this.lvProfildaten.GridLines = true;
            this.lvProfildaten.HideSelection = false;
            this.lvProfildaten.Location = new System.Drawing.Point(0, 83);
            this.lvProfildaten.Name = "lvProfildaten";
            this.lvProfildaten.Protected = true;
            this.lvProfildaten.Size = new System.Drawing.Size(505, 253);
            this.lvProfildaten.TabIndex = 4;
            this.lvProfildaten.UseCompatibleStateImageBehavior = false;
            this.lvProfildaten.View = System.Windows.Forms.View.Details;
            // 
            // colPDNachrichtenPos
            // 
            this.colPDNachrichtenPos.Text = "Pos";
            this.colPDNachrichtenPos.Width = 40;
            // 
            // colPDNachrichtenNr
            // 
            this.colPDNachrichtenNr.Text = "Nr";
            this.colPDNachrichtenNr.Width = 68;
            // 
            // colPDNachrichtenTyp
            // 
            this.colPDNachrichtenTyp.Text = "Typ";
            this.colPDNachrichtenTyp.Width = 72;
            // 
            // colPDNachrichtenVersion
            // 
            this.colPDNachrichtenVersion.Text = "Version";
            // 
            // colPDNachrichtenProfil
            // 
            this.colPDNachrichtenProfil.Text = "Profil";
            this.colPDNachrichtenProfil.Width = 120;
            // 
            // colNachrichtenZuordnung
            // 
            this.colNachrichtenZuordnung.Text = "Zuordnung";
            this.colNachrichtenZuordnung.Width = 180;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(16, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 24);
            this.label7.TabIndex = 3;
            this.label7.Text = "Profil-Rahmen";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // profilPicker1
            // 
            this.profilPicker1.Location = new System.Drawing.Point(112, 24);
            this.profilPicker1.Name = "profilPicker1";
            this.profilPicker1.ProfilID = 0;
            this.profilPicker1.ProfilName = "";
            this.profilPicker1.ProfilTyp = "rahmen";
            this.profilPicker1.Protected = true;
            this.profilPicker1.Size = new System.Drawing.Size(232, 21);
            this.profilPicker1.TabIndex = 5;
            this.profilPicker1.TabStop = false;
            this.profilPicker1.XDoc = null;
            this.profilPicker1.Load += new System.EventHandler(this.profilPicker1_Load);
            this.profilPicker1.ContentChanged += new System.EventHandler(this.profilPicker1_AuswahlGeändert);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.buDatei);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.tbTaDateiname);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.tbTaStatus);
            this.groupBox2.Location = new System.Drawing.Point(0, 144);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(504, 56);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Export";
            // 
            // buDatei
            // 
            this.buDatei.Image = ((System.Drawing.Image)(resources.GetObject("buDatei.Image")));
            this.buDatei.Location = new System.Drawing.Point(472, 24);
            this.buDatei.Name = "buDatei";
            this.buDatei.Size = new System.Drawing.Size(21, 21);
            this.buDatei.TabIndex = 6;
            this.toolTip.SetToolTip(this.buDatei, "Leertaste drücken, um den Button zu aktivieren");
            this.buDatei.Click += new System.EventHandler(this.buDatei_Click);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(207, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 23);
            this.label6.TabIndex = 5;
            this.label6.Text = "Dateiname";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbTaDateiname
            // 
            this.tbTaDateiname.BackColor = System.Drawing.Color.Beige;
            this.tbTaDateiname.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbTaDateiname.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbTaDateiname.Location = new System.Drawing.Point(279, 24);
            this.tbTaDateiname.Name = "tbTaDateiname";
            this.tbTaDateiname.Protected = true;
            this.tbTaDateiname.ReadOnly = true;
            this.tbTaDateiname.Size = new System.Drawing.Size(185, 21);
            this.tbTaDateiname.TabIndex = 4;
            this.tbTaDateiname.TabStop = false;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(15, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 23);
            this.label5.TabIndex = 3;
            this.label5.Text = "Status";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbTaStatus
            // 
            this.tbTaStatus.BackColor = System.Drawing.Color.Beige;
            this.tbTaStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbTaStatus.Location = new System.Drawing.Point(112, 24);
            this.tbTaStatus.Name = "tbTaStatus";
            this.tbTaStatus.Protected = true;
            this.tbTaStatus.ReadOnly = true;
            this.tbTaStatus.Size = new System.Drawing.Size(80, 21);
            this.tbTaStatus.TabIndex = 2;
            this.tbTaStatus.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.tbTaBezeichnung);
            this.groupBox1.Controls.Add(this.tbTaEmpfängerName);
            this.groupBox1.Controls.Add(this.tbTaEmpfängerNummer);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbTaExportDatum);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbTaErstelldatum);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbTaID);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(504, 136);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Transaktion";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(200, 24);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(80, 23);
            this.label8.TabIndex = 11;
            this.label8.Text = "Bezeichner";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbTaBezeichnung
            // 
            this.tbTaBezeichnung.BackColor = System.Drawing.Color.Beige;
            this.tbTaBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbTaBezeichnung.Location = new System.Drawing.Point(296, 24);
            this.tbTaBezeichnung.Name = "tbTaBezeichnung";
            this.tbTaBezeichnung.Protected = true;
            this.tbTaBezeichnung.ReadOnly = true;
            this.tbTaBezeichnung.Size = new System.Drawing.Size(200, 21);
            this.tbTaBezeichnung.TabIndex = 10;
            this.tbTaBezeichnung.TabStop = false;
            // 
            // tbTaEmpfängerName
            // 
            this.tbTaEmpfängerName.BackColor = System.Drawing.Color.Beige;
            this.tbTaEmpfängerName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbTaEmpfängerName.Location = new System.Drawing.Point(184, 104);
            this.tbTaEmpfängerName.Name = "tbTaEmpfängerName";
            this.tbTaEmpfängerName.Protected = true;
            this.tbTaEmpfängerName.ReadOnly = true;
            this.tbTaEmpfängerName.Size = new System.Drawing.Size(312, 21);
            this.tbTaEmpfängerName.TabIndex = 9;
            this.tbTaEmpfängerName.TabStop = false;
            // 
            // tbTaEmpfängerNummer
            // 
            this.tbTaEmpfängerNummer.BackColor = System.Drawing.Color.Beige;
            this.tbTaEmpfängerNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbTaEmpfängerNummer.Location = new System.Drawing.Point(112, 104);
            this.tbTaEmpfängerNummer.Name = "tbTaEmpfängerNummer";
            this.tbTaEmpfängerNummer.Protected = true;
            this.tbTaEmpfängerNummer.ReadOnly = true;
            this.tbTaEmpfängerNummer.Size = new System.Drawing.Size(72, 21);
            this.tbTaEmpfängerNummer.TabIndex = 8;
            this.tbTaEmpfängerNummer.TabStop = false;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(15, 104);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 23);
            this.label4.TabIndex = 7;
            this.label4.Text = "Empfänger";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(200, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 23);
            this.label3.TabIndex = 5;
            this.label3.Text = "Export-Datum";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbTaExportDatum
            // 
            this.tbTaExportDatum.BackColor = System.Drawing.Color.Beige;
            this.tbTaExportDatum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbTaExportDatum.Location = new System.Drawing.Point(296, 64);
            this.tbTaExportDatum.Name = "tbTaExportDatum";
            this.tbTaExportDatum.Protected = true;
            this.tbTaExportDatum.ReadOnly = true;
            this.tbTaExportDatum.Size = new System.Drawing.Size(72, 21);
            this.tbTaExportDatum.TabIndex = 4;
            this.tbTaExportDatum.TabStop = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 23);
            this.label2.TabIndex = 3;
            this.label2.Text = "Erstell-Datum";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbTaErstelldatum
            // 
            this.tbTaErstelldatum.BackColor = System.Drawing.Color.Beige;
            this.tbTaErstelldatum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbTaErstelldatum.Location = new System.Drawing.Point(112, 64);
            this.tbTaErstelldatum.Name = "tbTaErstelldatum";
            this.tbTaErstelldatum.Protected = true;
            this.tbTaErstelldatum.ReadOnly = true;
            this.tbTaErstelldatum.Size = new System.Drawing.Size(72, 21);
            this.tbTaErstelldatum.TabIndex = 2;
            this.tbTaErstelldatum.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "Referenz Nr.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbTaID
            // 
            this.tbTaID.BackColor = System.Drawing.Color.Beige;
            this.tbTaID.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbTaID.Location = new System.Drawing.Point(112, 24);
            this.tbTaID.Name = "tbTaID";
            this.tbTaID.Protected = true;
            this.tbTaID.ReadOnly = true;
            this.tbTaID.Size = new System.Drawing.Size(72, 21);
            this.tbTaID.TabIndex = 0;
            this.tbTaID.TabStop = false;
            // 
            // tabEdifact
            // 
            this.tabEdifact.Controls.Add(this.panelFortschritt);
            this.tabEdifact.Controls.Add(this.gbStruktur);
            this.tabEdifact.Controls.Add(this.zephirSplitter1);
            this.tabEdifact.Controls.Add(this.gbInterchange);
            this.tabEdifact.Location = new System.Drawing.Point(4, 24);
            this.tabEdifact.Name = "tabEdifact";
            this.tabEdifact.Size = new System.Drawing.Size(504, 548);
            this.tabEdifact.TabIndex = 1;
            this.tabEdifact.Text = "Vorschau";
            // 
            // panelFortschritt
            // 
            this.panelFortschritt.Controls.Add(this.labelFortschritt);
            this.panelFortschritt.Controls.Add(this.progressBar);
            this.panelFortschritt.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFortschritt.Location = new System.Drawing.Point(0, 344);
            this.panelFortschritt.Name = "panelFortschritt";
            this.panelFortschritt.Size = new System.Drawing.Size(504, 64);
            this.panelFortschritt.TabIndex = 6;
            this.panelFortschritt.Visible = false;
            // 
            // labelFortschritt
            // 
            this.labelFortschritt.Location = new System.Drawing.Point(0, 8);
            this.labelFortschritt.Name = "labelFortschritt";
            this.labelFortschritt.Size = new System.Drawing.Size(360, 23);
            this.labelFortschritt.TabIndex = 7;
            this.labelFortschritt.Text = "Konvertierung läuft...";
            this.labelFortschritt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(0, 32);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(504, 24);
            this.progressBar.TabIndex = 6;
            this.progressBar.Visible = false;
            // 
            // gbStruktur
            // 
            this.gbStruktur.Controls.Add(this.tlvEdifactStruktur);
            this.gbStruktur.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbStruktur.Location = new System.Drawing.Point(0, 344);
            this.gbStruktur.Name = "gbStruktur";
            this.gbStruktur.Size = new System.Drawing.Size(504, 204);
            this.gbStruktur.TabIndex = 4;
            this.gbStruktur.TabStop = false;
            this.gbStruktur.Text = "Struktur";
            // 
            // tlvEdifactStruktur
            // 
            this.tlvEdifactStruktur.AllowColumnReorder = true;
            this.tlvEdifactStruktur.AutoArrange = false;
            this.tlvEdifactStruktur.BackColor = System.Drawing.Color.Beige;
            this.tlvEdifactStruktur.CollapseOnDblClick = true;
            this.tlvEdifactStruktur.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colStruktur,
            this.colNr,
            this.colWert});
            treeListViewItemCollectionComparer2.Column = 0;
            treeListViewItemCollectionComparer2.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tlvEdifactStruktur.Comparer = treeListViewItemCollectionComparer2;
            this.tlvEdifactStruktur.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlvEdifactStruktur.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvEdifactStruktur.GridLines = true;
            this.tlvEdifactStruktur.HideSelection = false;
            this.tlvEdifactStruktur.Location = new System.Drawing.Point(3, 17);
            this.tlvEdifactStruktur.Name = "tlvEdifactStruktur";
            this.tlvEdifactStruktur.Protected = true;
            this.tlvEdifactStruktur.Size = new System.Drawing.Size(498, 184);
            this.tlvEdifactStruktur.SmallImageList = this.imageList1;
            this.tlvEdifactStruktur.SucheErmöglichen = false;
            this.tlvEdifactStruktur.TabIndex = 2;
            this.tlvEdifactStruktur.UseCompatibleStateImageBehavior = false;
            // 
            // colStruktur
            // 
            this.colStruktur.Text = "Element";
            this.colStruktur.Width = 229;
            // 
            // colNr
            // 
            this.colNr.Text = "Nr";
            this.colNr.Width = 20;
            // 
            // colWert
            // 
            this.colWert.Text = "Wert";
            this.colWert.Width = 266;
            // 
            // zephirSplitter1
            // 
            this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.zephirSplitter1.Location = new System.Drawing.Point(0, 328);
            this.zephirSplitter1.MinExtra = 50;
            this.zephirSplitter1.MinSize = 50;
            this.zephirSplitter1.Name = "zephirSplitter1";
            this.zephirSplitter1.Size = new System.Drawing.Size(504, 16);
            this.zephirSplitter1.TabIndex = 2;
            this.zephirSplitter1.TabStop = false;
            // 
            // gbInterchange
            // 
            this.gbInterchange.Controls.Add(this.tbEdifactNachricht);
            this.gbInterchange.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbInterchange.Location = new System.Drawing.Point(0, 0);
            this.gbInterchange.Name = "gbInterchange";
            this.gbInterchange.Size = new System.Drawing.Size(504, 328);
            this.gbInterchange.TabIndex = 1;
            this.gbInterchange.TabStop = false;
            this.gbInterchange.Text = "Interchange";
            // 
            // tbEdifactNachricht
            // 
            this.tbEdifactNachricht.AcceptsTab = true;
            this.tbEdifactNachricht.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbEdifactNachricht.HideSelection = false;
            this.tbEdifactNachricht.Location = new System.Drawing.Point(3, 17);
            this.tbEdifactNachricht.Name = "tbEdifactNachricht";
            this.tbEdifactNachricht.Protected = false;
            this.tbEdifactNachricht.Size = new System.Drawing.Size(498, 308);
            this.tbEdifactNachricht.TabIndex = 2;
            this.tbEdifactNachricht.TabStop = false;
            this.tbEdifactNachricht.Text = "";
            // 
            // tabFehler
            // 
            this.tabFehler.Controls.Add(this.groupBox6);
            this.tabFehler.Location = new System.Drawing.Point(4, 24);
            this.tabFehler.Name = "tabFehler";
            this.tabFehler.Size = new System.Drawing.Size(504, 548);
            this.tabFehler.TabIndex = 3;
            this.tabFehler.Text = "Protokoll";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.tbFehler);
            this.groupBox6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox6.Location = new System.Drawing.Point(0, 0);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(504, 548);
            this.groupBox6.TabIndex = 6;
            this.groupBox6.TabStop = false;
            // 
            // tbFehler
            // 
            this.tbFehler.AcceptsTab = true;
            this.tbFehler.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbFehler.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbFehler.HideSelection = false;
            this.tbFehler.Location = new System.Drawing.Point(3, 17);
            this.tbFehler.Name = "tbFehler";
            this.tbFehler.Protected = false;
            this.tbFehler.Size = new System.Drawing.Size(498, 528);
            this.tbFehler.TabIndex = 2;
            this.tbFehler.TabStop = false;
            this.tbFehler.Text = "";
            // 
            // imageList3
            // 
            this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
            this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList3.Images.SetKeyName(0, "");
            this.imageList3.Images.SetKeyName(1, "");
            this.imageList3.Images.SetKeyName(2, "");
            this.imageList3.Images.SetKeyName(3, "");
            this.imageList3.Images.SetKeyName(4, "");
            this.imageList3.Images.SetKeyName(5, "");
            this.imageList3.Images.SetKeyName(6, "");
            this.imageList3.Images.SetKeyName(7, "");
            this.imageList3.Images.SetKeyName(8, "");
            this.imageList3.Images.SetKeyName(9, "");
            this.imageList3.Images.SetKeyName(10, "");
            this.imageList3.Images.SetKeyName(11, "");
            this.imageList3.Images.SetKeyName(12, "");
            // 
            // buVerzeichnisImport
            // 
            this.buVerzeichnisImport.Location = new System.Drawing.Point(768, 8);
            this.buVerzeichnisImport.Name = "buVerzeichnisImport";
            this.buVerzeichnisImport.Size = new System.Drawing.Size(56, 23);
            this.buVerzeichnisImport.TabIndex = 10;
            this.buVerzeichnisImport.Text = "Verzeichnis-Import";
            this.buVerzeichnisImport.Visible = false;
            this.buVerzeichnisImport.Click += new System.EventHandler(this.buVerzeichnisImport_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(712, 8);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(56, 23);
            this.button2.TabIndex = 51;
            this.button2.Text = "button2";
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // buExport
            // 
            this.buExport.Name = "buExport";
            this.buExport.Text = "Exportieren";
            this.buExport.ToolTipText = "Exportiert die EDIFACT-Nachricht in die Export-Datei";
            // 
            // buAktualisieren
            // 
            this.buAktualisieren.Name = "buAktualisieren";
            this.buAktualisieren.Text = "Aktualisieren";
            this.buAktualisieren.ToolTipText = "Aktualisiert die Vorschau";
            // 
            // buSchnittstelle
            // 
            this.buSchnittstelle.Location = new System.Drawing.Point(824, 8);
            this.buSchnittstelle.Name = "buSchnittstelle";
            this.buSchnittstelle.Size = new System.Drawing.Size(75, 23);
            this.buSchnittstelle.TabIndex = 52;
            this.buSchnittstelle.Text = "Schnittstelle";
            this.buSchnittstelle.Visible = false;
            this.buSchnittstelle.Click += new System.EventHandler(this.buSchnittstellenDef_Click);
            // 
            // EdifactExportDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(880, 628);
            this.Controls.Add(this.buSchnittstelle);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.buVerzeichnisImport);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.transaktionenSuchPanel1);
            this.Controls.Add(this.button1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EdifactExportDialog";
            this.Text = "EDIFACT Export";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.button1, 0);
            this.Controls.SetChildIndex(this.transaktionenSuchPanel1, 0);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.Controls.SetChildIndex(this.buVerzeichnisImport, 0);
            this.Controls.SetChildIndex(this.button2, 0);
            this.Controls.SetChildIndex(this.buSchnittstelle, 0);
            this.tabControl1.ResumeLayout(false);
            this.tabTransaktion.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabEdifact.ResumeLayout(false);
            this.panelFortschritt.ResumeLayout(false);
            this.gbStruktur.ResumeLayout(false);
            this.gbInterchange.ResumeLayout(false);
            this.tabFehler.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
