using System;
using WindowsControlLibrary.Misc;
using System.Windows.Forms;
using DatabaseLibrary;
using Fenvito;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using PersonalModul.Arbeitszeiterfassung;

namespace PersonalModul
{
    /// <summary>
    /// Zeigt die Anwesenheitszeiten speziell des Datensatzes Personal an.
    /// Damit können die An- und Abwesenheiten eingetragen werden.
    /// </summary>
    public partial class ArbeitszeitFormular : ZephirBaseForm
	{
		/// <summary>
        /// @brief Zeigt alle Anwesenheiten des Personals im Anwesenheitenformular an.
        ///
        /// Sind die Personaldaten nicht vorhanden oder ist der angezeigte Monat nicht
        /// der Buchungsmonat, ist die Routine beendet.
        /// </summary>
        private void AnwesenheitenLaden()
        {
            // The flag lets callers suppress reloading while they change several controls. Without
            // it, every control change would rebuild the list.
            if (AnwesenheitenLaden_Aktiv == false)
            {
                return;
            }
            try
            {
                // The list is emptied before the early returns below. A day or month without data,
                // or outside the booking month, then shows an empty list rather than stale rows.
                lvAnwesenheiten.Empty();
                if (keinBuchungsmonat)	// keine Daten laden, falls der angezeigte Monat nicht der Buchungsmonat ist
                    return;
                if (personal == null && leiharbeiter == null)
                    return;

                // When both a Personal record and a temporary worker are set, only the Personal
                // branch runs, because it ends with a return.
                if (personal != null)
                {
                    UpdateStatus();

                    // The current month is the month after the last closed month, and the
                    // following month is the one after that. The same one-step offset applies to
                    // the years: the current year is jabJahr + 1, the following year jabJahr + 2.
                    DateTime datum = personal.dtAbschlussmonat.AddMonths(1);
	                DateTime datumNachfolgemonat = personal.dtAbschlussmonat.AddMonths(2);
	                int jahr = personal.jabJahr + 1;
	                int jahrNächstesJahr = personal.jabJahr + 2;
                    lalfdMonat.Text = Sprachtools.Translate("{0}/{1}", datum.Month.ToString(), datum.Year.ToString());	// Lfd. Monatslabel
                    lafolgeMonat.Text = Sprachtools.Translate("{0}/{1}", datumNachfolgemonat.Month.ToString(), datumNachfolgemonat.Year.ToString());	// Folgemonatslabel
                    lalaufJahr.Text = jahr.ToString();							// Lfd. Jahreslabel
                    laFolgeJahr.Text = jahrNächstesJahr.ToString();				// Folgejahreslabel

                    if (raAktDatum.Checked)
                    {	// Aktuelles Datum
                        AbwesenheitenListe abwlaktuell = new AbwesenheitenListe(personal, personal.dbConn.GetDate());
                        foreach (Abwesenheit abw in abwlaktuell.AbwListe)
                        {
                            if (abw.DatumBis == null)
                            {	// Eintagesabwesenheit
                                ErzeugeAnwesenheitsItem(abw, abw.DatumVon.Date);
                            }
                            else
                            {
                                //  Mehrtagsabwesenheiten unterscheiden in die eigentlichen
                                //  Arbeitstage (z.B. Sa, so sind keine eigentlichen Arbeitstage)
                                //  Z.B. von 5.10. bis 12.10. Abw.,  Montag - Freitag keine Arbeitstage für NK
                                //       SA, SO keine Arbeitstage für NK
                                //  => am 5.10., 6.10., 7.10., 8.10., 9.10., 12.10 sind eigentliche Arbeitstage,
                                //  da nur an diesen Tagen eine Anwesenheit erzeugt werden kann
                                //  => am 10.10., 11.10. sind keine eigentlichen Arbeitstage
                                //  und an diesen Tagen darf keine Anwesenheit erzeugt werden
                                for (int i = 0; i <= abw.Tage; i++)	// i: Tage von bis
                                {
                                    // A TimeSpan.Zero result means the day is not a working day
                                    // for this person, so no absence row is shown for it.
                                    if (personal.Arbeitsstunden(abw.DatumVon.Date.AddDays(i)) != TimeSpan.Zero)
                                    {	// eigentliche Arbeitstage von Mehrtagsurlaub und Mehrtagskrankheit
                                        // The absence list may hold multi-day absences that only
                                        // overlap today. Only the day equal to today is shown.
                                        if (abw.DatumVon.Date.AddDays(i) == personal.dbConn.GetDate())
                                            // nur Anzeige der heute stattfindenden An- bzw. Abwesenheit entsprechend der ausgewählten Einstellung
                                            ErzeugeAnwesenheitsItem(abw, abw.DatumVon.Date.AddDays(i));
                                    }
                                }
                            }
                        }
                        // Attendances are added after the absences. InsertItem places each one by
                        // date and start time among the rows already present.
                        AnwesenheitListe anwlaktuell = new AnwesenheitListe(personal, personal.dbConn.GetDate());
                        foreach (Anwesenheit anw in anwlaktuell.AnwListe)
                        {
                            ListViewItem lvi = new ListViewItem(new string[lvAnwesenheiten.Columns.Count]);
                            lvi.Tag = anw;
                            UpdateAnwesenheitsItem(lvi, anw.Datum.Date);
                            InsertItem(lvi);
                        }
                    }
                    else
                        if (raAuswahlDatum.Checked)
                    {	// ausgewähltes Datum in Eintagesauswahl
                        // Without a chosen date there is nothing to load, and the list stays
                        // empty.
                        if (ucDateAnzeige.ZephirValue == null)
                            return;
                        AbwesenheitenListe abwlaktuell = new AbwesenheitenListe(personal, ucDateAnzeige.ZephirValue.Date);
                        foreach (Abwesenheit abw in abwlaktuell.AbwListe)
                        {
                            if (abw.DatumBis == null)
                            {	// Eintagesabwesenheit
                                ErzeugeAnwesenheitsItem(abw, abw.DatumVon.Date);
                            }
                            else
                            {
                                //  Mehrtagsabwesenheiten unterscheiden in die eigentlichen
                                //  Arbeitstage (z.B. Sa, so sind keine eigentlichen Arbeitstage)
                                //  Z.B. von 5.10. bis 12.10. Abw.,  Montag - Freitag keine Arbeitstage für NK
                                //       SA, SO keine Arbeitstage für NK
                                //  => am 5.10., 6.10., 7.10., 8.10., 9.10., 12.10 sind eigentliche Arbeitstage,
                                //  da nur an diesen Tagen eine Anwesenheit erzeugt werden kann
                                //  => am 10.10., 11.10. sind keine eigentlichen Arbeitstage
                                //  und an diesen Tagen darf keine Anwesenheit erzeugt werden
                                for (int i = 0; i <= abw.Tage; i++)	// i: Tage von bis
                                {
                                    if (personal.Arbeitsstunden(abw.DatumVon.Date.AddDays(i)) != TimeSpan.Zero)
                                    {	// eigentliche Arbeitstage von Mehrtagsurlaub und Mehrtagskrankheit
                                        if (abw.DatumVon.Date.AddDays(i) == ucDateAnzeige.ZephirValue.Date)
                                            ErzeugeAnwesenheitsItem(abw, abw.DatumVon.Date.AddDays(i));
                                    }
                                }
                            }
                        }
                        AnwesenheitListe anwlfdmonat = new AnwesenheitListe(personal, ucDateAnzeige.ZephirValue.Date);
                        foreach (Anwesenheit anw in anwlfdmonat.AnwListe)
                        {
                            ListViewItem lvi = new ListViewItem(new string[lvAnwesenheiten.Columns.Count]);
                            lvi.Tag = anw;
                            UpdateAnwesenheitsItem(lvi, anw.Datum.Date);
                            InsertItem(lvi);
                        }
                    }
                    else
                        if (raLfdMonat.Checked)
                    {	// lfd. Monat
                        AbwesenheitenListe abwlfdmonat = new AbwesenheitenListe(personal, datum.Month, datum.Year);
                        foreach (Abwesenheit abw in abwlfdmonat.AbwListe)
                        {
                            if (abw.DatumBis == null)
                            {	// Eintagesabwesenheit
                                ErzeugeAnwesenheitsItem(abw, abw.DatumVon.Date);
                            }
                            else
                            {
                                //  Mehrtagsabwesenheiten unterscheiden in die eigentlichen
                                //  Arbeitstage (z.B. Sa, so sind keine eigentlichen Arbeitstage)
                                //  Z.B. von 5.10. bis 12.10. Abw.,  Montag - Freitag keine Arbeitstage für NK
                                //       SA, SO keine Arbeitstage für NK
                                //  => am 5.10., 6.10., 7.10., 8.10., 9.10., 12.10 sind eigentliche Arbeitstage,
                                //  da nur an diesen Tagen eine Anwesenheit erzeugt werden kann
                                //  => am 10.10., 11.10. sind keine eigentlichen Arbeitstage
                                //  und an diesen Tagen darf keine Anwesenheit erzeugt werden
                                for (int i = 0; i <= abw.Tage; i++)	// i: Tage von bis
                                {
                                    if (personal.Arbeitsstunden(abw.DatumVon.Date.AddDays(i)) != TimeSpan.Zero)
                                    {	// eigentliche Arbeitstage von Mehrtagsurlaub und Mehrtagskrankheit
                                        // Only days inside the first to last day of the current
                                        // month are shown. A multi-day absence that crosses the
                                        // month border contributes just its days within this
                                        // month.
                                        if (abw.DatumVon.Date.AddDays(i) >= new DateTime(datum.Year, datum.Month, 1) && abw.DatumVon.Date.AddDays(i) <= new DateTime(datum.Year, datum.Month, DateTime.DaysInMonth(datum.Year, datum.Month)))
                                            // nur Anzeige der im ausgewählten Monat stattfindenden An- bzw. Abwesenheit entsprechend der ausgewählten Einstellung
                                            ErzeugeAnwesenheitsItem(abw, abw.DatumVon.Date.AddDays(i));
                                    }
                                }
                            }
                        }
                        AnwesenheitListe anwlfdmonat = new AnwesenheitListe(personal, datum.Month, datum.Year);
                        foreach (Anwesenheit anw in anwlfdmonat.AnwListe)
                        {
                            ListViewItem lvi = new ListViewItem(new string[lvAnwesenheiten.Columns.Count]);
                            lvi.Tag = anw;
                            UpdateAnwesenheitsItem(lvi, anw.Datum.Date);
                            InsertItem(lvi);
                        }
                    }
                    else
                        if (raFolgemonat.Checked)
                    {
                        AbwesenheitenListe abwfolgemonat = new AbwesenheitenListe(personal, datumNachfolgemonat.Month, datumNachfolgemonat.Year);
                        foreach (Abwesenheit abw in abwfolgemonat.AbwListe)
                        {
                            if (abw.DatumBis == null)
                            {	// Eintagesabwesenheit
                                ErzeugeAnwesenheitsItem(abw, abw.DatumVon.Date);
                            }
                            else
                            {
                                //  Mehrtagsabwesenheiten unterscheiden in die eigentlichen
                                //  Arbeitstage (z.B. Sa, so sind keine eigentlichen Arbeitstage)
                                //  Z.B. von 5.10. bis 12.10. Abw.,  Montag - Freitag keine Arbeitstage für NK
                                //       SA, SO keine Arbeitstage für NK
                                //  => am 5.10., 6.10., 7.10., 8.10., 9.10., 12.10 sind eigentliche Arbeitstage,
                                //  da nur an diesen Tagen eine Anwesenheit erzeugt werden kann
                                //  => am 10.10., 11.10. sind keine eigentlichen Arbeitstage
                                //  und an diesen Tagen darf keine Anwesenheit erzeugt werden
                                for (int i = 0; i <= abw.Tage; i++)	// i: Tage von bis
                                {
                                    if (personal.Arbeitsstunden(abw.DatumVon.Date.AddDays(i)) != TimeSpan.Zero)
                                    {	// eigentliche Arbeitstage von Mehrtagsurlaub und Mehrtagskrankheit
                                        if (abw.DatumVon.Date.AddDays(i) >= new DateTime(datumNachfolgemonat.Year, datumNachfolgemonat.Month, 1) && abw.DatumVon.Date.AddDays(i) <=
                                            new DateTime(datumNachfolgemonat.Year, datumNachfolgemonat.Month, DateTime.DaysInMonth(datumNachfolgemonat.Year, datumNachfolgemonat.Month)))

                                            // nur Anzeige der im ausgewählten Monat stattfindenden An- bzw. Abwesenheit entsprechend der ausgewählten Einstellung
                                            ErzeugeAnwesenheitsItem(abw, abw.DatumVon.Date.AddDays(i));
                                    }
                                }
                            }
                        }
                        AnwesenheitListe anwfolgemonat = new AnwesenheitListe(personal, datumNachfolgemonat.Month, datumNachfolgemonat.Year);
                        foreach (Anwesenheit anw in anwfolgemonat.AnwListe)
                        {
                            ListViewItem lvi = new ListViewItem(new string[lvAnwesenheiten.Columns.Count]);
                            lvi.Tag = anw;
                            UpdateAnwesenheitsItem(lvi, anw.Datum.Date);
                            InsertItem(lvi);
                        }
                    }
                    else
                        if (raAuswahlMonat.Checked)
                    {	// Ausgewählter Monat und Jahr
                        // If none of the three year options is checked, jahrAnzeige stays 0 and is
                        // passed on as is.
                        int jahrAnzeige = 0;
                        // MonatNameZuNummer returns 0 when no month is chosen, and loading then
                        // stops with an empty list.
                        int monatAnzeige = MonatNameZuNummer(cobMonat.Text);
                        if (monatAnzeige == 0)
                            return;
                        if (raLfdJahr.Checked)
                        {	// Lfd. Jahr im Monatsmodul
                            jahrAnzeige = jahr;
                        }
                        else if (raFolgejahr.Checked)
                            jahrAnzeige = jahrNächstesJahr;
                        else if (raAuswahlJahr.Checked)
                        {	// ausgewähltes Jahr im Monatsmodul
                            if (cobJahr.Text.Length == 0)
                                return;
                            // int.Parse throws on non-numeric text. The outer catch reports that
                            // error and the list remains partly or fully empty.
                            jahrAnzeige = int.Parse(cobJahr.Text);
                        }
                        AbwesenheitenListe abwlfdmonat = new AbwesenheitenListe(personal, monatAnzeige, jahrAnzeige);
                        foreach (Abwesenheit abw in abwlfdmonat.AbwListe)
                        {
                            if (abw.DatumBis == null)
                            {	// Eintagesabwesenheit
                                ErzeugeAnwesenheitsItem(abw, abw.DatumVon.Date);
                            }
                            else
                            {
                                //  Mehrtagsabwesenheiten unterscheiden in die eigentlichen
                                //  Arbeitstage (z.B. Sa, so sind keine eigentlichen Arbeitstage)
                                //  Z.B. von 5.10. bis 12.10. Abw.,  Montag - Freitag keine Arbeitstage für NK
                                //       SA, SO keine Arbeitstage für NK
                                //  => am 5.10., 6.10., 7.10., 8.10., 9.10., 12.10 sind eigentliche Arbeitstage,
                                //  da nur an diesen Tagen eine Anwesenheit erzeugt werden kann
                                //  => am 10.10., 11.10. sind keine eigentlichen Arbeitstage
                                //  und an diesen Tagen darf keine Anwesenheit erzeugt werden
                                for (int i = 0; i <= abw.Tage; i++)	// i: Tage von bis
                                {
                                    if (personal.Arbeitsstunden(abw.DatumVon.Date.AddDays(i)) != TimeSpan.Zero)
                                    {	// eigentliche Arbeitstage von Mehrtagsurlaub und Mehrtagskrankheit
                                        if (abw.DatumVon.Date.AddDays(i) >= new DateTime(jahrAnzeige, monatAnzeige, 1) && abw.DatumVon.Date.AddDays(i) <= new DateTime(jahrAnzeige, monatAnzeige, DateTime.DaysInMonth(jahrAnzeige, monatAnzeige)))
                                            // nur Anzeige der im ausgewählten Monat stattfindenden An- bzw. Abwesenheit entsprechend der ausgewählten Einstellung
                                            ErzeugeAnwesenheitsItem(abw, abw.DatumVon.Date.AddDays(i));
                                    }
                                }
                            }
                        }
                        AnwesenheitListe anwlfdmonat = new AnwesenheitListe(personal, monatAnzeige, jahrAnzeige);
                        foreach (Anwesenheit anw in anwlfdmonat.AnwListe)
                        {
                            ListViewItem lvi = new ListViewItem(new string[lvAnwesenheiten.Columns.Count]);
                            lvi.Tag = anw;
                            UpdateAnwesenheitsItem(lvi, anw.Datum.Date);
                            InsertItem(lvi);
                        }
                    }
                    // Final ascending sort by date column over all rows, after the individual
                    // inserts.
                    lvAnwesenheiten.SortBy(chDatum, true);
                    return;
                }
                // Temporary workers get attendance rows only. No absence rows are built for them
                // in this branch.
                if (leiharbeiter != null)
                {
                    UpdateStatus();

                    DateTime datum = leiharbeiter.dtAbschlussmonat.AddMonths(1);
	                DateTime datumNachfolgemonat = leiharbeiter.dtAbschlussmonat.AddMonths(2);
	                int jahr = leiharbeiter.JabJahr + 1;
	                int jahrNächstesJahr = leiharbeiter.JabJahr + 2;
                    lalfdMonat.Text = Sprachtools.Translate("{0}/{1}", datum.Month.ToString(), datum.Year.ToString());	// Lfd. Monatslabel
                    lafolgeMonat.Text = Sprachtools.Translate("{0}/{1}", datumNachfolgemonat.Month.ToString(), datumNachfolgemonat.Year.ToString());	// Folgemonatslabel
                    lalaufJahr.Text = jahr.ToString();							// Lfd. Jahreslabel
                    laFolgeJahr.Text = jahrNächstesJahr.ToString();				// Folgejahreslabel

                    if (raAktDatum.Checked)
                    {	// Aktuelles Datum
                        AnwesenheitListe anwlaktuell = new AnwesenheitListe(leiharbeiter, leiharbeiter.dbConn.GetDate());
                        foreach (Anwesenheit anw in anwlaktuell.AnwListe)
                        {
                            ListViewItem lvi = new ListViewItem(new string[lvAnwesenheiten.Columns.Count]);
                            lvi.Tag = anw;
                            UpdateAnwesenheitsItem(lvi, anw.Datum.Date);
                            InsertItem(lvi);
                        }
                    }
                    else
                        if (raAuswahlDatum.Checked)
                    {	// ausgewähltes Datum in Eintagesauswahl
                        if (ucDateAnzeige.ZephirValue == null)
                            return;
                        AnwesenheitListe anwlfdmonat = new AnwesenheitListe(leiharbeiter, ucDateAnzeige.ZephirValue.Date);
                        foreach (Anwesenheit anw in anwlfdmonat.AnwListe)
                        {
                            ListViewItem lvi = new ListViewItem(new string[lvAnwesenheiten.Columns.Count]);
                            lvi.Tag = anw;
                            UpdateAnwesenheitsItem(lvi, anw.Datum.Date);
                            InsertItem(lvi);
                        }
                    }
                    else
                        if (raLfdMonat.Checked)
                    {	// lfd. Monat
                        AnwesenheitListe anwlfdmonat = new AnwesenheitListe(leiharbeiter, datum.Month, datum.Year);
                        foreach (Anwesenheit anw in anwlfdmonat.AnwListe)
                        {
                            ListViewItem lvi = new ListViewItem(new string[lvAnwesenheiten.Columns.Count]);
                            lvi.Tag = anw;
                            UpdateAnwesenheitsItem(lvi, anw.Datum.Date);
                            InsertItem(lvi);
                        }
                    }
                    else
                        if (raFolgemonat.Checked)
                    {
                        AnwesenheitListe anwfolgemonat = new AnwesenheitListe(leiharbeiter, datumNachfolgemonat.Month, datumNachfolgemonat.Year);
                        foreach (Anwesenheit anw in anwfolgemonat.AnwListe)
                        {
                            ListViewItem lvi = new ListViewItem(new string[lvAnwesenheiten.Columns.Count]);
                            lvi.Tag = anw;
                            UpdateAnwesenheitsItem(lvi, anw.Datum.Date);
                            InsertItem(lvi);
                        }
                    }
                    else
                        if (raAuswahlMonat.Checked)
                    {	// Ausgewählter Monat und Jahr
                        // Unlike the Personal branch, a month number of 0 is not checked here
                        // before loading.
                        int monatAnzeige = MonatNameZuNummer(cobMonat.Text);
                        int jahrAnzeige = 0;
                        if (raLfdJahr.Checked)
                        {	// Lfd. Jahr im Monatsmodul
                            jahrAnzeige = jahr;
                        }
                        else if (raFolgejahr.Checked)
                            jahrAnzeige = jahrNächstesJahr;
                        else if (raAuswahlJahr.Checked)
                        {	// ausgewähltes Jahr im Monatsmodul
                            if (cobJahr.Text.Length == 0)
                                return;
                            jahrAnzeige = int.Parse(cobJahr.Text);
                        }
                        AnwesenheitListe anwlfdmonat = new AnwesenheitListe(leiharbeiter, monatAnzeige, jahrAnzeige);
                        foreach (Anwesenheit anw in anwlfdmonat.AnwListe)
                        {
                            ListViewItem lvi = new ListViewItem(new string[lvAnwesenheiten.Columns.Count]);
                            lvi.Tag = anw;
                            UpdateAnwesenheitsItem(lvi, anw.Datum.Date);
                            InsertItem(lvi);
                        }
                    }
                    lvAnwesenheiten.SortBy(chDatum, true);
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// @brief Erzeugt unter bestimmten Bedingungen eine neue Anwesenheit.
        ///
        /// Anschliessend wird das Formular von Anwesenheit und Abwesenheit neu aufgebaut.
        /// </summary>
        private void AnwesenheitNeu()
        {
            // Nothing is created while any control on the form fails validation.
            if (!base.ValidateAllControls(this))
                return;
            try
            {
                // On the first new entry the form switches to edit mode and locks the mask. The
                // mask is reloaded so its state matches edit mode.
                if (!editiermodus)
                {
                    if (personal != null && personal.QueryEditmode())
                    {
                        MaskenLaden();
                    }
                    if (leiharbeiter != null && leiharbeiter.QueryEditmode())
                    {
                        MaskenLaden();
                    }
                    Editiermodus(true);		// Editmodus für neuen Abwesenheitseintrag
                    SetProtected(); 		// maskenzustand sperren
                    bearbeiten = true;
                    MaskenLaden();             	// zustand im editmodus neuaktualisieren
                    geladen = true;			// einseitiges aktivieren
                }
                // Exactly one of personal and leiharbeiter must be set. With both or neither set,
                // no dialog opens.
                if (personal == null && leiharbeiter != null)
                {
                    // The new entry object is created before the dialog opens. If the dialog is
                    // not confirmed, the object is passed to Delete() in the else branch.
                    Anwesenheit anw = new Anwesenheit(leiharbeiter);
                    using (AnwesenheitDialog dialog = new AnwesenheitDialog(anw, leiharbeiter))
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        ListViewItem lvi = new ListViewItem(new string[lvAnwesenheiten.Columns.Count]);
                        lvi.Tag = anw;
                        lvi.Selected = true;
                        lvi.Focused = true;
                        UpdateAnwesenheitsItem(lvi, anw.Datum.Date);
                        InsertItem(lvi);
                        // When values were taken from the shift model, the whole list is reloaded
                        // instead of relying on the single inserted row.
                        if (dialog.wertelautschichtmodellübernommen == true)
                        {
                            AnwesenheitenLaden();
                        }
                        // Reset after every confirmed change so that the time account is built
                        // again from the changed data.
                        zeitkontogeladen = false;
                    }
                    else
                        anw.Delete();
                }
                else if (leiharbeiter == null && personal != null)
                {
                    Anwesenheit anw = new Anwesenheit(personal);
                    using (AnwesenheitDialog dialog = new AnwesenheitDialog(anw, personal))
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        ListViewItem lvi = new ListViewItem(new string[lvAnwesenheiten.Columns.Count]);
                        lvi.Tag = anw;
                        lvi.Selected = true;
                        lvi.Focused = true;
                        UpdateAnwesenheitsItem(lvi, anw.Datum.Date);
                        InsertItem(lvi);
                        if (dialog.wertelautschichtmodellübernommen == true)
                        {
                            AnwesenheitenLaden();
                        }
                        zeitkontogeladen = false;
                    }
                    else
                        anw.Delete();
                }

            }
            catch (ApplicationException ex)
            {
                // Only ApplicationException is caught here. Other exception types propagate to the
                // caller.
                ZephirEvents.Notification(ex, Sprachtools.Translate("Neue Anwesenheit"));
            }
        }

        /// <summary>
        /// @brief Leitet unter bestimmten Bedingungen die Bearbeitung einer ausgewählten
        /// Anwesenheit ein.
        ///
        /// Anschliessend wird das geänderten Anwesenheitsitem sortiert eingefügt.
        /// </summary>
        private void AnwesenheitBearbeiten()
        {
            if (lvAnwesenheiten.SelectedItems.Count == 0)
                return;
            // Absence rows cannot be edited here, and rows without a Tag are ignored.
            if (lvAnwesenheiten.SelectedItems[0].Tag == null || lvAnwesenheiten.SelectedItems[0].Tag.GetType() == typeof(Abwesenheit))
                return;
            if (personal != null)
            {
                Anwesenheit anw = (Anwesenheit)lvAnwesenheiten.SelectedItems[0].Tag;
                using (AnwesenheitDialog dialog = new AnwesenheitDialog(anw, personal))
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The same row object is updated, then taken out and inserted again. This
                    // moves it to its place by the possibly changed date and time.
                    ListViewItem lvi = lvAnwesenheiten.SelectedItems[0];
                    UpdateAnwesenheitsItem(lvi, anw.Datum.Date);
                    lvAnwesenheiten.Items.Remove(lvAnwesenheiten.SelectedItems[0]);
                    InsertItem(lvi);
                    if (dialog.wertelautschichtmodellübernommen == true)
                    {
                        AnwesenheitenLaden();
                    }
                    else
                    {
                        // Re-applies the list's current sort after the manual reinsert. The
                        // temporary-worker branch below has no such call.
                        lvAnwesenheiten.SortBy();
                    }
                    zeitkontogeladen = false;
                }
            }
            else if (leiharbeiter != null)
            {
                Anwesenheit anw = (Anwesenheit)lvAnwesenheiten.SelectedItems[0].Tag; ;
                using (AnwesenheitDialog dialog = new AnwesenheitDialog(anw, leiharbeiter))
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    ListViewItem lvi = lvAnwesenheiten.SelectedItems[0];
                    UpdateAnwesenheitsItem(lvi, anw.Datum.Date);
                    lvAnwesenheiten.Items.Remove(lvAnwesenheiten.SelectedItems[0]);
                    InsertItem(lvi);
                    if (dialog.wertelautschichtmodellübernommen == true)
                    {
                        AnwesenheitenLaden();
                    }
                    zeitkontogeladen = false;
                }
            }
        }

