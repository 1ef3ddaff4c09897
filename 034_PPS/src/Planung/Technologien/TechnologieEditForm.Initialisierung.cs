/*
 * Initialises the technology edit form and handles editing of the positions shown in the routing
 * tree. InitBase binds a Technologie to the form and sets up the toolbar, licence-dependent
 * controls, the unit and status combo boxes, the document panes and event handlers, then fills the
 * masks and loads the tree. InitUBGStyle switches the form to a sub-assembly layout and builds the
 * hierarchy path from the parent technologies down to the current one. ItemBearbeiten opens the
 * position dialog and steps to neighbouring positions, ItemPositionBearbeiten dispatches on the
 * tag type of a clicked tree item, and ItemPositionBearbeitenStamm offers to synchronise a
 * sub-assembly with its master. Both paths that rebuild the tree save expand states by index
 * before TreeViewLoad, reapply them afterwards and then reselect the edited technology.
 */
using PPS.Enumerations;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien.Controls;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using CallaTia;

namespace PPS.Planung.Technologien
{
    /// <summary>
    /// Formular zum Editieren einer Technologie.
    /// </summary>
    public partial class TechnologieEditForm : WindowsControlLibrary.Base.ZephirBaseForm2, WindowsControlLibrary.Interfaces.ITechnologieEditForm
    {
        
