/*
 * Computes how much of a resource's shift capacity is taken by booked production orders, day by
 * day over a Monday-to-Sunday week or over a whole calendar month, and collects the resulting
 * Kapazitätswerte entries in tmparraylist. The week and month builders set the shared fields
 * tmpdate and count for each day and call TagesAuslastung. TagesAuslastung reads the current time
 * model's shift, stores the day's total capacity in tmpGesamtKap[count] and hands the shift window
 * to DBanfragen. DBanfragen runs four overlap queries against the booking tables and passes each
 * row to KapazitätswerteGenerieren, which clips the booking to the shift, subtracts break time
 * through PauseBerechnen and splits slices that cross midnight. Each Init call replaces the list,
 * and the month path can pass it to KapazitätsDataset for printing.
 */
using WindowsControlLibrary.Strukturen;
namespace PPS.Ressourcen.Kapazitätsübersicht
{
    public class Kapazitätressourcenauslastung
    {
        /// <summary>
        /// Taken from the logged-in user in the constructor; the user's Datenbankverbindung becomes
        /// dbconn, the connection every query in DBanfragen runs on.
        /// </summary>
        private WindowsControlLibrary.Benutzerverwaltung.User user = null;
        public IRessourcenInterface tmpIressource = null;

        private DatabaseLibrary.DB_Connection dbconn = null;

        /// <summary>
        /// Total capacity per day slot, indexed by count. The constructor creates 31 slots, which
        /// the week path reuses; MonatsAuslastungsAufbau replaces the array with one slot per day
        /// of the month. KapazitätswerteGenerieren reads the slots around count to size the
        /// after-midnight part of a split booking.
        /// </summary>
        private int[] tmpGesamtKap;

        /// <summary>
        /// Day currently being processed. The builders move it forward one day per loop pass, and
        /// TagesAuslastung, PauseBerechnen and KapazitätswerteGenerieren all read it, so it must be
        /// set before any of them runs.
        /// </summary>
        private System.DateTime tmpdate;

        private System.DateTime tmpWochenbeginn;

        private System.DateTime tmpMonatsbeginn;

        /// <summary>
        /// Slot of tmpdate in tmpGesamtKap: 0 for the Monday of the week or the 1st of the month,
        /// then one more per day.
        /// </summary>
        private int count;

        /// <summary>
        /// Result list. Each Init call replaces it, and every entry of a build is appended here,
        /// including both halves of a split booking.
        /// </summary>
        private System.Collections.Generic.List<Kapazitätswerte> tmparraylist;

        private KapazitätsDataset kapDataset;

        private WindowsControlLibrary.BaseControls.ZephirDatePicker ucDatePicker;

        public System.Collections.Generic.List<Kapazitätswerte> TmpArrayList
        {
            get
            {
                return tmparraylist;
            }
        }

        /// <summary>
        /// When no user is logged in, the constructor returns before dbconn, the date picker and
        /// the 31-slot array are assigned, so these fields keep their null values.
        /// </summary>
        public Kapazitätressourcenauslastung()
        {
            //Datenbankverbindung anfordern
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
            {
                return;
            }
            else
            {
                this.user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
                this.dbconn = this.user.Datenbankverbindung;
            }
            ucDatePicker = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            tmpGesamtKap = new int[31];
        }

