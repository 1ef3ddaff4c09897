/*
 * Wraps one withholding-tax position row of table QStPositionen, plus its sachkonto assignments in
 * qstgwstkontozuordnung. There are three ways to obtain a position. One constructor loads by QStID
 * and throws when the row is missing. One inserts a row at once and creates its row locker. One
 * searches by year, Kennzahl, SKR and location group and sets Positionexistiert instead of
 * throwing. Field changes stay in memory until Save writes them in a transaction; QueryEditmode
 * locks the row through DataRowLocker and reloads it first. Every location filter goes through
 * OrtIDListeAusgeben, so all locations sharing the same aOrt value match.
 */
using WindowsControlLibrary;
using System;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.AuswertungsAufbau.Quellensteuer
{
    public class QStPosition : ILockableDatensatz
    {

        #region Globale Variablen
        /// <summary>
        /// Comes from the user's connection; every instance method opens and commits or rolls back
        /// its own transaction on it.
        /// </summary>
        public readonly DB_Connection dbConn;
        private User user;

        /// <summary>
        /// Null until the inserting constructor or QueryEditmode creates it; Editiermodus and
        /// LeaveEditmode treat null as not editing.
        /// </summary>
        public DataRowLocker rowLocker;

        private SachKontoRahmen skr;
        public readonly ZephirDataTable Sachkonto;

        #region flags
        /// <summary>
        /// isnew is set by the inserting constructor or the IsNew setter, and Reject uses it to
        /// decide whether the row must be deleted. Property setters do not touch modified; see
        /// SetModified.
        /// </summary>
        private bool isnew, deleted, modified;
        #endregion

        #region Daten
        public readonly decimal Umsatz;

        private int jahr, kennzahl, ortID;
        private int positionID, qstPosition, spalte, zeile;
        private string bezeichnung;
        /// <summary>
        /// Created with the current user's language code so Detailliert works before any Load; Load
        /// replaces it with the stored aDetailliert JSON.
        /// </summary>
        private ZJson detailliert = new ZJson(User.Current.ISO639_2B);
        /// <summary>
        /// Only the lookup constructor can set this to false; the other two constructors leave it
        /// true.
        /// </summary>
        public bool Positionexistiert = true;
        #endregion
        #endregion

        #region Konstruktoren
        /// <summary>
        /// Loads by primary key and throws ApplicationException when no row has this QStID. No lock
        /// is taken here.
        /// </summary>
        public QStPosition(WindowsControlLibrary.Benutzerverwaltung.User user, int PositionID)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.positionID = PositionID;

            this.Load(true);
        }

        /// <summary>
        /// Inserts the row immediately with Kennzahl 0, so the position has a QStID before any edit
        /// and the locker can be keyed on it. Description, row and column stay at their defaults
        /// until Save, and Reject deletes this row because isnew is true.
        /// </summary>
        public QStPosition(User User, int QStjahr, SachKontoRahmen SKR, int OrtID)
        {
            user = User;
            skr = SKR;
            dbConn = user.Datenbankverbindung;
            kennzahl = 0;
            jahr = QStjahr;
            ortID = OrtID;

            positionID =
                dbConn.InsertValues_ID("qstpositionen", new Parameter("Kennzahl", kennzahl), new Parameter("Jahr", jahr),
                                       new Parameter("OrtID", ortID),new Parameter("eSKR",skr.ID));
                
            rowLocker = this.CreateRowLocker();
            isnew = true;
            modified = true;
        }

        /// <summary>
        /// Does not throw on a miss: Positionexistiert becomes false and positionID stays 0, so
        /// callers must check the flag. When several rows match, only the first one read is used.
        /// </summary>
        public QStPosition(User User, int Jahr, int Kennzahl, SachKontoRahmen SKR, int OrtID)
        {
            user = User;
            dbConn = user.Datenbankverbindung;
            skr = SKR;
            jahr = Jahr;
            kennzahl = Kennzahl;
            ortID = OrtID;
            Load(false);
        }

        #endregion

        #region Public Eigenschaften

        public SachKontoRahmen SKR { get => skr; set => skr = value; }

        public User User
        {
            get
            {
                return user;
            }
        }
        public bool Deleted
        {
            get
            {
                return deleted;
            }
        }

        /// <summary>
        /// False whenever no locker exists yet, otherwise whatever the locker reports.
        /// </summary>
        public bool Editiermodus
        {
            get
            {
                return rowLocker != null && rowLocker.Editiermodus;
            }
        }

        public bool IsNew
        {
            get
            {
                return isnew;
            }
            set { isnew = value; }
        }

        public bool Modified
        {
            get
            {
                return modified;
            }
        }

        public int ID
        {
            get { return positionID; }
        }


        public int Jahr
        {
            set { jahr = value; }
            get { return jahr; }
        }

        public int Kennzahl
        {
            set { kennzahl = value; }
            get { return kennzahl; }
        }

        public int OrtID
        {
            set { ortID = value; }
            get { return ortID; }
        }

        public int Spalte
        {
            get { return spalte; }
            set { spalte = value; }
        }

        public int QstPosition
        {
            get { return qstPosition; }
            set { qstPosition = value; }
        }

        public int Zeile
        {
            get { return zeile; }
            set { zeile = value; }
        }

        public string Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }

        /// <summary>
        /// Reads and writes through the ZJson object; Save stores its complete JSON in
        /// aDetailliert.
        /// </summary>
        public string Detailliert
        {
            get => detailliert.GetString();
            set => detailliert.SetString(value);
        }
        #endregion

        #region Private Eigenschaften

        /// <summary>
        /// Keys the lock on table QStPositionen, column QStID and the current ID, so positionID
        /// must already be set.
        /// </summary>
        private DataRowLocker CreateRowLocker()
        {
            return new DataRowLocker(user, "QStPositionen", "QStID", ID);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Calls QueryEditmode first, which reloads the row when the lock is granted, so the
        /// qstPosition and bezeichnung used in the second delete come from the database.
        /// </summary>
        public void Delete()
        {
            try
            {
                this.QueryEditmode();

                dbConn.BeginTransaction();

                dbConn.nonquery("DELETE FROM QStPositionen WHERE QStID = " + positionID.ToString());
                //existiert genau ein Eintrag ohne Zuordnung mit derselben Position und Bezeichnung, wird er ebenfalls gelöscht
                if (Convert.ToInt32(dbConn.getSingleColumn_Int32("SELECT COUNT(*) FROM QStPositionen q WHERE q.QStSpalte =0 AND q.OPTIONS = 0  AND q.jahr = 0 AND q.OrtID " + OrtIDListeAusgeben(ortID) + " AND q.QstPosition = " + qstPosition + " AND q.aBezeichnung = @Bezeichnung", new Parameter("Bezeichnung", bezeichnung ?? ""))[0]) == 1)
                {
                    dbConn.nonquery("DELETE FROM QStPositionen  WHERE QStSpalte =0 AND OPTIONS = 0  AND jahr = 0 AND OrtID " + OrtIDListeAusgeben(ortID) + " AND QstPosition = " + qstPosition + " AND aBezeichnung = @Bezeichnung", new Parameter("Bezeichnung", bezeichnung ?? ""));
                }

                // Deleted is set only after the commit; on failure the transaction is rolled back
                // and the exception rethrown.
                dbConn.Commit();

                deleted = true;
                modified = false;
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
            finally
            {
                // Runs on success and failure alike, so the row lock is released either way.
                this.LeaveEditmode();
            }
        }

        /// <summary>
        /// Removes one QStID/SkID assignment in its own transaction. The pair is passed in, so it
        /// need not belong to this instance, and no row lock is involved.
        /// </summary>
        public void delete(int Qstid, int Skid)
        {
            try
            {
                dbConn.BeginTransaction();

                dbConn.DeleteRow("qstgwstkontozuordnung", " QStID =" + Qstid + " and SkID =" + Skid);

                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();

                throw ex;
            }
        }

        public void LeaveEditmode()
        {
            if (rowLocker != null)
                rowLocker.LeaveEditmode();
        }

        /// <summary>
        /// With true it reads by positionID and throws when the row is missing. With false it
        /// searches by jahr, kennzahl, skr and the location group, sets Positionexistiert, and
        /// takes positionID from the hit. Jahr is not reread in that branch because it is a search
        /// key.
        /// </summary>
        private void Load(bool IDgegeben)
        {
            try
            {
                if (IDgegeben)
                {
                    using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM QStPositionen WHERE QstID = " + positionID.ToString()))
                    {
                        if (!dr.Read())
                        {
                            throw new ApplicationException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", ID));
                        }
                        Bezeichnung = dr.GetString("aBezeichnung");
                        detailliert = new ZJson(User.ISO639_2B, dr.GetString("aDetailliert"));
                        Kennzahl = dr.GetNullsafeInt("kennzahl");
                        ortID = dr.GetInt32("OrtID");
                        zeile = dr.GetNullsafeInt("QstZeile");
                        spalte = dr.GetNullsafeInt("Qstspalte");
                        qstPosition = dr.GetNullsafeInt("QstPosition");
                        jahr = dr.GetInt32("Jahr");
                        skr = SachKontoRahmen.GetByID((dr.GetInt32("eSKR")));
                    }
                }
                else
                {
                    // skr must be set, since skr.ID goes straight into the query.
                    using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM QStPositionen q WHERE q.Jahr = " + jahr + " AND q.Kennzahl = " + kennzahl + " AND q.eSKR ="+ skr.ID + " AND q.OrtID " + OrtIDListeAusgeben(ortID)))
                    {
                        if (!dr.Read())
                        {
                            Positionexistiert = false;

                        }
                        else
                        {
                            Positionexistiert = true;
                            positionID = dr.GetInt32("QStID");
                            Bezeichnung = dr.GetString("aBezeichnung");
                            detailliert = new ZJson(User.ISO639_2B, dr.GetString("aDetailliert"));
                            ortID = dr.GetInt32("OrtID");
                            Kennzahl = dr.GetNullsafeInt("kennzahl");
                            zeile = dr.GetNullsafeInt("QstZeile");
                            spalte = dr.GetNullsafeInt("Qstspalte");
                            qstPosition = dr.GetNullsafeInt("QstPosition");
                            skr = SachKontoRahmen.GetByID((dr.GetInt32("eSKR")));
                        }
                    }
                }
            }
            catch (ApplicationException eax)
            {
                throw eax;
            }

        }

        /// <summary>
        /// Creates the locker lazily. When the lock is granted, the row is reloaded, which
        /// overwrites any unsaved field changes. A lock held by another user arrives as
        /// EditmodeFailedException and is turned into a message naming that user; otherwise a
        /// refused lock just returns false.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                if (rowLocker == null)
                    rowLocker = CreateRowLocker();
                if (rowLocker.QueryEditmode())
                {
                    this.Load(true);
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException eex)
            {
                throw new ApplicationException(Sprachtools.Translate("Die Position kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", eex.User.VollName));
            }
        }

        /// <summary>
        /// A new position already exists in the database since construction, so rejecting it
        /// deletes that row. For existing positions only the flag is cleared and the fields keep
        /// their edited values.
        /// </summary>
        public void Reject()
        {
            if (isnew)
                Delete();
            modified = false;
        }

        /// <summary>
        /// Updates every editable column of the row identified by QStID; Jahr is not part of the
        /// update. A duplicate-key error is reported as an already used Kennzahl. The lock is not
        /// released here.
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();

                dbConn.UpdateValues("QStPositionen",
                                    "QStID = " + positionID.ToString(),
                                    new Parameter("aBezeichnung", Bezeichnung),
                                    new Parameter("aDetailliert", detailliert.JSON),
                                    new Parameter("QStPosition", QstPosition),
                                    new Parameter("QStZeile", Zeile),
                                    new Parameter("QStSpalte", Spalte),
                                    new Parameter("Kennzahl", Kennzahl),
                                    new Parameter("OrtID", OrtID),
                                    new Parameter("eSKR", skr.ID)
                                    );
                dbConn.Commit();

                modified = false;
                isnew = false;
            }
            catch (ZephirDuplicateEntryException dex)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Kennzahl ist schon vergeben!"));
            }
            catch (Exception ex)
            {
                dbConn.Rollback();

                throw ex;
            }
        }

        /// <summary>
        /// fügt eine Zuordnung zum QSt hinzu
        /// </summary>
        /// <param name="Qstid">id der Quellensteuerposition</param>
        /// <param name="Skid">Sachkontonummer die zugeordnet werden soll</param>
        public void Save(int Qstid, int Skid)
        {
            try
            {
                // Inserts a single pair; a duplicate pair surfaces as the translated
                // ApplicationException below.
                dbConn.BeginTransaction();
                
                    dbConn.InsertValues("qstgwstkontozuordnung", new Parameter("QStID", Qstid), new Parameter("SkID", Skid));
                
                dbConn.Commit();
            }
            catch (ZephirDuplicateEntryException dex)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Sachkontozuordnung ist schon vergeben!"));
            }
            catch (Exception ex)
            {
                dbConn.Rollback();

                throw ex;
            }
        }

        /// <summary>
        /// Callers must call this after changing properties, since the setters never set modified
        /// themselves.
        /// </summary>
        public void SetModified()
        {
            modified = true;
        }

        /// <summary>
        /// Static and bound to the current user's connection. It removes the account's assignments
        /// to all positions of the given year, SKR ID and location group in one statement.
        /// </summary>
        public static void Löschen(int Skid,int Jahr, int SKR, int OrtID)
        {
            try { 
                    User.Current.Datenbankverbindung.BeginTransaction();
                    string sql = "DELETE z FROM qstgwstkontozuordnung z "+
                                 " JOIN qstpositionen qp ON qp.Qstid = z.Qstid"+
                                 " WHERE z.skid = " + Skid + " AND qp.jahr = "+ Jahr + " AND qp.eskr ="+ SKR +" AND qp.OrtID "+ OrtIDListeAusgeben(OrtID);
                        User.Current.Datenbankverbindung.nonquery(sql);
                    User.Current.Datenbankverbindung.Commit();
            }
            catch (ZephirDuplicateEntryException dex)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Kennzahl ist schon vergeben!"));
            }
            catch (Exception ex)
            {
                User.Current.Datenbankverbindung.Rollback();

                throw ex;
            }
        }
        #endregion
        
        //liefert eine IN-Klausel mit allen Orten desselben Typs wie der angegebene Ort
        public static string OrtIDListeAusgeben(int OrtID)
        {
            // The ID is concatenated into the SQL, and the result keeps leading and trailing
            // spaces so it can follow "OrtID" directly. Example: OrtID 5 gives " IN (SELECT OrtID
            // FROM ort WHERE aort = (SELECT aOrt FROM Ort WHERE ortid =5 )) ". An unknown ID makes
            // the inner subquery yield NULL, so nothing matches.
            return " IN (SELECT OrtID FROM ort WHERE aort = (SELECT aOrt FROM Ort WHERE ortid =" + OrtID + " )) ";
        }
    }
}
