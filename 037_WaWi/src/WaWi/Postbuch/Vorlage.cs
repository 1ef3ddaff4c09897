/*
 * Holds one row of the "vorlagen" table: a name, a filename, a timestamp and the document's bytes
 * as a blob, read and written through the user's database connection. A new instance starts as new
 * and modified, with no row lock. An instance built from an ID gets a row locker for that ID and
 * loads the row at once. Editing goes through the locker: QueryEditmode takes the lock and reloads
 * the row, Save writes in a transaction and marks the lock as modified, and Reject or
 * LeaveEditmode release the lock.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Data;
using System.IO;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Postbuch
{
    public class Vorlage : ILockableDatensatz
    {
        WindowsControlLibrary.Benutzerverwaltung.User user;
        DatabaseLibrary.DB_Connection dbConn;
		/// <summary>
		/// Stays null for a new record until Save has inserted it, which is why Editiermodus and
		/// LeaveEditmode check for null.
		/// </summary>
		DataRowLocker rowLocker;

        private DateTime timestamp;
        private bool isDeleted = false;
        private bool isModified = false;
		private bool isNew = false;
        private byte[] data;
        private int id;
        private string filename;
        private string name;

		public Vorlage(WindowsControlLibrary.Benutzerverwaltung.User User)
		{
			this.user = User;
			this.dbConn = user.Datenbankverbindung;
			// The timestamp is taken from the current user's connection, not from the connection
			// of the user passed in.
			timestamp = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();

			isNew = true;
			isModified = true;
		}

		public Vorlage(WindowsControlLibrary.Benutzerverwaltung.User User, int ID)
		{
			this.user = User;
			this.dbConn = user.Datenbankverbindung;
		   id = ID;
			rowLocker = CreateDataRowLocker();

			Load();
		}

        DataRowLocker CreateDataRowLocker()
        {
            return new DataRowLocker(user, "vorlagen", "vorlageID", id);
        }

        DataRowLocker CreateRowVersionInfo()
        {
            return new DataRowLocker(user, "vorlagen", "vorlageID", id);
        }

		#region Properties
        public System.DateTime Timestamp
        {
            get { return timestamp; }
        }

        public bool Editiermodus
        {
            get
            {
                if (rowLocker != null)
                    return rowLocker.Editiermodus;
                else
                    return false;
            }
        }

        public bool IsDeleted
        {
            get { return isDeleted; }
        }
        public bool IsNew
        {
            get { return isNew; }
        }
        public bool Modified
        {
            get { return isModified; }
        }

        public byte[] Data
        {
            get { return data; }
            set { data = value; }
        }
        public int ID
        {
            get { return id; }
        }
        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
		#endregion

		#region public methods

        /// <summary>
        /// On a constraint violation the caller gets a translated message. Any other error is
        /// rethrown with its message only. The lock is not released here.
        /// </summary>
        public void Delete()
        {
            try
            {
                dbConn.DeleteRow("vorlagen", "vorlageID=" + id.ToString());

				isDeleted = true;
				isModified = false;
			}
            catch (DatabaseLibrary.Base.ZephirConstraintException)
            {
                throw new ApplicationException(Sprachtools.Translate("Diese Vorlage kann nicht gelöscht werden, da sie schon verwendet wird."));
            }
            catch (Exception e)
            {
                throw new ApplicationException(e.Message);
            }
        }

        public void LeaveEditmode()
        {
            if (rowLocker != null)
                rowLocker.LeaveEditmode();
        }

		/// <summary>
		/// Name, filename and timestamp come from one query and the blob from a second read. A
		/// missing row throws. The timestamp goes through its string form, so it is parsed with the
		/// current culture.
		/// </summary>
		void Load()
		{
            string sqlStr = "SELECT aname, afilename, timestamp FROM vorlagen " +
                            "WHERE vorlageID=" + id.ToString();
            IList resultRow = dbConn.getSingleRow(sqlStr);
            if (resultRow == null)
            {
                throw new ApplicationException(Sprachtools.Translate("Der gesuchte Datenbankeintrag konnte nicht gefunden werden."));
            }
            name = resultRow[0].ToString();
            filename = resultRow[1].ToString();
            timestamp = DateTime.Parse(resultRow[2].ToString());

            data = dbConn.ReadBlob("vorlagen", "blobDaten", "vorlageID", id);
		}

        /// <summary>
        /// Returns the path of a temporary file holding the loaded bytes. The caller must delete
        /// that file. If data is null, the write throws, and this is reported as the translated
        /// save error.
        /// </summary>
        public string LoadVorlageIntoFile()
        {
            string res = null;
            try
            {
                res = Path.GetTempFileName();
                File.WriteAllBytes(res, data);
            }
            catch
            {
                throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler beim temporären Speichern des Dokuments aufgetreten."));
            }
            return res;
        }

        public bool QueryEditmode()
        {
            try
            {
                // On success the row is reloaded, so editing starts from the stored values rather
                // than possibly stale fields.
                bool result = rowLocker.QueryEditmode();
                if (result == true)
                    Load();
                return result;
            }
            catch (WindowsControlLibrary.EditmodeFailedException e)
            {
                throw new ApplicationException(Sprachtools.Translate("Diese Vorlage kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird.", new object[] { e.User.VollName }));
            }
        }
		
		/// <summary>
		/// Only clears the flag and releases the lock. Name, filename and data keep any unsaved
		/// in-memory changes.
		/// </summary>
		public void Reject()
		{
            isModified = false;
			LeaveEditmode();
		}

        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();
                // Taken inside the transaction so that the new timestamp is stored with the row
                // and kept in the object.
                timestamp = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();

                Parameter[] values = new Parameter[4] {
                                            new Parameter("aName", this.name),
                                            new Parameter("aFilename", this.filename),
                                            new Parameter("timestamp", this.timestamp),
                                            new Parameter("blobDaten", this.data)};

                if (isNew)
                {
                    //Datensatz in Datenbank schreiben
                    id = dbConn.InsertValues_ID("vorlagen", values);
                    // The locker needs the ID produced by the insert. Taking edit mode here gives
                    // rowLocker.Modify below a held lock, and it also reloads the row just
                    // inserted.
                    rowLocker = CreateDataRowLocker();
                    QueryEditmode();
                }
			    else
                {
                    //Datensatz in Datenbank updaten
                    dbConn.UpdateValues("vorlagen", "vorlageID=" + id.ToString(), values);
                }
                rowLocker.Modify();
                dbConn.Commit();

                // Flags are cleared only after the commit. After a failure the transaction is
                // rolled back and the flags keep their old values.
                isNew = false;
                isModified = false;
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// The property setters do not set this flag, so callers must call this method after
        /// changing a value.
        /// </summary>
        public void SetModified()
        {
            isModified=true;
        }
		#endregion
    }
}
