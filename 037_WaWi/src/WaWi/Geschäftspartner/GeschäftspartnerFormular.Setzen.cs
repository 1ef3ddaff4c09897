/*
 * Partial form code that assigns captions to labels and combo boxes, fills the status combo box,
 * resets the per-tab loaded flags, puts focus on the contact name box and lets the user pick a
 * folder. The setters only write control text and do no checks or lookups. SetDirectory shows a
 * modal folder dialog and returns a path string.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;

namespace WaWi.Geschäftspartner {
    public partial class GeschäftspartnerFormular : ZephirBaseForm3 {

        /// <summary>
        /// Clears all six tab flags first, so OnResetTabPageFlags runs with every flag already
        /// false.
        /// </summary>
        private void ResetTabPageFlags() {
            this.tabAnsprechLoaded = false;
            this.tabAuftragLoaded = false;
            this.tabFakturaLoaded = false;
            this.tabInfoLoaded = false;
            this.tabKundeLoaded = false;
            this.tabLogistikLoaded = false;
            this.OnResetTabPageFlags();
        }

        /// <summary>
        /// Focus moves input to the box, and Select makes it the active control.
        /// </summary>
        public void SelectTbAnspName() {
            this.tbAnspName.Focus();
            this.tbAnspName.Select();
        }

        /// <summary>
        /// Setting Text on the combo box shows the given caption even when it is not one of its
        /// items.
        /// </summary>
        protected void SetcbAnspLieferscheinBez(string Bez) {
            this.cbAnspLieferschein.Text = Bez;
        }

        protected void SetCobAnspAngebotBez(string Bez) {
            this.cbAnspAngebot.Text = Bez;
        }

        protected void SetCobAnspAuftragBez(string Bez) {
            this.cbAnspAuftrag.Text = Bez;
        }

        /// <summary>
        /// AddRange appends without clearing, so calling this twice lists each status twice.
        /// </summary>
        protected void SetCobStatus(object[] Values) {
            this.cobStatus.Items.AddRange(Values);
        }

        private string SetDirectory(string Tb, string Dbtext) {
            try {
                if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA) {
                    Thread.CurrentThread.SetApartmentState(ApartmentState.Unknown);
                }
            } catch {
                // Ignore if the apartment state is already set or if it can't be changed
            }

            using (this.fbDialog = new FolderBrowserDialog()) // 'using' ensures proper disposal
            {
                // Setze das anzuzeigende Verzeichnis
                if (System.IO.Directory.Exists(Tb)) {
                    fbDialog.SelectedPath = Tb;
                } else if (System.IO.Directory.Exists(Dbtext)) {
                    fbDialog.SelectedPath = Dbtext;
                }

                // Zeige das FolderBrowserDialog und prüfe das Ergebnis
                if (fbDialog.ShowDialog(this) == DialogResult.OK) {
                    // Appends a backslash, so choosing C:\Daten returns C:\Daten\.
                    return fbDialog.SelectedPath + "\\";
                } else {
                    // On cancel, Tb comes back unchanged even if that folder does not exist.
                    return Tb; // Rückgabe des bisherigen Pfads, wenn Abbruch erfolgt
                }
            }
        }

        /// <summary>
        /// These six setters each write one caption for the last offer, order or invoice and its
        /// total.
        /// </summary>
        protected void SetLtzAngebotBez(string Bez) {
            this.laLtzAngebot.Text = Bez;
        }
        
        protected void SetLtzAngebotsummeBez(string Bez) {
            this.laLtzAngebotssumme.Text = Bez;
        }
        
        protected void SetLtzAuftragBez(string Bez) {
            this.laLtzAuftrag.Text = Bez;
        }

        protected void SetLtzAuftragsummeBez(string Bez) {
            this.laLtzAuftragssumme.Text = Bez;
        }

        protected void SetLtzRechnungBez(string Bez) {
            this.laLtzRechnung.Text = Bez;
        }

        protected void SetLtzRechnungsummeBez(string Bez) {
            this.laLtzRechnungssumme.Text = Bez;
        }
    }
}
