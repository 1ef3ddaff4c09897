/*
 * Represents one machine report stored in table MaschinenMeldung for a resource header, and offers
 * loading, inserting, updating, deleting and querying of such reports. Every query helper builds
 * on the private GetAlleMeldungen(ressID), which reads all rows for one resource joined with the
 * Personal names, fills a Meldung for each through Load, and then filters the list in memory by
 * type and/or time range. SaveNewMeldung and UpdateMeldung check for conflicts before they write:
 * a Wartung or Reparatur report must not overlap another Wartung or Reparatur report. When a new
 * report of any other type is created, no report of the resource may still be open, meaning
 * DatetimeBis is null. Writes run in a transaction on the connection taken from User.Current at
 * construction, so User.Current must be set before any instance is created.
 */
using PPS.Enumerations;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using System.Windows.Forms;
using DatabaseLibrary;

namespace PPS.Ressourcen.Meldungen
{
    /// <summary>
    /// An instance holds one report; meldungID is filled only when reading from the database or by
    /// Save, so an unsaved instance keeps 0.
    /// </summary>
    public class Meldung
    {
        User user;
        /// <summary>
        /// Instance writes use this connection, while the static queries call
        /// User.Current.Datenbankverbindung directly.
        /// </summary>
        DB_Connection dbConn;
        /// <summary>
        /// Has no public setter; it receives the MeldungsID column on read or the generated ID from
        /// InsertValues_ID on insert.
        /// </summary>
        private int meldungID;
        public int MeldungID
        {
            get { return meldungID; }
        }
        MeldungsTyp meldTyp;
        ZephirDate datetimeVon;
        ZephirDate datetimeBis;
        string bemerkung;
        int bearbeiterID;
        int ressourcenheaderID;
        /// <summary>
        /// Cached display name of the editor; null means it has not been resolved yet for the
        /// current bearbeiterID.
        /// </summary>
        string bearbeiter;

        public string Bearbeiter
        {
            get
            {
                // Lazy lookup: on a cache miss it queries Personal for first and last name joined
                // by a space, and the assignment expression stores the result in the cache. Rows
                // read through Load already carry the name, so they need no extra query.
                if (bearbeiter != null)
                    return bearbeiter;
                else
                    return bearbeiter = dbConn.gettext("SELECT CONCAT(aVName,' ',aName) FROM Personal WHERE PersID=" + bearbeiterID.ToString());
            }
        }
        public int BearbeiterID
        {
            get { return bearbeiterID; }
            // Clearing the cached name makes the next Bearbeiter read load the name of the newly
            // assigned person.
            set { bearbeiterID = value; bearbeiter = null; }
        }
        public int RessourcenHeaderID
        {
            get { return ressourcenheaderID; }
            set { ressourcenheaderID = value; }
        }
        public MeldungsTyp MeldungsTyp
        {
            get { return meldTyp; }
            set { meldTyp = value; }
        }
        public string Bemerkung
        {
            get { return bemerkung; }
            set { bemerkung = value; }
        }
        public ZephirDate DatetimeVon
        {
            get { return datetimeVon; }
            set { datetimeVon = value; }
        }
        public ZephirDate DatetimeBis
        {
            get { return datetimeBis; }
            set { datetimeBis = value; }
        }

        /// <summary>
        /// The editor defaults to the current user's ID until BearbeiterID is set.
        /// </summary>
        public Meldung()
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            bearbeiterID = user.ID;
        }

        /// <summary>
        /// Copies the columns of the current reader row into the given instance. The reader must
        /// come from a query that returns the MaschinenMeldung columns plus aName and aVName, and
        /// the caller must set meldungID because this method does not.
        /// </summary>
        static Meldung Load(IDataReaderEx rd, Meldung meldung)
        {

            meldung.RessourcenHeaderID = rd.GetNullsafeInt("RessourcenHeaderID");
            meldung.bearbeiterID = rd.GetNullsafeInt("PersID");
            meldung.datetimeVon = rd.GetZephirDate("datetimeVon");
            // A null end stays null, which the rest of the class treats as an open report.
            if (rd.GetZephirDate("datetimeBis") == null)
                meldung.datetimeBis = null;
            else
                meldung.datetimeBis = rd.GetZephirDate("datetimeBis");
            meldung.bemerkung = rd.GetString("aBeschreibung");
            // The stored integer eTyp is mapped back to a MeldungsTyp through GetByID.
            meldung.meldTyp = MeldungsTyp.GetByID(rd.GetInt32("eTyp"));
            meldung.bearbeiter = rd.GetString("aVName") + " " + rd.GetString("aName");
            return meldung;
        }
        /// <summary>
        /// Inserts this report as a new row and stores the generated key in meldungID; only
        /// SaveNewMeldung calls it, after its checks have passed.
        /// </summary>
        void Save()
        {
            try
            {
                dbConn.BeginTransaction();
               meldungID = dbConn.InsertValues_ID("MaschinenMeldung",new Parameter("RessourcenHeaderID", RessourcenHeaderID), new Parameter("PersID", bearbeiterID), new Parameter("datetimeVon", datetimeVon), new Parameter("datetimeBis", datetimeBis), new Parameter("aBeschreibung", bemerkung), new Parameter("eTyp", meldTyp));
                dbConn.Commit();
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                // The caller receives an ApplicationException that carries only the message of the
                // original exception.
                throw new ApplicationException(e.Message);
                
            }
        }

