namespace QMModul.OBRAVO
{
    partial class PrüfplanFormular
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrüfplanFormular));
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox3 = new WindowsControlLibrary.FocusableGroupBox();
            this.tabSprachenKurztext = new WindowsControlLibrary.SpecialControls.MehrsprachenTextTab();
            this.groupBox2 = new WindowsControlLibrary.FocusableGroupBox();
            this.lvPrüfanweisungen = new QMModul.OBRAVO.PrüfanweisungListView();
            this.groupBox1 = new WindowsControlLibrary.FocusableGroupBox();
            this.zdtGültigBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zdtGültigVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucBearbeiter = new WindowsControlLibrary.Benutzerverwaltung.UserPicker();
            this.zephirLabel12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbPpmRate = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirLabel11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbVersion = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirLabel10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zdtAngelegtAm = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobStatus = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tcPrüfplan = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tpDokumente = new System.Windows.Forms.TabPage();
            this.docControl = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucPrüfpläne = new QMModul.OBRAVO.PrüfplanSuchPanel();
            this.tsÜberführen = new System.Windows.Forms.ToolStripButton();
            this.tabPage1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tcPrüfplan.SuspendLayout();
            this.tpDokumente.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buAbbrechen.Location = new System.Drawing.Point(276, 601);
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
            this.buErweitern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buErweitern.Location = new System.Drawing.Point(356, 601);
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buOK.Location = new System.Drawing.Point(198, 601);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(560, 552);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Prüfplan";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.tabSprachenKurztext);
            this.groupBox3.Location = new System.Drawing.Point(4, 398);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(554, 138);
            this.groupBox3.TabIndex = 14;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Kurztext";
            // 
            // tabSprachenKurztext
            // 
            this.tabSprachenKurztext.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabSprachenKurztext.ControlGuid = new System.Guid("09409dc3-19f7-430f-863a-f90050adfdba");
            this.tabSprachenKurztext.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabSprachenKurztext.ItemSize = new System.Drawing.Size(52, 18);
            this.tabSprachenKurztext.Location = new System.Drawing.Point(3, 17);
            this.tabSprachenKurztext.MehrsprachenText = null;
            this.tabSprachenKurztext.Name = "tabSprachenKurztext";
            this.tabSprachenKurztext.PaletteMehrsprache = null;
            this.tabSprachenKurztext.Protected = true;
            this.tabSprachenKurztext.SelectedIndex = 0;
            this.tabSprachenKurztext.Size = new System.Drawing.Size(548, 118);
            this.tabSprachenKurztext.TabIndex = 5;
            this.tabSprachenKurztext.Text = "MehrsprachenTextTab";
            this.tabSprachenKurztext.User = null;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.lvPrüfanweisungen);
            this.groupBox2.Location = new System.Drawing.Point(4, 134);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(554, 263);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Prüfanweisungen";
            // 
            // lvPrüfanweisungen
            // 
            this.lvPrüfanweisungen.AllowColumnReorder = true;
            this.lvPrüfanweisungen.AllowDrop = true;
            this.lvPrüfanweisungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvPrüfanweisungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPrüfanweisungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPrüfanweisungen.FullRowSelect = true;
            this.lvPrüfanweisungen.GridLines = true;
            this.lvPrüfanweisungen.HideSelection = false;
            this.lvPrüfanweisungen.Location = new System.Drawing.Point(3, 17);
            this.lvPrüfanweisungen.MultiSelect = true;
            this.lvPrüfanweisungen.Name = "lvPrüfanweisungen";
            this.lvPrüfanweisungen.Protected = false;
            this.lvPrüfanweisungen.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvPrüfanweisungen.RecoverConditions = new bool[5];
            this.lvPrüfanweisungen.RecoverIndexes = new int[] { -1, -1 };
            this.lvPrüfanweisungen.RecoverText = "";
            this.lvPrüfanweisungen.Size = new System.Drawing.Size(548, 243);
            this.lvPrüfanweisungen.SpalteAnpassen = true;
            this.lvPrüfanweisungen.SpaltenGeschützt = new int[14];
            this.lvPrüfanweisungen.TabIndex = 13;
            this.lvPrüfanweisungen.TabStop = false;
            this.lvPrüfanweisungen.UseCompatibleStateImageBehavior = false;
            this.lvPrüfanweisungen.View = System.Windows.Forms.View.Details;
            this.lvPrüfanweisungen.SelectedIndexChanged += new System.EventHandler(this.lvPrüfanweisungen_SelectedIndexChanged);
            this.lvPrüfanweisungen.Leave += new System.EventHandler(this.lvPrüfanweisungen_Leave);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.zdtGültigBis);
            this.groupBox1.Controls.Add(this.zephirLabel7);
            this.groupBox1.Controls.Add(this.zdtGültigVon);
            this.groupBox1.Controls.Add(this.zephirLabel3);
            this.groupBox1.Controls.Add(this.ucBearbeiter);
            this.groupBox1.Controls.Add(this.zephirLabel12);
            this.groupBox1.Controls.Add(this.tbPpmRate);
            this.groupBox1.Controls.Add(this.zephirLabel11);
            this.groupBox1.Controls.Add(this.tbVersion);
            this.groupBox1.Controls.Add(this.zephirLabel10);
            this.groupBox1.Controls.Add(this.zdtAngelegtAm);
            this.groupBox1.Controls.Add(this.zephirLabel6);
            this.groupBox1.Controls.Add(this.cobStatus);
            this.groupBox1.Controls.Add(this.zephirLabel5);
            this.groupBox1.Controls.Add(this.tbBezeichnung);
            this.groupBox1.Controls.Add(this.tbNummer);
            this.groupBox1.Controls.Add(this.zephirLabel2);
            this.groupBox1.Controls.Add(this.zephirLabel1);
            this.groupBox1.Location = new System.Drawing.Point(4, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(554, 134);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Stammdaten";
            // 
            // zdtGültigBis
            // 
            this.zdtGültigBis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zdtGültigBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdtGültigBis.Location = new System.Drawing.Point(449, 104);
            this.zdtGültigBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdtGültigBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdtGültigBis.Name = "zdtGültigBis";
            this.zdtGültigBis.Size = new System.Drawing.Size(88, 21);
            this.zdtGültigBis.TabIndex = 10;
            this.zdtGültigBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.zdtGültigBis.Uhrzeitmöglich = false;
            // 
            // zephirLabel7
            // 
            this.zephirLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel7.Location = new System.Drawing.Point(348, 104);
            this.zephirLabel7.Name = "zephirLabel7";
            this.zephirLabel7.Size = new System.Drawing.Size(57, 21);
            this.zephirLabel7.TabIndex = 39;
            this.zephirLabel7.Text = "gültig bis";
            this.zephirLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zdtGültigVon
            // 
            this.zdtGültigVon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zdtGültigVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdtGültigVon.Location = new System.Drawing.Point(449, 76);
            this.zdtGültigVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdtGültigVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdtGültigVon.Name = "zdtGültigVon";
            this.zdtGültigVon.Size = new System.Drawing.Size(88, 21);
            this.zdtGültigVon.TabIndex = 9;
            this.zdtGültigVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.zdtGültigVon.Uhrzeitmöglich = false;
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel3.Location = new System.Drawing.Point(348, 76);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(59, 21);
            this.zephirLabel3.TabIndex = 29;
            this.zephirLabel3.Text = "gültig von";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucBearbeiter
            // 
            this.ucBearbeiter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucBearbeiter.Location = new System.Drawing.Point(100, 76);
            this.ucBearbeiter.Name = "ucBearbeiter";
            this.ucBearbeiter.Size = new System.Drawing.Size(242, 21);
            this.ucBearbeiter.TabIndex = 5;
            // 
            // zephirLabel12
            // 
            this.zephirLabel12.Location = new System.Drawing.Point(8, 76);
            this.zephirLabel12.Name = "zephirLabel12";
            this.zephirLabel12.Size = new System.Drawing.Size(64, 21);
            this.zephirLabel12.TabIndex = 22;
            this.zephirLabel12.Text = "Bearbeiter";
            this.zephirLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbPpmRate
            // 
            this.tbPpmRate.Location = new System.Drawing.Point(100, 104);
            this.tbPpmRate.MaxLength = 32767;
            this.tbPpmRate.Name = "tbPpmRate";
            this.tbPpmRate.Size = new System.Drawing.Size(50, 21);
            this.tbPpmRate.TabIndex = 6;
            this.toolTip.SetToolTip(this.tbPpmRate, "Gibt an, wieviele Teile von 1 Mio. Teilen fehlerhaft sein dürfen.");
            // 
            // zephirLabel11
            // 
            this.zephirLabel11.Location = new System.Drawing.Point(8, 104);
            this.zephirLabel11.Name = "zephirLabel11";
            this.zephirLabel11.Size = new System.Drawing.Size(83, 21);
            this.zephirLabel11.TabIndex = 20;
            this.zephirLabel11.Text = "zul. ppm-Rate";
            this.zephirLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbVersion
            // 
            this.tbVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbVersion.BackColor = System.Drawing.Color.Beige;
            this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVersion.Location = new System.Drawing.Point(286, 104);
            this.tbVersion.MaxLength = 32767;
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.Protected = true;
            this.tbVersion.ReadOnly = true;
            this.tbVersion.Size = new System.Drawing.Size(56, 21);
            this.tbVersion.TabIndex = 11;
            this.tbVersion.TabStop = false;
            // 
            // zephirLabel10
            // 
            this.zephirLabel10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel10.Location = new System.Drawing.Point(231, 104);
            this.zephirLabel10.Name = "zephirLabel10";
            this.zephirLabel10.Size = new System.Drawing.Size(49, 21);
            this.zephirLabel10.TabIndex = 17;
            this.zephirLabel10.Text = "Version";
            this.zephirLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zdtAngelegtAm
            // 
            this.zdtAngelegtAm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zdtAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdtAngelegtAm.Location = new System.Drawing.Point(449, 48);
            this.zdtAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdtAngelegtAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdtAngelegtAm.Name = "zdtAngelegtAm";
            this.zdtAngelegtAm.Protected = true;
            this.zdtAngelegtAm.Size = new System.Drawing.Size(88, 21);
            this.zdtAngelegtAm.TabIndex = 8;
            this.zdtAngelegtAm.TabStop = false;
            this.zdtAngelegtAm.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.zdtAngelegtAm.Uhrzeitmöglich = false;
            // 
            // zephirLabel6
            // 
            this.zephirLabel6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel6.Location = new System.Drawing.Point(348, 51);
            this.zephirLabel6.Name = "zephirLabel6";
            this.zephirLabel6.Size = new System.Drawing.Size(76, 15);
            this.zephirLabel6.TabIndex = 10;
            this.zephirLabel6.Text = "angelegt am";
            this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobStatus
            // 
            this.cobStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cobStatus.FormattingEnabled = true;
            this.cobStatus.Location = new System.Drawing.Point(427, 20);
            this.cobStatus.Name = "cobStatus";
            this.cobStatus.SelectedID = 0;
            this.cobStatus.Size = new System.Drawing.Size(109, 23);
            this.cobStatus.TabIndex = 7;
            // 
            // zephirLabel5
            // 
            this.zephirLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel5.Location = new System.Drawing.Point(348, 20);
            this.zephirLabel5.Name = "zephirLabel5";
            this.zephirLabel5.Size = new System.Drawing.Size(42, 21);
            this.zephirLabel5.TabIndex = 8;
            this.zephirLabel5.Text = "Status";
            this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBezeichnung.Location = new System.Drawing.Point(100, 48);
            this.tbBezeichnung.MaxLength = 32767;
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(242, 21);
            this.tbBezeichnung.TabIndex = 4;
            // 
            // tbNummer
            // 
            this.tbNummer.Location = new System.Drawing.Point(100, 20);
            this.tbNummer.MaxLength = 32767;
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(50, 21);
            this.tbNummer.TabIndex = 3;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(8, 48);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(78, 21);
            this.zephirLabel2.TabIndex = 1;
            this.zephirLabel2.Text = "Bezeichnung";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(8, 20);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(56, 21);
            this.zephirLabel1.TabIndex = 0;
            this.zephirLabel1.Text = "Nummer";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tcPrüfplan
            // 
            this.tcPrüfplan.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcPrüfplan.ControlGuid = new System.Guid("81f8dd4e-de00-4862-bea6-0cfb53dcadcf");
            this.tcPrüfplan.Controls.Add(this.tabPage1);
            this.tcPrüfplan.Controls.Add(this.tpDokumente);
            this.tcPrüfplan.Location = new System.Drawing.Point(396, 48);
            this.tcPrüfplan.Name = "tcPrüfplan";
            this.tcPrüfplan.SelectedIndex = 0;
            this.tcPrüfplan.Size = new System.Drawing.Size(568, 580);
            this.tcPrüfplan.TabIndex = 1;
            this.tcPrüfplan.SelectedIndexChanged += new System.EventHandler(this.tcPrüfplan_SelectedIndexChanged);
            // 
            // tpDokumente
            // 
            this.tpDokumente.Controls.Add(this.docControl);
            this.tpDokumente.Location = new System.Drawing.Point(4, 24);
            this.tpDokumente.Name = "tpDokumente";
            this.tpDokumente.Size = new System.Drawing.Size(560, 552);
            this.tpDokumente.TabIndex = 1;
            this.tpDokumente.Text = "Dokumente";
            // 
            // docControl
            // 
            this.docControl.Activated = false;
            this.docControl.DocDataTable = null;
            this.docControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.docControl.HalfProtected = true;
            this.docControl.Location = new System.Drawing.Point(0, 0);
            this.docControl.Name = "docControl";
            this.docControl.Protected = true;
            this.docControl.RootName = null;
            this.docControl.Size = new System.Drawing.Size(560, 552);
            this.docControl.TabIndex = 7;
            this.docControl.TableName = null;
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "");
            this.imageList2.Images.SetKeyName(1, "");
            // 
            // zephirLabel4
            // 
            this.zephirLabel4.AutoSize = true;
            this.zephirLabel4.Location = new System.Drawing.Point(12, 116);
            this.zephirLabel4.Name = "zephirLabel4";
            this.zephirLabel4.Size = new System.Drawing.Size(82, 15);
            this.zephirLabel4.TabIndex = 49;
            this.zephirLabel4.Text = "Datensätze: 0";
            this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucPrüfpläne
            // 
            this.ucPrüfpläne.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ucPrüfpläne.AutomatischeSuche = true;
            this.ucPrüfpläne.Location = new System.Drawing.Point(0, 48);
            this.ucPrüfpläne.Name = "ucPrüfpläne";
            this.ucPrüfpläne.ProtectedSperre = true;
            this.ucPrüfpläne.Size = new System.Drawing.Size(394, 544);
            this.ucPrüfpläne.SucheBeimStart = true;
            this.ucPrüfpläne.TabIndex = 0;
            // 
            // tsÜberführen
            // 
            this.tsÜberführen.AutoSize = false;
            this.tsÜberführen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsÜberführen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsÜberführen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsÜberführen.Name = "tsÜberführen";
            this.tsÜberführen.Size = new System.Drawing.Size(70, 36);
            this.tsÜberführen.Text = "Komplett";
            this.tsÜberführen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsÜberführen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            // 
            // PrüfplanFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(964, 630);
            this.Controls.Add(this.tcPrüfplan);
            this.Controls.Add(this.ucPrüfpläne);
            this.Controls.Add(this.zephirLabel4);
            this.Name = "PrüfplanFormular";
            this.Text = "Prüfpläne";
            this.Controls.SetChildIndex(this.zephirLabel4, 0);
            this.Controls.SetChildIndex(this.ucPrüfpläne, 0);
            this.Controls.SetChildIndex(this.tcPrüfplan, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.tabPage1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tcPrüfplan.ResumeLayout(false);
            this.tpDokumente.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabPage tabPage1;
        private WindowsControlLibrary.FocusableGroupBox groupBox2;
        private QMModul.OBRAVO.PrüfanweisungListView lvPrüfanweisungen;
        private WindowsControlLibrary.FocusableGroupBox groupBox1;
        private WindowsControlLibrary.Benutzerverwaltung.UserPicker ucBearbeiter;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel12;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbPpmRate;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel11;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbVersion;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel10;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker zdtAngelegtAm;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel6;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobStatus;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel5;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbNummer;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcPrüfplan;
        private WindowsControlLibrary.FocusableGroupBox groupBox3;
        private WindowsControlLibrary.SpecialControls.MehrsprachenTextTab tabSprachenKurztext;
        private QMModul.OBRAVO.PrüfplanSuchPanel ucPrüfpläne;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker zdtGültigVon;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker zdtGültigBis;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel7;
        private System.Windows.Forms.ImageList imageList2;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel4;
        private System.Windows.Forms.TabPage tpDokumente;
        private WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl docControl;
        private System.Windows.Forms.ToolStripButton tsÜberführen;
    }
}
