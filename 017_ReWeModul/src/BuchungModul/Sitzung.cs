/*
 * Holds one Sitzung row and the operations on it. Creating a new object inserts its row at once,
 * and loading reads a row by ID. Save writes back description, number, starting user and period,
 * and Delete removes the Sitzung with its bookings inside one transaction. Static helpers find
 * active sessions by user, by number or by open period, and close a session by marking its
 * bookings and setting the row inactive. Editing goes through a DataRowLocker keyed on SitzungID;
 * a successful QueryEditmode reloads the row so the object matches the database.
 */
using System;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Globalization;
using FiBuModul;

namespace BuchungModul
{
    public class Sitzung : ILockableDatensatz
    {
        private DB_Connection dbConn;
        /// <summary>
        /// Lock and row-version helper for this row. It is assigned only at the end of each
        /// constructor, once the ID is known.
        /// </summary>
        private WindowsControlLibrary.DataRowLocker rowVersionInfo;
        public int SitzungID;
        public int AnfangBearbeiterID;
        public int EndeBearbeiterID;
        /// <summary>
        /// Period ID kept in step with aktPeriode by the AktPeriode setter; 0 stands for no period.
        /// </summary>
        private int buchungsPeriodeID;
        public string Bezeichnung;
        private LaufendeNummer nummer;
        public bool Aktiv;
        public DateTime SitzungsDatumAnfang;
        public DateTime SitzungsDatumEnde;
        private BuchungPeriode aktPeriode;
        private bool isNew;
        private bool modified;
        private bool deleted;

        private User user;

        /// <summary>
        /// Creates a new session for the user and inserts its row at once, so the record exists
        /// before any Save. EndeBearbeiterID stays -1, which AnfangUser and EndeUser treat as no
        /// user, until SitzungBeenden closes the session.
        /// </summary>
        public Sitzung(User user)
        {
            this.user = user;
            isNew = true;
            dbConn = user.Datenbankverbindung;
            // The next free ID is taken before the insert, because both the insert and the row
            // locker created at the end need it.
            SitzungID = dbConn.NextAvailableID("Sitzung", "SitzungID");
            AnfangBearbeiterID = user.UserID;
            EndeBearbeiterID = -1;
            SitzungsDatumAnfang = dbConn.GetDateTime();
            Aktiv = true;
            // buchungsPeriodeID stays 0 here, so AktPeriode relies on this cached period object
            // for new sessions.
            aktPeriode = BuchungPeriode.GetAktBuchungsPeriode();
            // The condition string passed here limits the numbering to rows whose
            // AnfangBearbeiterID is this user.
            nummer = new WindowsControlLibrary.LaufendeNummern.LaufendeNummer(dbConn, false, "Sitzung", "Nummer", "AnfangBearbeiterID=" + user.UserID);

            dbConn.InsertValues("Sitzung", new Parameter("SitzungID", SitzungID),
                                           new Parameter("AnfangBearbeiterID", AnfangBearbeiterID),
                                           new Parameter("dateAnfang", SitzungsDatumAnfang),
                                           new Parameter("bAktiv", Aktiv),
                                           new Parameter("Nummer", nummer),
                                           new Parameter("PeriodeID", aktPeriode.ID));

            rowVersionInfo = CreateDataRowLocker();
        }

        /// <summary>
        /// Loads an existing session by ID. Load throws ZephirRecordNotFoundException when no row
        /// matches, and in that case no locker is created.
        /// </summary>
        public Sitzung(User user, int sitzungID)
        {

            this.user = user;
            dbConn = user.Datenbankverbindung;
            SitzungID = sitzungID;

            Load();
            rowVersionInfo = CreateDataRowLocker();
        }

        # region IDatensatz Member

        public int ID
        {
            get
            {
                return SitzungID;
            }
        }
        public LaufendeNummer Nummer
        {
            get
            {
                return nummer;
            }
            set
            {
                nummer = value;
            }
        }

        /// <summary>
        /// Builds a new User object on every call from the stored ID; -1 yields null.
        /// </summary>
        public User AnfangUser
        {
            get
            {
                if (AnfangBearbeiterID != -1)
                    return new User(user, AnfangBearbeiterID);
                else return null;
            }
        }

        public User EndeUser
        {
            get
            {
                if (EndeBearbeiterID != -1)
                    return new User(user, EndeBearbeiterID);
                else return null;
            }
        }
        /// <summary>
        /// The getter loads the period lazily with User.Current, but only when none is cached and
        /// the stored ID is valid. The setter keeps buchungsPeriodeID in step and writes 0 for
        /// null.
        /// </summary>
        public BuchungPeriode AktPeriode
        {
            get
            {
                if (aktPeriode == null && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(buchungsPeriodeID))
                    aktPeriode = new BuchungPeriode(User.Current, buchungsPeriodeID);
                return aktPeriode;
            }
            set
            {
                aktPeriode = value;
                if (aktPeriode != null)
                    buchungsPeriodeID = aktPeriode.ID;
                else
                    buchungsPeriodeID = 0;
            }
        }

        # endregion


