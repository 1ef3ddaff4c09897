namespace WaWi.Belege.BaseGUI
{
    partial class PositionenVerschiebenDialog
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
            this.lbverschiebenan = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gblinie = new System.Windows.Forms.GroupBox();
            this.sliderPos = new System.Windows.Forms.TrackBar();
            this.buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sliderPos)).BeginInit();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(390, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(302, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 115);
            this.buttonPanel.Size = new System.Drawing.Size(476, 40);
            // 
            // lbverschiebenan
            // 
            this.lbverschiebenan.Location = new System.Drawing.Point(12, 9);
            this.lbverschiebenan.Name = "lbverschiebenan";
            this.lbverschiebenan.Size = new System.Drawing.Size(452, 38);
            this.lbverschiebenan.TabIndex = 501;
            this.lbverschiebenan.Text = "Verschieben zur";
            this.lbverschiebenan.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gblinie
            // 
            this.gblinie.Location = new System.Drawing.Point(12, 101);
            this.gblinie.Name = "gblinie";
            this.gblinie.Size = new System.Drawing.Size(452, 10);
            this.gblinie.TabIndex = 504;
            this.gblinie.TabStop = false;
            // 
            // sliderPos
            // 
            this.sliderPos.Location = new System.Drawing.Point(12, 50);
            this.sliderPos.Name = "sliderPos";
            this.sliderPos.Size = new System.Drawing.Size(441, 45);
            this.sliderPos.TabIndex = 507;
            this.sliderPos.ValueChanged += new System.EventHandler(this.sliderPos_ValueChanged);
            // 
            // PositionenVerschiebenDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(476, 155);
            this.Controls.Add(this.sliderPos);
            this.Controls.Add(this.gblinie);
            this.Controls.Add(this.lbverschiebenan);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "PositionenVerschiebenDialog";
            this.Text = "Verschieben";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.lbverschiebenan, 0);
            this.Controls.SetChildIndex(this.gblinie, 0);
            this.Controls.SetChildIndex(this.sliderPos, 0);
            this.buttonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sliderPos)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private WindowsControlLibrary.BaseControls.ZephirLabel lbverschiebenan;
        private System.Windows.Forms.GroupBox gblinie;
        private System.Windows.Forms.TrackBar sliderPos;
    }
}
