/*
 * Loads and edits user-defined import format definitions. Each file entry has a delimiter and
 * format flags and owns lists of record lines, record types and references, each kept in its own
 * table keyed by DateinameID. The constructor reads every file entry once. Lade_Datei sets the
 * current file id and refills Sätze, Satztypen and Verweise. Insert_Satz, Insert_Satztyp and
 * Insert_Verweis attach new rows to that current id, so Lade_Datei must run before them. On
 * failure, every write method rolls back the connection and rethrows. None of the write methods
 * updates the in-memory lists, so callers reload to see changes.
 */
using System;
using System.Collections;
using System.Text;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
namespace LieferantenkatalogModul
{
    /// <summary>
    /// Holds one row of BenutzerdefinierteNorm_Dateiname, with fields filled from aDateiname,
    /// DateinameID, aTrennzeichen and the three b-columns.
    /// </summary>
    public class Dateiname
    {
        public string  Name;
        public char    Trennzeichen;
        public bool    Preisformat;
        public bool    Rabattformat;
        public bool    Satztypen;
        public int     ID;
  
        /// <summary>
        /// In this parameter order ID comes second, unlike the field order above.
        /// </summary>
        public Dateiname(string Name, int ID, char Trennzeichen, bool Preisformat, bool Rabattformat, bool Satztypen)
        {
            this.Name         = Name;
            this.ID           = ID;
            this.Trennzeichen = Trennzeichen;
            this.Preisformat  = Preisformat;
            this.Rabattformat = Rabattformat;
            this.Satztypen    = Satztypen;
        }
    }

    /// <summary>
    /// Holds one row of BenutzerdefinierteNorm_Saetze, filled from aSatz, bVorkommen and SatzID.
    /// </summary>
    public class DatenSatz
    {
        public string Satzdefinition;
        public bool   Vorkommen;
        public int    ID;

        public DatenSatz(string Satzdefinition, bool Vorkommen, int ID)
        {
            this.Satzdefinition = Satzdefinition;
            this.Vorkommen      = Vorkommen;
            this.ID             = ID;
        }
    }

    /// <summary>
    /// Holds one row of BenutzerdefinierteNorm_Satztypen. Information may be stored as null,
    /// because the insert and update methods write an empty string as null.
    /// </summary>
    public class DatenSatztyp
    {
        public string Satztypdefinition;
        public string Information;
        public int    ID;

        public DatenSatztyp(string Satztypdefinition, string Information, int ID)
        {
            this.Satztypdefinition = Satztypdefinition;
            this.Information       = Information;
            this.ID                = ID;
        } 
    }

    /// <summary>
    /// Holds one row of BenutzerdefinierteNorm_Verweise, filled from aVerweisAuf and VerweisID.
    /// </summary>
    public class DatenVerweis
    {
        public string VerweisAuf;
        public int    ID;

        public DatenVerweis(string VerweisAuf, int ID)
        {
            this.VerweisAuf = VerweisAuf;
            this.ID         = ID;
        }
    }

    public class BenutzerdefinierteDaten
    {
        private   DB_Connection    dbConn;
        public    User             user;
        /// <summary>
        /// Stays 0 until Lade_Datei sets it. It is both the filter for the three load queries and
        /// the foreign key written by the child inserts.
        /// </summary>
        private   int              dateinameID;
        public    int              ID
        {
            get { return dateinameID; }
        }
        // Liste mit allen Dateinamen
        public ArrayList Dateinamen = new ArrayList();
        // Liste mit allen Verweisen
        public ArrayList Verweise   = new ArrayList();
        // Liste mit allen Sätzen
        public ArrayList Sätze      = new ArrayList();
        // Liste mit allen Satztypen
        public ArrayList Satztypen  = new ArrayList();

        public BenutzerdefinierteDaten(User user)
        {
            // The connection comes from the given user, so a null user throws here. The user field
            // itself is not assigned by this constructor.
            this.dbConn = user.Datenbankverbindung;

            // Dateinamen abfragen
            using ( DataReaderEx dr  = dbConn.getResultReaderEx("SELECT * FROM BenutzerdefinierteNorm_Dateiname d")) 
            { 
                // Each row becomes one Dateiname appended to Dateinamen. Only the constructor
                // fills this list.
                while(dr.Read())
                {
                    Dateinamen.Add(new Dateiname(dr.GetString("aDateiname"),dr.GetInt32("DateinameID"),dr.GetChar("aTrennzeichen"),
                                                 dr.GetBoolean("bPreisformat"), dr.GetBoolean("bRabattformat"), dr.GetBoolean("bSatztypen")));
                }
            }
        }

        #region Sätze

        private void Lade_Sätze()
        {
            // Clearing first keeps repeated loads from duplicating entries.
            Sätze.Clear();
            using (DataReaderEx dr = dbConn.getResultReaderEx("SELECT bs.SatzID, bs.bVorkommen,bs.aSatz " + 
                "FROM BenutzerdefinierteNorm_Saetze bs " +
                "WHERE bs.DateinameID =" + dateinameID) ) 
            { 
                while(dr.Read())
                {
                    Sätze.Add(new DatenSatz(dr.GetString("aSatz"),dr.GetBoolean("bVorkommen"),dr.GetInt32("SatzID")));
                }
            }
        }

