/*
 * Manages the lifecycle of the form's current work step (the `arbeitsgang` field): creating a
 * blank record, copying control values into it and saving, discarding edits, and updating costs
 * and resources from master data for one, the last searched, or all work steps. `Neu` and
 * `Speichern` both end by calling `UpdateButtons`, and `Verwerfen` calls it after its branches; it
 * derives the toolbar state from whether a record exists, is in edit mode, is modified or is new.
 * The `isLoading` flag is set around programmatic changes to the search list so that
 * `ArbeitsgangListView_SelectedIndexChanged` returns early and does not reload a record
 * mid-change. List rows carry the record ID in their `Tag`, which is how both `UpdateListview`
 * overloads and `Verwerfen` find the row again after a save or discard.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Ressourcen;
using WindowsControlLibrary.Base;
using DatabaseLibrary.Base;
using PPS.Organisationseinheiten;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using PPS.Planung.Technologien.Logging;
using PPS.Enumerations;
using WaWi.Artikel;
using WaWi.Geschäftspartner;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Globalization;
using System.Data;
using DatabaseLibrary;
using System.Collections.Generic;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Maschinen;
using System.Linq;
using System.ComponentModel;
using PPS.Planung.Technologien;
using AGBetriebsmittelDialog = PPS.Planung.Arbeitsgänge.AGMaterialDialog;

namespace PPS.Planung.Arbeitsgänge
{
    public partial class ArbeitsgangFormular : ZephirBaseForm3
    {
        #region Allgemeine Methoden
        /// <summary>
        /// Creates a blank work step and puts the form into edit mode. It returns early while a
        /// load is running, when the user cancels the save prompt for pending changes, or when the
        /// New button is disabled; only then are the mask cleared and edit mode entered.
        /// </summary>
        protected override void Neu()
        {
            try
            {
                if (isLoading)
                    return;
                if (!Speicherabfrage())
                    return;
                if (!tsNeu.Enabled) return;

                BearbeitenVerlassen(true);
                LeereMaskeLaden(tabControl);
                Editiermodus(true);
                //Speicherabfrage beim Tabwechsel ausschalten
                bearbeiten = true;
                // Kept true until every control below is set, so the list insertion and control
                // changes do not trigger the selection handler's reload.
                isLoading = true;
                arbeitsgang = new Arbeitsgang();

                // Marks the new object as changed. `Verwerfen` only rejects and removes the list
                // row when `Modified` is true, so without this a never-touched new record could
                // not be discarded.
                arbeitsgang.SetModified();

                cobDurchführungenSetzen(arbeitsgang.DurchführungenArt);
                nummerBox.Text = arbeitsgang.ArbeitsgangNummer;
                nummerBox.Focus();

                //Item im Listview hinzufügen
                //Muss vor dem Bearbeitungsstatus stehen!
                ListViewItem item = ucSuchPanel.ActiveListView.InsertNewItem(arbeitsgang.ID);
                // The row's `Tag` holds the ID so `FindByTag` in `UpdateListview` and `Verwerfen`
                // can locate this row later.
                item.SubItems[0].Text = arbeitsgang.ArbeitsgangNummer;
                item.Tag = arbeitsgang.ID;

                //werden im Datensatz gebraucht, weil bei Fremdleistung muss dann ausgewertet werden, ob die letzte Eintragung vorhandern war.
                checkEigen.Checked = true;
                checkFremd.Checked = false;
                checkTeilbar.Checked = false;

                // The combo index is taken from the enum value, and `Speichern` maps it back with
                // `Fertigungskonzept.GetByID(SelectedIndex)`, so the combo item order must match
                // the enum numbering.
                cobKonzept.SelectedIndex = (int)arbeitsgang.Fertigungskonzept;
                ucWerkbereich.Organisationseinheit = Werkbereich.GetStandardwerkbereich();

                //zum Auswerten ob gelöschte Eintragungen auch schon zum Bestand vorhanden waren
                tmpEign = checkEigen.Checked;
                // These baseline values are set the same way from a loaded record in the selection
                // handler; here they reflect the defaults just set on the check boxes.
                tmpFremd = checkFremd.Checked;
                tmpFB = freigeschaltetBox.Checked;

                tabControl.SelectedTab = tabArbeitsgang;
                nummerBox.Focus();
                MakeChanged();
                UpdateButtons();

                // wird im abgeleiteten Form benötigt um den Maßeinheitstyp zu selektieren
                cobEinheitkategorie.SelectedItem = EinheitKategorie.GetByID(arbeitsgang.EinheitKategorie);

                ucBearbeitungsmenge.WertEinheit = arbeitsgang.Bearbeitungsmenge;

                ucAusschuss.Init(arbeitsgang.Eigenleistung.AusschussObjekt);
                ucDurchlaufzeit.EditMode = true;
                ucAusschuss.EditMode = true;
                ucRessourcen.EditMode = true;
                // All five time values start at zero in the same unit fetched by ID, so the time
                // control and list columns 6 to 10 receive non-null values; `UpdateListview` skips
                // a column only when its value is null.
                Zeitobjekt zeitobjektNeu = new Zeitobjekt();
                zeitobjektNeu.TS = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(12));
                zeitobjektNeu.TPLohn = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(12));
                zeitobjektNeu.TPMasch = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(12));
                zeitobjektNeu.Wartezeit = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(12));
                zeitobjektNeu.Transportzeit = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(12));
                //Standarteinstellung für das Verhältnis Lohn/Masch sodass Lohn berechnet wird
                zeitobjektNeu.FaktorLohnTS = 100;
                // Wichtig, sonst gibt es bei einem evtl. Dialog-Abbruch Inkonsistenzen im Zeitobjekt
                arbeitsgang.Eigenleistung.Zeitobjekt = zeitobjektNeu;
                arbeitsgang.Eigenleistung.Modified = true;
                ucDurchschnittDauer.WertEinheit = new WertEinheit(0.0m, EinheitenTabelle.GetEinheitByID(14));
                ucDurchlaufzeit.Init(zeitobjektNeu);
                // Cleared only after all controls are filled, so handlers that check `isLoading`
                // ignore the setup changes above.
                isLoading = false;
                // The history entry is written at creation, before the record has been saved.
                Technologien.Logging.History.SaveLogInfo(Sprachtools.Translate("Der Arbeitsgang wurde angelegt."), arbeitsgang,
                    HistoryTables.Arbeitsgang);
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Forwards the filter flag to the search panel, which decides which records are listed.
        /// </summary>
        public void ShowOnlyActivated(bool Yes)
        {
            ucSuchPanel.ShowOnlyActivated(Yes);
        }

        /// <summary>
        /// Returns true only when the record passed validation and `Save` did not throw. The number
        /// check and the option check each show their own notice, so both can appear before the
        /// single combined return below.
        /// </summary>
        protected override bool Speichern()
        {
            if (nummerBox.Text.Trim() == "")
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte geben sie eine Nummer für den Arbeitsgang ein."));
            }

            // At least one of the three check boxes (split, external, own) must be ticked.
            if (!checkTeilbar.Checked && !checkFremd.Checked && !checkEigen.Checked)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte legen Sie fest, ob der Arbeitsgang eigenfertigbar und (oder) fremdfertigbar ist."));
            }

            if ((!checkTeilbar.Checked && !checkFremd.Checked && !checkEigen.Checked) 
                || nummerBox.Text.Trim() == "") return false;

            // Besides validating every control on the tab control, the Save button must be
            // enabled, which `UpdateButtons` allows only in edit mode for a new or modified
            // record.
            if (ValidateAllControls(tabControl) && tsSpeichern.Enabled)
            {
                try
                {
                    // Die zulöschenden Beistellungen müssen noch an das Objekt gehängt werden
                    arbeitsgang.Beistellungen = new List<BeistellartikelObjekt>();
                    // The list is rebuilt on every save from both list views, combining provided
                    // items and semi-finished items into one collection; the pending deletions are
                    // merged the same way.
                    arbeitsgang.Beistellungen.AddRange(lvBeistellungen.Beistellungen);
                    arbeitsgang.Beistellungen.AddRange(lvHalbzeug.Beistellungen);

                    arbeitsgang.zuLöschendeBeistellungen = new List<BeistellartikelObjekt>();
                    arbeitsgang.zuLöschendeBeistellungen.AddRange(lvBeistellungen.zuLöschendeLBS);
                    arbeitsgang.zuLöschendeBeistellungen.AddRange(lvHalbzeug.zuLöschendeLBS);
                    arbeitsgang.Bearbeitungsmenge = ucBearbeitungsmenge.WertEinheit;
                    // Captured before `Save` so the list refresh and the flag 64 check below use
                    // the state from before saving.
                    bool neu = arbeitsgang.IsNew;
                    arbeitsgang.AGHash = Arbeitsgang.GetHashCodeAG(arbeitsgang);

                    arbeitsgang.FremdleistungArtikel = ucFremdleistungArtikel.Artikel;
                    arbeitsgang.FixeKosten = tbFixeKosten.Value;
                    arbeitsgang.DurchschnittDauer = ucDurchschnittDauer.WertEinheit;
                    arbeitsgang.Fertigungskonzept = Fertigungskonzept.GetByID(cobKonzept.SelectedIndex);
                    // Zero is stored when no organisational unit is selected.
                    arbeitsgang.WerkbereichID = (ucWerkbereich.Organisationseinheit != null ? ucWerkbereich.Organisationseinheit.ID : 0);
                    arbeitsgang.UnterTyp = ucUnterTyp.Struktur;

                    // The multilingual long text is saved on its own before the record, and only
                    // when such a text exists.
                    if (tabSprachenLangtext.MehrsprachenText != null)
                        tabSprachenLangtext.Speichern();
                    LogBezeichnungUndNummer(arbeitsgang.IsNew);
                    // Validation problems come back as a returned exception object rather than
                    // being thrown; a non-null result only produces warnings, and the code below
                    // still refreshes the list, clears pending deletions and returns true.
                    ArbeitsgangNotValidException err = arbeitsgang.Save(true);
                    beistellungenInitialisiert = false;
                    if (err != null)
                    {
                        // Hinweis auf nichtvorhandene Werte bei der Fehlermeldung anzeigen.
                        string fehler = "";
                        // `Flags` is a bit field and each known bit appends one line. Example:
                        // Flags = 6 (2 + 4) gives the setter-without-setup-time line and the
                        // resource-without-processing-time line.
                        if ((err.Flags & 2) != 0)
                        {
                            fehler += Sprachtools.Translate("Dem Arbeitsgang wurde ein Einrichter zugewiesen aber keine Rüstzeit hinterlegt.") + "\r\n";
                        }
                        if ((err.Flags & 4) != 0)
                        {
                            fehler += Sprachtools.Translate("Dem Arbeitsgang wurde eine bearbeitende Ressource zugewiesen aber keine Bearbeitungszeit(Lohnleistung) hinterlegt.") + "\r\n";
                        }
                        if ((err.Flags & 8) != 0)
                        {
                            fehler += Sprachtools.Translate("Es wurden Maschinen als Ressourcen hinterlegt, welchen keine Bearbeitungszeiten zugewiesen wurde.") + "\r\n";
                        }
                        if ((err.Flags & 16) != 0)
                        {
                            fehler += Sprachtools.Translate("Es wurden einrichtende Ressourcen (Arbeitskräfte etc.) hinterlegt, welchen keine Rüstzeiten zugewiesen wurde.") + "\r\n";
                        }
                        if ((err.Flags & 32) != 0)
                        {
                            fehler += Sprachtools.Translate("Es wurden bearbeitende Ressourcen (Arbeitskräfte etc.) hinterlegt, welchen keine Bearbeitungszeiten zugewiesen wurde.") + "\r\n";
                        }
                        // Bit 64 (times but no resources) is suppressed when the record was new
                        // before saving and the own-production tab is active. Example: a new
                        // record saved from `tabEigen` with times entered gets no message for that
                        // bit.
                        if ((err.Flags & 64) != 0 && !(tabControl.SelectedTab == tabEigen && neu))
                        {
                            fehler += Sprachtools.Translate("Dem Arbeitsgang wurden Zeiten hinterlegt aber keine Ressourcen.") + "\r\n";
                        }
                        if ((err.Flags & 128) != 0)
                        {
                            fehler += Sprachtools.Translate("Dem Arbeitsgang wurden Ressourcen hinterlegt aber keine Zeiten.") + "\r\n";
                        }
                        // The message box appears only when at least one handled bit added text.
                        if (fehler != "")
                        {
                            MessageBox.Show(this, fehler, Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }

                    // For a record that was new, the currently selected row is updated directly;
                    // otherwise the row is looked up by the record ID in its `Tag`.
                    if (neu && ucSuchPanel.ActiveListView.SelectedItems.Count > 0)
                        UpdateListview(ucSuchPanel.ActiveListView.SelectedItems[0]);
                    else
                        UpdateListview();

                    MakeChanged();

                    // Own-production details are reloaded only when the record allows own
                    // production.
                    if (arbeitsgang.CanEigen)
                        FillEigenleistung();

                    // Resetting the modified state before `UpdateButtons` disables Save and
                    // Discard until the next change.
                    arbeitsgang.SetFalseModified();
                    UpdateButtons();
                    // Pending deletions are cleared only after a successful run, so an exception
                    // leaves them in place for another attempt.
                    lvBeistellungen.zuLöschendeLBS.Clear();
                    lvHalbzeug.zuLöschendeLBS.Clear();
                    return true;

                }
                catch (Exception ex)
                {
                    // Any exception from copying values or saving ends up here; the modified state
                    // is not reset, so Save stays available.
                    MessageBox.Show(this, ex.Message, Sprachtools.Translate("Arbeitsgang speichern"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            else
            {
                // Validation failed or Save was disabled: nothing is written and the buttons are
                // refreshed.
                UpdateButtons();
                return false;
            }

        }

        /// <summary>
        /// Updates costs and resources of work steps from master data. The dialog's first argument
        /// is true when no record is loaded or the record does not take values from master data,
        /// the second whether a record is loaded; its `Auswahlmodus` then chooses the current
        /// record (1), the last search selection (2) or all rows with `KopieNummer=0`.
        /// </summary>
        private void Synchronisieren()
        {
            if (!tsSync.Enabled) return;
            using (ArbeitsgangSynchronisierenDialog dlgSync =
                new ArbeitsgangSynchronisierenDialog(arbeitsgang == null || !arbeitsgang.WerteAusStamm,
                    arbeitsgang != null))
            {
                if (dlgSync.ShowDialog(this) == DialogResult.Cancel)
                    return;

                string sAlleGeloeschtenRessNamen = "";
                // When editing, the current record is saved first and edit mode left; the method
                // stops if saving failed while the record is still new or modified. After the run,
                // the `finally` block reloads the record and re-enters edit mode.
                bool wieder_editieren = editiermodus;
                if (wieder_editieren)
                {
                    try
                    {
                        if (!Speichern() && (arbeitsgang.Modified || arbeitsgang.IsNew))
                            return;
                        arbeitsgang.LeaveEditmode();
                    }
                    catch (ApplicationException ex)
                    {
                        // An `ApplicationException` from saving aborts the whole synchronisation
                        // with its message.
                        MessageBox.Show(this, Sprachtools.Translate("{0}\r\nSynchronisation abgebrochen.", ex.Message), Sprachtools.Translate("Fehler beim Speichern"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // Für diese Transaktion im Cache verbleiben
                RessourcenFactory.CacheDataFromDB = true;
                Maschine.CacheDataFromDB = true;
                Arbeitskraft.CacheDataFromDB = true;
                Lieferant.CacheDataFromDB_Lieferanten = true;

                try
                {
                    // Mode 1 handles a single record, hence the singular progress text.
                    ProgressDialogAsync.StartProgressbar(ZephirBaseForm4.MainWindow,(dlgSync.Auswahlmodus == 1 ? 
                        Sprachtools.Translate("Arbeitsgang wird synchronisiert...") :
                        Sprachtools.Translate("Arbeitsgänge werden synchronisiert...")));

                    if (dlgSync.Auswahlmodus == 1)
                    {
                        Arbeitsgang ag = arbeitsgang;
                        // Only records that take values from master data are updated, unless the
                        // dialog forces it for all. Names of removed resources accumulate in the
                        // shared string passed by `ref`.
                        if (ag.WerteAusStamm || dlgSync.ImmerWerteAusStamm)
                        {
                            ag.UpdateKostenEigenleistungRessourcen(dlgSync.InaktiveRessourcenLöschen, ref sAlleGeloeschtenRessNamen);
                        }
                    }
                    else if (dlgSync.Auswahlmodus == 2)
                    {
                        foreach (Arbeitsgang ag in ucSuchPanel.LetzteSuchauswahl)
                        {
                            if (ag.WerteAusStamm || dlgSync.ImmerWerteAusStamm)
                            {
                                ag.UpdateKostenEigenleistungRessourcen(dlgSync.InaktiveRessourcenLöschen, ref sAlleGeloeschtenRessNamen);
                            }
                        }
                    }
                    else //Alle synchronisieren
                    {
                        // The query reads the IDs of all rows with copy number zero; each one is
                        // loaded by ID and updated under the same rule as above.
                        using (
                            IDataReaderEx reader = dbConn.getResultReaderEx(
                                "SELECT ArbeitsgangID FROM arbeitsgang WHERE KopieNummer=0"))
                        {
                            while (reader.Read())
                            {
                                Arbeitsgang ag = new Arbeitsgang(reader.GetInt32("ArbeitsgangID"));
                                if (ag.WerteAusStamm || dlgSync.ImmerWerteAusStamm)
                                {
                                    ag.UpdateKostenEigenleistungRessourcen(dlgSync.InaktiveRessourcenLöschen, ref sAlleGeloeschtenRessNamen);
                                }
                            }
                        }
                    }

                    // When resources were removed, the progress bar is closed before the modal
                    // list window opens, and the resource control is refilled for the current
                    // record.
                    if (sAlleGeloeschtenRessNamen.Length > 0)
                    {
                        ProgressDialogAsync.DisposeProgressbar();
                        using (EventLogWindow dlgMaterialKopierenHinweis = new EventLogWindow(sAlleGeloeschtenRessNamen,
                            Sprachtools.Translate("Synchronisieren - Entfernte Ressourcen") + "\r\n\r\n"))
                            dlgMaterialKopierenHinweis.ShowDialog(this);
                        if(arbeitsgang != null) ucRessourcen.Init(arbeitsgang);
                    }
                }
                catch (Exception ex)
                {
                    // The error is rethrown wrapped in an `ApplicationException` with a translated
                    // message; the `finally` block still runs afterwards.
                    ProgressDialogAsync.DisposeProgressbar();
                    throw new ApplicationException(
                        Sprachtools.Translate("Es ist ein Fehler bei der Synchronisation aufgetreten.\r\n {0}",
                            ex.Message));
                }
                finally
                {
                    ProgressDialogAsync.DisposeProgressbar();
                    // The record is reloaded only if it was being edited before and is no longer
                    // in edit mode; reloading shows the updated costs and `Bearbeiten` switches
                    // back to editing.
                    if (wieder_editieren && !arbeitsgang.Editiermodus)
                    {
                        // Aktualisierte Kosten anzeigen und wieder zum Editieren wechseln
                        ArbeitsgangLaden(arbeitsgang.ID);
                        Bearbeiten();
                    }
                    RessourcenFactory.CacheDataFromDB = false;
                    Lieferant.CacheDataFromDB_Lieferanten = false;
                    Maschine.CacheDataFromDB = false;
                    Arbeitskraft.CacheDataFromDB = false;
                }
            }
        }

        /// <summary>
        /// Derives the toolbar from three states: no record, record in edit mode, record being
        /// viewed. In edit mode, Save and Discard need a new or modified record, and Copy is
        /// blocked for a new one that has never been saved; the Delete button is not set in that
        /// branch and keeps its previous state.
        /// </summary>
        protected override void UpdateButtons()
        {
            if (arbeitsgang == null)
            {
                tsNeu.Enabled = true;
                tsBearbeiten.Enabled = false;
                tsKopieren.Enabled = false;
                tsSpeichern.Enabled = false;
                tsVerwerfen.Enabled = false;
                tsLöschen.Enabled = false;
                tsDrucken.Enabled = false;
                tsHilfe.Enabled = true;
                tsBeenden.Enabled = true;
                // With no record, the resource control is shown and the hint label hidden.
                laErstSpeichernDannRessourcen.Visible = false;
                ucRessourcen.Visible = true;
            }
            else
            {
                if (arbeitsgang.Editiermodus)
                {
                    tsNeu.Enabled = true;
                    tsBearbeiten.Enabled = false;
                    if (arbeitsgang.Modified || arbeitsgang.IsNew)
                    {
                        tsSpeichern.Enabled = true;
                        tsVerwerfen.Enabled = true;
                        tsKopieren.Enabled = !arbeitsgang.IsNew;
                    }
                    else
                    {
                        tsSpeichern.Enabled = false;
                        tsVerwerfen.Enabled = false;
                        tsKopieren.Enabled = true;
                    }
                    tsDrucken.Enabled = true;
                    tsHilfe.Enabled = true;
                    tsBeenden.Enabled = true;
                }
                else
                {
                    tsNeu.Enabled = true;
                    tsBearbeiten.Enabled = true;
                    tsKopieren.Enabled = true;
                    tsSpeichern.Enabled = false;
                    tsVerwerfen.Enabled = false;
                    tsLöschen.Enabled = true;
                    tsDrucken.Enabled = true;
                    tsHilfe.Enabled = true;
                    tsBeenden.Enabled = true;
                }
                // For a new, unsaved record, the resource control is hidden and the label is shown
                // in its place; once the record has been saved they swap.
                laErstSpeichernDannRessourcen.Visible = arbeitsgang.IsNew;
                ucRessourcen.Visible = !arbeitsgang.IsNew;
            }
            miDatensatzÄnderungen.Enabled = arbeitsgang != null;
            // Synchronisieren schreibt die Arbeitsgänge und ihre Kopien: nur mit dem Recht, das Bearbeiten braucht
            tsSync.Enabled = PermSet.Edit;
            // The button state also depends on the search state passed in here.
            PrepareButtons(suche);
        }

        /// <summary>
        /// Refreshes the row whose `Tag` equals the current record ID; if no row is found only
        /// `isLoading` is toggled. Rows inserted by `Neu` start with fewer sub-items, so the loop
        /// pads them up to the column count before cells are written by index.
        /// </summary>
        private void UpdateListview()
        {
            isLoading = true;
            ListViewItem Lvi = ucSuchPanel.ActiveListView.FindByTag(arbeitsgang.ID);
            if (Lvi != null)
            {
                while (Lvi.SubItems.Count < ucSuchPanel.ActiveListView.Columns.Count)
                {
                    Lvi.SubItems.Add("");
                }
                Lvi.SubItems[0].Text = arbeitsgang.Nummer.ToString();
                Lvi.SubItems[1].Text = arbeitsgang.Bezeichnung;
                // Boolean columns are shown with the translated Yes and No texts.
                Lvi.SubItems[2].Text = arbeitsgang.Status ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                Lvi.SubItems[3].Text = arbeitsgang.CanEigen ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                Lvi.SubItems[4].Text = arbeitsgang.CanFremd ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                Lvi.SubItems[5].Text = arbeitsgang.CanSplit ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                // Each time column is written only when its value is non-null; otherwise the cell
                // keeps its previous text.
                if (arbeitsgang.Eigenleistung.Zeitobjekt.TS != null)
                    Lvi.SubItems[6].Text = arbeitsgang.Eigenleistung.Zeitobjekt.TS.ToString();
                if (arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn != null)
                    Lvi.SubItems[7].Text = arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn.ToString();
                if (arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch != null)
                    Lvi.SubItems[8].Text = arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch.ToString();
                if (arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null)
                    Lvi.SubItems[9].Text = arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.ToString();
                if (arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null)
                    Lvi.SubItems[10].Text = arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.ToString();
                Lvi.Tag = arbeitsgang.ID;
            }
            isLoading = false;
        }

        /// <summary>
        /// Same refresh as the overload above, but for a given row instead of one found by ID; a
        /// null row changes nothing apart from toggling `isLoading`.
        /// </summary>
        private void UpdateListview(ListViewItem Lvi)
        {
            isLoading = true;
            if (Lvi != null)
            {
                while (Lvi.SubItems.Count < ucSuchPanel.ActiveListView.Columns.Count)
                {
                    Lvi.SubItems.Add("");
                }
                Lvi.SubItems[0].Text = arbeitsgang.Nummer.ToString();
                Lvi.SubItems[1].Text = arbeitsgang.Bezeichnung;
                Lvi.SubItems[2].Text = arbeitsgang.Status ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                Lvi.SubItems[3].Text = arbeitsgang.CanEigen ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                Lvi.SubItems[4].Text = arbeitsgang.CanFremd ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                Lvi.SubItems[5].Text = arbeitsgang.CanSplit ? Sprachtools.S_Ja : Sprachtools.S_Nein;
                if (arbeitsgang.Eigenleistung.Zeitobjekt.TS != null)
                    Lvi.SubItems[6].Text = arbeitsgang.Eigenleistung.Zeitobjekt.TS.ToString();
                if (arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn != null)
                    Lvi.SubItems[7].Text = arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn.ToString();
                if (arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch != null)
                    Lvi.SubItems[8].Text = arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch.ToString();
                if (arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null)
                    Lvi.SubItems[9].Text = arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.ToString();
                if (arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null)
                    Lvi.SubItems[10].Text = arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.ToString();
                Lvi.Tag = arbeitsgang.ID;
            }
            isLoading = false;
        }

        /// <summary>
        /// Only with edit mode, an enabled Discard button and a modified record are changes
        /// rejected; otherwise edit mode is just left. Both paths end by clearing `bearbeiten`,
        /// refreshing the buttons and reloading the mask.
        /// </summary>
        protected override void Verwerfen()
        {
            if (editiermodus && tsVerwerfen.Enabled && arbeitsgang.Modified)
            {
                try
                {
                    if (arbeitsgang != null)
                    {
                        // The number is taken before `Reject` so the log entry names the record as
                        // it was shown.
                        string s=arbeitsgang.ArbeitsgangNummer;
                        arbeitsgang.Reject();
                        beistellungenInitialisiert = false;
                        Technologien.Logging.History.SaveLogInfo(Sprachtools.Translate("Der Arbeitsgang {0} wurde verworfen.",s), arbeitsgang, HistoryTables.Arbeitsgang);
                        Editiermodus(false);
                        ucDurchlaufzeit.EditMode = false;
                        ucAusschuss.EditMode = false;
                        ucRessourcen.EditMode = false;
                        // A rejected new record has no stored counterpart: its list row is removed
                        // and the field set to null, so `UpdateButtons` falls into the no-record
                        // state. `isLoading` keeps the row removal from triggering a reload
                        // through the selection handler.
                        if (arbeitsgang.IsNew)
                        {
                            isLoading = true;
                            ListViewItem Lvi = ucSuchPanel.ActiveListView.FindByTag(arbeitsgang.ID);
                            ucSuchPanel.ActiveListView.Items.Remove(Lvi);
                            arbeitsgang = null;
                            isLoading = false;
                        }
                        MakeChanged();
                    }
                }
                catch (Exception ex)
                {
                    ZephirEvents.Notification(ex);
                }
            }
            else
            {
                Editiermodus(false);
                ucDurchlaufzeit.EditMode = false;
                ucAusschuss.EditMode = false;
                ucRessourcen.EditMode = false;
            }
            bearbeiten = false;
            UpdateButtons();
            MaskenLaden();
        }

        #endregion

        #region Beistellungen

        // Verwende ich um die GetBeistellwert zu schneller zu machen
        public void WertBeistellungenInitialize()
        {
            // Sums the value of the items in `lvBeistellungen` into `arbeitsgang.Beistellwert`.
            // Unit price is rounded to two decimals; surcharge unit 0 adds an absolute amount per
            // piece, unit 1 a percentage. Example: price 10.00, surcharge 2, quantity 3 gives 36
            // with unit 0 and 30.6 with unit 1. Items without an article or with another surcharge
            // unit add nothing.
            if (lvBeistellungen.Beistellungen == null) return;
            decimal beistellWert = 0.00M;
            foreach (BeistellartikelObjekt beistellung in lvBeistellungen.Beistellungen)
            {
                if (beistellung.Artikel != null)
                {
                    if (beistellung.ZuschlagEinheit == 0)
                        beistellWert += (decimal.Round(beistellung.Artikel.EP, 2) + beistellung.Zuschlag) *
                                        beistellung.Menge;
                    else if (beistellung.ZuschlagEinheit == 1)
                        beistellWert += decimal.Round(beistellung.Artikel.EP, 2) *
                                        (1M + (beistellung.Zuschlag / 100)) * beistellung.Menge;
                }
            }
            arbeitsgang.Beistellwert = beistellWert;
        }
        #endregion

        #region Materialdialoge

        /// <summary>
        /// When the sender is the dialog (an alias of `AGMaterialDialog`), its own-production
        /// material is converted into a material position with `false` as second argument.
        /// </summary>
        private void agbs_AddEigenleistungHandler(object sender, EventArgs e)
        {
            if (sender is AGBetriebsmittelDialog)
            {
                AGBetriebsmittelDialog dlg = sender as AGBetriebsmittelDialog;
                if (dlg != null) EigenleistungMaterialZuMaterialpositionUmwandeln(dlg.EigenMaterial, false);
            }
        }

        /// <summary>
        /// Writes the dialog's material and refills the material list; only an
        /// `ApplicationException` is turned into a notification, any other exception propagates.
        /// </summary>
        private void agb_UpdateEigenleistungHandler(object sender, EventArgs e)
        {
            if (sender is AGBetriebsmittelDialog)
            {
                AGBetriebsmittelDialog dlgAgb = (AGBetriebsmittelDialog)sender;
                try
                {
                    EigenleistungMaterial em = dlgAgb.EigenMaterial;
                    if (em != null)
                    {
                        em.Update();
                        lvMaterial.FillMaterialListView();
                    }
                }
                catch (ApplicationException ex)
                {
                    ZephirEvents.Notification(ex.Message);
                }
            }
        }

        #endregion

        #region SchließeFenster, Allgemeine Methoden und Events

        /// <summary>
        /// Wenn auf einem Listviewitem Activate ausgelöst wird, soll bearbeiten aktiviert werden.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ArbeitsgangListView_ItemActivate(object sender, EventArgs e)
        {
            Bearbeiten();
        }

        private void ArbeitsgangListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores selection changes made by code (`isLoading`) and those the user cancels at
            // the save prompt.
            if (isLoading || !Speicherabfrage()) return;
                     
            bool hatFokus = ucSuchPanel.ActiveListView.Focused;
            if (ucSuchPanel.ActiveListView.SelectedItems.Count > 0)
            {
                // The record ID comes from the `Tag` of the first selected row.
                ArbeitsgangLaden((int)ucSuchPanel.ActiveListView.Items[ucSuchPanel.ActiveListView.SelectedIndices[0]].Tag);
                MakeChanged();

                // These values are the baseline the form keeps from the freshly loaded record.
                tmpBezeichnung = arbeitsgang.Bezeichnung;
                tmpNummer = arbeitsgang.Nummer;
                tmpEign = arbeitsgang.CanEigen;
                tmpFremd = arbeitsgang.CanFremd;
                tmpFB = arbeitsgang.Status;
                tmpUntertyp = arbeitsgang.UnterTyp;
                tmpWerkbereich = arbeitsgang.Werkbereich;

                lvMaterial.Arbeitsgang = arbeitsgang;
            }
            else
            {
                // Without a selection the form switches to its no-record state.
                KeinArbeitsgangAusgewählt();
            }
            UpdateButtons();
            MaskenLaden(false);
            // Loading can move the focus away, so it is returned to the list when the list had it
            // before.
            if (hatFokus)
                ucSuchPanel.ActiveListView.Focus();
        }

        private void beschreibungRTFBox_Validating(object sender, CancelEventArgs e)
        {
            // A protected box means the text must not be taken over, so validation is skipped.
            if (beschreibungRTFBox.Protected) return;

            try
            {
                // The RTF text is copied into the record only while it is being edited.
                if (arbeitsgang != null && arbeitsgang.Editiermodus)
                {
                    arbeitsgang.BeschreibungRTF = beschreibungRTFBox.Rtf;
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
                // Cancelling validation keeps the focus in the box after the error has been
                // reported.
                e.Cancel = true;
            }
        }

        #endregion
    }
}
