/*
 * Event handlers for the work-step form. When a control validates, its value is copied into the
 * work step being edited. The assembly and material lists get their add, edit and delete flows
 * through modal dialogs. Most validating handlers follow one pattern: skip protected controls,
 * write only when a work step exists and is in edit mode, and on an exception report it and cancel
 * validation so focus stays on the control. Adding to either list needs an existing Eigenleistung,
 * and a new work step must be saved first. Category synchronization pushes the subtype to the
 * copies of the work step inside one database transaction.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.Strukturen;
using PPS.Planung.Technologien;
using AGBetriebsmittelDialog = PPS.Planung.Arbeitsgänge.AGMaterialDialog;
using PPS.Planung.Technologien.Controls;
using PPS.Planung.Technologien.Logging;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary; 
using DatabaseLibrary.Base;
using WaWi.Artikel.Rabatte.Ansichten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using System.Text;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// Zusammenfassung für Arbeitsgang.
	/// </summary><since>1.0.4</since>
	public partial class ArbeitsgangFormular : ZephirBaseForm3
	{
		/// <summary>
		/// A protected box is skipped entirely. If the Bezeichnung setter throws, validation is
		/// cancelled and the focus stays in the box until the value is accepted.
		/// </summary>
		private void bezeichnungBox_Validating(object sender, CancelEventArgs e)
		{
			if (bezeichnungBox.Protected)
				return;
			try
			{
				if (arbeitsgang != null && arbeitsgang.Editiermodus)
					arbeitsgang.Bezeichnung = bezeichnungBox.Text;
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
				e.Cancel = true;
			}
		}

		private void cbBerücksichtigen_Validating(object sender, CancelEventArgs e)
		{
			if (cbBerücksichtigen.Protected)
				return;
			try
			{
				// Besides storing the flag, the change is written to the work step's history with
				// a message matching the new state, and MakeChanged marks the form as modified.
				if (arbeitsgang != null && arbeitsgang.Editiermodus)
				{
					arbeitsgang.LBSBerechnen = cbBerücksichtigen.Checked;
					Technologien.Logging.History.SaveLogInfo(
						arbeitsgang.LBSBerechnen ? Sprachtools.Translate("Die Berechnung für Beistellungen wurde aktiviert.") : Sprachtools.Translate("Die Berechnung für Beistellungen wurde deaktiviert."),
						arbeitsgang,
						HistoryTables.Arbeitsgang);
					this.MakeChanged();
				}
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
				e.Cancel = true;
			}
		}

		private void checkEigen_Validating(object sender, CancelEventArgs e)
		{
			if (checkEigen.Protected)
				return;
			try
			{
				// An exception from the CanEigen setter is reported and cancels validation, so the
				// checkbox keeps the focus.
				if (arbeitsgang != null && arbeitsgang.Editiermodus)
				{
					arbeitsgang.CanEigen = checkEigen.Checked;
					this.MakeChanged();
				}
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Fires before the check state changes and only shows a licence warning when the licence
		/// count for external processing is zero. The state itself is taken over later by
		/// checkFremd_Validating.
		/// </summary>
		private void checkFremd_MouseDown(object sender, MouseEventArgs e)
		{
			if (CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.Fremdbearbeitung) == 0)
			{
				MessageBox.Show(this, Sprachtools.Translate("Sie haben keine Lizenz für Fremdfertigung erworben.\r\n\r\nBitte wenden Sie sich an Ihren Fachhändler."), Sprachtools.Translate("Lizenzfehler"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
		}

		private void checkFremd_Validating(object sender, CancelEventArgs e)
		{
			if (checkFremd.Protected)
				return;
			try
			{
				if (arbeitsgang != null && arbeitsgang.Editiermodus)
				{
					arbeitsgang.CanFremd = checkFremd.Checked;
					this.MakeChanged();
				}
			}
			catch(Exception ex)
			{
				ZephirEvents.Notification(ex);
				e.Cancel = true;
			}
		}

		private void checkTeilbar_Validating(object sender, CancelEventArgs e)
		{
			if (checkTeilbar.Protected)
				return;
			try
			{
				// The new split state is logged to history with a text matching it.
				if (arbeitsgang != null && arbeitsgang.Editiermodus)
				{
					arbeitsgang.CanSplit = checkTeilbar.Checked;
					string message;
					if (arbeitsgang.CanSplit)
						message = Sprachtools.Translate("Der Arbeitsgang wurde als teilbar erklärt.");
					else
						message = Sprachtools.Translate("Der Arbeitsgang wurde als nicht teilbar erklärt.");
					Technologien.Logging.History.SaveLogInfo(message, arbeitsgang, HistoryTables.Arbeitsgang);
				}
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Unlike the validating handlers, this writes without checking edit mode. A selection that
		/// is not a DurchführungenArt, or a missing work step, leaves the work step unchanged.
		/// </summary>
		public void cobDurchführungen_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cobDurchführungen.SelectedItem == null) return;
			DurchführungenArt da = cobDurchführungen.SelectedItem as DurchführungenArt;
			if (da == null || arbeitsgang == null) return;
			arbeitsgang.DurchführungenArt = da;
		}

		private void freigeschaltetBox_Validating(object sender, CancelEventArgs e)
		{
			if (freigeschaltetBox.Protected)
				return;
			try
			{
				if (arbeitsgang != null && arbeitsgang.Editiermodus)
					arbeitsgang.Status = freigeschaltetBox.Checked;
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Splits the group's client height between the provider list and the tab control below it.
		/// Example: height 300 gives the list (300-90)/2 = 105, gives the tabs 300-92-105 = 103,
		/// and places the tabs at y = 105+87 = 192. Heights of 100 or less leave the layout
		/// untouched.
		/// </summary>
		private void gpFL_Resize(object sender, EventArgs e)
		{
			Size size = this.gpFL.ClientSize;
			if (size.Height > 100)
			{
				this.ucFremdleistungsanbieterliste.Height = (size.Height - 90)/2;
				this.tabControlFL.Height = size.Height - 92 - this.ucFremdleistungsanbieterliste.Height;
				this.tabControlFL.Location = new System.Drawing.Point(4, this.ucFremdleistungsanbieterliste.Height + 87);

			}
		}

		private void kategorieCob_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The handler is ignored while the form is loading, so filling the combo box does not
			// rewrite the work step.
			if (this.cobEinheitkategorie.Protected || isLoading || arbeitsgang == null)
				return;

			try
			{
				EinheitKategorie einheitkategorie = (EinheitKategorie)this.cobEinheitkategorie.SelectedItem;
				// The warning is only shown for work steps with external processing. The change
				// itself still goes ahead.
				if (arbeitsgang.CanFremd)
				{
					string bemerkung = "Bei einer Änderung der Einheitenkategorie muss die PPS-Einheit des Fremdleistungsartikel angepasst werden!";
					MessageBox.Show(this, Sprachtools.Translate(bemerkung), Sprachtools.S_Achtung, MessageBoxButtons.OK);
				}
				// The order matters here. The quantity control gets the new category first and is
				// revalidated, and only then are the category ID and the quantity in that
				// control's unit stored. An empty selection fails at the ID access and ends in the
				// catch.
				this.ucBearbeitungsmenge.EinheitKategorie = (WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie)this.cobEinheitkategorie.SelectedItem;
				ucBearbeitungsmenge_Validating(sender, null);
				this.arbeitsgang.EinheitKategorie = ((EinheitKategorie)this.cobEinheitkategorie.SelectedItem).ID;
				this.arbeitsgang.Bearbeitungsmenge = this.ucBearbeitungsmenge.WertEinheit;
			}
			catch (Exception ex)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
			}

		}

		private void lvBaugruppen_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			// Editing needs edit mode or an enabled edit button. The first selected item is used,
			// so a selection is expected. Only rows tagged with an EigenleistungBaugruppe open the
			// dialog, and the list is refilled only after OK.
			if (!editiermodus && !tsBearbeiten.Enabled) return;
			if (this.lvBaugruppen.SelectedItems[0].Tag == null)
			{
				return;
			}
			else
			{
				if (this.lvBaugruppen.SelectedItems[0].Tag is EigenleistungBaugruppe)
				{
					using (AGBaugruppenDialog agb = new AGBaugruppenDialog(this.AktArbeitsgang.Eigenleistung, (EigenleistungBaugruppe)this.lvBaugruppen.SelectedItems[0].Tag, this.AktArbeitsgang.Bearbeitungsmenge))
					{
						if (agb.ShowDialog(this) == DialogResult.OK)
							FillBaugruppenListView();
					}
				}
			}
		}

		private void lvBaugruppen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus) return;
			// Assemblies hang off the Eigenleistung, so without one there is nothing to attach
			// them to.
			if (arbeitsgang.Eigenleistung == null)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte vervollständigen Sie die Daten der Eigenleistung\nund fügen danach die Baugruppen der Eigenleistung an!"));
				return;
			}
			// An unsaved work step must be saved before assigning. Declining, or a failed
			// Speichern, aborts the add.
			if (arbeitsgang.IsNew)
			{
				if (MessageBox.Show(this, 
						Sprachtools.Translate("Bevor Sie der Eigenleistung des Arbeitsgangs eine Baugruppe zuordnen können, müssen Sie den Arbeitsgang speichern.") + "\r\n" +
						Sprachtools.Translate("Soll der Arbeitsgang jetzt gespeichert werden?"),
						Sprachtools.Translate("Baugruppe"),
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					if (!this.Speichern())
						return;
				}
				else return;
			}
			using (AGBaugruppenDialog agb = new AGBaugruppenDialog(this.AktArbeitsgang.Eigenleistung, this.AktArbeitsgang.Bearbeitungsmenge))
			{
				bool materialChanged = false;
				EigenleistungBaugruppe eb = null;
				// The dialog is reopened until it is cancelled, so several assemblies can be added
				// in a row. Each accepted one refreshes the list immediately.
				while (agb.ShowDialog(this) != DialogResult.Cancel)
				{
					eb = agb.EigenBaugruppe;
					// The non-short-circuit | always calls AddFolgeartikel, and the flag stays
					// true once any call returns true. Example: results false, true, false leave
					// it true, so the material list is refilled once after the loop.
					materialChanged = materialChanged | this.AddFolgeartikel(eb);
					FillBaugruppenListView();
				}
				if (materialChanged)
					lvMaterial.FillMaterialListView();
			}
		}

		private void lvBaugruppen_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			// Fertig is set before the early returns, so the event args are marked for every call
			// path.
			if (e != null)
				e.Fertig = true;

			if (!editiermodus || this.lvBaugruppen.SelectedItems.Count == 0)
				return;
			List<EigenleistungBaugruppe> baugruppen2delete = new List<EigenleistungBaugruppe>();
			StringBuilder sbError = new StringBuilder();
			foreach (TreeListViewItem tI in this.lvBaugruppen.SelectedItems)
			{
				try
				{
					if (tI.Tag != null && tI.Tag is EigenleistungBaugruppe)
						baugruppen2delete.Add((EigenleistungBaugruppe)tI.Tag);
				}
				catch { }
			}

			if (baugruppen2delete.Count > 0)
			{
				// The plural text depends on the number of selected rows, and the default button
				// is No. Declining returns before anything is deleted.
				if (MessageBox.Show(this, this.lvBaugruppen.SelectedIndices.Count > 1 ? Sprachtools.Translate("Sollen diese Baugruppen wirklich aufgehoben werden?") : Sprachtools.Translate("Soll diese Baugruppe wirklich aufgehoben werden?"),
					Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
					return;
				// Each assembly is deleted and then removed from the Eigenleistung. A failure does
				// not stop the loop; its message is collected and all messages are shown together
				// in one log window after the list has been refilled.
				foreach (EigenleistungBaugruppe eB in baugruppen2delete)
				{
					try
					{
						eB.Delete();
						this.arbeitsgang.Eigenleistung.RemoveEigenleistungBaugruppe(eB);
					}
					catch (Exception ex)
					{
						sbError.Append(Sprachtools.Translate("Die Baugruppe '{0}' kann nicht gelöscht werden: {1}", eB.Bezeichnung, "\r\n" + ex.Message + "\r\r\n"));
					}
				}
				FillBaugruppenListView();
				if (sbError.Length != 0)
				{
					using (EventLogWindow elw = new EventLogWindow(sbError.ToString()))
					{
						elw.Text = Sprachtools.Translate("Löschen von Baugruppen");
						elw.ShowDialog(this);
					}
				}
			}
		}

		private void lvBaugruppen_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Shows the remark of the selected assembly. Any other selection clears the text box.
			if (this.lvBaugruppen.SelectedItems.Count > 0 && this.lvBaugruppen.SelectedItems[0].Tag is EigenleistungBaugruppe)
			{
				EigenleistungBaugruppe eb = this.lvBaugruppen.SelectedItems[0].Tag as EigenleistungBaugruppe;

				if (eb != null)
					this.rtbBaugruppen.Text = eb.Bemerkung;
				else
					this.rtbBaugruppen.Text = "";
			}
			else
				this.rtbBaugruppen.Text = "";
		}

		private void lvBeistellungen_ItemChanged(object sender, ListViewEditEventArgs e)
		{
			// The Beistellung total is recalculated and shown rounded to two decimals with the
			// client's currency code. decimal.Round uses banker's rounding, so 12.345 is shown as
			// 12.34. The work step is then flagged as modified and the buttons are updated.
			this.WertBeistellungenInitialize();
			this.laWert.Text = Sprachtools.Translate("Gesamtwert:  ") + decimal.Round(arbeitsgang.Beistellwert, 2).ToString() + " " + User.Current.Mandant.Währung.WKZ;
			arbeitsgang.SetModified();
			UpdateButtons();
		}

		private void lvHalbzeug_ItemChanged(object sender, ListViewEditEventArgs e)
		{
			// A change in the semi-finished list only marks the work step modified and refreshes
			// the button state.
			arbeitsgang.SetModified();
			UpdateButtons();
		}

		private void lvMaterial_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus) return;
			if (this.lvMaterial.SelectedIndices.Count > 0)
			{
				// The row tag is cast directly, so every material row is expected to carry an
				// EigenleistungMaterial.
				EigenleistungMaterial eM = (EigenleistungMaterial)e.Item.Tag;
				if (arbeitsgang.Eigenleistung == null)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Bitte vervollständigen Sie die Daten der Eigenleistung\nund fügen danach die Ressourcen der Eigenleistung an!"));
					eM = null;
					return;
				}
				if (eM != null)
				{
					try
					{
						using (AGBetriebsmittelDialog agb = new AGBetriebsmittelDialog(this.arbeitsgang, eM))
						{
							// The update handler is attached only for the lifetime of the dialog
							// and detached before it is disposed, so later dialogs do not call
							// into this form. Only ApplicationException is caught and shown.
							agb.AddEigenleistungHandler += new AGBetriebsmittelDialog.AddEigenleistungEventHandler(agb_UpdateEigenleistungHandler);
							agb.ShowDialog(this);
							agb.AddEigenleistungHandler -= new AGBetriebsmittelDialog.AddEigenleistungEventHandler(agb_UpdateEigenleistungHandler);
						}
					}
					catch (System.ApplicationException ex)
					{
						ZephirEvents.Notification(ex.Message);
					}
				}
			}
		}

		private void lvMaterial_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			if(!this.editiermodus) return;
			if (arbeitsgang.Eigenleistung == null)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte vervollständigen Sie die Daten der Eigenleistung\n und fügen danach die Ressourcen der Eigenleistung an!"));
				return;
			}
			// This follows the same save-first rule as adding an assembly. The material dialog can
			// only be opened for a saved work step.
			if (arbeitsgang.IsNew)
			{
				if (MessageBox.Show(this, 
						Sprachtools.Translate("Bevor Sie der Eigenleistung des Arbeitsgangs ein Material zuordnen können, müssen Sie den Arbeitsgang speichern.") + "\r\n" +
						Sprachtools.Translate("Soll der Arbeitsgang jetzt gespeichert werden?"),
						Sprachtools.Translate("Material"),
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					if (!this.Speichern())
						return;
				}
				else return;
			}
			try
			{
				using (AGBetriebsmittelDialog agb = new AGBetriebsmittelDialog(this.arbeitsgang, false, null))
				{
					// The add handler is attached only while the dialog is shown.
					agb.AddEigenleistungHandler += new AGBetriebsmittelDialog.AddEigenleistungEventHandler(agbs_AddEigenleistungHandler);
					agb.ShowDialog(this); 
					agb.AddEigenleistungHandler -= new AGBetriebsmittelDialog.AddEigenleistungEventHandler(agbs_AddEigenleistungHandler);
				}
			}
			catch (System.ApplicationException ex)
			{
				ZephirEvents.Notification(ex.Message);
			}	
			
		}

		private void lvMaterial_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (e != null)
				e.Fertig = true;
			if (!editiermodus || this.lvMaterial.SelectedIndices.Count == 0)
				return;
			// Rows whose tag cannot be cast to EigenleistungMaterial are skipped by the empty
			// catch, so only real material assignments are collected.
			List<EigenleistungMaterial> materials2delete = new List<EigenleistungMaterial>();
			foreach (ListViewItem lvI in this.lvMaterial.SelectedItems)
			{
				try
				{
					materials2delete.Add((EigenleistungMaterial)lvI.Tag);
				}
				catch { }
			}
			if (MessageBox.Show(this, this.lvMaterial.SelectedIndices.Count > 1 ? Sprachtools.Translate("Sollen diese Materialzuordnungen wirklich aufgehoben werden?") : Sprachtools.Translate("Soll diese Materialzuordnung wirklich aufgehoben werden?"),
				Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;
			// Every material is deleted and removed on its own, and the list is refilled after
			// each success. An ApplicationException reports the material as undeletable, and the
			// loop continues with the next one.
			foreach (EigenleistungMaterial eM in materials2delete)
			{
				try
				{
					eM.Delete();
					this.arbeitsgang.Eigenleistung.RemoveEigenleistungMaterial(eM);
					lvMaterial.FillMaterialListView();
				}
				catch (System.ApplicationException)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Ressource kann nicht gelöscht werden!"));
				}
			}
		}

		private void lvMaterial_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Shows the remark of the selected material, or clears the text box otherwise.
			if (this.lvMaterial.SelectedItems.Count > 0 && this.lvMaterial.SelectedItems[0].Tag is EigenleistungMaterial)
			{
				EigenleistungMaterial em = this.lvMaterial.SelectedItems[0].Tag as EigenleistungMaterial;
				
				if (em != null)
						this.rtbMaterial.Text = em.Bemerkung;
				else
					this.rtbMaterial.Text = "";
			}
			else
				this.rtbMaterial.Text = "";
		}

		private void lvTechnologien_ItemActivate(object sender, EventArgs e)
		{
			// The row tag holds the technology ID. A double-click opens it only with edit
			// permission, after QueryEditmode has put it into edit mode. The finally block ends
			// edit mode again on both paths.
			if (this.lvTechnologien.SelectedItems.Count > 0 && PermSet.Edit)
			{
				Technologie tec = new Technologie((int)this.lvTechnologien.SelectedItems[0].Tag);
                try
                {
                    tec.QueryEditmode();
                    if (tec != null)
                    {
                        using (TechnologieEditForm dlg = new TechnologieEditForm(tec))
                        {
                            dlg.ShowDialog(this);
                        }
                    }
                }
                catch (Exception ex)
                {
                    tec.LeaveEditmode();
                    ZephirEvents.Notification(ex.Message);
                }
                finally
                {
                    tec.LeaveEditmode();
                }
            }
		}

		private void miKategorieSynch_Click(object sender, System.EventArgs e)
		{
			if (!tsSync.Enabled) return;
			if (AktArbeitsgang == null)
				return;
			// If the form was editing, the work step is saved and taken out of edit mode before
			// the database update. When saving fails, synchronization stops at once.
			bool UrsInEditierModus = this.editiermodus;
			if (UrsInEditierModus)
			{
				try
				{
					if (!Speichern())
						//falls nicht gespeicher wird, Prozess abbrechen.
						return;
					arbeitsgang.LeaveEditmode();
				}
				catch (System.ApplicationException ex)
				{
					System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("{0}\r\nSynchronisation abgebrochen.",ex.Message), Sprachtools.Translate("Fehler beim Speichern"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			try
			{
				ProgressDialogAsync.StartProgressbar(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Arbeitsgänge werden synchronisiert..."));
				dbConn.BeginTransaction();
				int utId = 0;
				// The subtype ID stays 0 when there is no subtype or when the subtype is the
				// work-step structure itself.
				if (AktArbeitsgang.UnterTyp != null && AktArbeitsgang.UnterTyp.StrukturID != (int)StrukturTyp.Arbeitsgang)
					utId = AktArbeitsgang.UnterTyp.StrukturID;
				// Backslashes and double quotes in the number are doubled so the value can sit
				// inside the double-quoted literal of the where clause.
				string nummer = (AktArbeitsgang.ArbeitsgangNummer + "").Replace("\\", "\\\\").Replace("\"", "\"\"");
				// Sets UNTERTYPID on every row with the same work-step number and a non-zero
				// Kopienummer, which is all copies and not the original. This runs inside the
				// transaction, which is committed on success or rolled back in the catch.
				dbConn.UpdateValues("arbeitsgang", "AARBEITSGANGNUMMER=\""+nummer+"\" AND Kopienummer<>0 ", new Parameter("UNTERTYPID", DB_Connection.NullsafeInt(utId)));
				dbConn.Commit();
			}
			catch (System.Exception ex)
			{
				ProgressDialogAsync.DisposeProgressbar();
				dbConn.Rollback();
				System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Es ist ein Fehler bei der Synchronisation aufgetreten.\r\n {0}", ex.Message));
			}
			finally 
			{
				ProgressDialogAsync.DisposeProgressbar();
				// If the save above ended edit mode, the work step is reloaded and edit mode is
				// entered again, so the user keeps editing as before.
				if (UrsInEditierModus && !arbeitsgang.Editiermodus) // Wurde der Editiermodus durch Speichern beendet, wiederherstellen.
				{
					this.ArbeitsgangLaden(arbeitsgang.ID);
					this.Bearbeiten();
				}	
			}	
		}

		private void miRessourcenSynch_Click(object sender, System.EventArgs e)
		{
			// Resource synchronization is left entirely to Synchronisieren.
			this.Synchronisieren();
		}
	}
}
