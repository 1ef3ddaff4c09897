/*
 * Warns that a document is inconsistent, using a fixed text from resources and OK and Details
 * buttons. Details opens a KonsistenzLogDlg showing the document's WarningMessage. Both buttons
 * have DialogResult Cancel, so when this dialog is shown modally either one closes it, and Details
 * does so only after the log dialog returns.
 */
using WindowsControlLibrary.Base;
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WaWi.Belege.Interfaces;

namespace BelegeModul
{
    /// <summary>
    /// Zeigt bei Inkonsistenz eines Beleges eine Warnung an.
    /// </summary>
    public class KonsistenzwarnungDlg : ZephirBaseDialog
    {
        private IBeleg beleg;
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private System.Windows.Forms.Button buOK;
        private System.Windows.Forms.Button buAnzeigen;

        public KonsistenzwarnungDlg(IBeleg beleg)
        {
            InitializeComponent();
            this.beleg = beleg;
        }

        private void buAnzeigen_Click(object sender, System.EventArgs e)
        {
            // The using block disposes the log dialog as soon as its modal ShowDialog call
            // returns.
            using (KonsistenzLogDlg dlg = new KonsistenzLogDlg(beleg.WarningMessage))
            {
                dlg.ShowDialog();
            }
        }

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

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KonsistenzwarnungDlg));
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buOK = new System.Windows.Forms.Button();
            this.buAnzeigen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                          | System.Windows.Forms.AnchorStyles.Left)
                         | System.Windows.Forms.AnchorStyles.Right;
            this.label1.Location = new System.Drawing.Point(16, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(312, 96);
            this.label1.TabIndex = 0;
            this.label1.Text = resources.GetString("label1.Text");
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buOK
            // 
            this.buOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buOK.Location = new System.Drawing.Point(160, 112);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(80, 24);
            this.buOK.TabIndex = 1;
            this.buOK.Text = "OK";
            // 
            // buAnzeigen
            // 
            this.buAnzeigen.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.buAnzeigen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAnzeigen.Location = new System.Drawing.Point(248, 112);
            this.buAnzeigen.Name = "buAnzeigen";
            this.buAnzeigen.Size = new System.Drawing.Size(80, 24);
            this.buAnzeigen.TabIndex = 1;
            this.buAnzeigen.Text = "Details..";
            this.buAnzeigen.Click += new System.EventHandler(this.buAnzeigen_Click);
            // 
            // KonsistenzwarnungDlg
            // 
            this.AcceptButton = this.buOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(338, 143);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buAnzeigen);
            this.Name = "KonsistenzwarnungDlg";
            this.Text = "Beleg inkonsistent";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
