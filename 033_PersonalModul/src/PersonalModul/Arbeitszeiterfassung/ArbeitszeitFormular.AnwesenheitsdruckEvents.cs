/*
 * Event handlers for the working-time form cover the batch reports over all staff, focus and
 * selection changes, and the reload triggers of the check boxes and combo boxes. The batch
 * handlers query the IDs of active staff who are not applicants and build a Personal for each ID.
 * For each one they call BuchungsmonatAusgeben and only then read dtBuchungsmonat and nurJahr, so
 * these two fields set every per-employee date range. Per-employee values are collected in
 * parallel ArrayLists or a DataTable, wrapped in FormParam objects and passed to a PreviewForm,
 * which opens as an MDI child of this form. The focus handlers switch the Activated flags of the
 * group boxes and then refresh the buttons through UpdateButtons.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Betriebskalender.Kalender;
using Betriebskalender.Betriebskalendar;
using DatabaseLibrary;
using FormularModul;
using PersonalModul.Leiharbeiter;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;

namespace PersonalModul.Arbeitszeiterfassung
{
    public partial class ArbeitszeitFormular : ZephirBaseForm2
    {
        /// <summary>
        /// Builds one summary report for all staff, and the selected tab decides its content. The
        /// vacation tab gives vacation figures, the attendance tab gives surcharge hours, and the
        /// time-account tab gives a monthly or yearly account report. With any other tab selected
        /// only the query runs and nothing opens.
        /// </summary>
        private void allepersAnwesenheit_Click(object Sender, EventArgs e)
        {
            // The query excludes PersID 1 and below, inactive staff and applicants. Each loop
            // below casts every element to String and parses it with Int32.Parse, so the column
            // values must come back as numeric strings.
            IList arrzeilen = dbConn.getSingleColumn("select PersID from Personal where PersID>1 and bmitarbeiternochaktiv=1 and bBewerber = 0 ");

            // With no matching staff the handler returns before any status dialog or report window
            // is created.
            if (arrzeilen.Count == 0)
            {
                return;
            }
            else if (tcFormular.SelectedTab == tpUrlaub)
            {
                // These lists run in parallel to arrPersID: entry i of each list belongs to the
                // i-th employee. The previous-month and current-month lists are the exceptions
                // noted below.
                ArrayList arrPersID = new ArrayList();
                ArrayList Vormonatsurlaub = new ArrayList();
                ArrayList Aktmonatsurlaub = new ArrayList();
                ArrayList Resttage = new ArrayList();
                ArrayList Gesamturlaub = new ArrayList();
                ArrayList SummeGesamt = new ArrayList();


                foreach (String zeile in arrzeilen)
                {
                    Personal zeilenpersonal = new Personal(Int32.Parse(zeile));
                    arrPersID.Add(zeilenpersonal.PersID);
                    Gesamturlaub.Add(zeilenpersonal.AnzUtage);
                    // Called for each employee before dtBuchungsmonat and nurJahr are read, so the
                    // month and year used below are the ones present after this call.
                    BuchungsmonatAusgeben(zeilenpersonal, null);
                    // Month 0 is passed when nurJahr is set, the same value the Monat report
                    // parameter gets in that case. Otherwise the list is built for the booking
                    // month.
                    Urlaubsliste zlUrlaubsliste = new Urlaubsliste(zeilenpersonal, nurJahr ? 0 : dtBuchungsmonat.Month, dtBuchungsmonat.Year, cbGebucht.Checked);

                    // A separate list with month 0 is only built in month mode, because in year
                    // mode zlUrlaubsliste already uses month 0.
                    Urlaubsliste zlJahresUrlaubsliste = null;
                    if (!nurJahr)
                    {
                        zlJahresUrlaubsliste = new Urlaubsliste(zeilenpersonal, 0, dtBuchungsmonat.Year, cbGebucht.Checked);
                    }

                    // Either way Resttage comes from a list built with month 0, so remaining days
                    // are a year figure. SummeGesamt follows the month or year selection.
                    Resttage.Add(nurJahr ? zlUrlaubsliste.Resttage : zlJahresUrlaubsliste.Resttage);
                    SummeGesamt.Add(zlUrlaubsliste.Gesamt);

                    // The earlier months run from 1 January to the last day of the month before
                    // the booking month. For March 2024 that is 1 January to 29 February, and
                    // DaysInMonth supplies the leap day. In January this block is skipped, so this
                    // employee gets no entry.
                    if (dtBuchungsmonat.Month > 1)
                    {
                        DateTime dthvonDatum = new DateTime(dtBuchungsmonat.Year, 1, 1);
                        DateTime dthbisDatum = new DateTime(dtBuchungsmonat.Year, dtBuchungsmonat.Month - 1, DateTime.DaysInMonth(dtBuchungsmonat.Year, dtBuchungsmonat.Month - 1));

                        Urlaubsliste zlsvormonatsurlaubsliste = new Urlaubsliste(zeilenpersonal, dthvonDatum, dthbisDatum);

                        // Sums Urlaubslänge over every vacation entry that the date-range list
                        // returns.
                        decimal zldec_vormonatsurlaub = 0;
                        foreach (Urlaub uarran in zlsvormonatsurlaubsliste.UListe)
                        {
                            zldec_vormonatsurlaub += uarran.Urlaubslänge;
                        }
                        Vormonatsurlaub.Add(zldec_vormonatsurlaub);
                    }

                    // Only in month mode. Inside this block nurJahr is false, so the conditional
                    // month argument always gives the booking month.
                    if (!nurJahr)
                    {
                        Urlaubsliste zlaktmonatsurlaubsliste = new Urlaubsliste(zeilenpersonal, nurJahr ? 0 : dtBuchungsmonat.Month, dtBuchungsmonat.Year, cbGebucht.Checked);

                        decimal zldec_aktmonatsurlaub = 0;
                        foreach (Urlaub uarran in zlaktmonatsurlaubsliste.UListe)
                        {
                            zldec_aktmonatsurlaub += uarran.Urlaubslänge;
                        }
                        Aktmonatsurlaub.Add(zldec_aktmonatsurlaub);
                    }
                }

                // If no employee got an entry, the list gets a single 0 so the parameter never
                // carries an empty list. Otherwise it holds one value per employee that got an
                // entry.
                if (Vormonatsurlaub.Count == 0)
                {
                    Vormonatsurlaub.Add(0);
                }
                if (Aktmonatsurlaub.Count == 0)
                {
                    Aktmonatsurlaub.Add(0);
                }

                // Eight parameters are added. The list-valued ones carry their elements in the
                // order of arrPersID, and Monat is 0 in year mode.
                ArrayList lzlparams = new ArrayList(8);
                lzlparams.Add(new FormParam("PersID", arrPersID));
                lzlparams.Add(new FormParam("Monat", nurJahr ? 0 : dtBuchungsmonat.Month));
                lzlparams.Add(new FormParam("Jahr", dtBuchungsmonat.Year));
                lzlparams.Add(new FormParam("UVormonate", Vormonatsurlaub));    // Arraylist von dec
                lzlparams.Add(new FormParam("UaktMonat", Aktmonatsurlaub));     // Arraylist von dec
                lzlparams.Add(new FormParam("URestanspruch", Resttage));        // Arraylist von dec
                lzlparams.Add(new FormParam("Gesamturlaub", Gesamturlaub));     // Arraylist von int
                lzlparams.Add(new FormParam("SummeGesamt", SummeGesamt));       // Arraylist von dec
                
                // The report is chosen by the GesamtArbeitszeiterfassungUrlaub sub-mask and
                // receives the parameter list as its last argument.
                PreviewForm urlaubvorschau = new PreviewForm(user, ModulNummer.PersonalModul, Formular.Maske.Mitarbeiter, Formular.SubMaske.GesamtArbeitszeiterfassungUrlaub, 0, null, -1, lzlparams);
                urlaubvorschau.Caption = Sprachtools.Translate("Zeitwirtschaft/Urlaub : Gesamt");
                // The preview is registered as an MDI child of this form rather than shown
                // modally.
                MdiHelper.AddChild(urlaubvorschau, this);
            }
            else if (tcFormular.SelectedTab == tpAnwesenheiten)
            {
                // The status dialog's maximum is ten units per employee. Each pass of the loop
                // calls Schritt with the employee count.
                statdialog = new StatusDialog();
                statdialog.MaximalWert(arrzeilen.Count * 10);
                statdialog.Show();

                ArrayList arrPersID = new ArrayList();
                ArrayList Grundlohn = new ArrayList();
                ArrayList Samstag = new ArrayList();
                ArrayList Sonntag = new ArrayList();
                ArrayList Nachtarbeit = new ArrayList();
                ArrayList Nachtarbeit04 = new ArrayList();
                ArrayList Feiertag = new ArrayList();
                ArrayList Weihnachtsferien = new ArrayList();

                foreach (String zeile in arrzeilen)
                {
                    // Minute totals are summed as double per employee and converted to
                    // hours-and-minutes decimals after the loop over that employee's attendances.
                    decimal zldec_Arbeitszeitlohn = 0;
                    double zldbl_Nachtzulage = 0;
                    decimal zldec_Nachtzulage = 0;
                    double zldbl_Nachtzulage04 = 0;
                    decimal zldec_Nachtzulage04 = 0;
                    decimal zldec_Ueberstdoepp = 0;
                    double zldbl_Ueberstdoepp = 0;
                    decimal zldec_Ueberstdopll = 0;
                    double zldbl_Ueberstdopll = 0;
                    decimal zldec_SamstagDoppel = 0;
                    double zldbl_SamstagDoppel = 0;
                    decimal zldec_Weihnachtsferien = 0;
                    double zldbl_Weihnachtsferien = 0;

                    Personal zeilenpersonal = new Personal(Int32.Parse(zeile));
                    arrPersID.Add(zeilenpersonal.PersID);
                    BuchungsmonatAusgeben(zeilenpersonal, null);

                    // The range always begins on the first of the booking month, also in year
                    // mode, where it then runs to 31 December. In month mode it ends on the last
                    // day of that month.
                    DateTime dtvonDatum = new DateTime(dtBuchungsmonat.Year, dtBuchungsmonat.Month, 1);
                    DateTime dtbisDatum = nurJahr ? new DateTime(dtBuchungsmonat.Year, 12, 31) : new DateTime(dtBuchungsmonat.Year, dtBuchungsmonat.Month, DateTime.DaysInMonth(dtBuchungsmonat.Year, dtBuchungsmonat.Month));

                    statdialog.UpdateTextBox(Sprachtools.Translate("Name: ") + zeilenpersonal.VollName);

                    // Grundlohn gets the actual hours of this range as Iststunden returns them,
                    // converted to decimal without the hours-and-minutes reformatting the
                    // surcharge totals receive.
                    zldec_Arbeitszeitlohn = Convert.ToDecimal(Zeitkonto.Iststunden(zeilenpersonal, dtvonDatum, dtbisDatum, false));
                    
                    // Feiertage & Weihnachtsferien 
                    AnwesenheitListe zlAnwesenheitsliste = new AnwesenheitListe(zeilenpersonal, nurJahr ? 0 : dtBuchungsmonat.Month, dtBuchungsmonat.Year);
                    // Each attendance is checked separately against the holiday, Saturday, Sunday
                    // and two night rules, so one attendance can add to several totals.
                    foreach (Anwesenheit zlAnwesenheit in zlAnwesenheitsliste.AnwListe)
                    {
                        // Holiday attendances other than 25 and 26 December and 1 May go into
                        // zldbl_Ueberstdoepp, which feeds the Feiertag list.
                        if (zlAnwesenheit.Feiertag)
                        {
                            if (!(zlAnwesenheit.Datum.Date.Day == 25 && zlAnwesenheit.Datum.Date.Month == 12 || zlAnwesenheit.Datum.Date.Day == 26 && zlAnwesenheit.Datum.Date.Month == 12 || zlAnwesenheit.Datum.Date.Day == 01 && zlAnwesenheit.Datum.Date.Month == 05))
                            {
                                zldbl_Ueberstdoepp = zldbl_Ueberstdoepp + (zlAnwesenheit.UhrzeitBis - zlAnwesenheit.UhrzeitVon).TotalMinutes;
                            }
                        }
                        // Holiday attendances on 25 or 26 December or on 1 May go into
                        // zldbl_Weihnachtsferien instead. Each holiday attendance therefore lands
                        // in exactly one of these two totals.
                        if (zlAnwesenheit.Feiertag)
                        {
                            if (zlAnwesenheit.Datum.Date.Day == 25 && zlAnwesenheit.Datum.Date.Month == 12 || zlAnwesenheit.Datum.Date.Day == 26 && zlAnwesenheit.Datum.Date.Month == 12 || zlAnwesenheit.Datum.Date.Day == 01 && zlAnwesenheit.Datum.Date.Month == 05)
                            {
                                zldbl_Weihnachtsferien = zldbl_Weihnachtsferien + (zlAnwesenheit.UhrzeitBis - zlAnwesenheit.UhrzeitVon).TotalMinutes;
                            }
                        }
                        // Saturdays that are not holidays add to zldbl_Ueberstdopll, which feeds
                        // the Samstag list.
                        if (!zlAnwesenheit.Feiertag && zlAnwesenheit.Datum.Date.DayOfWeek == DayOfWeek.Saturday)
                        {
                            zldbl_Ueberstdopll = zldbl_Ueberstdopll + (zlAnwesenheit.UhrzeitBis - zlAnwesenheit.UhrzeitVon).TotalMinutes; // Samstag
                        }
                        // Sundays that are not holidays add to zldbl_SamstagDoppel, which feeds
                        // the Sonntag list despite its name.
                        if (!zlAnwesenheit.Feiertag && zlAnwesenheit.Datum.Date.DayOfWeek == DayOfWeek.Sunday)
                        {
                            zldbl_SamstagDoppel = zldbl_SamstagDoppel + (zlAnwesenheit.UhrzeitBis - zlAnwesenheit.UhrzeitVon).TotalMinutes; // Sonntag
                        }

                        // Nachtschichten
                        DateTime dXtvonDatum = new DateTime(zlAnwesenheit.UhrzeitVon.Year, zlAnwesenheit.UhrzeitVon.Month, zlAnwesenheit.UhrzeitVon.Day, 20, 0, 0);
                        // Both bounds are built on the start day of the attendance: 20:00 opens
                        // the evening window and 06:00 closes the morning window. The branches
                        // below are tested in order and only the first match adds minutes.
                        DateTime dXtbisDatum = new DateTime(zlAnwesenheit.UhrzeitVon.Year, zlAnwesenheit.UhrzeitVon.Month, zlAnwesenheit.UhrzeitVon.Day, 6, 0, 0);
                        // The attendance starts at or before 20:00 and ends at or after it, so
                        // only the part after 20:00 counts. 14:00 to 22:30 gives 150 minutes, and
                        // a shift ending at 02:00 the next day gives 360.
                        if (zlAnwesenheit.UhrzeitBis >= dXtvonDatum && zlAnwesenheit.UhrzeitVon <= dXtvonDatum)
                        {
                            
                            zldbl_Nachtzulage = zldbl_Nachtzulage + (zlAnwesenheit.UhrzeitBis - dXtvonDatum).TotalMinutes; // 20-24
                        }
                        else if (zlAnwesenheit.UhrzeitBis >= dXtvonDatum && zlAnwesenheit.UhrzeitVon >= dXtvonDatum)
                        {
                            // The attendance starts at or after 20:00, so all of it counts. For
                            // example, 21:00 to 23:00 gives 120 minutes.
                            zldbl_Nachtzulage = zldbl_Nachtzulage + (zlAnwesenheit.UhrzeitBis - zlAnwesenheit.UhrzeitVon).TotalMinutes; // 20-24
                        }
                        else if (zlAnwesenheit.UhrzeitBis >= dXtbisDatum && zlAnwesenheit.UhrzeitVon <= dXtbisDatum)
                        {
                            // The attendance starts at or before 06:00 and ends at or after it, so
                            // only the part before 06:00 counts. For example, 04:00 to 12:00 gives
                            // 120 minutes.
                            zldbl_Nachtzulage = zldbl_Nachtzulage + (dXtbisDatum - zlAnwesenheit.UhrzeitVon).TotalMinutes;  // 00-06
                        }
                        else if (zlAnwesenheit.UhrzeitBis <= dXtbisDatum && zlAnwesenheit.UhrzeitVon <= dXtbisDatum)
                        {
                            // The attendance lies entirely before 06:00, so all of it counts. A
                            // day attendance such as 08:00 to 16:00 matches no branch and adds
                            // nothing.
                            zldbl_Nachtzulage = zldbl_Nachtzulage + (zlAnwesenheit.UhrzeitBis - zlAnwesenheit.UhrzeitVon).TotalMinutes; // 00-06
                        }

                        DateTime dXvonDatum = new DateTime(zlAnwesenheit.UhrzeitVon.Year, zlAnwesenheit.UhrzeitVon.Month, zlAnwesenheit.UhrzeitVon.Day, 4, 0, 0);
                        // The second window runs from 00:00 to 04:00 of the start day.
                        DateTime dXbisDatum = new DateTime(zlAnwesenheit.UhrzeitVon.Year, zlAnwesenheit.UhrzeitVon.Month, zlAnwesenheit.UhrzeitVon.Day, 0, 0, 0);

                        Double zldbl_Nachtzulage04minuten = 0;
                        // When the attendance runs past 04:00, the minutes are counted up to
                        // 04:00, otherwise up to its end. 02:00 to 10:00 gives 120 minutes, and
                        // 01:00 to 03:30 gives 150.
                        if (zlAnwesenheit.UhrzeitBis >= dXvonDatum)
                        {
                            zldbl_Nachtzulage04minuten = zldbl_Nachtzulage04minuten + (dXvonDatum - zlAnwesenheit.UhrzeitVon).TotalMinutes; // 00-04
                        }
                        else
                        {
                            zldbl_Nachtzulage04minuten = zldbl_Nachtzulage04minuten + (zlAnwesenheit.UhrzeitBis - zlAnwesenheit.UhrzeitVon).TotalMinutes; // 00-04
                        }
                        // The computed minutes are kept only when the attendance starts between
                        // 00:00 and 04:00 inclusive. For any other start the difference is
                        // discarded.
                        if (zlAnwesenheit.UhrzeitVon >= dXbisDatum && zlAnwesenheit.UhrzeitVon <= dXvonDatum)
                        {
                            zldbl_Nachtzulage04 = zldbl_Nachtzulage04 + zldbl_Nachtzulage04minuten; // 00-04
                        }
                    }

                    // Samstag
                    int segmentMinuten = (int)zldbl_Ueberstdopll % 60;
                    // Each total becomes whole hours plus the remaining minutes divided by 100,
                    // not decimal hours. For example, 150 minutes gives 2 hours and 30 minutes,
                    // stored as 2.30. The cast to int drops fractional minutes before the
                    // remainder is taken.
                    int segmentStunden = Math.Abs((int)zldbl_Ueberstdopll / 60);
                    zldec_Ueberstdopll = Convert.ToDecimal(segmentMinuten * 0.01) + segmentStunden;
                    Samstag.Add(zldec_Ueberstdopll);

                    // Sonntag
                    segmentMinuten = (int)zldbl_SamstagDoppel % 60;
                    segmentStunden = Math.Abs((int)zldbl_SamstagDoppel / 60);
                    zldec_SamstagDoppel = Convert.ToDecimal(segmentMinuten * 0.01) + segmentStunden;
                    Sonntag.Add(zldec_SamstagDoppel);

                    // Feiertag
                    segmentMinuten = (int)zldbl_Ueberstdoepp % 60;
                    segmentStunden = Math.Abs((int)zldbl_Ueberstdoepp / 60);
                    zldec_Ueberstdoepp = Convert.ToDecimal(segmentMinuten * 0.01) + segmentStunden;
                    Feiertag.Add(zldec_Ueberstdoepp);

                    // Weihnachtsferien
                    segmentMinuten = (int)zldbl_Weihnachtsferien % 60;
                    segmentStunden = Math.Abs((int)zldbl_Weihnachtsferien / 60);
                    zldec_Weihnachtsferien = Convert.ToDecimal(segmentMinuten * 0.01) + segmentStunden;
                    Weihnachtsferien.Add(zldec_Weihnachtsferien);

                    // Nachtzulage
                    segmentMinuten = (int)zldbl_Nachtzulage % 60;
                    // The two night totals use the same hours.minutes conversion as the weekday
                    // and holiday totals above.
                    segmentStunden = Math.Abs((int)zldbl_Nachtzulage / 60);
                    zldec_Nachtzulage = Convert.ToDecimal(segmentMinuten * 0.01) + segmentStunden;
                    Nachtarbeit.Add(zldec_Nachtzulage);

                    // Nachtzulage 00-04 Uhr
                    segmentMinuten = (int)zldbl_Nachtzulage04 % 60;
                    segmentStunden = Math.Abs((int)zldbl_Nachtzulage04 / 60);
                    zldec_Nachtzulage04 = Convert.ToDecimal(segmentMinuten * 0.01) + segmentStunden;
                    Nachtarbeit04.Add(zldec_Nachtzulage04);

                    // Grundlohn is added last, but for each employee it still gets the same index
                    // as the other six lists.
                    Grundlohn.Add(zldec_Arbeitszeitlohn);
                    statdialog.Schritt(arrzeilen.Count);
                }
                statdialog.UpdateTextBox(Sprachtools.Translate("Daten werden verarbeitet!..."));

                // Ten parameters are added. Each list holds one value per employee in the order of
                // arrPersID.
                ArrayList lzlparams = new ArrayList(10);
                lzlparams.Add(new FormParam("PersID", arrPersID));
                lzlparams.Add(new FormParam("Monat", nurJahr ? 0 : dtBuchungsmonat.Month));
                lzlparams.Add(new FormParam("Jahr", dtBuchungsmonat.Year));
                lzlparams.Add(new FormParam("Grundlohn", Grundlohn));
                lzlparams.Add(new FormParam("Nachtarbeit", Nachtarbeit));
                lzlparams.Add(new FormParam("Nachtarbeit04", Nachtarbeit04));
                lzlparams.Add(new FormParam("Samstag", Samstag));
                lzlparams.Add(new FormParam("Sonntag", Sonntag));
                lzlparams.Add(new FormParam("Feiertag", Feiertag));
                lzlparams.Add(new FormParam("Weihnachten", Weihnachtsferien));

                PreviewForm vorschau = new PreviewForm(user, ModulNummer.PersonalModul, Formular.Maske.Mitarbeiter, Formular.SubMaske.GesamtArbeitszeiterfassungAnwesenheit, 0, null, -1, lzlparams);
                // The status dialog is closed only after the PreviewForm has been constructed, so
                // it stays visible while the report is prepared.
                statdialog.Close();
                vorschau.Caption = Sprachtools.Translate("Zeitwirtschaft/Anwesenheiten : Gesamt");
                MdiHelper.AddChild(vorschau, this);
            }
            else if (tcFormular.SelectedTab == tpZeitkonto)
            {
                /*
                 * Exportiert für alle Mitarbeiter die im ausgewählten
                 * Monat geleistete ist-Stundenzahl und die im ausgewählten
                 * Monat angefallene Fehlzeit
                 */

                statdialog = new StatusDialog();
                // The progress maximum is again ten units per employee.
                statdialog.MaximalWert(arrzeilen.Count * 10);
                statdialog.Show();

                ArrayList arrPersID = new ArrayList();
                ArrayList solljahr = new ArrayList();
                ArrayList istjahr = new ArrayList();
                ArrayList fehljahr = new ArrayList();

                // The DataTable collects one row per employee for the monthly account report. Its
                // PersID column is typed float, and PersNr is typed int.
                System.Data.DataTable buchungsmonatdt = new System.Data.DataTable("Buchungsmonat");
                System.Data.DataColumn PersNr = buchungsmonatdt.Columns.Add("PersNr", typeof(int));
                System.Data.DataColumn Name = buchungsmonatdt.Columns.Add("Name", typeof(String));
                System.Data.DataColumn VName = buchungsmonatdt.Columns.Add("VName", typeof(String));
                System.Data.DataColumn sollMonat = buchungsmonatdt.Columns.Add("SollMonat", typeof(float));
                System.Data.DataColumn sollJahr = buchungsmonatdt.Columns.Add("SollJahr", typeof(float));
                System.Data.DataColumn istJahr = buchungsmonatdt.Columns.Add("IstJahr", typeof(float));
                System.Data.DataColumn fehlJahr = buchungsmonatdt.Columns.Add("FehlJahr", typeof(float));
                System.Data.DataColumn istMonat = buchungsmonatdt.Columns.Add("IstMonat", typeof(float));
                System.Data.DataColumn fehlMonat = buchungsmonatdt.Columns.Add("FehlMonat", typeof(float));
                System.Data.DataColumn PersID = buchungsmonatdt.Columns.Add("PersID", typeof(float));

                foreach (String zeile in arrzeilen)
                {
                    Personal zeilenpersonal = new Personal(Int32.Parse(zeile));

                    BuchungsmonatAusgeben(zeilenpersonal, null);

                    // aktuell gewählter Buchungsmonat bei jedem Personal...
                    DateTime dtvonDatum = new DateTime(dtBuchungsmonat.Year, dtBuchungsmonat.Month, 1);
                    DateTime dtbisDatum = nurJahr ? new DateTime(dtBuchungsmonat.Year, 12, 31) : new DateTime(dtBuchungsmonat.Year, dtBuchungsmonat.Month, DateTime.DaysInMonth(dtBuchungsmonat.Year, dtBuchungsmonat.Month));

                    // The monthly loop stops at the first employee if year mode is set, or if
                    // vonAktuelleMonat returns false. Either check runs after
                    // BuchungsmonatAusgeben for that employee, and rows already added stay in the
                    // table.
                    if (nurJahr)
                    {
                        break;
                    }

                    if (!vonAktuelleMonat(dtBuchungsmonat.Month, dtBuchungsmonat.Year))
                    {
                        break;
                    }

                    DataRow buchungsmonatrow = buchungsmonatdt.NewRow();
                    decimal zldec_sollMonat = 0;
                    float zldec_istMonat = 0;
                    float zldbl_fehlMonat = 0;
                    decimal zldec_sollJahr = 0;
                    float zldbl_fehlJahr = 0;

                    // Month targets run from the first to the last day of the booking month
                    // through AddMonths(1).AddDays(-1); for February 2024 that is 1 to 29
                    // February. The year-to-date targets and absences run from 1 January to the
                    // same end day.
                    zldec_sollMonat = Zeitkonto.Sollstunden(zeilenpersonal, new DateTime(dtBuchungsmonat.Year, dtBuchungsmonat.Month, 1), new DateTime(dtBuchungsmonat.Year, dtBuchungsmonat.Month, 1).AddMonths(1).AddDays(-1));
                    zldec_sollJahr = Zeitkonto.Sollstunden(zeilenpersonal, new DateTime(dtBuchungsmonat.Year, 1, 1), new DateTime(dtBuchungsmonat.Year, dtBuchungsmonat.Month, 1).AddMonths(1).AddDays(-1));
                    // The monthly actual hours pass true as the last argument, while the
                    // year-to-date actual hours below pass false.
                    zldec_istMonat = Zeitkonto.Iststunden(zeilenpersonal, dtvonDatum, dtbisDatum, true);
                    zldbl_fehlMonat = Zeitkonto.Fehlzeiten(zeilenpersonal, new DateTime(dtBuchungsmonat.Year, dtBuchungsmonat.Month, 1), new DateTime(dtBuchungsmonat.Year, dtBuchungsmonat.Month, 1).AddMonths(1).AddDays(-1), false);
                    zldbl_fehlJahr = Zeitkonto.Fehlzeiten(zeilenpersonal, new DateTime(dtBuchungsmonat.Year, 1, 1), new DateTime(dtBuchungsmonat.Year, dtBuchungsmonat.Month, 1).AddMonths(1).AddDays(-1), false);

                    statdialog.UpdateTextBox(Sprachtools.Translate("Name: ") + zeilenpersonal.VollName);

                    buchungsmonatrow[PersNr] = zeilenpersonal.Nummer;
                    buchungsmonatrow[Name] = zeilenpersonal.Name;
                    buchungsmonatrow[VName] = zeilenpersonal.Vorname;
                    buchungsmonatrow[sollMonat] = zldec_sollMonat;
                    buchungsmonatrow[sollJahr] = zldec_sollJahr;
                    buchungsmonatrow[istMonat] = zldec_istMonat;
                    buchungsmonatrow[fehlMonat] = zldbl_fehlMonat;
                    // The year-to-date actual hours run from 1 January to dtbisDatum, which in
                    // this path is the last day of the booking month.
                    buchungsmonatrow[istJahr] = Zeitkonto.Iststunden(zeilenpersonal, new DateTime(dtBuchungsmonat.Year, 1, 1), dtbisDatum, false);
                    buchungsmonatrow[fehlJahr] = zldbl_fehlJahr;
                    buchungsmonatrow[PersID] = zeilenpersonal.PersID;

                    buchungsmonatdt.Rows.Add(buchungsmonatrow);

                    statdialog.Schritt(arrzeilen.Count);
                }

                // The condition is checked again with the values left by the last
                // BuchungsmonatAusgeben call, and it decides between the monthly and the yearly
                // report.
                if (!nurJahr && vonAktuelleMonat(dtBuchungsmonat.Month, dtBuchungsmonat.Year))
                {
                    DataSet buchungsmonatendret = new DataSet("Buchungsmonat");
                    ArrayList lzlparams = new ArrayList(7);
                    // These parameters carry the DataColumn objects themselves. The row values
                    // reach the report through the DataSet, which is passed both as data source
                    // and as the subreport source named "Buchungsmonat".
                    lzlparams.Add(new FormParam("PersNr", PersNr));
                    lzlparams.Add(new FormParam("PersID", PersID));
                    lzlparams.Add(new FormParam("Monat", dtBuchungsmonat.Month));
                    lzlparams.Add(new FormParam("Jahr", dtBuchungsmonat.Year));

                    lzlparams.Add(new FormParam("sollMonat", sollMonat));
                    lzlparams.Add(new FormParam("sollJahr", sollJahr));
                    lzlparams.Add(new FormParam("istMonat", istMonat));
                    lzlparams.Add(new FormParam("fehlMonat", fehlMonat));
                    lzlparams.Add(new FormParam("istJahr", istJahr));
                    lzlparams.Add(new FormParam("fehlJahr", fehlJahr));

                    // The table joins the DataSet only here, after all rows have been added.
                    buchungsmonatendret.Tables.Add(buchungsmonatdt);
                    PreviewForm vorschau = new PreviewForm(User.Current, ModulNummer.PersonalModul, Formular.Maske.Mitarbeiter, Formular.SubMaske.GesamtZeitKontoMonat, 0, lzlparams, buchungsmonatendret, null, null, null, -1, new SubreportDataSource("Buchungsmonat", buchungsmonatendret));
                    statdialog.Close();
                    vorschau.Caption = Sprachtools.Translate("Zeitwirtschaft/Zeitkonto : Gesamt");
                    MdiHelper.AddChild(vorschau, this);
                }
                else {
                    // The yearly path starts with new lists and walks all staff again, calling
                    // BuchungsmonatAusgeben once more for each employee.
                    arrPersID = new ArrayList();
                    solljahr = new ArrayList();
                    istjahr = new ArrayList();
                    fehljahr = new ArrayList();

                    foreach (String zeile in arrzeilen)
                    {
                        decimal zldec_sollJahr = 0;
                        float zldec_istJahr = 0;
                        float zldbl_fehlJahr = 0;

                        Personal zeilenpersonal = new Personal(Int32.Parse(zeile));

                        arrPersID.Add(zeilenpersonal.PersID);
                        BuchungsmonatAusgeben(zeilenpersonal, null);

                        // aktuell gewählter Buchungsmonat bei jedem Personal...
                        DateTime dtvonDatum = new DateTime(dtBuchungsmonat.Year, dtBuchungsmonat.Month, 1);
                        DateTime dtbisDatum = nurJahr ? new DateTime(dtBuchungsmonat.Year, 12, 31) : new DateTime(dtBuchungsmonat.Year, dtBuchungsmonat.Month, DateTime.DaysInMonth(dtBuchungsmonat.Year, dtBuchungsmonat.Month));

                        // Stops at the first employee for whom month mode is active and
                        // vonAktuelleMonat returns true.
                        if (!nurJahr && vonAktuelleMonat(dtBuchungsmonat.Month, dtBuchungsmonat.Year))
                        {
                            break;
                        }

                        statdialog.UpdateTextBox(Sprachtools.Translate("Name: ") + zeilenpersonal.VollName);

                        // Target hours and absences cover the full year, 1 January to 31 December.
                        // Actual hours use dtvonDatum to dtbisDatum, which in year mode starts on
                        // the first of the booking month.
                        zldec_sollJahr = Zeitkonto.Sollstunden(zeilenpersonal, new DateTime(dtBuchungsmonat.Year, 1, 1), new DateTime(dtBuchungsmonat.Year, 12, 31));
                        solljahr.Add(zldec_sollJahr);
                        zldec_istJahr = Zeitkonto.Iststunden(zeilenpersonal, dtvonDatum, dtbisDatum, true);
                        // Both float results are converted to decimal before being stored, so all
                        // three value lists hold decimals.
                        istjahr.Add(Convert.ToDecimal(zldec_istJahr));
                        zldbl_fehlJahr = Zeitkonto.Fehlzeiten(zeilenpersonal, new DateTime(dtBuchungsmonat.Year, 1, 1), new DateTime(dtBuchungsmonat.Year, 12, 31), false);
                        fehljahr.Add(Convert.ToDecimal(zldbl_fehlJahr));
                        statdialog.Schritt(arrzeilen.Count);
                    }
                    statdialog.UpdateTextBox(Sprachtools.Translate("Daten werden verarbeitet!..."));

                    // Six parameters are passed. Monat is 0 in year mode, and the list-valued ones
                    // follow the order in which employees were processed.
                    ArrayList lzlparams = new ArrayList(6);
                    lzlparams.Add(new FormParam("PersID", arrPersID));
                    lzlparams.Add(new FormParam("Monat", nurJahr ? 0 : dtBuchungsmonat.Month));
                    lzlparams.Add(new FormParam("Jahr", dtBuchungsmonat.Year));
                    lzlparams.Add(new FormParam("solljahr", solljahr));
                    lzlparams.Add(new FormParam("istjahr", istjahr));
                    lzlparams.Add(new FormParam("fehljahr", fehljahr));

                    PreviewForm vorschau = new PreviewForm(user, ModulNummer.PersonalModul, Formular.Maske.Mitarbeiter, Formular.SubMaske.GesamtZeitKontoJahr, 0, null, -1, lzlparams);
                    statdialog.Close();
                    vorschau.Caption = Sprachtools.Translate("Zeitwirtschaft/Zeitkonto : Gesamt");
                    MdiHelper.AddChild(vorschau, this);
                }
            }
        }

        /// <summary>
        /// Activates only the attendance group box and deactivates the search panel's personal box
        /// and the vacation, sick-note and Fehlzeiten boxes. It does nothing when both personal and
        /// leiharbeiter are null.
        /// </summary>
        private void AnwesenheitenGroupBox_GotFocus(object Sender, EventArgs e)
        {
            if (personal == null && leiharbeiter == null)
            {
                return;
            }
            ucSuchPanel.PersonalGroupBox.Activated = false;
            UrlaubGroupBox.Activated = false;
            KrankmeldGroupBox.Activated = false;
            FehlzeitenGroupBox.Activated = false;
            AnwesenheitenGroupBox.Activated = true;

            UpdateButtons();
        }

        /// <summary>
        /// Hands activation back to the search panel's personal group box and deactivates every
        /// other listed box.
        /// </summary>
        private void AnwesenheitenGroupBox_LostFocus(object Sender, EventArgs e)
        {
            if (personal == null && leiharbeiter == null)
            {
                return;
            }
            ucSuchPanel.PersonalGroupBox.Activated = true;
            UrlaubGroupBox.Activated = false;
            KrankmeldGroupBox.Activated = false;
            FehlzeitenGroupBox.Activated = false;
            AnwesenheitenGroupBox.Activated = false;

            UpdateButtons();
        }

        /// <summary>
        /// Deactivates all five listed group boxes, including the search panel's personal box, and
        /// the lost-focus handler below does the same.
        /// </summary>
        private void AnzeigeProjektstundenGroupBox_GotFocus(object Sender, EventArgs e)
        {
            if (personal == null && leiharbeiter == null)
            {
                return;
            }
            ucSuchPanel.PersonalGroupBox.Activated = false;
            UrlaubGroupBox.Activated = false;
            KrankmeldGroupBox.Activated = false;
            FehlzeitenGroupBox.Activated = false;
            AnwesenheitenGroupBox.Activated = false;

            UpdateButtons();
        }

        private void AnzeigeProjektstundenGroupBox_LostFocus(object Sender, EventArgs e)
        {
            if (personal == null && leiharbeiter == null)
            {
                return;
            }
            ucSuchPanel.PersonalGroupBox.Activated = false;
            UrlaubGroupBox.Activated = false;
            KrankmeldGroupBox.Activated = false;
            FehlzeitenGroupBox.Activated = false;
            AnwesenheitenGroupBox.Activated = false;

            UpdateButtons();
        }

        /// <summary>
        /// Activating a list item opens it for editing through Bearbeiten.
        /// </summary>
        private void ArbeitszeitListView_ItemActivate(object Sender, EventArgs e)
        {
            Bearbeiten();
        }

        private void ArbeitszeitListView_SelectedIndexChanged(Object Sender, EventArgs e)
        {
            // When Speicherabfrage returns false, the handler leaves without changing the loaded
            // employee or calling UpdateButtons.
            if (!Speicherabfrage())
            {
                return;
            }
            if (ucSuchPanel.ArbeitszeitListView.SelectedItems.Count > 0)
            {
                // Unless pageflag is set, edit mode ends and geladen and zeitkontogeladen are
                // reset, so both count as not loaded for the newly selected employee.
                if (!pageflag)
                {
                    Editiermodus(false);
                    geladen = false;
                    zeitkontogeladen = false;
                }

                // The selected item's Tag must hold a boxed int; otherwise the cast throws
                // InvalidCastException.
                PersonalAusgewählt((int)ucSuchPanel.ArbeitszeitListView.SelectedItems[0].Tag);
            }
            else
            {
                KeinPersonalAusgewählt();
            }
            UpdateButtons();
        }

        /// <summary>
        /// Builds the Berufsgenossenschaft list for the same staff selection as the summary
        /// handler. Only the PersID list, month 0 and the year are passed.
        /// </summary>
        private void Berufsgenossenschafft_Click(object Sender, EventArgs e)
        {
            IList arrzeilen = dbConn.getSingleColumn("select PersID from Personal where PersID>1 and bmitarbeiternochaktiv=1 and bBewerber = 0 ");

            if (arrzeilen.Count == 0)
            {
                return;
            }
            statdialog = new StatusDialog();
            statdialog.MaximalWert(arrzeilen.Count * 10);
            statdialog.Show();

            ArrayList arrPersID = new ArrayList();

            foreach (String zeile in arrzeilen)
            {
                Personal zeilenpersonal = new Personal(Int32.Parse(zeile));

                arrPersID.Add(zeilenpersonal.PersID);

                // Called for each employee. The year passed below is read from dtBuchungsmonat
                // after the last of these calls.
                BuchungsmonatAusgeben(zeilenpersonal, null);

                statdialog.UpdateTextBox(Sprachtools.Translate("Name: ") + zeilenpersonal.VollName);

                statdialog.Schritt(arrzeilen.Count);
            }
            statdialog.UpdateTextBox(Sprachtools.Translate("Daten werden verarbeitet!..."));

            ArrayList lzlparams = new ArrayList(3);
            lzlparams.Add(new FormParam("PersID", arrPersID));
            // Month is fixed at 0 here, unlike the summary reports, where it depends on nurJahr.
            lzlparams.Add(new FormParam("Monat", 0));
            lzlparams.Add(new FormParam("Jahr", dtBuchungsmonat.Year));

            PreviewForm vorschau = new PreviewForm(user, ModulNummer.PersonalModul, Formular.Maske.Mitarbeiter, Formular.SubMaske.BerufsgenossenschaftsListe, 0, null, -1, lzlparams);
            statdialog.Close();
            vorschau.Caption = Sprachtools.Translate("Zeitwirtschaft/Berufsgenossenschaftsliste");
            MdiHelper.AddChild(vorschau, this);
        }

        /// <summary>
        /// Only reacts when personal is set; a loaded leiharbeiter alone does not trigger the
        /// reload.
        /// </summary>
        private void cbGebucht_CheckedChanged(object Sender, EventArgs e)
        {
            if (personal == null) return;

            try
            {
                // Three static switches on Betriebskalendar stay true only while UrlaubLaden runs.
                // The finally block resets them to false even when loading throws, so later calls
                // see them off.
                Betriebskalendar.CacheDataFromDB_Feiertage = true;
                Betriebskalendar.CacheDataFromDB_GetBetriebskalender = true;
                Betriebskalendar.CacheDataFromDB_GetArrArbTagObjAusfuellung = true;

                UrlaubLaden();
            }
            finally
            {
                Betriebskalendar.CacheDataFromDB_Feiertage = false;
                Betriebskalendar.CacheDataFromDB_GetBetriebskalender = false;
                Betriebskalendar.CacheDataFromDB_GetArrArbTagObjAusfuellung = false;
            }
        }

        private void cbGebuchtFehlzeit_CheckedChanged(object Sender, EventArgs e)
        {
            if (personal == null) return;
            FehlzeitLaden();
        }

        private void cbGebuchtKrank_CheckedChanged(object Sender, EventArgs e)
        {
            if (personal == null) return;
            KrankmeldungLaden();
        }

        private void cobJahr_SelectedIndexChanged(Object Sender, EventArgs e)
        {

            // The month combo and the attendances are reloaded only while raAuswahlMonat is
            // checked, with the months refreshed first. geladen is reset in every case.
            if (raAuswahlMonat.Checked)
            {
                ComboMonateLaden();
                AnwesenheitenLaden();
            }            
            geladen = false;
        }


        private void cobMonat_SelectedIndexChanged(Object Sender, EventArgs e)
        {
            if (cobJahr.SelectedIndex > -1)
            {
                // The year and month texts are stored only when an item is selected, so an empty
                // selection keeps the previous strJahr or strMonat.
                strJahr = cobJahr.SelectedItem.ToString();
            }
            if (cobMonat.SelectedIndex > -1)
            {
                strMonat = cobMonat.SelectedItem.ToString();
            }
            // Reloads the attendances when raAuswahlJahr is checked with a year selected, or when
            // raLfdJahr or raFolgejahr is checked. raAuswahlMonat is not part of this condition.
            if ((raAuswahlJahr.Checked && cobJahr.SelectedIndex >= 0) || raLfdJahr.Checked || raFolgejahr.Checked)
            {
                AnwesenheitenLaden();
            }            
            geladen = false;
        }

        private void cobÜbersichtJahr_ContentChanged(Object Sender, EventArgs e)
        {
            // The overview month combo is refreshed before the overview account is loaded.
            ÜbersichtsComboBoxMonatLaden();
            ÜbersichtsZeitKontoLoden();
        }


        private void cobÜbersichtMonat_ContentChanged(Object Sender, EventArgs e)
        {
            ÜbersichtsZeitKontoLoden();
        }

        private void einzelpers_Click(object Sender, EventArgs e)
        {
            // Passes true to AllePersonalDrucken.
            AllePersonalDrucken(true);
        }

        /// <summary>
        /// Activates only the Fehlzeiten group box and deactivates the other four. It does nothing
        /// when both personal and leiharbeiter are null.
        /// </summary>
        private void FehlzeitenGroupBox_GotFocus(object Sender, EventArgs e)
        {
            if (personal == null && leiharbeiter == null)
            {
                return;
            }
            ucSuchPanel.PersonalGroupBox.Activated = false;
            UrlaubGroupBox.Activated = false;
            KrankmeldGroupBox.Activated = false;
            FehlzeitenGroupBox.Activated = true;
            AnwesenheitenGroupBox.Activated = false;

            UpdateButtons();
        }
    }
}
