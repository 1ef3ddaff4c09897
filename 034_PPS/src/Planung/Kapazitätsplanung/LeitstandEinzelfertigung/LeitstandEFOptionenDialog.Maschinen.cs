/*
 * Handles the user actions of a multi-tab options dialog: editing the selected time model in a
 * child dialog and reselecting it by name, creating and editing monthly target hours and costs per
 * machine, and switching between one machine's month list and a summed view over all machines.
 * Month edits are saved at once and set reloadSummierteStunden, which makes
 * tbMaschine_SelectedIndexChanged rebuild the summed month list the next time that view is shown.
 * While a child dialog is open, its Move events are forwarded through dlg_Move. ProcessCmdKey maps
 * configured keys to the add, edit and delete handlers of the active tab.
 */
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Ressourcen.Maschinen;
using System;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	// ReSharper disable once InconsistentNaming
	public partial class LeitstandEFOptionenDialog : WindowsControlLibrary.Base.ZephirDialog
	{
		private void buZeitschemaAuswahl_Click(object sender, System.EventArgs e)
		{
			// Holds the model chosen in the combo box, or null when none is selected. A null model
			// is passed to the edit dialog as it is.
			PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzeitmodell zeitModellCurrent = null;
			if (this.cobZeitschemaAuswahl.SelectedItem != null)
			{
				zeitModellCurrent = (PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzeitmodell)this.cobZeitschemaAuswahl.SelectedItem;
			}
			string currentModelName = "";
			if (zeitModellCurrent != null)
			{
				currentModelName = zeitModellCurrent.Bezeichnung;
				// The model is fetched again by its name before it is edited. If no stored model
				// has that name, the user is told and the combo box is reloaded instead of the
				// dialog opening.
				if (!PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzeitmodell.GetLEFzeitmodell(zeitModellCurrent.Bezeichnung, out zeitModellCurrent))
				{
					System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Das Zeitmodell \"{0}\" wurde ncht gefunden.", new object[]
					{
						currentModelName
					}), Sprachtools.Translate("Zeitmodell bearbeiten"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					this.LadeZeitmodellSchemata();
					return;
				}
			}
			LeitstandEFZeitmodellDialog leitstandEFZeitmodellDialog;
			using (leitstandEFZeitmodellDialog = new LeitstandEFZeitmodellDialog())
			{
				leitstandEFZeitmodellDialog.Move += new System.EventHandler(this.dlg_Move);
				// The dialog works on LefZeitmodell. A non-null value after closing means a model
				// was kept, and its possibly changed name is used to reselect it below.
				leitstandEFZeitmodellDialog.LefZeitmodell = zeitModellCurrent;
				leitstandEFZeitmodellDialog.Init();
				leitstandEFZeitmodellDialog.ShowDialog(base.Parent);
				if (leitstandEFZeitmodellDialog.LefZeitmodell != null)
				{
					currentModelName = leitstandEFZeitmodellDialog.LefZeitmodell.Bezeichnung;
					this.LadelvZeitmodelle();
				}
				leitstandEFZeitmodellDialog.Move -= new System.EventHandler(this.dlg_Move);
			}
			// The combo box is rebuilt after every edit, so the selection is restored by comparing
			// names. If no item matches, the selection stays as LadeZeitmodellSchemata left it.
			this.LadeZeitmodellSchemata();
			if (currentModelName != "")
			{
				foreach (PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzeitmodell bo in this.cobZeitschemaAuswahl.Items)
				{
					if (bo.Bezeichnung == currentModelName)
					{
						this.cobZeitschemaAuswahl.SelectedItem = bo;
						return;
					}
				}
			}
		}

		private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The expand button only applies to the machines tab. On the other tabs the current
			// record field is cleared, and the tab's selection handler is called with null
			// arguments to refresh its detail controls.
			this.buErweitern.Visible = this.tabControl.SelectedTab == this.tabMaschinen;
			if (this.tabControl.SelectedTab == this.tabAblagen)
			{
				this.ablage = null;
				this.lvAblagen_SelectedIndexChanged(null, null);
				return;
			}
			if (this.tabControl.SelectedTab == this.tabFremdleister)
			{
				this.fremdleister = null;
				this.lvFl_SelectedIndexChanged(null, null);
				return;
			}
			if (this.tabControl.SelectedTab == this.tabSpeditionen)
			{
				this.spedition = null;
				this.lvSped_SelectedIndexChanged(null, null);
			}
		}

		private void lvMaschMonate_ItemHinzufügen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			// Needs a machine to be loaded. The flag set below makes the summed all-machines view
			// rebuild its month list the next time it is shown.
			if (this.lefMaschine == null)
			{
				return;
			}
			this.reloadSummierteStunden = true;
			using (LeitstandEFMonatDialog lefMD = new LeitstandEFMonatDialog())
			{
				// Works out the default month for the new entry. It starts one month before the
				// database date and moves forward to the latest month already listed. Example:
				// database date 15 March and listed months up to 1 April give 1 May. With no
				// listed month after 15 February, the default is 15 March.
				System.DateTime lastMonat = User.Current.Datenbankverbindung.GetDate();
				lastMonat = lastMonat.AddMonths(-1);
				foreach (System.Windows.Forms.ListViewItem lvi in this.lvMaschMonate.Items)
				{

					if (lvi.Tag != null && ((LEFmaschinenMonat)lvi.Tag).Monat > lastMonat)
					{
						lastMonat = ((LEFmaschinenMonat)lvi.Tag).Monat;
						decimal lastHour = ((LEFmaschinenMonat)lvi.Tag).SollKostenGesamt;
					}
				}
				lefMD.Datum = lastMonat.AddMonths(1);
				lefMD.Move += new System.EventHandler(this.dlg_Move);
				if (lefMD.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					foreach (LEFmaschine m in col)
					{
						// && binds tighter than ||, so the loaded machine is always included, even
						// when archived. With Alle checked, every machine that is not archived is
						// included as well.
						if (m.ID == this.lefMaschine.ID || lefMD.Alle && !m.Archiv)
						{
							PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschinenMonat mm = LEFmaschinenMonat.GetBelegung(lefMD.Datum, m.ID, true);
							// Only months that do not exist yet are filled and saved. Existing
							// entries for that month are left untouched.
							if (mm.IsNew)
							{
								if (this.cbMaschMonatZeiten.Checked || this.cbMaschMonatKosten.Checked)
								{
									try
									{
										Maschine mask = new Maschine(m.MaschID);
										// Scales the machine's hours per day to the chosen month.
										// Example: 250 from LaufzeitTageProJahr, a 30-day month
										// and a 365-day year give anteil = 250 * 30 / 365 ≈ 20.55,
										// which multiplies the processing and setup hours per day.
										decimal jahrestage = mask.LaufzeitTageProJahr.Convert(EinheitenTabelle.GetEinheitByID(14)).Wert;
										decimal monatstage = jahrestage * System.DateTime.DaysInMonth(mm.Monat.Year, mm.Monat.Month);
										decimal anteil = monatstage / (System.DateTime.IsLeapYear(mm.Monat.Year) ? 366 : 365);
										WertEinheit zeit = new WertEinheit(mask.BearbeitenStundenProTag);
										zeit.Wert = zeit.Wert * anteil;
										zeit.ConvertTo(EinheitenTabelle.GetEinheitByID(13));
										WertEinheit ri = new WertEinheit(mask.RüstenStundenProTag);
										ri.Wert = ri.Wert * anteil;
										ri.ConvertTo(EinheitenTabelle.GetEinheitByID(13));
										if (this.cbMaschMonatZeiten.Checked)
										{
											mm.SollZeit = zeit + ri;
											mm.SollZeit.ConvertTo(EinheitenTabelle.GetEinheitByID(13));
										}
										if (this.cbMaschMonatKosten.Checked)
										{
											// The cost is the processing time times the machine
											// rate, plus the setup time times the setup rate, each
											// multiplied by 60.
											mm.SollKostenGesamt = (zeit * mask.Kostenobjekt.KostenTPMasch * 60m + ri * mask.Kostenobjekt.KostenTS * 60m).Wert;
										}
									}
									catch
									{
									}
								}
								// One pass over the displayed rows does two things. It finds a row
								// already showing this month so it can be reused, and it copies
								// costs or times from the previous month's row when their checkbox
								// is off. The displayed list is used for every machine in the
								// loop.
								System.DateTime prev = mm.Monat.AddMonths(-1);
								System.Windows.Forms.ListViewItem fromPrevLvi = null;
								foreach (System.Windows.Forms.ListViewItem lvi in this.lvMaschMonate.Items)
								{
									if (lvi.SubItems[this.chMSmonat.Index].Text == this.Monat2String(mm.Monat))
									{
										fromPrevLvi = lvi;
									}
									if (lvi.SubItems[this.chMSmonat.Index].Text == this.Monat2String(prev))
									{
										if (!this.cbMaschMonatKosten.Checked)
										{
											mm.SollKostenGesamt = ((LEFmaschinenMonat)lvi.Tag).SollKostenGesamt;
										}
										if (!this.cbMaschMonatZeiten.Checked)
										{
											mm.SollZeit = new WertEinheit(((LEFmaschinenMonat)lvi.Tag).SollZeit);
										}
									}
								}
								mm.Save();
								// Only the entry of the loaded machine is shown. Entries for other
								// machines are saved without being added to the list.
								if (mm.LefMaschineID == this.lefMaschine.ID)
								{
									if (fromPrevLvi == null)
									{
										// Creates a new row with one empty cell per column, so
										// that LEFmaschinenMonat2Lvi can fill cells by column
										// index.
										fromPrevLvi = new System.Windows.Forms.ListViewItem(new string[this.lvMaschMonate.Columns.Count]);
										this.lvMaschMonate.Items.Add(fromPrevLvi);
									}
									this.LEFmaschinenMonat2Lvi(mm, fromPrevLvi);
									fromPrevLvi.Selected = true;
									fromPrevLvi.EnsureVisible();
									this.lvMaschMonate.SortBy();
								}
							}
						}
					}
				}
				lefMD.Move -= new System.EventHandler(this.dlg_Move);
			}
		}

		private void lvMaschMonate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Unchecking switches back to the single-machine view. CheckedChanged fires only if
			// the box was checked, and it re-enters tbMaschine_SelectedIndexChanged.
			this.cbAlleMaschinen.Checked = false;
			if (this.lvMaschMonate.SelectedItems.Count == 0)
			{
				this.ResetAuswertung(null);
				return;
			}
			this.ResetAuswertung((PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschinenMonat)this.lvMaschMonate.SelectedItems[0].Tag);
		}

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			// Toggles between a wide machine list with the detail tabs hidden and a narrow list
			// beside them. The all-machines checkbox can only be visible while the evaluation
			// detail tab is shown.
			if (this.tbMaschine.Visible)
			{
				this.tbMaschine.Visible = false;
				this.lvMaschinen.Width = 722;
				this.cbAlleMaschinenVisible = false;
				this.buErweitern.Text = Sprachtools.Translate("Verringern");
				return;
			}
			this.tbMaschine.Visible = true;
			this.lvMaschinen.Width = 300;
			this.buErweitern.Text = Sprachtools.Translate("Erweitern");
			this.cbAlleMaschinenVisible = (this.tbMaschine.SelectedTab == this.tabMaschAuswertung);
		}

		private void ucSollStunden_Leave(object sender, System.EventArgs e)
		{
			// An empty entry becomes zero and a negative entry has its sign dropped, so the value
			// compared and stored is never null or negative.
			if (this.ucSollStunden.WertEinheit == null)
			{
				this.ucSollStunden.WertEinheit = new WertEinheit(0m, EinheitenTabelle.GetEinheitByID(13));
			}
			if (this.ucSollStunden.Wert < 0m)
			{
				this.ucSollStunden.Wert = -this.ucSollStunden.Wert;
			}
			// Saves only when a single machine's month is selected and the value differs after
			// FMath.TruncateLastDigits, so leaving the field unchanged writes nothing. After
			// saving, the row is refreshed, the month is recalculated when needed, and the
			// evaluation is reloaded.
			if (this.lvMaschMonate.SelectedItems.Count > 0 && !this.cbAlleMaschinen.Checked && WindowsControlLibrary.FMath.TruncateLastDigits((((LEFmaschinenMonat)this.lvMaschMonate.SelectedItems[0].Tag).SollZeit - this.ucSollStunden.WertEinheit).Wert, 28) != 0m)
			{
				((LEFmaschinenMonat)this.lvMaschMonate.SelectedItems[0].Tag).SollZeit = new WertEinheit(this.ucSollStunden.WertEinheit);
				((LEFmaschinenMonat)this.lvMaschMonate.SelectedItems[0].Tag).Save();
				this.LEFmaschinenMonat2Lvi((LEFmaschinenMonat)this.lvMaschMonate.SelectedItems[0].Tag, this.lvMaschMonate.SelectedItems[0]);
				((LEFmaschinenMonat)this.lvMaschMonate.SelectedItems[0].Tag).BerechneFallsNotwendig();
				this.ResetAuswertung((PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschinenMonat)this.lvMaschMonate.SelectedItems[0].Tag);
				this.reloadSummierteStunden = true;
			}
			// The text box is refreshed in every case, including when nothing was saved.
			this.tbSollStunden.Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String(this.ucSollStunden.WertEinheit, false, 14);
		}

		private void tbSollKosten_Leave(object sender, System.EventArgs e)
		{
			// Works like the hours field. It saves, refreshes the row and recalculates only when
			// the entered cost differs from the stored one and the summed view is off.
			if (this.lvMaschMonate.SelectedItems.Count > 0 && !this.cbAlleMaschinen.Checked && ((LEFmaschinenMonat)this.lvMaschMonate.SelectedItems[0].Tag).SollKostenGesamt != this.tbSollKosten.Value)
			{
				((LEFmaschinenMonat)this.lvMaschMonate.SelectedItems[0].Tag).SollKostenGesamt = this.tbSollKosten.Value;
				((LEFmaschinenMonat)this.lvMaschMonate.SelectedItems[0].Tag).Save();
				this.LEFmaschinenMonat2Lvi((LEFmaschinenMonat)this.lvMaschMonate.SelectedItems[0].Tag, this.lvMaschMonate.SelectedItems[0]);
				((LEFmaschinenMonat)this.lvMaschMonate.SelectedItems[0].Tag).BerechneFallsNotwendig();
				this.ResetAuswertung((PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschinenMonat)this.lvMaschMonate.SelectedItems[0].Tag);
				this.reloadSummierteStunden = true;
			}
		}

		private void cbAlleMaschinen_CheckedChanged(object sender, System.EventArgs e)
		{
			this.tbMaschine_SelectedIndexChanged(sender, e);
		}

		/// <summary>
		/// Only the evaluation detail tab shows the all-machines option. On any other tab the
		/// handler stops after hiding it.
		/// </summary>
		private void tbMaschine_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.tbMaschine.SelectedTab == this.tabMaschAuswertung)
			{
                {
                    this.cbAlleMaschinenVisible = true;
                }
			}
			else
			{
				this.cbAlleMaschinenVisible = false;
				return;
			}
			if (this.cbAlleMaschinen.Checked)
			{
				this.cbAlleMaschinenVisible = true;
				this.lvMAmonat.Visible = true;
				this.lvMAmaschine.Visible = true;
				this.lvMaschMonate.Visible = false;
				// The summed month list is rebuilt only after a month was added or edited.
				// Otherwise the rows and their cached summed entries are kept.
				if (this.reloadSummierteStunden)
				{
					this.reloadSummierteStunden = false;
					this.lvMAmonat.Items.Clear();
					foreach (System.DateTime dt in PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschinenMonat.GetMonate())
					{
						System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[this.lvMaschMonate.Columns.Count]);
						lvi.SubItems[this.chMAmonat.Index].Text = this.Monat2String(dt);
						// The month's date is kept on the subitem. The row's own Tag stays null
						// until lvMAmonat_SelectedIndexChanged loads and caches the summed entry.
						lvi.SubItems[this.chMAmonat.Index].Tag = dt;
						this.lvMAmonat.Items.AddOptimiert(lvi);
					}
					this.lvMAmonat.Items.ShowAddedListViewItems();
					this.lvMAmonat.SortBy();
					// First tries to select the month shown in tbMonat. If that fails, it selects
					// the first day of the current calendar month. If neither month is listed,
					// nothing is selected.
					bool became = false;
					foreach (System.Windows.Forms.ListViewItem lvi in this.lvMAmonat.Items)
					{
						if (lvi.SubItems[this.chMAmonat.Index].Text == this.tbMonat.Text)
						{
							became = true;
							lvi.Selected = true;
							lvi.EnsureVisible();
							break;
						}
					}
					if (!became)
					{
						System.DateTime dt = new System.DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 1);
						foreach (System.Windows.Forms.ListViewItem lvi in this.lvMAmonat.Items)
						{
							if (dt == (System.DateTime)lvi.SubItems[this.chMAmonat.Index].Tag)
							{
								lvi.Selected = true;
								lvi.EnsureVisible();
								return;
							}
						}
						return;
					}
				}
				else
				{
					bool became = false;
					foreach (System.Windows.Forms.ListViewItem lvi in this.lvMAmonat.Items)
					{
						if (lvi.SubItems[this.chMAmonat.Index].Text == this.tbMonat.Text)
						{
							became = true;
							lvi.Selected = true;
							lvi.EnsureVisible();
							break;
						}
					}
					// Without a matching row the selection stays unchanged, so the detail lists
					// are refreshed directly from the current selection.
					if (!became)
					{
						this.lvMAmonat_SelectedIndexChanged(null, null);
						return;
					}
				}
			}
			else
			{
				this.lvMAmonat.Visible = false;
				this.lvMAmaschine.Visible = false;
				this.lvMaschMonate.Visible = true;
				// Refreshes the evaluation from the single-machine list's current selection.
				this.lvMaschMonate_SelectedIndexChanged(null, null);
			}
		}

		private void lvMAmonat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.lvMAmonat.SelectedItems.Count > 0)
			{
				LEFmaschinenMonat lefmMon;
				// The summed entry for the month is loaded from the database once and cached in
				// the row's Tag. It is reloaded only after the month list is rebuilt.
				if (this.lvMAmonat.SelectedItems[0].Tag == null)
				{
					lefmMon = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschinenMonat.GetSummierterEintrag((System.DateTime)this.lvMAmonat.SelectedItems[0].SubItems[this.chMAmonat.Index].Tag, null);
					this.lvMAmonat.SelectedItems[0].Tag = lefmMon;
				}
				else
				{
					lefmMon = (LEFmaschinenMonat)this.lvMAmonat.SelectedItems[0].Tag;
				}
				this.lvMAmaschine.Items.Clear();
				foreach (PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschine mm in lefmMon.LefMaschinen)
				{
					System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[this.lvMAmaschine.Columns.Count]);
					lvi.SubItems[this.chMAbezeichnung.Index].Text = mm.MaschBez;
					lvi.SubItems[this.chMAmaschine.Index].Text = mm.MaschNr;
					lvi.Tag = mm;
					this.lvMAmaschine.Items.AddOptimiert(lvi);
				}
				this.lvMAmaschine.Items.ShowAddedListViewItems();
				this.lvMAmaschine.SortBy();
				this.ResetAuswertung(lefmMon);
				// Remembers the selected month's display text in datumString.
				this.datumString = this.Monat2String((System.DateTime)this.lvMAmonat.SelectedItems[0].SubItems[this.chMAmonat.Index].Tag);
			}
		}

		private void lvMAmaschine_ItemActivate(object sender, System.EventArgs e)
		{
			// Activating one machine in the summed view jumps to that machine and to the month
			// selected in the summed list.
			if (this.lvMAmaschine.SelectedItems.Count == 1)
			{
				this.SelectMaschineID(((LEFmaschine)this.lvMAmaschine.SelectedItems[0].Tag).ID);
				if (this.lvMAmonat.SelectedItems.Count > 0)
				{
					this.SelectMonat((System.DateTime)this.lvMAmonat.SelectedItems[0].SubItems[this.chMAmonat.Index].Tag);
				}
			}
		}

		private void dlg_Move(object sender, System.EventArgs e)
		{
			// Re-raises the child dialog's Move as this dialog's Move, so handlers on this dialog
			// also react while the child is moved. Callers attach this handler before ShowDialog
			// and detach it afterwards.
			this.OnMove(e);
		}

		/// <summary>
		/// Keys are compared with the configurable assignments from ZephirTastenBelegung. Returning
		/// true consumes the key. Any key not handled here goes to the base implementation.
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			if (this.tabControl.SelectedTab == this.tabArbeitskräfte)
			{
				if (this.lvZeitmodelle.Focused && !this.lvZeitmodelle.Protected)
				{
					if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.DataLoesch) && this.lvZeitmodelle.SelectedItems.Count > 0)
					{
						this.miZeitmodellLöschen_Click(null, null);
						return true;
					}
					if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.DataEdit) && this.lvZeitmodelle.SelectedItems.Count > 0)
					{
						// The edit key runs the copy handler for time models.
						this.miZeitmodellKopieren_Click(null, null);
						return true;
					}
					if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.DataNew))
					{
						this.lvZeitmodelle_ItemHinzufügen(null, null);
						return true;
					}
				}
				if (this.lvEinzeltag.Focused && !this.lvZeitmodelle.Protected)
				{
					if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.DataLoesch) && this.lvEinzeltag.SelectedItems.Count > 0)
					{
						this.buEinzeltagZeitraumLöschen_Click(null, null);
						return true;
					}
					if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.DataLookup) && this.lvEinzeltag.SelectedItems.Count > 0)
					{
						this.lvEinzeltag_ItemBearbeiten(null, null);
						return true;
					}
					if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.DataNew))
					{
						this.lvEinzeltag_ItemHinzufügen(null, null);
						return true;
					}
				}
			}
			else if (this.tabControl.SelectedTab == this.tabAblagen)
			{
				// On the storage, external service and forwarding tabs, the new key works
				// regardless of focus, but delete needs the list to be focused and to have a
				// selection.
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.DataNew))
				{
					this.buAblageNeu_Click(null, null);
					return true;
				}
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.DataLoesch) && this.lvAblagen.SelectedItems.Count > 0 && this.lvAblagen.Focused)
				{
					this.buAblageLöschen_Click(null, null);
					return true;
				}
			}
			else if (this.tabControl.SelectedTab == this.tabFremdleister)
			{
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.DataNew))
				{
					this.buFlNeu_Click(null, null);
					return true;
				}
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.DataLoesch) && this.lvFl.SelectedItems.Count > 0 && this.lvFl.Focused)
				{
					this.buFlLöschen_Click(null, null);
					return true;
				}
			}
			else if (this.tabControl.SelectedTab == this.tabSpeditionen)
			{
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.DataNew))
				{
					this.buSpedNeu_Click(null, null);
					return true;
				}
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.DataLoesch) && this.lvSped.SelectedItems.Count > 0 && this.lvSped.Focused)
				{
					this.buSpedLöschen_Click(null, null);
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container only for an explicit dispose, and then always calls
			// the base implementation.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
