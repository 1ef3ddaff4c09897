namespace WaWi.Artikel.Rabatte.Ansichten
{
    partial class VerkaufKundenArtikelpreiseControl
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
            this.SuspendLayout();
            // 
            // lvStaffelpreise
            // 
            this.lvStaffelpreise.Size = new System.Drawing.Size(560, 184);
            // 
            // VerkaufKundenArtikelpreiseControl
            // 
            this.Name = "VerkaufKundenArtikelpreiseControl";
            this.Size = new System.Drawing.Size(560, 184);
            this.ResumeLayout(false);
        }
    }
}
