/*
 * Loads one employee's sick notes from the Krankmeldungen table into KListe and works on that
 * list. Each constructor first fetches only the matching KrankmeldID values with its own filter:
 * all rows, by booked flag, a single covered day, or overlap with a month or year. It then hands
 * those IDs to Krankmeldung.KrankmeldungenLaden, which builds the objects. KrankmeldungenBuchen
 * changes the flag only in memory, so Save must follow to write it back. TageAkt and TageVJ sum
 * day counts grouped by KrankJahr relative to the employee's AktAbschlussJahr.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PersonalModul.Arbeitszeiterfassung
{
    public class KrankListe
    {
        /// <summary>Mitarbeiter</summary>
        public readonly Personal mitarbeiter;
        /// <summary>Liste der Krankmeldungen (Type: Krankmeldungsklasse)</summary>
        public readonly IList KListe = new List<Krankmeldung>();


        /// <summary>Konstruktor Krankmeldungsliste, es werden alle Krankmeldungen geladen</summary>
        /// <param name="Pers">Mitarbeiter</param>
        public KrankListe(Personal Pers)
        {
            mitarbeiter = Pers;
            // The loader builds its query from an IN list, so row order comes only from the ORDER
            // BY string passed to it; the same clause is repeated there to keep newest-first
            // order.
            IList IDs = mitarbeiter.dbConn.getSingleColumn("SELECT KrankmeldID FROM Krankmeldungen WHERE PersID=" + mitarbeiter.PersID.ToString()+ " ORDER BY datekrankVon DESC");
            // With no IDs the list simply stays empty; the loader call is skipped.
            if (IDs.Count == 0)
            {
                return;
            }
            foreach (Krankmeldung K in Krankmeldung.KrankmeldungenLaden(Pers, null, IDs, "ORDER BY datekrankVon DESC"))
            {
                KListe.Add(K);
            }
        }


        /// <summary>Konstruktor Krankmeldungsliste</summary>
        /// <param name="Pers">Mitarbeiter</param>
        /// <param name="Gebucht">bereits gebuchte Krankmeldung?</param>
        public KrankListe(Personal Pers, bool Gebucht)
        {
            mitarbeiter = Pers;
            // The booked flag is bound to the "?" placeholder through the Parameter object rather
            // than written into the SQL text.
            IList IDs = mitarbeiter.dbConn.getSingleColumn("SELECT KrankmeldID FROM Krankmeldungen WHERE PersID=" + mitarbeiter.PersID.ToString()+ " AND bgebucht=? ORDER BY datekrankVon DESC", new Parameter("bGebucht", Gebucht));
            if (IDs.Count == 0)
            {
                return;
            }
            foreach (Krankmeldung K in Krankmeldung.KrankmeldungenLaden(Pers, null, IDs, "ORDER BY datekrankVon DESC"))
            {
                KListe.Add(K);
            }
        }

        /// <summary>Konstruktor Krankmeldungsliste für einen bestimmten Tag</summary>
        /// <param name="Pers">Mitarbeiter</param>
        /// <param name="Datum">Datum für die Krankmeldung</param>
        public KrankListe(Personal Pers, DateTime Datum)
        {
            mitarbeiter = Pers;
            // A note matches when Datum lies between dateKrankVon and dateKrankBis, both ends
            // inclusive; an empty OrderBy leaves the row order to the database.
            IList IDs = mitarbeiter.dbConn.getSingleColumn("SELECT KrankmeldID FROM Krankmeldungen WHERE PersID=" + mitarbeiter.PersID.ToString() + " AND '" + DB_Connection.DateTimeToDBString(Datum) + "'>=dateKrankVon AND '" + DB_Connection.DateTimeToDBString(Datum) + "'<=dateKrankBis");
            if (IDs.Count == 0)
            {
                return;
            }
            foreach (Krankmeldung K in Krankmeldung.KrankmeldungenLaden(Pers, null, IDs, ""))
            {
                KListe.Add(K);
            }
        }

        /// <summary>Konstruktor Krankmeldungsliste für einen bestimmten Monat</summary>
        /// <param name="Pers">Mitarbeiter</param>
        /// <param name="Monat">Monat für die Krankmeldung</param>
        /// <param name="Jahr">Jahr für die Krankmeldung</param>
        /// <param name="Gebucht">Krankmeldung bereits gebucht?</param>
        public KrankListe(Personal Pers, int Monat, int Jahr, bool Gebucht)
        {
            mitarbeiter = Pers;
            DateTime StartDatum;
            // A Monat of 0 or less selects the whole year, 1 January to 31 December; for Monat 2
            // in a leap year the range is day 1 to day 29.
            if (Monat > 0)
                StartDatum = new DateTime(Jahr, Monat, 1);
            else
                StartDatum = new DateTime(Jahr, 1, 1);
            DateTime EndDatum;
            if (Monat > 0)
                EndDatum = new DateTime(Jahr, Monat, DateTime.DaysInMonth(Jahr, Monat));
            else
                EndDatum = new DateTime(Jahr, 12, 31);
            // Overlap test: a note is kept unless it ends before StartDatum or starts after
            // EndDatum, so a note running from the 28th of the previous month into the 3rd is
            // included. Gebucht false adds no filter at all; it does not restrict to unbooked
            // notes.
            IList IDs = mitarbeiter.dbConn.getSingleColumn("SELECT KrankmeldID FROM Krankmeldungen WHERE PersID=" + mitarbeiter.PersID.ToString() + " AND NOT(dateKrankBis<'" + DB_Connection.DateTimeToDBString(StartDatum) + "' OR dateKrankVon>'" + DB_Connection.DateTimeToDBString(EndDatum) + "') " + (Gebucht ? " AND bGebucht= 1 " : "") + "ORDER BY dateKrankVon");
            if (IDs.Count == 0)
            {
                return;
            }
            foreach (Krankmeldung K in Krankmeldung.KrankmeldungenLaden(Pers, null, IDs, "ORDER BY dateKrankVon"))
            {
                KListe.Add(K);
            }
        }


        /// <summary>Löscht alle Krankmeldungen;</summary>
        public void Delete()
        {
            // Removes every stored note of this PersID in the database; the objects already in
            // KListe are left as they are.
            mitarbeiter.dbConn.nonquery("DELETE FROM Krankmeldungen WHERE PersID=" + mitarbeiter.PersID.ToString());
        }

        /// <summary>Setzt alle Krankmeldungen auf Gebucht</summary>
        /// <param name="Jahr">zu buchendes Jahr</param>
        public void KrankmeldungenBuchen(int Jahr)
        {
            foreach (Krankmeldung K in KListe)
            {
                if (K.KrankJahr == Jahr)
                {
                    K.Gebucht = true;
                }
            }
        }

        /// <summary>
        /// Each note's Save inserts or updates depending on its own IsNew state.
        /// </summary>
        public void Save()
        {
            foreach (Krankmeldung K in KListe)
            {
                K.Save();
            }
        }

        /// <summary>Liefert die Anzahl der KrankenTage des Ausscheidungsjahres und danach</summary>
        /// <returns>Anzahl Krankentage im Ausscheidungsjahr (Index0) und danach (Index1)</returns>
        public int[] TageAkt()
        {
            // Index 0 collects KrankJahr = AktAbschlussJahr + 1 and index 1 KrankJahr =
            // AktAbschlussJahr + 2; notes with any other KrankJahr are not counted here.
            int[] Tag = new int[2];
            foreach (Krankmeldung K in KListe)
            {
                if (K.KrankJahr == mitarbeiter.AktAbschlussJahr + 1)
                {
                    Tag[0] += K.KrankenTage(K.KrankVon.Date, K.KrankBis.Date);
                }
                else
                    if (K.KrankJahr == mitarbeiter.AktAbschlussJahr + 2)
                    {
                        Tag[1] += K.KrankenTage(K.KrankVon.Date, K.KrankBis.Date);
                    }
            }
            return Tag;
        }

        /// <summary>Liefert die Anzahl der Krankentage im Vorjahr des Ausscheidungsjahres</summary>
        /// <returns>Tage im Vorjahr als Zahl</returns>
        public int TageVJ()
        {
            int TageImVJ = 0;
            foreach (Krankmeldung K in KListe)
            {
                TageImVJ += K.KrankenTage(K.KrankVon.Date, K.KrankBis.Date);
            }
            // Whatever is not in the two TageAkt buckets remains: with a total of 20 and buckets
            // of 5 and 3, the result is 12.
            return TageImVJ - TageAkt()[0] - TageAkt()[1];
        }

        /// <summary>Prüft ob an diesem Tag eine Krankmeldung für den MA vorhanden ist.</summary>
        /// <param name="Datum">Datum</param>
        /// <param name="Pers">Mitarbeiter</param>
        /// <returns>bestehende Krankmeldung (KrankmeldID)</returns>
        public static IList KrankmeldungVorhanden(DateTime Datum, Personal Pers)
        {
            // Works without a list instance, via the current user's connection and Pers.ID; an
            // empty result means no note covers Datum, otherwise IDs come earliest start first.
            return User.Current.Datenbankverbindung.getSingleColumn("SELECT KrankmeldID FROM Krankmeldungen WHERE PersID=" + Pers.ID.ToString()+ " AND '" + DB_Connection.DateTimeToDBString(Datum) + "'>=dateKrankVon AND '" + DB_Connection.DateTimeToDBString(Datum) + "'<=dateKrankBis ORDER BY dateKrankVon");
        }

        /// <summary>Prüft ob an diesem Tag eine Krankmeldung für den MA vorhanden ist.</summary>
        /// <param name="Pers">Mitarbeiter</param>
        /// <param name="Date">Datum</param>
        /// <returns>Enddatum oder DateTime.MinValue</returns>
        public static DateTime KStatus(Personal Pers, DateTime Date)
        {
            DateTime d = DateTime.MinValue;
            // Only the first matching row is read, and no ORDER BY is given; DateTime.MinValue
            // stays when no note covers the date.
            using (IDataReaderEx rs = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM Krankmeldungen WHERE PersID=" + Pers.ID.ToString()+ " AND '" + DB_Connection.DateTimeToDBString(Date) + "'>=dateKrankVon AND '" + DB_Connection.DateTimeToDBString(Date) + "' <= dateKrankBis"))
                if (rs.Read())
                {
                    d = rs.GetDateTime("dateKrankBis");
                }
            return d;
        }
    }
}
