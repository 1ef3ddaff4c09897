using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using DatabaseLibrary;

namespace PersonalModul
{
    /// <summary>
    /// Holds the sick notes of one employee that match the chosen filter: all notes, booked or not,
    /// one day, or one month.
    /// </summary>
    public class KrankListe
    {
        #region public Attribute

        /// <summary>
        /// Mitarbeiter dessen Krankmeldungen zugeordnet sind.
        /// </summary>
        public readonly Personal mitarbeiter;
        /// <summary>
        /// Liste der Krankmeldungsobjekte.
        /// </summary>
        public readonly System.Collections.IList KListe = new ArrayList();

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Lädt alle Krankmeldungen zu einem Mitarbeiter in die Krankmeldungsliste.
        /// </summary>
        /// <param name="pers">Personal-Objekt des Mitarbeiters dessen Krankmeldungen geladen werden sollen.</param>
        public KrankListe(Personal pers)
        {
            mitarbeiter = pers;

            System.Collections.IList ids = mitarbeiter.dbConn.getSingleColumn("select KrankmeldID from Krankmeldungen where PersID=" + mitarbeiter.PersID + " order by datekrankVon desc");
            if (ids.Count == 0) return;
            foreach (Krankmeldung km in Krankmeldung.KrankmeldungenLaden(pers, null, ids, "order by datekrankVon desc"))
            {
                KListe.Add(km);
            }
        }

        /// <summary>
        /// Lädt alle gebuchten bzw. nicht gebuchten Krankmeldungen zu einem Mitarbeiter in die Krankmeldungsliste.
        /// </summary>
        /// <param name="pers">Personal-Objekt des Mitarbeiters dessen Krankmeldungen geladen werden sollen.</param>
        /// <param name="gebucht">Buchungsstatus der zu ladenden Krankmeldungen.</param>
        public KrankListe(Personal pers, bool gebucht)
        {
            mitarbeiter = pers;
            System.Collections.IList ids = mitarbeiter.dbConn.getSingleColumn("select KrankmeldID from Krankmeldungen where PersID=" + mitarbeiter.PersID + " and bgebucht=? order by datekrankVon desc", new Parameter("bGebucht", gebucht));
            if (ids.Count == 0) return;
            foreach (Krankmeldung km in Krankmeldung.KrankmeldungenLaden(pers, null, ids, "order by datekrankVon desc"))
            {
                KListe.Add(km);
            }
        }

        /// <summary>
        /// Lädt alle Krankmeldungen eines Mitarbeiters, die in einen bestimmten Zeitraum (Tag) liegen in die Liste.
        /// </summary>
        /// <param name="pers">Personal-Objekt des Mitarbeiters dessen Krankmeldungen geladen werden sollen.</param>
        /// <param name="datum">Tag nachdem abgesucht wird</param>
        public KrankListe(Personal pers, DateTime datum)
        {
            mitarbeiter = pers;

            System.Collections.IList ids = mitarbeiter.dbConn.getSingleColumn("select KrankmeldID from Krankmeldungen where PersID=" + mitarbeiter.PersID + " and '" + DatabaseLibrary.DB_Connection.DateTimeToDBString(datum) + "'>=dateKrankVon and '" + DatabaseLibrary.DB_Connection.DateTimeToDBString(datum) + "'<=dateKrankBis");
            if (ids.Count == 0) return;
            foreach (Krankmeldung km in Krankmeldung.KrankmeldungenLaden(pers, null, ids, ""))
            {
                KListe.Add(km);
            }
        }

        /// <summary>
        /// Lädt alle Krankmeldungen eines Mitarbeiters, die in einem bestimmten Monat vorhanden sind in die Krankmeldungsliste.
        /// </summary>
        /// <param name="pers">Personal-Objekt des Mitarbeiters dessen Krankmeldungen geladen werden sollen.</param>
        /// <param name="monat">Monat für welches die Krankmeldungen geladen werden sollen.</param>
        /// <param name="jahr">Jahr für welches die Krankmeldungen geladen werden sollen.</param>
        public KrankListe(Personal pers, int monat, int jahr)
        {
            mitarbeiter = pers;

            DateTime anf = new DateTime(jahr, monat, 1);
            DateTime end = new DateTime(jahr, monat, DateTime.DaysInMonth(jahr, monat));


            // A note overlaps the month unless it ends before the first day or starts after the
            // last day, so notes that span the month's edges are included.
            System.Collections.IList ids = mitarbeiter.dbConn.getSingleColumn("select KrankmeldID from Krankmeldungen where PersID=" + mitarbeiter.PersID + " and not(dateKrankBis<'" + DatabaseLibrary.DB_Connection.DateTimeToDBString(anf) + "' or dateKrankVon>'" + DatabaseLibrary.DB_Connection.DateTimeToDBString(end) + "') order by dateKrankVon");
            if (ids.Count == 0) return;
            foreach (Krankmeldung km in Krankmeldung.KrankmeldungenLaden(pers, null, ids, "order by dateKrankVon"))
            {
                KListe.Add(km);
            }
        }

