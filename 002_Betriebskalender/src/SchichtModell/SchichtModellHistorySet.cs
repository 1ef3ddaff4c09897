/*
 * Stores one shift-model history entry for a schedule set, linking a shift model, a workplace and
 * a starting shift to a date range. Saving first closes the set's still-open earlier entries by
 * ending them the day before the new Eintrittsdatum, then inserts the new row under the next free
 * ID. Updating rewrites the row chosen by SchichtModellHistorySetID inside a transaction. Both
 * methods fetch the connection from the current user at call time, and the caller must set
 * AktSchichtModell and the dates beforehand.
 */
using System;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;


namespace Betriebskalender.SchichtModell
{
    public class SchichtModellHistorySet
    {
        User user;
        DB_Connection dbConn;

        public ZephirDate Eintrittsdatum;
        public ZephirDate Austrittsdatum;
        public SchichtModell AktSchichtModell;
        public int AnfangsschichtID;
        int arbeitsplatzID;
        public int SchichtModellHistorySetID;
        public int SchichtModellSetID;
        public string Anfangsschicht;

        public SchichtModellHistorySet()
        {
        }

        public int ArbeitsplatzID
        {
            get { return arbeitsplatzID; }
            set { this.arbeitsplatzID = value; }
        }
        public void SchichtModellHistorySetSave(int SchichtmodellsetID)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            int idloeschen = 0;
            string cmdtext2 = "";
            // Only open entries (Austrittsdatum NULL) that start strictly before the new date are
            // matched, so an open entry starting on the same day or later stays open.
            cmdtext2 = "SELECT SchichtmodellhistorysetID FROM schichtmodellhistoryset WHERE SchichtmodellSetID=" + SchichtmodellsetID.ToString() + " AND Austrittsdatum IS NULL AND Eintrittsdatum < " + DbTools.ValueToDBValue(Eintrittsdatum) + " ORDER BY Eintrittsdatum DESC";
            using (IDataReaderEx rd = dbConn.getResultReaderEx(cmdtext2))
            {
                while (rd.Read())
                {
                    idloeschen = rd.GetInt32("SchichtModellHistorySetID");
                    // Each match is closed one day before the new start: an entry beginning on the
                    // 15th ends the older ones on the 14th.
                    dbConn.UpdateValues("schichtmodellhistoryset", "SchichtModellHistorySetID=" + idloeschen.ToString(), new Parameter("Austrittsdatum", Eintrittsdatum.Date.AddDays(-1)));
                }
            }

            int newID = dbConn.NextAvailableID("schichtmodellhistoryset", "SchichtModellHistorySetID");
            // newID stays local; the public SchichtModellHistorySetID field is not set by saving.
            dbConn.InsertValues("schichtmodellhistoryset", new Parameter("SchichtModellHistorySetID", newID), new Parameter("SchichtmodellsetID", SchichtmodellsetID), new Parameter("SchichtModellID", AktSchichtModell.ID), new Parameter("Eintrittsdatum", Eintrittsdatum), new Parameter("Austrittsdatum", Austrittsdatum), new Parameter("ArbeitsplatzID", DB_Connection.NullsafeInt(arbeitsplatzID)), new Parameter("AnfangsschichtID", AnfangsschichtID));


        }
        public void SchichtModellHistorySetUpdate()
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;

            bool transaktionAktiv = false;
            try
            {
                dbConn.BeginTransaction();
                transaktionAktiv = true;
                // Only SchichtModellHistorySetID selects the row, and SchichtModellSetID is not
                // rewritten.
                dbConn.UpdateValues("schichtmodellhistoryset", "SchichtModellHistorySetID =" + SchichtModellHistorySetID.ToString(), new Parameter("SchichtModellID", AktSchichtModell.ID), new Parameter("Eintrittsdatum", Eintrittsdatum), new Parameter("Austrittsdatum", Austrittsdatum), new Parameter("ArbeitsplatzID", DB_Connection.NullsafeInt(arbeitsplatzID)), new Parameter("AnfangsschichtID", AnfangsschichtID));
                dbConn.Commit();
            }

            catch (Exception ex)
            {
                // Rollback runs only if BeginTransaction succeeded; the rethrow keeps just the
                // message, not the original exception type or stack.
                if (transaktionAktiv)
                    dbConn.Rollback();
                throw new ApplicationException(ex.Message);
            }

        }
    }
}
