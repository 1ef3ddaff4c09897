/*
 * Menu, toolbar and keyboard handlers of the production order form. Each one either opens a dialog
 * for the order selected in the search list, prints a document for the current order aktAuftrag,
 * or changes that order's material planning or scheduling inside an edit-mode bracket. The
 * single-document print handlers mostly run in the same order: store the item in miLetztesDruck,
 * call UpdateButtons, stop if tsDruckenDropDown is disabled, ask before reprinting when the
 * order's printed flag is set, print with the operation, staff and machine filters, then set the
 * flag and its check box and call DruckstatusSichern. Editing handlers call QueryEditmode before
 * changing the order and LeaveEditmode in a finally block, then refresh masks, buttons and the
 * search list. ProcessCmdKey maps keys onto these same handlers, and OnToolstripItemClick routes
 * toolbar clicks through SelectToolStripItemClickedCase.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using DatabaseLibrary;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

using FormularModul;


using WaWi.Pakete;

using PPS.Fertigungsaufträge.Lagerverwaltung;

using FiBuModul;
using PPS.Planung.Kapazitätsplanung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using PPS.Enumerations;

namespace PPS.Fertigungsaufträge {
    public partial class FertigungsauftragFormular: ZephirBaseForm3, IFertigungsauftragGetter {

        /// <summary>
        /// Manual material disposition. It needs the edit right and calls
        /// AktAuftragZumBearbeitenNeuLaden before reading Datensatz, so the cast sees the record
        /// that call leaves behind. A null record does nothing. Masks, buttons and the search list
        /// are refreshed only when Disponieren returns true.
        /// </summary>
        private void miManuellMaterialdisposition_Click(object sender, System.EventArgs e) {
            if (!HatRecht(RoleAccess.Edit)) return;
            AktAuftragZumBearbeitenNeuLaden();

            Fertigungsauftrag FA = (Fertigungsauftrag)Datensatz;
            if (FA != null) {
                try {
                    // QueryEditmode sits inside the try, so the finally calls LeaveEditmode even
                    // when entering edit mode or the disposition throws. Only ApplicationException
                    // is caught and shown. Other exceptions propagate after LeaveEditmode has run.
                    FA.QueryEditmode();
                    if (FertigungsauftragAktionen.Disponieren(FA, false)) {
                        MaskenLaden();
                        UpdateButtons();
                        MySuchPanel.SucheBeginnen();
                    }
                } catch (ApplicationException ex) {
                    ZephirEvents.Notification(ex);
                } finally {
                    FA.LeaveEditmode();
                }
            }
        }

        /// <summary>
        /// Opens only when exactly one row is selected. The row's Tag is cast to int and given to a
        /// new Fertigungsauftrag, so the dialog works on the selected row rather than on
        /// aktAuftrag.
        /// </summary>
        private void miMaterialentnahme_Click(object sender, System.EventArgs e) {
            if (!HatRecht(RoleAccess.Edit)) return;
            if (MySuchPanel.ActiveListView.SelectedItems.Count == 1) {
                using (MaterialentnahmeFormular MF = new MaterialentnahmeFormular(new Fertigungsauftrag((int)MySuchPanel.ActiveListView.SelectedItems[0].Tag))) {
                    MF.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Unlike the withdrawal handler, this one has no rights check, and any non-empty selection
        /// works: the first selected row is used. An ApplicationException from the dialog shows a
        /// warning box instead of a notification.
        /// </summary>
        protected void miMaterialkostenübersicht(object sender, System.EventArgs e) {
            Fertigungsauftrag fa = null;
            if (MySuchPanel.ActiveListView.SelectedItems.Count != 0) {
                fa = new Fertigungsauftrag((int)MySuchPanel.ActiveListView.SelectedItems[0].Tag);
            } else {
                return;
            }
            try {
                using (PPS.Fertigungsaufträge.Kalkulation.MaterialkostenDialog MKD = new PPS.Fertigungsaufträge.Kalkulation.MaterialkostenDialog(fa)) {
                    MKD.ShowDialog(this);
                }
            } catch (System.ApplicationException ex) {
                MessageBox.Show(this, ex.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void miMaterialliste_Click(object sender, System.EventArgs e) {
            // The item is stored and the buttons are refreshed before the enabled check, so the
            // check sees the state UpdateButtons leaves. The item is recorded even when printing
            // is then refused.
            miLetztesDruck = miMateriallisteKomplett;
            UpdateButtons();
            if (!this.tsDruckenDropDown.Enabled) {
                return;
            }
            // The reprint prompt appears only when MaterialGedruckt is already set. Answering No
            // returns before printing, so no flag or check box changes.
            if (aktAuftrag.MaterialGedruckt && System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Die Materialliste wurde bereits gedruckt. Soll sie erneut gedruckt werden?"), Sprachtools.S_Frage, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No) {
                return;
            }
            // Each filter becomes 0 when unset. Index 0 of cobFilterArbeitsgang counts as no
            // operation filter, otherwise the selected position's ID is used, and a null personnel
            // or machine resource also gives 0. Quick print is on when either the Alt+Ctrl flag or
            // the F9 flag is set.
            FertigungsauftragDruck.MAListeDrucken(aktAuftrag, this, isSchnellDruckAltCtrl || isSchnellDruckF9, cobFilterArbeitsgang.SelectedIndex == 0 ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID, ucFilterPersonal.Ressource == null ? 0 : ucFilterPersonal.Ressource.ID, ucHistoryMaschine.Ressource == null ? 0 : ucHistoryMaschine.Ressource.ID);
            // The check box and flag are set only after the print call returns, then
            // DruckstatusSichern is called. An exception from printing skips all three.
            cbMaterial.Checked = true;
            aktAuftrag.MaterialGedruckt = true;
            DruckstatusSichern();
        }

        /// <summary>
        /// Variant with subassemblies. It does not set miLetztesDruck or call UpdateButtons, always
        /// passes false for quick print, and sets only the MaterialGedruckt flag, not cbMaterial.
        /// </summary>
        private void miMateriallisteMitUnterbaugruppen_Click(object sender, System.EventArgs e) {
            if (!this.tsDruckenDropDown.Enabled) {
                return;
            }
            if (aktAuftrag.MaterialGedruckt && System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Die Materialliste wurden bereits gedruckt. Soll sie erneut gedruckt werden?"), Sprachtools.S_Frage, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No) {
                return;
            }
            FertigungsauftragDruck.MAListeMItUADruck(aktAuftrag, this, false, cobFilterArbeitsgang.SelectedIndex == 0 ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID, ucFilterPersonal.Ressource == null ? 0 : ucFilterPersonal.Ressource.ID, ucHistoryMaschine.Ressource == null ? 0 : ucHistoryMaschine.Ressource.ID);
            aktAuftrag.MaterialGedruckt = true;
            DruckstatusSichern();
        }

        /// <summary>
        /// Batch printing is left to MAListeSammeldruck, and the check box follows the flag
        /// afterwards. It is only ever set here, never cleared.
        /// </summary>
        private void miMateriallisteSD_Click(object sender, System.EventArgs e) {
            if (tsDruckenDropDown.Enabled) {
                MAListeSammeldruck(aktAuftrag);
                if (aktAuftrag.MaterialGedruckt) {
                    cbMaterial.Checked = true;
                }
            }
        }

        /// <summary>
        /// Post-calculation dialog for the first selected row, with no rights check. An
        /// ApplicationException becomes a warning box.
        /// </summary>
        private void miNachkalkulation_Click(object sender, System.EventArgs e) {
            if (MySuchPanel.ActiveListView.SelectedItems.Count > 0) {
                try {
                    using (PPS.Fertigungsaufträge.Kalkulation.NachKalkulationDialog NACHKD = new PPS.Fertigungsaufträge.Kalkulation.NachKalkulationDialog(new Fertigungsauftrag((int)MySuchPanel.ActiveListView.SelectedItems[0].Tag), false)) {
                        NACHKD.ShowDialog(this);
                    }
                } catch (System.ApplicationException ex) {
                    MessageBox.Show(this, ex.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void miNeuAngebot_Click(object sender, System.EventArgs e) {
            // Both new-entry items do nothing while tsNeuDropDown is disabled, so the menu follows
            // the toolbar button's enabled state.
            if (!tsNeuDropDown.Enabled) return;
            NeuAngebot();
        }

        private void miNeuLagerauftrag_Click(object sender, System.EventArgs e) {
            if (!tsNeuDropDown.Enabled) return;
            NeuLagerauftrag();
        }

        private void miPackanweisung_Click(object sender, System.EventArgs e) {
            miLetztesDruck = miPackanweisung;
            UpdateButtons();
            if (!this.tsDruckenDropDown.Enabled) {
                return;
            }
            if (aktAuftrag.PackanweisungGedruckt && System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Die Packanweisung wurde bereits gedruckt. Soll sie erneut gedruckt werden?"), Sprachtools.S_Frage, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No) {
                return;
            }
            // The packing plans are found through the article whose number equals the order
            // technology's TechnologieNummer. If no such article loads, the handler returns
            // without a message.
            WaWi.Artikel.Artikelstamm.Artikel Artikel = WaWi.Artikel.Artikelstamm.Artikel.TryLoad(aktAuftrag.Technologie.TechnologieNummer);
            if (Artikel == null) {
                return;
            }
            List<WaWi.Artikel.Artikelstamm.Folgeverarbeitung.PackplanZuordnung> Packplanlist = WaWi.Artikel.Artikelstamm.Folgeverarbeitung.PackplanZuordnung.Load(Artikel);
            WaWi.Artikel.Artikelstamm.Folgeverarbeitung.PackplanZuordnung PackplanZuordnung = null;
            // With zero plans an info box appears and nothing prints. With one plan it is used
            // directly. With several, the selection dialog decides, and any result other than OK
            // cancels the print.
            if (Packplanlist.Count == 0) {
                MessageBox.Show(this, Sprachtools.Translate("Es wurde kein Packplan für diesen Fertigungsauftrag gefunden."), Sprachtools.Translate("Kein Packplan vorhanden"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            } else if (Packplanlist.Count == 1) {
                PackplanZuordnung = Packplanlist[0];
            } else {
                using (PackplanAuswahlDialog Dialog = new PackplanAuswahlDialog(Artikel, Packplanlist)) {
                    if (Dialog.ShowDialog(this) != System.Windows.Forms.DialogResult.OK) {
                        return;
                    }
                    PackplanZuordnung = Dialog.PackplanZuordnung;
                }
            }
            // The chosen plan is passed to the print together with the quick-print setting. The
            // check box, the flag and DruckstatusSichern follow only after a successful print.
            FertigungsauftragDruck.PackanweisungDrucken(aktAuftrag, PackplanZuordnung, this, isSchnellDruckAltCtrl || isSchnellDruckF9);
            cbPackanweisung.Checked = true;
            aktAuftrag.PackanweisungGedruckt = true;
            DruckstatusSichern();
        }

        private void miProdDLSchein_Click(object sender, System.EventArgs e) {
            miLetztesDruck = miProdDLSchein;
            UpdateButtons();
            if (!tsDruckenDropDown.Enabled) {
                return;
            }
            if (aktAuftrag.DurchlaufGedruckt && System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Der Produktionsdurchlaufschein wurde bereits gedruckt. Soll er erneut gedruckt werden?"), Sprachtools.S_Frage, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No) {
                return;
            }
            FertigungsauftragDruck.ProdDLScheinDrucken(aktAuftrag, this, isSchnellDruckAltCtrl || isSchnellDruckF9, cobFilterArbeitsgang.SelectedIndex == 0 ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID, ucFilterPersonal.Ressource == null ? 0 : ucFilterPersonal.Ressource.ID, ucHistoryMaschine.Ressource == null ? 0 : ucHistoryMaschine.Ressource.ID);
            cbDurchlauf.Checked = true;
            aktAuftrag.DurchlaufGedruckt = true;
            DruckstatusSichern();
        }

        private void miProdDLScheinSD_Click(object sender, System.EventArgs e) {
            if (tsDruckenDropDown.Enabled) {
                ProdDLScheinSammeldruck(aktAuftrag);
                if (aktAuftrag.DurchlaufGedruckt) {
                    cbDurchlauf.Checked = true;
                }
            }
        }

        /// <summary>
        /// Run-through slip by work area. There is no enabled check, no reprint prompt and no
        /// printed flag, and quick print is also switched on by the Schnelldruck field. Any
        /// exception is caught and shown together with its full text, and UpdateButtons runs both
        /// before and after the print.
        /// </summary>
        private void miProdDLScheinWB_Click(object sender, System.EventArgs e) {
            UpdateButtons();
            try {
                FertigungsauftragDruck.ProduktionsDLSNachWerkbereichDrucken(aktAuftrag, this, isSchnellDruckAltCtrl || isSchnellDruckF9 || Schnelldruck, cobFilterArbeitsgang.SelectedIndex == 0 ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID, ucFilterPersonal.Ressource == null ? 0 : ucFilterPersonal.Ressource.ID, ucHistoryMaschine.Ressource == null ? 0 : ucHistoryMaschine.Ressource.ID);
            } catch (System.Exception ex) {
                ZephirEvents.Notification(Sprachtools.Translate("Ein Fehler ist aufgetreten.") + "\r\n" + ex?.ToString());
            }
            UpdateButtons();
        }

        /// <summary>
        /// Quality control card. The handler asks only when QualitaetsKontrollGedruckt is set,
        /// prints with quick print off and the usual filters, and then sets that flag.
        /// </summary>
        private void miQualitaetMessung_Click(object sender, System.EventArgs e) {
            if (aktAuftrag.QualitaetsKontrollGedruckt && System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Die Qualitätskontrollkarte wurde  bereits gedruckt. Soll sie erneut gedruckt werden?"), Sprachtools.S_Frage, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No) {
                return;
            }
            FertigungsauftragDruck.QualitaetskontrollDruck(aktAuftrag, this, false, cobFilterArbeitsgang.SelectedIndex == 0 ? 0 : ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID, ucFilterPersonal.Ressource == null ? 0 : ucFilterPersonal.Ressource.ID, ucHistoryMaschine.Ressource == null ? 0 : ucHistoryMaschine.Ressource.ID);
            aktAuftrag.QualitaetsKontrollGedruckt = true;
        }

        /// <summary>
        /// Needs a selection. The first row's order is built only so its ID can be passed to the
        /// target/actual comparison form.
        /// </summary>
        private void miSollIstVergleich_Click(object sender, System.EventArgs e) {
            Fertigungsauftrag fa = null;
            if (MySuchPanel.ActiveListView.SelectedItems.Count != 0) {
                fa = new Fertigungsauftrag((int)MySuchPanel.ActiveListView.SelectedItems[0].Tag);
            } else {
                return;
            }

            using (SollIstVergleichFormular form = new SollIstVergleichFormular(fa.ID)) {
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// Scheduling. It needs the edit right and reads the reloaded Datensatz. Nothing happens
        /// when the record is null.
        /// </summary>
        private void miTerminieren_Click(object sender, System.EventArgs e) {
            if (!HatRecht(RoleAccess.Edit)) return;
            AktAuftragZumBearbeitenNeuLaden();

            Fertigungsauftrag FA = (Fertigungsauftrag)Datensatz;
            if (FA != null) {
                // A non-empty result lists archived resources and opens a warning window. Any
                // result other than OK aborts before edit mode is entered.
                string archivierteRessourcen = FA.RessourcenArchiviert(Fertigungsauftrag.TERMINIEREN);
                if (archivierteRessourcen != "") {
                    using (TerminalEventLogWindow TERM = new TerminalEventLogWindow(archivierteRessourcen, Sprachtools.Translate("Fertigungsauftrag terminieren"), Sprachtools.Translate("Terminieren abbrechen"))) {
                        TERM.Text = Sprachtools.Translate("Ressourcen - Warnung");
                        if (TERM.ShowDialog(this) != System.Windows.Forms.DialogResult.OK) {
                            return;
                        }
                    }
                }
                try {
                    FA.QueryEditmode();
                    bool unteraufträgeTerminieren;
                    bool dispoAktualisieren;

                    DatabaseLibrary.ZephirDate datum;
                    Planungstyp typ;
                    Materialplanungstyp matTyp;
                    bool alteRBZverwenden = true;

                    // A rough-scheduled order needs confirmation. Yes deletes its
                    // grobterminierungposition rows and clears GrobterminierungAlsLetztes before
                    // the scheduling dialog opens, so cancelling that dialog later leaves the
                    // rough scheduling already deleted.
                    if (aktAuftrag.Grobterminiert) {
                        if (System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Der Fertigungsauftrag wurde bereits grobterminiert. Soll er trotzdem terminiert werden.\nMit ja wird die Grobterminierung gelöscht."), Sprachtools.Translate("Grobterminierung löschen"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No) {
                            return;
                        }
                        dbConn.nonquery("DELETE FROM grobterminierungposition WHERE AuftragID=" + aktAuftrag.ID.ToString());
                        aktAuftrag.GrobterminierungAlsLetztes = false;
                    }

                    // The order's stored scheduling settings fill the dialog's three option flags.
                    // The order's desired start and finish dates fill its dates.
                    Fertigungsauftrag.GetTerminierungsEinstellungenAusDB(aktAuftrag.ID, out bool sp, out bool sm, out bool ld);


                    using (PPS.Planung.Kapazitätsplanung.Einplanung.Controls.EinplanungDialog Dialog = new PPS.Planung.Kapazitätsplanung.Einplanung.Controls.EinplanungDialog(aktAuftrag.WunschStart, aktAuftrag.WunschFertig, sp, sm, ld)) {
                        if (Dialog.ShowDialog(this) != System.Windows.Forms.DialogResult.OK) {
                            return;
                        }

                        datum = Dialog.Datum;
                        // An empty date raises a notification and ends the method without
                        // scheduling.
                        if (datum == null) {
                            ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie ein Datum für die Terminierung an."));
                            return;
                        }
                        // All dialog results are copied into locals inside the using block, so
                        // they stay available after the dialog is disposed.
                        typ = Dialog.Typ;
                        matTyp = Dialog.MatTyp;
                        unteraufträgeTerminieren = Dialog.UnteraufträgeTerminieren;
                        dispoAktualisieren = Dialog.DispositionAktualisieren;
                        alteRBZverwenden = Dialog.AlteRBZverwenden;
                    }
                    // Scheduling runs with the dialog values, then SaveNoPos saves the order. The
                    // refresh happens only when both succeed, and an ApplicationException instead
                    // becomes a notification.
                    FertigungsauftragAktionen.Terminierung(true, FA, typ, matTyp, datum, unteraufträgeTerminieren, dispoAktualisieren, alteRBZverwenden);
                    FA.SaveNoPos();
                    MaskenLaden();
                    UpdateButtons();
                    MySuchPanel.SucheBeginnen();

                } catch (ApplicationException ex) {
                    ZephirEvents.Notification(ex);
                } finally {
                    aktAuftrag.LeaveEditmode();
                }
            }
        }

        /// <summary>
        /// Deleting the schedule follows the same rights check, reload and edit-mode bracket as
        /// scheduling.
        /// </summary>
        private void miTerminierungLöschen_Click(object sender, System.EventArgs e) {
            if (!HatRecht(RoleAccess.Edit)) return;
            AktAuftragZumBearbeitenNeuLaden();

            Fertigungsauftrag FA = (Fertigungsauftrag)Datensatz;
            if (FA != null) {
                try {
                    FA.QueryEditmode();
                    ArrayList alleUAuftraege;
                    // The message box asks for confirmation and returns the sub-orders through the
                    // out list. False ends the handler, and the finally still leaves edit mode.
                    if (!FA.TerminerungLöschenUnteraufträgeMsgBox(out alleUAuftraege)) {
                        return;
                    }

                    FertigungsauftragAktionen.TerminierungLöschen(FA);

                    string LogInfo = "";
                    // Each sub-order is unplanned inside its own edit-mode bracket. Any exception
                    // is collected as a "number: message" line, so one failure does not stop the
                    // rest. The log window appears only when at least one line was collected.
                    foreach (Fertigungsauftrag ua in alleUAuftraege) {
                        try {
                            ua.QueryEditmode();
                            PPS.Planung.Kapazitätsplanung.Einplanung.Ausplaner.Ausplanen(false, ua);
                        } catch (Exception ex) {
                            LogInfo += ua.VolleNummer + ": " + ex.Message + "\r\n";
                        } finally {
                            ua.LeaveEditmode();
                        }
                    }

                    if (LogInfo != "") {
                        using (EventLogWindow ELV = new EventLogWindow(LogInfo, Sprachtools.Translate("Terminierung löschen"))) {
                            ELV.ShowDialog(this);
                        }
                    }



                    MaskenLaden();
                    UpdateButtons();
                    MySuchPanel.SucheBeginnen();
                } catch (ApplicationException ex) {
                    ZephirEvents.Notification(ex);
                } finally {
                    aktAuftrag.LeaveEditmode();
                }
            }
        }

        /// <summary>
        /// Time overview for the form's record, with no rights check and no edit mode. Masks,
        /// buttons and the search list are refreshed afterwards.
        /// </summary>
        protected void miZeitübersicht(object sender, System.EventArgs e) {
            Fertigungsauftrag FA = (Fertigungsauftrag)Datensatz;
            if (FA != null) {
                FertigungsauftragAktionen.Zeitübersicht(FA);
                MaskenLaden();
                UpdateButtons();
                MySuchPanel.SucheBeginnen();
            }
        }
        /// <summary>
        /// Detaches EditForm_Closed from every edit form in formList and then drops the list, so
        /// Closed events from those forms no longer reach this form. The edit forms themselves are
        /// not closed here.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
            if (formList != null) {
                foreach (FertigungsauftragEditForm MF in formList.Values) {
                    MF.Closed -= new System.EventHandler(EditForm_Closed);
                }
                formList = null;
            }
            base.OnClosing(e);
        }
        /// <summary>
        /// Returns early unless the order, its technology, its main position and that position's
        /// SollMenge all exist. The positions and LEF tabs remove the stock and quantity tabs. The
        /// structure tab reinserts them at indexes 1 to 3, using tabMenge's absence to decide for
        /// all three. Every other tab loads its control with the matching evaluation type when it
        /// is selected.
        /// </summary>
        private void OnTabPageSelchanged(object sender, System.EventArgs e) {
            if (aktAuftrag == null || aktAuftrag.Technologie == null || aktAuftrag.HauptPosition == null || aktAuftrag.HauptPosition.SollMenge == null)
                return;

            if (tcUnten.SelectedTab == tabPositionen || tcUnten.SelectedTab == tabLEF) {
                tcUnten.TabPages.Remove(tabMenge);
                tcUnten.TabPages.Remove(tabLagerÜ);
                tcUnten.TabPages.Remove(tabLagerStruktur);
                tabStruktur.Text = Sprachtools.Translate("Mengenübersicht");
                if (tcUnten.SelectedTab == tabLEF) {
                    LefZuordnungenAnzeigen();
                }
            } else if (tcUnten.SelectedTab == tabStruktur) {
                if (!tcUnten.TabPages.Contains(tabMenge)) {
                    tcUnten.TabPages.Insert(1, tabLagerÜ);
                    tabLagerÜ.Text = Sprachtools.Translate("Lagerübersicht");
                    tcUnten.TabPages.Insert(2, tabLagerStruktur);
                    Sprachtools.ControlÜbersetzen(tabLagerStruktur);
                    tabLagerStruktur.Text = Sprachtools.Translate("Lagerstrukturübersicht");
                    tcUnten.TabPages.Insert(3, tabMenge);
                    Sprachtools.ControlÜbersetzen(tabMenge);
                    tabMenge.Text = Sprachtools.Translate("Mengenstückliste");
                }
                tabStruktur.Text = Sprachtools.Translate("Strukturstückliste");

                ucStruktur.FertigungsauftragAnzeigen(aktAuftrag, MengenAuswertArt.StrukturStückliste);
            } else if (tcUnten.SelectedTab == tabMenge) {
                ucMengen.FertigungsauftragAnzeigen(aktAuftrag, MengenAuswertArt.MengenStückliste);
            } else if (tcUnten.SelectedTab == tabLagerÜ) {
                ucLager.FertigungsauftragAnzeigen(aktAuftrag, MengenAuswertArt.LagerÜbersicht);
                Sprachtools.ControlÜbersetzen(tabLagerÜ);
            } else if (tcUnten.SelectedTab == tabLagerStruktur) {
                ucLagerStruktur.FertigungsauftragAnzeigen(aktAuftrag, MengenAuswertArt.LagerStrukturÜbersicht);
            }
        }
        /// <summary>
        /// Toolbar clicks are first mapped to an enum value. The two drop-down buttons act only
        /// when their button part was pressed, and every other item goes to the base class.
        /// </summary>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e) {
            switch (SelectToolStripItemClickedCase(e.ClickedItem)) {
                case eIC_FA_F.tsFunktionen:
                    AufträgeArchivieren();
                    break;
                case eIC_FA_F.tsFertigungsAngebotAbgelaufen:
                    AbgelaufeneAngeboteAnzeigen();
                    break;
                case eIC_FA_F.tsDruckenDropDown:
                    if (tsDruckenDropDown.ButtonPressed) {
                        base.OnDrucken();
                    }
                    break;
                case eIC_FA_F.tsNeuDropDown:
                    if (tsNeuDropDown.ButtonPressed) {
                        Neu();
                    }
                    break;
                default:
                    base.OnToolstripItemClick(e);
                    break;
            }
        }

        /// <summary>
        /// Compares the item by reference against the four toolbar items. Any other item gives
        /// None.
        /// </summary>
        private eIC_FA_F SelectToolStripItemClickedCase(ToolStripItem IC) {
            eIC_FA_F value;
            if (IC == tsFunktionen) { value = eIC_FA_F.tsFunktionen; } else if (IC == tsFertigungsAngebotAbgelaufen) { value = eIC_FA_F.tsFertigungsAngebotAbgelaufen; } else if (IC == tsDruckenDropDown) { value = eIC_FA_F.tsDruckenDropDown; } else if (IC == tsNeuDropDown) { value = eIC_FA_F.tsNeuDropDown; } else { value = eIC_FA_F.None; }
            return value;
        }
        /// <summary>
        /// While the multilingual text tabs have focus, a tab-selection key switches tabs and is
        /// consumed. The index is capped at 2, so a key for tab 5 selects tab 2.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            if (tcMehrsprachentexte.Focused) {
                int iTab = 0;
                if ((iTab = ZephirTastenBelegung.GetTabPageSelection(keyData)) != -1) {
                    tcMehrsprachentexte.SelectedIndex = Math.Min(iTab, 2);
                    tcMehrsprachentexte.Focus();
                    return true;
                }
            }
            switch (SelectKeyDruckCase(keyData)) {
                case eKCO_FA_F.FunktionArchivieren:
                    miAufträgeArchivieren_Click(null, null);
                    return true;
                case eKCO_FA_F.DruckMaterial:
                    miMaterialliste_Click(null, null);
                    return true;
                case eKCO_FA_F.DruckDurchlauf:
                    miProdDLSchein_Click(null, null);
                    return true;
                case eKCO_FA_F.DruckLohn:
                    miLohnschein_Click(null, null);
                    return true;
                case eKCO_FA_F.Schnelldruck:
                    Schnelldrucken();
                    return true;
                case eKCO_FA_F.Schnelldruck_Lohnschein:
                    // Each quick-print key sets the Alt+Ctrl flag and the pressed item, calls
                    // Drucken, and resets both after Drucken returns, so later clicks print
                    // normally again.
                    isSchnellDruckAltCtrl = true;
                    miGedrücktesItem = miLohnschein;
                    Drucken();
                    miGedrücktesItem = null;
                    isSchnellDruckAltCtrl = false;
                    return true;
                case eKCO_FA_F.Schnelldruck_ProdDLSchein:
                    isSchnellDruckAltCtrl = true;
                    miGedrücktesItem = miProdDLSchein;
                    Drucken();
                    miGedrücktesItem = null;
                    isSchnellDruckAltCtrl = false;
                    return true;
                case eKCO_FA_F.Schnelldruck_EtikettenDruck:
                    isSchnellDruckAltCtrl = true;
                    miGedrücktesItem = miEtikettenDruck;
                    Drucken();
                    miGedrücktesItem = null;
                    isSchnellDruckAltCtrl = false;
                    return true;
                case eKCO_FA_F.Schnelldruck_MaterialListe:
                    isSchnellDruckAltCtrl = true;
                    miGedrücktesItem = miMateriallisteKomplett;
                    Drucken();
                    miGedrücktesItem = null;
                    isSchnellDruckAltCtrl = false;
                    return true;
                case eKCO_FA_F.AuftragArchivieren:
                    AufträgeArchivieren();
                    return true;
                default:
                    // Keys that map to no case go to the base class, which decides whether they
                    // count as handled.
                    return base.ProcessCmdKey(ref msg, keyData);
            }
        }
    }
}
