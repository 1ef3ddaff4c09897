/*
 * Represents one row of table Staffeldefinition together with its entry rows in
 * StaffeldefinitionenEintrag and its category assignments. The parameterless constructor creates
 * the row with a freshly drawn number and requests the edit lock, while the ID constructor only
 * loads Nummer and Bezeichnung. Edits go through the DataRowLocker: QueryEditmode asks it for the
 * lock, Save writes header, loaded entries and the drawn number in one transaction and calls
 * Modify on it, and LeaveEditmode hands back to it. Entries are loaded on first enumeration, and
 * Save writes them only if they were loaded.
 */
using System;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.KategorienControls;
using Fenvito;
using WindowsControlLibrary.Globalization;

namespace ArtikelModul.Staffeldefinitionen
{
    public class Staffeldefinition : System.Collections.IEnumerable, ILockableDatensatz
    {
        /// <summary>
        /// isnew is set only by the parameterless constructor and cleared by a successful Save;
        /// Reject uses it to decide whether the row inserted at creation must be deleted.
        /// </summary>
        bool isnew;
        bool modified;
        bool deleted;


        private DataRowLocker rowLocker;
        /// <summary>
        /// Stays null until the first enumeration; while it is null, Save skips the entries.
        /// </summary>
        internal ZephirDataTable TableStaffeldefinitionEinträge;


        private KategorienListe kategorienListe;
        public KategorienListe KategorienListe
        {
            get
            {
                // Created on first access with the current user and this ID, so for a new
                // definition it relies on InsertNew having already set the ID.
                if (kategorienListe == null)
                    kategorienListe = new KategorienListe(User.Current, ID, "StaffeldefinitionKategorienZuordnung", "StaffeldefinitionID", KategorienTyp.WarenKategorien);
                return kategorienListe;
            }
        }


        int staffeldefinitionID;
        public int ID 
        {
            get { return staffeldefinitionID;}
        }

        public string Bezeichnung;

        public string Nummer;
        #region Nummernverwaltung
        /// <summary>
        /// Set only when a number is drawn in the parameterless constructor; Save passes the final
        /// Nummer back to it.
        /// </summary>
        LaufnummerAlpha lfdnr;
        #endregion


