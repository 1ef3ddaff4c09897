/*
 * Lets the user pick, create, edit and save evaluation periods (start month and year, end month
 * and year, description) through a search-panel list and an edit mask. The list view's selection
 * loads a period by its id into aktPeriode, MaskenLaden copies it into the fields, and Speichern
 * writes the fields back, validates them with PeriodeOK and saves. aktPeriode is the shared state
 * that button updates, edit mode, the save prompt and Datensatz all read, with null meaning
 * nothing is selected. A period that is closed and valid cannot be edited, and its date fields are
 * protected.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlTypes;

using DatabaseLibrary.Base;

using WindowsControlLibrary.Benutzerverwaltung;

using Stammdaten;

using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;


using WindowsControlLibrary.Globalization;
using WaWi.Rechnungsbücher;


namespace WaWiVerbuchen
{
    public partial class AuswertungsPeriodeFormular : FenvitoBaseForm
    {
        public WaWiAuswertungsPeriode aktPeriode;



        #region Stuff not for designer

        private bool suche;

        //
        //vorhanden in allen Formularen mit Datenbankzugriff
        //
        protected override IDatensatz Datensatz
        {
            get
            {
                return aktPeriode;
            }
        }

        /// <summary>
        /// Rückgabe des aktiven ListViews zur Behandlung der F3,F5,F6 Events
        /// von FenvitoBaseForm
        /// </summary>
        public override FenvitoListView ActiveListView
        {
            get
            {
                return this.ucSuchPanel.PeriodenListView;
            }
        }
        #endregion



        /// <summary>
        /// Save and discard are enabled only for a modified period, and New only while nothing is
        /// modified. Edit also needs a period outside edit mode that is not both closed and valid.
        /// For example, a closed period that fails PeriodeOK can still be edited.
        /// </summary>
        protected override void UpdateButtons()
        {
            bool hasItem = aktPeriode != null;
            bool modified = hasItem && aktPeriode.Modified;

            buVerwerfen.Enabled = modified;
            buSpeichern.Enabled = modified;

            buNeu.Enabled = !modified;
            buBearbeiten.Enabled = hasItem &&
                                   !editiermodus &&
                                   !(aktPeriode.Abgeschlossen && aktPeriode.PeriodeOK());
            buLöschen.Enabled = hasItem && !editiermodus;
        }


        protected override void MaskenLaden()
        {
            if (aktPeriode != null)
            {
                tbBezeichnung.Text = aktPeriode.Bezeichnung;
                tbMonatVon.Value = aktPeriode.MonatAnfang;
                tbMonatBis.Value = aktPeriode.MonatEnde;
                tbJahrVon.Value = aktPeriode.JahrAnfang;
                tbJahrBis.Value = aktPeriode.JahrEnde;
            }
            else
                LeereMaskeLaden(tcPeriode);
        }




        /// <summary>
        /// Runs the base switch first so that protecting the four date fields afterwards is not
        /// overridden; the description field stays editable for a closed, valid period.
        /// </summary>
        protected override void Editiermodus(bool editable)
        {
            base.Editiermodus(editable);
            if (editable && aktPeriode != null && aktPeriode.Abgeschlossen && aktPeriode.PeriodeOK())
            {
                tbMonatVon.Protected = true;
                tbMonatBis.Protected = true;
                tbJahrVon.Protected = true;
                tbJahrBis.Protected = true;
            }
        }




        /// <summary>
        /// An invalid period skips the normal prompt and goes straight to Speichern. The save
        /// button is enabled first because Speichern returns false when it is disabled. A failed
        /// save shows its message and returns false, which stops the caller's action.
        /// </summary>
        protected override bool Speicherabfrage()
        {
            if (aktPeriode != null && !aktPeriode.PeriodeOK())
            {
                buSpeichern.Enabled = true;
                return Speichern();
            }
            else
                return base.Speicherabfrage();
        }





        protected override void Neu()
        {
            // Also blocks New when called while the current period is modified, since the button
            // is then disabled.
            if (!buNeu.Enabled) return;
            if (!Speicherabfrage()) return;
            try
            {
                aktPeriode = new WaWiAuswertungsPeriode(user);

                MaskenLaden();


                //Datumsfelder auf Vorjahreswerte setzen
                // bzw. Jahreswerte von heute falls noch keine Perioden vorhanden sind
                var letztePeriode = WaWiAuswertungsPeriode.GetLetzteAuswertungsPeriode();
                // Continues from the end of the last period. For example, if it ends in month 12
                // of year J, the new period runs from 1/J+1 to 2/J+1; if it ends in month 5 of
                // year J, it runs from 6/J to 7/J.
                if (letztePeriode != null)
                {
                    tbMonatVon.Value = (letztePeriode.MonatEnde == 12) ? 1 : (letztePeriode.MonatEnde + 1);
                    tbJahrVon.Value = (letztePeriode.MonatEnde == 12) ? (letztePeriode.JahrEnde + 1) : (letztePeriode.JahrEnde);
                    tbMonatBis.Value = (tbMonatVon.Value == 12) ? 1 : (tbMonatVon.Value + 1);
                    tbJahrBis.Value = (tbMonatVon.Value == 12) ? (tbJahrVon.Value + 1) : (tbJahrVon.Value);
                }
                else
                {
                    // Without earlier periods, the current month comes from the database
                    // connection's clock. The end is one month later, rolling into the next year
                    // when the start is December.
                    DateTime today = User.Current.Datenbankverbindung.GetDateTime();
                    tbMonatVon.Value = today.Month;
                    tbJahrVon.Value = today.Year;
                    tbMonatBis.Value = (today.Month == 12) ? 1 : (today.Month + 1);
                    tbJahrBis.Value = (today.Month == 12) ? (today.Year + 1) : (tbMonatVon.Value == 12) ? tbJahrVon.Value + 1 : tbJahrVon.Value;
                }

                tbMonatBis.Focus();
                UpdateButtons();
                Editiermodus(true);
            }
            catch (ApplicationException ex)
            {
                FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Erstellen"));
            }
        }


        protected override bool Speichern()
        {
            if (!buSpeichern.Enabled)
                return false;

            try
            {
                // Fields are copied into the period before validation, so PeriodeOK judges the
                // values just typed.
                var isNew = aktPeriode.IsNew;
                aktPeriode.MonatAnfang = tbMonatVon.Value;
                aktPeriode.MonatEnde = tbMonatBis.Value;
                aktPeriode.JahrAnfang = tbJahrVon.Value;
                aktPeriode.JahrEnde = tbJahrBis.Value;
                aktPeriode.Bezeichnung = tbBezeichnung.Text;
                if(!aktPeriode.PeriodeOK())
                {
                    // This exception is caught by the general handler below, shown as an input
                    // error, and makes Speichern return false.
                    throw new ApplicationException(Sprachtools.Translate("Bitte überprüfen Sie die Datumsangaben. Es wurde entweder kein gültiges Datum angegeben oder das Enddatum liegt vor dem Anfangsdatum."));
                }

                aktPeriode.Save();

                // Reruns the search so the list shows the saved values.
                ucSuchPanel.SucheBeginnen();
                UpdateButtons();
            }
            catch (System.OverflowException)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Bitte überprüfen Sie die Datumsangaben. Es wurde entweder kein gültiges Datum angegeben oder das Enddatum liegt vor dem Anfangsdatum."),
                                            Sprachtools.Translate("Eingabefehler"));
                return false;
            }
            catch(Exception ex)
            {
                FenvitoEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
                return false;
            }

            return true;
        }

        protected override void Bearbeiten()
        {
            if (aktPeriode == null || !buBearbeiten.Enabled)
                return;
            // Repeats the button rule, so a closed, valid period is never opened for editing even
            // when this is called directly.
            if (aktPeriode.Abgeschlossen && aktPeriode.PeriodeOK())
                return;

            try
            {
                // The mask is loaded again after entering edit mode, so the fields show the
                // period's current values before focus moves to the description.
                if (aktPeriode.QueryEditmode())
                {
                    MaskenLaden();
                }
                Editiermodus(true);
                MaskenLaden();
                tbBezeichnung.Focus();
                UpdateButtons();
            }
            catch (ApplicationException ex)
            {
                FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Bearbeiten"));
                return;
            }
        }





        protected override void Verwerfen()
        {
            if (!buVerwerfen.Enabled || aktPeriode == null)
                return;

            // After Reject, a period that was never saved is dropped and the selection cleared.
            // MaskenLaden then shows an empty mask instead of the discarded values.
            aktPeriode.Reject();
            if (aktPeriode.IsNew)
            {
                aktPeriode = null;
                KeinePeriodeAusgewählt();
            }

            ucSuchPanel.SucheBeginnen();
            UpdateButtons();
            MaskenLaden();
        }





        /// <summary>
        /// Leaves any running edit before replacing aktPeriode. When pageflag is set, edit mode is
        /// requested on the freshly loaded period right away.
        /// </summary>
        private void PeriodeAusgewählt(int id)
        {
            try
            {
                BearbeitenVerlassen(true);
                aktPeriode = new WaWiAuswertungsPeriode(user, id);
                MaskenLaden();
                if (pageflag)
                    aktPeriode.QueryEditmode();
            }
            catch (ApplicationException ex)
            {
                FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Laden"));
                return;
            }
        }





        /// <summary>
        /// The mask is emptied only when pageflag is not set; aktPeriode is cleared in either case.
        /// </summary>
        private void KeinePeriodeAusgewählt()
        {
            BearbeitenVerlassen(true);
            if (!pageflag)
                LeereMaskeLaden(this);
            aktPeriode = null;
        }






        private void PeriodenListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // If the save prompt fails or is declined, the new selection is not loaded and the
            // previous period stays current.
            if (!Speicherabfrage())
                return;

            try
            {
                if (ucSuchPanel.PeriodenListView.SelectedItems.Count > 0)
                {
                    if (!pageflag || aktPeriode != null)
                        Editiermodus(false);
                    // Each list item's Tag holds the period id as an int, which is used to load
                    // the record.
                    PeriodeAusgewählt((int)ucSuchPanel.PeriodenListView.SelectedItems[0].Tag);
                }
                else
                    KeinePeriodeAusgewählt();

                UpdateButtons();
            }
            catch (ApplicationException ex)
            {
                FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Laden"));
                return;
            }
        }





        /// <summary>
        /// Activating a list item starts editing, subject to the same checks as the edit button.
        /// </summary>
        private void PeriodenListView_ItemActivate(object sender, EventArgs e)
        {
            Bearbeiten();
        }

    }
}
