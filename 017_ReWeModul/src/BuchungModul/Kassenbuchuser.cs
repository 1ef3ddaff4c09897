/*
 * Holds one row of the Kassenbuchuser table, which links a user to a Kassenbuch. An object is
 * either created new from a user and a book, or loaded from the table by its ID; Save then inserts
 * or updates the row inside a transaction after checking that the same pair is not stored twice. A
 * DataRowLocker keyed on the row ID handles the edit lock: it is made when loading, or for a new
 * object only after the first insert has produced the ID. IsNew, Modified and IsDeleted follow
 * Save, Delete and Reject.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using ReWeModul.Kassenbuch;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using Globalization = WindowsControlLibrary.Globalization;

namespace BuchungModul
{
    ///<summary>
    ///Manipulierung der Accounts in der Datenbank
    ///</summary>
    public class Kassenbuchuser : ILockableDatensatz, IDatabaseRow
    {
        /// <summary>
        /// Acting user; supplies the database connection and is passed to every loaded object and
        /// to the row locker.
        /// </summary>
        public User user;
        #region DB_Connection
        public DB_Connection dbConn;
        #endregion DB_Connection
        #region private Status

        private int id;
        /// <summary>
        /// The user this row links to the book, separate from the acting user in the user field.
        /// </summary>
        private User kbUser;
        private Kassenbuch kassenbuch;

        private bool isNew;
        private bool isModified;
        private bool isDeleted;
        /// <summary>
        /// Null for a new object until its first Save, so Editiermodus can only be read after
        /// loading or saving.
        /// </summary>
        private DataRowLocker rowVersionInfo;
        #endregion private Status
        #region Eigenschaften
        public int ID
        {
            get { return id; }
        }

        public Kassenbuch Kassenbuch
        {
            get { return kassenbuch; }
            set { kassenbuch = value; }
        }
        public User KBUser
        {
            get { return kbUser; }
            set { kbUser = value; }
        }
        public bool IsNew
        {
            get { return isNew; }
        }
        public bool IsDeleted
        {
            get { return isDeleted; }
        }
        public bool Modified
        {
            get { return isModified; }
        }
        ///<summary>
        ///Schreib-/ Leserecht
        /// </summary>
        public bool Editiermodus
        {
            get { return rowVersionInfo.Editiermodus; }
        }
        #endregion Eigenschaften
        
        /// <summary>
        /// Starts as new and modified with ID 0; no locker is created yet.
        /// </summary>
        public Kassenbuchuser(Benutzerverwaltung.User user, Kassenbuch kassenbuch, Benutzerverwaltung.User kbUser)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.kassenbuch = kassenbuch;
            this.kbUser = kbUser;
            this.isNew = true;
            this.isModified = true;
        }

        ///<summary>
        ///Manipulierung der KUs
        ///</summary>
        public Kassenbuchuser(User user, int id)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.id = id;
            // Created before Load because the ID is already known here.
            rowVersionInfo = CreateDataRowLocker();
            Load();
        }

        private void Load()
        {
            string query = "SELECT * FROM Kassenbuchuser WHERE KassenbuchuserID = " + id;
            using (IDataReaderEx rs = dbConn.getResultReaderEx(query, new Parameter[]{}))
            {
                // No row with this ID raises an ApplicationException; otherwise both referenced
                // objects are built again from the stored user and book IDs.
                if (!rs.Read())
                    throw new ApplicationException(Globalization.Sprachtools.Translate("Der gesuchte Eintrag konnte nicht gefunden werden."));
                // hier Detailsinformation
                kbUser = new User(user, rs.GetInt32("userID"));
                kassenbuch = new Kassenbuch(user, rs.GetInt32("KassenbuchID"));
            }
        }

        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();
                Parameter[] para = new Parameter[] {
                    new Parameter("userID", kbUser.ID)
                    , new Parameter("KassenbuchID", kassenbuch.ID)
                };
            
                // The check runs inside the transaction; a duplicate throws within the try, so the
                // catch rolls back before rethrowing.
                if (UserExists())
                    throw new ApplicationException(Globalization.Sprachtools.Translate("Dieser User existiert schon als Nutzer des Kassenbuchs {0}.",kassenbuch.Bezeichnung));
            
                if (isNew)
                {
                    // The locker is created only now because it needs the ID the insert returns;
                    // QueryEditmode then takes the edit lock on the new row.
                    id = dbConn.InsertValues_ID("Kassenbuchuser", para);
                    rowVersionInfo = CreateDataRowLocker();
                    rowVersionInfo.QueryEditmode();
                }
                else
                    dbConn.UpdateValues("Kassenbuchuser", "KassenbuchuserID = " + id, para);
                // Runs for inserts and updates alike, before Commit; the flags reset only after
                // Commit succeeds.
                rowVersionInfo.Modify();
                dbConn.Commit();
                isNew = false;
                isModified = false;
                
            }
            catch (Exception e)
            {
                // Every failure rolls back and is rethrown as a new ApplicationException carrying
                // only the message, so the original type and stack trace are not passed on.
                dbConn.Rollback();
                throw new System.ApplicationException(e.Message);
            }
        }

        /// <summary>
        /// True when at least one other row already links kbUser to kassenbuch.
        /// </summary>
        private bool UserExists()
        {
            // prüfen, ob es für den User in diesem Kassenbuch schon einen Wert gibt
            int count = int.Parse(dbConn.gettext("SELECT COUNT(DISTINCT UserID) FROM Kassenbuchuser " +
                                                " WHERE userID = " + kbUser.ID + " AND KassenbuchID = " + kassenbuch.ID +
                                                (isNew ? "" : " AND KassenbuchuserID <> " + id)));
            // Example: kbUser 5, book 2, saved row 7 counts rows with user 5 and book 2 other than
            // row 7; a new object excludes no row. Because the filter fixes one user, the count is
            // 0 or 1.
            if (count != 0)
                return true;
            return false;
        }

        public void Delete()
        {
            try
            {
                // Any error from the delete is reported as the row being in use; the flags change
                // only after the delete succeeds.
                dbConn.DeleteRow("Kassenbuchuser", "KassenbuchuserID = " + id);
                isDeleted = true;
                isModified = false;
            }
            catch (System.Exception)
            {
                throw new System.ApplicationException(Globalization.Sprachtools.Translate("Dieser Kassenbuchuser kann nicht gelöscht werden da er bereits verwendet wird."));
            }
        }

        public void Reject()
        {
            // Clears the flag and releases the lock; the fields are not reloaded.
            isModified = false;
            LeaveEditmode();
        }

        public void SetModified()
        {
            isModified = true;
        }

        
        public void LeaveEditmode()
        {
            // The locker is null on a new object that was never saved.
            if (rowVersionInfo != null)
                rowVersionInfo.LeaveEditmode();
        }

        public bool QueryEditmode()
        {
            try
            {
                // When the lock is granted the fields are reloaded, so editing starts from the
                // stored values; false means it was not granted.
                if (rowVersionInfo.QueryEditmode())
                {
                    Load();
                    return true;
                }
                else
                    return false;
            }
            catch (EditmodeFailedException em)
            {
                // A lock held by someone else becomes a message naming that user.
                throw new System.ApplicationException(Globalization.Sprachtools.Translate("Dieser Kassenbuchuser kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", em.User.VollName));
            }
        }

        ///<summary>
        ///Darf nicht von außen aufrugerufen werden da bei einem Tabellenwechsel
        ///ein neues Objekt erstellt werden muss! ???
        ///</summary>
        private DataRowLocker CreateRowVersionInfo()
        {
            return new DataRowLocker(user, "Kassenbuchuser", "KassenbuchuserID", id);
        }
        private DataRowLocker CreateDataRowLocker()
        {
            // Uses the current id, so it must run after id is set; for a new object that is after
            // the insert.
            return new DataRowLocker(user, "Kassenbuchuser", "KassenbuchuserID", id);
        }

    }
}
