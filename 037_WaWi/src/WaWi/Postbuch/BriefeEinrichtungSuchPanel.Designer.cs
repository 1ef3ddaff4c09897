namespace WaWi.Postbuch
{
    partial class BriefeEinrichtungSuchPanel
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


        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.laText = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbVorlagen = new System.Windows.Forms.GroupBox();
            this.lvVorlagen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chErweiterung = new System.Windows.Forms.ColumnHeader();
            this.gbSuche.SuspendLayout();
            this.gbVorlagen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.laText);
            this.gbSuche.Controls.Add(this.cobSuchFelder);
            this.gbSuche.Controls.Add(this.tbSuchText);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(312, 72);
            this.gbSuche.TabIndex = 2;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // laText
            // 
            this.laText.Location = new System.Drawing.Point(64, 48);
            this.laText.Name = "laText";
            this.laText.Size = new System.Drawing.Size(232, 16);
            this.laText.TabIndex = 6;
            this.laText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.Items.AddRange(new object[] {
            ""});
            this.cobSuchFelder.Location = new System.Drawing.Point(219, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.SelectedID = 0;
            this.cobSuchFelder.Size = new System.Drawing.Size(88, 23);
            this.cobSuchFelder.TabIndex = 4;
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(75, 24);
            this.tbSuchText.MaxLength = 32767;
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(144, 21);
            this.tbSuchText.TabIndex = 2;
            // 
            // laSuche
            // 
            this.laSuche.Location = new System.Drawing.Point(8, 24);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new System.Drawing.Size(65, 21);
            this.laSuche.TabIndex = 1;
            this.laSuche.Text = "Suche";
            this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbVorlagen
            // 
            this.gbVorlagen.Controls.Add(this.lvVorlagen);
            this.gbVorlagen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbVorlagen.Location = new System.Drawing.Point(0, 72);
            this.gbVorlagen.Name = "gbVorlagen";
            this.gbVorlagen.Size = new System.Drawing.Size(312, 296);
            this.gbVorlagen.TabIndex = 3;
            this.gbVorlagen.TabStop = false;
            this.gbVorlagen.Text = "Vorlagen";
            // 
            // lvVorlagen
            // 
            this.lvVorlagen.AllowColumnReorder = true;
            this.lvVorlagen.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lvVorlagen.BackColor = System.Drawing.SystemColors.Window;
            this.lvVorlagen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBezeichnung,
            this.chErweiterung});
            this.lvVorlagen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvVorlagen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvVorlagen.FullRowSelect = true;
            this.lvVorlagen.GridLines = true;
            this.lvVorlagen.HideSelection = false;
            this.lvVorlagen.Location = new System.Drawing.Point(8, 23);
            this.lvVorlagen.Name = "lvVorlagen";
            this.lvVorlagen.Protected = false;
            this.lvVorlagen.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvVorlagen.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.lvVorlagen.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvVorlagen.RecoverText = "";
            this.lvVorlagen.Size = new System.Drawing.Size(298, 265);
            this.lvVorlagen.SpalteAnpassen = true;
            this.lvVorlagen.SpaltenGeschützt = new int[] {
        0,
        0};
            this.lvVorlagen.TabIndex = 0;
            this.lvVorlagen.UseCompatibleStateImageBehavior = false;
            this.lvVorlagen.View = System.Windows.Forms.View.Details;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 178;
            // 
            // chErweiterung
            // 
            this.chErweiterung.Text = "Erweiterung";
            this.chErweiterung.Width = 97;
            // 
            // BriefeEinrichtungSuchPanel
            // 
            this.Controls.Add(this.gbVorlagen);
            this.Controls.Add(this.gbSuche);
            this.Name = "BriefeEinrichtungSuchPanel";
            this.Size = new System.Drawing.Size(312, 368);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.gbVorlagen.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox gbSuche;
        private WindowsControlLibrary.BaseControls.ZephirLabel laText;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
        protected internal WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
        private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
        private System.Windows.Forms.GroupBox gbVorlagen;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvVorlagen;
        protected internal System.Windows.Forms.ColumnHeader chBezeichnung;
        protected internal System.Windows.Forms.ColumnHeader chErweiterung;
    }
}
