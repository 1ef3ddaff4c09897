/*
 * Manages the vacation and time-account parts of the working-time form for whichever of personal
 * or leiharbeiter is loaded, with personal taken first where both are tested. Deleting or creating
 * a vacation runs through confirmation dialogs and the flags verfallenVerweigert and
 * jabVerweigert, then refreshes the vacation account and attendances and clears zeitkontogeladen
 * so the time account is rebuilt on its next load. ZeitkontoLaden fills the year combo from the
 * yearly closings and computes target, actual, absence, difference, overtime and balance figures
 * for the open month after the last monthly closing, the month after it and the closing year.
 * ÜbersichtsComboBoxMonatLaden and ÜbersichtsZeitKontoLoden read that year combo to list closed
 * months and show one month's stored account. Verwerfen discards pending changes and reloads the
 * masks.
 */
using System;
using System.Collections;
using System.Windows.Forms;


using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;

using PersonalModul.PersonalEinrichtung;
using PersonalModul.PersonalEinrichtung.Jahresabschluss;
using PersonalModul.PersonalEinrichtung.Monatsabschluss;

namespace PersonalModul.Arbeitszeiterfassung
{
	/// <summary>
	/// Zusammenfassende Beschreibung für ArbeitszeitFormular.
	/// </summary>
	/// 
	public partial class ArbeitszeitFormular : ZephirBaseForm2
	{
		/// <summary>
		/// Deletes the vacation held in the Tag of the first selected list item; with nothing
		/// selected or no Tag it returns without any message.
		/// </summary>
		public void UrlaubLöschen()
		{
			if(lvUrlaub.SelectedItems.Count == 0 || lvUrlaub.SelectedItems[0].Tag == null) { return; }

			// While the forfeit of remaining days is still refused, deletion is blocked: the user
			// is told why, RestansprüchePrüfen is started so the refusal can be resolved, and the
			// method returns without deleting.
			if(verfallenVerweigert)
			{
				MessageBox.Show(this,Sprachtools.Translate("Sie müssen erst die Resttage verfallen lassen um Urlaub löschen zu können."),
					Sprachtools.S_Hinweis,MessageBoxButtons.OK,MessageBoxIcon.Information);

				RestansprüchePrüfen();
				return;
			}

			// Only ApplicationException is caught, which covers the booked-vacation refusal below,
			// and it is shown as a notification titled "Löschen"; other exception types propagate
			// to the caller.
			try
			{
				string zusatz = "";

				Urlaub u = (Urlaub)lvUrlaub.SelectedItems[0].Tag;

				// ein Gebuchter Urlaub kann nur von einem Mitarbeiter des Personalmodul-Administrators bzw.
				// dem BeschäftigungsAdministrator aus dem Personalmodul gelöscht werden.
				// Sollte der Urlaub ein Urlaub aus dem begonnenen Abschlussjahr sein, soll dieser allerdings gelöscht werden können
				if(u.gebucht)
				{
					// A booked vacation is refused for non-admins, and also for admins when it
					// belongs to the loaded employee and its vacation year differs from the
					// employee's current closing year. Example: admin, Urlaubsjahr N,
					// AktAbschlussJahr N+1 gives a refusal; Urlaubsjahr N+1 is allowed. With no
					// employee loaded, an admin passes.
					if(!isAdmin || (personal != null && personal.ID == u.PersID && u.Urlaubsjahr != personal.AktAbschlussJahr))
					{
						throw new ApplicationException(Sprachtools.Translate("Gebuchte Urlaube können hier nicht gelöscht werden."));
					}
				}

				if(u.gebucht)
				{
					// The trailing space lets the text fill the {0} slot of the question so it
					// reads "gebuchten Urlaub" or plain "Urlaub".
					zusatz = Sprachtools.Translate("gebuchten ");
				}

				// Button2 makes "No" the default, so pressing Enter does not delete.
				if(MessageBox.Show(this,Sprachtools.Translate("Sind Sie sicher, dass Sie den {0}Urlaub löschen wollen?",new object[]{zusatz}),
					Sprachtools.Translate("Löschen"),MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					// löschen...
					u.Delete();
					// The record is deleted first and the list row removed after it, so an
					// exception from Delete leaves the row visible.
					lvUrlaub.DeleteItem(u);

					// For a booked vacation its length is credited back to the employee's
					// remaining previous-year days, saved, and the closings over its date span
					// recalculated; this branch uses personal directly.
					if(u.gebucht)
					{
						// Resturlaub wieder einbuchen...
						personal.RestVJ += u.Urlaubslänge;
						personal.SaveUrlaub();
						// Only the date parts are passed, so the time of day in DateVon and
						// DateBis plays no role in the recalculation.
						Zeitkonto.AktualisiereAbschlüsse(u.DateVon.Date,u.DateBis.Date,personal);
					}


					// Urlaubskonto aktualisieren
					UpdateUrlaubskonto();
					// Anwesenheiten aktualisieren
					AnwesenheitenLaden();
					// Zeitkonto kann beim nächsten Ladevorgang aktualisiert werden.
					zeitkontogeladen = false;
				}
			}
			catch(ApplicationException ex)
			{
				ZephirEvents.Notification(ex,Sprachtools.Translate("Löschen"));
			}
		}

		/// <summary>
		/// Creates a new vacation through Urlaubsdialog after a chain of guards: control
		/// validation, refused yearly closing, refused forfeit, missing shift model, missing
		/// entitlement and used-up remaining days; the first failing guard stops the method.
		/// </summary>
		private void UrlaubNeu()
		{
			// Stops silently when any control on the form fails its validation.
			if(!this.ValidateAllControls(this)) { return; }

			// Ein neuer Urlaub kann nur angelegt werden, wenn der Mitarbeiter einen Abschluss durchgeführt hat.
			// Dieser darf *nicht* verweigert worden sein
			if(jabVerweigert)
			{
				MessageBox.Show(this,Sprachtools.Translate("Sie müssen erst einen Jahresabschluss für diesen Mitarbeiter durchführen\n um Urlaub fürs neue Jahr anlegen zu können."),
					Sprachtools.S_Hinweis	,MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}

			// Same forfeit rule as in UrlaubLöschen: RestansprüchePrüfen is offered and the method
			// returns without creating anything.
			if(verfallenVerweigert)
			{
				MessageBox.Show(this,Sprachtools.Translate("Sie müssen erst die Resttage verfallen lassen um Urlaub anlegen zu können."),
					Sprachtools.S_Hinweis,MessageBoxButtons.OK,MessageBoxIcon.Information);

				RestansprüchePrüfen();
				return;
			}

			// The shift-model and entitlement refusals are thrown as ApplicationException and
			// shown as a notification titled "Neuer Urlaub".
			try
			{
				// Vorher muss ein Schichtmodell existieren
				if(personal.DataTableLvSchichtModell().RowCount == 0)
				{
					// No rows in the employee's shift-model table means no vacation can be
					// created.
					throw new ApplicationException(Sprachtools.Translate("Es kann kein Urlaub angelegt werden.\nBitte wählen Sie zuerst ein Schichtmodell aus."));
				}

				// Es muss ein Urlaubsanspruch existieren
				if(tbGesamt.Value <= 0)
				{
					// An entitlement of zero or below stops creation.
					throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie die Anzahl der Urlaubstage ein\nsonst können Sie keinen Urlaub anlegen."));
				}

				// Die Resttage prüfen
				if((tbResttage.Value == 0) && (tbRestFolgejahr.Value > 0) &&
					(MessageBox.Show(this,Sprachtools.Translate("Es stehen keine Urlaubstage mehr zur Verfügung.\nWenn Sie jetzt einen Urlaub anlegen muss später unter Umständen\nUrlaubsvorschuss gewährt werden."),
					Sprachtools.S_Hinweis,MessageBoxButtons.OKCancel,MessageBoxIcon.Information,MessageBoxDefaultButton.Button2) == DialogResult.Cancel))
				{
					// The dialog is only shown when no remaining days are left but next-year days
					// exist, because && stops evaluating earlier; OK continues as an advance on
					// next year, Cancel ends here.
					return;
				}
				// With neither remaining nor next-year days there is no advance possible, so
				// creation is refused; any nonzero remaining count skips both checks.
				if((tbResttage.Value == 0) && (tbRestFolgejahr.Value == 0))
				{
					MessageBox.Show(this,Sprachtools.Translate("Sie können keinen Urlaub mehr anlegen da keine Urlaubstage mehr zur Verfügung stehen und kein Vorschuss möglich ist."),
						Sprachtools.S_Achtung,
						MessageBoxButtons.OK,MessageBoxIcon.Stop);
						return; 
				}

				// Falls nötig aus der Datenbank aktualisieren
				if(personal.QueryEditmode())
				{
					MaskenLaden();	// Die Masken werden auch gesperrt wenn sie von jemand anderem noch bearbeitet werden.
				}

				// Falls das Bearbeiten nicht anderweitig freigegeben wurde -> bearbeiten setzen
				if(!editiermodus)
				{
					// When edit mode was not yet granted, the form enters it first, applies
					// protection, marks itself as editing and reloads the masks, so the dialog
					// works on current, locked data.
					this.Editiermodus(true);
					// Sperren, falls nötig
					this.SetProtected();
					bearbeiten = true;
					this.MaskenLaden();
					geladen = true;
				}

				// The new Urlaub is handed to the dialog; if the dialog is not confirmed, Delete
				// is called on it in the else branch.
				Urlaub u = new Urlaub(personal);
				// The using block disposes the dialog after either outcome.
				using(Urlaubsdialog dialog = new Urlaubsdialog(u,personal))
				{
					if(dialog.ShowDialog(this) == DialogResult.OK)
					{
						// ... Urlaub neu berechnen...
						cbGebucht.Checked = false;
						// After a confirmed dialog the booked filter is cleared and the vacation
						// list reloaded so the new entry appears, followed by the same refresh
						// sequence as after a deletion.
						UrlaubLaden();

						// Urlaubskonto aktualisieren
						UpdateUrlaubskonto();
						// Anwesenheiten aktualisieren
						AnwesenheitenLaden();
						// Zeitkonto kann beim nächsten Ladevorgang aktualisiert werden.
						zeitkontogeladen = false;
					}
					else
					{
						u.Delete();
					}
				}
			}
			catch(ApplicationException ex)
			{
				ZephirEvents.Notification(ex,Sprachtools.Translate("Neuer Urlaub"));
			}
		}

		/// <summary>
		/// Fills the month combo with the names of months that have a monthly closing in the year
		/// chosen in the year combo.
		/// </summary>
		private void ÜbersichtsComboBoxMonatLaden()
		{
			cobÜbersichtMonat.Items.Clear();
			int[] lieferalleabschlüsse;
			int ConvYear = 0;

			//Testen, ob kann eine Person angezeigt wird
			if (personal != null)
			{
				if(cobÜbersichtJahr.Text.Length > 0)
				{
					// int.Parse throws on non-numeric text and nothing here catches it.
					ConvYear = int.Parse(cobÜbersichtJahr.Text); 
				}
			}
			// If neither personal nor leiharbeiter is loaded, ConvYear stays 0 and the method ends
			// at the next check with an emptied combo.
			if (leiharbeiter != null)
			{
				if(cobÜbersichtJahr.Text.Length > 0)
				{
					ConvYear = int.Parse(cobÜbersichtJahr.Text); 
				}
			}
			// Returns for a year of 0, meaning nothing was parsed, or any value up to 2, leaving
			// the month combo empty.
			if (ConvYear <= 2) { return; }

			// Die Monatsabschlüße für das gewählte Jahr holen.
			lieferalleabschlüsse = Monatsabschluss.AlleAbschlüsseDesJahres(ConvYear);
			if(lieferalleabschlüsse != null)
			{
				// i runs from Length down to 1, so the index Length-i runs 0 to Length-1 and
				// months are added in array order. Example: Length 3 reads indices 0, 1, 2.
				for (int i = lieferalleabschlüsse.Length; i > 0; i--)
				{
					string monat = MonatNummerZuName(lieferalleabschlüsse[lieferalleabschlüsse.Length-i]);
					// Duplicate month names are skipped.
					if(!cobÜbersichtMonat.Items.Contains(monat)) { cobÜbersichtMonat.Items.Add(monat); }
				}
			}
		}

		/// <summary>
		/// Shows the stored time-account figures for the month and year picked in the overview
		/// combos; nothing changes unless both have text.
		/// </summary>
		private void ÜbersichtsZeitKontoLoden()
		{
			if(cobÜbersichtJahr.Text.Length > 0 && cobÜbersichtMonat.Text.Length > 0)
			{
				int convJahr = 0;
				int convMonat = 0;
				if(cobÜbersichtJahr.Text.Length > 0)
				{
					convJahr = int.Parse(cobÜbersichtJahr.Text);
				}

				if(cobÜbersichtMonat.Text.Length > 0)
				{
					convMonat = MonatNameZuNummer(cobÜbersichtMonat.Text);
					// Schutz vor nicht existierendem Monatsnamen
					if(convMonat == 0) { return; }
				}

				if (personal != null)
				{
					// Each entry overwrites the text boxes, so with several entries the last one
					// is shown, and with none the boxes keep their previous values.
					foreach(Zeitkonto z in new ZeitkontoListe(personal,convJahr,convMonat).ZeitKontoListe)
					{
						tbÜbersichtSollstunden.Text   = Zeitkonto.StundenToString(z.sollstundenmonat);
						tbÜbsersichtIststunden.Text   = Zeitkonto.StundenToString(z.iststundenmonat);
						tbÜbsersichtFehlstunden.Text  = Zeitkonto.StundenToString(z.fehlstundenmonat);
						tbÜbersichtDiffernzstunden.Text = Zeitkonto.StundenToString(z.stundendiffernzmonat);
						tbÜbersichtüberstunden.Text   = Zeitkonto.StundenToString(z.überstundenvortrag);
					}
				}
				else if(leiharbeiter != null)
				{
					// Same display for a temp worker; reached only when no employee is loaded.
					foreach(Zeitkonto z in new ZeitkontoListe(leiharbeiter,convJahr,convMonat).ZeitKontoListe)
					{
						tbÜbersichtSollstunden.Text   = Zeitkonto.StundenToString(z.sollstundenmonat);
						tbÜbsersichtIststunden.Text   = Zeitkonto.StundenToString(z.iststundenmonat);
						tbÜbsersichtFehlstunden.Text  = Zeitkonto.StundenToString(z.fehlstundenmonat);
						tbÜbersichtDiffernzstunden.Text = Zeitkonto.StundenToString(z.stundendiffernzmonat);
						tbÜbersichtüberstunden.Text   = Zeitkonto.StundenToString(z.überstundenvortrag);
					}
				}
			}
		}

		/// <summary>
		/// Hier können Subklassen reagieren wenn der Verwerfen-Knopf gedrückt wird. Override.
		/// </summary>
		protected override void Verwerfen()
		{
			// Does nothing while the discard button is disabled.
			if(!tsVerwerfen.Enabled) { return; }

			// Pending changes are rejected on whichever object is loaded, then editing ends and
			// the buttons are updated before the masks are reloaded from the rejected state.
			if(personal != null) { personal.Reject(); }
			else if(leiharbeiter != null) { leiharbeiter.Reject(); }
			bearbeiten = false;
			UpdateButtons();

			// Daten der Masken werden neu geladen
			this.MaskenLaden();
		}

		/// <summary>
		/// Red for true, black otherwise; the time-account code below passes "value &lt; 0" so
		/// negative hours show in red.
		/// </summary>
		private System.Drawing.Color WarnFarbe(bool Flag)
		{
			if(Flag) { return System.Drawing.Color.Red; }
			return System.Drawing.Color.Black;
		}

		/// <summary>
		/// Returns true only when Monat and Jahr equal the month after the last monthly closing.
		/// </summary>
		private bool vonAktuelleMonat(int Monat, int Jahr)
		{
			// The current month is the one after the last monthly closing. After a December
			// closing it is January of the next year, whatever the server date.
			// Example: last closing 12/2023 with server date in 2024 gives
			// 1/2024.
			int AktuelleMonat = 0;
			int AktuellesJahr = 0;
			if(Monatsabschluss.LetzterMonatsabschluss().Monat == 12)
			{
				AktuelleMonat = 1;
				if(User.Current.Datenbankverbindung.GetDateTime().Year == Monatsabschluss.LetzterMonatsabschluss().Jahr)
				{
					   AktuellesJahr = Monatsabschluss.LetzterMonatsabschluss().Jahr + 1; 
				}
				else
				{
					AktuellesJahr = Monatsabschluss.LetzterMonatsabschluss().Jahr + 1; 
				}
			}
			else
			{
				// Outside December the current month is simply the closed month plus one in the
				// same year. Example: last closing month 5 gives month 6.
				AktuelleMonat = Monatsabschluss.LetzterMonatsabschluss().Monat + 1; 
				if(User.Current.Datenbankverbindung.GetDateTime().Year == Monatsabschluss.LetzterMonatsabschluss().Jahr)
				{
					AktuellesJahr = Monatsabschluss.LetzterMonatsabschluss().Jahr; 
				}
				else
				{
					AktuellesJahr = Monatsabschluss.LetzterMonatsabschluss().Jahr; 
				}
			}

			if(Monat == AktuelleMonat && Jahr == AktuellesJahr) { return true; }
			return false;
		}
		
		/// <summary>
		/// Loads the carry-over values for the loaded person into the carry-over boxes.
		/// </summary>
		private void VortragsdatenLaden()
		{
			if (personal != null)
			{
				// Vortrag yields keys as strings, each parsed with int.Parse; every key builds a
				// Vortragsdaten and overwrites the boxes, so the last key wins, and an empty list
				// leaves the boxes unchanged.
				IList vortrag = Vortragsdaten.Vortrag(personal);
				if(vortrag.Count != 0)
				{
					foreach(string l in vortrag)
					{
						vortragsdaten = new Vortragsdaten(personal,int.Parse(l));
						tbUrlaubsvotrag.Value   = vortragsdaten.urlausbvortrag;
						tbStundenvortrag.Value = vortragsdaten.stundenvortrag;
						// Sick-day carry-over comes from the employee object, not from the
						// Vortragsdaten record.
						tbKrankentageVortrag.Value = personal.KranktageVortrag;

						// Beim Monatsabschluss können die Stunden mit eingebucht werden. Um sie nicht doppelt auf
						// dem Vortrag zu haben müssen sie nach dem Abschluss gesperrt werden. Aber nicht wenn sie
						// vom letzten Monatsabschluss stammen.
						if(personal.MonatsabschlussID > 0) { tbStundenvortrag.Protected = true; }
					}
				}
			}
			else if (leiharbeiter != null)
			{
				IList vortrag = Vortragsdaten.Vortrag(leiharbeiter);
				if(vortrag.Count != 0)
				{
					foreach(string l in vortrag)
					{
						vortragsdaten = new Vortragsdaten(leiharbeiter,int.Parse(l));
						// For a temp worker only the hours carry-over is filled.
						tbStundenvortrag.Value = vortragsdaten.stundenvortrag;
					}
				}
			}
		}

		/// <summary>
		/// Computes and displays the whole time account; the three caches are created per call and
		/// passed to every Get call of this run.
		/// </summary>
		private void ZeitkontoLaden()		
		{
			SollstundenCacheArrayList soll_cache = new SollstundenCacheArrayList();
			IststundenCacheArrayList ist_cache = new IststundenCacheArrayList();
			FehlzeitenCacheArrayList fehl_cache = new FehlzeitenCacheArrayList();

			// On any exception the wait cursor is reset before the exception is rethrown.
			try
			{
				// today is the database date, now its date-time; both are taken from the database
				// connection rather than the local clock.
				DateTime today = User.Current.Datenbankverbindung.GetDate();	
				DateTime now = User.Current.Datenbankverbindung.GetDateTime();

				this.cobÜbersichtJahr.Items.Clear();
				int[] liefervorhandeneabschlüsse = Jahresabschluss.AlleAbschlüsse();
				// With no yearly closings only the current year is offered, added as an int,
				// whereas closing years are added as strings in array order.
				if (liefervorhandeneabschlüsse == null) { this.cobÜbersichtJahr.Items.Add(now.Year);}
				if (liefervorhandeneabschlüsse != null) 
				{
					for (int i = liefervorhandeneabschlüsse.Length; i > 0; i--)
					{
						 this.cobÜbersichtJahr.Items.Add(liefervorhandeneabschlüsse[liefervorhandeneabschlüsse.Length-i].ToString());
					}
				}

				if(personal != null)
				{
					this.Cursor = Cursors.WaitCursor;

					// month is the open month right after the last monthly closing and nextmonth
					// the one after; jabjahr is the year after the last yearly closing. Example:
					// closing month March gives April and May.
					DateTime month = personal.dtAbschlussmonat.AddMonths(1);
					DateTime nextmonth = personal.dtAbschlussmonat.AddMonths(2);
					int jabjahr = personal.JabJahr+1;
					int jabmonat = personal.JabJahr;

					DateTime MonatsAnfang =  new DateTime(month.Year,month.Month,1);
					// DaysInMonth yields the true last day, for example 29 for February of a leap
					// year.
					DateTime MonatsEnde = new DateTime(month.Year,month.Month,DateTime.DaysInMonth(month.Year,month.Month));

					// The year target covers 1 January to 31 December of jabjahr; the next-month
					// target runs from nextmonth to that month's last day.
					tbSollJahr.Text = Zeitkonto.StundenToString(SollstundenCache.Get(personal,new DateTime(jabjahr,1,1),new DateTime(jabjahr,12,31),soll_cache));
					tbSollFM.Text = Zeitkonto.StundenToString(SollstundenCache.Get(personal,nextmonth,new DateTime(nextmonth.Year,nextmonth.Month,DateTime.DaysInMonth(nextmonth.Year,nextmonth.Month)),soll_cache));
					tbSoll.Text = Zeitkonto.StundenToString(SollstundenCache.Get(personal,MonatsAnfang,MonatsEnde,soll_cache));

					// The year's actual hours run from 1 January only up to now, and this query
					// passes true, unlike the other actual-hours queries here.
					tbIstJahr.Text = Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(personal,new DateTime(jabjahr,1,1),now,true,ist_cache)));
					tbIstFM.Text = Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(personal,nextmonth,new DateTime(nextmonth.Year,nextmonth.Month,DateTime.DaysInMonth(nextmonth.Year,nextmonth.Month)),false,ist_cache)));
					tbIst.Text = Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(personal,MonatsAnfang,MonatsEnde,false,ist_cache)));

