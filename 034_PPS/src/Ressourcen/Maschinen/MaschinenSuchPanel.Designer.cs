namespace PPS.Ressourcen.Maschinen
{
    partial class MaschinenSuchPanel
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbSuche;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchArt;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
        private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ImageList imageList1;
        private WindowsControlLibrary.BaseControls.ZephirLabel labelTyp;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbNummerBis;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbNummerVon;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvMaschinen;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chMatchcode;
        private System.Windows.Forms.ColumnHeader chUnterTyp;
        private System.Windows.Forms.ColumnHeader chKapMax;
        private System.Windows.Forms.ColumnHeader chKapFrei;
        private System.Windows.Forms.ColumnHeader chSeriennummer;
        private WindowsControlLibrary.Strukturen.StrukturenPicker ucTypVon;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbStillgelegteAnzeigen;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbDatensätze;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.ColumnHeader chWerkbereich;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaschinenSuchPanel));
            gbSuche = new System.Windows.Forms.GroupBox();
            lbDatensätze = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            cbStillgelegteAnzeigen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            ucTypVon = new WindowsControlLibrary.Strukturen.StrukturenPicker();
            tbNummerBis = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            tbNummerVon = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            labelTyp = new WindowsControlLibrary.BaseControls.ZephirLabel();
            cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
            imageList1 = new System.Windows.Forms.ImageList(components);
            groupBox1 = new System.Windows.Forms.GroupBox();
            lvMaschinen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            chNummer = new System.Windows.Forms.ColumnHeader();
            chBezeichnung = new System.Windows.Forms.ColumnHeader();
            chMatchcode = new System.Windows.Forms.ColumnHeader();
            chUnterTyp = new System.Windows.Forms.ColumnHeader();
            chKapMax = new System.Windows.Forms.ColumnHeader();
            chKapFrei = new System.Windows.Forms.ColumnHeader();
            chSeriennummer = new System.Windows.Forms.ColumnHeader();
            chStatus = new System.Windows.Forms.ColumnHeader();
            chWerkbereich = new System.Windows.Forms.ColumnHeader();
            gbSuche.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // gbSuche
            // 
            gbSuche.Controls.Add(lbDatensätze);
            gbSuche.Controls.Add(zephirLabel1);
            gbSuche.Controls.Add(cbStillgelegteAnzeigen);
            gbSuche.Controls.Add(ucTypVon);
            gbSuche.Controls.Add(tbNummerBis);
            gbSuche.Controls.Add(tbNummerVon);
            gbSuche.Controls.Add(label2);
            gbSuche.Controls.Add(label1);
            gbSuche.Controls.Add(labelTyp);
            gbSuche.Controls.Add(cobSuchArt);
            gbSuche.Controls.Add(tbSuche);
            gbSuche.Controls.Add(laSuche);
            gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            gbSuche.Location = new System.Drawing.Point(0, 0);
            gbSuche.Name = "gbSuche";
            gbSuche.Size = new System.Drawing.Size(769, 120);
            gbSuche.TabIndex = 0;
            gbSuche.TabStop = false;
            gbSuche.Text = "Suche";
            // 
            // lbDatensätze
            // 
            lbDatensätze.AutoSize = true;
            lbDatensätze.Location = new System.Drawing.Point(148, 92);
            lbDatensätze.Name = "lbDatensätze";
            lbDatensätze.Size = new System.Drawing.Size(14, 15);
            lbDatensätze.TabIndex = 14;
            lbDatensätze.Text = "0";
            lbDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            zephirLabel1.AutoSize = true;
            zephirLabel1.Location = new System.Drawing.Point(8, 92);
            zephirLabel1.Name = "zephirLabel1";
            zephirLabel1.Size = new System.Drawing.Size(136, 15);
            zephirLabel1.TabIndex = 12;
            zephirLabel1.Text = "Gefundene Datensätze:";
            zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbStillgelegteAnzeigen
            // 
            cbStillgelegteAnzeigen.AutoSize = true;
            cbStillgelegteAnzeigen.Location = new System.Drawing.Point(88, 60);
            cbStillgelegteAnzeigen.Name = "cbStillgelegteAnzeigen";
            cbStillgelegteAnzeigen.Size = new System.Drawing.Size(170, 19);
            cbStillgelegteAnzeigen.TabIndex = 11;
            cbStillgelegteAnzeigen.Text = "nur stillgelegte Maschinen";
            cbStillgelegteAnzeigen.UseVisualStyleBackColor = true;
            cbStillgelegteAnzeigen.CheckedChanged += new System.EventHandler(cbStillgelegteAnzeigen_CheckedChanged);
            // 
            // ucTypVon
            // 
            ucTypVon.Location = new System.Drawing.Point(469, 24);
            ucTypVon.Name = "ucTypVon";
            ucTypVon.Protected = false;
            ucTypVon.Size = new System.Drawing.Size(290, 21);
            ucTypVon.TabIndex = 10;
            ucTypVon.AuswahlGeändert += new System.EventHandler(ucTypVon_AuswahlGeändert);
            // 
            // tbNummerBis
            // 
            tbNummerBis.BackColor = System.Drawing.SystemColors.Window;
            tbNummerBis.ForeColor = System.Drawing.SystemColors.ControlText;
            tbNummerBis.Location = new System.Drawing.Point(646, 56);
            tbNummerBis.MaxLength = 32767;
            tbNummerBis.Name = "tbNummerBis";
            tbNummerBis.Size = new System.Drawing.Size(112, 21);
            tbNummerBis.TabIndex = 8;
            tbNummerBis.TextChanged += new System.EventHandler(tbNummerBis_TextChanged);
            // 
            // tbNummerVon
            // 
            tbNummerVon.BackColor = System.Drawing.SystemColors.Window;
            tbNummerVon.ForeColor = System.Drawing.SystemColors.ControlText;
            tbNummerVon.Location = new System.Drawing.Point(469, 56);
            tbNummerVon.MaxLength = 32767;
            tbNummerVon.Name = "tbNummerVon";
            tbNummerVon.Size = new System.Drawing.Size(105, 21);
            tbNummerVon.TabIndex = 7;
            tbNummerVon.TextChanged += new System.EventHandler(tbNummerVon_TextChanged);
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(581, 60);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(62, 15);
            label2.TabIndex = 6;
            label2.Text = "Nr. bis:";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(385, 60);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(81, 15);
            label1.TabIndex = 5;
            label1.Text = "Nr. von:";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelTyp
            // 
            labelTyp.Location = new System.Drawing.Point(382, 28);
            labelTyp.Name = "labelTyp";
            labelTyp.Size = new System.Drawing.Size(84, 15);
            labelTyp.TabIndex = 4;
            labelTyp.Text = "Untertyp";
            labelTyp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cobSuchArt
            // 
            cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cobSuchArt.Location = new System.Drawing.Point(280, 24);
            cobSuchArt.Name = "cobSuchArt";
            cobSuchArt.SelectedID = 0;
            cobSuchArt.Size = new System.Drawing.Size(96, 23);
            cobSuchArt.TabIndex = 1;
            cobSuchArt.SelectedIndexChanged += new System.EventHandler(cobSuchArt_SelectedIndexChanged);
            // 
            // tbSuche
            // 
            tbSuche.BackColor = System.Drawing.SystemColors.Window;
            tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            tbSuche.Location = new System.Drawing.Point(88, 24);
            tbSuche.MaxLength = 32767;
            tbSuche.Name = "tbSuche";
            tbSuche.Size = new System.Drawing.Size(184, 21);
            tbSuche.TabIndex = 0;
            tbSuche.TextChanged += new System.EventHandler(tbSuche_TextChanged);
            // 
            // laSuche
            // 
            laSuche.AutoSize = true;
            laSuche.Location = new System.Drawing.Point(8, 28);
            laSuche.Name = "laSuche";
            laSuche.Size = new System.Drawing.Size(76, 15);
            laSuche.TabIndex = 0;
            laSuche.Text = "Suchbegriffe";
            laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imageList1
            // 
            imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = System.Drawing.Color.Transparent;
            imageList1.Images.SetKeyName(0, "");
            imageList1.Images.SetKeyName(1, "");
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(lvMaschinen);
            groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBox1.Location = new System.Drawing.Point(0, 120);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(769, 496);
            groupBox1.TabIndex = 8;
            groupBox1.TabStop = false;
            groupBox1.Text = "Maschinen";
            // 
            // lvMaschinen
            // 
            lvMaschinen.AllowColumnReorder = true;
            lvMaschinen.BackColor = System.Drawing.SystemColors.Window;
            lvMaschinen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                chNummer,
                chBezeichnung,
                chMatchcode,
                chUnterTyp,
                chKapMax,
                chKapFrei,
                chSeriennummer,
                chStatus,
                chWerkbereich});
            lvMaschinen.Dock = System.Windows.Forms.DockStyle.Fill;
            lvMaschinen.ForeColor = System.Drawing.SystemColors.ControlText;
            lvMaschinen.FullRowSelect = true;
            lvMaschinen.GridLines = true;
            lvMaschinen.HideSelection = false;
            lvMaschinen.Location = new System.Drawing.Point(3, 17);
            lvMaschinen.Name = "lvMaschinen";
            lvMaschinen.Protected = false;
            lvMaschinen.RecoverBackgroundColor = System.Drawing.Color.Empty;
            lvMaschinen.RecoverConditions = new bool[5];
            lvMaschinen.RecoverIndexes = new int[] { -1, -1 };
            lvMaschinen.RecoverText = "";
            lvMaschinen.Size = new System.Drawing.Size(763, 476);
            lvMaschinen.SpalteAnpassen = true;
            lvMaschinen.SpaltenGeschützt = new int[9];
            lvMaschinen.TabIndex = 1;
            lvMaschinen.UseCompatibleStateImageBehavior = false;
            lvMaschinen.View = System.Windows.Forms.View.Details;
            // 
            // chNummer
            // 
            chNummer.Text = "Nr.";
            chNummer.Width = 35;
            // 
            // chBezeichnung
            // 
            chBezeichnung.Text = "Bezeichnung";
            chBezeichnung.Width = 180;
            // 
            // chMatchcode
            // 
            chMatchcode.Text = "Matchcode";
            chMatchcode.Width = 75;
            // 
            // chUnterTyp
            // 
            chUnterTyp.Text = "Typ";
            chUnterTyp.Width = 140;
            // 
            // chKapMax
            // 
            chKapMax.Text = "Kapazität max.";
            chKapMax.Width = 96;
            // 
            // chKapFrei
            // 
            chKapFrei.Text = "Kap. frei";
            // 
            // chSeriennummer
            // 
            chSeriennummer.Text = "Seriennummer";
            chSeriennummer.Width = 100;
            // 
            // chStatus
            // 
            chStatus.Text = "Status";
            chStatus.Width = 65;
            // 
            // chWerkbereich
            // 
            chWerkbereich.Text = "Werkbereich";
            // 
            // MaschinenSuchPanel
            // 
            Controls.Add(groupBox1);
            Controls.Add(gbSuche);
            MinimumSize = new System.Drawing.Size(380, 616);
            Name = "MaschinenSuchPanel";
            Size = new System.Drawing.Size(769, 616);
            gbSuche.ResumeLayout(false);
            gbSuche.PerformLayout();
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
