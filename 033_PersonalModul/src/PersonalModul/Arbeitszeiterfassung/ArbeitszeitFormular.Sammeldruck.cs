/*
 * Builds the two summary print-outs for all active agency workers whose ID is above 1, and opens
 * each in a print preview. The first handler picks the report from the selected tab and loops over
 * the workers. The attendance report gathers each worker's actual hours and the minutes worked on
 * holidays, on 25.12, 26.12 and 1.5, on Saturdays, on Sundays, between 20:00 and 06:00 and between
 * 00:00 and 04:00. The time-account report gathers each worker's target hours for the year and
 * actual hours. Per worker, BuchungsmonatAusgeben runs before dtBuchungsmonat and nurJahr are
 * read, and the statdialog field tracks the progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using FormularModul;

using Globalization = WindowsControlLibrary.Globalization;

namespace PersonalModul.Arbeitszeiterfassung
{
    /// <summary>
    /// Zusammenfassung für Arbeitszeiterfassung.
    /// </summary>
    public partial class ArbeitszeitFormular : WindowsControlLibrary.Base.ZephirBaseForm2
    {
        /// <summary>
        /// Generative Methode (Edit)
        /// </summary>
        private void allefremdAnwesenheit_Click(object sender, EventArgs e)
        {
            IList alleLeihIds;
            // Each entry of the returned list is later cast to string and parsed to int to load
            // the worker.
            alleLeihIds = dbConn.getSingleColumn("select LeihArbID from Leiharbeiter where LeihArbID>1 and bnochaktiv=1");

            // With no matching workers the method returns before any dialog or preview is created.
            if (alleLeihIds.Count == 0) return;

            //1. TabPage Anwesenheiten
            if (tcFormular.SelectedTab == tpAnwesenheiten)
            {
                statdialog = new StatusDialog();
                statdialog.MaximalWert(alleLeihIds.Count * 10);
                statdialog.Show();


                // These lists run in parallel: each loop pass appends exactly one entry to each
                // list, so index i in every list belongs to the same worker.
                var leiharbeiterIDs = new ArrayList();
                var grundlöhne = new ArrayList();

                var feiertage = new ArrayList();
                var sonntage = new ArrayList();
                var samstage = new ArrayList();
                var nachtarbeiten = new ArrayList();
                var nachtarbeiten04 = new ArrayList();
                var weihnachten = new ArrayList();

                foreach (string leihArbId in alleLeihIds)
                {
                    decimal grundlohn = 0;
                    double feiertag = 0;
                    decimal feiertaghelfte = 0;
                    double weihnachtMinuten = 0;
                    decimal weihnachtHelfte = 0;
                    double sonntag = 0;
                    decimal sonntaghelfte = 0;
                    double samstag = 0;
                    decimal samstagHelfte = 0;
                    decimal nachtarbeit = 0;
                    double nachtarbeitenMinuten = 0;
                    decimal nachtarbeit04 = 0;
                    double nachtarbeit04Minuten = 0;

                    // Reused as a scratch duration for every minute sum below.
                    var tag = new TimeSpan();

                    Leiharbeiter.Leiharbeiter lea = new PersonalModul.Leiharbeiter.Leiharbeiter(int.Parse(leihArbId));

                    BuchungsmonatAusgeben(null, lea);
                    // In year mode the range starts on 1 January, otherwise on the first of the
                    // booked month.
                    var von = new DateTime(dtBuchungsmonat.Year, nurJahr ? 1 : dtBuchungsmonat.Month, 1);
                    DateTime bis;
                    // In year mode the range runs from 1 January to 31 December.
                    if (nurJahr)
                    {
                        bis = new DateTime(dtBuchungsmonat.Year, 12, 31);
                    }
                    else
                    {
                        // The last day of the booked month, for example 29 for February 2024.
                        bis = new DateTime(dtBuchungsmonat.Year, dtBuchungsmonat.Month, DateTime.DaysInMonth(dtBuchungsmonat.Year, dtBuchungsmonat.Month));
                    }

                    leiharbeiterIDs.Add(lea.LeihArbID);

                    statdialog.UpdateTextBox(Globalization.Sprachtools.Translate("Name: ") + lea.VollName);

                    grundlohn = System.Convert.ToDecimal(PersonalModul.Arbeitszeiterfassung.Zeitkonto.Iststunden(lea, von, bis, false));
                    grundlöhne.Add(grundlohn);

                    // In year mode the month is passed as 0, the same value sent later as the
                    // Monat parameter.
                    var anwesenheiten = new AnwesenheitListe(lea, nurJahr ? 0 : dtBuchungsmonat.Month, dtBuchungsmonat.Year);
                    foreach (Anwesenheit ana in anwesenheiten.AnwListe)
                    {
                        // Holiday entries are split by date: 25.12, 26.12 and 1.5 go to
                        // weihnachtMinuten, all others to feiertag, so each holiday entry lands in
                        // exactly one of the two sums.
                        if (ana.Feiertag && !(ana.Datum.Date.Day == 25 && ana.Datum.Date.Month == 12) && !(ana.Datum.Date.Day == 26 && ana.Datum.Date.Month == 12) && !(ana.Datum.Date.Day == 1 && ana.Datum.Date.Month == 5))
                        {
                            tag = ana.UhrzeitBis - ana.UhrzeitVon;
                            feiertag += tag.TotalMinutes;
                        }

                        if (ana.Feiertag && ((ana.Datum.Date.Day == 25 && ana.Datum.Date.Month == 12) || (ana.Datum.Date.Day == 26 && ana.Datum.Date.Month == 12) || (ana.Datum.Date.Day == 1 && ana.Datum.Date.Month == 5)))
                        {
                            tag = ana.UhrzeitBis - ana.UhrzeitVon;
                            weihnachtMinuten += tag.TotalMinutes;
                        }


                        // Saturday and Sunday minutes count only for days not marked as holidays,
                        // so no entry is counted twice.
                        if (!ana.Feiertag && ana.Datum.Date.DayOfWeek == DayOfWeek.Saturday)
                        {
                            tag = ana.UhrzeitBis - ana.UhrzeitVon;
                            samstag += tag.TotalMinutes;
                        }

                        if (!ana.Feiertag && ana.Datum.Date.DayOfWeek == DayOfWeek.Sunday)
                        {
                            tag = ana.UhrzeitBis - ana.UhrzeitVon;
                            sonntag += tag.TotalMinutes;
                        }


                        // The night window is 20:00 on the shift's start date up to 06:00.
                        // endenacht is 06:00 in the morning of that same date, and
                        // endenacht.AddDays(1) is 06:00 the next morning.
                        var startnacht = new DateTime(ana.UhrzeitVon.Year, ana.UhrzeitVon.Month, ana.UhrzeitVon.Day, 20, 0, 0);
                        var endenacht = new DateTime(ana.UhrzeitVon.Year, ana.UhrzeitVon.Month, ana.UhrzeitVon.Day, 6, 0, 0);
                        // A shift past midnight is stored with its end on the same date as its
                        // start, so its end is moved to the next day here.
                        var bisNacht = ana.UhrzeitBis < ana.UhrzeitVon ? ana.UhrzeitBis.AddDays(1) : ana.UhrzeitBis;

                        // A shift starting at or before 20:00 and ending after it counts from
                        // 20:00 to its end, capped at 06:00 next morning. For example, 18:00 to
                        // 02:00 gives 360 minutes.
                        if (bisNacht >= startnacht && ana.UhrzeitVon <= startnacht)
                        {
                            tag = (bisNacht > endenacht.AddDays(1) ? endenacht.AddDays(1) : bisNacht) - startnacht;
                            nachtarbeitenMinuten += tag.TotalMinutes;
                        }
                        else if (bisNacht >= startnacht && ana.UhrzeitVon >= startnacht)
                        {
                            tag = (bisNacht > endenacht.AddDays(1) ? endenacht.AddDays(1) : bisNacht) - ana.UhrzeitVon;
                            nachtarbeitenMinuten += tag.TotalMinutes;
                        }
                        else if (bisNacht >= endenacht && ana.UhrzeitVon <= endenacht)
                        {
                            tag = endenacht - ana.UhrzeitVon;
                            nachtarbeitenMinuten += tag.TotalMinutes;
                        }
                        else if (bisNacht <= endenacht && ana.UhrzeitVon <= endenacht)
                        {
                            tag = bisNacht - ana.UhrzeitVon;
                            nachtarbeitenMinuten += tag.TotalMinutes;
                        }

                        // The 00:00 to 04:00 window is placed on the end date when the shift
                        // crosses midnight, otherwise on the start date.
                        var tag04 = bisNacht.Date > ana.UhrzeitVon.Date ? bisNacht : ana.UhrzeitVon;
                        var startBis4Uhr = new DateTime(tag04.Year, tag04.Month, tag04.Day, 4, 0, 0);
                        var  startvon0Uhr = new DateTime(tag04.Year, tag04.Month, tag04.Day, 0, 0, 0);
                        // Counting begins at the later of the shift start and midnight of that
                        // day.
                        var beginn04 = ana.UhrzeitVon > startvon0Uhr ? ana.UhrzeitVon : startvon0Uhr;
                        double nachtarbeit04Tag = 0;
                        // The end of the counted part is 04:00, or the shift end if that comes
                        // earlier. For example, 22:00 to 05:00 gives 00:00 to 04:00, which is 240
                        // minutes.
                        if (bisNacht >= startBis4Uhr)
                        {
                            tag = startBis4Uhr - beginn04;
                            nachtarbeit04Tag += tag.TotalMinutes;
                        }
                        else
                        {
                            tag = bisNacht - beginn04;
                            nachtarbeit04Tag += tag.TotalMinutes;
                        }
                        // The tentative minutes are added only when the counted part starts between
                        // 00:00 and 04:00, so a shift ending before midnight adds nothing here.
                        if (beginn04 >= startvon0Uhr && beginn04 <= startBis4Uhr)
                        { 
                            nachtarbeit04Minuten += nachtarbeit04Tag;
                        }
                    }
                    // Turns total minutes into an hours.minutes decimal in which the part after
                    // the point holds the minutes, not a fraction of an hour. For example, 135
                    // minutes becomes 2 + 15 × 0.01 = 2.15. The (int) cast drops any seconds.
                    var feiertagStundenGanz = Math.Abs((int)feiertag / 60);
                    var feriertagMinutenGanz = (int)feiertag % 60;
                    feiertaghelfte = ((System.Convert.ToDecimal(feriertagMinutenGanz)) * 0.01m) + feiertagStundenGanz;
                    feiertage.Add(feiertaghelfte);

                    // The same hours.minutes conversion is applied to each of the remaining sums.
                    var weihnachtStundenGanz = Math.Abs((int)weihnachtMinuten / 60);
                    var weihnachtMinutenGanz = (int)weihnachtMinuten % 60;
                    weihnachtHelfte = ((System.Convert.ToDecimal(weihnachtMinutenGanz)) * 0.01m) + weihnachtStundenGanz;
                    weihnachten.Add(weihnachtHelfte);

                    var samstagStundenGanz = Math.Abs((int)samstag / 60);
                    var samstagMinutenGanz = (int)samstag % 60;
                    samstagHelfte = ((System.Convert.ToDecimal(samstagMinutenGanz)) * 0.01m) + samstagStundenGanz;
                    samstage.Add(samstagHelfte);

                    var sonntagGanz = Math.Abs((int)sonntag / 60);
                    var sonntagHelfte = (int)sonntag % 60;
                    sonntaghelfte = ((System.Convert.ToDecimal(sonntagHelfte)) * 0.01m) + sonntagGanz;
                    sonntage.Add(sonntaghelfte);

                    var nachtarbeitGanz = Math.Abs((int)nachtarbeitenMinuten / 60);
                    var nachtHelfte = (int)nachtarbeitenMinuten % 60;
                    nachtarbeit = ((System.Convert.ToDecimal(nachtHelfte)) * 0.01m) + nachtarbeitGanz;
                    nachtarbeiten.Add(nachtarbeit);

                    var nachtarbeit04Ganz = Math.Abs((int)nachtarbeit04Minuten / 60);
                    var nachtarbeit04Halfte = (int)nachtarbeit04Minuten % 60;
                    nachtarbeit04 = ((System.Convert.ToDecimal(nachtarbeit04Halfte)) * 0.01m) + nachtarbeit04Ganz;
                    nachtarbeiten04.Add(nachtarbeit04);

                    // Called once per worker, with the worker count as its argument.
                    statdialog.Schritt(alleLeihIds.Count);
                }

                statdialog.UpdateTextBox(Globalization.Sprachtools.Translate("Daten werden verarbeitet!..."));

                // Each list is passed whole under its key, so the report must read the lists by
                // matching index.
                var lstparam = new ArrayList(10);
                lstparam.Add(new FormParam("LeihArbID", leiharbeiterIDs));
                lstparam.Add(new FormParam("Monat", (nurJahr ? 0 :dtBuchungsmonat.Month)));
                lstparam.Add(new FormParam("Jahr", dtBuchungsmonat.Year));

                lstparam.Add(new FormParam("Grundlohn", grundlöhne));
                lstparam.Add(new FormParam("Nachtarbeit", nachtarbeiten));
                lstparam.Add(new FormParam("Nachtarbeit04", nachtarbeiten04));
                lstparam.Add(new FormParam("Samstag", samstage));
                lstparam.Add(new FormParam("Sonntag", sonntage));
                lstparam.Add(new FormParam("Feiertag", feiertage));
                lstparam.Add(new FormParam("Weihnachten", weihnachten));

// No data ID and no filter list are given; the report gets all its figures from the parameter
// list.
FormularModul.PreviewForm pfAusdruck = new PreviewForm(user, ModulNummer.PersonalModul, Formular.Maske.ARBEITSZEITERFASSUNG, Formular.SubMaske.ARBEITSZEITERFASSUNG_ANWESENHEITEN_GESAMT,
                                                       iDataID: 0, iFilterIDList: null, alParameter: lstparam);

                // The progress dialog is closed after the preview is built and before it is
                // attached.
                statdialog.Close();

                pfAusdruck.Caption = Globalization.Sprachtools.Translate("Zeitwirtschaft/Anwesenheiten: Gesamt");
                // The preview opens as an MDI child of this form.
                WindowsControlLibrary.Base.MdiHelper.AddChild(pfAusdruck, this); //--> SubForm! HIER IMMER SCHON INNERHALB DER KLASSE!
            }
            //2. TabPage Zeitkonto
            else if (tcFormular.SelectedTab == tpZeitkonto)
            {
                statdialog = new StatusDialog();
                // The scale and the per-worker steps match those of the attendance branch.
                statdialog.MaximalWert(alleLeihIds.Count * 10);
                statdialog.Show();

                var leiharbeiterIDs = new ArrayList();
                var solljahre = new ArrayList();
                var istjahre = new ArrayList();
                foreach (string leihArbId in alleLeihIds)
                {
                    decimal solljahr = 0;
                    float istjahr = 0;

                    Leiharbeiter.Leiharbeiter lea = new PersonalModul.Leiharbeiter.Leiharbeiter(int.Parse(leihArbId));
                    leiharbeiterIDs.Add(lea.LeihArbID);
                   
                    BuchungsmonatAusgeben(null, lea);
                    // This range always starts on the first of the booked month. In year mode it
                    // runs from there to 31 December.
                    var von = new DateTime(dtBuchungsmonat.Year, dtBuchungsmonat.Month, 1);
                    DateTime bis;
                    if(nurJahr)
                    {
                        bis = new DateTime(dtBuchungsmonat.Year, 12, 31);
                    }
                    else
                    {
                        bis = new DateTime(dtBuchungsmonat.Year, dtBuchungsmonat.Month, DateTime.DaysInMonth(dtBuchungsmonat.Year, dtBuchungsmonat.Month));
                    }

                    statdialog.UpdateTextBox(Globalization.Sprachtools.Translate("Name: ") + lea.VollName);

                    // The target hours always cover the whole calendar year of the booked month,
                    // whether or not nurJahr is set.
                    solljahr = Zeitkonto.Sollstunden(lea, new DateTime(dtBuchungsmonat.Year, 1, 1), new DateTime(dtBuchungsmonat.Year, 12, 31));
                    
                    solljahre.Add(solljahr);

                    istjahr = PersonalModul.Arbeitszeiterfassung.Zeitkonto.Iststunden(lea, von, bis, true);

                    // The float result is cast to decimal, so that istjahre holds the same type as
                    // solljahre.
                    istjahre.Add((decimal)istjahr);

                    statdialog.Schritt(alleLeihIds.Count);
                }

                statdialog.UpdateTextBox(Globalization.Sprachtools.Translate("Daten werden verarbeitet!..."));

                // The capacity matches the five parameters added below.
                var lstparam = new ArrayList(5);
                lstparam.Add(new FormParam("LeihArbID", leiharbeiterIDs));
                lstparam.Add(new FormParam("Monat", (nurJahr ? 0 : dtBuchungsmonat.Month)));
                lstparam.Add(new FormParam("Jahr", dtBuchungsmonat.Year));
                lstparam.Add(new FormParam("solljahr", solljahre));
                lstparam.Add(new FormParam("istjahr", istjahre));

                FormularModul.PreviewForm pfAusdruck = new PreviewForm(user, ModulNummer.PersonalModul, Formular.Maske.ARBEITSZEITERFASSUNG, Formular.SubMaske.ARBEITSZEITERFASSUNG_ZEITKONTO_GESAMT,
                                                       iDataID: 0, iFilterIDList: null, alParameter: lstparam);

                statdialog.Close();

                // The preview gets its caption before it is attached as an MDI child.
                pfAusdruck.Caption = Globalization.Sprachtools.Translate("Zeitwirtschaft/Zeitkonto : Gesamt");
                WindowsControlLibrary.Base.MdiHelper.AddChild(pfAusdruck, this); //--> SubForm! HIER IMMER SCHON INNERHALB DER KLASSE!
            }

        }

        /// <summary>
        /// Generative Methode (Edit)
        /// </summary>
        private void allepers_Click(object sender, EventArgs e)
        {
            // This handler does none of the work itself and passes false to AllePersonalDrucken.
            AllePersonalDrucken(false);
        }
    }
}