        /// <summary>
        /// Deletes the row whose MeldungsID equals this instance's MeldungID inside its own
        /// transaction.
        /// </summary>
        public void Delete()
        {
            try
            {
                dbConn.BeginTransaction();
                dbConn.DeleteRow("MaschinenMeldung", "MeldungsID = " + this.MeldungID.ToString());
                dbConn.Commit();
                
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw new ApplicationException(e.Message);
            }
        }

        /// <summary>
        /// Overwrites all columns of the row with meldungID. A failed update is rolled back and
        /// rethrown as ApplicationException with the message only.
        /// </summary>
        void Update()
        {
            try
            {
                dbConn.BeginTransaction();
                dbConn.UpdateValues("MaschinenMeldung", "MeldungsID = "+meldungID.ToString(), new Parameter("ressourcenheaderID", RessourcenHeaderID), new Parameter("PersID", bearbeiterID), new Parameter("datetimeVon", datetimeVon), new Parameter("datetimeBis", datetimeBis), new Parameter("aBeschreibung", bemerkung), new Parameter("eTyp", meldTyp));
                dbConn.Commit();
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw new ApplicationException(e.Message);
                
            }
        }

        /// <summary>
        /// Closes the first report of this resource that has already started and is still open or
        /// ends in the future, by setting its end to the database's current time. Example: with a
        /// report running from 08:00 with no end and database time 10:00, its end becomes 10:00 and
        /// the method returns; a report starting at 11:00 is skipped. Only one report is closed per
        /// call, taken in the order the query returns them.
        /// </summary>
        public void AktuelleMeldungAbschließen()
        {
            List<Meldung> alleMeldungen = GetAlleMeldungen(RessourcenHeaderID);
            if (alleMeldungen.Count == 0)
            {
                return;
            }
            else
            {
                foreach (var meld in alleMeldungen)
                {
                    // The time comes from the database, not the local clock, and is read again for
                    // each comparison.
                    if (meld.DatetimeVon < User.Current.Datenbankverbindung.GetDateTime())
                    {
                        if (meld.DatetimeBis == null || meld.DatetimeBis > User.Current.Datenbankverbindung.GetDateTime())
                        {
                            meld.DatetimeBis = new ZephirDate(User.Current.Datenbankverbindung.GetDateTime());
                            meld.Update();
                            alleMeldungen = Meldung.GetAlleMeldungen(this.RessourcenHeaderID);
                            return;
                        }
                    }
                    else
                        continue;
                }
            }

        }

