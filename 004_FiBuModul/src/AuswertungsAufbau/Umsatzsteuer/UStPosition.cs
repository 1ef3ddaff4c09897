/*
 * Loads, edits and deletes one row of UStPositionen, and maintains which ledger accounts are
 * assigned to a position. There are three constructors. The first loads a row by its ID. The
 * second inserts a new row and prepares its lock. The third looks a row up by year, Kennzahl, type
 * and chart of accounts, and records whether it was found in Positionexistiert. Editing goes
 * through a DataRowLocker: QueryEditmode takes the lock and reloads the row, Save writes the
 * fields, and Delete removes the row and releases the lock. Account assignments are kept in one of
 * three link tables chosen by Typ, which Save(int, int), delete and the static Löschen write to or
 * delete from.
 */
using WindowsControlLibrary;
using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;


namespace FiBuModul.AuswertungsAufbau.Umsatzsteuer
{
    public class UStPosition: ILockableDatensatz
    {
        public readonly DB_Connection dbConn;
        public readonly ZephirDataTable Sachkonto;

        public readonly decimal Umsatz;//Der Umsatz zu der Position

        /// <summary>
        /// Starts as true; only the lookup constructor sets it to false, when no row matches.
        /// </summary>
        public bool Positionexistiert = true;

        /// <summary>
        /// Replaced on every load by a ZJson built from the stored JSON; Save writes its JSON back.
        /// </summary>
        private ZJson detailliert = new ZJson(User.Current.ISO639_2B);

        private bool isnew;
        private bool deleted;
        private bool modified;


        private int jahr;
        private int kennzahl;
        private int positionID;
        private int spalte;
        private int ustPosition;
        private int zeile;

        private string bezeichnung;

        private SachKontoRahmen skr;
        private PositionsTyp typ;

        private User user;
        /// <summary>
        /// Null until the inserting constructor or QueryEditmode creates it; LeaveEditmode and
        /// Editiermodus allow for that.
        /// </summary>
        public DataRowLocker rowLocker;

        /// <summary>
        /// Loads the row with this UStID; if there is none, Load throws an ApplicationException. No
        /// lock is created here.
        /// </summary>
        public UStPosition(User User, int PositionID)
        {
            user = User;
            dbConn = user.Datenbankverbindung;
            positionID = PositionID;
            Load(true);
        }

        /// <summary>
        /// Inserts a row with Kennzahl 0 and keeps the generated UStID. Because isnew is set,
        /// Reject deletes that row again unless Save ran first.
        /// </summary>
        public UStPosition(User User, PositionsTyp Typ, int UStjahr, SachKontoRahmen SKR)
        {
            user = User;
            skr = SKR;
            dbConn = user.Datenbankverbindung;
            kennzahl = 0;
            jahr = UStjahr;
            typ = Typ;
            positionID =
                dbConn.InsertValues_ID("ustpositionen",
                                       new Parameter("Kennzahl", kennzahl),
                                       new Parameter("Jahr", jahr),
                                       new Parameter("eTyp", typ),
                                       new Parameter("eSKR", skr.ID));
            rowLocker = CreateRowLocker();
            isnew = true;
            modified = true;
        }

        /// <summary>
        /// Looks the position up by its key fields. If no row matches, positionID stays 0 and only
        /// the passed values are set.
        /// </summary>
        public UStPosition (User User, int Jahr, int Kennzahl, PositionsTyp Typ, SachKontoRahmen SKR)
        {
            typ = Typ;
            user = User;
            dbConn = user.Datenbankverbindung;
            skr = SKR;
            jahr = Jahr;
            kennzahl = Kennzahl;
            Load( false);
        }

        #region Properties

        public SachKontoRahmen SKR
        {
            get { return skr; }
            set { skr = value; }
        }

        public User User
        {
            get { return user; }
        }

        public PositionsTyp Typ
        {
            get { return typ; }
            set { typ = value;}
        }

        public bool Deleted
        {
            get { return deleted; }
        }

        /// <summary>
        /// False while neither QueryEditmode nor the creating constructor has set up rowLocker
        /// (a position loaded for display, e.g. the one the list selects after saving).
        /// </summary>
        public bool Editiermodus => rowLocker != null && rowLocker.Editiermodus;

        public bool IsNew
        {
            get { return isnew; }
            set { isnew = value; }
        }

        public bool Modified
        {
            get { return modified; }
        }

        //UStID
        public int ID
        {
            get { return positionID; }
        }

        //Jahr
        public int Jahr
        {
            get { return jahr; }
            set { jahr = value; }
        }

        //Kennzahl
        public int Kennzahl
        {
            get { return kennzahl; }
            set { kennzahl = value; }
        }

        //UStSpalte
        public int Spalte
        {
            get { return spalte; }
            set { spalte = value; }
        }

        //UStPosition
        public int UstPosition
        {
            get { return ustPosition; }
            set { ustPosition = value; }
        }

