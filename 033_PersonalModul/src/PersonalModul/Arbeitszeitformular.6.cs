/*
 * Keeps the attendance list, the group-box activation flags, the carry-forward fields and the
 * time-account text boxes of the working-time form in line with the loaded personal or
 * leiharbeiter record. Each list item carries an Abwesenheit or Anwesenheit object in its Tag.
 * UpdateAnwesenheitsItem writes that object into the columns and sets the shared inserting flag so
 * the selection handler ignores the changes. The selection and focus handlers switch context-menu
 * entries or Activated flags and call UpdateButtons. VortragsdatenLaden and ZeitkontoLaden read
 * carry-forward, target, actual and absence hours through Arbeitszeiterfassung and the hour
 * caches, write them into text boxes, and read several displayed values back as input for later
 * sums.
 */
using WindowsControlLibrary.SpecialControls;
namespace PersonalModul
{
    using WindowsControlLibrary.Benutzerverwaltung;
    using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
    using System;
    using System.Collections;
    using System.Data;
    using System.Windows.Forms;
    using WindowsControlLibrary;

    ///<summary>
    ///Übersicht der MA noch mit vielen Unterformen
    ///</summary>
    public partial class ArbeitszeitFormular : ZephirBaseForm
    {
        /// <summary>
        /// ListViewItem-Verwaltung
        /// </summary>
        /// <param name="lvi"></param>
        private void UpdateAnwesenheitsItem(ListViewItem lvi, DateTime datum)
        {
            // Raising inserting first stops lvAnwesenheiten_SelectedIndexChanged from reacting
            // while the subitems are rewritten. The flag is set back only at the end of the
            // method, after both branches.
            inserting = true;
            Abwesenheit abw;
            Anwesenheit anw;

            // The Tag type picks the rendering. A null item skips both branches, and a Tag of any
            // other type leaves the item untouched.
            if ((lvi != null) && (lvi.Tag.GetType() == typeof(Abwesenheit)))
            {
                //Abwesenheit im Control zeigen
                abw = (Abwesenheit)lvi.Tag;

                // The month column shows month and year without padding: a datum in March gives
                // "3/" followed by the four-digit year. DateTime.MinValue marks "no date" and
                // blanks both date columns.
                lvi.SubItems[chMonat.Index].Text = datum == DateTime.MinValue ? "" : datum.Month.ToString()+"/"+datum.Year.ToString();
                lvi.SubItems[chDatum.Index].Text = datum == DateTime.MinValue ? "" : datum.ToShortDateString();
                lvi.SubItems[chUhrzeitVon.Index].Text = abw.UhrzeitVon == null ? "" : abw.UhrzeitVon.Date.ToShortTimeString();
                lvi.SubItems[chUhrzeitBis.Index].Text = abw.UhrzeitBis == null ? "" : abw.UhrzeitBis.Date.ToShortTimeString();
                // The absence type is not shown raw; it goes through Sprachtools.Translate with
                // the "{0}" pattern.
                lvi.SubItems[chStatus.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}", abw.Art);
                lvi.SubItems[chBemerkung.Index].Text = abw.Bemerkungen;
            }
            else if ((lvi != null) && (lvi.Tag.GetType() == typeof(Anwesenheit)))
            {
                //Anwesenheit im Control zeigen
                anw = (Anwesenheit)lvi.Tag;

                lvi.SubItems[chMonat.Index].Text = datum == DateTime.MinValue ? "" : datum.Month.ToString() + "/" + datum.Year.ToString();
                lvi.SubItems[chDatum.Index].Text = datum == DateTime.MinValue ? "" : datum.ToShortDateString();
                // For attendance, a time of day of exactly midnight counts as not set and is shown
                // empty. An entry that really starts or ends at 00:00 therefore also shows empty,
                // while 08:30 appears in the current culture's short time format.
                lvi.SubItems[chUhrzeitVon.Index].Text = anw.UhrzeitVon.TimeOfDay == TimeSpan.Zero ? "" : anw.UhrzeitVon.ToShortTimeString();
                lvi.SubItems[chUhrzeitBis.Index].Text = anw.UhrzeitBis.TimeOfDay == TimeSpan.Zero ? "" : anw.UhrzeitBis.ToShortTimeString();

                // The status column holds the translated "außer Haus" text only for out-of-office
                // attendance. In every other case it is cleared, so a reused item keeps no old
                // status.
                if (anw.AußerHaus == true)
                {
                    lvi.SubItems[chStatus.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("außer Haus");
                }
                else
                {
                    lvi.SubItems[chStatus.Index].Text = "";
                }

                lvi.SubItems[chBemerkung.Index].Text = anw.Bemerkungen;

            }
            inserting = false;
        }

        /// <summary>
        /// ListViewItem-Verwaltung - Ändern des ListViewItems
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvAnwesenheiten_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changes made during UpdateAnwesenheitsItem, and moments with nothing selected, are
            // ignored. Buttons are refreshed before the Tag check, so they also follow a selected
            // item that has no data object.
            if (inserting || lvAnwesenheiten.SelectedItems.Count < 1) return;

            UpdateButtons();

            if (lvAnwesenheiten.SelectedItems[0].Tag == null) return;

            // For an absence, context-menu entries 1 and 2 are disabled and entry 0 keeps its
            // state. For an attendance, every entry is enabled again, which undoes an earlier
            // absence selection. The list must have a context menu with at least three entries.
            if (lvAnwesenheiten.SelectedItems[0].Tag.GetType() == typeof(Abwesenheit))
            {
                lvAnwesenheiten.ContextMenu.MenuItems[1].Enabled = false;
                lvAnwesenheiten.ContextMenu.MenuItems[2].Enabled = false;
            }
            else if (lvAnwesenheiten.SelectedItems[0].Tag.GetType() == typeof(Anwesenheit))
            {
                
                for (int i = 0; i < lvAnwesenheiten.ContextMenu.MenuItems.Count; i++)
                {
                    lvAnwesenheiten.ContextMenu.MenuItems[i].Enabled = true;
                }
            }
        }
        /// <summary>
        /// Anwesenheit neu bearbeiten - über Doppelklick am ListViewItem - Anw bearbeiten
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvAnwesenheiten_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            // The event arguments are not used; the double-click only triggers
            // AnwesenheitBearbeiten.
            AnwesenheitBearbeiten();
        }
        /// <summary>
        /// Anwesenheit neu hinzufügen-ListViewItem
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvAnwesenheiten_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            // e is not read; the event only triggers AnwesenheitNeu.
            AnwesenheitNeu();
        }

        /// <summary>
        /// Anwesenheit löschen-ListViewItem
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvAnwesenheiten_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            // e is not read; the event only triggers AnwesenheitenLöschen.
            AnwesenheitenLöschen();
        }
        /// <summary>
        /// Anwesenheit -GroupBox-angeklickt (Infos Anwesenheiten anzeigen)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AnwesenheitenGroupBox_GotFocus(object sender, EventArgs e)
        {
            // Without a loaded personal or leiharbeiter record, focus changes leave all Activated
            // flags as they were.
            if (personal == null && leiharbeiter == null) return;

            // Of the five boxes, exactly this one ends up active before UpdateButtons runs.
            ucSuchPanel.PersonalGroupBox.Activated = false;
            UrlaubGroupBox.Activated = false;
            KrankmeldGroupBox.Activated = false;
            FehlzeitenGroupBox.Activated = false;
            AnwesenheitenGroupBox.Activated = true;

            UpdateButtons();
        }
        /// <summary>
        /// Anwesenheit -GroupBox-verlassen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AnwesenheitenGroupBox_LostFocus(object sender, EventArgs e)
        {
            if (personal == null && leiharbeiter == null) return;
                        
            // Leaving the attendance box hands the active state back to the personal group box of
            // the search panel.
            ucSuchPanel.PersonalGroupBox.Activated = true;
            UrlaubGroupBox.Activated = false;
            KrankmeldGroupBox.Activated = false;
            FehlzeitenGroupBox.Activated = false;
            AnwesenheitenGroupBox.Activated = false;
            UpdateButtons();

        }

        
        /// <summary>
        /// Vortragsdaten
        /// </summary>
        private void VortragsdatenLaden()
        {
            IList listVortrag;
            if (personal != null)
            {
                
                // Vortrag returns strings that must parse as int, and int.Parse throws a
                // FormatException otherwise. Each entry builds a new object in the shared field
                // vortragsdaten and overwrites the same boxes, so the last entry's values stay
                // visible. An empty list leaves the boxes unchanged.
                listVortrag = Arbeitszeiterfassung.Vortragsdaten.Vortrag(personal);
                if (listVortrag.Count != 0)
                {
                    foreach (string vortrag in listVortrag)
                    {
                        vortragsdaten = new Arbeitszeiterfassung.Vortragsdaten(personal, int.Parse(vortrag));
                    
                        tbUrlaubsvotrag.Value = vortragsdaten.urlausbvortrag;
                        tbStundenvortrag.Value = vortragsdaten.stundenvortrag;
                        // The sick-day carry-forward comes from the personal record itself, not
                        // from the Vortragsdaten entry.
                        tbKrankentageVortrag.Value = personal.KranktageVortrag;

                        // Once a month closing exists (MonatsabschlussID above zero), the hours
                        // carry-forward box is locked. Nothing in this method sets Protected back
                        // to false.
                        if (personal.MonatsabschlussID > 0)
                        {
                            tbStundenvortrag.Protected = true;
                        }
                    }
                }
            }
            else if (leiharbeiter != null)
            {
                // For a leiharbeiter only the hours carry-forward is filled; the holiday and
                // sick-day boxes keep their previous content.
                listVortrag = Arbeitszeiterfassung.Vortragsdaten.Vortrag(leiharbeiter);
                if (listVortrag.Count != 0)
                {
                    foreach (string vortrag in listVortrag)
                    {
                        vortragsdaten = new Arbeitszeiterfassung.Vortragsdaten(leiharbeiter, int.Parse(vortrag));
                        tbStundenvortrag.Value = vortragsdaten.stundenvortrag;
                    }
                }
            }
        }
        

        /// <summary>
        /// ProjektstundenGroupBox angeklickt - GotFocus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AnzeigeProjektstundenGroupBox_GotFocus(object sender, EventArgs e)
        {
            if (personal == null && leiharbeiter == null) return;

            // Focusing the project-hours box leaves none of the five boxes active. Its LostFocus
            // handler sets the same state, unlike the attendance box, which returns activation to
            // the personal box.
            ucSuchPanel.PersonalGroupBox.Activated = false;
            UrlaubGroupBox.Activated = false;
            KrankmeldGroupBox.Activated = false;
            FehlzeitenGroupBox.Activated = false;
            AnwesenheitenGroupBox.Activated = false;
            UpdateButtons();
        }
        /// <summary>
        /// ProjektstundenGroupBox verlassen - Lostfocus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AnzeigeProjektstundenGroupBox_LostFocus(object sender, EventArgs e)
        {
            if (personal == null && leiharbeiter == null) return;

            ucSuchPanel.PersonalGroupBox.Activated = false;
            UrlaubGroupBox.Activated = false;
            KrankmeldGroupBox.Activated = false;
            FehlzeitenGroupBox.Activated = false;
            AnwesenheitenGroupBox.Activated = false;
            UpdateButtons();
        }

       

        /// <summary>
        /// Zeitkonto im Arbeitszeitformular laden
        /// </summary>
        private void ZeitkontoLaden()
        {                        
            // The three fill lists are created fresh on each call and passed to every cache Get
            // below, so all queries of one load share them.
            SollstundenCacheArrayList SollstundenJahrFüllung = new SollstundenCacheArrayList();
            IststundenCacheArrayList IstStundenJahrFüllung = new IststundenCacheArrayList();
            FehlzeitenCacheArrayList FehlzeittenJahrFüllung = new FehlzeitenCacheArrayList();
         
            try
            {
                // Both timestamps come from the database connection, not the local clock. GetDate
                // serves as today for the running balances. GetDateTime ends the year-to-date
                // actual hours and supplies the fallback year.
                DateTime DatenbankDTHeute = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
                DateTime DatenbankDTJetzt = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
                                
                DateTime dtMonatserster, dtMonatsletzter, dtLastMonth, dtLastMonthLast;
                int iJahr;

                // The year list is rebuilt on every load. With no closings, the current database
                // year is the single entry. Otherwise closings are added in array order: i counts
                // from Length down to 1, so Length - i walks the indices 0 to Length-1. Three
                // years give 0, 1, 2; an empty array adds nothing.
                cobÜbersichtJahr.Items.Clear();

                int[] jahre = Jahresabschluss.AlleAbschlüsse();
                if (jahre == null)
                {
                    cobÜbersichtJahr.Items.Add( DatenbankDTJetzt.Year);
                }
                
                if (jahre != null)
                {
                    for (int i = jahre.Length; i > 0; i--)
                    {
                        cobÜbersichtJahr.Items.Add(jahre[jahre.Length - i].ToString());
                    }
                }

                

                if (personal != null)
                {
                    this.Cursor = Cursors.WaitCursor;

                    // The open month is the month after the last closed one. A closing month of
                    // March gives dtLastMonth in April, a range of April 1 to April 30, and
                    // dtLastMonthLast in May. iJahr is the year after the last closed year.
                    dtLastMonth = personal.dtAbschlussmonat.AddMonths(1); //LastMonth - 
                    dtLastMonthLast = personal.dtAbschlussmonat.AddMonths(2);
                    iJahr = personal.jabJahr + 1; //Abschlussjahr

                    dtMonatserster = new DateTime(dtLastMonth.Year, dtLastMonth.Month, 1);
                    dtMonatsletzter = new DateTime(dtLastMonth.Year, dtLastMonth.Month, DateTime.DaysInMonth(dtLastMonth.Year, dtLastMonth.Month));


                    //Sollstunden
                    tbSollJahr.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(SollstundenCache.Get(personal, new DateTime(iJahr, 1, 1), new DateTime(iJahr, 12, 31),SollstundenJahrFüllung));
                    // The FM values cover the month after the open one, ending on its last day.
                    // The range starts at dtLastMonthLast as is, so it keeps whatever day
                    // dtAbschlussmonat had.
                    tbSollFM.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(SollstundenCache.Get(personal, dtLastMonthLast, new DateTime(dtLastMonthLast.Year, dtLastMonthLast.Month, DateTime.DaysInMonth(dtLastMonthLast.Year, dtLastMonthLast.Month)),SollstundenJahrFüllung));
                    tbSoll.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(SollstundenCache.Get(personal, dtMonatserster, dtMonatsletzter, SollstundenJahrFüllung));

                    // Year-to-date actual hours run from January 1 up to the database's current
                    // time and pass true as the fourth argument. Every other actual-hours query in
                    // this branch passes false. Target and absence hours for the year run to
                    // December 31.
                    tbIstJahr.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(personal, new DateTime(iJahr, 1, 1), DatenbankDTJetzt,true,IstStundenJahrFüllung)));
                    tbIstFM.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(personal, dtLastMonthLast, new DateTime(dtLastMonthLast.Year, dtLastMonthLast.Month,DateTime.DaysInMonth(dtLastMonthLast.Year, dtLastMonthLast.Month)),false, IstStundenJahrFüllung)));
                    tbIst.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(personal, dtMonatserster, dtMonatsletzter,false, IstStundenJahrFüllung)));
                    
                    tbFehlJahr.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(Convert.ToDecimal(FehlzeitenCache.Get(personal, new DateTime(iJahr, 1, 1), new DateTime(iJahr, 12, 31),false, FehlzeittenJahrFüllung)));
                    tbFehlFM.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(Convert.ToDecimal(FehlzeitenCache.Get(personal, dtLastMonthLast, new DateTime(dtLastMonthLast.Year, dtLastMonthLast.Month, DateTime.DaysInMonth(dtLastMonthLast.Year, dtLastMonthLast.Month)), false,FehlzeittenJahrFüllung)));
                    tbFehl.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(Convert.ToDecimal(FehlzeitenCache.Get(personal, dtMonatserster, dtMonatsletzter,false, FehlzeittenJahrFüllung)));

                    // Differences read the boxes back through StringToStunden, so they use the
                    // values as StundenToString formatted them. Absence plus actual hours are
                    // summed, then Differenz is taken against target hours.
                    decimal IstJFehlJ = Arbeitszeiterfassung.Zeitkonto.Summe(Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbFehlJahr.Text), Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbIstJahr.Text));
                    decimal SumJSollJ = Arbeitszeiterfassung.Zeitkonto.Differenz(IstJFehlJ, Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbSollJahr.Text));

                    decimal negDifference = 0;

                    // negDifference adds up only the negative monthly differences of iJahr. Months
                    // of -2.5, +4 and -1 give -3.5, which is added to the year difference;
                    // positive months add nothing here.
                    Arbeitszeiterfassung.ZeitkontoListe zkjahrliste = new Arbeitszeiterfassung.ZeitkontoListe(personal,iJahr);
                    foreach (Arbeitszeiterfassung.Zeitkonto zkg in zkjahrliste.ZeitKontoListe)
                    {
                        if (zkg.stundendiffernzmonat < 0 ) negDifference = Arbeitszeiterfassung.Zeitkonto.Summe(zkg.stundendiffernzmonat,negDifference);
                    }

                    //Ausgabe Jahreskonto Personal - Maschine
                    tbDiffJahr.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(Arbeitszeiterfassung.Zeitkonto.Summe(SumJSollJ,negDifference));
                    // WarnFarbe receives true for a negative value, and each difference box is
                    // coloured from its own displayed text.
                    tbDiffJahr.ForeColor = WarnFarbe(Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbDiffJahr.Text) < 0);


                

                    //Ausgabe letzter Monat Personal - Maschine
                    decimal IstFMFehlFM = Arbeitszeiterfassung.Zeitkonto.Summe(Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbFehlFM.Text), Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbIstFM.Text));
                    decimal DiffFMSollFM = Arbeitszeiterfassung.Zeitkonto.Differenz(IstFMFehlFM, Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbSollFM.Text));
                    tbDiffFM.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(DiffFMSollFM);
                    tbDiffFM.ForeColor = WarnFarbe(Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbDiffFM.Text) < 0);

                

                    //Ausgabe akt. Monat Personal-Maschine
                    decimal IstFehl = Arbeitszeiterfassung.Zeitkonto.Summe(Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbFehl.Text), Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbIst.Text));
                    // The current-month difference takes target hours straight from
                    // SollstundenCache again, not from the formatted text in tbSoll.
                    decimal DiffFM = Arbeitszeiterfassung.Zeitkonto.Differenz(IstFehl, SollstundenCache.Get(personal, dtMonatserster, dtMonatsletzter, SollstundenJahrFüllung));
                    tbDiff.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(DiffFM);
                    tbDiff.ForeColor = WarnFarbe(Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbDiff.Text) < 0);

                    //Überstundenberechnung
                    
                    int lastMonth = 0;
                    int iLastmonthdecembeer = 0;
                    // Overtime carry-forward is read for the month before dtLastMonth, which is
                    // the last closed month. January wraps around: a dtLastMonth in January yields
                    // month 12 and the previous year.
                    if (dtLastMonth.Month == 1)
                    {
                        lastMonth = 12;
                        iLastmonthdecembeer = dtLastMonth.Year - 1;
                    }
                    else
                    {
                        lastMonth = dtLastMonth.Month - 1;
                        iLastmonthdecembeer = dtLastMonth.Year;
                    }

                    //Überstundenvortrag 
                    decimal ÜStdVortrg = Arbeitszeiterfassung.Zeitkonto.ÜberstundenVortrag(personal, lastMonth, iLastmonthdecembeer);
                    tbÜberstdVortrag.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(ÜStdVortrg);
                    tbÜberstdVortrag.ForeColor = WarnFarbe(ÜStdVortrg < 0);

                    //Überstundengenommen(abgebucht werden (akt.Monat))
                    decimal ÜStdGenommnen = Convert.ToDecimal(FehlzeitenCache.Get(personal,dtMonatserster,dtMonatsletzter,true,FehlzeittenJahrFüllung));
                    tbÜberstdGenommen.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(ÜStdGenommnen);
                    tbÜberstdGenommen.ForeColor = WarnFarbe(ÜStdGenommnen < 0);

                    //Überstundensaldo
                    tbÜberstdDiff.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(Arbeitszeiterfassung.Zeitkonto.Differenz(ÜStdVortrg, ÜStdGenommnen));
                    tbÜberstdDiff.ForeColor = WarnFarbe(Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbÜberstdDiff.Text) < 0);

                    // The flag is set before the running-balance block, so an exception in that
                    // block still leaves zeitkontogeladen true.
                    zeitkontogeladen = true;

                     
                    

                    // When the database date lies past the open month, the running balance has
                    // three parts: the carry-forward, the open month from its first day up to
                    // today (a range that runs past the month's end), and the following month from
                    // its first day up to today. Each part is Ist plus Fehl minus Soll. With the
                    // open month in April and today in mid-May, the parts are April 1 to today and
                    // May 1 to today.
                    if (DatenbankDTHeute.Date > dtMonatsletzter)
                    {
                        tbStundenSaldoVortrag.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(ÜStdVortrg);

                        tbStundeSaldoLfdMon.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(
                                                Arbeitszeiterfassung.Zeitkonto.Differenz(
                                                Arbeitszeiterfassung.Zeitkonto.Summe(
                                                Convert.ToDecimal(IststundenCache.Get(personal, dtMonatserster, DatenbankDTHeute,false, IstStundenJahrFüllung)),
                                                Convert.ToDecimal(FehlzeitenCache.Get(personal, dtMonatserster, DatenbankDTHeute,false, FehlzeittenJahrFüllung))),
                                                SollstundenCache.Get(personal, dtMonatserster, DatenbankDTHeute, SollstundenJahrFüllung)));


                            tbStundenSaldoFolgeMon.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(
                                                            Arbeitszeiterfassung.Zeitkonto.Differenz(
                                                            Arbeitszeiterfassung.Zeitkonto.Summe(
                                                            Convert.ToDecimal(IststundenCache.Get(personal, new DateTime(dtLastMonthLast.Year, dtLastMonthLast.Month, 1), DatenbankDTHeute,false, IstStundenJahrFüllung)),
                                                            Convert.ToDecimal(FehlzeitenCache.Get(personal, new DateTime(dtLastMonthLast.Year, dtLastMonthLast.Month, 1), DatenbankDTHeute,false, FehlzeittenJahrFüllung))),
                                                            SollstundenCache.Get(personal, new DateTime(dtLastMonthLast.Year, dtLastMonthLast.Month, 1), DatenbankDTHeute, SollstundenJahrFüllung)));

                            // The total adds the three displayed texts, not the unformatted
                            // decimals.
                            tbSSaldoDif.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbStundenSaldoVortrag.Text) + Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbStundeSaldoLfdMon.Text) + Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbStundenSaldoFolgeMon.Text));
                    }
                    else
                    {
                        // While the open month is still running, only its part up to today counts;
                        // the following-month part is shown as zero.
                        tbStundenSaldoVortrag.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(ÜStdVortrg);
                        decimal StundeSaldoLfdMon1 = Convert.ToDecimal(IststundenCache.Get(personal, dtMonatserster, DatenbankDTHeute,false, IstStundenJahrFüllung));
                        decimal StundeSaldoLfdMon2 = Convert.ToDecimal(FehlzeitenCache.Get(personal, dtMonatserster, DatenbankDTHeute,false, FehlzeittenJahrFüllung));
                        decimal StundeSaldoLfdMon3 = SollstundenCache.Get(personal, dtMonatserster, DatenbankDTHeute, SollstundenJahrFüllung);
                        tbStundeSaldoLfdMon.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(Arbeitszeiterfassung.Zeitkonto.Differenz(Arbeitszeiterfassung.Zeitkonto.Summe(StundeSaldoLfdMon1, StundeSaldoLfdMon2), StundeSaldoLfdMon3));
                        tbStundenSaldoFolgeMon.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(0.00m);
                        tbSSaldoDif.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbStundenSaldoVortrag.Text) + Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbStundeSaldoLfdMon.Text));
                    }
                    this.Cursor = Cursors.Default;
                }

                //Mitarbeiter
                if (leiharbeiter != null)
                {
                    // This is an independent if. When both personal and leiharbeiter are set,
                    // these values overwrite the ones written above. Leiharbeiter balances leave
                    // out absence hours, so every difference is Ist minus Soll.
                    this.Cursor = Cursors.WaitCursor;
                    

                    dtLastMonth = leiharbeiter.dtAbschlussmonat.AddMonths(1); //LastMonth - 
                    dtLastMonthLast = leiharbeiter.dtAbschlussmonat.AddMonths(2);
                    iJahr = leiharbeiter.JabJahr + 1; //Abschlussjahr

                    dtMonatserster = new DateTime(dtLastMonth.Year, dtLastMonth.Month, 1);
                    dtMonatsletzter = new DateTime(dtLastMonth.Year, dtLastMonth.Month, DateTime.DaysInMonth(dtLastMonth.Year, dtLastMonth.Month));

                    //Sollstunden
                    tbSollJahr.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(SollstundenCache.Get(leiharbeiter, new DateTime(iJahr, 1, 1), new DateTime(iJahr, 12, 31),SollstundenJahrFüllung));
                    tbSollFM.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(SollstundenCache.Get(leiharbeiter, dtLastMonthLast, new DateTime(dtLastMonthLast.Year, dtLastMonthLast.Month, DateTime.DaysInMonth(dtLastMonthLast.Year, dtLastMonthLast.Month)), SollstundenJahrFüllung));
                    tbSoll.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(SollstundenCache.Get(leiharbeiter, dtMonatserster, dtMonatsletzter, SollstundenJahrFüllung));

                    // Unlike the personal branch, the year-to-date actual-hours query here passes
                    // false as the fourth argument.
                    tbIstJahr.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(leiharbeiter, new DateTime(iJahr, 1, 1), DatenbankDTJetzt,false, IstStundenJahrFüllung)));
                    tbIstFM.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(leiharbeiter, dtLastMonthLast, new DateTime(dtLastMonthLast.Year, dtLastMonthLast.Month, DateTime.DaysInMonth(dtLastMonthLast.Year, dtLastMonthLast.Month)), false, IstStundenJahrFüllung)));
                    tbIst.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(leiharbeiter, dtMonatserster, dtMonatsletzter, false, IstStundenJahrFüllung)));

                    decimal IstJHrSollJ = Arbeitszeiterfassung.Zeitkonto.Differenz(Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbIstJahr.Text), Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbSollJahr.Text));
                    decimal negDifference = 0;
                    

                    Arbeitszeiterfassung.ZeitkontoListe zkjahrliste = new Arbeitszeiterfassung.ZeitkontoListe(leiharbeiter, iJahr);
                    foreach (Arbeitszeiterfassung.Zeitkonto zkg in zkjahrliste.ZeitKontoListe)
                    {
                        if (zkg.stundendiffernzmonat < 0) negDifference = Arbeitszeiterfassung.Zeitkonto.Summe(zkg.stundendiffernzmonat, negDifference);
                    }
         
                    //Ausgabe Jahreskonto Maschine
                    tbDiffJahr.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(Arbeitszeiterfassung.Zeitkonto.Summe(IstJHrSollJ,negDifference));
                    tbDiffJahr.ForeColor = WarnFarbe(Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbDiffJahr.Text) < 0);

                    //Ausgabe letzter Monat - Maschine
                    tbDiffFM.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(Arbeitszeiterfassung.Zeitkonto.Differenz(Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbIstFM.Text), Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbSollFM.Text)));
                    tbDiffFM.ForeColor = WarnFarbe(Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbDiffFM.Text) < 0);

                    //Ausgabe akt. Monat - Maschine
                    tbDiff.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(Arbeitszeiterfassung.Zeitkonto.Differenz(Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbIst.Text), SollstundenCache.Get(leiharbeiter, dtMonatserster, dtMonatsletzter, SollstundenJahrFüllung)));
                    tbDiff.ForeColor = WarnFarbe(Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbDiff.Text) < 0);

                    //Überstundenberechnung
                    DateTime dt = dtLastMonth.AddMonths(-1);
                    int Monat = dt.Month;
                    int Jahr = dt.Year;

                    //Überstundenvortrag 
                    decimal ÜStdVortrg = Arbeitszeiterfassung.Zeitkonto.ÜberstundenVortrag(leiharbeiter, Monat, Jahr); 
                    tbÜberstdVortrag.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(ÜStdVortrg);



                    if (DatenbankDTHeute.Date > dtMonatsletzter)
                    {
                        tbStundenSaldoVortrag.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(ÜStdVortrg);
                        // This is the same three-part running balance as for personal records,
                        // using plain subtraction Ist minus Soll over the same date ranges.
                        tbStundeSaldoLfdMon.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(leiharbeiter, dtMonatserster, DatenbankDTHeute,false, IstStundenJahrFüllung)) - SollstundenCache.Get(leiharbeiter, dtMonatserster, DatenbankDTHeute, SollstundenJahrFüllung));
                        tbStundenSaldoFolgeMon.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(leiharbeiter, new DateTime(dtLastMonthLast.Year, dtLastMonthLast.Month, 1), DatenbankDTHeute,false, IstStundenJahrFüllung)) - SollstundenCache.Get(leiharbeiter, new DateTime(dtLastMonthLast.Year, dtLastMonthLast.Month, 1), DatenbankDTHeute, SollstundenJahrFüllung));
                        // Here the carry-forward is added as the unformatted decimal ÜStdVortrg.
                        // The else branch below reads it back from the text box instead.
                        tbSSaldoDif.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(ÜStdVortrg + Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbStundeSaldoLfdMon.Text) + Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbStundenSaldoFolgeMon.Text));
                    }
                    else
                    {
                        tbStundenSaldoVortrag.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(ÜStdVortrg);
                        tbStundeSaldoLfdMon.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(leiharbeiter, dtMonatserster, DatenbankDTHeute,false, IstStundenJahrFüllung)) - SollstundenCache.Get(leiharbeiter, dtMonatserster, DatenbankDTHeute, SollstundenJahrFüllung));
                        tbStundenSaldoFolgeMon.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(0.00m);
                        tbSSaldoDif.Text = Arbeitszeiterfassung.Zeitkonto.StundenToString(Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbStundenSaldoVortrag.Text) + Arbeitszeiterfassung.Zeitkonto.StringToStunden(tbStundeSaldoLfdMon.Text));
                    }

                    


                    // The loaded flag and the cursor reset come only after all boxes of this
                    // branch are filled.
                    zeitkontogeladen = true;
                    this.Cursor = Cursors.Default;
                }
            }
            catch (Exception exe)
            {
                // Any failure is passed on to the caller. The wait cursor set above is reset
                // on this path.
                this.Cursor = Cursors.Default;
                // A throw without an argument passes the exception on with its original stack
                // trace.
                throw;
            }
        }
    }
}
