/*
 * Creates or edits one absence record for one employee. The constructor copies the record into the
 * controls through MaskenLaden. When the start date is left or validated, the date handlers fill
 * in default times from the shift model through VorgabenLaden and switch the booking-year display
 * through SetBuchungsjahr and SwitchModus. When the dialog closes with OK, OnClosing checks the
 * period, the allowed years and the absence type, then runs CheckaufSchicht and
 * CheckÜberschneidung. It then either splits a multi-day range into one saved record per day
 * (WerteSplitten) or writes the fields back into the passed record and saves it. Most methods
 * branch on cobZeitraum's index: 0 means a range of whole days, 1 means hours on one day. Input
 * errors are thrown as ApplicationException and caught in OnClosing, which keeps the dialog open.
 */
using WindowsControlLibrary.BaseControls;
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using PersonalModul.PersonalEinrichtung.Fehlzeitart;
using PersonalModul.Arbeitszeiterfassung;
using Betriebskalender;

namespace PersonalModul.Arbeitszeiterfassung
{
    /// <summary>
    /// Fehlzeitdialog.
    /// </summary>
    public class FehlzeitDialog : ZephirBaseDialog
    {
        /// <summary>
        /// The record passed to the constructor; OnClosing writes the control values into it and
        /// saves it, and WerteSplitten deletes it when it is still new and per-day records replace
        /// it.
        /// </summary>
        private Arbeitszeiterfassung.Fehlzeit fehlzeit;
        private Personal personal;
        /// <summary>
        /// Combo item for the single-day, hourly mode; the constructor adds it second, so it sits
        /// at index 1.
        /// </summary>
        private string Stunden = Sprachtools.Translate("mehrere Stunden an einem Tag");
        /// <summary>
        /// Combo item for the multi-day mode; the constructor adds it first, so it sits at index 0.
        /// </summary>
        private string Tage = Sprachtools.Translate("mehrere Tage");
        /// <summary>
        /// VorgabenLaden sets this to true when the shift model's start time is later than its end
        /// (e.g. 22:00 to 06:00, crossing midnight), so the start-after-end check in OnClosing lets
        /// such times through.
        /// </summary>
        private bool korrekteschichtmodellwerte = false;
        /// <summary>
        /// Variable speichern
        /// </summary>
        private bool speichern = false;
        /// <summary>
        /// Booked state as it was when the dialog opened; OnClosing refreshes the closings if the
        /// record was booked before or after the edit.
        /// </summary>
        private bool warGebucht;
        /// <summary>
        /// Set to true at the start of every WerteSplitten run; nothing in this file sets it back
        /// to false.
        /// </summary>
        public bool Wertelautschichtmodellübernommen = false;

        #region Konstruktor

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="Fehl">Fehlzeit</param>
        /// <param name="Pers">Personal</param>
        public FehlzeitDialog(Fehlzeit Fehl, Personal Pers)
        {
            //
            // Erforderlich für die Unterstützung des Windows Form-Designers
            //
            InitializeComponent();
            // Without a logged-in user the constructor stops here, so personal and fehlzeit stay
            // null and no control is filled.
            if (User.Current == null)
                return;

            personal = Pers;
            fehlzeit = Fehl;
            // The address control works with the employee's user object.
            ucAnschrift.User = personal.user;
            // Captured before any control can change the record, for the comparison in OnClosing.
            warGebucht = fehlzeit.Gebucht;

            // The order of these two Add calls sets the index meaning (0 = days, 1 = hours) that
            // every branch on SelectedIndex relies on.
            cobZeitraum.Items.Add(Tage);
            cobZeitraum.Items.Add(Stunden);

            // The designer leaves Query empty, so the default query applies unless something else
            // has set one before this line.
            if (string.IsNullOrEmpty(cobFehlzeitart.Query))
                cobFehlzeitart.Query = "SELECT FArtID,aName FROM fehlzeitarten";
            cobFehlzeitart.Fill();

            // Editable when the record is not booked, or when an admin edits a booked record whose
            // start year is at most the closing year. With closing year N, an admin may change a
            // booked record starting in year N, but not one starting in N+1. In the editable case
            // the year box is protected and SwitchModus shows the later-change warning for booked
            // records.
            if (!fehlzeit.Gebucht || (isAdmin && fehlzeit.VonGesamt.Year <= personal.AktAbschlussJahr))
            {
                this.tbBuchungsjahr.Protected = true;
                SwitchModus(fehlzeit.Gebucht);
            }
            else
            {
                // Booked records outside the admin rule take this branch instead.
                Editiermodus(false);
            }

            // Benutzerdefiniertes Format erzeugen
            string Format = string.Format("HH:mm '{0}'", Sprachtools.Translate("Uhr"));

            // Benutzerdefiniertes Format der beiden Controls festlegen
            ucUhrzeitBis.CustomFormat = Format;
            ucUhrzeitVon.CustomFormat = Format;

            // Time controls are shown in both period modes; only the end-date controls are toggled
            // by the combo handler.
            this.laUhrzeitBis.Visible = true;
            this.ucUhrzeitBis.Visible = true;
            this.laUhrzeitVon.Visible = true;
            this.ucUhrzeitVon.Visible = true;

            // Runs last because it selects combo items and the absence type, which need the items,
            // the filled query and the formats set above.
            MaskenLaden();
        }
        #endregion Konstruktor

        /// <summary>
        /// Read anew on every access from the current user's role "1D"; User.Current must not be
        /// null here.
        /// </summary>
        private bool isAdmin { get { return User.Current.IsInRole("1D"); } }

        #region Methoden

        /// <summary>
        /// Prüft, ob für jeden Tag des angegebenen Zeitraums ein Schichtmodell
        /// existiert
        /// </summary>
        private void CheckaufSchicht()
        {
            // Checks only when both dates are set and start is not after end; any other case
            // passes silently and is left to the checks in OnClosing.
            if (ucDateVon.ZephirValue != null && ucDateBis.ZephirValue != null)
            {
                if (ucDateVon.ZephirValue <= ucDateBis.ZephirValue)
                {
                    // Throws when the employee lacks a shift model for at least one day of the
                    // range.
                    if (!personal.SchichtZugeordnet(ucDateVon.ZephirValue.Date,
                        ucDateBis.ZephirValue.Date))
                    {
                        throw new ApplicationException(Sprachtools.Translate("Die Fehlzeit kann nicht angelegt werden, es existiert nicht für jeden Tag ein Schichtmodell."));
                    }
                }
            }
        }

