/*
 * Handlers for the document form's position list, delivery-address list, invoicing-hint list and
 * the position menu. The context menu is made visible or enabled from the selected position, the
 * document type, the closed flag and the edit mode. Changing the cost centre or cost unit can be
 * pushed to every article position with the matching tax key. Delivery addresses are edited,
 * deleted with reassignment of the positions that use them, or made the default. New article
 * positions are created in a repeating dialog loop. Purchase prices are refreshed from the article
 * master.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Belege.Base;
using WindowsControlLibrary.SpecialControls;
using System.Linq;
using FiBuModul.Steuerschlüssel;
using WindowsControlLibrary.Globalization;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;


namespace WaWi.Belege.BaseGUI
{
	public partial class BelegEditFormularBase : WindowsControlLibrary.Base.ZephirBaseForm2, WaWi.Belege.Interfaces.IBelegFormular
	{
		
		
		/// <summary>
		/// Rebuilds the position context menu each time it opens, so visibility and enabled state
		/// always match the current selection, the document's closed flag and the edit mode.
		/// </summary>
		private void itemMenu2_Popup(object sender, System.EventArgs e)
		{
			IPosition p = AusgewähltePosition;

			// Most entries depend on this flag: true only when a position is selected.
			bool test = (p != null);

			miLöschen2.Visible = test;
			miKopieren2.Visible = test;
			miBearbeiten2.Visible = test;
			miBearbeiten2.Enabled = (tsBearbeiten.Enabled);
			miSeparator.Visible = test;
			// Copy starts disabled. It is turned on only if the loop below finds every selected
			// row copyable while in edit mode.
			miKopieren2.Enabled = false;
			miKopieren2.Shortcut = Shortcut.ShiftF5;
			miKopieren2.Text = Sprachtools.Translate("Kopieren");
			miVerschiebenAn.Enabled = test && !beleg.Abgeschlossen && this.editiermodus && !beleg.IstGaebBeleg;
			miVerschiebenAn.Shortcut = Shortcut.ShiftF6;

			// Copy requires each selected row to be either an article position in a main document
			// type or a text position. For example, a text position plus a row of another kind
			// ends with copy disabled. Any selected row outside edit mode also disables it and
			// stops the loop.
			if(test && !beleg.Abgeschlossen)
			{
				foreach(System.Windows.Forms.ListViewItem item in lvPositionen.SelectedItems)
				{
					if(((item.Tag is IArtikelPosition) && WindowsControlLibrary.Belege.BelegTypen.IsHauptbeleg(beleg.BelegTyp)) || (item.Tag is ITextPosition))
					{
						if(this.editiermodus)
						{
							miKopieren2.Enabled = true; 
						}
						else
						{
							miKopieren2.Enabled = false;
							break;
						}
					}
					else
					{
						miKopieren2.Enabled = false;
						break;
					}
				}
			}

			miLöschen2.Enabled = tsLöschen.Enabled && this.tsLöschen.Available && this.editiermodus;
			miLöschen2.Shortcut = Shortcut.Del;
			miLöschen2.Text = Sprachtools.Translate("Löschen");

			if (editiermodus)
				miBearbeiten2.Text = Sprachtools.Translate("Bearbeiten\t{0}", ZephirTastenBelegung.GetKey(ZephirKeyActions.Bearbeiten));
			else
				miBearbeiten2.Text = Sprachtools.Translate("Anzeigen\t{0}", ZephirTastenBelegung.GetKey(ZephirKeyActions.Bearbeiten));

			// The test on the left short-circuits, so AusgewähltePosition is only dereferenced
			// when a position is selected.
			miKopieAnzeigen.Visible = test && (AusgewähltePosition.PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.KostenNeutral);
			this.menuItem4.Visible = miKopieAnzeigen.Visible;
			miTechnologie.Visible = (p is IArtikelPosition);
			// Only shown for a free-entry article whose number is "*" in a main document type.
			miDirektartikelZuStammartikel.Visible = p is IArtikelPosition && ((IArtikelPosition)p).ArtikelNummer == "*" && WindowsControlLibrary.Belege.BelegTypen.IsHauptbeleg(this.Beleg.BelegTyp);

			// Delivery details appear only for the four purchase-side types listed. The selected
			// position must also be cost-neutral or carry a valid article ID.
			if((this.beleg.BelegTyp == WindowsControlLibrary.Belege.BelegTyp.Lieferavis || this.beleg.BelegTyp == WindowsControlLibrary.Belege.BelegTyp.RechnungAnLieferanten ||
				this.beleg.BelegTyp == WindowsControlLibrary.Belege.BelegTyp.Bestellung || this.beleg.BelegTyp == WindowsControlLibrary.Belege.BelegTyp.RechnungkompaktAnLieferanten) && 
				(this.AusgewähltePosition != null && (AusgewähltePosition.PositionsTyp==WindowsControlLibrary.Belege.PositionsTyp.KostenNeutral || (this.AusgewählteArtikelPosition!=null && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(AusgewählteArtikelPosition.ArtikelID))) ))
			{
				this.miLieferdetails.Visible = true;
			}
			else
			{
				this.miLieferdetails.Visible = false;
			}

			// Only sets the VK price entry visible for these types and never hides it here.
			switch(this.beleg.BelegTyp)
			{
				case WindowsControlLibrary.Belege.BelegTyp.RechnungAnLieferanten:
				case WindowsControlLibrary.Belege.BelegTyp.Gutschrift:
				case WindowsControlLibrary.Belege.BelegTyp.RechnungkompaktAnLieferanten:
					this.miArtikelVKPaktualisieren.Visible = true;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Runs only when the cost centre was flagged as changed and the document has article
		/// positions. Yes clears the flag and moves matching, unposted positions to the new cost
		/// centre. No clears the flag and changes nothing. Cancel keeps the flag and sets e.Cancel
		/// so the caller stops.
		/// </summary>
		private void KostenstelleÄndernFürSS(FiBuModul.Steuerschlüssel.Steuerschlüssel SS, FiBuModul.Kostenstelle.Kostenstelle KST, System.ComponentModel.CancelEventArgs e)
		{
			if(!this.kostenstelleChanged || beleg.ArtikelPositionen.Count == 0) return;

			
			DialogResult result = MessageBox.Show(this, Sprachtools.Translate("Die Kostenstelle wurde geändert. Sollen alle Positionen auf diese Kostenstelle umgeschrieben werden? "),Sprachtools.S_Achtung, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			
			switch (result)
			{
				case System.Windows.Forms.DialogResult.Yes :
				{
					kostenstelleChanged = false;
					bool istVerbucht = false;

					// Each position with tax key SS that CheckPos4Verbucht reports as not posted
					// is updated and saved on its own. Posted positions are skipped but
					// remembered, to show one warning afterwards.
					foreach (WaWi.Belege.Interfaces.IArtikelPosition position in beleg.ArtikelPositionen)
					{
						bool posVerbucht = CheckPos4Verbucht(position.ID , beleg);
						if(posVerbucht)
						{
							istVerbucht = true;
						}
						if (position.Steuerschlüssel == SS && !posVerbucht)
						{
							position.Kostenstelle = KST;
							position.Save();
						}
					}
					// The warning's wording ends differently for purchase documents and for other
					// types.
					if(istVerbucht)
					{
						MessageBox.Show(this, Sprachtools.Translate("Bei mindestens einer Position konnte der Steuerschlüssel nicht übernommen werden, weil Sie bereits verbucht{0}", WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(beleg.BelegTyp)? " wurde.":", abgeschlosen oder gedruckt wurde."), Sprachtools.Translate("Gebuchte Positionen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}

					// Refresh so the list shows the new values saved on the positions.
					lvPositionen.RefreshItems();
					break;
				}
				case System.Windows.Forms.DialogResult.No :
				{
					kostenstelleChanged = false;
					break;
				}
				case System.Windows.Forms.DialogResult.Cancel:
				{
					e.Cancel = true;
					break;				
				}
			}
		}
		/// <summary>
		/// Same flow as the cost-centre method above, applied to the Kostenträger property and its
		/// changed flag.
		/// </summary>
		private void KostenträgerÄndernFürSS(FiBuModul.Steuerschlüssel.Steuerschlüssel SS, FiBuModul.Kostenstelle.Kostenstelle KTR, System.ComponentModel.CancelEventArgs e)
		{
			if(!this.kostenträgerChanged || beleg.ArtikelPositionen.Count == 0) return;

			
			DialogResult result = MessageBox.Show(this, Sprachtools.Translate("Der Kostenträger wurde geändert. Sollen alle Positionen auf diesen Kostenträger umgeschrieben werden? "),Sprachtools.S_Achtung, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			
			switch (result)
			{
				case System.Windows.Forms.DialogResult.Yes :
				{
					kostenträgerChanged = false;
					bool istVerbucht = false;

					foreach (IArtikelPosition position in beleg.ArtikelPositionen)
					{
						bool posVerbucht = CheckPos4Verbucht(position.ID , beleg);
						if(posVerbucht)
						{
							istVerbucht = true;
						}
						if (position.Steuerschlüssel == SS && !posVerbucht)
						{
							position.Kostenträger = KTR;
							position.Save();
						}
					}
					if(istVerbucht)
					{
						MessageBox.Show(this, Sprachtools.Translate("Bei mindestens einer Position konnte der Steuerschlüssel nicht übernommen werden, weil Sie bereits verbucht{0}", WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(beleg.BelegTyp)? " wurde.":", abgeschlosen oder gedruckt wurde."), Sprachtools.Translate("Gebuchte Positionen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}

					lvPositionen.RefreshItems();
					break;
				}
				case System.Windows.Forms.DialogResult.No :
				{
					kostenträgerChanged = false;
					break;
				}
				case System.Windows.Forms.DialogResult.Cancel:
				{
					e.Cancel = true;
					break;				
				}
			}
		}
		/// <summary>
		/// Builds one text from the document's own invoicing hint, headed by type abbreviation and
		/// number. Each list row follows as "column 0:" plus column 1. The text is shown in a modal
		/// window.
		/// </summary>
		private void lvFakturaHinweis_ItemActivate(object sender, System.EventArgs e)
		{
			string text = "";

			if(this.tbFakturahinweis.Text != null && this.tbFakturahinweis.Text.Trim() != "")
			{
				text += Sprachtools.TranslateVar(WindowsControlLibrary.Belege.BelegeToolkit.BelegTypKurzzeichen(this.beleg.BelegTyp)) + " " + this.beleg.BelegNummer.ToString() + ":\r\n" + this.tbFakturahinweis.Text + "\r\n\r\n";
			}

			foreach(System.Windows.Forms.ListViewItem item in lvFakturaHinweis.Items)
			{
				text += item.SubItems[0].Text + ":\r\n" + item.SubItems[1].Text + "\r\n\r\n"; 
			}

			// Each block ends with "\r\n\r\n". Those last four characters are cut, so
			// "A:\r\nx\r\n\r\n" becomes "A:\r\nx". An empty text is left as it is.
			if(text.Length > 4)
			{
				text = text.Substring(0,text.Length - 4);
			}

			using (WindowsControlLibrary.Misc.EventLogWindow dia = new WindowsControlLibrary.Misc.EventLogWindow(text, Sprachtools.Translate("Fakturahinweise")))
			{
				dia.ShowDialog(this);
			}
		}

		/// <summary>
		/// Returns only when the form is not in edit mode and the user also lacks edit permission.
		/// Assumes a selected row exists.
		/// </summary>
		private void lvLieferanschriften_ItemBearbeiten(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			// The default address ID is read before editing, so LieferanschriftÜbernehmenAbfrage
			// can compare it with the edited entry.
			int standardLAid = this.beleg.DefaultLieferanschriftID;
			ListViewItem li = this.lvLieferanschriften.SelectedItems[0];

			WaWi.Belege.Allgemein.Lieferanschrift laitem = (WaWi.Belege.Allgemein.Lieferanschrift)li.Tag;
			// A row without an address in its Tag is treated as a request to add a new address.
			if(laitem == null)
			{
				AddAnschrift();
			}
			else
			{
				EditAnschrift(laitem,li);
				
			}
			LieferanschriftÜbernehmenAbfrage(standardLAid, laitem, false);
		}
		
		private void lvLieferanschriften_ItemHinzufügen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			
			AddAnschrift();
			
			
		}

		/// <summary>
		/// Deletion is refused when nothing is selected or fewer than two addresses exist. It is
		/// also refused for the address without a business partner, which the message calls the
		/// document's main delivery address.
		/// </summary>
		private void lvLieferanschriften_ItemLöschen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;

			#region Nichts ausgewählt

			if (this.lvLieferanschriften.SelectedItems.Count == 0) return;

			#endregion

			#region nicht genügend Anschriften

			if (this.beleg.Lieferanschriften.Count < 2)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Es muss mindestens eine Lieferanschrift vorhanden sein."));
				return;
			}

			#endregion

			WaWi.Belege.Allgemein.Lieferanschrift LA = (WaWi.Belege.Allgemein.Lieferanschrift)this.lvLieferanschriften.SelectedItems[0].Tag;

			#region mit GP verknüpft

			if (LA.Geschäftspartner == null)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Hauptlieferanschrift des Belegs darf nicht gelöscht werden."));
				return;
			}

			#endregion

			if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Lieferanschrift wirklich löschen?"), Sprachtools.Translate("Lieferanschrift löschen"), MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				try
				{
					#region Lieferanschrift schon verwendet

					// A used address is only deleted after the user picks a replacement. Positions
					// of this document that point to it are repointed in the database first. The
					// positions are then reloaded and the list refilled so they show the new
					// address.
					if (LA.LieferanschriftenSchonVerwendet())
					{
						if (MessageBox.Show(this, Sprachtools.Translate("Diese Lieferanschrift wird bereits verwendet. Möchten Sie die Lieferanschrift durch ein andere Lieferanschrift ersetzen und anschließend löschen?"), Sprachtools.Translate("Lieferanschrift löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
							using (LieferanschriftAuswahlDialog dialog = new LieferanschriftAuswahlDialog((WaWi.Belege.Interfaces.IBeleg)this.beleg, LA))
							{
								if (dialog.ShowDialog(this) == DialogResult.OK)
								{
									if (dialog.lvLieferanschriften.SelectedItems.Count != 0)
									{
										dbConn.nonquery(@"UPDATE bestellungartikelpositionen SET LieferanschriftID=" + dialog.lvLieferanschriften.SelectedItems[0].Tag.ToString() + " WHERE LieferanschriftID = " + LA.ID.ToString() + " AND BestellungID = " + this.beleg.ID.ToString());

										LA.Delete();
										this.beleg.Lieferanschriften.Remove(LA);
										this.lvLieferanschriften.DeleteItem(LA);
										this.beleg.LadePositionen();
										this.lvPositionen.FillListview((WaWi.Belege.Interfaces.IBeleg)this.beleg, false);
									}
								}
							}
						}
					}

					#endregion
					#region Lieferanschrift noch nicht verwendet

					else
					{
						LA.Delete();
						this.beleg.Lieferanschriften.Remove(LA);
						this.lvLieferanschriften.DeleteItem(LA);
					}

					#endregion

					// After any deletion the default address is recomputed. The document is saved
					// only if its stored default ID no longer matches.
					WaWi.Belege.Allgemein.Lieferanschrift defaultLieferanschrift = this.beleg.GetDefaultLieferanschrift();
					if (this.beleg.DefaultLieferanschriftID != defaultLieferanschrift.ID)
					{
						this.beleg.DefaultLieferanschriftID = defaultLieferanschrift.ID;
						this.beleg.Save();
					}
				}
				catch (DatabaseLibrary.Base.ZephirConstraintException)
				{
					WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Diese Lieferanschrift wird bereits verwendet und kann nicht gelöscht werden."));
					return;
				}
			}
		}

		/// <summary>
		/// Stores the old default ID before overwriting it with the selected address. Both are
		/// passed on, with true as the third argument instead of false as in the edit handler.
		/// </summary>
		private void lvLieferanschriften_ItemFürAlleÜbernehmen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			int standardLAid = this.beleg.DefaultLieferanschriftID;
			WaWi.Belege.Allgemein.Lieferanschrift laitem = (WaWi.Belege.Allgemein.Lieferanschrift)this.lvLieferanschriften.SelectedItems[0].Tag;
			this.beleg.DefaultLieferanschriftID = laitem.ID;
			
			LieferanschriftÜbernehmenAbfrage(standardLAid, laitem, true);
		}
		
		private void lvPositionen_DoubleClick(object sender, System.EventArgs e)
		{
			this.DblClicker();
		}
		
		private void lvSuperPositionen_DoubleClick(object sender, System.EventArgs e)
		{
			this.DblClicker();
		}
		
		/// <summary>
		/// Starts a 50 ms form timer owned by the components container and wired to timer_Tick. The
		/// work runs after the double-click event has returned, not inside it.
		/// </summary>
		private void DblClicker()
		{
			try
			{
				System.Windows.Forms.Timer tick =new System.Windows.Forms.Timer(this.components);
				tick.Tick+=new System.EventHandler(timer_Tick);
				tick.Interval=50;
				tick.Enabled=true;
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex.Message);
			}
		}
		
		private void lvPositionen_ItemActivate(object sender, System.EventArgs e)
		{
			this.Bearbeitungsschleife();
		}
		
		private void lvPositionen_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Do_Positionen_SelectedIndexChanged(lvPositionen);
		}

		/// <summary>
		/// Refreshes the buttons and selects the delivery-address row of the selected article
		/// position. It then recomputes gross profit and margin over the selected article positions
		/// only. Any exception is shown as a notification.
		/// </summary>
		private void Do_Positionen_SelectedIndexChanged(System.Windows.Forms.ListView PositionenListView)
		{
			try
			{
				this.UpdateButtons();
				if(this.AusgewähltePosition != null)
				{
					IArtikelPosition pos = this.AusgewählteArtikelPosition;
					if(pos != null)
					{
						System.Windows.Forms.ListViewItem item = lvLieferanschriften.FindByTag(pos.Lieferanschrift);
						if(item != null)
						{
							item.Selected = true;
						}
					}

				}
				
				int positionenSelected = 0;

				List<IArtikelPosition> selectedArtPositions = new List<IArtikelPosition>();
				if (beleg != null && PositionenListView.SelectedIndices != null)
				{

					foreach (int i in PositionenListView.SelectedIndices)
					{
						// Indices beyond the current item count and rows whose Tag is not an
						// article position are skipped. Only the article positions are counted.
						if (i < PositionenListView.Items.Count)
						{
							//Verhindern, dass sich etwaige gelöschte Artikel ins Selektionsarray verirren

							IArtikelPosition pos = PositionenListView.Items[i].Tag as IArtikelPosition;
							if (pos != null)
							{
								selectedArtPositions.Add(pos);
								positionenSelected++;
							}
						}
					}


					//Rohgewinn und Marge aktualisieren
					WaWi.Belege.Base.BelegStatistik[] stat = beleg.GesamtWerteAktualisieren(selectedArtPositions);
					// The statistics array is indexed 0 when printing in the document currency,
					// otherwise 1.
					int i2 = beleg.DruckInBelegwährung ? 0 : 1;
					decimal rohgewinn = stat[i2].Rohgewinn;
					decimal marge = stat[i2].Marge;

					// Held true while the three boxes are set and cleared afterwards. It is
					// cleared even when no document or selection was processed.
					this.isLoading = true;

					tbMargePos.Value = marge;
					tbMargePos.ForeColor = marge < 0 ? Color.Red : Color.Black;

					tbRohgewinnPos.Value = rohgewinn;
					tbRohgewinnPos.ForeColor = rohgewinn < 0 ? Color.Red : Color.Black;

					tbPositionenAusgewählt.Value = positionenSelected;
				}
	
				this.isLoading = false;
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex.Message);
			}
		}

		
		public void miAbschließen_Click(object sender, System.EventArgs e)
		{
			// also reached by its key: a read-only document ticks nothing (the box stores only in the edit mode)
			if (!miAbschließen.Enabled) return;
			cbAbgeschlossen.Checked = !cbAbgeschlossen.Checked;
		}

		private void miArchiv_Click(object sender, System.EventArgs e)
		{
			// Same guard as the closing entry: a disabled menu entry reached through its shortcut
			// does nothing.
			if (!miArchiv.Enabled) return;
			cbArchiv.Checked = !cbArchiv.Checked;
		}
		
		private void miArtikel_Click(object sender, System.EventArgs e)
		{
			// Also requires WerteÜbernehmen and GeschäftspartnerTest to succeed before any
			// position is created.
			if (!miArtikel.Enabled || !miArtikel2.Enabled || !miArtikel.Available) return;
			if (!this.WerteÜbernehmen()) return;

			if (!this.GeschäftspartnerTest()) return;

			SaveLVPosition();
			this.letzterPositionsTyp = WindowsControlLibrary.Belege.NeuPositionsTyp.Artikel;
			if(User.Current.Konfig.ImmerletztenPositionsTyp)
			{
				this.tsNeuDropDown.ToolTipText = Sprachtools.Translate("Erstellt eine neue Artikel-Position - F7");
				User.Current.Konfig.NeuPositionsTyp = this.letzterPositionsTyp;
			}
			this.tsNeuDropDown.Text = Sprachtools.Translate("Neu");

			// A call whose sender is not a MenuItem, such as the double-click handler passing
			// null, asks GetEinfügeIndex with true.
			this.EinfügeindexSetzen(this.GetEinfügeIndex(!(sender is System.Windows.Forms.MenuItem)));
			try
			{
				bool positionenNummerHistorieGeändert = false;

				bool initialisieren = true;
				bool nächster = true;
				bool inEditDialog = false;
				// Each pass creates and saves a new article position before the selection dialog
				// opens. If the dialog is not confirmed, the position is deleted again. The
				// history flag is set only around those save and delete calls.
				while (nächster)
				{
					if (!this.EinfügeTest(initialisieren)) break;
					initialisieren = false;

					BasisArtikelPosition apos = new BasisArtikelPosition(this.beleg, WindowsControlLibrary.Belege.PositionsTyp.Artikel);
					apos.BelegPositionsNummerHistorie = WaWi.Belege.Base.Belege.PositionenNummerHistoriefiltern(beleg, PosNummerierungsOptionen.Alle);
					apos.belegpositonsnummerhistorieverwenden = true;
					apos.Save();
					apos.belegpositonsnummerhistorieverwenden = false;
					
					DialogResult eDLG;
					using(ArtikelAuswahlDialog dlg = new ArtikelAuswahlDialog(apos,true, buttonzustand, IstVerkaufsbelegeAufrufer, this.beleg.Kurs,cbKonsignation.Checked, enableGAEB))
					{
						dlg.NettoGesamtwert = tbNettoGesamtwert.Value;
						dlg.BruttoGesamtwert = tbBruttoGesamtwert.Value;

						eDLG = dlg.ShowDialog(this);
						if(eDLG == DialogResult.OK)
						{
							// Wenn es sich bei dem aktuellen Artikel um eine Lieferantenartikel handelt
							// müssen einige Angaben jetzt vom Artikel übernommen werden
							if(apos.PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.Lieferantenartikel)
							{
								apos.Bestellnummer = apos.Lieferantenartikel.Bestellnummer;
								apos.Zeichnungsnummer = apos.Lieferantenartikel.Zeichnungsnummer;
								apos.Version = apos.Lieferantenartikel.Version;
							}
							apos.LebenslaufErzeugen = apos.Artikel != null && apos.Artikel.BasisArtikel.Lebenslauf;
							// The document's due date is kept before the position is linked or
							// inserted and written back afterwards, to both the document and its
							// date control.
							DatabaseLibrary.ZephirDate faelfIntern = this.beleg.FälligkeitsDatum;
							// For orders and supplier invoices, AbrufVerknüpfen may attach the
							// article to a call-off instead. The new position is then deleted,
							// totals and tax masks are recomputed, and the document is saved after
							// the loop.
							if((this.beleg.BelegTyp == WindowsControlLibrary.Belege.BelegTyp.Bestellung || this.beleg.BelegTyp == WindowsControlLibrary.Belege.BelegTyp.RechnungAnLieferanten)
								&& apos.Artikel != null
								&& WaWi.Belege.Base.Belegüberführung.AbrufVerknüpfen(this, this.Beleg, this.beleg.GeschäftspartnerID, apos.Artikel.ID, apos.Artikel.Artikelnummer, apos.Menge, this.Belegcontroller, apos.PositionsTyp))
							{
								positionenNummerHistorieGeändert= true;
								apos.belegpositonsnummerhistorieverwenden = true;
								apos.Delete();
								apos.belegpositonsnummerhistorieverwenden = false;
								this.PositionWurdeGeändert();
								this.GesamtGewichtberechnen();
								this.SteuerschlüsselMaskenladen();
							}
							else
							{
								InsertBelegPosition(apos, true);
							}
							this.beleg.FälligkeitsDatum = faelfIntern;
							this.dateFällig.ZephirValue =  faelfIntern;
							FireEvents(apos);
							this.KonditionsmaskeSetzen(false);
						}
						else
						{
							apos.belegpositonsnummerhistorieverwenden = true;
							apos.Delete();
							apos.belegpositonsnummerhistorieverwenden = false;
						}
						// After a conversion the loop ends. Confirming opens the new position for
						// editing; cancelling opens the condition-article entry. Otherwise the
						// dialog's Nächster decides whether another position follows.
						inEditDialog = dlg.Umwandlung;			
						if(!dlg.Umwandlung) nächster = dlg.Nächster;			
					}
					this.lvPositionen.FillListview((WaWi.Belege.Interfaces.IBeleg)this.beleg, false);	
					if(nächster) this.Selektion(apos);			
					this.lvPositionen.EnsureVisible2(this.aktLVPosition);
					this.lvPositionen.UpdateControls(this.lvPositionen.ScrollBarOffsetY());
					if(inEditDialog)
					{
						
						if(eDLG == DialogResult.OK)
						{
							this.Selektion(apos);
							this.Bearbeiten();
						}
						else if(eDLG == DialogResult.Cancel)
						{
							this.miKonditonsartikel_Click(null,null);
						}
						nächster=false;
					}

				}
				if(positionenNummerHistorieGeändert)
				{
					this.beleg.Save();
				}
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		private void miArtikel_DoubleClick(object sender, System.EventArgs e)
		{
			miArtikel_Click(null,null);
		}
		/// <summary>
		/// Asks first, then updates either the selected rows or all rows. The selected set accepts
		/// article and supplier-article positions; the all-rows set takes plain article positions
		/// only.
		/// </summary>
		private void miArtikelEKPaktualisieren_Click(object sender, System.EventArgs e)
		{
			string text;
			if(lvPositionen.SelectedIndices?.Count > 0)
			{
				text = Sprachtools.Translate("Möchten Sie die Einkaufspreise der ausgewählten Artikel wirklich aktualisieren.");
			}
			else
			{
				text = Sprachtools.Translate("Möchten Sie die Einkaufspreise aller Artikel wirklich aktualisieren.");
			}
			if(MessageBox.Show(this, text , "Preise aktualisieren", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)==DialogResult.Yes)
			{
				List<IArtikelPosition> positions;
				IArtikelPosition pos;
				if(lvPositionen.SelectedIndices?.Count > 0)
				{
					positions = new List<IArtikelPosition>(lvPositionen.SelectedIndices.Count);
					for(int i = 0; i < positions.Capacity; i++)
					{
						pos = lvPositionen.Items[lvPositionen.SelectedIndices[i]].Tag as IArtikelPosition;
						if(pos != null)
						{
							if(pos.PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.Artikel || pos.PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.Lieferantenartikel)
							{
								positions.Add(pos);
							}
						}
					}
				}
				else
				{
					positions = new List<IArtikelPosition>(lvPositionen.Items.Count);
					for(int i = 0; i < positions.Capacity; i++)
					{
						pos = lvPositionen.Items[i].Tag as IArtikelPosition;
						if(pos != null && pos.PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.Artikel)
						{
							positions.Add(pos);
						}
					}
				}
				int count = 0;
				for(int i = 0; i < positions.Count; i++)
				{
					pos = positions[i];
					// The article is reloaded by ID so the comparison uses its current stored
					// purchase price. Positions without an article are skipped.
					WaWi.Artikel.Artikelstamm.Artikel artikel = null;
					if(pos.Artikel != null)
					{
						artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(pos.Artikel.ID);
					}
					if(artikel != null)
					{
						// In purchase documents the unit price is compared and replaced; in other
						// documents the position's EKP is. For supplier articles the article price
						// is divided by EKMenge rounded to two places, so EKP 10 with EKMenge 5
						// compares against 2.
						if(WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(this.beleg.BelegTyp))
						{
							decimal posEKNetto = pos.EinzelPreis;
							decimal artikelEK = artikel.EKP;
							if(pos.PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.Lieferantenartikel)
							{
								artikelEK = artikelEK / FMath.Round(pos.Artikel.BasisArtikel.EKMenge, 2);
							}
							if(posEKNetto != artikelEK)
							{
								count++;
								// The stored price is computed from the same per-unit value used
								// in the comparison above and the document's gross/net setting.
								pos.EinzelPreis = artikel.GetEK(artikelEK, this.beleg.BruttoNetto);
								pos.Save();
							}
						}
						else
						{
							decimal posEKP = pos.EKP;
							decimal artikelEKP = artikel.EKP;
							if(pos.PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.Lieferantenartikel)
							{
								artikelEKP = artikelEKP / FMath.Round(pos.Artikel.BasisArtikel.EKMenge, 2);
							}
							if(posEKP != artikelEKP)
							{
								count++;
								pos.EKP = artikelEKP;
								pos.Save();
							}
						}
					}
				}
				// Only when something changed is the document marked as modified. The selection
				// handler is then rerun so the profit and margin boxes reflect the new prices.
				if(count > 0 && positions.Count > 0)
				{
					PositionWurdeGeändert();
					lvPositionen_SelectedIndexChanged(lvPositionen, System.EventArgs.Empty);
					text = String.Format(Sprachtools.Translate("Es wurden {0} von {1} Artikelposition(en) aktualisiert.", count, positions.Count));
				}
				else
				{
					text = Sprachtools.Translate("Es wurden keine Artikelpositionen aktualisiert.");
				}
				MessageBox.Show(this, text , "", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
	}
}
