/*
 * Represents one row of the ZuordnungLagerbuchungselektion table, which ties an inventory ID and
 * an article to quantities and to a source and a target storage location, area and place. An
 * instance is either filled from an existing row by its key through Load, or preset from a
 * Lagerbuchungselektion's six location IDs plus an inventory ID and then written with Insert,
 * after which Update writes changes back under the key Insert returned. All database work goes
 * through the connection of the user passed to the constructor. Each write runs in its own
 * transaction, which is rolled back on any exception before that exception is thrown on. The
 * static delete methods need no instance and remove either every row of one inventory or a single
 * row.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Linq;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace InventurModul
{
    public class ZuordnungLagerbuchungselektion : IZuordnungSelektion
    {
        #region felder
        Benutzerverwaltung.User user;
        /// <summary>
        /// Taken from the user in the base constructor, which every other constructor chains to, so
        /// it is set before Load or any write runs.
        /// </summary>
        DatabaseLibrary.DB_Connection dbConn;
        #endregion

        #region objektinterne variablen
        /// <summary>
        /// Primary key: it stays 0 until Load sets it or Insert stores the generated key, and
        /// Update and ZuordnungsID both depend on it.
        /// </summary>
        public int ZuordnungLagerbuchungselektionID;
        public int InventurID;
        /// <summary>
        /// artikelNummer and artikelBez are filled from the varianten table by Load only; Insert
        /// and Update never write them.
        /// </summary>
        public string artikelNummer;
        public string artikelBez;
        public int artikelID;
        public decimal menge;
        public decimal umlagerungsmenge;
        public int ausgangsLagerOrtID;
        public int ausgangsLOBereichID;
        public int ausgangsLOPlatzID;
        public int ziellagerOrtID;
        public int zielLOBereichID;
        public int zielLOPlatzID;
        #endregion

        #region interface impl
        public int ZuordnungsID
        {
            get { return ZuordnungLagerbuchungselektionID; }
        }
        #endregion

        #region kostruktoren
        public ZuordnungLagerbuchungselektion(Benutzerverwaltung.User user)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
        }

        /// <summary>
        /// Loads at once, so a missing row or article surfaces as an ApplicationException from this
        /// constructor.
        /// </summary>
        public ZuordnungLagerbuchungselektion(Benutzerverwaltung.User user, int zuordID)
            : this(user)
        {
            this.Load(zuordID);
        }

        /// <summary>
        /// Copies only the inventory ID and the six location IDs; artikelID, menge,
        /// umlagerungsmenge and the key remain 0 until the caller sets them and Insert runs.
        /// </summary>
        public ZuordnungLagerbuchungselektion(Benutzerverwaltung.User user, Lagerbuchungselektion selekt, int inventurID)
            : this(user)
        {
            this.InventurID = inventurID;
            this.ausgangsLagerOrtID = selekt.ausgangsLagerOrtID;
            this.ausgangsLOBereichID = selekt.ausgangsLOBereichID;
            this.ausgangsLOPlatzID = selekt.ausgangsLOPlatzID;
            this.ziellagerOrtID = selekt.ziellagerOrtID;
            this.zielLOBereichID = selekt.zielLOBereichID;
            this.zielLOPlatzID = selekt.zielLOPlatzID;
        }
        #endregion

        private void Load(int zuordID)
        {
            try
            {
                // The assignment row is read first because the second query needs its artikelID.
                using (IDataReaderEx dr = dbConn.getResultReaderEx(
                    "select * from ZuordnungLagerbuchungselektion where ZuordnungLagerbuchungselektionID="+zuordID))
                {
                    if (!dr.Read())
                    {
                        // This not-found exception is caught below and replaced by the same
                        // message, so a caller sees one error for a missing row, a failed query or
                        // a failed cast, for instance an (int) cast of a NULL column.
                        throw new ApplicationException(Sprachtools.Translate(
                          "Fehler beim Laden der Zuordnungselektionsvorgabe #{0} aufgetreten.", zuordID));
                    }
                    this.ZuordnungLagerbuchungselektionID = zuordID;
                    this.InventurID = (int)dr["InventurID"];
                    this.artikelID = (int)dr["artikelID"];
                    this.menge = (decimal)dr["menge"];
                    this.umlagerungsmenge = (decimal)dr["umlagerungsmenge"];
                    this.ausgangsLagerOrtID = (int)dr["AusgangsLagerOrtID"];
                    this.ausgangsLOBereichID = (int)dr["AusgangsLOBereichID"];
                    this.ausgangsLOPlatzID = (int)dr["AusgangsLOPlatzID"];
                    this.ziellagerOrtID = (int)dr["ZiellagerOrtID"];
                    this.zielLOBereichID = (int)dr["ZielLOBereichID"];
                    this.zielLOPlatzID = (int)dr["ZielLOPlatzID"];                    
                }                
            }
            catch (Exception)
            {
                // The caught exception is discarded; only the requested ID reaches the message.
                throw new ApplicationException(Sprachtools.Translate(
                   "Fehler beim Laden der Zuordnungselektionsvorgabe #{0} aufgetreten.", zuordID));
            }
                        
            try
            {
                // Looks up the number and description of the variant whose ID is the loaded
                // artikelID; a missing variant gives the second load error.
                using (IDataReaderEx dr1 = dbConn.getResultReaderEx(
                    "select aArtikelNummer,aBez from varianten where variantenID='" + this.artikelID + "'"))
                {
                    if (!dr1.Read())
                    {
                        throw new ApplicationException(Sprachtools.Translate(
                         "Fehler beim Laden der Artikelnummer aus dem Basisartikel#'{0}' aufgetreten.", this.artikelID));
                    }
                    // Ordinals follow the select list: 0 is aArtikelNummer and 1 is aBez.
                    this.artikelNummer = dr1.GetString(0);
                    this.artikelBez = dr1.GetString(1);
                }
            }
            catch (Exception)
            {

                throw new ApplicationException(Sprachtools.Translate(
                   "Fehler beim Laden der Artikelnummer aus dem Basisartikel#'{0}' aufgetreten.", artikelID));
            }
        }

        public void Insert()
        {
            try
            {
                dbConn.BeginTransaction();
                // The generated key is stored in the field, which Update and ZuordnungsID use
                // afterwards.
                this.ZuordnungLagerbuchungselektionID = dbConn.InsertValues_ID("ZuordnungLagerbuchungselektion",
                    new DatabaseLibrary.Parameter("InventurID", this.InventurID),
                    new DatabaseLibrary.Parameter("artikelID", this.artikelID),
                    new DatabaseLibrary.Parameter("menge", this.menge),
                    new DatabaseLibrary.Parameter("umlagerungsmenge", this.umlagerungsmenge),
                    new DatabaseLibrary.Parameter("AusgangsLagerOrtID", this.ausgangsLagerOrtID),
                    new DatabaseLibrary.Parameter("AusgangsLOBereichID", this.ausgangsLOBereichID),
                    new DatabaseLibrary.Parameter("AusgangsLOPlatzID", this.ausgangsLOPlatzID),
                    new DatabaseLibrary.Parameter("ZiellagerOrtID", this.ziellagerOrtID),
                    new DatabaseLibrary.Parameter("ZielLOBereichID", this.zielLOBereichID),
                    new DatabaseLibrary.Parameter("ZielLOPlatzID", this.zielLOPlatzID));
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        public void Update()
        {
            try
            {
                dbConn.BeginTransaction();
                // Matches by the current key, so the object must come from Load or a completed
                // Insert; all ten columns are overwritten with the field values.
                dbConn.UpdateValues("ZuordnungLagerbuchungselektion", "ZuordnungLagerbuchungselektionID="+this.ZuordnungLagerbuchungselektionID,
                    new DatabaseLibrary.Parameter("InventurID", this.InventurID),
                    new DatabaseLibrary.Parameter("artikelID", this.artikelID),
                    new DatabaseLibrary.Parameter("menge", this.menge),
                    new DatabaseLibrary.Parameter("umlagerungsmenge", this.umlagerungsmenge),
                    new DatabaseLibrary.Parameter("AusgangsLagerOrtID", this.ausgangsLagerOrtID),
                    new DatabaseLibrary.Parameter("AusgangsLOBereichID", this.ausgangsLOBereichID),
                    new DatabaseLibrary.Parameter("AusgangsLOPlatzID", this.ausgangsLOPlatzID),
                    new DatabaseLibrary.Parameter("ZiellagerOrtID", this.ziellagerOrtID),
                    new DatabaseLibrary.Parameter("ZielLOBereichID", this.zielLOBereichID),
                    new DatabaseLibrary.Parameter("ZielLOPlatzID", this.zielLOPlatzID));
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        public static void DeleteZuordnung(Benutzerverwaltung.User user, int id)
        {
            DatabaseLibrary.DB_Connection dbConn = user.Datenbankverbindung; 
            try
            {
                dbConn.BeginTransaction();
                // Although the parameter is called id, it is compared to InventurID, so every
                // assignment row of that inventory is removed in one transaction.
                dbConn.nonquery("delete from ZuordnungLagerbuchungselektion where InventurID="+id);
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// loescht eine zuordnung eines artikeltyps zur elektion
        /// </summary>
        public static void DeleteZuordnungEinzeln(Benutzerverwaltung.User user, int id)
        {
            DatabaseLibrary.DB_Connection dbConn = user.Datenbankverbindung;
            try
            {
                dbConn.BeginTransaction();
                // Removes only the row with this key and leaves the other rows of the same
                // inventory.
                dbConn.nonquery("delete from ZuordnungLagerbuchungselektion where ZuordnungLagerbuchungselektionID=" + id);
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }
        #region IZuordnungSelektion Members


        /// <summary>
        /// Interface entry point: the flag is ignored and the call goes to the static single-row
        /// delete with the same user and id.
        /// </summary>
        public void DeleteZuordnungEinzeln(Benutzerverwaltung.User user, int id, bool frominterface)
        {
            DeleteZuordnungEinzeln(user, id);
        }
        #endregion
    }
}