        /// <summary>
        /// Builds the week that contains the passed picker's date. The picker replaces the field
        /// because WochenAuslastungsAufbau reads the date from the field. A null resource stores
        /// and returns null instead of a list.
        /// </summary>
        public System.Collections.Generic.List<Kapazitätswerte> InitKapazitätressourcenauslastung(IRessourcenInterface ressourcenInterface, WindowsControlLibrary.BaseControls.ZephirDatePicker tmpDatePicker)
        {
            this.ucDatePicker = tmpDatePicker;

            if (ressourcenInterface == null)
            {
                return tmparraylist = null;
            }
            else
                tmparraylist = new System.Collections.Generic.List<Kapazitätswerte>();

            // Fills tmparraylist for all seven days; the loop below then sets dateReferenz on each
            // entry.
            WochenAuslastungsAufbau(ressourcenInterface);

            int WochenZähler;
            System.Collections.Generic.List<Kapazitätswerte> ListWoche;
            System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Kapazitätswerte>> WochenDictionary = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Kapazitätswerte>>();

            int[] tmpMaxWochenKap = new int[7];
            int[] tmpMaxAktWochenKap = new int[7];
            System.DateTime[] tmpAktDatum = new System.DateTime[7];

            foreach (Kapazitätswerte aktWert in tmparraylist)
            {
                WochenZähler = (int)(aktWert.DateVon.Equals(System.DateTime.MinValue) ? aktWert.Schichtbeginn.DayOfWeek : aktWert.DateVon.DayOfWeek);

                if (!WochenDictionary.TryGetValue(WochenZähler, out ListWoche))
                {
                    ListWoche = new System.Collections.Generic.List<Kapazitätswerte>();
                    WochenDictionary.Add(WochenZähler, ListWoche);
                }
                ListWoche.Add(aktWert);

                tmpMaxAktWochenKap[WochenZähler] += aktWert.TeilTagesAuslastungsMinuten;
                tmpMaxWochenKap[aktWert.Schichtbeginn.DayOfWeek.GetHashCode()] = aktWert.TagesKapa;
                // dateReferenz is the day under which an entry is filed. It is the booking's start
                // day when that lies after the shift's start day, otherwise the shift's start day.
                // For example, a booking starting at 02:00 within a shift that began at 22:00 the
                // evening before gets the later day. Entries without a booking have DateVon at
                // MinValue and use the shift day.
                if (!aktWert.DateVon.Equals(System.DateTime.MinValue))
                {
                    if (aktWert.DateVon.Date > aktWert.Schichtbeginn.Date)
                    {
                        aktWert.dateReferenz = aktWert.DateVon.Date;
                        continue;
                    }
                }
                aktWert.dateReferenz = aktWert.Schichtbeginn.Date;
            }

            return tmparraylist;
        }

        /// <summary>
        /// Builds the month that contains TmpDate. The date is first written into the instance's
        /// picker, from which MonatsAuslastungsAufbau reads it. A null resource leaves the previous
        /// list and tmpIressource unchanged. With Drucken set and at least one entry, the month is
        /// opened as a print preview.
        /// </summary>
        public void InitKapazitätMonatauslastung(IRessourcenInterface RessourcenInterface, DatabaseLibrary.ZephirDate TmpDate, bool Drucken)
        {
            ucDatePicker.ZephirValue = (DatabaseLibrary.ZephirDate)TmpDate.Date;
            if (RessourcenInterface == null)
            {
                return;
            }
            else
                tmparraylist = new System.Collections.Generic.List<Kapazitätswerte>();
            tmpIressource = RessourcenInterface;

            MonatsAuslastungsAufbau(RessourcenInterface, Drucken);
        }

