/*
 * Builds combined reports for all active staff from the time-recording form, one report per person
 * list, chosen by the active tab. Each click handler first shows a DruckDialog for month and year,
 * then reads the matching IDs from the database. For each person it gathers leave, attendance or
 * time-account figures into parallel ArrayLists, where index i always belongs to the i-th ID. It
 * wraps those lists as FormParam values and passes them to a PreviewForm, which is opened as an
 * MDI child. The Datensatz property exposes whichever of the two loaded records is set.
 */
using WindowsControlLibrary.Base;
using System;
using System.Collections;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using FormularModul;
using WindowsControlLibrary;
using PersonalModul.Arbeitszeiterfassung;

namespace PersonalModul
{
    /// <summary>
    /// Hauptformular der Arbeitszeiterfassung
    /// </summary>
    public partial class ArbeitszeitFormular : ZephirBaseForm
    {
        #region Methoden

        /// <summary>
        /// Builds one of three reports for all active employees, depending on the selected tab:
        /// leave, attendance or time account. If none of these tabs is selected, the method reads
        /// the IDs and then returns without a report.
        /// </summary>
        private void allepers_Click(object sender, EventArgs e)
        {
            // Nothing runs unless the dialog is closed with OK.
            DruckDialog dia = new DruckDialog(true, "toll");
            if (dia.ShowDialog() == DialogResult.OK)
            {   //Monat und Jahr
                // If the dialog gives no positive month and year, datum keeps the default DateTime
                // value, so Month and Year are both 1 and every report below is built for month 1
                // of year 1.
                DateTime datum = new DateTime();
                if (dia.Monat > 0 && dia.Jahr > 0)
                    datum = new DateTime(dia.Jahr, dia.Monat, 1);


                // Only IDs above 1 are read, and only for employees still active who are not
                // applicants. The loops below cast each item to string and parse it with
                // int.Parse, so a non-string or non-numeric value throws.
                IList pers = dbConn.getSingleColumn("select PersID from Personal where PersID>1 and bmitarbeiternochaktiv=1 and bBewerber = 0 ");

                // With no matching employees the method returns before any dialog or report is
                // created.
                if (pers.Count == 0) return;

                //==============================================================URLAUB================================================================//

                if (tcFormular.SelectedTab == tpUrlaub)
                {
                    // These lists grow in step, one entry per employee in query order, so the
                    // report can match values by index. vormon is the exception described below.
                    ArrayList pees = new ArrayList();
                    ArrayList aktmonat = new ArrayList();
                    ArrayList vormon = new ArrayList();
                    ArrayList restan = new ArrayList();
                    ArrayList gesamt = new ArrayList();
                    ArrayList summeges = new ArrayList();

                    // Each pass loads the employee record and two Urlaubsliste views: one built
                    // with false for remaining and total days, and one for the selected month.
                    foreach (string persnr in pers)
                    {
                        Personal pr = new Personal(int.Parse(persnr));
                        pees.Add(pr.PersID);
                        gesamt.Add(pr.AnzUtage);
                        Urlaubsliste urlpe = new Urlaubsliste(pr, false);
                        restan.Add(urlpe.Resttage);
                        summeges.Add(urlpe.Gesamt);

                        // The previous-months sum is only added when the month is after January.
                        // In January vormon stays empty while the other lists still get one entry
                        // per employee.
                        if (datum.Month > 1)
                        {
                            DateTime vordatum = new DateTime(datum.Year, 1, 1);
                            // The range runs from 1 January to the last day of the month before
                            // datum. For month 3 that is 1 January to the last day of February,
                            // with DaysInMonth handling leap years.
                            DateTime vormdatum = new DateTime(datum.Year, datum.Month - 1, DateTime.DaysInMonth(datum.Year, datum.Month - 1));

                            Urlaubsliste vormon2 = new Urlaubsliste(pr, vordatum, vormdatum);

                            decimal urlvor = new decimal(0);
                            // Adds up the Urlaubslänge of every leave entry in that range as a
                            // decimal.
                            foreach (Urlaub url in vormon2.UListe)
                            {
                                urlvor += url.Urlaubslänge;
                            }
                            vormon.Add(urlvor);
                        }

                        // Sums the leave taken in the selected month only, the same way as for the
                        // earlier months.
                        Urlaubsliste aktmon = new Urlaubsliste(pr, datum.Month, datum.Year);
                        decimal aktur = new decimal(0);
                        foreach (Urlaub aktu in aktmon.UListe)
                        {
                            aktur += aktu.Urlaubslänge;
                        }
                        aktmonat.Add(aktur);
                    }
                    // The capacity of 8 matches the eight parameters added. The names given here
                    // are the keys the report receives.
                    ArrayList pf3 = new ArrayList(8);
                    pf3.Add(new FormParam("PersID", pees));
                    pf3.Add(new FormParam("Monat", datum.Month));
                    pf3.Add(new FormParam("Jahr", datum.Year));
                    pf3.Add(new FormParam("UVormonate", vormon));
                    pf3.Add(new FormParam("UaktMonat", aktmonat));
                    pf3.Add(new FormParam("URestanspruch", restan));
                    pf3.Add(new FormParam("Gesamturlaub", gesamt));
                    pf3.Add(new FormParam("SummeGesamt", summeges));

                    // The fourth argument is the only one that changes between the reports in this
                    // file: 7 here, then 8 to 12 in the other branches. The leave branch uses no
                    // status dialog.
                    PreviewForm prev3 = new PreviewForm(user, 12, 1, 7, 0, pf3);
                    prev3.Caption = "Zeitwirtschaft/Urlaub : Gesamt";
                    MdiHelper.AddChild(prev3, this);
                    return;
                }

                //==============================================================ANWESENHEIT================================================================//

                if (tcFormular.SelectedTab == tpAnwesenheiten)
                {
                    // statdialog is a field, so each run replaces any earlier dialog. Its maximum
                    // is ten times the number of employees, and Schritt is called once per
                    // employee.
                    statdialog = new StatusDialog();
                    statdialog.MaximalWert(pers.Count * 10);
                    statdialog.Show();

                    // One entry per employee is added to each list, in query order. Each value
                    // except the employee ID and the basic hours is a minute total converted to
                    // hours and minutes.
                    ArrayList pees = new ArrayList();
                    ArrayList grund = new ArrayList();
                    ArrayList nacht = new ArrayList();
                    ArrayList nacht04 = new ArrayList();
                    ArrayList samstag = new ArrayList();
                    ArrayList sonntag = new ArrayList();
                    ArrayList feiertag = new ArrayList();
                    ArrayList weihnachten = new ArrayList();

                    // datum1 and datum2 are the first and last day of the selected month and bound
                    // the basic-hours query.
                    DateTime datum1 = new DateTime(datum.Year, datum.Month, 1);
                    DateTime datum2 = new DateTime(datum.Year, datum.Month, DateTime.DaysInMonth(datum.Year, datum.Month));

                    // The accumulators are reset for each employee. Only the double totals feed
                    // the report; the decimal values come from the conversion after the entry
                    // loop.
                    foreach (string persnr in pers)
                    {
                        decimal grundlohn = new decimal(0);
                        double feier = 0;
                        decimal weihlohn = new decimal(0);
                        double weih = 0;
                        decimal satlohn = new decimal(0);
                        decimal sonlohn = new decimal(0);
                        double sonzahlung = 0;
                        double sambezahlung = 0;
                        decimal nachlohn = new decimal(0);
                        double nachzahlung = 0;
                        decimal nach04lohn = new decimal(0);
                        double nach04zahlung = 0;

                        //Personal
                        Personal pr = new Personal(int.Parse(persnr));
                        // The basic hours are Zeitkonto.Iststunden for the selected month, called
                        // with false.
                        pees.Add(pr.PersID);

                        //Anzeigen
                        statdialog.UpdateTextBox("Name: " + pr.VollName);

                        //grundlohn
                        grundlohn = Convert.ToDecimal(Zeitkonto.Iststunden(pr, datum1, datum2, false));
                        grund.Add(grundlohn);



                        //Anwesenheiten und Spezielleskonstanten werden angezeigt
                        AnwesenheitListe liste = new AnwesenheitListe(pr, datum.Month, datum.Year);

                        // Each attendance entry can add to several totals at once. A holiday goes
                        // to exactly one of the two holiday totals, Saturday and Sunday only count
                        // on non-holidays, and every entry is also checked for night work.
                        foreach (Anwesenheit anw in liste.AnwListe)
                        {
                            // Holidays other than December 25 and 26 and May 1 add their full
                            // duration, UhrzeitBis minus UhrzeitVon, to the ordinary holiday
                            // minutes.
                            if (anw.Feiertag == true && anw.Datum.Date != new DateTime(anw.Datum.Year, 12, 25) && anw.Datum.Date != new DateTime(anw.Datum.Year, 12, 26) && anw.Datum.Date != new DateTime(anw.Datum.Year, 5, 1))
                            {
                                TimeSpan spateTime = anw.UhrzeitBis - anw.UhrzeitVon;
                                feier += spateTime.TotalMinutes;
                            }

                            // Holidays on December 25, December 26 or May 1 go to the separate
                            // weih total instead, so no holiday entry is counted twice.
                            if (anw.Feiertag == true && (anw.Datum.Date == new DateTime(anw.Datum.Year, 12, 25) || anw.Datum.Date == new DateTime(anw.Datum.Year, 12, 26)
                                                        || anw.Datum.Date == new DateTime(anw.Datum.Year, 5, 1)))
                            {
                                TimeSpan spateTime = anw.UhrzeitBis - anw.UhrzeitVon;
                                weih += spateTime.TotalMinutes;
                            }
                            // Saturday and Sunday use the weekday of Datum and skip holidays, so a
                            // holiday on a weekend appears only in a holiday total.
                            if (!anw.Feiertag && anw.Datum.Date.DayOfWeek == DayOfWeek.Saturday)
                            {
                                TimeSpan tS = anw.UhrzeitBis - anw.UhrzeitVon;
                                sambezahlung += tS.TotalMinutes;
                            }

                            if (!anw.Feiertag && anw.Datum.Date.DayOfWeek == DayOfWeek.Sunday)
                            {
                                TimeSpan tS = anw.UhrzeitBis - anw.UhrzeitVon;
                                sonzahlung += tS.TotalMinutes;
                            }


                            //Nachtzuschlag zur Standardzeit und zur Sommerzeit(04-Schicht)
                            DateTime dtVon20 = new DateTime(anw.UhrzeitVon.Year, anw.UhrzeitVon.Month, anw.UhrzeitVon.Day, 20, 0, 0);
                            DateTime dtVon6 = new DateTime(anw.UhrzeitVon.Year, anw.UhrzeitVon.Month, anw.UhrzeitVon.Day, 6, 0, 0);
                            // The four branches are an else-if chain, so each entry adds minutes
                            // through at most one of them, with 20:00 and 06:00 taken on the day
                            // of UhrzeitVon. Example: 14:00 to 22:30 takes the first branch and
                            // adds 150 minutes. 04:00 to 12:00 takes the third branch and adds 120
                            // minutes. A shift from 05:00 to 21:00 takes the first branch and adds
                            // only the 60 minutes after 20:00, not the hour before 06:00.
                            if ((anw.UhrzeitBis >= dtVon20) && (anw.UhrzeitVon <= dtVon20))
                            {
                                TimeSpan pauseVon20 = anw.UhrzeitBis - dtVon20;
                                nachzahlung += pauseVon20.TotalMinutes;
                            }
                            else if ((anw.UhrzeitBis >= dtVon20) && (anw.UhrzeitVon >= dtVon20))
                            {
                                TimeSpan pauseAb20 = anw.UhrzeitBis - anw.UhrzeitVon;
                                nachzahlung += pauseAb20.TotalMinutes;
                            }
                            else if ((anw.UhrzeitBis >= dtVon6) && (anw.UhrzeitVon <= dtVon6))
                            {
                                TimeSpan von6Vor = dtVon6 - anw.UhrzeitVon;
                                nachzahlung += von6Vor.TotalMinutes;
                            }
                            else if (anw.UhrzeitBis <= dtVon6 && anw.UhrzeitVon <= dtVon6)
                            {
                                TimeSpan von6Vor = anw.UhrzeitBis - anw.UhrzeitVon;
                                nachzahlung += von6Vor.TotalMinutes;
                            }

                            //Nachtzuschlag für 4-Schicht
                            DateTime dtVon4 = new DateTime(anw.UhrzeitVon.Year, anw.UhrzeitVon.Month, anw.UhrzeitVon.Day, 4, 0, 0);
                            // dtVon00 is midnight of the same day as UhrzeitVon, so the later
                            // check against it always holds. In effect, only the start at or
                            // before 04:00 decides whether minutes are added.
                            DateTime dtVon00 = new DateTime(anw.UhrzeitVon.Year, anw.UhrzeitVon.Month, anw.UhrzeitVon.Day, 0, 0, 0);

                            double minb = 0;
                            // minb counts the part before 04:00. If the entry ends at or after
                            // 04:00, it takes the minutes from the start up to 04:00; otherwise it
                            // takes the whole duration. Example: 02:30 to 10:00 gives 90 minutes.
                            // For a start after 04:00 the value is negative but is then not added.
                            if (anw.UhrzeitBis >= dtVon4)
                            {
                                TimeSpan dt004 = dtVon4 - anw.UhrzeitVon;
                                minb += dt004.TotalMinutes;
                            }
                            else
                            {
                                TimeSpan dt004 = anw.UhrzeitBis - anw.UhrzeitVon;
                                minb += dt004.TotalMinutes;
                            }
                            // Only entries starting between midnight and 04:00, inclusive, add to
                            // the 04 shift total.
                            if (anw.UhrzeitVon >= dtVon00 && anw.UhrzeitVon <= dtVon4)
                            {
                                nach04zahlung += minb;
                            }

                        }

                        //Feiertag
                        int mini = (int)feier % 60;
                        // The cast drops fractional minutes. Math.Abs is applied to the hour part
                        // only.
                        int stun = Math.Abs((int)feier / 60);

                        // The result is written as hours plus minutes/100, not as decimal hours.
                        // Example: 125 minutes gives 2 hours and 5 minutes, so 2.05. For a
                        // negative total the minutes keep their sign: -125 gives 2 - 0.05 = 1.95.
                        // The five blocks below use the same conversion.
                        decimal feiertagslohn = Convert.ToDecimal(mini) * new decimal(0.01) + (decimal)stun;
                        feiertag.Add(feiertagslohn);

                        //Weihnachten
                        int emini = (int)weih % 60;
                        int estun = Math.Abs((int)weih / 60);

                        decimal weihnachtslohn = Convert.ToDecimal(emini) * new decimal(0.01) + (decimal)estun;
                        weihnachten.Add(weihnachtslohn);

                        //Samstag
                        int oomini = (int)sambezahlung % 60;
                        int oostun = Math.Abs((int)sambezahlung / 60);

                        decimal sambezlohn = Convert.ToDecimal(oomini) * new decimal(0.01) + (decimal)oostun;
                        samstag.Add(sambezlohn);

                        //Sonntag
                        int cato = (int)sonzahlung % 60;
                        int kobi = Math.Abs((int)sonzahlung / 60);

                        decimal sonnalganz = Convert.ToDecimal(cato) * new decimal(0.01) + (decimal)kobi;
                        sonntag.Add(sonnalganz);

                        //Nacht neu
                        int minutb = (int)nachzahlung % 60;
                        int stundb = Math.Abs((int)nachzahlung / 60);

                        decimal nacth = Convert.ToDecimal(minutb) * new decimal(0.01) + (decimal)stundb;
                        nacht.Add(nacth);

                        //Nacht04 neu
                        int min04 = (int)nach04zahlung % 60;
                        int stun04 = Math.Abs((int)nach04zahlung / 60);

                        decimal nach04 = Convert.ToDecimal(min04) * new decimal(0.01) + (decimal)stun04;
                        nacht04.Add(nach04);

                        //Anzeigen
                        statdialog.Schritt(pers.Count);
                    }
                    //Anzeigen
                    statdialog.UpdateTextBox("Daten werden verarbeitet!...");


                    // The capacity of 10 matches the ten parameters, including month and year. The
                    // report reads the lists by these key names.
                    ArrayList pf3 = new ArrayList(10);
                    pf3.Add(new FormParam("PersID", pees));
                    pf3.Add(new FormParam("Monat", datum.Month));
                    pf3.Add(new FormParam("Jahr", datum.Year));
                    pf3.Add(new FormParam("Grundlohn", grund));
                    pf3.Add(new FormParam("Nachtarbeit", nacht));
                    pf3.Add(new FormParam("Nachtarbeit04", nacht04));
                    pf3.Add(new FormParam("Samstag", samstag));
                    pf3.Add(new FormParam("Sonntag", sonntag));
                    pf3.Add(new FormParam("Feiertag", feiertag));
                    pf3.Add(new FormParam("Weihnachten", weihnachten));

                    // The status dialog is closed only after the PreviewForm has been constructed.
                    PreviewForm prev3 = new PreviewForm(user, 12, 1, 8, 0, pf3);
                    statdialog.Close();
                    prev3.Caption = "Zeitwirtschaft/Anwesenheiten : Gesamt";
                    MdiHelper.AddChild(prev3, this);
                    return;
                }

                //==============================================================Zeitkonto================================================================//

                if (tcFormular.SelectedTab == tpZeitkonto)
                {
                    // Same status-dialog handling as in the attendance branch: a new dialog in the
                    // shared field, with a maximum of ten times the number of employees.
                    statdialog = new StatusDialog();
                    statdialog.MaximalWert(pers.Count * 10);
                    statdialog.Show();


                    // One target hours, one actual hours and one absence value per employee, in
                    // query order.
                    ArrayList pees1 = new ArrayList();
                    ArrayList soll = new ArrayList();
                    ArrayList iststd = new ArrayList();
                    ArrayList fehl = new ArrayList();

                    // Here the month bounds only limit the actual hours. Target hours and absences
                    // are taken over the whole calendar year of datum.
                    DateTime datum1 = new DateTime(datum.Year, datum.Month, 1);
                    DateTime datum2 = new DateTime(datum.Year, datum.Month, DateTime.DaysInMonth(datum.Year, datum.Month));

                    foreach (string persnr in pers)
                    {
                        decimal solljahr = new decimal(0);
                        float istjahr = new float();
                        float fehljahr = new float();

                        //Personal
                        Personal pr = new Personal(int.Parse(persnr));
                        pees1.Add(pr.PersID);

                        //Anzeigen
                        statdialog.UpdateTextBox("Name: " + pr.VollName);

                        //sollstunden
                        solljahr = PersonalModul.Arbeitszeiterfassung.Zeitkonto.Sollstunden(pr, new DateTime(datum.Year, 1, 1), new DateTime(datum.Year, 12, 31));
                        // Sollstunden covers 1 January to 31 December of the selected year.
                        soll.Add(solljahr);

                        //iststunden
                        istjahr = PersonalModul.Arbeitszeiterfassung.Zeitkonto.Iststunden(pr, datum1, datum2, true);
                        // Actual hours for the selected month only, called with true, unlike the
                        // false used for the basic hours. The float is cast to decimal so all
                        // report lists hold decimals.
                        iststd.Add((decimal)istjahr);

                        //Fehlzeiten
                        fehljahr = PersonalModul.Arbeitszeiterfassung.Zeitkonto.Fehlzeiten(pr, new DateTime(datum.Year, 1, 1), new DateTime(datum.Year, 12, 31), false);
                        // Absences cover the whole year, called with false, and are also stored as
                        // decimal.
                        fehl.Add((decimal)fehljahr);

                        //Anzeigen
                        statdialog.Schritt(pers.Count);
                    }
                    //Anzeigen
                    statdialog.UpdateTextBox("Daten werden verarbeitet!...");

                    // Six parameters, matching the capacity.
                    ArrayList pf3 = new ArrayList(6);
                    pf3.Add(new FormParam("PersID", pees1));
                    pf3.Add(new FormParam("Monat", datum.Month));
                    pf3.Add(new FormParam("Jahr", datum.Year));
                    pf3.Add(new FormParam("solljahr", soll));
                    pf3.Add(new FormParam("istjahr", iststd));
                    pf3.Add(new FormParam("fehljahr", fehl));

                    // Report number 9, the time account for employees.
                    PreviewForm prev3 = new PreviewForm(user, 12, 1, 9, 0, pf3);
                    statdialog.Close();
                    prev3.Caption = "Zeitwirtschaft/Zeitkonto : Gesamt";
                    MdiHelper.AddChild(prev3, this);
                }
            }
        }

