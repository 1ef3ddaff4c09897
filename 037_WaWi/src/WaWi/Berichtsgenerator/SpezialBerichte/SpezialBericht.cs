/*
 * Base class for stored special reports: a PPSBericht row holds the name, creation time, type and
 * user name, and subclasses store their own content through SaveReport and DeleteReport. The type
 * constructor starts an unsaved record on the current user's connection, while the ID constructor
 * loads an existing header. Save and Delete each wrap the header change and the subclass call in
 * one transaction. ListViewLaden lists the headers of one type.
 */
using System;
using System.Collections;
using System.Text;
using System.Data;

namespace WaWi.Berichtsgenerator.SpezialBerichte
{
    public abstract class SpezialBericht : DatabaseLibrary.Base.IDatensatz, DatabaseLibrary.IDatabaseRow
    {
        #region Membervariablen
        /// <summary>
        /// Zero until Save assigns the generated key, and set back to zero after Delete.
        /// </summary>
        protected int id;
        protected bool isNew;
        protected bool modified;
        protected bool deleted;

        protected String bezeichnung;
        /// <summary>
        /// Stays empty for a new report until Save sets it from the user's full name.
        /// </summary>
        protected String nutzername = "";
        protected SpezialBerichtTyp typ;
        protected DatabaseLibrary.DB_Connection dbConn; //siehe user.Datenbankverbindung..)
        protected WindowsControlLibrary.Benutzerverwaltung.User user;
        protected System.DateTime erstellt;
        #endregion
        #region Eigenschaften

        public int ID { get { return id; } }
        public bool IsNew { get { return isNew; } }
        public bool Modified { get { return modified; } }
        public bool Deleted { get { return deleted; } }

        public String Bezeichnung { get { return bezeichnung; } set { bezeichnung = value; } }
        public String Nutzername { get { return nutzername; } }
        public System.DateTime Erstellt { get { return erstellt; } }
        public SpezialBerichtTyp Typ { get { return typ; } }
        #endregion
        #region Konstruktoren

        /// <summary>
        /// erstellt keeps DateTime's default value until Save runs.
        /// </summary>
        public SpezialBericht(SpezialBerichtTyp typ)
        {
            isNew = true;
            modified = true;

            user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            dbConn = user.Datenbankverbindung;

            id = 0;
            erstellt = new DateTime();
            this.typ = typ;
            deleted = false;
        }


        /// <summary>
        /// Throws ApplicationException when no PPSBericht row has this ID.
        /// </summary>
        public SpezialBericht(int SpezialBerichtID)
        {
            user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            dbConn = user.Datenbankverbindung;
            isNew = false;
            modified = false;
            id = SpezialBerichtID;
            deleted = false;

            String strSQL = "SELECT aBezeichnung, dateErstellt, PPSBerichtTyp, aBenutzername FROM PPSBericht WHERE PPSBerichtID = " + SpezialBerichtID.ToString();
            using (DatabaseLibrary.IDataReaderEx dr = dbConn.getResultReaderEx(strSQL))
            {
                if (dr.Read())
                {
                    bezeichnung = dr.GetString("aBezeichnung");
                    erstellt = dr.GetDateTime("dateErstellt");
                    typ = SpezialBerichtTyp.GetByID(dr.GetInt32("PPSBerichtTyp"));
                    nutzername = dr.GetString("aBenutzername");
                }
                else
                {
                    throw new ApplicationException("Datensatz nicht gefunden.");
                }
            }
        }
        #endregion
        #region Methoden

        /// <summary>
        /// On any exception the transaction is rolled back and the exception rethrown, so id and
        /// deleted keep their values; id becomes zero only after a successful commit.
        /// </summary>
        public void Delete()
        {
            dbConn.BeginTransaction();
            try
            {
                DeleteReport();
                dbConn.nonquery("DELETE FROM ppsbericht WHERE PPSBerichtID=" + id.ToString());
                DeleteReport();
                dbConn.Commit();
                deleted = true;
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
            id = 0;
        }

        /// <summary>
        /// Called inside Save's transaction after id holds the new key, so implementations can use
        /// it; an exception here also rolls back the header insert.
        /// </summary>
        protected abstract void SaveReport();
        /// <summary>
        /// Called inside Delete's transaction while id is still set.
        /// </summary>
        protected abstract void DeleteReport();

        /// <summary>
        /// Each element is a string array of ID, name, creation time and user name, in ascending ID
        /// order; the list is empty when no report has this type.
        /// </summary>
        public static System.Collections.ArrayList ListViewLaden(SpezialBerichtTyp typ)
        {
            System.Collections.ArrayList lvItems = new ArrayList();

            String strSQL = "SELECT * FROM ppsbericht WHERE PPSBerichtTyp=" + typ.ID.ToString() +
                " ORDER BY PPSBerichtID";
            using (DatabaseLibrary.IDataReaderEx dr = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(strSQL))
            {
                while (dr.Read())
                {
                    String[] team = {
										dr.GetInt32("PPSBerichtID").ToString(),
										dr.GetString("aBezeichnung"),
										dr.GetDateTime("dateErstellt").ToString(),
                                        dr.GetString("aBenutzername")
									};
                    lvItems.Add(team);
                }
            }
            return lvItems;
        }


        public void Reject()
        {

        }

        public void Save()
        {
            // Saved reports are never updated here, even when modified is set.
            if (!isNew)
                return;
            if (typ == null)
            {
                throw new ApplicationException("Es wurde kein Berichtstyp zugewiesen");
            }
            dbConn.BeginTransaction();
            // Set before the insert so the stored value and the field agree; the catch resets it
            // to the default.
            erstellt = DateTime.Now;
            try
            {
                DatabaseLibrary.Parameter[] param = { new DatabaseLibrary.Parameter("dateErstellt", erstellt),
                new DatabaseLibrary.Parameter("aBezeichnung", bezeichnung),
                new DatabaseLibrary.Parameter("PPSBerichtTyp", typ.ID),
                 new DatabaseLibrary.Parameter("aBenutzername", user.VollName)};

                id = dbConn.InsertValues_ID("PPSBericht", param);

                SaveReport();
                dbConn.Commit();
                // The flags change only after Commit succeeds, so a failed save can be run again.
                isNew = false;
                modified = false;
                nutzername = user.VollName;
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                erstellt = new DateTime();
                throw e;
            }
        }

        public void SetModified()
        {
            this.modified = true;
        }

        #endregion
    }
}
