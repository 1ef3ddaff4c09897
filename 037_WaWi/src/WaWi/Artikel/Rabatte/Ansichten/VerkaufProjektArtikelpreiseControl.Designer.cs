namespace WaWi.Artikel.Rabatte.Ansichten
{
    partial class VerkaufProjektArtikelpreiseControl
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
            // VerkaufProjektArtikelpreiseControl
            // 
            this.Name = "VerkaufProjektArtikelpreiseControl";
            this.Size = new System.Drawing.Size(560, 184);
            this.ResumeLayout(false);
        }
    }
}
