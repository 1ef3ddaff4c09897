/*
 * Handles the edit form's tab changes, the archive and print-option checkboxes, the toolbar
 * actions on order positions, and the Einsteuern workflow for the current order held in
 * aktAuftrag. Tab changes load BDE history and the storage lists only on the first visit to their
 * tab. The flags lvHistoryGeladen, lvBGLagerGeladen and lvNummernGeladen record those loads, and
 * ResetGeladen clears them so the next visit reloads. Einsteuern runs a chain of checks, dialogs,
 * precalculation, scheduling and disposition, and each step can end the run early. Only when every
 * step passes does it change the status, save the order, protect the date and quantity controls,
 * clear the load flags and rebuild the masks.
 */
using DatabaseLibrary;
using PPS.Einrichtung;
using PPS.Planung.Kapazitätsplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichenObjekte;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.Grobterminierung;
using PPS.Planung.Technologien.Kalkulation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace PPS.Fertigungsaufträge
{
    public partial class FertigungsauftragEditForm : ZephirBaseForm2, IFertigungsauftragEditForm, IDisposable
    {
        #region tcFormular_SelectedIndexChanged

        /// <summary>
        /// Runs on every tab selection. It saves the language texts first and then refreshes only
        /// the content of the newly selected tab; the outer finally disposes the progress bar
        /// whichever branch started it.
        /// </summary>
        private void tcFormular_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                #region Eintragungen immer bringen

                // These two calls run before any tab-specific branch, so long and short text edits
                // are stored no matter which tab is selected next.
                tabSprachenLangtextSpeichern();
                tabSprachenKurztextSpeichern();

                #endregion Eintragungen immer bringen

                #region BDE mit Historyzeilen aktualisieren

                // The BDE list views and the time recording totals are recalculated on every
                // visit, but the history rows load only while lvHistoryGeladen is false.
                if (this.tcFormular.SelectedTab == this.tabBDE)
                {
                    UpdateListViews();
                    this.ucZeiterfassung.ZeiterfassungBerechnen();

                    if (!this.lvHistoryGeladen)
                    {
                        // falls der parallele Prozess die listview beim Start füllt nicht nochmal beginnen
                        if (ProgressDialogAsync.Status == ProgressDialogStatus.stop)
                        {
                            ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Fertigungsauftrag wird geladen..."));
                        }
                        // The flag is set before UpdateHistory runs, so later visits skip the
                        // history load even if this call throws.
                        this.lvHistoryGeladen = true;

                        UpdateHistory();
                    }
                }

                #endregion BDE mit Historyzeilen aktualisieren

                #region Zeitübersicht

                if (this.tcFormular.SelectedTab == this.tabZeitübersicht)
                {
                    // The time chart needs a scheduled order; for an order that is not simulated
                    // only a notification is raised and nothing is drawn.
                    if (aktAuftrag.Simuliert)
                    {
                        LeitstandNutzereinstellungen nutzereinstellungen = PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.LeitstandNutzereinstellungen.GetNutzereinstellungen(User.Current.ID);

                        this.ucZeichnenPanel.Nutzereinstellung = nutzereinstellungen;

                        // The ID list holds every recursive sub-order and then the order itself as
                        // the last entry; an order with two sub-orders gives three IDs.
                        IList<int> listFaID = new List<int>();
                        foreach (Fertigungsauftrag uFa in aktAuftrag.UnteraufträgeRekursiv)
                        {
                            listFaID.Add(uFa.ID);
                        }
                        listFaID.Add(aktAuftrag.ID);

                        // The first two list entries are read as the earliest and latest date
                        // strings; an empty result leaves the handler, and the outer finally still
                        // disposes the progress bar.
                        IList daten = Fertigungsauftrag.GetFrühstVonSpätBis(listFaID);
                        if (daten.Count == 0) return;

                        DateTime dtFrüh;
                        DateTime dtSpät;
                        // The TryParse results are not checked, so a string that does not parse
                        // leaves DateTime.MinValue in the variable.
                        DateTime.TryParse((string)(daten[0]), out dtFrüh);
                        DateTime.TryParse((string)(daten[1]), out dtSpät);

                        // The window end is the latest date plus one day, and the same end is
                        // passed to every loader below. If the latest date is 10 March 08:00, the
                        // window ends 11 March 08:00.
                        this.ucZeichnenPanel.InitStartUndEndZeit(dtFrüh, dtSpät.AddDays(1));

                        // Loading errors are reported to the user, and the chart is then not
                        // refreshed with partial rows.
                        try
                        {
                            // Here the progress bar is owned by ParentForm rather than by this
                            // form.
                            ProgressDialogAsync.StartProgressbar(this.ParentForm, Sprachtools.Translate("Leitstand wird geladen..."));
                            // The rows combine the fine-scheduling entries for the collected order
                            // IDs with time records, interruptions and absences in the same
                            // window. Interruptions and absences are loaded against the panel's
                            // Objekte collection.
                            this.ucZeichnenPanel.ZeilenErzeugen(
                                Anzeigemodus.Art.Stunde_klein,
                                0,
                                feinzuordnung.LadeEinträgeFA(listFaID, null, nutzereinstellungen),
                                PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen.FLSZeitErfassung.LadeEinträgeSortiert(dtFrüh, dtSpät.AddDays(1)),
                                FLSUnterbrechungObjekt.LadeUnterbrechungen(dtFrüh, dtSpät.AddDays(1), this.ucZeichnenPanel.Objekte),
                                FLSAbwesenheitObjekt.LadeAbwesenheiten(dtFrüh, dtSpät.AddDays(1), this.ucZeichnenPanel.Objekte),
                                listFaID,
                                nutzereinstellungen);
                            // The view starts at the earliest date and the timeline is drawn in
                            // the same display mode used to build the rows.
                            this.ucZeichnenPanel.SetGezeigteZeit(dtFrüh, false);
                            this.ucZeichnenPanel.ZeitLeisteZeichnen(Anzeigemodus.Art.Stunde_klein);
                        }
                        catch (Exception ex)
                        {
                            // On an error the bar is disposed, the message is shown as a warning
                            // and the method returns, so Refresh below is skipped; the finally
                            // disposes the bar once more.
                            ProgressDialogAsync.DisposeProgressbar();
                            MessageBox.Show(this, ex.Message, Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        finally { ProgressDialogAsync.DisposeProgressbar(); }
                        // Reached only when all rows were built without an exception.
                        this.ucZeichnenPanel.Refresh();
                    }
                    else
                    {
                        ZephirEvents.Notification(Sprachtools.Translate("Der Auftrag wurde nicht terminiert oder den Arbeitsgängen wurden keine Zeiten zugeordnet."));
                    }
                }

                #endregion Zeitübersicht

                #region usercontrol im Stammdaten refreshen

                if (this.tcFormular.SelectedTab == this.tabStammdaten)
                {
                    // Refreshes the short-text preview each time the master data tab is shown.
                    this.kurztextVorschau();
                }

                #endregion usercontrol im Stammdaten refreshen

                #region Inhalt neu laden

                // The storage tab holds two lists that load independently, each once until
                // ResetGeladen clears its flag.
                if (this.tcFormular.SelectedTab == this.tabLager)
                {
                    if (this.lvBGLagerGeladen == false || this.lvNummernGeladen == false)
                    {
                        // Inside this block the SelectedTab check is always true, so only the
                        // flags decide which list loads.
                        if (this.tcFormular.SelectedTab == this.tabLager && this.lvBGLagerGeladen == false)
                        {
                            // Each flag is set before its load call, the same order used for the
                            // history rows.
                            this.lvBGLagerGeladen = true;

                            this.UpdateLager();
                        }

                        if (this.tcFormular.SelectedTab == this.tabLager && this.lvNummernGeladen == false)
                        {
                            this.lvNummernGeladen = true;

                            this.UpdateNummern();
                        }
                    }
                }

                // For the quantity tab, the handler of the lower tab control runs with null sender
                // and event arguments, so its selection logic is reused.
                if (tcFormular.SelectedTab == this.tpMenge)
                    tcGanzUnten_SelectedIndexChanged(null, null);

                #endregion Inhalt neu laden
            }
            finally
            {
                // Runs on every exit, including the early returns from the time overview.
                ProgressDialogAsync.DisposeProgressbar();
            }
        }

        #endregion tcFormular_SelectedIndexChanged

        #region cbArchiviert_CheckedChanged

        /// <summary>
        /// The Ignore flag stops re-entry, because setting Checked to false at 195 raises this
        /// event again while the first call is still running.
        /// </summary>
        private void cbArchiviert_CheckedChanged(object sender, System.EventArgs e)
        {
            if ((this.cbArchiviert_CheckedChanged_Ignore))
            {
                return;
            }

            this.cbArchiviert_CheckedChanged_Ignore = true;

            // Only an order in status Abgeschlossen can be archived. Checking the box archives it
            // and deletes its documents through DeleteDoks, and unchecking only clears
            // IstArchiviert.
            if (aktAuftrag.Status == FertigungsauftragStatus.Abgeschlossen)
            {
                if (this.cbArchiviert.Checked)
                {
                    aktAuftrag.IstArchiviert = true;
                    aktAuftrag.DeleteDoks();
                }
                else
                {
                    aktAuftrag.IstArchiviert = false;
                }
            }
            else
            {
                // For any other status a check is reverted with a warning that names the current
                // status; unchecking changes nothing.
                if (this.cbArchiviert.Checked)
                {
                    this.cbArchiviert.Checked = false;

                    MessageBox.Show(this, Sprachtools.Translate("Der Auftrag besitzt den Status {0} muss aber den Status Abgeschlossen haben.", aktAuftrag.Status.Bezeichnung), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            // Clearing the flag here lets the next user click be handled again.
            this.cbArchiviert_CheckedChanged_Ignore = false;
        }

        #endregion cbArchiviert_CheckedChanged

        /// <summary>
        /// While the form is loading, a checked print option is forced back to unchecked. Only a
        /// check outside loading marks the order modified and enables saving.
        /// </summary>
        private void ChangedEventWrapper_CheckedChanged(object sender, EventArgs e)
        {
            if (IsLoading && this.cbDruckoption.ChangedEventWrapper.Checked == true)
            {
                this.cbDruckoption.ChangedEventWrapper.Checked = false;
            }
            if (this.cbDruckoption.ChangedEventWrapper.Checked)
            {
                aktAuftrag.SetModified();
                this.tsSpeichern.Enabled = true;
                UpdateButtons();
            }
        }

        /// <summary>
        /// After a document assignment is removed, the type text is reset to the order's own type
        /// and the delivery deadline is cleared.
        /// </summary>
        private void ucBelegzuordnung_ZuordnungGelöscht(object sender, System.EventArgs e)
        {
            tbArt.Text = aktAuftrag.Art.Bezeichnung;

            zdtLieferfrist.ZephirValue = null;
        }

        #region Funktionen Buttons

        #region Neu (MenüToolBar)

        /// <summary>
        /// Adds a new position relative to the selected one and does nothing when no row is
        /// selected.
        /// </summary>
        protected override void Neu()
        {
            if (this.lvPositionen.SelectedItems.Count == 0)
            {
                return;
            }

            FertigungsauftragPosition aufP = (FertigungsauftragPosition)this.lvPositionen.SelectedItems[0].Tag;

            aktAuftrag.NeuePositionAnfügen(aufP);

            // MaskenLaden rebuilds the position list, which drops the selection, so the loop below
            // selects the reference row again.
            MaskenLaden();

            //  markierten Eintrag wiederfinden
            if (this.lvPositionen.Items.Count > 0)
            {
                // The walk follows NextVisibleItem, so only visible rows are checked and a row
                // under a collapsed node is not selected. The match is on the ID of the position
                // that was selected, not on the new position.
                TreeListViewItem item = this.lvPositionen.Items[0];
                do
                {
                    if (item.Tag is FertigungsauftragPosition && aufP.ID == ((FertigungsauftragPosition)item.Tag).ID)
                    {
                        item.Selected = true;
                        break;
                    }
                    item = item.NextVisibleItem;
                }
                while (item != null);
            }
        }

        #endregion Neu (MenüToolBar)

        #region Löschen

        /// <summary>
        /// Deletes the selected positions after a confirmation whose default button is No.
        /// </summary>
        protected override void Löschen()
        {
            if (this.lvPositionen.SelectedItems.Count == 0)
            {
                return;
            }

            //Abfrage ob die Löschhandlung fortgesetzt werden soll.
            if (MessageBox.Show(ZephirBaseForm4.MainWindow,
                                Sprachtools.Translate("Markierte Position{0} wirklich löschen?", this.lvPositionen.SelectedItems.Count > 1 ? "en" : ""),
                                Sprachtools.Translate("Auftragsposition{0} löschen", this.lvPositionen.SelectedItems.Count > 1 ? "en" : ""),
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }

            // PositionLöschen adds problems to this builder through ref, and only positions for
            // which it returns true are removed from the view.
            StringBuilder problemStr = new StringBuilder();

            try
            {
                foreach (TreeListViewItem item in this.lvPositionen.SelectedItems)
                {
                    if (aktAuftrag.PositionLöschen(item, ref problemStr))
                    {
                        lvPositionen.PositionLöschen(item);
                    }
                }
                // After the deletions, quantities are recalculated from the main position with the
                // NUR_POSITIONEN_SPEICHERN mode.
                aktAuftrag.MengenVerrechnen(aktAuftrag.HauptPosition, Fertigungsauftrag.NUR_POSITIONEN_SPEICHERN);
            }
            catch (Exception ex)
            {
                // On an exception, its message is added to the collected problems shown in the log window.
                problemStr.AppendLine(ex.Message);
            }
            finally
            {
                // The log window opens only when at least one problem or an exception message was
                // collected.
                if (problemStr != null && problemStr.Length > 0)
                {
                    using (EventLogWindow elw = new EventLogWindow(problemStr.ToString(), Sprachtools.Translate("Positionen löschen")))
                    {
                        elw.ShowDialog(this);
                    }
                }
            }

            // Runs after the finally, so the sub-order list is refreshed whether or not problems
            // were shown.
            UpdateUnteraufträgeListView();
        }

        #endregion Löschen

        #region Bearbeiten

        /// <summary>
        /// Edits the first selected position. Sub-orders are rejected with a notification, and new
        /// orders, empty lists and an empty selection end the method without a message.
        /// </summary>
        protected override void Bearbeiten()
        {
            if (aktAuftrag.Art == FertigungsauftragArt.Unterauftrag)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Unteraufträge können nicht editiert werden."));
                return;
            }

            if (aktAuftrag.IsNew || lvPositionen.Items.Count == 0)
                return;

            if (this.lvPositionen.SelectedItems == null || this.lvPositionen.SelectedItems.Count == 0)
                return;

            FertigungsauftragPosition aufPos = (FertigungsauftragPosition)this.lvPositionen.SelectedItems[0].Tag;

            aktAuftrag.PositionBearbeiten(aufPos, aufPos.Typ);

            // The list is emptied and filled again from the order, so the edited values show and
            // the selection has to be restored below.
            this.lvPositionen.Empty();
            lvPositionen.FertigungsauftragAnzeigen(aktAuftrag);
            UpdateUnteraufträgeListView();

            //  markierten Eintrag wiederfinden
            if (this.lvPositionen.Items.Count > 0)
            {
                // Same search for the edited position as in Neu, following only visible rows.
                TreeListViewItem item = this.lvPositionen.Items[0];
                do
                {
                    if (item.Tag is FertigungsauftragPosition && aufPos.ID == ((FertigungsauftragPosition)item.Tag).ID)
                    {
                        item.Selected = true;
                        break;
                    }
                    item = item.NextVisibleItem;
                }
                while (item != null);
            }
        }

        #endregion Bearbeiten

        #region Einsteuern

        /// <summary>
        /// Prüft den Fertigungsauftrag und steuert ihn ein.
        /// </summary>
        protected void Einsteuern()
        {
            // Filled by AbbruchBeiArtikelSperre; the finally uses it to reopen editing when the
            // run stopped because of an article lock.
            FertigungsauftragPosition artikelsperrePos = null;

            try
            {
                // Eigenleistung caching stays on for the whole run and is switched off in the
                // finally on every exit.
                aktAuftrag.CacheEigenleistungen = true;
                miLetztesFunktionen = miEinsteuern;
                FertigungsauftragStatus stat = aktAuftrag.Status;
                // A non-empty precheck result is the message to show, and the run stops without
                // any change to the order.
                string precheckResult = aktAuftrag.EinsteuernPreCheck();
                if (precheckResult.Length > 0)
                {
                    ZephirEvents.Notification(precheckResult);
                    return;
                }

                // Asks only when Sollmenge plus Zusatzmenge equals 0, for example 0 + 0; answering
                // No stops the run.
                if ((aktAuftrag.Sollmenge.Wert + aktAuftrag.Zusatzmenge.Wert) == 0 &&
                    MessageBox.Show(this, Sprachtools.Translate("Sollmenge ist 0.\nFortfahren?"), Sprachtools.S_Warnung, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }

                try
                {
                    // These three checks signal an abort by throwing ApplicationException. Only
                    // that type is caught here and shown with the abort text, and other exception
                    // types pass on to the caller.
                    aktAuftrag.AbbruchBeiArtikelSperre(out artikelsperrePos);
                    aktAuftrag.LagerBestandPrüfenUndUnterauftragErstellen();
                    aktAuftrag.AbbruchBeiEinheitenkonflikt();
                }
                catch (ApplicationException ex)
                {
                    MessageBox.Show(this, ex.Message + "\r\n" + Sprachtools.Translate("Das Einsteuern wurde abgebrochen."), Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // A unit mismatch between the last operation's output quantity and the
                // technology's lot size stops the run and names the technology by number and
                // description.
                if (aktAuftrag.Technologie.EinheitenkonfliktLosgrößeLetzterAG())
                {
                    MessageBox.Show(this,
                        Sprachtools.Translate("Technologie") + ": " + aktAuftrag.Technologie.Nummer + " - " + aktAuftrag.Technologie.Bezeichnung + "\"\r\n" +
                        Sprachtools.Translate("Einheiten von Ausbringmenge des letzten Arbeitsganges und der Losgröße der Technologie sind verschieden.") + "\r\n" +
                        Sprachtools.Translate("Das Einsteuern wurde abgebrochen."), Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Hinweis ausgeben falls der letzte AG FremdAG ist und der FA nicht generell manuell abgeschloßen werden darf
                if (aktAuftrag.LetztePosition.IstFremdfertigung)
                {
                    // This is only an information box and does not stop the run. It appears when
                    // the form's setup uses GUTMENGE or the setup read by GetEinrichtung uses
                    // GESAMT_GUTMENGE or SOLLMENGE.
                    if (aktPPSEinrichtung.PPSEinrichtungFertigstellenStrategie == AutoFertistellenStrategie.GUTMENGE
                        || PPSEinrichtung.GetEinrichtung().PPSEinrichtungFertigstellenStrategie == AutoFertistellenStrategie.GESAMT_GUTMENGE
                        || PPSEinrichtung.GetEinrichtung().PPSEinrichtungFertigstellenStrategie == AutoFertistellenStrategie.SOLLMENGE)
                    {
                        MessageBox.Show(this, 
                            Sprachtools.Translate("Der Fertigungsauftrag {0} hat den letzten Arbeitsgang als Fremdleistung, somit kann er nicht automatisch abgeschlossen werden.\nBitte schließen Sie ihn nach dem Wareneingang manuell ab.", aktAuftrag.VolleNummer), 
                            Sprachtools.S_Information, 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Information);
                    }
                }

                // The dialog decides the scheduling, the disposition and whether sub-orders are
                // released too; Cancel stops the run before any precalculation.
                using (EinsteuernDialog dlg = new EinsteuernDialog(aktAuftrag))
                {
                    if (dlg.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }

                    // A non-empty result is a resource warning. In the window that shows it, any
                    // result other than OK stops the run.
                    string warungAlternativRessourceBelegt = aktAuftrag.RessourcenArchiviert(Fertigungsauftrag.EINSTEUERN);
                    if (warungAlternativRessourceBelegt != "")
                    {
                        using (TerminalEventLogWindow puffer = new TerminalEventLogWindow(warungAlternativRessourceBelegt, Sprachtools.Translate("Fertigungsauftrag einsteuern"), Sprachtools.Translate("Einsteuern abbrechen")))
                        {
                            puffer.Text = Sprachtools.Translate("Ressourcen - Warnung");
                            if (puffer.ShowDialog(this) != DialogResult.OK) return;
                        }
                    }

                    // Warnung wenn ansich eine neue Vorkalkulation angelegt werden könnte
                    if (aktAuftrag.Vorkalkulation != null && aktAuftrag.TechnologieGeändertWarnung)
                    {
                        if (MessageBox.Show(this, Sprachtools.Translate("Seit dem Erstellen der Vorkalkulation wurde die Technologie dieses Fertigungsauftrags geändert.\r\nVor- und Nachkalkulation beziehen sich jedoch noch auf die alten Angaben.\r\nSoll jetzt eine neue Vorkalkulation mit den aktuellen Werten erstellt werden?\r\n", aktAuftrag.MengeGesamt.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString()))
                            , Sprachtools.Translate("Vorkalkulation nicht aktuell"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            FertigungsauftragAktionen.VorKalkulieren(aktAuftrag, aktAuftrag.MengeGesamt);
                            aktAuftrag.TechnologieGeändertWarnung = false;
                        }
                    }
                    // Auftragsmenge check manuelle Vorkalkulation
                    KalkMengenStaffel restaurierteVorkalkulation = null;
                    // For a manual precalculation (Status true), a tier whose MengeAb equals
                    // MengeGesamt exactly is reused. With MengeGesamt 100, a tier at 100 matches
                    // but one at 50 does not.
                    if ((aktAuftrag.Vorkalkulation != null) && (aktAuftrag.Vorkalkulation.Status))
                    {
                        foreach (KalkMengenStaffel ms in aktAuftrag.Vorkalkulation.KalkulationCollection)
                        {
                            if (ms.MengeAb == aktAuftrag.MengeGesamt)
                            {
                                restaurierteVorkalkulation = ms;
                                break;
                            }
                        }
                        // Without a matching tier, Yes leads to an automatic precalculation below
                        // and No stops the run.
                        if (restaurierteVorkalkulation == null)
                        {
                            if (MessageBox.Show(this, Sprachtools.Translate("Die manuelle Vorkalkulation enthält keine Staffel der Größe {0}.\r\nSoll stattdessen eine automatische Vorkalkulation angelegt werden?\r\n(Nein = Einsteuern abbrechen)", aktAuftrag.MengeGesamt.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString())), Sprachtools.Translate("Falsche Staffelgröße"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                return;
                            }
                        }
                    }
                    // Vorkalkulieren
                    if (restaurierteVorkalkulation == null)
                    {
                        // Runs whenever no tier was reused, which includes orders with no manual
                        // precalculation at all; a false result stops the run.
                        if (!FertigungsauftragAktionen.VorKalkulieren(aktAuftrag, aktAuftrag.MengeGesamt))
                        {
                            return;
                        }
                    }
                    // When rough scheduling is enabled and the order is not yet Terminiert, rough
                    // scheduling replaces the dialog's scheduling choice. Otherwise the dialog's
                    // choice applies.
                    if (aktPPSEinrichtung.GrobTerminierung && aktAuftrag.Terminiert == false)
                    {
                        // Rough scheduling runs only for an order that is Ausgesteuert or not yet
                        // rough-scheduled; any other order goes on unscheduled.
                        if (aktAuftrag.Status == FertigungsauftragStatus.Ausgesteuert || aktAuftrag.Grobterminiert == false)
                        {
                            ZephirDate wuFertZeitpunkt = aktAuftrag.WunschFertig;
                            if (wuFertZeitpunkt != null)
                            {
                                bool terminieren = true;
                                // The end date is compared with the database server time. For a
                                // past date, Yes releases without scheduling and No stops the run.
                                if (wuFertZeitpunkt < dbConn.GetDateTime())
                                {
                                    if (MessageBox.Show(this, Sprachtools.Translate("Das FA-Ende liegt in der Vergangenheit.\r\nMöchten Sie trotzdem den Fertigungsauftrag ohne Terminierung einsteuern."), Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                    {
                                        terminieren = false;
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                                if (terminieren)
                                {
                                    // Schedules backwards from the desired end. Each scheduled row
                                    // is saved, and its computed duration is written as
                                    // DurchschnittDauer to the operation of the row's component
                                    // inside an edit-mode session.
                                    grobterminieren grobterminierung = new grobterminieren(this.aktAuftrag, wuFertZeitpunkt);
                                    foreach (grobterminierungPosition zeile in grobterminierung.TerminiertePositionen)
                                    {
                                        zeile.Save();                                                                              // neuen Start eintragen
                                        PPS.Planung.Arbeitsgänge.Arbeitsgang neuDauer = new PPS.Planung.Arbeitsgänge.Arbeitsgang(zeile.FAP.KomponentenID);
                                        neuDauer.QueryEditmode();
                                        neuDauer.DurchschnittDauer = zeile.Dauer;                                                 // gerechnete Dauer in Tabelle an der Technologie passend zum aktuellen AuftragsEnde eintragen
                                        neuDauer.SetModified();
                                        neuDauer.Save();
                                        neuDauer.LeaveEditmode();
                                    }
                                    aktAuftrag.GrobterminierungAlsLetztes = true;
                                    // The desired start becomes the start of the first scheduled
                                    // row, so this line needs at least one scheduled position.
                                    aktAuftrag.WunschStart = (ZephirDate)grobterminierung.TerminiertePositionen[0].DateStart;
                                }

                            }
                            else
                            {
                                // Without a desired end, rough scheduling is not possible; Yes
                                // continues unscheduled and the default No stops the run.
                                if (MessageBox.Show(this, Sprachtools.Translate("Der Fertigungsauftrag kann nicht grobterminiert werden, da das FA-Ende nicht eingegeben wurde.\nMöchten Sie trotzdem den Fertigungsauftrag einsteuern."), Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                                {
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (dlg.Terminierung == EinsteuernVoreinstellung.automatisch)
                        {
                            // Automatic scheduling plans forwards from the date part of the
                            // desired start. Whether sub-orders are scheduled comes from the PPS
                            // setup.
                            Einplaner einplaner = new Einplaner(ref aktAuftrag,
                                                                Planungstyp.vorwärts,
                                                                this.aktPPSEinrichtung.Materialplanungstyp,
                                                                aktAuftrag.WunschStart.Date,
                                                                false,
                                                                aktPPSEinrichtung.UnteraufträgeTerminieren,
                                                                false,
                                                                true);
                            einplaner.EinplanungStarten();
                        }
                        else if (dlg.Terminierung == EinsteuernVoreinstellung.manuell)
                        {
                            // Manual scheduling goes through Planen with false; any other dialog
                            // setting skips scheduling.
                            Planen(false);
                        }
                    }

                    // Automatic disposition calls Disponieren(true) and manual calls
                    // Disponieren(false); false stops the run, and any other setting skips
                    // disposition.
                    if (dlg.Disposition == EinsteuernVoreinstellung.automatisch)
                    {
                        if (!aktAuftrag.Disponieren(true))
                        {
                            return;
                        }
                    }
                    else if (dlg.Disposition == EinsteuernVoreinstellung.manuell)
                    {
                        if (!aktAuftrag.Disponieren(false))
                        {
                            return;
                        }
                    }

                    // Kept in the form field so the status transitions below know whether to
                    // release sub-orders too.
                    unteraufträgeeinsteuern = dlg.UnterAuftägeEinsteurn;
                }

                // Every assembly needs a storage area before release.
                if (!aktAuftrag.LagerbereicheÜberprüfen())
                {
                    MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie für alle Baugruppen einen Lagerbereich an."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Serial-numbered assemblies need a serial quantity that divides the in-house
                // quantity; for 100 pieces, 25 passes and 30 fails.
                if (!aktAuftrag.SeriennrMengenÜberprüfen())
                {
                    MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie für alle seriennummerpflichtigen Baugruppen eine Seriennummermenge ein\nund überprüfen Sie dass die Seriennummermenge ein Teiler der Eigenfertigungsmenge ist."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Unprinted order documents only trigger a warning, and No stops the run.
                if (!aktAuftrag.AllesGedruckt)
                {
                    if (MessageBox.Show(this, Sprachtools.Translate("Es wurden noch nicht alle Auftragsdokumente gedruckt.\nFortfahren?"), Sprachtools.S_Warnung, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        return;
                    }
                }

                // The transition is chosen by the current status. The result of the Ausgesteuert
                // transition is not checked, while a false result from the other three stops the
                // run. Any other status goes on without a transition.
                if (aktAuftrag.Status == FertigungsauftragStatus.Ausgesteuert)
                {
                    FAStatiChanger.Ausgesteuert2Eingesteuert(aktAuftrag, unteraufträgeeinsteuern);
                }
                else if (aktAuftrag.Status == FertigungsauftragStatus.Erstellt)
                {
                    if (!FAStatiChanger.Erstellt2Eingesteuert(aktAuftrag, unteraufträgeeinsteuern))
                        return;
                }
                else if (aktAuftrag.Status == FertigungsauftragStatus.Terminiert)
                {
                    if (!FAStatiChanger.Terminiert2Eingesteuert(aktAuftrag, unteraufträgeeinsteuern))
                        return;
                }
                else if (aktAuftrag.Status == FertigungsauftragStatus.Disponiert)
                {
                    if (!FAStatiChanger.Disponiert2Eingesteuert(aktAuftrag, unteraufträgeeinsteuern))
                        return;
                }
                // Locking the record follows the status transition, and a failed lock stops the
                // run here.
                if (!DatensatzSperren())
                    return;

                // The release date is taken from the database server clock, not from the local
                // machine.
                ZephirDate stichtag = new ZephirDate(dbConn.GetDateTime());

                // Shows the status set by the transition above.
                this.tbStatus.Text = aktAuftrag.Status.Bezeichnung;
                this.dtEingesteuert.ZephirValue = stichtag;

                aktAuftrag.EingesteuertAm = stichtag;
                this.ucSollmenge.Protected = true;
                this.ucZusatzmenge.Protected = true;
                aktAuftrag.Save();
                // Read back from the order after Save, so the field shows the value the order
                // holds after saving.
                this.dtEingesteuert.ZephirValue = aktAuftrag.EingesteuertAm;

                // Once released, the date range, storage, desired-date and release-until fields
                // are write-protected and removed from the tab order.
                this.dtFrühester.Protected = true;
                this.dtFrühester.TabStop = false;
                this.dtSpätester.Protected = true;
                this.dtSpätester.TabStop = false;

                this.lvBGLager.Protected = true;
                this.ucBGLager.Protected = true;

                this.dtWunschstart.Protected = true;
                this.dtWunschstart.TabStop = false;
                this.dtWunschFertig.Protected = true;
                this.dtWunschFertig.TabStop = false;
                this.dtEinsteuernBis.Protected = true;
                this.dtEinsteuernBis.TabStop = false;

                // Clearing the load flags makes the BDE and storage tabs reload on their next
                // visit, since the release changes their content.
                ResetGeladen();

                // The released order becomes the root order before the masks are rebuilt.
                this.rootAuftrag = aktAuftrag;

                MaskenLaden();
            }
            finally
            {
                // Runs on every return above, including early aborts.
                aktAuftrag.CacheEigenleistungen = false;
                if (aktAuftrag.AbbruchwegenArtikelsperre)
                {
                    // After an abort caused by an article lock, editing reopens on the parent of
                    // the locked position with that position's type, and the abort flag is
                    // cleared.
                    if (artikelsperrePos != null)
                    {
                        aktAuftrag.PositionBearbeiten(artikelsperrePos.OberPosition, artikelsperrePos.Typ);
                        aktAuftrag.AbbruchwegenArtikelsperre = false;
                    }
                }
            }
        }

        #endregion Einsteuern

        #endregion Funktionen Buttons

        #region Hilfsfunktionen

        //--------------------------------------------------------------------------
        public void ResetGeladen()
        {
            // Clearing these three flags makes the next visit to the BDE tab reload the history
            // and the next visit to the storage tab reload both lists.
            this.lvHistoryGeladen = false;
            this.lvBGLagerGeladen = false;
            this.lvNummernGeladen = false;
        }

        #endregion Hilfsfunktionen
    }
}