        #region private Methoden
        /// <summary>
        /// Refills all fields from the Sitzung row. Both the loading constructor and QueryEditmode
        /// call it, so an object entering edit mode sees current database values. PeriodeID and
        /// AnfangBearbeiterID go through int.Parse, so the row must hold numbers there.
        /// </summary>
        private void Load()
        {
            using (IDataReaderEx sitzung = dbConn.getResultReaderEx("select * from Sitzung where SitzungID=" + SitzungID))
            {
                if (!sitzung.Read())
                    throw new ZephirRecordNotFoundException(Sprachtools.Translate("Keine Sitzung gefunden!"));

                nummer = new LaufendeNummer(sitzung["Nummer"].ToString());
                Bezeichnung = sitzung["aBezeichnung"] as string;

                AnfangBearbeiterID = int.Parse(sitzung["AnfangBearbeiterID"].ToString());
                EndeBearbeiterID = DB_Connection.DBToInt(sitzung["EndeBearbeiterID"]);

                buchungsPeriodeID = int.Parse(sitzung["PeriodeID"].ToString());

                Aktiv = sitzung.GetBoolean("bAktiv");
                SitzungsDatumAnfang = DB_Connection.DBStringToDateTime(sitzung["dateAnfang"].ToString());
                SitzungsDatumEnde = DB_Connection.DBStringToDateTime(sitzung["dateEnde"].ToString());
            }

            // The period object is rebuilt after the reader is closed, replacing any cached one.
            aktPeriode = new BuchungPeriode(user, buchungsPeriodeID);

        }
        #endregion 
        #region IDatenbank Member

        /// <summary>
        /// Writes only description, number, starting user and period; Aktiv, the end user and the
        /// dates are written by SitzungBeenden. After the update the locker records the change and
        /// the new and modified flags are cleared.
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.UpdateValues("Sitzung", "SitzungID = " + SitzungID,
                    new Parameter("aBezeichnung", Bezeichnung),
                    new Parameter("Nummer",this.Nummer),
                    new Parameter("AnfangBearbeiterID", AnfangUser.UserID),
                    new Parameter("PeriodeID", aktPeriode.ID));

                rowVersionInfo.Modify();
                isNew = false;
                modified = false;
            }
            catch (ZephirDuplicateEntryException)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten"));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public bool IsNew { get { return isNew; } }

        public void SetModified()
        {
            modified = true;
        }

        public bool Modified
        {
            get { return modified; }
        }
        public bool Deleted
        {
            get
            {
                return deleted;
            }
        }
        /// <summary>
        /// For a session that was never saved, rejecting deletes the row the constructor already
        /// inserted. Otherwise only the modified flag is cleared.
        /// </summary>
        public void Reject()
        {
            if (isNew == true)
            {
                modified = false; //damit die Löschmethode ausgeführt wird
                Delete();
            }
            modified = false;
        }


        /// <summary>
        /// The checks, the edit-mode query, each booking's deletion and the row deletion all run
        /// inside one transaction. Any exception, including the checks' own, rolls everything back
        /// and is rethrown as an ApplicationException carrying only the original message.
        /// </summary>
        public void Delete()
        {
            //löscht alle Buchungen und dann die Sitzung

            try
            {
                dbConn.BeginTransaction();
                if (Deleted)
                    throw new ApplicationException(Sprachtools.Translate("Die Sitzung ist bereits gelöscht!"));
                if (!Aktiv)
                    throw new ApplicationException(Sprachtools.Translate("Die Sitzung ist bereits geschlossen. Buchungen sind bereits gebucht\nund können nicht mehr gelöscht werden!"));

                // Takes the row lock and reloads the row before any booking is removed. If another
                // user holds the lock this throws, and the whole transaction is rolled back.
                QueryEditmode();
                System.Collections.IList buchungsIDs = dbConn.getSingleColumn(" select BuchungID" +
                                                                              " from buchung b " +
                                                                              " where b.sitzungID =" + ID +
                                                                              " order by buchungid desc");// damit reversChrono gelöscht wird

                // Each booking is deleted through Standardbuchung, so its own Delete runs for
                // every one.
                foreach (string id in buchungsIDs)
                {
                    Standardbuchung buchung = new Standardbuchung(this.user, int.Parse(id));
                    buchung.Delete();
                }

                dbConn.nonquery("delete from Sitzung where SitzungID=" + SitzungID);
                deleted = true;
                dbConn.Commit();
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw new ApplicationException(e.Message);
            }
        }
        #endregion 

        /// <summary>
        /// Users in role "47" get the IDs of all active sessions; everyone else gets only the
        /// active sessions they started.
        /// </summary>
        public static System.Collections.IList AlleOffenenSitzungenIDs(User user)
        {
            string statement = null;

            if (user.IsInRole("47"))
                statement = "select SitzungID from Sitzung where bAktiv = 1";
            else
                statement = "select SitzungID from Sitzung where bAktiv = 1 and AnfangBearbeiterID = " + user.UserID;

            return user.Datenbankverbindung.getSingleColumn(statement);
        }
        /// <summary>
        /// Counts the current user's active sessions with the given number. The text is parsed to a
        /// long first and only the parsed value goes into the statement. Input such as "12a"
        /// returns 0 without a query.
        /// </summary>
        public static int Sitzungen(string nummer)
        {
            long nummerWert;
            if (!long.TryParse(nummer, out nummerWert))
                return 0;
            return int.Parse(User.Current.Datenbankverbindung.gettext("select count(SitzungID) from Sitzung where bAktiv = 1 and Nummer =" + nummerWert + " and AnfangBearbeiterID = " + User.Current.UserID));
        }


