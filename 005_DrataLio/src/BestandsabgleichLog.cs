using System;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.ZephirEinrichtung;



namespace DrataLio
{
    /// <summary>
    /// Klasse um allgemeine eigenschaften des Abgleichzustandes des Vollbäumedienstes in der Mydata-Datenbank zu Loggen.
    /// </summary>
    public class BestandsabgleichLog
    {   /// <summary>
        /// Privates Feld um Benutzer zuzuordnen.
        /// </summary>
        private User user;
        /// <summary>
        /// Privates Feld für die Datenbankverbindung.
        /// </summary>
        private DatabaseLibrary.DB_Connection dbConn;
        /// <summary>
        /// Zeitpunkt des Startes des Abgleichs.
        /// </summary>
        private ZephirDate zeitpunktstart;
        /// <summary>
        /// Zeitpunkt des Abschlußes des Abgleichs.
        /// </summary>
        private ZephirDate zeitpunktende;
        /// <summary>
        /// Anzahl der in den Update aufgeführten Datensätze.
        /// </summary>
        private int anzahlDaten;
        /// <summary>
        /// Eindeutige ID dieses Logeintrags.
        /// </summary>
        private int logID;
        /// <summary>
        /// Eindeutige ID des Benutzers.
        /// </summary>
        private int userid;
        /// <summary>
        /// Bezeichnung der Art des Importes.
        /// </summary>
        private Bestandsabgleichsart abgleichsart;
        /// <summary>
        /// Resultat des Imports
        /// </summary>
        private ImportExport.Status abgleichsstatus;
        /// <summary>
        /// Konstruktor der Klasse BestandsabgleichLog zum Laden
        /// </summary>
        /// <param name="ID">LogID</param>
        public BestandsabgleichLog(int ID)
        {
            // Loading constructor: reads the row for this ID through the current user's connection
            // and throws if no row with that LoggingID exists.
            logID = ID;
            dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
            Laden();
        }
        /// <summary>
        /// Konstruktor der Klasse BestandsabgleichLog zum Erstellen
        /// </summary>
        /// <param name="User">Benutzer</param>
        /// <param name="Art">Art des Importes.</param>
        public BestandsabgleichLog(User User, Bestandsabgleichsart Art)
        {   this.User = User;
            dbConn = user.Datenbankverbindung;
            abgleichsstatus = ImportExport.Status.Offen;
            abgleichsart = Art;
            // The start time comes from the database server clock, not the local machine, so it
            // can be compared with server dates in Bestandsabgleichmöglich.
            zeitpunktstart = (ZephirDate)dbConn.GetDateTime();
            // Inserting immediately means every constructed log exists in the table as Offen until
            // Speichern or Abbrechen changes its status.
            Hinzufügen();
        }
        /// <summary>
        /// Eindeutige ID dieses Logeintrags.
        /// </summary>
        public int LogID
        {
            get { return logID; }
            set { logID = value; }
        }
        /// <summary>
        /// Anzahl der in den Update aufgeführten Datensätze.
        /// </summary>
        public int AnzahlDaten
        {
            get { return anzahlDaten; }
            set { anzahlDaten = value; }
        }
        /// <summary>
        /// Eindeutige ID des Benutzers.
        /// </summary>
        public int Userid
        {
            get { return userid; }
            set { userid = value; }
        }
        /// <summary>
        /// Bezeichnung der Art des Importes.
        /// </summary>
        public Bestandsabgleichsart Abgleichsart
        {
            get { return abgleichsart; }
            set { abgleichsart = value; }
        }
        /// <summary>
        /// Resultat des Imports
        /// </summary>
        public ImportExport.Status Abgleichsstatus
        {
            get { return abgleichsstatus; }
            set { abgleichsstatus = value; }
        }
        /// <summary>
        /// Zeitpunkt des Startes des Abgleichs.
        /// </summary>
        public DatabaseLibrary.ZephirDate Zeitpunktstart
        {
            get { return zeitpunktstart; }
            set { zeitpunktstart = value; }
        }
        /// <summary>
        /// Zeitpunkt des Abschlußes des Abgleichs.
        /// </summary>
        public DatabaseLibrary.ZephirDate Zeitpunktende
        {
            get { return zeitpunktende; }
            set { zeitpunktende = value; }
        }
        /// <summary>
        ///Benutzer wird zugeordnet.
        /// </summary>
        public WindowsControlLibrary.Benutzerverwaltung.User User
        {
            get {return user;} 
            set
            {
                user = value;
                userid = user.ID;
            }
        }
        /// <summary>
        /// Diese Methode ist für die Verarbeitung bei Programmabbruch.
        /// </summary>
        /// <param name="Meldung"></param>
        public void Abbrechen(string Meldung)
        {   try
            {
                // Only status and message are written; ZeitpunktEnde stays unset, so an aborted
                // run never matches the same-day check in Bestandsabgleichmöglich.
                abgleichsstatus = ImportExport.Status.Fehlerhaft;
                dbConn.BeginTransaction();
                 dbConn.UpdateValues("mydatabestandsabgleichlog", "LoggingID=" + logID.ToString(),
                     new Parameter("eStatus", abgleichsstatus),
                     new Parameter("AMeldung", DB_Connection.NullsafeString(Meldung)));
                dbConn.Commit();
            }
            catch(Exception e)
            {   dbConn.Rollback();
                throw e;
            }

        }
        /// <summary>
        /// Diese Methode hängt einen LogEintrag der Tabelle mydatabestandsabgleichlog an.
        /// </summary>
        private void Hinzufügen()
        {
            try
            {
                dbConn.BeginTransaction();
                // InsertValues_ID returns the generated key; logID must be set here because all
                // later updates select the row by LoggingID.
                logID = 
                dbConn.InsertValues_ID("mydatabestandsabgleichlog",
                    new Parameter("ZeitpunktStart", zeitpunktstart),
                    new Parameter("UserID", userid),                    
                    new Parameter("etyp", abgleichsart),                    
                    new Parameter("eStatus", abgleichsstatus));

                dbConn.Commit();
            }
            catch (Exception e)
            {   
                dbConn.Rollback();
                throw e;
            }

        }
        /// <summary>
        /// Lädt die Daten dieses LogEintrages aus der Datenbank.
        /// </summary>
        private void Laden()
        {    
             // LoggingID is concatenated as an int, so the filter text can only ever be a number.
             using (IDataReaderEx myRes = dbConn.getResultReaderEx("SELECT  * FROM mydatabestandsabgleichlog WHERE LoggingID=" + logID.ToString()))
                if (myRes.Read())
                {
                    zeitpunktstart = myRes.GetZephirDate("ZeitpunktStart");
                    zeitpunktende = myRes.GetZephirDate("ZeitpunktEnde");
                    userid = myRes.GetInt32("UserID");
                    anzahlDaten = myRes.GetInt32("AnzahlDatensaetze");
                    // The stored integers are cast straight to the enums, so their numeric values
                    // must stay in step with the database contents.
                    abgleichsstatus = (ImportExport.Status) myRes.GetInt32("eStatus");
                    abgleichsart = (Bestandsabgleichsart)myRes.GetInt32("etyp");

                }
                else
                    throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Datensatz der PostgeSQLVerbindung konnte nicht gefunden werden"));

        }
        /// <summary>
        /// Diese Methode speichert eine Datensatzänderung bzw. die Endezeit des Abgleichsvorganges.
        /// </summary>
        public void Speichern()
        {
            try
            {
                // Speichern always marks the run as successful; for a failed run, Abbrechen is
                // used instead.
                abgleichsstatus = ImportExport.Status.Erfolgreich;
                // Set through the property so the server time is both kept on the object and
                // written as ZeitpunktEnde.
                Zeitpunktende = (ZephirDate)dbConn.GetDateTime();
                dbConn.BeginTransaction();
                // UserID and etyp are written again, so changes made through the properties after
                // construction are persisted here.
                dbConn.UpdateValues("mydatabestandsabgleichlog", "LoggingID=" + logID.ToString(),
                 new Parameter("ZeitpunktEnde", zeitpunktende),
                 new Parameter("UserID", userid),                 
                 new Parameter("etyp", abgleichsart),                 
                 new Parameter("AnzahlDatensaetze", anzahlDaten),
                 new Parameter("eStatus", abgleichsstatus));
                dbConn.Commit();
            }
            catch(Exception e)
            { dbConn.Rollback();
              throw e;
            }

        }
        /// <summary>
        /// Diese Methode prüft ob ein Abgleich noch nicht durchgeführt wurde bzw. ob der letzte Abgleich nicht Erfolgreich stattgefunden hat.
        /// </summary>
        /// <param name="Abgleichsart">Art des Abgleiches.</param>
        /// <returns></returns>
        public static bool  Bestandsabgleichmöglich(Bestandsabgleichsart Abgleichsart)
        {
          // Returns false when a run of this type is still Offen or a run of this type ended on
          // the server's current date; true otherwise, e.g. when the only run today was aborted.
          bool isOk=true;
          DateTime serverdatum;
          serverdatum = User.Current.Datenbankverbindung.GetDateTime();
         
          // Only finished runs have ZeitpunktEnde, so the date test counts only runs completed by
          // Speichern today.
          if (Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM mydatabestandsabgleichlog " + 
                                                                         "WHERE eTyp = " + ((int)Abgleichsart).ToString() + "  "+
                                                                         "AND (eStatus = " + ((int)ImportExport.Status.Offen).ToString() + " " +
                                                                         "OR DATE(ZeitpunktEnde) = " + DbTools.DateToDBValue(serverdatum) + ")")) > 0)
                isOk = false;
             return isOk;
        }
        /// <summary>
        /// Prüft, ob es eine Abbrechung an genau diesem Tag gab bzw. ob der Erste Import bereits vollstaendig abgeschlossen wurde bzw sich nicht im Abgleichsprozess befindet.       
        /// </summary>
        /// <returns></returns>
        public static bool ErsterImportAbfrage()
        {
            // Returns false once any manual Zephir import is Offen or Erfolgreich; only when none
            // exists, or all were aborted, is a first import still open.
            bool isOk = true;
            DateTime serverdatum;
            // The server date is fetched but the query below does not use it; the check ignores
            // the day.
            serverdatum = User.Current.Datenbankverbindung.GetDateTime();

            if (Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM mydatabestandsabgleichlog " +
                                                                           "WHERE eTyp = " + ((int)Bestandsabgleichsart.ZephirImportManuell).ToString() + " " +
                                                                           "AND (eStatus = " + (int)ImportExport.Status.Offen + " " +
                                                                           "OR eStatus = " + (int)ImportExport.Status.Erfolgreich + ")")) > 0)
                isOk = false;
            return isOk;
        }

    }


}
