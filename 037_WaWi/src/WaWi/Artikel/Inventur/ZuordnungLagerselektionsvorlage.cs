/*
 * Represents one row of zuordnunglagerselektionvorlage, which ties a preset key (column
 * SelektionsvorlageID) to a Lager and an optional Lagerbereich with their texts. The
 * three-argument constructor loads the row by its own key; Insert writes a new row and takes over
 * the generated key; the static Delete removes a row by key. SelektionsVorgabe.Load creates one of
 * these per matching row, and SelektionsVorgabe.SaveVorgabe sets ZuordnungvorlageID on each before
 * calling Insert.
 */
using DatabaseLibrary;
using System;
using System.Data;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Inventur
{
    public class ZuordnungLagerselektionsvorlage
    {
        #region private members

        private User user;
        private DB_Connection dbConn;

        #endregion private members

        #region members

        private int lagerID;
        private int lagerBereichID;
        private int lagerSelektionsVorlageID;
        /// <summary>
        /// Written to column SelektionsvorlageID on Insert; Load does not read it back.
        /// </summary>
        private int zuordnungvorlageID;
        private string lagerBezeichnung;
        private string lagerBereichBezeichnung;

        #endregion members

        #region Konstruktoren

        public ZuordnungLagerselektionsvorlage(User User)
        {
            user = User;
            dbConn = user.Datenbankverbindung;
        }

        /// <summary>
        /// ZuordID is kept as given because Load does not read the SelektionsvorlageID column; Load
        /// runs last, after both IDs are set.
        /// </summary>
        public ZuordnungLagerselektionsvorlage(User User, int ZuordID, int Zuordnunglagerid) : this(User)
        {
            user = User;
            dbConn = user.Datenbankverbindung;
            zuordnungvorlageID = ZuordID;
            lagerSelektionsVorlageID = Zuordnunglagerid;
            Load();
        }

        #endregion Konstruktoren

        #region public properties

        public int LagerBereichID
        {
            get { return lagerBereichID; }
            set { lagerBereichID = value; }
        }

        public int LagerID
        {
            get { return lagerID; }
            set { lagerID = value; }
        }

        public int LagerSelektionsVorlageID
        {
            get { return lagerSelektionsVorlageID; }
            set { lagerSelektionsVorlageID = value; }
        }

        public int ZuordnungvorlageID
        {
            get { return zuordnungvorlageID; }
            set { zuordnungvorlageID = value; }
        }

        /// <summary>
        /// Both text setters turn null into an empty string; Load assigns the fields directly and
        /// bypasses them.
        /// </summary>
        public string LagerBereichBezeichnung
        {
            get { return lagerBereichBezeichnung; }
            set { lagerBereichBezeichnung = value == null ? "" : value; }
        }

        public string LagerBezeichnung
        {
            get { return lagerBezeichnung; }
            set { lagerBezeichnung = value == null ? "" : value; }
        }

        #endregion public properties

        #region public methods

        /// <summary>
        /// Inserts in its own transaction and replaces lagerSelektionsVorlageID with the generated
        /// key, so the object then refers to the new row; on failure it rolls back and rethrows.
        /// </summary>
        public void Insert()
        {
            try
            {
                dbConn.BeginTransaction();
                lagerSelektionsVorlageID = dbConn.InsertValues_ID("zuordnunglagerselektionvorlage", new[] {new Parameter("SelektionsvorlageID", zuordnungvorlageID),
                                                                                    new Parameter("LagerID", lagerID),
                                                                                    new Parameter("aLagerBez", lagerBezeichnung),
                                                                                    new Parameter("LagerbereichID",DB_Connection.NullsafeInt(lagerBereichID)),
                                                                                    new Parameter("aLagerBereichBez", lagerBereichBezeichnung)});
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Reads the row with this key; with no row the fields keep their defaults, and any read
        /// error becomes an ApplicationException naming the key.
        /// </summary>
        private void Load()
        {
            try
            {
                using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM zuordnunglagerselektionvorlage " +
                                                        "WHERE LagerselektionsVorlageID=" + lagerSelektionsVorlageID.ToString()))
                {
                    while (dr.Read())
                    {
                        lagerID = dr.GetInt32("LagerID");
                        lagerBezeichnung = dr.GetString("aLagerBez");
                        lagerBereichID = dr.GetNullsafeInt("LagerBereichID");
                        lagerBereichBezeichnung = dr.GetString("aLagerBereichBez");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Zuordnunglagerselektionsvorgabe #{0} aufgetreten.", lagerSelektionsVorlageID));
            }
        }

        /// <summary>
        /// Removes the row with the given key in its own transaction; a key with no row deletes
        /// nothing.
        /// </summary>
        public static void Delete(User User,int ID)
        {
            DB_Connection dbConn = User.Datenbankverbindung;
            try
            {
                dbConn.BeginTransaction();
                dbConn.nonquery("DELETE FROM zuordnunglagerselektionvorlage " +
                                "WHERE LagerSelektionsVorlageID=" + ID.ToString());
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }
        #endregion public methods
    }
}
