/*
 * Implements the inventory form's handlers for discarding an inventory, building count lists
 * (Zähllisten), filling the selection summary views and showing or hiding the batch and
 * serial-number columns. Count lists go from ZähllistenAuswahlFormular through buZähllisten_Click
 * into ZähllistenBestimmen. That method stores the chosen option in zopt and runs ZLBestimmen
 * under a progress dialog, and ZLBestimmen calls Zähllisten to group the articles and saves the
 * result in one database transaction. Many methods branch on aktInventur.Art.ID: 0 works on
 * lvZusammenfassung and the count-list views, and 3 works on lvZusammenfassungLagerbuchung and the
 * transfer-document views. State is shared through aktInventur, user, dbConn and the list views,
 * whose item Tags carry the domain objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using FiBuModul.Konten;
using FormularModul;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WaWi.Artikel;
using WaWi.Artikel.Lagerverwaltung;

namespace WaWi.Artikel.Inventur;

public partial class InventurFormular : ZephirBaseForm2
    {
        /// <summary>
        /// Asks for confirmation, then clears the views belonging to the inventory kind, discards
        /// aktInventur and reloads the search panel and the form fields. Answering No keeps the
        /// form in editing mode.
        /// </summary>
        protected override void Verwerfen()
        {
                if (MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Möchten Sie diese Inventur wirklich verwerfen?"), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Only kinds 0 and 3 have views to clear here. Any other Art.ID skips straight
                    // to discarding the inventory.
                    switch (aktInventur.Art.ID)
                    {
                        case 0:
                            lvZusammenfassung.Items.Clear();
                            // After Items.Clear the summary view is rebuilt empty, with its label
                            // for the new-filter row.
                            ZusammenfassungListViewFüllen();
                            lvZähllisten.Items.Clear();
                            lvZähllistePositionen2.Items.Clear();
                            lvDifferenzliste2.Items.Clear();
                            break;
                        case 3:
                            lvZusammenfassungLagerbuchung.Items.Clear();
                            ZusammenfassungListViewFüllen();
                            lvUmlagerungsBelege.Items.Clear();
                            break;
                    }
                    // The views are emptied before the inventory is discarded and the search is
                    // rerun, so no rows from the discarded state are left on screen.
                    aktInventur.Verwerfen();
                    inventurSuchPanel.InventurListView.Items.Clear();
                    inventurSuchPanel.SucheBeginnen();
                    MaskenLaden();
                    tbStart.Text = "";
                    tbAbschluss.Text = "";
                    // Editing is switched off only for an inventory that is still new after
                    // discarding, and focus then moves to the search box.
                    if (aktInventur.IsNew)
                    {
                        Editiermodus(false);
                        inventurSuchPanel.tbSuchText.Focus();
                    }
                    // The modified flag is reset as the last step, after MaskenLaden, so the
                    // discarded inventory does not count as unsaved.
                    aktInventur.modified = false;
                }
                else
                {
                    Editiermodus(true);
                }
        }

        /// <summary>
        /// Bestimmung der Zähllisten wird in dieser Methode durchgeführt
        /// </summary>
        /// <param name="Option">Das Objekt Zählliste oder neu erzeugter Filter</param>
        /// <returns>gefüllte Zählliste mit Artikelpositionen oder Zeiger auf bestehende Zählliste</returns>
        private List<Zählliste> Zähllisten(ZähllistenOption Option, WindowsControlLibrary.SpecialControls.ProgressDialoge.IProgressDialog Ipd)
        {
            // Splits the inventory's articles into count lists according to Option.art and reports
            // one progress step per article when Ipd is not null. The result is also the list that
            // ZLBestimmen later saves, and ArtikelList is overwritten as a side effect.
            List<Zählliste> retZl = new List<Zählliste>();

                // With no sort column (SortColumn -1) an empty sort string is passed on. Otherwise
                // the string is the sort direction followed by the header text of the sorted
                // column.
                string sort = "";
                if (lvZähllistePositionen2.SortColumn != -1)
                {
                    sort = lvZähllistePositionen2.Sorting.ToString() + " " + lvZähllistePositionen2.Columns[lvZähllistePositionen2.SortColumn].Text;
                }
                ArtikelList = InventurVariante.Auflisten(user, aktInventur, sort);
                // For the grouping modes this maps a key (base article, storage location, area or
                // bin) to the count list already started for that key. Within one call only one
                // key kind is used, because Option.art does not change.
                Dictionary<int, Zählliste> dic = new Dictionary<int, Zählliste>();
                if (Ipd != null)
                {
                    Ipd.SetMaximum(ArtikelList.Count);
                }
                int index = 0;
                foreach (InventurVariante i in ArtikelList)
                {
                    bool found = false;
                    int num = 0;
                    // Count mode: each article goes to the first list that already holds its
                    // storage variant, or else to the first list with fewer than proListe
                    // positions. The list whose 1-based position equals Option.anzahl takes every
                    // article that cannot go elsewhere. Example: 10 articles and anzahl 3 give
                    // proListe 10/3 = 3, and the third list takes the remainder. Option.anzahl
                    // must not be zero, because the integer division would throw.
                    if (Option.art == ZähllistenAuswahlArt.Anzahl)
                    {
                        int proListe = ArtikelList.Count / Option.anzahl;
                        // The lists are checked in order, so a list that has room can take an
                        // article before a later list that already holds the article's storage
                        // variant is reached.
                        foreach (Zählliste zl2 in retZl)
                        {
                            num++;
                            if (zl2.ContainsLagerVariante(i))
                            {
                                zl2.AddPosition(i);
                                found = true;
                                break;
                            }
                            else if (zl2.Positionen < proListe || Option.anzahl == num) // Wenn die Liste nicht voll ist oder und nicht der ganze Bestand verteilt wird falls es nicht aufgeht (Rest)
                            {
                                zl2.AddPosition(i);
                                found = true;
                                break;
                            }
                        }
                    }
                    else if (Option.art == ZähllistenAuswahlArt.Artikel)
                    {
                        // In the four grouping modes found is set in both branches. Only count
                        // mode, or an Option.art that matches no branch, reaches the !found
                        // fallback.
                        int id = Zählliste.BasisArtikelID(user, i.VariantenID);
                        if (dic.ContainsKey(id))
                        {
                            dic[id].AddPosition(i);
                            found = true;
                        }
                        else
                        {
                            Zählliste zl2 = new Zählliste(user, Option, i, aktInventur.InventurID);
                            retZl.Add(zl2);
                            dic.Add(id, zl2);
                            found = true;
                        }
                    }
                    else if (Option.art == ZähllistenAuswahlArt.Lager)
                    {
                        int id = i.LagerOrtID;
                        if (dic.ContainsKey(id))
                        {
                            dic[id].AddPosition(i);
                            found = true;
                        }
                        else
                        {
                            Zählliste zl2 = new Zählliste(user, Option, i, aktInventur.InventurID);
                            retZl.Add(zl2);
                            dic.Add(id, zl2);
                            found = true;
                        }
                    }
                    else if (Option.art == ZähllistenAuswahlArt.Lagerbereich)
                    {
                        int id = i.LagerBereichID;
                        if (dic.ContainsKey(id))
                        {
                            dic[id].AddPosition(i);
                            found = true;
                        }
                        else
                        {
                            Zählliste zl2 = new Zählliste(user, Option, i, aktInventur.InventurID);
                            retZl.Add(zl2);
                            dic.Add(id, zl2);
                            found = true;
                        }
                    }
                    else if (Option.art == ZähllistenAuswahlArt.Lagerplatz)
                    {
                        int id = i.LagerplatzID;
                        if (dic.ContainsKey(id))
                        {
                            dic[id].AddPosition(i);
                            found = true;
                        }
                        else
                        {
                            Zählliste zl2 = new Zählliste(user, Option, i, aktInventur.InventurID);
                            retZl.Add(zl2);
                            dic.Add(id, zl2);
                            found = true;
                        }
                    }

                    // If no list took the article, a new count list is started from it. In count
                    // mode this is how the lists up to the anzahl-th one come into being.
                    if (!found)
                    {
                        retZl.Add(new Zählliste(user, Option, i, aktInventur.InventurID));
                    }
                    index++;
                    if (Ipd != null)
                    {
                        Ipd.Increment(1);
                    }
                }
            return retZl;
        }

        /// <summary>
        /// The worker callback cannot take the option as a parameter, so the option is stored in
        /// zopt first. ShowDialog blocks until ZLBestimmen has finished.
        /// </summary>
        private void ZähllistenBestimmen( ZähllistenOption Option)
        {
            zopt = Option;
            WaWi.JALRONO.ProgressDialogBGW pd = new WaWi.JALRONO.ProgressDialogBGW();
            pd.Workerthread = ZLBestimmen;
            pd.ShowDialog(this);
        }

        /// <summary>
        /// Rebuilds lvZähllisten from the lists stored for the current inventory, not from the
        /// in-memory result. Lists that were rolled back therefore do not appear.
        /// </summary>
        private void ZähllistenLaden()
        {
            lvZähllisten.Items.Clear();
            UpdatelvZählliste(Zählliste.AlleZähllisten(user, aktInventur.InventurID));
        }

        /// <summary>
        ///Zähllisten werden bestimmt und gespeichert
        /// </summary>
        public void ZLBestimmen(WindowsControlLibrary.Misc.ZephirBackgroundWorker Worker, DoWorkEventArgs e)
        {
            // The whole body is marshalled to the UI thread through InvokeIfRequired, because it
            // touches list views. The finally block turns the timer back on even when the body
            // throws.
            try
            {
                Trace.WriteLine("ZL0001");
                WaWi.JALRONO.Multithreading.InvokeIfRequired(this, new MethodInvoker(() =>
                {
                    Trace.WriteLine("ZL0002");
                    WindowsControlLibrary.Misc.TimerThreadManager.DisableTimer();
                    Worker.SetText(WindowsControlLibrary.Globalization.Sprachtools.Translate("Zähllisten werden generiert ..."));
                    // Deleting the old count lists, computing the new ones and inserting them all
                    // run in one transaction. A failure or an abort leaves the earlier lists in
                    // place.
                    dbConn.BeginTransaction();
                    List<Zählliste> zll;
                    try
                    {
                    Zählliste.Delete(user, aktInventur.InventurID);
                    zll = Zähllisten(zopt, Worker);
                    int num = 0;
                    lvZähllisten.Items.Clear();
                    foreach (Zählliste z in zll)
                    {
                        // Progress is reset to 0 for each list because SetZählistenID also
                        // receives the worker. The text shows the count before the increment, so
                        // the first list reads "0 von n".
                        Worker.SetValue(0);
                        Worker.SetText(WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} von {1} Zählliste(n) gespeichert", new object[] { num, zll.Count }));
                        num++;
                        // Lists are numbered 1 to n in the order Zähllisten produced them.
                        z.Nummer = num.ToString();
                        z.aufzählart = AufzählungsArtBestimmenZählliste();
                        z.Insert();
                        z.SetZählistenID(Worker);
                        // On abort the transaction is rolled back and the lambda returns early.
                        // Worker.Cancel is not set, and lvZähllisten stays cleared.
                        if (Worker.Aborted)
                        {
                            dbConn.Rollback();
                            return;
                        }
                    }
                    dbConn.Commit();
                    }
                    catch
                    {
                        // Rolls back only if the transaction is still open, then rethrows so the
                        // caller sees the original exception.
                        if (dbConn.InTransaction)
                            dbConn.Rollback();
                        throw;
                    }
                    // This step is reached only after a successful commit. The new lists are then
                    // shown, and the position view is cleared because no list is selected any
                    // more.
                    Worker.Cancel = true;
                    UpdatelvZählliste(zll);
                    lvZähllistePositionen2.Items.Clear();
                }));
            }
            finally
            {
                WindowsControlLibrary.Misc.TimerThreadManager.EnableTimer();
            }
        }

        /// <summary>
        /// Empties both summary views and sets the text of their new-filter entry. Callers run it
        /// after Items.Clear.
        /// </summary>
        private void ZusammenfassungListViewFüllen()
        {
                lvZusammenfassung.Empty();
                lvZusammenfassung.NeuItem.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Neuen Selektionsfilter erstellen...");
                lvZusammenfassungLagerbuchung.Empty();
                lvZusammenfassungLagerbuchung.NeuItem.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Neuen Selektionsfilter erstellen...");
        }

        /// <summary>
        /// Rebuilds the summary view for the current inventory kind from aktInventur.ZuordList,
        /// after ErmittleZuordnung has refreshed that list. Each row's Tag keeps the selection
        /// object.
        /// </summary>
        private void ZusammenfassungListViewLaden()
        {
                switch (aktInventur.Art.ID)
                {
                    case 0:
                        lvZusammenfassung.Items.Clear();
                        ZusammenfassungListViewFüllen();
                        aktInventur.ErmittleZuordnung();
                        foreach (Zuordnungselektionsvorgabe zev in aktInventur.ZuordList)
                        {
                            ListViewItem item = new ListViewItem(new string[lvZusammenfassung.Columns.Count]);
                            item.SubItems[chZNIArt.Index].Text = zev.vorgArt.ToString();
                            item.SubItems[chZNIVon.Index].Text = zev.VonString;
                            // An empty upper bound together with a set lower bound is shown as
                            // Inventur.unendlich, meaning an open-ended range.
                            item.SubItems[chZNIBis.Index].Text = (zev.VonString != "" && zev.BisString == "") ? Inventur.unendlich : zev.BisString;
                            if (zev.Lagerliste != null && zev.Lagerliste.Count != 0)
                            {
                                // Joins the store selections as "Lager • Bereich • Platz". The
                                // area and bin are added only when their ID is not zero, and
                                // entries are separated by ";". Example: one store with area ID 0
                                // and a bin gives "Lager • Platz". The Substring call removes the
                                // trailing separator.
                                string lagertext = "";
                                foreach (ZuordnungLagerselektion z in zev.Lagerliste)
                                {
                                    lagertext += z.LagerBezeichnung
                                                    + ((z.LagerBereichID == 0) ? "" : " • " + z.LagerBereichBezeichnung)
                                                    + ((z.lagerplatzID == 0) ? "" : " • " + z.LagerplatzBezeichnung) + ";";
                                }
                                item.SubItems[chZNLager.Index].Text = lagertext.Substring(0, lagertext.Length - 1);
                            }
                            else
                            {
                                item.SubItems[chZNLager.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Alle Lager");
                            }
                            item.SubItems[chZNIVerknüpfung.Index].Text = (zev.vorgVerknuepfung == VorgVerknuepfung.Und) ? WindowsControlLibrary.Globalization.Sprachtools.Translate("Und") : WindowsControlLibrary.Globalization.Sprachtools.Translate("Nicht");
                            item.Tag = zev;
                            lvZusammenfassung.Items.Add(item);
                        }
                        break;
                    case 3:
                        lvZusammenfassungLagerbuchung.Items.Clear();
                        ZusammenfassungListViewFüllen();
                        aktInventur.ErmittleZuordnung();
                        // The foreach casts each ZuordList element to
                        // ZuordnungLagerbuchungselektion. For kind 3 the list must hold only that
                        // type, or the cast throws.
                        foreach (ZuordnungLagerbuchungselektion zev in aktInventur.ZuordList)
                        {
                            ListViewItem item = new ListViewItem(new string[lvZusammenfassungLagerbuchung.Columns.Count]);
                            item.SubItems[chZLBArtikel.Index].Text = zev.artikelNummer;
                            item.SubItems[chZLBArtikelBez.Index].Text = zev.artikelBez;

                            // For both the source bin and the target bin, the store name is always
                            // shown. Area and bin names are shown only when they are not the
                            // default, and otherwise their cells stay empty.
                            var lagerplatz = LagerManager.GetLagerPlatz(zev.ausgangsLOPlatzID);
                            item.SubItems[chZLBAusgangsLOLB.Index].Text = lagerplatz.LagerBereich.Lager.Bezeichnung;
                            if (!lagerplatz.LagerBereich.IsDefault) item.SubItems[chZLBAusgangsLBLB.Index].Text = lagerplatz.LagerBereich.Bezeichnung;
                            if (!lagerplatz.IsDefault) item.SubItems[chZLBAusgangsLPLB.Index].Text = lagerplatz.Bezeichnung;

                            lagerplatz = LagerManager.GetLagerPlatz(zev.zielLOPlatzID);
                            item.SubItems[chZLBZielLOLB.Index].Text = lagerplatz.LagerBereich.Lager.Bezeichnung;
                            if (!lagerplatz.LagerBereich.IsDefault) item.SubItems[chZLBZielLBLB.Index].Text = lagerplatz.LagerBereich.Bezeichnung;
                            if (!lagerplatz.IsDefault) item.SubItems[chZLBZielLPLB.Index].Text = lagerplatz.Bezeichnung;

                            // Both quantities use the number format built by GetFormat from the
                            // MengenangabenNKS setting.
                            item.SubItems[chZLBMengeLB.Index].Text = zev.menge.ToString(GetFormat(WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenangabenNKS));
                            item.SubItems[chZLBUmlagerungsmenge.Index].Text = zev.umlagerungsmenge.ToString(GetFormat(WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenangabenNKS));

                            item.Tag = zev;
                            lvZusammenfassungLagerbuchung.Items.Add(item);
                        }
                        break;
                }
        }

        /// <summary>
        /// The loops leave i or j equal to the item count. The method returns false only when the
        /// summary view holds exactly one item, and true for zero or more items. Inventory kinds
        /// other than 0 and 3 return false.
        /// </summary>
        private bool ZusammenfassungVorhanden()
        {
                switch (aktInventur.Art.ID)
                {
                    case 0:
                        int i = 0;
                        for (; i < lvZusammenfassung.Items.Count; i++)
                        {
                        }
                        return (i == 1) ? false : true;
                    case 3:
                        int j = 0;
                        for (; j < lvZusammenfassungLagerbuchung.Items.Count; j++)
                        {
                        }
                        return (j == 1) ? false : true;
                }
                return false;
        }

        /// <summary>
        /// Each article confirmed in FehlendeArtikelFormular becomes a selection row for exactly
        /// that article number, linked with "Und". The rows are added in a batch and shown together
        /// at the end, and the inventory is marked as modified.
        /// </summary>
        private void bufehlendeArtikel_Click(object sender, EventArgs e)
        {
            using (FehlendeArtikelFormular faf = new FehlendeArtikelFormular())
            {
                if (faf.ShowDialog(this) == DialogResult.OK)
                {
                    if ((faf.artikeldaten.Count > 0) && (MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Möchten Sie die {0} Artikel als Selektionskriterien in die Inventur übernehmen?", new object[] { faf.artikeldaten.Count }), WindowsControlLibrary.Globalization.Sprachtools.S_Frage, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK))
                    {
                        foreach (int i in faf.artikeldaten.Keys)
                        {
                            ListViewItem item = new ListViewItem();
                            // Pads the row to the column count so the indexed SubItems assignments
                            // below stay in range.
                            while (item.SubItems.Count < lvZusammenfassung.Columns.Count)
                            {
                                item.SubItems.Add("");
                            }
                            Zuordnungselektionsvorgabe zev = new Zuordnungselektionsvorgabe(User.Current);
                            zev.vorgArt = VorgArt.Artikelnummer;
                            LagerZuordnung la = (LagerZuordnung)faf.artikeldaten[i];
                            zev.VonString = la.ArtikelNummer.ToString();
                            zev.BisString = la.ArtikelNummer.ToString();
                            // With no store assigned, the selection covers all stores. Otherwise
                            // one store selection is built from the assigned bin, its area and its
                            // store.
                            if (la.Lager == null)
                            {
                                zev.alleLager = true;
                                zev.Lagerliste = null;
                            }
                            else
                            {
                                zev.alleLager = false;
                                List<ZuordnungLagerselektion> lali = new List<ZuordnungLagerselektion>();
                                ZuordnungLagerselektion zlas = new ZuordnungLagerselektion(User.Current);
                                WaWi.Artikel.Lagerverwaltung.Lager lae = la.Lager.Lager;
                                zlas.LagerID = lae.ID;
                                zlas.LagerBezeichnung = lae.Bezeichnung;
                                // A default area or bin keeps its ID unset and gets the label
                                // "Alle" instead.
                                if (!la.Lager.LagerBereich.IsDefault)
                                {
                                    zlas.LagerBereichID = la.Lager.LagerBereich.ID;
                                    zlas.LagerBereichBezeichnung = la.Lager.LagerBereich.Bezeichnung;
                                }
                                else
                                {
                                    zlas.LagerBereichBezeichnung = WindowsControlLibrary.Globalization.Sprachtools.Translate("Alle");
                                }

                                if (!la.Lager.IsDefault)
                                {
                                    zlas.lagerplatzID = la.Lager.ID;
                                    zlas.LagerplatzBezeichnung = la.Lager.Bezeichnung;
                                }
                                else
                                {
                                    zlas.LagerplatzBezeichnung = WindowsControlLibrary.Globalization.Sprachtools.Translate("Alle");
                                }
                                lali.Add(zlas);
                                zev.Lagerliste = lali;
                            }
                            zev.vorgVerknuepfung = VorgVerknuepfung.Und;
                            // The dictionary key, not the article number, supplies both integer
                            // bounds.
                            zev.VonInt = i;
                            zev.BisInt = i;
                            // ZuordnungsID -1 is also used for rows loaded from a saved selection
                            // preset in buSpeichernVorgabe_Click.
                            zev.ZuordnungsID = -1;
                            item.SubItems[chZNIArt.Index].Text = zev.vorgArt.ToString();
                            item.SubItems[chZNIVon.Index].Text = zev.VonString;
                            item.SubItems[chZNIBis.Index].Text = (zev.VonString != "" && zev.BisString == "") ? Inventur.unendlich : zev.BisString;
                            item.SubItems[chZNIVerknüpfung.Index].Text = (zev.vorgVerknuepfung == VorgVerknuepfung.Und) ? WindowsControlLibrary.Globalization.Sprachtools.Translate("Und") : WindowsControlLibrary.Globalization.Sprachtools.Translate("Nicht");
                            if (zev.Lagerliste != null && zev.Lagerliste.Count != 0)
                            {
                                string lagertext = "";
                                foreach (ZuordnungLagerselektion z in zev.Lagerliste)
                                {
                                    lagertext += z.LagerBezeichnung
                                                    + ((z.LagerBereichID == 0) ? "" : " • " + z.LagerBereichBezeichnung)
                                                    + ((z.lagerplatzID == 0) ? "" : " • " + z.LagerplatzBezeichnung) + ";";
                                }
                                item.SubItems[chZNLager.Index].Text = lagertext.Substring(0, lagertext.Length - 1);
                            }
                            else
                            {
                                item.SubItems[chZNLager.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Alle Lager");
                            }
                            item.Tag = zev;
                            // AddOptimiert only collects the row. ShowAddedListViewItems after the
                            // loop displays the whole batch.
                            lvZusammenfassung.Items.AddOptimiert(item);
                        }
                        lvZusammenfassung.Items.ShowAddedListViewItems();
                        buSpeichernVorgabe.Enabled = true;
                        aktInventur.modified = true;
                        UpdateButtons();
                    }
                }
            }
        }

        private void buLöschenVorgabe_Click(object sender, EventArgs e)
        {
            // Starts with a fresh combo box, so a sender other than buLöschenVorgabe takes the
            // no-selection message path unless that box reports a selection.
            EditableComboBox vorgabekürzel = new EditableComboBox();
            if (sender as Button == buLöschenVorgabe)
            {
                vorgabekürzel = cobVorgabe;
            }

            if (vorgabekürzel.SelectedItem == null)
            {
                MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Vorgang wird abgebrochen. Sie haben keine Selektionsvorgabe ausgewählt."), WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung!"));
            }
            else
            {
                if (MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Sind Sie sicher dass Sie die angezeigte Selektionsvorgabe löschen wollen?"), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (sender as Button == buLöschenVorgabe)
                    {
                        // Deletes the preset by the combo box text, then removes the selected
                        // entry. Both buttons are disabled because nothing is selected afterwards.
                        SelektionsVorgabe.LöschenVorgabe(user, cobVorgabe.Text);
                        cobVorgabe.Items.RemoveAt(cobVorgabe.SelectedIndex);
                        buLöschenVorgabe.Enabled = false;
                        buSpeichernVorgabe.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Adds one row to lvZusammenfassung for each entry of the selected saved preset and then
        /// clears the combo box selection. For a normal inventory with nothing selected it does
        /// nothing.
        /// </summary>
        private void buSpeichernVorgabe_Click(object sender, EventArgs e)
        {
            if (aktInventur.Art == Art.Normalinventur && cobVorgabe.SelectedIndex == -1)
            {
                return;
            }

            if (sender as Button == buSpeichernVorgabe)
            {
                SelektionsVorgabe sv = new SelektionsVorgabe(user);
                sv.ErmittleSelektVorgabe(this.cobVorgabe.SelectedItem.ToString());
                foreach (int i in sv.SelektVorgabeList)
                {
                    // The same SelektionsVorgabe object is reloaded for each ID. A new
                    // Zuordnungselektionsvorgabe is built from it in each pass, so each row's Tag
                    // holds its own selection.
                    sv.Load(this.user, i);
                    ListViewItem item = new ListViewItem(new string[lvZusammenfassung.Columns.Count]);
                    item.SubItems[chZNIArt.Index].Text = sv.vorgArt.ToString();
                    item.SubItems[chZNIVon.Index].Text = sv.NameVon;
                    item.SubItems[chZNIBis.Index].Text = sv.NameBis;
                    item.SubItems[chZNIVerknüpfung.Index].Text = (sv.vorgVerknuepfung == VorgVerknuepfung.Und) ? WindowsControlLibrary.Globalization.Sprachtools.Translate("Und") : WindowsControlLibrary.Globalization.Sprachtools.Translate("Nicht");
                    Zuordnungselektionsvorgabe zev = new Zuordnungselektionsvorgabe(user, sv, aktInventur.InventurID);
                    zev.ZuordnungsID = -1;
                    item.Tag = zev;
                    lvZusammenfassung.Items.Add(item);
                    // SelektionNachMenge runs once for each added row, not once after the loop.
                    SelektionNachMenge();
                }
                cobVorgabe.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Only a confirmed option dialog starts the build. Because ZähllistenBestimmen is modal,
        /// the tab is added and the lists are reloaded from the database after the worker has
        /// finished.
        /// </summary>
        private void buZähllisten_Click(object sender, EventArgs e)
        {
                if (aktInventur != null)
                {
                    using (ZähllistenAuswahlFormular zaf = new ZähllistenAuswahlFormular(user))
                    {
                        if (zaf.ShowDialog(this) == DialogResult.OK)
                        {
                            ZähllistenBestimmen(zaf.option);
                            if (!tcFormular.TabPages.Contains(tabPageZähllisten))
                            {
                                tcFormular.TabPages.Add(tabPageZähllisten);
                            }
                            ZähllistenLaden();
                        }
                    }
                }
        }

        /// <summary>
        /// Handles the batch-number check boxes of the count-list, transfer-list and
        /// transfer-document views. The enumeration kind is taken from the matching view's helper,
        /// then that view's positions are recomputed and reshown.
        /// </summary>
        private void cbChargennummern_CheckedChanged(object sender, EventArgs e)
        {
            AufzählungsArt aufArt = AufzählungsArt.Keine;
            if (sender as CheckBox == cbChargennummern)
            {
                aufArt = AufzählungsArtBestimmenZählliste();
            }
            else if (sender as CheckBox == cbChargenLagerbuchung)
            {
                aufArt = AufzählungsArtBestimmenLagerbuchung();
            }
            else if (sender as CheckBox == cbChargenUmlagerungsBeleg)
            {
                aufArt = AufzählungsArtBestimmenUmlagerungsbelege();
            }

            if (sender as CheckBox == cbChargennummern)
            {
                // Recomputes the positions of every count list with the new enumeration kind, then
                // reloads the detail view for the selected list only.
                foreach (ListViewItem item in lvZähllisten.Items)
                {
                    Zählliste zl = (Zählliste)item.Tag;
                    zl.aufzählart = aufArt;
                    zl.ErmittleAlleArtikelpositionen2(null);
                    item.Tag = zl;
                }
                if (lvZähllisten.SelectedItems.Count > 0)
                {
                    LvZähllistePositionLaden((Zählliste)lvZähllisten.SelectedItems[0].Tag);
                }
                // Checked shows the batch column at 120 pixels, but only if it is currently
                // hidden, so a width the user has set is kept. Unchecked hides it with width 0.
                if (cbChargennummern.Checked)
                {
                    if (chZLP2Chargennummer.Width == 0)
                    {
                        chZLP2Chargennummer.Width = 120;
                    }
                }
                else
                {
                    chZLP2Chargennummer.Width = 0;
                }
            }
            else if (sender as CheckBox == cbChargenLagerbuchung)
            {
                // The transfer list is updated only if it already exists. The serial-number
                // handler builds it first when needed.
                if (umlagerungsliste != null)
                {
                    umlagerungsliste.aufzählart = aufArt;
                    umlagerungsliste.ErmittleArtikelpositionen();
                    LvUmlagerungsListeLaden(umlagerungsliste.Artikelpositionen);
                }

                if (cbChargenLagerbuchung.Checked)
                {
                    if (chULChargennummer.Width == 0)
                    {
                        chULChargennummer.Width = 120;
                    }
                }
                else
                {
                    chULChargennummer.Width = 0;
                }
            }
            else if (sender as CheckBox == cbChargenUmlagerungsBeleg)
            {
                // Every transfer document gets the new enumeration kind. Only the selected
                // document's article view is redrawn.
                foreach (ListViewItem item in lvUmlagerungsBelege.Items)
                {
                    UmlagerungsBeleg ub = (UmlagerungsBeleg)item.Tag;
                    ub.aufzählart = aufArt;
                    ub.ErmittleArtikelpositionen();
                }
                if (lvUmlagerungsBelege.SelectedItems.Count > 0)
                {
                    LvUmlagerungsBelegArtikelListeLaden(((UmlagerungsBeleg)lvUmlagerungsBelege.SelectedItems[0].Tag).Artikelpositionen);
                }
                if (cbChargenUmlagerungsBeleg.Checked)
                {
                    if (chBALChargennummer.Width == 0)
                    {
                        chBALChargennummer.Width = 120;
                    }
                }
                else
                {
                    chBALChargennummer.Width = 0;
                }
            }
        }

        /// <summary>
        /// Copies the check state to aktInventur.InventurBeiNullbestand. The two branches cover
        /// checked and unchecked.
        /// </summary>
        private void cbInvBeiNullbestand_CheckedChanged(object sender, EventArgs e)
        {
            if (cbInvBeiNullbestand.Checked)
            {
                aktInventur.InventurBeiNullbestand = true;
            }
            else if (!cbInvBeiNullbestand.Checked)
            {
                aktInventur.InventurBeiNullbestand = false;
            }
        }

        private void cbNulldiffernz_Click(object sender, EventArgs e)
        {
                // Auslösen neu laden der Differenzliste
                LvDifferenzlisteLaden();
        }

        /// <summary>
        /// Same pattern as the batch-number handler, but for serial-number columns, which are shown
        /// at 100 pixels.
        /// </summary>
        private void cbSeriennummern_CheckedChanged(object sender, EventArgs e)
        {
            AufzählungsArt aufArt = AufzählungsArt.Keine;
            if (sender as CheckBox == cbSeriennummern)
            {
                aufArt = AufzählungsArtBestimmenZählliste();
            }
            else if (sender as CheckBox == cbSerienLagerbuchung)
            {
                aufArt = AufzählungsArtBestimmenLagerbuchung();
            }
            else if (sender as CheckBox == cbSerienUmlagerungsBeleg)
            {
                aufArt = AufzählungsArtBestimmenUmlagerungsbelege();
            }

            if (sender as CheckBox == cbSeriennummern)
            {
                foreach (ListViewItem item in lvZähllisten.Items)
                {
                    Zählliste zl = (Zählliste)item.Tag;
                    zl.aufzählart = aufArt;
                    zl.ErmittleAlleArtikelpositionen2(null);
                    item.Tag = zl;
                }
                if (lvZähllisten.SelectedItems.Count > 0)
                {
                    LvZähllistePositionLaden((Zählliste)lvZähllisten.SelectedItems[0].Tag);
                }
                if (cbSeriennummern.Checked)
                {
                    if (chZLP2Seriennummer.Width == 0)
                    {
                        chZLP2Seriennummer.Width = 100;
                    }
                }
                else
                {
                    chZLP2Seriennummer.Width = 0;
                }
            }
            if (sender as CheckBox == cbSerienLagerbuchung)
            {
                // Unlike the batch-number handler, this builds the transfer list when it does not
                // exist yet, so the recompute below always has a list.
                if (umlagerungsliste == null)
                {
                    UmlagerungsListeBestimmen();
                }
                umlagerungsliste.aufzählart = aufArt;
                umlagerungsliste.ErmittleArtikelpositionen();
                LvUmlagerungsListeLaden(umlagerungsliste.Artikelpositionen);
                if (cbSerienLagerbuchung.Checked)
                {
                    if (chULSeriennummer.Width == 0)
                    {
                        chULSeriennummer.Width = 100;
                    }
                }
                else
                {
                    chULSeriennummer.Width = 0;
                }
            }



            if (sender as CheckBox == cbSerienUmlagerungsBeleg)
            {
                foreach (ListViewItem item in lvUmlagerungsBelege.Items)
                {
                    UmlagerungsBeleg ub = (UmlagerungsBeleg)item.Tag;
                    ub.aufzählart = aufArt;
                    ub.ErmittleArtikelpositionen();
                }
                if (lvUmlagerungsBelege.SelectedItems.Count > 0)
                {
                    LvUmlagerungsBelegArtikelListeLaden(((UmlagerungsBeleg)lvUmlagerungsBelege.SelectedItems[0].Tag).Artikelpositionen);
                }
                if (cbSerienUmlagerungsBeleg.Checked)
                {
                    if (chBALSeriennummer.Width == 0)
                    {
                        chBALSeriennummer.Width = 100;
                    }
                }
                else
                {
                    chBALSeriennummer.Width = 0;
                }
            }
        }

        /// <summary>
        /// The flag follows the check box on every change, including changes made in code.
        /// </summary>
        private void cbSollVorgabe_CheckedChanged(object sender, EventArgs e)
        {
            aktInventur.Sollvorgabe = cbSollVorgabe.Checked;
        }

        /// <summary>
        /// Click fires after the toggle whichever way it goes, so cbWertDruck is also cleared when
        /// Sollvorgabe is being unchecked.
        /// </summary>
        private void cbSollVorgabe_Click(object sender, EventArgs e)
        {
            // es kann nur ein Druck aktiviert sein
            if (cbWertDruck.Checked)
            {
                cbWertDruck.Checked = false;
            }

        }
    }