					tbFehlJahr.Text = Zeitkonto.StundenToString(Convert.ToDecimal(FehlzeitenCache.Get(personal,new DateTime(jabjahr,1,1),new DateTime(jabjahr,12,31),false,fehl_cache)));
					tbFehlFM.Text = Zeitkonto.StundenToString(Convert.ToDecimal(FehlzeitenCache.Get(personal,nextmonth,new DateTime(nextmonth.Year,nextmonth.Month,DateTime.DaysInMonth(nextmonth.Year,nextmonth.Month)),false,fehl_cache)));
					tbFehl.Text = Zeitkonto.StundenToString(Convert.ToDecimal(FehlzeitenCache.Get(personal,MonatsAnfang,MonatsEnde,false,fehl_cache)));
	
					// Year difference IF is (absence + actual) − target, using the values parsed
					// back from the text boxes. Example: target 1600, actual 1500, absence 80
					// gives −20.
					decimal IF = Zeitkonto.Differenz(Zeitkonto.Summe(Zeitkonto.StringToStunden(tbFehlJahr.Text),Zeitkonto.StringToStunden(tbIstJahr.Text)),Zeitkonto.StringToStunden(tbSollJahr.Text));
					decimal ZeitR = 0;
					// ZeitR adds up only negative monthly differences of the year. Example: months
					// −3, +5, −2 give ZeitR −5, which is added to IF.
					foreach(Zeitkonto z1 in new ZeitkontoListe(personal,jabjahr).ZeitKontoListe)
					{ 
						if(z1.stundendiffernzmonat < 0) { ZeitR = Zeitkonto.Summe(z1.stundendiffernzmonat,ZeitR); }
					}
					tbDiffJahr.Text = Zeitkonto.StundenToString(Zeitkonto.Summe(IF,ZeitR));
					tbDiffJahr.ForeColor = WarnFarbe(Zeitkonto.StringToStunden(tbDiffJahr.Text) < 0);

