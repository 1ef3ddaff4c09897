/*
 * Event handlers and helpers for the personnel form that keep the search list, detail fields and
 * toolbar in step with the loaded employee record `mitarbeiter`. They refresh list rows from that
 * record, validate entry, exit and birth dates, and move records between the applicant, active and
 * former staff lists through `Verschieben`, which the toolbar, F12 and `Bewerber_Einstellen` all
 * reach. The "only former staff" checkbox of the search panel decides whether that move hires or
 * reactivates, and it drives the command's text and visibility. Focus handlers keep one group box
 * active at a time, and most handlers end in `UpdateButtons` so the buttons follow the active box
 * and the current selection.
 */
using System;
using System.Windows.Forms;
using System.Timers;

using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;


namespace PersonalModul
{
	public partial class PersonalFormular : WindowsControlLibrary.Base.ZephirBaseForm3
	{
		#region Methoden

		/// <summary>
		/// Copies the loaded record into its row of the search list, looked up by the record's ID
		/// in the row Tag. If no row has that Tag, nothing changes.
		/// </summary>
		private void UpdateListViewItem()
		{
			if (mitarbeiter == null)
				return;
			// `PersonalListView_SelectedIndexChanged` returns early while this flag is set, so
			// rewriting the row cannot start a reload or a save prompt.
			inserting = true;
			ListViewItem Lvi = ucSuchPanel.PersonalListView.FindByTag(mitarbeiter.ID);
			if (Lvi != null)
			{
				// Pads the row with empty subitems up to the column count, so the fixed indexes 0
				// to 11 below can be written to a row created with fewer subitems.
				while (Lvi.SubItems.Count < ucSuchPanel.PersonalListView.Columns.Count)
					Lvi.SubItems.Add("");
				Lvi.SubItems[0].Text = mitarbeiter.Nummer.ToString();
				Lvi.SubItems[1].Text = mitarbeiter.Name;
				Lvi.SubItems[2].Text = mitarbeiter.Vorname;
				// The status column comes from a separate lookup by ID, not from a field of the
				// entity.
				Lvi.SubItems[3].Text = Convert.ToString(Personal.GetStatus(mitarbeiter.ID));
				if(mitarbeiter.Bereich == null)
					Lvi.SubItems[4].Text = "";
				else
					Lvi.SubItems[4].Text = mitarbeiter.Bereich.Bezeichnung;
				Lvi.SubItems[5].Text = mitarbeiter.Funktion;
				if (mitarbeiter.EintrittsDatum != null)
					Lvi.SubItems[6].Text = mitarbeiter.EintrittsDatum == null ? "" :
						mitarbeiter.EintrittsDatum.Date.ToShortDateString();
				else
					Lvi.SubItems[6].Text = "";

				// Columns 9 and 10 join area code and number with a space, so an empty area code
				// leaves a leading space.
				Lvi.SubItems[7].Text = mitarbeiter.Anschrift.Straße;
				Lvi.SubItems[8].Text = mitarbeiter.Anschrift.Ort;
				Lvi.SubItems[9].Text = string.Format("{0} {1}", mitarbeiter.PrivVorw, mitarbeiter.PrivTel);
				Lvi.SubItems[10].Text = string.Format("{0} {1}", mitarbeiter.PrivHandyVorw, mitarbeiter.PrivHandy);
				Lvi.SubItems[11].Text = mitarbeiter.PrivEmail;
			}
			inserting = false;
		}

