/*
 * Manages the planning assignments (LEFzuordnung) shown in the search list and in lvZuordnungen:
 * editing them in a dialog, creating them from a quotation position or a production order, and
 * deleting one, several, or all of an order. It also answers lookups for production orders by ID.
 * Each editing and planning method returns at once unless editiermodus is set, and Editiermodus is
 * what sets it. Before a dialog edits an assignment, the assignment is reloaded from the database
 * by its ID. New assignments are saved one by one and added to lvZuordnungen in a single batch.
 * While a child window is shown, RefreshPanel is attached to its Move event (and for some windows
 * its Resize event) and detached afterwards.
 */
using PPS.Ressourcen.Maschinen;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	using Globalization = WindowsControlLibrary.Globalization;
	using SpecialControls = WindowsControlLibrary.SpecialControls;
	using Misc = WindowsControlLibrary.Misc;
	using Belege = WindowsControlLibrary.Belege;

	public partial class LeitstandEinzelfertigungFormular : WindowsControlLibrary.Base.ZephirBaseForm2, IFertigungsauftragGetter
	{
		//===========================================================
		#region Infrastruktur
		protected override void Editiermodus(bool editable)
		{
			// Every editing, deleting and planning method below reads this flag first and does
			// nothing while it is false.
			editiermodus = editable;
		}
		//===========================================================
        public bool EditMode { get { return editiermodus; } }
		//===========================================================
        public string LastToolTip { 
			// Löschen and AuftragLöschen also clear this text box directly when it has the focus
			// instead of the list.
			get { return this.tbLetzterToolTip.Text; }
			set { this.tbLetzterToolTip.Text = value; }
		}
		//===========================================================
		protected override void Drucken()
		{
		}
		//===========================================================
		protected override void Schnelldrucken()
		{
		}
		//===========================================================
		protected override bool Speichern()
		{
			// Nothing is written here; the planning methods save each new assignment themselves
			// through zuord.Save().
			return true;
        }
        //===========================================================
		protected override void BearbeitenVerlassen(bool setprotected)
		{
		}
		//===========================================================
		protected override void Neu()
		{
		}
		//===========================================================
		public override void Archivieren()
		{
		}
		//===========================================================
		protected override void Verwerfen()
		{
		}
		//===========================================================
		protected override bool Speicherabfrage()
		{
			return true;
		}
		//===========================================================
		protected override void Dispose( bool disposing )
		{		
			// Components held by the designer are disposed only on an explicit dispose (disposing
			// true); the base class is called in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		//===========================================================
		#endregion Infrastruktur
		//===========================================================
		#region Eigene Methoden des Formulars
        //===========================================================
        protected override void Bearbeiten()
        {
			if (!editiermodus)
				return;
            // The two tabs use different lists. The search tab edits the first of any selection in
            // lvLefZuordnungen, while the assignments tab needs exactly one selected item in
            // lvZuordnungen.
            if (tabControl.SelectedTab == tabSuche)
            {
				//--------------------------------------------------
				if (lvLefZuordnungen.SelectedItems.Count > 0
					&& lvLefZuordnungen.SelectedItems[0].Tag != null)
				{
					//------------------------------------------------
					ListViewItem lvi = lvLefZuordnungen.SelectedItems[0];
					// The cached object in the Tag is used only for its ID; the copy that is
					// edited comes from the database.
					LEFzuordnung zuord = (LEFzuordnung)lvi.Tag;

					try
					{
						// Reloading by ID means the dialog works on the current database state,
						// and a record that is gone raises ZephirRecordNotFoundException instead
						// of being edited.
						zuord = new LEFzuordnung(zuord.ID, null, this, userSettings);
					}
					catch (ZephirRecordNotFoundException)
					{
						// Ein anderer Benutzer hat den Datensatz gelöscht
						// oder als redundant deklariert.
						this.AktuelleZuordnung = null;
						// The input and selection handlers are called directly with null
						// arguments, so the search tab reacts as if those inputs had changed after
						// the record disappeared.
						tbFaEingabe_Leave(null, null);
						ucAngebote_AuswahlGeändert(null, null);
						ucAufträge_AuswahlGeändert(null, null);
						return;
					}

					//--------------------------------------------------
					DialogResult res = DialogResult.Cancel;
					// RefreshPanel is attached to Move so the drawing panel repaints while the
					// modal dialog is dragged over it.
					using (LeitstandEFzuordnungBearbeitenDialog dlg = new LeitstandEFzuordnungBearbeitenDialog(zuord, true))
					{
						dlg.Move += new EventHandler(RefreshPanel);
						res = dlg.ShowDialog(this);
						// Removing a new delegate works because delegates compare equal when they
						// have the same target and method.
						dlg.Move -= new EventHandler(RefreshPanel);
					}
					// The list item is refreshed from the reloaded object whatever the dialog
					// result is, so even after Cancel it shows the current database values.
					lvi.SubItems[chLEFpos.Index].Text = zuord.PositionAGinFA;  // Position AG im Bezug auf den Fertigungsauftrag
					lvi.SubItems[chLEFagTyp.Index].Text = zuord.BearbTypToString; // BearbeitungsTyp

					// The column is cleared first so it stays empty when neither ID is set or when
					// the name lookup throws.
					lvi.SubItems[chLEFzuordnung.Index].Text = ""; // Name der Maschine oder der Ablage
					// When both IDs are above zero the machine name wins over the tray (Ablage)
					// name; lookup exceptions are swallowed.
					if (zuord.LefMaschineID > 0)
					{
						try
						{
							lvi.SubItems[chLEFzuordnung.Index].Text = (new LEFmaschine(zuord.LefMaschineID)).MaschBez;
						}
						catch
						{ }
					}
					else if (zuord.LefAblageID > 0)
					{
						try
						{
							lvi.SubItems[chLEFzuordnung.Index].Text = (new LEFablage(zuord.LefAblageID)).Bezeichnung;
						}
						catch
						{ }
					}

					// DateTime.MinValue marks an unset time; in that case the column keeps its
					// previous text. Times are stored in UTC and shown in local time.
					if (zuord.StartZeitUTC > DateTime.MinValue)
						lvi.SubItems[chLEFstart.Index].Text = zuord.StartZeitUTC.ToLocalTime().ToString();

					if (zuord.EndeZeitUTC > DateTime.MinValue)
						lvi.SubItems[chLEFende.Index].Text = zuord.EndeZeitUTC.ToLocalTime().ToString();

					// The minutes are multiplied by 60 to get seconds for Time2String. For
					// example, 90 minutes become 5400 seconds, formatted up to the configured
					// MaxZeitEinheit. Negative values leave the column unchanged.
					if (zuord.BruttoMinutenBestimmbar && zuord.BruttoMinuten >= 0)
					{
						lvi.SubItems[chLEFbrutto.Index].Text = SpecialControls.Einheiten.WertEinheit.Time2String((decimal)zuord.BruttoMinuten * 60, PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
					}
					if (zuord.NettoMinuten >= 0)
					{
						lvi.SubItems[chLEFnetto.Index].Text = SpecialControls.Einheiten.WertEinheit.Time2String((decimal)zuord.NettoMinuten * 60, PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
					}
					if (zuord.AnzahlMitarbeiter >= 0)
					{
						lvi.SubItems[chLEFak.Index].Text = zuord.AnzahlMitarbeiter.ToString();
					}
					lvi.Selected = true;
					// The whole planning is reloaded only when the user did not cancel; after
					// Cancel only this list item was updated.
					if (res != DialogResult.Cancel)
					{
						Neuladen();
					}
				}
				//--------------------------------------------------
            }
            else if (tabControl.SelectedTab == tabZuordnungen)
            {
				//--------------------------------------------------
				if (lvZuordnungen.SelectedItems.Count == 1
					&& lvZuordnungen.SelectedItems[0].Tag != null)
				{
					//------------------------------------------------
					ListViewItem lvi = lvZuordnungen.SelectedItems[0];
					LEFzuordnung zuord = (LEFzuordnung)lvi.Tag;

					try
					{
						// Same reload by ID as on the search tab, so that a deleted or redundant
						// record is detected before editing.
						zuord = new LEFzuordnung(zuord.ID, null, this, userSettings);
					}
					catch (ZephirRecordNotFoundException)
					{
						// Ein anderer Benutzer hat den Datensatz gelöscht
						// oder als redundant deklariert.
						AktuelleZuordnung = null;
						// After a vanished record the whole list is rebuilt from the database
						// instead of patching the single item.
						LadeLEFmaschZuordnungenListView();
						return;
					}
					//------------------------------------------
					using (LeitstandEFzuordnungBearbeitenDialog dlg = new LeitstandEFzuordnungBearbeitenDialog(zuord, true))
					{
						dlg.Move += new EventHandler(RefreshPanel);
						// Unlike the search tab, the item here is refilled only when the dialog
						// was not cancelled. AddLEFzuordnung2lvi rewrites all of its columns.
						if (dlg.ShowDialog(this) != DialogResult.Cancel)
						{
							AddLEFzuordnung2lvi(zuord, lvi);
							lvi.Selected = true;
							Neuladen();
						}
						dlg.Move -= new EventHandler(RefreshPanel);
					}
					//------------------------------------------------
				}
				//--------------------------------------------------
            }
			//--------------------------------------------------
			UpdateButtons();
			//--------------------------------------------------
        }
        //===========================================================
        private void AngebotEinplanen()
        {
            if (!editiermodus)
                return;
			//--------------------------------------------------
			using (WaWi.Belege.Verkauf.VerkaufsBelegeFormular formular = new WaWi.Belege.Verkauf.VerkaufsBelegeFormular(true, "", WindowsControlLibrary.Belege.BelegTyp.Angebot, false))
			{
				// The document form is shown as a modal dialog rather than as an MDI child.
				formular.BelegEditFormMDI = false;
				formular.Move += new EventHandler(RefreshPanel);
				if (formular.ShowDialog(this) == DialogResult.OK)
				{
					//------------------------------------------------
					WaWi.Belege.Interfaces.IBeleg angebot = formular.Beleg;
					if (angebot == null)
						return;
					// The chosen document may be of another type; only quotations are accepted.
					if (angebot.BelegTyp != WindowsControlLibrary.Belege.BelegTyp.Angebot)
					{
						MessageBox.Show(this, Globalization.Sprachtools.Translate("Falscher Belegtyp.\r\nEs können nur Angebote ausgewählt werden."), Globalization.Sprachtools.Translate("Angebot einplanen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}

					//------------------------------------------------
					// Positionen selektieren
					List<WaWi.Belege.Base.BasisArtikelPosition> positionen = new List<WaWi.Belege.Base.BasisArtikelPosition>();
					foreach (WaWi.Belege.Interfaces.IPosition pos in angebot.Positionen)
					{
						// Only article positions with ArtikelID greater than 1 qualify, so
						// positions with ID 0 or 1 are skipped.
						if ((pos is WaWi.Belege.Base.BasisArtikelPosition) && ((WaWi.Belege.Base.BasisArtikelPosition)pos).ArtikelID > 1)
						{
							positionen.Add((WaWi.Belege.Base.BasisArtikelPosition)pos);
						}
					}
					if (positionen.Count == 0)
					{
						MessageBox.Show(this, Globalization.Sprachtools.Translate("Der Beleg enthät keine Positionen, die in den 'Leitstand manuell' übernommen werden können."), Globalization.Sprachtools.Translate("Angebot einplanen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					else if (positionen.Count > 1)
					{
						//------------------------------------------------
						// mehr als eine Position
						using (LeitstandEFAngebotPositionDialog dlg = new LeitstandEFAngebotPositionDialog(Belege.BelegeToolkit.BelegTypKurzzeichen(WindowsControlLibrary.Belege.BelegTyp.Angebot) + angebot.BelegNummer.ToString(), positionen))
						{
							// The dialog title is the short code for the quotation type followed
							// by the document number. If the user cancels or picks nothing, the
							// list stays unchanged, and the first qualifying position is used
							// below.
							dlg.Move += new EventHandler(RefreshPanel);
							if (dlg.ShowDialog(this) == DialogResult.OK && dlg.BelegPosition != null)
							{
								positionen.Clear();
								positionen.Add(dlg.BelegPosition);
							}
							dlg.Move -= new EventHandler(RefreshPanel);

						}
					}

					//------------------------------------------------
					using (LeitstandEFAngebotDialog dlg = new LeitstandEFAngebotDialog())
					{
						dlg.Move += new EventHandler(RefreshPanel);
						// Prepare must run before ShowDialog so the dialog is filled from the
						// chosen position.
						dlg.Prepare(positionen[0], userSettings);
						if (dlg.ShowDialog(this) == DialogResult.OK)
						{
							//--------------------------------------
							// Planung ergänzen
							if (!geladen)
							{
								// The planning is loaded first, so the list and the panel hold the
								// current data before the new entries are appended.
								Neuladen();
							}
							//--------------------------------------
							String ereignisberichte = "";
							// The assignments are built from the dialog's work-step choices,
							// quantity and split flag for the one selected position; any event
							// text comes back through the out parameter.
							List<LEFzuordnung> rueckgabe = LEFzuordnung.ErzeugeAusAngebot(dlg.AGzuordnungen, positionen[0], dlg.Menge, dlg.Aufteilen, out ereignisberichte, this, userSettings);

							// Ereignisberichte zeigen
							if (ereignisberichte != "")
							{
								using (Misc.EventLogWindow eventInfo = new Misc.EventLogWindow(ereignisberichte, Globalization.Sprachtools.Translate("{0} einplanen", Belege.BelegeToolkit.BelegTypKurzzeichen(angebot.BelegTyp) + angebot.BelegNummer.ToString()))) { eventInfo.ShowDialog(this); }
							}
							//--------------------------------------
							// Markierung aller ListViewItems löschen
							List<ListViewItem> lviNeu = new List<ListViewItem>();
							// Existing items lose their bold marking, so only the entries added by
							// this run stand out afterwards.
							foreach (ListViewItem lvi in lvZuordnungen.Items)
								lvi.Font = new Font(lvi.Font, FontStyle.Regular);
							//--------------------------------------
							// LEF-Zuordnung zur ListView hinzufügen
							foreach (LEFzuordnung zuord in rueckgabe)
							{
								// The item is created with one empty string per column, so a
								// SubItem exists for every column index that AddLEFzuordnung2lvi
								// fills.
								ListViewItem lvi = new ListViewItem(new string[lvZuordnungen.Columns.Count]);
								try
								{
									// If saving fails, the error is shown and only this assignment
									// is skipped; the rest are still saved and listed.
									zuord.SetZeichenObjekt(null);
									zuord.Save();
								}
								catch (Exception ex)
								{
									MessageBox.Show(this, ex.Message, Globalization.Sprachtools.Translate("Angebot einplanen"), MessageBoxButtons.OK, MessageBoxIcon.Error);
									continue;
								}
								try
								{
									AddLEFzuordnung2lvi(zuord, lvi);
									lviNeu.Add(lvi);
									// Items.Count here still counts only the old items, because
									// the new ones are added after the loop. On a list that was
									// empty, new entries stay regular.
									if (lvZuordnungen.Items.Count > 0)
										lvi.Font = boldFont;
								}
								catch { /* hoffentlich nur wegen leeren Ergebnissen */ }
							}
							// All new items are added in one call after the loop, rather than one
							// at a time.
							lvZuordnungen.Items.AddRange(lviNeu.ToArray());
							tabControl.SelectedTab = tabZuordnungen;
							lvZuordnungen.Focus();
							//--------------------------------------
						}
						dlg.Move -= new EventHandler(RefreshPanel);
					}
				}
				formular.Move -= new EventHandler(RefreshPanel);
			}
			//==================================================
			UpdateButtons();
        }
        //===========================================================
        protected override void Löschen()
        {
            if (!editiermodus)
                return;
            // Deletion depends on the focus: with the list focused, assignments are deleted; with
            // the tooltip box focused, only its text is cleared.
            if (lvZuordnungen.Focused)
            {
                if (lvZuordnungen.SelectedItems.Count == 1)
                {
                    int index = lvZuordnungen.SelectedIndices[0];
                    // The index is kept so a neighbouring item can be selected after the removal.
                    LEFzuordnung zuord = (lvZuordnungen.SelectedItems[0].Tag as LEFzuordnung);

					// Redundant entries are deleted without asking, because the confirmation is
					// short-circuited.
					if (zuord.IsRedundant 
						|| MessageBox.Show(this, Globalization.Sprachtools.Translate("Möchten Sie den ausgewählten Eintrag wirklich entfernen?"), Globalization.Sprachtools.Translate("Zuordnung löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						zuord.Delete();
						lvZuordnungen.Items.RemoveAt(index);
						// When the last item was removed, the index equals the new count, so it
						// steps back one. For example, deleting index 4 of 5 selects index 3.
						// Deleting the only item gives -1, and nothing is selected.
						if (lvZuordnungen.Items.Count == index)
							index--;
						if (index >= 0)
							lvZuordnungen.Items[index].Selected = true;
					}
					// The panel repaints even when the user declined the deletion.
					panelZeichenbereich.Refresh();
                }
                else if (lvZuordnungen.SelectedItems.Count > 1)
                {
                    // The SortedList orders the selection by list index. Deleting from the highest
                    // index down keeps the lower indices valid; removing index 2 first would shift
                    // index 5 to 4.
                    SortedList<int, LEFzuordnung> zuordnungenZumLoeschen = new SortedList<int, LEFzuordnung>();
					// The confirmation is skipped only if every selected entry is redundant.
					bool redundant = true;
                    foreach (ListViewItem lvi in lvZuordnungen.SelectedItems)
					{
                        zuordnungenZumLoeschen.Add(lvi.Index, lvi.Tag as LEFzuordnung);
						if (!((LEFzuordnung)lvi.Tag).IsRedundant)
							redundant = false;
					}
                    if (redundant || MessageBox.Show(this, Globalization.Sprachtools.Translate("Möchten Sie die ausgewählten Eintrage wirklich entfernen?"), Globalization.Sprachtools.Translate("Mehrere Zuordnungen löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        for (int i = zuordnungenZumLoeschen.Count - 1; i >= 0; i--)
						{
                            zuordnungenZumLoeschen.Values[i].Delete();
							lvZuordnungen.Items.RemoveAt(zuordnungenZumLoeschen.Keys[i]);
						}
                    }
					panelZeichenbereich.Refresh();
                }
            }
            else if (tbLetzterToolTip.Focused)
            {
				tbLetzterToolTip.Text = "";
            }
        }
        //===========================================================
        protected void AuftragLöschen()
        {
            //==================================================
            if (!editiermodus)
                return;
            //==================================================
            if (lvZuordnungen.Focused)
            {
				//--------------------------------------------------
                if (lvZuordnungen.SelectedItems.Count > 0)
                {
                    // Alle Einträge der FA der ausgewählten Zuordnung löschen
                    int index = lvZuordnungen.SelectedIndices[0];
                    // Only the first selected entry decides which order is deleted, even when
                    // several are selected.
                    LEFzuordnung zuord = (lvZuordnungen.SelectedItems[0].Tag as LEFzuordnung);
					string aBez = "";
                    // The label in the message is the full order number when an order ID is set,
                    // otherwise the first document assignment's name and position, otherwise
                    // empty.
                    if (zuord.FertigungsauftragID != 0)
					{
						aBez = zuord.FertigungsauftragVolleNummer + " ";
					}
					else if( zuord.BelegZuordnungen.Count>0)
					{
						aBez = zuord.BelegZuordnungen[0].BelegName + " "+ Globalization.Sprachtools.Translate("Pos.") +" "+ zuord.BelegZuordnungen[0].BelegPositionsNummer + " ";
                    }
                    string typtext= (zuord.FertigungsauftragTyp== FertigungsauftragTyp.Angebot)
                            ? Globalization.Sprachtools.Translate("Angebot")
                            : Globalization.Sprachtools.Translate("Auftrag");

                    if (	MessageBox.Show(this, Globalization.Sprachtools.Translate("Alle Zuordnungen zu {0} {1} werden gelöscht.\r\n", typtext, aBez),
                                            Globalization.Sprachtools.Translate("Mehrere Zuordnungen löschen"),
                                            MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        // The list and the planning are reloaded completely after the bulk delete,
                        // instead of removing items one by one.
                        zuord.AuftragKomplettLöschen();
						LadeLEFmaschZuordnungenListView();
                        Neuladen();
                    }
				}
				//--------------------------------------------------
            }
            else if (tbLetzterToolTip.Focused)
            {
                tbLetzterToolTip.Text = "";
            }
			//==================================================
        }
        //===========================================================
        private void AuftragEinplanen()
        {
            if (!editiermodus)
                return;
            //====================================================
            int[] statusauswahl = new int[5];
            // The order selection form only offers orders in these five statuses.
            statusauswahl[0] = FertigungsauftragStatus.Terminiert.ID;
            statusauswahl[1] = FertigungsauftragStatus.Ausgesteuert.ID;
            statusauswahl[2] = FertigungsauftragStatus.Eingesteuert.ID;
            statusauswahl[3] = FertigungsauftragStatus.Erstellt.ID;
            statusauswahl[4] = FertigungsauftragStatus.Disponiert.ID;

			try
			{
				// The progress bar covers the slow construction of the selection form and is
				// closed before ShowDialog. The finally block closes it again if the constructor
				// throws.
				SpecialControls.ProgressDialoge.ProgressDialogAsync.StartProgressbar(this, Globalization.Sprachtools.Translate("Öffne Fertigungsaufträge..."));
				using (Fertigungsaufträge.FertigungsauftragFormular auftragsauswahl = new Fertigungsaufträge.FertigungsauftragFormular(statusauswahl))
				{
					auftragsauswahl.Resize += new EventHandler(RefreshPanel);
					auftragsauswahl.Move += new EventHandler(RefreshPanel);
					SpecialControls.ProgressDialoge.ProgressDialogAsync.DisposeProgressbar();
					if (auftragsauswahl.ShowDialog(this) == DialogResult.OK
						&& auftragsauswahl.GewählterAuftrag != null)
					{
						//--------------------------------------
						// Planung ergänzen
						if (!geladen)
						{
							Neuladen();
						}
						//--------------------------------------
						String ereignisberichte = "";
						// ErzeugeAusFA builds the assignments for the chosen order; any event text
						// comes back through the out parameter.
						List<LEFzuordnung> rueckgabe = LEFzuordnung.ErzeugeAusFA(auftragsauswahl.GewählterAuftrag, out ereignisberichte, this, userSettings);

						// Ereignisberichte zeigen
						if (ereignisberichte != "")
						{
							using (Misc.EventLogWindow eventInfo = new Misc.EventLogWindow(ereignisberichte, Globalization.Sprachtools.Translate("{0} einplanen", auftragsauswahl.GewählterAuftrag.VolleNummer)))
							{
								eventInfo.Resize += new EventHandler(RefreshPanel);
								eventInfo.Move += new EventHandler(RefreshPanel);
								eventInfo.ShowDialog(this);
								eventInfo.Move -= new EventHandler(RefreshPanel);
								eventInfo.Resize -= new EventHandler(RefreshPanel);
							}
						}

						//------------------------------------------
						rueckgabe.Sort(new LEFzuordnungComparer());
						List<ListViewItem> lviNeu = new List<ListViewItem>();

						//------------------------------------------
						// Markierung aller ListViewItems löschen
						foreach (ListViewItem lvi in lvZuordnungen.Items)
							lvi.Font = new Font(lvi.Font, FontStyle.Regular);

						//------------------------------------------
						// ListViewItems der Liste hinzufügen
						foreach (LEFzuordnung zuord in rueckgabe)
						{
							//--------------------------------------------------
							ListViewItem lvi = new ListViewItem(new string[lvZuordnungen.Columns.Count]);
							try
							{
								zuord.SetZeichenObjekt(null);
								zuord.Save();
							}
							catch (Exception ex)
							{
								MessageBox.Show(this, ex.Message, Globalization.Sprachtools.Translate("{0} einplanen", auftragsauswahl.GewählterAuftrag.VolleNummer), MessageBoxButtons.OK, MessageBoxIcon.Error);
								continue;
							}
							try
							{
								AddLEFzuordnung2lvi(zuord, lvi);

								// Unlike the quotation path, redundant entries created here are
								// greyed out.
								if (zuord.IsRedundant)
									lvi.ForeColor = Color.DarkGray;
								lviNeu.Add(lvi);
								//--------------------------------------------------
								if (lvZuordnungen.Items.Count > 0)
									lvi.Font = boldFont;
							}
							catch { /* hoffentlich nur wegen leeren Ergebnissen */ }

						}
						lvZuordnungen.Items.AddRange(lviNeu.ToArray());
						tabControl.SelectedTab = tabZuordnungen;
						lvZuordnungen.Focus();

						//--------------------------------------------------
					}
					auftragsauswahl.Move -= new EventHandler(RefreshPanel);
					auftragsauswahl.Resize -= new EventHandler(RefreshPanel);
				}
			}
			finally
			{
				SpecialControls.ProgressDialoge.ProgressDialogAsync.DisposeProgressbar();
			}

            //====================================================
            if (geladen)
            {
                // The panel is repainted only when planning data is loaded.
                panelZeichenbereich.Refresh();
            }
			UpdateButtons();
		}
        //===========================================================
        private void LadeLEFmaschZuordnungenListView()
        {
            // The list is rebuilt from scratch from LadeEinträgeOhneBezug, which also receives
            // meldungenListe. Items are queued with AddOptimiert and shown together by
            // ShowAddedListViewItems after the loop.
            lvZuordnungen.Items.Clear();
            foreach (LEFzuordnung zuord in LEFzuordnung.LadeEinträgeOhneBezug(meldungenListe, this, userSettings))
            {
                ListViewItem lvi = new ListViewItem(new string[lvZuordnungen.Columns.Count]);
                zuord.SetZeichenObjekt(null);
                AddLEFzuordnung2lvi(zuord, lvi);
                if (zuord.IsRedundant)
                    lvi.ForeColor = Color.DarkGray;
                lvZuordnungen.Items.AddOptimiert(lvi);
            }
            lvZuordnungen.Items.ShowAddedListViewItems();
        }
		#endregion Eigene Methoden des Formulars
		//===========================================================
        //===========================================================
        #region IFertigungsauftragGetter Member
		//===========================================================
		public PPS.Fertigungsaufträge.Fertigungsauftrag GetFertigungsauftrag(int faid)
        {
            //==================================================
			if (aktAuftrag != null
				&& aktAuftrag.ID == faid)
			{
				// The order is looked up in this sequence: the current order, orders already
				// loaded on list items, the drawing panel, and finally the database.
				return aktAuftrag;
            }
            //==================================================
            foreach (ListViewItem lvi in this.lvZuordnungen.Items)
            {
                // This cast expects every item in lvZuordnungen to carry a LEFzuordnung in its
                // Tag.
                LEFzuordnung zuord = (LEFzuordnung)lvi.Tag;
                if (zuord.FertigungsauftragID == faid
                    && zuord.FertigungsauftragWennGeladen != null)
                {
                    // Only an order that is already loaded is returned here; items whose order is
                    // not loaded are passed over.
                    return zuord.FertigungsauftragWennGeladen;
                }
            }
            //==================================================
            Fertigungsaufträge.Fertigungsauftrag fa = panelZeichenbereich.GetFertigungsauftrag(faid);

			//--------------------------------------------------
            if (fa == null)
            {
                try
                {
                    // The order is loaded from the database by its ID. If that throws, the
                    // exception is swallowed and null is returned.
                    fa = new Fertigungsaufträge.Fertigungsauftrag(faid); 
                }
                catch { /* scheinbar kein Fertigungsauftrag zu diesem Angebot vorhanden */ }
            }
			//==================================================
            return fa;
        }
		#endregion IFertigungsauftragGetter Member
	}
}