        /// <summary>
        /// Adds the entries for the single day tmpdate at slot count. Only the first time model
        /// that IsAktuell reports for tmpdate is used, because the loop breaks or returns after
        /// handling it. If no model is current, one all-zero entry is added after the loop.
        /// </summary>
        private void TagesAuslastung(IRessourcenInterface ressourcenInterface)
        {
            // Stays 0 within this method, so the day's total is made up only of target capacity
            // plus the shift deviation and the extra deviation.
            int tmpExtraKapazität = 0;
            int[] tmpSollkapazität = new int[31];
            int[] tmpAbweichung = new int[31];
            int[] tmpExtraAbweichung = new int[31];
            int WoNr = 0;
            // Set as soon as a current time model is found. While it is false after the loop, the
            // day gets an entry with every capacity at 0.
            bool bNoWorkTime = false;

            foreach (PPS.Planung.Technologien.Zeitplanung.Zeitmodell zeitmodell in ressourcenInterface.ZeitPlanungObjekt.ZeitmodellCollection)
            {
                if (zeitmodell.IsAktuell(tmpdate))
                {
                    bNoWorkTime = true;
                    // Only the first planning object supplies the day's capacity, since the loop
                    // breaks after one pass. Abweichung is called on its shift calendar before the
                    // capacity and deviation reads. For example, a target of 480, a deviation of
                    // -60 and an extra deviation of 30 give tmpGesamtKap[count] = 450.
                    foreach (PPS.Planung.Technologien.Zeitplanung.EinsatzplanungObjekt objekt in zeitmodell.EinsatzplanungCollection)
                    {
                        Betriebskalender.Betriebskalendar.Betriebskalendar cal = objekt.AktSchicht;
                        cal.Abweichung(objekt.AktSchicht.KnotenID.ToString(), false, objekt.WoTag.ToString(), false, objekt.WoNr);
                        tmpSollkapazität[count] = objekt.AktSchicht.TagKapazitaet((int)tmpdate.DayOfWeek, tmpdate);
                        tmpAbweichung[count] = objekt.AktSchicht.TagSchichtenAbweichung(tmpdate);
                        tmpExtraAbweichung[count] = objekt.AktSchicht.Extra_TagSchichtenAbweichung(tmpdate);
                        tmpGesamtKap[count] = tmpSollkapazität[count] + tmpExtraKapazität + tmpAbweichung[count] + tmpExtraAbweichung[count];
                        break;
                    }

                    PPS.Planung.Kapazitätsplanung.Schichttag tagesschicht = null;
                    foreach (PPS.Planung.Technologien.Zeitplanung.EinsatzplanungObjekt objekt in zeitmodell.EinsatzplanungCollection)
                    {
                        // Maps DayOfWeek, where Sunday is 0, to 1..7 with Monday as 1 and Sunday
                        // as 7, the numbering WoTag is compared with. WoNr comes from AktWoNummer
                        // applied to the distance in weeks from the model's Beginn to tmpdate. It
                        // stays 0 if the collection is empty.
                        int WochenTag = (tmpdate.DayOfWeek == System.DayOfWeek.Sunday) ? 7 : (int)tmpdate.DayOfWeek;
                        WoNr = zeitmodell.AktWoNummer(zeitmodell.AbstandWochen(tmpdate, zeitmodell.Beginn));
                        if (objekt.WoTag == WochenTag)
                        {
                            Betriebskalender.Betriebskalendar.Betriebskalendar cal = objekt.AktSchicht;
                            // The calendar arrays are 0-based by weekday, so Monday reads index 0
                            // and Sunday index 6. That weekday's shift bounds and its two break
                            // windows form the Schichttag whose start and end DBanfragen uses.
                            WochenTag--;
                            tagesschicht = new PPS.Planung.Kapazitätsplanung.Schichttag(tmpdate, cal.Von_k[WochenTag], cal.Bis_k[WochenTag],
                                                                             cal.P_von1[WochenTag],
                                                                             cal.P_bis1[WochenTag],
                                                                             cal.P_von2[WochenTag],
                                                                             cal.P_bis2[WochenTag]);
                            break;
                        }
                    }

                    // With no shift on this weekday, a single value with zero usage is added and
                    // the method returns. The index is slot count, where the arrays were filled.
                    if (tagesschicht == null)
                    {
                        int shchicht = count;
                        Kapazitätswerte Wert = new Kapazitätswerte();
                        Wert.Schichtbeginn = tmpdate;
                        Wert.Schichtende = tmpdate;
                        Wert.TagesKapa = tmpSollkapazität[shchicht];
                        Wert.ExtraKapa = tmpExtraKapazität;
                        Wert.WochenNr = WoNr;
                        Wert.GesamtKapa = tmpGesamtKap[shchicht];
                        Wert.TeilTagesAuslastungsMinuten = 0;
                        tmparraylist.Add(Wert);
                        return;
                    }

                    // Bookings overlapping the shift window become entries. The target capacity
                    // and the deviations are passed along so that every entry carries the same day
                    // values.
                    DBanfragen(ressourcenInterface.RessourcenHeaderID, ressourcenInterface.Bezeichnung, ressourcenInterface.StrukturTyp.ToString(),
                               tagesschicht.Schichtbeginn,
                               tagesschicht.Schichtende,
                               tmpSollkapazität[count],
                               tmpAbweichung[count],
                               tmpExtraKapazität,
                               tmpExtraAbweichung[count], WoNr);

                    // Later time models are not examined once one current model has been
                    // processed.
                    break;
                }
            }
            if (!bNoWorkTime)
            {
                Kapazitätswerte Wert = new Kapazitätswerte();
                Wert.Schichtbeginn = tmpdate;
                Wert.Schichtende = tmpdate;
                Wert.TagesKapa = 0;
                Wert.ExtraKapa = 0;
                Wert.TagesKapaAbweichung = 0;
                Wert.GesamtKapa = 0;
                Wert.WochenNr = WoNr;
                Wert.TeilTagesAuslastungsMinuten = 0;
                tmparraylist.Add(Wert);
            }
        }