		/// <summary>
		/// Rewrites one qualification row from the `Qualifikation` in its Tag. Each column is
		/// addressed by its header's Index, so reordering the header fields does not shift the
		/// values.
		/// </summary>
		public void UpdateQualifikationItem(ListViewItem Lvi)
		{
			if (Lvi == null)
				return;
			// The Tag must hold a `Qualifikation`; any other object makes this cast throw.
			Qualifikation qualifikation = (Qualifikation)Lvi.Tag;
			Lvi.SubItems[this.chQualifikationsart.Index].Text = qualifikation.QualifikationsArt;
			// A language qualification shows its language in the type column in place of the
			// qualification type.
			if (!string.IsNullOrEmpty(qualifikation.Sprache))
				Lvi.SubItems[this.chQualifikationstyp.Index].Text = qualifikation.Sprache;
			else
				Lvi.SubItems[this.chQualifikationstyp.Index].Text = qualifikation.QualifikationsTyp;
			Lvi.SubItems[this.chBez.Index].Text = qualifikation.Bezeichnung;
			Lvi.SubItems[this.chAbschluss.Index].Text = qualifikation.Abschluss;
			Lvi.SubItems[this.chVon.Index].Text = qualifikation.DateVon == null ? "" :
				qualifikation.DateVon.Date.ToShortDateString();
			Lvi.SubItems[this.chBis.Index].Text = qualifikation.DateBis == null ? "" :
				qualifikation.DateBis.Date.ToShortDateString();
			Lvi.SubItems[this.chDauer.Index].Text = qualifikation.Dauer;
			Lvi.SubItems[this.chBewertung.Index].Text = qualifikation.Bewertung;
			Lvi.SubItems[this.chBemerkung.Index].Text = qualifikation.Bemerkung;
		}

