/*
 * Asks for the name under which a profile is saved, prefilled with the name passed to the
 * constructor. ProfilName reads the text box directly. It returns whatever the box holds when it
 * is read, including an unchanged or empty name.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EDIFACT.Dialoge
{
    /// <summary>
    /// Summary description for SpeichernDialog.
    /// </summary>
    public class SpeichernDialog : WindowsControlLibrary.Base.ZephirDialog
    {
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbProfilName;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public string ProfilName
        {
            get { return tbProfilName.Text; }
        }

        public SpeichernDialog(string name)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Prefilling and then selecting all lets typing replace the suggested name at once.
            // For example, a passed name appears highlighted, and the first keystroke overwrites
            // it.
            tbProfilName.Text = name;
            tbProfilName.SelectAll();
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
            this.tbProfilName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.SuspendLayout();
            // 
            // tbProfilName
            // 
            this.tbProfilName.Location = new System.Drawing.Point(24, 104);
            this.tbProfilName.Name = "tbProfilName";
            this.tbProfilName.Size = new System.Drawing.Size(312, 21);
            this.tbProfilName.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(24, 72);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(176, 23);
            this.label1.TabIndex = 1002;
            this.label1.Text = "Namen für das Profil eingeben";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SpeichernDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(362, 247);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbProfilName);
            this.Name = "SpeichernDialog";
            this.Text = "Profil speichern";
            this.Controls.SetChildIndex(this.tbProfilName, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