        /// <summary>
        /// Nothing is built and the list stays empty when the picker holds no value.
        /// </summary>
        private void WochenAuslastungsAufbau(IRessourcenInterface RessourcenInterface)
        {
            if (ucDatePicker.ZephirValue != null)
            {
                this.tmpdate = ucDatePicker.ZephirValue.Date;

                // Subtracting DayOfWeek steps back to Sunday, and adding one day gives Monday. A
                // Wednesday (3) goes back 3 days to Sunday, then forward to Monday. A Sunday (0)
                // does not move back and becomes the following Monday.
                this.tmpdate = this.tmpdate.AddDays(-(int)this.tmpdate.DayOfWeek);

                this.tmpdate = this.tmpdate.AddDays(1);
                tmpWochenbeginn = tmpdate;

                // count runs 0..6, so this path writes only the first seven of the 31 slots in
                // tmpGesamtKap.
                for (int i = 0; i < 7; i++)
                {
                    this.count = i;

                    TagesAuslastung(RessourcenInterface);
                    this.tmpdate = this.tmpdate.AddDays(1);
                }
            }
        }

        /// <summary>
        /// Runs the same per-day loop as the week path, over every day of the picker's month, then
        /// optionally prints the result.
        /// </summary>
        private void MonatsAuslastungsAufbau(IRessourcenInterface RessourcenInterface, bool Drucken)
        {
            if (ucDatePicker.ZephirValue == null)
            {
                return;
            }

            int nMonthDays;
            tmpdate = ucDatePicker.ZephirValue.Date;
            // Subtracting Day reaches the last day of the previous month, and adding one day gives
            // the 1st. For the 17th, minus 17 lands on the previous month's last day, and plus 1
            // on the 1st.
            tmpdate = tmpdate.AddDays(-tmpdate.Day);
            tmpdate = tmpdate.AddDays(1);
            tmpMonatsbeginn = this.tmpdate;

            System.Globalization.Calendar calendar = System.Globalization.CultureInfo.CurrentCulture.Calendar;
            int CalendarWeek = calendar.GetWeekOfYear(tmpdate, System.Globalization.CalendarWeekRule.FirstFourDayWeek, System.DayOfWeek.Monday);

            nMonthDays = calendar.GetDaysInMonth(tmpdate.Year, tmpdate.Month);
            // A fresh array sized to the month, 28 to 31 slots, so count runs 0..n-1. Because the
            // days are filled in order, every slot after count is still 0 when a day is processed.
            tmpGesamtKap = new int[nMonthDays];

            for (int i = 0; i < calendar.GetDaysInMonth(tmpMonatsbeginn.Year, tmpMonatsbeginn.Month); i++)
            {
                this.count = i;

                TagesAuslastung(RessourcenInterface);
                this.tmpdate = this.tmpdate.AddDays(1);
            }

            // KapazitätsDataset turns the list into the report tables, and Drucken opens the
            // preview.
            if (Drucken && tmparraylist.Count != 0)
            {
                kapDataset = new KapazitätsDataset();
                kapDataset.KapazitätsÜbersicht(RessourcenInterface, tmparraylist, tmpMonatsbeginn);
                kapDataset.Drucken();
            }
        }

        private int DayofWeekBefore(System.DateTime aktdate)
        {
            System.DateTime datum = aktdate;
            datum = aktdate.AddDays(-1);
            return (int)datum.DayOfWeek;
        }

        /// <summary>
        /// Returns the largest GesamtKapa in the list, and 0 for a null or empty list. Since the
        /// start value is 0, a list holding only negative totals also yields 0. Any exception is
        /// rethrown as an ApplicationException that keeps only the original message.
        /// </summary>
        public int HöchstWochenKapa(System.Collections.Generic.List<Kapazitätswerte> aktarray)
        {
            int HöchsteWochenkapa = 0;
            try
            {
                if (aktarray == null)
                {
                    return HöchsteWochenkapa = 0;
                }

                if (aktarray.Count != 0)
                {
                    for (int i = 0; i < aktarray.Count; i++)
                    {
                        if (HöchsteWochenkapa < aktarray[i].GesamtKapa)
                        {
                            HöchsteWochenkapa = aktarray[i].GesamtKapa;
                        }
                    }
                }
            }
            catch (System.Exception exc)
            {
                throw new System.ApplicationException(exc.Message);
            }
            return HöchsteWochenkapa;
        }

        /// <summary>
        /// Uses the same Monday calculation as WochenAuslastungsAufbau, so both agree on the week
        /// start. With no picker or no value, the current time is returned rather than a Monday.
        /// </summary>
        public System.DateTime Wochenbeginn(WindowsControlLibrary.BaseControls.ZephirDatePicker TmpDatepicker)
        {
            if (TmpDatepicker == null || TmpDatepicker.ZephirValue == null)
            {
                return System.DateTime.Now;
            }
            else
            {
                System.DateTime Wochenbeginn = TmpDatepicker.ZephirValue.Date;
                Wochenbeginn = Wochenbeginn.AddDays(-(int)Wochenbeginn.DayOfWeek);

                Wochenbeginn = Wochenbeginn.AddDays(1);
                return Wochenbeginn;
            }
        }