					// Details als Differenz berechnen
					decimal f_fm = Zeitkonto.Summe(Zeitkonto.StringToStunden(tbFehlFM.Text),Zeitkonto.StringToStunden(tbIstFM.Text));
					tbDiffFM.Text = Zeitkonto.StundenToString(Zeitkonto.Differenz(f_fm,Zeitkonto.StringToStunden(tbSollFM.Text)));
					tbDiffFM.ForeColor = WarnFarbe(Zeitkonto.StringToStunden(tbDiffFM.Text) < 0);

					decimal f_l = Zeitkonto.Summe(Zeitkonto.StringToStunden(tbFehl.Text),Zeitkonto.StringToStunden(tbIst.Text));
					// The open-month difference takes the target straight from the cache instead
					// of parsing tbSoll.
					tbDiff.Text = Zeitkonto.StundenToString(Zeitkonto.Differenz(f_l,SollstundenCache.Get(personal,MonatsAnfang,MonatsEnde,soll_cache)));
					tbDiff.ForeColor = WarnFarbe(Zeitkonto.StringToStunden(tbDiff.Text) < 0);

					//Stunden vortrag
					int lastmonth_mon=0;
					int lastmonth_year=0;

					// Previous month of the open month, wrapping January to December of the prior
					// year.
					if(month.Month == 1)
					{
						lastmonth_mon = 12;
						lastmonth_year = month.Year-1;
					}
					else 
					{
						lastmonth_mon = month.Month-1;
						lastmonth_year = month.Year;
					}

