/*
 * Represents one machine report (a MaschinenMeldung row) for a resource, with person, time span,
 * description and type, and reads and writes it through the current user's database connection.
 * The static GetAlleMeldungen query loads every report of a resource joined with Personal, and the
 * other getters filter that list in memory by type, start date or overlapping period.
 * SaveNewMeldung and UpdateMeldung check for conflicts before writing: Wartung and Reparatur may
 * not overlap any Wartung or Reparatur in the period, and a new report of any other type is
 * refused while any report of the resource is still open. AktuelleMeldungAbschließen closes the
 * currently running report by setting its end to the database time. Save, Update and Delete each
 * run in their own transaction and turn failures into ApplicationException.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;

namespace PPS.Ressourcen
{
    /// <summary>
    /// Beschreibung für Meldung.
    /// </summary>
    public class Meldung
    {
        private PPS.Enumerations.MeldungsTyp meldTyp;
        private int meldungID;
        private Benutzerverwaltung.User user;
        private DatabaseLibrary.DB_Connection dbConn;
        private DatabaseLibrary.FenvitoDate datetimeVon;
        /// <summary>
        /// Null means the report has no end yet; the open-report and closing logic depend on this.
        /// </summary>
        private DatabaseLibrary.FenvitoDate datetimeBis;
        private string bemerkung;
        private int   bearbeiterID;
        private int   ressourcenheaderID;
        /// <summary>
        /// Cached display name of the person; it is filled by the static Load from the joined
        /// Personal columns or lazily by the Bearbeiter getter.
        /// </summary>
        private string bearbeiter = null;

        /// <summary>
        /// Stays 0 for an instance built with the parameterless constructor until Save stores the
        /// new row's id.
        /// </summary>
        public int MeldungID
        {
            get
            {
                return meldungID;
            }
        }

        /// <summary>
        /// Returns the cached name if there is one, otherwise queries Personal by bearbeiterID and
        /// caches the result; setting BearbeiterID later does not reset the cache.
        /// </summary>
        public string Bearbeiter
        {
            get
            {
                if (bearbeiter != null)
                {
                    return bearbeiter;
                }

                return this.bearbeiter = dbConn.gettext("SELECT CONCAT(aVName,' ',aName)" +
                                       " FROM Personal" +
                                       " WHERE PersID=" + this.bearbeiterID);
            }
        }

        public int BearbeiterID
        {
            set { bearbeiterID = value; }
            get { return bearbeiterID; }
        }
        public int RessourcenHeaderID
        {
            set { ressourcenheaderID = value; }
            get { return ressourcenheaderID; }
        }
        public PPS.Enumerations.MeldungsTyp MeldungsTyp
        {
            get { return meldTyp; }
            set { meldTyp = value; }
        }

        public string Bemerkung
        {
            set { bemerkung = value; }
            get { return bemerkung; }
        }

        public FenvitoDate DatetimeVon
        {
            set { datetimeVon = value; }
            get { return datetimeVon; }
        }
        public FenvitoDate DatetimeBis
        {
            set
            {
                datetimeBis = value;
            }
            get
            {
                return datetimeBis;
            }
        }

        public Meldung()
        {
            // Every instance takes its connection from the user who is current at construction
            // time.
            this.user = Benutzerverwaltung.User.Current;
            this.dbConn = this.user.Datenbankverbindung;
            // Without an explicit BearbeiterID the current user becomes the person of the report.
            bearbeiterID = user.ID;
        }

        /// <summary>
        /// Loads at once and throws FenvitoRecordNotFoundException when no row matches or the
        /// PersID has no Personal entry, since Load joins on it.
        /// </summary>
        public Meldung(int id)
        {
            this.user = Benutzerverwaltung.User.Current;
            this.dbConn = this.user.Datenbankverbindung;
            this.meldungID = id;
            bearbeiterID = user.ID;
            this.Load(id);
        }

        private void Load(int id)
        {
            // The comma join with p.PersID = mm.PersID acts as an inner join, so a report whose
            // person is missing from Personal yields no row.
            string sql = "SELECT mm.*,p.aName,p.aVName"
                         + " FROM MaschinenMeldung mm,Personal p WHERE mm.MeldungsID = " + id +
                         " AND p.PersID = mm.PersID";
            using (IDataReaderEx rd = this.dbConn.getResultReaderEx(sql))
            {
                if (!rd.Read())
                {
                    throw new FenvitoRecordNotFoundException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Daten wurden nicht gefunden"));
                }

                Load(rd, this);
            }
        }
        /// <summary>
        /// Copies one reader row into the given instance and returns it; MeldungsID is not read
        /// here, so callers must set meldungID themselves.
        /// </summary>
        static private Meldung Load(IDataReaderEx rd, Meldung meldung)
        {
        	meldung.RessourcenHeaderID = rd.GetNullsafeInt("RessourcenHeaderID");
            meldung.bearbeiterID = rd.GetNullsafeInt("PersID");
            meldung.datetimeVon = rd.GetFenvitoDate("datetimeVon");
            // An open report keeps datetimeBis null, which the closing and conflict checks rely
            // on.
            meldung.datetimeBis = rd.GetFenvitoDate("datetimeBis") == null ? (FenvitoDate)null : rd.GetFenvitoDate("datetimeBis");
            meldung.bemerkung = rd.GetString("aBeschreibung");
            meldung.meldTyp = PPS.Enumerations.MeldungsTyp.GetByID(rd.GetInt32("eTyp"));
            // Fills the name cache from the join, so Bearbeiter does not run its own query for
            // loaded reports.
            meldung.bearbeiter = rd.GetString("aVName") + " " + rd.GetString("aName");
            return meldung;
        }
        /// <summary>
        /// Only SaveNewMeldung calls this, after its conflict checks; it always inserts a new row.
        /// </summary>
        private void Save()
        {
            try
            {
                dbConn.BeginTransaction();

                // The value returned by InsertValues_ID becomes this instance's MeldungID.
                this.meldungID = dbConn.InsertValues_ID("MaschinenMeldung",
                                                        new Parameter("RessourcenHeaderID", this.RessourcenHeaderID),
                                                        new Parameter("PersID", bearbeiterID),
                                                        new Parameter("datetimeVon", datetimeVon),
                                                        new Parameter("datetimeBis", this.datetimeBis),
                                                        new Parameter("aBeschreibung", bemerkung),
                                                        new Parameter("eTyp", meldTyp));
                dbConn.Commit();
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                // Only the message is kept; the original exception type and stack trace are lost
                // to callers.
                throw new ApplicationException(e.Message);
            }
        }

        public void Delete()
        {
            try
            {
                dbConn.BeginTransaction();
                // An instance that was never saved or loaded has MeldungID 0 here.
                dbConn.DeleteRow("MaschinenMeldung", "MeldungsID = " + this.MeldungID);
                dbConn.Commit();
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw new ApplicationException(e.Message);
            }
        }

        private void Update()
        {
            try
            {
                dbConn.BeginTransaction();

                // Overwrites every stored column of the row identified by meldungID with the
                // current field values.
                dbConn.UpdateValues("MaschinenMeldung", "MeldungsID = " + this.meldungID,
                                    new Parameter("ressourcenheaderID", this.RessourcenHeaderID),
                                    new Parameter("PersID", bearbeiterID),
                                    new Parameter("datetimeVon", datetimeVon),
                                    new Parameter("datetimeBis", datetimeBis),
                                    new Parameter("aBeschreibung", bemerkung),
                                    new Parameter("eTyp", meldTyp));
                dbConn.Commit();
            }
            catch (Exception e)
            {
                // As in Save and Delete, the transaction is rolled back on failure; only the
                // message survives in the rethrown ApplicationException.
                dbConn.Rollback();
                throw new ApplicationException(e.Message);
            }
        }

        /// <summary>
        /// Closes at most one report of this resource: the first one, in reader order, that has
        /// started and whose end is missing or still in the future gets the database time as its
        /// end.
        /// </summary>
        public void AktuelleMeldungAbschließen()
        {
            ArrayList alleMeldungen = GetAlleMeldungen(this.RessourcenHeaderID);
            if (alleMeldungen.Count == 0)
            {
                return;
            }
            foreach (Meldung meld in alleMeldungen)
            {
                // Reports that start exactly now or later are not touched.
                if (meld.DatetimeVon < Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime())
                {
                    if (meld.DatetimeBis == null ||
                        meld.DatetimeBis > Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime())
                    {
                        // The time is read from the database again here, so the stored end can lie
                        // slightly after the moment used in the comparisons.
                        meld.DatetimeBis = new FenvitoDate(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
                        meld.Update();
                        GetAlleMeldungen(this.RessourcenHeaderID);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Works on the meld argument and not on this instance; the new values are set before the
        /// checks, so meld keeps them in memory even when an ArgumentException is thrown.
        /// </summary>
        public void UpdateMeldung(Meldung meld, int persID, FenvitoDate bis,
                                  FenvitoDate von, string bemerkung,PPS.Enumerations.MeldungsTyp meldungsTyp)
        {
            //aktuelle Meldung aktualisieren
            meld.BearbeiterID = persID;
            meld.DatetimeVon = von;
            meld.DatetimeBis = bis;
            meld.Bemerkung = bemerkung;
            meld.MeldungsTyp = meldungsTyp;

            // Only Wartung and Reparatur are checked for overlapping; other types are written
            // without any check.
            if (meld.MeldungsTyp == PPS.Enumerations.MeldungsTyp.Wartung ||
                meld.MeldungsTyp == PPS.Enumerations.MeldungsTyp.Reparatur)
            {
                string message = "Meldung konnte nicht angelegt werden, da in diesem Zeitraum bereits eine andere Aktion liegt.";

                ArrayList arMeldTyp = new ArrayList();

                arMeldTyp = GetMeldungen(PPS.Enumerations.MeldungsTyp.Wartung,von, bis, meld.RessourcenHeaderID);
                if (arMeldTyp.Count > 0)
                {
                    foreach (Meldung mel in arMeldTyp)
                    {
                        // The report being edited is excluded by its id, so it cannot conflict
                        // with its own stored period.
                        if (mel.MeldungID != meld.MeldungID)
                        {
                            throw new ArgumentException(message);
                        }
                    }
                }

                arMeldTyp = GetMeldungen(PPS.Enumerations.MeldungsTyp.Reparatur,von, bis, meld.RessourcenHeaderID);
                if (arMeldTyp.Count > 0)
                {
                    foreach (Meldung mel in arMeldTyp)
                    {
                        if (mel.MeldungID != meld.MeldungID)
                        {
                            throw new ArgumentException(message);
                        }
                    }
                }
            }
            meld.Update();
        }

        /// <summary>
        /// Creates and inserts a new report only when no conflict is found; each failed check
        /// throws before anything is written.
        /// </summary>
        public static void SaveNewMeldung(int ressID, int PersID, FenvitoDate von, FenvitoDate bis,string bemerkung, PPS.Enumerations.MeldungsTyp meldTyp)
        {
            Meldung meld = new Meldung();

            meld.RessourcenHeaderID = ressID;
            meld.BearbeiterID = PersID;
            meld.DatetimeVon = von;
            meld.DatetimeBis = bis;
            meld.Bemerkung = bemerkung;
            meld.MeldungsTyp = meldTyp;

            if (meld.MeldungsTyp == PPS.Enumerations.MeldungsTyp.Wartung ||
                meld.MeldungsTyp == PPS.Enumerations.MeldungsTyp.Reparatur)
            {
                string message = "Meldung konnte nicht angelegt werden, da in diesem Zeitraum bereits eine andere Aktion liegt.";

                ArrayList arMeldTyp = new ArrayList();

                // With both dates null, GetMeldungen falls back to every report of the type, so
                // any existing Wartung or Reparatur of the resource blocks the new report.
                arMeldTyp = GetMeldungen(PPS.Enumerations.MeldungsTyp.Wartung,von, bis, ressID);
                if (arMeldTyp.Count > 0)
                {
                    throw new ArgumentException(message);
                }

                arMeldTyp = Meldung.GetMeldungen(PPS.Enumerations.MeldungsTyp.Reparatur,von, bis, ressID);
                if (arMeldTyp.Count > 0)
                {
                    throw new ArgumentException(message);
                }

            }
            else
            {
                //prüfen ob meldung schon vorhanden
                ArrayList alleMeldungen = GetAlleMeldungen(ressID);
                // A single open report of any type, whatever its period, blocks a new report that
                // is not Wartung or Reparatur.
                foreach (Meldung melBereits in alleMeldungen)
                {
                    if (melBereits.DatetimeBis == null)
                    {
                        throw new Exception(WindowsControlLibrary.Globalization.Sprachtools.Translate("Meldung konnte nicht angelegt werden da eine andere Meldung noch nicht abgeschlossen wurde."));

                    }
                }
            }
            meld.Save();
        }
        
        /// <summary>
        /// Loads every report of the resource in reader order; because of the inner join with
        /// Personal, reports whose PersID has no Personal entry are left out.
        /// </summary>
        static private ArrayList GetAlleMeldungen(int ressID)
        {
            ArrayList alleMeldungen = new ArrayList();

            string sql = "SELECT mm.*,p.aName,p.aVName" +
                         " FROM MaschinenMeldung mm JOIN" +
                         " Personal p ON p.PersID = mm.PersID " +
                         " WHERE mm.RessourcenHeaderID =" + ressID;

            using (IDataReaderEx rd = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (rd.Read())
                {
                    // Each row first gets the current user's connection and id from the
                    // constructor; Load then overwrites the person with the stored PersID.
                    Meldung meldung = new Meldung();
                    meldung.meldungID = rd.GetInt32("MeldungsID");
                    alleMeldungen.Add(Load(rd, meldung));
                }
            }
            return alleMeldungen;
        }

        public static ArrayList GetMeldungen(PPS.Enumerations.MeldungsTyp meldTyp, int ressID)
        {
            ArrayList meldungen = new ArrayList();

            // A null type means no type filter.
            if (meldTyp == null)
            {
                return Meldung.GetAlleMeldungen(ressID);
            }

            foreach (Meldung meldung in GetAlleMeldungen(ressID))
            {
                if (meldung.MeldungsTyp == meldTyp)
                {
                    meldungen.Add(meldung);
                }

            }
            return meldungen;
        }

        /// <summary>
        /// Keeps reports that start at or after von; a null von returns all reports of the
        /// resource.
        /// </summary>
        public static ArrayList GetAlleMeldungen(FenvitoDate von, int ressID)
        {
            ArrayList meldungen = new ArrayList();

            foreach (Meldung meldung in GetAlleMeldungen(ressID))
            {
                FenvitoDate temp1 = meldung.DatetimeVon;
                FenvitoDate temp2 = meldung.DatetimeBis;

                if (von != null)
                {
                    if (von <= meldung.DatetimeVon)
                    {
                        meldungen.Add(meldung);
                    }
                }
                else
                {
                    meldungen.Add(meldung);
                }
            }
            return meldungen;
        }

        public static ArrayList GetMeldungen(PPS.Enumerations.MeldungsTyp MeldTyp, FenvitoDate pVon, FenvitoDate pBis, int ressID)
        {
            // With no period given, only the type filter applies.
            if (pVon == null && pBis == null)
            {
                return Meldung.GetMeldungen(MeldTyp, ressID);
            }

            ArrayList meldungen = new ArrayList();

            if (MeldTyp == null)
            {
                foreach (Meldung meldung in GetAlleMeldungen(ressID))
                {
                    FenvitoDate von = meldung.DatetimeVon;
                    FenvitoDate bis = meldung.DatetimeBis;

                    // A report overlaps the query period when the query end falls inside it, the
                    // query start falls inside it, or the query encloses it. For example, with a
                    // report from 10 to 20, the queries 5–12, 12–25 and 5–25 match it, while 21–25
                    // does not.
                    if (pVon != null && pBis != null)
                    {
                        // A report with no end date has a null bis; comparisons against it decide
                        // whether open-ended reports count as overlapping, so check FenvitoDate's
                        // null comparison before changing this test.
                        if ((pBis >= von && pBis <= bis) ||
                            ((pVon >= von && pVon <= bis) ||
                             (pVon <= von && pBis >= bis)))
                        {
                            meldungen.Add(meldung);
                        }
                    }
                    else if (pBis == null && bis >= pVon)
                    {
                        // With only pVon given, reports whose end is at or after pVon are kept.
                        meldungen.Add(meldung);
                    }
                    else if (pVon == null && von <= pBis)
                    {
                        // With only pBis given, reports that start at or before pBis are kept.
                        meldungen.Add(meldung);
                    }
                }
            }
            else
            {
                // Same period tests as above, applied only to reports of the requested type.
                foreach (Meldung meldung in GetAlleMeldungen(ressID))
                {
                    if (MeldTyp == meldung.MeldungsTyp)
                    {
                        FenvitoDate von = meldung.DatetimeVon;
                        FenvitoDate bis = meldung.DatetimeBis;

                        if (pVon != null && pBis != null)
                        {
                            if ((pBis >= von && pBis <= bis) ||
                                ((pVon >= von && pVon <= bis) ||
                                 (pVon <= von && pBis >= bis)))
                            {
                                meldungen.Add(meldung);
                            }
                        }
                        else if (pBis == null && bis >= pVon)
                        {
                            meldungen.Add(meldung);
                        }
                        else if (pVon == null && von <= pBis)
                        {
                            meldungen.Add(meldung);
                        }
                    }
                }
            }
            return meldungen;
        }
        /// <summary>
        /// Returns the first open report of the type, if there is one; otherwise it returns the
        /// report with the latest end date on or before today's database date, or null if there is
        /// none. For example, with ends yesterday, last week and tomorrow, it picks yesterday's
        /// report.
        /// </summary>
        public static Meldung GetLastMeldung(PPS.Enumerations.MeldungsTyp meldTyp, int ressID)
        {
            Meldung temp = null;
            foreach (Meldung meld in GetAlleMeldungen(ressID))
            {
                if (meld.MeldungsTyp == meldTyp)
                {
                    if (meld.DatetimeBis == null)
                    {
                        return meld;
                    }
                    //nur bei aktuellen meldung(die Meldung die Datum gleich oder kleiner dem aktellen Datum entspricht)
                    else if (temp == null)
                    {
                        // Reports that end after today are never chosen.
                        if (meld.DatetimeBis.Date <= Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate())
                        {
                            temp = meld;
                        }
                    }
                    else if (meld.DatetimeBis > temp.DatetimeBis)
                    {
                        // A later end replaces the current candidate only if it is not after
                        // today.
                        if (meld.DatetimeBis.Date <= Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate())
                        {
                            temp = meld;
                        }

                    }
                }
            }
            return temp;
        }
    }
}
