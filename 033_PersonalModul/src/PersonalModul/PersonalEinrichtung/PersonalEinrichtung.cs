/*
 * Holds the single personnel-settings row (EinrichtungID 1 in personaleinrichtung) and drives the
 * month-end and year-end closing dialogs. A private constructor loads the row,
 * GetPersonalEinrichtung caches one instance in a static field, and a DataRowLocker guards
 * editing: QueryEditmode locks and reloads, SetModified, Save and Reject track changes, and
 * LeaveEditmode releases the lock. The static dialog methods compare the database date with the
 * last recorded closing. They query which active employees and temp workers still carry an older
 * closing ID, then pick a message or the dialog to open. Datenbanklöschen deletes time-tracking
 * rows older than a cutoff derived from the stored retention age.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Data;
using Betriebskalender.Kalender;
using PersonalModul.PersonalEinrichtung.Monatsabschluss;
using PersonalModul.PersonalEinrichtung.Jahresabschluss;

namespace PersonalModul.PersonalEinrichtung
{
    public class PersonalEinrichtung : ILockableDatensatz
    {
        #region Member
        /// <summary>
        /// Created at the end of each Load call, so a reload inside QueryEditmode replaces it with
        /// a new locker instance.
        /// </summary>
        private WindowsControlLibrary.DataRowLocker rowLocker;
        /// <summary>
        /// Shared cache read by GetPersonalEinrichtung and both dialog methods; Save also stores
        /// the saved instance here.
        /// </summary>
        private static PersonalEinrichtung personaleinrichtung;
        private DB_Connection dbConn;
        public User user;

        public ZephirDate dateFeiertag;
        public ZephirDate dateVerfall;
        /// <summary>
        /// Stored together with automatischlöschen in the single column bAutoloeschen: bit 0 set
        /// means automatischlöschen, bit 1 set means automatischentlassen is false.
        /// </summary>
        public bool automatischentlassen;
        public bool automatischlöschen;
        private bool modified;
        public bool Restansprüche;
        public bool RestansprücheVerfallen;
        /// <summary>
        /// Number of years of data kept before the previous year; Datenbanklöschen subtracts it
        /// from the previous year to find the last year whose rows are deleted.
        /// </summary>
        public int alter;
        /// <summary>
        /// Set from the database date's year in the constructor; the closing query methods take
        /// their own Jahr parameter, which hides this field inside them.
        /// </summary>
        public int Jahr;
        public string Feiertage;
        /// <summary>
        /// Filled only by AlleFeiertageDiesesBundeslandes, which clears and refills this same list
        /// object, so a reference returned by an earlier call changes with the next call.
        /// </summary>
        public List<BenutzerdefinierterFeiertag> BenutzerdefFeiertagsListe = new List<BenutzerdefinierterFeiertag>();
        /// <summary>
        /// Replaced by Lade_HauptFeiertagsListe; stays empty until that method has run.
        /// </summary>
        public List<BenutzerdefinierterFeiertag> HauptFeiertagsListe = new List<BenutzerdefinierterFeiertag>();
        #endregion

        #region Constructor
        /// <summary>
        /// Private, so instances come only from GetPersonalEinrichtung and Datenbanklöschen. It
        /// needs User.Current to be set, and Load throws an ApplicationException if the settings
        /// row cannot be read.
        /// </summary>
        private PersonalEinrichtung()
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            Jahr = dbConn.GetDate().Year;
            Load();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gibt an, ob sich die Einrichtung im Bearbeitungsmodus befindet.
        /// </summary>
        public bool Editiermodus
        {
            // rowLocker is not null here, because Load either creates it or throws and aborts
            // construction.
            get { return rowLocker.Editiermodus; }
        }

        /// <summary>
        /// Die Einrichtung ist nie neu.
        /// </summary>
        public bool IsNew
        {
            get { return false; }
        }

        /// <summary>
        /// Gibt an, ob die Einrichtung verändert wurde.
        /// </summary>
        public bool Modified
        {
            get { return modified; }
        }

        /// <summary>
        /// ID der Einrichtung.
        /// </summary>
        public int ID
        {
            // Fixed at 1, matching the EinrichtungID=1 filter in Save and the key passed to the
            // DataRowLocker.
            get { return 1; }
        }
        #endregion

        #region Methoden

        /// <summary>
        /// Returns the IDs of active temp workers (ID above 1) whose stored year-closing ID is
        /// lower than the closing row of the given year, meaning they have not yet been included in
        /// that year's closing.
        /// </summary>
        public IList AbschlussAlleLA(int Jahr)
        {

            // AbschlussDialog calls this only with a year that LetzterJahresabschluss reported, so
            // a closing row for that year is expected to exist.
            string lastabschlussid = dbConn.gettext("select UJahresabschlussID from UJahresabschluss where Jahr=" + Jahr.ToString());
            return dbConn.getSingleColumn("select LeihArbID from Leiharbeiter where LeihArbID>1 and bnochaktiv=1 and UJahresabschlussID<" + lastabschlussid);
        }
        /// <summary>
        /// Same lookup as AbschlussAlleLA for regular employees, except that applicants (bBewerber
        /// = 1) are excluded.
        /// </summary>
        public IList AbschlussAlleMA(int Jahr)
        {
            string lastabschlussid = dbConn.gettext("select UJahresabschlussID from UJahresabschluss where Jahr=" + Jahr.ToString());
            return dbConn.getSingleColumn("select PersID from Personal where PersID>1 and bmitarbeiternochaktiv=1 and bBewerber = 0  and UJahresabschlussID<" + lastabschlussid);
        }
        /// <summary>
        /// Holt alle Bezeichnungen der benutzerdefinierten Feiertage des gewünschten Bundesland aus der Collection
        /// </summary>
        /// <param name="BundeslandID">ID des Bundeslandes für welches die benutzerdefinierten Feiertage geholt werden sollen.</param>
        /// <returns>Liste der benutzerdefinierten Feiertage.</returns>
        public List<BenutzerdefinierterFeiertag> AlleFeiertageDiesesBundeslandes(int BundeslandID)
        {
            // The same list instance is cleared and reused, not replaced.
            BenutzerdefFeiertagsListe.Clear();

            foreach (BenutzerdefinierterFeiertag Feiertag in HauptFeiertagsListe)
            {
                // Keeps only holidays whose BLandID equals the requested state; if
                // HauptFeiertagsListe was never loaded, the result is empty.
                if (BundeslandID == Feiertag.BLandID)
                    BenutzerdefFeiertagsListe.Add(Feiertag);
            }

            return BenutzerdefFeiertagsListe;
        }

        private WindowsControlLibrary.DataRowLocker CreateDataRowLocker()
        {
            // Locks the personaleinrichtung row whose EinrichtungID equals ID, which is always 1.
            return new WindowsControlLibrary.DataRowLocker(user, "personaleinrichtung", "EinrichtungID", ID);
        }
        /// <summary>
        /// Die Einrichtung kann nicht gelöscht werden.
        /// </summary>
        public void Delete()
        {
            // The settings row cannot be deleted, so every call throws.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Holt alle benutzerdefinierten Feiertage des aktuellen Jahres aus der Datenbank
        /// </summary>
        /// <param name="BundID">BundeslandID des Bundeslandes für welches die Einträge geholt werden sollen.</param>
        /// <returns>Liste benutzerdefinierter Feiertage.</returns>
        public List<BenutzerdefinierterFeiertag> Lade_HauptFeiertagsListe(int BundID)
        {

         // Assigns and returns the same list; the year comes from the current database date, not
         // from the Jahr field.
         return   HauptFeiertagsListe = BenutzerdefinierterFeiertag.GetBenutzerdefinierterFeiertage(User.Current.Datenbankverbindung.GetDate().Year,BundID);

        }

        /// <summary>
        /// Beendet den Bearbeitungsmodus der Einrichtung.
        /// </summary>
        public void LeaveEditmode()
        {
            // Releases the lock taken by QueryEditmode.
            rowLocker.LeaveEditmode();
        }

        /// <summary>
        /// Lädt die Daten der Einrichtung aus der Datenbank.
        /// </summary>
        private void Load()
        {
           
            try
            {
                // Only the first row is read; the query has no EinrichtungID filter.
                using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM personaleinrichtung p"))
                {
                    if (!reader.Read())
                        throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
                    RestansprücheVerfallen = reader.GetBoolean("bVerfallRest");
                    dateVerfall = reader.GetZephirDate("dateVerfall");
                    Restansprüche = reader.GetBoolean("bRest");
                   
                    // An odd stored value means automatic deletion is on; 1 or 3 give true, 0 or 2
                    // give false.
                    automatischlöschen = (reader.GetInt16("bAutoloeschen") % 2 == 1);
                   
                    // Integer division by 2 is 0 only for 0 and 1, so automatischentlassen is true
                    // for those and false for 2 or 3, mirroring the "+2 when not entlassen"
                    // encoding in Save.
                    automatischentlassen = (reader.GetInt16("bAutoloeschen") / 2 == 0);
                    alter = reader.GetInt16("alterDaten");
                }
              
                // The locker is created only after the row was read, so a failed read leaves no
                // locker behind.
                this.rowLocker = CreateDataRowLocker();

            }
            catch (Exception)
            {
                // Every failure, including the "no rows found" exception above, is replaced by
                // this generic message, so callers see only this text.
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Einrichtung aufgetreten."));
            }


        }

        /// <summary>
        /// Returns null when no closing row exists for that month. Otherwise it returns the active
        /// temp workers whose month-closing ID is older than that month's closing.
        /// </summary>
        public IList MonatsabschlussAlleLA(int Jahr, int Monat)
        {
            string lastabschlussid = dbConn.gettext("select PMonatsabschlussID from PMonatsabschluss where Jahr=" + Jahr.ToString() + " and monat=" + Monat.ToString());
            if (lastabschlussid == null)
            {

                return null;
            }
            else
            {
                return dbConn.getSingleColumn("select LeihArbID from Leiharbeiter where LeihArbID>1 and bnochaktiv=1 and PMonatsabschlussID<" + lastabschlussid);
            }
        }

        /// <summary>
        /// Same as MonatsabschlussAlleLA for regular employees, excluding applicants; also returns
        /// null when the month has no closing row.
        /// </summary>
        public IList MonatsabschlussAlleMA(int Jahr, int Monat)
        {
            string lastabschlussid = dbConn.gettext("select PMonatsabschlussID from PMonatsabschluss where Jahr=" + Jahr.ToString() + " and monat=" + Monat.ToString());
            if (lastabschlussid == null)
            {

                return null;
            }
            else
            {
                return dbConn.getSingleColumn("select PersID from Personal where PersID>1 and bmitarbeiternochaktiv=1 and bBewerber = 0 and PMonatsabschlussID<" + lastabschlussid);
            }
        }

        /// <summary>
        /// Setzt die Einrichtung auf's Editieren.
        /// </summary>
        /// <returns>True wenn man erfolgreich im Editiermodus ist, ansonsten false</returns>
        public bool QueryEditmode()
        {
            try
            {
                // If the lock is obtained, the row is reloaded, so edits start from the current
                // database values rather than the cached ones.
                if (rowLocker.QueryEditmode())
                {
                    Load();	// Einrichtung neu laden falls sie sich zwischendurch geändert hat.
                    return true;
                }
                else
                    return false;
            }
            catch (WindowsControlLibrary.EditmodeFailedException e)
            {
                // Converts the lock conflict into a message naming the user who holds the lock.
                throw new ApplicationException(Sprachtools.Translate("Die Personal-Einrichtung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird.", e.User.VollName));
            }
        }		
		
		/// <summary>
        /// Setzt die Einrichtung auf unverändert.
        /// </summary>
        public void Reject()
        {
            // Only clears the flag; the fields keep their edited values until the next Load.
            modified = false;
        }
		/// <summary>
        /// Speichert die Einrichtung in der Datenbank.
        /// </summary>
        public void Save()
        {

            // Packs both flags into one number: löschen adds 1 and "not entlassen" adds 2. For
            // example, löschen true and entlassen false gives 3, which Load decodes back as 3 % 2
            // = 1 (löschen) and 3 / 2 = 1 (not entlassen).
            short erg = Convert.ToInt16((automatischlöschen ? 1 : 0) + (automatischentlassen ? 0 : 2));
            // Updates the fixed row EinrichtungID=1; the holiday lists, Jahr and dateFeiertag are
            // not written.
            dbConn.UpdateValues("personaleinrichtung",
                                "EinrichtungID=1",
                                new Parameter("dateVerfall", dateVerfall),
                                new Parameter("bVerfallRest", RestansprücheVerfallen),
                                new Parameter("bRest", Restansprüche),
                                new Parameter("bAutoloeschen", erg),
                                new Parameter("alterDaten", alter)
            );
            // Makes this instance the cached one, so later GetPersonalEinrichtung calls return the
            // saved values.
            personaleinrichtung = this;
            modified = false;
        }
		/// <summary>
        /// Setzt die Einrichtung auf verändert.
        /// </summary>
        public void SetModified()
        {
            modified = true;
        }		

        #endregion

        #region statische Methoden
        /// <summary>
        /// Zeigt den Jahresabschlussdialog.
        /// </summary>
        /// <param name="User">User</param>
        public static void AbschlussDialog(User User)
        {
            Jahresabschluss.JahresabschlussDialog dlg;

            #region Variablen
            // Ensures the cached instance exists, because its query helpers are used below.
            personaleinrichtung = GetPersonalEinrichtung();
            DB_Connection dbConn = User.Datenbankverbindung;
            IList MitarbeiterListe = new ArrayList(); //Liste aller MA bei welchen noch kein Jahresabschluss durchgeführt wurde.
            IList LMitarbeiterListe = new ArrayList(); //Liste aller LMAbei welchen noch kein Jahresabschluss durchgeführt wurde.
            int letzterJahrAbschluss;
            int jahr;
            jahr = User.Datenbankverbindung.GetDate().Year;
            // The code treats 0 as "no year closing recorded yet".
            letzterJahrAbschluss = Jahresabschluss.Jahresabschluss.LetzterJahresabschluss();
            #endregion Variablen

            #region Jahr liegt zurück

            // Branch for when the last recorded closing is for a later year than the current
            // database year; only a notice is shown.
            if (jahr < letzterJahrAbschluss)
            {
                if (letzterJahrAbschluss != 0)//Jahre liegt zurück und ist nicht leer
                    MessageBox.Show(ZephirBaseForm4.MainWindow,Sprachtools.Translate("Der Jahresabschluss für {0} liegt bereits zurück.", jahr), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            #endregion Jahr liegt zurück
            else
            {
                #region Jahr ist aktuell
                // A closing row for the current year already exists, so check which employees and
                // temp workers have not yet been included.
                if (jahr == letzterJahrAbschluss)
                {
                    MitarbeiterListe = personaleinrichtung.AbschlussAlleMA(jahr);
                    LMitarbeiterListe = personaleinrichtung.AbschlussAlleLA(jahr);
                    #region Liste ist leer
                    // No one is lagging, so the year is fully closed and nothing is opened.
                    if (MitarbeiterListe.Count == 0 && LMitarbeiterListe.Count == 0)
                    {
                        MessageBox.Show(ZephirBaseForm4.MainWindow,Sprachtools.Translate("Für das Jahr {0} wurde bereits für alle Mitarbeiter und Fremdmitarbeiter ein Jahresabschluss durchgeführt.", jahr), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    #endregion Liste ist leer
                    #region Liste ist nicht leer
                    else
                    {
                        // The dialog gets the lagging ID lists so it can close the current year
                        // for just those people.
                        using (dlg = new Jahresabschluss.JahresabschlussDialog(User, jahr, MitarbeiterListe, LMitarbeiterListe))
                        {
                            dlg.ShowDialog(ZephirBaseForm4.MainWindow);
                        }
                    }
                    #endregion Liste ist nicht leer
                }
                #endregion Jahr ist aktuell
                #region Jahr ist leer
                else
                {
                    // No closing recorded at all: the current year may be closed only if
                    // JahresabschlussMöglich allows it.
                    if (letzterJahrAbschluss == 0)//Jahr ist leer
                    {
                        if (!Jahresabschluss.Jahresabschluss.JahresabschlussMöglich(jahr))
                        {
                            MessageBox.Show(ZephirBaseForm4.MainWindow,Sprachtools.Translate("Der Jahresabschluss kann noch nicht durchgeführt werden.\nBitte schließen Sie zuerst alle Monate des Buchungsjahres ab."), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        // Null lists are passed for a closing that is not a catch-up.
                        using (dlg = new Jahresabschluss.JahresabschlussDialog(User, jahr, null, null))
                        {
                            dlg.ShowDialog(ZephirBaseForm4.MainWindow);
                            // When the dialog is cancelled, its jab object is deleted so the
                            // aborted closing does not remain.
                            if (dlg.DialogResult == DialogResult.Cancel)
                                dlg.jab.Delete();
                        }
                    }
                    #endregion Jahr ist leer
                    #region Jahr ist gesetzt
                    else
                    {
                        //überprüfung ob alle MA und LMA für das letzte Jahresabschlussjahr abgeschloßen worden sind.
                        //Falls nich dies wird so getan als wäre der Abschluss für das letzte Jahr in der Tabelle Jahresabschluss noch nicht durchgeführt worden.
                        MitarbeiterListe = personaleinrichtung.AbschlussAlleMA(letzterJahrAbschluss);
                        // Last closing is for an earlier year: first check whether everyone was
                        // included in that year before moving on.
                        LMitarbeiterListe = personaleinrichtung.AbschlussAlleLA(letzterJahrAbschluss);
                        #region Liste ist leer
                        // Everyone was included, so the next year (last closing + 1) is offered,
                        // subject to JahresabschlussMöglich.
                        if (MitarbeiterListe.Count == 0 && LMitarbeiterListe.Count == 0)
                        {
                            if (!Jahresabschluss.Jahresabschluss.JahresabschlussMöglich(letzterJahrAbschluss + 1))
                            {
                                MessageBox.Show(ZephirBaseForm4.MainWindow,Sprachtools.Translate("Der Jahresabschluss kann noch nicht durchgeführt werden.\nBitte schließen Sie zuerst alle Monate des Buchungsjahres ab."), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            // For example, if the last closing is year N, this dialog closes year
                            // N+1.
                            using (dlg = new Jahresabschluss.JahresabschlussDialog(User, letzterJahrAbschluss + 1, null, null))
                            {
                                dlg.ShowDialog(ZephirBaseForm4.MainWindow);
                                // As for the first closing, a cancelled dialog deletes its jab
                                // object.
                                if (dlg.DialogResult == DialogResult.Cancel)
                                    dlg.jab.Delete();
                            }
                                
                        }
                        #endregion Liste ist leer
                        #region Liste ist nicht leer
                        else
                        {
                            // People are still missing from the last closed year; the user decides
                            // whether to catch up now or leave.
                            if (MessageBox.Show(ZephirBaseForm4.MainWindow,Sprachtools.Translate("Für das aktuelle Buchungsjahr wurde noch nicht für alle Mitarbeiter ein Jahresabschluss durchgeführt.\nMöchten Sie das nun nachholen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                return;
                            else
                            {
                                // The catch-up uses the last closed year, not the current year,
                                // together with the lagging ID lists.
                                using (dlg = new Jahresabschluss.JahresabschlussDialog(User, letzterJahrAbschluss, MitarbeiterListe, LMitarbeiterListe))
                                {
                                    dlg.ShowDialog(ZephirBaseForm4.MainWindow);
                                }
                            }                           
                        }
                        #endregion Liste ist nicht leer
                    }
                    #endregion Jahr ist gesetzt
                }
            }
        }

        /// <summary>
        /// Löscht je nach Systemeinstellung den Datensätze aus der DB. Die Personalstammdaten bleiben erhalten
        /// </summary>
        /// <param name="Datum">Datum des Buchungsjahres</param>
        /// <param name="User">User</param>
        /// <returns>erfolgreich bzw. nicht erfolgreich</returns>
        public static bool Datenbanklöschen(DateTime Datum, User User)
        {
            #region Festlegungen
            // A fresh instance rather than the cached one, so the retention settings are read
            // directly from the database.
            PersonalEinrichtung einrichtung = new PersonalEinrichtung();
            int jahr = Datum.Year;
            // An empty result means no year closing exists, and the method returns false before
            // parsing.
            string minjahrText = User.Current.Datenbankverbindung.gettext("select min(jahr) from UJahresabschluss");
            // Without any year closing there is nothing to delete.
            if (string.IsNullOrEmpty(minjahrText))
                return false;
            int minjahr = int.Parse(minjahrText);
            // maxjahr is the latest closed year; deletion only proceeds for a previous year
            // strictly before it.
            int maxjahr = int.Parse(User.Current.Datenbankverbindung.gettext("select max(jahr) from UJahresabschluss"));

            // Deletion proceeds when the previous year lies from minjahr up to, but not including,
            // maxjahr. For example, with closings from N-3 to N and Datum in year N, the previous
            // year is N-1 and qualifies.
            int vorjahr = jahr - 1;
            if (((vorjahr >= minjahr) && (vorjahr < maxjahr)) || ( (vorjahr >= minjahr)&& (vorjahr < maxjahr) && einrichtung.automatischlöschen))
            {
                // The cutoff year is the previous year minus the retention age. With vorjahr N-1
                // and alter 2, everything dated on or before December 31 of year N-3 is removed.
                // loeschjahr must be at least 1, or the DateTime constructor throws.
                int loeschjahr = vorjahr - einrichtung.alter;
                // Each delete compares its start-date column with this cutoff, so a record that
                // begins on or before it is removed even if it ends later.
                DateTime vergleichsDatum = new DateTime(loeschjahr, 12, 31); // höchstdatum was gelöscht wird
                #endregion Festlegungen

                #region Löschungen
                // Anwesenheitszeiten löschen
                User.Current.Datenbankverbindung.nonquery("delete from anwesenheit where datedatum<='" + DB_Connection.DateTimeToDBString(vergleichsDatum) + "'");
                // Fehlzeiten löschen
                User.Current.Datenbankverbindung.nonquery("delete from fehlzeit where datevon<='" + DB_Connection.DateTimeToDBString(vergleichsDatum) + "'");
                // Urlaubsanspruch löschen
                User.Current.Datenbankverbindung.nonquery("delete from urlaub where datevon<='" + DB_Connection.DateTimeToDBString(vergleichsDatum) + "'");
                //Krankmeldungen löschen
                User.Current.Datenbankverbindung.nonquery("delete from krankmeldungen where datekrankvon<='" + DB_Connection.DateTimeToDBString(vergleichsDatum) + "'");
                #endregion Löschungen
                // True means the four delete statements were sent; master data in Personal and
                // Leiharbeiter is not touched.
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Holt PeronsalEinrichtung aus der Datenbank
        /// </summary>
        /// <returns>Personaleinrichtung</returns>
        public static PersonalEinrichtung GetPersonalEinrichtung()
        {
            // Lazily loads on first use; later calls return the cached instance without reloading
            // from the database.
            if (personaleinrichtung == null)
            {
                personaleinrichtung = new PersonalEinrichtung();
            }
            return personaleinrichtung;
        }
        /// <summary>
        /// Zeigt den Monatsabschlussdialog.
        /// </summary>
        /// <param name="User">User</param>
        public static void MonatsabschlussDialog(User User)
        {
            Monatsabschluss.MonatsabschlussDialog dlg;
            #region Variablen
            // Ensures the cached instance exists for the month query helpers used below.
            personaleinrichtung = GetPersonalEinrichtung();
            DB_Connection dbConn = User.Datenbankverbindung;
            IList MitarbeiterListe = new ArrayList(); //Liste aller MA bei welchen noch kein Monatsabschluss durchgeführt wurde.
            IList LMitarbeiterListe = new ArrayList(); //Liste aller LMAbei welchen noch kein Monatsabschluss durchgeführt wurde.
            int monat;
            int jahr;
            jahr = User.Datenbankverbindung.GetDate().Year;
            monat = User.Datenbankverbindung.GetDate().Month;
            // The code treats Monat and Jahr both being 0 as "no month closing recorded yet".
            Monatsabschluss.Monatsabschluss mon = Monatsabschluss.Monatsabschluss.LetzterMonatsabschluss();
            // Used below to stop month closings from running too far past the last closed year.
            int lastjabjahr = Jahresabschluss.Jahresabschluss.LetzterJahresabschluss();

            #endregion Variablen

            //Jahr liegt zurück
            if ((jahr == mon.Jahr && monat < mon.Monat) || jahr < mon.Jahr)
                MessageBox.Show(ZephirBaseForm4.MainWindow,Sprachtools.Translate("Der Monatsabschluss für {0}/{1} liegt bereits zurück.", monat, jahr), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
            {
                //Monat ist aktuell
                if (mon.Monat == monat && mon.Jahr==jahr)
                {
                    // A closing row for the current month already exists, so look up who has not
                    // yet been included in it.
                    MitarbeiterListe = personaleinrichtung.MonatsabschlussAlleMA(jahr,monat);
                    LMitarbeiterListe = personaleinrichtung.MonatsabschlussAlleLA(jahr, monat);
                    //Liste ist leer
                    if (MitarbeiterListe.Count == 0 && LMitarbeiterListe.Count == 0)
                    {
                        // Everyone is already included in the current month, so only a notice is
                        // shown.
                        MessageBox.Show(ZephirBaseForm4.MainWindow,Sprachtools.Translate("Für den Monat {0}/{1} wurde bereits für alle Mitarbeiter und Fremdmitarbeiter ein Monatsabschluss durchgeführt.", monat, jahr), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    //Liste ist nicht leer
                    else
                    {
                        // The lagging ID lists are passed so the dialog closes the current month
                        // for just those people.
                        using (dlg = new Monatsabschluss.MonatsabschlussDialog(User,jahr,monat,MitarbeiterListe,LMitarbeiterListe))
                        {
                            dlg.ShowDialog(ZephirBaseForm4.MainWindow);
                        }
                    }
                }
                //monat ist leer
                else
                {
                    // No month closing exists at all, so the current month is offered directly.
                    if (mon.Monat == 0 && mon.Jahr == 0)//datum nicht gesetzt
                    {
                        using (dlg = new Monatsabschluss.MonatsabschlussDialog(User, jahr, monat, null, null))
                        {
                            dlg.ShowDialog(ZephirBaseForm4.MainWindow);
                            // A cancelled dialog deletes its mon object so the aborted month
                            // closing does not remain.
                            if (dlg.DialogResult == DialogResult.Cancel)
                                dlg.mon.Delete();
                        }
                    }
                    else //Datume gesetzt (Monat liegt weiter zurück)
                    {
                        //überprüfung ob alle MA und LMA von dem vorhandenen letzten Monat für den Monatsabschluss abgeschloßen worden sind.
                        //Falls nich dies wird so getan als wäre der Abschluss für den letzten Monat in der Tabelle Monatsabschluss noch nicht durchgeführt worden.
                        MitarbeiterListe = personaleinrichtung.MonatsabschlussAlleMA(mon.Jahr, mon.Monat);
                        // The last closing is for an earlier month: check whether everyone was
                        // included in it before moving to the next month.
                        LMitarbeiterListe = personaleinrichtung.MonatsabschlussAlleLA(mon.Jahr, mon.Monat);
                         
                        //Liste ist leer
                        if (MitarbeiterListe.Count == 0 && LMitarbeiterListe.Count == 0)
                        {
                            // Blocks the next month when the last closed month is November or
                            // later in the second year after the last year closing. For example,
                            // with year closing Y and last month 11/(Y+2), closing 12/(Y+2) is
                            // refused until the year is closed.
                            if (mon.Jahr == lastjabjahr + 2 && mon.Monat > 10)
                            {
                                MessageBox.Show(ZephirBaseForm4.MainWindow,Sprachtools.Translate("Sie können für den Monat {0}/{1} keinen Abschluss durchführen.\nBitte schließen sie zuerst das aktuelle Buchungsjahr ab.", mon.Monat + 1, mon.Jahr), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            else
                            {
                                // Index 0 holds the year and index 1 the month of the month after
                                // the last closing.
                                int[] newmon = new int[2];
                                // December rolls over to January of the next year, so 12/N becomes
                                // 1/(N+1).
                                if (mon.Monat == 12)
                                {
                                    newmon[0] = (mon.Jahr + 1);
                                    newmon[1] = 1;
                                }
                                else
                                {
                                    // Any other month only advances the month, so 5/N becomes 6/N.
                                    newmon[0] = mon.Jahr;
                                    newmon[1] = (mon.Monat + 1);
                                }

                                // A new month closing without lists, since no catch-up is needed.
                                using (dlg = new Monatsabschluss.MonatsabschlussDialog(User, newmon[0], newmon[1], null, null))
                                {
                                    dlg.ShowDialog(ZephirBaseForm4.MainWindow);
                                    if (dlg.DialogResult == DialogResult.Cancel)
                                        dlg.mon.Delete();
                                }
                            }                          
                        }
                        //Liste ist nicht leer
                        else
                        {
                            // People are still missing from the last closed month; the user
                            // decides whether to catch up now.
                            if (MessageBox.Show(ZephirBaseForm4.MainWindow,Sprachtools.Translate("Für den aktuellen Buchungsmonat wurde noch nicht für alle Mitarbeiter ein Monatsabschluss durchgeführt.\nMöchten Sie das nun nachholen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                return;
                            else
                            {
                                // The catch-up targets the last closed month, not the current
                                // month, with the lagging ID lists.
                                using (dlg = new Monatsabschluss.MonatsabschlussDialog(User, mon.Jahr, mon.Monat, MitarbeiterListe, LMitarbeiterListe))
                                {
                                    dlg.ShowDialog(ZephirBaseForm4.MainWindow);
                                    
                                }
                                
                            }
                        }

                    }
                }
            }
        }

        #endregion statische Methoden
    }
}
