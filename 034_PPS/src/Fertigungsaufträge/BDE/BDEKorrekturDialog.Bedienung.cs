/*
 * Handles the user actions of a dialog for correcting the BDE messages in the history of one
 * production order, and all edits go to a working copy held in kopieDerHistorie. Choosing an order
 * loads that copy and the masks. The four filter comboboxes refill lvMeldungen, and selecting a
 * row sets aktHistory and shows it in the mask. The Leave handlers of the edit fields turn a
 * changed value into a rounded difference. They write it into the entry and into UpdateHistory,
 * adjust the totals of the matching CachedFAP, then refresh the list and mask and mark the
 * position modified. The buttons delete, add, compare, auto-correct and reconcile target and
 * actual values, and closing with OK saves through FaHistorySpeichern. The flags isLoading and
 * skipEventHandlers make the handlers return early while the dialog fills its controls.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using AssemblyResources = PPS.Properties.Resources;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Interfaces;
using PPS.Fertigungsaufträge.Enum;

namespace PPS.Fertigungsaufträge.BDE
{
    public partial class BDEKorrekturDialog : ZephirDialog
	{
        #region Behandlung von Tastatureingaben

        /// <summary>
		/// Tastaturkürzel werden auf die Schaltflächen des Dialogs gemappt
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, System.Windows.Forms.Keys keyData) 
		{
            // Each branch compares keyData with the key configured for one action. Returning true
            // marks the key as handled so it is not passed on to the focused control. The button
            // shortcuts consume their key even when the button is disabled, and then nothing
            // happens.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.OK))
            {
                // DialogResult is set to OK before Close so that OnClosing takes the saving path
                // rather than the discard prompt.
                this.DialogResult = DialogResult.OK;
                this.Close();
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.CANCEL))
            {
                // The cancel key closes without setting DialogResult, so OnClosing acts on
                // whatever result the dialog holds at that moment.
                this.Close();
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.NEW))
            {
                // PerformClick runs buNeu_Click, which checks Enabled again and also needs
                // aktCachedFap.
                if (buNeu.Enabled)
                {
                    this.buNeu.PerformClick();
                }

                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.DELETE))
            {
                // Delete acts only while the message list has focus. In any other case it reaches
                // base.ProcessCmdKey, so a text field can still use the key normally.
                if (buLöschen.Enabled && lvMeldungen.Focused)
                {
                    this.buLöschen.PerformClick();
                    return true;
                }
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.SHOW_COMPARISON))
            {
                if (buVergleich.Enabled)
                {
                    this.buVergleich.PerformClick();
                }

                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.CORRECT))
            {
                if (buKorrektur.Enabled)
                {
                    this.buKorrektur.PerformClick();
                }

                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.MARK_AS_COMPLETED))
            {
                if (buSollIst.Enabled)
                {
                    this.buSollIst.PerformClick();
                }

                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.ACTIVATE))
            {
                // The activate key toggles focus. From the list it goes to the first unprotected
                // edit field in this fixed order, falling back to cobArbeitsgang, and from
                // anywhere else it returns to the list. This branch does not return true, so the
                // key also reaches base.ProcessCmdKey.
                if (lvMeldungen.Focused)
                {
                    if (!ucAktAusbring.Protected)
                    {
                        ucAktAusbring.Focus();
                    }
                    else if (!ucAktAusschuss.Protected)
                    {
                        ucAktAusschuss.Focus();
                    }
                    else if (!ucAktNacharbeit.Protected)
                    {
                        ucAktNacharbeit.Focus();
                    }
                    else if (!ucAktRüst.Protected)
                    {
                        ucAktRüst.Focus();
                    }
                    else if (!ucAktArbeiter.Protected)
                    {
                        ucAktArbeiter.Focus();
                    }
                    else if (!ucAktMaschine.Protected)
                    {
                        ucAktMaschine.Focus();
                    }
                    else if (!ucIstmenge.Protected)
                    {
                        ucIstmenge.Focus();
                    }
                    else if (!ucMehrmenge.Protected)
                    {
                        ucMehrmenge.Focus();
                    }
                    else
                    {
                        cobArbeitsgang.Focus();
                    }
                }
                else
                {
                    lvMeldungen.Focus();
                }
            }

			// Unmatched keys reach here, and so do the unconsumed delete and activate cases.
			return base.ProcessCmdKey(ref msg, keyData);
		}

        #endregion

        /// <summary>
        /// With OK, the history is saved unless bdeKorrekturIsDone says a correction run has
        /// already finished. With Cancel, the user is asked whether a modified working copy should
        /// be kept.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // Wenn ein BDE-Vorgang abgewickelt wird, darf das Fenster nicht ohne Meldung geschlossen
                // werden (möglicherweise GPF)!
                if (bdeKorrekturIsDone)
                {
                    // The flag is reset so that a later close of the same form goes through the
                    // save step again.
                    bdeKorrekturIsDone = false;
                    base.OnClosing(e);
                    return;
                }

                // Letzte BDE-Korrektur speichern
                bool b = FaHistorySpeichern();
                // A failed save only turns the result into Cancel. e.Cancel is not set, so the
                // dialog still closes, and the caller sees Cancel.
                if (!b)
                    this.DialogResult = DialogResult.Cancel;
            }
            else if (DialogResult == DialogResult.Cancel)
            {
                // Without a working copy, or with an unmodified one, Cancel closes without asking.
                if (kopieDerHistorie != null && kopieDerHistorie.IsModified)
                {
                    DialogResult res = MessageBox.Show(this, Sprachtools.Translate("Sollen die Änderungen gespeichert werden?"),
                        Sprachtools.Translate("Auftrag {0} schließen", kopieDerHistorie.Fertigungsauftrag.VolleNummer),
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    // If the user answers Yes but the save fails, the result stays Cancel and the
                    // dialog closes. Answering No closes and discards the working copy.
                    if (res == DialogResult.Yes && FaHistorySpeichern())
                    { // Die Änderung(en) sollen gespeichert werden UND das Speichern hat erfolgreich geklappt.
                        DialogResult = DialogResult.OK;
                    }
                    else if (res == DialogResult.Cancel)
                    { // Der Benutzer möchte doch nicht, dass das Fenster geschlossen wird.
                        // Setting e.Cancel keeps the dialog open. The return skips base.OnClosing,
                        // so the Closing event is not raised for this attempt.
                        e.Cancel = true;
                        return;
                    }
                }
            }

            base.OnClosing(e);
        }
        #region Schließen des Dialogs
        /// <summary>
        /// Close runs OnClosing, which does the actual saving for the OK result.
        /// </summary>
        private void OkButton_Click(object sender, System.EventArgs e)
        {
        DialogResult = DialogResult.OK;
        Close();
        }

        private void AbbrechenButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion

        /// <summary>
        /// In diesem Dialog wird die Fertigungsauftragshistorie bearbeitet.
        /// Dabei wird für das Fenster der Bearbeitungsmodus aktiviert.
        /// Wenn der Bearbeitungsmodus beendet werden muss, wird dies hier gemacht.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            // leaveEditMode decides whether this dialog ends the order's edit mode. LeaveEditmode
            // is called only while the order is still in edit mode.
            if (auftrag != null && auftrag.Editiermodus && leaveEditMode)
                auftrag.LeaveEditmode();

            base.OnClosed(e);
        }

        /// <summary>
        /// This runs when another production order is chosen. It offers to save the pending changes
        /// of the old order, releases the old order's edit mode and loads the new order into the
        /// masks.
        /// </summary>
        private void ucAuftrag_AuswahlGeändert(object sender, System.EventArgs e)
        {
            // isLoading also blocks re-entry. Any selection event raised by the assignments to
            // ucAuftrag or the comboboxes below returns here at once.
            if (isLoading || !faAuswahlMöglich)
                return;

            isLoading = true;

            if (kopieDerHistorie != null && kopieDerHistorie.IsModified)
            {
                DialogResult res = MessageBox.Show(this, Sprachtools.Translate("Sollen die Änderungen gespeichert werden?"),
                    Sprachtools.Translate("Auftrag {0} schließen", kopieDerHistorie.Fertigungsauftrag.VolleNummer),
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                // On Cancel the control is set back to the previous order and nothing is reloaded,
                // so the modified working copy stays in place.
                if (res == DialogResult.Cancel)
                {
                    ucAuftrag.Fertigungsauftrag = auftrag;
                    isLoading = false;
                    return;
                }
                else if (res == DialogResult.Yes && auftrag != null)
                {
                    // The return value of the save is not checked here, so the switch to the new
                    // order goes on either way.
                    FaHistorySpeichern();
                }
            }

            // The old order leaves edit mode only when a different order object was selected.
            // Choosing the same reference keeps its edit mode.
            if (auftrag != null && auftrag.Editiermodus && leaveEditMode && !object.ReferenceEquals(auftrag, ucAuftrag.Fertigungsauftrag))
                auftrag.LeaveEditmode();

            auftrag = ucAuftrag.Fertigungsauftrag;

            // An order whose status fails StatusGültig is cleared in both the field and the
            // control. The loading steps below then run with a null order.
            if (!StatusGültig())
            {
                auftrag = null;
                ucAuftrag.Fertigungsauftrag = null;
            }

            // The history is loaded first, then the masks, then the current entry is written into
            // the mask.
            FaHistoryLaden();

            MaskenLaden(true);

            FahEintragInMaske();

            // isLoading is set again around resetting the four filters to their first entry, so
            // their SelectedIndexChanged handlers do not refill the list four times. Clearing it
            // afterwards ends the guard set at the start of this handler.
            isLoading = true;
            cobArbeitsgang.SelectedIndex = 0;
            cobBearbeiter.SelectedIndex = 0;
            cobMaschine.SelectedIndex = 0;
            cobArt.SelectedIndex = 0;
            isLoading = false;

            // The label is visible only for an order in Eingesteuert status.
            laEingesteuert.Visible = auftrag != null && auftrag.Status == FertigungsauftragStatus.Eingesteuert;
        }

        /// <summary>
        /// Runs HistoryAutoKorrektur on the position of the selected entry, or on the position
        /// chosen in cobArbeitsgang when no entry is selected. Index 0 there means no position.
        /// </summary>
        private void buKorrektur_Click(object sender, System.EventArgs e)
        {
            if (kopieDerHistorie != null)
            {
                CachedFAP cFap = null;
                // The entry is kept by reference so that it can be found again among the rebuilt
                // rows.
                FertigungsauftragHistory fatHA = null;    // der selektierte Eintrag muss nach der Korrektur wieder selektiert werden

                if (aktHistory != null)
                {
                    cFap = kopieDerHistorie.GetLwFap(aktHistory.FapID);
                    fatHA = aktHistory;
                }
                else if (cobArbeitsgang.SelectedIndex > 0)
                    cFap = kopieDerHistorie.GetLwFap(((FertigungsauftragPosition)cobArbeitsgang.SelectedItem).ID);

                if (cFap != null)
                {
                    cFap.HistoryAutoKorrektur();
                    ListViewFüllen();

                    if (fatHA != null)
                    {
                        // The rows are compared by their Tag reference. If the corrected history
                        // no longer contains that entry object, nothing is selected.
                        for (int idx = 0; idx < lvMeldungen.Items.Count; idx++)
                        {
                            if (lvMeldungen.Items[idx].Tag == fatHA)
                            {
                                lvMeldungen.Items[idx].Selected = true;
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Virtual entries are never deleted. Each check below refuses a deletion that would make a
        /// total of the cached position negative, shows a warning and leaves the history unchanged.
        /// </summary>
        private void buLöschen_Click(object sender, System.EventArgs e)
        {
            if (buLöschen.Enabled && kopieDerHistorie != null && aktHistory != null && !aktHistory.IstVirtuell)
            {
                CachedFAP cFap = kopieDerHistorie.GetLwFap(aktHistory.FapID);

                // Because && binds tighter than ||, this reads as two separate cases. Example: a
                // returned entry of 5 with IstUndMehrMenge 3 gives 3 - 5 = -2 and is refused. For
                // external manufacturing, Mehrarbeit is checked instead.
                if (aktHistory.Status == ArbeitsgangStatus.Zurückgemeldet && new WertEinheit(cFap.IstUndMehrMenge - aktHistory.Wert).Wert < decimal.Zero && !cFap.IstFremdfertigung
                   || aktHistory.Status == ArbeitsgangStatus.Zurückgemeldet && new WertEinheit(cFap.Mehrarbeit - aktHistory.Wert).Wert < decimal.Zero && cFap.IstFremdfertigung)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Die BDE-Meldung kann nicht gelöscht werden, da die Gutmenge sonst negativ würde."), Sprachtools.S_Hinweis,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }

                if (aktHistory.Status == ArbeitsgangStatus.Ausschuss && cFap.Ausschuss < aktHistory.Wert)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Die BDE-Meldung kann nicht gelöscht werden, weil der Gesamt-Ausschuss nicht negativ sein darf."), Sprachtools.S_Hinweis,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }

                if (aktHistory.Status == ArbeitsgangStatus.Nacharbeit && cFap.Nacharbeit < aktHistory.Wert)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Die BDE-Meldung kann nicht gelöscht werden, weil die Summe der nachbearbeiteten Produktionsgüter nicht negativ sein darf."), Sprachtools.S_Hinweis,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }

                // A personnel time entry is compared with IstZeit, and a machine entry with
                // IstZeitMaschine.
                if (aktHistory.Status == ArbeitsgangStatus.Zeiterfassung
                    && ((cFap.IstZeit < aktHistory.Wert && aktHistory.IstPersonaleintrag) || (cFap.IstZeitMaschine < aktHistory.Wert && aktHistory.IstMaschineneintrag)))
                {
                    MessageBox.Show(this, Sprachtools.Translate("Die BDE-Meldung kann nicht gelöscht werden, weil die Gesamt-Arbeitszeit nicht negativ sein darf."), Sprachtools.S_Hinweis,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }

                if (aktHistory.Status == ArbeitsgangStatus.Rüstzeit && cFap.RüstzeitIst < aktHistory.Wert)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Die BDE-Meldung kann nicht gelöscht werden, weil die Gesamt-Rüstzeit nicht negativ sein darf."), Sprachtools.S_Hinweis,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }

                // The selected row index is read before the entry is removed, because afterwards
                // it is lost. With no selection, -1 is passed on and no row is removed directly.
                int idx = -1;
                if (lvMeldungen.SelectedIndices.Count > 0)
                   idx = lvMeldungen.SelectedIndices[0];

                cFap.HistoryEintragLöschen(aktHistory);

                if (idx > -1)
                    lvMeldungen.Items.RemoveAt(idx);
                
                ListViewUndKomboboxAktualisieren(idx);
                cFap.SetModified();

                // Once the list is empty there is no row to take the position from, so
                // aktCachedFap falls back to the position chosen in cobArbeitsgang.
                if (lvMeldungen.Items.Count == 0)
                {
                    if (cobArbeitsgang.SelectedIndex > 0)
                        aktCachedFap = kopieDerHistorie.GetLwFap(((FertigungsauftragPosition)cobArbeitsgang.SelectedItem).ID);
                    else
                        aktCachedFap = null;
                }

                // Deleting a message can make reconciliation possible again, but only for
                // positions without external manufacturing.
                if (buSollIst.Enabled == false && aktCachedFap != null && !aktCachedFap.IstFremdfertigung)
                    buSollIst.Enabled = true;
            }
        }

        private void buVergleich_Click(object sender, System.EventArgs e)
        {
            // The comparison dialog opens modally with this dialog's owner as its owner, and it
            // receives the position and nks_int.
            if (!buVergleich.Protected && aktCachedFap != null)
            {
                using (BDEKorrekturArbeitsgangDialog dlg = new BDEKorrekturArbeitsgangDialog(aktCachedFap, nks_int))
                    dlg.ShowDialog(base.Owner);
            }
        }

        /// <summary>
        /// Records a new message for the current position. External manufacturing uses FLBDEDialog,
        /// and other positions use BDEDialog together with the order.
        /// </summary>
        private void buNeu_Click(object sender, System.EventArgs e)
        {
            if (buNeu.Enabled && aktCachedFap != null)
            {
                if (aktCachedFap.IstFremdfertigung)
                {
                    using (ZephirDialog dlg = new FLBDEDialog(aktCachedFap))
                        dlg.ShowDialog(base.Owner);
                }
                else
                {
                    using (ZephirDialog dlg = new BDEDialog(aktCachedFap, null, auftrag))
                        dlg.ShowDialog(base.Owner);
                }

                // Items.Count - 1 is read before the refresh, so it is the index of the last row
                // as it was before. With an empty list this is -1.
                ListViewUndKomboboxAktualisieren(lvMeldungen.Items.Count - 1);
            }
        }

        private void buSollIst_Click(object sender, System.EventArgs e)
        {
            if (!buSollIst.Enabled || aktCachedFap == null)
                return;

            // Despite its name, the flag becomes true as soon as any entry is not marked as
            // deleted.
            bool bAlleHistoryEinträgeLöschen = false;

            foreach (FertigungsauftragHistory hA in aktCachedFap.History)
            {
                if (!hA.MarkedAsDeleted)
                {
                    bAlleHistoryEinträgeLöschen = true;
                    break;
                }
            }

            // When every entry is marked as deleted, or there are none, reconciliation runs
            // without overwriting and without asking.
            if (!bAlleHistoryEinträgeLöschen)
            {
                aktCachedFap.BDEIstSollAbgleich(false);
                ListViewUndKomboboxAktualisieren(0);
                return;
            }

            // If more good quantity is reported than planned, the only choice offered is a full
            // overwrite. Answering No does nothing.
            if (aktCachedFap.IstUndMehrMenge > aktCachedFap.SollMenge)
            {
                if (MessageBox.Show(this, Sprachtools.Translate("Die gemeldete Gutmenge des Arbeitsgangs überschreitet die Sollmenge.\r\nSoll ein Soll-Ist-Abgleich mit Überschreiben der bestehenden Werte durchgeführt werden?"),
                    Sprachtools.Translate("Arbeitsgang {0} fertigstellen ", aktCachedFap.Bezeichnung), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    aktCachedFap.BDEIstSollAbgleich(true);
                    ListViewUndKomboboxAktualisieren(0);
                    return;
                }
            }
            else
            {
                DialogResult res = MessageBox.Show(this, Sprachtools.Translate("Möchten Sie für den Arbeitsgang einen kompletten Soll-Ist-Abgleich durchführen (bestehende BDE-Meldungen werden überschrieben)?\r\nWählen Sie 'Nein', um die Planwerte der Ressourcen nur für die Differenz Soll - Ist zu verwenden."),
                    Sprachtools.Translate("Arbeitsgang {0} fertigstellen ", aktCachedFap.Bezeichnung), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                // Yes runs a full overwrite and No applies the planned resource values only to the
                // target minus actual difference. Cancel leaves everything as it is, and each
                // completed run refreshes the list with index 0.
                if (res != DialogResult.Cancel)
                {
                    aktCachedFap.BDEIstSollAbgleich(res == DialogResult.Yes);
                    ListViewUndKomboboxAktualisieren(0);
                }
            }
        }

        #region Combobox-Events
        /// <summary>
        /// Every filter change rebuilds the list unless the dialog is still loading.
        /// </summary>
        private void cobArt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!isLoading)
            {
                ListViewFüllen();
            }
        }

        private void cobMaschine_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!isLoading)
            {
                ListViewFüllen();
            }
        }

        private void cobBearbeiter_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!isLoading)
            {
                ListViewFüllen();
            }
        }

        /// <summary>
        /// The list is refilled before aktCachedFap is set from the newly chosen position. New
        /// messages need a position, and reconciliation additionally excludes external
        /// manufacturing.
        /// </summary>
        private void cobArbeitsgang_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (isLoading)
                return;

            ListViewFüllen();

            // The cast is made only when an operation, not the first entry, is chosen.
            if (cobArbeitsgang.SelectedIndex > 0)
                aktCachedFap = kopieDerHistorie.GetLwFap(((FertigungsauftragPosition)cobArbeitsgang.SelectedItem).ID);
            else
                aktCachedFap = null;

            buNeu.Enabled = (aktCachedFap != null);
            buSollIst.Enabled = (aktCachedFap != null && !aktCachedFap.IstFremdfertigung);
        }
        #endregion

        /// <summary>
        /// Each row's Tag holds its history entry. Rows without one leave aktHistory null. When the
        /// selection becomes empty, aktHistory keeps its last value and the mask is not refreshed.
        /// </summary>
        private void lvMeldungen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvMeldungen.SelectedItems.Count > 0)
            {
                aktHistory = (FertigungsauftragHistory)lvMeldungen.SelectedItems[0].Tag;
                FahEintragInMaske();

                if (aktHistory != null)
                {
                    // A selected real entry enables buNeu no matter which filter is set, while
                    // virtual entries cannot be deleted.
                    buLöschen.Enabled = !aktHistory.IstVirtuell;
                    buNeu.Enabled = true;
                }
                else
                {
                    buLöschen.Enabled = false;
                    buNeu.Enabled = (cobArbeitsgang.SelectedIndex > 0);
                }
            }
            else
            {
                buLöschen.Enabled = false;
                buNeu.Enabled = (cobArbeitsgang.SelectedIndex > 0);
            }
        }

        /// <summary>
        /// This and the following Leave handlers share one pattern. They return while loading, for
        /// an entry of another status or for an unchanged value. They then take the rounded
        /// difference between the new and old value, with old 10 and new 12.5 giving 2.5, and hand
        /// it to UpdateHistory.
        /// </summary>
        private void ucAktRüst_Leave(object sender, System.EventArgs e)
        {
            if (isLoading || skipEventHandlers)
                return;

            if (aktHistory == null || aktHistory.Status != ArbeitsgangStatus.Rüstzeit || aktHistory.Wert == ucAktRüst.WertEinheit)
                return;

            WertEinheit aktDiff = ucAktRüst.WertEinheit - aktHistory.Wert;
            aktDiff.Wert = runde(aktDiff.Wert);

            // The entry gets the field value itself, while UpdateHistory receives the rounded
            // difference.
            aktHistory.Wert = ucAktRüst.WertEinheit;
            kopieDerHistorie.UpdateHistory(aktHistory, aktDiff);

            // Unlike the scrap, rework, output and machine handlers, this one changes no total of
            // the cached position itself.
            CachedFAP cfap = kopieDerHistorie.GetLwFap(aktHistory.FapID);

            EinzulagerndeMengenAnzeigen();

            WertInListViewAktualisieren();
            FahEintragInMaske();
            cfap.SetModified();
        }

        private void ucAktAusschuss_Leave(object sender, System.EventArgs e)
        {
            if (isLoading || skipEventHandlers)
                return;

            if (aktHistory == null || aktHistory.Status != ArbeitsgangStatus.Ausschuss || aktHistory.Wert == ucAktAusschuss.WertEinheit)
            {
                // Leaving the field by clicking OK with nothing to apply starts the saving close
                // path directly through OnClosing(null), unless a correction run has already
                // finished.
                if (OkButton.Focused && !bdeKorrekturIsDone)
                {
                    base.DialogResult = DialogResult.OK;
                    OnClosing(null);
                }
                return;
            }

            WertEinheit aktDiff = ucAktAusschuss.WertEinheit - aktHistory.Wert;
            aktDiff.Wert = runde(aktDiff.Wert);

            // The scrap may grow only by as much as the good quantity shown. Example: good
            // quantity 4 and an increase of 6 is refused, and the field is reset.
            if (aktDiff > ucIstGutmenge.WertEinheit)
            {
                MessageBox.Show(this, Sprachtools.Translate("Der Wert ist zu hoch. Der Ausschuss darf maximal {0} betragen,\r\nwenn nicht mehr Gesamtpositionen gemeldet werden.", new WertEinheit(ucIstGutmenge.WertEinheit).ToString(nks)),
                                Sprachtools.Translate("Ausschuss melden"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                ucAktAusschuss.WertEinheit = aktHistory.Wert;
                return;
            }

            // Example: total scrap 3, entry 5 lowered to 1 gives a difference of -4 and a total of
            // -1, which is refused. The minimum shown is 5 - 3 = 2.
            if (new WertEinheit(ucIstAusschuss.WertEinheit + aktDiff).Wert < decimal.Zero)
            {
                MessageBox.Show(this, Sprachtools.Translate("Der Gesamt-Ausschuss darf nicht negativ werden. Minimaler Wert: {0}", new WertEinheit(aktHistory.Wert - ucIstAusschuss.WertEinheit).ToString(nks)),
                               Sprachtools.Translate("Ausschuss melden"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                ucAktAusschuss.WertEinheit = aktHistory.Wert;
                return;
            }

            aktHistory.Wert = ucAktAusschuss.WertEinheit;
            kopieDerHistorie.UpdateHistory(aktHistory, aktDiff);
            CachedFAP cfap = kopieDerHistorie.GetLwFap(aktHistory.FapID);

            // Scrap moves quantity out of the good quantity. The scrap totals rise by the
            // difference while the good totals and the shown good quantity fall by it, and for
            // external manufacturing IstMenge falls too.
            cfap.Ausschuss += aktDiff;
            cfap.AusschussLtHistorie += aktDiff;

            if (cfap.IstFremdfertigung)
                cfap.IstMenge -= aktDiff;

            cfap.IstUndMehrMenge -= aktDiff;
            cfap.IstUndMehrMengeLtHistorie -= aktDiff;

            ucIstGutmenge.WertEinheit -= aktDiff;

            // The reason-combobox handler is detached while the mask is refreshed, so refilling
            // that combobox does not run it, and it is attached again afterwards.
            cbAusschussgrund.SelectedIndexChanged -= new EventHandler(cbAusschussgrund_SelectedIndexChanged);
            EinzulagerndeMengenAnzeigen();

            WertInListViewAktualisieren();
            FahEintragInMaske();
            cfap.SetModified();
            cbAusschussgrund.SelectedIndexChanged += new EventHandler(cbAusschussgrund_SelectedIndexChanged);

            // After a scrap correction the four total fields are locked against editing.
            ucAusschuss.Protected = true;
            ucIstmenge.Protected = true;
            ucMehrmenge.Protected = true;
            ucNacharbeit.Protected = true;
            
            // When focus left the field for the OK button, the change is applied first and then
            // the saving close path runs.
            if (OkButton.Focused)
            {
                base.DialogResult = DialogResult.OK;
                OnClosing(null);
            }
        }

        /// <summary>
        /// Rework corrections only check that the rework total stays non-negative, and then raise
        /// both rework totals by the difference.
        /// </summary>
        private void ucAktNacharbeit_Leave(object sender, System.EventArgs e)
        {
            if (isLoading || skipEventHandlers)
                return;

            if (aktHistory == null || aktHistory.Status != ArbeitsgangStatus.Nacharbeit || aktHistory.Wert == ucAktNacharbeit.WertEinheit)
                return;

            WertEinheit aktDiff = ucAktNacharbeit.WertEinheit - aktHistory.Wert;
            aktDiff.Wert = runde(aktDiff.Wert);

            // Example: rework total 2, entry 3 lowered to 0 gives a difference of -3 and a total
            // of -1, which is refused. The minimum shown is 3 - 2 = 1.
            if (new WertEinheit(ucIstNacharbeit.WertEinheit + aktDiff).Wert < decimal.Zero)
            {
                MessageBox.Show(this, Sprachtools.Translate("Der Wert ist zu niedrig. Minimale Menge: {0}\r\n", new WertEinheit(aktHistory.Wert - ucIstNacharbeit.WertEinheit).ToString(nks)),
                                Sprachtools.Translate("Nacharbeit melden"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                ucAktNacharbeit.WertEinheit = aktHistory.Wert;
                return;
            }

            aktHistory.Wert = ucAktNacharbeit.WertEinheit;
            kopieDerHistorie.UpdateHistory(aktHistory, aktDiff);
            CachedFAP cfap = kopieDerHistorie.GetLwFap(aktHistory.FapID);

            cfap.Nacharbeit += aktDiff;
            cfap.NacharbeitLtHistorie += aktDiff;

            EinzulagerndeMengenAnzeigen();
            
            WertInListViewAktualisieren();
            FahEintragInMaske();
            cfap.SetModified();
        }

        private void ucAktAusbring_Leave(object sender, System.EventArgs e)
        {
            if (isLoading || skipEventHandlers)
                return;

            // Only returned-quantity entries are handled. The difference changes the good quantity
            // totals, and for external manufacturing also Mehrarbeit.
            if (aktHistory == null || aktHistory.Status != ArbeitsgangStatus.Zurückgemeldet || aktHistory.Wert == ucAktAusbring.WertEinheit)
                return;

            // minimale Korrektur des Wertes
            WertEinheit aktDiff = ucAktAusbring.WertEinheit - aktHistory.Wert;
            aktDiff.Wert = runde(aktDiff.Wert);

            // Prüfung vor negativen Mengen
            if ((ucIstGutmenge.WertEinheit + aktDiff).Wert < decimal.Zero)
            {
                MessageBox.Show(this, Sprachtools.Translate("Der Wert ist zu niedrig. Es müssen minimal {0} gemeldet werden,\r\nwenn der Ausschuss nicht reduziert wird.", new WertEinheit(aktHistory.Wert - ucIstGutmenge.WertEinheit).ToString(nks)),
                                Sprachtools.Translate("Gesamtpositionen melden"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                ucAktAusbring.WertEinheit = aktHistory.Wert;
                return;
            }

            aktHistory.Wert = ucAktAusbring.WertEinheit;

            // im Falle einer Mengenerhöhung werden u.U. virtuelle Zeiten (Rüst-, Masch-Zeit) angelegt
            ArrayList newHistory = kopieDerHistorie.UpdateHistory(aktHistory, aktDiff);

            // UpdateHistory may return entries it created for the change, and they are appended to
            // the list so that it matches the working copy.
            if (newHistory != null)
            {
                foreach (FertigungsauftragHistory fath in newHistory)
                {
                    AddListViewItem(fath);
                }
            }

            CachedFAP cfap = kopieDerHistorie.GetLwFap(aktHistory.FapID);

            if (cfap.IstFremdfertigung)
                cfap.Mehrarbeit += aktDiff;

            cfap.IstUndMehrMenge += aktDiff;
            cfap.IstUndMehrMengeLtHistorie += aktDiff;

            EinzulagerndeMengenAnzeigen();

            WertInListViewAktualisieren();
            FahEintragInMaske();
            cfap.SetModified();
        }

			
        private void ucAktMaschine_Leave(object sender, System.EventArgs e)
        {
            if (isLoading || skipEventHandlers)
                return;

            // Only machine time entries are handled here, and personnel time entries are skipped
            // by this check.
            if (aktHistory == null || aktHistory.Status != ArbeitsgangStatus.Zeiterfassung || !aktHistory.IstMaschineneintrag || aktHistory.Wert == ucAktMaschine.WertEinheit)
                return;

            // minimale Korrektur des Wertes
            WertEinheit aktDiff = ucAktMaschine.WertEinheit - aktHistory.Wert;
            aktDiff.Wert = runde(aktDiff.Wert);

            aktHistory.Wert = ucAktMaschine.WertEinheit;
            kopieDerHistorie.UpdateHistory(aktHistory, aktDiff);

            CachedFAP cfap = kopieDerHistorie.GetLwFap(aktHistory.FapID);

            // Machine entries are added to IstZeitMaschine, which the delete check compares
            // machine entries with.
            cfap.IstZeitMaschine += aktDiff;

            EinzulagerndeMengenAnzeigen();
            
            WertInListViewAktualisieren();
            FahEintragInMaske();
            cfap.SetModified();
        }
    }
}
