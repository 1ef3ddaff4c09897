/*
 * Handles user edits to a document's default values (cost centres, cost carriers, default storage,
 * print display) and offers to carry them over to the document's positions. Each ContentChanged
 * handler only raises a pending-change flag, ignoring changes made while loading and changes not
 * made by the user, and only when there are positions to update. The matching Validating handler
 * reads that flag when focus leaves the control, asks the user and rewrites the positions, then
 * clears the flag. For the print settings, the Enter handler must run first, because it records
 * the flags the later comparison starts from.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Tools;
using FiBuModul;
using Logistik;
using WindowsControlLibrary.Benutzerverwaltung;
using FormularModul;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using FiBuModul.Kostenstelle;
using FiBuModul.Steuerschlüssel;
using WindowsControlLibrary.Base;

namespace WaWi.Belege.BaseGUI {
    public partial class BelegEditFormularBase : ZephirBaseForm2, IBelegFormular {
        #region UI-Events
        /// <summary>
        /// Pairs cost centre picker 3 with tax key picker 3 and hands over e, so the shared method
        /// can cancel the validation.
        /// </summary>
        private void ucDefaultKostenstelle3_Validating(object sender, CancelEventArgs e) {
			KostenstelleÄndernFürSS(ucSteuerSchlüssel3.Steuerschlüssel, ucDefaultKostenstelle3.Kostenstelle, e);
        }

        /// <summary>
        /// Counts only user edits: not while loading, only while the picker itself holds focus, and
        /// only when article positions exist that could be affected.
        /// </summary>
        private void ucDefaultKostenträger_ContentChanged(object sender, EventArgs e) {
            if (isLoading == false
                && ((Control)sender).ContainsFocus == true && beleg.ArtikelPositionen.Count > 0) {
                kostenträgerChanged = true;
            }
        }

        /// <summary>
        /// Cost carrier picker 1 goes with tax key picker 1, picker 2 with key 2 and picker 3 with
        /// key 3, all through the same shared method.
        /// </summary>
        private void ucDefaultKostenträger_Validating(object sender, CancelEventArgs e) {
            KostenträgerÄndernFürSS(ucSteuerSchlüssel1.Steuerschlüssel, ucDefaultKostenträger.Kostenstelle, e);
        }

        private void ucDefaultKostenträger2_ContentChanged(object sender, EventArgs e) {
            if (isLoading == false
                && ((Control)sender).ContainsFocus == true && beleg.ArtikelPositionen.Count > 0) {
                kostenträgerChanged = true;
            }
        }

        private void ucDefaultKostenträger2_Validating(object sender, CancelEventArgs e) {
            KostenträgerÄndernFürSS(ucSteuerSchlüssel2.Steuerschlüssel, ucDefaultKostenträger2.Kostenstelle, e);
        }

        private void ucDefaultKostenträger3_ContentChanged(object sender, EventArgs e) {
            if (isLoading == false
                && ((Control)sender).ContainsFocus == true && beleg.ArtikelPositionen.Count > 0) {
                kostenträgerChanged = true;
            }
        }

        private void ucDefaultKostenträger3_Validating(object sender, CancelEventArgs e) {
            KostenträgerÄndernFürSS(ucSteuerSchlüssel3.Steuerschlüssel, ucDefaultKostenträger3.Kostenstelle, e);
        }

        /// <summary>
        /// Unlike the cost pickers, this uses the picker's own VonUserGeändert flag instead of
        /// focus to tell a user change from a programmatic one.
        /// </summary>
        private void ucDefaultLager_ContentChanged(object sender, EventArgs e) {
            if (isLoading == false && beleg.ArtikelPositionen.Count > 0
                && ((BasePicker)sender).VonUserGeändert == true) {
                lagerGeändert = true;
            }
        }

        private void ucDefaultLager_Validating(object sender, CancelEventArgs e) {
            // Only a pending user change, existing article positions and a selected storage place
            // lead to the question below.
            if (!lagerGeändert) {
                return;
            }

            if (beleg.ArtikelPositionen.Count == 0) {
                return;
            }

            if (ucDefaultLager.Lagerplatz == null) {
                return;
            }

            DialogResult dr = MessageBox.Show(this, Sprachtools.Translate("Das Standardlager für diesen Beleg wurde geändert.\nSollen alle noch nicht überführten Positionen auf dieses Lager umgeschrieben werden?"),
                                              Sprachtools.S_Achtung, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            // Yes and No both clear the flag. Cancel keeps it and sets e.Cancel, so focus stays on
            // the picker and the question comes again at the next validation.
            switch (dr) {
                case DialogResult.Yes:
                    lagerGeändert = false;
                    // Without a selected storage area, null is handed over instead of the shown
                    // storage place. The returned count is reported to the user.
                    LagerPlatz lp = ucDefaultLager.LagerBereich == null ? null : ucDefaultLager.Lagerplatz;
                    int anz = Lagerplanung.Lager_austauschen(beleg, lp);
                    MessageBox.Show(this, Sprachtools.Translate("Es wurde das Lager für {0} Position(en) getauscht", anz), Sprachtools.Translate("Lagertausch"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                    lvPositionen.RefreshItems();
                    break;
                case DialogResult.No:
                    lagerGeändert = false;
                    break;
                case DialogResult.Cancel:
                    e.Cancel = true;
                    break;
            }
        }

        private void ucDruckEinstellungen_ContentChanged(object sender, EventArgs e) {
            if (isLoading == false
                && ((Control)sender).ContainsFocus == true) {
                drucksteuerzeichenGeändert = true;
            }
        }

        /// <summary>
        /// Snapshot of the flags when the control is entered. It is the baseline that Validating
        /// compares the edited flags against.
        /// </summary>
        private void ucDruckEinstellungen_Enter(object sender, EventArgs e) {
            ucDruckEinstellungen.GetDruckeinstellungen(out var flags, out var flagsVorbeleg);
            oldFlags = (int)flags;
            oldFlagsVorbeleg = (int)flagsVorbeleg;
        }

        private void ucDruckEinstellungen_Validating(object sender, CancelEventArgs e) {
            if (!drucksteuerzeichenGeändert) {
                return;
            }

            // Without positions there is nothing to rewrite, so the change is dropped silently.
            if (beleg.Positionen.Count == 0) {
                drucksteuerzeichenGeändert = false;
                return;
            }


            DialogResult dr = MessageBox.Show(this, Sprachtools.Translate("Die Druckdarstellung wurde geändert. Sollen alle Positionen auf diese Druckdarstellung umgeschrieben werden?"),
                                              Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            ucDruckEinstellungen.GetDruckeinstellungen(out var flags, out var flagsVorbeleg);

            if (dr == DialogResult.Yes) {
                drucksteuerzeichenGeändert = false;

                // es darf nur das gesetzt bzw gelöscht werden, was auch verändert wurde.
                setFlagsMaske = (int)flags & ~oldFlags;
                // Example: old 0110 and new 0011 give set mask 0001 and clear mask 0100. Bits the
                // user left alone are never touched, and the two masks never share a bit.
                clearFlagsMaske = oldFlags & ~(int)flags;

                // This variant differs from setFlagsMaske only when DruckUnterdrücken is newly
                // switched on. If it was already set before, it is not in the set mask, and
                // removing it changes nothing.
                int setFlagsMaskeDruckDarstellung = setFlagsMaske;
                if (((int)flags & (int)ArtikelDruckAnsicht.DruckUnterdrücken) != 0) {
                    setFlagsMaskeDruckDarstellung &= ~(int)ArtikelDruckAnsicht.DruckUnterdrücken;
                }


                foreach (Interfaces.IPosition pos in beleg.Positionen) {
                    // positionsflags löschen
                    pos.ArtikelDruckAnsicht &= (ArtikelDruckAnsicht)~clearFlagsMaske;
                    // When DruckUnterdrücken was newly switched on, only article positions with a
                    // total price of 0 receive it. Priced article positions get the mask without
                    // it. Non-article positions, and every position in all other cases, get the
                    // full set mask.
                    if (setFlagsMaske != setFlagsMaskeDruckDarstellung && pos is IArtikelPosition) {
                        // Druckdarstellungsflags
                        pos.ArtikelDruckAnsicht |= (ArtikelDruckAnsicht)((pos as IArtikelPosition).GesamtPreis == 0
                                                        ? setFlagsMaske
                                                        : setFlagsMaskeDruckDarstellung);
                    }
                    else {
                        pos.ArtikelDruckAnsicht |= (ArtikelDruckAnsicht)setFlagsMaske;
                    }

                    // Each position is saved on its own inside the loop, so positions already
                    // handled stay saved even if a later save fails.
                    pos.Save();
                }
                // The list is redrawn so it shows the rewritten print display of each position.
                lvPositionen.RefreshItems();
            }
            else {
                // On No, the flag is cleared but the positions keep their flags. The baseline
                // stays until the control is entered again.
                drucksteuerzeichenGeändert = false;
            }
        }
        #endregion
    }
}
