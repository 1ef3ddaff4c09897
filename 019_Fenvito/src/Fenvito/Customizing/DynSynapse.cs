/*
 * Holds one DynSynapse row in public fields and keeps it in step with the database through the
 * given user's connection. Creating a new instance inserts a row holding only a freshly reserved
 * ID at once, loading by ID reads every field, and copying creates such a new row and saves the
 * copied fields into it. Save writes all fields in one transaction. Delete and QueryEditmode go
 * through a DataRowLocker keyed on the table and ID, and QueryEditmode reloads the fields when it
 * gets the lock. Reject deletes the row again if it was never saved.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using System.Collections;
using WindowsControlLibrary.Globalization;
namespace Fenvito.Customizing
{
    public class DynSynapse: ILockableDatensatz
    {
        private DB_Connection dbConn;
        private Benutzerverwaltung.User user;
        /// <summary>
        /// isnew and modified are set by the new-record constructor and cleared by Save; deleted is
        /// set only after a committed Delete.
        /// </summary>
        bool isnew, deleted, modified;
        public int DynSynapseID;

        /// <summary>
        /// These defaults are what a new record's first Save writes, unless changed before.
        /// </summary>
        public string aModul="Neu"
        ,aFormular=""
        , aKartei=""
        , aTyp=""
        , aDynControlModul=""
        , aDynControlPK=""
        , aDynControlDestination=""
        , aDynControlSource=""
        , aDynControlConfig="";
        public int TabIndex;

        //Neu 22.02.09
        public bool bSynapseEnabled;
        public string aPfad = "", aKlasse = "",aBeschreibung="",aBeschriftung="";

        /// <summary>
        /// Edit lock for this row, rebuilt on every Load.
        /// </summary>
        private WindowsControlLibrary.DataRowLocker rowVersionInfo;
        /// <summary>
        /// Reads ID, so it must run only after DynSynapseID is set.
        /// </summary>
        private WindowsControlLibrary.DataRowLocker CreateRowVersionInfo()
        {
            return new WindowsControlLibrary.DataRowLocker(
                user, "DynSynapse", "DynSynapseID", ID);
        }

        public DynSynapse(Benutzerverwaltung.User user)
        {
            try
            {
                this.user=user;

                dbConn = user.Datenbankverbindung;

                // The row is inserted right away, so an unsaved new synapse already exists in the
                // table; Reject removes it again.
                this.DynSynapseID = dbConn.NextAvailableID("DynSynapse", "DynSynapseID");

                dbConn.nonquery("insert into DynSynapse (DynSynapseID) values (" + DynSynapseID + ")");

                rowVersionInfo = CreateRowVersionInfo();

                isnew = true;
                modified = true;
            }
            catch (Exception e)
            {
                // No transaction is begun here and dbConn may still be null, so a failing rollback
                // must not replace the original error.
                try { if (dbConn != null) dbConn.Rollback(); }
                catch (Exception) { }
                // Rethrows the original exception after the rollback attempt.
                throw e;
            }
        }

        /// <summary>
        /// Load throws ApplicationException if no row has this ID.
        /// </summary>
        public DynSynapse(Benutzerverwaltung.User user, int DynSynapseID)
        {
            this.user=user;

            dbConn = user.Datenbankverbindung;

            this.DynSynapseID = DynSynapseID;

            Load();
        }

        //Kopie
        public DynSynapse(DynSynapse aktDynSynapse):this(aktDynSynapse.user)
        {
            // The chained constructor has already inserted a row with a new ID. These fields are
            // copied into it and stored by Save, so the copy shares no ID or lock with its source.
            aModul=aktDynSynapse.aModul;
            aFormular=aktDynSynapse.aFormular;
            aKartei=aktDynSynapse.aKartei;
            aTyp=aktDynSynapse.aTyp;
            aDynControlModul=aktDynSynapse.aDynControlModul;
            aDynControlPK=aktDynSynapse.aDynControlPK;
            aDynControlDestination=aktDynSynapse.aDynControlDestination;
            aDynControlSource=aktDynSynapse.aDynControlSource;
            aDynControlConfig=aktDynSynapse.aDynControlConfig;
            TabIndex = aktDynSynapse.TabIndex;

            //NEU 22.02.09 für DynSynapse.aPfad,aKlasse,bSynapseEnabled für DynControl
            bSynapseEnabled = aktDynSynapse.bSynapseEnabled;
            aPfad = aktDynSynapse.aPfad;
            aKlasse=aktDynSynapse.aKlasse;
            aBeschreibung = aktDynSynapse.aBeschreibung;
            aBeschriftung = aktDynSynapse.aBeschriftung;

            Save();
        }

        void Load()
        {
            // The select list fixes the order in which the reads below take the fields.
            IList rs = dbConn.getSingleRow("select aModul, aFormular, aKartei, aTyp, aDynControlModul, aDynControlPK, aDynControlDestination, aDynControlSource, aDynControlConfig, TabIndex, bSynapseEnabled, aPfad, aKlasse, aBeschreibung, aBeschriftung  from DynSynapse where DynSynapseID=" + DynSynapseID);

            if (rs == null)
            {
                throw new ApplicationException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", DynSynapseID));
            }

            // i walks the columns in select order; a new column must go at the same position in
            // the select and in these reads.
            int i = 0;

            aModul = rs[i++].ToString();
            aFormular = rs[i++].ToString();
            aKartei = rs[i++].ToString();
            aTyp = rs[i++].ToString();
            aDynControlModul = rs[i++].ToString();
            aDynControlPK = rs[i++].ToString();
            aDynControlDestination = rs[i++].ToString();
            aDynControlSource = rs[i++].ToString();
            aDynControlConfig = rs[i++].ToString();
            TabIndex = Convert.ToInt32(rs[i++]);

            //NEU 22.02.09
            this.bSynapseEnabled = rs[i++].ToString()=="1"?true:false;
            this.aPfad = rs[i++].ToString();
            this.aKlasse = rs[i++].ToString();
            this.aBeschreibung = rs[i++].ToString();
            this.aBeschriftung = rs[i++].ToString();

            // Recreated so the lock matches the freshly read row.
            rowVersionInfo = CreateRowVersionInfo();


        }

        #region ILockableDatensatz Members

        public int ID
        {
            get { return DynSynapseID; }
        }

        public bool IsNew
        {
            get { return isnew; }
        }

        public bool Modified
        {
            get { return modified; }
        }

        public void SetModified()
        {
            modified = true;
        }

        public bool Deleted
        {
            get { return deleted; }
        }

        public void Save()
        {
            try
            {
                // The update and commit form one transaction, so a failure rolls the whole update
                // back.
                dbConn.BeginTransaction();

                // bSynapseEnabled is written as stored only when both aPfad and aKlasse are
                // non-empty, otherwise false is written; the field in memory keeps its value
                // either way.
                dbConn.nonquery("update DynSynapse set " +
                    " aModul='" + DbTools.Escape(aModul) + "'" +
                    ",aFormular='" + DbTools.Escape(aFormular) + "'" +
                    ",aKartei='" + DbTools.Escape(aKartei) + "'" +
                    ",aTyp='" + DbTools.Escape(aTyp) + "'" +
                    ",aDynControlModul='" + DbTools.Escape(aDynControlModul) + "'" +
                    ",aDynControlPK='" + DbTools.Escape(aDynControlPK) + "'" +
                    ",aDynControlDestination='" + DbTools.Escape(aDynControlDestination) + "'" +
                    ",aDynControlSource='" + DbTools.Escape(aDynControlSource) + "'" +
                    ",aDynControlConfig='" + DbTools.Escape(aDynControlConfig) + "'" +
                    ",TabIndex='" + TabIndex + "'" +
                    //NEU 22.02.2009
                    /*bei new ist aPfad=aKlasse==""    */
                    ",bSynapseEnabled=" + (aPfad!=""&&aKlasse!=""?DbTools.ValueToDBValue(bSynapseEnabled):DbTools.ValueToDBValue(false))//DbTool.ValueTodBValue(bool) macht einen Integer draus
                    + ",aPfad='" + DbTools.Escape(aPfad) + "'" +
                    ",aKlasse='" + DbTools.Escape(aKlasse) + "'" +
                    ",aBeschreibung='" + DbTools.Escape(aBeschreibung) + "'" +
                    ",aBeschriftung='" + DbTools.Escape(aBeschriftung) + "'" +
                    " where DynSynapseID=" + DynSynapseID);



                dbConn.Commit();

                // Flags are cleared only after the commit succeeds.
                isnew = false;
                modified = false;

                // Runs only after the commit, so the stored value keeps doubled backslashes while
                // the in-memory path gets them collapsed, except a leading network-path prefix.
                aPfad = aPfad.StartsWith(@"\\") ? @"\\" + aPfad.Substring(2).Replace(@"\\", @"\") : aPfad.Replace(@"\\", @"\");
            }
            catch (Exception e)
            {
                // Rolls back the open transaction and passes the error on.
                dbConn.Rollback();
                throw e;
            }
        }

        public void Delete()
        {
            // Takes the edit lock first; this throws ApplicationException if another user holds
            // it, and on success reloads the fields.
            this.QueryEditmode();

            try
            {
                dbConn.BeginTransaction();
                dbConn.nonquery("delete from DynSynapse where DynSynapseID=" + DynSynapseID);

                dbConn.Commit();
                this.deleted = true;
            }
            catch (Exception)
            {
                dbConn.Rollback();
                // Every failure is rolled back and reported with the same in-use message; the
                // original exception is not passed on.
                throw new ApplicationException(Sprachtools.Translate("Die DynSynapse kann nicht gelöscht werden sie wird bereits verwendet!"));
            }
        }

        public void Reject()
        {
            // A never-saved record still owns the row its constructor inserted, so rejecting it
            // deletes that row.
            if (isnew) Delete();
            modified = false;
        }

        public bool QueryEditmode()
        {
            try
            {
                // On success the fields are reloaded, so editing starts from the stored row and
                // any unsaved field changes are discarded.
                if (rowVersionInfo.QueryEditmode())
                {
                    Load();
                    return true;
                }
                return false;
            }
            catch (WindowsControlLibrary.EditmodeFailedException e)
            {
                // Turns a lock held by someone else into an ApplicationException naming that user.
                throw new ApplicationException(
                    Sprachtools.Translate(
                    "Die DynSynapse kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird",
                    e.User.VollName));
            }
        }

        public void LeaveEditmode()
        {
            // Releases the lock taken by QueryEditmode.
            rowVersionInfo.LeaveEditmode();
        }

        public bool Editiermodus
        {
            get { return rowVersionInfo.Editiermodus; }
        }


        #endregion
    }
}
