/*
 * Handles keyboard shortcuts and input events for the production-order edit form. ProcessCmdKey
 * turns each key into an eKCO_FA_EF case through SelectKeyDruckCase, then runs the matching menu
 * handler or print routine, deletes a sub-order from one of the two sub-order tree lists, moves
 * focus, or closes the form. The date Validating handlers warn about past dates without rejecting
 * them. When a date differs from the current order, they copy the form data into aktAuftrag, mark
 * it modified and refresh the buttons. The component storage handlers pass a position's storage
 * place and serial quantity between lvBGLager and its editors, using isLoading to stop writes
 * caused by the code itself. The filter handlers clear a loaded flag and call the tab-change
 * handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;

using WaWi;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel;
using PPS.Enumerations;

namespace PPS.Fertigungsaufträge
{
    public partial class FertigungsauftragEditForm : ZephirBaseForm2, IFertigungsauftragEditForm
    {

        /// <summary>
        /// Returning true marks the key as handled, so the focused control never receives it. Only
        /// the None case and unknown cases reach base.ProcessCmdKey at the end.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (SelectKeyDruckCase(keyData))
            {
                // The Disponieren key returns true without calling anything, so the key is
                // swallowed and neither the form nor the focused control acts on it.
                case eKCO_FA_EF.FunktionDisponieren:
                    return true;
                case eKCO_FA_EF.FunktionEinsteuern:
                    // Handlers are called with null sender and args, so they must not use either.
                    // miAussteuern_Click checks its own Enabled state, which makes the shortcut
                    // follow a disabled menu.
                    miEinsteuern_Click(null, null);
                    return true;
                case eKCO_FA_EF.FunktionFertigstellen:
                    miFertigstellen_Click(null, null);
                    return true;
                case eKCO_FA_EF.FunktionAussteuern:
                    miAussteuern_Click(null, null);
                    return true;
                case eKCO_FA_EF.DruckMaterial:
                    miMaterialliste_Click(null, null);
                    return true;
                case eKCO_FA_EF.DruckDurchlauf:
                    miProdDLSchein_Click(null, null);
                    return true;
                case eKCO_FA_EF.DruckLohn:
                    miLohnschein_Click(null, null);
                    return true;
                case eKCO_FA_EF.Schnelldruck:
                    Schnelldrucken();
                    return true;

                // Drucken reads isSchnellDruckAltCtrl and miGedrücktesItem to choose the document,
                // so both are set before the call. They are reset afterwards so that later Drucken
                // calls from the menu are not treated as an Alt+Ctrl quick print.
                case eKCO_FA_EF.Schnelldruck_LohnSchein:
                    isSchnellDruckAltCtrl = true;
                    miGedrücktesItem = miLohnschein;
                    Drucken();
                    miGedrücktesItem = null;
                    isSchnellDruckAltCtrl = false;
                    return true;

                case eKCO_FA_EF.Schnelldruck_ProdDLSchein:
                    isSchnellDruckAltCtrl = true;
                    miGedrücktesItem = miProdDLSchein;
                    Drucken();
                    miGedrücktesItem = null;
                    isSchnellDruckAltCtrl = false;
                    return true;

                case eKCO_FA_EF.Schnelldruck_EtikettenDruck:
                    isSchnellDruckAltCtrl = true;
                    miGedrücktesItem = miEtikettenDruck;
                    Drucken();
                    miGedrücktesItem = null;
                    isSchnellDruckAltCtrl = false;
                    return true;

                case eKCO_FA_EF.Schnelldruck_MaterialListe:
                    isSchnellDruckAltCtrl = true;
                    miGedrücktesItem = miMateriallisteKomplett;
                    Drucken();
                    miGedrücktesItem = null;
                    isSchnellDruckAltCtrl = false;
                    return true;

                case eKCO_FA_EF.Funktionen:
                    Funktionen();
                    return true;

                case eKCO_FA_EF.SucheBeginnen:
                    miNeuLaden_Click(null, null);
                    return true;


                // SelectKeyDruckCase returns Löschen_1 only when this list is focused, has a
                // selection, is not protected and PermSet.Delete is set, so SelectedItems[0]
                // exists here.
                case eKCO_FA_EF.Löschen_1:
                  
                    WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem lvi = lvListeUnteraufträge.SelectedItems[0];

                    // An item's Tag holds the order ID as an int. The order currently open in the
                    // form is refused before anything is loaded.
                    if (lvi.Tag != null && (int)lvi.Tag == aktAuftrag.ID)
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Ein Fertigungsauftrag kann nicht gelöscht werden, solange er geöffnet ist."),
                            Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return true;
                    }
                   

                    // InBranch searches the selected item and all its descendants. If the open
                    // order sits anywhere below it, the delete is refused.
                    if (InBranch(lvi))
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Der Fertigungsauftrag kann nicht gelöscht werden, weil er den aktuellen Auftrag als Unterauftrag enthält."),
                            Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return true;
                    }
                   

                    try
                    {
                        // A null Tag makes this unboxing cast throw. The outer catch then shows
                        // that exception as a delete error.
                        int uaid = (int)lvListeUnteraufträge.SelectedItems[0].Tag;
                        if (DatensatzToolkit.IsValidID(uaid))
                        {
                            Fertigungsauftrag ua = new Fertigungsauftrag(uaid);

                            // Edit mode is entered before asking the user. If the user answers No,
                            // or if Delete throws, LeaveEditmode is called. The exception is
                            // rethrown so the outer catch can show its message.
                            ua.QueryEditmode();

                            if (MessageBox.Show(this,
                                Sprachtools.Translate("Soll der Unterauftrag {0} wirklich unwiderruflich gelöscht werden?", ua.VolleNummer),
                                Sprachtools.Translate("Auftrag löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                try
                                {
                                    ua.Delete();
                                }
                                catch
                                {
                                    ua.LeaveEditmode();
                                    throw;
                                }
                            }
                            else
                            {
                                ua.LeaveEditmode();
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        // Any failure returns here, before the list is rebuilt, so the displayed
                        // tree stays unchanged.
                        MessageBox.Show(this, Sprachtools.Translate("Fehler beim Löschen des Fertigungsauftrags. {0}", exc.Message),
                            Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return true;
                    }

                    // This also runs after the user answers No or when the ID is invalid. The
                    // cached sub-order collection of the root order is emptied and the tree view
                    // is rebuilt.
                    rootAuftrag.UnterAufträge.Clear();
                    UpdateUnteraufträgeListView();


                    return true;

                // Same flow as Löschen_1 but for the second sub-order list. SelectKeyDruckCase
                // guarantees this list is focused and has a selection.
                case eKCO_FA_EF.Löschen_2:

                    WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem lvi2 = lvListeUnteraufträge2.SelectedItems[0];

                    if (lvi2.Tag != null && (int)lvi2.Tag == aktAuftrag.ID)
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Ein Fertigungsauftrag kann nicht gelöscht werden, solange er geöffnet ist."),
                            Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return true;
                    }


                    if (InBranch(lvi2))
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Der Fertigungsauftrag kann nicht gelöscht werden, weil er den aktuellen Auftrag als Unterauftrag enthält."),
                            Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return true;
                    }


                    try
                    {
                        int uaid = (int)lvListeUnteraufträge2.SelectedItems[0].Tag;
                        if (DatensatzToolkit.IsValidID(uaid))
                        {
                            Fertigungsauftrag ua = new Fertigungsauftrag(uaid);

                            ua.QueryEditmode();

                            if (MessageBox.Show(this,
                                Sprachtools.Translate("Soll der Unterauftrag {0} wirklich unwiderruflich gelöscht werden?", ua.VolleNummer),
                                Sprachtools.Translate("Auftrag löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                try
                                {
                                    ua.Delete();
                                }
                                catch
                                {
                                    ua.LeaveEditmode();
                                    throw;
                                }
                            }
                            else
                            {
                                ua.LeaveEditmode();
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Fehler beim Löschen des Fertigungsauftrags. {0}", exc.Message),
                            Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return true;
                    }

                    rootAuftrag.UnterAufträge.Clear();
                    UpdateUnteraufträgeListView();


                    return true;

                case eKCO_FA_EF.Escape:
                    // Close triggers FertigungsauftragEditForm_Closing, which sets DialogResult to
                    // OK.
                    Close();
                    return true;

                case eKCO_FA_EF.Listenwechsel:
                    ListenWechsel();
                    return true;

                case eKCO_FA_EF.None:
                default:  /* Base aufrufen */
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Checks run top to bottom and the first match wins. If two actions share a configured
        /// key, the earlier one takes priority. The four Alt+Ctrl+digit combinations are fixed and
        /// not read from ZephirTastenBelegung.
        /// </summary>
        private eKCO_FA_EF SelectKeyDruckCase( Keys KD )
        {
            if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.Disponieren))
            {
                return eKCO_FA_EF.FunktionDisponieren;
            }
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.Einsteuern))
            {
                return eKCO_FA_EF.FunktionEinsteuern;
            }
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.Fertigstellen))
            {
                return eKCO_FA_EF.FunktionFertigstellen;
            }
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.Aussteuern))
            {
                return eKCO_FA_EF.FunktionAussteuern;
            }
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.Materialliste))
            {
                return eKCO_FA_EF.DruckMaterial;
            }
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.Fertigungsliste))
            {
                return eKCO_FA_EF.DruckDurchlauf;
            }
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.Lohnzettel))
            {
                return eKCO_FA_EF.DruckLohn;
            }
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.Ausdrucken))
            {
                return eKCO_FA_EF.Schnelldruck;
            }
            else if (KD == (Keys.Alt | Keys.Control | Keys.D8))
            {
                return eKCO_FA_EF.Schnelldruck_LohnSchein;
            }
            else if (KD == (Keys.Alt | Keys.Control | Keys.D0))
            {
                return eKCO_FA_EF.Schnelldruck_ProdDLSchein;
            }
            else if (KD == (Keys.Alt | Keys.Control | Keys.D9))
            {
                return eKCO_FA_EF.Schnelldruck_EtikettenDruck;
            }
            else if (KD == (Keys.Alt | Keys.Control | Keys.D7))
            {
                return eKCO_FA_EF.Schnelldruck_MaterialListe;
            }
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.Fertigungsfunktionen))
            {
                return eKCO_FA_EF.Funktionen;
            }
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.Suche) && aktAuftrag != null && aktAuftrag.Technologie != null)                
            {
                return eKCO_FA_EF.SucheBeginnen;
            }
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.Löschen) && lvListeUnteraufträge.Focused && lvListeUnteraufträge.SelectedItems.Count > 0 && !lvListeUnteraufträge.Protected && PermSet.Delete)
            {
                return eKCO_FA_EF.Löschen_1;
            }
            else if (KD== ZephirTastenBelegung.GetKey(ZephirKeyActions.Löschen) && lvListeUnteraufträge2.Focused && lvListeUnteraufträge2.SelectedItems.Count > 0 && !lvListeUnteraufträge2.Protected && PermSet.Delete)
            {
                return eKCO_FA_EF.Löschen_2;
            }
            else if (KD == Keys.Escape)                
            {
                return eKCO_FA_EF.Escape;
            }
            else if (KD == ZephirTastenBelegung.GetKey(ZephirKeyActions.Listenwechsel))
            {
                return eKCO_FA_EF.Listenwechsel;
            }
            else
            {
                return eKCO_FA_EF.None;                
            }
        }

        /// <summary>
        /// Cycles focus between three areas. From the positions list focus moves to sub-order list
        /// 2 when its tab is selected and non-empty. Otherwise it moves to the first editable
        /// quantity field. From list 2 it goes to the quantity fields, and from anywhere else to
        /// the positions list.
        /// </summary>
        private void ListenWechsel()
        {
            if (lvPositionen.ContainsFocus)
            {
                if (tcGanzUnten2.SelectedTab == tpUnteraufträge3 && lvListeUnteraufträge2.ItemsCount!=0)
                {
                    lvListeUnteraufträge2.EnsureSelected();
                }
                else
                {
                    // Fallback order is Sollmenge, then Zusatzmenge, then the drawing number. For
                    // example, if Sollmenge is protected and Zusatzmenge is not, focus lands on
                    // Zusatzmenge. The drawing number is always focusable as the last choice.
                    if (!ucSollmenge.Protected)
                    {
                        ucSollmenge.Focus();
                    }
                    else if (!ucZusatzmenge.Protected)
                    {
                        ucZusatzmenge.Focus();
                    }
                    else
                    {
                        tbZeichnungsNummer.Focus();
                    }
                }
            }
            else if (lvListeUnteraufträge2.ContainsFocus)
            {
                if (!ucSollmenge.Protected)
                {
                    ucSollmenge.Focus();
                }
                else if (!ucZusatzmenge.Protected)
                {
                    ucZusatzmenge.Focus();
                }
                else
                {
                    tbZeichnungsNummer.Focus();
                }
            }
            else
            {
                lvPositionen.EnsureSelected();
            }
        }


        /// <summary>
        /// Depth-first recursion over the item's children. It returns true as soon as the item or
        /// any descendant has a Tag equal to aktAuftrag.ID. Items with a null Tag are not matched,
        /// but their children are still searched.
        /// </summary>
        private bool InBranch(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem lviUnterauftrag)
        {
            if (lviUnterauftrag.Tag != null && (int)lviUnterauftrag.Tag == aktAuftrag.ID)
            {
                return true;
            }
            foreach (WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem lviUn in lviUnterauftrag.Items)
            {
                if (InBranch(lviUn))
                {
                    return true;
                }
            }
            return false;

        }
        private void dtEinsteuernBis_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A past date only shows a notice; e.Cancel is never set, so the value stays. The
            // comparison is against dbConn.GetDate(), and a date equal to that day passes.
            if (dtEinsteuernBis.ZephirValue != null && dtEinsteuernBis.ZephirValue.Date < dbConn.GetDate())
            {
                MessageBox.Show(this, Sprachtools.Translate("Das Datum darf nicht in der Vergangenheit liegen."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            if (aktAuftrag != null)
            {
                // The form data is copied and the order marked modified only when the value
                // actually differs. The buttons are refreshed in every case so they reflect the
                // current order state.
                if (aktAuftrag.EinzusteuernBis != dtEinsteuernBis.ZephirValue)
                {
                    DatenUebernehmen();
                    aktAuftrag.SetModified();
                }
                UpdateButtons();
            }
        }

        /// <summary>
        /// Both date checks only warn when the order has no stored value yet, so a date that is
        /// already saved does not warn again. iErrorCode allows at most one past-date message.
        /// After such a message it also skips the start-after-end check. No input is rejected.
        /// </summary>
        private void StartEnddatumValidierung()
        {
            int iErrorCode = 0;
            if (dtWunschFertig.ZephirValue != null && dtWunschFertig.ZephirValue.Date < dbConn.GetDate()
                && aktAuftrag.WunschFertig == null)
            {
                MessageBox.Show(this, Sprachtools.Translate("Das Datum 'FA-Start' darf nicht in der Vergangenheit liegen."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                iErrorCode = 1;
            }
            if (dtWunschstart.ZephirValue != null && iErrorCode == 0 && dtWunschstart.ZephirValue.Date < dbConn.GetDate()
                && aktAuftrag.WunschStart == null)
            {
                MessageBox.Show(this, Sprachtools.Translate("Das Datum 'FA-Ende' darf nicht in der Vergangenheit liegen."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                iErrorCode = 1;
            }
            // Example: start on the 10th and end on the 8th gives end.Date < start.Date, so the
            // message appears. Both fields must be filled.
            if (iErrorCode == 0 && dtWunschstart.ZephirValue != null && dtWunschFertig.ZephirValue != null
                && dtWunschstart.ZephirValue != null && dtWunschFertig.ZephirValue.Date < dtWunschstart.ZephirValue.Date)
            {
                MessageBox.Show(this, Sprachtools.Translate("Das Datum 'FA-Start' darf nicht nach dem Fertigstellungsdatum liegen"), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            if (aktAuftrag != null)
            {
                // The copy runs if either the end date or the start date differs from the order,
                // so one call covers both fields.
                if (aktAuftrag.WunschFertig != dtWunschFertig.ZephirValue || aktAuftrag.WunschStart != dtWunschstart.ZephirValue)
                {
                    DatenUebernehmen();
                    aktAuftrag.SetModified();
                }
                UpdateButtons();
            }
            iErrorCode = 0;
        }

        private void lvUnterBGLager_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection or a protected list, both editors are cleared and locked.
            // isLoading is set so that their change events do not write back into a position.
            if (lvBGLager.SelectedItems.Count == 0 || lvBGLager.Protected)
            {
                isLoading = true;
                ucBGLager.LagerBereich = null;
                ucBGLager.Protected = true;
                ucBGSeriennr.WertEinheit = null;
                ucBGSeriennr.Protected = true;

                isLoading = false;
            }

            // Storage place and serial quantity stay editable only while the order is Erstellt,
            // Terminiert or Disponiert.
            bool bErzeugungsphase = aktAuftrag.Status == FertigungsauftragStatus.Erstellt 
                                    || aktAuftrag.Status == FertigungsauftragStatus.Terminiert 
                                    || aktAuftrag.Status == FertigungsauftragStatus.Disponiert;

            if (lvBGLager.SelectedItems.Count != 0 && !lvBGLager.Protected)
            {
                // Each row's Tag holds its FertigungsauftragPosition, which is read here and
                // written by the two handlers below.
                FertigungsauftragPosition auftrPosBG = (FertigungsauftragPosition)lvBGLager.SelectedItems[0].Tag;

                isLoading = true;
                ucBGLager.Lagerplatz = auftrPosBG.Lagerplatz;
                ucBGLager.Protected = !bErzeugungsphase;

                ucBGSeriennr.WertEinheit = auftrPosBG.SeriennrMenge;
                // The serial field is editable only in that phase, and only when the position
                // requires serial numbers.
                ucBGSeriennr.Protected = (!bErzeugungsphase) || (!auftrPosBG.IstSeriennummerpflichtig);

                isLoading = false;
            }
        }

        private void ucUnterBGLager_AuswahlGeändert(object sender, EventArgs e)
        {
            // isLoading is checked so that loading a row's place into ucBGLager is not written
            // back as a user change.
            if (lvBGLager.SelectedItems.Count == 0 || isLoading)
                return;

            FertigungsauftragPosition auftrPosBG = (FertigungsauftragPosition)lvBGLager.SelectedItems[0].Tag;
            // The chosen place is written into the position, and the row's number and description
            // columns are refreshed from the position's own Lagernummer and Lagerbezeichnung, so
            // the list shows what the position now holds.
            auftrPosBG.Lagerplatz = ucBGLager.Lagerplatz;
            
            lvBGLager.SelectedItems[0].SubItems[chBGLagerNummer.Index].Text = auftrPosBG.Lagernummer;
            lvBGLager.SelectedItems[0].SubItems[chBGLagerBezeichnung.Index].Text = auftrPosBG.Lagerbezeichnung;
           
            auftrPosBG.SetModified();
        }

        private void ucBGSeriennr_Validated(object sender, EventArgs e)
        {
            // Unlike the storage handler, this one has no isLoading guard. Validated fires when
            // focus leaves the editor, not when the code sets WertEinheit.
            if (lvBGLager.SelectedItems.Count == 0)
                return;

            FertigungsauftragPosition auftrPosBG = (FertigungsauftragPosition)lvBGLager.SelectedItems[0].Tag;
            auftrPosBG.SeriennrMenge = ucBGSeriennr.WertEinheit;
            
            auftrPosBG.SetModified();
        }

        private void cobFilterArbeitsgang_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!IsLoading)
            {
                // Clearing lvHistoryGeladen before calling the tab-change handler makes it treat
                // the history list as not loaded. The IsLoading guard keeps this from running
                // while the form is loading. The personnel and machine filters below use no such
                // guard.
                lvHistoryGeladen = false;
                tcFormular_SelectedIndexChanged(null, null);
            }
        }

        private void ucFilterPersonal_AuswahlGeändert(object sender, EventArgs e)
        {
            lvHistoryGeladen = false;
            tcFormular_SelectedIndexChanged(null, null);
        }

        private void ucHistoryMaschine_AuswahlGeändert(object sender, EventArgs e)
        {
            lvHistoryGeladen = false;
            tcFormular_SelectedIndexChanged(null, null);
        }

        private void cobNummernFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The number filter and the serial and batch text boxes all clear lvNummernGeladen.
            // Every keystroke in the two text boxes therefore calls the tab-change handler again.
            lvNummernGeladen = false;
            tcFormular_SelectedIndexChanged(null, null);
        }

        private void tbSeriennummer_TextChanged(object sender, EventArgs e)
        {
            lvNummernGeladen = false;
            tcFormular_SelectedIndexChanged(null, null);
        }

        private void tbChargennummer_TextChanged(object sender, EventArgs e)
        {
            lvNummernGeladen = false;
            tcFormular_SelectedIndexChanged(null, null);
        }

        private void miArchivieren_Click(object sender, EventArgs e)
        {
            Archivieren();
        }

        private void miAussteuern_Click(object sender, System.EventArgs e)
        {
            // This check matters when the handler is called through the keyboard shortcut, which
            // bypasses the menu's own enabled state.
            if (!tsFunktionen.Enabled || !miAussteuern.Enabled)
            {
                return;
            }

            // DatensatzSperren must succeed first. If it returns false, nothing is recorded and
            // the order is not touched.
            if (!DatensatzSperren())
                return;

            miLetztesFunktionen = miAussteuern;
            if (FertigungsauftragAktionen.Aussteuern(aktAuftrag, false))
            {
                UpdateButtons();
                ResetGeladen();
                // After a successful Aussteuern, the root is reset to the current order and the
                // loaded flags are cleared before MaskenLaden runs.
                rootAuftrag = aktAuftrag;
                MaskenLaden();
            }

        }

        private void dtFrühester_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (dtFrühester.ZephirValue != null && dtFrühester.ZephirValue.Date < dbConn.GetDate())
            {
                // The notice is skipped when the stored date equals the entered one, so an
                // unchanged past date is not reported again. Example: stored on the 3rd, today the
                // 5th, field on the 3rd gives no message. Changing the field to the 4th shows it.
                if (aktAuftrag == null || aktAuftrag.FruehestensFertigAm == null || aktAuftrag.FruehestensFertigAm.Date != dtFrühester.ZephirValue.Date)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Das Datum 'Frühestes Ende' darf nicht in der Vergangenheit liegen."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

            // Here UpdateButtons runs only when the value differs from the order, while the other
            // date handlers refresh the buttons on every validation.
            if (aktAuftrag != null 
                && aktAuftrag.FruehestensFertigAm != dtFrühester.ZephirValue)
            {
                if (aktAuftrag.FruehestensFertigAm != dtFrühester.ZephirValue)
                {
                    DatenUebernehmen();
                    aktAuftrag.SetModified();
                }
                UpdateButtons();
            }
        }

        private void dtSpätester_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Unlike 'Frühestes Ende', this notice appears for any past date, even one already
            // stored on the order.
            if (dtSpätester.ZephirValue != null && dtSpätester.ZephirValue.Date < dbConn.GetDate())
            {
                MessageBox.Show(this, Sprachtools.Translate("Das Datum 'Spätester Start' darf nicht in der Vergangenheit liegen."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            if (aktAuftrag != null)
            {
                if (aktAuftrag.SpaetestensBeginnAm != dtSpätester.ZephirValue)
                {
                    DatenUebernehmen();
                    aktAuftrag.SetModified();
                }
                UpdateButtons();
            }
        }

        private void FertigungsauftragEditForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Every close, including Escape and the window's close button, reports OK to the
            // caller.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void lvMengen_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The position is stored on every mouse-up, not only right-clicks, so
            // currentMousePosition always holds the last click point in lvMengen coordinates.
            currentMousePosition = new System.Drawing.Point(e.X, e.Y);
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
                contextMenu1.Show(lvMengen, new System.Drawing.Point(e.X, e.Y));
        }

        private void lvZeitenKosten_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            currentMousePosition = new System.Drawing.Point(e.X, e.Y);
            // Both lists share contextMenu1. The menu opens relative to the list that was clicked,
            // and currentMousePosition holds that list's coordinates.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
                contextMenu1.Show(lvZeitenKosten, new System.Drawing.Point(e.X, e.Y));
        }

    }
}
