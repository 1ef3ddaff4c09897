using WindowsControlLibrary;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using System;
using System.Text;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using Globalization = WindowsControlLibrary.Globalization;

namespace PeriodenAbschluss.Elster
{
    // Stellt die im Feature "Elster-Einrichtung" aufgeführten Eigenschaften für die Übermittlung der Umsatz-
    // und Umsatzsteueranmeldungen sowie der Zusammenfassenden Meldungen an das Finanzamt über ELSTER dar.
    public class ElsterEinrichtung : IDatensatz, ILockableDatensatz
    {
        #region Member-Variablen

        // Tabelle, Schlüssel und Spaltennamen
        private const string TABLENAME = "elstereinrichtung";
        /// <summary>
        /// The settings are kept in exactly one row whose key is always ID_CONST. Load and Save
        /// address only that row, and ID always returns it. If the row is missing, Load throws
        /// instead of creating it.
        /// </summary>
        private const string TABLEIDENTIFIER = "ElsterEinrichtungID";
        private const int ID_CONST = 1;
        private const string cElsterIP1 = "aElsterIP1";
        private const string cElsterIP2 = "aElsterIP2";
        private const string cElsterIP3 = "aElsterIP3";
        private const string cElsterIP4 = "aElsterIP4";
        private const string cElsterIP5 = "aElsterIP5";
        private const string cMyIP1 = "aMyIP1";
        private const string cElsterPort1 = "ElsterPort1";
        private const string cElsterPort2 = "ElsterPort2";
        private const string cElsterPort3 = "ElsterPort3";
        private const string cElsterPort4 = "ElsterPort4";
        private const string cElsterPort5 = "ElsterPort5";
        private const string cMyPort1 = "MyPort1";
        private const string cMyPort2 = "MyPort2";
        private const string cMyPort3 = "MyPort3";
        private const string cMyPort4 = "MyPort4";
        private const string cMyPort5 = "MyPort5";
        /// <summary>
        /// Save writes this column, but Load never reads it back and always sets ZeitraumMelden to
        /// true. Any value stored here is therefore ignored on the next load.
        /// </summary>
        private const string cZeitraumMelden = "bZeitraumMelden";
        private const string cIsTestsendung = "bIsTestsendung";
        private const string cBescheidAbholen = "bBescheidAbholen";
        private const string cSchlüsselErzeugen = "bSchluesselErzeugen";
        private const string cEmail = "aEmail";

        // Singleton
        static private ElsterEinrichtung einrichtung;

        // Datenbankverbindung
        private DB_Connection dbConn = null;

        // Der Benutzer
        private User user = null;

        // RowVersion
        private DataRowLocker rowVersionInfo = null;

        // True wenn der Datensatz verändert worden ist
        private bool modified = false;

        public bool BescheidAbholen;

        public bool IsTestsendung;

        // True wenn das Schlüsselpaar beim Speichern in der DB gespeichert werden soll 
        public bool SchlüsselErzeugen;

        // True wenn sowohl UStVA als auch Zusammenfassende Meldung beim Speichern des Datensatzes an das Finanzamt übermittelt werden sollen
        public bool ZeitraumMelden;

        public int ElsterPort1;

        public int ElsterPort2;

        public int ElsterPort3;

        public int ElsterPort4;

        public int ElsterPort5;

        public int MyPort1;

        public int MyPort2;

        public int MyPort3;

        public int MyPort4;

        public int MyPort5;

        // Eigenschaften aus der Datenbank

        public string ElsterIP1;

        public string ElsterIP2;

        public string ElsterIP3;

        public string ElsterIP4;

        public string ElsterIP5;

        public string Email;

        public string MyIP1;

        #endregion Member-Variablen

        #region Konstruktor|Methoden

        /// <summary>
        /// Konstruktor
        /// </summary>
        private ElsterEinrichtung(User User)
        {
            // The database connection is taken from the user who built the singleton. Later calls
            // reuse this instance and this connection even if User.Current has changed since,
            // whereas the static Finanzamt lookups always go through User.Current.
            user = User;
            dbConn = user.Datenbankverbindung;
            // Loading in the constructor means that a missing settings row makes the constructor
            // throw. The static field then stays null, so the next GetEinrichtung call tries
            // again.
            Load();
        }

        #region IDatensatz-Member

        /// <summary>
        /// Gibt an, ob der Datensatz gelöscht ist.
        /// </summary>
        public bool Deleted
        {
            get { return false; }
        }