		/// <summary>
		/// Hires an applicant or reactivates a former employee, depending on whether only former
		/// staff are shown. It does nothing when no record is loaded, without the right to edit,
		/// when the save prompt is declined, or the record has never been saved.
		/// </summary>
		public void Verschieben()
		{
			if (mitarbeiter == null || !PermSet.Edit || !Speicherabfrage())
				return;

			if (mitarbeiter.IsNew)
				return;

			BearbeitenVerlassen(true);

			try
			{
				// Hiring is the default wording; it switches to reactivation when former staff are
				// listed.
				string message = Sprachtools.Translate("Sind Sie sicher dass Sie diesen {0} einstellen wollen?", this.mitarbeiterText);
				if (ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked)
					message = Sprachtools.Translate("Sind Sie sicher dass Sie diesen {0} reaktivieren wollen?", this.mitarbeiterText);

				// Edit mode is entered on the entity before the question and left in either branch
				// and on an error.
				mitarbeiter.QueryEditmode();
				if (MessageBox.Show(this, message, Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					// The record stays an applicant only when a former applicant is reactivated on
					// the applicant form. Hiring an applicant, or reactivating on the staff form,
					// sets it to false.
					mitarbeiter.Bewerber = ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked && bewerberFormular ? true : false;
					if (ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked)
					{
						// Reactivation clears all exit data and marks the person active before the
						// history entry is written.
						mitarbeiter.AustrittsDatum = null;
						mitarbeiter.AustrittsGrund = "";
						mitarbeiter.AustrittsGrundID = 0;
						mitarbeiter.NochAktiv = true;
						// The history entry is dated one day before the server date. For example,
						// on server day D it is dated D−1, while the new entry date set below is
						// D.
						mitarbeiter.Arbeitshistorie.Reaktivierung(dbConn.GetDate().AddDays(-1));
					}
					else
						mitarbeiter.Arbeitshistorie.BewerberEinstellen (dbConn.GetDate().AddDays(-1));
				
					// The entry date is always reset to today's server date, for both hire and
					// reactivation.
					mitarbeiter.EintrittsDatum = dbConn.GetDate();
					// After reactivation `AustrittsDatum` is null here, so only a hire passes a
					// stored exit date.
					mitarbeiter.Arbeitshistorie.Löschen(mitarbeiter.EintrittsDatum, mitarbeiter.AustrittsDatum);
					mitarbeiter.Save();
					mitarbeiter.LeaveEditmode();
					// Removes the moved record's row from the search list after it has been saved.
					ucSuchPanel.PersonalListView.DeleteItem(Mitarbeiter.ID);
				}
				else
					mitarbeiter.LeaveEditmode();
			}
			catch (Exception exc)
			{
				// Leaves edit mode before reporting, so a failed save does not keep the entity in
				// edit mode.
				mitarbeiter.LeaveEditmode();
				ZephirEvents.Notification(exc);
			}
		}

		/// <summary>
		/// Discards the unsaved changes of the loaded record and rebuilds the form from it. It runs
		/// only while the discard command is enabled.
		/// </summary>
		protected override void Verwerfen()
		{
			if (!this.tsVerwerfen.Enabled || mitarbeiter == null)
				return;
			// A record that was never saved also has its document column removed; it is activated
			// first under its ID.
			if (mitarbeiter.IsNew)
			{
				this.docControl1.Activate(mitarbeiter.ID, "");
				this.docControl1.KillColumn(mitarbeiter.ID);
			}
			mitarbeiter.Reject();
			// If the record counts as deleted after the reject, its row is removed by `PersID`,
			// not by `ID`.
			if (mitarbeiter.Deleted)
				ucSuchPanel.PersonalListView.DeleteItem(mitarbeiter.PersID);
			// Page flags are reset before `MaskenLaden` reloads the fields, so the reload starts
			// from clean tab state.
			ResetTabPageFlags();
			MaskenLaden();
		}

		/// <summary>
		/// Each GotFocus handler of a detail group box makes that box the only active one among the
		/// six. The matching LostFocus hands activation back to the search panel's box. Both do
		/// nothing while no record is loaded.
		/// </summary>
		private void AlternativeLohnGroupBox_GotFocus(object sender, System.EventArgs e)
		{
			if (mitarbeiter == null)
				return;
			ucSuchPanel.PersonalGroupBox.Activated = false;
			this.AusleiheGroupBox.Activated = false;
			this.QualiGroupBox.Activated = false;
			this.AngehörigeGroupBox.Activated = false;
			this.PlanungGroupBox.Activated = false;
			this.AlternativeLohnGroupBox.Activated = true;
			// Button state depends on which box is active, so it is refreshed after every switch.
			UpdateButtons();
		}

		private void AlternativeLohnGroupBox_LostFocus(object sender, System.EventArgs e)
		{
			if (mitarbeiter == null)
				return;
			ucSuchPanel.PersonalGroupBox.Activated = true;
			this.AusleiheGroupBox.Activated = false;
			this.QualiGroupBox.Activated = false;
			this.AngehörigeGroupBox.Activated = false;
			this.PlanungGroupBox.Activated = false;
			this.AlternativeLohnGroupBox.Activated = false;
			UpdateButtons();
		}

		private void AngehörigeGroupBox_GotFocus(object sender, System.EventArgs e)
		{
			if (mitarbeiter == null)
				return;
			ucSuchPanel.PersonalGroupBox.Activated = false;
			this.AusleiheGroupBox.Activated = false;
			this.QualiGroupBox.Activated = false;
			this.AngehörigeGroupBox.Activated = true;
			this.PlanungGroupBox.Activated = false;
			this.AlternativeLohnGroupBox.Activated = false;
			UpdateButtons();
		}

		private void AngehörigeGroupBox_LostFocus(object sender, System.EventArgs e)
		{
			if (mitarbeiter == null)
				return;
			ucSuchPanel.PersonalGroupBox.Activated = true;
			this.AusleiheGroupBox.Activated = false;
			this.QualiGroupBox.Activated = false;
			this.AngehörigeGroupBox.Activated = false;
			this.PlanungGroupBox.Activated = false;
			this.AlternativeLohnGroupBox.Activated = false;
			UpdateButtons();
		}

		public void AngehörigeListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}

		private void AusleiheGroupBox_GotFocus(object sender, System.EventArgs e)
		{
			if (mitarbeiter == null)
				return;
			ucSuchPanel.PersonalGroupBox.Activated = false;
			this.AusleiheGroupBox.Activated = true;
			this.QualiGroupBox.Activated = false;
			this.AngehörigeGroupBox.Activated = false;
			this.PlanungGroupBox.Activated = false;
			this.AlternativeLohnGroupBox.Activated = false;
			UpdateButtons();
		}

		private void AusleiheGroupBox_LostFocus(object sender, System.EventArgs e)
		{
			if (mitarbeiter == null)
				return;
			ucSuchPanel.PersonalGroupBox.Activated = true;
			this.AusleiheGroupBox.Activated = false;
			this.QualiGroupBox.Activated = false;
			this.AngehörigeGroupBox.Activated = false;
			this.PlanungGroupBox.Activated = false;
			this.AlternativeLohnGroupBox.Activated = false;
			UpdateButtons();
		}