        #endregion

        #region Eigenschaften

        #endregion

        #region Static Methoden

        /// <summary>
        /// Prüft ob der angegebene Mitarbeiter an einem bestimmten Tag krank gemeldet ist.
        /// </summary>
        /// <param name="pers">Personal-Objekt des Mitarbeiters dessen Krankmeldungen geprüft werden sollen.</param>
        /// <param name="date">Tag für welchen die Prüfung vorgenommen werden soll.</param>
        /// <returns>Enddatum der Krankmeldung, die den Tag enthält, sonst DateTime.MinValue</returns>
        public static DateTime KStatus(Personal pers, DateTime date)
        {
            DateTime ret = DateTime.MinValue;
            using (IDataReaderEx dbRead = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("select * from Krankmeldungen where PersID=" + pers.ID + " and '" + DB_Connection.DateTimeToDBString(date) + "'>=dateKrankVon and '" + DB_Connection.DateTimeToDBString(date) + "' <= dateKrankBis"))
            {
                // Only the first matching row is used; with overlapping notes, which end date
                // comes back depends on the database's row order.
                if (dbRead.Read()) ret = dbRead.GetDateTime("dateKrankBis");
            }

            return ret;
        }

        #endregion

        #region Allgemeine Funktionen

        /// <summary>
        /// Gibt die Krankheitstage des Aktuellen Jahres und des darauffolgenden Jahres zurück.
        /// </summary>
        public int[] TageAkt()
        {
            int[] ret = new int[2];
            foreach (Krankmeldung obj in KListe)
            {
                if (obj.KrankJahr == mitarbeiter.AktAbschlussJahr + 1)
                {
                    ret[0] += obj.KrankenTage(obj.KrankVon.Date, obj.KrankBis.Date);
                }
                else
                    if (obj.KrankJahr == mitarbeiter.AktAbschlussJahr + 2)
                    {
                        ret[1] += obj.KrankenTage(obj.KrankVon.Date, obj.KrankBis.Date);
                    }
            }
            return ret;
        }

        /// <summary>
        /// Gibt die Krankheitstage in der Vergangenheit zurück.
        /// </summary>
        public int TageVJ()
        {
            int vj = 0;
            foreach (Krankmeldung obj in KListe)
            {
                vj += obj.KrankenTage(obj.KrankVon.Date, obj.KrankBis.Date);
            }
            // Every note in the list counts, minus the current and next year, so the result also
            // includes years before them; TageAkt is computed twice.
            return vj - TageAkt()[0] - TageAkt()[1];
        }

        /// <summary>
        /// Setzt alle Krankmeldungen eines bestimmten Jahres auf gebucht.
        /// </summary>
        /// <param name="jahr">Jahr dessen Krankheitstag auf gebucht gesetzt werden.</param>
        public void KrankmeldungenBuchen(int jahr)
        {
            // Only sets the flag in memory; the change is written only when Save() is called.
            foreach (Krankmeldung kr in KListe)
                if (kr.KrankJahr == jahr)
                    kr.Gebucht = true;
        }

        /// <summary>
        /// Speichert alle Krankmeldungen die in der KListe sind.
        /// </summary>
        public void Save()
        {
            foreach (Krankmeldung kr in KListe)
            {
                kr.Save();
            }
        }

        /// <summary>
        /// Löscht alle Krankmeldungen eines Mitarbeiters aus der Datenbank.
        /// </summary>
        public void Delete()
        {
            // Deletes directly by PersID; the objects in KListe are left as they are and are not
            // marked as deleted.
            mitarbeiter.dbConn.nonquery("delete from Krankmeldungen where PersID=" + mitarbeiter.PersID);
        }

        #endregion

    }
}