        /// <summary>
        /// Gibt an, ob der Datensatz im Editiermodus ist.
        /// </summary>
        public bool Editiermodus
        {
            // rowVersionInfo is only assigned at the end of Load. Because the constructor always
            // calls Load, it is set on every instance that was created successfully.
            get { return rowVersionInfo.Editiermodus; }
        }

        /// <summary>
        /// Gibt an, ob der Datensatz gerade erstellt wird.
        /// </summary>
        public bool IsNew
        {
            get { return false; }
        }

        /// <summary>
        /// Gibt an, ob der Datensatz verändert wurde.
        /// </summary>
        public bool Modified
        {
            get { return modified; }
        }

        /// <summary>
        /// Der eindeutige Schlüssel der Datenzeile.
        /// </summary>
        public int ID
        {
            get { return ID_CONST; }
        }

        #endregion IDatensatz-Member

        /// <summary>
        /// RowVersion erstellen.
        /// </summary>
        /// <returns>Die RowVersion-Info</returns>
        private DataRowLocker CreateRowVersionInfo()
        {
            return new DataRowLocker(user, "ElsterEinrichtung", "ElsterEinrichtungID", ID);
        }

        /// <summary>
        /// Löschen der ElsterEinrichtung ist nicht erlaubt.
        /// </summary>
        public void Delete()
        {
            throw new ZephirIllegalOperationException();
        }

        /// <summary>
        /// Lässt den Editiermodus wieder frei.
        /// </summary>
        public void LeaveEditmode()
        {
            rowVersionInfo.LeaveEditmode();
        }

        // Die eigenschaften aus der Datenbank laden, welche zur Kommunikation mit ELSTER benötigt werden
        private void Load()
        {
            // The key is a constant integer, so building the query by concatenation puts no
            // outside text into the SQL.
            using (IDataReaderEx r = dbConn.getResultReaderEx("SELECT * FROM " + TABLENAME + " WHERE " + TABLEIDENTIFIER + "=" + ID_CONST.ToString()))
            {
                if (!r.Read())
                    throw new ApplicationException(Globalization.Sprachtools.Translate("Der Datensatz der ElsterEinrichtung konnte nicht gefunden werden."));
                ElsterIP1 = r.GetString(cElsterIP1);
                ElsterIP2 = r.GetString(cElsterIP2);
                ElsterIP3 = r.GetString(cElsterIP3);
                ElsterIP4 = r.GetString(cElsterIP4);
                ElsterIP5 = r.GetString(cElsterIP5);
                MyIP1 = r.GetString(cMyIP1);
                ElsterPort1 = r.GetInt32(cElsterPort1);
                ElsterPort2 = r.GetInt32(cElsterPort2);
                ElsterPort3 = r.GetInt32(cElsterPort3);
                ElsterPort4 = r.GetInt32(cElsterPort4);
                ElsterPort5 = r.GetInt32(cElsterPort5);
                MyPort1 = r.GetInt32(cMyPort1);
                MyPort2 = r.GetInt32(cMyPort2);
                MyPort3 = r.GetInt32(cMyPort3);
                MyPort4 = r.GetInt32(cMyPort4);
                MyPort5 = r.GetInt32(cMyPort5);
                // This overrides whatever the database holds; a change to cZeitraumMelden in the
                // table has no effect until this line reads the column.
                ZeitraumMelden = true; // Momentan wird immer Zeitraum und Zusammenfassung gemeldet
                IsTestsendung = r.GetBoolean(cIsTestsendung);
                BescheidAbholen = r.GetBoolean(cBescheidAbholen);
                SchlüsselErzeugen = r.GetBoolean(cSchlüsselErzeugen);
                Email = r.GetString(cEmail);
            }
            // The lock object is built on the first load only; the reload inside QueryEditmode
            // keeps the existing locker object and its edit state.
            if (rowVersionInfo == null) rowVersionInfo = CreateRowVersionInfo();
        }

        /// <summary>
        /// Fordert den Schreibmodus an.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                // The record is reloaded only after the edit lock is granted. This makes sure
                // edits start from the latest saved values rather than from the state seen when
                // the instance was first created.
                if (rowVersionInfo.QueryEditmode())
                {
                    Load();
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException e)
            {
                // Another user already holds the lock. The message names that user's full name so
                // the person seeing it knows who is editing.
                throw new ApplicationException(Globalization.Sprachtools.Translate("Die ElsterEinrichtung kann nicht bearbeitet werden, da sie bereits von {0} bearbeitet wird.", e.User.VollName));
            }
        }

