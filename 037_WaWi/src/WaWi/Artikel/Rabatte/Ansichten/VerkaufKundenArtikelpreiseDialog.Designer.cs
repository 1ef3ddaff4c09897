namespace WaWi.Artikel.Rabatte.Ansichten
{
    partial class VerkaufKundenArtikelpreiseDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.gbDaten.SuspendLayout();
            this.gbArtikel.SuspendLayout();
            this.gbKunden.SuspendLayout();
            this.gbLieferant.SuspendLayout();
            this.gbRabatt.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbDaten
            // 
            this.gbDaten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbDaten.Location = new System.Drawing.Point(0, 130);
            this.gbDaten.Size = new System.Drawing.Size(482, 229);
            // 
            // cobBezeichnung
            // 
            this.cobBezeichnung.Size = new System.Drawing.Size(346, 23);
            // 
            // buErweitert
            // 
            this.toolTip.SetToolTip(this.buErweitert, "Zeigt erweiterte Optionen an - F6");
            // 
            // cobRabattTyp
            // 
            this.cobRabattTyp.Size = new System.Drawing.Size(112, 23);
            // 
            // cobArtikelOderArtikelgruppe
            // 
            this.cobArtikelOderArtikelgruppe.Size = new System.Drawing.Size(112, 23);
            // 
            // cobKundeOderKundegruppe
            // 
            this.cobKundeOderKundegruppe.Size = new System.Drawing.Size(112, 23);
            // 
            // cobWährung
            // 
            this.cobWährung.Size = new System.Drawing.Size(72, 23);
            // 
            // gbRabatt
            // 
            this.gbRabatt.Size = new System.Drawing.Size(482, 130);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(396, 8);
            this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(308, 8);
            this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 359);
            this.buttonPanel.Size = new System.Drawing.Size(482, 40);
            // 
            // VerkaufKundenArtikelpreiseDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(482, 399);
            this.MinimumSize = new System.Drawing.Size(488, 200);
            this.Name = "VerkaufKundenArtikelpreiseDialog";
            this.Text = "Kundenpreise und Rabatte";
            this.gbDaten.ResumeLayout(false);
            this.gbDaten.PerformLayout();
            this.gbArtikel.ResumeLayout(false);
            this.gbKunden.ResumeLayout(false);
            this.gbLieferant.ResumeLayout(false);
            this.gbRabatt.ResumeLayout(false);
            this.gbRabatt.PerformLayout();
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
