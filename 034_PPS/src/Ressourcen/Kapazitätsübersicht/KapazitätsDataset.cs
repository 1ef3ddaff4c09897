/*
 * Turns a month's list of Kapazitätswerte into a three-table DataSet for the capacity report and
 * opens it in a print preview. KapazitätsÜbersicht walks the month day by day. For each day it
 * adds a calendar-week row when the week changes, one day row with target, actual and used
 * capacity, and one detail row for each entry with used minutes. Drucken then hands the DataSet
 * and the two form parameters to the preview form. The fields tmpKW and tmpdate carry the last
 * week and day written from one loop pass to the next.
 */
namespace PPS.Ressourcen.Kapazitätsübersicht
{
    #region usings
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;

    using WindowsControlLibrary.Benutzerverwaltung;

    using FormularModul;
    #endregion

    public class KapazitätsDataset
    {
        #region private Members

        /// <summary>
        /// Last calendar week and last shift day written. They start at 0 and at the default
        /// DateTime, so the first matching entry opens both a week row and a day row.
        /// </summary>
        int tmpKW;
        int tmpTagesID;
        System.DateTime tmpdate;
        System.DateTime monatsbeginn;
        System.DateTime monatsende;
        DataSet ds;

        /// <summary>
        /// Report parameters, created from the resource when the first entry matches a day of the
        /// month.
        /// </summary>
        FormParam fpRessourcentyp;
        FormParam fpRessourcenBezeichnung;

        #endregion

        public KapazitätsDataset()
        {
            
            tmpTagesID = 0;
        }

