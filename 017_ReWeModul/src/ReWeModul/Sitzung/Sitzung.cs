/*
 * Holds one row of table sitzung and the operations on it. The first constructor reserves a new
 * SitzungID and inserts the row at once, with the current user, server time, the current booking
 * period and a running number. The second constructor reads an existing row through Load. Editing
 * is guarded by a DataRowLocker on sitzung/SitzungID: QueryEditmode takes the lock and reloads,
 * Save writes the editable columns and calls Modify on the locker, and LeaveEditmode releases it.
 * Delete removes the session's bookings newest first and then the row, in one transaction. Static
 * helpers look up open sessions, and they close or reopen a session by flagging its bookings and
 * the row together in a transaction.
 */
namespace ReWeModul.Sitzung
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using DatabaseLibrary;
    using DatabaseLibrary.Base;
    using FiBuModul.Base;
    using FiBuModul.Buchungsperiode;
    using ReWeModul.Buchung.Data;
    using WindowsControlLibrary;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Base.Helper;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.LaufendeNummern;

    /// <summary>
    /// Klasse für die RE/WE Sitzung.
    /// </summary>
    public class Sitzung : ILockableDatensatz
    {
        #region Private Fields

        /// <summary>
        /// Created in both constructors only after SitzungID is final; Editiermodus, QueryEditmode
        /// and Save depend on it being set.
        /// </summary>
        private DataRowLocker rowVersionInfo;

        /// <summary>
        /// Cache for the period; when null, the AktPeriode getter loads it from buchungsPeriodeID.
        /// </summary>
        private BuchungPeriode aktPeriode;

        private LaufendeNummer nummer;

        /// <summary>
        /// Public fields are written directly by the static SitzungBeenden and SitzungEntsperren as
        /// well as by Load.
        /// </summary>
        public DateTime SitzungsDatumAnfang;

        /// <summary>
        /// Set to null by SitzungEntsperren while the session is open again.
        /// </summary>
        public ZephirDate SitzungsDatumEnde;

        private User user;

        private DB_Connection dbConn;

        public bool Aktiv;

        private bool deleted;

        private bool isNew;

        private bool modified;

        /// <summary>
        /// A value of -1 makes AnfangUser return null.
        /// </summary>
        public int AnfangBearbeiterID;

        /// <summary>
        /// Becomes 0 when AktPeriode is set to null.
        /// </summary>
        private int buchungsPeriodeID;

        /// <summary>
        /// -1 for a newly created session and 0 after reopening; EndeUser treats both as no closing
        /// user.
        /// </summary>
        public int EndeBearbeiterID;

        public int SitzungID;

        public string Bezeichnung;

        #endregion


        #region Public Properties

        /// <summary>
        /// Gets or sets the nummer.
        /// </summary>
        /// <value>The nummer.</value>
        public LaufendeNummer Nummer
        {
            get => this.nummer;
            set => this.nummer = value;
        }

        /// <summary>
        /// Gets the anfang user.
        /// </summary>
        /// <value>The anfang user.</value>
        public User AnfangUser
        {
            get
            {
                if (this.AnfangBearbeiterID != -1)
                {
                    // A new User object is built on every access.
                    return new User(this.user, this.AnfangBearbeiterID);
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the ende user.
        /// </summary>
        /// <value>The ende user.</value>
        public User EndeUser
        {
            get
            {
                if (this.EndeBearbeiterID != -1 && this.EndeBearbeiterID != 0)
                {
                    return new User(this.user, this.EndeBearbeiterID);
                }

                return null;
            }
        }

        /// <summary>
        /// Gets or sets the akt periode.
        /// </summary>
        /// <value>The akt periode.</value>
        public BuchungPeriode AktPeriode
        {
            get
            {
                // The lazy load uses User.Current, not the user this session was constructed with.
                if ((this.aktPeriode == null) && DatensatzToolkit.IsValidID(this.buchungsPeriodeID))
                {
                    this.aktPeriode = new BuchungPeriode(User.Current, this.buchungsPeriodeID);
                }

                return this.aktPeriode;
            }
            set
            {
                this.aktPeriode = value;
                if (this.aktPeriode != null)
                {
                    this.buchungsPeriodeID = this.aktPeriode.ID;
                }
                else
                {
                    this.buchungsPeriodeID = 0;
                }
            }
        }

        public bool Deleted => this.deleted;

        public bool Editiermodus => this.rowVersionInfo.Editiermodus;

        public bool IsNew => this.isNew;

        public bool Modified => this.modified;

        public int ID => this.SitzungID;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Sitzung"/> class.
        /// </summary>
        /// <param name="User">The user.</param>
        public Sitzung(User User)
        {
            this.user = User;
            this.isNew = true;
            this.dbConn = this.user.Datenbankverbindung;
            // The id is reserved before the insert below so that the insert and the locker both
            // use it.
            this.SitzungID = this.dbConn.NextAvailableID("Sitzung", "SitzungID");
            this.AnfangBearbeiterID = User.UserID;
            this.EndeBearbeiterID = -1; 
            // The start time comes from the database server's clock via GetDateTime.
            this.SitzungsDatumAnfang = this.dbConn.GetDateTime();
            this.Aktiv = true;
            this.aktPeriode = BuchungPeriode.GetAktBuchungsPeriode();
            // The running number is bound to table sitzung, column Nummer and the condition
            // AnfangBearbeiterID equal to this user; Sitzungen and SitzungLaden also match Nummer
            // together with AnfangBearbeiterID.
            this.nummer = new LaufendeNummer(this.dbConn, false, "Sitzung", "Nummer", "AnfangBearbeiterID=" + User.UserID.ToString(), false);
            // The row exists in the database from construction on, before any Save, which is why
            // Reject deletes it for unsaved sessions; this requires GetAktBuchungsPeriode to
            // return a period, since its ID is read here.
            this.dbConn.InsertValues("Sitzung", new DatabaseLibrary.Parameter("SitzungID", this.SitzungID), new DatabaseLibrary.Parameter("AnfangBearbeiterID", this.AnfangBearbeiterID), new DatabaseLibrary.Parameter("dateAnfang", this.SitzungsDatumAnfang), new DatabaseLibrary.Parameter("bAktiv", this.Aktiv), new DatabaseLibrary.Parameter("Nummer", this.nummer), new DatabaseLibrary.Parameter("PeriodeID", this.aktPeriode.ID));
            this.rowVersionInfo = this.CreateDataRowLocker();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Sitzung"/> class.
        /// </summary>
        /// <param name="User">The user.</param>
        /// <param name="SitzungID">The sitzung ID.</param>
        public Sitzung(User User, int SitzungID)
        {
            this.user = User;
            this.dbConn = this.user.Datenbankverbindung;
            this.SitzungID = SitzungID;
            // Load throws the not-found exception if no row with this id exists, so the object is
            // never built for a missing session.
            this.Load();
            this.rowVersionInfo = this.CreateDataRowLocker();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates the data row locker.
        /// </summary>
        /// <returns>The created data row locker instance.</returns>
        private DataRowLocker CreateDataRowLocker()
        {
            return new DataRowLocker(this.user, "sitzung", "SitzungID", this.ID);
        }

        /// <summary>
        /// Löscht die aktuelle Sitzung.
        /// </summary>
        public void Delete()
        {
            try
            {
                // The transaction starts before the checks so the catch block always has something
                // to roll back; every failure is rethrown as ApplicationException carrying only
                // the message.
                this.dbConn.BeginTransaction();
                if (this.Deleted)
                {
                    throw new ApplicationException(Sprachtools.Translate("Die Sitzung ist bereits gelöscht!"));
                }

                if (!this.Aktiv)
                {
                    throw new ApplicationException(Sprachtools.Translate("Die Sitzung ist abgeschlossen. Buchungen sind bereits gebucht\nund können nicht mehr gelöscht werden."));
                }

                // Takes the row lock and reloads the row; if another user holds the lock, the
                // resulting exception aborts the deletion.
                this.QueryEditmode();
                // Bookings are deleted one by one, highest BuchungID first, through
                // Standardbuchung.Delete before the session row goes.
                foreach (string id in this.dbConn.getSingleColumn("SELECT BuchungID FROM buchung WHERE SitzungID=" + this.ID.ToString() + " ORDER BY BuchungID DESC"))
                {
                    Standardbuchung buchung = new Standardbuchung(this.user, int.Parse(id));
                    buchung.Delete();
                }

                this.dbConn.nonquery("DELETE FROM sitzung WHERE SitzungID=" + this.SitzungID.ToString());
                // The flag is set before Commit; a later failure rolls back the database but
                // leaves the flag true.
                this.deleted = true;
                this.dbConn.Commit();
            }
            catch (Exception ex)
            {
                this.dbConn.Rollback();
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Leaves the editmode.
        /// </summary>
        public void LeaveEditmode()
        {
            if (this.rowVersionInfo != null)
            {
                // Releases the lock taken by QueryEditmode.
                this.rowVersionInfo.LeaveEditmode();
            }
        }

        /// <summary>
        /// Loads this instance.
        /// </summary>
        private void Load()
        {
            using (IDataReaderEx dr = this.dbConn.getResultReaderEx("SELECT * FROM sitzung WHERE SitzungID=" + this.SitzungID.ToString()))
            {
                // A missing row raises the not-found exception with a translated message.
                if (!dr.Read())
                {
                    throw new ZephirRecordNotFoundException(Sprachtools.Translate("Keine Sitzung gefunden!"));
                }

                this.Bezeichnung = dr.GetString("aBezeichnung");
                this.nummer = new LaufendeNummer(dr.GetString("Nummer"));
                this.AnfangBearbeiterID = dr.GetInt32("AnfangBearbeiterID");
                this.EndeBearbeiterID = dr.GetNullsafeInt("EndeBearbeiterID");
                this.SitzungsDatumAnfang = dr.GetDateTime("dateAnfang");
                this.SitzungsDatumEnde = dr.GetZephirDate("dateEnde");
                this.buchungsPeriodeID = dr.GetInt32("PeriodeID");
                this.Aktiv = dr.GetBoolean("bAktiv");
            }

            // The period is rebuilt on every Load with the session's own user.
            this.aktPeriode = new BuchungPeriode(this.user, this.buchungsPeriodeID);
        }

        /// <summary>
        /// Queries the editmode.
        /// </summary>
        /// <returns>True wenn erfolgreich, sonst false.</returns>
        public bool QueryEditmode()
        {
            try
            {
                // After the lock is granted the row is reloaded so edits start from the stored
                // state.
                if (this.rowVersionInfo.QueryEditmode())
                {
                    this.Load();
                    return true;
                }

                return false;
            }
            catch (EditmodeFailedException exp)
            {
                // The message names the user currently holding the lock.
                throw new ApplicationException(Sprachtools.Translate("Diese Sitzung kann nicht bearbeitet werden, da sie bereits von {0} bearbeitet wird.", new object[] { exp.User.VollName }));
            }
        }

        /// <summary>
        /// Rejects this instance.
        /// </summary>
        public void Reject()
        {
            // A never-saved session's row was inserted by the constructor, so rejecting it deletes
            // that row; Delete throws if the session is no longer active.
            if (this.isNew)
            {
                this.modified = false;
                this.Delete();
            }

            this.modified = false;
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        public void Save()
        {
            try
            {
                // Only these four columns are written; bAktiv, the end user and the end date
                // change only through the static close and reopen methods.
                this.dbConn.UpdateValues(
                    "sitzung",
                    "SitzungID=" + this.SitzungID.ToString(),
                    new DatabaseLibrary.Parameter("AnfangBearbeiterID", this.AnfangUser.UserID),
                    new DatabaseLibrary.Parameter("PeriodeID", this.aktPeriode.ID),
                    new DatabaseLibrary.Parameter("aBezeichnung", this.Bezeichnung),
                    new DatabaseLibrary.Parameter("Nummer", this.Nummer));
                // Updates the row version held by the locker so the lock matches the saved row.
                this.rowVersionInfo.Modify();
                this.isNew = false;
                this.modified = false;
            }
            catch (ZephirDuplicateEntryException)
            {
                // A duplicate-entry error on this update is reported as a number-saving error.
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten"));
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Sets the modified.
        /// </summary>
        public void SetModified()
        {
            this.modified = true;
        }

        /// <summary>
        /// Alles the offenen sitzungen I Ds.
        /// </summary>
        /// <param name="User">The user.</param>
        /// <returns>The all open sitzungen I Ds.</returns>
        public static IList AlleOffenenSitzungenIDs(User User)
        {
            string sql;
            // Users in role "7D" get every active session; everyone else gets only the ones they
            // started.
            if (User.IsInRole("7D"))
            {
                sql = "SELECT SitzungID FROM sitzung WHERE bAktiv=1";
            }
            else
            {
                sql = "SELECT SitzungID FROM sitzung WHERE bAktiv=1 AND AnfangBearbeiterID=" + User.UserID.ToString();
            }

            return User.Datenbankverbindung.getSingleColumn(sql);
        }

        /// <summary>
        /// Sitzungs the akt periode.
        /// </summary>
        /// <returns>The sitzung akt periode.</returns>
        public static Sitzung SitzungAktPeriode()
        {
            // The join restricts the result to active sessions of the current user whose period
            // has eStatus=1; no match gives null.
            object id = User.Current.Datenbankverbindung.getScalar("SELECT SitzungID FROM sitzung s LEFT JOIN buchungsperiode bp ON bp.PeriodeID=s.PeriodeID WHERE bAktiv=1 AND eStatus=1 AND AnfangBearbeiterID=" + User.Current.UserID.ToString());
            if (id != null)
            {
                return new Sitzung(User.Current, Convert.ToInt32(id));
            }

            return null;
        }

        /// <summary>
        /// Sitzungs the beenden.
        /// </summary>
        /// <param name="User">The user.</param>
        /// <param name="AktSitzung">The akt sitzung.</param>
        public static void SitzungBeenden(User User, Sitzung AktSitzung)
        {
            // The dummy lets both catch blocks call Rollback even if BeginTransaction itself
            // fails.
            IDbTransaction transaction = DummyTransaction.Instance;
            try
            {
                DB_Connection db_connection = User.Datenbankverbindung;
                transaction = db_connection.BeginTransaction();
                // Closing sets eStapelkennzeichen to 1 on every booking of the session;
                // SitzungEntsperren sets it back to 0.
                db_connection.nonquery(
                    "UPDATE buchung SET eStapelkennzeichen=" + 1.ToString() +
                    " WHERE SitzungID=" + AktSitzung.SitzungID.ToString());
                // The passed object is changed before the update runs and keeps these values if
                // the transaction rolls back.
                AktSitzung.Aktiv = false;
                AktSitzung.EndeBearbeiterID = User.UserID;
                AktSitzung.SitzungsDatumEnde = (ZephirDate)User.Datenbankverbindung.GetDateTime();
                db_connection.UpdateValues(
                    "sitzung",
                    "SitzungID=" + AktSitzung.SitzungID.ToString(),
                    new DatabaseLibrary.Parameter("bAktiv", AktSitzung.Aktiv),
                    new DatabaseLibrary.Parameter("EndeBearbeiterID", User.UserID),
                    new DatabaseLibrary.Parameter("dateEnde", AktSitzung.SitzungsDatumEnde));
                transaction.Commit();
            }
            catch (ApplicationException)
            {
                // Any ApplicationException is replaced by a generic closing-error message.
                transaction.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Schließen aufgetreten"));
            }
            catch (Exception exp)
            {
                transaction.Rollback();
                throw exp;
            }
        }

        /// <summary>
        /// Sitzungens the specified number.
        /// </summary>
        /// <param name="Nummer">The number.</param>
        /// <returns>The sitzungen.</returns>
        public static int Sitzungen(string Nummer)
        {
            long nummerWert;
            // Text that is not a whole number gives 0 instead of an exception, e.g. "12a" gives 0
            // while "0042" is queried as 42.
            if (!long.TryParse(Nummer, out nummerWert))
            {
                return 0;
            }

            // Counts active sessions with this number started by the current user.
            return Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT COUNT(SitzungID) FROM sitzung WHERE bAktiv=1 AND Nummer=" + nummerWert.ToString() + " AND AnfangBearbeiterID=" + User.Current.UserID.ToString()));
        }

        /// <summary>
        /// Sitzungs the entsperren.
        /// </summary>
        /// <param name="User">The user.</param>
        /// <param name="AktSitzung">The akt sitzung.</param>
        public static void SitzungEntsperren(User User, Sitzung AktSitzung)
        {
            IDbTransaction transaction = DummyTransaction.Instance;
            try
            {
                DB_Connection db_connection = User.Datenbankverbindung;
                transaction = db_connection.BeginTransaction();
                db_connection.nonquery(
                    "UPDATE buchung SET eStapelkennzeichen=" + 0.ToString() +
                    " WHERE SitzungID=" + AktSitzung.SitzungID.ToString());
                AktSitzung.Aktiv = true;
                // 0 marks no closing user, and EndeUser returns null for it.
                AktSitzung.EndeBearbeiterID = 0;
                AktSitzung.SitzungsDatumEnde = null;
                db_connection.UpdateValues(
                    "sitzung",
                    "SitzungID=" + AktSitzung.SitzungID.ToString(),
                    new DatabaseLibrary.Parameter("bAktiv", AktSitzung.Aktiv),
                    new DatabaseLibrary.Parameter("EndeBearbeiterID", DbTools.NullSafeID(AktSitzung.EndeBearbeiterID)),
                    new DatabaseLibrary.Parameter("dateEnde", AktSitzung.SitzungsDatumEnde));
                transaction.Commit();
            }
            catch (ApplicationException)
            {
                transaction.Rollback();
                // Reopening errors reuse the same closing-error message.
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Schließen aufgetreten"));
            }
            catch (Exception exp)
            {
                transaction.Rollback();
                throw exp;
            }
        }

        /// <summary>
        /// Sitzungs the laden.
        /// </summary>
        /// <param name="User">The user.</param>
        /// <param name="Nummer">The nummer.</param>
        /// <returns>The sitzung laden.</returns>
        public static Sitzung SitzungLaden(User User, int Nummer)
        {
            // Same role rule as AlleOffenenSitzungenIDs: "7D" users match any active session with
            // the number, others only their own.
            object id = User.IsInRole("7D") ?
                User.Datenbankverbindung.getScalar("SELECT SitzungID FROM sitzung WHERE bAktiv=1 AND Nummer=" + Nummer.ToString()) :
                User.Datenbankverbindung.getScalar("SELECT SitzungID FROM sitzung WHERE bAktiv=1 AND Nummer=" + Nummer.ToString() + " AND AnfangBearbeiterID=" + User.UserID.ToString());
            if (id == null)
            {
                // With id -1, Load finds no row unless one with SitzungID -1 exists, so callers
                // get the not-found exception rather than null.
                return new Sitzung(User, -1);
            }

            return new Sitzung(User, Convert.ToInt32(id));
        }
        #endregion
    }
}
