/*
 * Holds one row of the datevsteuerschluessel table (number, description, tax rate, correction
 * value) and loads, inserts, updates and deletes it through the connection taken from the given
 * User. The constructor that takes an ID reads the row by DatevStSchlID, and the static loader
 * first turns a Nummer into that ID. Save updates the row keyed by the held ID, while SaveNeu
 * inserts a row and keeps its new ID; each runs in its own transaction and rolls back on any
 * exception. IsNew and Modified are only stored here; no method reads them to choose between Save
 * and SaveNeu.
 */
using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Datevschlüssel
{
    /// <summary>
    /// Summary description for Datevschlüssel.
    /// </summary>
    public class Datevschlüssel : IDatensatz, IDatabaseRow
    {
        #region private Variablen

        /// <summary>
        /// Shared with the User; every query, and the transactions in Save and SaveNeu, run on this
        /// connection.
        /// </summary>
        private DB_Connection dbConn;
        private User user;
        private bool isNew;
        private bool modified;
        private decimal steuersatz;
        /// <summary>
        /// Filled from an Int16 column when loading, but held and written back as int.
        /// </summary>
        private int berichtigung;
        private int dschlNr;
        private int dstSchlID;
        private string bezeichnung;

        #endregion

        #region Constructors

        /// <summary>  
        /// Erzeuge ein neues Datevschlüsselobjekt
        /// </summary>
        /// <param name="User">Benutzer, der Datenbankverbindung und Sitzungsdaten enthält
        /// </param>
        public Datevschlüssel(User User)
        {

            this.user = User;
            this.dbConn = this.user.Datenbankverbindung;
        }

        #endregion

        /// <summary>
        /// Reads every field from the row with this DatevStSchlID and throws a translated
        /// ApplicationException if no row matches, so an object built here always holds database
        /// values.
        /// </summary>
        public Datevschlüssel(User User, int DstSchlID)
        {
            this.user = User;
            this.dbConn = this.user.Datenbankverbindung;
            this.dstSchlID = DstSchlID;
            using (IDataReaderEx rdr = this.dbConn.getResultReaderEx("select * from datevsteuerschluessel where DatevStSchlID=" + this.dstSchlID.ToString()))
            {
                if (!rdr.Read())
                {
                    throw new System.ApplicationException(Sprachtools.Translate("Datevschlüssel existiert nicht!"));
                }
                this.dschlNr= rdr.GetInt32("Nummer");
                this.bezeichnung = rdr.GetString("aBezeichnung");
                this.steuersatz = rdr.GetDecimal("fpSteuersatz");
                this.berichtigung= rdr.GetInt16("bBerichtigung");
            }
        }

        #region public Properties

        public bool IsNew
        {
            get { return this.isNew; }
            set { this.isNew = value; }
        }

        public bool Modified
        {
            get { return this.modified; }
            set { this.modified = value; }
        }


        public bool Vorhanden
        {
            // Looks up by Nummer rather than by ID and treats a null result as no row, so a loaded
            // object's own row also makes this true.
            get { return this.dbConn.gettext("SELECT Nummer FROM datevsteuerschluessel WHERE Nummer=" + this.DstSchlNr.ToString())!=null; }
        }

        public decimal Steuersatz
        {
            set { this.steuersatz = value; }
            get { return this.steuersatz; }
        }

        public int Berichtigung
        {
            set { this.berichtigung = value; }
            get { return this.berichtigung; }
        }

        public int DstSchlNr
        {
            set { this.dschlNr = value; }
            get { return this.dschlNr; }
        }

        public int ID { get => this.dstSchlID; }

        public string Bezeichnung
        {
            set { this.bezeichnung = value; }
            get { return this.bezeichnung; }
        }
        #endregion

       

        #region public Methodes

        ///<summary> Den Datevschlüssel löschen </summary> 
        public void Delete()
        {
            try
            {
                // A ZephirConstraintException from the delete is wrapped in a user-facing message
                // about the key still being in use, with the original kept as the inner exception.
                dbConn.nonquery("DELETE FROM Datevsteuerschluessel WHERE DatevStSchlID = " + dstSchlID.ToString());
            }
            catch (ZephirConstraintException cex)
            {
                throw new System.ApplicationException(Sprachtools.Translate("Der Datevschlüssel kann nicht gelöscht werden da er bereits verwendet wird."), cex);
            }
        }

        ///<summary>Alle freien Nummern von 1 bis 100 suchen </summary> 
        public System.Collections.IList FreieNummernSuchen()
        {
            int pruefmin = 1;
            int pruefmax = 100;
            int x;
            System.Collections.IList freie=new System.Collections.ArrayList();
            // Used numbers within 1 to 100, sorted ascending; the loops below depend on this
            // order.
            System.Collections.IList belegte = dbConn.getSingleColumn("select Nummer  from Datevsteuerschluessel where Nummer>="+pruefmin.ToString()+" and Nummer<=" +pruefmax.ToString()+" order by Nummer");
            int k=0;
            // Walks x and the used list together, and the inner while adds each gap below the next
            // used number. Example, used {2,3,7}: 1 is added, 2 and 3 are skipped, 4 to 6 are
            // added, 7 is skipped, and the loop stops once all three used numbers are consumed.
            for (x=pruefmin;x<=pruefmax && k<belegte.Count;x++)
            { 
                while(x<int.Parse(belegte[k].ToString()))
                {
                    freie.Add(x);
                    x=x+1;
                }
                k=k+1;
            }
            // Continues from the x where the first loop stopped, so every number after the last
            // used one (8 to 100 in the example) is free; with no used numbers, this adds all of 1
            // to 100.
            for (;x<=pruefmax;x++)
            {
                freie.Add(x);
            }

            return freie; 
        }

        #region IDatensatz Member

        ///<summary> Rollback in Memory </summary> 
        public void Reject()
        {
            // Only clears the flag; the field values stay as they are and are not reloaded.
            this.modified = false;
        }
        ///<summary> Saves without new ID </summary> 
        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();

                // Writes the current property values to the row with the held ID; a duplicate
                // Nummer surfaces as ZephirDuplicateEntryException and is turned into a translated
                // message.
                dbConn.UpdateValues("datevsteuerschluessel", "DatevStSchlID = " + dstSchlID.ToString(),
                   new Parameter("Nummer", DstSchlNr),
                   new Parameter("aBezeichnung", Bezeichnung),
                   new Parameter("fpSteuersatz", Steuersatz),
                   new Parameter("bBerichtigung", Berichtigung)
                    );

                dbConn.Commit();
            }
            catch (ZephirDuplicateEntryException)
            {
                dbConn.Rollback();
                throw new System.ApplicationException(Sprachtools.Translate("Achtung die Datevschlüsselnummer ist bereits vergeben bitte wählen Sie eine andere Nummer."));
            }
            catch (System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        ///<summary> Saves and creates new ID </summary> 
        public void SaveNeu()
        {
            try
            {
                dbConn.BeginTransaction();

                // The generated ID replaces dstSchlID, so a later Save or Delete targets the
                // inserted row.
                dstSchlID = dbConn.InsertValues_ID("datevsteuerschluessel",
                  new Parameter("Nummer", DstSchlNr),
                  new Parameter("aBezeichnung", Bezeichnung),
                  new Parameter("fpSteuersatz", Steuersatz),
                  new Parameter("bBerichtigung", Berichtigung)
                   );

                dbConn.Commit();
            }
            catch (ZephirDuplicateEntryException)
            {
                dbConn.Rollback();
                throw new System.ApplicationException(Sprachtools.Translate("Achtung die Datevschlüsselnummer ist bereits vergeben bitte wählen Sie eine andere Nummer."));
            }
            catch (System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        public void SetModified()
        {
            this.modified = true;
        }
        #endregion

        #region Static Methods

        /// <summary>
        /// If no row has this Nummer, the ID -1 is passed on, and the constructor then throws
        /// unless a row with that ID exists; otherwise the row is loaded by its ID.
        /// </summary>
        public static Datevschlüssel DatevschlüsselLaden(User User, int Nummer)
        {
            string id = User.Datenbankverbindung.gettext("select DatevStSchlID from Datevsteuerschluessel where Nummer=" + Nummer.ToString());
            if (id == null)
                return new Datevschlüssel(User, -1);
            return new Datevschlüssel(User, int.Parse(id));
        }

        #endregion
      
        #endregion

    }
}