        #region public Methods
        /// <summary>
        /// tmpDatetag must be the first of the month at midnight, because it is compared with
        /// Schichtbeginn.Date. Each day scans the whole list, so the work grows with the number of
        /// days times the number of entries.
        /// </summary>
        public void KapazitätsÜbersicht(IRessourcenInterface ressourcenInterface, System.Collections.Generic.List<Kapazitätswerte> tmpWochenWerte, System.DateTime tmpDatetag)
        {
            ds = new System.Data.DataSet("KapazitätsÜbersicht");

            DataTable dtTableMoWo = new DataTable("dtMoWoübersicht");
            dtTableMoWo.Columns.Add("KW", System.Type.GetType("System.Int32"));
            dtTableMoWo.Columns.Add("MonatVon", System.Type.GetType("System.DateTime"));
            dtTableMoWo.Columns.Add("MonatBis", System.Type.GetType("System.DateTime"));
            ds.Tables.Add(dtTableMoWo);

            DataTable dtWoTagesWerte = new DataTable("dtWoTagesWerte");
            dtWoTagesWerte.Columns.Add("KWdesTag", System.Type.GetType("System.Int32"));
            dtWoTagesWerte.Columns.Add("SollTagesKapa", System.Type.GetType("System.Int32"));
            dtWoTagesWerte.Columns.Add("IstTagesKapa", System.Type.GetType("System.Int32"));
            dtWoTagesWerte.Columns.Add("GenutzteTagesKapa", System.Type.GetType("System.Int32"));
            dtWoTagesWerte.Columns.Add("TagID", System.Type.GetType("System.Int32"));
            dtWoTagesWerte.Columns.Add("TagTypID", System.Type.GetType("System.String"));
            dtWoTagesWerte.Columns.Add("TagDatum", System.Type.GetType("System.DateTime"));
            ds.Tables.Add(dtWoTagesWerte);

            // Beziihung 

            ds.Relations.Add(new System.Data.DataRelation("KWzuKWdesTag", dtTableMoWo.Columns["KW"], dtWoTagesWerte.Columns["KWdesTag"]));

            DataTable dtFaBelegung = new DataTable("dtDetailWerte");
            dtFaBelegung.Columns.Add("akt_TagID", System.Type.GetType("System.Int32"));
            dtFaBelegung.Columns.Add("akt_Datum", System.Type.GetType("System.DateTime"));
            dtFaBelegung.Columns.Add("FaNr", System.Type.GetType("System.String"));
            dtFaBelegung.Columns.Add("RessourcenTyp", System.Type.GetType("System.String"));
            dtFaBelegung.Columns.Add("RessourcenBezeichnung", System.Type.GetType("System.String"));
            dtFaBelegung.Columns.Add("ArbeitsgangID", System.Type.GetType("System.Int32"));
            dtFaBelegung.Columns.Add("ArbeitsgangBezeichnung", System.Type.GetType("System.String"));
            dtFaBelegung.Columns.Add("Teilauslastung", System.Type.GetType("System.Int32"));
            ds.Tables.Add(dtFaBelegung);

            if (tmpWochenWerte != null)
            {
                System.Globalization.Calendar tmpcalendar = System.Globalization.CultureInfo.CurrentCulture.Calendar;

                int tageImMonat = tmpcalendar.GetDaysInMonth(tmpDatetag.Year, tmpDatetag.Month);
                // Advances one day per pass. Entries whose Schichtbeginn falls outside the month
                // are never written.
                for (int i = 0; i < tageImMonat; tmpDatetag = tmpDatetag.AddDays(1), i++)
                {
                    for (int k = 0; k < tmpWochenWerte.Count; k++)
                    {
                        if (tmpWochenWerte[k].Schichtbeginn.Date == tmpDatetag)
                        {
                            Kapazitätswerte aktKapaWert = tmpWochenWerte[k];

                            if (fpRessourcentyp == null)
                            {
                                this.fpRessourcentyp = new FormParam("Ressourcentyp", ressourcenInterface.StrukturTyp.ToString());
                                this.fpRessourcenBezeichnung = new FormParam("RessourcenBezeichnung", ressourcenInterface.ToString());
                            }


                            // Week numbers use FirstFourDayWeek with Monday as the first day, as
                            // MonatsAuslastungsAufbau does. A new parent row is written only when
                            // the week differs from the last one written.
                            if (tmpKW != tmpcalendar.GetWeekOfYear(tmpDatetag, System.Globalization.CalendarWeekRule.FirstFourDayWeek, System.DayOfWeek.Monday))
                            {
                                tmpKW = tmpcalendar.GetWeekOfYear(tmpDatetag, System.Globalization.CalendarWeekRule.FirstFourDayWeek, System.DayOfWeek.Monday);

                                DataRow newRowKapa = dtTableMoWo.NewRow();
                                newRowKapa["KW"] = tmpKW;
                                // MonatVon and MonatBis are the month bounds of the day. For the
                                // 17th of a 30-day month, minus 17 plus 1 gives the 1st, and
                                // adding 29 gives the 30th.
                                monatsbeginn = tmpDatetag.AddDays(-tmpcalendar.GetDayOfMonth(tmpDatetag) + 1);
                                monatsende = monatsbeginn.AddDays(tmpcalendar.GetDaysInMonth(monatsbeginn.Year, monatsbeginn.Month) - 1);
                                newRowKapa["MonatVon"] = monatsbeginn;
                                newRowKapa["MonatBis"] = monatsende;
                                dtTableMoWo.Rows.Add(newRowKapa);
                            }

                            // Only the first entry of a day opens a day row, so Soll and Ist
                            // capacity come from that entry, while the used capacity sums every
                            // entry of the day.
                            if (tmpdate.Date != aktKapaWert.Schichtbeginn.Date)
                            {
                                string[] strArr = {
                                          WindowsControlLibrary.Globalization.Sprachtools.Translate("Montag"),
                                          WindowsControlLibrary.Globalization.Sprachtools.Translate("Dienstag"),
                                          WindowsControlLibrary.Globalization.Sprachtools.Translate("Mittwoch"),
                                          WindowsControlLibrary.Globalization.Sprachtools.Translate("Donnerstag"),
                                          WindowsControlLibrary.Globalization.Sprachtools.Translate("Freitag"),
                                          WindowsControlLibrary.Globalization.Sprachtools.Translate("Samstag"),
                                          WindowsControlLibrary.Globalization.Sprachtools.Translate("Sonntag")
                                      };

                                tmpdate = aktKapaWert.Schichtbeginn;

                                DataRow newRowKapa = dtWoTagesWerte.NewRow();
                                newRowKapa["KWdesTag"] = tmpKW;
                                newRowKapa["SollTagesKapa"] = aktKapaWert.TagesKapa + aktKapaWert.ExtraKapa;
                                newRowKapa["IstTagesKapa"] = aktKapaWert.GesamtKapa;
                                newRowKapa["GenutzteTagesKapa"] = GenutzteTagesKapa(tmpWochenWerte, tmpDatetag);

                                // Sunday (0) becomes 7, so the 1..7 weekday picks the translated
                                // names strArr[0..6], Monday to Sunday.
                                tmpTagesID = (int)tmpDatetag.DayOfWeek;
                                if (tmpTagesID == 0) tmpTagesID = 7;
                                newRowKapa["TagID"] = tmpcalendar.GetDayOfMonth(tmpdate);
                                newRowKapa["TagTypID"] = strArr[tmpTagesID - 1];
                                newRowKapa["TagDatum"] = tmpdate.Date;
                                dtWoTagesWerte.Rows.Add(newRowKapa);
                            }

                            // Detail rows are added only for entries with used minutes, so entries
                            // without used minutes get none. ArbeitsgangID is left empty.
                            if (aktKapaWert.TeilTagesAuslastungsMinuten != 0)
                            {
                                DataRow newRowKapa = dtFaBelegung.NewRow();
                                newRowKapa["akt_TagID"] = tmpcalendar.GetDayOfMonth(tmpdate);
                                newRowKapa["akt_Datum"] = tmpdate.Date;
                                // FaNr joins the order type's Kürzel with the order number.
                                newRowKapa["FaNr"] = aktKapaWert.FertigungsauftragsTyp.Kürzel + aktKapaWert.FertigungsauftragsNr.ToString();
                                newRowKapa["RessourcenTyp"] = aktKapaWert.StrukturTyp;
                                newRowKapa["RessourcenBezeichnung"] = aktKapaWert.RessourcenBezeichung;
                                newRowKapa["ArbeitsgangBezeichnung"] = aktKapaWert.Arbeitsgangbezeichnung;
                                newRowKapa["Teilauslastung"] = aktKapaWert.TeilTagesAuslastungsMinuten;
                                if (newRowKapa != null)
                                {
                                    dtFaBelegung.Rows.Add(newRowKapa);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing until KapazitätsÜbersicht has built ds. Otherwise it opens the preview as
        /// an MDI child, passing the resource type and name parameters together with the DataSet.
        /// </summary>
        public void Drucken()
        {
            if (ds != null)
            {
                ArrayList fplist = new ArrayList();
                fplist.Add(this.fpRessourcentyp);
                fplist.Add(this.fpRessourcenBezeichnung);
                WindowsControlLibrary.Base.MdiHelper.AddChild(new FormularModul.PreviewForm(User.Current, (int)ModulNummer.PPSModul,
                    (int)FormularModul.Formular.Maske.KapazitätsÜbersicht, (int)FormularModul.Formular.SubMaske.DefaultSubMaske, 0, fplist, ds, null, true, null, -1, null));
            }
        }
        #endregion
        #region private Methods
        private int FreieTagesKapa(System.Collections.Generic.List<Kapazitätswerte> tmpListe, System.DateTime aktDatum, int tmpMaxTagesKap)
        {
            for (int i = 0; i < tmpListe.Count; i++)
            {
                if (tmpListe[i].Schichtbeginn.Date == aktDatum)
                {
                    tmpMaxTagesKap = tmpMaxTagesKap - tmpListe[i].TeilTagesAuslastungsMinuten;
                }
            }
            return tmpMaxTagesKap;
        }

        /// <summary>
        /// Sums TeilTagesAuslastungsMinuten of every entry whose shift starts on tmpDatetag, so
        /// after-midnight entries count toward the day they are filed under. For example, entries
        /// of 210 and 120 minutes give 330.
        /// </summary>
        private int GenutzteTagesKapa(System.Collections.Generic.List<Kapazitätswerte> tmparray, System.DateTime tmpDatetag)
        {
            int GenutzteTagesKapa = 0;
            for (int i = 0; i < tmparray.Count; i++)
            {
                if (tmparray[i].Schichtbeginn.Date == tmpDatetag)
                {
                    GenutzteTagesKapa = GenutzteTagesKapa + tmparray[i].TeilTagesAuslastungsMinuten;
                }
            }
            return GenutzteTagesKapa;
        }
        #endregion
    }
}
