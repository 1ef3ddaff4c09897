/*
 * Handles the discount, tab-switch and workplace-selection events of the asset form and disposes
 * its components. The discount amount and percentage boxes update each other through a shared
 * guard flag. Each edit writes the amount to the current asset and shows the recalculated
 * acquisition cost in tbAK. Switching tabs loads the mask once, and loads the depreciation tab on
 * demand.
 */
using DatabaseLibrary;
using FiBuModul;
using System;
using System.Windows.Forms;

namespace AnlagenBuchhaltung.AnlagenGüter
{
    public partial class AnlagenGutForm : global::WindowsControlLibrary.Base.ZephirBaseForm2
    {
        // ** Event handlers ** //
        private void tbPreisnachlassBetrag_TextChanged(object sender, EventArgs e)
        {
            // The flag stops the two discount handlers from re-entering each other when one sets
            // the other box's Value.
            if (aktAnlagengut == null || preisnachlassTextBoxUpdating) return;
            try
            {
                preisnachlassTextBoxUpdating = true;
                decimal prozent = decimal.Parse(tbPreisnachlassBetrag.Text);
                // A purchase price of zero would divide by zero, so the percentage is set to 100
                // instead; otherwise price 200 and amount 50 give 25.
                if (tbEinkaufspreis.Value == 0)
                    tbPreisnachlassProzent.Value = 100;
                else
                    tbPreisnachlassProzent.Value = 100 * prozent / tbEinkaufspreis.Value;
                aktAnlagengut.Preisnachlass = tbPreisnachlassBetrag.Value;
                tbAK.Value = aktAnlagengut.AnschaffungskostenBerechnen();
            }
            catch (FormatException) { }
            preisnachlassTextBoxUpdating = false;
        }

        private void tbPreisnachlassProzent_TextChanged(object sender, EventArgs e)
        {
            if (aktAnlagengut == null || preisnachlassTextBoxUpdating) return;
            try
            {
                preisnachlassTextBoxUpdating = true;
                decimal prozent = decimal.Parse(tbPreisnachlassProzent.Text);
                // Example: 10 percent of a price of 200 gives an amount of 20.
                tbPreisnachlassBetrag.Value = prozent / 100 * tbEinkaufspreis.Value;
                aktAnlagengut.Preisnachlass = tbPreisnachlassBetrag.Value;
                tbAK.Value = aktAnlagengut.AnschaffungskostenBerechnen();
            }
            catch (FormatException) { }
            preisnachlassTextBoxUpdating = false;
        }

        private void tcFormular_SelectedIndexChanged(object sender, EventArgs e)
        {
            supressNotifyWin = false;

            // A new asset goes through Speicherabfrage and a mask reload before its documents tab
            // is used.
            if (tcFormular.SelectedTab == tabDokumente && aktAnlagengut != null && aktAnlagengut.IsNew)
            {
                Speicherabfrage();
                MaskenLaden();
            }

            // The first tab change of the form also loads the mask, exactly once.
            if (!geladen)
            {
                MaskenLaden();
                geladen = true;
            }

            if (tcFormular.SelectedTab == tabAbschreibung && aktAnlagengut != null)
            {
                TabAbschreibungLaden();
                SetEditable(tabAbschreibung, true);
            }
            UpdateButtons();
        }

        private void ucArbeitsplatz_AuswahlGeändert(object sender, EventArgs e)
        {
            if (isLoading || aktAnlagengut == null) return;
            // The room is copied from the chosen workplace only for assets not yet saved.
            if (aktAnlagengut.IsNew && ucArbeitsplatz.Arbeitsplatz != null)
            {
                cobRaum.Text = ucArbeitsplatz.Arbeitsplatz.Raum;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
