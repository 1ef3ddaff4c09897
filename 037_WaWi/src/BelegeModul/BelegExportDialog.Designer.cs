namespace BelegeModul 
{
    partial class BelegExportDialog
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
            this.cobExportPfade = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.cbBenutzeExportPfad = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.SuspendLayout();
            // 
            // cobExportPfade
            // 
            this.cobExportPfade.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobExportPfade.FormattingEnabled = true;
            this.cobExportPfade.Location = new System.Drawing.Point(141, 10);
            this.cobExportPfade.Name = "cobExportPfade";
            this.cobExportPfade.Size = new System.Drawing.Size(244, 23);
            this.cobExportPfade.TabIndex = 1002;
            // 
            // cbBenutzeExportPfad
            // 
            this.cbBenutzeExportPfad.AutoSize = true;
            this.cbBenutzeExportPfad.Location = new System.Drawing.Point(12, 12);
            this.cbBenutzeExportPfad.Name = "cbBenutzeExportPfad";
            this.cbBenutzeExportPfad.Size = new System.Drawing.Size(126, 19);
            this.cbBenutzeExportPfad.TabIndex = 1001;
            this.cbBenutzeExportPfad.Text = "Exportpfad nutzen:";
            this.cbBenutzeExportPfad.UseVisualStyleBackColor = true;
            // 
            // BelegExportDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(411, 88);
            this.Controls.Add(this.cobExportPfade);
            this.Controls.Add(this.cbBenutzeExportPfad);
            this.Name = "BelegExportDialog";
            this.Text = "Beleg exportieren";
            this.Controls.SetChildIndex(this.cbBenutzeExportPfad, 0);
            this.Controls.SetChildIndex(this.cobExportPfade, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private WindowsControlLibrary.BaseControls.ZephirComboBox cobExportPfade;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbBenutzeExportPfad;
    }
}