        //UStZeile
        public int Zeile
        {
            get { return zeile; }
            set { zeile = value; }
        }

        //aBezeichnung
        public string Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }

        public string Detailliert
        {
            get { return detailliert.GetString(); }
            set { detailliert.SetString(value); }
        }
        #endregion

        private DataRowLocker CreateRowLocker()
        {
            // Locks the single UStPositionen row whose UStID equals ID.
            return new DataRowLocker(user, "UStPositionen", "UStID", ID);
        }

        /// <summary>
        /// Takes the edit lock, then deletes the row inside a transaction. It also deletes one
        /// matching row with year 0, column 0 and options 0, of the same type, position and
        /// description, but only when exactly one such row exists. Any error rolls back and is
        /// rethrown, and the lock is always released.
        /// </summary>
        public void Delete()
        {
            try
            {
                QueryEditmode();
                dbConn.BeginTransaction();
                dbConn.nonquery($"delete from UStPositionen where UStID = {positionID}");
                // Doubles apostrophes so the description stays one quoted SQL literal, e.g. O'Neil
                // becomes O''Neil.
                string bezeichnungSql = (bezeichnung ?? "").Replace("'", "''");
                if (Convert.ToInt32((dbConn.getSingleColumn_Int32("SELECT COUNT(*) FROM UStPositionen u WHERE u.UStSpalte =0 AND u.OPTIONS = 0 " +
                    "AND u.eTyp = " + ((int)Typ) + " AND u.jahr = 0 AND u.UstPosition = " + ustPosition+ " AND u.aBezeichnung ='" + bezeichnungSql+ "'"))[0])==1)
                {
                    dbConn.nonquery("Delete from UStPositionen WHERE UStSpalte =0 AND OPTIONS = 0 " +
                    "AND eTyp = " + ((int)Typ) + " AND jahr = 0 AND UstPosition = " + ustPosition + " AND aBezeichnung ='" + bezeichnungSql + "'");
                }
                dbConn.Commit();
                deleted = true;
                modified = false;
            }
            catch (Exception ae)
            {
                dbConn.Rollback();
                throw ae;
            }
            finally
            {
                LeaveEditmode();
            }
        }

        /// <summary>
        /// Removes one account assignment. The table is chosen by Typ in the same way as in
        /// Save(int, int).
        /// </summary>
        public void delete(int Ustid, int Skid)
        {
            try
            {
                dbConn.BeginTransaction();
                if (Typ == PositionsTyp.Vorsteuer)
                {
                    dbConn.DeleteRow("ustvakontozuordnung", " UStID =" + Ustid + " and SkID =" + Skid);
                }
                else if(Typ == PositionsTyp.Quellensteuer)
                {
                    dbConn.DeleteRow("qstkontozuordnung", " UStID =" + Ustid + " and SkID =" + Skid);
                }
                else
                {
                    dbConn.DeleteRow("ustkontozuordnung", " UStID =" + Ustid + " and SkID =" + Skid);
                }
                dbConn.Commit();
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
        }

        public void LeaveEditmode()
        {
            if (rowLocker != null) rowLocker.LeaveEditmode();
        }

        /// <summary>
        /// If IDgegeben is true, the row is read by UStID and a missing row throws. Otherwise it is
        /// read by Jahr, Kennzahl, eTyp and eSKR, only the first row is used, and a missing row
        /// only clears Positionexistiert.
        /// </summary>
        private void Load(bool IDgegeben)
        {
            try
            {
                if (IDgegeben)
                {
                    using (var RD = dbConn.getResultReaderEx("SELECT * FROM UStPositionen " +
                                                            $" WHERE UstID = {positionID}"))
                    {
                        if (!RD.Read()) throw new ApplicationException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", ID));
                        Bezeichnung = RD.GetString("aBezeichnung");
                        detailliert = new ZJson(user.ISO639_2B, RD.GetString("aDetailliert"));
                        typ = (PositionsTyp)RD.GetInt32("eTyp");
                        Kennzahl = RD.GetNullsafeInt("kennzahl");
                        zeile = RD.GetNullsafeInt("UstZeile");
                        spalte = RD.GetNullsafeInt("Ustspalte");
                        ustPosition = RD.GetNullsafeInt("UstPosition");
                        // Only this branch reads Jahr from the row; the lookup branch keeps the
                        // year it was given.
                        jahr = RD.GetInt32("Jahr");
                        skr = SachKontoRahmen.GetByID(RD.GetInt32("eSKR"));
                    }
                }
                else
                {
                    using (var RD = dbConn.getResultReaderEx("SELECT * FROM UStPositionen " +
                                                            $" WHERE Jahr = {jahr} AND Kennzahl = {kennzahl} AND eTyp = {((int)typ)} AND eSKR ={skr.ID}"))
                    {
                        if (!RD.Read())
                        {
                            Positionexistiert = false;
                            
                        }
                        else
                        {
                            Positionexistiert = true;
                            positionID = RD.GetInt32("UStID");
                            Bezeichnung = RD.GetString("aBezeichnung");
                            detailliert = new ZJson(user.ISO639_2B, RD.GetString("aDetailliert"));
                            typ = (PositionsTyp)RD.GetInt32("eTyp");
                            Kennzahl = RD.GetNullsafeInt("kennzahl");
                            zeile = RD.GetNullsafeInt("UstZeile");
                            spalte = RD.GetNullsafeInt("Ustspalte");
                            ustPosition = RD.GetNullsafeInt("UstPosition");
                            skr = SachKontoRahmen.GetByID(RD.GetInt32("eSKR"));
                        }
                    }
                }
            }
            catch(ApplicationException ae) { throw ae; }
        }

        /// <summary>
        /// Creates the locker on first use. When the lock is granted, it reloads the row so edits
        /// start from the current database state. It returns false when the lock is refused, and
        /// turns a lock held by another user into an ApplicationException naming that user.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                if (rowLocker == null) rowLocker = CreateRowLocker();
                if (rowLocker.QueryEditmode())
                {
                    Load(true);
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException em)
            {
                throw new ApplicationException(Sprachtools.Translate("Die Position kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", em.User.VollName));
            }
        }

