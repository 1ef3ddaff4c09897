namespace Fenvito.Customizing.Controls
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using WindowsControlLibrary;
    using WindowsControlLibrary.Globalization;

    public class ControlDialog : WindowsControlLibrary.FenvitoBaseDialog, WindowsControlLibrary.Interfaces.IControlDialog
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.TextBox textBoxBezeichnung;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private WindowsControlLibrary.FenvitoLabel labelBezeichnung;

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlDialog));
            this.textBoxBezeichnung = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelBezeichnung = new WindowsControlLibrary.FenvitoLabel();
            this.SuspendLayout();
            // 
            // textBoxBezeichnung
            // 
            this.textBoxBezeichnung.Location = new System.Drawing.Point(112, 16);
            this.textBoxBezeichnung.Name = "textBoxBezeichnung";
            this.textBoxBezeichnung.Size = new System.Drawing.Size(200, 21);
            this.textBoxBezeichnung.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.buttonOK.Image = ((System.Drawing.Image)(resources.GetObject("buttonOK.Image")));
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new System.Drawing.Point(120, 56);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 25);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(224, 56);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 25);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelBezeichnung
            // 
            this.labelBezeichnung.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelBezeichnung.Location = new System.Drawing.Point(8, 16);
            this.labelBezeichnung.Name = "labelBezeichnung";
            this.labelBezeichnung.Size = new System.Drawing.Size(96, 26);
            this.labelBezeichnung.TabIndex = 3;
            this.labelBezeichnung.Text = "Bezeichnung";
            this.labelBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ControlDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(322, 87);
            this.Controls.Add(this.labelBezeichnung);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxBezeichnung);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "ControlDialog";
            this.Text = "Bezeichnung ändern";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ControlDialog_KeyPress);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public ControlDialog(string text)
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();
            textBoxBezeichnung.Text = text;
            this.Left = 500;
            this.Top = 500;
            this.textBoxBezeichnung.KeyPress += new KeyPressEventHandler(textBoxBezeichnung_KeyPress);
            
        }
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        public string TextResult
        {
            get
            {
                return this.textBoxBezeichnung.Text;
            }
        }
        public string getTextBox()
        {
            return this.textBoxBezeichnung.Text.Trim();
        }
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            textBoxBezeichnung.Text = Sprachtools.Translate("");
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        private void textBoxBezeichnung_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)(13))
            {
                buttonOK.PerformClick();
            }
        }
        DialogResult WindowsControlLibrary.Interfaces.IControlDialog.DialogResult
        {
            get { return base.DialogResult; }
        }

        private void ControlDialog_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)(27))
            {
                textBoxBezeichnung.Text = Sprachtools.Translate("");
                this.DialogResult = DialogResult.Abort;
                this.Close();
            }
        }
    }
}