        /// <summary>
        /// Prepares the form for the given Technologie. aktTechnologie is assigned first because
        /// every later step reads it. Several steps insert toolbar items by index, so the resulting
        /// layout depends on the items already present when each insert runs.
        /// </summary>
        void InitBase(Technologie Technologie)
        {
            
            aktTechnologie = Technologie;

            aktTechnologie.SetStatusVonStammtechnologieÜbernehmen(true);
            // The current user is recorded as the technology's editor every time the form is
            // initialised.
            aktTechnologie.Bearbeiter = User.Current;
            tlvArbeitsgänge.ExpandAndCollapseOnDoubleClickAndEnter = false;

            tlvBaugruppenhierarchie.ExpandAndCollapseOnDoubleClickAndEnter = false;
            uctechnologieÜberführung.TechnologieEditForm = this;
            // The history tab is removed before the base class is initialised. The changes button
            // is inserted at tsÄnderungen's current index, which places it directly in front of
            // that item.
            tcHeader.TabPages.Remove(tabHistory);
            tsÄnderungenButtton.Enabled = true;
            toolStripBase.Items.Insert(toolStripBase.Items.IndexOf(tsÄnderungen), tsÄnderungenButtton);
            // The header tab control handed to the base initialisation no longer contains
            // tabHistory at this point.
            InitZephirBaseClass(null, tcHeader, false);

            // The transfer group box is visible only when the licence includes the extended
            // feature. Without that feature, the technology's ÜberführungsFlag is forced to 4.
            bool überführungVisible = Lizenzen.CheckExtendedFeature(ExtendedQM2Feature.PPSTechnologienÜbernehmen);
            gbÜberführung.Visible = überführungVisible;
            
            if(!überführungVisible)
            {
                aktTechnologie.ÜberführungsFlag = 4;
            }

            aktTechnologie.UpdateKostenEigenleistungRessourcen(true);
            tsSpeichern.Visible = tsVerwerfen.Visible = false;
            IgnoreVerwerfenLeaveEditmode = true;

            // A technology without a lot size gets 1 of the standard quantity unit, and the
            // lot-size control is restricted to the quantity category. This has to run before the
            // unit-category combo box below reads Losgröße.AktEinheit.Kategorie.
            if (aktTechnologie.Losgröße == null)
            {
                aktTechnologie.Losgröße = 
                    new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(1M, WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetStandardEinheit(WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie.Menge));
                ucLosgröße.EinheitKategorie = WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie.Menge;
            }

            // Chooses the initial focus. A new technology focuses the number field, or the
            // sub-assembly number box when the normal field is hidden. An existing technology
            // focuses the matchcode. lastFocusedControl records the choice, although the Focus and
            // ActiveControl calls further down change the focused control again.
            if(aktTechnologie != null && aktTechnologie.IsNew)
            {
                if(tbNummer.Visible)
                {
                    tbNummer.Focus();
                    lastFocusedControl = tbNummer;
                }
                else
                {
                    tbNummerUBG.Focus();
                    lastFocusedControl = tbNummerUBG;
                }
            }
            else
            {
                tbMatchcode.Focus();
                lastFocusedControl = tbMatchcode;
            }

            tsDrucken.Visible = true;

            // The window title is built by the translation helper, with the technology number
            // filled into the {0} placeholder.
            Text = Sprachtools.Translate("Technologie {0}", aktTechnologie.Nummer);

            // Change handlers on the routing tree are installed here only for existing
            // technologies. The header tabs get their handlers later, after the masks have been
            // filled.
            if(!aktTechnologie.IsNew)
            {
                ChangedHandlerInstallieren(tlvArbeitsgänge);
            }

            // The empty mask is loaded before edit mode is switched on. The fields are therefore
            // cleared first and are filled by MaskenLaden further down.
            LeereMaskeLaden(tcHeader);
            Editiermodus(true);

            tsBearbeiten.Visible = true;

            // The version, the creation, change and calculation dates, and both reference-quantity
            // radio buttons are always read-only. The number can be edited only on a new
            // technology, and the drawing number fields always stay editable.
            tbVersion.Protected = true;
            dateAngelegtAm.Protected = true;
            dateGeändertAm.Protected = true;
            ucDateKalkAm.Protected = true;
            rbAusBezGutmenge.Protected = true;
            rbAusBezProdmenge.Protected = true;

            tbNummer.Protected = !aktTechnologie.IsNew;
            tbZeichnungsNummer.Protected = false;
            tbZeichnNrVersion.Protected = false;

            tbBezeichnung.Focus();
            ucLosgröße.User = User.Current;
            ucBearbeiter.User = User.Current;

            // The unit category list offers every category except time and other, and DropDownList
            // prevents free text. The selection is set from the lot size's current unit before the
            // SelectedIndexChanged handler is attached, so this initial assignment does not reach
            // cobEinheitKat_SelectedIndexChanged.
            cobEinheitKat.DropDownStyle = ComboBoxStyle.DropDownList;
            cobEinheitKat.Items.Clear();
            cobEinheitKat.Items.AddRange(WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie.GetValues());
            cobEinheitKat.Items.Remove(WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie.Zeit);
            cobEinheitKat.Items.Remove(WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie.Sonstige);

            if(aktTechnologie != null)
                cobEinheitKat.SelectedItem = aktTechnologie.Losgröße.AktEinheit.Kategorie;
            else
                cobEinheitKat.SelectedItem = WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie.Menge;

            cobEinheitKat.SelectedIndexChanged += cobEinheitKat_SelectedIndexChanged;

            // The divisibility checkbox mirrors MengeTeilbar, and the lot size is limited to the
            // PPS quantity decimals of the current unit.
            ucTeilbar.Checked = aktTechnologie.MengeTeilbar;

            //Rundungswert anhand der aktuellen Stelle bestimmen:
            ucLosgröße.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            // The status combo box is rebuilt from scratch with every TechnologieStatus value and
            // allows no free text.
            cobStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            cobStatus.Items.Clear();
            cobStatus.Items.AddRange(TechnologieStatus.GetValues());

            if(aktTechnologie != null)
                MaskenLaden();

            // Header change handlers are installed only after MaskenLaden has written the field
            // values.
            ChangedHandlerInstallieren(tcHeader);
            UpdateButtons();
            techPosDetailInfoPanel.ClearContent(techPosDetailInfoPanel);
            // The calculate, sync and transfer buttons go to fixed toolbar positions 7, 8 and 9,
            // in that order. Each insert shifts the items behind it, so changing the order of
            // these calls changes the layout.
            toolStripBase.Items.Insert(7, tsKalkulieren);
            toolStripBase.Items.Insert(8, tsSynch);
            toolStripBase.Items.Insert(9, tsTransfer);
            tsSynch.DropDownItems.AddRange(new ToolStripItem[] { miFullSynch, miKostenSynch });
            // The sync dropdown always receives full and cost sync. When KopieNummer is non-zero,
            // miBGSynch and miBGSynch2 are added as well; otherwise only miBGSynch3 is added. The
            // parameter read here is the same object as aktTechnologie.
            if (Technologie.KopieNummer != 0)
            {
                tsSynch.DropDownItems.AddRange(new ToolStripItem[] { miBGSynch, miBGSynch2 });
            }
            else
            {
                tsSynch.DropDownItems.AddRange(new ToolStripItem[] { miBGSynch3 });
            }

            ucBearbeiter.Mitarbeiter = User.Current;
            // The cost tab is always shown as not editable.
            SetEditable(tabKosten, false);
            // Documents are loaded at most once per form, guarded by dokumenteloaded. The
            // technology's own documents are always activated. The article documents follow only
            // when both the base article and its default variant exist; the null-conditional keeps
            // dArtikel null when there is no base article. Each caption is the number, a space and
            // the translated tag in parentheses, and the tag itself starts with a space.
            if(AktuelleTechnologie != null && !dokumenteloaded)
            {
                DocPfad docpfad = new DocPfad(user);
                docControl1.TreeViewVisible = true;
                docControl1.Empty();
                var baseArtikel = AktuelleTechnologie.BasisArtikel;
                var dArtikel = baseArtikel?.DefaultVariante;
                string artikelTag = " (" + Sprachtools.Translate("Artikel") + ")";
                string techTag = " (" + Sprachtools.Translate("Technologie") + ")";
                docControl1.Initialize("TechnologieDokumente");
                docControl1.Activate(AktuelleTechnologie.ID, AktuelleTechnologie.Nummer + " " + techTag, docpfad.Artikel, 1, false);

                if (baseArtikel != null && dArtikel != null)
                {
                    docControl1.Initialize("ArtikelDokumente");
                    docControl1.Activate(baseArtikel.ArtikelID, dArtikel.Artikelnummer + " " + artikelTag, docpfad.Artikel, 1, true);
                }
                dokumenteloaded = true;
            }

            // The reorder and selection handlers are attached before TreeViewLoad fills the tree.
            tlvArbeitsgänge.ReihenfolgeGeändert += new PPS.Planung.Technologien.Controls.TechnologieTreeView.PosReihenfolgeGeändertEventHandler(tlvArbeitsgänge_ReihenfolgeGeändert);
            tlvArbeitsgänge.SelectedIndexChanged += new EventHandler(tlvArbeitsgänge_SelectedIndexChanged);

            tabSprachenLangtext.User = User.Current;
            tabSprachenKurztext.User = User.Current;

            TreeViewLoad(true);

            // The multilingual long and short texts are assigned after both text controls have
            // received the current user.
            tabSprachenLangtext.MehrsprachenText = aktTechnologie.LangBeschreibung;
            tabSprachenKurztext.MehrsprachenText = aktTechnologie.KurzBeschreibung;

            // The final active control is whichever number field is visible, overriding the focus
            // set earlier.
            if(tbNummer.Visible)
                ActiveControl = tbNummer;
            else
                ActiveControl = tbNummerUBG;

            // Number protection is applied again at the end, using the same rule as above.
            tbNummer.Protected = !aktTechnologie.IsNew;
            techPrintCheckBox1.SetCaption(Sprachtools.Translate("Drucken") + " - " + Sprachtools.Translate("Technologie"));
            techPrintCheckBox1.KalkOptionen = false;
        }

