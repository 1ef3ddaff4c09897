namespace EinkaufsModul
{
    partial class EinkaufsBelegeSuchPanel
    {
        #region Components
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Vom Komponenten-Designer generierter Code

        private void InitializeComponent()
        {
            this.tabControl.SuspendLayout();
            this.tabPagePreisanfragen.SuspendLayout();
            this.tabPageBelege.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbFirma
            // 
            this.lbFirma.Size = new System.Drawing.Size(55, 15);
            this.lbFirma.Text = "Lieferant";
            // 
            // EinkaufsBelegeSuchPanel
            // 
            this.Name = "EinkaufsBelegeSuchPanel";
            this.tabControl.ResumeLayout(false);
            this.tabPagePreisanfragen.ResumeLayout(false);
            this.tabPageBelege.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