        public int Insert_Satz(string satz, bool verwendet)
        {
            try
            {
                 // InsertValues_ID returns the new SatzID, and the record line is tied to the
                 // current file id.
                 int satzID = dbConn.InsertValues_ID("benutzerdefiniertenorm_saetze",
                                     new Parameter("bVorkommen", verwendet),
                                     new Parameter("aSatz", satz),
                                     new Parameter("DateinameID", dateinameID));
                return satzID;
            }
            catch(System.Exception ex)
            {
                // Rolls back whatever transaction is open on the shared connection, then passes
                // the exception on to the caller.
                dbConn.Rollback();
                throw ex;
            }
        }

        public void Delete_Satz(int SatzID)
        {
            try
            {
                // The single delete runs inside its own transaction, which is committed
                // immediately.
                dbConn.BeginTransaction();
                dbConn.nonquery("DELETE FROM benutzerdefiniertenorm_saetze WHERE SatzID = " + SatzID);
                dbConn.Commit();
            }
            catch(System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }
        public void Update_Satz(int satzID, string satz, bool verwendet)
        {
            try
            {
                // The second argument is the WHERE condition, built as text from the id.
                dbConn.UpdateValues("benutzerdefiniertenorm_saetze",
                                    "SatzID=" + satzID,
                                    new Parameter("aSatz", satz),
                                    new Parameter("bVorkommen", verwendet));
            }
            catch(System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        #endregion

        public void Lade_Datei(int dateinameID)
        {
            // The id must be set before the three loads, because each one filters on it.
            this.dateinameID = dateinameID;

            this.Lade_Sätze();
            this.Lade_Satztypen();
            this.Lade_Verweise();
        }

        /// <summary>
        /// Returns the new DateinameID. It leaves the current dateinameID and the Dateinamen list
        /// unchanged.
        /// </summary>
        public int Insert_Datei(string name, char trennzeichen, bool preisformat,bool rabattformat, bool satztypen)
        {
            try
            {
                int dateinameID = dbConn.InsertValues_ID("benutzerdefiniertenorm_dateiname",
                                    new Parameter("aDateiname", name),
                                    new Parameter("aTrennzeichen", trennzeichen),
                                    new Parameter("bPreisformat", preisformat),
                                    new Parameter("bRabattformat", rabattformat),
                                    new Parameter("bSatztypen", satztypen));
                return dateinameID;
            }
            catch (System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Writes the same columns from a Dateiname object. The object's ID is not used.
        /// </summary>
        public int Insert_Datei(Dateiname d)
        {
            try
            {
                int dateinameID = dbConn.InsertValues_ID("benutzerdefiniertenorm_dateiname",
                    new Parameter("aDateiname", d.Name),
                    new Parameter("aTrennzeichen", d.Trennzeichen),
                    new Parameter("bPreisformat", d.Preisformat),
                    new Parameter("bRabattformat", d.Rabattformat),
                    new Parameter("bSatztypen", d.Satztypen));
                return dateinameID;
            }
            catch (System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        public void Delete_Datei(int dateinameID)  // Datei löschen
        {
            try
            {
                // The child tables are deleted before the Dateiname row, all in one transaction. A
                // failure in any step therefore rolls back the earlier deletes too.
                dbConn.BeginTransaction();
                dbConn.nonquery("DELETE FROM benutzerdefiniertenorm_verweise  WHERE	DateinameID = " + dateinameID);
                dbConn.nonquery("DELETE FROM benutzerdefiniertenorm_saetze	  WHERE	DateinameID = " + dateinameID);
                dbConn.nonquery("DELETE FROM benutzerdefiniertenorm_satztypen WHERE DateinameID = " + dateinameID);
                dbConn.nonquery("DELETE FROM benutzerdefiniertenorm_dateiname WHERE DateinameID = " + dateinameID);
                dbConn.Commit();
            }
            catch(System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        public void Update_Datei(Dateiname d)
        {
            try
            {
                // The WHERE condition uses the file id set by Lade_Datei, not d.ID. So this
                // updates the file that was loaded last.
                dbConn.UpdateValues("benutzerdefiniertenorm_dateiname",
                                    "DateinameID=" + dateinameID,
                                    new Parameter("aDateiname",d.Name),
                                    new Parameter("aTrennzeichen",d.Trennzeichen),
                                    new Parameter("bPreisformat",d.Preisformat),
                                    new Parameter("bRabattformat",d.Rabattformat),
                                    new Parameter("bSatztypen",d.Satztypen));
            }
            catch(System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }
        public void Update_Datei(int dateinameID, string name)
        {
            try
            {
                // Changes only the name column of the given file.
                dbConn.UpdateValues("benutzerdefiniertenorm_dateiname",
                                    "DateinameID=" + dateinameID,
                                    new Parameter("aDateiname",name));
            }
            catch(System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }
        public void Update_Datei(int dateinameID, char trennzeichen)
        {
            try
            {
                // Changes only the delimiter of the given file.
                dbConn.UpdateValues("benutzerdefiniertenorm_dateiname",
                                    "DateinameID=" + dateinameID,
                                    new Parameter("aTrennzeichen",trennzeichen));
            }
            catch(System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
            }
        public void Update_Datei(int dateinameID, bool preisformat, bool rabattformat)
        {
            try
            {
                // Sets both format flags of the given file together.
                dbConn.UpdateValues("benutzerdefiniertenorm_dateiname",
                                    "DateinameID=" + dateinameID,
                                    new Parameter("bRabattformat",rabattformat),
                                    new Parameter("bPreisformat", preisformat));
            }
            catch(System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        public void Update_Datei(int dateinameID, bool satztypen)
        {
            try
            {
                // Changes only the bSatztypen flag of the given file.
                dbConn.UpdateValues("benutzerdefiniertenorm_dateiname",
                                    "DateinameID=" + dateinameID,
                                    new Parameter("bSatztypen",satztypen));
            }
            catch(System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        #region  Verweise

        private void Lade_Verweise()
        {
            Verweise.Clear();
            // Like Lade_Sätze, this reads only the references of the current file id into a
            // freshly cleared list.
            using (DataReaderEx dr  = dbConn.getResultReaderEx("SELECT v.VerweisID,v.aVerweisAuf " + 
                "FROM BenutzerdefinierteNorm_Verweise v " +
                "WHERE v.DateinameID =" + dateinameID))
            { 
                while(dr.Read())
                {
                    Verweise.Add(new DatenVerweis(dr.GetString("aVerweisAuf"), dr.GetInt32("VerweisID")));
                }
            }
        }

        public int Insert_Verweis(string verweisAuf)
        {
            try
            {
                // The new reference is attached to the current file id, and its generated
                // VerweisID is returned.
                int verweisID = dbConn.InsertValues_ID("benutzerdefiniertenorm_verweise",
                    new Parameter("aVerweisAuf", verweisAuf),
                    new Parameter("DateinameID", dateinameID));

                return verweisID;
            }
            catch(System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        public void Delete_Verweis(int VerweisID)
        {
            try
            {
                dbConn.BeginTransaction();
                // Removes a single reference by its own id, regardless of the current file.
                dbConn.nonquery("DELETE FROM benutzerdefiniertenorm_verweise WHERE VerweisID = " + VerweisID);
                dbConn.Commit();
            }
            catch(System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        public void Update_Verweis(int VerweisID, string verweisAuf)
        {
            try
            {
                // Only aVerweisAuf is rewritten. The owning file stays the same.
                dbConn.UpdateValues("benutzerdefiniertenorm_verweise",
                                    "VerweisID=" + VerweisID,
                                    new Parameter("aVerweisAuf",verweisAuf) );
            }
            catch(System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        #endregion

        #region Satztypen

        private void Lade_Satztypen()
        {
            Satztypen.Clear();
            // An aInformation value stored as null is read back through GetString. What
            // DataReaderEx returns for it is decided there.
            using (DataReaderEx dr  = dbConn.getResultReaderEx("SELECT bs.SatztypID,bs.aSatztyp, bs.aInformation " + 
                "FROM BenutzerdefinierteNorm_Satztypen bs " +
                "WHERE bs.DateinameID =" + dateinameID))
            { 
                while(dr.Read())
                {
                    Satztypen.Add(new DatenSatztyp(dr.GetString("aSatztyp"),dr.GetString("aInformation"), dr.GetInt32("SatztypID")));
                }
            }
        }

        public int Insert_Satztyp(string satztyp, string information)
        {
            // Only an exactly empty string becomes null. For example, "" is stored as null, while
            // " " is stored unchanged.
            if(information == "") information = null;
            try
            {
                // The new record type is attached to the current file id, and its generated
                // SatztypID is returned.
                int satztypID = dbConn.InsertValues_ID("benutzerdefiniertenorm_satztypen",
                                        new Parameter("aSatztyp", satztyp),
										new Parameter("aInformation", information),
                                        new Parameter("DateinameID", dateinameID));

                return satztypID;
            }
            catch(System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        public void Delete_Satztyp(int satztypID)
        {
            try
            {
                dbConn.BeginTransaction();
                // Removes a single record type by its own id within its own transaction.
                dbConn.nonquery("DELETE FROM benutzerdefiniertenorm_satztypen WHERE SatztypID = " + satztypID);
                dbConn.Commit();
            }
            catch(System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        public void Update_Satztyp(int satztypID, string satztyp, string information)
        {
            // Uses the same empty-to-null rule as Insert_Satztyp, so clearing the text in an edit
            // stores null.
            if(information == "") information = null;
            try
            {
                dbConn.UpdateValues("benutzerdefiniertenorm_satztypen",
                                    "SatztypID=" + satztypID,
                                    new Parameter("aSatztyp", satztyp),
                                    new Parameter("aInformation", information));
            }
            catch(System.Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }
        #endregion
    }
}