		public void AusleiheListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}
	
		/// <summary>
		/// Menu handler for hiring an applicant. It runs the same path as the toolbar and F12.
		/// </summary>
		private void Bewerber_Einstellen(object sender, System.EventArgs e)
		{
			if (mitarbeiter == null)
				return;
			Verschieben();
		}

		/// <summary>
		/// Opens the work history dialog only when the record has at least one history entry. The
		/// using block disposes the dialog after it closes.
		/// </summary>
		private void buArbeitshistorie_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (mitarbeiter != null 
					&& mitarbeiter.Arbeitshistorie != null
					&& mitarbeiter.Arbeitshistorie.HistorieListe != null
					&& mitarbeiter.Arbeitshistorie.HistorieListe.Count > 0)
					using (ArbeitsHistorieDlg DlgHist = new ArbeitsHistorieDlg(mitarbeiter.Arbeitshistorie))
					{
						DlgHist.ShowDialog(this);
					}
			}
			catch (Exception exc)
			{
				// Errors show only their message text.
				ZephirEvents.Notification(exc.Message);
			}
		}

		/// <summary>
		/// Adjusts the move command and the window title to the list filter. The command is visible
		/// when former staff are listed, or on the applicant form. The tooltip stays empty for
		/// active employees, where the command is hidden.
		/// </summary>
		private void cbNurAusgeschiedeneAnzeigen_CheckedChanged(object sender, System.EventArgs e)
		{
			this.tsVerschieben.Text = !ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked ? 
				Sprachtools.TranslateDom(Domain.personal, "Einstellen") : 
				this.tsVerschieben.Text = Sprachtools.Translate("Reaktivieren");
			tsVerschieben.Visible = ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked || (!ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked && this.bewerberFormular);
	
			// The menu item gets the same text and visibility as the toolbar button.
			this.miVerschieben.Text = !ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked ? 
				Sprachtools.TranslateDom(Domain.personal, "Einstellen"): 
				this.tsVerschieben.Text = Sprachtools.Translate("Reaktivieren");
			miVerschieben.Visible = ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked || (!ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked && this.bewerberFormular);
			string tooltiptext = "";
			string tabText = "";
			if (bewerberFormular)
			{
				if (ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked)
				{
					tooltiptext = Sprachtools.Translate("F12 - Reaktiviert den markierten Bewerber");
					tabText = Sprachtools.Translate("ausgeschiedene Bewerber");
				}
				else
				{
					tooltiptext = Sprachtools.Translate("F12 - Übernimmt den markierten Bewerber in den Personalstamm");
					tabText = Sprachtools.Translate("Bewerber");
				}
			}
			else 
			{
				if (ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked)
				{
					tooltiptext = Sprachtools.Translate("F12 - Reaktiviert den markierten Mitarbeiter");
					tabText = Sprachtools.Translate("ausgeschiedene Mitarbeiter");
				}
				else
				{
					tabText = Sprachtools.Translate("Mitarbeiter");
				}
			}
			this.Text = ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked ? Sprachtools.Translate("ausgeschiedenes Fremdpersonal") : Sprachtools.Translate("Fremdpersonal");
			// The window title ends up as the tab text chosen above, for example "Bewerber" on the
			// applicant form with the filter off.
			this.Text = tabText;
			this.tsVerschieben.ToolTipText = tooltiptext;
		}

		private void cbPPS_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The health insurer list reloads on a country change only in edit mode, and only while
		/// `krankenkassennichtladen` is not set.
		/// </summary>
		private void cobLand_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (editiermodus && !krankenkassennichtladen)
				Krankenkasseladen();
		}

		/// <summary>
		/// Index 0 shows the wage group box and index 1 the salary group box. Any other index, such
		/// as −1 with no selection, leaves both as they are.
		/// </summary>
		private void cobLohnGehalt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cobLohnGehalt.SelectedIndex == 0)
			{
				cobLohngruppe.Visible = true;
				cobGehaltsgruppe.Visible = false;
			}
			else if (cobLohnGehalt.SelectedIndex == 1)
			{
				cobLohngruppe.Visible = false;
				cobGehaltsgruppe.Visible = true;
			}
		}

		/// <summary>
		/// An invalid exit date is cleared before the throw, and the throw is caught right below,
		/// so the user sees an input error and the bad value is not kept. Exit on the same day as
		/// entry passes, one day earlier fails. Exit must fall strictly after the birth date.
		/// </summary>
		private void dateAustritt_Validated(object sender, System.EventArgs e)
		{
			try
			{
				if (dateAustritt.ZephirValue != null)
				{
					if (dateEintritt.ZephirValue != null 
						&& dateEintritt.ZephirValue.Date > dateAustritt.ZephirValue.Date)
					{
						dateAustritt.ZephirValue = null;
						throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Austrittsdatum liegt vor dem Eintrittsdatum."));
					}
					if (dateGeburtstag.ZephirValue != null
						&& dateGeburtstag.ZephirValue.Date >= dateAustritt.ZephirValue.Date)
					{
						dateAustritt.ZephirValue = null;
						throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Austrittsdatum darf nicht vor oder auf dem Geburtsdatum liegen."));
					}
				}
			}
			catch(ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
			}
		}

		/// <summary>
		/// While the entry date is editable, a new value hides the no-build hint and refills the
		/// shift type list for the chosen shift model, starting at that date.
		/// </summary>
		private void dateEintritt_ContentChanged(object sender, System.EventArgs e)
		{
			if(!dateEintritt.Protected)
			{
				laKeinAufbau.Visible = false;
				if (ucSM.SchichtModell != null && dateEintritt.ZephirValue != null)
					cobSchichtArtAusfuellung(ucSM.SchichtModell.ID, dateEintritt.ZephirValue.Date);
			}
		}

		/// <summary>
		/// Same checks as for the exit date, seen from the entry date, and only while a record is
		/// loaded. Entry equal to exit passes; entry on or before the birth date is cleared.
		/// </summary>
		private void dateEintritt_Validated(object sender, System.EventArgs e)
		{
			try
			{
				if (dateEintritt.ZephirValue != null && mitarbeiter != null)
				{
					if (dateAustritt.ZephirValue != null
						&& dateEintritt.ZephirValue.Date > dateAustritt.ZephirValue.Date)
					{
						dateEintritt.ZephirValue = null;
						throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Austrittsdatum liegt vor dem Eintrittsdatum."));
					}
					if (dateGeburtstag.ZephirValue != null
							&& dateGeburtstag.ZephirValue.Date >= dateEintritt.ZephirValue.Date)
					{
						dateEintritt.ZephirValue = null;
						throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Eintrittsdatum liegt vor dem Geburtsdatum."));
					}
				}
			}
			catch(ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
			}
		}

		/// <summary>
		/// Compares the full date values here, not only their `.Date` parts as the other two
		/// validators do.
		/// </summary>
		private void dateGeburtstag_Validated(object sender, System.EventArgs e)
		{
			try
			{
				if (dateGeburtstag.ZephirValue != null 
					&& dateEintritt.ZephirValue != null
					&& dateGeburtstag.ZephirValue >= dateEintritt.ZephirValue)
				{
					dateGeburtstag.ZephirValue = null;
					throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Geburtsdatum darf nicht auf oder nach dem Eintrittsdatum liegen."));
				}
			}
			catch(ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
			}
		}

		/// <summary>
		/// Editing alternative pay rates requires edit mode.
		/// </summary>
		private void lvAlternativeLohn_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus) return;
			AlternativeLohnsätzeBearbeiten();
		}

		/// <summary>
		/// Adding returns only when the form is neither in edit mode nor has edit permission;
		/// either one is enough to go on.
		/// </summary>
		private void lvAlternativeLohn_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			AlternativeLohnsätzeNeu();
		}

		private void lvAlternativeLohn_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			AlternativeLohnsätzeLöschen();
		}

		private void lvAlternativeLohn_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}

		private void lvAngehörige_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			AngehörigeBearbeiten();
		}

		private void lvAngehörige_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			AngehörigeLöschen();
		}

		private void lvAngehörige_ItemHinzufügen(object sender, ListViewEditEventArgs e) 
		{
			if (!editiermodus && !PermSet.Edit) return;
			AngehörigeNeu();
		}

		/// <summary>
		/// Loan entries are edited and added without any mode or permission check here.
		/// </summary>
		private void lvAusleihe_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			AusleiheBearbeiten();
		}

		private void lvAusleihe_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			AusleiheNeu();
		}

		private void lvQualifikation_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			QualifikationBearbeiten();
		}

		private void lvQualifikation_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			QualifikationNeu();
		}
		
		private void lvQualifikation_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			QualifikationLöschen();
		}

		/// <summary>
		/// Editing a shift model requires edit mode, while adding needs edit mode or permission.
		/// Deleting runs with no check here.
		/// </summary>
		private void lvSchichtModell_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus) return;
			SchichtmodellBearbeiten();
		}

		private void lvSchichtModell_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			SchichtmodellNeu();
		}

		private void lvSchichtModell_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			SchichtmodellLöschen();
		}

		private void lvSchichtModell_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}

		private void NurAusgeschiedeneCheckedChanged(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}

		/// <summary>
		/// Clicks on the move button are handled here; all other items go to the base form's
		/// handling.
		/// </summary>
		protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem == this.tsVerschieben)
				Verschieben();
			else
				base.OnToolstripItemClick (e);
		}

		/// <summary>
		/// Activating a row, for example by double-click, starts editing only when a record is
		/// already loaded.
		/// </summary>
		private void PersonalListView_ItemActivate(object sender, EventArgs e)
		{
			if (mitarbeiter == null) 
				return;
			Bearbeiten();
		}

		/// <summary>
		/// Loads the employee of the first selected row, whose Tag holds the ID as int. If the save
		/// prompt is declined, the current record and its edits stay.
		/// </summary>
		private void PersonalListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (inserting || !Speicherabfrage())
					return;
				if (ucSuchPanel.PersonalListView.SelectedItems.Count > 0)
				{
					// Edit mode is left before loading, except when `pageflag` is set and no
					// record is loaded yet.
					if (!pageflag || mitarbeiter != null)
						Editiermodus(false);
					MitarbeiterAusgewählt((int)ucSuchPanel.PersonalListView.Items[ucSuchPanel.PersonalListView.SelectedIndices[0]].Tag);
				}
				else
					KeinMitarbeiterAusgewählt();
				UpdateButtons();
			}
			catch (ApplicationException exc)
			{
				ZephirEvents.Notification(exc, Sprachtools.Translate("Fehler beim Laden"));
			}
		}

		private void PlanungGroupBox_GotFocus(object sender, System.EventArgs e)
		{
			if (mitarbeiter == null)
				return;
			ucSuchPanel.PersonalGroupBox.Activated = false;
			this.AusleiheGroupBox.Activated = false;
			this.QualiGroupBox.Activated = false;
			this.AngehörigeGroupBox.Activated = false;
			this.PlanungGroupBox.Activated = true;
			this.AlternativeLohnGroupBox.Activated = false;
			UpdateButtons();
		}

		private void PlanungGroupBox_LostFocus(object sender, System.EventArgs e)
		{
			if (mitarbeiter == null)
				return;
			ucSuchPanel.PersonalGroupBox.Activated = true;
			this.AusleiheGroupBox.Activated = false;
			this.QualiGroupBox.Activated = false;
			this.AngehörigeGroupBox.Activated = false;
			this.PlanungGroupBox.Activated = false;
			this.AlternativeLohnGroupBox.Activated = false;
			UpdateButtons();
		}

		/// <summary>
		/// When the address popup changes, empty phone and fax area code fields take the popup's
		/// area code. Filled fields are kept.
		/// </summary>
		private void PopUp_ModifiedChanged(object sender, System.EventArgs e)
		{
			if (cobPrivVorw.Text == "")
				cobPrivVorw.Text = ucAnschrift.PopUp.Vorwahl.Text;
			if (cobPrivFaxVorw.Text == "")
				cobPrivFaxVorw.Text = ucAnschrift.PopUp.Vorwahl.Text;
		}

		/// <summary>
		/// F12 triggers hire or reactivate from anywhere on the form where the move command is
		/// shown, matching the tooltip text, and is marked handled so child controls do not
		/// receive it.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch (keyData)
			{
				case Keys.F12:
					// F12 is reported as handled even when the move command is unavailable, so it
					// never reaches child controls.
					if (tsVerschieben.Available)
						Verschieben();
					return true;
				default:
					return base.ProcessCmdKey(ref msg, keyData);
			}
		}
	
		public void QualifikationListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}

		private void QualiGroupBox_GotFocus(object sender, System.EventArgs e)
		{
			if (mitarbeiter == null)
				return;
			ucSuchPanel.PersonalGroupBox.Activated = false;
			this.AusleiheGroupBox.Activated = false;
			this.QualiGroupBox.Activated = true;
			this.AngehörigeGroupBox.Activated = false;
			this.PlanungGroupBox.Activated = false;
			this.AlternativeLohnGroupBox.Activated = false;
			UpdateButtons();
		}

		private void QualiGroupBox_LostFocus(object sender, System.EventArgs e)
		{
			if (mitarbeiter == null)
				return;
			ucSuchPanel.PersonalGroupBox.Activated = true;
			this.AusleiheGroupBox.Activated = false;
			this.QualiGroupBox.Activated = false;
			this.AngehörigeGroupBox.Activated = false;
			this.PlanungGroupBox.Activated = false;
			this.AlternativeLohnGroupBox.Activated = false;
			UpdateButtons();
		}

		/// <summary>
		/// Unlike the group box handlers, this runs without a loaded record, so the search box can
		/// always become active.
		/// </summary>
		private void SuchPanel_GotFocus(object sender, System.EventArgs e)
		{
			ucSuchPanel.PersonalGroupBox.Activated = true;
			this.QualiGroupBox.Activated = false;
			this.AusleiheGroupBox.Activated = false;
			this.AngehörigeGroupBox.Activated = false;
			this.AlternativeLohnGroupBox.Activated = false;
			this.PlanungGroupBox.Activated = false;
			UpdateButtons();
		}

		/// <summary>
		/// The label shows the type name of the selected area, shortened when that type is the
		/// translated business area. Without an area, or on any exception, it falls back to
		/// "Bereich".
		/// </summary>
		private void ucBereich_AuswahlGeändert(object sender, System.EventArgs e)
		{
			try
			{
				if(ucBereich.Bereich != null)
					laBereich.Text = ucBereich.Bereich.GetBereichTypByID(ucBereich.Bereich.typID) == Sprachtools.Translate("Geschäftsbereich") ? laBereich.Text = Sprachtools.Translate("Geschäftsber.") :
						ucBereich.Bereich.GetBereichTypByID(ucBereich.Bereich.typID);
				else
					laBereich.Text = Sprachtools.Translate("Bereich");

				// In edit mode a new area choice marks the record as changed.
				if (editiermodus)
					DatensatzWurdeVerändert(null, null);
			}
			catch(Exception) 
			{ 
				laBereich.Text = Sprachtools.Translate("Bereich");
			}
		}

		/// <summary>
		/// Refills the shift type list for the new shift model. It uses the entry date stored on
		/// the entity, not the date field, and reports an input error when none is stored.
		/// </summary>
		private void ucSM_ContentChanged(object sender, System.EventArgs e)
		{
			if (editiermodus)
			{
				try
				{
					laKeinAufbau.Visible = false;
					if (this.mitarbeiter.EintrittsDatum == null)
						throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie ein Eintrittsdatum ein!"));
					if (ucSM.SchichtModell != null)
						cobSchichtArtAusfuellung(ucSM.SchichtModell.ID, this.mitarbeiter.EintrittsDatum.Date);
				}
				catch (ApplicationException exc)
				{
					ZephirEvents.Notification(exc, Sprachtools.Translate("Eingabefehler"));
				}
			}
		}

		#endregion

		/// <summary>
		/// The documents role is set before `tabPageDokumenteSchreibgeschützt` is called.
		/// </summary>
		private void tabPageDokumente_Enter(object sender, EventArgs e)
		{
			this.AktRolle = WindowsControlLibrary.Benutzerverwaltung.Rolle.Personal_Mitarbeiter_Dokumente;
			tabPageDokumenteSchreibgeschützt();
		}
	}
}
