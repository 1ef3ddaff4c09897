/*
 * Event handlers and list-filling helpers for the production-order form: they react to the search
 * panel's selection, the context-menu status actions and the print menu entries. Selecting a row
 * loads a fresh Fertigungsauftrag into aktAuftrag and fills the form, and most other handlers work
 * on that shared field. Each status action follows the same order: reload the order for editing,
 * request edit mode, run the action, refresh the form and buttons, rerun the search, and leave
 * edit mode in a finally block. The print handlers pass the history filters (work step, personnel,
 * machine) to FertigungsauftragDruck as IDs, with 0 meaning no filter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge.BDE;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using PPS.Planung.Kapazitätsplanung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
using Format = WindowsControlLibrary.Misc.Format;
using ListViewItem = System.Windows.Forms.ListViewItem;

namespace PPS.Fertigungsaufträge
{
    /// <summary>
    /// Fertigungsaufträge bearbeiten/ändern/löschen/usw.
    /// </summary>
    public partial class FertigungsauftragFormular : ZephirBaseForm3, IFertigungsauftragGetter
    {
        #region Methods

        /// <summary>
        /// Die Nummernseite wird gefüllt, ebenso wie die Filter
        /// </summary>
        protected void UpdateNummern()
        {
            // The list is emptied before the null check, so with no loaded order the number page
            // ends up blank instead of keeping the previous order's rows.
            lvNummern.Empty();
            if (aktAuftrag == null)
            {
                return;
            }
            lvNummern.BeginUpdate();
            // Filter entry 0 includes deleted positions; every other entry works on the
            // non-deleted positions only.
            var ers = cobNummernFilter.SelectedIndex == 0
                ? aktAuftrag.GetAllePositionenInclGelöschte()
                : aktAuftrag.GetAllePositionen();

            foreach (FertigungsauftragPosition pos in ers)
            {
                // Only technology and material sub-positions carry serial/batch bookings here; the
                // main position and every other type are skipped.
                if (pos.IstHauptPosition)
                {
                    continue;
                }

                if ((pos.Typ != FAPositionsTyp.Technologie) && (pos.Typ != FAPositionsTyp.Material))
                {
                    continue;
                }

                // From index 2 on, the filter entries are single positions, so SelectedItem is
                // cast to FertigungsauftragPosition and only the position with the same ID is
                // kept.
                if (cobNummernFilter.SelectedIndex >= 2)
                {
                    if (pos.ID != ((FertigungsauftragPosition)cobNummernFilter.SelectedItem).ID)
                    {
                        continue;
                    }
                }

                ListViewItem item;
                // Visible positions read their live bookings from Nummern, and hidden positions
                // read the archived bookings from NummernArchiv; both branches build the same row
                // layout.
                if (!pos.IsHidden)
                {
                    foreach (EntnahmeEinlagerungZuo zuo in pos.Nummern)
                    {
                        // Serial and batch text boxes act as case-sensitive substring filters, and
                        // bookings that were not carried out are never listed.
                        if ((zuo.Serial.IndexOf(tbSeriennummer.Text) == -1) || (zuo.Charge.IndexOf(tbChargennummer.Text) == -1) || (zuo.WurdeDurchgeführt == false))
                        {
                            continue;
                        }

                        // Every column gets a subitem up front, so the cells can be addressed by
                        // the column header indexes in any order.
                        item = new(new String[lvNummern.Columns.Count]);
                        item.SubItems[chNummernPosition.Index].Text = pos.PositionsNummerText;
                        // The article number is shown only when the article's VariantenID is above
                        // 1, otherwise the cell stays empty.
                        item.SubItems[chNummernArtikel.Index].Text = (pos.WaWiArtikel.VariantenID > 1) ? pos.WaWiArtikel.Artikelnummer : "";
                        item.SubItems[chNummernBezeichnung.Index].Text = pos.Bezeichnung;
                        // Withdrawals with a negative quantity are labelled as returns: a
                        // withdrawal of -2 shows as Rückgabe, a withdrawal of 2 as Entnahme, and
                        // any non-withdrawal as Einlagerung.
                        item.SubItems[chNummernArt.Index].Text = zuo.IstEntnahme
                                                                     ? (zuo.Menge.Wert >= 0)
                                                                           ? Lang("Entnahme")
                                                                           : Lang("Rückgabe")
                                                                     : Lang("Einlagerung");
                        item.SubItems[chNummernSeriennr.Index].Text = zuo.Serial;
                        item.SubItems[chNummernChargennr.Index].Text = zuo.Charge;
                        item.SubItems[chNummernGebindenr.Index].Text = zuo.Gebindenummer;
                        // The minus sign is removed after formatting, so the quantity column
                        // always shows the amount and the Art column carries the direction.
                        item.SubItems[chNummernMenge.Index].Text = Format.NKSMinAnzeige(zuo.Menge.Wert).Replace("-", "");
                        // When the booking's order position has an article with VariantenID 1 or
                        // less, no storage location is shown; a missing position or article falls
                        // through to the full location name.
                        if ((zuo.Auftragsposition != null) && (zuo.Auftragsposition.WaWiArtikel != null) && (zuo.Auftragsposition.WaWiArtikel.VariantenID <= 1))
                        {
                            item.SubItems[chNummernLager.Index].Text = "-";
                        }
                        else
                        {
                            item.SubItems[chNummernLager.Index].Text = zuo.LagerPlatzBezeichnungKomplett;
                        }

                        item.SubItems[chNummernZeit.Index].Text = zuo.Eintrag.Date.ToString();
                        lvNummern.Items.Add(item);
                    }
                }
                else
                {
                    // Archived bookings are filtered with the same three conditions as live ones,
                    // written here as a positive test.
                    foreach (EntnahmeEinlagerungZuoArchiviert z in pos.NummernArchiv)
                    {
                        if ((z.Serial.IndexOf(tbSeriennummer.Text) >= 0) &&
                            (z.Charge.IndexOf(tbChargennummer.Text) >= 0) && (z.WurdeDurchgeführt))
                        {
                            item = new(new String[lvNummern.Columns.Count]);
                            item.SubItems[chNummernPosition.Index].Text = pos.PositionsNummerText;
                            // For deleted positions the number comes from the stored deletion
                            // data, and it is shown when either its technology ID or its variant
                            // ID is above 1.
                            if ((pos.GelöschteFAPDaten.TechnologieID > 1) || (pos.GelöschteFAPDaten.VariantenID > 1))
                            {
                                item.SubItems[chNummernArtikel.Index].Text = pos.GelöschteFAPDaten.Nummer;
                            }

                            item.SubItems[chNummernBezeichnung.Index].Text = pos.Bezeichnung;
                            item.SubItems[chNummernArt.Index].Text = z.IstEntnahme
                                                                         ? (z.Menge.Wert >= 0)
                                                                               ? Lang("Entnahme")
                                                                               : Lang("Rückgabe")
                                                                         : Lang("Einlagerung");
                            item.SubItems[chNummernSeriennr.Index].Text = z.Serial;
                            item.SubItems[chNummernChargennr.Index].Text = z.Charge;
                            item.SubItems[chNummernGebindenr.Index].Text = z.Gebindenummer;
                            item.SubItems[chNummernMenge.Index].Text = Format.NKSMinAnzeige(z.Menge.Wert).Replace("-", "");
                            if ((z.Auftragsposition != null) && (z.Auftragsposition.WaWiArtikel != null) && (z.Auftragsposition.WaWiArtikel.VariantenID <= 1))
                            {
                                item.SubItems[chNummernLager.Index].Text = "-";
                            }
                            else
                            {
                                item.SubItems[chNummernLager.Index].Text = z.LagerPlatzBezeichnungKomplett;
                            }
                            // The time column is filled only when the archived entry has a
                            // non-default date, so it stays empty for archive rows without one.
                            if (z.Eintrag != null && z.Eintrag.Date != default(DateTime))
                                item.SubItems[chNummernZeit.Index].Text = z.Eintrag.Date.ToString();
                            lvNummern.Items.Add(item);
                        }
                    }
                }
            }

            // BeginUpdate is reached only after the null check, so every path that suspends
            // drawing also reaches this EndUpdate unless an exception is thrown.
            lvNummern.EndUpdate();
        }

        /// <summary>
        /// Die Positionen
        /// </summary>
        protected void UpdatePositionen()
        {
            try
            {
                // Article and supplier data caching is switched on while the position lists are
                // built, because these static flags affect every read from the database in that
                // time.
                Artikel.CacheDataFromDB = true;
                Lieferant.CacheDataFromDB_Lieferanten = true;
                lvPositionen.Empty();
                lvMengen.Empty();
                lvZeitenKosten.Empty();
                lvHistory.Empty();

                // The quantity, time/cost and history lists are emptied in any case and refilled
                // only for a loaded order by UpdateListViews.
                if (aktAuftrag != null)
                {
                    lvPositionen.FertigungsauftragAnzeigen(aktAuftrag);
                    UpdateListViews();
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                // The finally block switches caching off again even when filling the lists throws,
                // so later reads go back to the database.
                Artikel.CacheDataFromDB = false;
                Lieferant.CacheDataFromDB_Lieferanten = false;
            }
        }


        private string WertString(WertEinheit WE)
        {
            // Time values are converted with Time2String up to the largest time unit set in the
            // PPS setup; any other category is shown as a plain number with the minimum decimal
            // places.
            if (WE.AktEinheit.Kategorie == EinheitKategorie.Zeit)
            {
                return WertEinheit.Time2String(WE, Einrichtung.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
            }

            return Format.NKSMinAnzeige(WE.Wert);
        }

        #endregion

        #region Event-Handling

        /// <summary>
        /// zeigt die Daten zum aktiven Auftrag an
        /// </summary>
        private void ActiveListView_GotFocus(object sender, EventArgs e)
        {
            // The flag is cleared while the handler runs, so a GotFocus raised during the reload
            // below does not start a second reload.
            if (ActiveListView_GotFocus_Active)
            {
                ActiveListView_GotFocus_Active = false;
                if (ucSuchPanel.ActiveListView.SelectedItems.Count > 0)
                {
                    var tag = (Int32)ucSuchPanel.ActiveListView.SelectedItems[0].Tag;
                    // The order is reloaded only when nothing is loaded yet or the selected row's
                    // Tag (an order ID) differs from the loaded order's ID.
                    if ((aktAuftrag == null) || (aktAuftrag.ID != tag))
                    {
                        ActiveListView_SelectedIndexChanged(sender, e);
                    }
                }
                ActiveListView_GotFocus_Active = true;
            }
        }

        private void AufträgeListView_ItemActivate(object sender, EventArgs e)
        {
            // The order is loaded again from its ID before editing, so the edit form works on
            // current database values and not on the copy shown in the mask.
            aktAuftrag = new Fertigungsauftrag(aktAuftrag.ID);
            if (tsBearbeiten.Enabled)
                Bearbeiten();
        }

        private void ActiveListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selected row the mask is cleared, the time-capture control is reset with no
            // order, and the change-history menu entry is disabled.
            if (ucSuchPanel.ActiveListView.SelectedItems.Count == 0)
            {
                LeereMaskeLaden(tcFormular);
                UpdateButtons();
                aktAuftrag = null;
                ucZeiterfassung.Init(null, aktAuftrag);
                miDatensatzÄnderungen.Enabled = false;
                return;
            }
            var tag = (Int32)ucSuchPanel.ActiveListView.SelectedItems[0].Tag;

            // Speicherabfrage runs before aktAuftrag is replaced, so pending changes to the
            // previous order are handled first.
            Speicherabfrage();
            try
            {
                // nicht im MaskenLaden, da dort der Focus abgefragt wird
                tabmsKurztext.StealFocusOnUpdate = false;
                tabmsBemerkungen.StealFocusOnUpdate = false;

                aktAuftrag = new Fertigungsauftrag(tag, true);
                ucZeiterfassung.Init(null, aktAuftrag);
                lvZeitenKosten.SortBy();
                lvMengen.SortBy();
                // IsLoading is set while the mask and the current tab page are filled, and it is
                // reset before the buttons are updated.
                aktAuftrag.IsLoading = true;
                MaskenLaden();
                OnTabPageSelchanged(null, null);
                aktAuftrag.IsLoading = false;

                UpdateButtons();
                miDatensatzÄnderungen.Enabled = true;

                try
                {
                    // Failures while scrolling the selected row into view are swallowed, so they
                    // cannot stop the order from being shown.
                    ucSuchPanel.ActiveListView.EnsureVisible(ucSuchPanel.ActiveListView.SelectedItems[0].Index);
                }
                catch { }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                // Focus stealing for both text editors is switched back on in the finally block,
                // even when loading the order fails.
                tabmsKurztext.StealFocusOnUpdate = true;
                tabmsBemerkungen.StealFocusOnUpdate = true;
            }
        }

        private void buBDEKorrektur_Click(object sender, EventArgs e)
        {
            if (aktAuftrag != null)
            {
                // The dialog can end up with the Abort result already set in its constructor, in
                // which case it is never shown.
                using (var be = new BDEKorrekturDialog(aktAuftrag, true))
                {
                    //doppelte Anzeige verhindern, wenn kein Arbeitsplatz vorhanden
                    if (be.DialogResult != DialogResult.Abort)
                    {
                        be.ShowDialog(this);
                        // The mask and buttons are refreshed only when the correction dialog ends
                        // with OK.
                        if (be.DialogResult == DialogResult.OK)
                        {
                            MaskenLaden();
                            UpdateButtons();
                            miDatensatzÄnderungen.Enabled = true;
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show(this, Lang("Kein Auftrag ausgewählt."), Lang("Fertigungsauftrag"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void cobFilterArbeitsgang_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Resetting the loaded flag makes the tab handler rebuild the history list with the
            // newly chosen work step.
            lvHistoryGeladen = false;
            tcFormular_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// das EditForm wird geschlossen
        /// </summary>
        private void EditForm_Closed(object sender, EventArgs e)
        {
            var form = (FertigungsauftragEditForm)sender;
            // The handler is removed first, so the closed form no longer holds a reference back to
            // this form.
            form.Closed -= EditForm_Closed;
            if (!Visible)
            {
                return; // keine neuen Fenstern beim schließen aufgehen lassen
            }
            _ = ActiveListView;
            try
            {
                // The edit form is removed from formList under its EditFormID and disposed, and
                // any failure is rethrown with a localized message.
                formList.Remove(form.EditFormID);
                form.Dispose();
            }
            catch (Exception exc)
            {
                throw new Exception(Lang("Fehler bei der Speicherbereinigung: {0}", exc.Message));
            }
            // A new order the edit form did not store (Verwerfen) is not shown.
            if (aktAuftrag != null && aktAuftrag.IsNew) aktAuftrag = null;
            // After the mask is reloaded, the search panel refreshes only the row of the order the
            // edit form worked on, and the loaded order leaves edit mode.
            MaskenLadenÖffentlich(false);
            ucSuchPanel.UpdateItem(form.AuftragID);
            aktAuftrag?.LeaveEditmode();
        }

        private void lvBGLager_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The storage-area and serial-number controls are cleared when nothing is selected or
            // the list is protected.
            if ((lvBGLager.SelectedItems.Count == 0) || lvBGLager.Protected)
            {
                ucBGLager.LagerBereich = null;
                ucBGSeriennr.WertEinheit = null;
            }
            FertigungsauftragPosition fap = null;
            if (lvBGLager.SelectedItems.Count > 0)
            {
                // The row's Tag holds the FertigungsauftragPosition whose storage place and serial
                // quantity are shown in the two controls.
                fap = (FertigungsauftragPosition)lvBGLager.SelectedItems[0].Tag;
                ucBGLager.Lagerplatz = fap.Lagerplatz;
                ucBGSeriennr.WertEinheit = fap.SeriennrMenge;
            }
        }

        private void lvHistoryCollapse_Click(object sender, EventArgs e)
        {
            // Collapsing and expanding are skipped when the history list has no items.
            if ((lvHistory is not null) && (lvHistory.ItemsCount > 0))
            {
                lvHistory.CollapseAll();
            }
        }

        private void lvHistoryExpand_Click(object sender, EventArgs e)
        {
            if ((lvHistory is not null) && (lvHistory.ItemsCount > 0))
            {
                lvHistory.ExpandAll();
            }
        }

        private void miAbschliessen(object sender, EventArgs e)
        {
            // die Statusaktionen des Kontextmenüs sperren und speichern den Auftrag: nur mit dem Recht, das Bearbeiten braucht
            if (!HatRecht(RoleAccess.Edit)) return;
            // The order is reloaded for editing and then read back through Datensatz, so the
            // action below runs on that reloaded record.
            AktAuftragZumBearbeitenNeuLaden();
            var datensatz = (Fertigungsauftrag)Datensatz;
            if (datensatz is not null)
            {
                try
                {
                    // Edit mode is requested before the status change; the finally block leaves it
                    // again on success and on failure.
                    datensatz.QueryEditmode();
                    FertigungsauftragAktionen.Abschliessen(datensatz, this, false);
                    MaskenLaden();
                    UpdateButtons();
                    MySuchPanel.SucheBeginnen();
                }
                catch (ApplicationException Appexc)
                {
                    // Only ApplicationException is caught and shown as a notification; any other
                    // exception leaves the handler after the finally block.
                    ZephirEvents.Notification(Appexc);
                }
                finally
                {
                    // The null-conditional call avoids a NullReferenceException here when
                    // aktAuftrag is null, unlike the other status actions.
                    aktAuftrag?.LeaveEditmode();
                }
            }
        }

        /// <summary>
        /// Auswählter Auftrag wird archiviert.
        /// </summary>
        private void miArchivieren_Click(object sender, EventArgs e)
        {
            // Archiving needs the edit right and at least one selected row in the search list.
            if (!HatRecht(RoleAccess.Edit)) return;
            if (MySuchPanel.ActiveListView.SelectedItems.Count > 0)
            {
                Archivieren();
            }
        }

        /// <summary>
        /// mehrere Aufträge sollen archiviert werden
        /// </summary>
        private void miAufträgeArchivieren_Click(object sender, EventArgs e)
        {
            // Multi-order archiving follows the enabled state of the functions toolbar entry
            // instead of checking the right directly.
            if (!tsFunktionen.Enabled)
            {
                return;
            }
            AufträgeArchivieren();
        }

        private void miAussteuern(object sender, EventArgs e)
        {
            // Steering out uses the same reload, edit-mode and leave-edit-mode sequence as the
            // other status actions.
            if (!HatRecht(RoleAccess.Edit)) return;
            AktAuftragZumBearbeitenNeuLaden();
            var datensatz = (Fertigungsauftrag)Datensatz;
            if (datensatz is not null)
            {
                try
                {
                    datensatz.QueryEditmode();
                    // The mask, buttons and search are refreshed only when Aussteuern returns
                    // true, and the search is rerun only when a search panel exists.
                    if (FertigungsauftragAktionen.Aussteuern(datensatz, false))
                    {
                        MaskenLaden();
                        UpdateButtons();
                        if (MySuchPanel is not null)
                        {
                            MySuchPanel.SucheBeginnen();
                        }
                    }
                }
                catch (ApplicationException Appexc)
                {
                    ZephirEvents.Notification(Appexc);
                }
                catch (Exception exc)
                {
                    // Unlike the other status actions, every other exception type is also caught
                    // here and shown as a notification.
                    ZephirEvents.Notification(exc);
                }
                finally
                {
                    aktAuftrag.LeaveEditmode();
                }
            }
        }

        private void miAutomatischeMaterialdisposition_Click(object sender, EventArgs e)
        {
            // Automatic material disposition needs the edit right and refreshes the form only when
            // Disponieren returns true.
            if (!HatRecht(RoleAccess.Edit)) return;
            AktAuftragZumBearbeitenNeuLaden();
            var datensatz = (Fertigungsauftrag)Datensatz;
            if (datensatz is not null)
            {
                try
                {
                    datensatz.QueryEditmode();
                    if (FertigungsauftragAktionen.Disponieren(datensatz, true))
                    {
                        MaskenLaden();
                        UpdateButtons();
                        MySuchPanel.SucheBeginnen();
                    }
                }
                catch (ApplicationException Appexc)
                {
                    ZephirEvents.Notification(Appexc);
                }
                finally
                {
                    aktAuftrag.LeaveEditmode();
                }
            }
        }

        private void miBDEListe_Click(object sender, EventArgs e)
        {
            if (tsDruckenDropDown.Enabled)
            { //only when druck enabled
                FertigungsauftragDruck.BDEListenDrucken(aktAuftrag, this, isSchnellDruckAltCtrl || isSchnellDruckF9,
                                                           cobFilterArbeitsgang.SelectedIndex == 0
                                                               ? 0
                                                               : ((FertigungsauftragPosition)
                                                                   cobFilterArbeitsgang.SelectedItem).ID,
                                                             ucFilterPersonal.Ressource == null
                                                              ? 0
                                                              : ucFilterPersonal.Ressource.ID,
                                                            ucHistoryMaschine.Ressource == null
                                                              ? 0
                                                              : ucHistoryMaschine.Ressource.ID);
            }
        }

        private void miBDEListeSD_Click(object sender, EventArgs e)
        {
            if (tsDruckenDropDown.Enabled)
            { //only when druck enabled
                BDEListeSammeldruck(aktAuftrag);
            }
        }

        private void miDispositionLöschen(object sender, EventArgs e)
        {
            // Deleting the disposition follows the shared status-action sequence and always
            // refreshes the form and search afterwards.
            if (!HatRecht(RoleAccess.Edit)) return;
            AktAuftragZumBearbeitenNeuLaden();
            var datensatz = (Fertigungsauftrag)Datensatz;
            if (datensatz is not null)
            {
                try
                {
                    datensatz.QueryEditmode();
                    FertigungsauftragAktionen.DispositionLöschen(datensatz);
                    MaskenLaden();
                    UpdateButtons();
                    MySuchPanel.SucheBeginnen();
                }
                catch (ApplicationException Appexc)
                {
                    ZephirEvents.Notification(Appexc);
                }
                finally
                {
                    aktAuftrag.LeaveEditmode();
                }
            }

        }

        private void miEinsteuern(object sender, EventArgs e)
        {
            // Steering in follows the same sequence: reload, edit mode, Einsteuern, refresh,
            // search, leave edit mode.
            if (!HatRecht(RoleAccess.Edit)) return;
            AktAuftragZumBearbeitenNeuLaden();
            var datensatz = (Fertigungsauftrag)Datensatz;
            if (datensatz is not null)
            {
                try
                {
                    datensatz.QueryEditmode();
                    FertigungsauftragAktionen.Einsteuern(datensatz);
                    MaskenLaden();
                    UpdateButtons();
                    MySuchPanel.SucheBeginnen();
                }
                catch (ApplicationException Appexc)
                {
                    ZephirEvents.Notification(Appexc);
                }
                finally
                {
                    aktAuftrag.LeaveEditmode();
                }
            }
        }

        private void miEtikettenDruck_Click(object sender, EventArgs e)
        {
            // The label dialog supplies the number of labels and the quantity per label, and
            // printing starts only when it ends with OK.
            using (var form = new EtikettendruckDialog(aktAuftrag))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // Quick printing is used when Alt+Ctrl or F9 was used or the global
                    // Schnelldruck setting of ZephirBaseForm4 is on.
                    FertigungsauftragDruck.EtikettenDruck(aktAuftrag, form.AnzahlEtiketten,
                                                          form.MengePro, this, isSchnellDruckAltCtrl || isSchnellDruckF9 || ZephirBaseForm4.Schnelldruck);
                }
            }
        }

        private void miFADrucken_Click(object sender, EventArgs e)
        {
            // The order print is delegated to the search panel, and nothing happens when the panel
            // is not a FertigungsauftragSuchPanel.
            if (MySuchPanel is FertigungsauftragSuchPanel suchPanel)
            {
                suchPanel.FADrucken();
            }
        }

        private void miFehlerSammelKarte_Click(object sender, EventArgs e)
        {
            // The user is asked to confirm only when the defect collection card was already
            // printed; answering No ends the handler.
            if (aktAuftrag.FehlerSammelGedruckt &&
                MessageBox.Show(this,
                                Lang("Die Fehlersammelkarte wurde  bereits gedruckt. Soll sie erneut gedruckt werden?"),
                                Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            // The filters map to IDs as in the other print handlers: work step entry 0 and an
            // empty personnel or machine choice become 0; this print never uses quick printing.
            FertigungsauftragDruck.FehlerSammelDruck(aktAuftrag, this, false, cobFilterArbeitsgang.SelectedIndex == 0 ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID, ucFilterPersonal.Ressource == null ? 0 : ucFilterPersonal.Ressource.ID, ucHistoryMaschine.Ressource == null ? 0 : ucHistoryMaschine.Ressource.ID);
            // The printed flag is set on the loaded order after the print call, so the next print
            // asks for confirmation.
            aktAuftrag.FehlerSammelGedruckt = true;
        }

        /// <summary>
        /// wenn ein Auftrag ausgewählt wurde, wird er fertiggestellt. Unvollständige
        /// Positionen werden nach Rückfrage mit den Sollwerten abgeglichen, noch nicht
        /// eingelagerte Mengen werden eingelagert.
        /// </summary>
        private void miFertigstellen_Click(object sender, EventArgs e)
        {
            // Completion works only with exactly one selected row, and it loads its own
            // Fertigungsauftrag from that row's Tag instead of using aktAuftrag.
            if (MySuchPanel.ActiveListView.SelectedItems.Count != 1)
            {
                return;
            }

            var datensatz = new Fertigungsauftrag((Int32)MySuchPanel.ActiveListView.SelectedItems[0].Tag);

            // Wird der Auftrag bereits von einem anderen Ressourcen behandelt?
            if (!DatensatzSperren())
            {
                return;
            }

            // The list collects the messages for conditions that block the target/actual matching
            // of the sub-positions.
            var alleBedingungenSindErfüllt = new ArrayList();
            if (!datensatz.UnterPositionenVollständig())
            {
                if (MessageBox.Show(this, Lang("Es sind noch nicht alle Auftragspositionen komplett bearbeitet.\nEs werden alle Istwerte mit den Sollwerten abgeglichen."), Sprachtools.S_Achtung, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                {
                    return;
                }

                // After the user confirms, the actual values of the sub-positions are matched with
                // the target quantity of the last position.
                datensatz.IstSollAbgleichUnterpositionen(alleBedingungenSindErfüllt, datensatz.LetztePosition.SollMenge, true, true, false, false);
            }
            // When any condition is unmet, the messages are cached and shown together, and the
            // order is left unfinished.
            if (alleBedingungenSindErfüllt.Count > 0)
            {
                ZephirEvents.BeginCacheEvents();
                ZephirEvents.Notification(Lang("Es sind einige Bedingungen noch nicht erfüllt um alle Positionen abzugleichen:"));
                ZephirEvents.Notification(Lang("\n"));
                foreach (String s in alleBedingungenSindErfüllt)
                {
                    ZephirEvents.Notification(s);
                    ZephirEvents.Notification(Lang("\n"));
                }

                ZephirEvents.EndCacheEvents(this);
                return;
            }
            // The main position is matched with its target values only after the sub-positions are
            // complete or matched.
            if (!datensatz.HauptPositionVollständig())
            {
                datensatz.IstSollAbgleichHauptPosition();
            }

            // With automatic storage set in the PPS setup, quantities not yet stored are stored
            // after an information message; without it the user may cancel, which stops the
            // completion.
            if (Einrichtung.PPSEinrichtung.GetEinrichtung().AutomatischEinlagern)
            {
                if (AutoEinlagern.EinlagerungNotwendig(datensatz))
                {
                    MessageBox.Show(
                        this,
                        Lang("Die noch nicht eingelagerten Mengen werden nun automatisch eingelagert."),
                        datensatz.VolleNummer,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);

                    AutoEinlagern.Einlagern(datensatz, this);
                }
            }
            else if (AutoEinlagern.EinlagerungNotwendig(datensatz))
            {
                if (MessageBox.Show(
                    this,
                    Lang("Es existieren noch nicht eingelagerte Mengen. \n Sollen diese automatisch eingelagert werden?"),
                    datensatz.VolleNummer,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Warning) == DialogResult.Cancel)
                {
                    return;
                }

                AutoEinlagern.Einlagern(datensatz, this);
            }

            // The completion date is taken from the database connection's clock, not from the
            // local clock.
            datensatz.FertiggestelltAm = new ZephirDate(dbConn.GetDateTime());
            // The status is changed from eingesteuert to abgeschlossen before the order is saved,
            // and edit mode is left after saving.
            FAStatiChanger.Eingesteuert2Abgeschlossen(datensatz);
            datensatz.Save();
            datensatz.LeaveEditmode();
            MySuchPanel.SucheBeginnen();
        }

        private void miGrobplanung_Click(object sender, EventArgs e)
        {
            // Rough planning opens only for exactly one selected row, on a freshly loaded order,
            // as a modal dialog that is disposed afterwards.
            if (MySuchPanel.ActiveListView.SelectedItems.Count == 1)
            {
                using (var Grobplanungsform = new Grobplanung(new Fertigungsauftrag((Int32)MySuchPanel.ActiveListView.SelectedItems[0].Tag)))
                {
                    Grobplanungsform.ShowDialog(this);
                }
            }
        }

        private void miLohnschein_Click(object sender, EventArgs e)
        {
            // The menu entry is stored as the last used print item before UpdateButtons, which
            // then decides whether printing is enabled.
            miLetztesDruck = miLohnschein;
            UpdateButtons();
            if (!tsDruckenDropDown.Enabled)
            {
                return;
            }

            // Printing again needs confirmation only when the wage slips were already printed.
            if (aktAuftrag.LohnscheinGedruckt &&
                MessageBox.Show(this,
                                Lang("Die Lohnscheine wurden bereits gedruckt. Sollen sie erneut gedruckt werden?"),
                                Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            // The work step, personnel and machine filters restrict the printed wage slips; 0
            // passes no restriction for that filter.
            FertigungsauftragDruck.DruckLohn(aktAuftrag, this, isSchnellDruckAltCtrl || isSchnellDruckF9,
                                             cobFilterArbeitsgang.SelectedIndex == 0
                                                 ? 0
                                                 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID,
                                             ucFilterPersonal.Ressource == null
                                                ? 0
                                                : ucFilterPersonal.Ressource.ID,
                                             ucHistoryMaschine.Ressource == null
                                                ? 0
                                                : ucHistoryMaschine.Ressource.ID);

            // After printing, the checkbox and the order flag are set and DruckstatusSichern is
            // called.
            cbLohnschein.Checked = true;
            aktAuftrag.LohnscheinGedruckt = true;
            DruckstatusSichern();
        }

        private void miLohnscheinSD_Click(object sender, EventArgs e)
        {
            if (!tsDruckenDropDown.Enabled)
            { //only when druck enabled
                return;
            }
            // The collective print can change the order's printed flag, so the checkbox is checked
            // afterwards only when that flag is set.
            LohnscheinSammeldruck(aktAuftrag);
            if (aktAuftrag.LohnscheinGedruckt)
            {
                cbLohnschein.Checked = true;
            }
        }

        private void miLohnscheinWB_Click(object sender, EventArgs e)
        {
            UpdateButtons();
            try
            {
                // Printing by work area also uses quick printing when the form's Schnelldruck
                // setting is on, and the buttons are updated before and after.
                FertigungsauftragDruck.LohnscheinNachWerkbereichDrucken(
                    aktAuftrag,
                    this,
                    isSchnellDruckAltCtrl || isSchnellDruckF9 || Schnelldruck,
                    cobFilterArbeitsgang.SelectedIndex == 0
                        ? 0
                        : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID,
                    ucFilterPersonal.Ressource == null ? 0 : ucFilterPersonal.Ressource.ID,
                    ucHistoryMaschine.Ressource == null ? 0 : ucHistoryMaschine.Ressource.ID);
            }
            catch (Exception ex)
            {
                // Any exception from printing is shown as a notification with its full text
                // instead of ending the handler.
                ZephirEvents.Notification(Lang("Ein Fehler ist aufgetreten.") + "\r\n" + ex);
            }
            UpdateButtons();
        }


        #endregion
    }
}
