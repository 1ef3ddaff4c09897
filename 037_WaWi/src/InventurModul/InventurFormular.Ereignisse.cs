/*
 * Event handlers and helpers for the inventory form, covering the target storage picker, transfer
 * documents, count lists, custom combo drawing and the long-running start and close steps.
 * StartInventur, AbschlussInventur and ZLBestimmen take a ZephirBackgroundWorker and its
 * DoWorkEventArgs and report progress, messages and cancellation through that worker. Each of them
 * disables the TimerThreadManager timer first and re-enables it in a finally block. Work that
 * touches list views is marshalled to the UI thread, through Invoke or InvokeIfRequired, before
 * the worker side uses it. The two worker pickers share one screen position, and a flag records
 * which one is in use.
 */
namespace InventurModul
{
	using WindowsControlLibrary.Misc;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Data.SqlClient;
	using System.Windows.Forms;
	using WindowsControlLibrary;
	using Projekt = ProjektModul.Projekt;
	using Lager = WaWi.Artikel.Lagerverwaltung.Lager;
	using Point = System.Drawing.Point;
	using Rectangle = System.Drawing.Rectangle;
	using PersonalModul;
	using WindowsControlLibrary.Globalization;
	using Inventur = WaWi.Artikel.Inventur.Inventur;

	public partial class InventurFormular : ZephirBaseForm
	{
		#region Ereignise

		#region iControl Ereignise

