/*
 * Removes, repairs, edits, saves, discards and resynchronises the positions of the technology held
 * in aktTechnologie, keeping the tree list view tlvArbeitsgänge in step with its
 * Positioncollection. Edits go through modal dialogs. Afterwards, the Tag of each affected tree
 * item is looked up again in the collection by PosID, so items point at the collection's current
 * instances. The flags speichert, speichernErzwingen, speichermeldung and speichernEnabled are
 * shared across the save paths. Edit mode is requested with QueryEditmode before saving, because
 * Speicherabfrage and the leave handlers only save while Editiermodus is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Interfaces;
using PPS.Organisationseinheiten;
using WindowsControlLibrary.BaseControls;
using PPS.Enumerations;
using WindowsControlLibrary.Globalization;
using PPS.Planung.Technologien.Controls;
using PPS.Planung.Technologien.PositionenUndCollections;
using DatabaseLibrary.Misc;
using WindowsControlLibrary.Änderungsverfolgung;

namespace PPS.Planung.Technologien
{
	public partial class TechnologieEditForm : WindowsControlLibrary.Base.ZephirBaseForm2, ITechnologieEditForm
	{
		/// <summary>
		/// Only acts when something is selected and editing is not locked, and only on position
		/// items. Technology rows in the tree are ignored.
		/// </summary>
		private void PositionLöschen()
		{
			if (tlvArbeitsgänge.SelectedIndices.Count > 0 && !Änderungssperre)
			{
				if (tlvArbeitsgänge.SelectedItems[0].Tag is TechnologiePosition)
				{
					TechnologiePosition techpos = ((TechnologiePosition)tlvArbeitsgänge.SelectedItems[0].Tag);

					DialogResult dr = MessageBox.Show(this, Sprachtools.Translate("Soll die Technologieposition \"{0}\" wirklich entfernt werden?", techpos.Arbeitsgang.Bezeichnung), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
					if (dr == DialogResult.Yes)
					{
						int[] positionIds = new int[] { techpos.ID };
						// Asks which assemblies touched by this position ID are currently being
						// edited elsewhere. Any hit blocks the delete and is listed in a log
						// window.
						string[] baugruppenInEditMode = aktTechnologie.BaugruppenInEditMode(false, positionIds);
						if (baugruppenInEditMode.Length > 0)
						{
							string msg = Sprachtools.Translate("Baugruppen werden zur Zeit bearbeitet. Arbeitsgang kann nicht gelöscht werden.\r\n\r\n");
							foreach (string s in baugruppenInEditMode)
							{
								// Empty or null names are skipped so the list contains no blank
								// lines.
								if (s != null && s != "")
								{
									msg = msg + s + "\r\n";
								}
							}
							using (EventLogWindow log = new EventLogWindow(msg))
							{
								log.ShowDialog(this);
								return;
							}
						}
						try
						{
							// Subpositions (Level above 0) belong to another technology, so they
							// are removed from a Technologie built from ParentTechnologieID rather
							// than from aktTechnologie.
							if (tlvArbeitsgänge.SelectedItems[0].Level > 0)
							{
								TechnologiePosition techposteil = ((TechnologiePosition)tlvArbeitsgänge.SelectedItems[0].Tag);
								Technologie parentTechnologie = new Technologie(techposteil.ParentTechnologieID);
								parentTechnologie.Positioncollection.Remove(techposteil);
								UpdateButtons();
							}
							else
							{
								aktTechnologie.Positioncollection.Remove((TechnologiePosition)tlvArbeitsgänge.SelectedItems[0].Tag);
							}

							tlvArbeitsgänge.RemoveItemByTag(tlvArbeitsgänge.SelectedItems[0].Tag);
							// After removal, every top-level item's Tag is replaced by the
							// instance found in aktTechnologie.Positioncollection under the same
							// PosID.
							foreach (TreeListViewItem tlvi in tlvArbeitsgänge.Items)
							{
								if (tlvi.Tag is TechnologiePosition)
								{
									tlvi.Tag = aktTechnologie.Positioncollection.PositionByID(((TechnologiePosition)tlvi.Tag).PosID);
								}
							}

							UpdateButtons();
						}
						catch (ApplicationException)
						{
							FenvitoEvents.Notification(Sprachtools.Translate("Technologieposition kann nicht gelöscht werden!"));
						}
						// Runs whether or not the removal threw, so the following save is
						// attempted even after a failed delete.
						speichernErzwingen = true;

						// Edit mode must be active before Speicherabfrage, which only calls
						// Speichern in edit mode.
						if (aktTechnologie != null && !aktTechnologie.Editiermodus)
						{
							aktTechnologie.QueryEditmode();
						}
						Speicherabfrage();
					}
				}
			}
		}
		public void repariereTechnologie()
		{
			if (aktTechnologie == null)
			{
				return;
			}
			// Faulty positions are gathered first and removed afterwards, because removing inside
			// the foreach would change the collection being enumerated.
			List<TechnologiePosition> listFehlerhafteTechPos = new List<TechnologiePosition>();

			// remove all TechPosition without Arbeitsgang
			foreach (TechnologiePosition techPos in aktTechnologie.Positioncollection)
			{
				if (techPos.Arbeitsgang == null)
				{
					listFehlerhafteTechPos.Add(techPos);
				}
			}

			for (int i = listFehlerhafteTechPos.Count - 1; i >= 0; i--)
			{
				aktTechnologie.Positioncollection.Remove(listFehlerhafteTechPos[i]);
			}

			// check for techPos-Nummer duplications
			bool duplikate = false;
			// Compares each pair of positions with different IDs. For example, IDs 5 and 7 both
			// numbered 20 set duplikate, and both loops stop at the first hit.
			foreach (TechnologiePosition techPos in aktTechnologie.Positioncollection)
			{
				foreach (TechnologiePosition techPosCheck in aktTechnologie.Positioncollection)
				{
					if (techPos.ID != techPosCheck.ID  && techPos.PositionsNummer == techPosCheck.PositionsNummer)
					{
						duplikate = true;
						break;
					}
				}
				if (duplikate) { break; }
			}

			// Renumbering happens only when duplicates exist and the user answers Yes. Otherwise
			// the numbers stay as they are.
			if (duplikate && MessageBox.Show(this, Sprachtools.Translate("Diese Technologie enthält doppelte Positionsnummern.{0}Soll sie neu nummeriert werden?", Environment.NewLine), Sprachtools.S_Hinweis, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
			{
				tlvArbeitsgänge.NeuNummerieren();
			}
		}
		private void ResetTabPageLoad()
		{
			// Clearing these flags makes the corresponding tab pages load their data again the
			// next time they are shown. printLoaded is not reset here.
			stammloaded = false;
			kostenloaded = false;
			dokumenteloaded = false;
		}
		/// <summary>
		/// Recursively searches the expanded part of the tree for the item whose Technologie has
		/// Tech's ID, then selects and focuses it. Collapsed branches are not searched. The break
		/// ends only the current level's loop. Every item is cast to TechnologieTreeListViewItem by
		/// the foreach, so other item types would throw.
		/// </summary>
		private void SetSelected(TreeListViewItemCollection Items, Technologie Tech)
		{
			if (Items == null || Tech == null)
			{
				return;
			}

			foreach (TechnologieTreeListViewItem titem in Items)
			{
				if (titem.Tag != null && (titem.Tag is TechnologiePosition) && titem.IsExpanded)
				{
					SetSelected(titem.Items, Tech);
				}
				else if (titem.Tag != null && (titem.Tag is Technologie))
				{
					if (((Technologie)titem.Tag).ID == Tech.ID)
					{
						titem.Selected = true;
						titem.Focused = true;
						break;
					}
					else if (titem.IsExpanded)
					{
						SetSelected(titem.Items, Tech);
					}
				}
			}
		}
		private void showTechPosArbeitsgangAddDlg(TreeListViewItem Tlvi, Positionsart Art)
		{
			TreeListViewItem tlvi = Tlvi;
			// Passed by ref so the tab chosen in one dialog opens the next dialog on the same tab.
			int mainTab = 0, subTab = 0;
			DialogResult dr = showTechPosArbeitsgangAddDlgResult(tlvi, Art, ref mainTab, ref subTab);

			bool Abfragen = true;
			// The dialog's Yes moves to the previous sibling and No to the next sibling. The loop
			// continues only while such a neighbour exists and is a position, because Abfragen is
			// set again only in that case.
			while (((dr == DialogResult.Yes) || (dr == DialogResult.No)) && Abfragen)
			{
				Abfragen = false;
				TreeListViewItemCollection tlviCol;
				if (tlvi.Parent != null)
					tlviCol = tlvi.Parent.Items;
				else
					tlviCol = tlvi.ItemListView.Items;
				if (dr == DialogResult.Yes)
				{
					// Starts at index 1 because the first sibling has no predecessor. The No
					// branch stops one short of the end for the same reason.
					for (int i = 1; i < tlviCol.Count; i++)
					{
						if (tlviCol[i] == tlvi)
						{
							if (tlviCol[i - 1].Tag != null && (tlviCol[i - 1].Tag is TechnologiePosition))
							{
								tlvi = tlviCol[i - 1];
								dr = ItemBearbeitenDialogResult(tlvi, ref mainTab, ref subTab);
								Abfragen = true;
								break;
							}
						}
					}
				}
				else if (dr == DialogResult.No)
				{
					for (int i = 0; i < tlviCol.Count - 1; ++i)
					{
						if (tlviCol[i] == tlvi)
						{
							if (tlviCol[i + 1].Tag != null && (tlviCol[i + 1].Tag is TechnologiePosition))
							{
								tlvi = tlviCol[i + 1];
								dr = ItemBearbeitenDialogResult(tlvi, ref mainTab, ref subTab);
								Abfragen = true;
								break;
							}
						}
					}
				}
			}
		}
		private DialogResult showTechPosArbeitsgangAddDlgResult(TreeListViewItem Tlvi, Positionsart Art, ref int MainTab, ref int SubTab)
		{
			DialogResult win = DialogResult.None;
			// The tree item's position string is captured before the dialog and written back onto
			// the dialog's TechPos after it closes.
			string posstring = Tlvi.PositionsString;
			Technologie Tech = ((TechnologiePosition)Tlvi.Tag).Technologie;
			using (TechArbeitsgangAddDlg taa = new TechArbeitsgangAddDlg(Tech, (TechnologiePosition)Tlvi.Tag, false))
			{
				if (Änderungssperre)
					taa.SetReadOnly();

				// Maps the position kind to the dialog's main and sub tab, for example Baugruppe
				// opens main tab 1, sub tab 2, and Fremdleistung opens main tab 2, sub tab 0.
				switch (Art)
				{
					case Positionsart.Baugruppe:
						taa.SelectedMainTab = 1;
						taa.SelectedSubTab = 2;
						break;
					case Positionsart.EigenleistungRessource:
						taa.SelectedMainTab = 1;
						taa.SelectedSubTab = 0;
						break;
					case Positionsart.Material:
						taa.SelectedMainTab = 1;
						taa.SelectedSubTab = 1;
						break;
					case Positionsart.Arbeitsgang:
						taa.SelectedMainTab = 0;
						taa.SelectedSubTab = 0;
						break;
					case Positionsart.Fremdleistung:
						taa.SelectedMainTab = 2;
						taa.SelectedSubTab = 0;
						break;
				}
				win = taa.ShowDialog(this);
				// Yes and No are the navigation answers, so they also count as accepting the edit,
				// just like OK.
				if (win == DialogResult.OK || win == DialogResult.Yes || win == DialogResult.No)
				{
					speichernErzwingen = true;

					Tech.Positioncollection.UpdateSinglePosition(taa.TechPos, true);
					taa.TechPos.PositionsString = posstring;

					// Walks visible items from the first one via NextVisibleItem and selects the
					// item with the edited position's ID. Collapsed children are skipped.
					if (tlvArbeitsgänge.Items.Count > 0)
					{
						TreeListViewItem tli = tlvArbeitsgänge.Items[0];
						do
						{
							if (tli.Tag is TechnologiePosition)
							{
								if (((TechnologiePosition)Tlvi.Tag).ID == ((TechnologiePosition)tli.Tag).ID)
								{
									tli.Selected = true;
									break;
								}
							}
							tli = tli.NextVisibleItem;
						} while (tli != null);
					}
				}
				// The tab selection and the display update run for every dialog result, including
				// Cancel.
				MainTab = taa.SelectedMainTab;
				SubTab = taa.SelectedSubTab;
				taa.TechPos.PositionsString = posstring;
				tlvArbeitsgänge.PositionUpdate(taa.TechPos, ((TechnologieTreeListViewItem)Tlvi));
			}

			// alle Referenzen auf den korrekten TechPos-Pointer ändern
			TreeListViewItemCollection items = (((Tlvi.Parent != null) ? Tlvi.Parent.Items : tlvArbeitsgänge.Items));
			// Only the edited item's siblings are rebound, looked up in the collection of the
			// edited item's own technology. A PosID missing from that collection raises an
			// ApplicationException.
			foreach (TreeListViewItem tli in items)
			{
				if (tli.Tag is TechnologiePosition)
				{
					TechnologiePosition techpos = Tech.Positioncollection.PositionByID(((TechnologiePosition)tli.Tag).PosID);
					if (techpos == null)
					{
						throw new ApplicationException(Sprachtools.Translate("Es ist ein schwerer Fehler aufgetreten! Die Technologieposition konnte nicht gefunden werden!"));
					}
					else
					{
						tli.Tag = techpos;
					}

				}
			}
			return win;
		}
		protected override bool Speicherabfrage()
		{
			// Always reports true, whether or not a save happened or succeeded.
			if (aktTechnologie.Editiermodus)
				Speichern();
			return true;
		}
		protected override bool Speichern()
		{
			speichermeldung = false;
			// speichert blocks a nested call while a save is already running. Every exit path
			// below resets it.
			if (aktTechnologie != null && !speichert)
			{
				try
				{
					// By operator precedence this reads (valid && save button enabled) || forced,
					// so a forced save skips validation and the button state.
					if (ValidateAllControls(tcHeader) && tsSpeichern.Enabled || speichernErzwingen)
					{
						speichernErzwingen = false;

						// The status change is logged before any of the checks below, so it is
						// logged even if the save is then rejected.
						if ((cobStatus.SelectedItem as TechnologieStatus) != aktTechnologie.Status)
						{
							Logging.History.SaveLogInfo(Sprachtools.Translate("Technologiestatus von \"{0}\" in \"{1}\" geändert", aktTechnologie.Status.Bezeichnung, cobStatus.SelectedItem.ToString()),
								aktTechnologie, Logging.HistoryTables.Technologie);
						}

						speichert = true;
						DatenAusDialog();
						if (printLoaded)
						{
							aktTechnologie.Druckoptionen = techPrintCheckBox1.GetFlagTechnologie();
						}
						// An empty number aborts the save. The message is suppressed while the
						// number box has focus or the form is closing, and the box is unprotected
						// so a number can be entered.
						if (tbNummer.Text == "")
						{
							if (!tbNummer.Focused && !isClosing)
							{
								MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie eine Nummer ein."), Sprachtools.Translate("Technologie bearbeiten"), MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
							tbNummer.Protected = false;
							UpdateButtons();
							speichert = false;
							speichermeldung = true;
							return false;
						}
						if (ucWerkbereiche.Organisationseinheit == null)
						{
							MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie einen Werksbereich an."), Sprachtools.Translate("Technologie bearbeiten"), MessageBoxButtons.OK, MessageBoxIcon.Information);
							UpdateButtons();
							speichert = false;
							speichermeldung = true;
							return false;
						}
						if (aktTechnologie.IsNew)
						{
							// For new technologies, the number must not already exist as an
							// article number in varianten. Backslashes are doubled and single
							// quotes are backslash-escaped before building the query.
							using (DataReaderEx dr = dbConn.getResultReaderEx("SELECT VariantenID FROM varianten WHERE aArtikelNummer='" + tbNummer.Text.Replace("\\", "\\\\").Replace("'", "\\'") + "'"))
							{
								if (dr.Read())
								{
									if (!tbNummer.Focused && !isClosing)
									{
										MessageBox.Show(this, Sprachtools.Translate("Es existiert bereits ein Artikel mit der Nummer '{0}'\r\nBitte wählen Sie einen andere Technologienummer."
											, tbNummer.Text)
											, Sprachtools.Translate("Technologie bearbeiten"), MessageBoxButtons.OK, MessageBoxIcon.Information);
									}
									UpdateButtons();
									speichert = false;
									speichermeldung = true;
									return false;
								}
							}
						}
						tabSprachenLangtext.Speichern();
						tabSprachenKurztext.Speichern();

						// When the lot size's unit category differs from the stored one, it is
						// either forced back and the combo locked, or the new category is adopted,
						// depending on PPSEinheitenkategorieÄnderbar.
						if (aktTechnologie.Losgröße.AktEinheit.Kategorie.ID != ppsEinheitKategorie.ID)
						{
							if (!PPSEinheitenkategorieÄnderbar)
							{
								cobEinheitKat.SelectedItem = ppsEinheitKategorie;
								aktTechnologie.Losgröße = ucLosgröße.WertEinheit;
								cobEinheitKat.Protected = true;
							}
							else
							{
								ppsEinheitKategorie = (WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie)cobEinheitKat.SelectedItem;
							}
						}

						if (ucWerkbereiche.Organisationseinheit != null)
						{
							aktTechnologie.Werkbereich = (Werkbereich)ucWerkbereiche.Organisationseinheit;
							aktTechnologie.WerkbereichID = ucWerkbereiche.Organisationseinheit.ID;
						}
						else
						{
							aktTechnologie.Werkbereich = null;
							aktTechnologie.WerkbereichID = 0;
						}
						aktTechnologie.Save();
						// After a successful save the number box is protected, so the number
						// cannot be edited further.
						tbNummer.Protected = true;
						isSaved = true;

						UpdateButtons();
						speichert = false;
						return true;
					}
					else
					{
						UpdateButtons();
						speichert = false;
						return false;
					}
				}

				catch (Exception ex)
				{
					// On any exception the number becomes editable again, and speichermeldung
					// marks that the save did not complete.
					tbNummer.Protected = false;
					speichert = false;
					speichermeldung = true;
					FenvitoEvents.Notification(ex);
					return false;
				}
			}
			else
			{
				// Reached when there is no technology or a save is already in progress.
				speichert = false;
				return false;
			}
		}
		private void TechnologieInNeuemEditFormÖffnen(Technologie Tech)
		{
			try
			{
				if (Tech != null)
				{
					// Edit mode is requested before opening the nested form and released in
					// finally, so it is given up even when the form throws.
					Tech.QueryEditmode();
					using (TechnologieEditForm teef = new TechnologieEditForm(Tech))
					{
						teef.ShowDialog(this);
					}
				}
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex.Message);
			}
			finally
			{
				if (Tech != null)
				{
					Tech.LeaveEditmode();
				}
			}
		}
		private void TechnologiePositionEdit(string KompBez, string KompNr, FAPositionsTyp PosTyp)
		{
			// Only top-level items are checked. Matching is by the Arbeitsgang number, and columns
			// 2 and 4 receive the number and the description.
			foreach (TreeListViewItem tlvi in tlvArbeitsgänge.Items)
			{
				if ((tlvi.Tag is TechnologiePosition) && KompNr == ((TechnologiePosition)tlvi.Tag).Arbeitsgang.Nummer)
				{
					tlvi.SubItems[2].Text = KompNr;
					tlvi.SubItems[4].Text = KompBez;
				}
			}
		}
		internal void TechnologieSpeichern()
		{
			Speichern();
		}
		private void Transferieren()
		{
			using (PPS.Planung.Technologien.Controls.TransferDlg transferDialog = new PPS.Planung.Technologien.Controls.TransferDlg())
			{
				if (transferDialog.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}

				TreeListViewItem tlviNeu;
				// With no selection or several selected items, tlviNeu is null and that null is
				// passed on to NeuePositionAnfügen.
				if (tlvArbeitsgänge.SelectedItems.Count == 1)
				{
					tlviNeu = tlvArbeitsgänge.SelectedItems[0];
				}
				else
				{
					tlviNeu = null;
				}

				// Transfers into subpositions are refused with a notification.
				if (tlviNeu != null && tlviNeu.Level > 0)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Der Transfer in Unterpositionen wird noch nicht unterstützt."));
					return;
				}

				foreach (PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition techpos in transferDialog.GewähltePositionen)
				{
					NeuePositionAnfügen(techpos, tlviNeu);
				}
				// After all positions are appended, conditions are taken over and shown. The tree
				// is then collapsed and renumbered so the new positions get consistent numbers.
				aktTechnologie.ÜbernehmeBedingungen();
				AktualisiereBedingungen();
				tlvArbeitsgänge.CollapseAll();
				tlvArbeitsgänge.NeuNummerieren();
			}
		}
		private void TreeViewLoad(bool EmptyListView)
		{
			// Expanded items are remembered before the tree is cleared and rebuilt, then
			// re-expanded, so the user's view survives a reload.
			tlvArbeitsgänge.AufgeklappteItemsMerken();
			if (EmptyListView)
				tlvArbeitsgänge.Empty();
			tlvArbeitsgänge.Items.Clear();
			foreach (TechnologiePosition tp in aktTechnologie.Positioncollection)
			{
				tlvArbeitsgänge.PositionAnfügen(tp, aktTechnologie);
			}
			tlvArbeitsgänge.GemerkteItemsWiederAufklappen();
		}
		protected override void UpdateButtons()
		{
			tsKopieren.Enabled = false;
			tsNeu.Enabled = true;

			if (tlvArbeitsgänge.SelectedIndices.Count > 0)
			{
				// Edit needs exactly one selected item. Delete depends only on whether the first
				// selected item is a position.
				tsBearbeiten.Enabled = tlvArbeitsgänge.SelectedIndices.Count == 1;
				tsLöschen.Enabled = tlvArbeitsgänge.SelectedItems[0].Tag is TechnologiePosition;
			}
			else
			{
				tsBearbeiten.Enabled = false;
				tsLöschen.Enabled = false;
			}

			// Save and discard are available only while the technology has unsaved modifications.
			if (aktTechnologie.Modified)
			{
				tsSpeichern.Enabled = true;
				tsVerwerfen.Enabled = true;
			}
			else
			{
				tsSpeichern.Enabled = false;
				tsVerwerfen.Enabled = false;
			}
			tsDrucken.Enabled = true;
			tsHilfe.Enabled = true;
			tsBeenden.Enabled = true;
			// Shows the later of the two dates. For example, created 1 March and changed 5 March
			// shows 5 March, and if the change date is not later the creation date is shown.
			if (aktTechnologie.GeändertAm.CompareTo(aktTechnologie.AngelegtAm) > 0)
			{
				dateGeändertAm.FenvitoValue = aktTechnologie.GeändertAm;
			}
			else
			{
				dateGeändertAm.FenvitoValue = aktTechnologie.AngelegtAm;
			}
		}
		protected override void Verwerfen()
		{
			if (aktTechnologie != null && aktTechnologie.Editiermodus)
			{
				try
				{
					// If the technology counts as deleted after Reject, the form closes. Otherwise
					// the load flags are cleared so MaskenLaden reloads the master data and
					// responsibility area.
					aktTechnologie.Reject();
					if (aktTechnologie.IsDeleted)
					{
						Close();
					}
					else
					{
						stammloaded = false;
						verantwortBereichLoad = false;
						MaskenLaden();
						UpdateButtons();
					}
				}
				catch (Exception ex)
				{
					FenvitoEvents.Notification(ex);
				}
			}
		}
		private void buHistoryInfo_Click(object sender, System.EventArgs e)
		{
			// Shows the history of the default variant of the technology's base article.
			using (HistoryAnzeigeDialog log = new HistoryAnzeigeDialog(aktTechnologie.BasisArtikel.DefaultVariante.History))
			{
				log.ShowDialog(this);
			}
		}
		private void cobEinheitKat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cobEinheitKat.SelectedItem != null)
			{
				ucLosgröße.EinheitKategorie = (WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie)cobEinheitKat.SelectedItem;
			}
			// A category change is also treated as a content change, so edit mode is requested.
			control_ContentChanged(sender, e);
		}
		private void cobStatus_LostFocus(object sender, System.EventArgs e)
		{
			if (aktTechnologie.Editiermodus)
			{
				// A cleared speichernEnabled suppresses exactly one save. That leave only re-arms
				// the flag, and the next leave saves. control_Leave follows the same rule.
				if (speichernEnabled)
				{
					Speichern();
				}
				else
				{
					speichernEnabled = true;
				}
			}
		}
		private void control_ContentChanged(object sender, System.EventArgs e)
		{
			// The first change to any bound control requests edit mode. Saving later depends on
			// that mode.
			if (aktTechnologie != null && !aktTechnologie.Editiermodus)
			{
				aktTechnologie.QueryEditmode();
			}
		}
		private void control_Leave(object sender, System.EventArgs e)
		{
			if (aktTechnologie != null && aktTechnologie.Editiermodus)
			{
				if (speichernEnabled)
				{
					Speichern();
				}
				else
				{
					speichernEnabled = true;
				}
			}
		}
		private void miBGSynch_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show(this, Sprachtools.Translate("Soll diese Baugruppe mit der Stammtechnologie abgeglichen werden?\r\nÄnderungen an dieser Baugruppe gehen dabei verloren."), Sprachtools.Translate("Synchronisation"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}
			// An empty ID array is passed, and any assembly currently being edited elsewhere
			// aborts the synchronisation.
			string[] baugruppenInEditMode = aktTechnologie.BaugruppenInEditMode(false, new int[0]);
			if (baugruppenInEditMode.Length > 0)
			{
				string msg = Sprachtools.Translate("Baugruppen werden zur Zeit bearbeitet. Synchronisation abgebrochen.\r\n\r\n");
				foreach (string s in baugruppenInEditMode)
				{
					if (s != null && s != "")
					{
						msg = msg + s + "\r\n";
					}
				}
				using (EventLogWindow log = new EventLogWindow(msg))
				{
					log.ShowDialog(this);
					return;
				}
			}
			// Removal, copy, saves and the log entry run in one transaction, so a failure rolls
			// all of them back together.
			dbConn.BeginTransaction();
			try
			{
				// Removed from the end so that removing an item does not shift the indices still
				// to be visited.
				for (int i = aktTechnologie.Positioncollection.Count - 1; i >= 0; i--)
				{
					aktTechnologie.Positioncollection.Remove(aktTechnologie.Positioncollection[i]);
				}
				aktTechnologie.GetStammtechnologie().TechnologieKopierenNach(aktTechnologie);
				// Marked modified so that Save writes the copied positions.
				aktTechnologie.SetModified();
				aktTechnologie.Save();
				aktTechnologie.KurzBeschreibung.Save();
				aktTechnologie.LangBeschreibung.Save();

				Logging.History.SaveLogInfo("Synchronisation mit Stammtechnologie", aktTechnologie, Logging.HistoryTables.Technologie);
				dbConn.Commit();
				TreeViewLoad(false);
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				FenvitoEvents.Notification(ex);
				// The positions removed in memory are loaded again from the rolled-back data.
				aktTechnologie.Positioncollection = null;
				TreeViewLoad(false);
			}

			// On both success and failure, the tab and print load flags are reset and the text
			// tabs rebound to the technology's descriptions before MaskenLaden reloads the form.
			stammloaded = false;
			kostenloaded = false;
			dokumenteloaded = false;
			printLoaded = false;
			tabSprachenLangtext.MehrsprachenText = aktTechnologie.LangBeschreibung;
			tabSprachenKurztext.MehrsprachenText = aktTechnologie.KurzBeschreibung;

			MaskenLaden();
		}
	}
}