        /// <summary>
        /// Works on the passed meld, not on this instance. It first applies all values and then
        /// checks for conflicts, so an ArgumentException leaves meld changed in memory without
        /// writing it. Note that the end is the third parameter and the start the fourth. Other
        /// types are not checked for open reports here, unlike in SaveNewMeldung.
        /// </summary>
        public void UpdateMeldung(Meldung meld, int persID, ZephirDate bis, ZephirDate von, string bemerkung, MeldungsTyp meldungsTyp)
        {
            // Using the property setter clears the cached editor name.
            meld.BearbeiterID = persID;
            meld.DatetimeVon = von;
            meld.DatetimeBis = bis;
            meld.Bemerkung = bemerkung;
            meld.MeldungsTyp = meldungsTyp;
            if (meld.MeldungsTyp == MeldungsTyp.Wartung || meld.MeldungsTyp == MeldungsTyp.Reparatur)
            {
                var error = Sprachtools.Translate("Meldung konnte nicht angelegt werden, da in diesem Zeitraum bereits eine andere Aktion liegt.");
                List<Meldung> list = new List<Meldung>();
                // Looks for Wartung reports of meld's resource that overlap the new range; the
                // same check follows for Reparatur.
                list = GetMeldungen(MeldungsTyp.Wartung, von, bis, meld.RessourcenHeaderID);
                if (list.Count > 0)
                {
                    foreach (var item in list)
                    {
                        // A hit with the same ID is the row being edited and does not count as a
                        // conflict; any other hit aborts the update.
                        if (item.MeldungID != meld.MeldungID)
                            throw new ArgumentException(error);
                    }
                }
                list = GetMeldungen(MeldungsTyp.Reparatur, von, bis, meld.RessourcenHeaderID);
                if (list.Count > 0)
                {
                    foreach (var item in list)
                    {
                        if (item.MeldungID != meld.MeldungID)
                            throw new ArgumentException(error);
                    }
                }
            }
            // Only reached when no conflicting report exists.
            meld.Update();
        }
        /// <summary>
        /// Builds a new report, checks it and inserts it. Example: with an existing Reparatur from
        /// day 1 to day 3, a new Wartung from day 2 to day 4 overlaps, so an ArgumentException is
        /// thrown and nothing is saved.
        /// </summary>
        public static void SaveNewMeldung(int ressID, int PersID, ZephirDate von, ZephirDate bis,string bemerkung, MeldungsTyp meldTyp)
        {
            Meldung meld = new Meldung();
            meld.RessourcenHeaderID = ressID;
            meld.BearbeiterID = PersID;
            meld.DatetimeVon = von;
            meld.DatetimeBis = bis;
            meld.Bemerkung = bemerkung;
            meld.MeldungsTyp = meldTyp;
            if(meld.MeldungsTyp == MeldungsTyp.Wartung || meld.MeldungsTyp == MeldungsTyp.Reparatur)
            {
                var error = Sprachtools.Translate("Meldung konnte nicht angelegt werden, da in diesem Zeitraum bereits eine andere Aktion liegt.");
                //Bei der Aktion darf in dem Zeitraum keine Wartung liegen
                List<Meldung> liste_Wartung = GetMeldungen(MeldungsTyp.Wartung, von, bis, ressID);
                if (liste_Wartung.Count > 0)
                {
                    throw new ArgumentException(error);
                }
                     
            
            //Bei der Aktion darf in dem Zeitraum keine Reperatur liegen
            List<Meldung> liste_Reperatur = GetMeldungen(MeldungsTyp.Reparatur, von, bis, ressID);
                if (liste_Reperatur.Count > 0)
                {
                    throw new ArgumentException(error);
                }
                
            }
            else
            {
                // For any other type, a single open report of any type on this resource blocks the
                // new one; this case throws a plain Exception instead of an ArgumentException.
                List<Meldung> liste_meld = GetAlleMeldungen(ressID);
                foreach (var item in liste_meld)
                {
                    if (item.DatetimeBis == null)
                    {
                        throw new Exception(Sprachtools.Translate("Meldung konnte nicht angelegt werden da eine andere Meldung noch nicht abgeschlossen wurde."));
                    }
                }
            }
            // Save runs only after every check for the chosen type has passed.
            meld.Save();
        }

