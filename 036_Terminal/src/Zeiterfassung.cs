/*
 * Keeps three stopwatch-style time measurements (TA, TSLohn and TSMaschine) for one employee on
 * one production order position, stored together as a single table row. Each measurement holds a
 * count of seconds from finished intervals and, while it runs, a start timestamp taken from the
 * database connection's clock; the current-value properties add the elapsed running time to that
 * count. Every start and stop call flips the measurement's run flag and saves at once: the first
 * save inserts the row and later saves update it. Objects are built either as new records for a
 * position and employee, or from an existing row ID, in which case the row is loaded.
 */
using DatabaseLibrary.Base;
using DatabaseLibrary;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Linq;
using WindowsControlLibrary;


namespace Terminal
{
    /// <summary>
    /// Implements IDatensatz, so the flags Deleted, IsNew and Modified and the methods Save, Reject
    /// and Delete follow that interface's record life cycle.
    /// </summary>
    public class Zeiterfassung:IDatensatz
    {
        /// <summary>
        /// Row key. It stays 0 until the first Save inserts the row, and Delete sets it back to 0.
        /// </summary>
        int id;
        /// <summary>
        /// Together with mitarbeiter this pair identifies the measurement, and Save refuses to
        /// insert a second row for the same pair.
        /// </summary>
        int fapID;
        int mitarbeiter;
        /// <summary>
        /// A start timestamp only means something while its run flag is true; a stop sets it back
        /// to DateTime.MinValue.
        /// </summary>
        DateTime startTA;
        DateTime startTSLohn;
        DateTime startTSMasch;
        bool TArun;
        bool TSLohnrun;
        bool TSMaschrun;
        /// <summary>
        /// Seconds added up from finished intervals. A running interval is added only on stop, so
        /// readers use the Aktuell properties to include it.
        /// </summary>
        int tasec;
        int tslsec;
        int tsmsec;
        bool deleted;
        /// <summary>
        /// Decides whether Save inserts or updates.
        /// </summary>
        bool isnew;
        bool modified;
        DB_Connection dbConn;
        /// <summary>
        /// Static copy of the table schema for the static getID, which has no instance; instance
        /// code uses tab.
        /// </summary>
        static Fenvito.Dal.Schema.FertigungsauftragpositionzeiterfassungTable stab = Fenvito.Dal.Schema.Tables.Fertigungsauftragpositionzeiterfassung;
        private Fenvito.Dal.Schema.FertigungsauftragpositionzeiterfassungTable tab = Fenvito.Dal.Schema.Tables.Fertigungsauftragpositionzeiterfassung;

