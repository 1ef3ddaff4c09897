/*
 * Manages the absence parts of the working-time form: the year-selection option and year combo,
 * prompts for overdue month and year closings and for expiring leave remainders, and the sick-note
 * and vacation lists with their summary fields. The check methods answer through the flags
 * jabVerweigert, verfallenVerweigert and keinBuchungsmonat, and the create, edit and delete
 * methods read the first two to refuse work until the user has acted. After any change to a sick
 * note or vacation, the lists and totals are rebuilt from new KrankListe or Urlaubsliste objects.
 * AnwesenheitenLaden is then called and zeitkontogeladen is cleared, so the time account counts as
 * not loaded.
 */
using System;
using WindowsControlLibrary.Misc;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using Betriebskalender.Betriebskalendar;
using System.Data.SqlClient;
using PersonalModul.Arbeitszeiterfassung;
using WindowsControlLibrary.SpecialControls;


namespace PersonalModul
{
	public partial class ArbeitszeitFormular : WindowsControlLibrary.ZephirBaseForm
	{
		#region Events
		/// <summary>
		/// Only the transition to checked does anything. The other date-mode options are cleared
		/// and month selection is switched on, so the month and year combos become editable and the
		/// date field is locked. The month combo is then refilled.
		/// </summary>
		private void raAuswahlJahr_CheckedChanged(object sender, System.EventArgs e)
		{
			if (raAuswahlJahr.Checked)
			{
				raAktDatum.Checked = false;
				raAuswahlDatum.Checked = false;
				raLfdJahr.Checked = false;
				raFolgejahr.Checked = false;
				raLfdMonat.Checked = false;
				raFolgemonat.Checked = false;
				raAuswahlMonat.Checked = true;
				ucDateAnzeige.Protected = true;
				if (raAuswahlMonat.Checked)
				{
					cobMonat.Protected = false;
				}
				else
				{
					cobMonat.Protected = true;
				}
				cobJahr.Protected = false;
				ComboMonateLaden();
			}
		}

