/*
 * Loads, saves and deletes named working-time models and expands them into dated availability for
 * planning. Each model has four day profiles: weekdays, Saturdays, Sundays and holidays.
 * LEFzeitmodell rows are keyed by the model name plus a day-type code, their time slots come from
 * LEFzeitmodellEintrag, and LEFzeitmodellGueltigkeit rows set the date spans in which a model
 * applies. LadeEinträge combines these with single-day rows, which override any model on their
 * date, and with a holiday list passed in by the caller. All database work goes through the
 * current user's connection, and names are put into SQL through DbTools.Escape.
 */
#region
using DatabaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using WindowsControlLibrary.Benutzerverwaltung;
#endregion

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen {
    /// <summary>
    /// Instances come only from the internal constructor, so code outside the assembly gets models
    /// through LadeModellNamen or GetLEFzeitmodell.
    /// </summary>
    public class LEFzeitmodell {
        /// <summary>
        /// Day profiles by kind of day; LadeEinträge picks one per date, the weekday profile for
        /// Monday to Friday unless that date is a holiday.
        /// </summary>
        internal LEFzeitmodellTag tagWochentag;
        internal LEFzeitmodellTag tagSamstag;
        internal LEFzeitmodellTag tagSonntag;
        internal LEFzeitmodellTag tagFeiertag;

        /// <summary>
        /// Name under which all rows of the model are stored, found and deleted; Save refuses an
        /// empty or blank name, and Delete does nothing for an empty one.
        /// </summary>
        public string Bezeichnung = "";

        /// <summary>
        /// Creates all four profiles empty, already typed and named, so a new model can be filled
        /// or saved without null checks.
        /// </summary>
        internal LEFzeitmodell(string bezeichnung) {
            Bezeichnung = bezeichnung;
            tagWochentag = new LEFzeitmodellTag();
            tagWochentag.Typ = LEFzeitmodellTyp.WOCHENTAG;
            tagWochentag.Bezeichnung = bezeichnung;
            tagSamstag = new LEFzeitmodellTag();
            tagSamstag.Typ = LEFzeitmodellTyp.SAMSTAG;
            tagSamstag.Bezeichnung = bezeichnung;
            tagSonntag = new LEFzeitmodellTag();
            tagSonntag.Typ = LEFzeitmodellTyp.SONNTAG;
            tagSonntag.Bezeichnung = bezeichnung;
            tagFeiertag = new LEFzeitmodellTag();
            tagFeiertag.Typ = LEFzeitmodellTyp.FEIERTAG;
            tagFeiertag.Bezeichnung = bezeichnung;
        }

        /// <summary>
        /// Returns one model per distinct name among the rows that are not single days, sorted by
        /// name through the SortedList keys. Only the model rows are read, not
        /// LEFzeitmodellEintrag, so no time slots are loaded here; GetLEFzeitmodell loads the slots
        /// of a single model.
        /// </summary>
        public static IList<LEFzeitmodell> LadeModellNamen() {
            string sql = @"SELECT DISTINCT m.LEFzeitmodellID, m.aBezeichnung, m.eTyp, m.dateTag FROM LEFzeitmodell m WHERE m.eTyp != " + ((short)LEFzeitmodellTyp.EINZELTAG).ToString() + @" ORDER BY m.aBezeichnung";

            SortedList<string, LEFzeitmodell> result = new SortedList<string, LEFzeitmodell>();

            using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql)) {
                while (reader.Read()) {
                    LEFzeitmodell lm;
                    // Several rows share a name, one per day type, so the model is created on the
                    // first row with that name and reused for the others.
                    if (!result.TryGetValue(reader.GetString("aBezeichnung"), out lm)) {
                        lm = new LEFzeitmodell(reader.GetString("aBezeichnung"));
                        result.Add(reader.GetString("aBezeichnung"), lm);
                    }

                    // Codes other than the four handled below are not stored in the model;
                    // single-day rows are already excluded by the query.
                    LEFzeitmodellTyp typ = (LEFzeitmodellTyp)reader.GetInt16("eTyp");
                    LEFzeitmodellTag lmt;

                    if (typ == LEFzeitmodellTyp.WOCHENTAG) {
                        if ((lmt = lm.tagWochentag) == null) {
                            lm.tagWochentag = lmt = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"),
                                                                         reader.GetString("aBezeichnung"),
                                                                         reader.GetDateTime("dateTag"),
                                                                         typ
                                                                        );
                        }
                    }
                    else if (typ == LEFzeitmodellTyp.SAMSTAG) {
                        if ((lmt = lm.tagSamstag) == null) {
                            lm.tagSamstag = lmt = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"),
                                                                       reader.GetString("aBezeichnung"),
                                                                       reader.GetDateTime("dateTag"),
                                                                       typ
                                                                      );
                        }
                    }
                    else if (typ == LEFzeitmodellTyp.SONNTAG) {
                        if ((lmt = lm.tagSonntag) == null) {
                            lm.tagSonntag = lmt = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"),
                                                                       reader.GetString("aBezeichnung"),
                                                                       reader.GetDateTime("dateTag"),
                                                                       typ
                                                                      );
                        }
                    }
                    else if (typ == LEFzeitmodellTyp.FEIERTAG) {
                        if ((lmt = lm.tagFeiertag) == null) {
                            lm.tagFeiertag = lmt = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"),
                                                                        reader.GetString("aBezeichnung"),
                                                                        reader.GetDateTime("dateTag"),
                                                                        typ
                                                                       );
                        }
                    }
                }
            }

            // Values keeps the key order, so the list is sorted by name; the default string
            // comparer of SortedList makes that order follow the current culture.
            return result.Values;
        }

        /// <summary>
        /// lädt in 2 Schritten alle relevanten Einträge
        ///   (Lade-Funktionen der anderen an dies angeschlossenen Klassen, 
        ///   
        ///   GetLEFzeitmodell(string bezeichnung, out LEFzeitmodell modell), 
        ///   
        ///   ähnelt diesem Vorgehen sehr, ist aber optimiert für das Bearbeiten am PC selbst,
        ///   und eben nicht für die Leitstand-Auswertungen...)
        /// </summary>
        public static List<List<ArbeitskraftVerfügbarkeit>> LadeEinträge(DateTime von,
                                                                         DateTime bis,
                                                                         List<DateTime> feiertage) {

            // vorbereitende Aufräumarbeiten :
            von = von.Date;
            bis = bis.Date;
            // Each inner list of the result is one run of consecutive days with availability; a
            // day without a usable profile ends the run, and the next day with data opens a new
            // list.
            List<List<ArbeitskraftVerfügbarkeit>> result = new List<List<ArbeitskraftVerfügbarkeit>>();

            // A reversed range returns an empty outer list; equal dates give a one-day range.
            if (von > bis)
                return result;

            // Validities keyed by their start date, so only one validity per start date is kept.
            LEFzeitmodellGueltigkeitSortedList gueltigkeiten = new LEFzeitmodellGueltigkeitSortedList();
            // Single-day overrides keyed by their date.
            SortedList<DateTime, LEFzeitmodellTag> einzelTage = new SortedList<DateTime, LEFzeitmodellTag>();
            // Models that have at least one time slot, keyed by name; only these can receive a
            // validity in step 2.
            SortedList<string, LEFzeitmodell> modellnamen = new SortedList<string, LEFzeitmodell>();

            string sql;

            // The first part returns the slots of every model whose validity overlaps von to bis,
            // and the second part returns the slots of single-day rows dated inside the range. The
            // inner joins drop models and single days that have no slot, and DISTINCT and UNION
            // merge the repeats caused by a model with several overlapping validities. Sorting by
            // anfangMinute gives each profile its slots in ascending start order.
            sql = "SELECT DISTINCT "

                + "m.LEFzeitmodellID, m.dateTag, m.aBezeichnung, m.eTyp, "

                + "e.anfangMinute, e.endeMinute, e.anzahl "

                + "FROM LEFzeitmodell m "

                + "JOIN LEFzeitmodellGueltigkeit g "

                + "ON m.aBezeichnung = g.aLEFzeitmodellBezeichnung AND m.eTyp != " + ((short)LEFzeitmodellTyp.EINZELTAG).ToString() + " "

                + "JOIN LEFzeitmodellEintrag e "

                + "ON e.LEFzeitmodellID = m.LEFzeitmodellID "

                + "WHERE "
                + "g.dateBis>=" + DbTools.DateToDBValue(von) + " AND "
                + "g.dateVon<= " + DbTools.DateToDBValue(bis) + " "

                + "UNION "

                + "SELECT DISTINCT "

                + "m.LEFzeitmodellID, m.dateTag, m.aBezeichnung, m.eTyp, "

                + "e.anfangMinute, e.endeMinute, e.anzahl "

                + "FROM LEFzeitmodell m "

                + "JOIN LEFzeitmodellEintrag e "

                + "ON e.LEFzeitmodellID = m.LEFzeitmodellID AND m.eTyp = "
                    + ((short)LEFzeitmodellTyp.EINZELTAG).ToString() + " AND "

                + "m.dateTag>= " + DbTools.DateToDBValue(von) + " AND "
                + "m.dateTag<= " + DbTools.DateToDBValue(bis) + " "

                + "ORDER BY anfangMinute";

            using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql)) {
                while (reader.Read()) {
                    // Single-day rows are grouped by date, not by name, so two single-day rows for
                    // the same date end up in one profile.
                    if (reader.GetInt16("eTyp") == (short)LEFzeitmodellTyp.EINZELTAG) {
                        LEFzeitmodellTag l;

                        if (!einzelTage.TryGetValue(reader.GetDateTime("dateTag"), out l)) {
                            l = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"),
                                                     reader.GetString("aBezeichnung"),
                                                     reader.GetDateTime("dateTag"),
                                                     LEFzeitmodellTyp.EINZELTAG);
                            einzelTage.Add(reader.GetDateTime("dateTag"), l);
                        }

                        l.Add(reader.GetInt32("anfangMinute"),
                              reader.GetInt32("endeMinute"),
                              reader.GetInt32("anzahl"));
                        // A single day never becomes part of a named model.
                        continue;
                    }

                    LEFzeitmodell lm;

                    if (!modellnamen.TryGetValue(reader.GetString("aBezeichnung"), out lm)) {
                        lm = new LEFzeitmodell(reader.GetString("aBezeichnung"));
                        modellnamen.Add(reader.GetString("aBezeichnung"), lm);
                    }

                    // Grouped by name as in LadeModellNamen, but here every row also carries one
                    // time slot, which is added to the profile of its day type.
                    LEFzeitmodellTyp typ = (LEFzeitmodellTyp)reader.GetInt16("eTyp");
                    LEFzeitmodellTag lmt;

                    if (typ == LEFzeitmodellTyp.WOCHENTAG) {
                        if ((lmt = lm.tagWochentag) == null) {
                            lm.tagWochentag = lmt = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"),
                                                                         reader.GetString("aBezeichnung"),
                                                                         reader.GetDateTime("dateTag"),
                                                                         typ);
                        }

                        lm.tagWochentag.Add(reader.GetInt32("anfangMinute"),
                                            reader.GetInt32("endeMinute"),
                                            reader.GetInt32("anzahl"));
                    }
                    else if (typ == LEFzeitmodellTyp.SAMSTAG) {
                        if ((lmt = lm.tagSamstag) == null) {
                            lm.tagSamstag = lmt = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"),
                                                                       reader.GetString("aBezeichnung"),
                                                                       reader.GetDateTime("dateTag"),
                                                                       typ);
                        }

                        lm.tagSamstag.Add(reader.GetInt32("anfangMinute"),
                                          reader.GetInt32("endeMinute"),
                                          reader.GetInt32("anzahl"));
                    }
                    else if (typ == LEFzeitmodellTyp.SONNTAG) {
                        if ((lmt = lm.tagSonntag) == null) {
                            lm.tagSonntag = lmt = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"),
                                                                       reader.GetString("aBezeichnung"),
                                                                       reader.GetDateTime("dateTag"),
                                                                       typ);
                        }

                        lm.tagSonntag.Add(reader.GetInt32("anfangMinute"),
                                          reader.GetInt32("endeMinute"),
                                          reader.GetInt32("anzahl"));
                    }
                    else if (typ == LEFzeitmodellTyp.FEIERTAG) {
                        if ((lmt = lm.tagFeiertag) == null) {
                            lm.tagFeiertag = lmt = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"),
                                                                        reader.GetString("aBezeichnung"),
                                                                        reader.GetDateTime("dateTag"),
                                                                        typ
                                                                        );
                        }

                        lm.tagFeiertag.Add(reader.GetInt32("anfangMinute"),
                                           reader.GetInt32("endeMinute"),
                                           reader.GetInt32("anzahl"));
                    }
                }
            }
            // Schritt 2 : Gültigkeiten generieren

            sql = "SELECT aLEFzeitmodellBezeichnung, dateVon, dateBis "
                  + "FROM LEFzeitmodellGueltigkeit "
                  + "WHERE "
                  + "dateBis>=" + DbTools.DateToDBValue(von) + " AND "
                  + "dateVon<= " + DbTools.DateToDBValue(bis);

            // The validities are read unsorted; when two share a start date, the first one
            // returned wins and the other is skipped. A validity whose model had no slots in step
            // 1 is dropped, so its dates count as days without availability.
            using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql)) {
                while (reader.Read()) {
                    LEFzeitmodell l;
                    if (gueltigkeiten.ContainsKey(reader.GetDateTime("dateVon")))
                        continue;
                    if (modellnamen.TryGetValue(reader.GetString("aLEFzeitmodellBezeichnung"), out l)) {
                        gueltigkeiten.Add(reader.GetDateTime("dateVon"),
                                          new LEFzeitmodellGueltigkeit(reader.GetDateTime("dateVon"),
                                                                       reader.GetDateTime("dateBis"),
                                                                       l));
                    }
                }
            }

            // Schritt 3 : alle Daten ihrem Datum zuweisen :
            List<ArbeitskraftVerfügbarkeit> l2;
            // The first run is opened before any day is checked; if the range starts with a gap,
            // it stays empty and is removed at the end.
            result.Add(l2 = new List<ArbeitskraftVerfügbarkeit>());
            // ignA is true after a day without availability, so the next day that has data starts
            // a new inner list.
            bool ignA = false,
                istFreitag = false;
            // Index into feiertage that only moves forward, which works because days are visited
            // in ascending order. feiertage must therefore be sorted ascending, and it must not be
            // null once any day falls inside a validity.
            int jFT = 0;

            for (DateTime x = von; x <= bis; x = x.AddDays(1)) {
                LEFzeitmodellTag l;
                // A single day beats any validity and any holiday on its date; its slots are added
                // as they are, without the date shift applied to model slots below.
                if (einzelTage.TryGetValue(x, out l)) { // x = EinzelTag 
                    if (ignA) {
                        result.Add(l2 = new List<ArbeitskraftVerfügbarkeit>());
                    }
                    l2.AddRange(l);
                    ignA = false;
                    continue;
                }

                LEFzeitmodellGueltigkeit lg;

                if (gueltigkeiten.TryGetValueBereich(x, out lg)) { // x ist Teil einer Gültigkeitsspanne
                    if (feiertage.Count > 0) {
                        // Moves to the first holiday not before x but stops at the last index.
                        // Example with holidays 1 Jan and 6 Jan: for 2 Jan the index moves to 6
                        // Jan and the test is false; for 6 Jan it is true; after 6 Jan it stays on
                        // the last entry and stays false. The comparison is exact, so holidays
                        // must be dates with no time of day.
                        for (; jFT < feiertage.Count - 1 && feiertage[jFT] < x; jFT++) {}
                        istFreitag = feiertage[jFT] == x;
                    }
                    else {
                        istFreitag = false;
                    }

                    // A holiday uses the holiday profile whatever its weekday; otherwise DayOfWeek
                    // values 1 to 5 (Monday to Friday) take the weekday profile, Saturday takes
                    // the Saturday profile and Sunday takes the Sunday profile.
                    l = istFreitag ? lg.lefZeitmodell.tagFeiertag
                                   : x.DayOfWeek > DayOfWeek.Sunday && x.DayOfWeek < DayOfWeek.Saturday
                                     ? lg.lefZeitmodell.tagWochentag
                                     : x.DayOfWeek == DayOfWeek.Saturday
                                       ? lg.lefZeitmodell.tagSamstag
                                       : lg.lefZeitmodell.tagSonntag;

                    // A missing profile is treated like a day outside every validity and ends the
                    // current run.
                    if (l == null) {
                        ignA = true;
                        continue;
                    }

                    if (ignA) {
                        result.Add(l2 = new List<ArbeitskraftVerfügbarkeit>());
                    }

                    // Model slots hold only a time of day, which is added as minutes to the
                    // current date x.
                    foreach (ArbeitskraftVerfügbarkeit ak in l) {
                        int im2 = ak.bis.Hour * 60 + ak.bis.Minute;

                        // An end of midnight means the end of the day, so it becomes 1440 minutes:
                        // a slot from 22:00 to 00:00 on 3 March becomes 3 March 22:00 to 4 March
                        // 00:00.
                        if (im2 == 0)
                            im2 = 24 * 60;

                        // The count and type of the slot are passed to Create unchanged.
                        l2.Add(ArbeitskraftVerfügbarkeit.Create(x.AddMinutes(ak.von.Hour * 60 + ak.von.Minute),
                                                                x.AddMinutes(im2),
                                                                ak.Anzahl, ak.Typ));

                    }
                    // A profile with no slots adds nothing, but the run still goes on.
                    ignA = false;
                }
                else
                    ignA = true;
            }

            // Runs backwards so that RemoveAt does not shift lists not yet visited; empty runs can
            // remain, for example when the range starts with a gap.
            for (int j = result.Count - 1; j >= 0; j--) {
                if (result[j].Count == 0)
                    result.RemoveAt(j);
                else {
                    for (int k = 0; k < result[j].Count; k++) {
                        // The duration is taken in UTC, so for local or unspecified times a
                        // daylight-saving change inside a slot is counted. For example, a 00:00 to
                        // 24:00 slot on a spring-forward day in a zone with a one-hour shift gives
                        // 1380 minutes. The cast drops fractions of a minute.
                        TimeSpan timeSpan = result[j][k].bis.ToUniversalTime() - result[j][k].von.ToUniversalTime();
                        result[j][k].dauerInMin = (int)timeSpan.TotalMinutes;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// True when at least one row that is not a single day has this name; single-day rows with
        /// the same name do not count.
        /// </summary>
        public static bool BezeichnungVorhanden(string bezeichnung) {
            return User.Current.Datenbankverbindung.getSingleRow(
                       "SELECT COUNT(*) FROM LEFzeitmodell WHERE eTYP !=" + ((short)LEFzeitmodellTyp.EINZELTAG).ToString()
                       + " AND aBezeichnung= '" + DbTools.Escape(bezeichnung) + "'"
                      )[0].ToString() != "0";
        }

        #region Laden von Datensätzen

        /// <summary>
        /// Replaces the model in one transaction: every LEFzeitmodell row with this name is
        /// deleted, whatever its day type, and each of the four profiles then saves itself under
        /// the name with its type. Missing profiles are saved as empty ones. Any exception rolls
        /// the transaction back and is swallowed, so it shows only as false. A blank name returns
        /// false without touching the database. Validity rows are left untouched.
        /// </summary>
        public bool Save() {
            if (Bezeichnung.Trim() == "")
                return false;

            try {
                User.Current.Datenbankverbindung.BeginTransaction();
                User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFzeitmodell WHERE aBezeichnung= '" + DbTools.Escape(Bezeichnung) + "'");
                if (tagWochentag == null) {
                    tagWochentag = new LEFzeitmodellTag();
                }
                if (tagSamstag == null) {
                    tagSamstag = new LEFzeitmodellTag();
                }
                if (tagSonntag == null) {
                    tagSonntag = new LEFzeitmodellTag();
                }
                if (tagFeiertag == null) {
                    tagFeiertag = new LEFzeitmodellTag();
                }
                tagWochentag.SaveIntern(Bezeichnung, LEFzeitmodellTyp.WOCHENTAG);
                tagSamstag.SaveIntern(Bezeichnung, LEFzeitmodellTyp.SAMSTAG);
                tagSonntag.SaveIntern(Bezeichnung, LEFzeitmodellTyp.SONNTAG);
                tagFeiertag.SaveIntern(Bezeichnung, LEFzeitmodellTyp.FEIERTAG);


                User.Current.Datenbankverbindung.Commit();
            }
            catch {
                User.Current.Datenbankverbindung.Rollback();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads the slots of all four profiles of one model by name. modell is always set, even
        /// when nothing is found. The result is true only if at least one slot row of one of the
        /// four day types was read, so because of the inner join a model with no slots returns
        /// false. The query has no ORDER BY, so unlike in LadeEinträge the slots come in whatever
        /// order the database returns them.
        /// </summary>
        public static bool GetLEFzeitmodell(string bezeichnung, out LEFzeitmodell modell) {
            modell = new LEFzeitmodell(bezeichnung);
            bool result = false;

            string sql =
                @"SELECT DISTINCT 
      m.LEFzeitmodellID, m.dateTag, m.aBezeichnung, m.eTyp, 
      e.anfangMinute, e.endeMinute, e.anzahl 
	FROM LEFzeitmodell m 
	JOIN LEFzeitmodellEintrag e 
	  ON e.LEFzeitmodellID = m.LEFzeitmodellID AND m.eTyp != " + ((short)LEFzeitmodellTyp.EINZELTAG).ToString() + @"
  WHERE m.aBezeichnung = '" + DbTools.Escape(modell.Bezeichnung) + "'";

            using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql)) {
                while (reader.Read()) {
                    LEFzeitmodellTag lmt;

                    LEFzeitmodellTyp typ = (LEFzeitmodellTyp)reader.GetInt16("eTyp");

                    if (typ == LEFzeitmodellTyp.WOCHENTAG) {
                        if ((lmt = modell.tagWochentag) == null) {
                            modell.tagWochentag = lmt = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"),
                                                                             reader.GetString("aBezeichnung"),
                                                                             reader.GetDateTime("dateTag"),
                                                                             typ
                                                                            );
                        }
                        result = true;
                        modell.tagWochentag.Add(reader.GetInt32("anfangMinute"),
                                                reader.GetInt32("endeMinute"),
                                                reader.GetInt32("anzahl")
                                               );
                    }
                    else if (typ == LEFzeitmodellTyp.SAMSTAG) {
                        if ((lmt = modell.tagSamstag) == null) {
                            modell.tagSamstag = lmt = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"),
                                                                           reader.GetString("aBezeichnung"),
                                                                           reader.GetDateTime("dateTag"),
                                                                           typ
                                                                          );
                        }
                        result = true;
                        modell.tagSamstag.Add(reader.GetInt32("anfangMinute"),
                                              reader.GetInt32("endeMinute"),
                                              reader.GetInt32("anzahl")
                                             );
                    }
                    else if (typ == LEFzeitmodellTyp.SONNTAG) {
                        if ((lmt = modell.tagSonntag) == null) {
                            modell.tagSonntag = lmt = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"),
                                                                           reader.GetString("aBezeichnung"),
                                                                           reader.GetDateTime("dateTag"),
                                                                           typ
                                                                          );
                        }
                        result = true;
                        modell.tagSonntag.Add(reader.GetInt32("anfangMinute"),
                                              reader.GetInt32("endeMinute"),
                                              reader.GetInt32("anzahl")
                                             );
                    }
                    else if (typ == LEFzeitmodellTyp.FEIERTAG) {
                        if ((lmt = modell.tagFeiertag) == null) {
                            modell.tagFeiertag = lmt = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"),
                                                                            reader.GetString("aBezeichnung"),
                                                                            reader.GetDateTime("dateTag"),
                                                                            typ
                                                                           );
                        }
                        result = true;
                        modell.tagFeiertag.Add(reader.GetInt32("anfangMinute"),
                                               reader.GetInt32("endeMinute"),
                                               reader.GetInt32("anzahl")
                                              );
                    }
                }
            }

            // Makes sure no profile is null on return, so callers can edit and save the model
            // directly.
            if (modell.tagWochentag == null) {
                modell.tagWochentag = new LEFzeitmodellTag();
                modell.tagWochentag.Bezeichnung = bezeichnung;
            }
            if (modell.tagSamstag == null) {
                modell.tagSamstag = new LEFzeitmodellTag();
                modell.tagWochentag.Bezeichnung = bezeichnung;
            }
            if (modell.tagSonntag == null) {
                modell.tagSonntag = new LEFzeitmodellTag();
                modell.tagWochentag.Bezeichnung = bezeichnung;
            }
            if (modell.tagFeiertag == null) {
                modell.tagFeiertag = new LEFzeitmodellTag();
                modell.tagWochentag.Bezeichnung = bezeichnung;
            }

            return result;
        }

        #endregion Laden von Datensätzen

        /// <summary>
        /// Deletes every LEFzeitmodell row with this name, of any day type including single days,
        /// and the validities that point to the name if asked. Unlike Save, no transaction is
        /// opened here. An empty name deletes nothing.
        /// </summary>
        public void Delete(bool gültigkeitenLöschen) {
            if (Bezeichnung == "")
                return;

            User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFzeitmodell WHERE aBezeichnung= '" + DbTools.Escape(Bezeichnung) + "'");

            // Validities that are kept still reference the name; LadeEinträge ignores them as long
            // as no model with slots carries that name.
            if (gültigkeitenLöschen) {
                User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFzeitmodellGueltigkeit WHERE aLEFzeitmodellBezeichnung= '" + DbTools.Escape(Bezeichnung) + "'");
            }
        }

        /// <summary>
        /// Makes a model appear by its name wherever it is turned into a string.
        /// </summary>
        public override string ToString() {
            return Bezeichnung;
        }
    }
}