        /// <summary>
        /// Both text tabs get the font preset intended for article texts.
        /// </summary>
        private void InitializeSchriftartRTB()
        {
            tabSprachenKurztext.FontVorgabe(WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.ArtikelTexte);
            tabSprachenLangtext.FontVorgabe(WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.ArtikelTexte);
        }

        /// <summary>
        /// Switches the form to the sub-assembly layout. The second description and the
        /// sub-assembly number become read-only, and the normal number field and the divisibility
        /// checkbox are hidden. The method reads aktTechnologie, so it relies on that field already
        /// being assigned.
        /// </summary>
        void InitUBGStyle()
        {
            tbBezeichnung2.Protected = true;
            isUBG = true;

            tbNummer.Visible = false;
            tbNummerUBG.Visible = true;
            tbNummerUBG.Protected = true;
            ucTeilbar.Visible = false;

            // GetPfad fills the list of path entries for this technology. The first entry becomes
            // the root of the hierarchy tree and names the parent technology in the title. With an
            // empty path, the title set earlier stays unchanged.
            List<TechnologiePfadEntry> entries = new List<TechnologiePfadEntry>();
            Technologie.GetPfad(aktTechnologie.ID, ref entries);
            if(entries.Count > 0)
                Text = Sprachtools.Translate("Technologie {0} (Unterbaugruppe von Technologie {1})", aktTechnologie.Nummer, entries[0].TechnologieNummer);

            // Each path entry is added as a child of the previous one, and currItems moves one
            // level down per entry. Example: entries A and B produce A > B > current technology.
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection currItems = tlvBaugruppenhierarchie.Items;
            foreach(TechnologiePfadEntry entr in entries)
            {
                // The item starts with one empty string per column, so every column index used
                // below exists. Tag holds the path entry's technology ID.
                WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem newItem = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[tlvBaugruppenhierarchie.Columns.Count], false);
                newItem.Tag = entr.TechnologieID;
                newItem.SubItems[chHierTechnr.Index].Text = entr.TechnologieNummer;
                newItem.SubItems[chHierBez1.Index].Text = entr.TechnologieBezeichnung1;
                newItem.SubItems[chHierBez2.Index].Text = entr.TechnologieBezeichnung2;
                newItem.SubItems[chHierPosition.Index].Text = entr.Position;
                newItem.SubItems[chHierAGNr.Index].Text = entr.AGNummer;
                newItem.SubItems[chHierAGBez1.Index].Text = entr.AGBezeichnung1;
                newItem.SubItems[chHierAGBez2.Index].Text = entr.AGBezeichnung2;
                currItems.Add(newItem);
                currItems = newItem.Items;
            }
            //Eintrag für die aktuelle Technologie hinzufügen
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem item = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem(new string[tlvBaugruppenhierarchie.Columns.Count], false);
            item.Tag = 0;
            item.SubItems[chHierTechnr.Index].Text = aktTechnologie.TechnologieNummer;
            item.SubItems[chHierBez1.Index].Text = aktTechnologie.Bezeichnung;
            // Without a base article or default variant the second description stays empty.
            if(aktTechnologie.BasisArtikel != null && aktTechnologie.BasisArtikel.DefaultVariante != null)
                item.SubItems[chHierBez2.Index].Text = aktTechnologie.BasisArtikel.DefaultVariante.Beschreibung;
            item.ForeColor = Color.Blue;
            foreach(ListViewItem.ListViewSubItem subItem in item.SubItems)
                subItem.ForeColor = Color.Blue;
            currItems.Add(item);

