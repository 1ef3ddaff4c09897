/*
 * Picker control for one contact of a business partner: the code box holds the contact's number
 * and the description box shows first and last name. A typed number is resolved on validation
 * against the contacts of Firma. The search button opens AnsprSuchDialog for Firma and BelegArt
 * and takes over the chosen ID. Every assignment goes through the Ansprechpartner property, which
 * raises the base selection-changed notification and refreshes both text boxes. Firma must be set
 * before a typed number is validated, because the lookup iterates its contacts.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using FiBuModul.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.AnschriftControls;

namespace WaWi.Geschäftspartner.Ansprechpartner
{
	public class AnsprechpartnerPicker : WindowsControlLibrary.Base.BasePicker
	{
		public Ansprechpartner ansp;
		public BelegArt belegArt;
		private Geschäftspartner firma;
		/// <summary>
		/// Passed on to each search dialog to show or hide its button for opening the partner form.
		/// </summary>
		public bool GeschäftspartnerFormularButtonEnabled;

        private System.ComponentModel.IContainer components;

		public AnsprechpartnerPicker() : base(false)
		{
			InitializeComponent();
            WindowsControlLibrary.Benutzerverwaltung.User User = WindowsControlLibrary.Benutzerverwaltung.User.Current;
		}


        public Ansprechpartner Ansprechpartner
        {
            set
            {
                ansp = value;
                // The notification is raised before the text boxes are updated, so handlers
                // already see the new value through the getter while the boxes still show the old
                // text.
                base.OnAuswahlGeändert();
                if (value != null)
                {
                    tbCode.Text = value.Nummer.ToString();
                    // The description is first name and last name joined by a single space.
                    tbBezeichnung.Text = Sprachtools.Translate("{0} {1}", value.Vorname, value.Nachname);
                }
                else
                {
                    tbCode.Text = "";
                    tbBezeichnung.Text = "";
                }
            }
            get
            {
                return ansp;
            }
        }

        public Anschrift Anschrift
        {
            get
            {
                // Needs a selected contact; with none, ansp is null and this access throws
                // NullReferenceException.
                return ansp.Anschrift;
            }
        }

        public BelegArt BelegArt
        {
            get
            {
                return belegArt;
            }
            set
            {
                belegArt = value;
            }
        }

        public Geschäftspartner Firma
        {
            get
            {
                return firma;
            }
            set
            {
                firma = value;
            }
        }

        public int AnspID
        {
            get
            {
                // 0 stands for no contact, which matches the dialog's 0 for no selection.
                if (ansp != null)
                {
                    return ansp.ID;
                }
                return 0;
            }
            set
            {
                if (value == 0)
                {
                    Ansprechpartner = null;
                }
                else
                {
                    // A non-zero ID builds a new contact object from the current user and the ID
                    // instead of looking it up in Firma's list.
                    Ansprechpartner = new Ansprechpartner(User, value);
                }

            }
        }

        /// <summary>
        /// The base picker's record ID is mapped onto the contact ID, so setting it to 0 clears the
        /// picker.
        /// </summary>
        public override int DatensatzID
        {
            get
            {
                return AnspID;
            }
            set
            {
                AnspID = value;
            }
        }

        private Ansprechpartner GetAnspByNumber(Geschäftspartner GP, string Nummer)
        {
            // Linear search by exact comparison of the number strings; the first match wins and
            // null means not found, e.g. "12" does not match " 12".
            foreach (Ansprechpartner tempansp in GP.Ansprechpartner)
            {
                if (tempansp.Nummer.Nummer == Nummer)
                {
                    return tempansp;
                }
            }

            return null;
        }

		/// <summary>
		/// Setzt einen validierten Wert in den Picker - Methode muss ansich überschrieben werden
		/// </summary>
		protected override void PickerValidating()
		{
            try
            {
                if (tbCode.Text.Equals(""))
                {
                    // Clearing only when a contact is set avoids raising the change notification
                    // for a picker that is already empty.
                    if (Ansprechpartner != null)
                    {
                        Ansprechpartner = null;
                    }
                    return;
                }

                // An unknown number yields null, which empties the code box and the description,
                // so invalid input is discarded rather than kept.
                Ansprechpartner = GetAnspByNumber(firma, tbCode.Text);

            }
            catch (System.ApplicationException)
            {
                // An ApplicationException from the lookup is treated like an unknown number; other
                // exception types propagate.
                Ansprechpartner = null;
                return;
            }
		}
		/// <summary>
		/// Suchdialog zum auswählen
		/// </summary>
		/// <returns>true wenn was gefunden</returns>
		protected override bool Suchen()
		{
			using (AnsprSuchDialog dialog = new AnsprSuchDialog(User, firma, belegArt))
			{
				dialog.GeschäftspartnerFormularButtonEnabled = GeschäftspartnerFormularButtonEnabled;
				// Only OK takes over the result; Cancel or Abort leave the current contact
				// untouched. An OK with ID 0 clears the picker yet still returns true.
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					AnspID = dialog.AnsprID;
					return true;
				}
			}
			return false;
		}

		#region Vom Windows Form Designer generierter Code

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only designer components are released here before the base class disposes the rest.
            if( disposing && (components != null) )
            {
                components.Dispose();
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
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // buSuchen
            // 
            this.buSuchen.Size = new System.Drawing.Size(19, 20);
            this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Size = new System.Drawing.Size(211, 21);
            // 
            // AnsprechpartnerPicker
            // 
            this.Name = "AnsprechpartnerPicker";
            this.Size = new System.Drawing.Size(328, 20);
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

		#endregion

	}
}
