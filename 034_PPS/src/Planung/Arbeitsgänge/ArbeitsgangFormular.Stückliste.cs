/*
 * Handles events for a work step form: importing bill-of-materials items into the work step's
 * in-house material list, writing field edits (number, scrap, run time, subtype, external-service
 * article) back to the work step, refreshing tab contents on tab change, storing list column
 * layouts on close, and mapping two keyboard shortcuts. The handlers share the current work step
 * object, the form's edit-mode flag and the loading flag. Most handlers write only while the work
 * step is in edit mode, and validation handlers cancel the focus change when writing throws.
 */
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Controls;
using PPS.Ressourcen.Werkzeug;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WaWi.Artikel;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Rabatte.Ansichten;
using WaWi.Stückliste;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Strukturen;

namespace PPS.Planung.Arbeitsgänge
{
    public partial class ArbeitsgangFormular : ZephirBaseForm3
    {
        /// <summary>
        /// Opens the bill-of-materials dialog in a loop: OK imports once and ends, Yes imports and
        /// reopens a fresh dialog for another import, and any other result ends without importing.
        /// </summary>
        private void miStückliste_Click(object sender, EventArgs e)
        {
            // Import requires a loaded work step with an in-house part that is in edit mode;
            // otherwise the click does nothing.
            if (this.arbeitsgang == null || this.arbeitsgang.Eigenleistung == null || !this.arbeitsgang.Editiermodus)
                return;
            DialogResult dialogResult;
            do
            {
                // A new dialog is created on each pass and disposed at the end of it, so no dialog
                // state carries over between imports.
                using (AGStücklistenDialog agStücklistenDialog = new AGStücklistenDialog(this.arbeitsgang, false))
                {
                    dialogResult = agStücklistenDialog.ShowDialog(this);
                    if (dialogResult == DialogResult.OK || dialogResult == DialogResult.Yes)
                    {
                        // Converts the chosen bill of materials into article/quantity entries,
                        // using the variable and fixed quantities and the sub-BOM choice from the
                        // dialog; an empty result only adds a warning to the log, and the import
                        // still runs and commits.
                        List<ArtikelMenge> artikelMengeList = agStücklistenDialog.Stückliste.ZuStammartikelliste(agStücklistenDialog.MengeVarPPSundVKE, agStücklistenDialog.MengeFixPPSundVKE, false, agStücklistenDialog.Unterstücklisten);
                        string message1 = artikelMengeList.Count == 0 ? Sprachtools.Translate("Aus der Stückliste konnten keine Artikel übertragen werden.\r\nStellen Sie sicher, dass die Stückliste keine Lieferantenbeistellungen enthält und nicht leer ist.") + "\r\n" : "";
                        try
                        {
                            // Every save in this import shares one database transaction, so an
                            // exception anywhere rolls back all saves made so far.
                            dbConn.BeginTransaction();
                            // num1 counts newly created material positions and num2 counts
                            // existing positions whose quantities were raised; both appear in the
                            // final summary.
                            int num1 = 0;
                            int num2 = 0;
                            foreach (ArtikelMenge artikelMenge in artikelMengeList)
                            {
                                EigenleistungMaterial line = null;
                                // Entries whose variable plus fixed quantity is zero are skipped
                                // and only noted in the log.
                                if (artikelMenge.MengeVarVKE + artikelMenge.MengeFixVKE == Decimal.Zero)
                                {
                                    message1 = message1 + artikelMenge.Meldungspräfix + Sprachtools.Translate("Menge ist 0") + "\r\n";
                                }
                                else
                                {
                                    foreach (EigenleistungMaterial eigenleistungMaterial in this.arbeitsgang.Eigenleistung.Materialien)
                                    {
                                        // A position matches on equal article ID; for IDs of 1 or
                                        // below the direct article description must match too.
                                        // Example: two direct entries with ID 1 and descriptions
                                        // "Schraube" and "Mutter" stay separate positions, while
                                        // two entries with ID 500 merge whatever their
                                        // descriptions.
                                        if (eigenleistungMaterial.Artikel.ID == artikelMenge.Artikel.ID && (artikelMenge.Artikel.ID > 1 || artikelMenge.Artikel.Bezeichnung == eigenleistungMaterial.DirektArtikelBezeichnung))
                                        {
                                            line = eigenleistungMaterial;
                                            break;
                                        }
                                    }
                                    string message2 = "";
                                    if (line == null)
                                    {
                                        // No match found, so a new position is built from the
                                        // entry with the dialog's reference and optional setting
                                        // before the quantity is added.
                                        line = new EigenleistungMaterial();
                                        line.InitArtikel(artikelMenge, agStücklistenDialog.Bezug, agStücklistenDialog.IstOptional);
                                        line.IsKundenbeistellung = artikelMenge.IstKundenbeistellung;
                                        line.Bemerkung = artikelMenge.Bemerkung;
                                        // When adding the quantity fails, the new position is
                                        // neither saved nor added to the list and is not counted;
                                        // only its message is kept.
                                        if (line.AddiereArtikelMenge(artikelMenge, agStücklistenDialog.Bezug, agStücklistenDialog.AusbringmengeAG, agStücklistenDialog.IstOptional, out message2))
                                        {
                                            // A new position is written to the database only when
                                            // both the work step and its in-house part already
                                            // have IDs; otherwise it lives only in the in-memory
                                            // material list until the work step is saved.
                                            if (arbeitsgang.ID > 0 && this.arbeitsgang.Eigenleistung.EigenleistungID > 0)
                                            {
                                                line.EigenleistungID = this.arbeitsgang.Eigenleistung.EigenleistungID;
                                                line.Save();
                                            }
                                            this.arbeitsgang.Eigenleistung.AddEigenleistungMaterial(line);
                                            ++num1;
                                            if (artikelMenge.MengeVarVKE > Decimal.Zero)
                                                message1 = message1 + artikelMenge.Meldungspräfix + Sprachtools.Translate("Var. Menge {0} hinzugefügt.", line.MengeVar.ToString(this.anzahlNachkomma)) + "\r\n";
                                            if (artikelMenge.MengeFixVKE > Decimal.Zero)
                                                message1 = message1 + artikelMenge.Meldungspräfix + Sprachtools.Translate("Fixe Menge {0} hinzugefügt.", line.MengeFix.ToString(this.anzahlNachkomma)) + "\r\n";
                                        }
                                    }
                                    else if (line.AddiereArtikelMenge(artikelMenge, agStücklistenDialog.Bezug, agStücklistenDialog.AusbringmengeAG, agStücklistenDialog.IstOptional, out message2))
                                    {
                                        // An existing position is saved whenever the in-house part
                                        // already has an ID.
                                        if (this.arbeitsgang.Eigenleistung.EigenleistungID > 0)
                                            line.Save();
                                        // Remarks merge: an empty remark takes the incoming one,
                                        // otherwise a non-empty incoming remark is appended on a
                                        // new line.
                                        if (line.Bemerkung.Trim() == "")
                                            line.Bemerkung = artikelMenge.Bemerkung;
                                        else if (artikelMenge.Bemerkung != "")
                                            line.Bemerkung = line.Bemerkung + "\r\n" + artikelMenge.Bemerkung;
                                        ++num2;
                                        // Reports the added PPS quantity and the new total, e.g.
                                        // existing variable quantity 2 plus imported 3 logs "um 3
                                        // auf 5".
                                        if (artikelMenge.MengeVarVKE > Decimal.Zero)
                                            message1 = message1 + artikelMenge.Meldungspräfix + Sprachtools.Translate("Var. Menge um {0} auf {1} erhöht", artikelMenge.MengeVarPPS.ToString(this.anzahlNachkomma), line.MengeVar.ToString(this.anzahlNachkomma)) + "\r\n";
                                        if (artikelMenge.MengeFixVKE > Decimal.Zero)
                                            message1 = message1 + artikelMenge.Meldungspräfix + Sprachtools.Translate("Fixe Menge um {0} auf {1} erhöht", artikelMenge.MengeFixPPS.ToString(this.anzahlNachkomma), line.MengeFix.ToString(this.anzahlNachkomma)) + "\r\n";
                                    }
                                    // Any message from adding the quantity is appended in every
                                    // case, whether adding succeeded or not.
                                    message1 += message2;
                                }
                            }
                            // Commit comes before the list refresh so the view shows the stored
                            // state.
                            dbConn.Commit();
                            this.FillMaterialListView();
                            // The summary goes after the per-article lines, and the whole log is
                            // shown in one modal window titled with the BOM number.
                            message1 = message1 + "\r\n" + Sprachtools.Translate("{0} Materialpositionen neu angelegt", num1.ToString()) + "\r\n" + Sprachtools.Translate("{0} Materialpositionen verändert", num2.ToString());
                            using (EventLogWindow eventLogWindow = new EventLogWindow(message1, Sprachtools.Translate("Import von Stückliste {0}", agStücklistenDialog.Stückliste.SL_Nummer)))
                                eventLogWindow.ShowDialog(this);
                        }
                        catch (Exception ex)
                        {
                            // On any exception the transaction is rolled back and the error shown;
                            // the loop condition is still checked, so a Yes result reopens the
                            // dialog even after a failed import.
                            dbConn.Rollback();
                            MessageBox.Show(this, ex.Message, Sprachtools.Translate("Fehler beim Import von Stückliste {0}", agStücklistenDialog.Stückliste.SL_Nummer), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            while (dialogResult == DialogResult.Yes);
        }

        /// <summary>
        /// Writes the entered number into the work step; a protected box or a work step not in edit
        /// mode leaves it untouched.
        /// </summary>
        private void nummerBox_Validating(object sender, CancelEventArgs e)
        {
            if (this.nummerBox.Protected)
                return;
            try
            {
                if (this.arbeitsgang == null || !this.arbeitsgang.Editiermodus)
                    return;
                this.arbeitsgang.ArbeitsgangNummer = this.nummerBox.Text;
                this.MakeChanged();
                this.UpdateButtons();
            }
            catch (Exception ex)
            {
                // If setting the number throws, the error is reported and focus stays in the box.
                ZephirEvents.Notification(ex);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Column layouts of the search panel's active list, the assembly, material and resource
        /// lists are stored before the base close logic runs.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            this.ucSuchPanel.ActiveListView.SaveListViewColumns();
            this.lvBaugruppen.SaveListViewColumns();
            this.lvMaterial.SaveListViewColumns();
            this.ucRessourcen.SaveListViewColumns();
            base.OnClosed(e);
        }

        /// <summary>
        /// The configured save-and-close key runs synchronisation and the create-new key runs the
        /// category sync handler; both are consumed, and all other keys go to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.SpeichernUndSchließen))
            {
                this.Synchronisieren();
                return true;
            }
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.NeuErstellen))
            {
                this.miKategorieSynch_Click(null, null);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Each tab's content is filled when that tab is selected, or for every tab at once while
        /// bearbeiten is true.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.AktArbeitsgang == null)
                return;
            if (this.tabControl.SelectedTab == this.tabArbeitsgang || this.bearbeiten)
            {
                this.FillStamm();
                // The usage-type box appears only for a usage type other than Ohne, and the
                // concept label and box only for Ohne, so exactly one of the two is visible.
                this.cobVerwendungsart.Visible = this.arbeitsgang.Verwendungsart != Verwendungsart.Ohne;
                this.laKonzept.Visible = this.cobKonzept.Visible = this.arbeitsgang.Verwendungsart == Verwendungsart.Ohne;
                this.ucSuchPanel.ActiveListView.Focus();
            }
            if (this.tabControl.SelectedTab == this.tabEigen || this.bearbeiten)
            {
                this.FillEigenleistung();
                this.ucSuchPanel.ActiveListView.Focus();
            }
            if (this.tabControl.SelectedTab == this.tabFremd || this.bearbeiten)
            {
                this.FillFremdleistung();
                this.InitBeistellungen();
                this.ucSuchPanel.ActiveListView.Focus();
            }
            if (this.tabControl.SelectedTab == this.tabHistory || this.bearbeiten)
            {
                this.FillHistory();
                this.ucSuchPanel.ActiveListView.Focus();
            }
            if (this.tabControl.SelectedTab == this.tabDokumente || this.bearbeiten)
            {
                this.FillDocControl();
                this.ucSuchPanel.ActiveListView.Focus();
            }
            // The technology list stores the ID of the work step it was filled for in its Tag, so
            // it refills only when Tag is empty or holds another work step's ID; bearbeiten does
            // not force this refill.
            if (this.tabControl.SelectedTab != this.tabTechnologien || this.lvTechnologien.Tag != null && (int)this.lvTechnologien.Tag == this.AktArbeitsgang.ID)
                return;
            this.FillTechnologieListview();
            this.ucSuchPanel.ActiveListView.Focus();
        }

        /// <summary>
        /// Copies the scrap setting into the in-house part and marks it modified; a throwing setter
        /// cancels the focus change.
        /// </summary>
        private void ucAusschuss_MyValidating(object sender, CancelEventArgs e)
        {
            if (this.arbeitsgang == null || !this.arbeitsgang.Editiermodus)
                return;
            try
            {
                this.arbeitsgang.Eigenleistung.AusschussObjekt = this.ucAusschuss.AusschussObjekt;
                this.arbeitsgang.Eigenleistung.Modified = true;
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// An output quantity without a unit shows an error and keeps focus in the control; this
        /// check runs whether or not the work step is in edit mode.
        /// </summary>
        private void ucBearbeitungsmenge_Validating(object sender, CancelEventArgs e)
        {
            if (this.ucBearbeitungsmenge.Einheit != null)
                this.ucBearbeitungsmenge.SetErrorprovider(null);
            else
            {
                ucBearbeitungsmenge.SetErrorprovider(Sprachtools.Translate("Bitte Ausbringmenge eingeben"));
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Copies the run time into the in-house part, marks it modified and refreshes the buttons;
        /// a throwing setter cancels the focus change.
        /// </summary>
        private void ucDurchlaufzeit_MyValidating(object sender, CancelEventArgs e)
        {
            if (this.arbeitsgang == null || !this.arbeitsgang.Editiermodus)
                return;
            try
            {
                this.arbeitsgang.Eigenleistung.Zeitobjekt = this.ucDurchlaufzeit.ZeitObjekt;
                this.arbeitsgang.Eigenleistung.Modified = true;
                this.UpdateButtons();
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// While not loading, a blocked article is replaced: if alternatives exist the user picks
        /// one and OK sets the successor's variant ID, cancelling clears the selection; without
        /// alternatives the selection is cleared and a notice is shown.
        /// </summary>
        private void ucFremdleistungArtikel_AuswahlGeändert(object sender, EventArgs e)
        {
            if (!this.isLoading && this.ucFremdleistungArtikel.Artikel != null && this.ucFremdleistungArtikel.Artikel.BasisArtikel.ArtikelSperre)
            {
                if (this.ucFremdleistungArtikel.Artikel.GetAlternativArtikel().Length != 0)
                {
                    using (PPSAlternativArtikelDlg alternativArtikelDlg = new PPSAlternativArtikelDlg(this.ucFremdleistungArtikel.Artikel))
                    {
                        if (alternativArtikelDlg.ShowDialog(this) == DialogResult.OK)
                            this.ucFremdleistungArtikel.DatensatzID = alternativArtikelDlg.ausgewählerArtikel.FolgeArtikel.VariantenID;
                        else
                            this.ucFremdleistungArtikel.Artikel = null;
                    }
                }
                else
                {
                    this.ucFremdleistungArtikel.Artikel = null;
                    MessageBox.Show(this, Sprachtools.Translate("Der ausgewählte Artikel ist gesperrt und kann deshalb dem Arbeitsgang nicht zugewiesen werden."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            // The supplier list always follows the finally selected article, including null.
            this.ucFremdleistungsanbieterliste.Artikel = this.ucFremdleistungArtikel.Artikel;
            // The work step is marked modified only when the article actually changes: none to
            // some, some to none, or a different ID; reselecting the same ID changes nothing.
            if (this.arbeitsgang != null && this.editiermodus)
            {
                if (this.arbeitsgang.FremdleistungArtikel == null && this.ucFremdleistungArtikel.Artikel != null)
                    this.arbeitsgang.SetModified();
                else if (this.arbeitsgang.FremdleistungArtikel != null && this.ucFremdleistungArtikel.Artikel != null)
                {
                    if (this.arbeitsgang.FremdleistungArtikel.ID != this.ucFremdleistungArtikel.Artikel.ID)
                        this.arbeitsgang.SetModified();
                }
                else if (this.arbeitsgang.FremdleistungArtikel != null && this.ucFremdleistungArtikel.Artikel == null)
                    this.arbeitsgang.SetModified();
            }
            // Suppliers can be edited only with an article selected and the form in edit mode.
            if (this.ucFremdleistungsanbieterliste.Artikel != null && this.editiermodus)
                this.ucFremdleistungsanbieterliste.Protected = false;
            else
                this.ucFremdleistungsanbieterliste.Protected = true;
            this.UpdateButtons();
        }

        private void ucUnterTyp_AuswahlGeändert(object sender, EventArgs e)
        {
            // A selected structure whose ID equals the work step structure type itself is ignored
            // and not stored as subtype.
            if (this.arbeitsgang == null || this.ucUnterTyp.StrukturenID == (int)StrukturTyp.Arbeitsgang)
                return;
            this.arbeitsgang.UnterTyp = this.ucUnterTyp.Struktur;
        }

        private void ucUnterTyp_Validating(object sender, CancelEventArgs e)
        {
            // Same rule as on selection change, applied again on validation so the subtype is also
            // written when focus leaves the control.
            if (this.arbeitsgang == null || this.ucUnterTyp.StrukturenID == (int)StrukturTyp.Arbeitsgang)
                return;
            this.arbeitsgang.UnterTyp = this.ucUnterTyp.Struktur;
        }

        private void ucWerkbereich_AuswahlGeändert(object sender, EventArgs e)
        {
            // Only marks the work step modified; outside edit mode a change of work area is not
            // recorded.
            if (this.AktArbeitsgang == null || !this.editiermodus)
                return;
            this.AktArbeitsgang.SetModified();
        }

        /// <summary>
        /// Disposes the designer component container when disposing managed resources, then the
        /// base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }
    }
}
