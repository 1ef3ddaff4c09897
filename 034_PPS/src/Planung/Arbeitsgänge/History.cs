/*
 * Manages the history rows of one element, stored in a table whose name and key column are passed
 * in together with the element's ID. Loading reads that element's rows ordered by timestamp into
 * entries, marking the earliest CREATED and the rest CHANGED. Save inserts a row and appends a
 * matching entry, while Delete removes the element's rows from the database without touching the
 * in-memory list. getNextEntry walks the list with the position cursor, and Reset rewinds it.
 * Timestamps are stored as DateTime ticks.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Arbeitsgänge
{
    /// <summary>
    /// Klasse zur Behandlung von Historydaten einer Datenbank
    /// </summary>
    public class History
    {
        #region Constant Members

        /// <summary>
        /// Column names shared by the insert in Save and the select in load.
        /// </summary>
        private const string TIMESTAMP = "TIMESTAMP";
        private const string USERID = "USERID";
        private const string MESSAGE = "AMESSAGE";

        #endregion L: Constant Members

        #region Member Variablen

        private string table;
        private int elementid;
        private string idname;
        private System.Collections.ArrayList entries;
        private int position;

        #endregion


        #region Konstruktor

        public History(string table, string idname, int elementid)
        {
            this.initValues(table, idname, elementid);
            this.load(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung);
        }

        /// <summary>
        /// With load false, only an empty list is prepared and the database is not touched. With
        /// load true, it behaves like the other constructor, except that errors are rewrapped as
        /// ApplicationException.
        /// </summary>
        public History(string table, string idname, int elementid, bool load)
        {
            if (!load)
            {
                this.initValues(table, idname, elementid);
                this.entries = new System.Collections.ArrayList();
            }
            else
                try
                {
                    this.initValues(table, idname, elementid);
                    this.load(User.Current.Datenbankverbindung);
                }
                catch (System.Exception e)
                {
                    throw new System.ApplicationException(e.Message);
                }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// löschen der Historydaten
        /// </summary>
        public void Delete(DatabaseLibrary.DB_Connection dbconn)
        {
            try
            {
                // Removes every row where the key column equals elementid. entries and position
                // keep their current state.
                dbconn.DeleteMultipleRows(this.table, this.idname + "=" + this.elementid);
            }
            catch (System.Exception e)
            {
                throw new System.ApplicationException(e.Message);
            }
        }

        public void Save(DatabaseLibrary.DB_Connection dbconn, int userid, string message)
        {
            try
            {
                // The timestamp is taken as ticks from dbconn.GetDateTime(), the same unit that
                // GetDate converts back.
                long ts = dbconn.GetDateTime().Ticks;
                dbconn.InsertValues_ID(this.table, new DatabaseLibrary.Parameter[] { 
                    new DatabaseLibrary.Parameter(USERID, userid) ,
                    new DatabaseLibrary.Parameter(this.idname, this.elementid),
                    new DatabaseLibrary.Parameter(MESSAGE, message),
                    new DatabaseLibrary.Parameter(TIMESTAMP, ts)
                    
                });

                // The entry is appended only after the insert succeeds, and it is CREATED only
                // when the list was empty at that moment. position is not moved, so the new entry
                // still comes up in an iteration that has not yet run past it.
                this.entries.Add(new History.HistoryEntry(userid, message, ts, this.entries.Count == 0));
            }
            catch (System.Exception e)
            {
                throw new System.ApplicationException(e.Message);
            }
        }

        /// <summary>
        /// Returns entries in stored order and null once the end is reached. For example, with two
        /// entries the calls yield entry 0, entry 1, then null until Reset is called.
        /// </summary>
        public History.HistoryEntry getNextEntry()
        {
            if (this.position < this.entries.Count)
            {
                History.HistoryEntry returnvalue;
                try
                {
                    // The post-increment advances the cursor before the cast. If the cast fails,
                    // that slot is skipped and null is returned.
                    returnvalue = (HistoryEntry)this.entries[this.position++];
                }
                catch (System.Exception)
                {
                    returnvalue = null;
                }

                return returnvalue;
            }
            else
                return null;
        }

        public void Reset()
        {
            this.position = 0;
        }

        private void initValues(string table, string idname, int elementid)
        {
            this.table = table;
            this.idname = idname;
            this.elementid = elementid;
            this.entries = new System.Collections.ArrayList();
        }

        /// <summary>
        /// ORDER BY TIMESTAMP makes the first row read the earliest, which is why it becomes
        /// CREATED. On failure, entries is emptied before rethrowing so no partial list remains,
        /// and after a successful read position is reset to 0.
        /// </summary>
        private void load(DatabaseLibrary.DB_Connection dbconn)
        {
            try
            {
                using (DatabaseLibrary.IDataReaderEx dr = dbconn.getResultReaderEx(
                    "SELECT h.USERID, h.AMESSAGE, h.TIMESTAMP " +
                    "FROM " + this.table + " h " +
                    "WHERE " + this.idname + "=" + this.elementid +
                    " ORDER BY h.TIMESTAMP"))
                {
                    this.entries = new System.Collections.ArrayList();
                    bool isfirst = true;
                    while (dr.Read())
                    {
                        // USERID is read as a 16-bit value and widened to int.
                        this.entries.Add(new History.HistoryEntry(dr.GetInt16(USERID), dr.GetString(MESSAGE), dr.GetInt64(TIMESTAMP), isfirst));
                        if (isfirst) isfirst = false;
                    }

                    this.position = 0;
                }
            }
            catch (System.Exception e)
            {
                this.entries = new System.Collections.ArrayList();
                throw new System.ApplicationException(e.Message);
            }
        }
        #endregion

        #region LLL: HistoryEntry-Class

        public class HistoryEntry
        {
            private int userID;
            private string message;
            private string type;
            private long timestamp;

            public HistoryEntry(int user, string message, long timestamp, bool isFirst)
            {
                this.userID = user;
                this.message = message;
                this.timestamp = timestamp;
                // The type text depends only on the isFirst flag supplied by the caller.
                this.type = isFirst ? "CREATED" : "CHANGED";
            }

            public int UserID
            {
                get
                {
                    return this.userID;
                }
            }

            public string Message
            {
                get
                {
                    return this.message;
                }
            }

            public string Type
            {
                get
                {
                    return this.type;
                }
            }

            public long Timestamp
            {
                get
                {
                    return this.timestamp;
                }
            }

            /// <summary>
            /// Converts the stored ticks back into a DateTime and formats it with the current
            /// culture's default pattern.
            /// </summary>
            public string GetDate()
            {                
                System.DateTime date = new DateTime(this.Timestamp);
                return date.ToString();
            }
        }

        #endregion
    }
}
