/*
 * Represents the single ELSTER setup record, the elstereinrichtung row with ID 1, as a lazily
 * created instance shared by the whole process. The constructor loads it from the table, and Save
 * writes every field back. Editing follows a lock protocol: QueryEditmode asks the DataRowLocker
 * for the row and reloads the values on success, LeaveEditmode releases the lock, and Reject
 * discards unsaved edits by reloading. The static Finanzamt methods look up the current client's
 * tax office by its BUFA_Nr. Assigning the public fields does not set the modified flag, so
 * callers must call SetModified themselves.
 */
using DatabaseLibrary;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary.Base;
using System;
using System.CodeDom.Compiler;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using System.Xml.Schema;
using System.Resources;

namespace PeriodenAbschluss
{
    /// <summary>
    /// The record is never new and never deleted, and it always has ID 1, so the IDatensatz members
    /// mostly return constants.
    /// </summary>
    public class ElsterEinrichtung : ILockableDatensatz, IDatensatz, IDatabaseRow
    {
        /// <summary>
        /// This is the cached instance. It is built for whichever user first calls GetEinrichtung
        /// and is not rebuilt when the current user changes.
        /// </summary>
        private static ElsterEinrichtung einrichtung;
        private DB_Connection dbConn;
        private Benutzerverwaltung.User user;
        /// <summary>
        /// Only SetModified sets this flag; Save and Reject clear it.
        /// </summary>
        private bool modified;
        /// <summary>
        /// This lock helper is created once in Load and is used by QueryEditmode, LeaveEditmode and
        /// Editiermodus.
        /// </summary>
        private WindowsControlLibrary.DataRowLocker rowVersionInfo;
        public string ElsterIP1;
        public string ElsterIP2;
        public string ElsterIP3;
        public string ElsterIP4;
        public string ElsterIP5;
        public string MyIP1;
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
        public bool ZeitraumMelden;
        public bool IsTestsendung;
        public bool BescheidAbholen;
        public bool SchlüsselErzeugen;
        public string Email;

        /// <summary>
        /// If the cache is empty, a new instance is built and stored; otherwise the passed user is
        /// ignored and the existing instance is returned.
        /// </summary>
        private static ElsterEinrichtung GetEinrichtung(Benutzerverwaltung.User user)
        {
            if (einrichtung == null)
            {
                einrichtung = new ElsterEinrichtung(user);
            }
            return einrichtung;
        }

        public static ElsterEinrichtung GetEinrichtung()
        {
            return GetEinrichtung(Benutzerverwaltung.User.Current);
        }

        /// <summary>
        /// The tax office of the client's tax office number (BUFA_Nr, text); an unknown or empty number gives an
        /// empty string instead of null.
        /// </summary>
        public static string Finanzamt()
        {
            return Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT Finanzamtsname FROM finanzaemter WHERE BUFA_Nr=@BUFA_Nr", new Parameter("BUFA_Nr", Benutzerverwaltung.User.Current.Mandant.BUFA_Nr)) ?? "";
        }

        public static string FinanzamtAdresse1()
        {
            // This runs its own query with the same BUFA_Nr lookup as Finanzamt but returns the
            // street, or an empty string when nothing is found.
            return Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT Strasse FROM finanzaemter WHERE BUFA_Nr=@BUFA_Nr", new Parameter("BUFA_Nr", Benutzerverwaltung.User.Current.Mandant.BUFA_Nr)) ?? "";
        }

        public static string FinanzamtAdresse2()
        {
            // CONCAT joins postcode and town with a single space, so PLZ 10115 and Ort Berlin give
            // "10115 Berlin". A missing row yields an empty string through the null-coalescing
            // operator.
            return Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT CONCAT(PLZ ,' ',Ort) FROM finanzaemter WHERE BUFA_Nr=@BUFA_Nr", new Parameter("BUFA_Nr", Benutzerverwaltung.User.Current.Mandant.BUFA_Nr)) ?? "";
        }

        /// <summary>
        /// Load runs inside the constructor. If the row is missing, the constructor throws before
        /// the static field is assigned, and the next GetEinrichtung call tries again.
        /// </summary>
        private ElsterEinrichtung(Benutzerverwaltung.User user)
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;
            Load();
        }

        /// <summary>
        /// The helper is bound to the ElsterEinrichtung table, its key column and the fixed ID.
        /// </summary>
        private WindowsControlLibrary.DataRowLocker CreateRowVersionInfo()
        {
            return new WindowsControlLibrary.DataRowLocker(user, "ElsterEinrichtung", "ElsterEinrichtungID", ID);
        }