        /// <summary>
        /// Nothing is written here. The row appears in the database only at the first Save, which a
        /// start call triggers, and until then the timestamps keep their default value and the
        /// counters are 0.
        /// </summary>
        public Zeiterfassung(Benutzerverwaltung.User user, IDatensatz Parent, int MitarbeiterID)
        {
            dbConn = user.Datenbankverbindung;
            fapID = Parent.ID;
            mitarbeiter = MitarbeiterID;

            isnew = true;
            modified = false;
            deleted = false;
            TArun = false;
            TSLohnrun = false;
            TSMaschrun = false;
        }
        /// <summary>
        /// Loads the row with this ID. If no row matches, the loop in Load reads nothing and every
        /// other field keeps its default.
        /// </summary>
        public Zeiterfassung(Benutzerverwaltung.User user, int ID)
        {
            dbConn = user.Datenbankverbindung;
            isnew = false;
            modified = false;
            deleted = false;
            id = ID;
            Load();
        }
        public int FertigungsAuftragPosition
        {
            get { return fapID; }
        }
        public bool TARunning
        {
            get { return TArun; }
        }
        public bool TSLohnRunning
        {
            get { return TSLohnrun; }
        }
        public bool TSMaschineRunning
        {
            get { return TSMaschrun; }
        }
        /// <summary>
        /// Returns the duration as a DateTime counted from DateTime's default value, so its time of
        /// day shows the elapsed time. For example, tasec = 90 plus 30 running seconds gives
        /// 00:02:00. AddSeconds takes a double, so fractions of a running second are kept here,
        /// unlike in TAAktuellint.
        /// </summary>
        public DateTime TAAktuell
        {
            get
            {
                DateTime tar = new DateTime();
                if (TArun)
                {
                    // Elapsed time uses the same connection clock that StarteTA used for startTA,
                    // so both ends of the difference come from one source.
                    tar = tar.AddSeconds((dbConn.GetDateTime() - startTA).TotalSeconds);
                    tar = tar.AddSeconds(tasec);
                }
                else
                {
                    tar = tar.AddSeconds(tasec);
                }
                return tar;
            }
        }
        /// <summary>
        /// Works like TAAktuell, for the TSLohn measurement.
        /// </summary>
        public DateTime TSLohnAktuell
        {
            get
            {
                DateTime tslt = new DateTime();
                if (TSLohnrun)
                {
                    tslt = tslt.AddSeconds((dbConn.GetDateTime() - startTSLohn).TotalSeconds);
                    tslt = tslt.AddSeconds(tslsec);
                }
                else
                {
                    tslt = tslt.AddSeconds(tslsec);
                }
                return tslt;
            }
        }
        /// <summary>
        /// Works like TAAktuell, for the TSMaschine measurement.
        /// </summary>
        public DateTime TSMaschineAktuell
        {
            get
            {
                DateTime tsmt = new DateTime();
                if (TSMaschrun)
                {
                    tsmt = tsmt.AddSeconds((dbConn.GetDateTime() - startTSMasch).TotalSeconds);
                    tsmt = tsmt.AddSeconds(tsmsec);
                }
                else
                {
                    tsmt = tsmt.AddSeconds(tsmsec);
                }
                return tsmt;
            }
        }
        /// <summary>
        /// Whole-second form of TAAktuell. Convert.ToInt32 rounds the running interval to the
        /// nearest integer, so 29.6 s counts as 30.
        /// </summary>
        public int TAAktuellint
        {
            get
            {
                if (TArun)
                {
                    return Convert.ToInt32((dbConn.GetDateTime() - startTA).TotalSeconds) + tasec;
                }
                else
                {
                    return tasec;
                }
            }
        }
        /// <summary>
        /// Whole-second form of TSLohnAktuell, rounded the same way as TAAktuellint.
        /// </summary>
        public int TSLohnAktuellint
        {
            get
            {
                if (TSLohnrun)
                {
                    return Convert.ToInt32((dbConn.GetDateTime() - startTSLohn).TotalSeconds) + tslsec;
                }
                else
                {
                    return tslsec;
                }
            }

        }
        /// <summary>
        /// Whole-second form of TSMaschineAktuell, rounded the same way as TAAktuellint.
        /// </summary>
        public int TSMaschineAktuellint
        {
            get
            {
                if (TSMaschrun)
                {
                    return Convert.ToInt32((dbConn.GetDateTime() - startTSMasch).TotalSeconds) + tsmsec;
                }
                else
                {
                    return tsmsec;
                }
            }
        }
        /// <summary>
        /// Looks up the row key for a position and employee pair through the current user's
        /// connection, not through an instance's dbConn. Save calls it before inserting to detect
        /// an existing measurement.
        /// </summary>
        public static int getID(int FertigungsauftragPositionID, int Mitarbeiter)
        {
            return Convert.ToInt32(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select "+stab.FapzID.ColumnName+
                " from "+stab.TableName+" where "+stab.PositionID.ColumnName+" = "+FertigungsauftragPositionID.ToString()+
                " and "+stab.Mitarbeiter.ColumnName+" = "+Mitarbeiter.ToString()));
        }
        /// <summary>
        /// Throws if TA is already running. Otherwise it records the start time and saves at once,
        /// so on a new object this call inserts the row.
        /// </summary>
        public void StarteTA()
        {
            if (TArun == true)
            {
                throw new InvalidOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Zeitmessung TA kann nicht gestartet werden da sie noch läuft."));
            }
            startTA = dbConn.GetDateTime();
            TArun = true;
            Save();
        }
        public void StarteTSLohn()
        {
            if (TSLohnrun == true)
            {
                throw new InvalidOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Zeitmessung TSLohn kann nicht gestartet werden da sie noch läuft."));
            }
            startTSLohn = dbConn.GetDateTime();
            TSLohnrun = true;
            Save();
        }
        public void StarteTSMaschine()
        {
            if (TSMaschrun == true)
            {
                throw new InvalidOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Zeitmessung TSMaschine kann nicht gestartet werden da sie noch läuft."));
            }
            startTSMasch = dbConn.GetDateTime();
            TSMaschrun = true;
            Save();
        }
        /// <summary>
        /// Throws if TA is not running. For example, start 10:00:00, stop 10:01:30.4 and tasec 20
        /// give tasec = 20 + 90 = 110, because the interval is rounded to whole seconds.
        /// </summary>
        public void StoppeTA()
        {
            if (TArun == false)
            {
                throw new InvalidOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Zeitmessung TA kann nicht gestoppt werden da sie nicht läuft."));
            }
            TimeSpan ts = dbConn.GetDateTime() - startTA;
            tasec += Convert.ToInt32(ts.TotalSeconds);
            TArun = false;
            startTA = DateTime.MinValue;
            Save();
        }
        /// <summary>
        /// Works like StoppeTA, for the TSLohn measurement.
        /// </summary>
        public void StoppeTSLohn()
        {
            if (TSLohnrun == false)
            {
                throw new InvalidOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Zeitmessung TSLohn kann nicht gestoppt werden da sie nicht läuft."));
            }
            TimeSpan ts = dbConn.GetDateTime() - startTSLohn;
            tslsec += Convert.ToInt32(ts.TotalSeconds);
            TSLohnrun = false;
            startTSLohn = DateTime.MinValue;
            Save();
        }
        /// <summary>
        /// Works like StoppeTA, for the TSMaschine measurement.
        /// </summary>
        public void StoppeTSMaschine()
        {
            if (TSMaschrun == false)
            {
                throw new InvalidOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Zeitmessung TSMaschine kann nicht gestoppt werden da sie nicht läuft."));
            }
            TimeSpan ts = dbConn.GetDateTime() - startTSMasch;
            tsmsec += Convert.ToInt32(ts.TotalSeconds);
            TSMaschrun = false;
            startTSMasch = DateTime.MinValue;
            Save();
        }
        /// <summary>
        /// Fills the fields from the row whose key equals ID. The variable i counts the rows read,
        /// and the flags isnew and modified are left unchanged.
        /// </summary>
        void Load()
        {
            int i=0;
            using (IDataReaderEx rd = dbConn.getResultReaderEx("select * from "+tab.TableName+" where "+tab.FapzID.ColumnName+" = "+ID))
            {
                while (rd.Read())
                {
                    // A second matching row throws only after the first row's values have already
                    // been copied into the fields.
                    if (i != 0)
                    {
                        throw new InvalidOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Zu einer Fertigungsauftragsposition besteht mehr als eine Messung das darf nicht sein."));
                    }
                    fapID = rd.GetInt32(tab.PositionID.ColumnName);
                    // Only the employee column is read null-safe; the other columns are read
                    // directly.
                    mitarbeiter = rd.GetNullsafeInt(tab.Mitarbeiter.ColumnName);
                    startTA = rd.GetDateTime(tab.DatetimeStartTA.ColumnName);
                    startTSLohn = rd.GetDateTime(tab.DatetimeStartTSLohn.ColumnName);
                    startTSMasch = rd.GetDateTime(tab.DatetimeStartTSMaschine.ColumnName);
                    TArun = rd.GetBoolean(tab.bTArunning.ColumnName);
                    TSLohnrun = rd.GetBoolean(tab.bTSLohnrunning.ColumnName);
                    TSMaschrun = rd.GetBoolean(tab.bTSMaschinerunning.ColumnName);
                    tasec = rd.GetInt32(tab.TASec.ColumnName);
                    tslsec = rd.GetInt32(tab.TSLohnSec.ColumnName);
                    tsmsec = rd.GetInt32(tab.TSMaschSec.ColumnName);
                    i++;
                }
            }
        }
        #region IDatensatz Member

