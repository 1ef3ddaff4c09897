using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Enumerations;
using PPS.Organisationseinheiten;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien.Logging;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Ressourcen;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using WaWi.Geschäftspartner;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.SpecialControls.TreeListView;
#pragma warning disable 1591

namespace PPS.Planung.Technologien
{
    #region TechnologieEditForm

    /// <summary>
    /// Formular, das den Technologie-Editor darstellt.
    /// </summary>
    public partial class TechnologieEditForm : ZephirBaseForm2, ITechnologieEditForm
    {
        #region EventHandler

        private void miBGSynch2_Click(object sender, EventArgs e)
        {
            if (
                
                MessageBox.Show(
                    this,
                Sprachtools.Translate("Diese Baugruppe wird in die Stammtechnologie '{0}' kopiert." + Environment.NewLine +
                                      "Alle Änderungen an der Stammtechnologie gehen verloren.",aktTechnologie.Nummer), 
                                      Sprachtools.Translate("Synchronisation - Stammtechnologie überschreiben"), 
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                return;

            // An empty array means no assembly is being edited elsewhere. Any entry stops the
            // synchronisation before the transaction is opened, so nothing is changed.
            string[] returnValue = aktTechnologie.BaugruppenInEditMode(false, new int[0]);
            if (returnValue.Length != 0)
            {
                string Anzeigetext = Sprachtools.Translate("Baugruppen werden zur Zeit bearbeitet. Synchronisation abgebrochen." + Environment.NewLine + Environment.NewLine);

                foreach (string s in returnValue)
                {
                    // Null or empty entries are skipped so that the list shows only named
                    // assemblies.
                    if (s != null && s != "")
                        Anzeigetext += s + Environment.NewLine;
                }

                using (EventLogWindow qll = new EventLogWindow(Anzeigetext))
                    qll.ShowDialog(this);
                return;
            }

            Technologie stamm = null;

            // Deleting the old positions, copying and saving all run in one transaction, so a
            // failure at any step rolls the master routing back to its previous state rather than
            // leaving it half emptied.
            dbConn.BeginTransaction();

            try
            {
                // die Stammtechnologie holen
                stamm = aktTechnologie.GetStammtechnologie();

                // inEditmodeSetzen
                stamm.QueryEditmode();
                stamm.BasisArtikel.QueryEditmode();

                ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("aktualisiere Stammtechnologie {0}...", stamm.Nummer));

                // bestehende Positionen löschen
                for (int i = stamm.Positioncollection.Count - 1; i >= 0; i--)
                    stamm.Positioncollection.Remove(stamm.Positioncollection[i]);

                // neue Positionen kopieren
                aktTechnologie.TechnologieKopierenNach(stamm);

                // aktuelle Technologie speichern
                stamm.SetModified();
                // Resetting the copy number marks the saved routing as the master itself rather
                // than as a copy.
                stamm.KopieNummer = 0;
                stamm.Save();
                stamm.KurzBeschreibung.Save();
                stamm.LangBeschreibung.Save();

                // Speicherung der Historie
                Logging.History.SaveLogInfo("Synchronisation mit Stammtechnologie", stamm, HistoryTables.Technologie);

                dbConn.Commit();

                ProgressDialogAsync.DisposeProgressbar();
            }
            catch (Exception e1)
            {
                // Rolling back first undoes every write made since BeginTransaction, including the
                // emptied position list, before the user is told about the failure.
                dbConn.Rollback();

                ProgressDialogAsync.DisposeProgressbar();
                
                MessageBox.Show(this, Sprachtools.Translate("Stammtechnologie konnte nicht synchronisiert werden.\r\n{0}", e1.Message),
                                Sprachtools.Translate("Synchronisation"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // inEditmodeSetzen zurücksetzen
                if (stamm != null)
                {
                    // The edit mode is left in the finally block, so the master routing and its
                    // base article are released after both success and failure. The null check
                    // covers a failure in GetStammtechnologie before any edit mode was set.
                    stamm.LeaveEditmode();
                    stamm.BasisArtikel.LeaveEditmode();
                }
            }
        }

        private void miBGSynch3_Click(object sender, EventArgs e)
        {
            using (TechnologieKopienSynchroDialog synchroDialog = new TechnologieKopienSynchroDialog(this.aktTechnologie))
                synchroDialog.ShowDialog(this);
        }

        // Synchronisationsservices
        private void miFullSynch_Click(object sender, EventArgs e)
        {
            if (aktTechnologie == null || aktTechnologie.Positioncollection.Count == 0)
            {
                MessageBox.Show(this, Sprachtools.Translate("Die aktuelle Technologie enthält keine Positionen, die mit Stammarbeitsgängen abgeglichen werden können."),
                    Sprachtools.Translate("Synchronisation der Arbeitsgänge"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            using (KomplettSynchronisationDialog synchroDialog = new KomplettSynchronisationDialog(aktTechnologie))
            {
                // A cancelled dialog or an empty selection ends the action before the edit check,
                // so nothing is locked or changed.
                if (synchroDialog.ShowDialog(this) == DialogResult.Cancel || synchroDialog.TechPosIDs.Length == 0)
                    return;
                string[] returnValue = aktTechnologie.BaugruppenInEditMode(false, synchroDialog.TechPosIDs);
                if (returnValue.Length != 0)
                {
                    string Anzeigetext = Sprachtools.Translate("Baugruppen werden zur Zeit bearbeitet. Synchronisation abgebrochen.\r\n\r\n");

                    foreach (string s in returnValue)
                    {
                        if (s != null && s != "")
                            Anzeigetext += s + "\r\n";
                    }

                    using (EventLogWindow qll = new EventLogWindow(Anzeigetext))
                        qll.ShowDialog(this);
                    return;
                }

                ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Arbeitsgänge werden synchronisiert..."));
                aktTechnologie.KomplettSynchronisation(synchroDialog.TechPosIDs);

                List<TechnologiePositionRessourcenWrapper> ressWrapper = new List<TechnologiePositionRessourcenWrapper>();
                // The current cache switches are remembered so they can be set back after the
                // loop. While caching is on, repeated resource, staff, machine, work area and
                // supplier lookups across many positions can be served from cached data.
                bool oldCache = RessourcenFactory.CacheDataFromDB;
                bool oldCacheMi = Arbeitskraft.CacheDataFromDB;
                bool oldCacheMa = Maschine.CacheDataFromDB;
                bool oldCacheOE = Werkbereich.CacheDataFromDB;
                bool oldCacheLP = Lieferant.CacheDataFromDB_Lieferanten;
                RessourcenFactory.CacheDataFromDB = true;
                Arbeitskraft.CacheDataFromDB = true;
                Maschine.CacheDataFromDB = true;
                Werkbereich.CacheDataFromDB = true;
                Lieferant.CacheDataFromDB_Lieferanten = true;

                try
                {
                    // For each chosen ID only the first matching position is handled. Every path
                    // inside the match ends with a break, so at most one wrapper is added per ID.
                    foreach (int i in synchroDialog.TechPosIDs)
                    {
                        foreach (TechnologiePosition pos in aktTechnologie.Positioncollection)
                        {
                            if (pos.ID != i)
                                continue;
                            // Positions with no operation, or whose operation does not take its
                            // values from master data, add nothing to the list.
                            if (pos.Arbeitsgang == null || !pos.Arbeitsgang.WerteAusStamm)
                                break;
                            List<EigenleistungRessourcen> ressourcenWerte = pos.Arbeitsgang.UpdateKostenEigenleistungRessourcen();
                            // Only positions whose cost update returned at least one resource are
                            // passed on to the removal of inactive resources.
                            if (ressourcenWerte.Count <= 0)
                                break;
                            ressWrapper.Add(new TechnologiePositionRessourcenWrapper(ressourcenWerte, pos));
                            break;
                        }
                    }
                }
                finally
                {
                    // The finally block restores the cache switches even when a cost update
                    // throws, so later lookups elsewhere are not left in caching mode.
                    RessourcenFactory.CacheDataFromDB = oldCache;
                    Arbeitskraft.CacheDataFromDB = oldCacheMi;
                    Maschine.CacheDataFromDB = oldCacheMa;
                    Werkbereich.CacheDataFromDB = oldCacheOE;
                    Lieferant.CacheDataFromDB_Lieferanten = oldCacheLP;
                }

                ProgressDialogAsync.DisposeProgressbar();

                // Inactive resources are only removed after the progress bar is gone, because this
                // step may show its own dialogs.
                InaktiveRessourcenLöschen(ressWrapper);

                // The tree is reloaded last so that it shows both the synchronised operations and
                // any removed resources.
                TreeViewLoad(false);
            }
        }

        private void miKalkulationBenutzerdefiniert_Click(object sender, EventArgs e)
        {
            Kalkulieren(false);
        }

        private void miKalkulationStandard_Click(object sender, EventArgs e)
        {
            Speicherabfrage();
            Kalkulieren(true);
        }

        private void miKostenSynch_Click(object sender, EventArgs e)
        {
            if(aktTechnologie != null && aktTechnologie.Positioncollection.Count != 0)
            {
                using (KostenSynchronisationDialog synchroDialog = new KostenSynchronisationDialog(aktTechnologie))
                {
                    if (synchroDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        Logging.History.SaveLogInfo("Synchronisation der Ressourcen wurde ausgeführt.", aktTechnologie, HistoryTables.Technologie);

                        // Anzeige updaten
                        aktTechnologie.Positioncollection = null;

                        MaskenLaden();

                        // The tree is reloaded only when the dialog returned resource wrappers,
                        // since otherwise no resources can have been removed.
                        if (synchroDialog.TechPosResWrappers.Count > 0)
                        {
                            InaktiveRessourcenLöschen(synchroDialog.TechPosResWrappers);

                            TreeViewLoad(false);
                        }
                    }
                }
            }
        }

        private void OnBezugAusschussChanged(object sender, EventArgs e)
        {
            // The flag guards against re-entry: setting the property can raise this change event
            // again, and the flag turns the inner call into a no-op. The finally block sets it
            // back even if the setter throws.
            if (aktTechnologie == null || !this.OnBezugAusschussChanged_Active)
                return;

            try
            {
                OnBezugAusschussChanged_Active = false;

                aktTechnologie.AusschussNachProduktionsmenge = rbAusBezProdmenge.Checked;
            }
            finally
            {
                OnBezugAusschussChanged_Active = true;
            }
        }

        /// <summary>
        /// Hier wird beim Schließen die Speicherung der Technologie angestoßen
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Übergabezugriff auf TechnologieIDs soll auch bei X Funktionsfähig sein
            this.repariereTechnologie();

            // isClosing is raised only around Speichern, so the save routine can tell a close
            // apart from an ordinary save.
            try
            {
                ProgressDialogAsync.DisposeProgressbar();
                isClosing = true;
                Speichern();
                            
                // Dialogwert wird überprüft
                if (speichermeldung)
                    e.Cancel = true;
                isClosing = false;
            }
            catch (Exception exc)
            {
                isClosing = false;
                MessageBox.Show(this, exc.Message, "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Any exception during saving keeps the window open, so unsaved changes are not
                // lost without notice.
                e.Cancel = true;
            }
        }

        private void OnTechTreeViewMoveDown(object sender, EventArgs e)
        {
            tlvArbeitsgänge.MoveItem(false);
        }

        private void OnTechTreeViewMoveUp(object sender, EventArgs e)
        {
            tlvArbeitsgänge.MoveItem(true);
        }

        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == tsKalkulieren)
            {
                if (tsKalkulieren.ButtonPressed)
                {
                    Speicherabfrage();
                    Kalkulieren(true);
                }
            }
            else if (e.ClickedItem == tsTransfer)
            {
                Speicherabfrage();
                Transferieren();
            }
            else if (e.ClickedItem == tsSynch)
            {
                // dieser Schalter ist nur ein Dummy der als DropDown aufgemacht wird
                if (!tsSynch.Enabled || !tsSynch.Visible)
                    return;
                if (tsSynch.ButtonPressed)
                    tsSynch.ShowDropDown();
            }
            else if (e.ClickedItem == this.tsÄnderungenButtton)
            {
                ÄnderungsHistorie();
            }
            else
                base.OnToolstripItemClick(e); // andere Buttons wurden angeklickt
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // ProcessCmdKey sees keys before the focused control does. Returning true consumes the
            // key so the control does not handle it a second time.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.TechnologieCmdEditTechnologieArbeitsgang))
            {
                if (aktTechnologie != null)
                    Kalkulieren(false);

                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.TechnologieCmdEditTechpageSearch))
            {
                // The same key switches the focus back and forth: from any control into the
                // operation tree, remembering where it came from, and from the tree back to the
                // remembered control.
                if (CheckFocus() != tlvArbeitsgänge)
                {
                    lastFocusedControl = this.ActiveControl;

                    tlvArbeitsgänge.Focus();
                    this.tlvArbeitsgänge.Select();
                }
                else
                    lastFocusedControl.Focus();

                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.TechnologieCmdEditTransfer))
            {
                Speicherabfrage();
                Transferieren();

                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.UtilityCmdTechnologieForm))
            {
                Speicherabfrage();
                Kalkulieren(true);

                return true;
            }

            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.TechnologieCmdSynchroRessourcen))
            {
                miKostenSynch_Click(null, null);
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.TechnologieCmdSynchroArbeitsgang))
            {
                miFullSynch_Click(null, null);
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.TechnologieCmdSynchroBaugruppe))
            {
                // Copies, which have a copy number above zero, go to the master assembly
                // synchronisation. A master routing opens the dialog for synchronising its copies
                // instead.
                if (aktTechnologie.KopieNummer > 0)
                    miBGSynch_Click(null, null);
                else
                    miBGSynch3_Click(null, null);

                return true;
            }
            else if (keyData == Keys.Escape)
            {
                // Escape goes through Close, so OnClosing still saves and may cancel the close.
                Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void tabSprachenKurztext_Leave(object sender, EventArgs e)
        {
            // Text is saved on leaving the tab only for a routing that already has a database ID
            // and changed text. During loading nothing is saved.
            if (!isLoading && aktTechnologie != null && aktTechnologie.ID > 0 && !aktTechnologie.KurzBeschreibung.IsSaved)
                tabSprachenKurztext.Speichern();
        }

        private void tabSprachenLangtext_Leave(object sender, EventArgs e)
        {
            if (!isLoading && aktTechnologie != null && aktTechnologie.ID > 0 && !aktTechnologie.LangBeschreibung.IsSaved)
                tabSprachenLangtext.Speichern();
        }

        private void tbBezeichnung_Validating(object sender, CancelEventArgs e)
        {
            // Speicherung eines geänderten Namens
            if (aktTechnologie != null)
            {
                aktTechnologie.Bezeichnung = tbBezeichnung.Text;
                UpdateButtons();
            }
        }

        private void tbNummer_Validating(object sender, CancelEventArgs e)
        {
            if (this.aktTechnologie.IsDeleted)
                return;

            // The number is taken over only when the default variant has a running-number object,
            // because that object stores the new number.
            if (aktTechnologie.BasisArtikel.DefaultVariante.LaufendeNummer != null)
            {
                string nummerText = tbNummer.Text;

                // The routing number and the article number of the default variant are kept the
                // same.
                aktTechnologie.TechnologieNummer = nummerText;
                aktTechnologie.BasisArtikel.DefaultVariante.Artikelnummer = nummerText;
                try
                {
                    // A failure to store the running number is ignored, so leaving the field is
                    // never blocked.
                    aktTechnologie.BasisArtikel.DefaultVariante.LaufendeNummer.Save(nummerText);
                }
                catch { }

                UpdateButtons();
            }
        }

        private void tcHeader_Resize(object sender, EventArgs e)
        {
            if (gbÜberführung.Width < 550)
            {
                // Example: with a client width of 800 the check box gets a width of 250.
                techPrintCheckBox1.Width = tcHeader.ClientSize.Width - 550;
            }
        }

        #region Aktiver (sichtbarer) Tab wurde geändert

        //Variablen zum Rechnen der Höhe des Gb1 Groupboxes in Stammdatentab
#if false // TechnologieEditForm.cs declares these fields
        private int höhetclistviewallgemein; //Hangelt sich an der Listview entlang
        private int höhetclistviewsonst;    //Hangelt sich an der Listview entlang
        private int höhegb2allgemein;        //Höhe des Stammdatenreiters weil die anderen Einstellungen nicht simpel übertragbar sind
        private int höhegb2doc;             //Höhe des Dokumente so kann der Wert direkt übergegeben werden
        private int höhegb2sonst;           //Höhe der anderen Tabs
        //Variablen zum Switchen der Höhe des Gb1 Groupboxes in Stammdatentab
        private bool tabdocmentausgewählt;  //Merkt sich den Tab
        private bool taballgemeinausgewählt; //Merkt sich den Tab
        private bool tabsonstausgewählt;    //Merkt sich den Tab
#endif

        /// <summary>
        /// Anzeige: Höhe der Groupbox und Sichtbarkeit der Listview je nach ausgewähltem Reiter anpassen.
        /// </summary>
        private void tcHeader_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tcHeader.SelectedTab == tabDokumente)
            {
                if (taballgemeinausgewählt)
                {
                    //Hier wird die Höhe der Groupbox automatisch bearbeitet, je nach ausgewähltem Reiter
                    höhetclistviewallgemein = tcListview.Height;
                    // Stammdaten is shown. Its list view includes the drawing number and drawing
                    // version fields, so the height for the other tabs is that height minus both
                    // fields.
                    höhetclistviewsonst = tcListview.Height - (this.tbZeichnungsNummer.Height + this.tbZeichnNrVersion.Height);
                    höhegb2allgemein = groupBox2.Height;                       // Höhe vom Stammdatenreiter
                    // The documents tab hides the list view and gives its height to groupBox2, so
                    // the group box grows by the list view height.
                    höhegb2doc = groupBox2.Height + höhetclistviewallgemein;
                    höhegb2sonst = groupBox2.Height + tbZeichnungsNummer.Height + this.tbZeichnNrVersion.Height;
                    groupBox2.Height = höhegb2doc;
                    docControl1.Height = höhetclistviewsonst;
                }
                else if (tabsonstausgewählt)
                {
                    // The other tabs are shown. Going back to Stammdaten adds the drawing fields'
                    // height back onto the list view height and takes it off the group box.
                    höhetclistviewallgemein = tcListview.Height + (this.tbZeichnungsNummer.Height + this.tbZeichnNrVersion.Height);
                    höhetclistviewsonst = tcListview.Height;
                    höhegb2allgemein = groupBox2.Height - (tbZeichnungsNummer.Height + this.tbZeichnNrVersion.Height);
                    höhegb2doc = groupBox2.Height + höhetclistviewsonst;
                    höhegb2sonst = groupBox2.Height;
                    groupBox2.Height = höhegb2doc;
                    docControl1.Height = höhetclistviewsonst;
                }
                // The tab flags are exclusive. Exactly one of them is set after each switch, so
                // the next switch knows which heights to start from.
                tcListview.Visible = false;
                tabdocmentausgewählt = true;
                taballgemeinausgewählt = false;
                tabsonstausgewählt = false;
            }
            else if (tcHeader.SelectedTab == tabStammdaten)
            {
                if (tabdocmentausgewählt)
                {
                    //Hier wird die Höhe der Groupbox automatisch bearbeitet, je nach ausgewähltem Reiter
                    höhegb2doc = groupBox2.Height;                              // Höhe vom Doc.reiter, damit kann das Fenster wieder geschlossen werden
                    // Leaving the documents tab shrinks the group box by the height it gained. The
                    // value comes from the list view height stored when the documents tab was
                    // entered.
                    groupBox2.Height = groupBox2.Height - höhetclistviewallgemein;
                }
                else if (tabsonstausgewählt)
                {
                    höhetclistviewallgemein = tcListview.Height + (this.tbZeichnungsNummer.Height + this.tbZeichnNrVersion.Height);
                    höhetclistviewsonst = tcListview.Height;
                    höhegb2allgemein = groupBox2.Height - (tbZeichnungsNummer.Height + this.tbZeichnNrVersion.Height);
                    höhegb2doc = groupBox2.Height + höhetclistviewsonst;
                    höhegb2sonst = groupBox2.Height;
                    // Coming from the other tabs, the group box shrinks by the drawing fields'
                    // height to make room for them.
                    groupBox2.Height = höhegb2allgemein;
                }
                tcListview.Visible = true;
                tabdocmentausgewählt = false;
                taballgemeinausgewählt = true;
                tabsonstausgewählt = false;
            }
            else if (tcHeader.SelectedTab == tabDruckoption || tcHeader.SelectedTab == tabHistory
                || tcHeader.SelectedTab == tabKopien || tcHeader.SelectedTab == tabKosten
                || tcHeader.SelectedTab == tabVerantwortungsbereiche)
            {
                if (tabdocmentausgewählt)
                {
                    //Hier wird die Höhe der Groupbox automatisch bearbeitet, je nach ausgewähltem Reiter
                    höhegb2doc = groupBox2.Height;                              // Höhe vom Doc.reiter, damit kann das Fenster wieder geschlossen werden
                    groupBox2.Height = groupBox2.Height - höhetclistviewsonst;
                }
                else if (taballgemeinausgewählt)
                {
                    // Coming from Stammdaten, the current heights are the base. The group box
                    // grows by the drawing fields' height.
                    höhetclistviewallgemein = tcListview.Height;
                    höhetclistviewsonst = tcListview.Height - (this.tbZeichnungsNummer.Height + this.tbZeichnNrVersion.Height);
                    höhegb2allgemein = groupBox2.Height;
                    höhegb2doc = groupBox2.Height + höhetclistviewallgemein;
                    höhegb2sonst = groupBox2.Height + tbZeichnungsNummer.Height + this.tbZeichnNrVersion.Height;
                    groupBox2.Height = höhegb2sonst;
                }
                tcListview.Visible = true;
                tabdocmentausgewählt = false;
                taballgemeinausgewählt = false;
                tabsonstausgewählt = true;
            }

            // The masks are reloaded after every tab switch, whatever the heights were.
            MaskenLaden();
        }

        #endregion

        /// <summary>
        /// Anzeige: Darstellung des ausgewählten Elements wechseln.
        /// </summary>
        private void tcListview_SelectedIndexChanged(object sender, EventArgs e)
        {
            // New routings have no evaluations yet, so switching the view does nothing for them.
            if (aktTechnologie == null || aktTechnologie.IsNew)
                return;
        
            if (tcListview.SelectedTab == tabPosition)
            {
                // In the position view the quantity, stock and stock structure tabs are removed.
                // They come back only when the structure view is chosen.
                tcListview.TabPages.Remove(tabMenge);
                tcListview.TabPages.Remove(tabLager);
                tcListview.TabPages.Remove(this.tabLagerStruktur);
                tabStruktur.Text = Sprachtools.Translate("Mengenübersicht");
            }

            else if (tcListview.SelectedTab == tabStruktur)
            {
                // The tabs are put back at fixed indexes 1 to 3, right after the position tab. The
                // check stops them from being inserted twice.
                if (!tcListview.TabPages.Contains(tabMenge))
                {
                    tcListview.TabPages.Insert(1, tabMenge);
                    tabMenge.Text = Sprachtools.Translate("Mengenstückliste");
                    Sprachtools.ControlÜbersetzen(tabMenge);

                    tcListview.TabPages.Insert(2, this.tabLager);
                    tabLager.Text = Sprachtools.Translate("Lagerübersicht");

                    tcListview.TabPages.Insert(3, this.tabLagerStruktur);
                    Sprachtools.ControlÜbersetzen(this.tabLagerStruktur);
                    tabLagerStruktur.Text = Sprachtools.Translate("Lagerstrukturübersicht");
                }
                tabStruktur.Text = Sprachtools.Translate("Strukturstückliste");

                // Every evaluation is built for the current lot size of the routing.
                ucStruktur.InitAuswahl(aktTechnologie, aktTechnologie.Losgröße, null, MengenAuswertArt.StrukturStückliste);
            }
            else if (tcListview.SelectedTab == tabMenge)
            {
                ucMengen.InitAuswahl(aktTechnologie, aktTechnologie.Losgröße, null, MengenAuswertArt.MengenStückliste);
            }
            else if (tcListview.SelectedTab == tabLager)
            {
                ucLager.InitAuswahl(aktTechnologie, aktTechnologie.Losgröße, null, MengenAuswertArt.LagerÜbersicht);
                Sprachtools.ControlÜbersetzen(tabLager);
            }
            else if (tcListview.SelectedTab == tabLagerStruktur)
            {
                ucLagerStruktur.InitAuswahl(aktTechnologie, aktTechnologie.Losgröße, null, MengenAuswertArt.LagerStrukturÜbersicht);
            }
        }

        private void TechnologieEditForm_Resize(object sender, EventArgs e)
        {
            if (tcListview.Height < 200)
            {
                // When the list view is very short, the detail panel is reduced to a fixed small
                // height so that the list keeps some room.
                this.techPosDetailInfoPanel.Height = 47;
            }
        }

        /// <summary>
        /// Aktualisiert bzw. verändert den aktuell selektierten Arbeitsgang bzw. die aktuell selektierte Baugruppe.
        /// </summary>
        private void tlvArbeitsgänge_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (tlvArbeitsgänge.SelectedIndices.Count > 0)
            {
                // Level 0 is a top-level node of the routing. Deeper levels are positions inside
                // an assembly and use their own editor.
                if (tlvArbeitsgänge.SelectedItems[0].Level == 0)
                    ItemBearbeiten(tlvArbeitsgänge.SelectedItems[0]);
                else
                    ItemPositionBearbeiten(tlvArbeitsgänge.SelectedItems[0]);
            }         
        }

        /// <summary>
        /// Legt einen neuen Arbeitsgang an.
        /// </summary>
        private void tlvArbeitsgänge_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            NeuePositionAnfügen();
        }

        /// <summary>
        /// Löscht den aktuell selektierten Arbeitsgang bzw. die aktulle selektierte Baugruppe.
        /// </summary>
        private void tlvArbeitsgänge_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (tlvArbeitsgänge.SelectedIndices.Count > 0)
                Löschen();
        }

        private void tlvArbeitsgänge_ItemPosBaugruppeSynchronisieren(object sender, ListViewEditEventArgs e)
        {
            if (tlvArbeitsgänge.SelectedIndices.Count > 0)
                ItemPositionBearbeitenStamm(tlvArbeitsgänge.SelectedItems[0], true);
        }

        private void tlvArbeitsgänge_ItemPosBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (tlvArbeitsgänge.SelectedIndices.Count > 0)
                ItemPositionBearbeiten(tlvArbeitsgänge.SelectedItems[0]);
        }

        private void tlvArbeitsgänge_ItemPosBearbeitenStamm(object sender, ListViewEditEventArgs e)
        {
            if (tlvArbeitsgänge.SelectedIndices.Count > 0)
                ItemPositionBearbeitenStamm(tlvArbeitsgänge.SelectedItems[0], false);
        }

        private void tlvArbeitsgänge_ItemPosKopieren(object sender, ListViewEditEventArgs e)
        {
            if (tlvArbeitsgänge.SelectedIndices.Count > 0)
                ItemPosKopieren(tlvArbeitsgänge.SelectedItems[0]);
        }

        /// <summary>
        /// The positions are sorted again first, so the lookup below finds the objects in their new
        /// order.
        /// </summary>
        private void tlvArbeitsgänge_ReihenfolgeGeändert(object sender, TechnologiePosition pos)
        {
            //Kollektionssortierung muss nachgezogen werden!
            if (aktTechnologie != null)
                aktTechnologie.UpdatePositionen();

            //Die angehängten Objekte müssen an die neuen Objekte angehängt werden
            foreach (TreeListViewItem item in tlvArbeitsgänge.Items)
            {
                // Each tag is replaced by the position with the same position ID from the updated
                // collection, so nodes do not keep references to old objects.
                if (item.Tag is TechnologiePosition)
                    item.Tag = aktTechnologie.Positioncollection.PositionByID(((TechnologiePosition)item.Tag).PosID);
            }
        }

        /// <summary>
        /// Aktualisiert den Zustand der Buttons in der Toolbar.
        /// Holt die Arbeitsgangs- bzw. die Baugruppendaten des ausgewählten Knotens und zeigt sie auf der Detailseite an.
        /// </summary>
        private void tlvArbeitsgänge_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();

            if (tlvArbeitsgänge.SelectedIndices.Count > 0)
            {
                if (tlvArbeitsgänge.SelectedItems[0].Tag is TechnologiePosition)
                {
                    TechnologiePosition pos = (TechnologiePosition)tlvArbeitsgänge.SelectedItems[0].Tag;
                    this.techPosDetailInfoPanel.DisplayData(pos);

                    if (tlvArbeitsgänge.SelectedItems[0].Level == 0)
                    {
                        // Only top-level positions become the current position of the transfer
                        // control. Selecting a sub-position leaves the previous one in place.
                        this.uctechnologieÜberführung.AktTechPos = (TechnologiePosition)tlvArbeitsgänge.SelectedItems[0].Tag;
                    }
                }
                else
                {
                    techPosDetailInfoPanel.DisplayData(null);
                }
            }
            else
            {
                this.uctechnologieÜberführung.AktTechPos = null;
                // With nothing selected, the transfer control loses its position and the detail
                // panel is cleared.
                techPosDetailInfoPanel.ClearContent(techPosDetailInfoPanel);
            }


        }
        #endregion
    }
    #endregion
}
#pragma warning restore 1591
