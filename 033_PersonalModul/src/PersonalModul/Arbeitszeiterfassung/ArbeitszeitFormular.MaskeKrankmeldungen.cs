/*
 * Part of the working-time form: it reacts to selecting permanent staff or agency workers, loads
 * the tab data for them, and handles creating, editing and deleting sick notes. PersonalAusgewählt
 * sets either personal or leiharbeiter, syncs the month and year selection, and calls MaskenLaden,
 * which loads only the visible tab unless bearbeiten is set. Sick-note actions open
 * KrankmeldungDialog and then refresh the sick-note, holiday and absence lists and the statistics,
 * depending on what the dialog reports. They also clear zeitkontogeladen so the time account
 * reloads next time. The check methods ask about month-end closing and expiring holiday claims,
 * and they set flags that block loading or lock fields.
 */
using System;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;


using PersonalModul;
using PersonalModul.PersonalEinrichtung;

using WindowsControlLibrary.Mandanten;

using Betriebskalender.Kalender;
using Betriebskalender.Betriebskalendar;

using PersonalModul.Leiharbeiter;


namespace PersonalModul.Arbeitszeiterfassung
{
	public partial class ArbeitszeitFormular : ZephirBaseForm2
	{
		#region Methods
		private void JahrUndMonatsAuswahlAktualisieren()
		{
			// The flag stays false while the radio buttons and combo boxes below are changed and
			// is set to true again only at the end.
			AnwesenheitenLaden_Aktiv = false;

			// set correct month and year settings 
			if (raAuswahlMonat.Checked)
			{
				// The three year options are read before the month handler runs, so the choice
				// made before it can be restored afterwards.
				bool LfdJahr = raLfdJahr.Checked;
				bool FolgeJahr = raFolgejahr.Checked;
				bool Monat = raAuswahlJahr.Checked;
				raAuswahlMonat_CheckedChanged(null, null);
				if (LfdJahr)
				{
					// If the option is still checked, setting Checked to true again raises no
					// CheckedChanged event, so the handler is called directly in that case.
					if (raLfdJahr.Checked)
						raLfdJahr_CheckedChanged(null, null);
					else
						raLfdJahr.Checked = true;
				}
				else if (FolgeJahr)
				{
					if (raFolgejahr.Checked)
						raFolgejahr.Checked = true;
					else
						raFolgejahr_CheckedChanged(null, null);
				}
				else if (Monat)
				{
					if (raAuswahlJahr.Checked)
						raAuswahlJahr.Checked = true;
					else
						raAuswahlJahr_CheckedChanged(null, null);
				}
			}

			// An empty strMonat leaves the month combo box as it is.
			if (raAuswahlMonat.Checked && strMonat != "")
			{
				// The items are searched only when nothing or a different entry is selected,
				// comparing by ToString. If no item matches, the current selection stays.
				if (cobMonat.SelectedIndex == -1 || cobMonat.SelectedItem.ToString() != strMonat)
					for (int I = 0; I < cobMonat.Items.Count; I++)
						if (cobMonat.Items[I].ToString().Equals(strMonat))
						{
							cobMonat.SelectedIndex = I;
							break;
						}
			}

			if (raAuswahlJahr.Checked && strJahr != "")
			{
				// The year combo box is synced the same way as the month combo box, using strJahr.
				if (cobJahr.SelectedIndex == -1 || cobJahr.SelectedItem.ToString() != strJahr)
					for (int I = 0; I < cobJahr.Items.Count; I++)
						if (cobJahr.Items[I].ToString().Equals(strJahr))
						{
							cobJahr.SelectedIndex = I;
							break;
						}
			}

			AnwesenheitenLaden_Aktiv = true;
		}

		/// <summary>
		/// Resets the form when no person is selected. It leaves editing, clears the period labels
		/// and both person references, and updates the toolbar buttons.
		/// </summary>
		private void KeinPersonalAusgewählt()
		{
			BearbeitenVerlassen(true);
			// The mask is emptied only when pageflag is false.
			if (!pageflag)
				LeereMaskeLaden(this);
			laKeineFehlzeiten.Visible = false;
			laKeineKrankmeldung.Visible = false;
			laKeineUrlaube.Visible = false;
			lalfdMonat.Text = "";
			lafolgeMonat.Text = "";
			lalaufJahr.Text = "";
			laFolgeJahr.Text = "";
			personal = null;
			leiharbeiter = null;
			bearbeiten = false;
			UpdateButtons();
		}

