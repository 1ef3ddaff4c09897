/*
 * Holds one validity period of a named working-time model and maps such periods to and from the
 * LEFzeitmodellGueltigkeit table. LadeGültigkeiten reads the models whose periods overlap a date
 * range, together with their weekday, Saturday, Sunday and holiday entries, and then wraps each
 * overlapping period around its model. Save rewrites the neighbouring periods so that the saved
 * range is covered by this model alone. Delete removes the row with exactly these dates. The
 * property setters keep von no later than bis and record changes in modified.
 */
using System;
using System.Collections.Generic;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
    class LEFzeitmodellGueltigkeit
    {
        /// <summary>
        /// The internal constructor writes these raw fields directly and the sorted list's range
        /// lookup reads them, so both bypass the setters' clamping and the modified flag.
        /// </summary>
        internal LEFzeitmodell lefZeitmodell = null;
        internal DateTime von = DateTime.MinValue;
        internal DateTime bis = DateTime.MinValue;

        public DateTime Von
        {
            get => von;
            set
            {
                if (von == value) return;
                von = value;
                // Keeps von <= bis: a new von on the 15th with bis on the 10th moves bis to the
                // 15th as well.
                if (von > bis) bis = von;
                modified = true;
            }
        }
        public DateTime Bis
        {
            get => bis;
            set
            {
                if (bis == value) return;
                bis = value;
                // This mirrors the Von setter: an earlier bis pulls von back to it.
                if (von > bis) von = bis;
                modified = true;
            }
        }

        private bool modified = false;

        /// <summary>Das Arbeitszeitmodell für den gegebenen Zeitbereich AB DIESEM DATUM!</summary>
        public LEFzeitmodell LEFzeitmodell
        {
            get => lefZeitmodell;
            set
            {
                // Null is ignored. A model with the same Bezeichnung counts as no change, so
                // another instance with that name neither replaces the object nor sets modified.
                if (value == null) return;
                if (lefZeitmodell == null || lefZeitmodell.Bezeichnung != value.Bezeichnung)
                {
                    lefZeitmodell = value;
                    if (von > bis) bis = von;
                    modified = true;
                }
            }
        }
        /// <summary>
        /// Empty string when no model is assigned.
        /// </summary>
        public string Bezeichnung => lefZeitmodell == null ? "" : lefZeitmodell.Bezeichnung;
        public bool IsModified { get => modified; set => modified = value; }

        /// <summary>
        /// Assigns the fields without the setters, so loaded periods start unmodified and are not
        /// clamped.
        /// </summary>
        internal LEFzeitmodellGueltigkeit(DateTime von, DateTime bis, LEFzeitmodell lefZeitmodell)
        {
            this.von = von;
            this.bis = bis;
            this.lefZeitmodell = lefZeitmodell;
        }
        public LEFzeitmodellGueltigkeit() { }
        /// <summary>
        /// Returns the periods overlapping [von, bis] ordered by start date. Each period is linked
        /// to one model object shared by all periods with the same name.
        /// </summary>
        public static IList<LEFzeitmodellGueltigkeit> LadeGültigkeiten(DateTime von, DateTime bis)
        {
            SortedList<DateTime, LEFzeitmodellGueltigkeit> list = new SortedList<DateTime, LEFzeitmodellGueltigkeit>();
            SortedList<string, LEFzeitmodell> modellliste = new SortedList<string, LEFzeitmodell>();

            // The inner join with LEFzeitmodellEintrag returns one row per entry, so a model
            // without entries yields no row and its periods are dropped in the second query.
            // Single-day models are excluded.
            String sql = "SELECT DISTINCT m.LEFzeitmodellID, m.dateTag, m.aBezeichnung, m.eTyp, e.anfangMinute, e.endeMinute, e.anzahl FROM LEFzeitmodell m JOIN LEFzeitmodellGueltigkeit g " +
                "ON m.aBezeichnung = g.aLEFzeitmodellBezeichnung AND m.eTyp != " + ((int)LEFzeitmodellTyp.EINZELTAG).ToString() +
                " JOIN LEFzeitmodellEintrag e ON e.LEFzeitmodellID = m.LEFzeitmodellID " +
                "WHERE g.dateBis>="+DatabaseLibrary.DbTools.DateToDBValue(von)+" AND g.dateVon<= " + DatabaseLibrary.DbTools.DateToDBValue(bis);
            using (DatabaseLibrary.DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (reader.Read())
                {
                    if (!modellliste.TryGetValue(reader.GetString("aBezeichnung"), out LEFzeitmodell modell))
                    {
                        modell = new LEFzeitmodell(reader.GetString("aBezeichnung"));
                        modellliste.Add(reader.GetString("aBezeichnung"), modell);
                    }
                    LEFzeitmodellTyp typ = (LEFzeitmodellTyp)reader.GetInt16("eTyp");
                    LEFzeitmodellTag tag;
                    // The first row of a given type creates that type's day object, and every
                    // later row of that type adds an entry to it. Other types are ignored.
                    if (typ == LEFzeitmodellTyp.WOCHENTAG)
                    {
                        if ((tag = modell.tagWochentag) == null) modell.tagWochentag = tag = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"), reader.GetString("aBezeichnung"), reader.GetDateTime("dateTag"), typ);
                        modell.tagWochentag.Add(reader.GetInt32("anfangMinute"), reader.GetInt32("endeMinute"), reader.GetInt32("anzahl"));
                    }
                    else if (typ == LEFzeitmodellTyp.SAMSTAG)
                    {
                        if ((tag = modell.tagSamstag) == null) modell.tagSamstag = tag = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"), reader.GetString("aBezeichnung"), reader.GetDateTime("dateTag"), typ);
                        modell.tagSamstag.Add(reader.GetInt32("anfangMinute"), reader.GetInt32("endeMinute"), reader.GetInt32("anzahl"));
                    }
                    else if (typ == LEFzeitmodellTyp.SONNTAG)
                    {
                        if ((tag = modell.tagSonntag) == null) modell.tagSonntag = tag = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"), reader.GetString("aBezeichnung"), reader.GetDateTime("dateTag"), typ);
                        modell.tagSonntag.Add(reader.GetInt32("anfangMinute"), reader.GetInt32("endeMinute"), reader.GetInt32("anzahl"));
                    }
                    else if (typ == LEFzeitmodellTyp.FEIERTAG)
                    {
                        if ((tag = modell.tagFeiertag) == null) modell.tagFeiertag = tag = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"), reader.GetString("aBezeichnung"), reader.GetDateTime("dateTag"), typ);
                        modell.tagFeiertag.Add(reader.GetInt32("anfangMinute"), reader.GetInt32("endeMinute"), reader.GetInt32("anzahl"));
                    }
                }
            }
            sql = "SELECT aLEFzeitmodellBezeichnung, dateVon, dateBis FROM LEFzeitmodellGueltigkeit WHERE dateBis>=" + DatabaseLibrary.DbTools.DateToDBValue(von) + " AND dateVon<= " + DatabaseLibrary.DbTools.DateToDBValue(bis);
            using (DatabaseLibrary.DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (reader.Read())
                {
                    // Periods are keyed by dateVon, so a second period starting on the same day is
                    // skipped. A period whose model was not loaded above is skipped too.
                    if (!list.ContainsKey(reader.GetDateTime("dateVon")) && modellliste.TryGetValue(reader.GetString("aLEFzeitmodellBezeichnung"), out LEFzeitmodell modell))
                        list.Add(reader.GetDateTime("dateVon"), new LEFzeitmodellGueltigkeit(reader.GetDateTime("dateVon"), reader.GetDateTime("dateBis"), modell));
                }
            }
            return list.Values;
        }
        public bool Save()
        {
            // Rejects implausible years, an inverted range and a missing or blank model name
            // without touching the database.
            if (von.Year < 1900 || bis.Year>3000 || von > bis || lefZeitmodell == null || lefZeitmodell.Bezeichnung.Trim() == "") return false;
            String sql = "SELECT aBezeichnung FROM LEFzeitmodell WHERE aBezeichnung='" + DatabaseLibrary.DbTools.Escape(lefZeitmodell.Bezeichnung) + "'";
            using (DatabaseLibrary.DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                // A period whose model no longer exists is removed instead of saved, and false is
                // returned.
                if(!reader.Read())
                {
                    Delete();
                    return false;
                }
            }
            // Periods lying wholly inside [von, bis] are deleted first, because the later start
            // and end shifts would otherwise leave them with dateVon after dateBis.
            User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFzeitmodellGueltigkeit WHERE dateVon>= " +  DatabaseLibrary.DbTools.DateToDBValue(von) + " AND dateBis<= " + DatabaseLibrary.DbTools.DateToDBValue(bis));
            // A period enclosing the whole range is split: its tail after bis becomes a new row and
            // the original is cut to end the day before von.
            User.Current.Datenbankverbindung.nonquery("INSERT INTO LEFzeitmodellGueltigkeit (aLEFzeitmodellBezeichnung, dateVon, dateBis) SELECT aLEFzeitmodellBezeichnung, @danach, dateBis FROM LEFzeitmodellGueltigkeit WHERE dateVon< @von AND dateBis> @bis",
                new DatabaseLibrary.Parameter("danach", bis.Date.AddDays(1)), new DatabaseLibrary.Parameter("von", von.Date), new DatabaseLibrary.Parameter("bis", bis.Date));
            // This runs after the insert, which selects the same enclosing rows and would find
            // none once they are cut. Example: A from the 1st to the 31st, with B saved for the
            // 10th to the 20th, becomes A 1st–9th here and A 21st–31st from the insert.
            User.Current.Datenbankverbindung.nonquery("UPDATE LEFzeitmodellGueltigkeit SET dateBis = @davor WHERE dateVon< @von AND dateBis> @bis",
                new DatabaseLibrary.Parameter("davor", von.Date.AddDays(-1)), new DatabaseLibrary.Parameter("von", von.Date), new DatabaseLibrary.Parameter("bis", bis.Date));
            // Periods starting inside the range but ending after it now start the day after bis.
            // The tail row inserted above already starts there and is not matched.
            User.Current.Datenbankverbindung.nonquery("UPDATE LEFzeitmodellGueltigkeit SET dateVon = " + DatabaseLibrary.DbTools.DateToDBValue(bis.AddDays(1))
                + " WHERE  dateVon>= " + DatabaseLibrary.DbTools.DateToDBValue(von) + " AND dateVon<= " + DatabaseLibrary.DbTools.DateToDBValue(bis));
            // Periods ending inside the range but starting before it now end the day before von.
            User.Current.Datenbankverbindung.nonquery("UPDATE LEFzeitmodellGueltigkeit SET dateBis = " + DatabaseLibrary.DbTools.DateToDBValue(von.AddDays(-1))
                + " WHERE  dateBis>= " + DatabaseLibrary.DbTools.DateToDBValue(von) + " AND dateBis<= " + DatabaseLibrary.DbTools.DateToDBValue(bis));
            // The range itself is inserted last, into the gap cleared by the previous steps.
            User.Current.Datenbankverbindung.nonquery("INSERT INTO LEFzeitmodellGueltigkeit (aLEFzeitmodellBezeichnung, dateVon, dateBis) VALUES ('" 
                + DatabaseLibrary.DbTools.Escape(lefZeitmodell.Bezeichnung) + "'," + DatabaseLibrary.DbTools.DateToDBValue(von) + "," + DatabaseLibrary.DbTools.DateToDBValue(bis) + ")");
            modified = false;
            return true;
        }
        /// <summary>
        /// Matches only on the exact dates, whatever model the row names.
        /// </summary>
        public void Delete()
        {
            User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFzeitmodellGueltigkeit WHERE dateVon= " + DatabaseLibrary.DbTools.DateToDBValue(von) 
                + " AND dateBis= " + DatabaseLibrary.DbTools.DateToDBValue(bis));
        }
        /// <summary>
        /// Renames the model in every period that refers to it. Equal names skip the query.
        /// </summary>
        public static void ChangeModellBezeichnung(string alt, string neu)
        {
            if (alt != neu) User.Current.Datenbankverbindung.nonquery("UPDATE LEFzeitmodellGueltigkeit SET aLEFzeitmodellBezeichnung = '"
                 + DatabaseLibrary.DbTools.Escape(neu) + "' WHERE aLEFzeitmodellBezeichnung = '"
                 + DatabaseLibrary.DbTools.Escape(alt) + "'");
        }
    }
}