        /// <summary>
        /// Rückgängig machen der Änderungen am Datensatz.
        /// </summary>
        public void Reject()
        {
            // This reloads the saved values from the database into the public fields and clears
            // the flag.
            Load();
            modified = false;
        }

        /// <summary>
        /// Writes every field back to the single row. The edit lock is neither checked nor released
        /// here, so callers must take it with QueryEditmode first and give it up with LeaveEditmode
        /// afterwards.
        /// </summary>
        public void Save()
        {
            try
            {
                #region SQL-Update der elstereinrichtung-Tabelle

                dbConn.UpdateValues(TABLENAME, TABLEIDENTIFIER + "=" + ID_CONST.ToString(),
                                    new Parameter(cElsterIP1, ElsterIP1),
                                    new Parameter(cElsterIP2, ElsterIP2),
                                    new Parameter(cElsterIP3, ElsterIP3),
                                    new Parameter(cElsterIP4, ElsterIP4),
                                    new Parameter(cElsterIP5, ElsterIP5),
                                    new Parameter(cMyIP1, MyIP1),
                                    new Parameter(cElsterPort1, ElsterPort1),
                                    new Parameter(cElsterPort2, ElsterPort2),
                                    new Parameter(cElsterPort3, ElsterPort3),
                                    new Parameter(cElsterPort4, ElsterPort4),
                                    new Parameter(cElsterPort5, ElsterPort5),
                                    new Parameter(cMyPort1, MyPort1),
                                    new Parameter(cMyPort2, MyPort2),
                                    new Parameter(cMyPort3, MyPort3),
                                    new Parameter(cMyPort4, MyPort4),
                                    new Parameter(cMyPort5, MyPort5),
                                    new Parameter(cZeitraumMelden, ZeitraumMelden),
                                    new Parameter(cIsTestsendung, IsTestsendung),
                                    new Parameter(cBescheidAbholen, BescheidAbholen),
                                    new Parameter(cSchlüsselErzeugen, SchlüsselErzeugen),
                                    new Parameter(cEmail, Email));

                #endregion

                modified = false;
                // This makes the saved instance the shared singleton, so later GetEinrichtung
                // calls return this object.
                einrichtung = this;
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                // Rethrowing with "throw e" resets the stack trace to this line; the original
                // trace survives only if the exception is wrapped or rethrown with a bare throw.
                throw e;
            }

        }

        /// <summary>
        /// Factory-Method
        /// </summary>
        /// <returns>Den ElsterEinrichtung-Datensatz.</returns>
        public static ElsterEinrichtung GetEinrichtung()
        {
            return GetEinrichtung(User.Current);
        }

        private static ElsterEinrichtung GetEinrichtung(User User)
        {
            // The lazy initialisation is not synchronised. Two threads that call it at the same
            // time could each build and load their own instance.
            if (einrichtung == null) einrichtung = new ElsterEinrichtung(User);
            return einrichtung;
        }

        /// <summary>
        /// True wenn Felder verändert worden sind.
        /// </summary>
        public void SetModified()
        {
            modified = true;
        }

        public static string Finanzamt()
        {
            // Finds the tax office by the current client's BUFA number. If no row matches,
            // gettext's null result becomes an empty string, so callers get "" rather than null.
            return User.Current.Datenbankverbindung.gettext("SELECT Finanzamtsname FROM finanzaemter WHERE BUFA_Nr=" + User.Current.Mandant.BUFA_Nr.ToString()) ?? "";
        }

        public static string FinanzamtAdresse1()
        {
            return User.Current.Datenbankverbindung.gettext("SELECT Strasse FROM finanzaemter WHERE BUFA_Nr=" + User.Current.Mandant.BUFA_Nr.ToString()) ?? "";
        }

        public static string FinanzamtAdresse2()
        {
            // Builds the second address line as postcode, one space and town; for postcode 10115
            // and town Berlin this gives "10115 Berlin".
            return User.Current.Datenbankverbindung.gettext("SELECT CONCAT(PLZ ,' ',Ort) FROM finanzaemter WHERE BUFA_Nr=" + User.Current.Mandant.BUFA_Nr.ToString()) ?? "";

        }
    }
    #endregion  Konstruktor|Methoden
}