		/// <summary>
		/// Empty override, so copying does nothing on this form.
		/// </summary>
		protected override void Kopieren()
		{
		}

		/// <summary>
		/// Needs a selected row whose Tag holds a Krankmeldung; otherwise it returns without
		/// action.
		/// </summary>
		private void KrankmeldungBearbeiten()
		{
			if (lvKrankmeldung.SelectedItems.Count == 0 || lvKrankmeldung.SelectedItems[0].Tag == null)
				return;

			using (KrankmeldungDialog dlg = new KrankmeldungDialog(((Krankmeldung)lvKrankmeldung.SelectedItems[0].Tag), personal))
			{
				// refresh
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					// How much is reloaded depends on the dialog flags. Values taken from the
					// shift model reload the sick-note list, and holiday and absences too if
					// Angepasst is set. Angepasst alone reloads all three. Otherwise only the
					// edited row is redrawn, and only when booked notes are not being shown.
					if (dlg.Wertelautschichtmodellübernommen)
					{
						KrankmeldungLaden();
						if (dlg.Angepasst)
						{
							UrlaubLaden();
							UpdateUrlaubskonto();
							FehlzeitLaden();
						}
					}
					else if (dlg.Angepasst)
					{
						KrankmeldungLaden();
						UrlaubLaden();
						UpdateUrlaubskonto();
						FehlzeitLaden();
					}
					else if (!cbGebuchtKrank.Checked)
						UpdateKrankmeldItem(lvKrankmeldung.SelectedItems[0]);

					UpdateKrankenStatistik();
					AnwesenheitenLaden();
					// Clearing this flag makes MaskenLaden reload the time account the next time
					// its tab is shown.
					zeitkontogeladen = false;

				}
			}
		}

		/// <summary>
		/// The three calendar caching flags are switched on for the load and put back to their
		/// earlier values in finally. A call from inside MaskenLaden, which has already turned them
		/// on, therefore leaves them on for the rest of that load.
		/// </summary>
		private void KrankmeldungLaden()
		{
			// get cache settings
			bool feiertageCaching = Betriebskalendar.CacheDataFromDB_Feiertage;
			bool kalenderCaching = Betriebskalendar.CacheDataFromDB_GetBetriebskalender;
			bool arrArbtagsausfüllungCaching = Betriebskalendar.CacheDataFromDB_GetArrArbTagObjAusfuellung;

			Betriebskalendar.CacheDataFromDB_Feiertage = true;
			Betriebskalendar.CacheDataFromDB_GetBetriebskalender = true;
			Betriebskalendar.CacheDataFromDB_GetArrArbTagObjAusfuellung = true;

			try
			{
				lvKrankmeldung.Empty();

				if (personal != null)
				{
					// update caching
					Krankmeldung.HTKrankmeldungsart = null;
					// The cached sick-note types are cleared here, so they are built again for
					// this load.
					BuchungsmonatAusgeben(personal, null);

					// get data
					foreach (Krankmeldung k in new KrankListe(personal, (nurJahr) ? 0 : dtBuchungsmonat.Month,
						dtBuchungsmonat.Year, cbGebuchtKrank.Checked).KListe)
					{
						// put in list
						ListViewItem item = new ListViewItem(new string[lvKrankmeldung.Columns.Count]);
						// The Krankmeldung is kept in the row's Tag, where UpdateKrankmeldItem and
						// the edit and delete methods read it.
						item.Tag = k;
						lvKrankmeldung.Items.Add(item);

						// update
						UpdateKrankmeldItem(item);
					}

					// update crank stats
					UpdateKrankenStatistik();

					// sort
					lvKrankmeldung.SortBy(chKrankVon, true);
				}
			}
			finally
			{
				// reset caching
				Betriebskalendar.CacheDataFromDB_Feiertage = feiertageCaching;
				Betriebskalendar.CacheDataFromDB_GetBetriebskalender = kalenderCaching;
				Betriebskalendar.CacheDataFromDB_GetArrArbTagObjAusfuellung = arrArbtagsausfüllungCaching;
			}
		}

