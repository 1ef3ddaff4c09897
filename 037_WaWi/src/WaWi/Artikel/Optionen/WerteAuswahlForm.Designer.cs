namespace WaWi.Artikel.Optionen
{
    partial class WerteAuswahlForm
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.tbSuchbegriffe = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.lvList = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.buCancel = new System.Windows.Forms.Button();
            this.buOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // tbSuchbegriffe
            //
            this.tbSuchbegriffe.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchbegriffe.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbSuchbegriffe.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchbegriffe.Location = new System.Drawing.Point(0, 0);
            this.tbSuchbegriffe.Name = "tbSuchbegriffe";
            this.tbSuchbegriffe.Size = new System.Drawing.Size(393, 21);
            this.tbSuchbegriffe.TabIndex = 4;
            //
            // lvList
            //
            this.lvList.AllowColumnReorder = true;
            this.lvList.BackColor = System.Drawing.SystemColors.Window;
            this.lvList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung});
            this.lvList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvList.FullRowSelect = true;
            this.lvList.GridLines = true;
            this.lvList.HideSelection = false;
            this.lvList.Location = new System.Drawing.Point(0, 24);
            this.lvList.Name = "lvList";
            this.lvList.Protected = false;
            this.lvList.Size = new System.Drawing.Size(392, 181);
            this.lvList.TabIndex = 5;
            this.lvList.UseCompatibleStateImageBehavior = false;
            this.lvList.View = System.Windows.Forms.View.Details;
            //
            // chNummer
            //
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 120;
            //
            // chBezeichnung
            //
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 200;
            //
            // buCancel
            //
            this.buCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buCancel.Location = new System.Drawing.Point(304, 224);
            this.buCancel.Name = "buCancel";
            this.buCancel.Size = new System.Drawing.Size(80, 25);
            this.buCancel.TabIndex = 6;
            this.buCancel.Text = "Abbrechen";
            //
            // buOK
            //
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Location = new System.Drawing.Point(208, 224);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(80, 25);
            this.buOK.TabIndex = 7;
            this.buOK.Text = "OK";
            //
            // WerteAuswahlForm
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buCancel;
            this.ClientSize = new System.Drawing.Size(393, 258);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.buCancel);
            this.Controls.Add(this.tbSuchbegriffe);
            this.Controls.Add(this.lvList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "WerteAuswahlForm";
            this.Text = "Werte Auswählen";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchbegriffe;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvList;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.Button buCancel;
        private System.Windows.Forms.Button buOK;
    }
}