        /// <summary>
        /// Returns the break minutes PausenzeitBerechnung reports for the span von..bis. The span
        /// is matched against the two break windows of tmpdate's weekday, taken from the first
        /// current time model that has a planning object for that weekday. The weekday comes from
        /// the field tmpdate, not from von or bis. The result is 0.0 when nothing matches.
        /// </summary>
        public double PauseBerechnen(IRessourcenInterface ressourcenInterface, string von, string bis)
        {
            int WochenTag = (tmpdate.DayOfWeek == System.DayOfWeek.Sunday) ? 7 : (int)tmpdate.DayOfWeek;
            foreach (PPS.Planung.Technologien.Zeitplanung.Zeitmodell zeitmodell in ressourcenInterface.ZeitPlanungObjekt.ZeitmodellCollection)
            {
                if (zeitmodell.IsAktuell(tmpdate))
                {
                    foreach (PPS.Planung.Technologien.Zeitplanung.EinsatzplanungObjekt objekt in zeitmodell.EinsatzplanungCollection)
                    {
                        if (objekt.WoTag == WochenTag)
                        {

                            Betriebskalender.Betriebskalendar.Betriebskalendar cal = objekt.AktSchicht;
                            // WochenTag - 1 turns the 1..7 weekday into the 0-based index of the
                            // calendar's break arrays.
                            return System.Convert.ToDouble(objekt.AktSchicht.PausenzeitBerechnung(cal.P_von1[WochenTag - 1], cal.P_bis1[WochenTag - 1], cal.P_von2[WochenTag - 1], cal.P_bis2[WochenTag - 1], von, bis, false));
                        }
                    }
                }
            }
            return 0.0;
        }

