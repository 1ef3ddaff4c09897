using WindowsControlLibrary.SpecialControls;
namespace WaWi.Artikel.Inventur
{
    partial class InvMengenWertDialog
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvMengenWertDialog));
            this.buOK = new System.Windows.Forms.Button();
            this.buCancel = new System.Windows.Forms.Button();
            this.tbIstWertAbsolut = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbIstMenge = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.cbvIstwert = new System.Windows.Forms.CheckBox();
            this.cbvIstmenge = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbIstWertRelativ = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbIstWertAbsolut = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.laProzent = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dtbIstWertRelativ = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dgvPositionen = new WindowsControlLibrary.BaseControls.ZephirDataGridView();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.dgcArtNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgcArtBez = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgcArtBez2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgcLagerNummer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgcLager = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgcKunde = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgcSeriennummer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgcChargennummer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgcZeichnungsnummer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgcZeichnungsnummerStamm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgcSollbestand = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgcIstbestand = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgcEinheit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgcSollwert = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgcIstwert = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgcSollgesamt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgcIstgesamt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPositionen)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Enabled = false;
            this.buOK.Location = new System.Drawing.Point(8, 162);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(94, 23);
            this.buOK.TabIndex = 0;
            this.buOK.Text = "Übernehmen";
            this.buOK.UseVisualStyleBackColor = true;
            // 
            // buCancel
            // 
            this.buCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buCancel.Location = new System.Drawing.Point(108, 162);
            this.buCancel.Name = "buCancel";
            this.buCancel.Size = new System.Drawing.Size(76, 23);
            this.buCancel.TabIndex = 1;
            this.buCancel.Text = "Abbrechen";
            this.buCancel.UseVisualStyleBackColor = true;
            // 
            // tbIstWertAbsolut
            // 
            this.tbIstWertAbsolut.BackColor = System.Drawing.SystemColors.Window;
            this.tbIstWertAbsolut.Enabled = false;
            this.tbIstWertAbsolut.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbIstWertAbsolut.Format = "N4";
            this.tbIstWertAbsolut.Location = new System.Drawing.Point(78, 20);
            this.tbIstWertAbsolut.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbIstWertAbsolut.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbIstWertAbsolut.Name = "tbIstWertAbsolut";
            this.tbIstWertAbsolut.Size = new System.Drawing.Size(146, 21);
            this.tbIstWertAbsolut.TabIndex = 4;
            this.tbIstWertAbsolut.Value = new decimal(new int[] {
            10000,
            0,
            0,
            262144});
            // 
            // tbIstMenge
            // 
            this.tbIstMenge.BackColor = System.Drawing.SystemColors.Window;
            this.tbIstMenge.Enabled = false;
            this.tbIstMenge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbIstMenge.Location = new System.Drawing.Point(78, 22);
            this.tbIstMenge.MaxLength = 11;
            this.tbIstMenge.Name = "tbIstMenge";
            this.tbIstMenge.Size = new System.Drawing.Size(146, 21);
            this.tbIstMenge.TabIndex = 5;
            // 
            // cbvIstwert
            // 
            this.cbvIstwert.AutoSize = true;
            this.cbvIstwert.Location = new System.Drawing.Point(10, 1);
            this.cbvIstwert.Name = "cbvIstwert";
            this.cbvIstwert.Size = new System.Drawing.Size(15, 14);
            this.cbvIstwert.TabIndex = 6;
            this.cbvIstwert.UseVisualStyleBackColor = true;
            this.cbvIstwert.CheckedChanged += new System.EventHandler(this.cbvIstwert_CheckedChanged);
            // 
            // cbvIstmenge
            // 
            this.cbvIstmenge.AutoSize = true;
            this.cbvIstmenge.Location = new System.Drawing.Point(10, 1);
            this.cbvIstmenge.Name = "cbvIstmenge";
            this.cbvIstmenge.Size = new System.Drawing.Size(15, 14);
            this.cbvIstmenge.TabIndex = 7;
            this.cbvIstmenge.UseVisualStyleBackColor = true;
            this.cbvIstmenge.CheckedChanged += new System.EventHandler(this.cbvIstmenge_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbIstWertRelativ);
            this.groupBox1.Controls.Add(this.rbIstWertAbsolut);
            this.groupBox1.Controls.Add(this.laProzent);
            this.groupBox1.Controls.Add(this.dtbIstWertRelativ);
            this.groupBox1.Controls.Add(this.tbIstWertAbsolut);
            this.groupBox1.Controls.Add(this.cbvIstwert);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(254, 77);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "      Istwert";
            // 
            // rbIstWertRelativ
            // 
            this.rbIstWertRelativ.AutoSize = true;
            this.rbIstWertRelativ.Enabled = false;
            this.rbIstWertRelativ.Location = new System.Drawing.Point(6, 50);
            this.rbIstWertRelativ.Name = "rbIstWertRelativ";
            this.rbIstWertRelativ.Size = new System.Drawing.Size(62, 19);
            this.rbIstWertRelativ.TabIndex = 10;
            this.rbIstWertRelativ.TabStop = true;
            this.rbIstWertRelativ.Text = "Relativ";
            this.rbIstWertRelativ.UseVisualStyleBackColor = true;
            this.rbIstWertRelativ.CheckedChanged += new System.EventHandler(this.rbIstWertRelativ_CheckedChanged);
            // 
            // rbIstWertAbsolut
            // 
            this.rbIstWertAbsolut.AutoSize = true;
            this.rbIstWertAbsolut.Enabled = false;
            this.rbIstWertAbsolut.Location = new System.Drawing.Point(6, 21);
            this.rbIstWertAbsolut.Name = "rbIstWertAbsolut";
            this.rbIstWertAbsolut.Size = new System.Drawing.Size(66, 19);
            this.rbIstWertAbsolut.TabIndex = 9;
            this.rbIstWertAbsolut.TabStop = true;
            this.rbIstWertAbsolut.Text = "Absolut";
            this.rbIstWertAbsolut.UseVisualStyleBackColor = true;
            this.rbIstWertAbsolut.CheckedChanged += new System.EventHandler(this.rbIstWertAbsolut_CheckedChanged);
            // 
            // laProzent
            // 
            this.laProzent.AutoSize = true;
            this.laProzent.Location = new System.Drawing.Point(230, 50);
            this.laProzent.Name = "laProzent";
            this.laProzent.Size = new System.Drawing.Size(18, 15);
            this.laProzent.TabIndex = 7;
            this.laProzent.Text = "%";
            this.laProzent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbIstWertRelativ
            // 
            this.dtbIstWertRelativ.Enabled = false;
            this.dtbIstWertRelativ.Format = "n4";
            this.dtbIstWertRelativ.Location = new System.Drawing.Point(78, 47);
            this.dtbIstWertRelativ.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.dtbIstWertRelativ.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.dtbIstWertRelativ.Name = "dtbIstWertRelativ";
            this.dtbIstWertRelativ.Size = new System.Drawing.Size(146, 21);
            this.dtbIstWertRelativ.TabIndex = 8;
            this.dtbIstWertRelativ.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbvIstmenge);
            this.groupBox2.Controls.Add(this.tbIstMenge);
            this.groupBox2.Location = new System.Drawing.Point(8, 91);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(254, 66);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "      Istmenge";
            // 
            // dgvPositionen
            // 
            this.dgvPositionen.AllowUserToAddRows = false;
            this.dgvPositionen.AllowUserToDeleteRows = false;
            this.dgvPositionen.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.dgvPositionen.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvPositionen.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvPositionen.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvPositionen.ColumnHeadersHeight = 22;
            this.dgvPositionen.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvPositionen.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgcArtNr,
            this.dgcArtBez,
            this.dgcArtBez2,
            this.dgcLagerNummer,
            this.dgcLager,
            this.dgcKunde,
            this.dgcSeriennummer,
            this.dgcChargennummer,
            this.dgcZeichnungsnummer,
            this.dgcZeichnungsnummerStamm,
            this.dgcSollbestand,
            this.dgcIstbestand,
            this.dgcEinheit,
            this.dgcSollwert,
            this.dgcIstwert,
            this.dgcSollgesamt,
            this.dgcIstgesamt});
            this.dgvPositionen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvPositionen.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.dgvPositionen.GridColor = System.Drawing.Color.Silver;
            this.dgvPositionen.Location = new System.Drawing.Point(3, 17);
            this.dgvPositionen.MultiSelect = false;
            this.dgvPositionen.Name = "dgvPositionen";
            this.dgvPositionen.ReadOnly = true;
            this.dgvPositionen.RowHeadersVisible = false;
            this.dgvPositionen.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvPositionen.RowTemplate.Height = 19;
            this.dgvPositionen.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPositionen.ShowCellToolTips = false;
            this.dgvPositionen.ShowEditingIcon = false;
            this.dgvPositionen.Size = new System.Drawing.Size(871, 157);
            this.dgvPositionen.TabIndex = 119;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.dgvPositionen);
            this.groupBox3.Location = new System.Drawing.Point(268, 8);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(877, 177);
            this.groupBox3.TabIndex = 120;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Ausgewählte Artikel";
            // 
            // dgcArtNr
            // 
            this.dgcArtNr.HeaderText = "Artikel-Nr.";
            this.dgcArtNr.Name = "dgcArtNr";
            this.dgcArtNr.ReadOnly = true;
            this.dgcArtNr.Width = 82;
            // 
            // dgcArtBez
            // 
            this.dgcArtBez.HeaderText = "Artikelbez.";
            this.dgcArtBez.Name = "dgcArtBez";
            this.dgcArtBez.ReadOnly = true;
            this.dgcArtBez.Width = 87;
            // 
            // dgcArtBez2
            // 
            this.dgcArtBez2.HeaderText = "Artikelbez. 2";
            this.dgcArtBez2.Name = "dgcArtBez2";
            this.dgcArtBez2.ReadOnly = true;
            this.dgcArtBez2.Width = 87;
            // 
            // dgcLagerNummer
            // 
            this.dgcLagerNummer.HeaderText = "Lager-Nr.";
            this.dgcLagerNummer.Name = "dgcLagerNummer";
            this.dgcLagerNummer.ReadOnly = true;
            this.dgcLagerNummer.Width = 60;
            // 
            // dgcLager
            // 
            this.dgcLager.HeaderText = "Lager";
            this.dgcLager.Name = "dgcLager";
            this.dgcLager.ReadOnly = true;
            this.dgcLager.Width = 64;
            // 
            // dgcSeriennummer
            // 
            this.dgcSeriennummer.HeaderText = "Serien-Nr.";
            this.dgcSeriennummer.Name = "dgcSeriennummer";
            this.dgcSeriennummer.ReadOnly = true;
            this.dgcSeriennummer.Width = 115;
            // 
            // dgcChargennummer
            // 
            this.dgcChargennummer.HeaderText = "Chargen-Nr.";
            this.dgcChargennummer.Name = "dgcChargennummer";
            this.dgcChargennummer.ReadOnly = true;
            this.dgcChargennummer.Width = 127;
            // 
            // dgcZeichnungsnummer
            // 
            this.dgcZeichnungsnummer.HeaderText = "Zeichnungsnummer";
            this.dgcZeichnungsnummer.Name = "dgcZeichnungsnummer";
            this.dgcZeichnungsnummer.ReadOnly = true;
            // 
            // dgcZeichnungsnummerStamm
            // 
            this.dgcZeichnungsnummerStamm.HeaderText = "Stamm-Zeichnungs-Nr.";
            this.dgcZeichnungsnummerStamm.Name = "dgcZeichnungsnummerStamm";
            this.dgcZeichnungsnummerStamm.ReadOnly = true;
            this.dgcZeichnungsnummerStamm.Width = 127;
            // 
            // dgcSollbestand
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.Format = "N4";
            this.dgcSollbestand.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgcSollbestand.HeaderText = "Sollbestand";
            this.dgcSollbestand.Name = "dgcSollbestand";
            this.dgcSollbestand.ReadOnly = true;
            this.dgcSollbestand.Width = 98;
            // 
            // dgcIstbestand
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Format = "N4";
            this.dgcIstbestand.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgcIstbestand.HeaderText = "Gezählt";
            this.dgcIstbestand.Name = "dgcIstbestand";
            this.dgcIstbestand.ReadOnly = true;
            this.dgcIstbestand.Width = 90;
            // 
            // dgcEinheit
            // 
            this.dgcEinheit.HeaderText = "Einheit";
            this.dgcEinheit.Name = "dgcEinheit";
            this.dgcEinheit.ReadOnly = true;
            this.dgcEinheit.Width = 70;
            // 
            // dgcSollwert
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dgcSollwert.DefaultCellStyle = dataGridViewCellStyle4;
            this.dgcSollwert.HeaderText = "Sollwert";
            this.dgcSollwert.Name = "dgcSollwert";
            this.dgcSollwert.ReadOnly = true;
            this.dgcSollwert.Width = 76;
            // 
            // dgcIstwert
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = "N2";
            this.dgcIstwert.DefaultCellStyle = dataGridViewCellStyle5;
            this.dgcIstwert.HeaderText = "Istwert";
            this.dgcIstwert.Name = "dgcIstwert";
            this.dgcIstwert.ReadOnly = true;
            this.dgcIstwert.Width = 68;
            // 
            // dgcSollgesamt
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "N2";
            this.dgcSollgesamt.DefaultCellStyle = dataGridViewCellStyle6;
            this.dgcSollgesamt.HeaderText = " Sollwert";
            this.dgcSollgesamt.Name = "dgcSollgesamt";
            this.dgcSollgesamt.ReadOnly = true;
            this.dgcSollgesamt.Width = 95;
            // 
            // dgcIstgesamt
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "N2";
            this.dgcIstgesamt.DefaultCellStyle = dataGridViewCellStyle7;
            this.dgcIstgesamt.HeaderText = " Istwert";
            this.dgcIstgesamt.Name = "dgcIstgesamt";
            this.dgcIstgesamt.ReadOnly = true;
            this.dgcIstgesamt.Width = 87;
            // 
            // InvMengenWertDialog
            // 
            this.AcceptButton = this.buOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buCancel;
            this.ClientSize = new System.Drawing.Size(1157, 197);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.buCancel);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 235);
            this.Name = "InvMengenWertDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Inventurwerte ändern";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPositionen)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button buOK;
        private System.Windows.Forms.Button buCancel;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox tbIstWertAbsolut;
        public WindowsControlLibrary.SpecialControls.IntegerTextBox tbIstMenge;
        public System.Windows.Forms.CheckBox cbvIstwert;
        public System.Windows.Forms.CheckBox cbvIstmenge;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        public WindowsControlLibrary.BaseControls.ZephirDataGridView dgvPositionen;
        private System.Windows.Forms.GroupBox groupBox3;
        private WindowsControlLibrary.BaseControls.ZephirLabel laProzent;
        public WindowsControlLibrary.BaseControls.ZephirRadioButton rbIstWertAbsolut;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbIstWertRelativ;
        public WindowsControlLibrary.BaseControls.ZephirRadioButton rbIstWertRelativ;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcArtNr;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcArtBez;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcArtBez2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcLagerNummer;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcLager;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcKunde;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcSeriennummer;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcChargennummer;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcZeichnungsnummer;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcZeichnungsnummerStamm;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcSollbestand;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcIstbestand;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcEinheit;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcSollwert;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcIstwert;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcSollgesamt;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcIstgesamt;
    }
}