        public bool Deleted
        {
            get
            {
                return deleted;
            }
        }

        public bool IsNew
        {
            get
            {
                return isnew;
            }
        }

        public bool Modified
        {
            get
            {
                return modified;
            }
        }

        public void SetModified()
        {
            modified = true;
        }

        /// <summary>
        /// Discards in-memory changes by reading the stored row again.
        /// </summary>
        public void Reject()
        {
            Load();
        }

        /// <summary>
        /// Deletes the row in its own committed transaction and only then clears the fields. The
        /// statement uses ID while it still holds the old key, and from then on Save throws.
        /// </summary>
        public void Delete()
        {
            dbConn.BeginTransaction();
            dbConn.nonquery("delete from "+tab.TableName+" where "+tab.FapzID.ColumnName+" = "+ID);
            dbConn.Commit();
            deleted = true;
            fapID = 0;
            id = 0;
            mitarbeiter = 0;
            startTA = DateTime.MinValue;
            startTSLohn = DateTime.MinValue;
            startTSMasch = DateTime.MinValue;
            TArun = false;
            TSLohnrun = false;
            TSMaschrun = false;
            tasec = 0;
            tslsec = 0;
            tsmsec = 0;
        }

        /// <summary>
        /// Throws once the object is deleted. Otherwise it inserts or updates all eleven data
        /// columns inside one transaction.
        /// </summary>
        public void Save()
        {
            if (deleted)
            {
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Objekt wurde gelöscht."));
            }
            // The transaction opens before the duplicate check, so the check and the insert run
            // inside it. Commit sits in the finally block, so it runs whether the insert or update
            // throws or not.
            dbConn.BeginTransaction();
            try
            {
            if (isnew)
            {
                if (getID(fapID, mitarbeiter) != 0)
                {
                    throw new InvalidOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Zu einer Fertigungsauftragsposition besteht mehr als eine Messung das darf nicht sein."));
                }
                // InsertValues_ID returns the new key. Clearing isnew afterwards makes every later
                // Save an update of this row.
                id = dbConn.InsertValues_ID(tab.TableName, new Parameter(
                 tab.PositionID.ColumnName, fapID), new Parameter(tab.Mitarbeiter.ColumnName, mitarbeiter), new Parameter(
    tab.DatetimeStartTA.ColumnName, startTA), new Parameter(tab.DatetimeStartTSLohn.ColumnName, startTSLohn), new Parameter(
    tab.DatetimeStartTSMaschine.ColumnName, startTSMasch), new Parameter(tab.bTArunning.ColumnName, TArun), new Parameter(
    tab.bTSLohnrunning.ColumnName, TSLohnrun), new Parameter(tab.bTSMaschinerunning.ColumnName, TSMaschrun), new Parameter(
    tab.TASec.ColumnName, tasec), new Parameter(tab.TSLohnSec.ColumnName, tslsec), new Parameter(tab.TSMaschSec.ColumnName,
                 tsmsec));
                isnew = false;
            }
            else
            {
                // The update targets the row by its key and writes the same eleven parameters as
                // the insert.
                dbConn.UpdateValues(tab.TableName, tab.FapzID.ColumnName + " = " + id, new Parameter(
                    tab.PositionID.ColumnName, fapID), new Parameter(tab.Mitarbeiter.ColumnName, mitarbeiter), new Parameter(
    tab.DatetimeStartTA.ColumnName, startTA), new Parameter(tab.DatetimeStartTSLohn.ColumnName, startTSLohn), new Parameter(
    tab.DatetimeStartTSMaschine.ColumnName, startTSMasch), new Parameter(tab.bTArunning.ColumnName, TArun), new Parameter(
    tab.bTSLohnrunning.ColumnName, TSLohnrun), new Parameter(tab.bTSMaschinerunning.ColumnName, TSMaschrun), new Parameter(
    tab.TASec.ColumnName, tasec), new Parameter(tab.TSLohnSec.ColumnName, tslsec), new Parameter(tab.TSMaschSec.ColumnName,
                 tsmsec));
                
            }
            }
            finally
            {
                dbConn.Commit();
            }
        }
        #endregion

        #region IDatabaseRow Member

        /// <summary>
        /// Row key as seen through the interface, 0 for a new record that has not been saved or
        /// after Delete.
        /// </summary>
        public int ID
        {
            get
            {
                return id;
            }
        }

        #endregion
    }
}