        /// <summary>
        /// legt eine neue Staffeldefinition mit einer neuen Nummer in der Datenbank an
        /// </summary>
        public Staffeldefinition()
        {
            // Number reservation and insert share one transaction, so a failure leaves neither
            // behind; any exception is replaced by a translated ZephirIllegalOperationException.
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();


                #region Nummernverwaltung
                lfdnr = new LaufnummerAlpha(NummerTyp.StaffeldefinitionsNummer, "staffeldefinition", "aNummer");
                Nummer = lfdnr.Nummer;
                #endregion

                InsertNew();

                User.Current.Datenbankverbindung.Commit();

                // These steps run after Commit, so the row already exists when the lock is
                // requested.
                isnew = true;
                rowLocker = CreateDataRowLocker();
                QueryEditmode();
            }
            catch (Exception)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Staffeldefinition konnte nicht angelegt werden."));
            }
        }

        public static Staffeldefinition LadenFromMatchcode(User user, string matchcode)
        {
            // Single quotes are doubled so the matchcode stays one SQL string literal, e.g. O'K
            // becomes 'O''K'; null is searched as an empty string, and a null result is treated as
            // not found.
            string s = user.Datenbankverbindung.gettext("select StaffeldefinitionID from Staffeldefinition where aNummer='" + (matchcode ?? "").Replace("'", "''") + "'");
            if (s != null)
                return new Staffeldefinition(int.Parse(s));
            else
                throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die Staffeldefinition mit dem Matchcode \"{0}\" konnte nicht gefunden werden.", matchcode));
        }

        private void InsertNew()
        {
            staffeldefinitionID = User.Current.Datenbankverbindung.InsertValues_ID("Staffeldefinition");
        }

        /// <summary>
        /// erstellt eine Staffeldefinition anhand der StaffeldefinitionID
        /// und füllt diese mit Inhalten
        /// </summary>
        /// <param name="staffeldefinitionID">eindeutige Staffeldefinitionsnummer des zu erstellenden Objekts</param>
        public Staffeldefinition(int staffeldefinitionID)
        {
            this.staffeldefinitionID = staffeldefinitionID;
            // The ID is an int, so concatenating it cannot break the statement; a missing row
            // throws before Nummer or Bezeichnung are set.
            using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx("select * from staffeldefinition where staffeldefinitionID=" + staffeldefinitionID))
            {
                if (!r.Read())
                    throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die angegebene Staffeldefinition konnte nicht gefunden werden."));

                Nummer = r.GetString("aNummer");
                Bezeichnung = r.GetString("aBezeichnung");

            }
            // Unlike the parameterless constructor, QueryEditmode is not called here.
            rowLocker = CreateRowVersionInfo();
        }

        public bool IsNew
        {
            get { return isnew; }
        }

        public bool Modified
        {
            get { return modified; }
        }

        public void SetModified()
        {
            modified = true;
        }


        #region editier sachen

        /// <summary>
        /// Returns the locker's answer; when another user holds the record, the
        /// EditmodeFailedException becomes an ApplicationException naming that user's full name.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                if (rowLocker.QueryEditmode())
                    return true;
                else
                    return false;
            }
            catch (EditmodeFailedException ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Die Staffeldefinition kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", ex.User.VollName));
            }
        }


        public void LeaveEditmode()
        {
            rowLocker.LeaveEditmode();
        }

        //diese methode ist eigentlich unnötig, da rowlocker einfach neu erstellt werden kann

        private DataRowLocker CreateRowVersionInfo()
        {
            // Builds the same locker as CreateDataRowLocker; the ID constructor uses this one.
            return new DataRowLocker(User.Current, "staffeldefinition", "staffeldefinitionID", staffeldefinitionID);
        }

        private DataRowLocker CreateDataRowLocker()
        {
            return new DataRowLocker(User.Current, "staffeldefinition", "staffeldefinitionID", staffeldefinitionID);
        }

        public bool Editiermodus
        {
            get { return rowLocker.Editiermodus; }
        }
        #endregion

        public bool Deleted
        {
            get { return deleted; }
        }


        /// <summary>
        /// Die Staffeldefinition wird mit ihren Einträgen gespeichert.
        /// Mit dieser Methode werden auch neu erstellte Staffeldefinitionen gespeichert. 
        /// </summary>
        public void Save()
        {
            // Header update, entry table, number and locker Modify run in one transaction; the
            // flags are cleared only after Commit, so a failed save leaves IsNew and Modified
            // unchanged.
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();

                User.Current.Datenbankverbindung.UpdateValues("Staffeldefinition", "staffeldefinitionID=" + staffeldefinitionID, 
                    new Parameter("aBezeichnung", Bezeichnung),
                    new Parameter("aNummer", Nummer));

               

                if (TableStaffeldefinitionEinträge != null)
                    TableStaffeldefinitionEinträge.Update(false);


                #region Nummernverwaltung
                // lfdnr exists only for definitions made by the parameterless constructor, so
                // loaded definitions never save a number here.
                if (lfdnr != null)
                    lfdnr.Save(Nummer);
                #endregion

                rowLocker.Modify();
                User.Current.Datenbankverbindung.Commit();

                isnew = false;
                modified = false;
            }
            catch (Exception ex)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw ex;
            }
        }


        /// <summary>
        /// Only the header row is deleted by this method; entries and category assignments are not
        /// touched here, and Deleted is set only after Commit.
        /// </summary>
        public void Delete()
        {
            // The delete runs in its own transaction, so a failure rolls back only this delete.
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();
                User.Current.Datenbankverbindung.DeleteRow("Staffeldefinition", "staffeldefinitionID=" + staffeldefinitionID);
                User.Current.Datenbankverbindung.Commit();
                deleted = true;
                modified = false;
            }
            catch (Exception ex)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// A definition still new (created but not yet saved) has its inserted row deleted; a
        /// loaded or saved one only loses the Modified flag.
        /// </summary>
        public void Reject()
        {
            if (isnew)
                Delete();
            modified = false;
        }


        #region IEnumerable Members

        /// <summary>
        /// The first call loads all entries of this ID and passes each row with this definition to
        /// a StaffeldefinitionenEintrag constructor; later calls reuse the loaded table without
        /// rereading it.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            if (TableStaffeldefinitionEinträge == null)
            {
                TableStaffeldefinitionEinträge = new ZephirDataTable(User.Current.Datenbankverbindung, "StaffeldefinitionenEintrag", 
                    "select * from StaffeldefinitionenEintrag where StaffeldefinitionID=" + ID, 
                    new ColumnDescriptor[] 
                    { 
                        new ColumnDescriptor("Object"),
                    }, "StaffeldefinitionenEintragID");
                TableStaffeldefinitionEinträge.AutoInc = true;

                foreach (ZephirDataRow r in TableStaffeldefinitionEinträge)
                {
                    new StaffeldefinitionenEintrag(this, r);
                }
            }
            return new DatabaseLibrary.ZephirEnumerator(TableStaffeldefinitionEinträge);
        }

        #endregion        
    }
}
