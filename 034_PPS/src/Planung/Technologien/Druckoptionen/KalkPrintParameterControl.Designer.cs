namespace PPS.Planung.Technologien.Druckoptionen
{
    partial class KalkPrintParameterControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // KalkPrintParameterControl
            // 
            this.CheckBoxes = true;
            this.ShowLines = false;
            this.ShowPlusMinus = false;
            this.ShowRootLines = false;
            this.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.KalkPrintParameterControl_AfterCheck);
            this.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.KalkPrintParameterControl_AfterCollapse);
            this.ResumeLayout(false);
        }
    }
}
