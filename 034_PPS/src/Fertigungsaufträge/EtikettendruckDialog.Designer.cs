namespace PPS.Fertigungsaufträge
{
    partial class EtikettendruckDialog
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private WindowsControlLibrary.BaseControls.ZephirLabel laSollmenge;
        private WindowsControlLibrary.BaseControls.ZephirLabel laAnzahl;
        private WindowsControlLibrary.BaseControls.ZephirLabel laMengePro;
        private WindowsControlLibrary.BaseControls.ZephirButton buOk;
        private WindowsControlLibrary.BaseControls.ZephirButton buAbbrechen;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMenge;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucSollmenge;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbAnzahl;

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.laSollmenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laAnzahl = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laMengePro = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buOk = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buAbbrechen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.tbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.ucSollmenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.tbAnzahl = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.SuspendLayout();
            // 
            // laSollmenge
            // 
            this.laSollmenge.Location = new System.Drawing.Point(12, 16);
            this.laSollmenge.Name = "laSollmenge";
            this.laSollmenge.Size = new System.Drawing.Size(121, 23);
            this.laSollmenge.TabIndex = 0;
            this.laSollmenge.Text = "Sollmenge";
            this.laSollmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laAnzahl
            // 
            this.laAnzahl.Location = new System.Drawing.Point(12, 43);
            this.laAnzahl.Name = "laAnzahl";
            this.laAnzahl.Size = new System.Drawing.Size(121, 23);
            this.laAnzahl.TabIndex = 1;
            this.laAnzahl.Text = "Anzahl der Etiketten";
            this.laAnzahl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laMengePro
            // 
            this.laMengePro.Location = new System.Drawing.Point(12, 71);
            this.laMengePro.Name = "laMengePro";
            this.laMengePro.Size = new System.Drawing.Size(121, 23);
            this.laMengePro.TabIndex = 2;
            this.laMengePro.Text = "Menge pro Etikett";
            this.laMengePro.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buOk
            // 
            this.buOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOk.Location = new System.Drawing.Point(104, 117);
            this.buOk.Name = "buOk";
            this.buOk.Size = new System.Drawing.Size(86, 23);
            this.buOk.TabIndex = 3;
            this.buOk.Text = "OK";
            this.buOk.UseVisualStyleBackColor = true;
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(203, 117);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(86, 22);
            this.buAbbrechen.TabIndex = 4;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.UseVisualStyleBackColor = true;
            // 
            // tbMenge
            // 
            this.tbMenge.Location = new System.Drawing.Point(149, 72);
            this.tbMenge.MaxValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            65536});
            this.tbMenge.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tbMenge.Name = "tbMenge";
            this.tbMenge.Size = new System.Drawing.Size(134, 21);
            this.tbMenge.TabIndex = 5;
            this.tbMenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // ucSollmenge
            // 
            this.ucSollmenge.ComboboxProtected = true;
            this.ucSollmenge.EinheitenListe = null;
            this.ucSollmenge.Location = new System.Drawing.Point(149, 16);
            this.ucSollmenge.Name = "ucSollmenge";
            this.ucSollmenge.Protected = true;
            this.ucSollmenge.ShowBerechnenButton = false;
            this.ucSollmenge.Size = new System.Drawing.Size(134, 24);
            this.ucSollmenge.TabIndex = 6;
            this.ucSollmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucSollmenge.TextboxProtected = true;
            this.ucSollmenge.TextboxProtectedSperre = false;
            // 
            // tbAnzahl
            // 
            this.tbAnzahl.Location = new System.Drawing.Point(149, 44);
            this.tbAnzahl.MaxLength = 10;
            this.tbAnzahl.MinValue = 1;
            this.tbAnzahl.Name = "tbAnzahl";
            this.tbAnzahl.Size = new System.Drawing.Size(134, 21);
            this.tbAnzahl.TabIndex = 7;
            // 
            // EtikettendruckDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(300, 149);
            this.Controls.Add(this.tbAnzahl);
            this.Controls.Add(this.ucSollmenge);
            this.Controls.Add(this.tbMenge);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOk);
            this.Controls.Add(this.laMengePro);
            this.Controls.Add(this.laAnzahl);
            this.Controls.Add(this.laSollmenge);
            this.Name = "EtikettendruckDialog";
            this.Text = "Etikettendruck";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
