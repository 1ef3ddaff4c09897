/*
 * Dialog for creating or editing one attendance record, either for an employee (Personal) or for a
 * temp worker (Leiharbeiter); each constructor sets exactly one of the two, and every branch below
 * checks personal first. Init locks fields according to the booked state, then MaskenLaden fills
 * the controls from the record. When the date loses focus, ucDatum_Validated checks the shift
 * model and holidays, and VorgabenLaden proposes times. On OK, OnClosing validates the input and
 * hands the save to WerteSplitten, which writes one record per working day. The edited record
 * itself is saved only if WerteSplitten saved nothing, and booked changes then refresh the
 * time-account closings.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using DatabaseLibrary;
using PersonalModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using Betriebskalender.Kalender;
using Betriebskalender.Betriebskalendar;

namespace PersonalModul.Arbeitszeiterfassung
{
	/// <summary>
	/// Dialog zur Erfassung einer Anwesenheit.
	/// </summary>
	public class AnwesenheitDialog : ZephirBaseDialog
	{
		private System.ComponentModel.IContainer components = null;
		internal System.Windows.Forms.GroupBox groupBox1;
		internal WindowsControlLibrary.BaseControls.ZephirLabel label1;
		internal WindowsControlLibrary.BaseControls.ZephirLabel label4;
		internal WindowsControlLibrary.BaseControls.ZephirCheckBox cbStatus;
		internal WindowsControlLibrary.BaseControls.ZephirLabel label3;
		internal WindowsControlLibrary.BaseControls.ZephirLabel label2;
		internal WindowsControlLibrary.BaseControls.ZephirTextBox tbBemerkungen;
		internal WindowsControlLibrary.BaseControls.ZephirDatePicker ucDatum;
		internal WindowsControlLibrary.BaseControls.WinFormsDateTimePicker ucUhrzeitVon;
		internal WindowsControlLibrary.BaseControls.WinFormsDateTimePicker ucUhrzeitBis;
		internal System.Windows.Forms.Button buOK;
		internal System.Windows.Forms.Button buAbbrechen;
		internal Panel panel1;
		internal WindowsControlLibrary.BaseControls.ZephirRadioButton raMonat;
		internal WindowsControlLibrary.BaseControls.ZephirRadioButton raWoche;
		internal WindowsControlLibrary.BaseControls.ZephirRadioButton raDatum;
		internal WindowsControlLibrary.BaseControls.ZephirLabel label5;
		internal WindowsControlLibrary.BaseControls.ZephirTextBox tbBuchungsmonat;
		/// <summary>
		/// Read-only display controls shown instead of the time pickers when a booked record is
		/// opened by a non-admin. SetProtected makes them visible, and MaskenLaden writes the
		/// record's times into them.
		/// </summary>
		internal DomainUpDown dummyUhrzeitVon;
		internal DomainUpDown dummyUhrzeitBis;
		internal WindowsControlLibrary.BaseControls.ZephirDatePicker ucdatebiszum;
		internal WindowsControlLibrary.BaseControls.ZephirCheckBox cbLautSchichtmodell;
		internal WindowsControlLibrary.BaseControls.ZephirLabel lbWarnung;
		/// <summary>
		/// The record being edited. The final save in OnClosing writes the control values back into
		/// this object.
		/// </summary>
		private Anwesenheit anwesenheit;
		/// <summary>
		/// Exactly one of personal and leiharbeiter is non-null after construction. Code that
		/// checks personal first treats a non-null personal as the employee case.
		/// </summary>
		private Personal personal;
		private PersonalModul.Leiharbeiter.Leiharbeiter leiharbeiter;
		/// <summary>
		/// Progress window created in WerteSplitten. OnClosing closes it in its catch block if an
		/// exception leaves it open.
		/// </summary>
		private StatusDialog statdialog;
		private DateTime dtBuchungsmonat;
		private DateTime dtFolgemonat;
		/// <summary>
		/// Set by VorgabenLaden when the shift model's start is later than its end, as with a shift
		/// running past midnight. It lets OnClosing accept a start time that is greater than the
		/// end time. It keeps its previous value when no shift model is found.
		/// </summary>
		private bool korrekteschichtmodellwerte = false;
		/// <summary>
		/// OnClosing sets this to true before calling WerteSplitten. WerteSplitten resets it to
		/// false once it has saved a new record, so that the edited record is not saved a second
		/// time.
		/// </summary>
		private bool speichern = false;
		/// <summary>
		/// Set to true at the start of every WerteSplitten call.
		/// </summary>
		public bool Wertelautschichtmodellübernommen = false;

		#region SplitArt
		/// <summary>
		/// Range that WerteSplitten copies the entered values over: up to the end of the week, to
		/// the end of the month, or up to a given date (a single day when the date option is not
		/// chosen).
		/// </summary>
		private enum Splitart {
			Woche, 
			Monat,
			Datum
		};
		#endregion

		#region Konstruktoren
		/// <summary>
		/// Employee variant. Without a current user it returns right after InitializeComponent, so
		/// the record is never loaded and Init is skipped.
		/// </summary>
		public AnwesenheitDialog(Anwesenheit Anw, Personal Pers)
		{
			InitializeComponent();
			if(User.Current == null)
				return;
			personal = Pers;
			anwesenheit = Anw;
    
			Init();
		}

		/// <summary>
		/// Temp-worker variant, with the same early return when there is no current user.
		/// </summary>
		public AnwesenheitDialog(Anwesenheit Anw, PersonalModul.Leiharbeiter.Leiharbeiter Leih)
		{
			InitializeComponent();
			if(User.Current == null)
				return;
			leiharbeiter = Leih;
			anwesenheit = Anw;
    
			Init();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Role check against the current user. OnClosing and MaskenLaden use it to let a user edit
		/// booked records and pick dates outside the booking and following month.
		/// </summary>
		private bool isAdmin {
			get {return User.Current.IsInRole("1D");}
		}
		#endregion

		#region Überprüfen auf Überschneidung mit anderen Anwesenheiten bzw. Fehlzeiten
		/// <summary>
		/// Throws ApplicationException when the entered time range overlaps an existing entry on
		/// the selected day. Employees are checked only against hourly absences, so full-day
		/// absences are skipped. Temp workers are checked against other attendances, except the
		/// record being edited. Touching ranges count as overlaps: with an existing 12:00–14:00 and
		/// a new 08:00–12:00, neither skip condition holds (12:00 &gt; 12:00 is false), so the
		/// method throws.
		/// </summary>
		private void CheckÜberschneidung()
		{
			if(personal != null) 
			{
				foreach(string idfehl in Fehlzeiten.FehlzeitVorhanden(personal, ucDatum.ZephirValue.Date))
				{
					Fehlzeit fehlzeit = new Fehlzeit(personal, int.Parse(idfehl));
					// A null DateBis marks an hourly absence. Only these have start and end times
					// to compare.
					if(fehlzeit.DateBis == null)  
					{
						if(fehlzeit.UhrzeitVon > ucUhrzeitBis.Value) continue;
						if(fehlzeit.UhrzeitBis < ucUhrzeitVon.Value) continue;
						throw new ApplicationException (WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben.\nDie neue Anwesenheit würde sich mit einer vorhandenen stundenweisen Fehlzeit überschneiden."));
					}
				}
			} else if(leiharbeiter != null) {

				foreach(string idanwesenheit in AnwesenheitListe.AnwesenheitVorhanden(ucDatum.ZephirValue.Date, leiharbeiter))
				{
					Anwesenheit anwesenheit = new Anwesenheit(leiharbeiter, int.Parse(idanwesenheit));

					if(anwesenheit.UhrzeitVon > ucUhrzeitBis.Value) continue;
					if(anwesenheit.UhrzeitBis < ucUhrzeitVon.Value) continue;
					if(anwesenheit.AnwesenheitsID == this.anwesenheit.AnwesenheitsID) continue;
					throw new ApplicationException (WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben.\nDie neue Anwesenheit würde sich mit einer bereits vorhandenen Anwesenheit überschneiden."));
				}

			}
		}
		#endregion

		#region Initialisieren

		/// <summary>
		/// SetProtected runs before MaskenLaden. Both read only the record and the role, so the
		/// fields are locked before they are filled. Both time pickers then get the format "HH:mm"
		/// followed by the translated word for o'clock.
		/// </summary>
		private void Init() 
		{

			SetProtected();
			MaskenLaden();
			string s = String.Format("HH:mm '{0}'", Sprachtools.TranslateDom(Domain.Zeit, "Uhr"));
			this.ucUhrzeitVon.CustomFormat = s;
			this.ucUhrzeitBis.CustomFormat = s;
		}
		#endregion

		#region Laden des nächsten freien Datums
		/// <summary>
		/// Proposes a date for a new record. For employees it starts at the database server's date.
		/// If that day has a sick or vacation status, it moves to the day after the date the status
		/// call returns, skipping days with zero working hours, and repeats. The loop ends only
		/// through the break, once neither status applies. Temp workers just get the server date.
		/// </summary>
		private void LadeNächstesDatum() 
		{
			ZephirDate datum = new ZephirDate(DateTime.MinValue);
			if(personal != null) {
				datum = new ZephirDate(personal.dbConn.GetDate());
				while (datum != null) {
					DateTime kr = KrankListe.KStatus(personal, datum.Date);
					if (kr != DateTime.MinValue) {
						kr = kr.AddDays(1);
						while (personal.Arbeitsstunden(kr, true) == TimeSpan.Zero) kr = kr.AddDays(1);
						datum = new ZephirDate(kr);
					} else {
						DateTime ur = Urlaubsliste.UStatus(personal, datum.Date);
						if (ur == DateTime.MinValue) break;
						ur = ur.AddDays(1);
						while (personal.Arbeitsstunden(ur, true) == TimeSpan.Zero) ur = ur.AddDays(1);
						datum = new ZephirDate(ur);
					}
				}
			} else if(leiharbeiter != null) {
				datum = new ZephirDate(leiharbeiter.dbConn.GetDate());
			}
			ucDatum.ZephirValue = datum;
		}
		#endregion

		#region Laden der bekannten Informationen
		/// <summary>
		/// The booking month is the month after the last closed month, or the month of the existing
		/// entry's date. The text box shows dtBuchungsmonat.
		/// </summary>
		private void MaskenLaden() 
		{
			//Datum
			if (anwesenheit.Datum == null){
				if(leiharbeiter != null) {
					dtBuchungsmonat = leiharbeiter.dtAbschlussmonat.AddMonths(1);
				} else if(personal != null) {
					dtBuchungsmonat = personal.dtAbschlussmonat.AddMonths(1);
				} else {
					dtBuchungsmonat = new DateTime(anwesenheit.Datum.Date.Year, anwesenheit.Datum.Date.Month, 1);
				}
			} else {
				dtBuchungsmonat = new DateTime(anwesenheit.Datum.Date.Year, anwesenheit.Datum.Date.Month, 1);
			}
			// Shows the booking month as month, slash, year, for example "4/…" for April.
			tbBuchungsmonat.Text = Sprachtools.Translate("{0}/{1}", dtBuchungsmonat.Month, dtBuchungsmonat.Year);
			dtFolgemonat = dtBuchungsmonat.AddMonths(1);

			// Editable records (unbooked, or opened by an admin) fill the real pickers. A time of
			// exactly midnight is shown as the midnight of DateTime.MinValue. Booked records
			// opened by a non-admin fill only the read-only display controls.
			if (!anwesenheit.Gebucht|| isAdmin) 
			{
				//uhrzeitvon
				if (anwesenheit.UhrzeitVon.TimeOfDay != TimeSpan.Zero) 
				{
					ucUhrzeitVon.Text = anwesenheit.UhrzeitVon.ToShortTimeString();
				} 
				else
				{
					ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
				}


				//uhrzeitbis
				if (anwesenheit.UhrzeitBis.TimeOfDay != TimeSpan.Zero) 
				{
					ucUhrzeitBis.Text = anwesenheit.UhrzeitBis.ToShortTimeString();
				} 
				else 
				{
					ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
				}
			} else {
				this.dummyUhrzeitVon.Text =  anwesenheit.UhrzeitVon.ToShortTimeString();
				this.dummyUhrzeitBis.Text =  anwesenheit.UhrzeitBis.ToShortTimeString();
			}

			// außer Haus
			cbStatus.Checked = anwesenheit.AußerHaus;
      
			//Bemerkungen
			tbBemerkungen.Text = anwesenheit.Bemerkungen;

			// The date is set last. For a new record, LadeNächstesDatum picks one.
			if (anwesenheit.Datum != null) {
				ucDatum.ZephirValue = anwesenheit.Datum;
			} else {
				LadeNächstesDatum();
			}
		}
		#endregion

		#region Schützen der Felder je nach Status
		/// <summary>
		/// A booked record opened by an admin stays editable, but shows the warning label. The
		/// remarks box shrinks to height 100, so starting at y=200 it ends at y=300 and no longer
		/// hides the label at y=304. For a non-admin, editing is switched off and the times appear
		/// only in the grey, read-only display controls. The booking-month box is protected in both
		/// editable cases.
		/// </summary>
		private void SetProtected() {
			if(anwesenheit.Gebucht) {
				if (isAdmin) {
					this.ucDatum.Focus();
					this.tbBuchungsmonat.Protected = true;
					this.tbBemerkungen.Height = 100;
					this.lbWarnung.Visible = true;
				} else {
					Editiermodus(false);

					this.dummyUhrzeitVon.Visible = true;
					this.dummyUhrzeitBis.Visible = true;
					this.dummyUhrzeitVon.ReadOnly = true;
					this.dummyUhrzeitVon.TabStop = false;
					this.dummyUhrzeitBis.ReadOnly = true;
					this.dummyUhrzeitBis.TabStop = false;
					dummyUhrzeitVon.BackColor = ZephirColors.ProtectedBackColor;
					dummyUhrzeitBis.BackColor = ZephirColors.ProtectedBackColor;
					dummyUhrzeitVon.ForeColor = ZephirColors.ProtectedFontColor;
					dummyUhrzeitBis.ForeColor = ZephirColors.ProtectedFontColor;
				}
			} else 	{
				ucDatum.Focus();
				tbBuchungsmonat.Protected = true;
			}
		}
		#endregion

		#region Wert- und Anwesenheitsvorgaben laden
		/// <summary>
		/// Proposes times for the newly chosen date; only ucDatum_Validated calls it. For
		/// employees, a sick report clears the date and throws, and the caller shows the message.
		/// Vacation and absences only trigger messages, which may be stacked. Each full-day absence
		/// loads the shift times (or midnight). Each hourly absence sets both times to midnight.
		/// Without absences, a free day gets the shift times. A day that already has attendances
		/// gets midnight, unless one of them is this record, which then shows its own times.
		/// </summary>
		private void VorgabenLaden() 
		{
			ZephirDate datum = ucDatum.ZephirValue;
			DateTime von = DateTime.MinValue;
			DateTime bis = DateTime.MinValue;
			int pause = 0;

			if(personal != null) 
			{
				//Werden krank- und urlaubsstatus überprüft und ggf. angezeigt?
				if(KrankListe.KStatus(personal, datum.Date) != DateTime.MinValue)
				{
			    	ucDatum.ZephirValue = null;
			    	throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie können für diesen Tag keine Anwesenheit eintragen.\nEs besteht bereits eine Krankmeldung für dieses Datum.\nLöschen Sie diese bitte gegebenenfalls."));
				}

				// Fills von, bis and pause from the shift model. A start later than the end marks
				// a shift that crosses midnight.
				if(Betriebskalendar.PersonalToSchicht(datum.Date, personal.ID, ref pause, ref von, ref bis, true, true)) {
					ucUhrzeitVon.Text = von.ToShortTimeString();
					ucUhrzeitBis.Text = bis.ToShortTimeString();
					korrekteschichtmodellwerte = von > bis;
				}

				if(Urlaubsliste.UStatus(personal, datum.Date) != DateTime.MinValue)
				{
					MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Für diesen Tag wurde bereits Urlaub eingetragen."), WindowsControlLibrary.Globalization.Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}

				//Werden Fehlzeiten überprüft und ggf. angezeigt?
				IList fehlzeiten = Fehlzeiten.FehlzeitVorhanden(personal, datum.Date);
				if(fehlzeiten.Count > 0) {
					foreach(string id in fehlzeiten)
					{
						Fehlzeit fehlzeit = new Fehlzeit(personal, int.Parse(id));
						if(fehlzeit.DateBis != null) {
							MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("An diesem Tag existiert bereits eine ganztägige Fehlzeit."), WindowsControlLibrary.Globalization.Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
							if(Betriebskalendar.PersonalToSchicht(datum.Date, personal.ID, ref pause, ref von, ref bis, true, true)) {
								ucUhrzeitVon.Text = von.ToShortTimeString();
								ucUhrzeitBis.Text = bis.ToShortTimeString();
							} else {
								ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
								ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
							}
						} else {
							MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("An diesem Tag existiert bereits eine stundenweise Fehlzeit von {0}Uhr bis {1} Uhr.",fehlzeit.UhrzeitVon.Date.ToShortTimeString(),fehlzeit.UhrzeitBis.Date.ToShortTimeString()), 
								WindowsControlLibrary.Globalization.Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
							ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
							ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
						}
					}
				} else {
					// Reached only when the day has no absences.
					IList existinganwesenheit = AnwesenheitListe.AnwesenheitVorhanden(this.ucDatum.ZephirValue.Date, personal);
					if(existinganwesenheit.Count == 0) {
						if(Betriebskalendar.PersonalToSchicht(datum.Date, personal.ID, ref pause, ref von, ref bis, true, true)) {
							ucUhrzeitVon.Text = von.ToShortTimeString();
							ucUhrzeitBis.Text = bis.ToShortTimeString();
						} else {
							ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
							ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
						}
					} else {
						ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
						ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
						foreach(string ids in existinganwesenheit) {
							if(int.Parse(ids) == anwesenheit.AnwesenheitsID) {
								ucUhrzeitVon.Text = anwesenheit.UhrzeitVon.ToShortTimeString();
								ucUhrzeitBis.Text = anwesenheit.UhrzeitBis.ToShortTimeString();
							}
						}

					}
				}
			} else if(leiharbeiter != null) {
				// Temp workers skip the sick, vacation and absence checks. They call
				// PersonalToSchicht with false where the employee path passes true.
				IList existinganwesenheit = AnwesenheitListe.AnwesenheitVorhanden(this.ucDatum.ZephirValue.Date, leiharbeiter);

				if(existinganwesenheit.Count == 0) {
					if(Betriebskalendar.PersonalToSchicht(datum.Date, leiharbeiter.ID, ref pause, ref von, ref bis, false, true)) {
						ucUhrzeitVon.Text = von.ToShortTimeString();
						ucUhrzeitBis.Text = bis.ToShortTimeString();
					} else {
						ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
						ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
					}
				} else {
					ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
					ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
					foreach(string ids in existinganwesenheit) {
						if(int.Parse(ids) == anwesenheit.AnwesenheitsID) {
							ucUhrzeitVon.Text = anwesenheit.UhrzeitVon.ToShortTimeString();
							ucUhrzeitBis.Text = anwesenheit.UhrzeitBis.ToShortTimeString();
						}
					}
				}
			}
		}
		#endregion

		#region Splittung (auch die folgenden) der Anwesenheit
		/// <summary>
		/// Writes one new attendance for each working day from the selected date to the end of the
		/// range, with the old records of that day deleted first. It returns true when the user
		/// declines to overwrite an existing entry; the loop stops there, and OnClosing stores the
		/// result in e.Cancel, which keeps the dialog open. For a week, nextmonday is the selected
		/// day plus (7 − DayOfWeek) days. From Wednesday (3) that is 4 days, the Sunday, so
		/// Wednesday to Sunday are written. From Sunday (0) it would be a full week, but OnClosing
		/// never passes Woche on a Sunday.
		/// </summary>
		private bool WerteSplitten(Splitart Art)
		{
			Wertelautschichtmodellübernommen = true;

			bool Werte_sind_kollidierend = false;

			ZephirDate zd, nextmonday;
			int pausenzeit = 0, WeekDays, TageNach, MonthDays;
			DateTime von = DateTime.MinValue, bis = DateTime.MinValue;

			zd = (ZephirDate)this.ucDatum.ZephirValue.Date;
			WeekDays = (int)zd.Date.DayOfWeek;
			nextmonday = new ZephirDate(zd.Date.AddDays(7 - WeekDays));

			// With the date option not chosen, TageNach is 1 and the loop below covers only the
			// selected day. This is the normal single-day save.
			if     (Art == Splitart.Datum) TageNach = this.raDatum.Checked ? this.ucdatebiszum.ZephirValue.Date.Subtract(zd.Date).Days : 1;
			else /* - Woche - */ TageNach = nextmonday.Date.Subtract(zd.Date).Days;

			// Anzahl der Tage im Monat
			MonthDays = DateTime.DaysInMonth(this.ucDatum.ZephirValue.Date.Year, this.ucDatum.ZephirValue.Date.Month);

			// Days left after the selected day: in a 30-day month starting on the 25th, TageNach
			// is 5 and the loop writes the 25th to the 30th.
			if(Splitart.Monat == Art) TageNach = MonthDays - this.ucDatum.ZephirValue.Date.Day;

			statdialog = new StatusDialog();
			statdialog.MaximalWert(Math.Abs(TageNach) * 10);
			statdialog.Show(this);

			// The month case also stops when zd rolls into the next month. The Datum case ends at
			// ucdatebiszum, or at the selected date when raDatum is not checked.
			while(Splitart.Monat == Art && zd.Date.Day <= MonthDays && zd.Date.Month == this.ucDatum.ZephirValue.Date.Month || 
				Splitart.Woche == Art && zd.Date <= nextmonday.Date ||  
				Splitart.Datum == Art && zd.Date <= (this.raDatum.Checked ? this.ucdatebiszum.ZephirValue.Date : this.ucDatum.ZephirValue.Date ))
			{
				bool istarbeitstag = false;
				IList res_anw;
				if(personal != null) 
				{
					IList fehlzeiten = Fehlzeiten.FehlzeitVorhanden(personal, zd.Date);
					res_anw = AnwesenheitListe.AnwesenheitVorhanden(zd.Date, personal);

					// && short-circuits, so PersonalToSchicht is called last. It refreshes von,
					// bis and pausenzeit only for days that pass every other check; failing days
					// are skipped without writing anything.
					istarbeitstag = 	Urlaubsliste.UStatus(personal, zd.Date) == DateTime.MinValue           &&
						KrankListe.KStatus(personal, zd.Date) == DateTime.MinValue &&
						fehlzeiten.Count == 0 &&
						(personal.AustrittsDatum == null || zd.Date <= personal.AustrittsDatum) &&
						personal.SchichtZugeordnet(zd.Date, zd.Date) &&
						personal.Arbeitsstunden(zd.Date, true) != TimeSpan.Zero &&
						Betriebskalendar.PersonalToSchicht(zd.Date, personal.ID, ref pausenzeit, ref von, ref bis, true, true);
				}
				else {
					res_anw = AnwesenheitListe.AnwesenheitVorhanden(zd.Date, leiharbeiter);
					istarbeitstag = (leiharbeiter.AustrittsDatum == null || zd.Date <= leiharbeiter.AustrittsDatum) &&
						leiharbeiter.SchichtZugeordnet(zd.Date, zd.Date) && 
						leiharbeiter.Arbeitsstunden(zd.Date, true) != TimeSpan.Zero &&
						Betriebskalendar.PersonalToSchicht(zd.Date, leiharbeiter.ID, ref pausenzeit, ref von, ref bis, false, true);
				}

				if(istarbeitstag)
				{
					if(res_anw.Count > 0 ) statdialog.Hide();
					// The question defaults to No. Yes, or a day without existing entries, leads
					// to the save below.
					if (res_anw.Count == 0 || 
						(res_anw.Count > 0 && MessageBox.Show (this, Sprachtools.Translate("Für diesen Tag wurde bereits eine Anwesenheit eingetragen.\nMöchten Sie die Daten überschreiben?"),
						WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
					{
						foreach (string id in res_anw) //Alle alten Anwesenheiten löschen bevor neue eingetragen werden
						{
							Anwesenheit anw;
							if(personal != null)
								anw = new Anwesenheit(personal, int.Parse(id));
							else
								anw = new Anwesenheit(leiharbeiter, int.Parse(id));
							anw.Delete();
						}
						if(anwesenheit.IsNew && !anwesenheit.Deleted) anwesenheit.Delete();

						Anwesenheit neue_anwesenheit;
						if(personal != null)
							neue_anwesenheit = new Anwesenheit(personal);
						else
							neue_anwesenheit = new Anwesenheit(leiharbeiter);
						neue_anwesenheit.Datum = new ZephirDate(zd.Date);
						// The checkbox chooses between the shift model times found above and the
						// entered times.
						neue_anwesenheit.UhrzeitVon = this.cbLautSchichtmodell.Checked ? von : ucUhrzeitVon.Value;
						neue_anwesenheit.UhrzeitBis = this.cbLautSchichtmodell.Checked ? bis : ucUhrzeitBis.Value;
						neue_anwesenheit.AußerHaus = cbStatus.Checked;
						neue_anwesenheit.Bemerkungen = tbBemerkungen.Text;
						if(personal != null)
							neue_anwesenheit.Pausenzeit = Betriebskalendar.KapazitaetZeitraum(zd.Date,zd.Date,personal.ID,true,false,false)[1];
						else
							neue_anwesenheit.Pausenzeit = Betriebskalendar.KapazitaetZeitraum(zd.Date,zd.Date,leiharbeiter.ID,false,false,false)[1];

						neue_anwesenheit.Save();
						// Tells OnClosing that a record was saved, so the edited record is not
						// saved again. If no day in the range is a working day, speichern stays
						// true and OnClosing saves the edited record instead.
						speichern = false;
					}
					else if(res_anw.Count > 0) 
					{
						// The user declined to overwrite. Stopping here leaves later days
						// unwritten and keeps the dialog open.
						Werte_sind_kollidierend = true;
						break;
					}
					if(res_anw.Count > 0) statdialog.Show(this);
				}
				zd = new ZephirDate(zd.Date.AddDays(1));
				statdialog.UpdateTextBox(Sprachtools.Translate("Datum: ")+zd.Date.ToShortDateString());
				statdialog.Schritt(TageNach);
			}
			statdialog.Close();
			return Werte_sind_kollidierend;
		}
		#endregion

		#region Button & Co.
		/// <summary>
		/// Setting DialogResult closes the form, and OnClosing then runs with Cancel.
		/// </summary>
		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Setting DialogResult closes the form. OnClosing does all the validation and saving, and
		/// can cancel the close.
		/// </summary>
		private void buOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing (e);
			if (DialogResult == DialogResult.OK)
			{
				if(!anwesenheit.Gebucht || isAdmin)
				{
					if(!ValidateAllControls(this)) 
					{
						e.Cancel = true;
						return;
					}

					try
					{
						if (ucDatum.ZephirValue == null)
							throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte geben Sie ein Datum ein."));

						// Rejected only when both times are midnight. A single midnight value is
						// accepted, for example as a start at 00:00.
						if (this.ucUhrzeitVon.Value.TimeOfDay == TimeSpan.Zero && this.ucUhrzeitBis.Value.TimeOfDay == TimeSpan.Zero)
							throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte geben Sie Anfangs- und Endzeit der Anwesenheit ein."));

						//Korrigieren des Datums
						this.ucUhrzeitVon.Value = new DateTime(this.ucDatum.ZephirValue.Date.Year, this.ucDatum.ZephirValue.Date.Month, this.ucDatum.ZephirValue.Date.Day, this.ucUhrzeitVon.Value.Hour, this.ucUhrzeitVon.Value.Minute, this.ucUhrzeitVon.Value.Second);
						// Both pickers now carry the chosen calendar day. The later time
						// comparisons, the overlap check and the saved values all depend on this
						// date.
						this.ucUhrzeitBis.Value = new DateTime(this.ucDatum.ZephirValue.Date.Year, this.ucDatum.ZephirValue.Date.Month, this.ucDatum.ZephirValue.Date.Day, this.ucUhrzeitBis.Value.Hour, this.ucUhrzeitBis.Value.Minute, this.ucUhrzeitBis.Value.Second);

						//Eingabeüberprüfung bei ssspeichern
						if (this.ucUhrzeitVon.Value.TimeOfDay > this.ucUhrzeitBis.Value.TimeOfDay && !korrekteschichtmodellwerte)
							throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDie Anfangszeit ist größer als die Endzeit."));

						// The booking month is recomputed from the current dtAbschlussmonat. An
						// entry counts as booked when its date lies before the booking month: with
						// March closed, a date in March is booked and a date in April is not.
						DateTime buchungsmonat = this.dtBuchungsmonat;
						DateTime folgemonat = this.dtFolgemonat;
						if(personal != null) {
							buchungsmonat = personal.dtAbschlussmonat.AddMonths(1);
							folgemonat = personal.dtAbschlussmonat.AddMonths(2);
						} else if(leiharbeiter != null) {
							buchungsmonat = leiharbeiter.dtAbschlussmonat.AddMonths(1);
							folgemonat = leiharbeiter.dtAbschlussmonat.AddMonths(2);
						}

						bool gebucht = this.ucDatum.ZephirValue.Date < buchungsmonat.Date;
						bool warGebucht = anwesenheit.Gebucht;

						// The month test uses the fields set in MaskenLaden, which for an existing
						// record is that record's own month. The upper bound for admins uses the
						// freshly computed folgemonat. A non-admin can never leave these two
						// months, and an admin must confirm any other date up to folgemonat.
						if(this.ucDatum.ZephirValue.Date.Month != this.dtBuchungsmonat.Month || 
							this.ucDatum.ZephirValue.Date.Year != this.dtBuchungsmonat.Year )
						{
							if (this.ucDatum.ZephirValue.Date.Month != this.dtFolgemonat.Month || 
								this.ucDatum.ZephirValue.Date.Year != this.dtFolgemonat.Year )
							{
								if(!isAdmin || this.ucDatum.ZephirValue.Date > folgemonat.Date) {
									throw new ApplicationException (WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte ändern Sie das Datum.\nSie können nur Anwesenheiten für den Buchungsmonat bzw. den Folgemonat anlegen."));
								} else if(MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Datum der Anwesenheit liegt weder im Buchungsmonat, noch im Folgemonat.\r\n\r\nMöchten Sie fortfahren?\r\n") +
									(gebucht?WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Anwesenheit wird dann als gebucht geführt."):WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Anwesenheit wird dann als noch nicht gebucht geführt."))
									, WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
								{
									// Empty message: the catch cancels the close without a
									// notification.
									throw new ApplicationException("");
								}
							}
						}

						if(personal != null) {
							if(personal.EintrittsDatum != null && this.ucDatum.ZephirValue.Date < personal.EintrittsDatum)
							{
								throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDas angegebene Datum liegt vor dem Eintrittsdatum des Mitarbeiters."));
							}
							if(personal.AustrittsDatum != null && this.ucDatum.ZephirValue.Date > personal.AustrittsDatum)
							{
								throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDas angegebene Datum liegt nach dem Austrittsdatum des Mitarbeiters."));
							}

							// A day with zero scheduled hours requires confirmation that the entry
							// counts as overtime. The default button is No.
							if(personal.Arbeitsstunden(this.ucDatum.ZephirValue.Date, true) == TimeSpan.Zero &&
								MessageBox.Show(this,WindowsControlLibrary.Globalization.Sprachtools.Translate("Am angegebenen Tag arbeitet der Mitarbeiter nicht regulär.\nDiese Anwesenheit würde als Überstunden gewertet werden.\nMöchten Sie fortfahren?"), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
							{
								throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte ändern Sie das Datum."));
							}
						} else if(leiharbeiter != null) {
							if(leiharbeiter.EintrittsDatum != null && this.ucDatum.ZephirValue.Date < leiharbeiter.EintrittsDatum)
							{
								throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDas angegebene Datum liegt vor dem Eintrittsdatum des Fremdmitarbeiters."));
							}
							if(leiharbeiter.AustrittsDatum != null && this.ucDatum.ZephirValue.Date > leiharbeiter.AustrittsDatum)
							{
								throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDas angegebene Datum liegt nach dem Austrittsdatum des Fremdmitarbeiters."));
							}
							if(leiharbeiter.Arbeitsstunden(this.ucDatum.ZephirValue.Date, true) == TimeSpan.Zero &&
								MessageBox.Show(this,WindowsControlLibrary.Globalization.Sprachtools.Translate("Am angegebenen Tag arbeitet der Fremdmitarbeiter nicht regulär.\nDiese Anwesenheit würde als Überstunden gewertet werden.\nMöchten Sie fortfahren?"), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
							{
								throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte ändern Sie das Datum."));
							}
						}

						// Widens the range passed to AktualisiereAbschlüsse so that it covers both
						// the old and the new times. Old 07:00–15:00 and new 08:00–16:00 give
						// 07:00–16:00. The year check skips a start time that was never set, such
						// as DateTime.MinValue with year 1.
						DateTime von = this.ucUhrzeitVon.Value;
						if(anwesenheit.UhrzeitVon < this.ucUhrzeitVon.Value && anwesenheit.UhrzeitVon.Year > 1900) {
							von = anwesenheit.UhrzeitVon;
						}
						DateTime bis = this.ucUhrzeitBis.Value;
						if(anwesenheit.UhrzeitBis > this.ucUhrzeitBis.Value) {
							bis = anwesenheit.UhrzeitBis;
						}

						// Runs after all field checks and before anything is written.
						CheckÜberschneidung();

						speichern = true;

						if(personal != null) {
							// On a Sunday the week option falls through to the else branch, which
							// writes only the selected day unless raDatum is checked.
							if (raWoche.Checked && (int)this.ucDatum.ZephirValue.Date.DayOfWeek > 0)
								e.Cancel = WerteSplitten(Splitart.Woche);
							else if(raMonat.Checked)
								e.Cancel = WerteSplitten(Splitart.Monat);
							else
							{
								// The end date is required only when raDatum is checked.
								if(this.ucdatebiszum.ZephirValue == null && raDatum.Checked)
									throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie das Enddatum ein."));
								e.Cancel = WerteSplitten(Splitart.Datum);
							}
						} else if(leiharbeiter != null) {
							if (raWoche.Checked && (int)this.ucDatum.ZephirValue.Date.DayOfWeek > 0)
								e.Cancel = WerteSplitten(Splitart.Woche);
							else if(raMonat.Checked)
								e.Cancel = WerteSplitten(Splitart.Monat);
							else
							{
								if(this.ucdatebiszum.ZephirValue == null && raDatum.Checked)
									throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie das Enddatum ein."));
								e.Cancel = WerteSplitten(Splitart.Datum);
							}
						}

						// Saves the edited record only when the split was not cancelled and saved
						// nothing itself.
						if(!e.Cancel && speichern)
						{
							anwesenheit.Gebucht = gebucht;
							anwesenheit.Datum = this.ucDatum.ZephirValue;
							anwesenheit.UhrzeitVon = this.ucUhrzeitVon.Value;
							anwesenheit.UhrzeitBis = this.ucUhrzeitBis.Value;
							anwesenheit.AußerHaus = this.cbStatus.Checked;
							anwesenheit.Bemerkungen = this.tbBemerkungen.Text;

							if(personal != null) {
								anwesenheit.Pausenzeit = Betriebskalendar.KapazitaetZeitraum(ucDatum.ZephirValue.Date, ucDatum.ZephirValue.Date, personal.ID, true, false, false)[1];
							} else {
								anwesenheit.Pausenzeit = Betriebskalendar.KapazitaetZeitraum(ucDatum.ZephirValue.Date, ucDatum.ZephirValue.Date, leiharbeiter.ID, false, false, false)[1];
							}
							if(this.ucDatum.ZephirValue != null)
								anwesenheit.Feiertag = Feiertage.IsFeiertag(ucDatum.ZephirValue.Date, User.Current.Mandant.DefaultBundID);

							anwesenheit.Save();
						}
						// Closings are refreshed whenever the entry is booked now or was booked
						// before the edit. This also covers moving an entry out of a closed
						// period.
						if (gebucht || warGebucht)
						{
							if(personal != null) {
								Zeitkonto.AktualisiereAbschlüsse(von, bis, personal);
							} else if(leiharbeiter != null) {
								Zeitkonto.AktualisiereAbschlüsse(von, bis, leiharbeiter);
							}
						}
					}
					catch (Exception ex) //Der Benutzer sollte eine Fehlermeldung für fehlerhafte Eingaben erhalten
					{
						// A failure inside WerteSplitten can leave the progress window open.
						if(statdialog != null) 
						{
							statdialog.Close();
						}
						if (ex.Message != "")
							ZephirEvents.Notification(ex, WindowsControlLibrary.Globalization.Sprachtools.Translate("Eingabefehler"));
						e.Cancel = true;
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Runs when the date field loses focus after validation. It ignores empty dates, a form
		/// that is being disposed, and years with fewer than four digits, such as while a year is
		/// still being typed. It requires a shift model for the day and a confirmation for
		/// holidays, then proposes times through VorgabenLaden. Errors are only shown; the date
		/// stays, except for a sick day, where VorgabenLaden clears it.
		/// </summary>
		private void ucDatum_Validated(object sender, System.EventArgs e)
		{
			if (this.ucDatum.ZephirValue == null || this.Disposing) return;
			if (this.ucDatum.ZephirValue != null && this.ucDatum.ZephirValue.Date.Year.ToString().Length < 4) return;
			try
			{
				if(personal != null && !personal.SchichtZugeordnet(this.ucDatum.ZephirValue.Date, this.ucDatum.ZephirValue.Date))
					throw new ApplicationException (WindowsControlLibrary.Globalization.Sprachtools.Translate("Für diesen Tag existiert kein Schichtmodell."));
				if(leiharbeiter != null && !leiharbeiter.SchichtZugeordnet(this.ucDatum.ZephirValue.Date, this.ucDatum.ZephirValue.Date))
					throw new ApplicationException (WindowsControlLibrary.Globalization.Sprachtools.Translate("Für diesen Tag existiert kein Schichtmodell."));
				if(this.ucDatum.ZephirValue != null && Feiertage.IsFeiertag(this.ucDatum.ZephirValue.Date, User.Current.Mandant.DefaultBundID) && 
					MessageBox.Show(this,WindowsControlLibrary.Globalization.Sprachtools.Translate("Am angegebenen Tag befindet sich ein Feiertag.\nDiese Anwesenheit würde als Überstunden gewertet werden.\nMöchten Sie fortfahren?"),
					WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
				{
					throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte ändern Sie das Datum."));
				}
				VorgabenLaden();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex, WindowsControlLibrary.Globalization.Sprachtools.Translate("Eingabefehler"));
			}
		}

		/// <summary>
		/// Disposes the designer container along with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout. It also wires ucDatum.Validated and both button clicks, and makes
		/// buAbbrechen the cancel button with DialogResult.Cancel, so Escape closes the form
		/// through OnClosing without saving.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbBemerkungen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.lbWarnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dummyUhrzeitBis = new System.Windows.Forms.DomainUpDown();
			this.dummyUhrzeitVon = new System.Windows.Forms.DomainUpDown();
			this.tbBuchungsmonat = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cbLautSchichtmodell = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.ucdatebiszum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.raDatum = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.raMonat = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.raWoche = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.cbStatus = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucDatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.ucUhrzeitVon = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucUhrzeitBis = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.groupBox1.Controls.Add(this.tbBemerkungen);
			this.groupBox1.Controls.Add(this.lbWarnung);
			this.groupBox1.Controls.Add(this.dummyUhrzeitBis);
			this.groupBox1.Controls.Add(this.dummyUhrzeitVon);
			this.groupBox1.Controls.Add(this.tbBuchungsmonat);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.panel1);
			this.groupBox1.Controls.Add(this.cbStatus);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.ucDatum);
			this.groupBox1.Controls.Add(this.ucUhrzeitVon);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.ucUhrzeitBis);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(438, 328);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// tbBemerkungen
			// 
			this.tbBemerkungen.AcceptsReturn = true;
			this.tbBemerkungen.AcceptsTab = true;
			this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
			this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBemerkungen.Location = new System.Drawing.Point(112, 200);
			this.tbBemerkungen.MaxLength = 65000;
			this.tbBemerkungen.Multiline = true;
			this.tbBemerkungen.Name = "tbBemerkungen";
			this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbBemerkungen.Size = new System.Drawing.Size(318, 120);
			this.tbBemerkungen.TabForwardHandling = false;
			this.tbBemerkungen.TabIndex = 5;
			// 
			// lbWarnung
			// 
			this.lbWarnung.AutoSize = true;
			this.lbWarnung.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbWarnung.ForeColor = System.Drawing.Color.Red;
			this.lbWarnung.Location = new System.Drawing.Point(112, 304);
			this.lbWarnung.Name = "lbWarnung";
			this.lbWarnung.Size = new System.Drawing.Size(144, 15);
			this.lbWarnung.TabIndex = 16;
			this.lbWarnung.Text = "Nachträgliche Korrektur";
			this.lbWarnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbWarnung.Visible = false;
			// 
			// dummyUhrzeitBis
			// 
			this.dummyUhrzeitBis.Location = new System.Drawing.Point(112, 126);
			this.dummyUhrzeitBis.Name = "dummyUhrzeitBis";
			this.dummyUhrzeitBis.Size = new System.Drawing.Size(92, 21);
			this.dummyUhrzeitBis.TabIndex = 15;
			this.dummyUhrzeitBis.Visible = false;
			// 
			// dummyUhrzeitVon
			// 
			this.dummyUhrzeitVon.Location = new System.Drawing.Point(112, 94);
			this.dummyUhrzeitVon.Name = "dummyUhrzeitVon";
			this.dummyUhrzeitVon.Size = new System.Drawing.Size(92, 21);
			this.dummyUhrzeitVon.TabIndex = 14;
			this.dummyUhrzeitVon.Visible = false;
			// 
			// tbBuchungsmonat
			// 
			this.tbBuchungsmonat.BackColor = System.Drawing.SystemColors.Window;
			this.tbBuchungsmonat.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBuchungsmonat.Location = new System.Drawing.Point(112, 32);
			this.tbBuchungsmonat.Name = "tbBuchungsmonat";
			this.tbBuchungsmonat.Size = new System.Drawing.Size(72, 21);
			this.tbBuchungsmonat.TabIndex = 13;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(8, 32);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(98, 15);
			this.label5.TabIndex = 11;
			this.label5.Text = "Buchungsmonat";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.cbLautSchichtmodell);
			this.panel1.Controls.Add(this.ucdatebiszum);
			this.panel1.Controls.Add(this.raDatum);
			this.panel1.Controls.Add(this.raMonat);
			this.panel1.Controls.Add(this.raWoche);
			this.panel1.Location = new System.Drawing.Point(236, 24);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(196, 160);
			this.panel1.TabIndex = 10;
			// 
			// cbLautSchichtmodell
			// 
			this.cbLautSchichtmodell.Location = new System.Drawing.Point(7, 128);
			this.cbLautSchichtmodell.Name = "cbLautSchichtmodell";
			this.cbLautSchichtmodell.Size = new System.Drawing.Size(184, 32);
			this.cbLautSchichtmodell.TabIndex = 18;
			this.cbLautSchichtmodell.Text = "Werte laut Schichtmodell";
			// 
			// ucdatebiszum
			// 
			this.ucdatebiszum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucdatebiszum.Location = new System.Drawing.Point(104, 96);
			this.ucdatebiszum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucdatebiszum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucdatebiszum.Name = "ucdatebiszum";
			this.ucdatebiszum.Size = new System.Drawing.Size(88, 21);
			this.ucdatebiszum.TabIndex = 9;
			// 
			// raDatum
			// 
			this.raDatum.Location = new System.Drawing.Point(8, 88);
			this.raDatum.Name = "raDatum";
			this.raDatum.Size = new System.Drawing.Size(96, 32);
			this.raDatum.TabIndex = 8;
			this.raDatum.Text = "übernehmen bis zum";
			// 
			// raMonat
			// 
			this.raMonat.BackColor = System.Drawing.SystemColors.Control;
			this.raMonat.Location = new System.Drawing.Point(8, 48);
			this.raMonat.Name = "raMonat";
			this.raMonat.Size = new System.Drawing.Size(192, 32);
			this.raMonat.TabIndex = 7;
			this.raMonat.Text = "für den restlichen Monat übernehmen";
			this.raMonat.UseVisualStyleBackColor = false;
			// 
			// raWoche
			// 
			this.raWoche.BackColor = System.Drawing.SystemColors.Control;
			this.raWoche.Location = new System.Drawing.Point(8, 8);
			this.raWoche.Name = "raWoche";
			this.raWoche.Size = new System.Drawing.Size(176, 32);
			this.raWoche.TabIndex = 6;
			this.raWoche.Text = "für die restliche Woche übernehmen";
			this.raWoche.UseVisualStyleBackColor = false;
			// 
			// cbStatus
			// 
			this.cbStatus.Location = new System.Drawing.Point(112, 160);
			this.cbStatus.Name = "cbStatus";
			this.cbStatus.Size = new System.Drawing.Size(118, 24);
			this.cbStatus.TabIndex = 4;
			this.cbStatus.Text = "außer Haus";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 200);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "Bemerkungen";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(44, 15);
			this.label1.TabIndex = 1;
			this.label1.Text = "Datum";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucDatum
			// 
			this.ucDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucDatum.Location = new System.Drawing.Point(112, 64);
			this.ucDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucDatum.Name = "ucDatum";
			this.ucDatum.Size = new System.Drawing.Size(88, 21);
			this.ucDatum.TabIndex = 0;
			this.ucDatum.Validated += new System.EventHandler(this.ucDatum_Validated);
			// 
			// ucUhrzeitVon
			// 
			this.ucUhrzeitVon.CustomFormat = "";
			this.ucUhrzeitVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.ucUhrzeitVon.Location = new System.Drawing.Point(112, 96);
			this.ucUhrzeitVon.Name = "ucUhrzeitVon";
			this.ucUhrzeitVon.ShowUpDown = true;
			this.ucUhrzeitVon.Size = new System.Drawing.Size(92, 21);
			this.ucUhrzeitVon.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 96);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(67, 15);
			this.label2.TabIndex = 6;
			this.label2.Text = "Uhrzeit von";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 128);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(65, 15);
			this.label3.TabIndex = 7;
			this.label3.Text = "Uhrzeit bis";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucUhrzeitBis
			// 
			this.ucUhrzeitBis.CustomFormat = "";
			this.ucUhrzeitBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.ucUhrzeitBis.Location = new System.Drawing.Point(112, 128);
			this.ucUhrzeitBis.Name = "ucUhrzeitBis";
			this.ucUhrzeitBis.ShowUpDown = true;
			this.ucUhrzeitBis.Size = new System.Drawing.Size(92, 21);
			this.ucUhrzeitBis.TabIndex = 3;
			// 
			// buOK
			// 
			this.buOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buOK.Location = new System.Drawing.Point(270, 336);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(72, 24);
			this.buOK.TabIndex = 8;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(350, 336);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
			this.buAbbrechen.TabIndex = 9;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// AnwesenheitDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(440, 367);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.groupBox1);
			this.Name = "AnwesenheitDialog";
			this.Text = "Anwesenheit";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
