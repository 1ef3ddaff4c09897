/*
 * Computes the net change in the current asset's acquisition costs from its recorded changes, and
 * releases the form's designer components on disposal. Additions and subsequent costs raise the
 * total, reductions and grants lower it, and partial disposals lower it by a share read from a
 * monthly depreciation schedule.
 */
#region Using und Namespace
using System.ComponentModel;
using System.Windows.Forms;
using AnlagenBuchhaltung.Abschreibungsplan;
using AnlagenBuchhaltung.AnlageTeile;
using AnlagenBuchhaltung.AnlagenGüter;
using WindowsControlLibrary;
#endregion

namespace AnlagenBuchhaltung {
    // Formular für Anlagengutdaten
    public partial class AnlagenGutForm : ZephirBaseForm {
        /// <summary>
        /// Die AK-Änderung berechnen.
        /// </summary>
        private decimal AHKÄnderungBerechnen() {
            decimal akÄnderung = 0;
            foreach (AnlageTeil teil in aktAnlagengut.Veränderungen) {
                // Change kinds not matched by any branch leave the total untouched.
                if (teil.AkVeränderung == AkVeränderung.Zugang ||
                    teil.AkVeränderung == AkVeränderung.NachträglicheAk) {
                    // Net amount is price plus incidental costs minus discount, e.g. 1000 + 50 -
                    // 30 adds 1020.
                    akÄnderung += teil.Einkaufspreis + teil.Anschaffungsnebenkosten - teil.Preisnachlass;
                }
                else if (teil.AkVeränderung == AkVeränderung.AkMinderung ||
                         teil.AkVeränderung == AkVeränderung.Zuschuss) {
                    akÄnderung -= teil.Einkaufspreis + teil.Anschaffungsnebenkosten - teil.Preisnachlass;
                }
                else if (teil.AkVeränderung == AkVeränderung.Teilabgang) {
                    decimal tAkVeränderung = 0;
                    decimal zeitkorrekterAHK = teil.Einkaufspreis + teil.Anschaffungsnebenkosten - teil.Preisnachlass;
                    // A fresh monthly schedule of the whole asset is built for each partial
                    // disposal.
                    AbschreibungsplanListe dieseKorrektur = new AbschreibungsplanListe(aktAnlagengut, PeriodenTyp.Monatlich);
                    foreach (AbschreibungsPeriode jahr in dieseKorrektur.AbschreibungsPerioden) {
                        if (jahr.Zeitgleich(teil.BeginnAbschreibung)) {
                            // Example: disposed 200, book value 800, period cost 5000 gives 200 /
                            // 1000 * 5000 = 1000.
                            tAkVeränderung = zeitkorrekterAHK / (jahr.Buchwert + zeitkorrekterAHK) * jahr.Anschaffungskosten;
                            break;
                        }
                    }
                    // Subtracts zero when no period matches the disposal's start.
                    akÄnderung -= tAkVeränderung;
                }
            }
            return akÄnderung;
        }

        #region Designer Generierter Code
        protected override void Dispose(bool disposing) {
            // Components are released only on an explicit dispose, not during finalization.
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #endregion
    }
}
