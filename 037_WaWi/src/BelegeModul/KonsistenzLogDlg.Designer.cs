using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BelegeModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;


namespace BelegeModul
{
    public class KonsistenzLogDlg : FenvitoBaseDialog
    {
        // <summary>
        // Required designer variable.
        // </summary>
        private System.ComponentModel.IContainer components = null;
        private WindowsControlLibrary.FenvitoTextBox tbLog;
        private System.Windows.Forms.Button buOK;

        #region Windows Designer generated code
        private void InitializeComponent()
        {
            this.tbLog = new WindowsControlLibrary.FenvitoTextBox();
            this.buOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbLog
            // 
            this.tbLog.AcceptsReturn = true;
            this.tbLog.AcceptsTab = true;
            this.tbLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLog.BackColor = System.Drawing.Color.Beige;
            this.tbLog.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbLog.Location = new System.Drawing.Point(0, 0);
            this.tbLog.MaxLength = 65000;
            this.tbLog.Multiline = true;
            this.tbLog.Name = "tbLog";
            this.tbLog.Protected = true;
            this.tbLog.ReadOnly = true;
            this.tbLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbLog.Size = new System.Drawing.Size(384, 224);
            this.tbLog.TabIndex = 2;
            this.tbLog.TabStop = false;

            // 
            // buOK
            // 
            this.buOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Location = new System.Drawing.Point(152, 232);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(75, 23);
            this.buOK.TabIndex = 3;
            this.buOK.Text = "OK";
            // 
            // KonsistenzLogDlg
            // 
            this.AcceptButton = this.buOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(386, 263);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.tbLog);
            this.Name = "KonsistenzLogDlg";
            this.Text = "Logdatei der Konsistenzprüfung";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }
    
        /// <summary>
        /// FenvitoKlassenNr 1092
        /// </summary>
        public KonsistenzLogDlg(string s)
        {
            InitializeComponent();

            this.tbLog.Text = s;

        }
    }
}