        /// <summary>
        /// Builds the same attendance and time-account reports for active temporary workers
        /// (Leiharbeiter) instead of employees. This handler has no leave report, so a selected
        /// leave tab produces nothing.
        /// </summary>
        private void allefremd_Click(object sender, EventArgs e)
        {
            // As in allepers_Click, only OK continues, and a non-positive month or year leaves
            // datum at month 1 of year 1.
            DruckDialog dia = new DruckDialog(true, "Klasse");

            if (dia.ShowDialog() == DialogResult.OK)
            {   //Monat und Jahr
                DateTime datum = new DateTime();
                if (dia.Monat > 0 && dia.Jahr > 0)
                    datum = new DateTime(dia.Jahr, dia.Monat, 1);

                // Only IDs above 1 that are still active are read; this query has no applicant
                // filter. Each item is parsed with int.Parse.
                IList pers = dbConn.getSingleColumn("select LeihArbID from Leiharbeiter where LeihArbID>1 and bnochaktiv=1");

                // An empty list ends the method before any status dialog opens.
                if (pers.Count == 0) return;

                //==============================================================ANWESENHEIT (FREMDARBEITER)================================================================//
                if (tcFormular.SelectedTab == tpAnwesenheiten)
                {
                    // The attendance totals below follow the same rules as for employees, only
                    // with a Leiharbeiter record.
                    statdialog = new StatusDialog();
                    statdialog.MaximalWert(pers.Count * 10);
                    statdialog.Show();

                    ArrayList pees = new ArrayList();
                    ArrayList grundlo = new ArrayList();
                    ArrayList nachtlo = new ArrayList();
                    ArrayList nacht04lo = new ArrayList();
                    ArrayList samsto = new ArrayList();
                    ArrayList sonnto = new ArrayList();
                    ArrayList feiertago = new ArrayList();
                    ArrayList weihnachtlo = new ArrayList();

                    DateTime datum1 = new DateTime(datum.Year, datum.Month, 1);
                    DateTime datum2 = new DateTime(datum.Year, datum.Month, DateTime.DaysInMonth(datum.Year, datum.Month));

                    // Each pass loads a Leiharbeiter and adds one value per list, keeping all
                    // lists aligned by index.
                    foreach (string persnr in pers)
                    {
                        decimal grundlohn = new decimal(0);
                        double feier = 0;
                        decimal weihlohn = new decimal(0);
                        double weih = 0;
                        decimal satlohn = new decimal(0);
                        decimal sonlohn = new decimal(0);
                        double sonzahlung = 0;
                        double sambezahlung = 0;
                        decimal nachlohn = new decimal(0);
                        double nachzahlung = 0;
                        decimal nach04lohn = new decimal(0);
                        double nach04zahlung = 0;



                        //Personal
                        Leiharbeiter pr = new Leiharbeiter(int.Parse(persnr));
                        pees.Add(pr.LeihArbID);

                        //Anzeigen
                        statdialog.UpdateTextBox("Name: " + pr.VollName);

                        //grundlohn
                        grundlohn = Convert.ToDecimal(Zeitkonto.Iststunden(pr, datum1, datum2, false));

                        grundlo.Add(grundlohn);

                        //Anwesenheiten und Spezielleskonstanten werden angezeigt
                        AnwesenheitListe liste = new AnwesenheitListe(pr, datum.Month, datum.Year);

                        // A holiday goes to exactly one of the two holiday totals, and a weekend
                        // day counts only when it is not a holiday.
                        foreach (Anwesenheit anw in liste.AnwListe)
                        {
                            if (anw.Feiertag == true && anw.Datum.Date != new DateTime(anw.Datum.Year, 12, 25) && anw.Datum.Date != new DateTime(anw.Datum.Year, 12, 26) && anw.Datum.Date != new DateTime(anw.Datum.Year, 5, 1))
                            {
                                TimeSpan findezeit = anw.UhrzeitBis - anw.UhrzeitVon;
                                feier += findezeit.TotalMinutes;
                            }

                            if (anw.Feiertag == true && (anw.Datum.Date == new DateTime(anw.Datum.Year, 12, 25) || anw.Datum.Date == new DateTime(anw.Datum.Year, 12, 26)
                                                        || anw.Datum.Date == new DateTime(anw.Datum.Year, 5, 1)))
                            {
                                TimeSpan findezeit = anw.UhrzeitBis - anw.UhrzeitVon;
                                weih += findezeit.TotalMinutes;
                            }
                            if (!anw.Feiertag && anw.Datum.Date.DayOfWeek == DayOfWeek.Saturday)
                            {
                                TimeSpan tS = anw.UhrzeitBis - anw.UhrzeitVon;
                                sambezahlung += tS.TotalMinutes;
                            }

                            if (!anw.Feiertag && anw.Datum.Date.DayOfWeek == DayOfWeek.Sunday)
                            {
                                TimeSpan tS = anw.UhrzeitBis - anw.UhrzeitVon;
                                sonzahlung += tS.TotalMinutes;
                            }


                            //Nachtzuschlag zur Standardzeit und zur Sommerzeit(04-Schicht)
                            DateTime dtVon20 = new DateTime(anw.UhrzeitVon.Year, anw.UhrzeitVon.Month, anw.UhrzeitVon.Day, 20, 0, 0);
                            DateTime dtVon6 = new DateTime(anw.UhrzeitVon.Year, anw.UhrzeitVon.Month, anw.UhrzeitVon.Day, 6, 0, 0);
                            // Same else-if chain as for employees: at most one branch adds night
                            // minutes per entry, relative to 20:00 and 06:00 on the start day.
                            if ((anw.UhrzeitBis >= dtVon20) && (anw.UhrzeitVon <= dtVon20))
                            {
                                TimeSpan pauseVon20 = anw.UhrzeitBis - dtVon20;
                                nachzahlung += pauseVon20.TotalMinutes;
                            }
                            else if ((anw.UhrzeitBis >= dtVon20) && (anw.UhrzeitVon >= dtVon20))
                            {
                                TimeSpan pauseAb20 = anw.UhrzeitBis - anw.UhrzeitVon;
                                nachzahlung += pauseAb20.TotalMinutes;
                            }
                            else if ((anw.UhrzeitBis >= dtVon6) && (anw.UhrzeitVon <= dtVon6))
                            {
                                TimeSpan von6Vor = dtVon6 - anw.UhrzeitVon;
                                nachzahlung += von6Vor.TotalMinutes;
                            }
                            else if (anw.UhrzeitBis <= dtVon6 && anw.UhrzeitVon <= dtVon6)
                            {
                                TimeSpan von6Vor = anw.UhrzeitBis - anw.UhrzeitVon;
                                nachzahlung += von6Vor.TotalMinutes;
                            }

                            //Nachtzuschlag für 4-Schicht
                            DateTime dtVon4 = new DateTime(anw.UhrzeitVon.Year, anw.UhrzeitVon.Month, anw.UhrzeitVon.Day, 4, 0, 0);
                            DateTime dtVon00 = new DateTime(anw.UhrzeitVon.Year, anw.UhrzeitVon.Month, anw.UhrzeitVon.Day, 0, 0, 0);

                            double minb = 0;
                            // Same 04 shift rule: the minutes before 04:00, or the whole entry if
                            // it ends earlier. They are only added when the start is at or before
                            // 04:00.
                            if (anw.UhrzeitBis >= dtVon4)
                            {
                                TimeSpan dt004 = dtVon4 - anw.UhrzeitVon;
                                minb += dt004.TotalMinutes;
                            }
                            else
                            {
                                TimeSpan dt004 = anw.UhrzeitBis - anw.UhrzeitVon;
                                minb += dt004.TotalMinutes;
                            }
                            // The midnight bound always holds, so the start time up to 04:00
                            // decides.
                            if (anw.UhrzeitVon >= dtVon00 && anw.UhrzeitVon <= dtVon4)
                            {
                                nach04zahlung += minb;
                            }

                        }

                        //Feiertag
                        int mini = (int)feier % 60;
                        int stun = Math.Abs((int)feier / 60);

                        decimal feiertagslohn = Convert.ToDecimal(mini) * new decimal(0.01) + (decimal)stun;
                        feiertago.Add(feiertagslohn);

                        //Weihnachten
                        int emini = (int)weih % 60;
                        int estun = Math.Abs((int)weih / 60);

                        decimal weihnachtslohn = Convert.ToDecimal(emini) * new decimal(0.01) + (decimal)estun;
                        weihnachtlo.Add(weihnachtslohn);

                        //Samstag
                        int oomini = (int)sambezahlung % 60;
                        int oostun = Math.Abs((int)sambezahlung / 60);

                        decimal sambezlohn = Convert.ToDecimal(oomini) * new decimal(0.01) + (decimal)oostun;
                        samsto.Add(sambezlohn);

                        //Sonntag
                        int cato = (int)sonzahlung % 60;
                        int kobi = Math.Abs((int)sonzahlung / 60);

                        decimal sonnalganz = Convert.ToDecimal(cato) * new decimal(0.01) + (decimal)kobi;
                        sonnto.Add(sonnalganz);

                        //Nacht neu
                        int minutb = (int)nachzahlung % 60;
                        int stundb = Math.Abs((int)nachzahlung / 60);

                        decimal nacth = Convert.ToDecimal(minutb) * new decimal(0.01) + (decimal)stundb;
                        nachtlo.Add(nacth);

                        //Nacht04 neu
                        int min04 = (int)nach04zahlung % 60;
                        int stun04 = Math.Abs((int)nach04zahlung / 60);

                        decimal nach04 = Convert.ToDecimal(min04) * new decimal(0.01) + (decimal)stun04;
                        nacht04lo.Add(nach04);

                        //Anzeigen
                        statdialog.Schritt(pers.Count);
                    }
                    //Anzeigen
                    statdialog.UpdateTextBox("Daten werden verarbeitet!...");

                    // The ID list is passed under the key LeihArbID instead of PersID; the other
                    // keys match the employee attendance report.
                    ArrayList pf3 = new ArrayList(10);
                    pf3.Add(new FormParam("LeihArbID", pees));
                    pf3.Add(new FormParam("Monat", datum.Month));
                    pf3.Add(new FormParam("Jahr", datum.Year));
                    pf3.Add(new FormParam("Grundlohn", grundlo));
                    pf3.Add(new FormParam("Nachtarbeit", nachtlo));
                    pf3.Add(new FormParam("Nachtarbeit04", nacht04lo));
                    pf3.Add(new FormParam("Samstag", samsto));
                    pf3.Add(new FormParam("Sonntag", sonnto));
                    pf3.Add(new FormParam("Feiertag", feiertago));
                    pf3.Add(new FormParam("Weihnachten", weihnachtlo));

                    // Report number 10, the attendance report for temporary workers.
                    PreviewForm prev3 = new PreviewForm(user, 12, 1, 10, 0, pf3);
                    statdialog.Close();
                    prev3.Caption = "Zeitwirtschaft/Anwesenheiten: Gesamt";
                    MdiHelper.AddChild(prev3, this);
                    return;
                }

                //==============================================================Zeitkonto================================================================//

                if (tcFormular.SelectedTab == tpZeitkonto)
                {
                    // The time account for temporary workers has no absence list, only target and
                    // actual hours.
                    statdialog = new StatusDialog();
                    statdialog.MaximalWert(pers.Count * 10);
                    statdialog.Show();


                    // Two value lists plus the IDs, one entry per worker, in query order.
                    ArrayList pees1 = new ArrayList();
                    ArrayList soll = new ArrayList();
                    ArrayList iststd = new ArrayList();

                    DateTime datum1 = new DateTime(datum.Year, datum.Month, 1);
                    DateTime datum2 = new DateTime(datum.Year, datum.Month, DateTime.DaysInMonth(datum.Year, datum.Month));

                    // Target hours cover the full year of datum, and actual hours cover only the
                    // selected month, called with true.
                    foreach (string persnr in pers)
                    {
                        decimal solljahr = new decimal(0);
                        float istjahr = new float();

                        //leiharbeiter
                        Leiharbeiter pr = new Leiharbeiter(int.Parse(persnr));
                        pees1.Add(pr.LeihArbID);

                        //Anzeigen
                        statdialog.UpdateTextBox("Name: " + pr.VollName);

                        //sollstunden
                        solljahr = Zeitkonto.Sollstunden(pr, new DateTime(datum.Year, 1, 1), new DateTime(datum.Year, 12, 31));
                        soll.Add(solljahr);

                        //iststunden
                        istjahr = Zeitkonto.Iststunden(pr, datum1, datum2, true);
                        // The float actual hours are cast to decimal to match the target-hours
                        // list.
                        iststd.Add((decimal)istjahr);

                        //Anzeigen
                        statdialog.Schritt(pers.Count);
                    }
                    //Anzeigen
                    statdialog.UpdateTextBox("Daten werden verarbeitet!...");

                    // Five parameters, matching the capacity.
                    ArrayList pf3 = new ArrayList(5);
                    pf3.Add(new FormParam("LeihArbID", pees1));
                    pf3.Add(new FormParam("Monat", datum.Month));
                    pf3.Add(new FormParam("Jahr", datum.Year));
                    pf3.Add(new FormParam("solljahr", soll));
                    pf3.Add(new FormParam("istjahr", iststd));

                    // Report number 11; the status dialog is closed after the preview is built.
                    PreviewForm prev3 = new PreviewForm(user, 12, 1, 11, 0, pf3);
                    statdialog.Close();
                    prev3.Caption = "Zeitwirtschaft/Zeitkonto : Gesamt";
                    MdiHelper.AddChild(prev3, this);
                }
            }
        }