        /// <summary>
        /// Prüft, ob Überscheidungen mit anderen Fehlzeiten bzw. Abwesenheiten
        /// vorliegen.
        /// </summary>
        private void CheckÜberschneidung()
        {
            // In hourly mode this adds up all time already used on the day (half vacation days,
            // other hourly absences, presence entries and the new interval) and compares it with
            // the day's working hours at the end.
            TimeSpan FehlzeitGesamt = TimeSpan.Zero;
            // Day-range mode: one pass for presence entries and one for other absences.
            if (cobZeitraum.SelectedIndex == 0)
            {
                // Asks at most once. The first day with a presence entry shows the question; No
                // throws, and Yes leaves the loop, so later days are not asked about again.
                for (DateTime t = ucDateVon.ZephirValue.Date; t <= ucDateBis.ZephirValue.Date; t = t.AddDays(1))
                {
                    if (AnwesenheitListe.AnwesenheitVorhanden(t, personal).Count > 0)
                    {
                        if (MessageBox.Show(this, Sprachtools.Translate("Im angegebenen Zeitraum existiert bereits eine Anwesenheit.\nDer Eintrag dieser Fehlzeit führt dazu dass diese bereits geleisteten Stunden als Überstunden gerechnet werden.\nMöchten Sie fortfahren?"),
                        Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben."));
                        }
                        else
                            break;
                    }
                }

                // Any absence on any day of the range throws, unless it is an 'F' entry with this
                // record's own ID, which is the record being edited.
                for (DateTime t = ucDateVon.ZephirValue.Date; t <= ucDateBis.ZephirValue.Date; t = t.AddDays(1))
                {
                    AbwesenheitenListe abwesenheit = new AbwesenheitenListe(personal, t);
                    if (abwesenheit.AbwListe.Count > 0)
                    {
                        foreach (Abwesenheit abw in abwesenheit.AbwListe)
                        {
                            if (abw.Art != 'F' || abw.ID != fehlzeit.FehlzeitID)
                            {
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben.\nIm angegebenen Zeitraum existiert bereits eine Abwesenheit."));
                            }
                        }
                    }
                }

            }
            else if (cobZeitraum.SelectedIndex == 1)
            {
                // Hourly mode covers only the start date; ucDateBis is kept equal to it elsewhere.
                DateTime t = ucDateVon.ZephirValue.Date;
                AbwesenheitenListe abwesenheit = new AbwesenheitenListe(personal, ucDateVon.ZephirValue.Date);
                // 1. Prüfung aller Abws
                if (abwesenheit.AbwListe.Count > 0)
                {
                    foreach (Abwesenheit abw in abwesenheit.AbwListe)
                    {
                        // Sick entries ('K') always block the day.
                        if (abw.Art == 'K')
                            throw new ApplicationException(Sprachtools.Translate("Zum angegebenen Tag existiert bereits eine Krankmeldung."));
                        else if (abw.Art == 'U')
                        {
                            // && binds tighter than ||, so a vacation entry is allowed only as a
                            // half day at its matching end: start date with HalbVon, or end date
                            // with HalbBis. It then adds half a working day to the total.
                            if (t == abw.DatumVon && abw.HalbVon || t == abw.DatumBis && abw.HalbBis)
                            {
                                FehlzeitGesamt = FehlzeitGesamt.Add(personal.HalberArbeitstag(t));
                            }
                            else
                                throw new ApplicationException(Sprachtools.Translate("Zum angegebenen Tag existiert bereits ein Urlaubseintrag."));
                        }
                        else if (abw.Art == 'F' && abw.ID != fehlzeit.FehlzeitID)
                        {
                            // An other absence with an end date is a whole-day one and blocks the
                            // day; one without an end date is hourly and is checked for time
                            // overlap.
                            if (abw.DatumBis != null)
                            {
                                throw new ApplicationException(Sprachtools.Translate("Zum angegebenen Tag existiert bereits eine Fehlzeit."));
                            }
                            else if (abw.DatumBis == null && abw.DatumVon != null)
                            {
                                // Two intervals overlap when the new start is not after the other
                                // end and the new end is not before the other start. Because <=
                                // and >= are used, intervals that only touch (e.g. 08:00–10:00 and
                                // 10:00–12:00) are rejected too.
                                if (ucUhrzeitVon.Value <= abw.UhrzeitBis && ucUhrzeitBis.Value >= abw.UhrzeitVon)
                                {
                                    throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben.\nDer angegebene Zeitraum würde sich mit einer Fehlzeit überschneiden."));
                                }
                                else
                                {
                                    // A non-overlapping hourly absence is loaded by its ID so its
                                    // duration counts toward the day total.
                                    Fehlzeit fehlz = new Fehlzeit(personal, abw.ID);
                                    FehlzeitGesamt = FehlzeitGesamt.Add(fehlz.FehlzeitDauerStunden);
                                }
                            }
                        }

                    }
                }
                // 2. Prüfung ist ob ein Arbeitseintrag betroffen ist
                IList arbeitlist = AnwesenheitListe.AnwesenheitVorhanden(ucDateVon.ZephirValue.Date, personal);
                // Presence entries on the day are matched by ID and checked with the same overlap
                // rule as hourly absences.
                if (arbeitlist.Count > 0)
                {
                    foreach (object idobj in arbeitlist)
                    {
                        // The list items are cast to string and parsed, so the list must hold
                        // numeric ID strings.
                        int id = int.Parse((string)idobj);
                        Anwesenheit anw = new Anwesenheit(personal, id);
                        if (ucUhrzeitVon.Value <= anw.UhrzeitBis && ucUhrzeitBis.Value >= anw.UhrzeitVon)
                        {
                            throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben.\nDer angegebene Zeitraum würde sich mit einer Anwesenheit an diesem Tag überschneiden."));
                        }
                        // Non-overlapping presence time also counts toward the day total.
                        FehlzeitGesamt += anw.Dauer;
                    }
                }
                // 3. Prüfung, ob die zusätzliche Fehlzeit ein Überschreiten der 
                //    Arbeitsstundenanzahl am Tag nach sich zieht
                DateTime MarkStart = DateTime.MinValue;
                DateTime MarkEnde = DateTime.MinValue;
                int schichtid = 0;
                // Zero working hours means the employee does not work regularly that day, and the
                // else branch rejects the date. Otherwise the shift start and end are fetched into
                // MarkStart and MarkEnde.
                if (personal.Arbeitsstunden(ucDateVon.ZephirValue.Date, false) != TimeSpan.Zero)
                {
                    Betriebskalender.Betriebskalendar.Betriebskalendar.PersonalToSchicht(ucDateVon.ZephirValue.Date, personal.ID,
                        ref schichtid, ref MarkStart, ref MarkEnde, true, false, false);
                    // Compares whole minutes, so seconds are ignored. With shift start 08:00 (480
                    // min), a start of 07:59:30 floors to 479 and is rejected, while 08:00:40
                    // floors to 480 and passes.
                    if (Math.Floor(ucUhrzeitVon.Value.TimeOfDay.TotalMinutes) < Math.Floor(MarkStart.TimeOfDay.TotalMinutes) ||
                        Math.Floor(ucUhrzeitBis.Value.TimeOfDay.TotalMinutes) > Math.Floor(MarkEnde.TimeOfDay.TotalMinutes))
                        throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingaben.\nDie Zeitangaben liegen zum Teil außerhalb des Schichtmodells."));
                }
                else
                    throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nAn diesem Tag arbeitet der Mitarbeiter nicht regulär."));

                // Adds the new interval's length. Example: 8 working hours, an existing 2-hour
                // absence and 3 hours of presence; a new 09:00–13:00 adds 4 hours, making 9 hours,
                // which is more than 8 and throws below.
                FehlzeitGesamt = FehlzeitGesamt.Add((ucUhrzeitBis.Value.TimeOfDay - ucUhrzeitVon.Value.TimeOfDay));
                if (FehlzeitGesamt > personal.Arbeitsstunden(ucDateVon.ZephirValue.Date, false))
                {
                    throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDer Eintrag der neuen Fehlzeit würde die maximal erlaubte Stundenanzahl am {0} überschreiten.",
                        ucDateVon.ZephirValue.Date.ToShortDateString()));
                }
            }
        }