		/// <summary>
		/// The year combo only drives a reload while month selection is active, refreshing first
		/// the month list and then the attendances for the new year.
		/// </summary>
		private void cobJahr_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (raAuswahlMonat.Checked && cobMonat.Text.Length >= 0)
			{
				ComboMonateLaden();
				AnwesenheitenLaden();
			}
		}
		#endregion
		/// <summary>
		/// Compares the database server's year with the last annual closing year. A result of 0
		/// from LetzterJahresabschluss means no closing is recorded, so no prompt is shown. For a
		/// last closing in year N the prompt first appears in year N+4. When the prompt is not
		/// shown, jabVerweigert keeps its previous value.
		/// </summary>
		private void JahresabschlussPrüfen()
		{
			int dbJahr = dbConn.GetDate().Year;
			int pJahr = Jahresabschluss.LetzterJahresabschluss();
			if (pJahr > 0 && dbJahr > pJahr + 3)
			{ // Nach 3 Jahren
				DialogResult res;
				res = MessageBox.Show(Sprachtools.Translate("Ihr letzter Jahresabschluss liegt mehr als zwei Jahre zurück.\nMöchten Sie nun einen Abschluss durchführen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (res == DialogResult.Yes)
				{
					// Accepting opens the closing dialog and clears the block. Refusing sets
					// jabVerweigert, which makes KrankmeldungNeu and UrlaubNeu refuse new entries.
					PersonalEinrichtung.AbschlussDialog(user);
					this.jabVerweigert = false;
				}
				else if (res == DialogResult.No)
				{
					this.jabVerweigert = true;
				}
			}
		}

		private void RestansprüchePrüfen()
		{
			// The database date is used rather than the workstation clock, both for the expiry
			// comparison and for choosing the previous year.
			DateTime datAkt = dbConn.GetDate();
			PersonalEinrichtung pe = PersonalEinrichtung.GetPersonalEinrichtung();
			// The prompt only appears once the configured expiry date has been reached and the
			// remainders of the previous year have not already been expired.
			if (pe.dateVerfall != null && pe.dateVerfall.Date <= datAkt && !(Jahresabschluss.Verfallen(datAkt.Year - 1)))
			{
				DialogResult Res;
				Res = MessageBox.Show(Sprachtools.Translate("Die Urlaubsrestansprüche verfallen am {0}.\nMöchten Sie sie jetzt verfallen lassen?", pe.dateVerfall.Date.ToShortDateString()), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (Res == DialogResult.Yes)
				{
					Jahresabschluss ja = new Jahresabschluss(user, datAkt.Year - 1);
					// Yes expires last year's remainders through a Jahresabschluss for that year.
					// No sets verfallenVerweigert, which blocks creating, editing and deleting
					// vacations until this check is answered with Yes.
					ja.RestansprücheVerfallenLassen();
					this.verfallenVerweigert = false;
				}
				else if (Res == DialogResult.No)
				{
					this.verfallenVerweigert = true;
				}
			}
		}

		private Boolean LetzterMonatabschlussPrüfen()
		{
			// Returns false only when the user agreed and the setup dialog was shown, because the
			// mask has then been reloaded. Returns true when no setup is needed or the user
			// declined; in the declined case keinBuchungsmonat is set.
			if (Monatsabschluss.ErstabschlussFestlegen || Jahresabschluss.ErstabschlussFestlegen)
			{
				DialogResult res;
				res = MessageBox.Show(Sprachtools.Translate("Um mit der Zeitwirtschaft arbeiten zu können\nmüssen Sie zuerst einen aktuellen Buchungsmonat und ein Buchungsjahr festlegen.\nMöchten Sie das nun tun?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (res == DialogResult.Yes)
				{
					PersonalEinrichtungDialog pe = new PersonalEinrichtungDialog(user, true);
					pe.ShowDialog();
					// The employee or temporary worker is re-read by ID after the dialog so that
					// settings changed there are reflected before MaskenLaden rebuilds the mask.
					if (leiharbeiter != null)
					{
						this.leiharbeiter = new Leiharbeiter(leiharbeiter.ID);
					}
					if (personal != null)
					{
						this.personal = new Personal(personal.ID);
					}
					MaskenLaden();
					return false;
				}
				else
				{
					this.keinBuchungsmonat = true;
					return true;
				}
			}
			this.keinBuchungsmonat = false;
			return true;
		}

		private void MonatsabschlussPrüfen()
		{
			Monatsabschluss ma = Monatsabschluss.LetzterMonatsabschluss();
			// Returns early when no month closing is recorded yet, signalled by a zero year or ID.
			if (ma.Jahr == 0 || ma.ID == 0)
			{ // Ma wurde noch nicht abgeschlossen
				return;
			}
			int dbJahr;
			int dbMonat;
			DateTime datAkt = dbConn.GetDate();
			dbJahr = datAkt.Year;
			dbMonat = dbConn.GetDate().Month;
			// Same year: the prompt appears when the last closed month is at least three below the
			// current one, e.g. current month 5 and last closing 2 gives 2 <= 2. Earlier year: the
			// month difference is tested, e.g. last closing 11 and current month 2 gives 11 - 2 =
			// 9, which triggers the prompt.
			if (ma.Jahr < dbJahr && ma.Monat - dbMonat <= 9 || (ma.Jahr == dbJahr && ma.Monat <= dbMonat - 3))
			{ //nach 3 Monaten
				DialogResult res;
				res = MessageBox.Show(Sprachtools.Translate("Ihr letzter Monatsabschluss ({0}/{1}) liegt mehr als zwei Monate zurück.\nMöchten Sie für den darauf folgenden Monat einen Abschluss durchführen?", ma.Monat, ma.Jahr), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (res == DialogResult.Yes)
				{
					// Unlike the annual check, the answer is not stored, so refusing blocks
					// nothing.
					PersonalEinrichtung.MonatsabschlussDialog(user);
				}
			}
		}
		#region Methoden für Krankmeldung
		/// <summary>
		/// Läd die Krankmeldungen
		/// </summary>
		private void KrankmeldungLaden(bool gebucht)
		{
			// The three calendar caching switches are global, so their current values are saved
			// here. They are switched on while the list is built, and the finally block restores
			// them even when loading throws.
			bool mFT = Betriebskalendar.CacheDataFromDB_Feiertage;
			bool mBKA = Betriebskalendar.CacheDataFromDB_GetBetriebskalender;
			bool mARA = Betriebskalendar.CacheDataFromDB_GetArrArbTagObjAusfuellung;

			Betriebskalendar.CacheDataFromDB_Feiertage = true;
			Betriebskalendar.CacheDataFromDB_GetBetriebskalender = true;
			Betriebskalendar.CacheDataFromDB_GetArrArbTagObjAusfuellung = true;
			try
			{
				lvKrankmeldung.Empty();
				Krankmeldung.HTKrankmeldungsart = null;
				// The gebucht argument selects booked or unbooked sick notes, matching the
				// cbGebuchtKrank filter.
				KrankListe lis = new KrankListe(personal, gebucht);
				foreach (Krankmeldung krank in lis.KListe)
				{
					// One empty string per column makes every SubItems index exist, which
					// UpdateKrankmeldItem relies on when it writes by column index.
					ListViewItem lvi = new ListViewItem(new string[lvKrankmeldung.Columns.Count]);
					lvi.Tag = krank;
					lvKrankmeldung.Items.Add(lvi);
					UpdateKrankmeldItem(lvi);
				}
				UpdateKrankenStatistik();
				lvKrankmeldung.SortBy(chKrankVon, true);
			}
			finally
			{
				Betriebskalendar.CacheDataFromDB_Feiertage = mFT;
				Betriebskalendar.CacheDataFromDB_GetBetriebskalender = mBKA;
				Betriebskalendar.CacheDataFromDB_GetArrArbTagObjAusfuellung = mARA;
			}
		}

		/// <summary>
		/// Läd den Dialog um eine neue Krankmeldung anzulegen
		/// </summary>
		private void KrankmeldungNeu()
		{
			// The checks run in order: control validation first, then the annual-closing block.
			// Only after both pass is the form put into edit mode and the dialog opened.
			if (!ValidateAllControls(this))
			{
				return;
			}
			if (jabVerweigert)
			{
				MessageBox.Show(Sprachtools.Translate("Sie müssen erst einen Jahresabschluss für diesen Mitarbeiter durchführen\num Krankmeldungen fürs neue Jahr anlegen zu können."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
				return;
			}
			try
			{
				// When QueryEditmode reports true, the mask is reloaded before continuing.
				if (personal.QueryEditmode())
				{
					MaskenLaden();
				}
				// Edit mode is entered only once. Protection is set, the editing flag is raised
				// and the mask is reloaded before geladen marks it as loaded.
				if (!editiermodus)
				{
					Editiermodus(true);
					SetProtected();
					bearbeiten = true;
					MaskenLaden();
					geladen = true;
				}
				Krankmeldung Krank = new Krankmeldung(personal);
				KrankmeldungDialog kDia = new KrankmeldungDialog(Krank, personal);
				if (kDia.ShowDialog() == DialogResult.OK)
				{
					// Resetting the filter to unbooked raises cbGebuchtKrank_CheckedChanged only
					// when the box was checked. WinForms fires CheckedChanged only on an actual
					// change, and that handler then reloads the list.
					cbGebuchtKrank.Checked = false;
					// A split or adjusted dialog result may have changed several entries, so the
					// lists are reloaded. Adjusted results also refresh vacation, the leave
					// account and absences. A plain new entry is inserted as the second row,
					// selected and filled in place.
					if (kDia.split)
					{
						KrankmeldungLaden(cbGebuchtKrank.Checked);
						if (kDia.Angepasst)
						{
							UrlaubLaden(cbGebucht.Checked);
							UpdateUrlaubskonto();
							FehlzeitLaden(cbGebuchtFehlzeit.Checked);
						}
					}
					else if (kDia.Angepasst)
					{
						KrankmeldungLaden(cbGebuchtKrank.Checked);
						UrlaubLaden(cbGebucht.Checked);
						UpdateUrlaubskonto();
						FehlzeitLaden(cbGebuchtFehlzeit.Checked);
					}
					else
					{
						ListViewItem lvi = new ListViewItem(new string[lvKrankmeldung.Columns.Count]);
						lvi.Tag = Krank;
						lvKrankmeldung.Items.Insert(1, lvi);
						lvi.Selected = true;
						lvi.Focused = true;
						UpdateKrankmeldItem(lvi);
					}
					UpdateKrankenStatistik();
					this.AnwesenheitenLaden();
					this.zeitkontogeladen = false;
				}
				else
				{
					// Cancelling discards the newly created sick note through Delete.
					Krank.Delete();
				}
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Neu"));
			}
		}

		/// <summary>
		/// Ruft den Krankmeldungsdialog mit der ausgewählten Krankmeldung auf
		/// </summary>
		private void KrankmeldungBearbeiten()
		{
			// Without a selection, or with a row that has no sick note attached, there is nothing
			// to edit.
			if (lvKrankmeldung.SelectedItems.Count == 0)
			{
				return;
			}
			if (lvKrankmeldung.SelectedItems[0].Tag == null)
			{
				return;
			}
			Krankmeldung Krank = (Krankmeldung)lvKrankmeldung.SelectedItems[0].Tag;
			KrankmeldungDialog kDia = new KrankmeldungDialog(Krank, personal);
			if (kDia.ShowDialog() == DialogResult.OK)
			{
				if (kDia.split)
				{
					KrankmeldungLaden(cbGebuchtKrank.Checked);
					if (kDia.Angepasst)
					{
						UrlaubLaden(cbGebucht.Checked);
						UpdateUrlaubskonto();
						FehlzeitLaden(cbGebuchtFehlzeit.Checked);
					}
				}
				else if (kDia.Angepasst)
				{
					KrankmeldungLaden(cbGebuchtKrank.Checked);
					UrlaubLaden(cbGebucht.Checked);
					UpdateUrlaubskonto();
					FehlzeitLaden(cbGebuchtFehlzeit.Checked);
				}
				else
				{
					// In the booked view the edited row is not refreshed in place; only the
					// statistics and attendances below are updated.
					if (!cbGebuchtKrank.Checked)
					{
						UpdateKrankmeldItem(lvKrankmeldung.SelectedItems[0]);
					}
				}
				UpdateKrankenStatistik();
				this.AnwesenheitenLaden();
				this.zeitkontogeladen = false;
			}
		}

		/// <summary>
		/// Löscht die ausgewählte Krankmeldung
		/// </summary>
		private void KrankmeldungLöschen()
		{
			try
			{
				if (lvKrankmeldung.SelectedItems.Count == 0 || lvKrankmeldung.SelectedItems[0].Tag == null)
				{
					return;
				}
				Krankmeldung Krank = (Krankmeldung)lvKrankmeldung.SelectedItems[0].Tag;
				// A booked sick note may only be deleted by an admin, for the employee currently
				// shown, and only when it starts in that employee's current closing year.
				// Otherwise the thrown exception is shown as a notification by the catch below.
				if (Krank.Gebucht && ((!(isAdmin) || !(personal != null && personal.ID == Krank.PersID)) || Krank.KrankVon.Date.Year != personal.AktAbschlussJahr))
				{
					throw new ApplicationException(Sprachtools.Translate("Gebuchte Krankmeldungen können hier nicht gelöscht werden."));
				}
				if (Krank.Gebucht)
				{
					// Booked entries get a warning-style confirmation and unbooked ones a plain
					// question. Answering No leaves everything unchanged.
					if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie diese gebuchte Krankmeldung löschen wollen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
					{
						return;
					}
				}
				else
				{
					if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie diese Krankmeldung löschen wollen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
					{
						return;
					}
				}
				Krank.Delete();
				// For a booked note the closings over its date range are recalculated after
				// deletion. This uses the values still held by the in-memory object.
				if (Krank.Gebucht)
				{
					Zeitkonto.AktualisiereAbschlüsse(Krank.KrankVon.Date, Krank.KrankBis.Date, personal);
				}
				lvKrankmeldung.DeleteItem(Krank);
				UpdateKrankenStatistik();
				this.AnwesenheitenLaden();
				this.zeitkontogeladen = false;
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Löschen"));
			}
		}

		/// <summary>
		/// Aktualisiert die Krankmeldungsstatistik
		/// </summary>
		public void UpdateKrankenStatistik()
		{
			KrankListe lis = new KrankListe(personal);
			// TageAkt returns the days of the current year at index 0 and of the following year at
			// index 1. The previous-year field adds the employee's carried-over sick days, and the
			// total sums all three fields.
			tbKrankAkt.Value = lis.TageAkt()[0];
			tbKrankFolgejahr.Value = lis.TageAkt()[1];
			tbKrankVJ.Value = lis.TageVJ() + personal.KranktageVortrag;
			tbKrankGes.Value = tbKrankAkt.Value + tbKrankVJ.Value + tbKrankFolgejahr.Value;
		}

		/// <summary>
		/// Aktualisiert die übergebene Krankmeldung mit den Werten aus der DB
		/// </summary>
		public void UpdateKrankmeldItem(ListViewItem lvi)
		{
			// A null item is ignored. Null dates are shown as empty text instead of being
			// formatted.
			if (lvi != null)
			{
				Krankmeldung Krank = (Krankmeldung)lvi.Tag;
				lvi.SubItems[chKrankVon.Index].Text = Krank.KrankVon == null ? "" : Krank.KrankVon.Date.ToShortDateString();
				lvi.SubItems[chKrankBis.Index].Text = Krank.KrankBis == null ? "" : Krank.KrankBis.Date.ToShortDateString();
				lvi.SubItems[chKrankMeldArt.Index].Text = Krank.Krankmeldungsart;
				lvi.SubItems[chKrankBemerkungen.Index].Text = Krank.Bemerkungen;
			}
		}
		#endregion

		#region KrankmeldungGroupbox-Events
		private void lvKrankmeldung_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}

		private void lvKrankmeldung_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			KrankmeldungBearbeiten();
		}

		private void lvKrankmeldung_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			KrankmeldungNeu();
		}

		private void lvKrankmeldung_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			KrankmeldungLöschen();
		}

		private void KrankmeldGroupBox_GotFocus(object sender, EventArgs e)
		{
			// Focus changes are ignored while neither an employee nor a temporary worker is
			// loaded. Otherwise only this group box is marked active, and the button states
			// follow.
			if (personal == null && leiharbeiter == null)
			{
				return;
			}
			ucSuchPanel.PersonalGroupBox.Activated = false;
			UrlaubGroupBox.Activated = false;
			KrankmeldGroupBox.Activated = true;
			FehlzeitenGroupBox.Activated = false;
			AnwesenheitenGroupBox.Activated = false;
			UpdateButtons();
		}

		private void KrankmeldGroupBox_LostFocus(object sender, EventArgs e)
		{
			if (personal == null && leiharbeiter == null)
			{
				return;
			}
			// Losing focus hands activation back to the personal group box of the search panel.
			ucSuchPanel.PersonalGroupBox.Activated = true;
			UrlaubGroupBox.Activated = false;
			KrankmeldGroupBox.Activated = false;
			FehlzeitenGroupBox.Activated = false;
			AnwesenheitenGroupBox.Activated = false;
			UpdateButtons();
		}

		private void cbGebuchtKrank_CheckedChanged(object sender, System.EventArgs e)
		{
			// With no employee loaded there is nothing to filter. The checkbox state becomes the
			// gebucht argument.
			if (personal == null)
			{
				return;
			}
			KrankmeldungLaden(cbGebuchtKrank.Checked);
		}
		#endregion

		#region Methoden für Urlaub
		/// <summary>
		/// Läd die Urlaubstage
		/// </summary>
		private void UrlaubLaden(bool gebucht)
		{
			lvUrlaub.Empty();
			// li fills the list view. lip is always the unbooked list used for the account
			// figures; when gebucht is false the same object is reused instead of querying twice.
			Urlaubsliste li = new Urlaubsliste(personal, gebucht);
			Urlaubsliste lip = gebucht ? new Urlaubsliste(personal, false) : li;
			foreach (Urlaub u in li.UListe)
			{
				ListViewItem lvi = new ListViewItem(new string[lvUrlaub.Columns.Count]);
				lvi.Tag = u;
				lvUrlaub.Items.Add(lvi);
				UpdateUrlaubItem(lvi);
			}
			UpdateUrlaubskonto(lip);
			tbUrlaubstage.Value = personal.AnzUtage;
			tbZusatzurlaub.Value = personal.Zusatzurlaub;
			lvUrlaub.SortBy(chVon1, true);
		}

		/// <summary>
		/// Läd den Dialog um einen neuen Urlaub anzulegen
		/// </summary>
		private void UrlaubNeu()
		{
			// Checks run in a fixed order: validation, annual closing, then expired remainders.
			// After those come a shift model, a positive total, and the remaining-days rules.
			if (!ValidateAllControls(this))
			{
				return;
			}
			if (this.jabVerweigert)
			{
				MessageBox.Show(Sprachtools.Translate("Sie müssen erst einen Jahresabschluss für diesen Mitarbeiter durchführen\n um Urlaub fürs neue Jahr anlegen zu können."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			if (this.verfallenVerweigert)
			{
				MessageBox.Show(Sprachtools.Translate("Sie müssen erst die Resttage verfallen lassen um Urlaub anlegen zu können."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				// Re-running the expiry check gives the user another chance to clear
				// verfallenVerweigert before trying again.
				RestansprüchePrüfen();
				return;
			}
			try
			{
				// A vacation cannot be created without at least one shift model row for the
				// employee.
				if (personal.DataTableLvSchichtModell().RowCount == 0)
				{
					throw new ApplicationException(Sprachtools.Translate("Es kann kein Urlaub angelegt werden.\nBitte wählen Sie zuerst ein Schichtmodell aus."));
				}
				if (tbGesamt.Value <= 0)
				{
					throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie die Anzahl der Urlaubstage ein\nsonst können Sie keinen Urlaub anlegen."));
				}
				else if (tbResttage.Value == 0 && tbRestFolgejahr.Value > 0)
				{
					if (MessageBox.Show(Sprachtools.Translate("Es stehen keine Urlaubstage mehr zur Verfügung.\nWenn Sie jetzt einen Urlaub anlegen muss später unter Umständen\nUrlaubsvorschuss gewährt werden."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
					{
						return;
					}
				}
				else if (tbResttage.Value == 0 && tbRestFolgejahr.Value == 0)
				{
					MessageBox.Show(Sprachtools.Translate("Sie können keinen Urlaub mehr anlegen da keine Urlaubstage mehr zur Verfügung stehen und kein Vorschuss möglich ist."), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
				if (personal.QueryEditmode())
				{
					MaskenLaden();
				}
				if (!editiermodus)
				{
					Editiermodus(true);
					SetProtected();
					bearbeiten = true;
					MaskenLaden();
					geladen = true;
				}
				Urlaub Urlaub = new Urlaub(personal);
				Urlaubsdialog uDia = new Urlaubsdialog(Urlaub, personal);
				if (uDia.ShowDialog(this) == DialogResult.OK)
				{
					// After a new vacation the view is switched to unbooked and fully reloaded
					// rather than inserting a single row.
					cbGebucht.Checked = false;
					UrlaubLaden(false);
					UpdateUrlaubskonto();
					this.AnwesenheitenLaden();
					this.zeitkontogeladen = false;
				}
				else
				{
					// Cancelling discards the new vacation object through Delete.
					Urlaub.Delete();
				}
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Neuer Urlaub"));
			}

		}

		/// <summary>
		/// Ruft den Urlaubsdialog mit dem ausgewählten Urlaub auf
		/// </summary>
		private void UrlaubBearbeiten()
		{
			if (lvUrlaub.SelectedItems.Count == 0)
			{
				return;
			}
			if (lvUrlaub.SelectedItems[0].Tag == null)
			{
				return;
			}
			// The same expiry block as in UrlaubNeu also prevents editing.
			if (this.verfallenVerweigert)
			{
				MessageBox.Show(Sprachtools.Translate("Sie müssen erst die Resttage verfallen lassen um einen Urlaub bearbeiten zu können."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				RestansprüchePrüfen();
				return;
			}
			Urlaub Urlaub = (Urlaub)lvUrlaub.SelectedItems[0].Tag;
			Urlaubsdialog uDia = new Urlaubsdialog(Urlaub, personal);
			if (uDia.ShowDialog() == DialogResult.OK)
			{
				// A split vacation becomes several entries, so the whole list is reloaded;
				// otherwise only the selected row is refreshed.
				if (uDia.Split)
				{
					UrlaubLaden(cbGebucht.Checked);
				}
				else
				{
					UpdateUrlaubItem(lvUrlaub.SelectedItems[0]);
				}
				UpdateUrlaubskonto();
				this.AnwesenheitenLaden();
				this.zeitkontogeladen = false;
			}
		}

		/// <summary>
		/// Löscht den ausgewählten Urlaub
		/// </summary>
		public void UrlaubLöschen()
		{
			if (lvUrlaub.SelectedItems.Count == 0)
			{
				return;
			}
			if (lvUrlaub.SelectedItems[0].Tag == null)
			{
				return;
			}
			if (this.verfallenVerweigert)
			{
				MessageBox.Show(Sprachtools.Translate("Sie müssen erst die Resttage verfallen lassen um Urlaub löschen zu können."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				RestansprüchePrüfen();
				return;
			}
			try
			{
				string meldung = "";
				Urlaub Urlaub = (Urlaub)lvUrlaub.SelectedItems[0].Tag;
				// Non-admins can never delete a booked vacation. Admins are blocked only for the
				// displayed employee's vacation in a year other than that employee's current
				// closing year.
				if (Urlaub.gebucht && (!(isAdmin) || (personal != null && personal.ID == Urlaub.PersID && Urlaub.Urlaubsjahr != personal.AktAbschlussJahr)))
				{
					throw new ApplicationException(Sprachtools.Translate("Gebuchte Urlaube können hier nicht gelöscht werden."));
				}
				if (Urlaub.gebucht)
					meldung = "gebuchten ";
				// The word for booked is joined into the text before translation, so booked and
				// unbooked deletions use different message texts.
				if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher, dass Sie den " + meldung + "Urlaub löschen wollen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					Urlaub.Delete();
					lvUrlaub.DeleteItem(Urlaub);
					if (Urlaub.gebucht)
					{
						// Deleting a booked vacation returns its length to the previous-year
						// remainder. That is saved, and the closings over its date range are
						// recalculated.
						personal.RestVJ += Urlaub.Urlaubslänge;
						personal.SaveUrlaub();
						Zeitkonto.AktualisiereAbschlüsse(Urlaub.DateVon.Date, Urlaub.DateBis.Date, personal);
					}
					UpdateUrlaubskonto();
					this.AnwesenheitenLaden();
					this.zeitkontogeladen = false;
				}
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Löschen"));
			}
		}

		/// <summary>
		/// Aktualisiert den übergebenen Urlaub mit den Werten aus der DB
		/// </summary>
		public void UpdateUrlaubItem(ListViewItem lvi)
		{
			if (lvi != null)
			{
				Urlaub Urlaub = (Urlaub)lvi.Tag;
				lvi.SubItems[chKürzel.Index].Text = Urlaub.Kürzel;
				lvi.SubItems[chUrlaubsjahr.Index].Text = Urlaub.Urlaubsjahr.ToString();
				lvi.SubItems[chVon1.Index].Text = Urlaub.DateVon == null ? "" : Urlaub.DateVon.Date.ToShortDateString();
				lvi.SubItems[chBis1.Index].Text = Urlaub.DateBis == null ? "" : Urlaub.DateBis.Date.ToShortDateString();
				lvi.SubItems[chbeantragteTage.Index].Text = Urlaub.Beantragt;
				lvi.SubItems[chUrlaubsvertretung.Index].Text = Urlaub.Vertretung == null ? "" : Urlaub.Vertretung.VollName;
				lvi.SubItems[chBemerkungen1.Index].Text = Urlaub.Bemerkungen;
			}
		}

		/// <summary>
		/// Aktualisiert die Urlaubskontodaten
		/// </summary>
		public void UpdateUrlaubskonto()
		{
			// This overload always works from a fresh list of unbooked vacations.
			UpdateUrlaubskonto(new Urlaubsliste(personal, false));
		}

		/// <summary>
		/// Aktualisiert die Urlaubskontodaten
		/// </summary>
		public void UpdateUrlaubskonto(Urlaubsliste Urlaubsliste)
		{
			// Genommen holds days taken this year at index 0, from the previous year at index 1,
			// and claimed for the following year at index 2.
			decimal[] werte = Urlaubsliste.Genommen;
			tbGenommen.Value = werte[0];
			tbRestVJ.Value = personal.RestVJ + Vortragsdaten.VortragUrlaub(personal);
			tbGenVJ.Value = werte[1];
			// A negative previous-year value is moved into this year's figure, e.g. 10 and -2
			// become 8 and 0.
			if (tbGenVJ.Value < 0)
			{
				tbGenommen.Value += tbGenVJ.Value;
				tbGenVJ.Value = 0;
			}
			tbVerfallen.Value = Math.Min(0, personal.verfallenerUrl);
			tbGesamt.Value = Urlaubsliste.Gesamt;
			tbResttage.Value = Urlaubsliste.Resttage;
			// WarnFarbe marks the remaining days once they reach zero or less.
			tbResttage.ForeColor = WarnFarbe(Urlaubsliste.Resttage <= 0);
			tbUrlaubFolgejahr.Value = personal.AnzUtage;
			tbBeanspruchtFolgejahr.Value = werte[2];
			// The next-year remainder is the yearly allowance minus days already claimed for that
			// year, e.g. 30 - 5 = 25.
			tbRestFolgejahr.Value = personal.AnzUtage - werte[2];
			tbRestFolgejahr.ForeColor = WarnFarbe(tbRestFolgejahr.Value <= 0);
		}
		#endregion

		#region UrlaubGroupbox-Events
		private void tbUrlaubstage_Validated(object sender, System.EventArgs e)
		{
			// The entered yearly allowance is written to the employee object, and the account is
			// recalculated so the totals and remainders show it at once.
			personal.AnzUtage = tbUrlaubstage.Value;
			UpdateUrlaubskonto();
		}
		#endregion
	}
}