		/// <summary>
		/// Deletes the sick note of the first selected row after the user confirms. Refused
		/// deletions and ApplicationExceptions are shown as a notification instead of being passed
		/// on.
		/// </summary>
		private void KrankmeldungLöschen()
		{
			try
			{
				if (lvKrankmeldung.SelectedItems.Count == 0 ||
					lvKrankmeldung.SelectedItems[0].Tag == null)
					return;

				// A booked note may be deleted only by an admin, only for the person now shown,
				// and only if its start year equals that person's current closing year. In every
				// other case the exception below reports the refusal.
				Krankmeldung deletingOne = (Krankmeldung)lvKrankmeldung.SelectedItems[0].Tag;

				// Sind wir Admin?
				if (deletingOne.Gebucht)
				{
					// Wirklich löschen?
					if (isAdmin && personal != null && personal.ID == deletingOne.PersID
						&& deletingOne.KrankVon.Date.Year == personal.AktAbschlussJahr)
					{
						if (MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher, dass Sie diese gebuchte Krankmeldung löschen möchten?"),
								Sprachtools.Translate("Löschen"),
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Exclamation,
								MessageBoxDefaultButton.Button2)
								== DialogResult.No)
							return;
					}
					else
						throw new ApplicationException
							(Sprachtools.Translate("Gebuchte Krankmeldungen können hier nicht gelöscht werden."));
				}
				else
				{
					if (MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher, dass Sie diese Krankmeldung löschen möchten?"),
						Sprachtools.Translate("Löschen"),
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button2)
						== DialogResult.No)
						return;
				}

				// löschen
				deletingOne.Delete();

				// Fehlzeitkonto aktualisieren
				if (deletingOne.Gebucht)
				{
					// For a booked note, the closings over its whole period, from start to end
					// date, are recalculated after the delete.
					Zeitkonto.AktualisiereAbschlüsse(deletingOne.KrankVon.Date, deletingOne.KrankBis.Date, personal);
				}