        /// <summary>
        /// Collects the bookings of resource ressourcenHeaderID that overlap the shift window, one
        /// query per kind of overlap, and turns each row into entries. gesamtkap starts at
        /// tagesKap, and each entry subtracts its used minutes through the ref parameter.
        /// </summary>
        private void DBanfragen(int ressourcenHeaderID, string ressourenBezeichnung, string StrukturTyp, System.DateTime schichtbeginn,
                               System.DateTime schichtende, int tagesKap, int tagesKapAbweichung,
                               int extraTagesKap, int extraTagesKapAbweichung, int WoNr)
        {
            int gesamtkap = tagesKap;
            // Shared select and joins. Each booking is tied to the resource through
            // ressourcenzuordnung, and to its production order and operation. KomponentenName2 is
            // the booking label from the position where LOCATE finds 'Arbeitsgang:'.
            string tmpStmtFeld = "SELECT rb.dateVon,rb.dateBis,feau.aAuftragnummer,feau.eArt,rb.Color,rb.aBezeichnung,arbg.aBezeichnung AS KomponentenName,SUBSTRING(rb.aLabelbezeichnung,LOCATE('Arbeitsgang:',rb.aLabelbezeichnung)) AS KomponentenName2 FROM ressourcenbelegung rb "
                               + "JOIN ressourcenzuordnung rz ON rb.RessourcenBelegungsID=rz.RessourcenBelegungsID AND rz.RessourcenHeaderID=" + ressourcenHeaderID.ToString()
                               + " JOIN fertigungsauftrag feau ON feau.AuftragID=rb.FEAUID"
                               + " JOIN techPosition tpos ON rb.PosID=tpos.PositionID"
                               + " JOIN arbeitsgang arbg ON arbg.ArbeitsgangID=tpos.KomponentID"
                               + " WHERE ";

            // Case 1: the booking starts before the shift and ends after it, so it covers the
            // whole shift. The four conditions split on start before or not before schichtbeginn
            // and on end after or not after schichtende, so no booking matches two of them.
            string tmpStmtBereich1 = "rb.dateVon < " + DatabaseLibrary.DbTools.DateTimeToDBValueApostr(schichtbeginn)
                                + " AND rb.dateBis > " + DatabaseLibrary.DbTools.DateTimeToDBValueApostr(schichtende);

            using (DatabaseLibrary.DataReaderEx rd = dbconn.getResultReaderEx(tmpStmtFeld + tmpStmtBereich1))
            {
                while (rd.Read())
                {
                    KapazitätswerteGenerieren(1, ressourcenHeaderID, ressourenBezeichnung, StrukturTyp,
                                              schichtbeginn, schichtende, tagesKap, tagesKapAbweichung,
                                              extraTagesKap, extraTagesKapAbweichung, WoNr, rd, ref gesamtkap);
                }
            }

            // Case 2: the booking started before the shift and ends inside it, or exactly at its
            // end.
            string tmpStmtBereich2 = "rb.dateVon < " + DatabaseLibrary.DbTools.DateTimeToDBValueApostr(schichtbeginn)
                                + " AND rb.dateBis > " + DatabaseLibrary.DbTools.DateTimeToDBValueApostr(schichtbeginn)
                                + " AND rb.dateBis <= " + DatabaseLibrary.DbTools.DateTimeToDBValueApostr(schichtende);

            using (DatabaseLibrary.DataReaderEx rd = dbconn.getResultReaderEx(tmpStmtFeld + tmpStmtBereich2))
            {
                while (rd.Read())
                {
                    KapazitätswerteGenerieren(2, ressourcenHeaderID, ressourenBezeichnung, StrukturTyp,
                                              schichtbeginn, schichtende, tagesKap, tagesKapAbweichung,
                                              extraTagesKap, extraTagesKapAbweichung, WoNr, rd, ref gesamtkap);
                }
            }

            // Case 3: the booking starts inside the shift, or exactly at its beginning, and runs
            // past its end.
            string tmpStmtBereich3 = "rb.dateVon >= " + DatabaseLibrary.DbTools.DateTimeToDBValueApostr(schichtbeginn)
                                + " AND rb.dateVon < " + DatabaseLibrary.DbTools.DateTimeToDBValueApostr(schichtende)
                                 + " AND rb.dateBis > " + DatabaseLibrary.DbTools.DateTimeToDBValueApostr(schichtende);

            using (DatabaseLibrary.DataReaderEx rd = dbconn.getResultReaderEx(tmpStmtFeld + tmpStmtBereich3))
            {
                while (rd.Read())
                {
                    KapazitätswerteGenerieren(3, ressourcenHeaderID, ressourenBezeichnung, StrukturTyp,
                                              schichtbeginn, schichtende, tagesKap, tagesKapAbweichung,
                                              extraTagesKap, extraTagesKapAbweichung, WoNr, rd, ref gesamtkap);
                }
            }

            // Case 4: the booking lies within the shift, with both bounds included.
            string tmpStmtBereich4 = "rb.dateVon >= " + DatabaseLibrary.DbTools.DateTimeToDBValueApostr(schichtbeginn)
                                 + " AND rb.dateBis <= " + DatabaseLibrary.DbTools.DateTimeToDBValueApostr(schichtende);

            using (DatabaseLibrary.DataReaderEx rd = dbconn.getResultReaderEx(tmpStmtFeld + tmpStmtBereich4))
            {
                while (rd.Read())
                {
                    KapazitätswerteGenerieren(4, ressourcenHeaderID, ressourenBezeichnung, StrukturTyp,
                                              schichtbeginn, schichtende, tagesKap, tagesKapAbweichung,
                                              extraTagesKap, extraTagesKapAbweichung, WoNr, rd, ref gesamtkap);
                }
            }

            // When the four queries subtracted nothing in total, for example because no booking
            // overlaps the shift, case 5 adds one entry without booking data so that the day still
            // appears in the list.
            if (gesamtkap == tagesKap)
            {
                KapazitätswerteGenerieren(5, ressourcenHeaderID, ressourenBezeichnung, StrukturTyp,
                                  schichtbeginn, schichtende, tagesKap, tagesKapAbweichung,
                                  extraTagesKap, extraTagesKapAbweichung, WoNr, null, ref gesamtkap);
            }
        }

