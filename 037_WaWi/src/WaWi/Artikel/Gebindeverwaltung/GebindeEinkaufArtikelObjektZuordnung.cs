/*
 * Wraps one row of the GebindeEinkaufArtikelObjektZuordnung table: the row ID, the
 * EinkaufGebindeObjektID and EinkaufArtikelObjektID it links, and the fpMenge quantity. An object
 * is either created blank, marked new, or loaded by ID through Refresh, which reads the row over
 * the current user's database connection. Save then inserts or updates inside a transaction
 * depending on that new flag, and Reject either deletes or re-reads. The static lookup collects
 * every ID for one EinkaufGebindeObjektID before loading each object separately. Property setters
 * never touch the modified flag, so callers must call SetModified themselves.
 */
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Gebindeverwaltung
{
    public class GebindeEinkaufArtikelObjektZuordnung : IDatensatz, IDatabaseRow
    {
        /// <summary>
        /// Decides between insert and update in Save and between delete and reload in Reject; set
        /// only by CreateNew and cleared by Refresh or a successful Save.
        /// </summary>
        private bool isNew;
        /// <summary>
        /// Changes only through SetModified, Refresh, Save and Reject.
        /// </summary>
        private bool isModified;
        private int gebindeEinkaufArtikelObjektZuordnungID;
        private int einkaufGebindeObjektID;
        private int einkaufArtikelObjektID;
        private decimal menge;
        private WindowsControlLibrary.Benutzerverwaltung.User user;
        /// <summary>
        /// Taken from User.Current at construction; this object keeps using that reference for
        /// every query and transaction.
        /// </summary>
        private DB_Connection dbConn;

        public GebindeEinkaufArtikelObjektZuordnung()
        {
            // CreateNew runs before dbConn is assigned, which works because it touches no
            // database.
            this.CreateNew();
            this.user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            this.dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
        }

        public GebindeEinkaufArtikelObjektZuordnung(int id)
        {
            this.user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            this.dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
            // The ID must be set before Load because Refresh builds its WHERE clause from it; if
            // no row matches, the constructor throws an ApplicationException.
            GebindeEinkaufArtikelObjektZuordnungID = id;
            Load();
        }

        private void CreateNew()
        {
            this.isNew = true;
            gebindeEinkaufArtikelObjektZuordnungID = 0;
            einkaufGebindeObjektID = 0;
            einkaufArtikelObjektID = 0;
            menge = 0;
        }

        public void Load()
        {
            Refresh();
        }

        public void Refresh()
        {
            try
            {
                // Any failure in here, including the not-found case, is rethrown as an
                // ApplicationException that keeps only the message.
                using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM GebindeEinkaufArtikelObjektZuordnung WHERE GebindeEinkaufArtikelObjektZuordnungID = " + this.GebindeEinkaufArtikelObjektZuordnungID.ToString()))
                {
                    if (!reader.Read())
                        throw new ApplicationException(Sprachtools.Translate("Die Gebindezuordnung konnte nicht gefunden werden."));
                    gebindeEinkaufArtikelObjektZuordnungID = reader.GetInt32("GebindeEinkaufArtikelObjektZuordnungID");
                    einkaufGebindeObjektID = reader.GetInt32("EinkaufGebindeObjektID");
                    einkaufArtikelObjektID = reader.GetInt32("EinkaufArtikelObjektID");
                    menge = reader.GetDecimal("fpMenge");
                    // After a successful read the object counts as stored and unchanged, so a
                    // following Save performs an update.
                    isNew = false;
                    isModified = false;
                }
            }
            catch (Exception e)
            {
                throw new ApplicationException(e.Message);
            }
        }

        /// <summary>
        /// Parameter names equal the column names. The ID is sent for both insert and update, and
        /// it is 0 for an object built by the parameterless constructor.
        /// </summary>
        private Parameter[] ParameterFestlegen()
        {
            return new Parameter[] {
                    new Parameter("GebindeEinkaufArtikelObjektZuordnungID", GebindeEinkaufArtikelObjektZuordnungID),
                    new Parameter("EinkaufGebindeObjektID", EinkaufGebindeObjektID),
                    new Parameter("EinkaufArtikelObjektID", EinkaufArtikelObjektID),
                    new Parameter("fpMenge", Menge)
                };
        }

        public static List<GebindeEinkaufArtikelObjektZuordnung> GetZugeordneteArtikelZuordnungen(int einkaufgebindeobjektID)
        {
            List<GebindeEinkaufArtikelObjektZuordnung> gebindeEinkaufArtikelObjektZuordnungen = new List<GebindeEinkaufArtikelObjektZuordnung>();
            List<int> gebindeEinkaufArtikelObjektZuordnungIDs = new List<int>();
            // The reader is drained into an ID list before any object is built, because each
            // constructor opens its own query; an EinkaufGebindeObjektID with no rows yields an
            // empty list.
            using (IDataReaderEx reader = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT GebindeEinkaufArtikelObjektZuordnungID FROM GebindeEinkaufArtikelObjektZuordnung WHERE EinkaufGebindeObjektID = " + einkaufgebindeobjektID.ToString()))
            {
                while (reader.Read())
                {
                    int gebindeEinkaufArtikelObjektZuordnungID = reader.GetInt32("GebindeEinkaufArtikelObjektZuordnungID");
                    gebindeEinkaufArtikelObjektZuordnungIDs.Add(gebindeEinkaufArtikelObjektZuordnungID);
                }
            }
            foreach (int id in gebindeEinkaufArtikelObjektZuordnungIDs)
            {
                GebindeEinkaufArtikelObjektZuordnung gebindeEinkaufArtikelObjektZuordnung = new GebindeEinkaufArtikelObjektZuordnung(id);
                gebindeEinkaufArtikelObjektZuordnungen.Add(gebindeEinkaufArtikelObjektZuordnung);
            }
            return gebindeEinkaufArtikelObjektZuordnungen;
        }

        /// <summary>
        /// ID and GebindeEinkaufArtikelObjektZuordnungID read and write the same field.
        /// </summary>
        public int ID
        {
            get { return gebindeEinkaufArtikelObjektZuordnungID; }
            set { gebindeEinkaufArtikelObjektZuordnungID = value; }
        }

        public int GebindeEinkaufArtikelObjektZuordnungID
        {
            get { return gebindeEinkaufArtikelObjektZuordnungID; }
            set { gebindeEinkaufArtikelObjektZuordnungID = value; }
        }

        public int EinkaufGebindeObjektID
        {
            get { return einkaufGebindeObjektID; }
            set { einkaufGebindeObjektID = value; }
        }

        public int EinkaufArtikelObjektID
        {
            get { return einkaufArtikelObjektID; }
            set { einkaufArtikelObjektID = value; }
        }

        public decimal Menge
        {
            get { return menge; }
            set { menge = value; }
        }

        public void Save()
        {
            try
            {
                this.dbConn.BeginTransaction();
                Parameter[] parameter = ParameterFestlegen();

                // For an update neueID keeps the current ID, so the assignment after Commit leaves
                // it unchanged.
                int neueID = this.GebindeEinkaufArtikelObjektZuordnungID;
                if (this.isNew)
                {
                    // Insert and update both happen inside the transaction begun above; the ID
                    // generated for the inserted row is stored after Commit, so later calls address
                    // the new row.
                    neueID = this.dbConn.InsertValues_ID("GebindeEinkaufArtikelObjektZuordnung", parameter);
                }
                else
                {
                    this.dbConn.UpdateValues("GebindeEinkaufArtikelObjektZuordnung", "GebindeEinkaufArtikelObjektZuordnungID = " + this.GebindeEinkaufArtikelObjektZuordnungID.ToString(), parameter);
                }
                // The ID and flags are set only after Commit succeeds.
                this.dbConn.Commit();
                this.GebindeEinkaufArtikelObjektZuordnungID = neueID;
                this.isNew = false;
                this.isModified = false;
            }
            catch (Exception e)
            {
                // After a rollback the object is still marked new, so a retried Save inserts again
                // rather than updating.
                this.dbConn.Rollback();
                throw e;
            }
        }

        public void Delete()
        {
            try
            {
                this.dbConn.BeginTransaction();
                // The object's fields and flags are left as they were after the row is removed.
                this.dbConn.DeleteRow("GebindeEinkaufArtikelObjektZuordnung", "GebindeEinkaufArtikelObjektZuordnungID = " + this.GebindeEinkaufArtikelObjektZuordnungID.ToString());
                this.dbConn.Commit();
            }
            catch (Exception e)
            {
                this.dbConn.Rollback();
                // Unlike Save, the wrapped message is the full exception text, including its stack
                // trace.
                throw new ApplicationException(e.ToString());
            }
        }

        public void Reject()
        {
            // For a new object Delete runs with whatever ID is held, 0 after CreateNew; a stored
            // object is re-read instead, discarding unsaved in-memory values.
            if (this.isNew)
            {
                this.Delete();
            }
            else
            {
                this.Refresh();
            }
            this.isModified = false;
        }

        /// <summary>
        /// This is the only way to raise the Modified flag, since the property setters do not set
        /// it.
        /// </summary>
        public void SetModified()
        {
            this.isModified = true;
        }

        #region IDatensatz_Members

        public bool Modified
        {
            get { return this.isModified; }
        }
        public bool IsNew
        {
            get { return this.isNew; }
        }

        #endregion
    }
}