        /// <summary>
        /// @brief Löscht unter bestimmten Voraussetzungen eine Anwesenheit und kürzt
        /// die Anzeige im Anwesenheitsformular.
        ///
        /// Gebuchte Anwesenheiten können nur vom Administrator im laufenden Zeitkontojahr gelöscht werden.
        /// Eine Anwesenheit kann nur gelöscht werden, wenn das Löschen erwünscht ist.
        /// </summary>
        private void AnwesenheitenLöschen()
        {

            // Absence rows carry an Abwesenheit in Tag and are never deleted here. Only rows
            // holding an Anwesenheit reach the cast below. With no selection, nothing happens.
            if (lvAnwesenheiten.SelectedItems.Count == 0 || lvAnwesenheiten.SelectedItems[0].Tag == null || lvAnwesenheiten.SelectedItems[0].Tag.GetType() == typeof(Abwesenheit))
                return;
            try
            {
                Anwesenheit anwesenheit = (Anwesenheit)lvAnwesenheiten.SelectedItems[0].Tag;
                if (anwesenheit.Gebucht)
                {
                    // Administrator kann im laufenden Zeitkontojahr gebuchte Anwesenheiten löschen
                    // andere Benutzer nicht
                    if ((isAdmin) && (personal != null) && (personal.ID == anwesenheit.PersID) && (anwesenheit.Datum.Date.Year == personal.AktAbschlussJahr))
                    {
                        // The default button is No, so pressing Enter keeps the booked entry.
                        if (MessageBox.Show(Sprachtools.Translate("Diese Anwesenheit ist schon gebucht. Sind Sie sicher, dass sie gelöscht werden soll?"),
                                                                                Sprachtools.Translate("Löschen"),
                                                                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            return;
                    }
                    else
                    throw new ApplicationException(Sprachtools.Translate("Gebuchte Anwesenheiten können hier nicht gelöscht werden."));
                }
                else
                if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher, dass Sie diese Anwesenheit löschen wollen?"),
                                                                        Sprachtools.Translate("Löschen"),
                                                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;
                anwesenheit.Delete();
                // Gebucht is read from the object after Delete(). A booked entry must have the
                // closings of its whole month recalculated, from day 1 to the last day of that
                // month. For February in a leap year the range ends on day 29.
                if (anwesenheit.Gebucht)
                {
                    if (personal != null)
                    {
                        Zeitkonto.AktualisiereAbschlüsse(new DateTime(anwesenheit.Datum.Date.Year, anwesenheit.Datum.Date.Month, 1), new DateTime(anwesenheit.Datum.Date.Year, anwesenheit.Datum.Date.Month, DateTime.DaysInMonth(anwesenheit.Datum.Date.Year, anwesenheit.Datum.Date.Month)), personal);
                    }
                    else if (leiharbeiter != null)
                    {
                        Zeitkonto.AktualisiereAbschlüsse(new DateTime(anwesenheit.Datum.Date.Year, anwesenheit.Datum.Date.Month, 1), new DateTime(anwesenheit.Datum.Date.Year, anwesenheit.Datum.Date.Month, DateTime.DaysInMonth(anwesenheit.Datum.Date.Year, anwesenheit.Datum.Date.Month)), leiharbeiter);
                    }
                }
                // The row is removed only after deletion and recalculation have succeeded. If
                // either throws, the catch leaves the row in the list.
                lvAnwesenheiten.DeleteItem(anwesenheit);
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex, Sprachtools.Translate("Löschen"));
            }
        }

        /// <summary>
        /// Inserts a row at its chronological position by date column, then by start time. The
        /// inserting flag is set for the duration of the insert.
        /// </summary>
        private void InsertItem(ListViewItem lvi)
        {
            inserting = true;
            if (lvi == null)
                return;
            // With zero rows present, the new row is appended without comparing dates.
            if (lvAnwesenheiten.Items.Count == 0)
                // Item kann direkt eingefügt werden
                lvAnwesenheiten.Items.Add(lvi);
            else
            {
                // The loop starts at index 0. A new row is placed before the first later row. If
                // there is none, it is appended.
                for (int i = 0; i < lvAnwesenheiten.Items.Count; i++)
                {
                    DateTime listViewDat = StringToDateTime(lvAnwesenheiten.Items[i].SubItems[chDatum.Index].Text);
                    DateTime einzufuegendesDat = StringToDateTime(lvi.SubItems[chDatum.Index].Text);
                    if (listViewDat > einzufuegendesDat)
                    {
                        lvAnwesenheiten.Items.Insert(i, lvi);
                        inserting = false;
                        return;
                    }
                    else if (listViewDat == einzufuegendesDat)
                    {	// die Datumsangaben von den Einfügeelementen in der Liste und mit dem einzufügenden Eintrag sind gleich
                        // Rows on the same date are ordered by their start time. A row with an
                        // empty time gives DateTime.MinValue and so counts as earliest.
                        DateTime listViewZeit = StringToTime(lvAnwesenheiten.Items[i].SubItems[chUhrzeitVon.Index].Text);
                        DateTime einzufuegendeZeit = StringToTime(lvi.SubItems[chUhrzeitVon.Index].Text);
                        if (listViewZeit > einzufuegendeZeit)
                        {	// der Einführeintrag ist chronologisch vorher als der indizierte Eintrag; vorher einfügen
                            // The new row goes in at i, directly before the later row. The
                            // existing rows from that slot onward move down by one.
                            lvAnwesenheiten.Items.Insert(i, lvi);	// i, da der neue Eintrag vor dem indizierten Eintrag eingefügt werden muss und
                            // dann der Eintrag in der Liste verschoben wird
                            inserting = false;
                            return;
                        }
                    }
                }
                lvAnwesenheiten.Items.Add(lvi);
            }
            inserting = false;
        }

        /// <summary>
        /// Expects the date column in the form dd.MM.yyyy. The day is read from positions 0-1, the
        /// month from 3-4 and the year from 6-9. An empty cell gives DateTime.MinValue and sorts
        /// first. Any other format makes int.Parse or Substring throw.
        /// </summary>
        private DateTime StringToDateTime(string datumsstring)
        {
            if (datumsstring.Length == 0)
                return DateTime.MinValue;
            int jahr = int.Parse(datumsstring.Substring(6, 4));
            int monat = int.Parse(datumsstring.Substring(3, 2));
            int tag = int.Parse(datumsstring.Substring(0, 2));
            return new DateTime(jahr, monat, tag);
        }

        /// <summary>
        /// Expects HH:mm. The hour is read from positions 0-1 and the minutes from 3-4. The date
        /// part is fixed at 1/1/1, so two results compare by time of day only.
        /// </summary>
        private DateTime StringToTime(string datumsstring)
        {
            if (datumsstring.Length == 0)
                return DateTime.MinValue;
            int stunde = int.Parse(datumsstring.Substring(0, 2));
            int min = int.Parse(datumsstring.Substring(3, 2));
            return new DateTime(1, 1, 1, stunde, min, 0);
        }

        /// <summary>
        /// Builds a display row for one day of an absence. Tag holds the Abwesenheit, which is how
        /// edit and delete recognise and skip these rows.
        /// </summary>
        private void ErzeugeAnwesenheitsItem(Abwesenheit a, DateTime datum)
        {
            inserting = true;
            ListViewItem lvi = new ListViewItem(new string[lvAnwesenheiten.Columns.Count]);
            // Setting BackColor has an effect only as long as the list row does not override it
            // with its own style.
            lvi.Tag = a;
            // F, K and U get their own background colour. Any other kind keeps the default colour.
            switch (a.Art)
            {
                case 'F':
                    lvi.BackColor = System.Drawing.Color.Lavender;
                    break;
                case 'K':
                    lvi.BackColor = System.Drawing.Color.LightSalmon;
                    break;
                case 'U':
                    lvi.BackColor = System.Drawing.Color.PaleGreen;
                    break;
            }
            UpdateAnwesenheitsItem(lvi, datum);
            InsertItem(lvi);
            inserting = false;
        }
	}
}
