/*
 * Event handlers keep the temporary-staff form's toolbar, list rows and input fields in step with
 * the loaded record `leiharbeiter`, the `editiermodus` flag and whichever group box is marked
 * `Activated`. The focus handlers switch these `Activated` flags and then call `UpdateButtons`,
 * which reads them together with the record state. Selecting a row in the search list first passes
 * `Speicherabfrage` and then loads the record by the integer ID stored in the row's `Tag`. The
 * `inserting` flag, set while a row is rewritten, makes that selection handler ignore the change.
 * Other handlers reactivate a departed record, discard changes, cross-check entry and exit dates,
 * and keep two cost fields as 60 times each other.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Betriebskalender.SchichtModell;
using DatabaseLibrary;
using FiBuModul.Kostenstelle;
using FormularModul;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using PersonalModul.Unternehmensstruktur;
using System.ComponentModel;

namespace PersonalModul.Leiharbeiter
{
    public partial class LeiharbeiterFormular
    {
        /// <summary>
        /// Sets record-level defaults first; then, with a record loaded, narrows them. In the
        /// former-staff view only `tsNeu` is switched off. Otherwise, in edit mode, the first
        /// activated box among Quali, Ausleihe and Planung decides delete and edit from whether the
        /// selected row has a `Tag`.
        /// </summary>
        protected override void UpdateButtons()
		{
			// Buttons	 für auswahlfelder anpassen
			bool b = (leiharbeiter != null) && (leiharbeiter.Modified || leiharbeiter.IsNew);
			tsVerwerfen.Enabled = b;
			tsSpeichern.Enabled = b;
			tsNeu.Enabled = true;
			tsBearbeiten.Enabled = (leiharbeiter != null) && (!editiermodus);
			// The record with `LeihArbID` 1 can never be deleted, and neither can an unsaved new
			// record; `CheckDemoConstraints` also leaves ID 1 out of its count.
			tsLöschen.Enabled = (leiharbeiter != null) && (leiharbeiter.LeihArbID != 1) && (! leiharbeiter.IsNew);
			// Moving needs a saved record and edit permission; the toolbar item and the menu item
			// always get the same value.
			tsVerschieben.Enabled = (leiharbeiter != null) && (!leiharbeiter.IsNew) && PermSet.Edit;
            miVerschieben.Enabled = (leiharbeiter != null) && (!leiharbeiter.IsNew) && PermSet.Edit;
			if (leiharbeiter != null)
			{
                // Because of the `else` below, the group-box rules never apply in the former-staff
                // view.
                if (ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked)
                {
                    tsNeu.Enabled = false;
                }
                else
                    if (editiermodus)
				{
					// In edit mode `tsBearbeiten` is already false from its default, so without a
					// selected row only `tsNeu` stays on. A selected row whose `Tag` is null keeps
					// delete and edit off.
					if (QualiGroupBox.Activated)
					{
						tsNeu.Enabled = true;
						tsLöschen.Enabled = false;
						if (lvQualifikation.SelectedItems.Count > 0)
						{
							tsLöschen.Enabled = lvQualifikation.SelectedItems[0].Tag != null;
							tsBearbeiten.Enabled = lvQualifikation.SelectedItems[0].Tag != null;						
						}
					}
					else
					{
						// In this box delete is always off; only edit follows the selected row's
						// `Tag`.
						if (AusleiheGroupBox.Activated)
						{
							tsNeu.Enabled = true;
							tsLöschen.Enabled = false;
							if (lvAusleihe.SelectedItems.Count >0)
							{
								tsBearbeiten.Enabled = lvAusleihe.SelectedItems[0].Tag != null;
							}
						}
						else
						{
                            if (PlanungGroupBox.Activated)
							{
								tsNeu.Enabled = true;
								tsLöschen.Enabled = false;
								if (lvSchichtModell.SelectedItems.Count >0)
								{
									tsLöschen.Enabled = lvSchichtModell.SelectedItems[0].Tag != null;
									tsBearbeiten.Enabled = lvSchichtModell.SelectedItems[0].Tag != null;
								}
							}
						}
					}
				}

			}

			// Runs after the rules above, so `PrepareButtons` and `ButtonsAnpassen` have the last
			// word on the states set here.
			base.PrepareButtons(suche);
            ButtonsAnpassen(ucSuchPanel.ActiveListView, tsBearbeiten);
		}

		/// <summary>
		/// Rewrites the search-list row of the current record in place; `inserting` stays true
		/// meanwhile so the list's selection handler does nothing.
		/// </summary>
		private void UpdateListViewItem()
		{
			inserting = true;
			// The row is found by the record's `LeihArbID` in its `Tag`; when no row matches,
			// nothing is changed.
			ListViewItem LVI = ucSuchPanel.LeiharbeiterListView.FindByTag(leiharbeiter.LeihArbID);
			if (LVI != null)
			{
				// Pads missing subitems with empty text so indexed writes work on short rows, e.g.
				// a row with 3 subitems in a 14-column list gets 11 added.
				while (LVI.SubItems.Count < ucSuchPanel.LeiharbeiterListView.Columns.Count)
				{
					LVI.SubItems.Add("");
				}
                LVI.SubItems[0].Text = leiharbeiter.Nummer.ToString();
                LVI.SubItems[1].Text = leiharbeiter.Name;
                LVI.SubItems[2].Text = leiharbeiter.Vorname;
				// The status is fetched through `Leiharbeiter.GetStatus` with the record ID rather
				// than read from the loaded object.
				LVI.SubItems[3].Text = Leiharbeiter.GetStatus(this.leiharbeiter.ID).ToString();
				LVI.SubItems[4].Text = leiharbeiter.LieferantName;
				LVI.SubItems[5].Text = (leiharbeiter.Bereich == null) ? "" : leiharbeiter.Bereich.Bezeichnung;
				LVI.SubItems[6].Text = leiharbeiter.Funktion;
                LVI.SubItems[7].Text = leiharbeiter.EintrittsDatum==null? "": leiharbeiter.EintrittsDatum.Date.ToShortDateString();
                LVI.SubItems[8].Text = leiharbeiter.AustrittsDatum == null ? "" : leiharbeiter.AustrittsDatum.Date.ToShortDateString();
                LVI.SubItems[9].Text= leiharbeiter.Anschrift.Straße;
                LVI.SubItems[10].Text = leiharbeiter.Anschrift.Ort;
                // Area code and number are joined with a space, so two empty parts give a single
                // space.
                LVI.SubItems[11].Text = string.Format("{0} {1}", leiharbeiter.PrivVorw, leiharbeiter.PrivTel);
                LVI.SubItems[12].Text = string.Format("{0} {1}", leiharbeiter.PrivHandyVorw, leiharbeiter.PrivHandy);
                LVI.SubItems[13].Text = leiharbeiter.PrivEmail;
			}

			inserting = false;
		}

        /// <summary>
        /// Writes each field into the column found by its header's `Index`, so column order can
        /// change without touching this code. The row's `Tag` must hold a `Qualifikation`, or the
        /// cast throws.
        /// </summary>
        public void UpdateQualifikationItem(ListViewItem LVI)
        {
            if (LVI != null)
            {
                Qualifikation quali = (Qualifikation)LVI.Tag;
                LVI.SubItems[chQualifikationsart.Index].Text = quali.QualifikationsArt;

                // The type is compared with the translated word for languages; in that case the
                // type column shows the `Sprache` value instead of `QualifikationsTyp`.
                if (quali.QualifikationsArt == Sprachtools.Translate("Sprachen"))
                {
                    LVI.SubItems[chQualifikationstyp.Index].Text = quali.Sprache;
                }
                else
                {
                    LVI.SubItems[chQualifikationstyp.Index].Text = quali.QualifikationsTyp;
                }
                LVI.SubItems[chBez.Index].Text = quali.Bezeichnung;

                LVI.SubItems[chAbschluss.Index].Text = quali.Abschluss;
                LVI.SubItems[chVon.Index].Text = quali.DateVon == null ? "" : quali.DateVon.Date.ToShortDateString();
                LVI.SubItems[chBis.Index].Text = quali.DateBis == null ? "" : quali.DateBis.Date.ToShortDateString();
                LVI.SubItems[chDauer.Index].Text = quali.Dauer;
                LVI.SubItems[chBewertung.Index].Text = quali.Bewertung;
                LVI.SubItems[chBemerkung.Index].Text = quali.Bemerkung;

            }
        }
        /// <summary>
        /// Reactivates a former staff member. This only runs with the right to edit, in the
        /// former-staff view, after a pending save prompt is answered and for a saved record.
        /// </summary>
        public void Verschieben()
        {
            // Checks are evaluated left to right, so the save prompt from `Speicherabfrage` can
            // appear before the former-staff view is checked.
            if ((leiharbeiter == null) || !PermSet.Edit || !Speicherabfrage() || !ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked)
            {
                return;
            }

            if (leiharbeiter.IsNew)
            {
                return;
            }
            // Edit mode is left before the record itself is put into its own edit state below.
            BearbeitenVerlassen(true);

            try
            {
                string Meldung = Sprachtools.Translate("Sind Sie sicher dass Sie diesen Fremdarbeiter reaktivieren wollen?");
                if (MessageBox.Show(this, Meldung, Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // `QueryEditmode` comes before the field changes. `LeaveEditmode` then runs in
                    // the `finally`, in the `else` when the user declines, and in the `catch`.
                    leiharbeiter.QueryEditmode();
                    try
                    {
                        leiharbeiter.AustrittsDatum = null;
                        leiharbeiter.AustrittsGrund = "";
                        leiharbeiter.AustrittsGrundID = 0;
                        leiharbeiter.NochAktiv = true;
                        // The entry date becomes the database server's current date, and the
                        // history is reactivated as of the day before it.
                        leiharbeiter.EintrittsDatum=dbConn.GetDate();
                        leiharbeiter.Arbeitshistorie.Reaktivierung(dbConn.GetDate().AddDays(-1));
                        // Runs after `AustrittsDatum` was cleared, so the range passed is the new
                        // entry date and null.
                        leiharbeiter.Arbeitshistorie.Löschen(leiharbeiter.EintrittsDatum, leiharbeiter.AustrittsDatum);
                        leiharbeiter.Save();
                    }
                    finally
                    {
                        leiharbeiter.LeaveEditmode();
                    }
                    // The reactivated record no longer fits this view, so its row is removed by
                    // ID.
                    ucSuchPanel.LeiharbeiterListView.DeleteItem(leiharbeiter.ID);
                }
                else
                    leiharbeiter.LeaveEditmode();
            }
            catch (Exception e)
            {
                leiharbeiter.LeaveEditmode();
                ZephirEvents.Notification(e);
            }
        }
		/// <summary>
		/// For a new record, documents under its ID are dropped through `docControl1` before
		/// `Reject`. If `Reject` leaves the record deleted, its row is removed. Buttons, tab flags
		/// and the mask are then refreshed in that order.
		/// </summary>
		protected override void Verwerfen()
		{
			// derzeit nichts geändert - nichts zu verwerfen
			if (!tsVerwerfen.Enabled)
				return;

            if (leiharbeiter.IsNew)
			{
				docControl1.Activate(leiharbeiter.ID, "");
				docControl1.KillColumn(leiharbeiter.ID);
			}

            leiharbeiter.Reject();

			if (leiharbeiter.Deleted)
			{
                ucSuchPanel.LeiharbeiterListView.DeleteItem(leiharbeiter.LeihArbID);
			}
			UpdateButtons();
			ResetTabPageFlags();
			MaskenLaden();
		}

		/// <summary>
		/// Returns true to block a new record once the demo limit is reached. With 5 rows where
		/// `LeihArbID` &gt; 1, 5 &gt;= 5 shows the warning and returns true; with 4 it returns
		/// false. It always returns false outside demo mode.
		/// </summary>
		public static bool CheckDemoConstraints()
		{
            if (User.Current.Demo)
            {
                int anzahl = 5;
            
				string hinweis   = Sprachtools.Translate("Fremdpersonal");
                object o = User.Current.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM leiharbeiter WHERE LeihArbID>1");
                Trace.WriteLine(o, "Neues Fremdpersonal");
                if (Convert.ToInt32(o) >= anzahl)
				{
					MessageBox.Show
						(
						MainWindow,
                        Sprachtools.Translate("Sie können in der Demo-Version nur {0} {1} verwalten.",
                                              anzahl,
                                              hinweis),
						Sprachtools.Translate("ZEPHIR Avenue Demo"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
						);
					return true;
				}
            }
            return false;
		}

		/// <summary>
		/// Exactly one of the four `Activated` flags is set, here Ausleihe, and `UpdateButtons`
		/// recomputes from them; without a loaded record the flags stay unchanged.
		/// </summary>
		private void AusleiheGroupBox_GotFocus(object sender, System.EventArgs e)
		{
			if (leiharbeiter == null)
				return;

			ucSuchPanel.PersonalGroupBox.Activated = false;
			AusleiheGroupBox.Activated = true;
			QualiGroupBox.Activated = false;
            PlanungGroupBox.Activated = false;
			UpdateButtons();
		}

		/// <summary>
		/// Losing focus hands the active state back to the search panel's group box.
		/// </summary>
		private void AusleiheGroupBox_LostFocus(object sender, System.EventArgs e)
		{
			if (leiharbeiter == null)
				return;
			ucSuchPanel.PersonalGroupBox.Activated = true;
			AusleiheGroupBox.Activated = false;
			QualiGroupBox.Activated = false;
            PlanungGroupBox.Activated = false;
			UpdateButtons();
		}

		private void AusleiheListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}

		/// <summary>
		/// The dialog opens only when a history list with at least one entry exists; any error is
		/// reported by its message text.
		/// </summary>
		private void buArbeitshistorie_Click(object sender, System.EventArgs e)
		{
			try
			{
				if ((leiharbeiter != null) 
					&& (leiharbeiter.Arbeitshistorie != null) 
					&& (leiharbeiter.Arbeitshistorie.HistorieListe != null) 
					&& (leiharbeiter.Arbeitshistorie.HistorieListe.Count > 0))
				{
					using (ArbeitsHistorieDlg dlg = new ArbeitsHistorieDlg(leiharbeiter.Arbeitshistorie))
					{
						dlg.ShowDialog(this);
					}
				}
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex.Message);
			}
		}

		/// <summary>
		/// The move items and the window title follow the former-staff checkbox.
		/// </summary>
		private void cbNurAusgeschiedeneAnzeigen_CheckedChanged(object sender, System.EventArgs e)
		{
            tsVerschieben.Visible = ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked;
            this.miVerschieben.Visible=ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked;
            Text = ucSuchPanel.cbNurAusgeschiedeneAnzeigen.Checked ? Sprachtools.Translate("ausgeschiedenes Fremdpersonal") : Sprachtools.Translate("Fremdpersonal");
		}

		private void cbPPS_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Only the field being validated is cleared. For example, an entry date of 10 March and an
		/// exit date of 1 March clears the exit date here. The exception is caught right away, so
		/// `e.Cancel` stays unset and focus may still leave.
		/// </summary>
		private void dateAustritt_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if ((dateEintritt.ZephirValue != null) && (dateAustritt.ZephirValue != null) && dateEintritt.ZephirValue.Date > dateAustritt.ZephirValue.Date)
				{
					dateAustritt.ZephirValue = null;
					throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Austrittsdatum liegt vor dem Eintrittsdatum."));
				}
			}
			catch(ApplicationException bex)
			{
				ZephirEvents.Notification(bex, Sprachtools.Translate("Eingabefehler"));
			}
		}

		/// <summary>
		/// Skipped while the field is protected; with a shift model and a date, the shift-type list
		/// is refilled for that date.
		/// </summary>
		private void dateEintritt_ContentChanged(object sender, System.EventArgs e)
		{
			if (!dateEintritt.Protected)
			{
				laKeinAufbau.Visible = false;
				if (ucSM.SchichtModell != null && dateEintritt.ZephirValue != null)
				{
					this.cobSchichtArtAusfuellung(ucSM.SchichtModell.ID, dateEintritt.ZephirValue.Date);
				}
			}

		}

		/// <summary>
		/// Same check as for the exit date, but here the entry date is the field that gets cleared.
		/// </summary>
		private void dateEintritt_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if ((dateEintritt.ZephirValue != null) && (dateAustritt.ZephirValue != null) && dateEintritt.ZephirValue.Date > dateAustritt.ZephirValue.Date)
				{
					dateEintritt.ZephirValue = null;
					throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Austrittsdatum liegt vor dem Eintrittsdatum."));
				}
			}
			catch(ApplicationException bex)
			{
				ZephirEvents.Notification(bex, Sprachtools.Translate("Eingabefehler"));
			}

		}

		/// <summary>
		/// Activating a row opens editing only when the edit button is enabled.
		/// </summary>
		private void LeiharbeiterListView_ItemActivate(object sender, System.EventArgs e)
		{
			if (tsBearbeiten.Enabled)
				Bearbeiten();
		}

		/// <summary>
		/// Ignored while `inserting` is set. If `Speicherabfrage` returns false the current record
		/// stays. `Editiermodus(false)` is skipped only when `pageflag` is set and no record is
		/// loaded, and the first selected row's `Tag` is taken as the record ID.
		/// </summary>
		private void LeiharbeiterListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (inserting) return;

				if (!Speicherabfrage()) return;

				if (ucSuchPanel.LeiharbeiterListView.SelectedItems.Count > 0)
				{
					if (!pageflag || (this.leiharbeiter != null))
						Editiermodus(false);

					this.LeiharbeiterAusgewählt((int)ucSuchPanel.LeiharbeiterListView.Items[ucSuchPanel.LeiharbeiterListView.SelectedIndices[0]].Tag);
				}
				else
				{
					KeinLeiharbeiterAusgewählt();
				}

				UpdateButtons();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Laden"));
			}
		}

		private void lvAusleihe_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			AusleiheBearbeiten();
		}

		private void lvAusleihe_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			AusleiheNeu();
		}

		/// <summary>
		/// Qualification actions run only in edit mode or while the edit button is enabled; the
		/// same guard is used for adding and deleting.
		/// </summary>
		private void lvQualifikation_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !tsBearbeiten.Enabled)
				return;
			QualifikationBearbeiten();
		}

		private void lvQualifikation_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !tsBearbeiten.Enabled)
				return;
			QualifikationNeu();
		}

		private void lvQualifikation_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !tsBearbeiten.Enabled)
				return;
			QualifikationLöschen();
		}

		private void lvSchichtModell_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			// The shift model can only be edited in edit mode. Adding asks Bearbeiten in its own
			// handler, deleting the edit mode in SchichtmodellLöschen.
			if (editiermodus)
			{
				SchichtmodellBearbeiten();
			}
		}

		private void lvSchichtModell_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !tsBearbeiten.Enabled)
				return;
			SchichtmodellNeu();
		}

		/// <summary>
		/// Unlike the other shift-model handlers, no guard is checked here before deleting.
		/// </summary>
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
        /// Only `tsVerschieben` is handled here; every other item goes to the base handling.
        /// </summary>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == tsVerschieben)
            {
                Verschieben(); return;
            }
            base.OnToolstripItemClick(e);
        }


			/// <summary>
			/// Same switch as the other focus handlers, with Planung as the active box.
			/// </summary>
			private void PlanungGroupBox_GotFocus(object sender, System.EventArgs e)
		{
			if (leiharbeiter == null)	return;

			ucSuchPanel.PersonalGroupBox.Activated = false;
			AusleiheGroupBox.Activated = false;
			QualiGroupBox.Activated = false;
            PlanungGroupBox.Activated = true;
			UpdateButtons();
		}

		private void PlanungGroupBox_LostFocus(object sender, System.EventArgs e)
		{
			if(leiharbeiter == null) return;
			ucSuchPanel.PersonalGroupBox.Activated = true;
			AusleiheGroupBox.Activated = false;
			QualiGroupBox.Activated = false;
            PlanungGroupBox.Activated = false;
			UpdateButtons();
		}

		
		/// <summary>
		/// Empty area-code fields take the address popup's area code; any text already entered is
		/// kept.
		/// </summary>
		private void PopUp_ModifiedChanged(object sender, System.EventArgs e)
		{
			if (cobPrivVorw.Text == "") cobPrivVorw.Text = ucAnschrift.PopUp.Vorwahl.Text;
			if (cobPrivFaxVorw.Text == "") cobPrivFaxVorw.Text = ucAnschrift.PopUp.Vorwahl.Text;
		
		}

		public void QualifikationListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}

		private void QualiGroupBox_GotFocus(object sender, System.EventArgs e)
		{
			if (leiharbeiter == null)	return;

			ucSuchPanel.PersonalGroupBox.Activated = false;
			AusleiheGroupBox.Activated = false;
			QualiGroupBox.Activated = true;
            PlanungGroupBox.Activated = false;
			UpdateButtons();
		}

		private void QualiGroupBox_LostFocus(object sender, System.EventArgs e)
		{
			if(leiharbeiter == null) return;
			ucSuchPanel.PersonalGroupBox.Activated = true;
			AusleiheGroupBox.Activated = false;
			QualiGroupBox.Activated = false;
            PlanungGroupBox.Activated = false;
			UpdateButtons();
		}

		/// <summary>
		/// Only these three flags change; `PlanungGroupBox` keeps its state and the buttons are not
		/// recomputed here.
		/// </summary>
		private void SuchPanel_GotFocus(object sender, System.EventArgs e)
		{
			ucSuchPanel.PersonalGroupBox.Activated = true;
			QualiGroupBox.Activated = false;
			AusleiheGroupBox.Activated = false;
        }


		/// <summary>
		/// Each tab sets `aktRolle` on entry, and that role drives the permission checks that
		/// follow.
		/// </summary>
		private void tabPageDokumente_Enter(object sender, System.EventArgs e)
		{
			aktRolle = Rolle.Personal_Fremdpersonal_Dokumente;
			tabPageDokumenteSchreibgeschützt();
		}

		private void tabPageFakturadaten_Enter(object sender, System.EventArgs e)
		{
			aktRolle = Rolle.Personal_Fremdpersonal_Faktura;
            ButtonsAnpassen(ucSuchPanel.ActiveListView, tsBearbeiten);

            // Without write permission for the current role these fields are protected; nothing in
            // this handler unprotects them again.
            if (!User.Current.RolePermission(AktRolle, RoleAccess.Write))
			{
                lvAusleihe.Protected = true;
                ucKtrPicker.Protected = true;
                ucKstPicker.Protected = true;
                tbLohnkosten_min.Protected = true;
                tbSozialversicherungsnummer.Protected = true;
                tbKostensatz.Protected = true;
			}
			
		}

		private void tabPageKontakte_Enter(object sender, System.EventArgs e)
		{
			aktRolle = Rolle.Personal_Fremdpersonal_Kontakte;
			tabPageKontakteSchreibgeschützt();
		}

		private void tabPagePersonal_Enter(object sender, System.EventArgs e)
		{
			aktRolle = Rolle.Personal_Fremdpersonal_Fremdpersonal;
			tabPagePersonalSchreibgeschützt();
		}

		private void tabPageVertrauliches_Enter(object sender, System.EventArgs e)
		{
			aktRolle = Rolle.Personal_Fremdpersonal_Vertrauliches;
			tabPageVertraulichesSchreibgeschützt();
		}

		private void tabPageZeiterfassung_Enter(object sender, System.EventArgs e)
		{
			aktRolle = Rolle.Personal_Fremdpersonal_Planung;
			tabPageZeiterfassungSchreibgeschützt();
		}

		private void tbKostensatz_Validated(object sender, System.EventArgs e)
		{
            // Keeps the per-minute field at one sixtieth of the rate, e.g. 120 gives 2.
            tbLohnkosten_min.Value = tbKostensatz.Value/60;
		}

		private void tbLohnkosten_min_Validated(object sender, System.EventArgs e)
		{
			// Reverse of the above: 2 gives 120.
			tbKostensatz.Value =tbLohnkosten_min.Value * 60;
		}

		/// <summary>
		/// The mask is reloaded on a tab change only when a current user and a record exist.
		/// </summary>
		private void tcFormular_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (User.Current == null)
			{
				return;
			}
			if (leiharbeiter != null)
			{
				MaskenLaden();
			}
		}

		/// <summary>
		/// The label shows the selected area's type, or the plain word when nothing is selected or
		/// the lookup throws. In edit mode the record is also flagged as changed.
		/// </summary>
		private void ucBereich_AuswahlGeändert(object sender, System.EventArgs e)
		{
			try
			{
				if (ucBereich.Bereich != null)
				{
					laBereich.Text = ucBereich.Bereich.GetBereichTypByID(ucBereich.Bereich.typID);
				}
				else
				{
					laBereich.Text = Sprachtools.Translate("Bereich");
				}
				if (editiermodus)
				{
					DatensatzWurdeVerändert(null,null);
				}
			}
			catch (Exception)
			{
                laBereich.Text = Sprachtools.Translate("Bereich");
			}
		}

		private void ucLieferantenPicker_ContentChanged(object sender, System.EventArgs e)
		{
			if (leiharbeiter != null)
			{
				// The record is flagged modified only when the picker's ID differs from the stored
				// one; the cast goes through `object` to reach the interface.
				if (((ILieferantenPicker)(object)ucLieferantenPicker).LieferantID != leiharbeiter.LieferantID)
				{
					leiharbeiter.SetModified();
					UpdateButtons();
				}
			}
		}

		/// <summary>
		/// Same check as on content change, repeated on validation.
		/// </summary>
		private void ucLieferantenPicker_Validated(object sender, System.EventArgs e)
		{
			if (leiharbeiter != null)
			{
				if (((ILieferantenPicker)(object)ucLieferantenPicker).LieferantID != leiharbeiter.LieferantID)
				{
					leiharbeiter.SetModified();
					UpdateButtons();
				}
			}
		}

		/// <summary>
		/// In edit mode, picking a shift model needs an entry date; without one a notice is shown.
		/// With both set, the shift-type list is filled from that date.
		/// </summary>
		private void ucSM_ContentChanged(object sender, System.EventArgs e)
		{
			if (editiermodus)
			{
				try
				{
					laKeinAufbau.Visible = false;
					if (this.leiharbeiter.EintrittsDatum == null)
					{
						throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie ein Eintrittsdatum ein!"));					
					}
					if (ucSM.SchichtModell != null)
					{									

						this.cobSchichtArtAusfuellung(ucSM.SchichtModell.ID, this.leiharbeiter.EintrittsDatum.Date);
					}
				}
				catch (ApplicationException bex)
				{
					ZephirEvents.Notification(bex, Sprachtools.Translate("Eingabefehler"));			
				}
			}
		}

		/// <summary>
		/// Disposes the designer components when disposing, then always calls the base method.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
    }
}
