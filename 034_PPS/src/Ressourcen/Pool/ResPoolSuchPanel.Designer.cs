namespace PPS.Ressourcen.Pool
{
    partial class ResPoolSuchPanel
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList1;

        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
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

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResPoolSuchPanel));
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.lbDSCount = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbNummerBis = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbNummerVon = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buErweitern = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbArbeitskraftGruppe = new WindowsControlLibrary.FocusableGroupBox();
            this.lvPoolstamm = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNr = new System.Windows.Forms.ColumnHeader();
            this.chTMatchCode = new System.Windows.Forms.ColumnHeader();
            this.chTBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chTStatus = new System.Windows.Forms.ColumnHeader();
            this.chSchicht = new System.Windows.Forms.ColumnHeader();
            this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.gbDetails = new WindowsControlLibrary.FocusableGroupBox();
            this.lvDetails = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chDNr = new System.Windows.Forms.ColumnHeader();
            this.chDMatchCode = new System.Windows.Forms.ColumnHeader();
            this.chDBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chDKostenTS = new System.Windows.Forms.ColumnHeader();
            this.chDKostenTA = new System.Windows.Forms.ColumnHeader();
            this.chDStatus = new System.Windows.Forms.ColumnHeader();
            this.chDAktSchicht = new System.Windows.Forms.ColumnHeader();
            this.gbSuche.SuspendLayout();
            this.gbArbeitskraftGruppe.SuspendLayout();
            this.gbDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.lbDSCount);
            this.gbSuche.Controls.Add(this.label3);
            this.gbSuche.Controls.Add(this.tbNummerBis);
            this.gbSuche.Controls.Add(this.tbNummerVon);
            this.gbSuche.Controls.Add(this.label2);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.cobSuchArt);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(920, 88);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // lbDSCount
            // 
            this.lbDSCount.Location = new System.Drawing.Point(160, 56);
            this.lbDSCount.Name = "lbDSCount";
            this.lbDSCount.Size = new System.Drawing.Size(100, 23);
            this.lbDSCount.TabIndex = 10;
            this.lbDSCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(136, 21);
            this.label3.TabIndex = 9;
            this.label3.Text = "Gefundene Datensätze:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNummerBis
            // 
            this.tbNummerBis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.tbNummerBis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummerBis.Location = new System.Drawing.Point(664, 24);
            this.tbNummerBis.Name = "tbNummerBis";
            this.tbNummerBis.Size = new System.Drawing.Size(112, 21);
            this.tbNummerBis.TabIndex = 8;
            this.tbNummerBis.Visible = false;
            this.tbNummerBis.TextChanged += new System.EventHandler(this.tbNummerBis_TextChanged);
            // 
            // tbNummerVon
            // 
            this.tbNummerVon.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.tbNummerVon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummerVon.Location = new System.Drawing.Point(472, 24);
            this.tbNummerVon.Name = "tbNummerVon";
            this.tbNummerVon.Size = new System.Drawing.Size(112, 21);
            this.tbNummerVon.TabIndex = 7;
            this.tbNummerVon.Visible = false;
            this.tbNummerVon.TextChanged += new System.EventHandler(this.tbNummerVon_TextChanged);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.label2.Location = new System.Drawing.Point(608, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 21);
            this.label2.TabIndex = 6;
            this.label2.Text = "Nr. bis:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label2.Visible = false;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.label1.Location = new System.Drawing.Point(408, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 24);
            this.label1.TabIndex = 5;
            this.label1.Text = "Nr. von:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.Visible = false;
            // 
            // buErweitern
            // 
            this.buErweitern.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.buErweitern.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buErweitern.ImageIndex = 0;
            this.buErweitern.ImageList = this.imageList1;
            this.buErweitern.Location = new System.Drawing.Point(280, 56);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(96, 21);
            this.buErweitern.TabIndex = 2;
            this.buErweitern.Text = "Erweitert  ";
            this.buErweitern.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "Green.bmp");
            this.imageList1.Images.SetKeyName(3, "Red.bmp");
            this.imageList1.Images.SetKeyName(4, "Yellow.bmp");
            // 
            // cobSuchArt
            // 
            this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchArt.Location = new System.Drawing.Point(280, 24);
            this.cobSuchArt.Name = "cobSuchArt";
            this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
            this.cobSuchArt.TabIndex = 1;
            this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
            // 
            // tbSuche
            // 
            this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(88, 24);
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(184, 21);
            this.tbSuche.TabIndex = 0;
            this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
            // 
            // laSuche
            // 
            this.laSuche.Location = new System.Drawing.Point(8, 24);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new System.Drawing.Size(80, 24);
            this.laSuche.TabIndex = 0;
            this.laSuche.Text = "Suchbegriffe";
            this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbArbeitskraftGruppe
            // 
            this.gbArbeitskraftGruppe.Controls.Add(this.lvPoolstamm);
            this.gbArbeitskraftGruppe.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbArbeitskraftGruppe.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbArbeitskraftGruppe.ForeColor = System.Drawing.Color.Black;
            this.gbArbeitskraftGruppe.Location = new System.Drawing.Point(0, 88);
            this.gbArbeitskraftGruppe.Name = "gbArbeitskraftGruppe";
            this.gbArbeitskraftGruppe.Size = new System.Drawing.Size(920, 272);
            this.gbArbeitskraftGruppe.TabIndex = 10;
            this.gbArbeitskraftGruppe.TabStop = false;
            this.gbArbeitskraftGruppe.Text = "Pool";
            // 
            // lvPoolstamm
            // 
            this.lvPoolstamm.AllowColumnReorder = true;
            this.lvPoolstamm.BackColor = System.Drawing.SystemColors.Window;
            this.lvPoolstamm.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNr,
            this.chTMatchCode,
            this.chTBezeichnung,
            this.chTStatus,
            this.chSchicht});
            this.lvPoolstamm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPoolstamm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvPoolstamm.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPoolstamm.FullRowSelect = true;
            this.lvPoolstamm.GridLines = true;
            this.lvPoolstamm.HideSelection = false;
            this.lvPoolstamm.Location = new System.Drawing.Point(3, 17);
            this.lvPoolstamm.MultiSelect = true;
            this.lvPoolstamm.Name = "lvPoolstamm";
            this.lvPoolstamm.Protected = false;
            this.lvPoolstamm.Size = new System.Drawing.Size(914, 252);
            this.lvPoolstamm.TabIndex = 2;
            this.lvPoolstamm.UseCompatibleStateImageBehavior = false;
            this.lvPoolstamm.View = System.Windows.Forms.View.Details;
            this.lvPoolstamm.Enter += new System.EventHandler(this.lvPoolstamm_Enter);
            // 
            // chNr
            // 
            this.chNr.Text = "Nr.";
            this.chNr.Width = 40;
            // 
            // chTMatchCode
            // 
            this.chTMatchCode.Text = "Matchcode";
            this.chTMatchCode.Width = 80;
            // 
            // chTBezeichnung
            // 
            this.chTBezeichnung.Text = "Bezeichnung";
            this.chTBezeichnung.Width = 150;
            // 
            // chTStatus
            // 
            this.chTStatus.Text = "Status";
            this.chTStatus.Width = 108;
            // 
            // chSchicht
            // 
            this.chSchicht.Text = "Schichtmodell";
            this.chSchicht.Width = 92;
            // 
            // zephirSplitter1
            // 
            this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.zephirSplitter1.Location = new System.Drawing.Point(0, 360);
            this.zephirSplitter1.MinExtra = 50;
            this.zephirSplitter1.MinSize = 50;
            this.zephirSplitter1.Name = "zephirSplitter1";
            this.zephirSplitter1.Size = new System.Drawing.Size(920, 16);
            this.zephirSplitter1.TabIndex = 11;
            this.zephirSplitter1.TabStop = false;
            // 
            // gbDetails
            // 
            this.gbDetails.Controls.Add(this.lvDetails);
            this.gbDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbDetails.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbDetails.ForeColor = System.Drawing.Color.Black;
            this.gbDetails.Location = new System.Drawing.Point(0, 376);
            this.gbDetails.Name = "gbDetails";
            this.gbDetails.Size = new System.Drawing.Size(920, 232);
            this.gbDetails.TabIndex = 12;
            this.gbDetails.TabStop = false;
            this.gbDetails.Text = "Arbeitskraft";
            // 
            // lvDetails
            // 
            this.lvDetails.AllowColumnReorder = true;
            this.lvDetails.BackColor = System.Drawing.Color.Beige;
            this.lvDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDNr,
            this.chDMatchCode,
            this.chDBezeichnung,
            this.chDKostenTS,
            this.chDKostenTA,
            this.chDStatus,
            this.chDAktSchicht});
            this.lvDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvDetails.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lvDetails.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvDetails.FullRowSelect = true;
            this.lvDetails.GridLines = true;
            this.lvDetails.HideSelection = false;
            this.lvDetails.Location = new System.Drawing.Point(3, 17);
            this.lvDetails.MultiSelect = true;
            this.lvDetails.Name = "lvDetails";
            this.lvDetails.Protected = true;
            this.lvDetails.Size = new System.Drawing.Size(914, 212);
            this.lvDetails.SmallImageList = this.imageList1;
            this.lvDetails.TabIndex = 3;
            this.lvDetails.UseCompatibleStateImageBehavior = false;
            this.lvDetails.View = System.Windows.Forms.View.Details;
            this.lvDetails.Enter += new System.EventHandler(this.lvDetails_Enter);
            this.lvDetails.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvDetails_MouseMove);
            // 
            // chDNr
            // 
            this.chDNr.Text = "Nr.";
            this.chDNr.Width = 40;
            // 
            // chDMatchCode
            // 
            this.chDMatchCode.Text = "Matchcode";
            this.chDMatchCode.Width = 100;
            // 
            // chDBezeichnung
            // 
            this.chDBezeichnung.Text = "Bezeichnung";
            this.chDBezeichnung.Width = 130;
            // 
            // chDKostenTS
            // 
            this.chDKostenTS.Text = "Kosten TS /min";
            this.chDKostenTS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chDKostenTS.Width = 98;
            // 
            // chDKostenTA
            // 
            this.chDKostenTA.Text = "Kosten TA";
            this.chDKostenTA.Width = 78;
            // 
            // chDStatus
            // 
            this.chDStatus.Text = "Status";
            // 
            // chDAktSchicht
            // 
            this.chDAktSchicht.Text = "Schicht";
            this.chDAktSchicht.Width = 100;
            // 
            // ResPoolSuchPanel
            // 
            this.Controls.Add(this.gbDetails);
            this.Controls.Add(this.zephirSplitter1);
            this.Controls.Add(this.gbArbeitskraftGruppe);
            this.Controls.Add(this.gbSuche);
            this.Name = "ResPoolSuchPanel";
            this.Size = new System.Drawing.Size(920, 608);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.gbArbeitskraftGruppe.ResumeLayout(false);
            this.gbDetails.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox gbSuche;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchArt;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
        private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbNummerBis;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbNummerVon;
        private System.Windows.Forms.ColumnHeader chNr;
        private WindowsControlLibrary.FocusableGroupBox gbArbeitskraftGruppe;
        private System.Windows.Forms.ColumnHeader chTMatchCode;
        private System.Windows.Forms.ColumnHeader chTBezeichnung;
        private System.Windows.Forms.ColumnHeader chTStatus;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvPoolstamm;
        private System.Windows.Forms.ColumnHeader chSchicht;
        private System.Windows.Forms.Button buErweitern;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirSplitter zephirSplitter1;
        private WindowsControlLibrary.FocusableGroupBox gbDetails;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvDetails;
        private System.Windows.Forms.ColumnHeader chDNr;
        private System.Windows.Forms.ColumnHeader chDMatchCode;
        private System.Windows.Forms.ColumnHeader chDBezeichnung;
        private System.Windows.Forms.ColumnHeader chDKostenTS;
        private System.Windows.Forms.ColumnHeader chDKostenTA;
        private System.Windows.Forms.ColumnHeader chDStatus;
        private System.Windows.Forms.ColumnHeader chDAktSchicht;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbDSCount;
    }
}
