namespace WaWi.Artikel.Rabatte.Ansichten
{
    partial class VerkaufProjektArtikelpreiseDialog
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

        private void InitializeComponent()
        {
            this.gbDaten.SuspendLayout();
            this.gbArtikel.SuspendLayout();
            this.gbRabatt.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // cobBezeichnung
            // 
            this.cobBezeichnung.Size = new System.Drawing.Size(332, 23);
            // 
            // buErweitert
            // 
            this.toolTip.SetToolTip(this.buErweitert, "Zeigt erweiterte Optionen an - F6");
            // 
            // cobRabattTyp
            // 
            this.cobRabattTyp.Size = new System.Drawing.Size(112, 23);
            // 
            // VerkaufProjektArtikelpreiseDialog
            // 
            this.ClientSize = new System.Drawing.Size(466, 489);
            this.Name = "VerkaufProjektArtikelpreiseDialog";
            this.gbDaten.ResumeLayout(false);
            this.gbArtikel.ResumeLayout(false);
            this.gbRabatt.ResumeLayout(false);
            this.gbRabatt.PerformLayout();
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