        /// <summary>
        /// Maske mit den vorhandenen Daten laden.
        /// </summary>
        private void MaskenLaden()
        {
            // Resetting to -1 first makes the next assignment a real change, so
            // SelectedIndexChanged fires and sets the labels and visibility even if index 0 was
            // already selected.
            cobZeitraum.SelectedIndex = -1;  // Index neu setzen,um zu gewährleisten, dass in jedem Fall initialisiert wird.
            cobZeitraum.SelectedIndex = 0;
            // Shows the stored booking year; OnClosing does not read this box back but takes the
            // year from the start date.
            tbBuchungsjahr.Value = fehlzeit.Buchungsjahr;

            // A new record without dates starts with the database server's current date for both
            // ends.
            ucDateVon.ZephirValue = fehlzeit.DateVon != null ?
                fehlzeit.DateVon : new ZephirDate(User.Current.Datenbankverbindung.GetDate());

            ucDateBis.ZephirValue = fehlzeit.DateBis != null ?
                fehlzeit.DateBis : new ZephirDate(User.Current.Datenbankverbindung.GetDate());

            // The same edit rule as in the constructor, written as !(year > closing year), which
            // equals year <= closing year.
            this.ucUhrzeitBis.Enabled = !fehlzeit.Gebucht || (this.isAdmin && 
                !(fehlzeit.VonGesamt.Year > personal.AktAbschlussJahr));
            this.ucUhrzeitVon.Enabled = this.ucUhrzeitBis.Enabled;

            // Stored times are loaded only when they are editable; a missing time becomes the
            // midnight of DateTime.MinValue, which OnClosing treats as "no time entered" in hourly
            // mode.
            if (!fehlzeit.Gebucht || (this.isAdmin && fehlzeit.VonGesamt.Year <= personal.AktAbschlussJahr))
            {
                this.ucUhrzeitBis.Text = fehlzeit.UhrzeitBis != null ? fehlzeit.UhrzeitBis.Date.ToLongTimeString() : 
                    DateTime.MinValue.ToShortTimeString();
                this.ucUhrzeitVon.Text = fehlzeit.UhrzeitVon != null ? fehlzeit.UhrzeitVon.Date.ToLongTimeString() : 
                    DateTime.MinValue.ToShortTimeString();
            }

            // A start date without an end date marks an hourly record, so index 1 is selected; its
            // handler then copies the start date into ucDateBis.
            if (fehlzeit.DateBis == null && fehlzeit.DateVon != null)
            {
                cobZeitraum.SelectedIndex = -1;  // Index neu setzen,um zu gewährleisten, dass in jedem Fall initialisiert wird.
                cobZeitraum.SelectedIndex = 1;
            }
            else
            {
                cobZeitraum.SelectedIndex = -1;  // Index neu setzen,um zu gewährleisten, dass in jedem Fall initialisiert wird.
                cobZeitraum.SelectedIndex = 0;
            }

            // With no stored type the absence-type combo keeps its current selection.
            if (fehlzeit.FArt != null)
            {
                cobFehlzeitart.SelectedValue = fehlzeit.FArt.ID;
            }
            ucAnschrift.Anschrift = fehlzeit.Adresse;
            tbTel.Text = fehlzeit.Telefon;
            tbBemerkungen.Text = fehlzeit.Bemerkungen;

            //Setze Focus auf gültiges Control.
            ucDateVon.Select();
        }

        /// <summary>
        /// Setzt das Buchungsjahr der Fehlzeit. 
        /// </summary>
        private void SetBuchungsjahr()
        {
            // Takes the year of the start date, else of the end date. Years below 1800 fall back
            // to the database server's year; this also covers the 0 left when both dates are
            // empty.
            int result = 0;
            if (ucDateVon.ZephirValue != null)
            {
                result = ucDateVon.ZephirValue.Date.Year;
            }
            else if (ucDateBis.ZephirValue != null)
            {
                result = ucDateBis.ZephirValue.Date.Year;
            }
            if (result < 1800)
            {
                result = User.Current.Datenbankverbindung.GetDate().Year;
            }
            // Only switches the display between later-change and normal mode; the year box itself
            // is not written here.
            SwitchModus(result == personal.AktAbschlussJahr);
        }

        /// <summary>
        /// Erstellt die Oberfläche nach der Unterscheidung in nachträglicher Korrektur oder nicht 
        /// </summary>
        /// <param name="Korrektur">Boolean nachträglich ja/nein</param>
        private void SwitchModus(bool Korrektur)
        {
            // The remarks box starts at y 368 and the warning label sits at y 448. At height 96
            // the box would end at 464 and cover the label; at 76 it ends at 444, above it.
            if (Korrektur)
            {
                tbBemerkungen.Height = 76;
                lbWarnung.Visible = true;
                label5.Text = Sprachtools.Translate("Jahr");
            }
            else
            {
                tbBemerkungen.Height = 96;
                lbWarnung.Visible = false;
                label5.Text = Sprachtools.Translate("Buchungsjahr");
            }
        }