        public void Reject()
        {
            // A position inserted by the second constructor and never saved is removed from the
            // database again.
            if (isnew) Delete();
            modified = false;
        }

        /// <summary>
        /// Writes all editable fields to the row in one transaction. A duplicate-entry error from
        /// the database is reported as the Kennzahl already being taken. After success, isnew is
        /// cleared, so Reject no longer deletes the row.
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();
                dbConn.UpdateValues("UStPositionen", "UStID = " + positionID,
                    new Parameter("aBezeichnung", Bezeichnung),
                    new Parameter("aDetailliert", detailliert.JSON),
                    new Parameter("UStPosition", UstPosition),
                    new Parameter("UStZeile", Zeile),
                    new Parameter("UStSpalte", Spalte),
                    new Parameter("Kennzahl", Kennzahl),
                    new Parameter("eTyp", ((int)Typ)),
                    new Parameter("eSKR", skr.ID));
                dbConn.Commit();
                modified = false;
                isnew = false;
            }
            catch (ZephirDuplicateEntryException)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Kennzahl ist schon vergeben!"));
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Adds an account to the position. Vorsteuer uses ustvakontozuordnung, Quellensteuer uses
        /// qstkontozuordnung, and every other type uses ustkontozuordnung. A pair that already
        /// exists is reported as a duplicate assignment.
        /// </summary>
        public void Save(int Ustid, int Skid)
        {
            try
            {
                dbConn.BeginTransaction();
                if (Typ == PositionsTyp.Vorsteuer)
                {
                    dbConn.InsertValues("ustvakontozuordnung",
                       new Parameter("UStID", Ustid),
                       new Parameter("SkID", Skid));
                }
                else if(Typ == PositionsTyp.Quellensteuer)
                {
                    dbConn.InsertValues("qstkontozuordnung",
                       new Parameter("UStID", Ustid),
                       new Parameter("SkID", Skid));
                }
                else
                {
                    dbConn.InsertValues("ustkontozuordnung",
                       new Parameter("UStID", Ustid),
                       new Parameter("SkID", Skid));
                }
                dbConn.Commit();
            }
            catch (ZephirDuplicateEntryException)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Sachkontozuordnung ist schon vergeben!"));
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
        }

        public void SetModified()
        {
            modified = true;
        }

        /// <summary>
        /// Static, so it uses the current user's connection. It removes every assignment of account
        /// Skid from the table for Typ, but only for positions of the given year and chart of
        /// accounts.
        /// </summary>
        public static void Löschen(int Skid, PositionsTyp Typ, int Jahr, int SKR)
        {
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();
                string tabelle = "";
                if (Typ == PositionsTyp.Vorsteuer)
                {
                    tabelle = "ustvakontozuordnung";
                }
                else if (Typ == PositionsTyp.Quellensteuer)
                {
                    tabelle = "qstkontozuordnung";
                }
                else
                {
                    tabelle = "ustkontozuordnung";
                }
                // Uses the DELETE ... JOIN form, so that the filter on year and chart of accounts
                // can read ustpositionen.
                string query = "DELETE z FROM "+ tabelle+" z " +
                                " JOIN ustpositionen up ON up.ustid = z.ustid " +
                                "WHERE z.skid = " + Skid + " AND up.jahr = " + Jahr.ToString() + " AND up.eskr =" + SKR;
                    User.Current.Datenbankverbindung.nonquery(query);
                
                User.Current.Datenbankverbindung.Commit();
            }
            catch (ZephirDuplicateEntryException)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Kennzahl ist schon vergeben!"));
            }
            catch (Exception e)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw e;
            }
        }
    }
}
