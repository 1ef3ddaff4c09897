/*
 * Hosts the production-order form's helper logic: setup of controls, menus and the search panel,
 * order lookup for the control station, deletion, print dispatch and batch printing, and history
 * filtering. Initialisieren wires the print menu items that Drucken later chooses between, and it
 * reads the quick-print setting that fills miStandardDruck. aktAuftrag is the shared current
 * order: the lock helpers, Löschen, the batch printers and GetFertigungsauftrag all work on it or
 * compare against it. Löschen locks the order through DatensatzSperren first and releases the lock
 * in its finally block. The batch printers walk the sub-order tree recursively and print children
 * before their parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using CallaTia;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Interfaces;
using Fenvito;

using DatabaseLibrary;
using DatabaseLibrary.Misc;
using DatabaseLibrary.Dal;
using WaWi.Artikel.Artikelstamm;



using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Ressourcen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;

namespace PPS.Fertigungsaufträge
{
    public partial class FertigungsauftragFormular : ZephirBaseForm3, IFertigungsauftragGetter
    {
        /// <summary>
        /// Sucht alle Historieneinträge, deren Zeitbereich den übergebenen Eintrag umfasst,
        /// gefiltert nach Arbeitskraft bzw. Maschine.
        /// </summary>
        private List<FertigungsauftragHistory> findAllfahNachDate(FertigungsauftragHistory Fah, List<FertigungsauftragHistory> ArrPosition, DateTime DTDavor, DateTime DTDanach, string Arbeitskraftname, string StrMaschine, int TimeRange)
        {

            // Collects the matches. The incoming ArrPosition is first passed through
            // repairSortOfZeitErfassung, and only the returned list is scanned.
            List<FertigungsauftragHistory> arrPositionTemp = new List<FertigungsauftragHistory>();
            ArrPosition = repairSortOfZeitErfassung(ArrPosition);

            for (int i = 0; i < ArrPosition.Count; i++)
            {
                FertigungsauftragHistory FAh = ArrPosition[i];
                // Because .Date drops the time of day, both bounds are the entry's midnight
                // shifted by TimeRange minutes, and Fah is compared by its own midnight. With
                // TimeRange 30, entries at 09:15 and 16:40 on the same day match, while entries on
                // different days match only once TimeRange reaches 1440.
                DTDavor = FAh.EingetragenAm.Date.AddMinutes(-TimeRange);
                DTDanach = FAh.EingetragenAm.Date.AddMinutes(TimeRange);
                // Both bounds are built from the entry's full time stamp, and Fah is compared by
                // its full time stamp, so a TimeRange of 30 gives a window of 30 minutes on either
                // side of the entry. The incoming DTDavor and DTDanach values are
                // overwritten here and never read.
                if ((Fah.EingetragenAm.Date >= DTDavor) && (Fah.EingetragenAm.Date <= DTDanach))
                {
                    // An entry with a worker name is kept only when the name equals
                    // Arbeitskraftname exactly. Its machine is not looked at.
                    if (FAh.ArbeitskraftName != null)
                    {
                        if (FAh.ArbeitskraftName == Arbeitskraftname)
                        {
                            arrPositionTemp.Add(FAh);
                        }
                    }
                    else
                    {
                        // Entries with neither a worker name nor a machine name are dropped.
                        if (FAh.Maschinenbezeichung != null)
                        {
                            // Without a worker name, an entry with a machine name is kept when the
                            // machine equals StrMaschine. It is also kept when its ArbeitskraftID
                            // is 0, even if the machine differs.
                            if (FAh.Maschinenbezeichung == StrMaschine)
                            {
                                arrPositionTemp.Add(FAh);
                            }
                            else if (FAh.ArbeitskraftID == 0)
                            {
                                arrPositionTemp.Add(FAh);
                            }
                        }

                    }
                }
            }

            // The filtered list goes through repairArrNachDate before it is returned, so callers
            // get that method's result, not raw scan order.
            arrPositionTemp = repairArrNachDate(arrPositionTemp);
            return arrPositionTemp;


        }

        /// <summary>
        /// Sortiert die Historieneinträge nach ihrer ID.
        /// </summary>
        /// <param name="ArrayToSort"></param>
        public ArrayList CocktailShakerSort(ArrayList ArrayToSort)
        {
            // Sorts ArrayToSort in place by ascending ID and returns the same list. Every element
            // must be a non-null FertigungsauftragHistory, because the as casts yield null for
            // anything else and the ID access then throws.
            ArrayList Sortiert = new ArrayList();
            bool swapped = true;
            int start = 0;
            // end is exclusive, and each forward pass compares the pairs i and i+1 for i < end-1.
            // After a pass, the largest remaining ID sits at end-1, so end shrinks by one.
            int end = ArrayToSort.Count;

            while (swapped == true)
            {
                //  lets assume that the pass through the data 
                //  will be the last one, unless we find a swap 
                //  that needs to be made in the next pass
                swapped = false;

                //  move from the left to the right, pushing 
                //  the largest value to the right, the end, 
                //  of the data to be sorted for each iteration
                for (int i = start; i < end - 1; ++i)
                {
                    FertigungsauftragHistory tmp1 = ArrayToSort[i] as FertigungsauftragHistory;
                    FertigungsauftragHistory tmp2 = ArrayToSort[i + 1] as FertigungsauftragHistory;
                    if (tmp1.ID > tmp2.ID)
                    {
                        FertigungsauftragHistory temp = ArrayToSort[i] as FertigungsauftragHistory;
                        ArrayToSort[i] = ArrayToSort[i + 1];
                        ArrayToSort[i + 1] = temp;
                        Sortiert.Add(tmp2);
                        swapped = true;

                    }
                    else
                    {
                        Sortiert.Add(tmp1);
                    }
                }
                // If the forward pass made no swap, the data is sorted and the loop stops.
                // Otherwise swapped is cleared, so only a swap in the backward pass keeps the loop
                // going.
                if (swapped)
                {
                    swapped = false;
                }
                else break;
                end--;

                //  move from the right to the left testing  
                //  for swapped in case there is only one element
                for (int i = end - 1; i > start; --i)
                {
                    // The backward pass moves the smallest remaining ID down to start. start then
                    // grows, so already placed low elements are not compared again.
                    FertigungsauftragHistory tmp2 = ArrayToSort[i] as FertigungsauftragHistory;
                    FertigungsauftragHistory tmp1 = ArrayToSort[i - 1] as FertigungsauftragHistory;
                    if (tmp2.ID < tmp1.ID)
                    {
                        FertigungsauftragHistory temp = ArrayToSort[i] as FertigungsauftragHistory;
                        ArrayToSort[i] = ArrayToSort[i - 1];
                        ArrayToSort[i - 1] = temp;
                        swapped = true;
                    }
                }
                start++;
            }
            return ArrayToSort;
        }

        // Sperrt den übergebenen Datensatz; gibt true zurück, falls erfolgreich. Falls der Datensatz
        // bereits gesperrt ist, wird eine Fehlermeldung angezeigt, es wird false zurückgegeben.
        private bool DatensatzSperren()
        {
            // Uses the form's current order. Returns false when there is none.
            return DatensatzSperren(aktAuftrag);
        }
        private bool DatensatzSperren(Fertigungsauftrag Auftrag)
        {
            // Locking is done by QueryEditmode. Only an ApplicationException is turned into an
            // information box and a false result; any other exception reaches the caller.
            try
            {
                if (Auftrag == null)
                {
                    return false;
                }

                Auftrag.QueryEditmode();
                return true;
            }
            catch (ApplicationException aex)
            {
                MessageBox.Show(this, aex.Message, Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        protected override void Drucken()
        {
            // Quick print picks the first target that is set: the last pressed menu item, then the
            // configured standard print, then miLetztesDruck. Initialisieren presets
            // miLetztesDruck, and it leaves miStandardDruck null for the FAD_LETZTES setting,
            // which sends that case to the last branch.
            if (miGedrücktesItem != null)
            {
                miGedrücktesItem.PerformClick();
            } else if (miStandardDruck != null)
            {
                miStandardDruck.PerformClick();
            }
            else
            {
                miLetztesDruck.PerformClick();
            }
        }

        /// <summary>
        /// Trägt in die DB ein ob LS, ML und PDS gedruckt wurde.
        /// <br>Keine Exception sondern nur eine MessageBox.Errorausgabe.</br>
        /// </summary>
        private void DruckstatusSichern()
        {
            // Saves the print flags of aktAuftrag. An ApplicationException is passed to
            // ZephirEvents.Notification rather than thrown on, so callers continue.
            try
            {
                aktAuftrag.DruckstatusSichern();
            }
            catch (ApplicationException aex)
            {
                ZephirEvents.Notification(aex);
            }
        }

        /// <summary>
        /// Erlaubt den Zugriff von außen (von den LEF) auf Fertigungsaufträge, die von dieser Klasse geöffnet wurden.
        /// Wenn die von außen geforderte ID die Auftrags ID der Maske ist, wird der bestehende Auftrag zurückgegeben.
        /// Damit kann dann bei Änderungen auch eine direkte Wirkung in der Maske erreicht werden.
        /// </summary>
        /// <param name="FAid">Auftrags-ID</param>
        /// <returns>aktAuftrag falls die IDs übereinstimmen, ansonsten NEU geladener Auftrag. <br>Null falls dass nicht geht.</br></returns>
        public Fertigungsauftrag GetFertigungsauftrag(int FAid)
        {
            // The same instance is returned on a match, so callers share the form's unsaved state.
            // Any other ID yields a separately loaded object.
            if (aktAuftrag != null && aktAuftrag.ID == FAid)
                return aktAuftrag;

            // The bare catch turns every exception from loading, such as an unknown ID, into null.
            // Callers must check for null.
            try
            {
                return new Fertigungsauftrag(FAid);
            }
            catch
            {
                return null;
            }
        }

        private void Init()
        {
            // The three date pickers show the short date pattern of the current thread's culture,
            // so their display follows the user's regional setting.
            string fmt = System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern;
            zdtAngebotsfrist.CustomFormat = fmt;
            zdtLieferfrist.CustomFormat = fmt;
            zdtVersionVon.CustomFormat = fmt;

            label1.Text = Sprachtools.TranslateDom(Domain.PPS, "Bearbeiter");
            cbMuster.Text = Sprachtools.TranslateDom(Domain.PPS, "Muster");
        }

        protected void Initialisieren(bool Suche, string Begriff)
        {
            Initialisieren(Suche, Begriff, false);
        }

        protected void Initialisieren(bool Suche, string Begriff, bool LefModus)
        {
            // ACHTUNG: Diese Methode muss unbedingt zu Anfang aufgerufen werden, damit
            // das Design der UserControls an den User Preferences ausgerichtet werden kann.
            this.InitializeCustomizing(Fenvito.Dal.Schema.Tables.Fertigungsauftrag);

            // Runs after InitializeCustomizing, as the comment above requires. The text box width
            // is set only after the controls exist.
            InitializeComponent();
            this.ucBearbeiter.TextBoxWidth = 96;

            // Without a logged-in user the method stops here, leaving the search panel, menus,
            // print defaults and event handlers unset.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;
            this.tabmsKurztext.User = this.tabmsLangtext.User = this.tabmsBemerkungen.User = WindowsControlLibrary.Benutzerverwaltung.User.Current;

            this.InitZephirBaseClass(ucSuchPanel, tcFormular, Suche, null);

            lvZeitenKosten.Load_CustomSortColumn(user.Datenbankverbindung, true);
            lvMengen.Load_CustomSortColumn(user.Datenbankverbindung, true);

            base.RegisterListView(lvMengen);
            base.RegisterListView(lvZeitenKosten);

            // The BDE correction button is visible only with edit rights for role permission "56".
            this.buBDEKorrektur.Visible = User.Current.RolePermission("56", RoleAccess.Edit);


            // Suchpanel vorbereiten
            ucSuchPanel.AutomatischeSuche = automatischeSuche;
            ucSuchPanel.SucheBeimStart = sucheBeimStart;
            ucSuchPanel.LefModusRadioButton = lefModusRadioButton;
            ucSuchPanel.VorauswahlSetzen(Suche, Begriff);
            ucSuchPanel.SuchStatiAuswählen(suchStatus);
            ucSuchPanel.ladeDatumLiefernEinsteuernFertigBis(true);
            // In LefModus the automatic start search is skipped, but the search field still gets
            // focus.
            if (!LefModus)
                ucSuchPanel.SucheBeginnenBeimStart();
            ucSuchPanel.SuchfeldFokussieren();

            lvPositionen.KontextmenüAnzeigen = false;
            ucSollmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucZusatzmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucMehrmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;

            this.toolStripBase.Items.Add(tsDruckenDropDown);

            // The dropdown order matters for the index insert below. The item at index 9 is the
            // separator after miSammeldruck.
            this.tsDruckenDropDown.DropDownItems.AddRange(new ToolStripItem[] { miMaterialliste,
                    miLohnschein, miLohnscheinWB, miProdDLSchein, miProdDLScheinWB,
                    new ToolStripSeparator(),
                    miBDEListe, miFADrucken,
                    miSammeldruck, new ToolStripSeparator(),
                    miPackanweisung,
                    new ToolStripSeparator(),
                    miQualitaetDok});

            // Extended Features abfragen
            if (Lizenzen.CheckExtendedFeature(12))
                this.tsDruckenDropDown.DropDownItems.Insert(9, miEtikettenDruck); // Etiketten-Druck

            this.miSammeldruck.DropDownItems.AddRange(new ToolStripItem[] { miMateriallisteSD, miLohnscheinSD,
                    miProdDLScheinSD, miBDEListeSD, });

            this.miQualitaetDok.DropDownItems.AddRange(new ToolStripItem[] { miFehlerSammelKarte, miQualitaetMessung});
            this.miMaterialliste.DropDownItems.AddRange(new ToolStripItem[] { miMateriallisteKomplett, miMateriallisteMitUnterbaugruppen });

            //  Leeren und Drucken-Button ausblenden und den neuen Button einfügen
            this.tsVerwerfen.Enabled = false;
            // Save and discard start disabled. Editiermodus(false) and UpdateButtons further down
            // set the final button state.
            this.tsSpeichern.Enabled = false;
            this.tsNeu.Visible = false;
            // The replacement dropdowns are inserted at the index of the hidden buttons they stand
            // in for. tsFunktionen and the offer-expired item then go to the fixed positions 7 and
            // 8, which depend on the items inserted before them.
            this.toolStripBase.Items.Insert(this.toolStripBase.Items.IndexOf(this.tsNeu), this.tsNeuDropDown);
            this.toolStripBase.Items.Insert(this.toolStripBase.Items.IndexOf(this.tsDrucken), this.tsDruckenDropDown);
            this.toolStripBase.Items.Insert(7, this.tsFunktionen);
            this.toolStripBase.Items.Insert(8, this.tsFertigungsAngebotAbgelaufen);

            // The order list handles activation, while both the order list and the sub-order list
            // share the selection and focus handlers.
            ucSuchPanel.AufträgeListView.ItemActivate += new EventHandler(AufträgeListView_ItemActivate);
            ucSuchPanel.AufträgeListView.SelectedIndexChanged += new EventHandler(ActiveListView_SelectedIndexChanged);
            ucSuchPanel.UnteraufträgeListView.SelectedIndexChanged += new EventHandler(ActiveListView_SelectedIndexChanged);
            ucSuchPanel.AufträgeListView.GotFocus += new EventHandler(ActiveListView_GotFocus);
            ucSuchPanel.UnteraufträgeListView.GotFocus += new EventHandler(ActiveListView_GotFocus);

            //Einheiteneingabe aktivieren
            ucSollmenge.EinheitKategorie = EinheitKategorie.Menge;
            ucZusatzmenge.EinheitKategorie = EinheitKategorie.Menge;
            ucMehrmenge.EinheitKategorie = EinheitKategorie.Menge;

            #region Menükürzel aufbauen
            // Keys are the menu items' display texts at this point. Two items with the same text
            // would share one entry, and the later assignment would win.
            htMenüKürzel = new Dictionary<string, string>();
            htMenüKürzel[miMaterialliste.Text] = Sprachtools.Translate("ML");
            htMenüKürzel[miLohnschein.Text] = Sprachtools.Translate("LS");
            htMenüKürzel[miProdDLSchein.Text] = Sprachtools.Translate("PDS");
            htMenüKürzel[miPackanweisung.Text] = Sprachtools.Translate("PAW");
            #endregion

            // Standardwert setzen (kommt aber noch aus der Einrichtung)
            this.miLetztesDruck = miMateriallisteKomplett;

            // Maps the FaSchnellDruck setting to the standard quick-print item. FAD_LETZTES leaves
            // it null so that Drucken uses the last print. Any value outside the four named
            // constants falls back to the BDE list.
            int list = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().FaSchnellDruck;

            if (list == PPS.Einrichtung.PPSEinrichtung.FAD_LETZTES)
            {
                this.miStandardDruck = null;
            }
            else if (list == PPS.Einrichtung.PPSEinrichtung.FAD_LS)
            {
                this.miStandardDruck = miLohnschein;
            }
            else if (list == PPS.Einrichtung.PPSEinrichtung.FAD_ML)
            {
                this.miStandardDruck = miMateriallisteKomplett;
            }
            else if (list == PPS.Einrichtung.PPSEinrichtung.FAD_PDLS)
            {
                this.miStandardDruck = miProdDLSchein;
            }
            else
                this.miStandardDruck = miBDEListe;

            ucHistoryMaschine.Typ = StrukturTyp.Maschine;
            ucFilterPersonal.Typ = StrukturTyp.Arbeitskraft;
            this.UpdateButtons();
            this.Editiermodus(false);
            this.ucMehrmenge.ShowCombobox = false;
            this.ucZusatzmenge.ShowCombobox = false;

            //Context menu für Aufklappen
            var expandItem = new MenuItem(Sprachtools.Translate("Alle aufklappen"));
            // The expand and collapse entries are inserted at positions 0 and 1, followed by a
            // separator at 2, so they sit above any entries the context menu already has.
            expandItem.Click += lvHistoryExpand_Click;
            var collapseItem = new MenuItem(Sprachtools.Translate("Alle zuklappen"));
            collapseItem.Click += lvHistoryCollapse_Click;
            lvHistory.ContextMenu.MenuItems.Add(0, expandItem);
            lvHistory.ContextMenu.MenuItems.Add(1, collapseItem);
            lvHistory.ContextMenu.MenuItems.Add(2, new MenuItem("-"));

            this.tsÄnderungen.Visible = true;

            // Only when the positions tab is selected at start is the order shown there. The
            // quantity and both stock tabs are removed only in that case.
            if (tcUnten.SelectedTab == tabPositionen)
            {
                this.lvPositionen.FertigungsauftragAnzeigen(this.aktAuftrag);
                this.tcUnten.TabPages.Remove(this.tabMenge);
                this.tcUnten.TabPages.Remove(tabLagerÜ);
                this.tcUnten.TabPages.Remove(tabLagerStruktur);
            }
            if (this.tcUnten.SelectedTab == this.tabLEF)
            {
                this.LefZuordnungenAnzeigen();
            }
            // With no 2D barcode licence, the short-code box and its label are hidden, and the
            // second description box is widened to 479 pixels.
            if (Lizenzen.GetLicenseCount(LizenzTyp.Barcodes2DTypen) == 0)
            {
                tbKürzel.Visible = false;
                label6.Visible = false;
                tbBez2.Width = 479;
            }
            this.editFormCounter = 0;
        }

        private void LefZuordnungenAnzeigen()
        {
            // The list is cleared even when no order is loaded, so a null aktAuftrag leaves it
            // empty.
            this.lvLefZuordnungen.Items.Clear();
            if (aktAuftrag != null)
            {
                foreach (LEFfertigungsauftragInfo afInfo in LEFfertigungsauftragInfo.GetInfo(this.aktAuftrag.ID, this, false, LeitstandEFNutzereinstellungen.GetNutzereinstellungen(0)))
                {
                    // One empty string per column is created so that every SubItems entry exists
                    // and can be set by its column's Index, whatever the column order.
                    ListViewItem item = new ListViewItem(new string[this.lvLefZuordnungen.Columns.Count]);
                    item.SubItems[this.chLEFpos.Index].Text = afInfo.FapNummer;
                    item.SubItems[this.chLEFarbeitsgang.Index].Text = afInfo.AgBezeichnung;
                    item.SubItems[this.chLEFagTyp.Index].Text = afInfo.AgTyp;
                    item.SubItems[this.chLEFzuordnung.Index].Text = afInfo.ZuordnungBezeichnung;
                    item.SubItems[this.chLEFzuordnungTyp.Index].Text = afInfo.ZuordnungsTyp;
                    item.SubItems[this.chLEFbezeichnung.Index].Text = afInfo.LefzBezeichnung;
                    // DateTime.MinValue marks a missing start or end, and negative minute or
                    // worker counts mark missing values. These cells stay empty.
                    if (afInfo.Start > DateTime.MinValue)
                    {
                        item.SubItems[this.chLEFstart.Index].Text = afInfo.Start.ToString();
                    }
                    if (afInfo.Ende > DateTime.MinValue)
                    {
                        item.SubItems[this.chLEFende.Index].Text = afInfo.Ende.ToString();
                    }
                    if (afInfo.BruttoMinuten >= 0)
                    {
                        // Minutes are multiplied by 60 before formatting. For example, 90 minutes
                        // are passed as 5400, together with the configured largest time unit.
                        item.SubItems[this.chLEFbrutto.Index].Text = WertEinheit.Time2String(afInfo.BruttoMinuten * 60, PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                    }
                    if (afInfo.NettoMinuten >= 0)
                    {
                        item.SubItems[this.chLEFnetto.Index].Text = WertEinheit.Time2String(afInfo.NettoMinuten * 60, PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                    }
                    if (afInfo.AnzahlAK >= 0)
                    {
                        item.SubItems[this.chLEFak.Index].Text = afInfo.AnzahlAK.ToString();
                    }
                    this.lvLefZuordnungen.Items.AddOptimiert(item);
                }
                this.lvLefZuordnungen.Items.ShowAddedListViewItems();
            }
        }
        /// <summary>
        /// Löscht den Datensatz aus der DB falls der Benutzer das möchte
        /// </summary>
        protected override void Löschen()
        {
            // Checks run in this order: the delete button must be enabled, then the order must be
            // lockable. A failed lock returns before the try, so no LeaveEditmode is called for
            // it.
            if (!tsLöschen.Enabled)
                return;

            if (!DatensatzSperren(aktAuftrag))
                return;

            try
            {
                // Orders that are still Eingesteuert cannot be deleted. This return, like every
                // return inside the try, still runs the finally block and leaves edit mode.
                if (aktAuftrag.Status == FertigungsauftragStatus.Eingesteuert)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Der Fertigungsauftrag kann nicht gelöscht werden, da er noch eingesteuert ist."),
                        Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The confirmation defaults to No (Button2), so pressing Enter does not delete.
                if (MessageBox.Show(this, Sprachtools.Translate("Soll der Auftrag wirklich gelöscht werden?"),
                    Sprachtools.Translate("Auftrag löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // Ausgesteuert orders are deleted together with stock maintenance. A false
                    // result aborts before the search is refreshed. Every other status uses a
                    // plain Delete.
                    if (aktAuftrag.Status == FertigungsauftragStatus.Ausgesteuert)
                    {
                        if (!aktAuftrag.DeleteUndLagerPflege(true))
                        {
                            return;
                        }
                    }
                    else
                    {
                        aktAuftrag.Delete();
                    }
                    // The search is rerun so that the deleted order leaves the list. If nothing is
                    // selected afterwards, the form is emptied and aktAuftrag is cleared, and the
                    // finally block then skips LeaveEditmode.
                    ucSuchPanel.SucheBeginnen();

                    if (!ucSuchPanel.IstEintragAusgewaehlt)
                    {
                        ((TabControl)this.tcUnten).SelectedTab = this.tabPositionen;
                        aktAuftrag = null;
                        this.ucZeiterfassung.Init(null, this.aktAuftrag);
                        this.LeereMaskeLaden(this.tcFormular);
                    }
                    // The documents are loaded only when an order is still current after the
                    // search and the docControlGeladen flag is not set. Setting the flag
                    // afterwards stops repeated loads.
                    if (aktAuftrag != null && !this.docControlGeladen)
                    {
                        DocPfad dp = new DocPfad(user);
                        docControl.TreeViewVisible = true;
                        docControl.Empty();

                        PPS.Planung.Technologien.Technologie oTechnologieStamm = this.aktAuftrag.Technologie;
                        Artikel oArtikelStamm = this.aktAuftrag.HauptPosition.WaWiArtikel;
                        // The base article is read only when the article exists, and it is used
                        // only inside the article branch below.
                        BasisArtikel oBasisArtikel = (oArtikelStamm == null ? null : oArtikelStamm.BasisArtikel);

                        String S_Technohinweis = " (" + Sprachtools.Translate("Technologie") + ")";
                        String S_Artikelhinweis = " (" + Sprachtools.Translate("Artikel") + ")";

                        // Each Activate follows its own Initialize with a document category name:
                        // production documents first, then technology and article documents, each
                        // only when present.
                        docControl.Initialize("FertigungsDokumente");
                        docControl.Activate(aktAuftrag.ID, aktAuftrag.VolleNummer,
                            dp.PPS_Fertigung, 1, false);

                        #region Eventuell doppelte Datensätze löschen
                        docControl.KillColumn(aktAuftrag.ID);
                        #endregion Eventuell doppelte Datensätze löschen

                        if (oTechnologieStamm != null)
                        {
                            docControl.Initialize("TechnologieDokumente");
                            docControl.Activate(oTechnologieStamm.GetStammtechnologieID(), oTechnologieStamm.Nummer.ToString() + " " + S_Technohinweis,
                                dp.Artikel, 1, true);
                        }
                        if (oArtikelStamm != null)
                        {
                            docControl.Initialize("ArtikelDokumente");
                            docControl.Activate(oBasisArtikel.ArtikelID, oArtikelStamm.Artikelnummer.ToString() + " " + S_Artikelhinweis,
                                dp.Artikel, 1, true);
                        }
                        docControlGeladen = true;

                    }
                    this.UpdateButtons();
                }

            }
            catch (ApplicationException aex)
            {
                ZephirEvents.Notification(aex);
            }
            finally
            {
                // The lock from DatensatzSperren is released here, whatever the outcome, as long
                // as the form still holds an order.
                if (aktAuftrag != null)
                    aktAuftrag.LeaveEditmode();
            }
        }

        /// <summary>
        /// Die Methode die den Sammeldruck für die Lohnscheine initialisiert.
        /// </summary>		
        private void LohnscheinSammeldruck(Fertigungsauftrag Auftrag)
        {
            // If the order's wage slips were already printed and the user declines a reprint, only
            // its sub-orders are processed, and each may ask again.
            if (Auftrag.LohnscheinGedruckt)
            {
                if (MessageBox.Show(this, Sprachtools.Translate("Die Lohnscheine wurden bereits gedruckt. " +
                    "Sollen sie erneut gedruckt werden?"), Sprachtools.TranslateVar(Auftrag.Art.ToString()) +
                    " " + Auftrag.AuftragNummer, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    foreach (Fertigungsauftrag FA in Auftrag.UnterAufträge)
                    {
                        LohnscheinSammeldruck(FA);
                    }
                    return;
                }
            }
            // Sub-orders are printed before their parent, depth first, so for an order with
            // sub-orders A and B, the output is A's tree, then B's tree, then the order.
            foreach (Fertigungsauftrag FA in Auftrag.UnterAufträge)
            {
                LohnscheinSammeldruck(FA);
            }
            // Filters come from the form: operation index 0 means all operations (0), otherwise
            // the selected position's ID. Worker and machine filters pass 0 when no resource is
            // chosen.
            FertigungsauftragDruck.DruckLohn(Auftrag, null, true, this.cobFilterArbeitsgang.SelectedIndex == 0 ? 0 : ((FertigungsauftragPosition)this.cobFilterArbeitsgang.SelectedItem).ID,
                this.ucFilterPersonal.Ressource == null ? 0 : this.ucFilterPersonal.Ressource.ID, this.ucHistoryMaschine.Ressource == null ? 0 : this.ucHistoryMaschine.Ressource.ID);
            // The flag is set and saved only after printing, which is what triggers the reprint
            // question on the next run.
            Auftrag.LohnscheinGedruckt = true;
            Auftrag.DruckstatusSichern();
        }

        /// <summary>
        /// Die Methode die den Sammeldruck für die MAListen initialisiert.
        /// </summary>		
        private void MAListeSammeldruck(Fertigungsauftrag Auftrag)
        {
            // Same flow as LohnscheinSammeldruck, but for material lists and the MaterialGedruckt
            // flag: declining a reprint still recurses into the sub-orders.
            if (Auftrag.MaterialGedruckt)
            {
                if (MessageBox.Show(this, Sprachtools.Translate("Die Materialliste wurden bereits gedruckt. " +
                    "Soll sie erneut gedruckt werden?"), Sprachtools.TranslateVar(Auftrag.Art.ToString()) +
                    " " + Auftrag.AuftragNummer, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    foreach (Fertigungsauftrag FA in Auftrag.UnterAufträge)
                    {
                        MAListeSammeldruck(FA);
                    }
                    return;
                }
            }
            foreach (Fertigungsauftrag FA in Auftrag.UnterAufträge)
            {
                MAListeSammeldruck(FA);
            }
            // Uses the same operation, worker and machine filters as the wage slip batch print. An
            // unselected filter passes 0.
            FertigungsauftragDruck.MAListeDrucken(Auftrag, null, true, this.cobFilterArbeitsgang.SelectedIndex == 0 ? 0 : ((FertigungsauftragPosition)this.cobFilterArbeitsgang.SelectedItem).ID,
                this.ucFilterPersonal.Ressource == null ? 0 : this.ucFilterPersonal.Ressource.ID, this.ucHistoryMaschine.Ressource == null ? 0 : this.ucHistoryMaschine.Ressource.ID);
            Auftrag.MaterialGedruckt = true;
            Auftrag.DruckstatusSichern();
        }

        /// <summary>
        /// Aktiviert für Suchstringänderung einen ReadMask
        /// </summary>
        protected override void MaskenLaden()
        {
            // Delegates to the public loading method, always with true.
            this.MaskenLadenÖffentlich(true);
        }
    }
}
