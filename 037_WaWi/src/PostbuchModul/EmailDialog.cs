/*
 * Lets the user pick a recipient type, swaps a picker control loaded at runtime into the recipient
 * group box for that type, and on Erstellen builds a contact object for the chosen recipient and
 * passes it with the subject to Post.SendMail. Changing the combo box selection runs
 * cobTeilnehmer_SelectedIndexChanged, which disposes the previous picker, loads the matching one
 * by type name and subscribes its events. For Kunde and Lieferant pickers the contact-person box
 * follows the picker's selection. The checkbox state is saved as a user setting when a mail is
 * created and mapped to a static option on FormularModul.EMail, which is reset to 0 whether
 * sending succeeds or fails.
 */
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing.Printing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using AktionenModul;
using WaWi.Aktionen;
using WaWi.Postbuch;

namespace PostbuchModul
{
    /// <summary>
    /// Dialog zum Erstellen einer E-Mail an einen Teilnehmer.
    /// </summary>
    public partial class EmailDialog : ZephirBaseDialog
    {
        private Benutzerverwaltung.User user;

         

        public EmailDialog(Benutzerverwaltung.User user)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            FormBorderStyle = FormBorderStyle.Sizable;
            this.user = user;

            // Teilnehmertypen laden
            cobTeilnehmer.Items.AddRange(TeilnehmerTyp.GetValues());

            // Must run after the combo box items are added, because setting SelectedIndex in
            // MaskenLaden needs an index inside the item list.
            MaskenLaden();
        }



        private void MaskenLaden()
        {
            // Restores the last recipient type, defaulting to index 1. A changed SelectedIndex
            // raises SelectedIndexChanged, so the matching picker is already loaded while the
            // constructor runs.
            cobTeilnehmer.SelectedIndex = Benutzerverwaltung.User.Current.GetIntValue(GetType(), "EmailCobTyp", 1);
            cbKontakte.Checked = Benutzerverwaltung.User.Current.GetBoolValue(GetType(), "EmailCbKontakte", true);

            cobTeilnehmer.Focus();

            Editiermodus(true);
            // Keeps the contact-person box locked after Editiermodus(true), since its text is only
            // filled from the picker's selection.
            tbAnsprechpartner.Protected = true;

        }