            // Expanding the first top-level item with ExpandAll opens the whole chain down to the
            // current technology.
            tlvBaugruppenhierarchie.Items[0].ExpandAll();
        }

        #region Positionen bearbeiten

        /// <summary>
        /// Opens the position dialog for Tlvi. While the dialog returns Yes or No, it moves to the
        /// previous (Yes) or next (No) sibling and opens the dialog there. mainTab and subTab carry
        /// the dialog's selected tabs from one opening to the next. The loop ends on any other
        /// result, or when no suitable neighbour exists because change stays false.
        /// </summary>
        void ItemBearbeiten(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem Tlvi)
        {
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem actTlvi = Tlvi;
            int mainTab = 0;
            int subTab = 0;

            System.Windows.Forms.DialogResult dr = ItemBearbeitenDialogResult(actTlvi, ref mainTab, ref subTab);

            bool change = true;
            while((dr == System.Windows.Forms.DialogResult.Yes || dr == System.Windows.Forms.DialogResult.No) && change)
            {
                change = false;
                WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection items;
                // Siblings come from the parent's items, or from the list view's top level for a
                // root item.
                if(actTlvi.Parent == null)
                    items = actTlvi.ItemListView.Items;
                else
                    items = actTlvi.Parent.Items;

                if(dr == System.Windows.Forms.DialogResult.Yes)
                {
                    // Only the directly adjacent item is checked, and it must carry a
                    // TechnologiePosition. Example: among P1, P2 and P3 with P2 current, Yes moves
                    // to P1 and No to P3. At P1, Yes finds nothing because the loop starts at
                    // index 1.
                    for(int index = 1; index < items.Count; index++)
                    {
                        if(items[index] == actTlvi && items[index - 1].Tag != null && items[index - 1].Tag is TechnologiePosition)
                        {
                            actTlvi = items[index - 1];
                            dr = ItemBearbeitenDialogResult(actTlvi, ref mainTab, ref subTab);
                            change = true;
                            break;
                        }
                    }
                }
                else if (dr == System.Windows.Forms.DialogResult.No)
                {
                    for(int index = 0; index < items.Count - 1; index++)
                    {
                        if(items[index] == actTlvi && items[index + 1].Tag != null && items[index + 1].Tag is TechnologiePosition)
                        {
                            actTlvi = items[index + 1];
                            dr = ItemBearbeitenDialogResult(actTlvi, ref mainTab, ref subTab);
                            change = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the edit dialog for a position item and returns its result. SpecialPPSTreeviewItem
        /// instances and items without a tag return None and skip Speicherabfrage. Items with any
        /// other non-position tag skip the dialog but still run Speicherabfrage.
        /// </summary>
        System.Windows.Forms.DialogResult ItemBearbeitenDialogResult(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem Tlvi, ref int MainTab, ref int SubTab)
        {
            DialogResult result = DialogResult.None;
            if(Tlvi.Tag != null)
            {
                if(Tlvi is SpecialPPSTreeviewItem)
                    return result;

                if(Tlvi.Tag is TechnologiePosition)
                {
                    Technologie practtech = ((TechnologiePosition)Tlvi.Tag).Technologie;

                    // practtech is the Technologie that owns the position. The dialog is made
                    // read-only when Änderungssperre is set, and it opens on the tabs passed in.
                    using(TechArbeitsgangAddDlg addForm = new TechArbeitsgangAddDlg(practtech, (TechnologiePosition)Tlvi.Tag, false))
                    {
                        if(Änderungssperre)
                            addForm.SetReadOnly();
                        addForm.SelectedMainTab = MainTab;
                        addForm.SelectedSubTab = SubTab;

                        result = addForm.ShowDialog(this);
                        // OK, Yes and No all accept the edit. The position is written back to its
                        // collection, a save is forced, and the visible items are walked until the
                        // item with the same position ID is found and selected.
                        if(result == DialogResult.OK || result == DialogResult.Yes || result == DialogResult.No)
                        {
                            practtech.Positioncollection.UpdateSinglePosition(addForm.TechPos, true);
                            speichernErzwingen = true;
                            if(tlvArbeitsgänge.Items.Count > 0)
                            {
                                WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlviTemp = tlvArbeitsgänge.Items[0];

                                do
                                {
                                    if (tlviTemp.Tag is TechnologiePosition && ((TechnologiePosition)Tlvi.Tag).ID == ((TechnologiePosition)tlviTemp.Tag).ID)
                                    {
                                        tlviTemp.Selected = true;
                                        break;
                                    }
                                    else
                                        tlviTemp = tlviTemp.NextVisibleItem;
                                }
                                while (tlviTemp != null);
                            }
                        }

                        // The selected tabs are passed back through the ref parameters, and the
                        // tree row is updated from addForm.TechPos whatever the dialog result was.
                        MainTab = addForm.SelectedMainTab;
                        SubTab = addForm.SelectedSubTab;
                        tlvArbeitsgänge.PositionUpdate(addForm.TechPos, (PPS.Planung.Technologien.Controls.TechnologieTreeListViewItem)Tlvi);
                    }

                    // Every sibling's tag is replaced with the object PositionByID returns for its
                    // PosID. A position that cannot be found throws ApplicationException.
                    WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection posItems;
                    if(Tlvi.Parent != null)
                        posItems = Tlvi.Parent.Items;
                    else
                        posItems = tlvArbeitsgänge.Items;

                    foreach(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem posItem in posItems)
                    {
                        if(posItem.Tag is TechnologiePosition)
                        {
                            TechnologiePosition aktPos = practtech.Positioncollection.PositionByID(((TechnologiePosition)posItem.Tag).PosID);
                            if(aktPos == null)
                                throw new ApplicationException(Sprachtools.Translate("Es ist ein schwerer Fehler aufgetreten! Die Technologieposition konnte nicht gefunden werden!"));
                            posItem.Tag = aktPos;
                        }
                    }
                }
                Speicherabfrage();
            }
            return result;
        }

        /// <summary>
        /// Dispatches on the item's tag. A level-0 position goes to ItemBearbeiten with neighbour
        /// navigation. Resources, material articles, machines, workers, deeper positions and
        /// external services open the dialog of the owning position item with the matching
        /// Positionsart. A sub-assembly Technologie opens in a nested edit form.
        /// </summary>
        void ItemPositionBearbeiten(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem Tlvi)
        {
            if(Tlvi.Level == 0 && Tlvi.Tag is TechnologiePosition)
            {
                ItemBearbeiten(Tlvi);
            }
            else if(Tlvi.Tag is EigenleistungRessourcen)
            {
                // The clicked item is deselected and the owning position item, found through
                // getTechPosItem, is selected after its dialog closes.
                Tlvi.Selected = false;
                Tlvi = getTechPosItem(Tlvi);
                this.showTechPosArbeitsgangAddDlg(getTechPosItem(Tlvi), Positionsart.EigenleistungRessource);
                Tlvi.Selected = true;
             }
            else if(Tlvi.Tag is WaWi.Artikel.Artikelstamm.Artikel)
            {
                Tlvi.Selected = false;
                Tlvi = getTechPosItem(Tlvi);
                showTechPosArbeitsgangAddDlg(Tlvi, Positionsart.Material);
                Tlvi.Selected = true;
            }
            else if(Tlvi.Tag is Technologie)
            {
                
                // The selected index is read before the nested form opens so the view can scroll
                // back to it after the reload. This requires at least one selected item.
                TechnologiePosition tp = getTechPosItem(Tlvi).Tag as TechnologiePosition;
                Technologie technologie = Tlvi.Tag as Technologie;
                int selectedIndex = tlvArbeitsgänge.SelectedItems[0].Index;

                // A sub-assembly that is already in edit mode is not opened a second time.
                if(technologie == null || technologie.Editiermodus)
                    return;

                try
                {
                    // Edit mode is requested before the nested form opens, and the technology is
                    // marked as not new. Its responsibility areas are cleared as well as its
                    // position collection.
                    technologie.QueryEditmode();

                    if(technologie != null)
                    {
                        technologie.IsNew = false;
                        technologie.VerantwortBereiche = null;

                        technologie.Positioncollection = null;//sonst werden alle Positionen geladen!
                        using(PPS.Planung.Technologien.TechnologieEditForm TechnologieForm = new PPS.Planung.Technologien.TechnologieEditForm(technologie))
                        {
                            TechnologieForm.ShowDialog(this);
                        }
                    }
                }
                catch(Exception ex)
                {
                    technologie.LeaveEditmode();
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(ex.Message);
                }
                finally
                {
                    technologie.LeaveEditmode();
                }
                

                //User hat bei letzter Aktion evtl. die Aufklappstati geändert,
                //die wir nun merken, um sie nach dem TreeViewLoad wiederherzustellen, falls
                //es noch die entsprechenden Items gibt.

                PPS.Planung.Technologien.Controls.TechnologieTreeListViewItemAufgeklapptMerker[] tlviAufgeklappt = new PPS.Planung.Technologien.Controls.TechnologieTreeListViewItemAufgeklapptMerker[tlvArbeitsgänge.Items.Count];
                // For each top-level item, an expanded TechnologieTreeListViewItem stores its
                // expand state, and every other item stores null. After the reload, the states are
                // reapplied by index up to the smaller of the old and new counts.
                for(int count = 0; count < tlviAufgeklappt.Length; count++)
                {
                    if(tlvArbeitsgänge.Items[count].IsExpanded && tlvArbeitsgänge.Items[count] is PPS.Planung.Technologien.Controls.TechnologieTreeListViewItem)
                        tlviAufgeklappt[count] = ((PPS.Planung.Technologien.Controls.TechnologieTreeListViewItem)tlvArbeitsgänge.Items[count]).AufgeklapptStatusMerkenSoGutEsEbenGeht();
                    else
                        tlviAufgeklappt[count] = null;
                }

                // The owning position is refreshed in its technology's collection before
                // TreeViewLoad rebuilds the tree. The edited technology is then selected again and
                // scrolled into view.
                tp.Technologie.Positioncollection.UpdateSinglePosition(tp, true);
                TreeViewLoad(true);
                for(int count = 0; count < tlviAufgeklappt.Length && count < tlvArbeitsgänge.Items.Count; count++)
                {
                    if(tlvArbeitsgänge.Items[count] is PPS.Planung.Technologien.Controls.TechnologieTreeListViewItem)
                        ((PPS.Planung.Technologien.Controls.TechnologieTreeListViewItem)tlvArbeitsgänge.Items[count]).ItemAufklappen(tlviAufgeklappt[count]);
                }

                SetSelected(tlvArbeitsgänge.Items, technologie);
                tlvArbeitsgänge.EnsureVisible(selectedIndex);
            }
            else if(Tlvi.Tag is Maschine)
            {
                Tlvi.Selected = false;
                Tlvi = getTechPosItem(Tlvi);
                showTechPosArbeitsgangAddDlg(Tlvi, Positionsart.EigenleistungRessource);
                Tlvi.Selected = true;
            }
            else if(Tlvi.Tag is Arbeitskraft)
            {
                Tlvi.Selected = false;
                Tlvi = getTechPosItem(Tlvi);
                showTechPosArbeitsgangAddDlg(Tlvi, Positionsart.EigenleistungRessource);
                Tlvi.Selected = true;
            }
            else if(Tlvi.Tag is TechnologiePosition)
            {
                Tlvi.Selected = false;
                Tlvi = getTechPosItem(Tlvi);
                showTechPosArbeitsgangAddDlg(Tlvi, Positionsart.Arbeitsgang);
                Tlvi.Selected = true;
            }
            else if(Tlvi.Tag is FremdleistungTechPos)
            {
                Tlvi.Selected = false;
                Tlvi = getTechPosItem(Tlvi);
                showTechPosArbeitsgangAddDlg(Tlvi, Positionsart.Fremdleistung);
                Tlvi.Selected = true;
            }

            Speicherabfrage();
        }

        /// <summary>
        /// Offers to synchronise a sub-assembly item with its master technology. Nothing happens
        /// unless the tag is a Technologie, there is no change lock, and a master exists.
        /// </summary>
        void ItemPositionBearbeitenStamm(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem Tlvi, bool NurSynchronisieren)
        {
            if(!(Tlvi.Tag is Technologie) || Änderungssperre)
                return;

            TechnologiePosition tp = getTechPosItem(Tlvi).Tag as TechnologiePosition;
            Technologie technologie = Tlvi.Tag as Technologie;
            Technologie technologieStamm = technologie.GetStammtechnologie();
            bool synch = false;

            if (technologieStamm == null)
                return;

            // With NurSynchronisieren the master is not opened for editing and the edit-mode
            // check is skipped.
            if (!NurSynchronisieren)
            {
                if (technologieStamm == null || technologieStamm.Editiermodus)
                    return;

                TechnologieInNeuemEditFormÖffnen(technologieStamm);
            }

            // The user confirms the sync with a Yes/No box naming the master's number and
            // description. synch records whether the sync ran.
            if (MessageBox.Show(this, Sprachtools.Translate("Soll die Baugruppe mit der Stammtechnologie '{0}' abgeglichen werden?", technologieStamm.TechnologieNummer + " - " + technologieStamm.Bezeichnung), Sprachtools.Translate("Baugruppe synchronisieren"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                BaugruppeMitStammSynchronisieren(technologie, tp);
                synch = true;
            }

            //User hat bei letzter Aktion evtl. die Aufklappstati geändert,
            //die wir nun merken, um sie nach dem TreeViewLoad wiederherzustellen, falls
            //es noch die entsprechenden Items gibt.
            PPS.Planung.Technologien.Controls.TechnologieTreeListViewItemAufgeklapptMerker[] tlviAufgeklappt = new PPS.Planung.Technologien.Controls.TechnologieTreeListViewItemAufgeklapptMerker[tlvArbeitsgänge.Items.Count];
            for(int count = 0; count < tlviAufgeklappt.Length; count++)
            {
                if(tlvArbeitsgänge.Items[count].IsExpanded && tlvArbeitsgänge.Items[count] is PPS.Planung.Technologien.Controls.TechnologieTreeListViewItem)
                    tlviAufgeklappt[count] = ((PPS.Planung.Technologien.Controls.TechnologieTreeListViewItem)tlvArbeitsgänge.Items[count]).AufgeklapptStatusMerkenSoGutEsEbenGeht();
                else
                    tlviAufgeklappt[count] = null;
            }

            // The position is refreshed through its own routing's collection, so it reflects the sync
            // before the tree is rebuilt.
            tp.Technologie.Positioncollection.UpdateSinglePosition(tp, true);
            

            // After a sync, the position's assemblies are searched for the entry whose master ID
            // matches, and that entry's Technologie becomes the one to select; the last match
            // wins. Without a sync, the original technology is selected.
            if(synch)
            {
                foreach(BaugruppenPosition bg in tp.BaugruppenCollection)
                {
                    if(bg.StammtechnologieID == technologieStamm.ID)
                        technologie = bg.Technologie;
                }
            }

            // The tree is rebuilt and the saved expand states are reapplied by index, as in
            // ItemPositionBearbeiten.
            TreeViewLoad(true);

            for(int count = 0; count < tlviAufgeklappt.Length && count < tlvArbeitsgänge.Items.Count; count++)
            {
                if(tlvArbeitsgänge.Items[count] is PPS.Planung.Technologien.Controls.TechnologieTreeListViewItem)
                    ((PPS.Planung.Technologien.Controls.TechnologieTreeListViewItem)tlvArbeitsgänge.Items[count]).ItemAufklappen(tlviAufgeklappt[count]);
            }

            SetSelected(tlvArbeitsgänge.Items, technologie);

            // Here the selected index is read after SetSelected on the rebuilt tree, so scrolling
            // relies on SetSelected having selected an item.
            int selectedIndex = tlvArbeitsgänge.SelectedItems[0].Index;
            tlvArbeitsgänge.EnsureVisible(selectedIndex);

            // Speicherabfrage runs after every completed path of this method, whether or not the
            // sync was confirmed.
            Speicherabfrage();
        }
        #endregion

    }
}
