/*
 * Holds one selected account for a picker control and keeps its number and description text boxes
 * in step with it. Input is handled in two ways: Suchen opens a search dialog, and
 * PickerValidating turns typed text into an account. Both end by assigning Konto, whose setter
 * raises the selection-changed notification and rejects Sammelkonto accounts unless Funktion
 * itself is Sammelkonto. KontoID exposes the same selection as a database ID, with -1 meaning
 * none. Protected locks the control, and F11 opens a postings dialog for the typed number.
 */
using WindowsControlLibrary.Base;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using FiBuModul.Base;
using FiBuModul;
using DatabaseLibrary.Base;

namespace BuchungModul
{
    public class SachKontoPicker : BasePicker
    {
        /// <summary>
        /// The current selection; every change in this class goes through the Konto setter so the
        /// text boxes follow it.
        /// </summary>
        private IKontoInterface konto;
        private bool isProtected;
        private bool textBoxVisible;
        /// <summary>
        /// The account function this picker serves; only when it is Sammelkonto may a Sammelkonto
        /// account be assigned.
        /// </summary>
        private KontoFunktion kontoFunktion;

        public SachKontoPicker()
            : base(true)
        {
            InitializeComponent();
        }

        public IKontoInterface Konto
        {
            get { return konto; }
            set
            {
                konto = value;
                OnAuswahlGeändert();

                if (value != null)
                {
                    // With Funktion at any value other than Sammelkonto, assigning an account
                    // whose Funktion is Sammelkonto throws; with Funktion set to Sammelkonto the
                    // same account passes.
                    if (Funktion != KontoFunktion.Sammelkonto && value.Funktion == KontoFunktion.Sammelkonto)
                    {
                        throw new FenvitoIllegalOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Sammelkonten dürfen nicht direkt bebucht werden!"));
                    }
                    tbNummer.Text = value.KontoNr.ToString();
                    tbBezeichnung.Text = value.Bezeichnung;
                }
                else
                {
                    tbNummer.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("");
                    tbBezeichnung.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("");
                }
            }
        }

        /// <summary>
        /// Reads the row ID through IDatabaseRow, so the selected account must also be a database
        /// row; -1 stands for no account in both directions.
        /// </summary>
        public int KontoID
        {
            get
            {
                if (Konto != null)
                    return ((IDatabaseRow)Konto).ID;
                return -1;
            }
            set
            {
                if (value == -1)
                {
                    Konto = null;
                }
                else
                {
                    // Any other ID builds a SachKonto and assigns it through Konto, so the
                    // Sammelkonto check and text refresh apply here as well.
                    Konto = new SachKonto(value);
                }
            }
        }

        public KontoFunktion Funktion
        {
            get
            {
                return kontoFunktion;
            }
            set
            {
                kontoFunktion = value;
            }
        }

        public override bool Protected
        {
            get
            {
                return isProtected;
            }

            set
            {
                isProtected = value;
                // Disables the search button, passes the lock on to the number box and takes the
                // control out of the tab order.
                buSuchen.Enabled = !isProtected;
                tbNummer.Protected = isProtected;
                TabStop = !isProtected;
            }
        }

		protected override bool Suchen()
		{
            // The typed number is handed to the dialog as its starting value, and the using block
            // disposes the dialog whatever the user chose.
            using (SachKontoFormular aForm = new SachKontoFormular(User, true, tbNummer.Text))
            {
			if(aForm.ShowDialog() == DialogResult.OK)
			{  
                // OK with no account chosen clears the selection but still returns true;
                // cancelling returns false and leaves Konto unchanged.
                if (aForm.AusgewähltesSachKonto != null)	
                    Konto = KontoFactory.CreateKonto(User, aForm.AusgewähltesSachKonto.KontoNr, KontoArt.Sachkonto);
                else
                    Konto = null;
                return true; 
			}
            }

			return false;
		}

		private void tbCode_GotFocus(object sender, EventArgs e)
		{
			tbNummer.Focus();
		}

		public bool TextBoxVisible
		{
			get
			{
				if(!this.textBoxVisible)tbBezeichnung.Visible=this.textBoxVisible;
				return textBoxVisible;
			}
			set
			{
				textBoxVisible=value;
				tbBezeichnung.Visible=textBoxVisible;
			}
		}

        protected override void PickerValidating()
        {
            // Empty text clears the selection; otherwise the text is parsed as an account number
            // and the account is rebuilt through KontoFactory as a Sachkonto.
            if (tbNummer.Text != "")
                Konto = KontoFactory.CreateKonto(User, int.Parse(tbNummer.Text), KontoArt.Sachkonto);
            else
                Konto = null;
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // F11 is consumed here; every other key goes to the base handling.
            switch(keyData)
            {
                case System.Windows.Forms.Keys.F11:
                    KontenblattAnzeigen();
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void KontenblattAnzeigen()
        {
            // Uses the text currently in the number box, which can differ from Konto until
            // validation has run.
            KontenBuchungenDialog dialog = new KontenBuchungenDialog(User, tbNummer.Text);
            dialog.ShowDialog();
            dialog.Dispose();

        }

        private System.ComponentModel.IContainer components;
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
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // tbNummer
            // 
            this.tbNummer.Size = new System.Drawing.Size(69, 21);
            // 
            // buSuchen
            // 
            this.buSuchen.Location = new System.Drawing.Point(119, 0);
            this.buSuchen.Size = new System.Drawing.Size(19, 20);
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Location = new System.Drawing.Point(138, 0);
            this.tbBezeichnung.Size = new System.Drawing.Size(0, 21);
            // 
            // SachKontoPicker
            // 
            this.Name = "SachKontoPicker";
            this.Size = new System.Drawing.Size(86, 20);
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }    
    }
}