        private void buErstellen_Click(object sender, System.EventArgs e)
        {
            try
            { 
                KontaktObjekt adrObjekt;
                // Each recipient type maps to its own empfängerTyp. Every branch builds the object
                // with dokumentTyp.Brief.
                if ((TeilnehmerTyp)cobTeilnehmer.SelectedItem == TeilnehmerTyp.KundeInteressent)
                { 
                    adrObjekt = new KontaktObjekt(ucTeilnehmer, empfängerTyp.Kunde, dokumentTyp.Brief);
                } 
                else if ((TeilnehmerTyp)cobTeilnehmer.SelectedItem == TeilnehmerTyp.LieferantHersteller)
                {
                    adrObjekt = new KontaktObjekt(ucTeilnehmer, empfängerTyp.Lieferant, dokumentTyp.Brief);
                }
                else if ((TeilnehmerTyp)cobTeilnehmer.SelectedItem == TeilnehmerTyp.Leiharbeiter)
                {
                    // A DatensatzID of 0 means no record is chosen. Only the Leiharbeiter and
                    // Bewerber branches reject that before building the contact.
                    if (ucTeilnehmer.DatensatzID == 0)
                    {
                        throw new ArgumentException(Sprachtools.Translate("Bitte geben Sie einen Geschäftspartner an."));
                    }
                    adrObjekt = new KontaktObjekt(ucTeilnehmer, empfängerTyp.Leiharbeiter, dokumentTyp.Brief);
                }
                else if ((TeilnehmerTyp)cobTeilnehmer.SelectedItem == TeilnehmerTyp.PersonalBewerber)
                {
                    if (ucTeilnehmer.DatensatzID == 0)
                    {
                        throw new ArgumentException(Sprachtools.Translate("Bitte geben Sie einen Geschäftspartner an."));
                    }
                    adrObjekt = new KontaktObjekt(ucTeilnehmer, empfängerTyp.Bewerber, dokumentTyp.Brief);
                }
                else if ((TeilnehmerTyp)cobTeilnehmer.SelectedItem == TeilnehmerTyp.Manuell)
                {
                    adrObjekt = new KontaktObjekt(ucTeilnehmer, empfängerTyp.Extern, dokumentTyp.Brief);
                    adrObjekt.EMail = gbEmpfänger.Text;
                }
                else
                {
                    // Any selection not matched above ends here, and the catch block reports the
                    // message.
                    throw new ArgumentException(Sprachtools.Translate("Bitte geben Sie einen Geschäftspartner an."));
                }

                // The checkbox state is stored before sending, so it is kept even if SendMail then
                // throws.
                Benutzerverwaltung.User.Current.SetBoolValue(GetType(), "EmailCbKontakte", cbKontakte.Checked);
                if (cbKontakte.Checked)
                    FormularModul.EMail.EmailDialogKontaktOption = 2; // Mit Kontakt
                else
                    FormularModul.EMail.EmailDialogKontaktOption = 1; // Ohne Kontakt

                // Sends to a single recipient. Only the subject text is passed, and the remaining
                // arguments are empty strings or null.
                Post.SendMail(new System.Collections.Generic.List<IKontaktObjekt>(1) { adrObjekt },tbBetreff.Text,"","",null,null);

              
                // Reached only when sending did not throw. On an error the dialog stays open after
                // the message box, so the user can correct the input.
                Close();
            }
            catch (Exception ex)
            {
                // Any exception from building or sending is shown as a warning with its translated
                // message instead of propagating out of the click handler.
                MessageBox.Show(Sprachtools.Translate(ex.Message),Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Runs on success and on failure, so the kontakt option 1 or 2 only applies during
                // this one SendMail call.
                FormularModul.EMail.EmailDialogKontaktOption = 0;
            }
        }

        private void buAbrechen_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void cobTeilnehmer_SelectedIndexChanged(object sender, System.EventArgs e)
        {
          // If the dummy placeholder is no longer a child of the group box, it is added back.
          // GetChildIndex with false returns -1 for a missing control instead of throwing.
          if (gbEmpfänger.Controls.GetChildIndex(ucTeilnehmerDummy, false) == -1)
            gbEmpfänger.Controls.Add(ucTeilnehmerDummy);
          if(gbEmpfänger.Controls.GetChildIndex(ucTeilnehmer,false) != -1)
          {
            // The old picker is removed and disposed on every type change because each branch
            // below loads a fresh instance.
            gbEmpfänger.Controls.Remove(ucTeilnehmer);
            ucTeilnehmer.Dispose();
          }

            tbAnsprechpartner.Text = Sprachtools.Translate("");

            // Kunde and Lieferant share one picker class and differ only in the
            // GeschäftspartnerTyp set below.
            if ((TeilnehmerTyp)cobTeilnehmer.SelectedItem == TeilnehmerTyp.LieferantHersteller 
              || (TeilnehmerTyp)cobTeilnehmer.SelectedItem == TeilnehmerTyp.KundeInteressent)
			{
				// Loaded by type name from another module. A null result stops the change with an
				// ApplicationException.
				ucTeilnehmer = (BasePicker)WindowsControlLibrary.Interfaces.ObjectSupport.ObjectLoader(WindowsControlLibrary.Interfaces.Dlls.WaWi, "WaWi.Geschäftspartner.GeschäftspartnerPicker");
                if (ucTeilnehmer == null)
                    throw new ApplicationException(Sprachtools.Translate("Der GeschäftspartnerPicker konnte nicht geladen werden."));

                WindowsControlLibrary.Interfaces.ObjectSupport.SwapControls(ucTeilnehmerDummy, ucTeilnehmer);
                // Lets the contact-person box follow the new picker's selection through
                // ucTeilnehmer_AuswahlGeändert.
                ucTeilnehmer.AuswahlGeändert += new EventHandler(ucTeilnehmer_AuswahlGeändert);

                WaWi.Geschäftspartner.GeschäftspartnerPicker gp = (WaWi.Geschäftspartner.GeschäftspartnerPicker)ucTeilnehmer;

                if ((TeilnehmerTyp)cobTeilnehmer.SelectedItem == TeilnehmerTyp.LieferantHersteller)
                  gp.GeschäftspartnerTyp =  GeschäftspartnerTyp.Lieferant;
                else
                  gp.GeschäftspartnerTyp =  GeschäftspartnerTyp.Kunde;

				// Lets this dialog supply a preselected contact person through AnspVorauswahl.
				gp.AnspVorauswahl += new WaWi.Geschäftspartner.Ansprechpartner.AnspVorauswahlEventHandler(AnspVorauswahl);
				// Clears any record and contact person, so a newly loaded picker starts with
				// nothing selected.
				gp.DatensatzID = 0;
                gp.Ansprechpartner = null;
            }
            else if ((TeilnehmerTyp)cobTeilnehmer.SelectedItem == TeilnehmerTyp.Leiharbeiter)
            {
				ucTeilnehmer = (BasePicker)WindowsControlLibrary.Interfaces.ObjectSupport.ObjectLoader(WindowsControlLibrary.Interfaces.Dlls.PersonalModul, "PersonalModul.Leiharbeiter.LeiharbeiterPicker");
                if (ucTeilnehmer == null)
                    throw new ApplicationException(Sprachtools.Translate("Der LeiharbeiterPicker konnte nicht geladen werden."));

                WindowsControlLibrary.Interfaces.ObjectSupport.SwapControls(ucTeilnehmerDummy, ucTeilnehmer);
                ucTeilnehmer.AuswahlGeändert += new EventHandler(ucTeilnehmer_AuswahlGeändert);

                WindowsControlLibrary.ILeiharbeiterPicker lp = (WindowsControlLibrary.ILeiharbeiterPicker)ucTeilnehmer;

                // Starts the Leiharbeiter picker with no record, which the 0 check in
                // buErstellen_Click rejects until the user chooses one.
                lp.DatensatzID = 0;
            }
            else if ((TeilnehmerTyp)cobTeilnehmer.SelectedItem == TeilnehmerTyp.PersonalBewerber)
            {
                ucTeilnehmer = (BasePicker)WindowsControlLibrary.Interfaces.ObjectSupport.ObjectLoader(WindowsControlLibrary.Interfaces.Dlls.PersonalModul, "PersonalModul.PersonalPicker");
                if (ucTeilnehmer == null)
                    throw new ApplicationException(Sprachtools.Translate("Der LeiharbeiterPicker konnte nicht geladen werden."));

                WindowsControlLibrary.Interfaces.ObjectSupport.SwapControls(ucTeilnehmerDummy, ucTeilnehmer);
                ucTeilnehmer.AuswahlGeändert += new EventHandler(ucTeilnehmer_AuswahlGeändert);

                WindowsControlLibrary.IPersonalPicker lp = (WindowsControlLibrary.IPersonalPicker)ucTeilnehmer;

                // Starts the personnel picker with no record, which the 0 check in
                // buErstellen_Click rejects until the user chooses one.
                lp.DatensatzID = 0;
            }
            else
        {
          // For types without a picker, such as Manuell, both picker fields are only locked and no
          // new control is loaded.
          if(ucTeilnehmerDummy != null)
                ucTeilnehmerDummy.Protected = true;
          if(ucTeilnehmer != null)
                ucTeilnehmer.Protected = true;
        }
    }
        private void ucTeilnehmer_AuswahlGeändert(object sender, EventArgs e)
        {
            // Only the Geschäftspartner picker has contact persons, so selection changes from the
            // other pickers leave the text box as it is.
            if ((TeilnehmerTyp)cobTeilnehmer.SelectedItem == TeilnehmerTyp.LieferantHersteller
              || (TeilnehmerTyp)cobTeilnehmer.SelectedItem == TeilnehmerTyp.KundeInteressent)
            {
                WaWi.Geschäftspartner.GeschäftspartnerPicker gp = (WaWi.Geschäftspartner.GeschäftspartnerPicker)ucTeilnehmer;

                // Shows an empty string when the chosen partner has no contact person.
                tbAnsprechpartner.Text = gp.Ansprechpartner == null ? "" : gp.Ansprechpartner.VollName;
            }
        }
		private void AnspVorauswahl(object sender, WaWi.Geschäftspartner.Ansprechpartner.AnspVorauswahlEventArgs e)
		{
				// Asks Post for a default contact person for the firm in the event arguments. If
				// none is returned, e.AnspID is left unchanged.
				WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner ansp = Post.AnspVorauswahl(e.Firma);

				if (ansp != null)
					e.AnspID = ansp.ID;
		}

	}
}
