/*
 * A working-time day stored as a list of ArbeitskraftVerfügbarkeit intervals that together cover
 * the day from midnight to midnight, each with a head count. Every loading path seeds one full-day
 * interval with count 0 and overlays the stored entries through Add(int, int, int). That method
 * splits, trims and merges intervals so they stay contiguous. Save writes single-day records and
 * their entries in one transaction, and SaveIntern inserts a record of another type. Both store
 * each interval as start and end minutes of the day.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;
using System;
using System.Collections.Generic;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
    public class LEFzeitmodellTag : List<ArbeitskraftVerfügbarkeit>
    {
        /// <summary>
        /// Zero means not stored yet: Save then inserts a new record and takes its generated ID.
        /// </summary>
        public int LEFZeitmodellID;
        internal String Bezeichnung = "";
        /// <summary>
        /// The default date lies in year 1, which Save rejects. SaveIntern stores it for models
        /// that are not single days.
        /// </summary>
        public DateTime Datum = DateTime.MinValue.AddDays(1);
        internal LEFzeitmodellTyp Typ;
        public LEFzeitmodellTag() : base() { }
        /// <summary>
        /// Loads one single-day model by ID and throws ZephirRecordNotFoundException when no row
        /// matches.
        /// </summary>
        public LEFzeitmodellTag(int id) : base()
        {
            string sql = "SELECT DISTINCT m.dateTag, m.aBezeichnung, m.eTyp, e.anfangMinute, e.endeMinute, e.anzahl FROM LEFzeitmodell m LEFT JOIN LEFzeitmodellEintrag e ON e.LEFzeitmodellID = m.LEFzeitmodellID WHERE m.LEFzeitmodellID="
                + id.ToString() + " AND m.eTyp = " + ((int)LEFzeitmodellTyp.EINZELTAG).ToString();
            using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                this.LEFZeitmodellID = id;
                Typ = LEFzeitmodellTyp.EINZELTAG;
                bool found = false;
                while (reader.Read())
                {
                    found = true;
                    Datum = reader.GetDateTime("dateTag");
                    // The first row seeds the full-day interval that the entries are overlaid on.
                    if (Count == 0) Add(ArbeitskraftVerfügbarkeit.Create(Datum, Datum.AddDays(1), 0, Typ));
                    Add(reader.GetInt32("anfangMinute"), reader.GetInt32("endeMinute"), reader.GetInt32("anzahl"));
                }
                if (!found) throw new ZephirRecordNotFoundException(Sprachtools.Translate("LEFzeitmodellTag nicht gefunden"));
            }
        }
        /// <summary>
        /// Returns the single-day models dated within [von, bis], ordered by ID. Each is built from
        /// its rows in the same way as in the ID constructor.
        /// </summary>
        public static IList<LEFzeitmodellTag> LadeEinzeltage(DateTime von, DateTime bis)
        {
            SortedList<int, LEFzeitmodellTag> list = new SortedList<int, LEFzeitmodellTag>();
            LEFzeitmodellTag tag = null;
            String sql = "SELECT DISTINCT m.LEFzeitmodellID, m.dateTag, m.aBezeichnung, m.eTyp, e.anfangMinute, e.endeMinute, e.anzahl FROM LEFzeitmodell m LEFT JOIN LEFzeitmodellEintrag e ON e.LEFzeitmodellID = m.LEFzeitmodellID WHERE m.dateTag<="
                + DatabaseLibrary.DbTools.DateToDBValue(bis) + " AND m.dateTag>=" + DatabaseLibrary.DbTools.DateToDBValue(von) + " AND m.eTyp = " + ((int)LEFzeitmodellTyp.EINZELTAG).ToString();
            using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (reader.Read())
                {
                    int id = reader.GetInt32("LEFzeitmodellID");
                    if (!list.TryGetValue(id, out tag))
                    {
                        tag = new LEFzeitmodellTag();
                        tag.LEFZeitmodellID = id;
                        tag.Datum = reader.GetDateTime("dateTag");
                        tag.Typ = LEFzeitmodellTyp.EINZELTAG;
                        tag.Add(ArbeitskraftVerfügbarkeit.Create(tag.Datum, tag.Datum.AddDays(1), 0, tag.Typ));
                        list.Add(id, tag);
                    }
                    tag.Add(reader.GetInt32("anfangMinute"), reader.GetInt32("endeMinute"), reader.GetInt32("anzahl"));
                }
            }
            return list.Values;
        }
        internal LEFzeitmodellTag(int lefZeitmodellID, String bezeichnung, DateTime datum, LEFzeitmodellTyp typ) : base()
        {
            Bezeichnung = bezeichnung;
            LEFZeitmodellID = lefZeitmodellID;
            // The time of day is dropped so the seed interval runs from midnight to the next
            // midnight.
            Datum = datum.Date;
            Typ = typ;
            Add(ArbeitskraftVerfügbarkeit.Create(Datum, Datum.AddDays(1), 0, Typ));
        }
        /// <summary>
        /// Null items are ignored.
        /// </summary>
        public new void Add(ArbeitskraftVerfügbarkeit item)
        {
            if (item != null)
            {
                base.Add(item);
            }
        }

        /// <summary>
        /// Overlays the interval from anfangMinute to endeMinute of Datum with count anzahl. An
        /// endeMinute of 0 means 1440, the end of the day. An empty, out-of-day or negative-count
        /// request is ignored.
        /// </summary>
        internal void Add(int anfangMinute, int endeMinute, int anzahl)
        {
            if (endeMinute == 0) endeMinute = 1440;
            if (anfangMinute >= endeMinute || anfangMinute < 0 || endeMinute > 1440 || anzahl < 0) return;
            if (Count == 0) Add(ArbeitskraftVerfügbarkeit.Create(Datum, Datum.AddDays(1), 0, Typ));
            DateTime von = Datum.AddMinutes(anfangMinute);
            DateTime bis = Datum.AddMinutes(endeMinute);
            ArbeitskraftVerfügbarkeit neu = ArbeitskraftVerfügbarkeit.Create(von, bis, anzahl, Typ);
            int indexAnfang = 0;
            int indexEnde = 0;

            // indexAnfang is the first interval ending after the new start, and indexEnde is the
            // last one starting before the new end.
            for (int i = 0; i < Count; i++)
            {
                if (this[i].bis > von) { indexAnfang = i; break; }
            }
            for (int i = Count - 1; i >= 0; i--)
            {
                if (this[i].von < bis) { indexEnde = i; break; }
            }

            // When both ends fall inside one interval, it is split into head, new interval and
            // tail, unless its count already matches. Example: [0–1440:0] plus 480–960 with count
            // 2 gives [0–480:0, 480–960:2, 960–1440:0].
            if (indexAnfang == indexEnde)
            {
                if (this[indexAnfang].Anzahl == anzahl) return; // Hier ist nichts zu tun
                ArbeitskraftVerfügbarkeit ende = ArbeitskraftVerfügbarkeit.Create(bis, this[indexEnde].bis, this[indexEnde].Anzahl, Typ);
                this[indexEnde].bis = von;
                Insert(indexEnde + 1, ende);
                Insert(indexEnde + 1, neu);
            }
            else
            {
                while (indexAnfang < indexEnde - 1) RemoveAt(--indexEnde);
                // The loop has removed the wholly covered intervals. The first and last partly
                // covered ones are now trimmed, and the new interval goes between them.
                this[indexAnfang].bis = von;
                this[indexEnde].von = bis;
                Insert(indexEnde, neu);
                // The new interval absorbs a following neighbour with an equal count and is then
                // absorbed by a preceding one. Example: [0–480:0, 480–960:2, 960–1440:0] plus
                // 600–1200 with count 0 gives [0–480:0, 480–600:2, 600–1440:0].
                if (Count > indexEnde + 1 && this[indexEnde + 1].Anzahl == anzahl)
                {
                    this[indexEnde].bis = this[indexEnde + 1].bis;
                    RemoveAt(indexEnde + 1);
                }
                if (indexEnde > 0 && this[indexEnde - 1].Anzahl == anzahl)
                {
                    this[indexEnde - 1].bis = this[indexEnde].bis;
                    RemoveAt(indexEnde);
                }
            }
            // Trimming can leave zero-length intervals, such as a head of 0–0 when the new
            // interval starts at minute 0, and these are dropped.
            for (int i = Count - 1; i >= 0; i--) if (this[i].von == this[i].bis) RemoveAt(i);
            return;
        }

        /// <summary>
        /// Finds the interval by the hour and minute of its start, searching from the second one,
        /// so the first interval is never removed. With a single interval, its count is reset to 0
        /// and false is returned.
        /// </summary>
        public bool Remove(ArbeitskraftVerfügbarkeit akv)
        {
            if (Count == 1)
            {
                this[0].Anzahl = 0;
            }
            for (int i = 1; i < Count; i++)
            {
                if (this[i].von.Hour == akv.von.Hour && this[i].von.Minute == akv.von.Minute)
                {
                    ArbeitskraftVerfügbarkeit vor = i > 0 ? this[i - 1] : null;
                    ArbeitskraftVerfügbarkeit nach = i < Count - 1 ? this[i + 1] : null;
                    if (vor == null)
                    {
                        this[i].Anzahl = 0;
                        return true;
                    }
                    else if (vor == null || nach == null || nach.Anzahl != vor.Anzahl)
                    {
                        // The matched interval is folded into the previous one when it is the last
                        // interval or its neighbours differ in count.
                        vor.bis = this[i].bis;
                        RemoveAt(i);
                        return true;
                    }
                    else
                    {
                        // Neighbours with an equal count merge into one, which removes both the
                        // matched interval and its successor.
                        vor.bis = nach.bis;
                        RemoveAt(i + 1);
                        RemoveAt(i);
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>Speichert das aktuell im Tag gesetzte Modell. ACHTUNG: in aktuell eingestellte Änderungen in der Datenbank überführen, ist Sache des Aufrufers!</summary>
        public LEFzeitmodellErrorLevel Save(bool overwrite)
        {
            // Only single-day models with a plausible date and at least one interval can be saved.
            if (Datum.Year < 1900 || Datum.Year > 3000 || Typ != LEFzeitmodellTyp.EINZELTAG || Count == 0) return LEFzeitmodellErrorLevel.FEHLENDE_ANGABEN;
            // Single days are stored with an empty name.
            Parameter[] parameter = new Parameter[] { new Parameter("aBezeichnung", ""), new Parameter("dateTag", Datum), new Parameter("eTyp", (int)Typ) };
            // Without overwrite, another single-day record on the same date blocks the save with
            // DATENSATZ_IM_WEG.
            if (!overwrite)
            {
                if (User.Current.Datenbankverbindung.getSingleRow("SELECT COUNT(*) FROM LEFzeitmodell WHERE eTYP=" + ((int)LEFzeitmodellTyp.EINZELTAG).ToString()
                    + " AND dateTag = " + DbTools.DateToDBValue(Datum) + " AND LEFzeitmodellID !=" + LEFZeitmodellID.ToString())[0].ToString() != "0")
                {
                    return LEFzeitmodellErrorLevel.DATENSATZ_IM_WEG;
                }
            }
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();
                // Any other single-day record for this date is deleted, so the date ends up with
                // one record.
                User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFzeitmodell WHERE eTYP=" + ((int)LEFzeitmodellTyp.EINZELTAG).ToString() + " AND dateTag = "
                    + DbTools.DateToDBValue(Datum) + " AND LEFzeitmodellID !=" + LEFZeitmodellID.ToString());
                // An ID whose record has vanished is reset so that the record is inserted afresh.
                if (LEFZeitmodellID > 0)
                {
                    if (User.Current.Datenbankverbindung.getSingleRow("SELECT COUNT(*) FROM LEFzeitmodell WHERE eTYP=" + ((int)LEFzeitmodellTyp.EINZELTAG).ToString()
                        + " AND LEFzeitmodellID =" + LEFZeitmodellID.ToString())[0].ToString() == "0")
                    {
                        LEFZeitmodellID = 0;
                    }
                }
                if (LEFZeitmodellID != 0)
                {
                    try
                    {
                        User.Current.Datenbankverbindung.UpdateValues("LEFzeitmodell", "LEFzeitmodellID=" + LEFZeitmodellID.ToString(), parameter);
                    }
                    catch (Exception)
                    {
                        // A failed update aborts the save, and the transaction is rolled back.
                        throw;
                    }
                }
                if (LEFZeitmodellID == 0)
                {
                    LEFZeitmodellID = User.Current.Datenbankverbindung.InsertValues_ID("LEFzeitmodell", parameter);
                }
                // Entries are replaced wholesale. An interval ending at the next midnight is
                // written with end minute 0, which Add reads back as 1440.
                User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFzeitmodellEintrag WHERE LEFzeitmodellID=" + LEFZeitmodellID.ToString());
                foreach (ArbeitskraftVerfügbarkeit akv in this)
                {
                    User.Current.Datenbankverbindung.nonquery("INSERT INTO LEFzeitmodellEintrag (LEFzeitmodellID, anfangMinute, endeMinute, anzahl) VALUES ("
                        + LEFZeitmodellID.ToString() + ", " + (akv.von.Hour * 60 + akv.von.Minute).ToString() + ", " + (akv.bis.Hour * 60 + akv.bis.Minute).ToString() + ", " + akv.Anzahl.ToString() + ")");
                }
                User.Current.Datenbankverbindung.Commit();
            }
            catch
            {
                // Any failure rolls back and is reported as FEHLENDE_ANGABEN.
                User.Current.Datenbankverbindung.Rollback();
                return LEFzeitmodellErrorLevel.FEHLENDE_ANGABEN;
            }
            return LEFzeitmodellErrorLevel.OK;
        }
        /// <summary>
        /// Always inserts a new record under the given name and type, with the default date, and
        /// writes its entries. An empty day is first filled with one full-day interval of count 0.
        /// </summary>
        internal bool SaveIntern(string Bezeichnung, LEFzeitmodellTyp typ)
        {
            Typ = typ;
            this.Bezeichnung = Bezeichnung;
            Datum = DateTime.MinValue.AddDays(1);
            if (Count == 0)
            {
                Add(0, 1440, 0);
            }
            Parameter[] parameter = new Parameter[] { new Parameter("aBezeichnung", this.Bezeichnung), new Parameter("dateTag", Datum), new Parameter("eTyp", (int)Typ) };
            LEFZeitmodellID = User.Current.Datenbankverbindung.InsertValues_ID("LEFzeitmodell", parameter);
            foreach (ArbeitskraftVerfügbarkeit akv in this)
            {
                User.Current.Datenbankverbindung.nonquery("INSERT INTO LEFzeitmodellEintrag (LEFzeitmodellID, anfangMinute, endeMinute, anzahl) VALUES ("
                    + LEFZeitmodellID.ToString() + ", " + (akv.von.Hour * 60 + akv.von.Minute).ToString() + ", " + (akv.bis.Hour * 60 + akv.bis.Minute).ToString() + ", " + akv.Anzahl.ToString() + ")");
            }
            return true;
        }
        /// <summary>
        /// Resetting the ID makes a later Save insert a new record.
        /// </summary>
        public void Delete()
        {
            User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFzeitmodell WHERE LEFzeitmodellID=" + LEFZeitmodellID.ToString());
            LEFZeitmodellID = 0;
        }
    }
}
