namespace WaWi.Geschäftspartner
{
    partial class SteuernummerDlg
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private WindowsControlLibrary.BaseControls.ZephirLabel lFinanzamt;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobFinanzamt;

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
            this.lFinanzamt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobFinanzamt = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(239, 8);
            this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(153, 8);
            this.buOK.Size = new System.Drawing.Size(78, 23);
            this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 37);
            this.buttonPanel.Size = new System.Drawing.Size(325, 40);
            // 
            // lFinanzamt
            // 
            this.lFinanzamt.Location = new System.Drawing.Point(13, 10);
            this.lFinanzamt.Name = "lFinanzamt";
            this.lFinanzamt.Size = new System.Drawing.Size(137, 20);
            this.lFinanzamt.TabIndex = 1001;
            this.lFinanzamt.Text = "Finanzamt";
            this.lFinanzamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobFinanzamt
            // 
            this.cobFinanzamt.BearbeitenErlauben = false;
            this.cobFinanzamt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobFinanzamt.FormattingEnabled = true;
            this.cobFinanzamt.HinzufügenErlauben = false;
            this.cobFinanzamt.IsReadOnly = true;
            this.cobFinanzamt.Location = new System.Drawing.Point(156, 10);
            this.cobFinanzamt.Name = "cobFinanzamt";
            this.cobFinanzamt.SelectedID = 0;
            this.cobFinanzamt.Size = new System.Drawing.Size(163, 23);
            this.cobFinanzamt.SKRKolumbienEingestellt = false;
            this.cobFinanzamt.Sorted = true;
            this.cobFinanzamt.TabIndex = 1002;
            // 
            // SteuernummerDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(325, 77);
            this.Controls.Add(this.cobFinanzamt);
            this.Controls.Add(this.lFinanzamt);
            this.Name = "SteuernummerDlg";
            this.Text = "Steuernummervalidierung";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SteuernummerDlg_FormClosing);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.lFinanzamt, 0);
            this.Controls.SetChildIndex(this.cobFinanzamt, 0);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
