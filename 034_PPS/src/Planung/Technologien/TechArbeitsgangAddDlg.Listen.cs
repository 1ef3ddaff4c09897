/*
 * Event handlers for the work-step dialog. The own-work and external-work checkboxes switch tabs
 * and fields on and off, and external work also needs a licence. The material list and the
 * assembly tree can be reordered, edited, added to and deleted from through drag-and-drop and
 * sub-dialogs. The price request list opens documents and writes prices back into the Rabatte
 * table. Handlers share techPos, the modified flag and the zuLöschendeMatPositionen and
 * zuLöschendeTechPositionen collections, through which deleted positions are only marked via
 * LöschVorbereitung and can be restored via LöschVorbereitungRückgängig. After each change,
 * FillMaterialListView or UpdateBaugruppenTreeView rebuilds the view from techPos.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using PPS.Organisationseinheiten;
using PPS.Planung.Arbeitsgänge;
using AGBetriebsmittelDialog = PPS.Planung.Arbeitsgänge.AGMaterialDialog;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using CallaTia;
using WaWi.Artikel;
using WaWi.Belege.Base;
using WaWi.Belege;
using WaWi.Belege.Einkauf;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using DatabaseLibrary;
using WaWi.Artikel.Rabatte.Ansichten;
using PPS.Planung.Technologien.Controls;

namespace PPS.Planung.Technologien
{
	public partial class TechArbeitsgangAddDlg : ZephirBaseDialog
	{
        /// <summary>
        /// Serves both cbEigen and cbFremd; sender tells which box changed. Tab and field states
        /// follow the boxes first. In a Fertigungsauftrag the two boxes are then kept mutually
        /// exclusive: whenever both hold the same value, the other box is flipped. Example: with
        /// cbFremd checked, checking cbEigen makes both true, so cbFremd becomes false; unchecking
        /// cbEigen while cbFremd is false sets cbFremd to true.
        /// </summary>
        private void cbEigenFremd_CheckedChanged(object sender, EventArgs e)
        {
            this.tabEigenleistung.Enabled = cbEigen.Checked;
            // The external-work tab stays disabled without a PPS_Fremdfertigung licence, even when
            // cbFremd is checked.
            this.tabFremdleistung.Enabled = cbFremd.Checked && Lizenzen.GetLicenseCount(LizenzTyp.PPS_Fremdfertigung) > 0;

            // The article fields are only editable while the external-work tab is enabled.
            this.tbArtikelBezeichnung.Protected = !this.tabFremdleistung.Enabled;
            this.tbArtikelBezeichnung2.Protected = !this.tabFremdleistung.Enabled;
            this.ucArtikel.Protected = !this.tabFremdleistung.Enabled;

            this.ucWerkbereich.Enabled = cbEigen.Checked;

            // Skipped while loading and when either box is protected, so stored values are shown
            // unchanged.
            if (this.isFertigungsauftrag && !this.isLoading && !this.cbFremd.Protected && !this.cbEigen.Protected
                && this.cbFremd.Checked == this.cbEigen.Checked && this.cbEigenFremd_CheckedChanged_Enabled)
            {
                this.cbEigenFremd_CheckedChanged_Enabled = false;

                if (sender == cbEigen)
                {
                    this.cbFremd.Checked = !this.cbEigen.Checked;
                }
                else
                {
                    this.cbEigen.Checked = !this.cbFremd.Checked;
                }

                this.cbEigenFremd_CheckedChanged_Enabled = true;
            }
        }

        /// <summary>
        /// Only warns when no external-production licence exists; it does not change the checkbox
        /// itself.
        /// </summary>
        private void cbFremd_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (Lizenzen.GetLicenseCount(LizenzTyp.PPS_Fremdfertigung) == 0)
            {
                MessageBox.Show(this, Sprachtools.Translate("Sie haben keine Lizenz für Fremdfertigung erworben.\r\n\r\nBitte wenden Sie sich an Ihren Fachhändler."), Sprachtools.Translate("Lizenzfehler"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
        }

        private void cbTechRabatte_CheckedChanged(object sender, EventArgs e)
        {
            // Reloads the supplier list for this position's ID, passing the checkbox state as the
            // second argument.
            this.ucFremdleistungArtikelAnbieterliste.Laden(this.techPos.ID, cbTechRabatte.Checked);
        }
#region Neues Datenfeld bei laufender Testphase einfügen: Beistellungen
        /// <summary>
        /// Shared change handler for edit controls; it only raises the dialog's modified flag.
        /// </summary>
        private void DatensatzWurdeVerändert(object sender, EventArgs e)
        {
            this.modified = true;
        }

        private void lvBeistellungen_ItemChanged(object sender, ListViewEditEventArgs e)
        {
            // The provision value is recalculated before it is read for the label. Example: a
            // Beistellwert of 12.345 rounds to 12.34 (round half to even) and shows as "12.34"
            // followed by the client's currency code.
            WertBeistellungenInitialize();
            this.laWert.Text = Sprachtools.Translate("Gesamtwert: ") + Decimal.Round(this.techPos.Arbeitsgang.Beistellwert, 2).ToString("n2") + " " + User.Current.Mandant.Währung.WKZ;

            // Marks the work step itself as changed, not only the dialog.
            this.techPos.Arbeitsgang.SetModified();
        }

        #endregion

        #region Neue Objekte bei der Laufzeit verschieben und entfernen

        /// <summary>
        /// Reorders material positions by drag-and-drop. The drop point arrives in screen
        /// coordinates and is converted to list coordinates before hit-testing. The dragged item is
        /// read back from the data object that lvMaterialZuordnung_ItemDrag put there.
        /// </summary>
        private void lvMaterialZuordnung_DragDrop(object sender, DragEventArgs e)
        {
            #region Einfügepoint ermitteln und überprüfen

            //wenn das ListView gesperrt ist, kann nur gelesen werden
            if (this.lvMaterialZuordnung.Protected)
            {
                return;
            }

			// Drops from other controls and lists with fewer than two entries are ignored.
			if (sender != this.lvMaterialZuordnung || this.lvMaterialZuordnung.Items.Count < 2)
				return;

			Point p = this.lvMaterialZuordnung.PointToClient(new Point(e.X, e.Y));
			ListViewItem itemNeuerPlatz = lvMaterialZuordnung.GetItemAt(p.X, p.Y);
			
			ListViewItem itemVerschiebender = (ListViewItem) e.Data.GetData(typeof(ListViewItem));

            // The entry for new items cannot be moved.
            if (itemVerschiebender == this.lvMaterialZuordnung.NeuItem)
            {
                return;
            }

            // Gibt es das Nullitem? Wenn nein, dann den Einfügepointer
            // auf den letzten Eintrag bewegen, da man ihn dann an den
			// letzten Platz verschoben hat
			if (itemNeuerPlatz == null)
				itemNeuerPlatz = this.lvMaterialZuordnung.Items[this.lvMaterialZuordnung.Items.Count - 1];

            // A drop onto the new-item entry is redirected to the entry at index 1.
            if (this.lvMaterialZuordnung.NeuItem == itemNeuerPlatz)
			{
				if (this.lvMaterialZuordnung.Items.Count == 1)
					return;
                itemNeuerPlatz = this.lvMaterialZuordnung.Items[1];
			}

			if (itemVerschiebender == null)
				return;

			if (itemVerschiebender == itemNeuerPlatz)
				return;
            
			// von is the dragged item's index and nach the target's index; the target also becomes
			// the new selection. Example: dragging index 4 onto index 2 gives von 4, nach 2 and
			// neueAuswahl 2.
			int von, nach;
			int neueAuswahl = itemNeuerPlatz.Index;

            if (itemVerschiebender.Index < itemNeuerPlatz.Index)
            {
                von = itemVerschiebender.Index;
                nach = itemNeuerPlatz.Index;
            }
            else
            {
                von = itemVerschiebender.Index;
                nach = itemNeuerPlatz.Index;
            }

            #endregion

            // hier die Verschiebung
            lvMaterialZuordnung_Verschieben(von, nach, neueAuswahl);
		}

		private void lvMaterialZuordnung_DragEnter(object sender, DragEventArgs e)
		{
			// Every drag over the list is offered as a move; DragDrop does the filtering.
			e.Effect = DragDropEffects.Move;
		}

		/// <summary>
		/// Edits the first selected material position in the material dialog. If the dialog
		/// switched the variant, the edits move to a position for the new variant and the old
		/// position is marked for deletion with its old data restored. The list is refilled even
		/// when the dialog is cancelled.
		/// </summary>
		private void lvMaterialZuordnung_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			if (this.lvMaterialZuordnung.SelectedItems.Count > 0)
			{
				MaterialPosition matPos = (MaterialPosition) this.lvMaterialZuordnung.SelectedItems[0].Tag;

				using (AGBetriebsmittelDialog dlg = new AGBetriebsmittelDialog(this.techPos.Arbeitsgang, matPos, zuLöschendeMatPositionen, this.isFertigungsauftrag))
				{
                    // The data object and variant are saved before the dialog opens, because the
                    // dialog writes its changes directly into matPos.
                    MaterialPositionDatenobjekt altesDatenobjekt = matPos.DatenObjekt;
                    int alteVariantenID = matPos.VariantenID;
                    dlg.TechPos = this.techPos;

					if (dlg.ShowDialog(this) == DialogResult.OK)
					{
                        if (alteVariantenID != matPos.VariantenID)
                        {
                            MaterialPosition newPos = null;
                            // A position for the new variant that is already marked for deletion
                            // is restored and reused instead of creating a second object.
                            if (zuLöschendeMatPositionen.ContainsKey(matPos.VariantenID))
                            {
                                newPos = (MaterialPosition)zuLöschendeMatPositionen[matPos.VariantenID];
                                LöschVorbereitungRückgängig(newPos);
                            }
                            else
                            {
                                newPos = new MaterialPosition(this.TechPos, matPos.VariantenID);
                            }
                            // The new position takes over the edited data and the place in the
                            // list; matPos gets its old data back before it is marked for
                            // deletion.
                            newPos.DatenObjekt = matPos.DatenObjekt;
                            newPos.PosNum = matPos.PosNum;
                            matPos.DatenObjekt = altesDatenobjekt;
                            LöschVorbereitung(matPos);

                            // Re-sorting runs before matPos is replaced, so the table order
                            // includes the new position before Update is called on it.
                            this.techPos.MaterialCollection.TableNeuSortieren();
                            matPos = newPos;
                        }

                        matPos.Update();
                        this.modified = true;
					}
					this.FillMaterialListView();
				}
			}
		}

		private void lvMaterialZuordnung_ItemDrag(object sender, ItemDragEventArgs e)
		{
			// Starts the drag with the ListViewItem as data; lvMaterialZuordnung_DragDrop reads it
			// back by that type.
			DoDragDrop(e.Item, DragDropEffects.Move);
		}

		private void lvMaterialZuordnung_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			// Opens the material dialog in add mode. The pending-deletion collection is passed so
			// that the dialog can work with positions that are marked for deletion.
			using(AGBetriebsmittelDialog dlg = new AGBetriebsmittelDialog(this.TechPos.Arbeitsgang, this.isFertigungsauftrag, this.zuLöschendeMatPositionen))
			{
				dlg.TechPos = this.techPos;

				// The Eigenleistung handler is attached only while the dialog is shown and is
				// detached as soon as ShowDialog returns.
				dlg.AddEigenleistungHandler += new AGBetriebsmittelDialog.AddEigenleistungEventHandler(this.agbs_AddEigenleistungHandler);
				dlg.ShowDialog(this);
				dlg.AddEigenleistungHandler -= new AGBetriebsmittelDialog.AddEigenleistungEventHandler(this.agbs_AddEigenleistungHandler);

                // The dialog result is not checked; the flag is set and the list is refilled after
                // every call.
                this.modified = true;
                this.FillMaterialListView();
			}
		}

		private void lvMaterialZuordnung_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			// e may be null when the handler is called directly; otherwise Fertig is set before
			// the confirmation prompt.
			if (e != null)
				e.Fertig = true;

            if (this.lvMaterialZuordnung.SelectedItems.Count > 0)
            {
                // The prompt uses the plural text when more than one item is selected.
                if (MessageBox.Show(this, (this.lvMaterialZuordnung.SelectedItems.Count > 1 ? Sprachtools.Translate("Möchten Sie diese Materialpositionen wirklich löschen?") : Sprachtools.Translate("Wollen Sie diese Materialposition wirklich löschen?")), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    #region hier die eigentliche Löschung
                    // The tags are copied into a list first; an item whose Tag is not a
                    // MaterialPosition throws on the cast and is skipped.
                    List<MaterialPosition> zuLöschenderMaterialEintrag = new List<MaterialPosition>();
                    foreach (ListViewItem it in this.lvMaterialZuordnung.SelectedItems)
                    {
                        try
                        {
                            zuLöschenderMaterialEintrag.Add((MaterialPosition)it.Tag);
                        }
                        catch { }
                    }

                    foreach (MaterialPosition materialPosition in zuLöschenderMaterialEintrag)
                    {
                        this.LöschVorbereitung(materialPosition);
                        // Deleting a material position also removes the own-work material with the
                        // same article ID.
                        int artikelID = materialPosition.Artikel.ID;
                        foreach (EigenleistungMaterial em in techPos.Arbeitsgang.Eigenleistung.Materialien)
                        {
                            if (artikelID == em.Artikel.ID)
                            {
                                techPos.Arbeitsgang.Eigenleistung.RemoveEigenleistungMaterial(em);
                                em.Delete();
                                // Only the first match is removed, and leaving the loop also ends
                                // the enumeration right after the collection has changed.
                                break;
                            }
                        }
                    }
                    techPos.Arbeitsgang.Eigenleistung.Modified = true;
                    #endregion
                }
                else
                {
                    // When the user answers No, the method returns without refilling the list.
                    return;
                }
            }
			this.FillMaterialListView();
		}

		/// <summary>
		/// A left click within the first 20 pixels of a row toggles the optional-material icon and
		/// the OptionalSelected state of its position. Nothing happens when no item is selected or
		/// when the first selected item is at index 0. Example: a click at X = 12 on a row with
		/// image 0 switches it to image 1 and OptionalAndSelected. Rows with any other image index
		/// are left unchanged.
		/// </summary>
		private void lvMaterialZuordnung_MouseUp(object sender, MouseEventArgs mev)
		{
            if (this.lvMaterialZuordnung.SelectedItems.Count > 0 && this.lvMaterialZuordnung.SelectedItems[0].Index != 0)
            {
                if (mev.Button == MouseButtons.Left)
				{
					if (mev.X <= 20)
					{
						ListViewItem item = lvMaterialZuordnung.GetItemAt(mev.X, mev.Y);
						if (item == null)
							return;
						else
						{
							switch (item.ImageIndex)
							{
								case 0:
									item.ImageIndex = 1;
									((MaterialPosition) item.Tag).OptionalSelected = OptionalSelected.OptionalAndSelected;
									break;
								case 1:
									item.ImageIndex = 0;
									((MaterialPosition) item.Tag).OptionalSelected = OptionalSelected.OptionalAndNonSelected;
									break;
							}
						}
					}
				}
			}
		}

		private void lvMaterialZuordnung_Popup(object sender, System.EventArgs e)
		{
            // The parts-list menu item is only offered when the list is enabled, not protected and
            // allows new entries.
            this.miStückliste.Visible = this.lvMaterialZuordnung.Enabled && !this.lvMaterialZuordnung.Protected && this.lvMaterialZuordnung.AllowNew;
		}

        /// <summary>
        /// Opens the document behind the selected price request. The BelegID is taken from the
        /// item's Tag and the document is loaded through BelegController. The edit form opens only
        /// for purchase document types.
        /// </summary>
        private void lvPreisanfragen_ItemActivate(object sender, System.EventArgs e)
        {
            if (this.lvPreisanfragen.SelectedItems.Count == 0)
            {
                return;
            }

            int id = ((FremdleistungPreisanfrage)this.lvPreisanfragen.SelectedItems[0].Tag).BelegID;
            BelegBase beleg = BelegController.BelegLaden(id);

            if (WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
            {
                using (EinkaufsBelegEditFormular editDlg = new EinkaufsBelegEditFormular(beleg))
                {
                    editDlg.ShowDialog(this);
                }
            }
            // The requests are reloaded so that edits made in the document show up, but only while
            // their tab is active.
            if (this.tabFL.SelectedTab == this.tabAnfragen)
            {
                this.lvPreisanfragen.Items.Clear();
                this.FillPreisanfragenTab();
            }
        }

        private void lvPreisanfragen_Popup(object sender, System.EventArgs e)
        {
            this.miRabattHinzufügen.Visible = this.miRabattHinzufügen.Enabled = this.lvPreisanfragen.SelectedItems.Count != 0;
            this.miRabattAktualisieren.Visible = this.lvPreisanfragen.SelectedItems.Count != 0;
            this.miPALöschen.Visible = this.lvPreisanfragen.SelectedItems.Count != 0;

            if (this.lvPreisanfragen.SelectedItems.Count == 1)
            {
                this.miRabattHinzufügen.Enabled = !((FremdleistungPreisanfrage)this.lvPreisanfragen.SelectedItems[0].Tag).Ungültig;
            }
            if (this.lvPreisanfragen.SelectedItems.Count > 1)
            {
                // The menu text switches to the plural form for a multiple selection.
                this.miRabattAktualisieren.Text = Sprachtools.Translate("Preise in der Anbieterliste aktualisieren");
            }
            else
            {
                this.miRabattAktualisieren.Text = Sprachtools.Translate("Preis in der Anbieterliste aktualisieren");
            }
        }

        /// <summary>
        /// Reorders top-level assemblies in the tree by drag-and-drop. The dragged item comes from
        /// LastDraggedItem rather than from the data object. Both the dragged and the target item
        /// are climbed to their top-level parent, so a sub-row always moves its whole assembly.
        /// </summary>
        private void lvTechnologieZuordnung_DragDrop(object sender, DragEventArgs e)
        {
            #region Einfügepoint ermitteln und überprüfen
            //wenn das ListView gesperrt ist, kann nur gelesen werden
            if (this.lvTechnologieZuordnung.Protected)
            {
                return;
            }

            if (sender != this.lvTechnologieZuordnung)
            {
                return;
            }

            if (this.lvTechnologieZuordnung.Items.Count < 2)
            {
                return;
            }

            Point p = this.lvTechnologieZuordnung.PointToClient(new Point(e.X, e.Y));
            TreeListViewItem itemNeuerPlatz = lvTechnologieZuordnung.GetItemAt(p.X, p.Y);
            TreeListViewItem itemVerschiebender = this.lvTechnologieZuordnung.LastDraggedItem;

            if (itemVerschiebender == this.lvTechnologieZuordnung.NeuItem)
            {
                return;
            }

            // Gibt es das Nullitem? Wenn nein, dann den Einfügepointer
            // auf den letzten Eintrag bewegen, da man ihn dann an den
            // letzten Platz verschoben hat
            if (itemNeuerPlatz == null)
                itemNeuerPlatz = this.lvTechnologieZuordnung.Items[this.lvTechnologieZuordnung.Items.Count - 1];
            // A drop on a child row counts as a drop on its top-level assembly.
            while (itemNeuerPlatz.Parent != null)
                itemNeuerPlatz = itemNeuerPlatz.Parent;

            // A drop onto the new-item entry is redirected to the entry at index 1.
            if (this.lvTechnologieZuordnung.NeuItem == itemNeuerPlatz)
            {
                if (this.lvTechnologieZuordnung.Items.Count == 1)
                    return;
                itemNeuerPlatz = this.lvTechnologieZuordnung.Items[1];
            }

            if (itemVerschiebender == null)
                return;
            while (itemVerschiebender.Parent != null)
                itemVerschiebender = itemVerschiebender.Parent;

            // After climbing to the roots, a drop inside the dragged assembly itself is ignored.
            if (itemVerschiebender == itemNeuerPlatz)
                return;

            #endregion
            #region Einfügeindizies ermitteln
            // The indices start at -1 and keep that value if the item is not found among the
            // top-level items.
            int von = -1;
            int nach = -1;
            int neueAuswahl = -1;

            // Die Indizes in der Liste bestimmen
            for (int i = 0; i < this.lvTechnologieZuordnung.Items.Count; i++)
            {
                // Dragged and target items are known to differ here, so else-if cannot hide a
                // match. Example: with top-level A, B, C at indices 1, 2, 3, dragging a child of C
                // onto B gives von 3, nach 2, neueAuswahl 2.
                if (this.lvTechnologieZuordnung.Items[i] == itemVerschiebender)
                {
                    von = i;
                }
                else if (this.lvTechnologieZuordnung.Items[i] == itemNeuerPlatz)
                {
                    nach = i;
                    neueAuswahl = i;
                }
            }

            #endregion
            lvTechnologieZuordnung_Verschieben(von, nach, neueAuswahl);

            // idx verschieben in der hintergrund collection
            techPos.BaugruppenCollection.TableNeuSortieren();

            // The collection is re-sorted to the new order first, and the tree is then rebuilt
            // from it, including the positions that are marked for deletion.
            this.lvTechnologieZuordnung.Refresh(techPos.BaugruppenCollection, zuLöschendeTechPositionen);

        }

        private void lvTechnologieZuordnung_DragEnter(object sender, DragEventArgs e)
        {
            // Every drag over the tree is offered as a move; DragDrop does the filtering.
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Edits an assembly position; sub-rows only produce a notice. The LightELB and both
        /// technology IDs are saved beforehand, because the dialog changes bgp directly.
        /// </summary>
        private void lvTechnologieZuordnung_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (e.Item.Tag is BaugruppenPosition)
            {
                BaugruppenPosition bgp = (BaugruppenPosition)e.Item.Tag;

                LightELB lightElbIn = bgp.LightELB;
                int technologieIDIn = bgp.TechnologieID;

                int stammtechnologieIDIn = bgp.StammtechnologieID;

                // The dialog gets a Hashtable copy of the pending-deletion set, so it can read
                // that set without changing the form's own collection.
                using (TechBaugruppenDialog dlg = new TechBaugruppenDialog(this.techPos, bgp, new System.Collections.Hashtable(zuLöschendeTechPositionen), this.isFertigungsauftrag))

                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        BaugruppenPosition neuePosition;

                        // When the dialog reports a collision with a position that is marked for
                        // deletion, that position takes over the place number and the edited
                        // LightELB. Its TechnologieID is set to its own Stammtechnologie. bgp gets
                        // its old values back and is marked for deletion.
                        if (dlg.IgnorierteKollision != null) //die ausgewählte Baugruppenteil ist nun zu entfernen und die Einzufügende bekommt eine nummer
                        {
                            neuePosition = (BaugruppenPosition)dlg.IgnorierteKollision;
                            neuePosition.PosNum = bgp.PosNum;
                            LöschVorbereitungRückgängig(neuePosition);

                            int notwendigeTechnologieID = neuePosition.StammtechnologieID;
                            neuePosition.LightELB = bgp.LightELB;
                            neuePosition.TechnologieID = notwendigeTechnologieID;

                            bgp.LightELB = lightElbIn;
                            bgp.TechnologieID = technologieIDIn;
                            LöschVorbereitung(bgp);
                        }
                        else
                        {
                            // When the base technology changed, a new position is built from bgp
                            // under this position's technology. bgp is restored and marked for
                            // deletion. Otherwise the edits stay on bgp.
                            if (bgp.StammtechnologieID != stammtechnologieIDIn) //die ausgewählte Baugruppenteil wird ersetzt und die neue Baugruppe wird aufgenommen
                            {
                                neuePosition = new BaugruppenPosition(this.techPos, this.techPos.Technologie.ID, bgp);
                                neuePosition.PosNum = bgp.PosNum;

                                bgp.LightELB = lightElbIn;
                                bgp.TechnologieID = technologieIDIn;
                                LöschVorbereitung(bgp);
                            }

                        }
                        this.techPos.BaugruppenCollection.TableNeuSortieren();
                        UpdateBaugruppenTreeView();
                        this.modified = true;

                    }
                }
            }
            else
            {
                ZephirEvents.Notification(Sprachtools.Translate("Unterpositionen können an dieser Stelle nicht bearbeitet werden!"));
                return;
            }
        }

        private void lvTechnologieZuordnung_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// Reopens the assembly dialog after every OK, so several assemblies can be added in a row.
        /// The loop ends at the first result that is not OK.
        /// </summary>
        private void lvTechnologieZuordnung_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            bool dlgOk = false;
            bool folgeartikelBearbeiten = false;
            BaugruppenPosition bgpNoDialog = null;

            while (true)
            {
                using (TechBaugruppenDialog dlg = new TechBaugruppenDialog(techPos, new System.Collections.Hashtable(zuLöschendeTechPositionen), this.isFertigungsauftrag))
                {
                    dlg.ShowDialog(this);
                    if (dlg.DialogResult == DialogResult.OK)
                    {
                        dlgOk = true;
                        bgpNoDialog = dlg.BaugruppenPosition;
                        if (dlg.IgnorierteKollision != null)
                        {
                            // A colliding position that was marked for deletion is restored
                            // instead of being added twice.
                            this.LöschVorbereitungRückgängig(dlg.IgnorierteKollision);
                        }

                        // If AddFolgeartikel reports added follow-up articles for any of the
                        // assemblies, the material list is refilled once after the loop.
                        if (this.AddFolgeartikel(bgpNoDialog))
                        {
                            folgeartikelBearbeiten = true;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            // The tree is rebuilt and the flag set only if at least one dialog ended with OK.
            if (dlgOk)
            {
                this.modified = true;
                UpdateBaugruppenTreeView();
            }
            if (folgeartikelBearbeiten)
            {
                this.FillMaterialListView();
            }
        }

        private void lvTechnologieZuordnung_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (e != null)
                e.Fertig = true;
            // Only rows whose Tag is a BaugruppenPosition are collected, so selected sub-rows are
            // ignored and nothing is asked when only sub-rows are selected.
            List<BaugruppenPosition> zuLöschenderEintrag = new List<BaugruppenPosition>();
            foreach (TreeListViewItem it in this.lvTechnologieZuordnung.SelectedItems)
            {
                try
                {
                    if (it.Tag is BaugruppenPosition)
                    {
                        zuLöschenderEintrag.Add((BaugruppenPosition)it.Tag);
                    }
                }
                catch { continue; }
            }

            if (zuLöschenderEintrag.Count > 0)
            {
                if (MessageBox.Show(this, (zuLöschenderEintrag.Count > 1 ? Sprachtools.Translate("Möchten Sie diese Baugruppenpositionen wirklich löschen?") : Sprachtools.Translate("Möchten Sie diese Baugruppenposition wirklich löschen?")), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    #region hier die eigentliche Löschung
                    string error = "";
                    foreach (BaugruppenPosition bg in zuLöschenderEintrag)
                    {
                        // Any non-empty result blocks deletion. The assembly's name is added to a
                        // shared error text together with each non-empty line returned.
                        string[] inEdit = bg.Technologie.BaugruppenInEditMode(true, new int[0]);
                        if (inEdit.Length != 0)
                        {
                            error += Sprachtools.Translate("Baugruppentechnologie '{0}' kann nicht gelöscht werden.\r\n\r\n", new object[] { bg.Technologie.TechnologieNummer + " - " + bg.Technologie.Bezeichnung });
                            foreach (string s in inEdit)
                            {
                                if (!string.IsNullOrEmpty(s))
                                {
                                    error += s + "\r\n";
                                }
                            }
                        }
                        else
                        {
                            this.modified = true;
                            this.LöschVorbereitung(bg);

                            // The tree is rebuilt after each deleted assembly, not once at the
                            // end.
                            UpdateBaugruppenTreeView();
                        }
                    }
                    // All blocked deletions are reported together in one log window after the
                    // loop.
                    if (error.Trim() != "")
                    {
                        using (EventLogWindow dlg = new EventLogWindow(error))
                        {
                            dlg.ShowDialog(this);
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// The tree holds both assembly and material rows, so the edit is routed by the Tag type;
        /// rows with any other tag are ignored.
        /// </summary>
        private void lvTechnologieZuordnung_ItemPosBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (e.Item.Tag is BaugruppenPosition)
            {
                this.lvTechnologieZuordnung_ItemBearbeiten(sender, e);
            }
            else if (e.Item.Tag is MaterialPosition)
            {
                this.lvMaterialZuordnung_ItemBearbeiten(sender, e);
            }
        }

		private void miPALöschen_Click(object sender, System.EventArgs e)
		{
            // The menu handlers from here on hand off to the price request methods of this dialog.
            this.DeletePreisAnfragen();
		}

		private void miPANeu_Click(object sender, System.EventArgs e)
		{
            this.PreisanfrageErstellen();
		}

		private void miPAZuorden_Click(object sender, System.EventArgs e)
		{
            this.PreisAnfrageZuordnen();
		}

		/// <summary>
		/// Copies each selected price request back into the matching Rabatte rows, keyed by
		/// techposid, document number and price request type. The quantity becomes the minimum
		/// quantity and the delivery date (date part only) becomes the end date. The unit price is
		/// written to all six price columns, and a missing offer number is stored as "". Example: a
		/// request for 50 pieces at 3.20 sets fpAbMenge to 50 and fpPL1 to fpPL6 to 3.20. The list
		/// is not reloaded afterwards.
		/// </summary>
		private void miRabattAktualisieren_Click(object sender, System.EventArgs e)
		{
            if (this.lvPreisanfragen.SelectedItems.Count == 0)
            {
                return;
            }

            List<FremdleistungPreisanfrage> fremdleistungPreisanfragen = new List<FremdleistungPreisanfrage>();
            foreach (ListViewItem it in this.lvPreisanfragen.SelectedItems)
            {
                if (it.Tag != null && it.Tag is FremdleistungPreisanfrage)
                {
                    fremdleistungPreisanfragen.Add((FremdleistungPreisanfrage)it.Tag);
                }
            }

            foreach (FremdleistungPreisanfrage fremdleistungPreisanfrage in fremdleistungPreisanfragen)
            {
                User.Current.Datenbankverbindung.nonquery("UPDATE Rabatte SET " +
                    "fpAbMenge=" + DbTools.ValueToDBValue(fremdleistungPreisanfrage.Menge) +
                    ", dateBis=" + DbTools.DateToDBValue(fremdleistungPreisanfrage.Liefertermin.Date) +
                    ", fpPL1=" + DbTools.ValueToDBValue(fremdleistungPreisanfrage.Einzelpreis) +
                    ",fpPL2=" + DbTools.ValueToDBValue(fremdleistungPreisanfrage.Einzelpreis) +
                    ",fpPL3=" + DbTools.ValueToDBValue(fremdleistungPreisanfrage.Einzelpreis) +
                    ",fpPL4=" + DbTools.ValueToDBValue(fremdleistungPreisanfrage.Einzelpreis) +
                    ",fpPL5=" + DbTools.ValueToDBValue(fremdleistungPreisanfrage.Einzelpreis) +
                    ",fpPL6=" + DbTools.ValueToDBValue(fremdleistungPreisanfrage.Einzelpreis) +
                    ", aAngebotNummer=" + DbTools.ValueToDBValue((fremdleistungPreisanfrage.Angebot != null) ? fremdleistungPreisanfrage.Angebot : "") +
                    "  WHERE techposid=" + fremdleistungPreisanfrage.TechPositionID +
                    " AND BelegNr=" + fremdleistungPreisanfrage.BelegNummer +
                    " AND BelegTyp=" + (int)BelegTypen.Preisanfrage);
            }

        }

        private void miRabattHinzufügen_Click(object sender, System.EventArgs e)
        {
            // Adds the selected requests to the supplier list through the dialog's own method.
            this.InDieAnbiterListeHinzufügen();
        }
        #endregion
    }
}
