/*
 * Manages the assignment list of the single-unit production planning board: editing its date
 * range, dragging rows within it or dropping items into it, finding the display window, reloading
 * the drawing panel and rebuilding the message list. Date fields are clamped and snapped to whole
 * months. ErmittleAnzeigeZeitfenster passes the chosen window to panelZeichenbereich, and Neuladen
 * then fills the panel with entries for that window before UpdateMeldungen refills lvMeldungen. A
 * drag runs MouseDown, which arms DragDropMode, then MouseMove, which creates LEFdragDropItem past
 * the DRAGPIXEL threshold, then MouseUp, which performs the drop. Shared state includes geladen,
 * editiermodus, dragCount and LEFdragDropItem.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Einrichtung;
using PPS.Planung.Kapazitätsplanung;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using System.Linq;
using System.Drawing;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public partial class LeitstandEinzelfertigungFormular : ZephirBaseForm2, IFertigungsauftragGetter
    {
        #region private Methoden
        /// <summary>
        /// Runs when the end-date field is left. It clamps the end date to the data limits and
        /// keeps the start no later than the end and no more than five years before it. It then
        /// moves the start to the first of its month and the end to the last of its month.
        /// </summary>
        private void dt_Bis_Leave(object sender, EventArgs e)
        {
            // With no end date, nothing is changed, not even the start date.
            if (dt_Bis.ZephirValue == null) return;

            // innerhalb der durch die Datenbasis vorgegebenen Grenzen
            if (dt_Bis.ZephirValue.Date < LeitstandEF.MINDATE) dt_Bis.ZephirValue = LeitstandEF.MINDATE;
            else if (dt_Bis.ZephirValue.Date > LeitstandEF.MAXDATE) dt_Bis.ZephirValue = LeitstandEF.MAXDATE;

            // werden die beiden Daten untereinander verändert, so muss ein Intervall herauskommen, das höchstens 5 Jahre lang ist
            if (dt_Von.ZephirValue != null && dt_Bis.ZephirValue.Date < dt_Von.ZephirValue.Date) dt_Von.ZephirValue = new ZephirDate(dt_Bis.ZephirValue.Date);
            if (dt_Von.ZephirValue != null && dt_Bis.ZephirValue.Date > dt_Von.ZephirValue.Date.AddYears(5)) dt_Von.ZephirValue = new ZephirDate(dt_Bis.ZephirValue.Date.AddYears(-5));
            // Subtracting Day-1 days gives the 1st of the month, so a start on the 17th goes back
            // 16 days.
            if (dt_Von.ZephirValue != null) dt_Von.ZephirValue = new ZephirDate(dt_Von.ZephirValue.Date.AddDays(1 - dt_Von.ZephirValue.Date.Day)); // 1. des Monats ermitteln
            // An end on the 10th becomes the 10th of the next month, and subtracting 10 days gives
            // the last day of the entered month, whatever its length.
            DateTime d = dt_Bis.ZephirValue.Date.AddMonths(1);
            dt_Bis.ZephirValue = new ZephirDate(d.AddDays(-d.Day)); // 1. des Folgemonats minus 1 Tag = letzter des eingegebenen Monats
        }
        /// <summary>
        /// Derives toolbar and navigation state from editiermodus, geladen, the time-scale index
        /// and the current tab, list focus and selection.
        /// </summary>
        protected override void UpdateButtons()
        {
            tsAngebotEinplanen.Enabled = editiermodus;
            tsAuftragEinplanen.Enabled = editiermodus;
            tsBearbeiten.Enabled = editiermodus;
            // zeitskalenAuflösungIndex ranges over the indices of GetAnzeigeModi(), from 0 to
            // Length-1, and each button is disabled at its end of that range.
            tsGrößerZeit.Enabled = geladen && zeitskalenAuflösungIndex > 0;
            tsKleinerZeit.Enabled = geladen && zeitskalenAuflösungIndex < PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Anzeigemodus.GetAnzeigeModi().Length - 1;
            tsGrößerRes.Enabled = geladen;
            tsKleinerRes.Enabled = geladen;
            dtGoto.Enabled = geladen;
            // Exactly one of the two row-height buttons is visible, depending on BreiteBalken.
            tsGrößerRes.Visible = !panelZeichenbereich.BreiteBalken;
            tsKleinerRes.Visible = panelZeichenbereich.BreiteBalken;
            buAnfang.Enabled = geladen;
            buEnde.Enabled = geladen;
            buVor.Enabled = geladen;
            buZurück.Enabled = geladen;
            // Delete needs edit mode, the assignments tab, a focused lvZuordnungen and at least
            // one selected row.
            tsLöschen.Enabled = editiermodus && tabControl.SelectedTab == tabZuordnungen && lvZuordnungen.Focused && lvZuordnungen.SelectedItems.Count > 0;
            // This final assignment sets tsBearbeiten: editing is allowed for exactly one
            // deletable row, or for any selection in the focused search result list on the search
            // tab.
            tsBearbeiten.Enabled = (tsLöschen.Enabled && lvZuordnungen.SelectedItems.Count == 1) || (editiermodus && tabControl.SelectedTab == tabSuche && lvLefZuordnungen.Focused && lvLefZuordnungen.SelectedItems.Count > 0);
        }
        private void lvZuordnungen_MouseDown(object sender, MouseEventArgs e)
        {
            // The drag state is reset before the hit test, so clicking empty space or clicking
            // outside edit mode also clears any leftover drag.
            ResetDragDrop();

            ListViewItem it = lvZuordnungen.GetItemAt(e.X, e.Y);
            if (it == null || !editiermodus) return;
            Cursor = Cursors.Default;

            // The start point is the reference for the DRAGPIXEL movement threshold checked in
            // MouseMove.
            dragStartPoint = e.Location;

            DragDropMode = true;
        }
        private void lvZuordnungen_MouseUp(object sender, MouseEventArgs e)
        {
            // A drop happens only when a drag item exists and dragCount has reached DRAGPIXEL.
            // MouseMove or DropOnListView sets that value, and MouseLeave sets dragCount back to
            // 0. In every other case the drag is only reset.
            if (DragDropMode && editiermodus && LEFdragDropItem != null && dragCount == LeitstandEF.DRAGPIXEL)
            {
                LeitstandEFdragDropItem li = LEFdragDropItem;
                // Only plain move drags (NORESIZE) can be dropped here; other modes are discarded.
                if (li.Mode != LEFdragMode.NORESIZE)
                {
                    ResetDragDrop();
                    return;
                }
                Point p = new Point(e.X, e.Y);
                ListViewItem it = lvZuordnungen.GetItemAt(p.X, p.Y);
                // Dropping below the last row gives index Items.Count, which appends the row.
                int index = it == null ? lvZuordnungen.Items.Count : it.Index;
                // For a drag within this list, only the first dragged row is moved, and afterwards
                // the target index is the only selected row.
                if (li.Source == lvZuordnungen && li.ListViewItems != null && li.ListViewItems.Count > 0)
                {
                    lvZuordnungen.MoveFromTo(li.ListViewItems[0].Index, index);
                    foreach (ListViewItem lvi in lvZuordnungen.Items)
                    {
                        lvi.Selected = lvi.Index == index;
                    }
                }
                else if (li.LEFzuordnungen != null && li.LEFzuordnungen.Count > 0)
                {
                    // For a drag from another source, only the first LEFzuordnung is used. Its
                    // drawing object is cleared, a row with one sub-item per column is built and
                    // inserted, the item is removed from its source, and then the assignment is
                    // saved.
                    ListViewItem lvi = new ListViewItem(new string[lvZuordnungen.Columns.Count]);
                    LEFzuordnung lefz = li.LEFzuordnungen[0];
                    lefz.SetZeichenObjekt(null);
                    AddLEFzuordnung2lvi(lefz, lvi);
                    lvZuordnungen.Items.Insert(index, lvi);
                    if (li.Source != null) li.Source.Remove(li, null);
                    // If saving throws, the drag is reset and the board is reloaded through
                    // Neuladen, and no further updates are made.
                    try
                    {
                        lefz.Save();
                    }
                    catch
                    {
                        ResetDragDrop();
                        Neuladen();
                        return;
                    }
                    if (geladen) panelZeichenbereich.AktualisiereSortierung(lefz);
                    UpdateMeldungen();
                    AktuelleZuordnung = lefz;
                }
                // After a reorder to index Items.Count, that index has no row, so the selection is
                // set only when it exists.
                if (lvZuordnungen.Items.Count > index)
                {
                    lvZuordnungen.Items[index].Selected = true;
                }
                // The panel updates run in this order: work overview, row heights, then repaint.
                panelZeichenbereich.AktualisiereArbeitsübersicht();
                panelZeichenbereich.ZeilenHöheBerechnen();
                panelZeichenbereich.Refresh();
            }
            ResetDragDrop();
        }
        /// <summary>
        /// Writes the assignment's fields into the sub-items by each column's Index, so lvi must
        /// already have a sub-item for every column. The assignment is stored in lvi.Tag, where
        /// MouseMove reads it back with a cast.
        /// </summary>
        private void AddLEFzuordnung2lvi(LEFzuordnung lefz, ListViewItem lvi)
        {
            lvi.SubItems[chZRAGBez.Index].Text = lefz.Bezeichnung;
            lvi.SubItems[chZRAGNr.Index].Text = lefz.ArbeitsgangNummer;
            lvi.SubItems[chZRArtBez.Index].Text = lefz.ArtikelBezeichnung;
            lvi.SubItems[chZRArtNr.Index].Text = lefz.ArtikelNummer;
            lvi.SubItems[chZRFA.Index].Text = lefz.FertigungsauftragVolleNummer;
            lvi.SubItems[chZRAuftrag.Index].Text = lefz.BelegeString;
            lvi.SubItems[chZRKommentar.Index].Text = lefz.Kommentar;
            // Items that are not Eigenleistung get the translated "FL" suffix after the position.
            lvi.SubItems[chZRPos.Index].Text = lefz.PositionAGinFA + (lefz.IsEigenleistung ? "" : " " + Sprachtools.Translate("FL"));

            lvi.SubItems[chZRRüst.Index].Text = lefz.BearbTypToString;

            // Minutes are converted to seconds for Time2String, so 1.5 minutes become 90. If
            // formatting throws, the text stays empty and this Tag is not set. When gross time
            // cannot be determined, only Tag 0 is written.
            if (lefz.BruttoMinutenBestimmbar)
            {
                try
                {
                    lvi.SubItems[chZRZeitBrutto.Index].Text = WertEinheit.Time2String((uint)(lefz.BruttoMinuten * 60), PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                    lvi.SubItems[chZRZeitBrutto.Index].Tag = lefz.BruttoMinuten;
                }
                catch { }
            }
            else
            {
                try
                {
                    lvi.SubItems[chZRZeitBrutto.Index].Tag = 0;
                }
                catch { }
            }
            try
            {
                lvi.SubItems[chZRZeitNetto.Index].Text = WertEinheit.Time2String((uint)(lefz.NettoMinuten * 60), PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
            }
            catch { }
            // The net Tag is written even when formatting the net text failed.
            lvi.SubItems[chZRZeitNetto.Index].Tag = lefz.NettoMinuten;

            lvi.SubItems[chZRKunden.Index].Text = lefz.KundenString;

            lvi.Tag = lefz;
        }
        /// <summary>
        /// Has two phases. Once armed, with a selection and no drag item yet, a move of strictly
        /// more than DRAGPIXEL on either axis collects all selected rows and their assignments into
        /// a NORESIZE drag item, noting whether the right button is held. Setting dragCount to
        /// DRAGPIXEL makes the drag droppable at once.
        /// </summary>
        private void lvZuordnungen_MouseMove(object sender, MouseEventArgs e)
        {
            if (DragDropMode && editiermodus && LEFdragDropItem == null && lvZuordnungen.SelectedItems.Count > 0)
            {
                if (Math.Abs(e.X - dragStartPoint.X) > LeitstandEF.DRAGPIXEL || Math.Abs(e.Y - dragStartPoint.Y) > LeitstandEF.DRAGPIXEL)
                {
                    List<ListViewItem> li = new List<ListViewItem>();
                    List<LEFzuordnung> le = new List<LEFzuordnung>();
                    foreach (ListViewItem lvi in lvZuordnungen.SelectedItems)
                    {
                        li.Add(lvi);
                        le.Add((LEFzuordnung)lvi.Tag);
                    }
                    dragCount = LeitstandEF.DRAGPIXEL;
                    Cursor = Cursors.SizeAll;
                    LEFdragDropItem = new LeitstandEFdragDropItem(lvZuordnungen, li, le, this, e.Button == MouseButtons.Right, LEFdragMode.NORESIZE, 0, 0);
                }
            }
            // After MouseLeave has set dragCount to 0, each later move adds one until DRAGPIXEL is
            // reached again, and only then is a drop accepted and the move cursor restored.
            if (DragDropMode && editiermodus && LEFdragDropItem != null && dragCount < LeitstandEF.DRAGPIXEL)
            {
                dragCount++;
                if (dragCount == LeitstandEF.DRAGPIXEL) Cursor = Cursors.SizeAll;
            }
        }

        /// <summary>
        /// Setting dragCount to 0 stops a MouseUp right after leaving the list from dropping until
        /// enough moves have been counted again.
        /// </summary>
        private void lvZuordnungen_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
            dragCount = 0;
        }
        /// <summary>
        /// Sets the sucheAktualisieren flag and runs the search at once only when the search tab is
        /// showing.
        /// </summary>
        internal void SucheAktualisieren()
        {
            sucheAktualisieren = true;
            if (tabControl.SelectedTab == tabSuche) NeuSuchen();
        }
        private void NeuSuchen()
        {
            // The branch is chosen by whichever of ucAufträge, ucAngebote and tbFaEingabe is the
            // first in that order that is not Protected. If all three are protected, nothing runs.
            if (!ucAufträge.Protected) ucAufträge_AuswahlGeändert(null, null);
            else if (!ucAngebote.Protected) ucAufträge_AuswahlGeändert(null, null);
            else if (!tbFaEingabe.Protected) tbFaEingabe_Leave(null, null);
        }
        /// <summary>
        /// Ermittlung, ob die Maus aus der Platzierung der aktuellen Maus-Koordinaten am Bildschirm im ListViewLeitstand ist
        /// </summary>
        /// <param name="bildschrimKoordinaten">Aktuelle Cursor.Position des Mouse-Event</param>
        /// <returns>true: Hover des aktuellen Drag-Drop-Items ist im ListViewLeitstand</returns>
        internal bool CursorOverListView(Point bildschrimKoordinaten)
        {
            // Returns true only when the assignments tab is selected and the client point lies
            // within the list. The right and bottom edges are exclusive.
            Point p = lvZuordnungen.PointToClient(bildschrimKoordinaten);
            return tabControl.SelectedTab == tabZuordnungen && p.X >= 0 && p.Y >= 0 && p.X < lvZuordnungen.Width && p.Y < lvZuordnungen.Height;
        }
        /// <summary>
        /// Ablegen eines LEFzuordnung-Datenklassenobjektes an einer Stelle, an der der Mauszeiger gerade steht, wenn er vom Suchergebnis aus angekommen ist.
        /// Diese Methode wird von außen, also dem ListView, wo geklickt wird, aufgerufen. In der Regel von der aktiven zweiten Form.
        /// </summary>
        /// <param name="bildschrimKoordinaten">Cursor.Position</param>
        internal void DropOnListView(Point bildschrimKoordinaten)
        {
            // Setting dragCount to DRAGPIXEL passes the threshold check in lvZuordnungen_MouseUp.
            // The drop then uses LEFdragDropItem as the other list has already set it.
            dragCount = LeitstandEF.DRAGPIXEL; // Funktionscheck
            Point bp = lvZuordnungen.PointToClient(bildschrimKoordinaten);
            // MouseDown muss hier nicht aufgerufen werden, da es hier keine gemeinsamen Daten der beiden aktiven Listviews anzupassen gelten (dann kommt noch der Fall Auftrag aus Suchergebnis ablegen, aber eben nicht von Suchseite in Zuordnungsliste ziehen)
            lvZuordnungen_MouseUp(null, new MouseEventArgs(MouseButtons.Left, 1, bp.X, bp.Y, 0));
        }
        /// <summary>
        /// Finds a start and an exclusive end for the panel. In month mode, index 2 gives month 3,
        /// so d1 is the 1st of that month and d2 the 1st of the next. In range mode, d2 is the day
        /// after the end date.
        /// </summary>
        private void ErmittleAnzeigeZeitfenster()
        {
            DateTime d1, d2;
            if (rbMonat.Checked)
            {
                if (cobMonat.SelectedIndex == -1)
                {
                    // If no month is selected, the first entry is used.
                    cobMonat.SelectedIndex = 0;
                }
                // The year field's leave handler runs before tbJahr.Value is read.
                tbJahr_Leave(null, null);
                int m = cobMonat.SelectedIndex + 1;
                d1 = new DateTime(tbJahr.Value, m, 1);
                d2 = d1.AddMonths(1);
            }
            else
            {
                // If both dates are empty, the current month according to the database date is
                // used. If only one is empty, it is filled from the other date's month, as its 1st
                // or its last day.
                if (dtZeitVon.ZephirValue == null && dtZeitBis.ZephirValue == null)
                {
                    DateTime d0 = User.Current.Datenbankverbindung.GetDate();
                    dtZeitVon.ZephirValue = new ZephirDate(new DateTime(d0.Year, d0.Month, 1));
                    dtZeitBis.ZephirValue = new ZephirDate(new DateTime(d0.Year, d0.Month, DateTime.DaysInMonth(d0.Year, d0.Month)));
                }
                else if (dtZeitVon.ZephirValue == null) dtZeitVon.ZephirValue = new ZephirDate(new DateTime(dtZeitBis.ZephirValue.Date.Year, dtZeitBis.ZephirValue.Date.Month, 1));
                else if (dtZeitBis.ZephirValue == null) dtZeitBis.ZephirValue = new ZephirDate(new DateTime(dtZeitVon.ZephirValue.Date.Year, dtZeitVon.ZephirValue.Date.Month, DateTime.DaysInMonth(dtZeitVon.ZephirValue.Date.Year, dtZeitVon.ZephirValue.Date.Month)));
                // The fields' leave handlers run before the dates are read, so the same handling
                // applies as when the user edits them.
                dtZeitVon_Leave(null, null);
                dtZeitBis_Leave(null, null);

                d1 = dtZeitVon.ZephirValue.Date;
                d2 = dtZeitBis.ZephirValue.Date.AddDays(1);
            }

            panelZeichenbereich.InitStartUndEndeZeit(d1, d2, lefac);
        }
        public void ZeichenbereichNeuladen()
        {
            Neuladen();
        }
        /// <summary>
        /// Reloads the current assignment and clears it if reloading fails. It then sets button and
        /// checkbox state and the timer interval, finds the display window, loads the entries and
        /// machine time records for it into the panel, restores the shown time, updates
        /// LeitstandGlobal and rebuilds the messages.
        /// </summary>
        protected override void Neuladen()
        {
            try
            {
                if (aktuelleZuordnung != null) aktuelleZuordnung.Reload();
            }
            catch
            {
                aktuelleZuordnung = null;
            }
            buAuswahlFinden.Enabled = aktuelleZuordnung != null && aktuelleZuordnung.BruttoMinutenBestimmbar;
            buAuftragJetzt.Enabled = geladen;
            // isLoading is saved and restored rather than set to false, so a Neuladen nested in
            // another load keeps the outer value.
            bool dieLoad = isLoading; // explizites Setzen der Kollisionsprüfungsergebnisse zu den Toolstrip-Buttons anwenden!
            isLoading = true;
            cbKollisionAufträge.Checked = userSettings.KollisionInFertigungsauftrag;
            cbKollisionAG.Checked = userSettings.KollisionInArbeitsgang;
            isLoading = dieLoad;
            // The setting is in minutes and Interval is in milliseconds, so 5 gives 300000.
            timerAutoLoad.Interval = LeitstandEFGlobaleEinstellungen.GetGlobaleEinstellungen().TimerInterval * 60000;

            // The time is captured before reloading: the first load uses the database time, and
            // later loads keep the time the panel was showing.
            DateTime jetzt = geladen ? panelZeichenbereich.GetGezeigteZeit() : User.Current.Datenbankverbindung.GetDateTime();
            ErmittleAnzeigeZeitfenster();

            // geladen must be true before loading, because UpdateMeldungen inside the try returns
            // early otherwise.
            geladen = true;

            try
            {
                ProgressDialogAsync.StartProgressbar(ParentForm, Sprachtools.Translate("Lade Leitstand..."));

                // Rows are built from the assignments and machine time records loaded for the
                // panel's local display window.
                panelZeichenbereich.ZeilenErzeugen(AnzeigeModus,
                    LEFzuordnung.LadeEinträge(panelZeichenbereich.AnzeigeVonLokal, panelZeichenbereich.AnzeigeBisLokal, meldungenListe, Suchtyp, 
                        SuchKundeID, SuchArbeitsgangID, SuchVarianteID, 0, 0, this, userSettings),
                    LEFmaschZeiterfassung.LadeEinträgeSortiert(panelZeichenbereich.AnzeigeVonLokal, panelZeichenbereich.AnzeigeBisLokal));

                panelZeichenbereich.SetGezeigteZeit(jetzt, false); // von Außen gewünschte Zeit auf Form
                panelZeichenbereich.ZeitleisteZeichnen(AnzeigeModus);

                if (LeitstandGlobal == null) LeitstandGlobal = new LeitstandEF(panelZeichenbereich.AnzeigeVonLokal, panelZeichenbereich.AnzeigeBisLokal); // verhindert, dass immer wieder globale Maschinenlisten erzeugt werden
                else LeitstandGlobal.SetAnzeigeStartUndEnde(panelZeichenbereich.AnzeigeVonLokal, panelZeichenbereich.AnzeigeBisLokal);
                // Messages are rebuilt while the progress bar is still up, after LeitstandGlobal
                // has been set for the new window.
                UpdateMeldungen();
            }
            finally
            {
                // The progress bar is closed even if loading throws. In that case the exception
                // propagates, and Refresh and UpdateButtons do not run.
                ProgressDialogAsync.DisposeProgressbar();
            }

            panelZeichenbereich.Refresh();
            UpdateButtons();
        }
        /// <summary>
        /// Rebuilds lvMeldungen. In edit mode, and only when cbMPlanungAK1 and cbMWarnung are
        /// checked, it first adds one warning per day with too few workers. cbMPlanungAK2 shows all
        /// such days, otherwise LEFfehlerZuWenigAK.Anzuzeigen filters them. It then adds each panel
        /// message that passes the type and priority filters.
        /// </summary>
        public void UpdateMeldungen()
        {
            if (!geladen) return;
            if (LeitstandGlobal == null) LeitstandGlobal = new LeitstandEF(panelZeichenbereich.AnzeigeVonLokal, panelZeichenbereich.AnzeigeBisLokal); //keine globale Maschinenliste

            IList<DateTime> mitÜberschr;
            if (cbMPlanungAK1.Checked && cbMWarnung.Checked)
            {
                mitÜberschr = cbMPlanungAK2.Checked ? panelZeichenbereich.ÜberschreitungenTage() : LEFfehlerZuWenigAK.Anzuzeigen(panelZeichenbereich.ÜberschreitungenTage(), LeitstandGlobal);
            }
            else mitÜberschr = new List<DateTime>();
            lvMeldungen.SuspendLayout();
            lvMeldungen.Items.Clear();
            if (editiermodus) foreach (DateTime t in mitÜberschr)
                {
                    ListViewItem lvi = new ListViewItem(new string[lvMeldungen.Columns.Count]);
                    lvi.ImageIndex = 1;
                    lvi.SubItems[chFSymbol.Index].Tag = 1;
                    lvi.SubItems[chFArt.Index].Text = Sprachtools.Translate("Planung") + " • " + Sprachtools.Translate("Arbeitskräfte");
                    lvi.SubItems[chFText.Index].Text = Sprachtools.Translate("{0}: zu wenig Arbeitskräfte anwesend.", t.ToShortDateString());
                    lvi.Tag = new LEFfehlerZuWenigAK(t);
                    lvMeldungen.Items.AddOptimiert(lvi);
                }
            foreach (LEFagMeldung lefm in panelZeichenbereich.Meldungen())
            {
                bool metAnzeige = true;
                LEFfehlerArbeitsgang lefa = null;
                // Work-step messages are looked up under their positive FapAgID and document
                // positions under the negated BelegPosID, so BelegPosID 42 uses key -42. With no
                // entry, metAnzeige stays true.
                if (lefm.FapAgID > 0)
                {
                    if (meldungenListe.TryGetValue(lefm.FapAgID, out lefa)) metAnzeige = lefa.MeldungAnzeigen(lefm.Typ);
                }
                else if (lefm.BelegPosID > 0) if (meldungenListe.TryGetValue(-lefm.BelegPosID, out lefa)) metAnzeige = lefa.MeldungAnzeigen(lefm.Typ);
                if (lefm.Fehlertyp == LEFfehlermeldungenTyp.TERMINE_LIEFERDATUM)
                {
                    // Box 1 turns the category on. Box 2 also shows messages that the entry hides:
                    // with metAnzeige false, the message appears only when box 2 is checked.
                    if (!(cbMTermineLieferdatum1.Checked && (metAnzeige || cbMTermineLieferdatum2.Checked)))
                        continue;
                }
                else if (lefm.Fehlertyp == LEFfehlermeldungenTyp.TERMINE_VERSPÄTET)
                {
                    if (!(cbMTermineVerspätet1.Checked && (metAnzeige || cbMTermineVerspätet2.Checked)))
                        continue;
                }
                else if (!editiermodus) //ab hier alle Meldungen nur im Editiermodus
                    continue;
                else if (lefm.Fehlertyp == LEFfehlermeldungenTyp.PLANUNG_ELFL)
                {
                    if (!(cbMPlanungELFL1.Checked && (metAnzeige || cbMPlanungELFL2.Checked)))
                        continue;
                }
                else if (lefm.Fehlertyp == LEFfehlermeldungenTyp.PLANUNG_MASCH)
                {
                    if (!(cbMPlanungMasch1.Checked && (metAnzeige || cbMPlanungMasch2.Checked)))
                        continue;
                }
                else if (lefm.Fehlertyp == LEFfehlermeldungenTyp.PLANUNG_REIHENFOLGE)
                {
                    if (!(cbMPlanungReihenfolge1.Checked && (metAnzeige || cbMPlanungReihenfolge2.Checked)))
                        continue;
                }
                else if (lefm.Fehlertyp == LEFfehlermeldungenTyp.KOSTEN_MASCHAUSLASTUNG)
                {
                    // Cost categories have no second box, so a message hidden by its entry is
                    // never shown.
                    if (!(cbMKostenAuslastung1.Checked && metAnzeige))
                        continue;
                }
                else if (lefm.Fehlertyp == LEFfehlermeldungenTyp.KOSTEN_ZU_TEUER)
                {
                    if (!(cbMKostenAuftrag1.Checked && metAnzeige))
                        continue;
                }
                // Types not checked in the chain above, such as KOSTEN_GERINGER, reach this
                // priority filter directly in edit mode.
                if (lefm.Priorität == LEFfehlermeldungenPriorität.INFO && !cbMInfo.Checked) continue;
                if (lefm.Priorität == LEFfehlermeldungenPriorität.WARNUNG && !cbMWarnung.Checked) continue;
                if (lefm.Priorität == LEFfehlermeldungenPriorität.KRITISCH && !cbMKritisch.Checked) continue;

                ListViewItem lvi2 = new ListViewItem(new string[lvMeldungen.Columns.Count]);
                // Icon and symbol Tag 0 is the default, which KRITISCH and any other priority
                // keep. Warning uses 1 and info uses 2.
                lvi2.ImageIndex = 0;
                lvi2.SubItems[chFSymbol.Index].Tag = 0;
                if (lefm.Priorität == LEFfehlermeldungenPriorität.INFO)
                {
                    lvi2.ImageIndex = 2;
                    lvi2.SubItems[chFSymbol.Index].Tag = 2;
                }
                if (lefm.Priorität == LEFfehlermeldungenPriorität.WARNUNG)
                {
                    lvi2.ImageIndex = 1;
                    lvi2.SubItems[chFSymbol.Index].Tag = 1;
                }
                if (lefm.Fehlertyp == LEFfehlermeldungenTyp.PLANUNG_ELFL) lvi2.SubItems[chFArt.Index].Text = Sprachtools.Translate("Planung") + " • " + Sprachtools.Translate("EL/FL-Konflikt");
                if (lefm.Fehlertyp == LEFfehlermeldungenTyp.PLANUNG_MASCH) lvi2.SubItems[chFArt.Index].Text = Sprachtools.Translate("Planung") + " • " + Sprachtools.Translate("Maschine");
                if (lefm.Fehlertyp == LEFfehlermeldungenTyp.PLANUNG_REIHENFOLGE) lvi2.SubItems[chFArt.Index].Text = Sprachtools.Translate("Planung") + " • " + Sprachtools.Translate("Reihenfolge");
                if (lefm.Fehlertyp == LEFfehlermeldungenTyp.KOSTEN_MASCHAUSLASTUNG) lvi2.SubItems[chFArt.Index].Text = Sprachtools.Translate("Kosten") + " • " + Sprachtools.Translate("Maschinenauslastung");
                if (lefm.Fehlertyp == LEFfehlermeldungenTyp.KOSTEN_ZU_TEUER) lvi2.SubItems[chFArt.Index].Text = Sprachtools.Translate("Kosten") + " • " + Sprachtools.Translate("Auftrag zu teuer"); 
                if (lefm.Fehlertyp == LEFfehlermeldungenTyp.KOSTEN_GERINGER) 
                    lvi2.SubItems[chFArt.Index].Text = Sprachtools.Translate("Kosten") + " • " + Sprachtools.Translate("Auftrag günstig");
                if (lefm.Fehlertyp == LEFfehlermeldungenTyp.TERMINE_LIEFERDATUM) lvi2.SubItems[chFArt.Index].Text = Sprachtools.Translate("Termine") + " • " + Sprachtools.Translate("Lieferdatum in Gefahr");
                if (lefm.Fehlertyp == LEFfehlermeldungenTyp.TERMINE_VERSPÄTET) lvi2.SubItems[chFArt.Index].Text = Sprachtools.Translate("Termine") + " • " + Sprachtools.Translate("AG verspätet");
                lvi2.SubItems[chFText.Index].Text = lefm.Text;
                lvi2.SubItems[chFBetroffen.Index].Text = lefm.Betroffen;
                lvi2.Tag = lefm;
                lvMeldungen.Items.AddOptimiert(lvi2);
            }
            // This runs once, after all messages have been added with AddOptimiert, and the list
            // is sorted only after that.
            lvMeldungen.Items.ShowAddedListViewItems();
            lvMeldungen.SortBy();
            panelZeichenbereich.Refresh();
            lvMeldungen.ResumeLayout();
        }
        /// <summary>
        /// Redraws the time scale and the panel and updates the buttons without loading any data.
        /// </summary>
        private void NeuZeichnen()
        {
            panelZeichenbereich.ZeitleisteZeichnen(AnzeigeModus);
            panelZeichenbereich.Refresh();
            UpdateButtons();
        }
        #endregion
    }
}
