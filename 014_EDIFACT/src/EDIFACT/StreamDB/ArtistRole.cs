/*
 * Wraps one row of the artistroles table, holding its ID and role name plus new and modified
 * flags, and reads or writes it through the connection handed to the constructor. Load fills the
 * fields from the row with a given ID. Save inserts or updates depending on IsNew. Delete removes
 * the row and calls ArtistRoleZuordnung.Delete with this ID. Save and Delete each run inside a
 * transaction that is rolled back on failure, with the error rethrown as an ApplicationException.
 * RoleSchonVorhanden checks for a name through the shared StreamDBStatic connection instead, and
 * equality compares only IDs.
 */
using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace EDIFACT.StreamDB
{
    public class ArtistRole : IDatensatz, IDatabaseRow
    {
        int id;
        string roleName;
        /// <summary>
        /// True until a Save succeeds or Load finds a row; Save uses it to choose between insert
        /// and update.
        /// </summary>
        bool isnew;
        /// <summary>
        /// Only SetModified sets this and only a successful Save clears it; the ID and RoleName
        /// setters leave it untouched.
        /// </summary>
        bool modified;
        DB_Connection streamdbcon;

        /// <summary>
        /// A null connection is accepted here; Save and Load reject it later with an
        /// ApplicationException.
        /// </summary>
        public ArtistRole(DB_Connection streamdbcon)
        {
            isnew = true;
            id = 0;

            roleName = "";

            this.streamdbcon = streamdbcon;
        }

        public int ID
        {
            get
            {
                return this.id;
            }
            set
            {
                id = value;
            }
        }

        public string RoleName
        {
            get
            {
                return this.roleName;
            }
            set
            {
                this.roleName = value;
            }
        }

        public bool IsNew
        {
            get
            {
                return this.isnew;
            }
        }

        public bool Modified
        {
            get
            {
                return this.modified;
            }
        }

        public void SetModified()
        {
            modified = true;
        }

        public void Reject()
        {
        }

        public void Save()
        {
            if (this.streamdbcon == null)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Künstlerrolle: Keine gültige Datenbankverbindung übergeben."));
            }
            else
            {
                streamdbcon.BeginTransaction();

                try
                {
                    // RoleName is the only column written; the ID is never part of the parameter
                    // list.
                    Parameter[] P = { new Parameter("RoleName", this.RoleName)};

                    if (this.IsNew)
                    {                       
                        // The ID returned by the insert is stored, so a later Save on the same
                        // object updates this row instead of inserting again.
                        this.ID = streamdbcon.InsertValues_ID("artistroles", P);       
                    }
                    else
                    {
                        streamdbcon.UpdateValues("artistroles", "ID=" + this.ID.ToString(), P);
                    }
                    // The flags are reset only after the insert or update has returned without
                    // throwing.
                    isnew = false;
                    modified = false;

                    streamdbcon.Commit();
                }
                catch (Exception Ex)
                {
                    streamdbcon.Rollback();
                    throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Künstlerrolle: {0}", Ex.Message));
                }
            }
        }

        public void Load(int id)
        {
            if (this.streamdbcon == null)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Künstlerrolle: Keine gültige Datenbankverbindung übergeben."));
            }
            else
            {
                using (IDataReaderEx rd = this.streamdbcon.getResultReaderEx("Select * from artistroles where ID = " + id.ToString()))
                {
                    // If no row matches, nothing changes: ID, RoleName and IsNew keep their
                    // previous values.
                    if (rd.Read())
                    {                      
                        this.ID = rd.GetInt32("ID");
                        this.RoleName = rd.GetString("RoleName");
                        isnew = false;
                    }
                }
            }
        }

        public void Delete()
        {
            streamdbcon.BeginTransaction();

            try
            {
                streamdbcon.DeleteRow("artistroles", "ID=" + this.ID.ToString());
                // Called before Commit, so an exception here also rolls back the row deletion made
                // in this transaction.
                ArtistRoleZuordnung.Delete(0, 0, 0, this.ID);

                streamdbcon.Commit();
            }
            catch (System.Exception E)
            {
                streamdbcon.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen der Rolle: {0}", E.Message));
            }
        }

        #region Static Methods

        public static bool RoleSchonVorhanden(string RoleName)
        {
            string Sql = "SELECT ID FROM artistroles ";
            // Null counts as an empty name, and each single quote is doubled so the name stays
            // inside the SQL literal, e.g. Lead's becomes 'Lead''s'.
            Sql += "WHERE RoleName = '" + (RoleName ?? "").Replace("'", "''") + "'";

            using (IDataReaderEx rd = StreamDBStatic.StreamDbCon.getResultReaderEx(Sql))
            {
                // Any matching row, however many, gives true; the reader is disposed before
                // returning.
                if(rd.Read())
                    return true;
            }

            return false;
        }

        #endregion
        #region Overrides

        public static bool operator ==(ArtistRole a1, ArtistRole a2)
        {
            // The casts to object compare references, so these null checks do not call this
            // operator again.
            if ((object)a1 == null)
            {
                return ((object)a2 == null);
            }
            else
            {
                return a1.Equals(a2);
            }
        }

        public static bool operator !=(ArtistRole a1, ArtistRole a2)
        {
            return !(a1 == a2);
        }

        public override bool Equals(object Obj)
        {
            if (!(Obj is ArtistRole))
                return false;

            ArtistRole R = (ArtistRole)Obj;
            // Only IDs count, so two unsaved roles, both with ID 0, are equal whatever their
            // names.
            return (this.ID == R.ID);
        }

        #endregion
    }
}