					// Overtime carried into the open month from the month before it.
					decimal ÜberStd = Zeitkonto.ÜberstundenVortrag(personal,lastmonth_mon,lastmonth_year);
					tbÜberstdVortrag.Text = Zeitkonto.StundenToString(ÜberStd);
					tbÜberstdVortrag.ForeColor = WarnFarbe(ÜberStd<0);
					// This absence query passes true, unlike the other absence queries, and its
					// result is shown as overtime taken.
					decimal ÜberStdGenommen = Convert.ToDecimal(FehlzeitenCache.Get(personal,MonatsAnfang,MonatsEnde,true,fehl_cache));
					tbÜberstdGenommen.Text = Zeitkonto.StundenToString(ÜberStdGenommen);
					tbÜberstdGenommen.ForeColor = WarnFarbe(ÜberStdGenommen<0);
					// Remaining overtime is carry minus taken. Example: 10 − 4 = 6.
					tbÜberstdDiff.Text = Zeitkonto.StundenToString(Zeitkonto.Differenz(ÜberStd,ÜberStdGenommen));
					tbÜberstdDiff.ForeColor = WarnFarbe(Zeitkonto.StringToStunden(tbÜberstdDiff.Text) < 0);
					zeitkontogeladen = true;

					// Checks whether the open month has ended, also across a year change, for
					// example today in January with the open month in December.
					if(today.Date > MonatsEnde)
					{
						// Stundensaldo
						tbStundenSaldoVortrag.Text = Zeitkonto.StundenToString(ÜberStd);
						// The running balance is (actual + absence) − target from the start of the
						// open month up to today, which here already lies after MonatsEnde.
						tbStundeSaldoLfdMon.Text = Zeitkonto.StundenToString
							(
							Zeitkonto.Differenz
								(
								Zeitkonto.Summe
									(
									Convert.ToDecimal(IststundenCache.Get(personal,MonatsAnfang,today,false,ist_cache)),
									Convert.ToDecimal(FehlzeitenCache.Get(personal,MonatsAnfang,today,false,fehl_cache))
									),
								SollstundenCache.Get(personal,MonatsAnfang,today,soll_cache)
								)
							);
						// Balance of the following month is (actual + absence) − target so far, the
						// same sign as the running month. Example: target 40, actual 32 gives −8.
						tbStundenSaldoFolgeMon.Text = Zeitkonto.StundenToString
							(
							Zeitkonto.Differenz
								(
								Zeitkonto.Summe
									(
									Convert.ToDecimal(IststundenCache.Get(personal,new DateTime(nextmonth.Year,nextmonth.Month,1),today,false,ist_cache)),
									Convert.ToDecimal(FehlzeitenCache.Get(personal,new DateTime(nextmonth.Year,nextmonth.Month,1),today,false,fehl_cache))
									),
								SollstundenCache.Get(personal,new DateTime(nextmonth.Year,nextmonth.Month,1),today,soll_cache)
								)
							);
						// The total balance adds carry, running month and following month, each
						// parsed back from its text box.
						tbSSaldoDif.Text = Zeitkonto.StundenToString
							(
							Zeitkonto.StringToStunden(tbStundenSaldoVortrag.Text) + 
							Zeitkonto.StringToStunden(tbStundeSaldoLfdMon.Text) + 
							Zeitkonto.StringToStunden(tbStundenSaldoFolgeMon.Text)
							);
					}
					else
					{
						// The open month has not ended, so the following month contributes 0 and
						// the total is carry plus running month.
						tbStundenSaldoVortrag.Text = Zeitkonto.StundenToString(ÜberStd);
						tbStundeSaldoLfdMon.Text = Zeitkonto.StundenToString
							(
							Zeitkonto.Differenz
								(
								Zeitkonto.Summe
									(
									Convert.ToDecimal(IststundenCache.Get(personal,MonatsAnfang,today,false,ist_cache)),
									Convert.ToDecimal(FehlzeitenCache.Get(personal,MonatsAnfang,today,false,fehl_cache))
									),
								SollstundenCache.Get(personal,MonatsAnfang,today,soll_cache)
								)
							);
						tbStundenSaldoFolgeMon.Text = Zeitkonto.StundenToString(0.00M);
						tbSSaldoDif.Text = Zeitkonto.StundenToString
							(
							Zeitkonto.StringToStunden(tbStundenSaldoVortrag.Text) + 
							Zeitkonto.StringToStunden(tbStundeSaldoLfdMon.Text) 
							);
					}
					this.Cursor = Cursors.Default;
				}
				
				// Tested separately from personal, so if both were set these values would
				// overwrite the ones above.
				if(leiharbeiter != null)
				{

					this.Cursor = Cursors.WaitCursor;

					DateTime month = leiharbeiter.dtAbschlussmonat.AddMonths(1);
					DateTime nextmonth = leiharbeiter.dtAbschlussmonat.AddMonths(2);
					int jabjahr = leiharbeiter.JabJahr+1;
					int jabmonat = leiharbeiter.JabJahr;

					DateTime MonatsAnfang =  new DateTime(month.Year,month.Month,1);
					DateTime MonatsEnde = new DateTime(month.Year,month.Month,DateTime.DaysInMonth(month.Year,month.Month));

					tbSollJahr.Text = Zeitkonto.StundenToString(SollstundenCache.Get(leiharbeiter,new DateTime(jabjahr,1,1),new DateTime(jabjahr,12,31),soll_cache));
					tbSollFM.Text = Zeitkonto.StundenToString(SollstundenCache.Get(leiharbeiter,nextmonth,new DateTime(nextmonth.Year,nextmonth.Month,DateTime.DaysInMonth(nextmonth.Year,nextmonth.Month)),soll_cache));
					tbSoll.Text = Zeitkonto.StundenToString(SollstundenCache.Get(leiharbeiter,MonatsAnfang,MonatsEnde,soll_cache));

					tbIstJahr.Text = Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(leiharbeiter,new DateTime(jabjahr,1,1),now,false,ist_cache)));
					tbIstFM.Text = Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(leiharbeiter,nextmonth,new DateTime(nextmonth.Year,nextmonth.Month,DateTime.DaysInMonth(nextmonth.Year,nextmonth.Month)),false,ist_cache)));
					tbIst.Text = Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(leiharbeiter,MonatsAnfang,MonatsEnde,false,ist_cache)));
	
					// For temp workers absence hours are not fetched, so the year difference is
					// actual − target only before the negative months are added.
					decimal IF = Zeitkonto.Differenz(Zeitkonto.StringToStunden(tbIstJahr.Text),Zeitkonto.StringToStunden(tbSollJahr.Text));
					decimal ZeitR = 0;
					foreach(Zeitkonto z1 in new ZeitkontoListe(leiharbeiter,jabjahr).ZeitKontoListe)
					{ 
						if(z1.stundendiffernzmonat < 0) { ZeitR = Zeitkonto.Summe(z1.stundendiffernzmonat,ZeitR); }
					}
					tbDiffJahr.Text = Zeitkonto.StundenToString(Zeitkonto.Summe(IF,ZeitR));
					tbDiffJahr.ForeColor = WarnFarbe(Zeitkonto.StringToStunden(tbDiffJahr.Text) < 0);

					// Details als Differenz berechnen
					tbDiffFM.Text = Zeitkonto.StundenToString(Zeitkonto.Differenz(Zeitkonto.StringToStunden(tbIstFM.Text),Zeitkonto.StringToStunden(tbSollFM.Text)));
					tbDiffFM.ForeColor = WarnFarbe(Zeitkonto.StringToStunden(tbDiffFM.Text) < 0);
					tbDiff.Text = Zeitkonto.StundenToString(Zeitkonto.Differenz(Zeitkonto.StringToStunden(tbIst.Text),SollstundenCache.Get(leiharbeiter,MonatsAnfang,MonatsEnde,soll_cache)));
					tbDiff.ForeColor = WarnFarbe(Zeitkonto.StringToStunden(tbDiff.Text) < 0);

					// AddMonths(-1) gives the previous month and handles the January wrap.
					DateTime lastmonth = month.AddMonths(-1);
					int lastmonth_mon=lastmonth.Month;
					int lastmonth_year=lastmonth.Year;

					decimal ÜberStd = Zeitkonto.ÜberstundenVortrag(leiharbeiter,lastmonth_mon,lastmonth_year);
					// Unlike the employee branch, the carry is not colored and no taken or
					// remaining overtime is filled.
					tbÜberstdVortrag.Text = Zeitkonto.StundenToString(ÜberStd);
					if(today.Date > MonatsEnde)
					{
						// Berechnung des Stundenkontos
						tbStundenSaldoVortrag.Text = Zeitkonto.StundenToString(ÜberStd);
						// Running balance is plain actual − target up to today, without absence
						// hours.
						tbStundeSaldoLfdMon.Text = Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(leiharbeiter,MonatsAnfang,today,false,ist_cache)) - SollstundenCache.Get(leiharbeiter,MonatsAnfang,today,soll_cache));
						tbStundenSaldoFolgeMon.Text = Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(leiharbeiter,new DateTime(nextmonth.Year,nextmonth.Month,1),today,false,ist_cache)) - SollstundenCache.Get(leiharbeiter,new DateTime(nextmonth.Year,nextmonth.Month,1),today,soll_cache));
						// The carry is added as the decimal value rather than parsed back from its
						// text box.
						tbSSaldoDif.Text = Zeitkonto.StundenToString(ÜberStd + Zeitkonto.StringToStunden(tbStundeSaldoLfdMon.Text) + Zeitkonto.StringToStunden(tbStundenSaldoFolgeMon.Text));
					}
					else
					{
						// Berechnung des Stundenkontos
						tbStundenSaldoVortrag.Text = Zeitkonto.StundenToString(ÜberStd);
						tbStundeSaldoLfdMon.Text = Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(leiharbeiter,MonatsAnfang,today,false,ist_cache)) - SollstundenCache.Get(leiharbeiter,MonatsAnfang,today,soll_cache));
						tbStundenSaldoFolgeMon.Text = Zeitkonto.StundenToString(0.00M);
						tbSSaldoDif.Text = Zeitkonto.StundenToString(Zeitkonto.StringToStunden(tbStundenSaldoVortrag.Text) + Zeitkonto.StringToStunden(tbStundeSaldoLfdMon.Text));
					}
					// Set only after all figures are filled, so a failure above leaves the account
					// marked as not loaded.
					zeitkontogeladen = true;
					this.Cursor = Cursors.Default;
				}
			}
			catch(Exception ex)
			{ this.Cursor = Cursors.Default; throw ex; }
		}
	}
}