				// The row is removed by its Krankmeldung object and not by its index.
				lvKrankmeldung.DeleteItem(deletingOne);
				UpdateKrankenStatistik();
				AnwesenheitenLaden();
				zeitkontogeladen = false;
			}
			catch (ApplicationException e)
			{
				ZephirEvents.Notification(e, Sprachtools.Translate("Löschen"));
			}
		}

		/// <summary>
		/// Creates a sick note for the current personal. It returns early if any control fails
		/// validation or if the annual closing was refused.
		/// </summary>
		private void KrankmeldungNeu()
		{
			if (!ValidateAllControls(this))
				return;

			if (jabVerweigert)
			{
				MessageBox.Show(this, Sprachtools.Translate("Sie müssen erst einen Jahresabschluss für diesen Mitarbeiter durchführen\num Krankmeldungen fürs neue Jahr anlegen zu können."),
					Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2);
				return;
			}

			try
			{
				// automatisch editmode einleiten
				if (personal.QueryEditmode())
					MaskenLaden();
				if (!editiermodus)
				{
					Editiermodus(true);
					SetProtected();
					bearbeiten = true;
					MaskenLaden();
					geladen = true;
				}

				// The Krankmeldung exists before the dialog opens. It is deleted again if the
				// dialog ends with anything other than OK.
				Krankmeldung newOne = new Krankmeldung(personal);
				using (KrankmeldungDialog dlg = new KrankmeldungDialog(newOne, personal))
				{
					if (dlg.ShowDialog(this) == DialogResult.OK)
					{
						// The booked filter is cleared before the reload, so the new, unbooked
						// note is listed.
						cbGebuchtKrank.Checked = false;

						if (dlg.Wertelautschichtmodellübernommen)
						{
							KrankmeldungLaden();
							if (dlg.Angepasst)
							{
								UrlaubLaden();
								UpdateUrlaubskonto();
								FehlzeitLaden();
							}
						}
						else if (dlg.Angepasst)
						{
							KrankmeldungLaden();
							UrlaubLaden();
							UpdateUrlaubskonto();
							FehlzeitLaden();
						}
						else
						{
							// put in list
							ListViewItem item = new ListViewItem(new string[lvKrankmeldung.Columns.Count]);
							item.Tag = newOne;
							// In the plain case the new row is put at position 1, then selected
							// and focused, without reloading the list.
							lvKrankmeldung.Items.Insert(1, item);
							item.Selected = true;
							item.Focused = true;

							// update
							UpdateKrankmeldItem(item);
						}
						// crank stats
						UpdateKrankenStatistik();
						AnwesenheitenLaden();

						zeitkontogeladen = false;
					}
					else
						newOne.Delete();
				}
			}
			catch (ApplicationException e)
			{
				ZephirEvents.Notification(e, Sprachtools.Translate("Neu"));
			}
		}

		/// <summary>
		/// Returns false only when the user chose to open the setup dialog now; the mask has then
		/// already been reloaded. Otherwise it returns true and records in keinBuchungsmonat
		/// whether a booking month is still missing. A missing month makes MaskenLaden skip
		/// loading.
		/// </summary>
		private bool LetzterMonatabschlussPrüfen()
		{
			if (PersonalEinrichtung.Monatsabschluss.Monatsabschluss.ErstabschlussFestlegen ||
				PersonalEinrichtung.Jahresabschluss.Jahresabschluss.ErstabschlussFestlegen)
			{
				// own database - request action
				if (MessageBox.Show(this, Sprachtools.Translate("Um mit der Zeitwirtschaft arbeiten zu können\nmüssen Sie zuerst einen aktuellen Buchungsmonat und ein Buchungsjahr festlegen.\nMöchten Sie das nun tun?"),
					Sprachtools.S_Achtung,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2)
						== DialogResult.Yes)
				{
					// launch monthly closing
					using (PersonalEinrichtungDialog dlg = new PersonalEinrichtungDialog(user, true))
					{
						// The person objects are built again from their IDs so they show any
						// change made in the setup dialog.
						dlg.ShowDialog(this);

						// update
						if (leiharbeiter != null)
							leiharbeiter = new Leiharbeiter.Leiharbeiter(leiharbeiter.ID);
						if (personal != null)
							personal = new Personal(personal.ID);
					}
					MaskenLaden();
					return false;
				}
				else
				{
					keinBuchungsmonat = true;
					return true;
				}
			}
			keinBuchungsmonat = false;
			return true;
		}

		/// <summary>
		/// Deletes in whichever group box is active, but only in edit mode. Agency workers can
		/// delete only attendance rows.
		/// </summary>
		protected override void Löschen()
		{
			if (!tsLöschen.Enabled)
				return;

			// Personal ?
			if (personal != null)
			{
				// Urlaub ?
				if (editiermodus && UrlaubGroupBox.Activated
					&& lvUrlaub.SelectedItems.Count != 0)
				{
					foreach (ListViewItem item in lvUrlaub.SelectedItems)
						UrlaubLöschen();
				}
				// Krankmeldung ?
				else if (editiermodus && KrankmeldGroupBox.Activated
					&& lvKrankmeldung.SelectedItems.Count != 0)
				{
					foreach (ListViewItem item in lvKrankmeldung.SelectedItems)
						KrankmeldungLöschen();
				}
				// Fehlzeit ?
				else if (editiermodus && FehlzeitenGroupBox.Activated
					&& lvFehlzeiten.SelectedItems.Count != 0)
				{
					foreach (ListViewItem item in lvFehlzeiten.SelectedItems)
						FehlzeitLöschen();
				}
				// Anwesenheit ?
				else if (editiermodus && AnwesenheitenGroupBox.Activated &&
					lvAnwesenheiten.SelectedItems.Count != 0)
				{
					foreach (ListViewItem item in lvAnwesenheiten.SelectedItems)
						AnwesenheitenLöschen();
				}
			}
			else if (
			// Leiharbeiter ?
			leiharbeiter != null && editiermodus && AnwesenheitenGroupBox.Activated &&
				lvAnwesenheiten.SelectedItems.Count != 0)
			{
				foreach (ListViewItem item in lvAnwesenheiten.SelectedItems)
					AnwesenheitenLöschen();
			}

		}

		/// <summary>
		/// Loads data for the selected person. With no person it empties the tab control, and with
		/// no booking month it does nothing.
		/// </summary>
		protected override void MaskenLaden()
		{
			if (leiharbeiter == null && personal == null)
			{
				LeereMaskeLaden(tcFormular);
				return;
			}

			if (keinBuchungsmonat)
				return;

			// restore state
			bool editmode = editiermodus;
			// editiermodus is false while loading and while UpdateButtons runs. The saved value is
			// put back at the end.
			editiermodus = false;

			try
			{
				Betriebskalendar.CacheDataFromDB_Feiertage = true;
				Betriebskalendar.CacheDataFromDB_GetBetriebskalender = true;
				Betriebskalendar.CacheDataFromDB_GetArrArbTagObjAusfuellung = true;

				if (personal != null)
				{
					// Each block loads only when its tab is selected, or always when bearbeiten is
					// set. Sick notes, absences and holiday need permanent staff.
					if (tcFormular.SelectedTab == tpFehlzeiten || bearbeiten)
					{
						// Krankmeldungen
						KrankmeldungLaden();
						// Fehlzeiten
						FehlzeitLaden();
						ucSuchPanel.ActiveListView.Focus();
					}
					if (tcFormular.SelectedTab == tpUrlaub || bearbeiten)
					{
						// Urlaub
						UrlaubLaden();
						ucSuchPanel.ActiveListView.Focus();
					}
				}
				if (tcFormular.SelectedTab == tpAnwesenheiten || bearbeiten)
				{
					// Anwesenheiten
					AnwesenheitenLaden();
					ucSuchPanel.ActiveListView.Focus();
				}
				// ZeitkontoLaden
				if (tcFormular.SelectedTab == tpZeitkonto && !zeitkontogeladen)
				{
					ZeitkontoLaden();
					ucSuchPanel.ActiveListView.Focus();
				}

				// Urlaubsvortrag
				if (tcFormular.SelectedTab == tpVortrag || bearbeiten)
				{
					VortragsdatenLaden();
					ucSuchPanel.ActiveListView.Focus();
				}
				if (tcFormular.SelectedTab == tpProjektstunden || bearbeiten)
				{
					// GetNullSafeID is passed both references, of which at most one is set after
					// PersonalAusgewählt.
					ucMitarbeiterRessourcen.Laden(DatensatzToolkit.GetNullSafeID(personal), DatensatzToolkit.GetNullSafeID(leiharbeiter));
					ucSuchPanel.ActiveListView.Focus();
				}
			}
			catch (Exception e)
			{
				ZephirEvents.Notification(e);
			}
			finally
			{
				// The caching flags are set to false here and are not restored to earlier values.
				Betriebskalendar.CacheDataFromDB_Feiertage = false;
				Betriebskalendar.CacheDataFromDB_GetBetriebskalender = false;
				Betriebskalendar.CacheDataFromDB_GetArrArbTagObjAusfuellung = false;
			}

			UpdateButtons();

			// restore edit mode
			editiermodus = editmode;
		}

		/// <summary>
		/// Linear search over entries 1 to 12. A name that is not found returns 0, the index of the
		/// year entry.
		/// </summary>
		private int MonatNameZuNummer(string Name)
		{
			for (int i = 1; i < 13; i++)
				if (monatsNamen[i].Equals(Name))
					return i;
			return 0;
		}

		private string MonatNummerZuName(int Num)
		{
			// monatsNamen holds "Jahr" at index 0, so month 1 to 12 is its own index; for
			// example, 3 gives monatsNamen[3].
			return monatsNamen[Num];
		}

		/// <summary>
		/// Offers to run the next month-end closing when the last one is too far back. A year or ID
		/// of 0 means there is no closing yet, and nothing is asked.
		/// </summary>
		private void MonatsabschlussPrüfen()
		{
			// get last monthend closing
			PersonalEinrichtung.Monatsabschluss.Monatsabschluss monthEnd
				= PersonalEinrichtung.Monatsabschluss.Monatsabschluss.LetzterMonatsabschluss();

			if (monthEnd.Jahr == 0 || monthEnd.ID == 0)
				return;

			// get current date
			int year = dbConn.GetDate().Year;
			int month = dbConn.GetDate().Month;

			// Examples: last closing 3 of the current year with the current month 6 gives 3 <= 3
			// and a prompt, while 4 does not. Last closing 11 of the previous year with the
			// current month 2 gives 11 - 2 = 9 and a prompt. Last closing 12 with month 2 gives
			// 10, so there is no prompt.
			if ((monthEnd.Jahr < year && monthEnd.Monat - month <= 9)
				|| (monthEnd.Jahr == year && monthEnd.Monat <= month - 3))
			{
				if (MessageBox.Show(
				this,
				Sprachtools.Translate("Ihr letzter Monatsabschluss ({0}/{1}) liegt mehr als zwei Monate zurück.\nMöchten Sie für den darauf folgenden Monat einen Abschluss durchführen?",
					monthEnd.Monat,
					monthEnd.Jahr),
					Sprachtools.S_Achtung,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					PersonalEinrichtung.PersonalEinrichtung.MonatsabschlussDialog(user);
				}
			}
		}

		/// <summary>
		/// Creates a new entry in whichever group box is active, in edit mode and for permanent
		/// staff only, and then updates the buttons.
		/// </summary>
		protected override void Neu()
		{
			if (!tsNeu.Enabled)
				return;

			if (personal != null)
			{
				// Urlaub ?
				if (editiermodus && UrlaubGroupBox.Activated)
				{
					UrlaubNeu();
					UpdateButtons();
				}
				// Krankmeldung ?
				else if (editiermodus && KrankmeldGroupBox.Activated)
				{
					KrankmeldungNeu();
					UpdateButtons();
				}
				// Fehlzeiten ?
				else if (editiermodus && FehlzeitenGroupBox.Activated)
				{
					FehlzeitNeu();
					UpdateButtons();
				}
				// Anwesenheiten ?
				else if (editiermodus && AnwesenheitenGroupBox.Activated)
				{
					AnwesenheitNeu();
					UpdateButtons();
				}
			}
		}

		/// <summary>
		/// Needs a selected row in the search panel list. Its first column marks permanent staff
		/// with "P" and agency workers with "FP". Any other value clears both references.
		/// </summary>
		private void PersonalAusgewählt(int ID)
		{
			BearbeitenVerlassen(true);

			if (ucSuchPanel.ArbeitszeitListView.SelectedItems[0].SubItems[0].Text == "P")
			{
				personal = new Personal(ID);
				leiharbeiter = null;
				laKeineFehlzeiten.Visible = false;
				laKeineKrankmeldung.Visible = false;
				laKeineUrlaube.Visible = false;
				// For agency workers the no-data labels replace the absence fields and the
				// overtime carry-over label, because those values exist only for permanent staff.
				laFehlzeit.Visible = true;
				tbFehl.Visible = true;
				tbFehlFM.Visible = true;
				tbFehlJahr.Visible = true;
				laüberstundevortrag.Visible = true;
				laüberstundenleih.Visible = false;
				SetEditable(grpAnzeigeAnwesenheit, true);
				JahrUndMonatsAuswahlAktualisieren();
			}
			else if (ucSuchPanel.ArbeitszeitListView.SelectedItems[0].SubItems[0].Text == "FP")
			{
				leiharbeiter = new Leiharbeiter.Leiharbeiter(ID);
				personal = null;
				laKeineFehlzeiten.Visible = true;
				laKeineKrankmeldung.Visible = true;
				laKeineUrlaube.Visible = true;
				laFehlzeit.Visible = false;
				tbFehl.Visible = false;
				tbFehlFM.Visible = false;
				tbFehlJahr.Visible = false;
				laüberstundevortrag.Visible = false;
				laüberstundenleih.Visible = true;
				SetEditable(grpAnzeigeAnwesenheit, true);
				JahrUndMonatsAuswahlAktualisieren();
			}
			else
			{
				leiharbeiter = null;
				personal = null;
			}
			// Their lists offer a new row only to permanent staff.
			lvKrankmeldung.AllowNew = lvFehlzeiten.AllowNew = lvUrlaub.AllowNew = personal != null;
			MaskenLaden();
		}

		/// <summary>
		/// When the expiry date for remaining holiday has been reached and last year's claims have
		/// not expired yet, the user is asked to let them expire now.
		/// </summary>
		private void RestansprüchePrüfen()
		{
			DateTime today = dbConn.GetDate();

			PersonalEinrichtung.PersonalEinrichtung persEin = PersonalEinrichtung.PersonalEinrichtung.GetPersonalEinrichtung();
			if (persEin.dateVerfall != null && persEin.dateVerfall.Date <= today
				&& !PersonalEinrichtung.Jahresabschluss.Jahresabschluss.Verfallen(today.Year - 1))
			{
				DialogResult dr = MessageBox.Show(this, Sprachtools.Translate(
						"Die Urlaubsrestansprüche verfallen am {0}.\nMöchten Sie sie jetzt verfallen lassen?",
						persEin.dateVerfall.Date.ToShortDateString())
					, Sprachtools.S_Achtung, MessageBoxButtons.YesNo,
					MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

				if (dr == DialogResult.Yes)
				{
					// The claims expire through an annual closing object for the previous year.
					PersonalEinrichtung.Jahresabschluss.Jahresabschluss jab = new PersonalEinrichtung.Jahresabschluss.Jahresabschluss(user, today.Year - 1);
					jab.RestansprücheVerfallenLassen();
					verfallenVerweigert = false;
				}
				else if (dr == DialogResult.No)
					verfallenVerweigert = true;
			}
		}

		/// <summary>
		/// Empty override, so quick print does nothing on this form.
		/// </summary>
		protected override void Schnelldrucken()
		{
		}

		/// <summary>
		/// Locks the computed overtime, hours and balance fields for both kinds of person. For
		/// agency workers it locks the whole absence and holiday tabs. For permanent staff it locks
		/// the holiday and sick totals, except that admins may edit last year's remainder and the
		/// expired days.
		/// </summary>
		private void SetProtected()
		{
			SetEditable(gbÜberstunden, false);
			SetEditable(gbArbeitsstunden, false);
			SetEditable(gbStundensaldo, false);

			tbÜberstdVortrag.Protected = true;
			tbÜberstdGenommen.Protected = true;
			tbÜberstdDiff.Protected = true;
			tbÜbersichtSollstunden.Protected = true;
			tbÜbsersichtFehlstunden.Protected = true;
			tbÜbsersichtIststunden.Protected = true;
			tbÜbersichtDiffernzstunden.Protected = true;
			tbÜbersichtüberstunden.Protected = true;

			// Leiharbeiter
			if (leiharbeiter != null)
			{
				tbStatus.Protected = true;
				SetEditable(tpFehlzeiten, false);
				SetEditable(tpUrlaub, false);
				tbUrlaubsvotrag.Protected = true;
				tbKrankentageVortrag.Protected = true;
			}
			// Personal
			else if (personal != null)
			{
				tbStatus.Protected = true;
				tbBis.Protected = true;
				tbGesamt.Protected = true;
				tbGenommen.Protected = true;
				tbResttage.Protected = true;
				tbRestVJ.Protected = !isAdmin;
				tbGenVJ.Protected = true;
				tbVerfallen.Protected = !isAdmin;
				tbUrlaubFolgejahr.Protected = true;
				tbBeanspruchtFolgejahr.Protected = true;
				tbRestFolgejahr.Protected = true;
				if (verfallenVerweigert || jabVerweigert)
				{
					tbZusatzurlaub.Protected = true;
					tbUrlaubstage.Protected = true;
				}

				tbKrankAkt.Protected = true;
				tbKrankGes.Protected = true;
				tbKrankVJ.Protected = true;
				tbKrankFolgejahr.Protected = true;
			}
		}
		#endregion
	}
}
