/*
 * Maps rows of the terminierterag table (auftragid, fapid, start and end time) to objects that
 * track whether they changed, with static helpers to read and delete rows by order, position or
 * tech position. Save writes only modified objects and keeps at most one row per fapid by first
 * deleting the others. It stores nothing at all if the fapid is not a position of the given order.
 * The undo/redo subclass holds a snapshot of start and end. Each call writes that snapshot to the
 * database and takes the row it replaced as the next snapshot, so repeated calls swap the two
 * states.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen;
using WindowsControlLibrary.Interfaces;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen
{

    public class TerminierterArbeitsgang : IDatensatz, IDatabaseRow
    {
        #region Felder

        /// <summary>
        /// 0 means not yet stored; IsNew and the choice between insert and update in Save depend on
        /// it.
        /// </summary>
        protected int id;
        protected DateTime start;
        protected DateTime ende;
        protected int fapID;
        protected int auftragID;
        /// <summary>
        /// True after the public constructor and any changing setter, false after loading or
        /// saving; Save does nothing while it is false.
        /// </summary>
        protected bool modified;

        #endregion Felder

        #region Konstruktoren

        /// <summary>
        /// Creates an unsaved record with id 0, marked modified so that Save inserts it.
        /// </summary>
        public TerminierterArbeitsgang(int auftragID, int fapID, DateTime start, DateTime ende)
        {
            this.id = 0;
            this.auftragID = auftragID;
            this.fapID = fapID;
            this.start = start;
            this.ende = ende;
            modified = true;
        }
        /// <summary>
        /// loads from database
        /// </summary>
        /// <param name="id"></param>
        protected TerminierterArbeitsgang(int id)
        {
            // With id 0, Load returns at once and all fields keep their default values.
            this.id = id;
            Load();
        }

        /// <summary>
        /// Used by the static readers, which fill the fields through ReaderIntoDataSet.
        /// </summary>
        protected TerminierterArbeitsgang()
        {

        }
        #endregion Konstruktoren

        #region Eigenschaften

        public int ID
        {
            get { return id; }
        }
        public bool Modified
        {
            get { return modified; }
        }

        public bool IsNew
        {
            get { return id == 0; }
        }

        public int FapID
        {
            get { return fapID; }
            set
            {
                // The OR keeps the flag set once any field differed; assigning the current value
                // does not set it.
                modified |= (fapID != value);
                fapID = value;
            }
        }

        public int AuftragID
        {
            get { return auftragID; }
            set
            {
                modified |= (auftragID != value);
                auftragID = value;
            }
        }

        public DateTime Start
        {
            get { return start; }
            set
            {
                modified |= (start != value);
                start = value;
            }
        }

        public DateTime Ende
        {
            get { return ende; }
            set
            {
                modified |= (ende != value);
                ende = value;
            }
        }


        #endregion Eigenschaften

        #region Methoden

        protected void Load()
        {
            if (id == 0)
                return;
            string query = String.Format("SELECT * FROM terminierterag WHERE terminierteragid = {0}", id);
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(query))
            {
                // If no row matches, the fields keep their previous values.
                if (dr.Read())
                    ReaderIntoDataSet(dr);
            }
        }

        /// <summary>
        /// Returns an empty list when the order has no rows.
        /// </summary>
        public static List<TerminierterArbeitsgang> GetTerminierteAGbyAuftrag(int auftragid)
        {
            List<TerminierterArbeitsgang> result = new List<TerminierterArbeitsgang>();
            string query = String.Format("SELECT * FROM terminierterag WHERE auftragid = {0}", auftragid);
            using(IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(query))
            {
                while(dr.Read())
                {
                    TerminierterArbeitsgang tag = new TerminierterArbeitsgang();
                    tag.ReaderIntoDataSet(dr);
                    result.Add(tag);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the first matching row or null; Save keeps at most one row per fapid.
        /// </summary>
        public static TerminierterArbeitsgang GetTerminierteAGbyFAP(int fapid)
        {
            string query = String.Format("SELECT * FROM terminierterag WHERE fapid = {0}", fapid);
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(query))
            {
                if (dr.Read())
                {
                    TerminierterArbeitsgang result = new TerminierterArbeitsgang();
                    result.ReaderIntoDataSet(dr);
                    return result;
                }
            }
            return null;
        }

        public static TerminierterArbeitsgang GetTerminierteAGbyTechPos(int techposid)
        {
            DB_Connection db = User.Current.Datenbankverbindung;
            StringBuilder query = new StringBuilder();
            // Connects through fapid = positionid and only to non-archived positions (barchiv =
            // 0).
            query.Append("SELECT * FROM terminierterag a ")
                .Append("JOIN fertigungsauftragsposition fap ON fap.barchiv=0 AND fap.positionid = a.fapid ")
                .Append("WHERE fap.techposid = ").Append(techposid);
            using (IDataReaderEx dr = db.getResultReaderEx(query.ToString()))
            {
                if (dr.Read())
                {
                    TerminierterArbeitsgang result = new TerminierterArbeitsgang();
                    result.ReaderIntoDataSet(dr);
                    return result;
                }
            }
            return null;
        }

        public static DateTime GetStartzeit(List<TerminierterArbeitsgang> terminierteAG, int fapID)
        {
            // The list must hold an entry with this fapID; otherwise Find yields null and reading
            // Start throws a NullReferenceException.
            return terminierteAG.Find(delegate (TerminierterArbeitsgang tag) { return tag.fapID == fapID; }).Start;
        }

        public static void DeleteTerminierteAGbyAuftrag(int[] faIDs)
        {
            // Null or empty input returns without sending a query, which also keeps the IN list
            // from being empty.
            if (faIDs == null || faIDs.Length == 0)
                return;
            StringBuilder delete = new StringBuilder();
            // For faIDs {4, 7, 9}, this builds "... IN (4,7,9)".
            delete.Append("DELETE FROM terminierterag WHERE auftragid IN (").Append(faIDs[0]);
            for (int i = 1; i < faIDs.Length; i++)
                delete.Append(",").Append(faIDs[i]);
            delete.Append(")");
            User.Current.Datenbankverbindung.nonquery(delete.ToString());
        }

        public static void DeleteTerminierteAGbyAuftrag(int auftragid)
        {
            string deleteAG = String.Format("DELETE FROM terminierterag WHERE auftragid = {0}", auftragid);
            User.Current.Datenbankverbindung.nonquery(deleteAG);
        }

        public static void DeleteTerminierteAGbyFAP(int fapid)
        {
            string deleteAG = String.Format("DELETE FROM terminierterag WHERE fapid = {0}", fapid);
            User.Current.Datenbankverbindung.nonquery(deleteAG);
        }

        public static void UpdateTerminierterArbeitsgangFromRB(int techPosID, int warteZeitMIN, int transportZeitMIN)
        {
            Ressourcenbelegung ruest_rb = Ressourcenbelegung.LoadRessourcenbelegung(Bearbeitungstyp.Rüst, techPosID);
            Ressourcenbelegung feAg_rb = Ressourcenbelegung.LoadRessourcenbelegung(Bearbeitungstyp.Durchlauf, techPosID);
            if (ruest_rb == null && feAg_rb == null)
                return;
            // When the Rüst booking exists, it supplies the order and position. Otherwise the
            // Durchlauf booking supplies them.
            int fapid = (ruest_rb == null) ? PPS.Fertigungsaufträge.FertigungsauftragPosition.GetAGFAPID(techPosID, feAg_rb.FeAuID) : PPS.Fertigungsaufträge.FertigungsauftragPosition.GetAGFAPID(techPosID, ruest_rb.FeAuID);
            int faID = (ruest_rb == null) ? feAg_rb.FeAuID : ruest_rb.FeAuID;
            // Without a Durchlauf booking, start and end both fall on the end of the Rüst booking.
            DateTime start = (feAg_rb == null) ? ruest_rb.DateBis : feAg_rb.DateVon;
            DateTime ende = (feAg_rb == null) ? ruest_rb.DateBis : feAg_rb.DateBis;
            // Example: Durchlauf from 08:00 to 10:00 with 15 minutes of waiting and 30 minutes of
            // transport gives 07:45 to 10:30.
            start = start.AddMinutes(-warteZeitMIN);
            ende = ende.AddMinutes(transportZeitMIN);
            TerminierterArbeitsgang ta = new TerminierterArbeitsgang(faID, fapid, start, ende);
            // The new object has id 0, so Save replaces any existing row for this fapid with a
            // fresh insert.
            ta.Save();
        }
        #endregion Methoden

        protected virtual void ReaderIntoDataSet(IDataReaderEx dr)
        {
            this.id = dr.GetInt32("terminierteragid");
            this.auftragID = dr.GetInt32("auftragid");
            this.fapID = dr.GetInt32("fapid");
            this.start = dr.GetDateTime("datestart");
            this.ende = dr.GetDateTime("dateende");
            // Values were just read from the database, so the object counts as unchanged.
            modified = false;
        }

        #region IDBItem Member

        public void Save()
        {
            if (!modified)
                return;
            ArrayList parameters = new ArrayList() {
                    new Parameter("datestart", this.start),
                    new Parameter("dateende", this.ende),
                    new Parameter("auftragid", this.auftragID),
                    new Parameter("fapid", this.fapID)
                };
            Parameter[] pms = new Parameter[parameters.Count];
            parameters.CopyTo(pms);
            bool existsFAP = false;
            // Checks that the position belongs to this order; a null result leaves existsFAP
            // false.
            IList ilResult = User.Current.Datenbankverbindung.getSingleRow(String.Format("SELECT COUNT(positionid) FROM fertigungsauftragsposition WHERE positionid = {0} AND auftragid = {1}", fapID, auftragID));
            if(ilResult != null)
                existsFAP = ((string)ilResult[0] != "0");
            // always remove previous entries with fapid
            StringBuilder delete = new StringBuilder();
            // For a new record, id is 0, so "!= 0" removes every existing row for the fapid before
            // the insert.
            delete.Append("DELETE FROM terminierterag WHERE fapid = ").Append(fapID);
            if (existsFAP)
                delete.Append(" AND terminierteragid != ").Append(id);
            User.Current.Datenbankverbindung.nonquery(delete.ToString());
            // The position is not part of the order, so all rows for the fapid are gone and
            // nothing is written; the object counts as unsaved again.
            if (!existsFAP)
            {
                id = 0;
                return;
            }
            if (IsNew)
                id = User.Current.Datenbankverbindung.InsertValues_ID("terminierterag", pms);
            else
                User.Current.Datenbankverbindung.UpdateValues("terminierterag", "terminierteragid = " + id, pms);
            // Not reached on the early return above, so a record whose position is missing stays
            // modified.
            modified = false;
        }

        public void Delete()
        {
            // Deletes by fapid, so it removes every row of that position, not only this record;
            // unsaved records delete nothing.
            string deleteAG = String.Format("DELETE FROM terminierterag WHERE fapid = {0}", fapID);
            if(id != 0)
                User.Current.Datenbankverbindung.nonquery(deleteAG);
        }

        public void Reject()
        {
            // Stored records reload their database values. New records only clear the flag and
            // keep their values.
            if (modified)
            {
                modified = false;
                if (!IsNew)
                    Load();
            }
        }

        public void SetModified()
        {
            this.modified = true;
        }

        #endregion

    }

    public class TerminierterArbeitsgangUndoRedo : TerminierterArbeitsgang, IUndoRedo
    {
        #region Konstruktoren

        /// <summary>
        /// Copies the values but not the ID, so the first write inserts a fresh row.
        /// </summary>
        public TerminierterArbeitsgangUndoRedo(TerminierterArbeitsgang source)
        {
            this.id = 0;
            this.auftragID = source.AuftragID;
            this.fapID = source.FapID;
            this.start = source.Start;
            this.ende = source.Ende;
            modified = true;
        }

        protected TerminierterArbeitsgangUndoRedo()
        {

        }
        #endregion Konstruktoren

        #region Methoden

        public static ArrayList GetUndoRedo(List<TerminierterArbeitsgang> teminierteAG)
        {
            ArrayList LeS = new ArrayList();
            foreach (TerminierterArbeitsgang tag in teminierteAG)
                LeS.Add(new TerminierterArbeitsgangUndoRedo(tag));
            return LeS;
        }

        public static ArrayList GetUndoRedo(TerminierterArbeitsgang tag)
        {
            ArrayList LeS = new ArrayList();
            // A null argument yields an empty list.
            if(tag != null)
                LeS.Add(new TerminierterArbeitsgangUndoRedo(tag));
            return LeS;
        }

        protected override void ReaderIntoDataSet(IDataReaderEx dr)
        {
            base.ReaderIntoDataSet(dr);
        }

        protected void SaveToggleUndoRedo()
        {
            // toggle Start and ende
            TerminierterArbeitsgangUndoRedo toggle = new TerminierterArbeitsgangUndoRedo();
            // get data
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(String.Format("SELECT * FROM terminierterag WHERE fapid = {0}", fapID)))
            {
                if (dr.Read())
                    toggle.ReaderIntoDataSet(dr);
            }
            // Forces the flag, because Save skips unmodified objects.
            modified = true;
            // A default start means the snapshot stands for "no row", so all rows of the position
            // are removed.
            if (start == default(DateTime))
                DeleteTerminierteAGbyFAP(fapID);
            else
                Save();
            // copy data
            this.start = toggle.start;
            this.ende = toggle.ende;
            // Reset so the next Save again replaces whatever row then exists, by delete and
            // insert.
            id = 0;
        }

        /// <summary>
        /// Undo and Redo do the same swap and always return true; the order of calls is not checked
        /// here.
        /// </summary>
        public bool Undo(Fertigungsauftrag auftrag)
        {
            // toggle Start and ende
            SaveToggleUndoRedo();
            return true;
        }

        public bool Redo(Fertigungsauftrag auftrag)
        {
            // toggle Start and ende
            SaveToggleUndoRedo();
            return true;
        }

        #endregion Methoden

    }
}
