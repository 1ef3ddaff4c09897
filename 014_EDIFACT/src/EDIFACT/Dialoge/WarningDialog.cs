using WindowsControlLibrary.Base;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EDIFACT.Dialoge
{
    /// <summary>
    /// Summary description for WarningDialog.
    /// </summary>
    public class WarningDialog : WindowsControlLibrary.Base.ZephirDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// This label has a fixed size of 304×56, so a long warning may not fit in full.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;

        /// <summary>
        /// Warnung füllen bzw. zurückgeben
        /// </summary>
        public string Warnung
        {
            get { return label1.Text; }
            set { label1.Text = value; }
        }

        /// <summary>
        /// The dialog adds no buttons or result handling of its own. The result comes from the
        /// ZephirDialog base class.
        /// </summary>
        public WarningDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(32, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(304, 56);
            this.label1.TabIndex = 1001;
            this.label1.Text = "Wollen Sie wirklich die Nachrichtenauswahl ändern? Die aktuelle Zuordnung geht da" +
                "bei verloren!";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // WarningDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(362, 247);
            this.Controls.Add(this.label1);
            this.Name = "WarningDialog";
            this.Text = "Warnung";
            this.Controls.SetChildIndex(this.label1, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
