/*
 * Dialog for entering or editing a shipper address with street, postal code and place, loading
 * point, phone number and a default flag. The constructor that takes an address fills the boxes
 * from it through Maskeladen. When the dialog closes with OK, OnClosing checks the controls,
 * creates a new address if none was passed in, copies the boxes back through DatenAusDialog and
 * saves the address. Any failed check cancels the close, so the dialog stays open for correction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace WaWi.Pakete
{
    public class VersenderadressenHinzufügenDialog : ZephirDialog
    {
        public Versenderadresse adresse;

        private System.ComponentModel.IContainer components;
        private ZephirLabel laStrasse;
        private ZephirLabel laPLZ;
        private ZephirLabel laBeladestelle;
        private ZephirLabel laNummer;
        private ZephirTextBox tbStrasse;
        private ZephirTextBox tbPLZ;
        private ZephirTextBox tbBeladestelle;
        private ZephirTextBox tbNummer;
        private ZephirCheckBox cbStandard;

        public VersenderadressenHinzufügenDialog()
        {
            this.InitializeComponent();
        }

        public VersenderadressenHinzufügenDialog(Versenderadresse adresse)
            : this()
        {
            // With no current user or a null address, the title stays as given in
            // InitializeComponent and adresse stays null, so an OK click later creates and saves a
            // new address.
            if (User.Current == null || adresse == null) return;

            this.Text = Sprachtools.Translate("Versenderadresse bearbeiten");
            this.adresse = adresse;
            Maskeladen();
        }

        /// <summary>
        /// Returns the object that OnClosing filled and saved; in add mode it stays null if the
        /// dialog was not closed with OK.
        /// </summary>
        public Versenderadresse Versenderesse
        {
            get { return this.adresse; }
        }

        private void Maskeladen()
        {
            if (this.adresse != null)
            {
                this.tbStrasse.Text = this.adresse.Strasse;
                this.tbPLZ.Text = this.adresse.PLZ;
                this.tbBeladestelle.Text = this.adresse.Beladestelle;
                this.tbNummer.Text = this.adresse.Nummer;
                this.cbStandard.Checked = this.adresse.Standard;
            }
        }

        /// <summary>
        /// Only street and PLZ are required; Nummer and Beladestelle may be empty. Both checks run
        /// before any assignment, so a failure leaves the address unchanged. The caller must make
        /// sure adresse is not null.
        /// </summary>
        private bool DatenAusDialog()
        {
            if (tbStrasse.Text == "")
            {
                MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie die Straße an."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbStrasse.Focus();
                return false;
            }
            if (tbPLZ.Text == "")
            {
                MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie den Ort an."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbPLZ.Focus();
                return false;
            }

            this.adresse.Strasse = this.tbStrasse.Text;
            this.adresse.PLZ = this.tbPLZ.Text;
            this.adresse.Nummer = this.tbNummer.Text;
            this.adresse.Beladestelle = this.tbBeladestelle.Text;
            this.adresse.Standard = this.cbStandard.Checked;


            return true;
        }
        #region OnClosing
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // This check runs before DialogResult is read, so a failing control also blocks
            // closing through the cancel button.
            if (!ValidateAllControls(this))
            {
                e.Cancel = true;
                return;
            }

            try
            {
                if (this.DialogResult == DialogResult.OK)
                {
                    if (this.adresse == null)
                        this.adresse = new Versenderadresse();

                    // Save is called only after every field has been copied; a failed check
                    // cancels the close instead of saving.
                    if (DatenAusDialog())
                        this.adresse.Save();
                    else
                        e.Cancel = true;
                }

            }
            catch (Exception E)
            {
                // Only the message is carried over, so the original exception type and stack trace
                // are not kept.
                throw new System.ApplicationException(E.Message);
            }
        }
        #endregion OnClosing

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        private void InitializeComponent()
        {
            this.laStrasse = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laPLZ = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laBeladestelle = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laNummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbStrasse = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbPLZ = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbBeladestelle = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.cbStandard = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(242, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(154, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 173);
            this.buttonPanel.Size = new System.Drawing.Size(328, 40);
            // 
            // laStrasse
            // 
            this.laStrasse.Location = new System.Drawing.Point(18, 16);
            this.laStrasse.Name = "laStrasse";
            this.laStrasse.Size = new System.Drawing.Size(94, 22);
            this.laStrasse.TabIndex = 501;
            this.laStrasse.Text = "Straße";
            this.laStrasse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laPLZ
            // 
            this.laPLZ.Location = new System.Drawing.Point(18, 45);
            this.laPLZ.Name = "laPLZ";
            this.laPLZ.Size = new System.Drawing.Size(94, 23);
            this.laPLZ.TabIndex = 502;
            this.laPLZ.Text = "PLZ-Ort";
            this.laPLZ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laBeladestelle
            // 
            this.laBeladestelle.Location = new System.Drawing.Point(18, 78);
            this.laBeladestelle.Name = "laBeladestelle";
            this.laBeladestelle.Size = new System.Drawing.Size(94, 22);
            this.laBeladestelle.TabIndex = 503;
            this.laBeladestelle.Text = "Beladestelle";
            this.laBeladestelle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laNummer
            // 
            this.laNummer.Location = new System.Drawing.Point(18, 112);
            this.laNummer.Name = "laNummer";
            this.laNummer.Size = new System.Drawing.Size(94, 20);
            this.laNummer.TabIndex = 504;
            this.laNummer.Text = "Telefon";
            this.laNummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbStrasse
            // 
            this.tbStrasse.Location = new System.Drawing.Point(118, 17);
            this.tbStrasse.Name = "tbStrasse";
            this.tbStrasse.Size = new System.Drawing.Size(171, 21);
            this.tbStrasse.TabIndex = 505;
            // 
            // tbPLZ
            // 
            this.tbPLZ.Location = new System.Drawing.Point(118, 47);
            this.tbPLZ.Name = "tbPLZ";
            this.tbPLZ.Size = new System.Drawing.Size(171, 21);
            this.tbPLZ.TabIndex = 506;
            // 
            // tbBeladestelle
            // 
            this.tbBeladestelle.Location = new System.Drawing.Point(118, 81);
            this.tbBeladestelle.Name = "tbBeladestelle";
            this.tbBeladestelle.Size = new System.Drawing.Size(171, 21);
            this.tbBeladestelle.TabIndex = 507;
            // 
            // tbNummer
            // 
            this.tbNummer.Location = new System.Drawing.Point(118, 114);
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(171, 21);
            this.tbNummer.TabIndex = 508;
            // 
            // cbStandard
            // 
            this.cbStandard.AutoSize = true;
            this.cbStandard.Location = new System.Drawing.Point(121, 145);
            this.cbStandard.Name = "cbStandard";
            this.cbStandard.Size = new System.Drawing.Size(76, 19);
            this.cbStandard.TabIndex = 509;
            this.cbStandard.Text = "Standard";
            this.cbStandard.UseVisualStyleBackColor = true;
            // 
            // VersenderadressenHinzufügenDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(328, 213);
            this.Controls.Add(this.cbStandard);
            this.Controls.Add(this.tbNummer);
            this.Controls.Add(this.tbBeladestelle);
            this.Controls.Add(this.tbPLZ);
            this.Controls.Add(this.tbStrasse);
            this.Controls.Add(this.laNummer);
            this.Controls.Add(this.laBeladestelle);
            this.Controls.Add(this.laPLZ);
            this.Controls.Add(this.laStrasse);
            this.Name = "VersenderadressenHinzufügenDialog";
            this.Text = "Versenderadresse hinzufügen";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.laStrasse, 0);
            this.Controls.SetChildIndex(this.laPLZ, 0);
            this.Controls.SetChildIndex(this.laBeladestelle, 0);
            this.Controls.SetChildIndex(this.laNummer, 0);
            this.Controls.SetChildIndex(this.tbStrasse, 0);
            this.Controls.SetChildIndex(this.tbPLZ, 0);
            this.Controls.SetChildIndex(this.tbBeladestelle, 0);
            this.Controls.SetChildIndex(this.tbNummer, 0);
            this.Controls.SetChildIndex(this.cbStandard, 0);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
