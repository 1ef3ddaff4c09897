/*
 * Part of a dialog for correcting completed production orders. It handles the rounding setup and
 * the Leave handlers that write edited quantities and worker times back into cached order
 * positions and redraw the mask. Each quantity handler does nothing while its field is protected
 * or no position is selected. The worker-time handler works on a difference: it rounds it, records
 * it in the history copy and adds it to the position's actual time. runde and nks depend on
 * nks_int, which setzeRundungsSummand sets from the settings.
 */
using System;
using System.Windows.Forms;
using PPS.Einrichtung;
using PPS.Fertigungsaufträge.Enum;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Fertigungsaufträge.BDE
{
    /// <summary>
    /// Zum Korrigieren abgeschlossener Fertigungsaufträge und Korrektur von Fehleingaben
    /// </summary>
    public partial class BDEKorrekturDialog : ZephirDialog
    {
        /// <summary>
        /// Loads the PPS settings on first access and keeps them in aktPPSEinrichtung, so later
        /// reads reuse the same instance.
        /// </summary>
        private PPSEinrichtung AktPPSEinrichtung
        {
            get
            {
                if (aktPPSEinrichtung == null)
                {
                    aktPPSEinrichtung = PPSEinrichtung.GetEinrichtung();
                }
                return aktPPSEinrichtung;
            }
        }

        #region CachedDict Strings
        /// <summary>
        /// Builds a numeric format string from the configured decimal places, e.g. nks_int 3 gives
        /// "n3".
        /// </summary>
        private string nks { get { return "n" + nks_int.ToString(); } }
        #endregion CachedDict Strings

        /// <summary>
        /// Reads the configured decimal places into nks_int and derives half of the smallest step
        /// at that precision, by dividing 0.5 by ten once per place.
        /// </summary>
        private void setzeRundungsSummand()
        {
            nks_int = ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;

            decimal runder = (decimal)0.5;
            // With 2 places: 0.5 becomes 0.05 and then 0.005, so rundungsSummand is 0.005. With 0
            // places the loop does not run and it stays 0.5.
            for (int i = 0; i < nks_int; i++)
            {
                runder = runder / 10;
            }
            rundungsSummand = runder;
        }

        /// <summary>
        /// Rundet eingegebene Felder
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        private decimal runde(decimal number)
        {
            // Non-negative values use Math.Round's default banker's rounding, negative values are
            // rounded with midpoints away from zero, e.g. with 2 places -1.234 becomes -1.23 and
            // -1.236 becomes -1.24.
            if (number >= 0)
                return Math.Round(number, nks_int);
            else
                return Math.Round(number, nks_int, MidpointRounding.AwayFromZero);
        }


        #region Events
        /// <summary>
        /// Only acts on a worker entry of a time-recording history record, and only if the edited
        /// value differs from the stored one.
        /// </summary>
        private void ucAktArbeiter_Leave(object sender, EventArgs e)
        {
            if (isLoading || skipEventHandlers)
                return;

            if (aktHistory != null
                && aktHistory.Status == ArbeitsgangStatus.Zeiterfassung 
                && aktHistory.IstPersonaleintrag 
                && aktHistory.Wert != ucAktArbeiter.WertEinheit)
            {
                // The difference must be taken before aktHistory.Wert is overwritten, or it would
                // be zero. Example: stored 2.5, entered 3.25, difference 0.75.
                WertEinheit difference = ucAktArbeiter.WertEinheit - aktHistory.Wert;
                difference.Wert = runde(difference.Wert);

                aktHistory.Wert = ucAktArbeiter.WertEinheit;
                kopieDerHistorie.UpdateHistory(aktHistory, difference);

                CachedFAP fap = kopieDerHistorie.GetLwFap(aktHistory.FapID);
                // The actual time is shifted by the difference rather than recalculated, so the
                // other entries' shares stay untouched.
                fap.IstZeit = fap.IstZeit + difference;
                EinzulagerndeMengenAnzeigen();

                WertInListViewAktualisieren();

                FahEintragInMaske();
                fap.SetModified();

            }
        }

        private void ucIstmenge_Leave(object sender, EventArgs e)
        {
            if (!ucIstmenge.Protected && aktCachedFap != null)
            {
                // Both fields feed one combined property, e.g. actual 10 plus extra 2 stores 12.
                aktCachedFap.IstUndMehrMenge = ucMehrmenge.WertEinheit + ucIstmenge.WertEinheit;
                FapEintragInMaske();
            }
        }

        private void ucMehrmenge_Leave(object sender, EventArgs e)
        {
            if (!ucMehrmenge.Protected && aktCachedFap != null)
            {
                //Da die Mehrmenge expliziert eingetragen wird, rechne ich auch im Summenfeld explizit um
                if(aktCachedFap.IstFremdfertigung)
                    aktCachedFap.Mehrarbeit = ucMehrmenge.WertEinheit;
                else
                    aktCachedFap.IstUndMehrMenge = ucMehrmenge.WertEinheit + ucIstmenge.WertEinheit;

                FapEintragInMaske();
            }
        }

        private void ucAusschuss_Leave(object sender, EventArgs e)
        {
            // Unlike the actual and extra quantity handlers, this one skips the write and redraw
            // when the value is unchanged.
            if (!ucAusschuss.Protected && aktCachedFap != null && aktCachedFap.Ausschuss != ucAusschuss.WertEinheit)
            {
                aktCachedFap.Ausschuss = ucAusschuss.WertEinheit;
                FapEintragInMaske();
            }
        }

        private void ucNacharbeit_Leave(object sender, EventArgs e)
        {
            if (!ucNacharbeit.Protected && aktCachedFap != null && aktCachedFap.Nacharbeit != ucNacharbeit.WertEinheit)
            {
                aktCachedFap.Nacharbeit = ucNacharbeit.WertEinheit;
                FapEintragInMaske();
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