        /// <summary>
        /// Base query for all other lookups. The LEFT JOIN keeps reports whose PersID has no
        /// matching Personal row. Each row creates a new Meldung, which again reads User.Current.
        /// </summary>
        static List<Meldung> GetAlleMeldungen(int ressID)
        {
            List<Meldung> liste_meldung = new List<Meldung>();
            string sql = "SELECT mm.*,p.aName,p.aVName FROM MaschinenMeldung mm LEFT JOIN Personal p ON p.PersID = mm.PersID WHERE mm.RessourcenHeaderID =" + ressID.ToString();
            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (rd.Read())
                {
                    Meldung meld = new Meldung();
                    // meldungID is set here because Load does not set it.
                    meld.meldungID = rd.GetInt32("MeldungsID");
                    liste_meldung.Add(Load(rd, meld));
                }
            }
            return liste_meldung;
        }
        /// <summary>
        /// Gibt die alle Meldungen des angegebenen MeldungsTypes in der Liste direkt zurück.
        /// Wird als MeldTyp null übergeben wird eine Liste aller Meldungen zurück gegeben.
        /// </summary>
        /// <param name="meldTyp"></param>
        /// <returns></returns>
        public static List<Meldung> GetMeldungen(MeldungsTyp meldTyp, int ressID)
        {
            List<Meldung> liste_meldung = new List<Meldung>();
            // A null type returns the unfiltered list.
            if(meldTyp == null)
            {
                return GetAlleMeldungen(ressID);
            }
            foreach (var item in GetAlleMeldungen(ressID))
            {
                if (item.MeldungsTyp == meldTyp)
                    liste_meldung.Add(item);
            }
            return liste_meldung;
        }

        /// <summary>
        /// Returns the reports that start at or after von; with von null it returns all reports of
        /// the resource.
        /// </summary>
        public static List<Meldung> GetAlleMeldungen(ZephirDate von, int ressID)
        {
            List<Meldung> liste_meldung = new List<Meldung>();

            foreach (var item in GetAlleMeldungen(ressID))
            {
                var itemvon = item.DatetimeVon;
                var itembis = item.DatetimeBis;
                if (von != null)
                {
                    if (von <= item.DatetimeVon)
                        liste_meldung.Add(item);
                }
                else
                    liste_meldung.Add(item);
            }
            return liste_meldung;
        }

        /// <summary>
        /// Filters by type and time range. When both bounds are null it falls back to the type-only
        /// overload, and a null type means all types; both branches below apply the same time rule.
        /// With both bounds set, an item matches if the range's end lies within it, the range's
        /// start lies within it, or the range encloses it. Example: for an item from 10 to 20, the
        /// range 5 to 12 matches because 12 lies in 10 to 20, while the range 25 to 30 does not.
        /// </summary>
        public static List<Meldung> GetMeldungen(MeldungsTyp MeldTyp, ZephirDate pVon, ZephirDate pBis, int ressID)
        {
            if (pVon == null && pBis == null)
                return GetMeldungen(MeldTyp, ressID);
            List<Meldung> liste_meldung = new List<Meldung>();
            if (MeldTyp == null)
            {
                foreach (Meldung item in GetAlleMeldungen(ressID))
                {
                    ZephirDate itemvon = item.DatetimeVon;
                    ZephirDate itembis = item.DatetimeBis;
                    if (pVon != null && pBis != null)
                    {
                        if ((pBis >= itemvon && pBis <= itembis) || (pVon >= itemvon && pVon <= itembis) || (pVon <= itemvon && pBis >= itembis))
                        {
                            liste_meldung.Add(item);
                            // continue prevents the same item from being added twice by the
                            // branches that follow.
                            continue;
                        }
                    }
                    // With only a start bound, items that end at or after pVon match; when both
                    // bounds are set, neither this branch nor the next one applies, so a
                    // non-overlapping item is dropped.
                    if (pBis == null)
                    {
                        if (itembis >= pVon)
                        {
                            liste_meldung.Add(item);
                            continue;
                        }
                    }
                    else
                    if (pVon == null)
                    {
                        if (itemvon <= pBis)
                        {
                            liste_meldung.Add(item);
                            continue;
                        }
                    }
                }
            }
            else
            {
                foreach (Meldung item in GetAlleMeldungen(ressID))
                {
                    if (item.MeldungsTyp == MeldTyp)
                    {
                        ZephirDate itemvon = item.DatetimeVon;
                        ZephirDate itembis = item.DatetimeBis;

                        if (pVon != null && pBis != null)
                        {

                            if ((pBis >= itemvon && pBis <= itembis) || (pVon >= itemvon && pVon <= itembis) || (pVon <= itemvon && pBis >= itembis))
                            {
                                liste_meldung.Add(item);
                                continue;
                            }
                        }
                        if (pBis == null)
                        {
                            if (itembis >= pVon)
                            {
                                liste_meldung.Add(item);
                                continue;
                            }
                        }
                        else
                       if (pVon == null)
                        {
                            if (itemvon <= pBis)
                            {
                                liste_meldung.Add(item);
                                continue;
                            }
                        }
                    }
                }
            }

            return liste_meldung;
        }
        /// <summary>
        /// Gibt die letzte Meldung des angegebenen Meldungstyps zurück
        /// </summary>
        /// <param name="meldTyp">MeldungsTyp</param>
        /// <returns></returns>
        public static Meldung GetLastMeldung(MeldungsTyp meldTyp, int ressID)
        {
            Meldung ret = null;
            foreach (var item in GetAlleMeldungen(ressID))
            {
                if (item.MeldungsTyp == meldTyp)
                {
                    if (item.DatetimeBis == null)
                    {
                        return item;
                    }
                    if (ret == null)
                    {
                        // The first candidate must also pass the date check; later candidates
                        // replace it only if they end later and also pass the check.
                        if (item.DatetimeBis.Date <= User.Current.Datenbankverbindung.GetDate())
                        {
                            ret = item;
                        }
                    }else
                    if (item.DatetimeBis > ret.DatetimeBis)
                    {
                        System.DateTime dt = item.DatetimeBis.Date;
                        if (dt.Date <= User.Current.Datenbankverbindung.GetDate())
                        {
                            ret = item;
                        }
                    }
                }
            }
            return ret;
        }
    }
}
