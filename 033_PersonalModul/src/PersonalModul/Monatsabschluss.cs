/*
 * Represents the month-end closing for one year and month, stored as a row in the PMonatsabschluss
 * table. The public constructor loads the active employees into personalliste, writes or reuses
 * the month's row through InsertNew, and then loads the active temporary workers into
 * leiharbeiterliste. For each person, the two closing methods compute and save the time account,
 * book attendances and then move the person's closing month forward, using the Jahr and Monat set
 * by a constructor. The private constructor fills an instance from the newest stored closing for
 * LetzterMonatsabschluss. Static members query the same table for the row with ID 0 and for the
 * months closed in a year.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary;
using PersonalModul.Arbeitszeiterfassung ;
using WindowsControlLibrary.Globalization;

namespace PersonalModul
{
    public class Monatsabschluss
    {
        /// <summary>
        /// Set by InsertNew or by the private constructor; it stays 0 when the public constructor
        /// returns before InsertNew.
        /// </summary>
        int monatsabschlussID;
        DB_Connection dbConn;
        User user;
        public int Jahr;
        public int Monat;
        public int ID
        {
            get { return monatsabschlussID; }
        }
        /// <summary>
        /// Holds one Personal per active non-applicant employee with PersID above 1, and only the
        /// public constructor fills it.
        /// </summary>
        public IList personalliste = new ArrayList();

        /// <summary>
        /// Holds one Leiharbeiter per active temporary worker with LeihArbID above 1, and stays
        /// empty when there are none.
        /// </summary>
        public IList leiharbeiterliste = new ArrayList();

        /// <summary>
        /// Loads the people for the given month and makes sure the month's PMonatsabschluss row
        /// exists.
        /// </summary>
        public Monatsabschluss(User usr, int jahr, int monat)
        {
            user = usr;
            dbConn = user.Datenbankverbindung;

            Jahr = jahr;
            Monat = monat;
            //Hole aktive Mitarbeit
            IList ids = dbConn.getSingleColumn ("select PersID from personal where bmitarbeiternochaktiv=1 and bBewerber = 0  and PersID>1");
                
            // If there are neither active employees nor active temporary workers, the method
            // returns before InsertNew, so no PMonatsabschluss row is written for the month.
            if(ids.Count == 0 && dbConn.getSingleColumn ("select LeihArbID from Leiharbeiter where bnochaktiv=1 and LeihArbID>1").Count == 0)
                return;

            //Mitarbeiter geladen? hole die gültige Datasets
            foreach(string strId in ids) 
            {
                // getSingleColumn values are enumerated as strings, so each ID is parsed before
                // the Personal is built from it.
                Personal persListe = new Personal (Int32.Parse (strId));
                personalliste.Add(persListe);
            }

            // The month is recorded once employees or temporary workers exist, and before temporary workers are loaded.
            // InsertNew skips this if the year and month are already present.
            InsertNew();

            ids.Clear();

            // The temporary-worker query runs a second time here, because the earlier run only
            // checked the count.
            ids = dbConn.getSingleColumn ("select LeihArbID from Leiharbeiter where bnochaktiv=1 and LeihArbID>1");
                
            // When this returns, the month row has already been written and personalliste is
            // already filled.
            if(ids.Count == 0)
                return;

            //Mitarbeiter geladen? hole die gültige Datasets
            foreach(string strId in ids) 
            {
                Leiharbeiter leihListe = new Leiharbeiter  (Int32.Parse (strId));
                leiharbeiterliste.Add(leihListe);
            }
        }

        /// <summary>
        /// Privater Konstruktor für die statische Methode LetzterMonatsabschluss
        /// </summary>
        Monatsabschluss()
        {
            // Takes the current user rather than a passed one, because the static factory has no
            // user argument.
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            try
            {
                // Sorting by year and then month, both descending, with limit 1 returns the newest
                // closing; for rows 2023/12 and 2024/1, it reads 2024/1.
                using ( IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx
                    ( "SELECT * FROM PMonatsabschluss order by jahr desc, monat desc limit 1" ) )
                {
                    if( !reader.Read() )
                        throw new ApplicationException ( Sprachtools.Translate ( "Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator." ) );

                    Monat			= reader.GetInt32("monat");
                    Jahr			= reader.GetInt32("jahr");
                    monatsabschlussID	= reader.GetInt32("PMonatsabschlussID");
                }
            }
            catch (Exception)
            {
                // Every failure, including the empty-table case above, reaches the caller as this
                // single message, and the inner exception is dropped.
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Einrichtung aufgetreten."));
            }
        }

        /// <summary>
        /// Reuses the ID of an existing row for Jahr and Monat, otherwise allocates the next free
        /// ID and inserts a new row, so running the constructor again for the same month adds no
        /// duplicate.
        /// </summary>
        void InsertNew ()
        {
            //Nach vorhandenem Monatsabschluss suchen
            object id = dbConn.gettext ( "select PMonatsabschlussID from PMonatsabschluss where Jahr=" + Jahr + " and Monat=" + Monat);

            // A null result means that no row exists yet for this year and month.
            if ( id != null ) 
            {
                monatsabschlussID = Convert.ToInt32(id);
                return;
            }

            try
            {
                monatsabschlussID = dbConn.NextAvailableID("PMonatsabschluss", "PMonatsabschlussID");
                //Objekt in die Datenbank schreiben
                dbConn.InsertValues( "PMonatsabschluss", 
                    new Parameter("PMonatsabschlussID", monatsabschlussID),
                    new Parameter("Jahr", Jahr),
                    new Parameter("Monat", Monat));
            }
            catch(Exception ex)
            {
                // The error is shown to the user and not rethrown, so the constructor goes on to
                // load the temporary workers.
                FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Erstellen") );
            }
        }

        /// <summary>
        /// Removes every PMonatsabschluss row for Jahr and Monat inside a transaction; on error it
        /// notifies the user and rolls back instead of throwing.
        /// </summary>
        public void Delete()
        {
            try
            {
                dbConn.BeginTransaction();
                dbConn.nonquery("delete from PMonatsabschluss where Jahr=" + Jahr + " and Monat=" + Monat);
                dbConn.Commit();
            }
            catch(Exception exp)
            {
                FenvitoEvents.Notification(exp, Sprachtools.Translate("Löschen") );
                dbConn.Rollback();
            }
        }

        /// <summary>
        /// Returns true when the month was already closed for this employee or when the closing
        /// completes, and returns false when the time-account calculation fails its check or when
        /// any exception occurs.
        /// </summary>
        public bool MonatsabschlussDurchführen(Personal personal)
        {
            

            try
            {
                if( personal.dtAbschlussmonat.Year == Jahr && personal.dtAbschlussmonat.Month == Monat)
                {
                    //Mehrmalige Abschlussdurchführung verhindern
                    MessageBox.Show (
                        Sprachtools.Translate("Für Mitarbeiter {0} wurde bereits ein Abschluss für den Monat {1}/{2} durchgeführt.",
                            new object [] {personal.VollName, Monat, Jahr}),
                            Sprachtools.Translate("Hinweis"),	
                            MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // An earlier closing counts as success, so callers that loop over
                    // personalliste treat the person as done.
                    return true;
                }

                Zeitkonto zeitkonto = new Zeitkonto(personal);

                // The returned flag decides whether the computed account is kept or discarded.
                bool bUeberhangsContinuity = zeitkonto.Arbeitszeitkontoberechnen(personal, Monat, Jahr);

                if(bUeberhangsContinuity)
                    zeitkonto.Save();
                else
                {
                    // Nothing else is booked on this path and dtAbschlussmonat is left unchanged,
                    // so the month can be closed again later.
                    zeitkonto.Delete();
                    return false;
                }

                // Attendances are booked only after the time account has been saved.
                AnwesenheitListe anweList = new AnwesenheitListe(personal, Monat, Jahr);
                anweList.AnwesenheitenBuchen(Monat, Jahr);

                anweList.Save();

                // This gives the first day of the closed month: for Jahr 2024 and Monat 3,
                // 2023-12-01 plus 3 months is 2024-03-01, and Monat 12 gives 2024-12-01.
                personal.dtAbschlussmonat = new DateTime(Jahr-1, 12, 1).AddMonths(Monat);
                // Saving the closing month last means a failure in an earlier step does not trip
                // the already-closed check on a retry.
                personal.Save();

                return true;
            }
            catch(Exception exp)
            {
                FenvitoEvents.Notification(exp, Sprachtools.Translate("Fehler beim Speichern") );
                return false;
            }
        }

        /// <summary>
        /// Schließt den Monat für einen Leiharbeiter ab
        /// </summary>
        /// <param name="leiharbeiter">A Leiharbeiter</param>
        /// <returns>bool (true = success; false = fail)</returns>
        public bool MonatsabschlussDurchführen(Leiharbeiter leiharbeiter)
        {
            try
            {
                // Follows the same steps as the employee overload, applied to a temporary worker's
                // record.
                if( leiharbeiter.dtAbschlussmonat.Year == Jahr && leiharbeiter.dtAbschlussmonat.Month == Monat)
                {
                    //Mehrmalige Abschlussdurchführung verhindern
                    MessageBox.Show (
                        Sprachtools.Translate("Für Fremdmitarbeiter {0} wurde bereits ein Abschluss für den Monat {1}/{2} durchgeführt.",
                            new object [] {leiharbeiter.VollName, Monat, Jahr}),
                            Sprachtools.Translate("Hinweis"),	
                            MessageBoxButtons.OK, MessageBoxIcon.Information);

                    return true;
                }

                Zeitkonto zeitkonto = new Zeitkonto(leiharbeiter);

                bool bUeberhangsContinuity = zeitkonto.Arbeitszeitkontoberechnen(leiharbeiter, Monat, Jahr);

                if(bUeberhangsContinuity)
                    zeitkonto.Save();
                else
                {
                    zeitkonto.Delete();
                    return false;
                }

                AnwesenheitListe anweList = new AnwesenheitListe(leiharbeiter, Monat, Jahr);
                anweList.AnwesenheitenBuchen(Monat, Jahr);

                anweList.Save();

                // The same date calculation as for employees, for example Monat 1 in 2025 gives
                // 2025-01-01.
                leiharbeiter.dtAbschlussmonat = new DateTime(Jahr-1, 12, 1).AddMonths(Monat);
                leiharbeiter.Save();

                return true;
            }
            catch(Exception exp)
            {
                FenvitoEvents.Notification(exp, Sprachtools.Translate("Fehler beim Speichern") );
                return false;
            }
        }

        #region static stuff

        /// <summary>
        /// Gibt den letzten Monatsabschluss zurück
        /// </summary>
        /// <returns>Monatsabschluss-Structure</returns>
        public static Monatsabschluss LetzterMonatsabschluss()
        {
            // The returned instance carries only the ID, Jahr and Monat of the newest row, and
            // both person lists are empty.
            return new Monatsabschluss();
        }

        /// <summary>
        /// indiziert, ob noch kein Monatsabschluss durchgeführt wurde
        /// </summary>
        public static bool ErstabschlussFestlegen
        {
            get
            {
                // Reads jahr+monat of the row with ID 0 and is true only when the sum is 0; the
                // text is parsed with int.Parse, so a non-numeric result throws.
                return int.Parse (User.Current.Datenbankverbindung.gettext("select jahr+monat from PMonatsabschluss where PMonatsabschlussID=0")) == 0;
            }
        }

        public static int[] AlleAbschlüsseDesJahres(int jahr)
        {
            // The ID>0 filter leaves out the row with ID 0, and the months come back in ascending
            // order.
            IList l = User.Current.Datenbankverbindung.getSingleColumn("SELECT monat FROM PMonatsabschluss WHERE jahr=" + jahr + " and PMonatsabschlussID>0 order by monat asc");
            // When there are no closings, callers get null rather than an empty array.
            if(l.Count == 0)
                return null;

            int[] data = new int[l.Count];
            int i = 0;
            foreach(string str in l)
            {
                // For stored months 1, 2 and 5, the array becomes {1, 2, 5}.
                data[i] = int.Parse(str);
                i++;
            }

            return data;
        }
        #endregion
    }
}
