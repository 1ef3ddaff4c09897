/*
 * Edits one leave entry of an employee in a modal dialog and saves it only after checking dates,
 * overlaps and remaining days. The constructor fills the leave-type list and picks edit,
 * correction or view mode, and MaskenLaden fills the fields and keeps a copy of the loaded values.
 * While the user types, the change handlers write dates, half-day flags and type straight into the
 * entry and refresh the requested-days field. On closing with OK, OnClosing validates, may split
 * the entry at the year boundary, and saves the entry and the employee's leave totals. Failed or
 * cancelled edits put the saved copy back.
 */
using PersonalModul.PersonalEinrichtung.Urlaubsart;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace PersonalModul.Arbeitszeiterfassung
{
    using Urlaubsart = PersonalModul.PersonalEinrichtung.Urlaubsart.Urlaubsart;
    public class Urlaubsdialog : ZephirBaseDialog
    {
        /// <summary>
        /// The entry being edited; the change handlers write into it before anything is saved, so
        /// it holds unconfirmed values until OnClosing either saves it or restores the copy.
        /// </summary>
        private Urlaub urlaub;
        private Urlaubsart art;
        private Personal personal;
        /// <summary>
        /// Leave list of the employee, queried for remaining days; OnClosing rebuilds it after
        /// saving a follow-up entry so that later queries count that entry.
        /// </summary>
        private Urlaubsliste uListe;
        private DB_Connection dbConn;

        /// <summary>
        /// von, bis, hvon, hbis, art, jahr and gebucht hold the entry's values as loaded; they are
        /// written back whenever an edit is not saved.
        /// </summary>
        private ZephirDate bis, von;
        private bool hbis, hvon, gebucht;
        private int jahr;
        private IContainer components;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobUrlaubsart;
        private PersonalModul.PersonalPicker ucVertretung;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbUrlaubsjahr;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirLabel label9;
        private WindowsControlLibrary.BaseControls.ZephirLabel label8;
        private WindowsControlLibrary.BaseControls.ZephirLabel label7;
        private WindowsControlLibrary.BaseControls.ZephirLabel label17;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBeantragt;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbHalbBis;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbHalbVon;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbTelefon;
        private System.Windows.Forms.GroupBox grpUrlaub;
        private WindowsControlLibrary.AnschriftControls.AnschriftsFeld ucAnschrift;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker ucdateBis;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker ucdateVon;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBemerkungen;
        private System.Windows.Forms.Button buOK;
        private System.Windows.Forms.Button buAbbrechen;
        /// <summary>
        /// True while MaskenLaden fills the controls, so the change handlers skip writing into the
        /// entry and recalculating.
        /// </summary>
        private bool isLoading;
        /// <summary>
        /// Set to true after OK when the entry crossed a year boundary and a second entry for the
        /// following year was saved; readable by the caller.
        /// </summary>
        public bool Split = false;
        /// <summary>
        /// Length of the entry as it was booked when the dialog opened, or 0 if it was not booked.
        /// On save it is added back to RestVJ after the new booked length is subtracted, so only
        /// the difference counts: booked 3 days, now 5 days gives RestVJ − 5 + 3, a net change of
        /// −2.
        /// </summary>
        private decimal alteGebuchteUrlaubslänge;
        /// <summary>
        /// Red label, shown only in correction mode.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirLabel lbWarnung;

        /// <summary>
        /// Returns right after building the controls when no user is logged in, so the fields stay
        /// unset and the form is only the empty layout.
        /// </summary>
        public Urlaubsdialog(Urlaub Urlaub, Personal Personal)
        {
            this.InitializeComponent();
            if (User.Current == null)
                return;
            this.personal = Personal;
            this.urlaub = Urlaub;
            if (this.urlaub != null)
                this.urlaub.Anschrift = this.urlaub.Anschrift;
            // Built once here; OnClosing reads its remaining-day figures and may replace it.
            this.uListe = new Urlaubsliste(this.personal, false);
            this.dbConn = this.personal.dbConn;
            // Captured before any edit, so it reflects the stored booking state and not the values
            // chosen in the dialog.
            this.alteGebuchteUrlaubslänge = urlaub.gebucht ? urlaub.Urlaubslänge : 0;
            this.cobUrlaubsart.Items.Clear();
            // The combo holds only the type names; each handler rebuilds an Urlaubsart from the
            // selected text with the database connection.
            foreach (Urlaubsart alle in Urlaubsart.AlleLaden())
                this.cobUrlaubsart.Items.Add(alle.uArt);
            if (this.urlaub == null)
                this.cobUrlaubsart.SelectedIndex = 0;
            this.ucAnschrift.User = this.urlaub.user;
            this.ucVertretung.User = this.urlaub.user;
            // The year is never typed; SetUrlaubsjahr derives it from the dates.
            this.tbUrlaubsjahr.Protected = true;
            // Unbooked entries are edited normally. Admins on new entries and on entries from the
            // current closing year get correction mode with the warning label. All other booked
            // entries are shown without editing.
            if (!this.urlaub.gebucht)
                this.ucdateVon.Focus();
            else if (isAdmin && (urlaub.IsNew || this.urlaub.Urlaubsjahr == this.personal.AktAbschlussJahr))
            {
                this.SwitchModus(true);
                this.ucdateVon.Focus();
            }
            else
                Editiermodus(false);

            // Runs last, so the copy of the values kept for restoring is taken after the mode has
            // been set.
            this.MaskenLaden();
        }

        /// <summary>
        /// Evaluated on every access against the current user's roles.
        /// </summary>
        private bool isAdmin => User.Current.IsInRole(Rolle.Personal_Admin);

        /// <summary>
        /// Throws if the leave type is deducted (abgezogen) and the employee has no shift model for
        /// some day in the range. It checks only when both dates are set and the start is not after
        /// the end. In the change handlers the exception becomes a notification; in OnClosing it
        /// cancels the close and restores the entry.
        /// </summary>
        private void CheckaufSchicht()
        {
            if ((ZephirDate)null != (ZephirDate)this.ucdateVon.ZephirValue && (ZephirDate)null != (ZephirDate)this.ucdateBis.ZephirValue && (ZephirDate)this.ucdateVon.ZephirValue <= (ZephirDate)this.ucdateBis.ZephirValue && this.urlaub.uArt.abgezogen && !this.personal.SchichtZugeordnet(this.ucdateVon.ZephirValue.Date, this.ucdateBis.ZephirValue.Date))
                throw new ApplicationException(Sprachtools.Translate("Der Urlaub kann nicht angelegt werden. Es existiert nicht für jeden Urlaubstag ein Schichtmodell."));
        }

        /// <summary>
        /// Walks every day from start to end inclusive. A day that is a checked half-day edge is
        /// handled in the first branch and ends with continue, so it never reaches the full-day
        /// checks below. On a half day, existing hours are summed from half-day leave entries and
        /// open absences, and the total with the new half day must not exceed the day's working
        /// hours. On a full day, any absence other than this entry's own stored record is rejected.
        /// </summary>
        private void CheckÜberschneidung()
        {
            TimeSpan timeSpan1 = TimeSpan.Zero;
            DateTime dateTime = this.ucdateVon.ZephirValue.Date;
            for (; dateTime <= this.ucdateBis.ZephirValue.Date; dateTime = dateTime.AddDays(1.0))
            {
                TimeSpan timeSpan2 = TimeSpan.Zero;
                if (dateTime == this.ucdateVon.ZephirValue.Date && this.cbHalbVon.Checked || dateTime == this.ucdateBis.ZephirValue.Date && this.cbHalbBis.Checked)
                {
                    AbwesenheitenListe abwesenheitenListe = new AbwesenheitenListe(this.personal, dateTime);
                    if (abwesenheitenListe.AbwListe.Count != 0)
                    {
                        foreach (Abwesenheit listObject in abwesenheitenListe.AbwListe)
                        {
                            // A sick note on the day always blocks, even against a half day.
                            if (listObject.Art == 'K')
                                throw new ApplicationException(Sprachtools.Translate("Im angegebenen Zeitraum existiert bereits eine Krankmeldung."));
                            // Another leave entry may share the day only if its own half-day edge
                            // lies on this date. Its half working day then adds to the hours
                            // already taken on the day.
                            if (listObject.Art == 'U' && listObject.ID != this.urlaub.urlaubID)
                            {
                                if (dateTime == listObject.DatumVon && listObject.HalbVon || dateTime == listObject.DatumBis && listObject.HalbBis)
                                {
                                    timeSpan2 += this.personal.HalberArbeitstag(dateTime);
                                    continue;
                                }
                                throw new ApplicationException(Sprachtools.Translate("Im angegebenen Zeitraum existiert bereits ein Urlaubseintrag."));
                            }
                            if (listObject.Art == 'F')
                            {
                                // An absence with an end date blocks the day. An absence with only
                                // a start contributes its hours to the day's total.
                                if (listObject.DatumBis != null)
                                    throw new ApplicationException(Sprachtools.Translate("Im angegebenen Zeitraum existiert bereits eine Fehlzeit."));
                                if (listObject.DatumBis == null && listObject.DatumVon != null)
                                    timeSpan2 += new Fehlzeit(this.personal, listObject.ID).FehlzeitDauerStunden;
                            }
                        }
                    }
                    // Presence already recorded on the day needs explicit confirmation, because
                    // those hours would then count as overtime; the default button is No.
                    if (AnwesenheitListe.AnwesenheitVorhanden(dateTime, this.personal).Count != 0 && MessageBox.Show(this, Sprachtools.Translate("Am {0} existiert bereits eine Anwesenheit.\nDer Eintrag dieses Urlaubes führt dazu dass diese bereits geleisteten Stunden als Überstunden gerechnet werden.\nMöchten Sie fortfahren?", dateTime.ToShortDateString()), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben."));
                    // Example: an existing half-day leave of 4 h plus the new half day of 4 h
                    // gives 8 h. Against 8 working hours this passes, because only a total greater
                    // than the working hours is rejected.
                    TimeSpan timeSpan3 = timeSpan2 + this.personal.HalberArbeitstag(dateTime);
                    if (!(timeSpan3 > this.personal.Arbeitsstunden(dateTime, true)))
                        continue;
                    throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDer Eintrag des neuen Urlaubes würde die maximal erlaubte Stundenanzahl am {0} überschreiten.", dateTime.ToShortDateString()));
                }
                if (AnwesenheitListe.AnwesenheitVorhanden(dateTime, this.personal).Count != 0 && MessageBox.Show(this, Sprachtools.Translate("Am {0} existiert bereits eine Anwesenheit.\nDer Eintrag dieses Urlaubes führt dazu dass diese bereits geleisteten Stunden als Überstunden gerechnet werden.\nMöchten Sie fortfahren?", dateTime.ToShortDateString()), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben."));
                AbwesenheitenListe abwesenheitenListe1 = new AbwesenheitenListe(this.personal, dateTime);
                if (abwesenheitenListe1.AbwListe.Count != 0)
                {
                    foreach (Abwesenheit listObject in abwesenheitenListe1.AbwListe)
                    {
                        // The entry's own stored record is the only absence allowed on a full day,
                        // so re-saving an unchanged entry does not collide with itself.
                        if (listObject.Art != 'U' || listObject.ID != this.urlaub.urlaubID)
                            throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben.\nIm angegebenen Zeitraum existiert bereits eine Abwesenheit."));
                    }
                }
            }
        }
    

        /// <summary>
        /// isLoading suppresses recalculation of the requested days while the fields are filled.
        /// The loaded values are also kept in von, bis, hvon, hbis, art, jahr and gebucht, so that a rejected or
        /// cancelled edit can restore the entry.
        /// </summary>
        private void MaskenLaden()
        {
            this.isLoading = true;
            this.tbBeantragt.Protected = true;
            this.tbUrlaubsjahr.Text = this.urlaub.Urlaubsjahr.ToString();
            this.ucdateVon.ZephirValue = this.urlaub.DateVon;
            this.ucdateBis.ZephirValue = this.urlaub.DateBis;
            this.cbHalbVon.Checked = this.urlaub.HalbVon;
            this.cbHalbBis.Checked = this.urlaub.HalbBis;
            this.ucAnschrift.Anschrift = this.urlaub.Anschrift;
            this.ucVertretung.Mitarbeiter = this.urlaub.Vertretung;
            this.tbBeantragt.Text = this.urlaub.Beantragt;
            this.cobUrlaubsart.Text = this.urlaub.uArt.uArt;
            this.tbTelefon.Text = this.urlaub.Telefon;
            this.tbBemerkungen.Text = this.urlaub.Bemerkungen;
            this.von = this.urlaub.DateVon;
            this.bis = this.urlaub.DateBis;
            this.hvon = this.urlaub.HalbVon;
            this.hbis = this.urlaub.HalbBis;
            this.art = this.urlaub.uArt;
            this.jahr = this.urlaub.Urlaubsjahr;
            this.gebucht = this.urlaub.gebucht;
            this.isLoading = false;
        }

        /// <summary>
        /// Takes the year from the start date, else from the end date, else from the database
        /// server's current date. Correction mode is then switched on only when that year equals
        /// the employee's current closing year.
        /// </summary>
        private void SetUrlaubsjahr()
        {
            if ((ZephirDate)null != (ZephirDate)this.ucdateVon.ZephirValue)
                this.urlaub.Urlaubsjahr = this.ucdateVon.ZephirValue.Date.Year;
            else if ((ZephirDate)null != (ZephirDate)this.ucdateBis.ZephirValue)
                this.urlaub.Urlaubsjahr = this.ucdateBis.ZephirValue.Date.Year;
            else
                this.urlaub.Urlaubsjahr = User.Current.Datenbankverbindung.GetDate().Year;
            this.tbUrlaubsjahr.Text = this.urlaub.Urlaubsjahr.ToString();
            this.SwitchModus(this.urlaub.Urlaubsjahr == this.personal.AktAbschlussJahr);
        }

        /// <summary>
        /// Korrektur shows the warning label and relabels the year field "Jahr"; otherwise the
        /// warning is hidden and the label reads "Buchungsjahr".
        /// </summary>
        private void SwitchModus(bool Korrektur)
        {
            if (Korrektur)
            {
                this.lbWarnung.Visible = true;
                this.label3.Text = Sprachtools.Translate("Jahr");
            }
            else
            {
                this.lbWarnung.Visible = false;
                this.label3.Text = Sprachtools.Translate("Buchungsjahr");
            }
        }

        /// <summary>
        /// Setting DialogResult closes the modal dialog, and OnClosing does all the checking and
        /// saving.
        /// </summary>
        private void buAbbrechen_Click(object sender, EventArgs e) => this.DialogResult = DialogResult.Cancel;

        private void buOK_Click(object sender, EventArgs e) => this.DialogResult = DialogResult.OK;

        /// <summary>
        /// Writes the current dates into the entry before the new type, so the requested days are
        /// computed for the dates on screen. Unlike the date handlers, it does not check isLoading.
        /// </summary>
        private void cobUrlaubsart_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.urlaub.DateVon = this.ucdateVon.ZephirValue;
            this.urlaub.DateBis = this.ucdateBis.ZephirValue;
            this.urlaub.uArt = new Urlaubsart(this.dbConn, this.cobUrlaubsart.Text);
            this.tbBeantragt.Text = this.urlaub.Beantragt;
        }

        /// <summary>
        /// When start and end are the same day and both half-day boxes are checked, the start box
        /// is cleared, leaving one half day. This runs even while loading. The half-day-end box
        /// stays locked as long as there is no end date.
        /// </summary>
        private void ContentChange_Beantragt_Bis(object sender, EventArgs e)
        {
            try
            {
                if ((ZephirDate)this.ucdateVon.ZephirValue == (ZephirDate)this.ucdateBis.ZephirValue && this.cbHalbVon.Checked && this.cbHalbBis.Checked)
                    this.cbHalbVon.Checked = false;
                if (!this.isLoading)
                {
                    this.urlaub.DateBis = this.ucdateBis.ZephirValue;
                    this.urlaub.DateVon = this.ucdateVon.ZephirValue;
                    // An empty type text is skipped here, so clearing the type does not fail the
                    // recalculation.
                    if (this.cobUrlaubsart.Text != "")
                        this.urlaub.uArt = new Urlaubsart(this.dbConn, this.cobUrlaubsart.Text);
                    this.CheckaufSchicht();
                    this.cbHalbBis.Protected = (ZephirDate)null == (ZephirDate)this.ucdateBis.ZephirValue;
                    this.tbBeantragt.Text = this.urlaub.Beantragt;
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex, Sprachtools.Translate("Berechnungsfehler"));
            }
        }

        /// <summary>
        /// Same single-day rule as the end-date handler; stores the end half-day flag and
        /// recalculates the requested days.
        /// </summary>
        private void ContentChange_Beantragt_HalbBis(object sender, EventArgs e)
        {
            try
            {
                if ((ZephirDate)this.ucdateVon.ZephirValue == (ZephirDate)this.ucdateBis.ZephirValue && this.cbHalbVon.Checked && this.cbHalbBis.Checked)
                    this.cbHalbVon.Checked = false;
                if (!this.isLoading)
                {
                    this.urlaub.DateVon = this.ucdateVon.ZephirValue;
                    this.urlaub.DateBis = this.ucdateBis.ZephirValue;
                    this.urlaub.HalbBis = this.cbHalbBis.Checked;
                    this.tbBeantragt.Text = this.urlaub.Beantragt;
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex, Sprachtools.Translate("Berechnungsfehler"));
            }
        }

        /// <summary>
        /// For the start half-day box the other box is the one cleared, so the box just checked
        /// wins on a single day.
        /// </summary>
        private void ContentChange_Beantragt_HalbVon(object sender, EventArgs e)
        {
            try
            {
                if ((ZephirDate)this.ucdateVon.ZephirValue == (ZephirDate)this.ucdateBis.ZephirValue && this.cbHalbVon.Checked && this.cbHalbBis.Checked)
                    this.cbHalbBis.Checked = false;
                if (!this.isLoading)
                {
                    this.urlaub.DateVon = this.ucdateVon.ZephirValue;
                    this.urlaub.HalbVon = this.cbHalbVon.Checked;
                    this.urlaub.DateBis = this.ucdateBis.ZephirValue;
                    this.tbBeantragt.Text = this.urlaub.Beantragt;
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex, Sprachtools.Translate("Berechnungsfehler"));
            }
        }

        /// <summary>
        /// Unlike the end-date handler, it builds the type without checking for empty text. The
        /// half-day-start box is unlocked only while a start date is set.
        /// </summary>
        private void ContentChange_Beantragt_Von(object sender, EventArgs e)
        {
            try
            {
                if ((ZephirDate)this.ucdateVon.ZephirValue == (ZephirDate)this.ucdateBis.ZephirValue && this.cbHalbVon.Checked && this.cbHalbBis.Checked)
                    this.cbHalbBis.Checked = false;
                if (!this.isLoading)
                {
                    this.urlaub.DateVon = this.ucdateVon.ZephirValue;
                    this.urlaub.DateBis = this.ucdateBis.ZephirValue;
                    this.urlaub.uArt = new Urlaubsart(this.dbConn, this.cobUrlaubsart.Text);
                    this.CheckaufSchicht();
                    if ((ZephirDate)null != (ZephirDate)this.ucdateVon.ZephirValue)
                        this.cbHalbVon.Protected = false;
                    else
                        this.cbHalbVon.Protected = true;
                    this.tbBeantragt.Text = this.urlaub.Beantragt;
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex, Sprachtools.Translate("Berechnungsfehler"));
            }
        }

        /// <summary>
        /// SetUrlaubsjahr runs first, so the year and the booked flag below follow the dates on
        /// screen. Full validation runs only for OK on an unbooked entry or for an admin. Every
        /// other close falls through to the restore at the end without saving.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            SetUrlaubsjahr();
            base.OnClosing(e);
            if (this.DialogResult == DialogResult.OK)
            {
                if (!urlaub.gebucht || isAdmin)
                {
                    // Control validation failure keeps the dialog open without restoring, so the
                    // user can correct the fields.
                    if (!ValidateAllControls(this))
                    {
                        e.Cancel = true;
                        return;
                    }
                    try
                    {
                        this.urlaub.HalbVon = this.cbHalbVon.Checked;
                        this.urlaub.HalbBis = this.cbHalbBis.Checked;
                        // An empty representative is allowed; the employee may not represent
                        // himself.
                        if (this.ucVertretung.Mitarbeiter == null || this.ucVertretung.Mitarbeiter.PersID != this.personal.PersID)
                            this.urlaub.Vertretung = this.ucVertretung.Mitarbeiter;
                        else
                            throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie einen anderen Vertreter."));
                        if ((ZephirDate)null == (ZephirDate)this.ucdateVon.ZephirValue || (ZephirDate)null == (ZephirDate)this.ucdateBis.ZephirValue)
                            throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie ein Datum ein."));
                        if (this.cobUrlaubsart.Text == "")
                            throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie eine Urlaubsart."));
                        if ((DateTime)this.ucdateVon.ZephirValue.Date > this.ucdateBis.ZephirValue.Date)
                            throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Enddatum liegt vor dem Anfangsdatum."));
                        // With closing year A, the window ends on 31 December of A+2. Non-admins
                        // must start on or after 1 January of A+1; admins may start from 1 January
                        // of A, the closing year itself.
                        DateTime dateTime1 = new DateTime(this.personal.AktAbschlussJahr + 1, 1, 1);
                        DateTime dateTime2 = new DateTime(this.personal.AktAbschlussJahr + 2, 12, 31);
                        if (isAdmin && (!((ZephirDate)this.ucdateVon.ZephirValue >= dateTime1.AddYears(-1)) || !((ZephirDate)this.ucdateBis.ZephirValue <= dateTime2)))
                            throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nEs kann nur Urlaub im gebuchten Jahr, im aktuellen Buchungsjahr oder im Folgejahr genommen werden."));
                        if (!isAdmin && (!((ZephirDate)this.ucdateVon.ZephirValue >= dateTime1) || !((ZephirDate)this.ucdateBis.ZephirValue <= dateTime2)))
                            throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nEs kann nur Urlaub im Buchungsjahr bzw. im Folgejahr genommen werden."));
                        // Only the year numbers are compared: a range from year Y into Y+1 passes,
                        // while one reaching Y+2 is rejected.
                        if (this.ucdateBis.ZephirValue.Date.Year - this.ucdateVon.ZephirValue.Date.Year > 1)
                            throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDer Urlaub darf maximal in zwei Kalenderjahren liegen."));
                        // The start must lie before the exit date; the end may equal it but not
                        // come after it.
                        if ((ZephirDate)null != (ZephirDate)this.personal.AustrittsDatum && ((ZephirDate)this.ucdateVon.ZephirValue >= this.personal.AustrittsDatum || (ZephirDate)this.ucdateBis.ZephirValue > this.personal.AustrittsDatum))
                            throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nDer angegebene Zeitraum überschneidet sich mit dem Austrittdatum des Mitarbeiters."));
                        if ((ZephirDate)null != (ZephirDate)this.personal.EintrittsDatum && (DateTime)this.ucdateVon.ZephirValue.Date < this.personal.EintrittsDatum)
                            throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nDer angegebene Zeitraum überschneidet sich mit dem Eintrittsdatum des Mitarbeiters."));
                        this.urlaub.Vertretung = this.ucVertretung.Mitarbeiter;
                        this.urlaub.DateVon = this.ucdateVon.ZephirValue;
                        this.urlaub.DateBis = this.ucdateBis.ZephirValue;
                        this.urlaub.uArt = new Urlaubsart(this.dbConn, this.cobUrlaubsart.Text);
                        this.urlaub.urlaubsart = this.cobUrlaubsart.Text;
                        this.urlaub.Telefon = this.tbTelefon.Text;
                        this.urlaub.Bemerkungen = this.tbBemerkungen.Text;
                        this.urlaub.Anschrift = this.ucAnschrift.Anschrift;
                        // An entry counts as booked when its year is at or before the closing
                        // year.
                        this.urlaub.gebucht = this.urlaub.Urlaubsjahr <= this.personal.AktAbschlussJahr;
                        this.CheckaufSchicht();
                        this.CheckÜberschneidung();
                        // Unpaid leave types need confirmation; the default button is No.
                        if (!this.urlaub.uArt.bezahlt && MessageBox.Show(this, Sprachtools.Translate("Dieser Urlaub wird nicht bezahlt. Möchten Sie ihn wirklich anlegen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie eine andere Urlaubsart."));
                        // Holds the follow-up entry once it is saved, so it can be deleted if
                        // saving the main entry fails.
                        Urlaub folge = null;
                        // For a range from December of year Y into January of Y+1, a follow-up
                        // entry covers 1 January of Y+1 to the original end and keeps the end
                        // half-day. The main entry is cut to 31 December of Y and loses its end
                        // half-day. Each failure after the follow-up is saved deletes it again.
                        if (this.urlaub.DateVon.Date.Year < this.urlaub.DateBis.Date.Year)
                        {
                            Urlaub urlaub = folge = new Urlaub(this.personal);
                            urlaub.DateVon = new ZephirDate(new DateTime(this.urlaub.Urlaubsjahr + 1, 1, 1));
                            urlaub.DateBis = this.urlaub.DateBis;
                            urlaub.uArt = new Urlaubsart(this.dbConn, this.urlaub.urlaubsart);
                            urlaub.urlaubsart = this.urlaub.urlaubsart;
                            urlaub.Telefon = this.urlaub.Telefon;
                            urlaub.Bemerkungen = this.urlaub.Bemerkungen;
                            urlaub.Anschrift.Übernehmen(this.urlaub.Anschrift);
                            urlaub.Vertretung = this.urlaub.Vertretung;
                            urlaub.HalbBis = this.urlaub.HalbBis;
                            this.urlaub.HalbBis = false;
                            urlaub.HalbVon = false;
                            urlaub.Urlaubsjahr = this.urlaub.Urlaubsjahr + 1;
                            // The follow-up is checked against the remaining days without the
                            // current year if the main part is booked, otherwise against the
                            // following year's remaining days.
                            decimal num = this.urlaub.gebucht ? uListe.ResttageOhneAkt(urlaub.urlaubID) : uListe.ResttageOhneAktFolgejahr(urlaub.urlaubID);
                            if (urlaub.Urlaubslänge > num)
                            {
                                urlaub.Delete();
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben.\nDie Anzahl der Urlaubstage für das Folgejahr ist überschritten."));
                            }
                            urlaub.Save();
                            // Rebuilt so that the main part's check counts the follow-up just
                            // saved.
                            uListe = new Urlaubsliste(this.personal, false);
                            this.urlaub.DateBis = new ZephirDate(new DateTime(this.urlaub.Urlaubsjahr, 12, 31));
                            // A booked main part that exceeds its remaining days is rejected
                            // outright. An unbooked one may take an advance, and the excess must
                            // fit the following year's remaining days. Example: length 5 with 3
                            // days remaining needs an advance of 2, allowed only if
                            // ResttageFolgejahr is at least 2.
                            if (this.urlaub.Urlaubslänge > uListe.ResttageOhneAkt(this.urlaub.urlaubID))
                            {
                                if (this.urlaub.gebucht)
                                {
                                    urlaub.Delete();
                                    throw new ApplicationException(Sprachtools.Translate("Die Anzahl der Urlaubstage für das vergangene Jahr ist überschritten."));
                                }
                                if (MessageBox.Show(this, Sprachtools.Translate("Die Anzahl der Urlaubstage für das aktuelle Buchungsjahr ist überschritten.\nMöchten Sie einen Urlaubsvorschuss gewähren?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                                {
                                    urlaub.Delete();
                                    throw new ApplicationException(Sprachtools.Translate("Bitte ändern Sie das Datum."));
                                }
                                if (this.urlaub.Urlaubslänge - uListe.ResttageOhneAkt(this.urlaub.urlaubID) > uListe.ResttageFolgejahr)
                                {
                                    urlaub.Delete();
                                    throw new ApplicationException(Sprachtools.Translate("Der Urlaubsvorschuss überschreitet die verfügbaren Urlaubstage des Folgejahres."));
                                }
                            }
                            Split = true;
                        }
                        else
                        {
                            // Without a split, entries up to year A+1 that exceed their remaining
                            // days may take an advance after confirmation. The text of the prompt
                            // depends on whether the entry is booked, but the limit on the excess
                            // is the same.
                            if (this.urlaub.Urlaubsjahr <= this.personal.AktAbschlussJahr + 1 && this.urlaub.Urlaubslänge > uListe.ResttageOhneAkt(this.urlaub.urlaubID))
                            {
                                if (this.urlaub.gebucht)
                                {
                                    if (MessageBox.Show(this, Sprachtools.Translate("Die Anzahl der Urlaubstage für das gebuchte Jahr ist überschritten.\nMöchten Sie einen Urlaubsvorschuss aus dem aktuellen Jahr gewähren?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                                        throw new ApplicationException(Sprachtools.Translate("Bitte ändern Sie das Datum."));
                                    if (this.urlaub.Urlaubslänge - uListe.ResttageOhneAkt(this.urlaub.urlaubID) > uListe.ResttageFolgejahr)
                                        throw new ApplicationException(Sprachtools.Translate("Der Urlaubsvorschuss überschreitet die verfügbaren Urlaubstage des Folgejahres."));
                                }
                                else
                                {
                                    if (MessageBox.Show(this, Sprachtools.Translate("Die Anzahl der Urlaubstage für das aktuelle Buchungsjahr ist überschritten.\nMöchten Sie einen Urlaubsvorschuss gewähren?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                                        throw new ApplicationException(Sprachtools.Translate("Bitte ändern Sie das Datum."));
                                    if (this.urlaub.Urlaubslänge - uListe.ResttageOhneAkt(this.urlaub.urlaubID) > uListe.ResttageFolgejahr)
                                        throw new ApplicationException(Sprachtools.Translate("Der Urlaubsvorschuss überschreitet die verfügbaren Urlaubstage des Folgejahres."));
                                }
                            }
                            // An entry in year A+2 cannot take an advance; it must fit the
                            // following year's remaining days.
                            if (this.urlaub.Urlaubsjahr == this.personal.AktAbschlussJahr + 2 && this.urlaub.Urlaubslänge > uListe.ResttageOhneAktFolgejahr(this.urlaub.urlaubID))
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben.\nDie Anzahl der Urlaubstage für das Folgejahr ist überschritten."));
                        }
                        if (urlaub.gebucht)
                            personal.RestVJ -= urlaub.Urlaubslänge;
                        personal.RestVJ += alteGebuchteUrlaubslänge;
                        // The entry is saved before the employee's leave totals; if it fails, a
                        // follow-up entry saved by the split is removed again. The time accounts
                        // are only recalculated when booked days were involved before or after
                        // the edit.
                        try
                        {
                            this.urlaub.Save();
                        }
                        catch
                        {
                            if (folge != null)
                                folge.Delete();
                            throw;
                        }
                        this.personal.SaveUrlaub();
                        // Uses the dates from the controls, not the entry, so after a split the
                        // range still covers both the main part and the follow-up.
                        if (urlaub.gebucht || alteGebuchteUrlaubslänge != 0)
                            Zeitkonto.AktualisiereAbschlüsse(this.ucdateVon.ZephirValue.Date, this.ucdateBis.ZephirValue.Date, this.personal);
                    }
                    catch (ApplicationException ex)
                    {
                        ZephirEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
                        this.urlaub.DateVon = this.von;
                        this.urlaub.DateBis = this.bis;
                        this.urlaub.HalbVon = this.hvon;
                        this.urlaub.HalbBis = this.hbis;
                        this.urlaub.uArt = this.art;
                        this.urlaub.Urlaubsjahr = this.jahr;
                        this.urlaub.gebucht = this.gebucht;
                        e.Cancel = true;
                    }
                    // Skips the final restore, so a successful save keeps the edited values.
                    return;
                }
            }
            // Reached on Cancel and when a non-admin confirms a booked entry; the entry gets its
            // loaded values back and nothing is saved.
            this.urlaub.DateVon = this.von;
            this.urlaub.DateBis = this.bis;
            this.urlaub.HalbVon = this.hvon;
            this.urlaub.HalbBis = this.hbis;
            this.urlaub.uArt = this.art;
            this.urlaub.Urlaubsjahr = this.jahr;
            this.urlaub.gebucht = this.gebucht;
        }

        /// <summary>
        /// When leaving the end date with the start empty, the end date is passed to the start
        /// picker's HiddenDate. The year and mode are then recomputed.
        /// </summary>
        private void ucdateBis_Leave(object sender, EventArgs e)
        {
            if ((ZephirDate)null != (ZephirDate)this.ucdateBis.ZephirValue && this.ucdateVon.ZephirValue == null)
                this.ucdateVon.HiddenDate = this.ucdateBis.ZephirValue.Date;
            this.SetUrlaubsjahr();
        }

        /// <summary>
        /// Mirror of the end-date handler: passes the start date to the empty end picker's
        /// HiddenDate, then recomputes the year and mode.
        /// </summary>
        private void ucdateVon_Leave(object sender, EventArgs e)
        {
            if ((ZephirDate)null != (ZephirDate)this.ucdateVon.ZephirValue && this.ucdateBis.ZephirValue == null)
                this.ucdateBis.HiddenDate = this.ucdateVon.ZephirValue.Date;
            this.SetUrlaubsjahr();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The ContentChanged and Leave handlers of the date pickers and half-day
        /// boxes are attached only here, and the cancel button also carries DialogResult.Cancel
        /// itself.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpUrlaub = new System.Windows.Forms.GroupBox();
            this.lbWarnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBemerkungen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.ucVertretung = new PersonalModul.PersonalPicker();
            this.cobUrlaubsart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbUrlaubsjahr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbBeantragt = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbHalbBis = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbHalbVon = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucdateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.ucdateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucAnschrift = new WindowsControlLibrary.AnschriftControls.AnschriftsFeld();
            this.tbTelefon = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buOK = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.grpUrlaub.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpUrlaub
            // 
            this.grpUrlaub.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpUrlaub.Controls.Add(this.lbWarnung);
            this.grpUrlaub.Controls.Add(this.tbBemerkungen);
            this.grpUrlaub.Controls.Add(this.ucVertretung);
            this.grpUrlaub.Controls.Add(this.cobUrlaubsart);
            this.grpUrlaub.Controls.Add(this.tbUrlaubsjahr);
            this.grpUrlaub.Controls.Add(this.tbBeantragt);
            this.grpUrlaub.Controls.Add(this.label17);
            this.grpUrlaub.Controls.Add(this.cbHalbBis);
            this.grpUrlaub.Controls.Add(this.cbHalbVon);
            this.grpUrlaub.Controls.Add(this.label3);
            this.grpUrlaub.Controls.Add(this.ucdateBis);
            this.grpUrlaub.Controls.Add(this.ucdateVon);
            this.grpUrlaub.Controls.Add(this.label9);
            this.grpUrlaub.Controls.Add(this.label8);
            this.grpUrlaub.Controls.Add(this.label7);
            this.grpUrlaub.Controls.Add(this.label5);
            this.grpUrlaub.Controls.Add(this.ucAnschrift);
            this.grpUrlaub.Controls.Add(this.tbTelefon);
            this.grpUrlaub.Controls.Add(this.label2);
            this.grpUrlaub.Controls.Add(this.label6);
            this.grpUrlaub.Location = new System.Drawing.Point(0, 0);
            this.grpUrlaub.Name = "grpUrlaub";
            this.grpUrlaub.Size = new System.Drawing.Size(464, 448);
            this.grpUrlaub.TabIndex = 0;
            this.grpUrlaub.TabStop = false;
            // 
            // lbWarnung
            // 
            this.lbWarnung.AutoSize = true;
            this.lbWarnung.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbWarnung.ForeColor = System.Drawing.Color.Red;
            this.lbWarnung.Location = new System.Drawing.Point(188, 27);
            this.lbWarnung.Name = "lbWarnung";
            this.lbWarnung.Size = new System.Drawing.Size(144, 15);
            this.lbWarnung.TabIndex = 56;
            this.lbWarnung.Text = "Nachträgliche Korrektur";
            this.lbWarnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbWarnung.Visible = false;
            // 
            // tbBemerkungen
            // 
            this.tbBemerkungen.AcceptsReturn = true;
            this.tbBemerkungen.AcceptsTab = true;
            this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
            this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBemerkungen.Location = new System.Drawing.Point(96, 376);
            this.tbBemerkungen.MaxLength = 100;
            this.tbBemerkungen.Multiline = true;
            this.tbBemerkungen.Name = "tbBemerkungen";
            this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbBemerkungen.Size = new System.Drawing.Size(360, 56);
            this.tbBemerkungen.TabForwardHandling = false;
            this.tbBemerkungen.TabIndex = 9;
            // 
            // ucVertretung
            // 
            this.ucVertretung.BewerberAusblenden = false;
            this.ucVertretung.Location = new System.Drawing.Point(96, 192);
            this.ucVertretung.Mitarbeiter = null;
            this.ucVertretung.Name = "ucVertretung";
            this.ucVertretung.Size = new System.Drawing.Size(360, 24);
            this.ucVertretung.TabIndex = 6;
            // 
            // cobUrlaubsart
            // 
            this.cobUrlaubsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobUrlaubsart.Location = new System.Drawing.Point(96, 157);
            this.cobUrlaubsart.Name = "cobUrlaubsart";
            this.cobUrlaubsart.SelectedID = 0;
            this.cobUrlaubsart.Size = new System.Drawing.Size(360, 23);
            this.cobUrlaubsart.TabIndex = 5;
            this.cobUrlaubsart.SelectedIndexChanged += new System.EventHandler(this.cobUrlaubsart_SelectedIndexChanged);
            // 
            // tbUrlaubsjahr
            // 
            this.tbUrlaubsjahr.BackColor = System.Drawing.SystemColors.Window;
            this.tbUrlaubsjahr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbUrlaubsjahr.Location = new System.Drawing.Point(96, 24);
            this.tbUrlaubsjahr.MaxLength = 32767;
            this.tbUrlaubsjahr.Name = "tbUrlaubsjahr";
            this.tbUrlaubsjahr.Size = new System.Drawing.Size(72, 21);
            this.tbUrlaubsjahr.TabIndex = 55;
            // 
            // tbBeantragt
            // 
            this.tbBeantragt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBeantragt.Location = new System.Drawing.Point(96, 120);
            this.tbBeantragt.MaxLength = 32767;
            this.tbBeantragt.Name = "tbBeantragt";
            this.tbBeantragt.Protected = true;
            this.tbBeantragt.ReadOnly = true;
            this.tbBeantragt.Size = new System.Drawing.Size(88, 21);
            this.tbBeantragt.TabIndex = 5;
            this.tbBeantragt.TabStop = false;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(8, 120);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(60, 15);
            this.label17.TabIndex = 54;
            this.label17.Text = "Beantragt";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbHalbBis
            // 
            this.cbHalbBis.AutoSize = true;
            this.cbHalbBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbHalbBis.Location = new System.Drawing.Point(200, 88);
            this.cbHalbBis.Name = "cbHalbBis";
            this.cbHalbBis.ProtectedHelperMessage = null;
            this.cbHalbBis.Size = new System.Drawing.Size(86, 19);
            this.cbHalbBis.TabIndex = 4;
            this.cbHalbBis.Text = "Halber Tag";
            this.cbHalbBis.ContentChanged += new System.EventHandler(this.ContentChange_Beantragt_HalbBis);
            // 
            // cbHalbVon
            // 
            this.cbHalbVon.AutoSize = true;
            this.cbHalbVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbHalbVon.Location = new System.Drawing.Point(200, 56);
            this.cbHalbVon.Name = "cbHalbVon";
            this.cbHalbVon.ProtectedHelperMessage = null;
            this.cbHalbVon.Size = new System.Drawing.Size(86, 19);
            this.cbHalbVon.TabIndex = 2;
            this.cbHalbVon.Text = "Halber Tag";
            this.cbHalbVon.ContentChanged += new System.EventHandler(this.ContentChange_Beantragt_HalbVon);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 15);
            this.label3.TabIndex = 0;
            this.label3.Text = "Buchungsjahr";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucdateBis
            // 
            this.ucdateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucdateBis.Location = new System.Drawing.Point(96, 88);
            this.ucdateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucdateBis.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.ucdateBis.Name = "ucdateBis";
            this.ucdateBis.Size = new System.Drawing.Size(88, 21);
            this.ucdateBis.TabIndex = 3;
            this.ucdateBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.ucdateBis.Uhrzeitmöglich = false;
            this.ucdateBis.ContentChanged += new System.EventHandler(this.ContentChange_Beantragt_Bis);
            this.ucdateBis.Leave += new System.EventHandler(this.ucdateBis_Leave);
            // 
            // ucdateVon
            // 
            this.ucdateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucdateVon.Location = new System.Drawing.Point(96, 56);
            this.ucdateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucdateVon.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.ucdateVon.Name = "ucdateVon";
            this.ucdateVon.Size = new System.Drawing.Size(88, 21);
            this.ucdateVon.TabIndex = 1;
            this.ucdateVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.ucdateVon.Uhrzeitmöglich = false;
            this.ucdateVon.ContentChanged += new System.EventHandler(this.ContentChange_Beantragt_Von);
            this.ucdateVon.Leave += new System.EventHandler(this.ucdateVon_Leave);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 160);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 15);
            this.label9.TabIndex = 46;
            this.label9.Text = "Urlaubsart";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 56);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(27, 15);
            this.label8.TabIndex = 45;
            this.label8.Text = "Von";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 88);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(25, 15);
            this.label7.TabIndex = 44;
            this.label7.Text = "Bis";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 192);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(62, 15);
            this.label5.TabIndex = 25;
            this.label5.Text = "Vertretung";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucAnschrift
            // 
            this.ucAnschrift.Location = new System.Drawing.Point(8, 232);
            this.ucAnschrift.Name = "ucAnschrift";
            this.ucAnschrift.Size = new System.Drawing.Size(448, 112);
            this.ucAnschrift.TabIndex = 7;
            // 
            // tbTelefon
            // 
            this.tbTelefon.BackColor = System.Drawing.SystemColors.Window;
            this.tbTelefon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbTelefon.Location = new System.Drawing.Point(96, 344);
            this.tbTelefon.MaxLength = 32767;
            this.tbTelefon.Name = "tbTelefon";
            this.tbTelefon.Size = new System.Drawing.Size(360, 21);
            this.tbTelefon.TabIndex = 8;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 344);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 15);
            this.label2.TabIndex = 18;
            this.label2.Text = "Telefon";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 376);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(85, 15);
            this.label6.TabIndex = 5;
            this.label6.Text = "Bemerkungen";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buOK.Location = new System.Drawing.Point(304, 456);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(75, 23);
            this.buOK.TabIndex = 10;
            this.buOK.Text = "OK";
            this.buOK.Click += new System.EventHandler(this.buOK_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(384, 456);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(75, 23);
            this.buAbbrechen.TabIndex = 11;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // Urlaubsdialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(466, 486);
            this.ControlBox = false;
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.grpUrlaub);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Urlaubsdialog";
            this.Text = "Urlaub";
            this.grpUrlaub.ResumeLayout(false);
            this.grpUrlaub.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