        /// <summary>
        /// Lädt die Uhrzeitangaben auf Grund des angegebenen Datums.
        /// </summary>
        private void VorgabenLaden()
        {
            // Called from ucDateVon_Validated after the shift and holiday checks. Each step may
            // overwrite the times set by an earlier one, so the last matching branch decides what
            // the time controls show.
            ZephirDate tempDatum = ucDateVon.ZephirValue;
            DateTime tempVon = DateTime.MinValue;
            DateTime tempBis = DateTime.MinValue;
            int tempID = 0;

            // A sick entry clears the start date and throws; the caller catches the exception and
            // shows the message.
            if (KrankListe.KStatus(personal, tempDatum.Date) != DateTime.MinValue)
            {
                ucDateVon.ZephirValue = null;
                throw new ApplicationException(Sprachtools.Translate("Sie können für diesen Tag keine Fehlzeit eintragen.\n" +
                    "Es besteht bereits eine Krankmeldung für dieses Datum.\nLöschen Sie diese bitte gegebenenfalls."));
            }
            // The first prefill from the shift model. korrekteschichtmodellwerte changes only when
            // a shift is found; otherwise it keeps its earlier value.
            if (Betriebskalender.Betriebskalendar.Betriebskalendar.PersonalToSchicht(tempDatum.Date, personal.ID, ref tempID,
                ref tempVon, ref tempBis, true, false, false))
            {
                ucUhrzeitVon.Text = tempVon.ToShortTimeString();
                ucUhrzeitBis.Text = tempBis.ToShortTimeString();
                korrekteschichtmodellwerte = tempVon > tempBis;
            }

            // A vacation entry only produces a notice and does not stop the entry.
            if (Urlaubsliste.UStatus(personal, tempDatum.Date) != DateTime.MinValue)
            {
                MessageBox.Show(this, Sprachtools.Translate("Für diesen Tag wurde bereits Urlaub eingetragen."),
                    Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            // Prüfen, ob bereits Fehlzeiten an diesem Tag existieren.
            IList fehllist = Fehlzeiten.FehlzeitVorhanden(personal, tempDatum.Date);
            // Other absences on the day (this record excluded) show a notice. A whole-day one
            // resets the times to the shift model, or to midnight without a shift; an hourly one
            // resets both times to midnight so the user must enter them. With several absences,
            // the last one in the list sets the final values.
            if (fehllist.Count > 0)
            {
                // The list items are cast to string and parsed as IDs, so non-string items would
                // throw here.
                foreach (string tempid in fehllist)
                {
                    Fehlzeit tempFehlzeit = new Fehlzeit(personal, int.Parse(tempid));
                    if (tempFehlzeit.FehlzeitID != fehlzeit.FehlzeitID)
                    {
                        if (tempFehlzeit.DateBis != null)
                        {
                            MessageBox.Show(this,
                                Sprachtools.Translate("An diesem Tag existiert bereits eine ganztägige Fehlzeit."),
                                Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                            if (Betriebskalender.Betriebskalendar.Betriebskalendar.PersonalToSchicht(tempDatum.Date, personal.ID, 
                                ref tempID, ref tempVon, ref tempBis, true, false, false))
                            {
                                ucUhrzeitVon.Text = tempVon.ToShortTimeString();
                                ucUhrzeitBis.Text = tempBis.ToShortTimeString();
                            }
                            else
                            {
                                ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
                                ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
                            }
                        }
                        else
                        {
                            MessageBox.Show(this,
                                Sprachtools.Translate("An diesem Tag existiert bereits eine stundenweise Fehlzeit von {0}Uhr bis {1} Uhr.",
                                tempFehlzeit.UhrzeitVon.Date.ToShortTimeString(), tempFehlzeit.UhrzeitBis.Date.ToShortTimeString()),
                                Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                            ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
                            ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
                        }
                    }
                }
            }
            else
            {
                // With no other absences, the times come from the shift model only when there is
                // also no presence entry; a presence entry sets both times to midnight.
                if (AnwesenheitListe.AnwesenheitVorhanden(ucDateVon.ZephirValue.Date, personal).Count == 0)
                {
                    if (Betriebskalender.Betriebskalendar.Betriebskalendar.PersonalToSchicht(tempDatum.Date, personal.ID, 
                        ref tempID, ref tempVon, ref tempBis, true, false, false))
                    {
                        ucUhrzeitVon.Text = tempVon.ToShortTimeString();
                        ucUhrzeitBis.Text = tempBis.ToShortTimeString();
                    }
                    else
                    {
                        ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
                        ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
                    }
                }
                else
                {
                    ucUhrzeitVon.Text = DateTime.MinValue.ToShortTimeString();
                    ucUhrzeitBis.Text = DateTime.MinValue.ToShortTimeString();
                }
            }
        }

        /// <summary>
        /// Splittet die Eingaben von Anfangs- und Enddatum der Fehlzeit falls nötig in passende
        /// Werte gemäß Schichtmodell auf die Tage auf
        /// </summary>
        private bool WerteSplitten()
        {
            // Runs only for a multi-day range. It creates one saved record per qualifying day and
            // returns true when the user refuses to overwrite an existing absence; OnClosing uses
            // that return value as e.Cancel.
            Wertelautschichtmodellübernommen = true;
            //Variablen für Schichtmodell
            int schichtid = 0;
            DateTime uhrzeitbis = DateTime.MinValue;
            DateTime uhrzeitvon = DateTime.MinValue;
            ZephirDate time = ucDateVon.ZephirValue.Date;
            //Fehlzeit wird für jeden Tag in der Zeitspanne zwischen von und bis angelegt
            while (time.Date <= ucDateBis.ZephirValue.Date)
            {
                // A day qualifies only if it has no vacation, sick or presence entry, is not after
                // the exit date, has a shift model and nonzero working hours, and the shift lookup
                // succeeds. Other days are skipped without a message.
                if (personal != null)
                {
                    //Prüfung auf Fehlzeiten, Anwesenheiten und Urlaub
                    IList fehllist = Fehlzeiten.FehlzeitVorhanden(personal, time.Date);
                    IList arbeitlist = AnwesenheitListe.AnwesenheitVorhanden(time.Date, personal);
                    //Prüfung auf Schichtplaneinträge, Personal hat Einsatztag
                    if (Urlaubsliste.UStatus(personal, time.Date) == DateTime.MinValue
                        && KrankListe.KStatus(personal, time.Date) == DateTime.MinValue
                        && arbeitlist.Count == 0
                        && (personal.AustrittsDatum == null || time.Date <= personal.AustrittsDatum)
                        && personal.SchichtZugeordnet(time.Date, time.Date)
                        && personal.Arbeitsstunden(time.Date, true) != TimeSpan.Zero
                        && Betriebskalender.Betriebskalendar.Betriebskalendar.PersonalToSchicht(time.Date, personal.ID, ref schichtid,
                        ref uhrzeitvon, ref uhrzeitbis, true, false))
                    {
                        //Prüfung auf andere Fehlzeiten
                        if (fehllist.Count == 0 ||
                            (fehllist.Count > 0 && MessageBox.Show(this,
                            Sprachtools.Translate("Für diesen Tag wurde bereits eine Fehlzeit eingetragen.\nMöchten Sie die Daten überschreiben?"),
                        Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
                        {
                            //Vorhandene Fehlzeiten löschen(werden von neuem Eintrag überschrieben)
                            foreach (string id in fehllist)
                            {
                                // Yes deletes every absence of that day, including the edited
                                // record if it is among them.
                                Fehlzeit frem = new Fehlzeit(personal, int.Parse(id));
                                frem.Delete();
                            }
                            if (fehlzeit.IsNew && !fehlzeit.Deleted)
                            {
                                // A new, unsaved record is deleted once so it is not saved later
                                // alongside the per-day records.
                                fehlzeit.Delete();
                            }
                            //Fehlzeit für einzelnen Tag anlegen
                            Fehlzeit fehl = new Fehlzeit(personal);
                            // With the checkbox set each day gets its own shift times; otherwise
                            // every day gets the times entered in the dialog.
                            fehl.UhrzeitVon = cbLautSchichtmodell.Checked == true ? uhrzeitvon : ucUhrzeitVon.Value;
                            fehl.UhrzeitBis = cbLautSchichtmodell.Checked == true ? uhrzeitbis : ucUhrzeitBis.Value;
                            fehl.DateVon = time;
                            fehl.DateBis = time;
                            fehl.Adresse = ucAnschrift.Anschrift;
                            fehl.Telefon = this.tbTel.Text;
                            fehl.Bemerkungen = tbBemerkungen.Text;
                            fehl.FArt = new Fehlzeitart(User.Current, (int)cobFehlzeitart.SelectedValue);
                            // The booking year comes from the range's start date, so every day of
                            // a range that crosses a year boundary is booked to the start year.
                            fehl.Buchungsjahr = ucDateVon.ZephirValue.Date.Year;
                            fehl.Gebucht = personal.AktAbschlussJahr == fehl.Buchungsjahr ? true : false;
                            fehl.Save();
                            // Clears speichern so OnClosing does not also save the edited record;
                            // if no day qualifies, speichern stays true and OnClosing saves the
                            // edited record instead.
                            speichern = false;
                        }
                        else if (fehllist.Count > 0)
                        {
                            //Fehler: Vorhandene Fehlzeit, Benutzer will nicht überschreiben, Abbruch der Erstellung
                            return true;
                        }
                    }
                }
                // Moves on one calendar day.
                time = new ZephirDate(time.Date.AddDays(1));
            }
            return false;
        }

        #endregion Methoden

        #region EventHandling

        /// <summary>
        /// Click Event abbrechen Button.
        /// </summary>
        /// <param name="sender">abbrechen Button</param>
        /// <param name="e">Eventargumente</param>
        private void buAbbrechen_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it and runs OnClosing, which skips all
            // checks for Cancel.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Click Event OK Button.
        /// </summary>
        /// <param name="sender">OK Button</param>
        /// <param name="e">Eventargumente</param>
        private void buOK_Click(object sender, EventArgs e)
        {
            // Closing with OK sends the form through OnClosing, which may set e.Cancel and keep
            // the dialog open.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Event SelectedIndexChanged Zeitraum ComboBox.
        /// </summary>
        /// <param name="sender">Zeitraum ComboBox</param>
        /// <param name="e">Eventargumente</param>
        private void cobZeitraum_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Day mode shows the end date; hourly mode hides it and copies the start date into it,
            // so both dates always describe a single day in hourly mode.
            if (cobZeitraum.SelectedIndex == 0)
            {
                ucDateBis.Visible = true;
                laDatumBis.Visible = true;
                laDatumVon.Text = Sprachtools.Translate("Datum von");
            }
            else if (cobZeitraum.SelectedIndex == 1)
            {
                ucDateBis.Visible = false;
                laDatumBis.Visible = false;
                laDatumVon.Text = Sprachtools.Translate("Datum");
                ucDateBis.ZephirValue = ucDateVon.ZephirValue;
            }
        }

        /// <summary>
        /// Closing-Event
        /// </summary>
        /// <param name="e">CancelEventArgs</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Only an OK close is checked; for a booked record edited by a non-admin, nothing is
            // checked or saved and the dialog still closes with OK.
            base.OnClosing(e);
            if (this.DialogResult == DialogResult.OK)
            {
                if (!fehlzeit.Gebucht || this.isAdmin)
                {
                    if (cobZeitraum.SelectedIndex == 1)
                    {
                        // Keeps the hidden end date equal to the start date before the controls
                        // are validated.
                        ucDateBis.ZephirValue = ucDateVon.ZephirValue;
                    }
                    // If the controls fail their own validation, the dialog stays open without
                    // further checks.
                    if (ValidateAllControls(this) == false)
                    {
                        e.Cancel = true;
                        return;
                    }
                    try
                    {
                        // Empty text means no period mode is selected.
                        if (cobZeitraum.Text.Length == 0)
                            throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie einen Zeitraum an."));

                        if (cobZeitraum.SelectedIndex == 0)
                        {
                            if (ucDateVon.ZephirValue == null || ucDateBis.ZephirValue == null)
                                throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie Anfangs- und Enddatum der Fehlzeit ein."));

                            if (ucDateVon.ZephirValue.Date > ucDateBis.ZephirValue.Date)
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDas Anfangsdatum liegt nach dem Enddatum."));

                            // AddMinutes(0) leaves the value unchanged.
                            DateTime Von = ucDateVon.ZephirValue.Date.AddMinutes(0);
                            DateTime Bis = ucDateBis.ZephirValue.Date.AddMinutes(0);
                            // With closing year N, Anfjahr is 1 January of N+1 and Endjahr is 31
                            // December of N+2. Non-admins may enter ranges within those two years;
                            // admins may start as early as 1 January of N.
                            DateTime Anfjahr = new DateTime(personal.AktAbschlussJahr + 1, 1, 1);
                            DateTime Endjahr = new DateTime(personal.AktAbschlussJahr + 2, 12, 31);

                            if (this.isAdmin)
                            {
                                if (!(Von >= Anfjahr.AddYears(-1) && Bis <= Endjahr))
                                    throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nEs können nur Fehlzeiten für das gebuchte Jahr, das aktuelle Buchungsjahr oder das Folgejahr angelegt werden."));
                            }
                            if (!this.isAdmin)
                            {
                                if (!(Von >= Anfjahr && Bis <= Endjahr))
                                    throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nEs können nur Fehlzeiten für das Buchungsjahr bzw. das Folgejahr angelegt werden."));
                            }
                            // Rejects ranges spanning more than two calendar years, e.g. a start
                            // in N+1 and an end in N+3 gives a difference of 2.
                            if (Bis.Year - Von.Year > 1)
                            {
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\r\n" +
                                    "Die Fehlzeit kann maximal in zwei Kalenderjahren liegen.\r\n" +
                                    "Gegebenenfalls ist eine weitere Fehlzeit anzulegen."));
                            }

                            // Compares the date parts with the employee's entry and exit dates;
                            // either check is skipped when that date is null.
                            if (personal.EintrittsDatum != null && ucDateVon.ZephirValue.Date < personal.EintrittsDatum)
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDer angegebene Zeitraum überschneidet sich mit dem Eintrittsdatum des Mitarbeiters."));

                            if (personal.AustrittsDatum != null && ucDateBis.ZephirValue.Date > personal.AustrittsDatum)
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDer angegebene Zeitraum überschneidet sich mit dem Austrittsdatum des Mitarbeiters."));
                        }

                        if (cobZeitraum.SelectedIndex == 1)
                        {
                            if (ucDateVon.ZephirValue == null)
                                throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie das Datum der Fehlzeit ein."));

                            // Hourly mode checks only the lower year bound; no upper bound applies
                            // here.
                            DateTime Von = ucDateVon.ZephirValue.Date.AddMinutes(0);
                            DateTime Anfjahr = new DateTime(personal.AktAbschlussJahr + 1, 1, 1);

                            if (this.isAdmin && !(Von >= Anfjahr.AddYears(-1)))
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nEs können nur Fehlzeiten für das gebuchte Jahr, das aktuelle Buchungsjahr oder das Folgejahr angelegt werden."));
                            if (!this.isAdmin && !(Von >= Anfjahr))
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nEs können nur Fehlzeiten für das Buchungsjahr bzw. das Folgejahr angelegt werden."));

                            if (personal.EintrittsDatum != null && ucDateVon.ZephirValue < personal.EintrittsDatum)
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDas angegebene Datum liegt vor dem Eintrittsdatum des Mitarbeiters."));

                            if (personal.AustrittsDatum != null && ucDateVon.ZephirValue > personal.AustrittsDatum)
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Si ihre Eingabe.\nDas angegebene Datum liegt nach dem Austrittsdatum des Mitarbeiters."));

                            // A time of exactly midnight counts as missing, so an hourly absence
                            // cannot start or end at 00:00.
                            if (ucUhrzeitVon.Value.TimeOfDay == TimeSpan.Zero
                                || ucUhrzeitBis.Value.TimeOfDay == TimeSpan.Zero)
                                throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie Anfangs- und Endzeit der Fehlzeit ein."));

                            if (this.ucUhrzeitVon.Value.TimeOfDay > this.ucUhrzeitBis.Value.TimeOfDay)
                                throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDie Anfangszeit ist größer als die Endzeit."));
                        }

                        // Applies to both modes; the earlier hourly check has no exception, while
                        // this one is skipped when the shift model itself runs past midnight.
                        if (this.ucUhrzeitVon.Value.TimeOfDay > this.ucUhrzeitBis.Value.TimeOfDay && !korrekteschichtmodellwerte)
                            throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie ihre Eingabe.\nDie Anfangszeit ist größer als die Endzeit."));

                        // The selected value is cast to int; 0 means no type was chosen.
                        if ((int)cobFehlzeitart.SelectedValue == 0)
                            throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie die Art der Fehlzeit an."));

                        // Matches the visible text against the translated type name. The window is
                        // the month after the closing month: if dtAbschlussmonat is in March, von
                        // is 1 April and bis is 30 April (DaysInMonth gives 30).
                        if (cobFehlzeitart.Text == Sprachtools.Translate("Stundenabbau"))
                        {
                            DateTime AbschlussFolgemonat = personal.dtAbschlussmonat.AddMonths(1);
                            int Monat = personal.dtAbschlussmonat.Month;
                            int Jahr = personal.dtAbschlussmonat.Year;
                            DateTime von = new DateTime(AbschlussFolgemonat.Year, AbschlussFolgemonat.Month, 1);
                            DateTime bis = new DateTime(AbschlussFolgemonat.Year, AbschlussFolgemonat.Month, DateTime.DaysInMonth(AbschlussFolgemonat.Year, AbschlussFolgemonat.Month));
                            decimal vortrag = Zeitkonto.ÜberstundenVortrag(personal, Monat, Jahr);
                            decimal fehlzeitstd = (decimal)Zeitkonto.Fehlzeiten(personal, von, bis, true);
                            Zeitkonto.Differenz(vortrag, fehlzeitstd);
                        }

                        //prüft auf Schichtmodell
                        CheckaufSchicht();
                        //prüft auf Überschneidungen (Fehlzeiten,Anwesenheiten,Urlaub)
                        CheckÜberschneidung();

                        //Variable Speichern auf true setzen damit die Daten in der
                        //Maske gespeichert werden
                        speichern = true;

                        // Only a true multi-day range is split; a single day, including every
                        // hourly entry, is saved below as one record.
                        if (ucDateVon.ZephirValue < ucDateBis.ZephirValue)
                        {
                            e.Cancel = WerteSplitten();

                        }

                        // Skipped when the split was cancelled or already saved its own per-day
                        // records.
                        if (!e.Cancel && speichern)
                        {
                            fehlzeit.DateVon = ucDateVon.ZephirValue;
                            // Hourly records are stored without an end date, which MaskenLaden
                            // later reads as hourly mode.
                            fehlzeit.DateBis = cobZeitraum.SelectedIndex == 1 ? null : fehlzeit.DateVon;
                            fehlzeit.UhrzeitVon = new ZephirDate(ucUhrzeitVon.Value);
                            fehlzeit.UhrzeitBis = new ZephirDate(ucUhrzeitBis.Value);
                            fehlzeit.Adresse = ucAnschrift.Anschrift;
                            fehlzeit.Telefon = this.tbTel.Text;
                            fehlzeit.Bemerkungen = tbBemerkungen.Text;                            
                            fehlzeit.FArt = new Fehlzeitart(User.Current, (int)cobFehlzeitart.SelectedValue);
                            fehlzeit.Buchungsjahr = ucDateVon.ZephirValue.Date.Year;
                            // The record counts as booked exactly when its booking year equals the
                            // employee's current closing year.
                            fehlzeit.Gebucht = personal.AktAbschlussJahr == fehlzeit.Buchungsjahr ? true : false;
                            fehlzeit.Save();
                        }

                        // Beim Ändern des Buchungsjahrs oder des Buchungstatus gegebenenfalls Abschlussvariable aktualisieren
                        if (warGebucht || fehlzeit.Gebucht)
                        {
                            // Runs when the record was booked before or is booked now, over the
                            // record's full stored range.
                            Zeitkonto.AktualisiereAbschlüsse(fehlzeit.VonGesamt, fehlzeit.BisGesamt, personal);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Every exception from the checks and saves above ends here, is shown to
                        // the user, and keeps the dialog open for correction.
                        ZephirEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Event LeaveEvent ZephirDatePicker Bis.
        /// </summary>
        /// <param name="sender">Bis ZephirDatePicker</param>
        /// <param name="e">Eventargumente</param>
        private void ucDateBis_Leave(object sender, System.EventArgs e)
        {
            // Only an empty start date is given the end date as its HiddenDate; every leave then
            // refreshes the booking-year display.
            if (this.ucDateBis.ZephirValue != null && this.ucDateVon.ZephirValue == null)
            {
                this.ucDateVon.HiddenDate = this.ucDateBis.ZephirValue.Date;
            }
            SetBuchungsjahr();
        }

        /// <summary>
        /// Event LeaveEvent ZephirDatePicker Von.
        /// </summary>
        /// <param name="sender">Von ZephirDatePicker</param>
        /// <param name="e">Eventargumente</param>
        private void ucDateVon_Leave(object sender, System.EventArgs e)
        {
            // The mirror case of ucDateBis_Leave: an empty end date is given the start date as its
            // HiddenDate.
            if (this.ucDateVon.ZephirValue != null && this.ucDateBis.ZephirValue == null)
            {
                this.ucDateBis.HiddenDate = this.ucDateVon.ZephirValue.Date;
            }
            SetBuchungsjahr();
        }

        /// <summary>
        /// Event ValidatedEvent ZephirDatePicker Von.
        /// </summary>
        /// <param name="sender">Von ZephirDatePicker</param>
        /// <param name="e">Eventargumente</param>
        private void ucDateVon_Validated(object sender, System.EventArgs e)
        {
            // Skips an empty date and a closing form, so no checks or message boxes run during
            // disposal.
            if (this.ucDateVon.ZephirValue == null || this.Disposing)
                return;

            // Bei ungültigem Datum weiteren Durchlauf verhindern:
            if (this.ucDateVon.ZephirValue.Date.Year.ToString().Length < 4)
                return;


            // Checks run in order: shift model, holiday, then VorgabenLaden; the first
            // ApplicationException stops the rest.
            try
            {
                //Prüfung auf Schichtmodell
                if (this.personal != null)
                {
                    // Checks only the single start day, as opposed to the range check in
                    // CheckaufSchicht.
                    if (!this.personal.SchichtZugeordnet(ucDateVon.ZephirValue.Date,
                        ucDateVon.ZephirValue.Date))
                    {
                        throw new ApplicationException(Sprachtools.Translate("Für diesen Tag existiert kein Schichtmodell."));
                    }
                }
                if (ucDateVon.ZephirValue != null)
                {
                    // Holidays are looked up for the client's default DefaultBundID; answering No
                    // throws, while Yes goes on to load the default times.
                    if (Betriebskalender.Kalender.Feiertage.IsFeiertag(ucDateVon.ZephirValue.Date,
                        User.Current.Mandant.DefaultBundID) == true && MessageBox.
                        Show(this, Sprachtools.Translate("Am angegebenen Tag befindet sich ein Feiertag.\n" +
                        "Diese Anwesenheit würde als Überstunden gewertet werden.\nMöchten Sie fortfahren?"),
                        Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                        == DialogResult.No)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Bitte ändern Sie das Datum."));
                    }
                }
                // Reached only after both checks pass; its ApplicationExceptions are caught below
                // like the others.
                VorgabenLaden();
            }
            catch (ApplicationException ex)
            {
                // Only ApplicationException is caught here; the message is shown and the date
                // stays as entered, except where VorgabenLaden has already cleared it.
                ZephirEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
            }
        }
        #endregion EventHandling


        #region Windows Form-Designer generierter Code

        /// <summary>
        /// Für Interne Zwecke erforderliche Methode - Ändern Sie den Inhalt dieser Methode nicht mit dem Code-Editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbLautSchichtmodell = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.lbWarnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobFehlzeitart = new WindowsControlLibrary.BaseControls.ZephirDBComboBox();
            this.tbBemerkungen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBuchungsjahr = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbTel = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.ucAnschrift = new WindowsControlLibrary.AnschriftControls.AnschriftsFeld();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laUhrzeitBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laUhrzeitVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laDatumBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laDatumVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucUhrzeitBis = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
            this.ucUhrzeitVon = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
            this.ucDateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.ucDateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobZeitraum = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.buOK = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.cbLautSchichtmodell);
            this.groupBox1.Controls.Add(this.lbWarnung);
            this.groupBox1.Controls.Add(this.cobFehlzeitart);
            this.groupBox1.Controls.Add(this.tbBemerkungen);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.tbBuchungsjahr);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbTel);
            this.groupBox1.Controls.Add(this.ucAnschrift);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.laUhrzeitBis);
            this.groupBox1.Controls.Add(this.laUhrzeitVon);
            this.groupBox1.Controls.Add(this.laDatumBis);
            this.groupBox1.Controls.Add(this.laDatumVon);
            this.groupBox1.Controls.Add(this.ucUhrzeitBis);
            this.groupBox1.Controls.Add(this.ucUhrzeitVon);
            this.groupBox1.Controls.Add(this.ucDateBis);
            this.groupBox1.Controls.Add(this.ucDateVon);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cobZeitraum);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.groupBox1.Size = new System.Drawing.Size(516, 482);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // cbLautSchichtmodell
            // 
            this.cbLautSchichtmodell.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbLautSchichtmodell.Location = new System.Drawing.Point(99, 152);
            this.cbLautSchichtmodell.Name = "cbLautSchichtmodell";
            this.cbLautSchichtmodell.ProtectedHelperMessage = null;
            this.cbLautSchichtmodell.Size = new System.Drawing.Size(184, 21);
            this.cbLautSchichtmodell.TabIndex = 24;
            this.cbLautSchichtmodell.Text = "Werte laut Schichtmodell";
            // 
            // lbWarnung
            // 
            this.lbWarnung.AutoSize = true;
            this.lbWarnung.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbWarnung.ForeColor = System.Drawing.Color.Red;
            this.lbWarnung.Location = new System.Drawing.Point(104, 448);
            this.lbWarnung.Name = "lbWarnung";
            this.lbWarnung.Size = new System.Drawing.Size(144, 15);
            this.lbWarnung.TabIndex = 23;
            this.lbWarnung.Text = "Nachträgliche Änderung";
            this.lbWarnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbWarnung.Visible = false;
            // 
            // cobFehlzeitart
            // 
            this.cobFehlzeitart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobFehlzeitart.Location = new System.Drawing.Point(99, 184);
            this.cobFehlzeitart.Name = "cobFehlzeitart";
            this.cobFehlzeitart.Nulldatensatzzulassen = false;
            this.cobFehlzeitart.Query = "";
            this.cobFehlzeitart.Size = new System.Drawing.Size(405, 23);
            this.cobFehlzeitart.Sorted = true;
            this.cobFehlzeitart.SprachModus = WindowsControlLibrary.BaseControls.SprachModus.Ja;
            this.cobFehlzeitart.TabIndex = 22;
            // 
            // tbBemerkungen
            // 
            this.tbBemerkungen.AcceptsReturn = true;
            this.tbBemerkungen.AcceptsTab = true;
            this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
            this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBemerkungen.Location = new System.Drawing.Point(99, 368);
            this.tbBemerkungen.MaxLength = 65000;
            this.tbBemerkungen.Multiline = true;
            this.tbBemerkungen.Name = "tbBemerkungen";
            this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbBemerkungen.Size = new System.Drawing.Size(405, 96);
            this.tbBemerkungen.TabForwardHandling = false;
            this.tbBemerkungen.TabIndex = 7;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(12, 368);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(86, 21);
            this.label6.TabIndex = 19;
            this.label6.Text = "Bemerkungen";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBuchungsjahr
            // 
            this.tbBuchungsjahr.BackColor = System.Drawing.SystemColors.Window;
            this.tbBuchungsjahr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBuchungsjahr.Location = new System.Drawing.Point(99, 24);
            this.tbBuchungsjahr.MaxLength = 11;
            this.tbBuchungsjahr.Name = "tbBuchungsjahr";
            this.tbBuchungsjahr.Size = new System.Drawing.Size(77, 21);
            this.tbBuchungsjahr.TabIndex = 18;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(12, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(84, 21);
            this.label5.TabIndex = 17;
            this.label5.Text = "Buchungsjahr";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 216);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(84, 21);
            this.label4.TabIndex = 16;
            this.label4.Text = "Erreichbarkeit:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 336);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 21);
            this.label3.TabIndex = 15;
            this.label3.Text = "Telefon";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbTel
            // 
            this.tbTel.BackColor = System.Drawing.SystemColors.Window;
            this.tbTel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbTel.Location = new System.Drawing.Point(99, 336);
            this.tbTel.MaxLength = 32767;
            this.tbTel.Name = "tbTel";
            this.tbTel.Size = new System.Drawing.Size(405, 21);
            this.tbTel.TabIndex = 6;
            // 
            // ucAnschrift
            // 
            this.ucAnschrift.Location = new System.Drawing.Point(15, 240);
            this.ucAnschrift.Name = "ucAnschrift";
            this.ucAnschrift.Size = new System.Drawing.Size(489, 88);
            this.ucAnschrift.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 184);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 23);
            this.label2.TabIndex = 10;
            this.label2.Text = "Fehlzeitart";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laUhrzeitBis
            // 
            this.laUhrzeitBis.Location = new System.Drawing.Point(191, 120);
            this.laUhrzeitBis.Name = "laUhrzeitBis";
            this.laUhrzeitBis.Size = new System.Drawing.Size(100, 21);
            this.laUhrzeitBis.TabIndex = 9;
            this.laUhrzeitBis.Text = "Uhrzeit bis";
            this.laUhrzeitBis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // laUhrzeitVon
            // 
            this.laUhrzeitVon.Location = new System.Drawing.Point(191, 88);
            this.laUhrzeitVon.Name = "laUhrzeitVon";
            this.laUhrzeitVon.Size = new System.Drawing.Size(100, 21);
            this.laUhrzeitVon.TabIndex = 8;
            this.laUhrzeitVon.Text = "Uhrzeit von";
            this.laUhrzeitVon.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // laDatumBis
            // 
            this.laDatumBis.Location = new System.Drawing.Point(12, 120);
            this.laDatumBis.Name = "laDatumBis";
            this.laDatumBis.Size = new System.Drawing.Size(84, 21);
            this.laDatumBis.TabIndex = 7;
            this.laDatumBis.Text = "Datum bis";
            this.laDatumBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laDatumVon
            // 
            this.laDatumVon.Location = new System.Drawing.Point(12, 88);
            this.laDatumVon.Name = "laDatumVon";
            this.laDatumVon.Size = new System.Drawing.Size(84, 21);
            this.laDatumVon.TabIndex = 6;
            this.laDatumVon.Text = "Datum von";
            this.laDatumVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucUhrzeitBis
            // 
            this.ucUhrzeitBis.CustomFormat = "HH:mm \'Uhr\'";
            this.ucUhrzeitBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ucUhrzeitBis.Location = new System.Drawing.Point(296, 121);
            this.ucUhrzeitBis.Name = "ucUhrzeitBis";
            this.ucUhrzeitBis.ShowUpDown = true;
            this.ucUhrzeitBis.Size = new System.Drawing.Size(100, 21);
            this.ucUhrzeitBis.TabIndex = 3;
            // 
            // ucUhrzeitVon
            // 
            this.ucUhrzeitVon.CustomFormat = "HH:mm \'Uhr\'";
            this.ucUhrzeitVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ucUhrzeitVon.Location = new System.Drawing.Point(296, 89);
            this.ucUhrzeitVon.Name = "ucUhrzeitVon";
            this.ucUhrzeitVon.ShowUpDown = true;
            this.ucUhrzeitVon.Size = new System.Drawing.Size(100, 21);
            this.ucUhrzeitVon.TabIndex = 2;
            // 
            // ucDateBis
            // 
            this.ucDateBis.BackColor = System.Drawing.SystemColors.Control;
            this.ucDateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucDateBis.Location = new System.Drawing.Point(99, 121);
            this.ucDateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucDateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucDateBis.Name = "ucDateBis";
            this.ucDateBis.Size = new System.Drawing.Size(88, 21);
            this.ucDateBis.TabIndex = 2;
            this.ucDateBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.ucDateBis.Uhrzeitmöglich = false;
            this.ucDateBis.Leave += new System.EventHandler(this.ucDateBis_Leave);
            // 
            // ucDateVon
            // 
            this.ucDateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucDateVon.Location = new System.Drawing.Point(99, 89);
            this.ucDateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucDateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucDateVon.Name = "ucDateVon";
            this.ucDateVon.Size = new System.Drawing.Size(88, 21);
            this.ucDateVon.TabIndex = 1;
            this.ucDateVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.ucDateVon.Uhrzeitmöglich = false;
            this.ucDateVon.Leave += new System.EventHandler(this.ucDateVon_Leave);
            this.ucDateVon.Validated += new System.EventHandler(this.ucDateVon_Validated);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 21);
            this.label1.TabIndex = 1;
            this.label1.Text = "Zeitraum";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobZeitraum
            // 
            this.cobZeitraum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobZeitraum.Location = new System.Drawing.Point(99, 56);
            this.cobZeitraum.Name = "cobZeitraum";
            this.cobZeitraum.SelectedID = 0;
            this.cobZeitraum.Size = new System.Drawing.Size(297, 23);
            this.cobZeitraum.TabIndex = 0;
            this.cobZeitraum.SelectedIndexChanged += new System.EventHandler(this.cobZeitraum_SelectedIndexChanged);
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buOK.Location = new System.Drawing.Point(352, 488);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(72, 24);
            this.buOK.TabIndex = 8;
            this.buOK.Text = "OK";
            this.buOK.Click += new System.EventHandler(this.buOK_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(432, 488);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(72, 23);
            this.buAbbrechen.TabIndex = 9;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // FehlzeitDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(522, 519);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.groupBox1);
            this.Name = "FehlzeitDialog";
            this.Text = "Fehlzeit";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Erfoderliche Methode für Designerunterstützung - 
        /// der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so it stays null and only
            // base.Dispose runs.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buOK;
        private System.Windows.Forms.Button buAbbrechen;
        /// <summary>
        /// Its items come from the constructor, not the designer, and their index meaning (0 =
        /// days, 1 = hours) drives most branches in this form.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobZeitraum;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker ucDateVon;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker ucDateBis;
        /// <summary>
        /// Only its TimeOfDay is compared in OnClosing, while the overlap checks in
        /// CheckÜberschneidung compare the full Value.
        /// </summary>
        private WindowsControlLibrary.BaseControls.WinFormsDateTimePicker ucUhrzeitVon;
        private WindowsControlLibrary.BaseControls.WinFormsDateTimePicker ucUhrzeitBis;
        private WindowsControlLibrary.BaseControls.ZephirLabel laDatumVon;
        private WindowsControlLibrary.BaseControls.ZephirLabel laDatumBis;
        private WindowsControlLibrary.BaseControls.ZephirLabel laUhrzeitVon;
        private WindowsControlLibrary.BaseControls.ZephirLabel laUhrzeitBis;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbTel;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private WindowsControlLibrary.AnschriftControls.AnschriftsFeld ucAnschrift;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        /// <summary>
        /// Shows the stored booking year; the saved year is always taken from the start date
        /// instead.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbBuchungsjahr;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBemerkungen;
        private WindowsControlLibrary.BaseControls.ZephirDBComboBox cobFehlzeitart;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbWarnung;
        /// <summary>
        /// Read only in WerteSplitten, where it decides whether each per-day record uses the shift
        /// times or the entered times.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbLautSchichtmodell;
    }
}
