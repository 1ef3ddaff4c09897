/*
 * Drives the evaluation and assignment views of the fine-scheduling control form. StatusAuswerten
 * reloads one month of orders and machine figures into the order tree and the machine list, and
 * keeps the user's expansion and selection state across the reload. FillMaschinenLV and
 * Maschine2lvi turn each monthly resource entry into a row of hours, utilisation and costs. The
 * lvZuordungen mouse handlers work as a drag-and-drop state machine: MouseDown arms DragDropMode,
 * MouseMove builds dragDropItem once the pointer moves past FSLeitstand.DRAGPIXEL, MouseUp drops
 * into the list, and ResetDragDrop clears the shared drag fields. UpdateMeldungen rebuilds the
 * message list from the drawing panel, and the other methods delete or rewrite assignment rows in
 * the database.
 */
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen;
using PPS.Ressourcen.Maschinen;
using PPS.Planung.Technologien.PositionenUndCollections;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BugReporterDialoge;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung
{
    /// <summary>
    /// Feinterminierung Leitstand
    /// </summary>
    public partial class FLSFein : ZephirBaseForm2
    {

        /// <summary>
        /// aktuellen Status Baum sichern bevor Daten geladen werden
        /// </summary>
        private void StatusAuswerten()
        {
            // Nothing is reloaded while a load is already running or while jahr/monat are outside
            // the leitstand's date range or not a real month, so the tree keeps its current
            // content.
            if (isLoading || jahr < FSLeitstand.MINDATE.Year ||
                                                jahr > FSLeitstand.MAXDATE.Year ||
                                                monat < 1 ||
                                                monat > 12) return;

            var von = new DateTime(jahr, monat, 1);
            // bis is one minute before the start of the next month, so the range ends at 23:59 on
            // the month's last day. For monat 12, AddMonths carries over into January of the next
            // year before the minute is subtracted.
            var bis = (von.AddMonths(1)).AddMinutes(-1d);

            // Each order node gets a bit mask of its expansion state: bit 1 for the node itself,
            // bit 2 for its first child and bit 4 for its second. For example, an expanded order
            // whose second child is also open is stored as 1 + 4 = 5.
            var expandFlasgs = new SortedList<UInt64, short>();
            foreach (TreeListViewItem aktFA in tlvFA.Items)
            {
                // Only nodes with at least two children are recorded, because bits 2 and 4 read
                // Items[0] and Items[1]. Tag must hold a boxed UInt64, and for a duplicate Tag the
                // first node wins.
                if (!expandFlasgs.Keys.Contains((UInt64)aktFA.Tag) && aktFA.Items.Count > 1)
                {
                    short flags = 0;
                    if (aktFA.IsExpanded) flags++;
                    if (aktFA.Items[0].IsExpanded) flags += 2;
                    if (aktFA.Items[1].IsExpanded) flags += 4;
                    expandFlasgs.Add((UInt64)aktFA.Tag, flags);
                }
            }

            // Collects the Tag ids from the selected node up to its root, so the list runs leaf
            // first and root last.
            var selActItemIDs = new List<UInt64>();
            if (tlvFA.SelectedItems.Count > 0)
            {
                var t = tlvFA.SelectedItems[0];
                while (t != null)
                {
                    selActItemIDs.Add((UInt64)t.Tag);
                    t = t.Parent;
                }
            }

            // The tree is cleared before the try block, so it also stays empty when loading fails.
            tlvFA.Items.Clear();

            try
            {
                DateTime now = User.Current.Datenbankverbindung.GetDateTime();

                var faIDs = new SortedList<int, FLSlightWeightFertigungsauftrag>();
                // Both loaders fill the same faIDs list. Its keys are then the order ids that the
                // assignment load and the time-record load below work on.
                feinzuordnung.LadeFaIDs(faIDs, von, bis, 0, 0, 0, 0, 0, this, userSettings);
                FLSZeitErfassung.LadeFaIDs(faIDs, von, bis, 0, 0, 0, 0, 0);


                // The progress bar must be disposed on both paths: at the end of the try block and
                // in the catch block.
                ProgressDialogAsync.StartProgressbar(this.ParentForm, Sprachtools.Translate("Auswertung gestartet..."));
                feinzuordnung.AufFertigungsaufträgeAufteilen(feinzuordnung.ZurAuswertungLaden(faIDs.Keys, null,
                    userSettings, true, true));
                FLSZeitErfassung.NachFertigungsaaufträgenSortiertLaden(faIDs.Keys);

                var maschinen = new MaschinenCollection();
                maschinen.Ladeeinträge(werkbereich, userSettings);
                // Machines of the current werkbereich are loaded first, because the monthly
                // resource entries for von are built from that collection.
                var monateSortiert = FLSRessourcenMonat.LadeEinträgeSortiert(von, maschinen);

                FillMaschinenLV(monateSortiert, von, now);
                ProgressDialogAsync.DisposeProgressbar();
            }
            catch (Exception ex)
            {
                // On failure the tree is emptied again and an error dialog is shown.
                // ExitOnButtonClick is false, so closing the dialog only returns to the form.
                ProgressDialogAsync.DisposeProgressbar();
                tlvFA.Items.Clear();
                using (var er = new ErrorDialog(ex, Sprachtools.S_Fehler, Sprachtools.Translate("Bei der Auswertung ist ein Fehler aufgetreten.")))
                {
                    er.ExitOnButtonClick = false;
                    er.ShowDialog(this);
                }
            }

            // Reapplies the saved masks to the nodes present after loading, matched by Tag rather
            // than by position. Orders that no longer have two children are left collapsed.
            foreach (TreeListViewItem aktFA in tlvFA.Items)
            {
                if (expandFlasgs.Keys.Contains((UInt64)aktFA.Tag) && aktFA.Items.Count > 1)
                {
                    var flags = expandFlasgs[((UInt64)aktFA.Tag)];
                    if ((flags & 1) == 1) aktFA.Expand();
                    if ((flags & 2) == 2) aktFA.Items[0].Expand();
                    if ((flags & 4) == 4) aktFA.Items[1].Expand();
                    
                }
            }

            var searchList = tlvFA.Items;
            TreeListViewItem ss = null;
            if (selActItemIDs.Count > 0)
            {
                // Walks the saved id path from root to leaf, descending into each matched node's
                // children. If an id is missing at some level, the search stays at that level, and
                // ss ends up as the deepest node that was found.
                for (int si = selActItemIDs.Count - 1; si >= 0; si--)
                {
                    for (int ssi = 0; ssi < searchList.Count; ssi++)
                    {
                        if ((UInt64)searchList[ssi].Tag == selActItemIDs[si]) 
                        { 
                            ss = searchList[ssi];
                            searchList = searchList[ssi].Items;
                            break;
                        }
                    }
                }
            }

            if (ss != null)
            {
                ss.Selected = true;
                ss.EnsureVisible ();
            }
        }

        /// <summary>
        /// Rebuilds the machine list with one row per monthly resource entry, in the order given,
        /// and then lets the list view apply its sort.
        /// </summary>
        private void FillMaschinenLV(List<FLSRessourcenMonat> monateSortiert, DateTime vonLokal, DateTime utcNow)
        {
            lvMaschinen.Items.Clear();
            foreach (FLSRessourcenMonat lm in monateSortiert)
            {
                // The string array sized to the column count creates every sub-item up front, so
                // Maschine2lvi can address cells by column Index.
                ListViewItem lvi = new ListViewItem(new string[lvMaschinen.Columns.Count]);
                // Without this, the per-cell ForeColor set in Maschine2lvi would be overridden by
                // the row style.
                lvi.UseItemStyleForSubItems = false;
                Maschine2lvi(lm, lvi);
                lvMaschinen.Items.Add(lvi);
            }

            lvMaschinen.Items.ShowAddedListViewItems();
            lvMaschinen.SortBy();
        }

        /// <summary>
        /// wird verwendet bei den Ressourcenlisten im Leitstand
        /// </summary>
        private void Maschine2lvi(FLSRessourcenMonat lm, ListViewItem lvi)
        {
            // Each cell stores the formatted text and, in Tag, the underlying value object or
            // number. The number column's Tag holds the whole monthly entry.
            lvi.SubItems[chSTmaschNr.Index].Text = lm.Ressource.Nummer;
            lvi.SubItems[chSTmaschNr.Index].Tag = lm;
            lvi.SubItems[chSTmaschBez.Index].Text = lm.Ressource.Bezeichnung;
            lvi.SubItems[chSTsollh.Index].Text = WertEinheit.Time2String(lm.SollZeit, false, 14);
            lvi.SubItems[chSTsollh.Index].Tag = lm.SollZeit;
            lvi.SubItems[chSTplanh.Index].Text = WertEinheit.Time2String(lm.PlanZeitNetto, false, 14);
            lvi.SubItems[chSTplanh.Index].Tag = lm.PlanZeitNetto;

            // Planned utilisation is planned net time as a percentage of target time.
            // PlanZeitNetto is first brought into SollZeit's unit so that both Wert values share
            // one unit. For example, a target of 160 h and a plan of 120 h gives 75.00 %.
            if (lm.SollZeit.Wert > 0)
            {
                lm.PlanZeitNetto.ConvertTo(lm.SollZeit.AktEinheit);
                decimal Auslastung = 100 * lm.PlanZeitNetto.Wert / lm.SollZeit.Wert;
                lvi.SubItems[chSTplanaus.Index].Text = Auslastung.ToString("n2") + " %";
                lvi.SubItems[chSTplanaus.Index].Tag = Auslastung;
            }
            else
            {
                // With no target time, the cell shows zero instead of dividing by zero.
                lvi.SubItems[chSTplanaus.Index].Text = "0,00 %";
                lvi.SubItems[chSTplanaus.Index].Tag = (decimal)0;
            }

            // Planned hours and planned utilisation turn red when the plan falls below the target.
            if (lm.PlanZeitNetto < lm.SollZeit)
            {
                lvi.SubItems[chSTplanh.Index].ForeColor = System.Drawing.Color.Red;
                lvi.SubItems[chSTplanaus.Index].ForeColor = System.Drawing.Color.Red;
            }

            lvi.SubItems[chSTisth.Index].Text = WertEinheit.Time2String(lm.IstZeitNetto, false, 14);
            lvi.SubItems[chSTisth.Index].Tag = lm.IstZeitNetto;

            // Actual utilisation is measured against planned time, not target time. For example,
            // 80 h planned and 100 h actual gives 125.00 %. Without planned time it shows zero.
            if (lm.PlanZeitNetto.Wert > 0)
            {
                lm.IstZeitNetto.ConvertTo(lm.PlanZeitNetto.AktEinheit);
                decimal IstAuslastung = 100 * lm.IstZeitNetto.Wert / lm.PlanZeitNetto.Wert;
                lvi.SubItems[chSTistaus.Index].Text = IstAuslastung.ToString("n2") + " %";
                lvi.SubItems[chSTistaus.Index].Tag = IstAuslastung;
            }
            else
            {
                lvi.SubItems[chSTistaus.Index].Text = "0,00 %";
                lvi.SubItems[chSTistaus.Index].Tag = (decimal)0;
            }

            lvi.SubItems[chSTsollk.Index].Text = lm.Sollkosten.ToString(NKSpreis);
            lvi.SubItems[chSTsollk.Index].Tag = lm.Sollkosten;
        }

        private void tabAuswertung_Resize(object sender, EventArgs e)
        {
            // The layout is recomputed only while the evaluation tab is visible, taller than 152
            // px, and only when the panel height actually differs from client height minus 146.
            if (tabAuswertung == tabControlTop.SelectedTab)
            {
                if (tabAuswertung.ClientSize.Height > 152)
                {
                    if (pnAuswertung.Height + 146 != tabAuswertung.ClientSize.Height)
                    {
                        pnAuswertung.Height = tabAuswertung.ClientSize.Height - 146;
                        // The order and operation panels each get a quarter plus 10 px, the
                        // document panel a quarter minus 20 px, and the MO panel the remainder
                        // after the three splitters. For example, a client height of 546 gives
                        // pnAuswertung 400, panels of 110, 80 and 110, and MO 100 minus the
                        // splitter heights.
                        panelFA.Height = pnAuswertung.Height / 4 + 10;
                        panelBeleg.Height = pnAuswertung.Height / 4 - 20;
                        panelAG.Height = pnAuswertung.Height / 4 + 10;
                        panelMO.Height = pnAuswertung.Height - panelFA.Height - panelBeleg.Height - panelAG.Height - spAusw1.Height - spAusw2.Height - spAusw3.Height;
                        lvMO.Height = panelMO.Height - 21;
                    }
                }
            }
        }

        private void lvZuordungen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The resource list is always cleared, so it stays empty unless exactly one assignment
            // is selected.
            lvRessourcen.Items.Clear();

            if (lvZuordungen.SelectedItems.Count == 1)
            {
                // Excluding an order is only offered for a single selection; the else branch
                // disables it otherwise.
                miAuftragAusschließen.Enabled = true;

                var zuo = (flsRessourcenbelegung)lvZuordungen.SelectedItems[0].Tag;
                TechnologiePosition technPos = null;
                
                // Tag must be an flsRessourcenbelegung or null. A TechPosID of 0 means no
                // technology position, so no resources are listed.
                if (zuo != null && zuo.TechPosID != 0)
                {
                    //Technolohiepos
                    for (int i = 0; i < zuo.Fertigungsauftrag.Technologie.Positioncollection.Count; i++)
                    {
                        var techno = zuo.Fertigungsauftrag.Technologie.Positioncollection[i];
                        // Linear search for the order's technology position whose PosID matches
                        // the assignment. The first match is used.
                        if (techno.PosID == zuo.TechPosID)
                        {
                            technPos = techno;
                            break;
                        }
                    }

                    if (technPos != null)
                    {
                        foreach (var Ress in technPos.Arbeitsgang.Eigenleistung.Ressourcen)
                        {
                            ListViewItem lvitem = new ListViewItem(new string[lvRessourcen.Columns.Count]);
                            lvitem.SubItems[chRessNr.Index].Text = Ress.Ressource.Nummer;
                            // Pool resources get a translated "Pool:" prefix, worker groups get
                            // "Gruppe:", and all other structure types show only their
                            // description.
                            lvitem.SubItems[chRessBez.Index].Text = (Ress.Ressource.StrukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraftpool 
                                || Ress.Ressource.StrukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Maschinenpool ? Sprachtools.Translate("Pool:") :
                                Ress.Ressource.StrukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraftgruppe ? Sprachtools.Translate("Gruppe:") : "") + Ress.Ressource.Bezeichnung;
                            lvRessourcen.Items.Add(lvitem);
                        }
                    }
                }
            }
            else
            { miAuftragAusschließen.Enabled = false; }
        }

        /// <summary>
        /// Drag Drop am Ziel einer Verschiebung ausführen
        /// </summary>
        private void lvZuordungen_MouseUp(object sender, MouseEventArgs e)
        {
            // A drop is only performed when MouseMove has created dragDropItem and dragCount has
            // reached DRAGPIXEL. After MouseLeave resets dragCount, releasing the button does
            // nothing until enough moves have been counted again.
            if ((DragDropMode && editiermodus && dragDropItem != null && dragCount == FSLeitstand.DRAGPIXEL))
            {
                //local vars
                LeitstanddargDropItem dragItem = dragDropItem;
                // Only NORMAL drags are dropped here; any other mode just ends the gesture.
                if (dragItem.Mode != dragMode.NORMAL)
                {
                    ResetDragDrop();
                    return;
                }

                //drop ziel finden
                Point p = new Point(e.X, e.Y);
                ListViewItem LVI = lvZuordungen.GetItemAt(p.X, p.Y);
                // Dropping below the last row, where no item is under the cursor, appends at the
                // end of the list.
                int insertIndex = LVI == null ? lvZuordungen.Items.Count : LVI.Index;

                if (dragItem.Source == lvZuordungen && dragItem.ListViewItems != null &&  dragItem.ListViewItems.Count > 0)
                {
                    //list view impl
                    lvZuordungen.MoveFromTo(dragItem.ListViewItems[0].Index, insertIndex);
                    foreach (ListViewItem aktLVi in lvZuordungen.Items)
                    {
                        aktLVi.Selected = aktLVi.Index == insertIndex;
                    }
                }
                else if (dragItem.zuordnungen != null && dragItem.zuordnungen.Count > 0)
                {
                    //listview insert
                    ListViewItem LVaddNew = new ListViewItem(new string[lvZuordungen.Columns.Count]);
                    var newItem = dragItem.zuordnungen[0];
                    // The new assignment is detached from its drawing object before it is
                    // inserted, and it is removed from its drag source before saving.
                    newItem.SetZeichenObjekt(null);

                    //Zuordnungen neu einsortieren
                    lvZuordungen.Items.Insert(insertIndex, LVaddNew);
                    if (dragItem.Source != null) dragItem.Source.Remove(dragItem, null);

                    try
                    {
                        // If saving fails, the gesture is reset and the whole view is reloaded, so
                        // the half-inserted empty row is discarded.
                        newItem.Save();
                    }
                    catch { ResetDragDrop(); Neuladen(); return; }

                    // The drawing panel is only re-sorted once data has been loaded. Messages are
                    // always rebuilt because the plan changed.
                    if (geladen) { zeichnenPanel.AktualisiereSortierung(newItem); }
                    UpdateMeldungen();
                    AktuelleZuordnung = newItem;
                }

                // Selects the row at the drop position if one exists, then recalculates row
                // heights and repaints the panel to match the list.
                if (lvZuordungen.Items.Count > insertIndex) lvZuordungen.Items[insertIndex].Selected = true;
                zeichnenPanel.ZeilenHöheBerechnen();
                zeichnenPanel.Refresh();
            }
            // Runs on every mouse-up, drop or not, so the drag state never outlives one gesture.
            ResetDragDrop();
        }
        
        public void UpdateMeldungen()
        {
            // LeitstandGlobal is created lazily for the panel's current display range on the first
            // call.
            if (LeitstandGlobal == null) LeitstandGlobal = new FSLeitstand(zeichnenPanel.AnzeigeVonLokal, zeichnenPanel.AnzeigeBisLokal);

            lvMeldungen.SuspendLayout();
            lvMeldungen.Items.Clear();
            foreach (FLSagMeldung aktM in zeichnenPanel.Meldungen())
            {
                // fehl defaults to true. Only messages with an operation id found in
                // meldungenListe ask that entry whether they should count as shown.
                var fehl = true;
                FSLFehlerAG f = null;
            
                if (aktM.FapagID > 0 && meldungenListe.TryGetValue(aktM.FapagID, out f))
                    fehl = f.MeldungAnzeigen(aktM.typ);

                // Delivery-date and late messages are hidden when their main checkbox is off. When
                // fehl is false, they are also hidden unless the second checkbox (cbLieferdate1 or
                // cbVerspätet1) is on. For example, a late warning with fehl false and
                // cbVerspätet1 off is skipped even with cbVerspätet checked.
                if (((aktM.Fehlertyp == FLSfehlermeldungenTyp.TERMINE_LIEFERDATUM) && (!cbLieferdate.Checked || !fehl && !cbLieferdate1.Checked)) ||
                    ((aktM.Fehlertyp == FLSfehlermeldungenTyp.TERMINE_VERSPÄTET) && (!cbVerspätet.Checked || !fehl && !cbVerspätet1.Checked))) continue;

                // Each priority has its own checkbox. Priorities outside these three are never
                // filtered here.
                if ((aktM.Priorität == FLSfehlermeldungenPriorität.INFO && !cbInfo.Checked) ||
                    (aktM.Priorität == FLSfehlermeldungenPriorität.WARNUNG && !cbWarnung.Checked) ||
                    (aktM.Priorität == FLSfehlermeldungenPriorität.KRITISCH && !cbKritisch.Checked)) continue;

                ListViewItem LVaddNew = new ListViewItem(new string[lvMeldungen.Columns.Count]);                
                // Image 0 is the default for critical and any other priority; info uses 2 and
                // warning uses 1. The same index goes into the symbol cell's Tag.
                LVaddNew.ImageIndex = 0;
                LVaddNew.SubItems[chSymbol.Index].Tag = 0;

                if (aktM.Priorität == FLSfehlermeldungenPriorität.INFO) { LVaddNew.ImageIndex = 2; LVaddNew.SubItems[chSymbol.Index].Tag = 2; }
                if (aktM.Priorität == FLSfehlermeldungenPriorität.WARNUNG) { LVaddNew.ImageIndex = 1; LVaddNew.SubItems[chSymbol.Index].Tag = 1; }

                // Only these five error types get a category text; other types leave the Art
                // column empty.
                if (aktM.Fehlertyp == FLSfehlermeldungenTyp.TERMINE_LIEFERDATUM) LVaddNew.SubItems[chArt.Index].Text = Sprachtools.Translate("Termine") + " • " + Sprachtools.Translate("Lieferdatum in Gefahr");
                if (aktM.Fehlertyp == FLSfehlermeldungenTyp.TERMINE_VERSPÄTET) LVaddNew.SubItems[chArt.Index].Text = Sprachtools.Translate("Termine") + " • " + Sprachtools.Translate("AG verspätet");
                if (aktM.Fehlertyp == FLSfehlermeldungenTyp.PLANUNG_ELFL) LVaddNew.SubItems[chArt.Index].Text = Sprachtools.Translate("Planung") + " • " + Sprachtools.Translate("EL/FL-Konflikt");
                if (aktM.Fehlertyp == FLSfehlermeldungenTyp.PLANUNG_MASCH) LVaddNew.SubItems[chArt.Index].Text = Sprachtools.Translate("Planung") + " • " + Sprachtools.Translate("Maschine");
                if (aktM.Fehlertyp == FLSfehlermeldungenTyp.PLANUNG_REIHENFOLGE) LVaddNew.SubItems[chArt.Index].Text = Sprachtools.Translate("Planung") + " • " + Sprachtools.Translate("Reihenfolge");

                LVaddNew.SubItems[chText.Index].Text = aktM.Text;
                LVaddNew.SubItems[chBetroffen.Index].Text = aktM.Betroffen;
                // The row's Tag keeps the message object itself.
                LVaddNew.Tag = aktM;
                lvMeldungen.Items.AddOptimiert(LVaddNew);
            }

            lvMeldungen.Items.ShowAddedListViewItems();
            lvMeldungen.SortBy();
            zeichnenPanel.Refresh();
            lvMeldungen.ResumeLayout();
        }

        /// <summary>
        /// mouse drag start, initialisieren des dragdrops beim ersten versuch zu Klicken
        /// </summary>
        private void lvZuordungen_MouseDown(object sender, MouseEventArgs e)
        {
            // Every click first discards any earlier drag state. A drag is only armed over an item
            // and in edit mode.
            ResetDragDrop();
            if (lvZuordungen.GetItemAt(e.X, e.Y) == null || !editiermodus) return;
            Cursor = Cursors.Default;
            dragStartPoint = e.Location;
            DragDropMode = true;
        }

        private void lvZuordungen_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Mouse ausserhalb der Listview, setzen aller Variablen = 0 die den MoveDrag beinflussen
        /// </summary>
        private void lvZuordungen_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
            // Setting dragCount to 0 blocks the drop in MouseUp until MouseMove has counted back
            // up to DRAGPIXEL.
            dragCount = 0;
        }

        /// <summary>
        /// beim Draggen des ListViewItem:
        /// -> Pixeltest ab Klick, danach Drag der selektierten Zuordnungen starten
        /// </summary>
        private void lvZuordungen_MouseMove(object sender, MouseEventArgs e)
        {
            // The drag object is built only once per gesture, when none exists yet and rows are
            // selected.
            if ((DragDropMode && editiermodus && dragDropItem == null && lvZuordungen.SelectedItems.Count > 0))
            {
                //von einer bestimmten Pixelzahl beim Mousedragging ausgehen
                if (Math.Abs(e.X - dragStartPoint.X) > FSLeitstand.DRAGPIXEL || Math.Abs(e.Y - dragStartPoint.Y) > FSLeitstand.DRAGPIXEL)
                {
                    //alle Items in die dragDropItems ablegen, die selektiert sind. 
                    
                    List<ListViewItem> ddItems = new List<ListViewItem>();
                    List<feinzuordnung> peinzuordnungen = new List<feinzuordnung>();
                    // Every selected row goes into ddItems. Rows whose Tag is an
                    // flsRessourcenbelegung with a matching technology position also add one
                    // feinzuordnung per resource of that position's in-house operation, so a
                    // position with three resources yields three entries built from the same
                    // allocation.
                    foreach (ListViewItem item in lvZuordungen.SelectedItems)
                    {
                        if (item.Tag is flsRessourcenbelegung)
                        {
                            var rb = (flsRessourcenbelegung)item.Tag;
                            TechnologiePosition technPos = null;

                            if (rb != null && rb.TechPosID != 0)
                            {
                                //Technolohiepos
                                for (int i = 0; i < rb.Fertigungsauftrag.Technologie.Positioncollection.Count; i++)
                                {
                                    var techno = rb.Fertigungsauftrag.Technologie.Positioncollection[i];
                                    if (techno.PosID == rb.TechPosID)
                                    {
                                        technPos = techno;
                                        break;
                                    }
                                }

                                if (technPos != null)
                                {
                                    foreach (var Ress in technPos.Arbeitsgang.Eigenleistung.Ressourcen)
                                    {
                                        feinzuordnung neueZuordnung = new feinzuordnung(rb);
                                        peinzuordnungen.Add(neueZuordnung);
                                    }
                                }
                            }
                        }

                        ddItems.Add(item);
                    }

                    // dragCount is set straight to DRAGPIXEL, so a drop is possible right away.
                    // The right mouse button is passed as a flag, and the drag is created in
                    // NORESIZE mode.
                    dragCount = FSLeitstand.DRAGPIXEL;
                    Cursor = Cursors.SizeAll;
                    
                    
                    dragDropItem = new LeitstanddargDropItem(lvZuordungen, ddItems, peinzuordnungen, this, e.Button == MouseButtons.Right, dragMode.NORESIZE, 0, 0);
                }
            }
            // This counter only climbs after MouseLeave has reset it. One move event counts one
            // step until the threshold is reached again.
            if (DragDropMode && editiermodus && dragDropItem != null && dragCount < FSLeitstand.DRAGPIXEL)
            {
                dragCount++;

                if (dragCount == FSLeitstand.DRAGPIXEL)
                {
                    Cursor = Cursors.SizeAll;
                }
            }
        }

        /// <summary>
        /// Zuordnungen Doppeltklick zur Bearbeitung
        /// </summary>
        private void lvZuordungen_ItemActivate(object sender, EventArgs e)
        {
            // Editing needs edit permission. Any error, including an empty selection or a Tag that
            // is not an allocation, is only passed to the notification handler.
            if (!PermSet.Edit)
                return;
            try
            {
                var selctLVi = lvZuordungen.SelectedItems[0];
                var selZuo = ((flsRessourcenbelegung)selctLVi.Tag);
                if (selZuo != null) using (ZuordnungBearbeitenDialog a = new ZuordnungBearbeitenDialog(selZuo))
                    {
                        a.ShowDialog(this);
                        // After the dialog closes, whatever its result, the comment, customer and
                        // document columns are refreshed from the edited object.
                        selctLVi.SubItems[chHinweis.Index].Text = selZuo.Kommentar; //kommentar             
                        selctLVi.SubItems[chKunde.Index].Text = selZuo.KundenString; //kunde
                        selctLVi.SubItems[chBelegNr.Index].Text = selZuo.BelegString;
                    }

            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }



        private void miAuftragAusschließen_Click(object sender, EventArgs e)
        {
            if (!PermSet.Edit)
                return;
            // The view is reloaded even when the user cancels the confirmation.
            AuftragAusschliessen();
            Neuladen();
        }

        /// <summary>
        /// Alle Zuordnungen eines Auftrages  löschen
        /// </summary>
        private void AuftragAusschliessen()
        {
            try
            {
                if (this.lvZuordungen.SelectedItems.Count == 0) return;

                if (System.Windows.Forms.MessageBox.Show(
                        (this ?? ZephirBaseForm4.MainWindow),
                        Sprachtools.Translate("Alle Zuordnungen dieses Auftrages werden gelöscht."),
                        Sprachtools.Translate("Mehrere Zuordnungen löschen"),
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Warning
                        ) == DialogResult.OK)
                {

                    // All assignments of the first selected row's order are deleted.
                    var selZuo = ((flsRessourcenbelegung)lvZuordungen.SelectedItems[0].Tag);
                    if (selZuo != null) AuftragKomplettLöschen(selZuo.FaID);
                }
            }
            catch (Exception ex)
            {
                // The error text is the translated message followed by the exception's text.
                ZephirEvents.Notification(Sprachtools.Translate("Der Auftrag konnte nicht gelöscht werden") + "\r\n" + ex);
            }
        }

        public void AuftragKomplettLöschen(int faid)
        {
            // Deletes every allocation row of the order id. Ids of 0 or below do nothing.
            if (faid > 0)
                User.Current.Datenbankverbindung.nonquery("DELETE FROM flsressourcenbelegung WHERE faid=" + faid);

        }

        private void miOptimieren_Click(object sender, EventArgs e)
        {
        }

        private void ZuordnungÜberführen(List<job> jobs)
        {
            foreach (job jb in jobs)
            {
                foreach (feinzuordnung r1 in ermittleFeinzuordungen(jb))
                {
                    // Set-up allocations take the job's set-up window; all other processing types
                    // take the throughput window. In both cases the status becomes FEINTERMINIERT
                    // and the assignment is saved one by one.
                    if (r1.Ressourcenbelegung.BearbTyp == Einplanung.Datenklassen.Bearbeitungstyp.Rüst)
                    {
                        
                        r1.StartZeit = jb.rüsten.start;
                        r1.EndeZeit = jb.rüsten.ende;
                        r1.Status = ZuordnungStatus.FEINTERMINIERT;
                    }
                    else
                    {
                        r1.StartZeit = jb.durchlauf.start;
                        r1.EndeZeit = jb.durchlauf.ende;
                        r1.Status = ZuordnungStatus.FEINTERMINIERT;
                    }

                    r1.Save(false);
                }
            }
        }

        //nach techposid ermitteln
        private List<feinzuordnung> ermittleFeinzuordungen(job j)
        {
            var toReturn = new List<feinzuordnung>();
            // Finds fine-scheduled entries through their resource allocation's POSID, which
            // matches the job's technology position. Each id is reloaded as a feinzuordnung. When
            // no row matches, the list is empty.
            string sql = "SELECT ff.FLSfeinID AS ID " +
                         "FROM flsfeinterminiert ff " +
                         "JOIN ressourcenbelegung rb ON ff.RessBelegungID = rb.RESSOURCENBELEGUNGSID " +
                         "WHERE rb.POSID = " + j.techposition.ID;
            using (var reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (reader.Read())
                {
                    int id = reader.GetInt32("ID");
                    toReturn.Add(new feinzuordnung(id));
                }
            }
            return toReturn;
        }

        public bool IndexVorhanden(int index, List<job> ag)
        {
            // Linear search: true as soon as any job's tpos equals index, and false for an empty
            // list.
            foreach (job aktJ in ag)
            {
                if (index == aktJ.tpos) return true;
            }
            return false;
        }

        //dragdrop ende und initialisierung
        internal void ResetDragDrop()
        {
            DragDropMode = false;
            // Before the drag object is dropped, the first dragged assignment becomes the current
            // one; list-internal moves carry no assignments and leave it unchanged.
            if (dragDropItem != null && dragDropItem.zuordnungen != null && dragDropItem.zuordnungen.Count > 0)
            {
                AktuelleZuordnung = dragDropItem.zuordnungen[0]; //Aktuelche Zuordnung auf letzte geändert setzen (nicht bei moveup/movedown)
            }

            dragDropItem = null;
            Cursor = Cursors.Default;
            // dragCount is not reset here. MouseMove sets it again when the next drag starts.
            dragStartPoint = new Point(0, 0);
        }
    }
}
