/*
 * Asks what to do with an existing assignment when a new one is made: delete it, keep it and
 * append the new one, or keep it and put the new one in front. The caller reads the answer after
 * the dialog closes through three read-only properties. Each property returns the Checked state of
 * its radio button at the moment it is read, and nothing is stored apart from the controls
 * themselves.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EDIFACT.Dialoge
{
    /// <summary>
    /// Summary description for KombinationDialog.
    /// </summary>
    public class KombinationDialog : WindowsControlLibrary.Base.ZephirDialog
    {
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        /// <summary>
        /// This button starts checked in InitializeComponent, so deleting the existing assignment
        /// is the preselected answer.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbLöschen;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbDahinter;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbDavor;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public KombinationDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// This reads the control live, so call it after the dialog has closed and before it is
        /// disposed.
        /// </summary>
        public bool Löschen
        {
            get { return rbLöschen.Checked; }
        }
        public bool Dahinter
        {
            get { return rbDahinter.Checked; }
        }
        public bool Davor
        {
            get { return rbDavor.Checked; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here and only the
            // base class cleanup runs.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KombinationDialog));
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.rbLöschen = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.rbDahinter = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbDavor = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(22, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(216, 24);
            this.label1.TabIndex = 1001;
            this.label1.Text = "Es existiert bereits eine Zuordnung!";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rbLöschen
            // 
            this.rbLöschen.Checked = true;
            this.rbLöschen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbLöschen.Location = new System.Drawing.Point(48, 104);
            this.rbLöschen.Name = "rbLöschen";
            this.rbLöschen.Size = new System.Drawing.Size(104, 24);
            this.rbLöschen.TabIndex = 1002;
            this.rbLöschen.TabStop = true;
            this.rbLöschen.Text = "Löschen";
            // 
            // label2
            // 
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(40, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(144, 16);
            this.label2.TabIndex = 1003;
            this.label2.Text = "Existierende Zuordnung:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rbDahinter
            // 
            this.rbDahinter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbDahinter.Location = new System.Drawing.Point(48, 128);
            this.rbDahinter.Name = "rbDahinter";
            this.rbDahinter.Size = new System.Drawing.Size(256, 24);
            this.rbDahinter.TabIndex = 1004;
            this.rbDahinter.Text = "beibehalten, neue Zuordnung anhängen";
            // 
            // rbDavor
            // 
            this.rbDavor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbDavor.Location = new System.Drawing.Point(48, 152);
            this.rbDavor.Name = "rbDavor";
            this.rbDavor.Size = new System.Drawing.Size(256, 24);
            this.rbDavor.TabIndex = 1005;
            this.rbDavor.Text = "beibehalten, neue Zuordnung davorsetzen";
            // 
            // KombinationDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(361, 246);
            this.Controls.Add(this.rbDavor);
            this.Controls.Add(this.rbDahinter);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.rbLöschen);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "KombinationDialog";
            this.Text = "Zuordnung vorhanden";
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.rbLöschen, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.rbDahinter, 0);
            this.Controls.SetChildIndex(this.rbDavor, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
