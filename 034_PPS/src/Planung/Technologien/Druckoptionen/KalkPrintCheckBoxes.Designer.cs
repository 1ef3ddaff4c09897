namespace PPS.Planung.Technologien.Druckoptionen
{
    partial class KalkPrintCheckBoxes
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
            this.ucKalkPrintParameterControl = new PPS.Planung.Technologien.Druckoptionen.KalkPrintParameterControl();
            this.SuspendLayout();
            // 
            // ucKalkPrintParameterControl
            // 
            this.ucKalkPrintParameterControl.BackColor = System.Drawing.SystemColors.Window;
            this.ucKalkPrintParameterControl.CheckBoxes = true;
            this.ucKalkPrintParameterControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucKalkPrintParameterControl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ucKalkPrintParameterControl.Location = new System.Drawing.Point(0, 0);
            this.ucKalkPrintParameterControl.Name = "ucKalkPrintParameterControl";
            this.ucKalkPrintParameterControl.Protected = false;
            this.ucKalkPrintParameterControl.ShowLines = false;
            this.ucKalkPrintParameterControl.ShowPlusMinus = false;
            this.ucKalkPrintParameterControl.ShowRootLines = false;
            this.ucKalkPrintParameterControl.Size = new System.Drawing.Size(464, 272);
            this.ucKalkPrintParameterControl.TabIndex = 0;
            // 
            // KalkPrintCheckBoxes
            // 
            this.Controls.Add(this.ucKalkPrintParameterControl);
            this.Name = "KalkPrintCheckBoxes";
            this.Size = new System.Drawing.Size(464, 272);
            this.ResumeLayout(false);
        }

        private KalkPrintParameterControl ucKalkPrintParameterControl;
    }
}
