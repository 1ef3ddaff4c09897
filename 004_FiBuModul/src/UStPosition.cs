/*
 * Represents one row of UStPositionen that is protected by a row lock while it is being edited.
 * The new-position constructor inserts a row at once, taking Kennzahl 0 and the given type, and
 * keeps the generated ID. The loading constructor reads an existing row. Both set up a
 * DataRowLocker tied to that ID. Save writes all fields in one transaction. Delete takes edit
 * mode, which reloads the row. It then unlinks Sachkonto entries according to the type, removes
 * the row and always releases the lock. UStPositionLaden finds a position by its Kennzahl and
 * type.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Linq;
using System.Text;
using DatabaseLibrary;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using System.Data;

namespace FiBuModul
{
    public class UStPosition : ILockableDatensatz
    {
        public enum PositionsTyp
        {
            Voranmeldung,
            Erklärung,
            AnlageUR,
            AnlageUN
        }
        
        public readonly DB_Connection dbConn;
        private Benutzerverwaltung.User user;
        private bool modified = false;
        private bool isnew = false;
        private bool deleted = false;

        private DataRowLocker rowLocker;

        private int positionID;
        private String bezeichnung;
        private String detailliert;
        private int zeile;
        private int spalte;
        private int kennzahl;
        private int ustPosition;
        private PositionsTyp typ;

        /// <summary>
        /// This field is not assigned anywhere in this class.
        /// </summary>
        public readonly decimal Umsatz;

        public readonly ZephirDataTable Sachkonto;

        public string Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }
        public string Detailliert
        {
            get { return detailliert; }
            set { detailliert = value; }
        }

        public int ID
        {
            get { return this.positionID; }
        }
        public Benutzerverwaltung.User User
        {
            get { return this.user; }
        }
        public int Zeile
        {
            get { return zeile; }
            set { zeile = value; }
        }
        public int Spalte
        {
            get { return spalte; }
            set { spalte = value; }
        }
        public int Kennzahl
        {
            get { return kennzahl; }
            set { kennzahl = value; }
        }
        public int UstPosition
        {
            get { return ustPosition; }
            set { ustPosition = value; }
        }
        public PositionsTyp Typ
        {
            get { return typ; }
            set { typ = value; }
        }

        public bool IsNew
        {
            get { return isnew; }
            set { isnew = value; }
        }
        public bool Deleted
        {
            get { return deleted; }
        }

        public bool Modified
        {
            get { return modified; }
        }

        public void SetModified()
        {
            modified = true;
        }

        /// <summary>
        /// Anlage einer neuen USt-Position;
        /// </summary>
        /// <param name="user">Arbeitendem Benutzer</param>
        /// <param name="typ">Typ der neuen USt-Position</param>
        public UStPosition(Benutzerverwaltung.User user, PositionsTyp typ)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.kennzahl = 0;
            this.typ = typ;
            // The row exists in the database from construction on, which is why Reject has to
            // delete new positions.
            positionID = dbConn.InsertValues_ID("ustpositionen",
                new Parameter("Kennzahl", kennzahl), new Parameter("eTyp", this.typ));
            // The locker is built after the insert because CreateRowLocker uses this.ID, which
            // only then holds the generated key.
            rowLocker = CreateRowLocker();
            isnew = true;
        }
        /// <summary>
        /// Laden einer bestehenden USt-Position
        /// </summary>
        /// <param name="user">Arbeitendem Benutzer</param>
        /// <param name="positionID">Position Bestehende USt-Position</param>
        public UStPosition(Benutzerverwaltung.User user, int positionID)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.positionID = positionID;
            Load();
        }
        /// <summary>
        /// All fields are written, not just the changed ones. A successful commit clears isnew, so
        /// a later Reject no longer deletes the row.
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();
                dbConn.UpdateValues("UStPositionen", "UStID = " + positionID, 
                    new Parameter("aBezeichnung", Bezeichnung), 
                    new Parameter("aDetailliert", Detailliert), 
                    new Parameter("UStPosition", UstPosition),
                    new Parameter("UStZeile", Zeile), 
                    new Parameter("UStSpalte", Spalte), 
                    new Parameter("Kennzahl", Kennzahl), 
                    new Parameter("eTyp", (int)Typ));
                dbConn.Commit();
                modified = false;
                isnew = false;
            }
            catch (ZephirDuplicateEntryException)
            {
                // The transaction opened above is rolled back before a duplicate Kennzahl is
                // reported.
                dbConn.Rollback();
                throw new ApplicationException("USt-Kennzahl ist schon vergeben!".Translate());
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// QueryEditmode reloads the row when it takes the lock, so the cleanup below works on the
        /// stored type, line and column. If another user holds the lock, it throws an
        /// ApplicationException naming that user.
        /// </summary>
        public void Delete()
        {
            try
            {
                QueryEditmode();
                dbConn.BeginTransaction();
                // Sachkonto references are cleared in the same transaction as the delete, so a
                // failure rolls back both. Voranmeldung accounts are matched by line and column,
                // while the other cleared types are matched by this ID.
                switch (typ)
                {
                    case PositionsTyp.Erklärung:
                        dbConn.UpdateValues("Sachkonto", "UstEID=" + this.ID,
                         new Parameter("UstEID", 0));
                        break;
                    case PositionsTyp.Voranmeldung:
                        dbConn.UpdateValues("Sachkonto", "UstZeile=" + zeile + " and UStSpalte= " + spalte,
                            new Parameter("UstZeile", 0),
                            new Parameter("UstSpalte", 0));
                        break;
                    case PositionsTyp.AnlageUN:
                        dbConn.UpdateValues("Sachkonto", "AnlageUN=" + this.ID,
                         new Parameter("AnlageUN", 0));
                        break;
                    case PositionsTyp.AnlageUR:
                        dbConn.UpdateValues("Sachkonto", "AnlageUR=" + this.ID,
                         new Parameter("AnlageUR", 0));
                        break;
                    default:
                        break;
                }
                dbConn.nonquery("delete from UStPositionen where UStID = " + positionID);
                dbConn.Commit();
                // Deleted is set only after a successful commit.
                deleted = true;
                modified = false;
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
            finally
            {
                // The lock is released whether the delete succeeds or throws.
                LeaveEditmode();
            }
        }

        /// <summary>
        /// A new position already exists as a row (see the first constructor), so rejecting it
        /// deletes that row.
        /// </summary>
        public void Reject()
        {
            if (isnew)
            {
                Delete();
            }
            modified = false;
        }
        

        private void Load()
        {
            try
            {
                using (IDataReaderEx Reader = dbConn.getResultReaderEx("SELECT * FROM UStPositionen " +
                    " WHERE UstID = " + positionID))
                {
                    // A missing row, including ID -1 from UStPositionLaden, ends in this
                    // ApplicationException.
                    if (!Reader.Read())
                    {
                        throw new ApplicationException("Der Datensatz \"{0}\" konnte nicht gefunden werden".Translate(this.ID));
                    }
                    Bezeichnung = Reader.GetString("aBezeichnung");
                    Detailliert = Reader.GetString("aDetailliert");
                    // The cast does not check the stored number. By default 0 is Voranmeldung, 1
                    // Erklärung, 2 AnlageUR and 3 AnlageUN.
                    typ = (PositionsTyp)Reader.GetInt32("eTyp");
                    Kennzahl = Reader.GetNullsafeInt("kennzahl");
                    zeile = Reader.GetNullsafeInt("UstZeile");
                    spalte = Reader.GetNullsafeInt("Ustspalte");
                    ustPosition = Reader.GetNullsafeInt("UstPosition");
                }
                // The locker is made on the first load only, so the reload that QueryEditmode
                // does keeps the lock.
                if (rowLocker == null)
                    rowLocker = CreateRowLocker();
            }
            catch (ApplicationException ae)
            {
                throw ae;
            }
        }

        /// <summary>
        /// Returns the negated sum of Haben minus Soll over bookings in periods vonID to bisID
        /// inclusive, for the current SKR. For example, Haben 100 and Soll 30 give 70, and the
        /// method returns -70.
        /// </summary>
        private decimal UmsatzLaden(int vonID, int bisID)
        {
            string sql = @"select -(sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll))  from Buchungsvorgang bv 
                     left join buchung b on b.buchungID = bv.buchungID left join user us on b.BearbeiterID = us.UserID
                     left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID 
                     left join Sachkonto s on bv.Konto= s.Nummer 
                     where  s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID +
                           " and bp.PeriodeID>=" + vonID + " and bp.PeriodeID<=" + bisID;
            // Erklärung positions match accounts through UStEZeile and UStESpalte. All other types
            // use UStZeile and UStSpalte.
            if (typ == PositionsTyp.Erklärung)
            {
                sql = sql + " and s.UStEZeile = " + zeile + " and s.UStESpalte =" + spalte
                    + " group by s.UStEZeile, s.UStEZeile";
            }
            else { sql = sql + " and s.UStZeile = " + zeile + " and s.UStSpalte =" + spalte + " group by s.UStZeile, s.UStZeile"; }
            // The query runs once to check for null and again to parse. No matching bookings gives
            // 0.
            if (dbConn.gettext(sql) == null)
            {  return 0; }else { 
            return Decimal.Parse(dbConn.gettext(sql));
            }

        }

        public bool Editiermodus
        {
            // rowLocker is set by both constructors, the loading one only after Load succeeds.
            get { return rowLocker.Editiermodus; }
        }
        private DataRowLocker CreateRowLocker()
        {
            return new DataRowLocker(user, "UStPositionen", "UStID", this.ID);
        }
        /// <summary>
        /// Returns true and reloads the fields once the lock is obtained, so edits start from the
        /// stored values. Returns false when the locker does not grant it.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                if (rowLocker.QueryEditmode())
                {
                    Load();
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException e)
            {
                // A lock held by someone else is reported as an ApplicationException with that
                // user's full name.
                throw new ApplicationException("Die Position kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird".Translate(e.User.VollName));
            }
        }
        public void LeaveEditmode()
        {
            rowLocker.LeaveEditmode();
        }

        /// <summary>
        /// Methode mit der die Position zu Kennzahl geladen werden kann
        /// </summary>
        /// <param name="user">Der aktuell angemeldete User</param>
        /// <param name="kennzahl">Die zu ladende Kennzahl in String-Form (eingegeben)</param>
        /// <param name="typ">Typ der zu ladenden Position</param>
        /// <returns>Die geforderte UStPosition-Instanz</returns>
        public static UStPosition UStPositionLaden(Benutzerverwaltung.User user, string kennzahl, PositionsTyp typ)
        {
            DB_Connection dbConn = user.Datenbankverbindung;
            String sql;

            int kennzahlWert;
            // Input that is not an integer, such as "8a", leads to a load of ID -1 instead of a
            // query.
            if (!int.TryParse(kennzahl, out kennzahlWert))
                return new UStPosition(user, -1);

            // Kennzahl is matched only within the given type, so the same number can exist once
            // for each type.
            sql = "SELECT UStID FROM UStPositionen " +
                " WHERE eTyp = " + (int)typ + " and Kennzahl = " + kennzahlWert;

            String nr = dbConn.gettext(sql);
            // An unknown Kennzahl also leads to a load of ID -1, just like text that cannot be
            // parsed.
            if (nr == null)
                return new UStPosition(user, -1);
            return new UStPosition(user, int.Parse(nr));
        }
    }
}
