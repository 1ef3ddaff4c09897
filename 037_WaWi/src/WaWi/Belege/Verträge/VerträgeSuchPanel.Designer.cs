namespace WaWi.Belege.Verträge
{
    partial class VerträgeSuchPanel
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerträgeSuchPanel));
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbVerträge = new WindowsControlLibrary.FocusableGroupBox();
            this.lvVerträge = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chGeschäftspartner = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chNächsterTermin = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.laDatensätze = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbNurAktiv = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.buErweitern = new System.Windows.Forms.Button();
            this.cobSuchort = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1.SuspendLayout();
            this.gbVerträge.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbVerträge);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(858, 464);
            this.panel1.TabIndex = 18;
            // 
            // gbVerträge
            // 
            this.gbVerträge.Controls.Add(this.lvVerträge);
            this.gbVerträge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbVerträge.Location = new System.Drawing.Point(0, 104);
            this.gbVerträge.Name = "gbVerträge";
            this.gbVerträge.Size = new System.Drawing.Size(858, 360);
            this.gbVerträge.TabIndex = 1;
            this.gbVerträge.TabStop = false;
            this.gbVerträge.Text = "Verträge";
            // 
            // lvVerträge
            // 
            this.lvVerträge.AllowColumnReorder = true;
            this.lvVerträge.BackColor = System.Drawing.SystemColors.Window;
            this.lvVerträge.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chGeschäftspartner,
            this.chBezeichnung,
            this.chNächsterTermin});
            this.lvVerträge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvVerträge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvVerträge.FullRowSelect = true;
            this.lvVerträge.GridLines = true;
            this.lvVerträge.HideSelection = false;
            this.lvVerträge.Location = new System.Drawing.Point(3, 17);
            this.lvVerträge.Name = "lvVerträge";
            this.lvVerträge.Protected = false;
            this.lvVerträge.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvVerträge.RecoverConditions = new bool[5];
            this.lvVerträge.RecoverIndexes = new int[] {
            -1,
            -1};
            this.lvVerträge.RecoverText = "";
            this.lvVerträge.Size = new System.Drawing.Size(852, 340);
            this.lvVerträge.SpalteAnpassen = true;
            this.lvVerträge.SpaltenGeschützt = new int[4];
            this.lvVerträge.TabIndex = 14;
            this.lvVerträge.UseCompatibleStateImageBehavior = false;
            this.lvVerträge.View = System.Windows.Forms.View.Details;
            this.lvVerträge.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvVerträge_RequestToolTip);
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 64;
            // 
            // chGeschäftspartner
            // 
            this.chGeschäftspartner.Text = "Geschäftspartner";
            this.chGeschäftspartner.Width = 110;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 167;
            // 
            // chNächsterTermin
            // 
            this.chNächsterTermin.Text = "Termin";
            this.chNächsterTermin.Width = 79;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.laDatensätze);
            this.groupBox1.Controls.Add(this.cbNurAktiv);
            this.groupBox1.Controls.Add(this.buErweitern);
            this.groupBox1.Controls.Add(this.cobSuchort);
            this.groupBox1.Controls.Add(this.tbSuchText);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(858, 104);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Suche";
            // 
            // laDatensätze
            // 
            this.laDatensätze.AutoSize = true;
            this.laDatensätze.Location = new System.Drawing.Point(8, 72);
            this.laDatensätze.Name = "laDatensätze";
            this.laDatensätze.Size = new System.Drawing.Size(72, 15);
            this.laDatensätze.TabIndex = 21;
            this.laDatensätze.Text = "Datensätze:";
            this.laDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbNurAktiv
            // 
            this.cbNurAktiv.AutoSize = true;
            this.cbNurAktiv.Location = new System.Drawing.Point(436, 24);
            this.cbNurAktiv.Name = "cbNurAktiv";
            this.cbNurAktiv.Size = new System.Drawing.Size(128, 19);
            this.cbNurAktiv.TabIndex = 20;
            this.cbNurAktiv.Text = "Nur aktive Verträge";
            this.cbNurAktiv.UseVisualStyleBackColor = true;
            this.cbNurAktiv.CheckedChanged += new System.EventHandler(this.cbNurAktiv_CheckedChanged);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(285, 68);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(112, 23);
            this.buErweitern.TabIndex = 19;
            this.buErweitern.Text = "<>";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // cobSuchort
            // 
            this.cobSuchort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchort.Location = new System.Drawing.Point(285, 24);
            this.cobSuchort.Name = "cobSuchort";
            this.cobSuchort.SelectedID = 0;
            this.cobSuchort.Size = new System.Drawing.Size(112, 23);
            this.cobSuchort.TabIndex = 18;
            this.cobSuchort.ContentChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(96, 24);
            this.tbSuchText.MaxLength = 32767;
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(183, 21);
            this.tbSuchText.TabIndex = 0;
            this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 21);
            this.label1.TabIndex = 17;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // VerträgeSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "VerträgeSuchPanel";
            this.Size = new System.Drawing.Size(858, 464);
            this.panel1.ResumeLayout(false);
            this.gbVerträge.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.GroupBox groupBox1;
        public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvVerträge;
        private System.Windows.Forms.ColumnHeader chGeschäftspartner;
        private System.Windows.Forms.ColumnHeader chNächsterTermin;
        private System.Windows.Forms.ColumnHeader chNummer;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchort;
        private System.Windows.Forms.ImageList imageList1;
        private WindowsControlLibrary.FocusableGroupBox gbVerträge;
        private System.Windows.Forms.Button buErweitern;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbNurAktiv;
        private WindowsControlLibrary.BaseControls.ZephirLabel laDatensätze;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
    }
}