		/// <summary>
		/// Rejects the chosen area if its store is locked (checked through the store's default
		/// area's default place) or the area itself is locked (checked through the area's default
		/// place), before the place list is touched.
		/// </summary>
		private void ucZielLagerVorgabe_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if (ucZielLagerVorgabe.LagerBereich != null)
			{
				if (WaWi.Artikel.Lagerverwaltung.LagerPlatz.GetLagerSperre(ucZielLagerVorgabe.LagerBereich.Lager.DefaultBereich.DefaultLagerPlatz.ID)
					|| WaWi.Artikel.Lagerverwaltung.LagerPlatz.GetLagerBereichSperre(ucZielLagerVorgabe.LagerBereich.DefaultLagerPlatz.ID))
					throw new System.InvalidOperationException(Sprachtools.Translate("Das ausgewählte Ziellager/Lagerbereich ist gesperrt und kann nicht verwendet werden!"));
			}
			cobZielLagerplatzVorgabe.Items.Clear();
			// The combo stays protected unless at least one non-default place is added. For
			// example, an area holding only its default place leaves the combo empty and
			// protected.
			cobZielLagerplatzVorgabe.Protected = true;
			if (ucZielLagerVorgabe.LagerBereich != null)
			{
				foreach (WaWi.Artikel.Lagerverwaltung.LagerPlatz lp in ucZielLagerVorgabe.LagerBereich.Lagerplätze)
				{
					if (!lp.IsDefault)
					{
                        cobZielLagerplatzVorgabe.Items.Add(lp);
                        cobZielLagerplatzVorgabe.Protected = false;
					}
				}
			}
		}
		private void lvUmlagerungsBelegListe_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lvUmlagerungsBelege.SelectedItems.Count > 0)
			{
				// Only the first selected document is shown, and its positions are read from the
				// UmlagerungsBeleg kept in the item's Tag.
				IList Artikelpositionen = ((UmlagerungsBeleg) lvUmlagerungsBelege.SelectedItems[0].Tag).Artikelpositionen;
				LvUmlagerungsBelegArtikelListeLaden(Artikelpositionen);
			}
		}
		private void lvUmlagerungsliste_Click(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}
		private void lvUmlagerungsliste_Leave(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}
		private void buZähllisten_Click(object sender, System.EventArgs e)
		{
			if (this.aktInventur != null)
			{
				// Opens the selection dialog only for a loaded inventory. The dialog's option
				// values are cast to the local ZähllistenAuswahlArt and AufzählungsArt enums
				// before the lists are determined.
				WaWi.Artikel.Inventur.ZähllistenAuswahlFormular daten = new WaWi.Artikel.Inventur.ZähllistenAuswahlFormular(user);
				if (daten.ShowDialog(this) == DialogResult.OK)
				{
					ZähllistenBestimmen(new ZähllistenOption { art = (ZähllistenAuswahlArt)daten.option.art.ID, aufzählungsart = (AufzählungsArt)daten.option.aufzählungsart, anzahl = daten.option.anzahl, zählerID = daten.option.zählerID });
					// The tab page is added only when it is missing, so repeated runs do not add
					// it twice.
					if (!this.tcFormular.TabPages.Contains(tabPageZähllisten))
					{
						this.tcFormular.TabPages.Add(tabPageZähllisten);
					}
					ZähllistenLaden();
				}
			}
		}
		private void lvZähllisten_ItemActivate(object sender, System.EventArgs e)
		{
			// A status whose integer value is 0 blocks editing, as does an empty selection.
			if (lvZähllisten.SelectedItems.Count == 0 || (int)this.aktInventur.Status == 0)
				return;
			// If the form is not editing yet, it tries to enter edit mode when the permission set
			// allows it, and gives up if edit mode is still off afterwards.
			if (this.editiermodus == false)
			{
				if (PermSet.Edit)
					Bearbeiten();
				if (this.editiermodus == false)
				{
					return;
				}
			}
			Zählliste zl = (Zählliste)lvZähllisten.SelectedItems[0].Tag;
			ZähllisteDlg daten = new ZähllisteDlg(zl, this.editiermodus, aktInventur);
			if (daten.ShowDialog(this) == DialogResult.OK)
			{  
				lvZähllisten.SelectedItems[0].Tag = daten.zählliste;
                lvZähllisten.SelectedItems[0].SubItems[chZLNummer.Index].Text = daten.Nummer;
				if (daten.Zähler != null)
				{
					lvZähllisten.SelectedItems[0].SubItems[chZLZähler.Index].Text = daten.Zähler.VollName;
					zl.ZählerID = daten.Zähler.ID;
				}
				else
				{
					lvZähllisten.SelectedItems[0].SubItems[chZLZähler.Index].Text = "";
					// With no counter chosen, the column is blanked and the list's ZählerID is set
					// to -1.
					zl.ZählerID = -1;
				}
				lvZähllisten.SelectedItems[0].SubItems[chZLDatum.Index].Text = daten.Zähldatum.Date.ToShortDateString();
                zl.Zähldatum = daten.Zähldatum;
                zl.Nummer = daten.Nummer;
				zl.Update();
				// The inventory is marked modified, and the buttons refreshed, only when the list
				// reports a change after Update.
				if (zl.modified)
				{
					this.aktInventur.modified = true;
					UpdateButtons();
				}
				LvZähllistePositionLaden(zl);
			}
		}
		private void lvZähllisten_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lvZähllisten.SelectedItems.Count > 0 && lvZähllisten.SelectedItems[0].Tag != null)
			{
				Zählliste zl = (Zählliste)lvZähllisten.SelectedItems[0].Tag;
				LvZähllistePositionLaden(zl);
			}
		}
		private void lvZähllisten_Click(object sender, EventArgs e)
		{
			// The edit menu item shows only with a selection and a loaded inventory whose status
			// is not Fertig.
			miZähllistenBearbeiten.Visible = (lvZähllisten.SelectedItems.Count != 0 
				&& this.aktInventur != null 
				&& this.aktInventur.Status != WaWi.Artikel.Inventur.StatusTyp.Fertig); 
			UpdateButtons();
		}
		private void lvZähllisten_Leave(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}
		private void tcFormular_Click(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}
		private void cobArt_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			// An index of -1 means there is no item to draw.
			if (e.Index == -1)
				return;
			
			Color MyColor = e.ForeColor;
			// Items at indexes 1 and 2 always get a light gray background, even when selected. All
			// other items use the default background, which reflects selection.
			if ((e.Index == 1) ||
				(e.Index == 2))
			{
       			// Hintergrund zeichnen
				using (SolidBrush hintergrund = new SolidBrush(Color.LightGray))
				{
					e.Graphics.FillRectangle(
						hintergrund,
						e.Bounds
						);
				}
			}
			else
			{
				// Hintergrund zeichnen
				e.DrawBackground();
			}

			// Text zeichnen
			using (SolidBrush textBrush = new SolidBrush(MyColor))
			{
				e.Graphics.DrawString(
					this.cobArt.Items[e.Index].ToString(),
					e.Font,
					textBrush,
					e.Bounds
					);
			}

		}
		private void lvZähllisten_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.F4)
			{
				// Return and F4 act like activating the item. Null is passed as the EventArgs,
				// which ItemActivate does not read.
				lvZähllisten_ItemActivate(sender, null);
			}
		}
		private void tcFormular_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			loadTabPage();
		}

		#endregion

		#region Weiteres
		
		private void GetItems()
		{
			// Copies the list view items into AL while holding a lock on the list view.
			// AbschlussInventur calls this through Invoke so its loop walks this copy instead of
			// the control.
			lock(lvZähllisten)
			{
				AL.Clear();
				foreach (ListViewItem item in lvZähllisten.Items)
				{
					AL.Add(item);
				}
			}
		}
		// Inventur/Lagerbuchung starten
		public void StartInventur(ZephirBackgroundWorker worker, DoWorkEventArgs e)
		{
			try
			{
				// Saves the selection that matches the inventory type, and other types do nothing.
				// Any exception is shown through the worker and cancels it, and the finally block
				// re-enables the timer.
				TimerThreadManager.DisableTimer();
				if (aktInventur.Art == WaWi.Artikel.Inventur.Art.Normalinventur)
				{
					worker.DoWorkEventArgs = e;
					aktInventurauswahl.Save(worker);
				}
				else
				{
					if (aktInventur.Art == WaWi.Artikel.Inventur.Art.Lagerbuchung)
					{
						worker.DoWorkEventArgs = e;
						aktLagerbuchungAuswahl.Save(worker);
					}
				}
			}
			catch (Exception ex)
			{
				worker.ShowMessageBox(ex.Message, "Fehler", MessageBoxIcon.Error);
				worker.Cancel = true;
			}
			finally
			{
				TimerThreadManager.EnableTimer();
			}
		}
		public void AbschlussInventur(ZephirBackgroundWorker worker, DoWorkEventArgs e)
		{
			try
			{
				TimerThreadManager.DisableTimer();
				if (aktInventur.Art == WaWi.Artikel.Inventur.Art.Normalinventur)
				{
					// Variant IDs are read before the lists are closed, because the stock update
					// after the loop needs them.
					Dictionary<int, int> VListe = FIXIt.GetVariantenIDs(dbConn,aktInventur.InventurID);
					
						try
						{
							// If the rows cannot be locked, the user is told, the worker is
							// cancelled and the method returns. The finally block still calls
							// ReleaseLock.
							if (!FIXIt.LockRows(dbConn,aktInventur.InventurID))
							{
								worker.ShowMessageBox(Sprachtools.Translate("Die Inventur ist bereits durch einen anderen Benutzer gesperrt.\rBitte versuchen sie zu einem späteren Zeitpunkt ihre Inventur abzuschließen."),
									Sprachtools.Translate("Inventursperre"), MessageBoxIcon.Information);
								worker.CancelAsync();
								return;
							}

							Invoke(new MethodInvoker(GetItems));

							foreach (ListViewItem item in AL)
							{
								Zählliste zähl = (Zählliste)item.Tag;
								zähl.Lagerbewegungen = this.LbwAktualisieren;
								// Each count list is closed with the current stock-movement
								// correction setting. An abort rolls back any open transaction and
								// returns without the stock update or commit.
								zähl.Abschliessen(worker, this.IWaktualisieren);
								if (worker.Aborted)
								{
									if (dbConn.InTransaction)
										dbConn.Rollback();
									return;
								}
							}
							
							FIXIt.UpdateBestand_LV_BA(dbConn,VListe);
							FIXIt.LB_Korr_Liste(dbConn,aktInventur.InventurID,aktInventur.InventurNr.ToString());
							// Commits only after every list is closed and the stock and correction
							// lists are updated. Any failure rolls back and rethrows.
							dbConn.Commit();
						}
						catch(Exception ex)
						{
							dbConn.Rollback();
							throw(ex);
						}
						finally
						{
							FIXIt.ReleaseLock(dbConn);
						}
					
				}
				else
				{
					if (aktInventur.Art == WaWi.Artikel.Inventur.Art.Lagerbuchung)
					{
						int count = 0;
						// Progress counts every position, but only those marked Gebucht are
						// rebooked. With 5 positions of which 2 are booked, the text still ends at
						// "5 von 5".
						int outOf = umlagerungsliste.Artikelpositionen.Count;
						worker.SetMaximum(outOf);
						
						foreach (UmlagerungsListeTag ult in umlagerungsliste.Artikelpositionen)
						{
							if (ult.Gebucht)
							{
								ult.Umbuchen(aktInventur);
							}
							count++;
							worker.SetText(count + " von " + outOf + " Positionen umgebucht");
							worker.Increment(1);
						}
					}
				}
			}
			catch (ApplicationException ex)
			{
				worker.ShowMessageBox(ex.Message, "Fehler", MessageBoxIcon.Error);
				worker.Cancel = true;
			}
			finally
			{
				TimerThreadManager.EnableTimer();
			}

		}
		public bool LbwKorrigieren
		{
			get
			{
				return this.LbwAktualisieren;
			}
			set
			{
				// Keeps the field and the checkbox in step.
				LbwAktualisieren = value;
				this.cbLbw.Checked = value;
			}
		}
		public void ZLBestimmen(ZephirBackgroundWorker worker, DoWorkEventArgs e)
		{
			MethodInvoker del = null;

			try
			{
				if (del == null)
				{
					// The whole generation runs inside this delegate on the UI thread, because it
					// clears and refills list views. Its return on abort leaves only the delegate,
					// so the outer finally still re-enables the timer.
					del = delegate
					{
						TimerThreadManager.DisableTimer();
						worker.SetText("Zähllisten werden generiert ...");
						// Deleting the old lists and inserting the new ones share one transaction,
						// so an abort or exception restores the previous lists.
						dbConn.BeginTransaction();
						List<Zählliste> zähllisten;
						try
						{
						// Vorhandene Zählisten löschen
						Zählliste.Delete(user, aktInventur.InventurID);
						//Neue Zähllisten erstellen
						zähllisten = Zähllisten(zopt, worker);

						int count = 0;
						lvZähllisten.Items.Clear();
						foreach (Zählliste item in zähllisten)
						{
							worker.SetValue(0);
							worker.SetText(count + " von " + zähllisten.Count + " Zählliste(n) gespeichert");
							count++;
							// Lists are numbered from 1 in generation order.
							item.Nummer = count.ToString();
							item.aufzählart = AufzählungsArtBestimmen();
							item.Insert();
							item.SetZählistenID(worker);
							if (worker.Aborted)
							{
								dbConn.Rollback();
								return;
							}
						}
						dbConn.Commit();
						}
						catch
						{
							if (dbConn.InTransaction)
								dbConn.Rollback();
							throw;
						}
						// The list view is refilled only after a successful commit. An abort
						// returns before this point.
						worker.Cancel = true;
						UpdatelvZählliste(zähllisten);
						lvZähllistePositionen2.Items.Clear();
					};
				}
				InvokeIfRequired(this, del);
			}
			finally
			{
				TimerThreadManager.EnableTimer();
			}
		}
		#endregion

		#region Eingabeteil Anzeigelogik
		private void cbSollVorgabe_Click(object sender, System.EventArgs e)
		{
			// Target-quantity preset and value print exclude each other: checking one unchecks the
			// other.
			if (cbWertDruck.Checked)
				cbWertDruck.Checked = false;
		}
		private void cbWertDruck_Click(object sender, System.EventArgs e)
		{
			if (cbSollVorgabe.Checked)
				cbSollVorgabe.Checked = false;
		}
		private void cbNulldiffernz_Click(object sender, System.EventArgs e)
		{
			LvDifferenzlisteLaden();
		}
		private void miStart_Click(object sender, System.EventArgs e)
		{
			// The menu item starts only from status Bearbeitung, and only when the start/close
			// button is enabled.
			if (buStartAbschluss.Enabled && aktInventur != null && aktInventur.Status == WaWi.Artikel.Inventur.StatusTyp.Bearbeitung)
				Start();
		}
		private void miAbschluss_Click(object sender, System.EventArgs e)
		{
			// Closing requires status Laufend and the enabled start/close button.
			if (buStartAbschluss.Enabled && aktInventur != null && aktInventur.Status == WaWi.Artikel.Inventur.StatusTyp.Laufend)
				Abschluss();
		}
		private void tbNummer_TextChanged(object sender, System.EventArgs e)
		{
			if (!this.tbNummer.Protected)
			{
				int x;
				// An error is shown only for non-empty text that does not parse as an int. Empty
				// or numeric text clears it.
				if (int.TryParse(tbNummer.Text, out x))
					this.errorProvider1.Clear();
				else if (tbNummer.Text.Length > 0)
					this.errorProvider1.SetError(tbNummer ,"Inventurnummern dürfen Zahlen enthalten!");
				else
					this.errorProvider1.Clear();
			}
		}
		#endregion
		private void InventurFormular_Load(System.Object sender, System.EventArgs e)
		{
			this.buÄnderungen.Visible = true;
		}
		#endregion

		#region Hilfsfunktionen
		// Whether the user picker stands for the worker: Visible is false for both pickers while
		// another tab page is shown.
		private bool bearbeiterIstBenutzer;
		private void SetBearbeiterPicker(Inventur akt)
		{
			// Chooses the user picker when the stored worker ID is recognised as a user ID, and
			// otherwise the person picker. The user picker is moved onto the person picker's
			// position so both occupy one spot.
			bearbeiterIstBenutzer = Inventur.CheckIFUserID(akt.BearbeiterID);
			if (bearbeiterIstBenutzer)
			{
				upBearbeiter.Top = ucBearbeiter.Top;
				upBearbeiter.Left = ucBearbeiter.Left;
				ucBearbeiter.Visible = false;
				upBearbeiter.Visible = true;
				upBearbeiter.DatensatzID = akt.BearbeiterID;
			}
			else
			{
				upBearbeiter.Visible = false;
				ucBearbeiter.Visible = true;
				ucBearbeiter.DatensatzID = akt.BearbeiterID;
			}
		}
		private void SetBearbeiterPicker(int bid)
		{
			// This overload always treats the ID as a user ID.
			bearbeiterIstBenutzer = true;
			upBearbeiter.Top = ucBearbeiter.Top;
			upBearbeiter.Left = ucBearbeiter.Left;
			ucBearbeiter.Visible = false;
			upBearbeiter.Visible = true;
			upBearbeiter.DatensatzID = bid;
		}
		private int GetBearbeiterFromPicker()
		{
			// The picker shown decides whether a person ID or a user ID is returned.
			if (!bearbeiterIstBenutzer)
			{
				return ucBearbeiter.PersID;
			}
			else
			{
				return upBearbeiter.UserID;
			}
		}

		/// <summary>
		/// Shows the ÄnderungsHistorie Dialog for history content
		/// </summary>
		/// <returns>void</returns>
		protected override void ÄnderungsHistorie()
		{
			WindowsControlLibrary.Änderungsverfolgung.HistoryAnzeigeDialog ha = new WindowsControlLibrary.Änderungsverfolgung.HistoryAnzeigeDialog(aktInventur.History);
			ha.ShowDialog();
		}

		/// <summary>
		/// Shows the ÄnderungsÜbersicht Dialog for history content. 
		/// </summary>
		/// <returns>void</returns>
		protected override void ÄnderungsÜbersicht()
		{
			WindowsControlLibrary.Änderungsverfolgung.ÄnderungsübersichtFormular histo = new WindowsControlLibrary.Änderungsverfolgung.ÄnderungsübersichtFormular(WindowsControlLibrary.Änderungsverfolgung.HistoryModul.Inventur);
			histo.ShowDialog();
		}

		private void InvokeIfRequired(Control c, Delegate funktion)
		{
			if (c.InvokeRequired)
			{
				// Invoke runs the delegate synchronously on the control's thread. Otherwise
				// DynamicInvoke is called with no arguments, so the delegate must take no
				// parameters.
				c.Invoke(funktion);
			}
			else
			{
				funktion.DynamicInvoke(null);
			}
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			// Components are disposed only on an explicit dispose, and the base form always
			// disposes itself afterwards.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

	}
}