        /// <summary>
        /// Builds the accident-insurance list for all active non-applicant employees for one year.
        /// The dialog's month is not used.
        /// </summary>
        private void Berufsgenossenschafft_Click(object sender, EventArgs e)
        {
            // This dialog is created with false rather than true, and only its Jahr is read
            // afterwards.
            DruckDialog bja = new DruckDialog(false, "Klasse");
            if (bja.ShowDialog() == DialogResult.OK)
            {
                // Same employee query as in allepers_Click; an empty result ends the method before
                // the status dialog opens.
                IList pers = dbConn.getSingleColumn("select PersID from Personal where PersID>1 and bmitarbeiternochaktiv=1 and bBewerber = 0 ");

                if (pers.Count == 0) return;
                statdialog = new StatusDialog();
                statdialog.MaximalWert(pers.Count * 10);
                statdialog.Show();

                ArrayList pees = new ArrayList();
                // Each record is loaded only to take its ID and show its name in the status
                // dialog; no figures are computed.
                foreach (string persnr in pers)
                {
                    Personal pr = new Personal(int.Parse(persnr));
                    pees.Add(pr.PersID);

                    //Anzeigen
                    statdialog.UpdateTextBox("Name: " + pr.VollName);
                    statdialog.Schritt(pers.Count);
                }
                //Anzeigen
                statdialog.UpdateTextBox("Daten werden verarbeitet!...");
                ArrayList pf3 = new ArrayList(3);
                pf3.Add(new FormParam("PersID", pees));
                // The month is always passed as 0 and the year comes from the dialog.
                pf3.Add(new FormParam("Monat", 0));
                pf3.Add(new FormParam("Jahr", bja.Jahr));
                // Report number 12; its only input lists are the IDs, month 0 and year.
                PreviewForm prev3 = new PreviewForm(user, 12, 1, 12, 0, pf3);
                statdialog.Close();
                prev3.Caption = "Zeitwirtschaft/Berufsgenossenschaftsliste";
                MdiHelper.AddChild(prev3, this);
            }

        }
        
        #endregion Methoden

        #region Properties

        /// <summary>
        /// Returns the record currently loaded in the form. If both records are set, the employee
        /// takes precedence over the temporary worker. If neither is set, the result is null.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get
            {
                if (personal != null)
                    return personal;
                else if (leiharbeiter != null)
                    return leiharbeiter;
                else
                    return null;
            }
        }

        #endregion Properties
    }
}
