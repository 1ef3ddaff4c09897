namespace PPS.Fertigungsaufträge
{
    partial class EinsteuernDialog
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbDispMan;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbDispAuto;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbTermMan;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbTermAuto;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbKeineTerm;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbKeineDispo;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbEinsteuern;

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbTerminierung = new System.Windows.Forms.GroupBox();
            this.rbKeineTerm = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbTermMan = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbTermAuto = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbDispMan = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbDispAuto = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.gbDisposition = new System.Windows.Forms.GroupBox();
            this.rbKeineDispo = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.cbEinsteuern = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.buttonPanel.SuspendLayout();
            this.gbTerminierung.SuspendLayout();
            this.gbDisposition.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(205, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(117, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 179);
            this.buttonPanel.Size = new System.Drawing.Size(291, 40);
            // 
            // gbTerminierung
            // 
            this.gbTerminierung.Controls.Add(this.rbKeineTerm);
            this.gbTerminierung.Controls.Add(this.rbTermMan);
            this.gbTerminierung.Controls.Add(this.rbTermAuto);
            this.gbTerminierung.Location = new System.Drawing.Point(4, 0);
            this.gbTerminierung.Name = "gbTerminierung";
            this.gbTerminierung.Size = new System.Drawing.Size(281, 67);
            this.gbTerminierung.TabIndex = 1004;
            this.gbTerminierung.TabStop = false;
            this.gbTerminierung.Text = "Terminierung";
            // 
            // rbKeineTerm
            // 
            this.rbKeineTerm.AutoSize = true;
            this.rbKeineTerm.Location = new System.Drawing.Point(209, 29);
            this.rbKeineTerm.Name = "rbKeineTerm";
            this.rbKeineTerm.Size = new System.Drawing.Size(55, 19);
            this.rbKeineTerm.TabIndex = 7;
            this.rbKeineTerm.TabStop = true;
            this.rbKeineTerm.Text = "keine";
            this.rbKeineTerm.UseVisualStyleBackColor = true;
            // 
            // rbTermMan
            // 
            this.rbTermMan.AutoSize = true;
            this.rbTermMan.Location = new System.Drawing.Point(121, 29);
            this.rbTermMan.Name = "rbTermMan";
            this.rbTermMan.Size = new System.Drawing.Size(70, 19);
            this.rbTermMan.TabIndex = 3;
            this.rbTermMan.TabStop = true;
            this.rbTermMan.Text = "manuell";
            this.rbTermMan.UseVisualStyleBackColor = true;
            // 
            // rbTermAuto
            // 
            this.rbTermAuto.AutoSize = true;
            this.rbTermAuto.Location = new System.Drawing.Point(5, 29);
            this.rbTermAuto.Name = "rbTermAuto";
            this.rbTermAuto.Size = new System.Drawing.Size(93, 19);
            this.rbTermAuto.TabIndex = 0;
            this.rbTermAuto.TabStop = true;
            this.rbTermAuto.Text = "automatisch";
            this.rbTermAuto.UseVisualStyleBackColor = true;
            // 
            // rbDispMan
            // 
            this.rbDispMan.AutoSize = true;
            this.rbDispMan.Location = new System.Drawing.Point(121, 30);
            this.rbDispMan.Name = "rbDispMan";
            this.rbDispMan.Size = new System.Drawing.Size(70, 19);
            this.rbDispMan.TabIndex = 5;
            this.rbDispMan.TabStop = true;
            this.rbDispMan.Text = "manuell";
            this.rbDispMan.UseVisualStyleBackColor = true;
            // 
            // rbDispAuto
            // 
            this.rbDispAuto.AutoSize = true;
            this.rbDispAuto.Location = new System.Drawing.Point(5, 30);
            this.rbDispAuto.Name = "rbDispAuto";
            this.rbDispAuto.Size = new System.Drawing.Size(93, 19);
            this.rbDispAuto.TabIndex = 4;
            this.rbDispAuto.TabStop = true;
            this.rbDispAuto.Text = "automatisch";
            this.rbDispAuto.UseVisualStyleBackColor = true;
            // 
            // gbDisposition
            // 
            this.gbDisposition.Controls.Add(this.rbKeineDispo);
            this.gbDisposition.Controls.Add(this.rbDispMan);
            this.gbDisposition.Controls.Add(this.rbDispAuto);
            this.gbDisposition.Location = new System.Drawing.Point(4, 73);
            this.gbDisposition.Name = "gbDisposition";
            this.gbDisposition.Size = new System.Drawing.Size(281, 67);
            this.gbDisposition.TabIndex = 1005;
            this.gbDisposition.TabStop = false;
            this.gbDisposition.Text = "Disposition";
            // 
            // rbKeineDispo
            // 
            this.rbKeineDispo.AutoSize = true;
            this.rbKeineDispo.Location = new System.Drawing.Point(209, 30);
            this.rbKeineDispo.Name = "rbKeineDispo";
            this.rbKeineDispo.Size = new System.Drawing.Size(55, 19);
            this.rbKeineDispo.TabIndex = 6;
            this.rbKeineDispo.TabStop = true;
            this.rbKeineDispo.Text = "keine";
            this.rbKeineDispo.UseVisualStyleBackColor = true;
            // 
            // cbEinsteuern
            // 
            this.cbEinsteuern.AutoSize = true;
            this.cbEinsteuern.Location = new System.Drawing.Point(4, 155);
            this.cbEinsteuern.Name = "cbEinsteuern";
            this.cbEinsteuern.Size = new System.Drawing.Size(254, 19);
            this.cbEinsteuern.TabIndex = 1006;
            this.cbEinsteuern.Text = "Unteraufträge im Hauptauftrag einsteuern";
            this.cbEinsteuern.UseVisualStyleBackColor = true;
            // 
            // EinsteuernDialog
            // 
            this.ClientSize = new System.Drawing.Size(291, 219);
            this.Controls.Add(this.cbEinsteuern);
            this.Controls.Add(this.gbDisposition);
            this.Controls.Add(this.gbTerminierung);
            this.Name = "EinsteuernDialog";
            this.Text = "Einsteuern";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.gbTerminierung, 0);
            this.Controls.SetChildIndex(this.gbDisposition, 0);
            this.Controls.SetChildIndex(this.cbEinsteuern, 0);
            this.buttonPanel.ResumeLayout(false);
            this.gbTerminierung.ResumeLayout(false);
            this.gbTerminierung.PerformLayout();
            this.gbDisposition.ResumeLayout(false);
            this.gbDisposition.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