        /// <summary>
        /// Turns one booking row into one entry, or into two when the clipped booking crosses
        /// midnight, and appends them to tmparraylist while subtracting the used minutes from
        /// kapazität. With Fall 5, rd is null and an entry without booking data is made. Fall
        /// selects which ends of the booking are clipped to the shift.
        /// </summary>
        private void KapazitätswerteGenerieren(int Fall, int ressourcenHeaderID, string ressourenBezeichnung, string StrukturTyp, System.DateTime schichtbeginn,
                               System.DateTime schichtende, int tagesKap, int tagesKapAbweichung,
                               int extraTagesKap, int extraTagesKapAbweichung, int WoNr, DatabaseLibrary.DataReaderEx rd, ref int kapazität)
        {
            Kapazitätswerte neuerWert = new Kapazitätswerte();

            if (Fall != 5)
            {
                neuerWert.Farbe = rd.GetInt32("Color");
                neuerWert.DateVon = rd.GetDateTime("dateVon");
                neuerWert.DateBis = rd.GetDateTime("dateBis");

                // Informationen vom FA und Position holen
                neuerWert.FertigungsauftragsNr = rd.GetInt32("aAuftragnummer");
                neuerWert.FertigungsauftragsTyp = WindowsControlLibrary.Interfaces.FertigungsauftragArt.GetByID(rd.GetInt16("eArt"));

                // Prefers the operation name from the booking label: the text up to the first line
                // break, minus its first 13 characters (the 12-character 'Arbeitsgang:' and one
                // more), trimmed. If the label does not start that way, the joined operation name
                // is used instead.
                string ArbeitsgangsBezeichnung = rd.GetString("KomponentenName2");

                if (ArbeitsgangsBezeichnung.StartsWith("Arbeitsgang:"))
                {
                    string[] tmpArgBez = ArbeitsgangsBezeichnung.Split('\n');
                    if (tmpArgBez.Length > 0)
                        neuerWert.Arbeitsgangbezeichnung = tmpArgBez[0].Substring(13).Trim();
                }
                if (neuerWert.Arbeitsgangbezeichnung == null)
                    neuerWert.Arbeitsgangbezeichnung = rd.GetString("KomponentenName");

                neuerWert.StrukturTyp = StrukturTyp;
            }
            neuerWert.RessourcenHeaderID = ressourcenHeaderID;
            neuerWert.RessourcenBezeichung = ressourenBezeichnung;
            

            neuerWert.TagesKapaAbweichung = tagesKapAbweichung;
            neuerWert.TagesKapa = tagesKap;
            neuerWert.ExtraKapa = extraTagesKap;
            neuerWert.ExtraKapaAbweichung = extraTagesKapAbweichung;
            // GesamtKapa is the sum of the four passed values. For example, 480, -60, 0 and 30
            // give 450.
            neuerWert.GesamtKapa = tagesKap + tagesKapAbweichung + extraTagesKap + extraTagesKapAbweichung;

            neuerWert.Schichtbeginn = schichtbeginn;
            neuerWert.Schichtende = schichtende;
            neuerWert.WochenNr = WoNr;

            // The _org fields keep the full shift window, because the after-midnight entry below
            // gets its own Schichtbeginn.
            neuerWert.schichtbeginn_org = schichtbeginn;
            neuerWert.schichtende_org = schichtende;


            // Minutes are counted only for booking rows on days with a nonzero target capacity.
            // Otherwise the entry carries 0 and kapazität is not changed.
            if ((neuerWert.TagesKapa != 0) && (Fall != 5))
            {
                System.DateTime beg, end;
                // Clips the booking to the shift: cases 1 to 4 replace each booking end that lies
                // outside the shift with the shift boundary. In case 2, a booking from 06:00 to
                // 10:00 against a shift from 08:00 to 16:00 counts from 08:00 to 10:00.
                switch (Fall)
                {
                    case 1: beg = neuerWert.Schichtbeginn; end = neuerWert.Schichtende; break;
                    case 2: beg = neuerWert.Schichtbeginn; end = neuerWert.DateBis; break;
                    case 3: beg = neuerWert.DateVon; end = neuerWert.Schichtende; break;
                    case 4: beg = neuerWert.DateVon; end = neuerWert.DateBis; break;
                    default: beg = System.DateTime.MinValue; end = System.DateTime.MinValue; break;
                }

                if (beg.Date == end.Date)
                {
                    // ts is negative, so negating its sum with the break gives elapsed time minus
                    // break: 08:00 to 12:00 with 30 break minutes gives -(-240 + 30) = 210. The
                    // breaks are looked up on a resource newly created from the header ID, with
                    // TimeOfDay strings such as 08:00:00.
                    System.TimeSpan ts = beg - end;
                    neuerWert.TeilTagesAuslastungsMinuten = System.Convert.ToInt32(
                        -(ts.TotalMinutes + PauseBerechnen(RessourcenFactory.CreateRessource(ressourcenHeaderID), beg.TimeOfDay.ToString(), end.TimeOfDay.ToString())));
                    kapazität -= neuerWert.TeilTagesAuslastungsMinuten;
                }
                else
                {
                    // neuerWert2 is the part after midnight, filed under the day the shift ends.
                    // Its Schichtbeginn is midnight of that day, and its DateVon is midnight of
                    // the booking's end day. It copies neuerWert's booking and resource data.
                    Kapazitätswerte neuerWert2 = new Kapazitätswerte();
                    neuerWert2.Arbeitsgangbezeichnung = neuerWert.Arbeitsgangbezeichnung;
                    neuerWert2.ArbeitsgangID = neuerWert.ArbeitsgangID;
                    neuerWert2.DateBis = neuerWert.DateBis;
                    neuerWert2.DateVon = neuerWert.DateBis.Date;
                    neuerWert2.ExtraKapa = neuerWert.ExtraKapa;
                    neuerWert2.ExtraKapaAbweichung = neuerWert.ExtraKapaAbweichung;
                    neuerWert2.Farbe = neuerWert.Farbe;
                    neuerWert2.FertigungsauftragsNr = neuerWert.FertigungsauftragsNr;
                    neuerWert2.FertigungsauftragsTyp = neuerWert.FertigungsauftragsTyp;
                    neuerWert2.RessourcenBezeichung = neuerWert.RessourcenBezeichung;
                    neuerWert2.RessourcenHeaderID = neuerWert.RessourcenHeaderID;
                    neuerWert2.RessourcenID = neuerWert.RessourcenID;
                    neuerWert2.Schichtbeginn = neuerWert.Schichtende.Date;
                    neuerWert2.Schichtende = neuerWert.Schichtende;
                    neuerWert2.StrukturTyp = neuerWert.StrukturTyp;
                    neuerWert2.TagesKapaAbweichung = neuerWert.TagesKapaAbweichung;
                    neuerWert2.WochenNr = neuerWert.WochenNr;

                    neuerWert2.schichtbeginn_org = neuerWert.Schichtbeginn;
                    neuerWert2.schichtende_org = neuerWert.Schichtende;
                

                    System.DateTime TempDate = neuerWert2.Schichtbeginn;
                    // The slot is taken relative to count, the slot of tmpdate, and the index then
                    // subtracts 1, so the first read is the slot of the day before TempDate.
                    int shchicht = count + (TempDate - tmpdate.Date).Days;
                    int TegesKapa = tmpGesamtKap[shchicht - 1];
                   
                    TempDate= TempDate.AddDays(1);

                    shchicht = count + (TempDate - tmpdate.Date).Days;
                    // The slot before, which holds the day's total, is used when the slot after
                    // lies beyond the array or is still 0. Otherwise neuerWert's capacities are
                    // copied. For count 4 and a shift ending the next day, slot 4 is read and slot
                    // 5 is checked.
                    if (shchicht - 1 >= tmpGesamtKap.Length || tmpGesamtKap[shchicht - 1] == 0)
                    {
                        neuerWert2.GesamtKapa = TegesKapa;
                        neuerWert2.TagesKapa = TegesKapa;
                    }
                    else
                    {
                        neuerWert2.GesamtKapa = neuerWert.GesamtKapa;
                        neuerWert2.TagesKapa = neuerWert.TagesKapa;
                    }

                    // The first half runs from the clipped start to midnight. For example, 22:00
                    // to 24:00 is 120 minutes minus whatever PauseBerechnen returns.
                    System.DateTime A = beg;
                    // B is midnight of the next day, so B.TimeOfDay is passed to PauseBerechnen as
                    // 00:00:00.
                    System.DateTime B = beg.Date.AddDays(1);
                    System.TimeSpan ts = B - A;

                    neuerWert.TeilTagesAuslastungsMinuten = System.Convert.ToInt32(ts.TotalMinutes
                        - PauseBerechnen(RessourcenFactory.CreateRessource(ressourcenHeaderID), A.TimeOfDay.ToString(), B.TimeOfDay.ToString()));
                    kapazität -= neuerWert.TeilTagesAuslastungsMinuten;

                    // Second half: from midnight of the clipped end day to the clipped end. For
                    // example, 00:00 to 06:00 is 360 minutes minus breaks. Both halves are
                    // subtracted from kapazität.
                    A = end.Date;
                    B = end;
                    ts = B - A;

                    neuerWert2.TeilTagesAuslastungsMinuten = System.Convert.ToInt32(ts.TotalMinutes
                        - PauseBerechnen(RessourcenFactory.CreateRessource(ressourcenHeaderID), A.TimeOfDay.ToString(), B.TimeOfDay.ToString()));
                    kapazität -= neuerWert2.TeilTagesAuslastungsMinuten;


                    // The after-midnight entry is appended before neuerWert, so it comes ahead of
                    // the first half in the list.
                    tmparraylist.Add(neuerWert2);
                }
            }
            else
                neuerWert.TeilTagesAuslastungsMinuten = 0;

            tmparraylist.Add(neuerWert);
        }
    }
}
