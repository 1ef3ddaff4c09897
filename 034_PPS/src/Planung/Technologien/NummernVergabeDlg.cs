/*
 * Asks for the number of a new technology that is copied from a given source technology. The
 * constructor requires a non-null source and pre-fills the text box with its number. When the
 * dialog closes with OK, the Closing handler keeps it open with a notice if the number is empty or
 * already used by a technology or a base article. Otherwise it copies the source under the new
 * number and exposes the copy through ZielTechnologie. Pressing Return sets the OK result and
 * closes, which runs the same checks.
 */
namespace PPS.Planung.Technologien
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Misc;
    using WindowsControlLibrary.Globalization;

    public class NummernVergabeDlg : ZephirDialog
    {
        #region Allgemeine Variablen
        /// <summary>
        /// Stays null until an OK close passes all checks and the copy succeeds, so ZielTechnologie
        /// is only meaningful after an OK result.
        /// </summary>
        private Technologie erzeugteTechnologie;
        private Technologie quellTechnologie;

        private System.ComponentModel.IContainer components;

        #endregion

        #region Steuerelemente
        private System.Windows.Forms.TextBox tbNummer;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        #endregion


        #region Konstruktion / Destruktion
        public NummernVergabeDlg(Technologie tech)
        {
            InitializeComponent();

            this.Text = Sprachtools.Translate("Neue Stammtechnologie anlegen");

            // The check runs after InitializeComponent, and a null source raises ArgumentException
            // with a translated message.
            if (tech == null)
                throw new ArgumentException(Sprachtools.Translate("Übergebene Technologie war null!"));


            this.quellTechnologie = tech;
            this.tbNummer.Text = tech.Nummer;
            // The number box comes first in the tab order, then OK, then cancel, overriding the
            // designer value 1001.
            this.tbNummer.TabIndex = 1;
            this.OkButton.TabIndex = 2;
            this.AbbrechenButton.TabIndex = 3;
        }
        #endregion

        #region Properties
        public string Nummer
        {
            get
            {
                // Returns the current box text at any time, even before the number has been
                // validated.
                return this.tbNummer.Text;
            }
        }

        public Technologie ZielTechnologie
        {
            get
            {
                return this.erzeugteTechnologie;
            }
        }

        public Technologie QuellTechnologie
        {
            get
            {
                return this.quellTechnologie;
            }
            set
            {
                // A source replaced here is the one copied at closing; the text box keeps the
                // number of the original source.
                this.quellTechnologie = value;
            }
        }
        #endregion

        #region EventHandler
        private void NummernVergabeDlg_Closing(object sender, CancelEventArgs e)
        {
            // Only an OK close is validated; any other result closes without checks or copying.
            if (this.DialogResult == DialogResult.OK)
            {
                // Only an exactly empty string is rejected, so text of spaces alone passes on to
                // the existence checks.
                if (this.tbNummer.Text == "")
                {
                    // Each failed check cancels the close, so the user can edit the number and
                    // confirm again.
                    e.Cancel = true;
                    ZephirEvents.Notification(Sprachtools.Translate("Bitte eine Nummer wählen."));
                }
                else if (Technologie.ExistsTechNummer(this.tbNummer.Text))
                {
                    e.Cancel = true;
                    ZephirEvents.Notification(Sprachtools.Translate("Es existiert bereits eine Technologie mit dieser Nummer.\r\nBitte wählen Sie eine anderen Wert."));
                }
                else if (Technologie.ExistsBasisAertikelNummer(this.tbNummer.Text))
                {
                    e.Cancel = true;
                    ZephirEvents.Notification(Sprachtools.Translate("Es existiert bereits ein Basisartikel mit dieser Nummer.\r\nBitte wählen Sie eine anderen Wert."));
                }
                else
                {
                    // Copy muss hier ausgeführt werden, da sonst im aufrufenden Dlg der Owner falsch gesetzt ist
                    try
                    {
                        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                        this.erzeugteTechnologie = this.quellTechnologie.Copy(this.tbNummer.Text);
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                    }
                    catch (Exception)
                    {
                        // A failed copy cancels the close before rethrowing, so the dialog stays
                        // open while the exception propagates to the caller of the Closing event.
                        e.Cancel = true;
                        throw;
                    }
                    finally
                    {
                        // Restores the cursor on both the success and the failure path.
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                    }
                }

            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Return is handled here before the focused control sees it; if Closing cancels the
            // close, the dialog stays open, and base.ProcessCmdKey still runs afterwards.
            if (keyData == Keys.Return)
            {
                this.DialogResult = DialogResult.OK;
                Close();
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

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

        #region Vom Komponenten-Designer generierter Code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbNummer = new System.Windows.Forms.TextBox();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.SuspendLayout();
            // 
            // tbNummer
            // 
            this.tbNummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNummer.Location = new System.Drawing.Point(16, 32);
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(327, 21);
            this.tbNummer.TabIndex = 1001;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.AutoSize = true;
            this.zephirLabel1.Location = new System.Drawing.Point(16, 8);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(326, 15);
            this.zephirLabel1.TabIndex = 1002;
            this.zephirLabel1.Text = "Bitte vergeben Sie eine Nummer für die neue Technologie.";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // NummernVergabeDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(361, 114);
            this.Controls.Add(this.zephirLabel1);
            this.Controls.Add(this.tbNummer);
            this.Name = "NummernVergabeDlg";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.NummernVergabeDlg_Closing);
            this.Controls.SetChildIndex(this.tbNummer, 0);
            this.Controls.SetChildIndex(this.zephirLabel1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
    }
}