        /// <summary>
        /// gibt die Sitzung der aktuellen Sitzung zurück nur wenn offen 
        /// wird an die Buchungmaske übergeben und verändert!!
        /// </summary>
        public static Sitzung SitzungAktPeriode()
        {
            // Finds an active session of the current user whose period has estatus 1. The left
            // join leaves estatus null for sessions without a matching period, so those are not
            // matched.
            string aktSitzung = User.Current.Datenbankverbindung.gettext("SELECT sitzungid " +
                                                               " FROM sitzung s " +
                                                               " left join buchungsperiode bp " +
                                                               " on bp.periodeid = s.periodeID " +
                                                               " where baktiv= 1 and estatus=1" +
                                                               " and AnfangBearbeiterId =" + User.Current.UserID);
            if (aktSitzung != null)
                return new Sitzung(User.Current, int.Parse(aktSitzung));

            return null;

        }

        /// <summary>
        /// Closes a session in one transaction. All its bookings get eStapelkennzeichen 1, then the
        /// row is set inactive with the closing user and the database time as end date.
        /// </summary>
        public static void SitzungBeenden(User user, Sitzung aktSitzung)
        {

            try
            {
                user.Datenbankverbindung.BeginTransaction();
                // The value 1 is concatenated between quotes, giving the literal '1' in the
                // statement.
                string updateStapel = "update Buchung set eStapelkennzeichen ='" + 1 + "' where sitzungID=" + aktSitzung.SitzungID;

                user.Datenbankverbindung.nonquery(updateStapel);

                // The in-memory object is updated only after the commit succeeds, so it shows the
                // closed state to the caller only then.
                DateTime datumEnde = user.Datenbankverbindung.GetDateTime();


                user.Datenbankverbindung.UpdateValues("Sitzung", "sitzungID=" + aktSitzung.SitzungID,
                    new Parameter("baktiv", false),
                    new Parameter("EndeBearbeiterID", user.UserID),
                    new Parameter("dateende", datumEnde));



                user.Datenbankverbindung.Commit();
                aktSitzung.Aktiv = false;
                aktSitzung.EndeBearbeiterID = user.UserID;
                aktSitzung.SitzungsDatumEnde = datumEnde;
            }
            catch (ApplicationException)
            {
                // An ApplicationException is replaced by a translated generic closing error after
                // rollback; other exceptions are rethrown after rollback.
                user.Datenbankverbindung.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Schließen aufgetreten"));
            }
            catch (Exception ex)
            {
                user.Datenbankverbindung.Rollback();
                throw ex;
            }

        }

        /// <summary>
        /// Looks up an active session by number, across all users for role "47" and otherwise only
        /// among the user's own. When nothing is found, the loading constructor gets ID -1, so Load
        /// throws ZephirRecordNotFoundException unless a row with that ID exists.
        /// </summary>
        public static Sitzung SitzungLaden(User user, int nummer)
        {
            string sitzID;
            if (user.IsInRole("47"))
            {
                sitzID = user.Datenbankverbindung.gettext("select SitzungID from Sitzung where bAktiv = 1 and Nummer =" + nummer);
            }
            else
            {
                sitzID = user.Datenbankverbindung.gettext("select SitzungID from Sitzung where  bAktiv = 1 and Nummer =" + nummer + " and AnfangBearbeiterId =" + user.UserID);
            }


            if (sitzID == null)
                return new Sitzung(user, -1);
            else

            return new Sitzung(user, int.Parse(sitzID));
        }


        #region ILockableDatensatz Member

        /// <summary>
        /// Asks the locker for edit mode and reloads the row on success, so edits start from
        /// current data. A lock held by someone else surfaces as an ApplicationException naming
        /// that user.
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
            catch (EditmodeFailedException ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Diese Sitzung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird.", ex.User.VollName));
            }
        }

        public bool Editiermodus
        {
            get
            {
                return rowVersionInfo.Editiermodus;
            }
        }

        /// <summary>
        /// The null check covers the time before a constructor has assigned the locker.
        /// </summary>
        public void LeaveEditmode()
        {
            if (rowVersionInfo != null)
                rowVersionInfo.LeaveEditmode();
        }

        /// <summary>
        /// The locker is keyed on table Sitzung, column SitzungID and this object's ID.
        /// </summary>
        private WindowsControlLibrary.DataRowLocker CreateDataRowLocker()
        {
            return new WindowsControlLibrary.DataRowLocker(user, "Sitzung", "SitzungID", ID);
        }

        #endregion
    }
}
