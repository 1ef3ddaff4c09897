/*
 * Holds one row of the IntrastatWarenNummern table (goods number, description, optional special
 * unit and an own-mass flag) and implements ILockableDatensatz. It reads and writes that row
 * through the current user's database connection. The parameterless constructor starts a new
 * record. The ID constructor loads every column and creates a DataRowLocker. The number
 * constructor only looks up ID, number and description. QueryEditmode takes the row lock and
 * reloads the row. Save inserts or updates inside a transaction and marks the lock as modified
 * before committing. LeaveEditmode releases the lock. The flags isnew, modified and deleted track
 * the record's state between these calls.
 */
using WindowsControlLibrary;
using System;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Misc;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace Logistik.Intrastat
{
    public class IntraWarenNr : ILockableDatensatz
    {
        User user;
        DB_Connection dbConn;
        DataRowLocker rowLocker;
        /// <summary>
        /// State flags: isnew stays true until a Save commits, modified is cleared by Save and
        /// Reject, and deleted is set only after a committed Delete.
        /// </summary>
        bool deleted, isnew, gewichtAngeben, modified;
        int IntraWarenNrID;
        string besondereMaßeinheit;
        string intraWarenNrBeschreibung;
        string intraWarenNummer;

        public IntraWarenNr()
        {
            this.user = User.Current;
            this.dbConn = user.Datenbankverbindung;
            // No locker exists yet, so Editiermodus reports true for a new record; the locker is
            // created in Save once an ID has been assigned.
            isnew = true;
            modified = true;
        }

        public IntraWarenNr(int ID)
        {
            this.user = User.Current;
            this.dbConn = user.Datenbankverbindung;
            IntraWarenNrID = ID;
            Load(IntraWarenNrID);
            // The locker is created only after Load succeeds; if the row is missing, Load throws
            // and the constructor exits without a locker.
            rowLocker = CreateDataRowLocker();
        }

        public IntraWarenNr(string Warennummer)
        {
            this.user = User.Current;
            this.dbConn = user.Datenbankverbindung;
            try
            {
                using (var reader = dbConn.getResultReaderEx("SELECT * FROM IntrastatWarenNummern WHERE aWarennummer = @Warennummer", new Parameter("@Warennummer", Warennummer)))
                {
                    // A missing number raises ZephirRecordNotFoundException, which the catch below
                    // rethrows as ApplicationException with the same translated message.
                    if (!reader.Read()) throw new ZephirRecordNotFoundException(Sprachtools.Translate("Warennummer wurde nicht gefunden!"));
                    IntraWarenNrID = reader.GetInt32("WarennummernID");
                    this.intraWarenNummer = reader.GetString("aWarenNummer");
                    // Only ID, number and description are read here, so gewichtAngeben stays false
                    // and besondereMaßeinheit stays null. No locker is created, so Editiermodus is
                    // true and QueryEditmode returns false.
                    this.intraWarenNrBeschreibung = reader.GetString("aBeschreibung");
                }
            }
           catch (ZephirRecordNotFoundException sException) 
             {
                throw new ApplicationException(sException.Message);
            }
            
        }

        public bool Deleted
        {
            get { return deleted; }
        }

        [ZephirNonSerialisable]public bool Editiermodus
        {
            // With no locker there is nothing to wait for, so the record counts as editable.
            get { return rowLocker == null || rowLocker.Editiermodus; }
        }

        public bool GewichtAngeben
        {
            get { return gewichtAngeben; }
            set { gewichtAngeben = value; }
        }

        public bool IsNew
        {
            get { return isnew; }
        }

        public bool Modified
        {
            get { return modified; }
            set { modified = value; }
        }

        public int ID
        {
            get { return IntraWarenNrID; }
        }

        public string BesondereMaßeinheit
        {
            get { return besondereMaßeinheit; }
            set { besondereMaßeinheit = value; }
        }
        public string IntraWarenNrBeschreibung
        {
            get { return intraWarenNrBeschreibung; }
            set { intraWarenNrBeschreibung = value; }
        }
        public string IntraWarenNummer
        {
            get { return intraWarenNummer; }
            set { intraWarenNummer = value; }
        }

        DataRowLocker CreateDataRowLocker()
        {
            // The lock is keyed by table, key column and the current ID, so it must be built after
            // the ID is known.
            return new DataRowLocker(User.Current, "IntrastatWarenNummern", "WarenNummernID", ID);
        }

        public void Delete()
        {
            try
            {
                dbConn.BeginTransaction();
                // A ZephirDuplicateEntryException is rolled back and rethrown as
                // ApplicationException. Any other exception is rolled back and rethrown unchanged,
                // leaving deleted false.
                dbConn.DeleteRow("IntrastatWarenNummern", "WarenNummernID= " + ID);
                
                dbConn.Commit();
                deleted = true;
            }
            catch (ZephirDuplicateEntryException sException) { dbConn.Rollback(); throw new ApplicationException(sException.Message); }
            catch (Exception) { dbConn.Rollback(); throw; }
        }


        public void LeaveEditmode()
        {
            if (rowLocker != null) rowLocker.LeaveEditmode();
        }

        private void Load(int ID)
        {
            using (var reader = dbConn.getResultReaderEx("SELECT * FROM IntrastatWarenNummern WHERE WarenNummernID=" + ID + " ;"))
            {
                if (!reader.Read()) throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die Meldung wurde nicht gefunden"));

                this.intraWarenNummer = reader.GetString("aWarenNummer");
                this.intraWarenNrBeschreibung = reader.GetString("aBeschreibung");
                // Only the stored value 1 maps to true. For example, 0 or 2 both give false.
                this.gewichtAngeben = reader.GetInt16("bEigenmasse") == 1 ? true : false;
                // The special unit column may be empty, so it is read null-safely.
                this.besondereMaßeinheit = reader.GetNullsafeString("aBesMasseinheit");
               
            }
        }

        public bool QueryEditmode()
        {
            // Records without a locker cannot be put into edit mode.
            if (rowLocker == null) return false;
            try
            {
                if (rowLocker.QueryEditmode())
                {
                    // After the lock is granted, the row is reloaded so editing starts from the
                    // stored values, and a fresh locker replaces the previous one.
                    Load(IntraWarenNrID);
                    rowLocker = CreateDataRowLocker();
                    return true;
                }
                else return false;
            }
            catch (EditmodeFailedException sException)
            { throw new ApplicationException(Sprachtools.Translate("Die Intrastatwarennummer kann nicht bearbeitet werden, da sie bereits von {0} bearbeitet wird.", sException.User.VollName)); }
        }

        public void Reject()
        {
            if (isnew)
            {
                Delete();
                isnew = false;
            }
            // modified is cleared on every Reject, new or not.
            modified = false;
        }

        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();
                var parm = new Parameter[]
                {
                    new Parameter("WarenNummernID", IntraWarenNrID),
                    new Parameter("aWarenNummer", intraWarenNummer),
                    new Parameter("aBeschreibung",  intraWarenNrBeschreibung),
                    new Parameter("aBesMasseinheit",  besondereMaßeinheit),
                    new Parameter("bEigenmasse",gewichtAngeben?1:0)
                };

                if (isnew)
                {
                    // InsertValues_ID returns the generated key. The locker is built from it, and
                    // QueryEditmode then locks the new row for this user.
                    IntraWarenNrID = dbConn.InsertValues_ID("IntrastatWarenNummern", parm);
                    rowLocker = CreateDataRowLocker();
                    QueryEditmode();

                }
                else
                {
                    dbConn.UpdateValues("IntrastatWarenNummern", "WarenNummernID= " + IntraWarenNrID, parm);
                }
                
                // Modify runs for both insert and update, inside the same transaction and before
                // the commit.
                rowLocker.Modify();
                
                dbConn.Commit();
                // The flags are cleared only after the commit succeeds. On any failure the
                // transaction is rolled back and rethrown as a plain Exception carrying only the
                // message.
                isnew = false;
                modified = false;
                
            }
            catch (Exception sException) { dbConn.Rollback(); throw new Exception(sException.Message); }
        }

        public void SetModified()
        {
            modified = true;
        }
    }
}