        private void Load()
        {
            // The ID is concatenated as the literal 1, so Load, Save and the locker all address
            // the same single row.
            using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM elstereinrichtung WHERE ElsterEinrichtungID=" + 1.ToString()))
            {
                if (!reader.Read())
                {
                    throw new System.ApplicationException(Sprachtools.Translate("Der Datensatz der ElsterEinrichtung konnte nicht gefunden werden."));
                }
                ElsterIP1 = reader.GetString("aElsterIP1");
                ElsterIP2 = reader.GetString("aElsterIP2");
                ElsterIP3 = reader.GetString("aElsterIP3");
                ElsterIP4 = reader.GetString("aElsterIP4");
                ElsterIP5 = reader.GetString("aElsterIP5");
                MyIP1 = reader.GetString("aMyIP1");
                ElsterPort1 = reader.GetInt32("ElsterPort1");
                ElsterPort2 = reader.GetInt32("ElsterPort2");
                ElsterPort3 = reader.GetInt32("ElsterPort3");
                ElsterPort4 = reader.GetInt32("ElsterPort4");
                ElsterPort5 = reader.GetInt32("ElsterPort5");
                MyPort1 = reader.GetInt32("MyPort1");
                MyPort2 = reader.GetInt32("MyPort2");
                MyPort3 = reader.GetInt32("MyPort3");
                MyPort4 = reader.GetInt32("MyPort4");
                MyPort5 = reader.GetInt32("MyPort5");

                // The stored bZeitraumMelden column is never read; the flag is forced to true on
                // every load, so Save writes true unless a caller changed the field in between.
                ZeitraumMelden = true;
                IsTestsendung = reader.GetBoolean("bIsTestsendung");
                BescheidAbholen = reader.GetBoolean("bBescheidAbholen");
                SchlüsselErzeugen = reader.GetBoolean("bSchluesselErzeugen");
                Email = reader.GetString("aEmail");
            }
            // The lock helper is built on the first load only and is tied to the fixed ID 1; the
            // reload inside QueryEditmode keeps it and its edit state.
            if (rowVersionInfo == null) rowVersionInfo = CreateRowVersionInfo();
        }

        #region IDatensatz Member

        public int ID
        {
            get
            {
                return 1;
            }
        }

        public bool IsNew
        {
            get
            {
                return false;
            }
        }

        public bool Modified
        {
            get
            {
                return modified;
            }
        }

        public bool Deleted
        {
            get
            {
                return false;
            }
        }

        public void SetModified()
        {
            modified = true;
        }

        /// <summary>
        /// All columns of row 1 are written whether or not the modified flag is set.
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.UpdateValues("elstereinrichtung",
                                        "ElsterEinrichtungID=" + 1.ToString(),
                                        new Parameter("aElsterIP1", (object)this.ElsterIP1),
                                        new Parameter("aElsterIP2", (object)this.ElsterIP2),
                                        new Parameter("aElsterIP3", (object)this.ElsterIP3),
                                        new Parameter("aElsterIP4", (object)this.ElsterIP4),
                                        new Parameter("aElsterIP5", (object)this.ElsterIP5),
                                        new Parameter("aMyIP1", (object)this.MyIP1),
                                        new Parameter("ElsterPort1", (object)this.ElsterPort1),
                                        new Parameter("ElsterPort2", (object)this.ElsterPort2),
                                        new Parameter("ElsterPort3", (object)this.ElsterPort3),
                                        new Parameter("ElsterPort4", (object)this.ElsterPort4),
                                        new Parameter("ElsterPort5", (object)this.ElsterPort5),
                                        new Parameter("MyPort1", (object)this.MyPort1),
                                        new Parameter("MyPort2", (object)this.MyPort2),
                                        new Parameter("MyPort3", (object)this.MyPort3),
                                        new Parameter("MyPort4", (object)this.MyPort4),
                                        new Parameter("MyPort5", (object)this.MyPort5),
                                        new Parameter("bZeitraumMelden", (object)this.ZeitraumMelden),
                                        new Parameter("bIsTestsendung", (object)this.IsTestsendung),
                                        new Parameter("bBescheidAbholen", (object)this.BescheidAbholen),
                                        new Parameter("bSchluesselErzeugen", (object)this.SchlüsselErzeugen),
                                        new Parameter("aEmail", (object)this.Email));
                // Reached only when UpdateValues returns normally, so a failed update leaves the
                // flag set.
                modified = false;
                // Points the shared cache at this object; for the instance handed out by
                // GetEinrichtung this is the same reference.
                einrichtung = this;
            }
            catch (System.Exception ex)
            {
                // The connection's Rollback runs before the exception is passed on, and the cache
                // and flag are left untouched.
                dbConn.Rollback();
                throw ex;
            }
        }

        public void Delete()
        {
            // The single setup record can never be removed, so this always throws.
            throw new ZephirIllegalOperationException();
        }

        /// <summary>
        /// Reloads the saved field values and clears the flag; the current lock helper is kept.
        /// </summary>
        public void Reject()
        {
            Load();
            modified = false;
        }

        /// <summary>
        /// Returns true and reloads the values when the lock is granted, so editing starts from the
        /// current database state. It returns false when the locker refuses without an exception.
        /// EditmodeFailedException becomes a translated message naming the user who holds the lock.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                if (rowVersionInfo.QueryEditmode())
                {
                    Load();
                    return true;
                }
                return false;
            }
            catch (WindowsControlLibrary.EditmodeFailedException ex)
            {
                throw new System.ApplicationException(Sprachtools.Translate("Die ElsterEinrichtung kann nicht bearbeitet werden, da sie bereits von {0} bearbeitet wird.", ex.User.VollName));
            }
        }

        /// <summary>
        /// This releases the lock taken by QueryEditmode but does not save or discard pending
        /// changes.
        /// </summary>
        public void LeaveEditmode()
        {
            rowVersionInfo.LeaveEditmode();
        }

        public bool Editiermodus
        {
            get
            {
                return rowVersionInfo.Editiermodus;
            }
        }

        #endregion
    }
}
