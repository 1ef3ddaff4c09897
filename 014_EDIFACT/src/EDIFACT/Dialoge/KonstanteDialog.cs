/*
 * Shows one captioned text box in which the user types a constant value for a target segment
 * field. The constructor only builds the controls. The text box has tab index 0, so it is first in
 * the tab order when the dialog opens.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EDIFACT.Dialoge
{
    /// <summary>
    /// Dialog - Eingabe den konstanten Wert für das Ziel-Segmentfeld.
    /// </summary>
    public class KonstanteDialog : WindowsControlLibrary.Base.ZephirDialog
    {
        /// <summary>
        /// This box holds the typed constant and starts empty, because InitializeComponent sets no
        /// text for it.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbKonstante;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public KonstanteDialog()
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
            // Only the managed branch touches components, which InitializeComponent never assigns,
            // so the base class does all the disposing.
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
            this.tbKonstante = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.SuspendLayout();
            // 
            // tbKonstante
            // 
            this.tbKonstante.Location = new System.Drawing.Point(24, 104);
            this.tbKonstante.Name = "tbKonstante";
            this.tbKonstante.Size = new System.Drawing.Size(312, 21);
            this.tbKonstante.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(24, 72);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 1002;
            this.label1.Text = "Konstante";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // KonstanteDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(362, 247);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbKonstante);
            this.Name = "KonstanteDialog";
            this.Text = "Konstanten Wert eintragen";
            this.Controls.SetChildIndex(this.tbKonstante, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
