/*
 * Prints, switches editability and loads the lists of the inventory form, depending on the
 * selected tab, the inventory type (`Art.ID` 0 or 3) and its status. `InventurLaden` sets
 * `aktInventur` first, then `InitInventurArt` swaps the tab pages for that type, then the pages
 * are reset and the masks loaded. `loadTabPage` fills the pages lazily, using a bool stored in
 * each page's `Tag`. `HinzuLvZusammenfassung` reads selection fields that the form fills
 * beforehand. The receipt loaders build all list items first and then swap them into the list view
 * in one update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Stammdaten;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.ZephirEinrichtung;

namespace WaWi.Artikel.Inventur
{
	/// <summary>
	/// Zusammenfassung für InventurFormular.
	/// </summary>
	public partial class InventurFormular : ZephirBaseForm2
	{
		/// <summary>
		/// Only the branch for the currently selected tab of `tcFormular` runs, so what gets
		/// printed depends entirely on which page the user is looking at.
		/// </summary>
		protected override void Drucken()
        {
            // Only the first selected count list is printed, even when several are selected.
            if (tcFormular.SelectedTab == tabPageZähllisten)
            {
                //wenn keine Zählliste ausgewählt ist, dann kommt eine entsprechende Info
                if (lvZähllisten.SelectedItems.Count == 0)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Bitte erst eine Zählliste auswählen."));
                    return;
                }
                //ansonsten wird die ausgewählte Zählliste gedruckt
                if (lvZähllisten.SelectedItems[0].Tag == null)
                {
                    // A selected row without a `Zählliste` in its `Tag` ends the call quietly,
                    // without the notification shown for an empty selection.
                    return;
                }
                Zählliste zähllist = (Zählliste)lvZähllisten.SelectedItems[0].Tag;
                // `sortierung` stays null when the positions list is unsorted (`SortColumn` is
                // -1). Otherwise it is the name of the `Sorting` value, a space and the header
                // text of the sort column; for example, sorting on a column headed "Menge" gives
                // the sort order's name followed by " Menge".
                string sortierung = null;
                if (lvZähllistePositionen2.SortColumn != -1)
                {
                    sortierung = lvZähllistePositionen2.Sorting.ToString() + " " + lvZähllistePositionen2.Columns[lvZähllistePositionen2.SortColumn].Text;
                }
                //print the worklist
                Inventurdruck.ZähllisteDrucken(this, user, zähllist,
                                                cbSollVorgabe.Checked,
                                                cbChargennummern.Checked,
                                                cbSeriennummern.Checked,
                                                cbZeichnungsnummern.Checked,
                                                cbWertDruck.Checked,sortierung);
            }
            else if (tcFormular.SelectedTab == tabPageDifferenzliste)
            {
                // The difference list needs no selection; its data comes from
                // `DifferenzListeDruckDataSet`, and `cbNulldiffernz` is passed along with the
                // number options.
                DataSet ds = DifferenzListeDruckDataSet();
                Inventurdruck.DifferenzlisteDrucken(user, ds, cbNulldiffernz.Checked,
                                cbChargennummern.Checked,
                                cbSeriennummern.Checked,
                                cbZeichnungsnummern.Checked);
            }
            else if (tcFormular.SelectedTab == tabPageUmlagerungsbelege)
            {
                // Counts only receipts actually printed, so a selection made up solely of rows
                // with a null `Tag` still produces the "select a receipt" notification.
                int druckzaehler = 0;
                for (int i = 0; i < lvUmlagerungsBelege.SelectedItems.Count; i++)
                {
                    UmlagerungsBeleg beleg = (UmlagerungsBeleg)lvUmlagerungsBelege.SelectedItems[i].Tag;
                    if (beleg != null)
                    {
                        druckzaehler++;
                        // Each selected receipt is printed on its own, with the ID of the current
                        // inventory, so `aktInventur` must be loaded when this tab is active.
                        Inventurdruck.UmlagerungsBelegDrucken(user, aktInventur.InventurID, beleg, cbChargenUmlagerungsBeleg.Checked,
                            cbSerienUmlagerungsBeleg.Checked, cbZeichnungsUmlagerungsBeleg.Checked);
                    }
                }
                if (druckzaehler == 0)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Bitte erst einen Umlagerungsbeleg auswählen."));
                }
            }
            else if (tcFormular.SelectedTab == tabPageUmlagerungsliste)
            {
            }
            else if (tcFormular.SelectedTab == tabPageInventurListe)
            {
                // The inventory list is printed only for a loaded inventory in status `Erledigt`;
                // in every other case the method returns without a message.
                if (aktInventur == null || aktInventur.Status != StatusTyp.Erledigt)
                {
                    return;
                }
                if (aktInventur.Art == Art.Normalinventur)
                {
                    // Only a `Normalinventur` gets an `InventurListenPrinter` here; other types do
                    // nothing on this tab.
                    InventurListenPrinter inventurendruck = new InventurListenPrinter(aktInventur);
                }
            }
        }
        /// <summary>
        /// Setzt die Felder und Controls auf editierbar, die das sein sollen.
        /// </summary>
        /// <param name="Editable"></param>
        protected override void Editiermodus(bool Editable)
        {
            // Stored first, because the branch below and other methods of the form read the field
            // rather than the parameter.
            editiermodus = Editable;

            //jetzt wird alles aus der Maske zum Editieren freigegeben!
            foreach (TabPage tp in tcFormular.TabPages)
            {
                // This generic pass runs before the per-control settings below, which then
                // override single controls; reversing the order would undo those exceptions.
                SetEditable(tp, Editable);
            }

            // The edit branch reads `aktInventur.Status` and `aktInventur.Art` directly, so it
            // assumes an inventory has been loaded.
            if (editiermodus)
            {
                tsBearbeiten.Enabled = false;

                tbBezeichnung.Focus();
                // While editing, the search panel leaves the tab order; the read-only branch puts
                // it back.
                inventurSuchPanel.TabStop = false;

                //Buttons auf Aktivierbarkeit prüfen

                //soll Inventur gestartet/verworfen/abgeschlossen werden?
                if (aktInventur.Status == StatusTyp.Laufend || aktInventur.Status == StatusTyp.Bearbeitung)
                {
                    // Start/finish and discard are switched on only for `Laufend` or
                    // `Bearbeitung`; for `Erledigt` they keep whatever state they had.
                    tsStartAbschluss.Enabled = true;
                    tsVerwerfen.Enabled = true;
                }

                // ID 0 is the ordinary inventory mask and ID 3 the stock closing with transfers;
                // any other ID gets only the generic settings above and the fixed settings at the
                // end.
                switch (aktInventur.Art.ID)
                {
                    case 0: //Inventur
                        #region Inventur
                        //Maske im Status Neuanlage==>Alles editierbar
                        if (aktInventur.Status == StatusTyp.Bearbeitung)
                        {
                            // While the inventory is being prepared, count lists cannot be split
                            // yet, and the preset group is fully editable.
                            buZähllisten.Enabled = false;
                            cobVorgabe.Enabled = true;
                            SetEditable(groupBox5, true);

                            //Hinzufügen und Löschen je nachdem ob in der CombBox
                            //was ausgewählt ist
                            if (cobVorgabe.SelectedIndex == -1)
                            {
                                buLöschenVorgabe.Enabled = false;
                                buSpeichernVorgabe.Enabled = false;
                            }
                            else
                            {
                                buLöschenVorgabe.Enabled = true;
                                buSpeichernVorgabe.Enabled = true;
                            }
                        }

                        //Maske im Status Laufend==>Nur Teilgebiete hinzufügen erlaubt
                        if (aktInventur.Status == StatusTyp.Laufend)
                        {
                            // In a running inventory the selection summary and the setting groups
                            // are locked. Splitting count lists is offered only when at least one
                            // count list exists and `teilenmöglich` allows it.
                            lvZusammenfassung.Protected = true;
                            SetEditable(groupBox5, false);
                            SetEditable(groupBox6, false);
                            SetEditable(AllgemeinGroupBox, false);
                            buZähllisten.Enabled = lvZähllisten.Items.Count > 0 && teilenmöglich;

                            buLöschenVorgabe.Enabled = false;
                            buSpeichernVorgabe.Enabled = false;
                        }

                        //Maske im Status Erledigt==>Nur lesen/Drucken möglich
                        if (aktInventur.Status == StatusTyp.Erledigt)
                        {
                            // A finished inventory makes the whole tab control read-only; the
                            // fixed settings at the end of the method still unprotect the print
                            // options afterwards.
                            SetEditable(tcFormular, false);
                            buZähllisten.Enabled = false;
                        }
                        #endregion
                        break;
                    case 3: //Lagerbestandsabschluss
                        #region Umlagerung
                        //Maske im Status Neuanlage==>Alles editierbar
                        if (aktInventur.Status == StatusTyp.Bearbeitung)
                        {
                            // In preparation, only the transfer settings group is opened for
                            // editing.
                            SetEditable(groupBox6, true);
                        }

                        //Maske im Status Laufend==>Nur Teilgebiete hinzufügen erlaubt
                        if (aktInventur.Status == StatusTyp.Laufend)
                        {
                            // Once running, the transfer summary and the general data are locked
                            // against changes.
                            lvZusammenfassungLagerbuchung.Protected = true;
                            SetEditable(AllgemeinGroupBox, false);
                            SetEditable(groupBox6, false);
                        }

                        //Maske im Status Erledigt==>Nur lesen/Drucken möglich
                        if (aktInventur.Status == StatusTyp.Erledigt)
                        {
                            SetEditable(tcFormular, false);

                            // Even in a finished stock closing, the options for printing transfer
                            // receipts stay usable, so receipts can be reprinted with other
                            // columns.
                            cbSerienUmlagerungsBeleg.Protected = false;
                            cbChargenUmlagerungsBeleg.Protected = false;
                            cbZeichnungsUmlagerungsBeleg.Protected = false;
                        }
                        #endregion
                        break;
                }
            }
            else
            {
                // Outside edit mode, with an inventory loaded, every toolbar action and list
                // button is disabled and the whole form is read-only. The print option checkboxes
                // are then unprotected again so they can still be changed.
                if (aktInventur != null)
                {
                    SetEditable(tcFormular, false);
                    tsBearbeiten.Enabled = false;
                    tsSpeichern.Enabled = false;
                    tsVerwerfen.Enabled = false;
                    tsLöschen.Enabled = false;

                    tsStartAbschluss.Enabled = false;
                    buZähllisten.Enabled = false;
                    buSpeichernVorgabe.Enabled = false;
                    buLöschenVorgabe.Enabled = false;
                    inventurSuchPanel.TabStop = true;

                    cbSeriennummern.Protected = false;
                    cbChargennummern.Protected = false;
                    cbZeichnungsnummern.Protected = false;

                    cbSerienUmlagerungsBeleg.Protected = false;
                    cbChargenUmlagerungsBeleg.Protected = false;
                    cbZeichnungsUmlagerungsBeleg.Protected = false;

                    cbSerienLagerbuchung.Protected = false;
                    cbChargenLagerbuchung.Protected = false;
                    cbZeichnungenLagerbuchung.Protected = false;
                    cbSollVorgabe.Protected = false;
                    cbWertDruck.Protected = false;

                }
            }
			//Textbox ausnehmen!
			cbSollVorgabe.Protected = false;
            // These settings run after both branches and override every `SetEditable` call above:
            // print options are always changeable, and the number, date and total fields are
            // always read-only, whatever the status.
            cbWertDruck.Protected = false;
			cbSeriennummern.Protected = false;
			cbChargennummern.Protected = false;
			cbZeichnungsnummern.Protected = false;
			tbNummer.Protected = true;
			tbAbschluss.Protected = true;
			tbStart.Protected = true;
			tbDifferenz.Protected = true;
			tbSollwert.Protected = true;
			tbPosition.Protected = true;
			tbIstwert.Protected = true;
			cbNulldiffernz.Protected = false;
		    tbDifferenzWerteAb.Protected = false;
		}

       
        /// <summary>
        /// Konvertiert den Stringwert der Verknüfpungscombobox in den Intwert, der in der Datenbank benutzt wird
        /// </summary>
        private int ErmittleIntVerknuepfung(string Verk)
        {
            // Compares against the translated texts, so the combo box must hold strings produced
            // by `Sprachtools.Translate` in the current language. "Und" gives 0, "Nicht" gives 1,
            // and any other text, null included, gives -1.
            if (Verk == Sprachtools.Translate("Und"))
            {
                return 0;
            }
            if (Verk == Sprachtools.Translate("Nicht"))
            {
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// Konvertiert den Stringwert des Vorgabearart zu VorgArtID
        /// </summary>
        private VorgArt ErmittleIntVorgabeArt(string Art)
        {
            // Checks the translated captions one by one in a fixed order; the first match decides
            // the `VorgArt`.
            if (Art == Sprachtools.Translate("Artikelnummer"))
            {
                return VorgArt.Artikelnummer;
            }
            if (Art == Sprachtools.Translate("Warengruppe"))
            {
                return VorgArt.Warengruppe;
            }
            if (Art == Sprachtools.Translate("Lieferant"))
            {
                return VorgArt.Lieferant;
            }
            if (Art == Sprachtools.Translate("Mindestmenge"))
            {
                return VorgArt.Mindestmenge;
            }
            if (Art == Sprachtools.Translate("Mindestwert"))
            {
                return VorgArt.Mindestwert;
            }
            if (Art == Sprachtools.Translate("Alle Artikel"))
            {
                return VorgArt.AlleArtikel;
            }
            if (Art == Sprachtools.Translate("Einlagerungszeitpunkt"))
            {
                return VorgArt.Einlagerungszeitpunkt;
            }
            // Text that matches none of the captions ends in an exception rather than a default
            // type.
            throw (new Exception(Sprachtools.Translate("Hier stimmt was nich. IF:Z:4044")));
        }

      

        /// <summary>
        /// Builds a .NET numeric format string; for example, 2 gives "n2", which prints group
        /// separators and two decimals. It is used with the configured `MengenangabenNKS` for
        /// quantities.
        /// </summary>
        public static string GetFormat(int Nachkommastellen)
        {
            string temp = "n";
            temp += Nachkommastellen.ToString();
            return temp;
        }

        private void GetItems()
        {
            // `AL` is cleared and refilled from all count list items, so it holds a snapshot of
            // the list. The lock only excludes other code that also locks `lvZähllisten`.
            lock (lvZähllisten)
            {
                AL.Clear();
                foreach (ListViewItem lvi in lvZähllisten.Items)
                {
                    AL.Add(lvi);
                }
            }
        }

        /// <summary>
        /// Builds a summary row from form fields that must already be set: `indexArt`,
        /// `auswahl1`/`auswahl2`, `Auswahl1ID`/`Auswahl2ID`, `indexVerküpfung` and, when not all
        /// stores are chosen, `lagerselektion`.
        /// </summary>
        public void HinzuLvZusammenfassung()
        {
            ListViewItem Zeile = new ListViewItem();
            //Anzahl SubItems erstellen
            while (Zeile.SubItems.Count < lvZusammenfassung.Columns.Count)
            {
                Zeile.SubItems.Add("");
            }

            //Zuordnungselektionsobjekt anlegen.
            Zuordnungselektionsvorgabe ZE = new Zuordnungselektionsvorgabe(user);
            ZE.vorgArt = indexArt;
            ZE.VonString = auswahl1;
            ZE.BisString = auswahl2;
            //jetzt noch die Lagerselektion rüberpacken - wenn alle Lager hat sie es leicht, sonst wird die vorgefertigte Lagerliste übertragen ;-)
            if (!alleLagerAusgewählt)
            {
                // The prepared store list is handed to the selection object, and the field is
                // cleared so the next selection starts with a fresh list.
                ZE.Lagerliste = lagerselektion;
                lagerselektion = null;
            }
            else
            {
                ZE.alleLager = true;
                ZE.Lagerliste = null;
            }

            // The combo value is cast directly; the display line below shows "Und" only for 0 and
            // "Nicht" for every other value.
            ZE.vorgVerknuepfung = (VorgVerknuepfung)indexVerküpfung;
            ZE.VonInt = Auswahl1ID;
            ZE.BisInt = Auswahl2ID;
            // Rows created here get the ID -1, the same value the stock-booking rows receive at
            // creation.
            ZE.ZuordnungsID = -1;
            Zeile.SubItems[chZNIArt.Index].Text = ZE.vorgArt.ToString();
            Zeile.SubItems[chZNIVon.Index].Text = ZE.VonString;
            // A filled "from" value with an empty "to" value is shown as `Inventur.unendlich`; for
            // example, Von "1000" and Bis "" displays that text as the upper bound.
            Zeile.SubItems[chZNIBis.Index].Text =
                (ZE.VonString != "" && ZE.BisString == "") ? Inventur.unendlich : ZE.BisString;
            Zeile.SubItems[chZNIVerknüpfung.Index].Text = ZE.vorgVerknuepfung == 0 ? Sprachtools.Translate("Und") : Sprachtools.Translate("Nicht");
            if (ZE.Lagerliste != null && ZE.Lagerliste.Count > 0)
            {
                // Each store becomes "Lager • Bereich • Platz;", leaving out the area or place
                // when its ID is 0. For example, a main store alone plus a second store with area
                // A yields "Hauptlager;Nebenlager • A" after trimming.
                string LagerText = "";
                foreach (ZuordnungLagerselektion ZLs in ZE.Lagerliste)
                {
                    LagerText += string.Format(
                        "{0}{1}{2}{3};", ZLs.LagerBezeichnung,
                        ZLs.LagerBereichID == 0 ? "" : " • " + ZLs.LagerBereichBezeichnung,
                        ZLs.lagerplatzID == 0 ? "" : " • " + ZLs.LagerplatzBezeichnung, "");
                }
                // Removes the trailing semicolon; the count check above guarantees at least one
                // entry, so the string is never empty here.
                Zeile.SubItems[chZNLager.Index].Text = LagerText.Substring(0, LagerText.Length - 1);
            }
            else
            {
                Zeile.SubItems[chZNLager.Index].Text = Sprachtools.Translate("Alle Lager");
            }
            // The row carries its selection object in `Tag`, so the displayed texts and the data
            // stay together.
            Zeile.Tag = ZE;

            lvZusammenfassung.Items.Add(Zeile);
            // Adding a row makes the preset savable again and refreshes the other buttons.
            buSpeichernVorgabe.Enabled = true;
            UpdateButtons();
        }

        private void HinzulvZusammenfassungLagerbuchung(Artikelstamm.Artikel Variante,
            UmlagerungLagervariante Ausgangslager, UmlagerungLagervariante Ziellager, decimal Umlagerungsmenge, ZuordnungLagerbuchungselektion Selekt)
        {
            // Creating the item from a string array with one slot per column gives every column a
            // subitem, so the indexed assignments below are valid.
            ListViewItem Zeile = new ListViewItem(new string[lvZusammenfassungLagerbuchung.Columns.Count]);

            //Zuordnungselektionsobjekt anlegen.
            Selekt.artikelNummer = Variante.Artikelnummer;
            Selekt.artikelBez = Variante.Bezeichnung;
            Selekt.artikelID = Variante.ID;
            Selekt.ausgangsLagerOrtID = Ausgangslager.lagerortID;
            Selekt.ausgangsLOBereichID = Ausgangslager.lagerbereichID;
            Selekt.ausgangsLOPlatzID = Ausgangslager.lagerplatzID;
            Selekt.ziellagerOrtID = Ziellager.lagerortID;
            Selekt.zielLOBereichID = Ziellager.lagerbereichID;
            Selekt.zielLOPlatzID = Ziellager.lagerplatzID;
            // `menge` is the stock currently on the source location, while `umlagerungsmenge` is
            // the amount to transfer; both are shown as columns.
            Selekt.menge = Ausgangslager.menge;
            Selekt.umlagerungsmenge = Umlagerungsmenge;
            Selekt.ZuordnungLagerbuchungselektionID = -1;

            //und zwar die SubItems
            Zeile.SubItems[chZLBArtikel.Index].Text = Selekt.artikelNummer;
            Zeile.SubItems[chZLBArtikelBez.Index].Text = Selekt.artikelBez;
            Zeile.SubItems[chZLBAusgangsLOLB.Index].Text = Ausgangslager.lagerort;
            Zeile.SubItems[chZLBAusgangsLBLB.Index].Text = Ausgangslager.lagerbereich;
            Zeile.SubItems[chZLBAusgangsLPLB.Index].Text = Ausgangslager.lagerplatz;
            Zeile.SubItems[chZLBZielLOLB.Index].Text = Ziellager.lagerort;
            Zeile.SubItems[chZLBZielLBLB.Index].Text = Ziellager.lagerbereich;
            Zeile.SubItems[chZLBZielLPLB.Index].Text = Ziellager.lagerplatz;
            // Quantities use the configured number of decimals; for example, `MengenangabenNKS` 3
            // formats 12.5 as "12.500" with group separators.
            Zeile.SubItems[chZLBMengeLB.Index].Text = Ausgangslager.menge.ToString(GetFormat(ZephirEinrichtung.GetEinrichtung().MengenangabenNKS));
            Zeile.SubItems[chZLBUmlagerungsmenge.Index].Text = Umlagerungsmenge.ToString(GetFormat(ZephirEinrichtung.GetEinrichtung().MengenangabenNKS));
            Zeile.Tag = Selekt;

            lvZusammenfassungLagerbuchung.Items.Add(Zeile);
            buSpeichernVorgabe.Enabled = true;
            UpdateButtons();
        }

        private void InitInventurArt()
        {
            // The handler is detached while pages are removed and added, because removing the
            // selected page changes the selection and would otherwise fire it midway.
            tcFormular.SelectedIndexChanged -= tcFormular_SelectedIndexChanged;
            // Same type IDs as in `Editiermodus`; any other ID leaves the pages and views as they
            // are.
            switch (aktInventur.Art.ID) //also welche Maske braucht the user?
            {
                case 0: //Inventur
                    //Ansichten steuern
                    lvUmlagerungsListe.Visible = false;
                    groupBox6.Visible = false;

                    groupBox5.Visible = true;
                    InventurGroupBox.Visible = false;
                    lvZusammenfassungLagerbuchung.Visible = false;
                    lvZusammenfassung.Visible = true;

                    //Umlagerungstabpagen entfernen
                    if (tcFormular.TabPages.Contains(tabPageUmlagerungsliste))
                    {
                        tcFormular.TabPages.Remove(tabPageUmlagerungsliste);
                    }
                    if (tcFormular.TabPages.Contains(tabPageUmlagerungsbelege))
                    {
                        tcFormular.TabPages.Remove(tabPageUmlagerungsbelege);
                    }
                    //Inventurstuff einfügen
                    if (!tcFormular.TabPages.Contains(tabPageZähllisten))
                    {
                        tcFormular.TabPages.Add(tabPageZähllisten);
                    }
                    if (!tcFormular.TabPages.Contains(tabPageDifferenzliste))
                    {
                        tcFormular.TabPages.Add(tabPageDifferenzliste);
                    }
                    break;
                // A stock closing shows the transfer views and pages instead of count lists and
                // difference lists.
                case 3: //Lagerbestandsabschluss
                    lvUmlagerungsListe.Visible = true;
                    groupBox6.Visible = true;
                    groupBox5.Visible = false;
                    InventurGroupBox.Visible = false;
                    lvZusammenfassungLagerbuchung.Visible = true;
                    lvZusammenfassung.Visible = false;

                    //Inventurtabpagen entfernen
                    if (tcFormular.TabPages.Contains(tabPageDifferenzliste))
                    {
                        tcFormular.TabPages.Remove(tabPageDifferenzliste);
                    }
                    if (tcFormular.TabPages.Contains(tabPageZähllisten))
                    {
                        tcFormular.TabPages.Remove(tabPageZähllisten);
                    }
                    //Umlagerungstabpagen einfügen
                    if (!tcFormular.TabPages.Contains(tabPageUmlagerungsliste))
                    {
                        tcFormular.TabPages.Add(tabPageUmlagerungsliste);
                    }
                    if (!tcFormular.TabPages.Contains(tabPageUmlagerungsbelege))
                    {
                        tcFormular.TabPages.Add(tabPageUmlagerungsbelege);
                    }
                    break;
            }
            // The handler is reattached before selecting the overview page, so that selection
            // change does trigger it.
            tcFormular.SelectedIndexChanged += tcFormular_SelectedIndexChanged;
            tcFormular.SelectedTab = tabPageInventurListe;
            UpdateListViewItem();
        }

        private void Inventurauswahl_Speichern()
        {
            // The number field becomes read-only in every status, and only a running inventory
            // saves the counted articles of each count list.
            tbNummer.Protected = true;
            if (aktInventur.Status == StatusTyp.Laufend)
            {
                foreach (ListViewItem lvi in lvZähllisten.Items)
                {
                    ((Zählliste)lvi.Tag).SpeichernAlleArtikel();
                }
            }
        }
        
        public void InventurLaden(int InventurID)
        {
            // The order matters: the page setup and the reset need the new `aktInventur`, and the
            // masks load into the pages prepared for its type.
            try
            {
                aktInventur = new Inventur(InventurID);
                InitInventurArt();
                resetTabPages();
                MaskenLaden();
            }
            catch (ApplicationException Ex)
            {
                // Only an `ApplicationException` is shown to the user; any other exception
                // propagates. If loading fails after the constructor, `aktInventur` already refers
                // to the new inventory.
                ZephirEvents.Notification(Ex);
            }
        }
        
        private void InventurwerteFuellen()
        {
            // Resets the count inputs to zero, allows them to be empty and limits the comment to
            // 40 characters.
            tbInvIstMenge.Value = decimal.Zero;
            tbInvIstWert.Value = decimal.Zero;
            tbInvKommentar.MaxLength = 40;
            tbInvIstMenge.AllowEmpty = true;
            tbInvIstWert.AllowEmpty = true;
        }

        private void LeereMaskeLaden()
        {
            tbNummer.Text = "";
            tbInfo.Text = "";
            tbBezeichnung.Text = "";
            tbSollwert.Text = "";
            tbIstwert.Text = "";
            tbPosition.Text = "";
            tbDifferenz.Text = "";
            tbAbschluss.Text = "";
            tbStart.Text = "";

            //Tabellen leeren
            lvUmlagerungsListe.Items.Clear();
            lvUmlagerungsBelege.Items.Clear();
            lvUmlagerungsBelegPositionen.Items.Clear();
            lvZähllisten.Items.Clear();
            lvZähllistePositionen2.Items.Clear();
            lvDifferenzliste2.Items.Clear();

            //Controls leeren
            ucStandardlager.DatensatzID = 0;
            ucZielLagerVorgabe.DatensatzID = 0;
            //Lagerliste leeren
            ZusammenfassungListViewFüllen();
        }

        private void loadTabPage()
        {
            // Loads whatever tab is currently selected.
            loadTabPage(tcFormular.SelectedTab);
        }

        private void loadTabPage(TabPage Tab)
        {
            // Without a loaded inventory no page is filled.
            if (aktInventur == null)
            {
                return;
            }

            // The first three pages load only once: the bool in `Tag` is set to true before
            // loading. `Tag` must hold a bool, since unboxing null or another type throws.
            if (Tab == tabPageInventurListe && (bool)tabPageInventurListe.Tag == false)
            {
                tabPageInventurListe.Tag = true;
                ZusammenfassungListViewLaden();
                return;
            }

            if (Tab == tabPageZähllisten && (bool)tabPageZähllisten.Tag == false)
            {
                tabPageZähllisten.Tag = true;
                ZähllistenLaden();
                return;
            }

            if (Tab == tabPageDifferenzliste && (bool)tabPageDifferenzliste.Tag == false)
            {
                tabPageDifferenzliste.Tag = true;
                LvDifferenzlisteLaden();
                return;
            }
            // Both transfer pages are rebuilt on every visit. `Tag` is set, but not tested here,
            // and the transfer list is computed only while `umlagerungsliste` is still null.
            if (Tab == tabPageUmlagerungsliste)
            {
                tabPageUmlagerungsliste.Tag = true;
                if (umlagerungsliste == null)
                {
                    UmlagerungsListeBestimmen();
                }
                // Relies on `UmlagerungsListeBestimmen` leaving `umlagerungsliste` non-null.
                LvUmlagerungsListeLaden(umlagerungsliste.Artikelpositionen);
                return;
            }
            if (Tab == tabPageUmlagerungsbelege)
            {
                tabPageUmlagerungsbelege.Tag = true;
                if (umlagerungsliste == null)
                {
                    UmlagerungsListeBestimmen();
                }
                LvUmlagerungsBelegeLaden();
                return;
            }
        }

        private void LvUmlagerungsBelegArtikelListeLaden(List<UmlagerungsListeTag> Positionen)
        {
            // All items are built before the list is touched, so the view is cleared and refilled
            // inside one update and redraws once.
            List<ListViewItem> neueLVI = new List<ListViewItem>();
            
            foreach (UmlagerungsListeTag ULT in Positionen)
            {
                ListViewItem LVI = new ListViewItem(new string[lvUmlagerungsBelegPositionen.Columns.Count]);
                LVI.SubItems[chBALArtikelnummer.Index].Text = ULT.VariantenNummer;
                LVI.SubItems[chBALArtikelbezeichnung.Index].Text = ULT.VarBezeichnung;
                LVI.SubItems[chBALArtikelbezeichnung2.Index].Text = ULT.VarBezeichnung2;
                // Serial, batch and drawing numbers are blanked when their option is unchecked;
                // the stem drawing number is always shown.
                if (cbSerienUmlagerungsBeleg.Checked)
                {
                    LVI.SubItems[chBALSeriennummer.Index].Text = ULT.Seriennummer;
                }
                else
                {
                    LVI.SubItems[chBALSeriennummer.Index].Text = "";
                }
                if (cbChargenUmlagerungsBeleg.Checked)
                {
                    LVI.SubItems[chBALChargennummer.Index].Text = ULT.Chargennummer;
                }
                else
                {
                    LVI.SubItems[chBALChargennummer.Index].Text = "";
                }
                if (cbZeichnungsUmlagerungsBeleg.Checked)
                {
                    LVI.SubItems[chBALZeichnungsnummer.Index].Text = ULT.Zeichnungsnummer;
                }
                else
                {
                    LVI.SubItems[chBALZeichnungsnummer.Index].Text = "";
                }
                LVI.SubItems[chBALZeichnungsnummerStamm.Index].Text = ULT.Zeichnungsnummerstamm;
                // Both quantities use the configured decimal places through `GetFormat`.
                LVI.SubItems[chBALMengeAusgangslager.Index].Text = ULT.MengeAusgangslager.ToString(GetFormat(ZephirEinrichtung.GetEinrichtung().MengenangabenNKS));
                LVI.SubItems[chBALMengeZiellager.Index].Text = ULT.MengeZiellager.ToString(GetFormat(ZephirEinrichtung.GetEinrichtung().MengenangabenNKS));
                LVI.Tag =  ULT;
                neueLVI.Add(LVI);
            }
            
            lvUmlagerungsBelegPositionen.BeginUpdate();
            lvUmlagerungsBelegPositionen.Items.Clear();
            lvUmlagerungsBelegPositionen.Items.AddRange(neueLVI.ToArray());
            lvUmlagerungsBelegPositionen.EndUpdate();
        }

        private void LvUmlagerungsBelegeLaden()
        {
            List<UmlagerungsBeleg> belege = UmlagerungsBelege();
            List<ListViewItem> neueLVI = new List<ListViewItem>();
            // Receipts are numbered 1, 2, 3 … in the order `UmlagerungsBelege` returns them,
            // overwriting `BelegID`; for example, three receipts show numbers 1 to 3, and a
            // different order renumbers them.
            int Belegzähler = 0;
            foreach(UmlagerungsBeleg beleg in belege)
            {
                Belegzähler++;
                ListViewItem LVI = new ListViewItem(new string[lvUmlagerungsBelege.Columns.Count]);
                beleg.BelegID = Belegzähler;
                LVI.SubItems[chBelegNummer.Index].Text = beleg.BelegID.ToString();
                // Source and target places are looked up for every receipt. The area and place
                // columns stay empty when they are the default entry, so only the store is shown
                // then.
                LagerPlatz lagerplatz = LagerManager.GetLagerPlatz(beleg.AusgangslagerplatzID);
                LVI.SubItems[chBelegAusgangsLONummer.Index].Text = lagerplatz.Lager.Nummer;
                LVI.SubItems[chBelegAusgangsLOBezeichnung.Index].Text = lagerplatz.Lager.Bezeichnung;
                if (!lagerplatz.LagerBereich.IsDefault)
                {
                    LVI.SubItems[chBelegAusgangsLBNummer.Index].Text = lagerplatz.LagerBereich.Nummer;
                    LVI.SubItems[chBelegAusgangsLBBezeichnung.Index].Text = lagerplatz.LagerBereich.Bezeichnung;
                }
                if (!lagerplatz.IsDefault)
                {
                    LVI.SubItems[chBelegAusgangsLPNummer.Index].Text = lagerplatz.Nummer.ToString();
                    LVI.SubItems[chBelegAusgangsLPBezeichnung.Index].Text = lagerplatz.Bezeichnung;
                }
                
                lagerplatz = LagerManager.GetLagerPlatz(beleg.ZiellagerplatzID);
                LVI.SubItems[chBelegZielLONummer.Index].Text = lagerplatz.Lager.Nummer;
                LVI.SubItems[chBelegZielLOBezeichnung.Index].Text = lagerplatz.Lager.Bezeichnung;
                if (!lagerplatz.LagerBereich.IsDefault)
                {
                    LVI.SubItems[chBelegZielLBNummer.Index].Text = lagerplatz.LagerBereich.Nummer;
                    LVI.SubItems[chBelegZielLBBezeichnung.Index].Text = lagerplatz.LagerBereich.Bezeichnung;
                }
                if (!lagerplatz.IsDefault)
                {
                    LVI.SubItems[chBelegZielLPNummer.Index].Text = lagerplatz.Nummer.ToString();
                    LVI.SubItems[chBelegZielLPBezeichnung.Index].Text = lagerplatz.Bezeichnung;
                }
                LVI.SubItems[chBelegAusgangsDatum.Index].Text = beleg.Ausgangsdatum.ToShortDateString();
                LVI.SubItems[chBelegArtikelMenge.Index].Text = beleg.Umlagerungsmenge.ToString();
                LVI.Tag = beleg;
                neueLVI.Add(LVI);
                // The article positions of each receipt are determined while the receipt list is
                // built.
                beleg.ErmittleArtikelpositionen();
            }
            // The positions list is cleared because the receipt it belonged to is replaced along
            // with the whole list.
            lvUmlagerungsBelegPositionen.Items.Clear();
            lvUmlagerungsBelege.BeginUpdate();
            lvUmlagerungsBelege.Items.Clear();
            lvUmlagerungsBelege.Items.AddRange(neueLVI.ToArray());
            lvUmlagerungsBelege.EndUpdate();
            // An empty receipt list is protected against interaction.
            lvUmlagerungsBelege.Protected = lvUmlagerungsBelege.Items.Count == 0;
            
            // An unchecked option hides its column by setting the width to 0. A checked option
            // restores the default width (100, 120 or 150) only when the column is hidden, so a
            // width the user chose is kept.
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
            if (cbZeichnungsUmlagerungsBeleg.Checked)
            {
                if (chBALZeichnungsnummer.Width == 0)
                {
                    chBALZeichnungsnummer.Width = 150;
                }
            }
            else
            {
                chBALZeichnungsnummer.Width = 0;
            }
        }

		}
}
