/*
 * AnlageTeil holds one row of the AnlageTeile table: purchase, sale and construction data for a
 * part of an Anlagengut, plus its supplier and its AkVeränderung. An instance is either created
 * for an Anlagengut (ID 0, IsNew set) or read from the database by ID through Load. Save checks
 * the dates and then inserts or updates the row inside one transaction on the current user's
 * connection. Edits by several users are coordinated through a DataRowLocker that is created on
 * first use. QueryEditmode takes the edit lock and reloads the row, and Delete calls QueryEditmode
 * before it removes the row.
 */
using WindowsControlLibrary;
using System;
using AnlagenBuchhaltung.AnlagenGüter;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WaWi.Geschäftspartner;
using AnlagenBuchhaltung.AnlageTeile;

namespace AnlagenBuchhaltung.AnlageTeile
{

    #region Class AnlageTeil
    /// <summary>
    /// Implements the record interfaces over a single AnlageTeile row. Modified and IsNew are plain
    /// flags: only Save, Reject and the setters change them.
    /// </summary>
    public class AnlageTeil : ILockableDatensatz, IDatensatz, IDatabaseRow
    {
        
        /// <summary>
        /// Key of the row. It stays 0 until Load or the insert in Save assigns it.
        /// </summary>
        int anlageTeileID;
        int anlagengutID;
        string aBezeichnung;
        DatabaseLibrary.ZephirDate dateKaufdatum;
        DatabaseLibrary.ZephirDate dateVerkaufsdatum;
        decimal einkaufspreis;
        decimal verkaufspreis;
        decimal ank;
        decimal preisnachlass;
        DatabaseLibrary.ZephirDate dateBaubeginn;
        DatabaseLibrary.ZephirDate dateBauende;
        string belegNr;

        bool deleted;
        bool isnew;
        bool modified;
        
        /// <summary>
        /// Save reads AkVeränderung.ID, so this must be set before saving a new part.
        /// </summary>
        AkVeränderung akVeränderung;
        User user;
        DB_Connection dbConn;
        /// <summary>
        /// Created lazily by RowVersionInfo and replaced on every Load.
        /// </summary>
        DataRowLocker rowVersionInfo;
        WaWi.Geschäftspartner.Lieferant lieferant;
        /// <summary>
        /// The ID is kept separately from the Lieferant object, so the supplier can be loaded
        /// lazily and Save only needs the ID.
        /// </summary>
        int lieferantID;
        public static readonly char[] Separators = {'\\', '/', '.'};
        #region Constructors for new AnlageTeil
        /****************************************************
        /* Konstruktoren für einen neuen Anlagengut
------------*******************************************
Wird ein neuer AnlageTeil erzeugt, muss dies als
Parameter ein Anlagengut spezifiziert werden. */
/// <summary>  Creates new AnlageTeil for given Anlagengut
/// </summary>
/// <param name="gut">Gut, für das der AnlageTeil erzeugt werden soll</param>
        public AnlageTeil(AnlagenGüter.Anlagengut gut)
        {
            // The connection comes from the current user. ID 0 together with IsNew makes the first
            // Save an insert.
            dbConn = User.Current.Datenbankverbindung;
            anlageTeileID = 0;
            anlagengutID = gut.ID;
            IsNew = true;

        }
        #endregion
        #region Constructor to load an existing AnlageTeil

        public AnlageTeil(int id)
        {

            user = User.Current;
            dbConn = User.Current.Datenbankverbindung;

            // With id 0 nothing is loaded, the fields keep their defaults and IsNew stays false.
            if (id != 0)
            {
                Load(id);
            }
        }



        public DateTime BeginnAbschreibung
        {
            // A part with a construction end starts depreciation at that date, otherwise at the
            // purchase date. The time of day is dropped in both cases.
            get { return (DateBauende != null ? DateBauende.Date : DateKaufdatum.Date).Date; }
        }

        #endregion
        #region Lieferant
        public WaWi.Geschäftspartner.Lieferant Lieferant
        {
            get
            {
                // The supplier object is built from the stored ID on first access and cached after
                // that.
                if (lieferant == null && lieferantID.IsValidID())
                {
                    lieferant = new WaWi.Geschäftspartner.Lieferant(lieferantID);
                }
                return lieferant;
            }
            set
            {
                lieferant = value;
                // The ID is updated together with the object, so Save writes the supplier that was
                // assigned here.
                lieferantID = value.GetNullSafeID();
            }
        }
        #endregion
        public AkVeränderung AkVeränderung
        {
            get { return akVeränderung; }
            set { akVeränderung = value; }
        }

        //The DataRowLocker is necessary because of Mutiuser operating.
        public DataRowLocker RowVersionInfo
        {
            get
            {
                if (rowVersionInfo == null)
                {

                    // Built only once, on first access, unless Load replaces it.
                    rowVersionInfo = CreateDataRowLocker();
                }
                return rowVersionInfo;
            }
        }

        #region Bezeichnung Kaufdatum
/*****************************************
         * Daten
         ***************************************/
/// <summary>  Bezeichnung des Anlagegutes
/// </summary>
        public string Bezeichnung
        {
            get {return aBezeichnung; }
            set { aBezeichnung = value; }
        }

/// <summary>  Einkaufspreis des Anlageteils
/// </summary>
        public decimal Einkaufspreis 
        {
            get { return einkaufspreis; }
            set { einkaufspreis = value; }
        }

/// <summary>  Anschaffungsnebenkosten (optional)
/// </summary>
        public decimal Anschaffungsnebenkosten
        {
            get { return ank; }
            set { ank = value; }
        }
/// <summary>  Verkaufspreis (optional)
/// </summary>
        public decimal Verkaufspreis 
        {
            get { return verkaufspreis; }
            set { verkaufspreis = value; }
        }

/// <summary>  Nachlass auf EK-Preis (optional)
/// </summary>
        public decimal Preisnachlass
        {
            get { return preisnachlass; }
            set { preisnachlass = value; }
        }


/// <summary>  Nettoeinkaufswert (= Einkauf + ANK - Rabatt)
/// </summary>
        public decimal EffektiverPreis { get  {return einkaufspreis + ank - preisnachlass; } }

        public string BelegNr
        {
            get { return belegNr; }
            set { belegNr = value; }
         }
/// <summary>  Datum des Kaufs, muss gesetzt werden.
/// </summary>
        public DatabaseLibrary.ZephirDate DateKaufdatum
        {
            get { return dateKaufdatum; }
            set { dateKaufdatum = value; }
        }

/// <summary>  Datum des Verkaufs (optional)
/// </summary>
        public DatabaseLibrary.ZephirDate DateVerkaufsdatum
        {
            get { return dateVerkaufsdatum; }
            set { dateVerkaufsdatum = value; }
        }

/// <summary>  Datum des Baubeginns (optional)
/// </summary>
        public DatabaseLibrary.ZephirDate DateBaubeginn
        {
            get { return dateBaubeginn; }
            set { dateBaubeginn = value; }
        }

/// <summary>  Datum des Bauendes (optional)
/// </summary>
        public DatabaseLibrary.ZephirDate DateBauende
        {
            get { return dateBauende; }
            set { dateBauende = value; }
        }

        #endregion
        private void Load(int id)
        {
            // The id is an int, so the formatted statement can only contain a number.
            string sql = string.Format("SELECT * FROM AnlageTeile WHERE AnlageTeileID={0}", id);
            if (dbConn != null)
            {
                using (IDataReaderEx reader = dbConn.getResultReaderEx(sql))
                {
                    // A missing row raises a translated ApplicationException and leaves the fields
                    // unchanged.
                    if (!reader.Read())
                        throw new ApplicationException(Sprachtools.Translate("AnlageTeil wurde nicht gefunden!"));
                    anlageTeileID = id;
                    // Several column names differ from the field names (anlagegutID,
                    // dateVerkaufdatum). They must stay in step with the parameter names used in
                    // Save.
                    anlagengutID = reader.GetNullsafeInt("anlagegutID");
                    aBezeichnung = reader.GetString("aBezeichnung");
                    dateKaufdatum = reader.GetZephirDate("dateKaufdatum");
                    dateVerkaufsdatum = reader.GetZephirDate("dateVerkaufdatum");
                    einkaufspreis = reader.GetDecimal("fpEinkaufspreis");
                    verkaufspreis = reader.GetDecimal("fpVerkaufspreis");
                    ank = reader.GetDecimal("fpANK");
                    preisnachlass = reader.GetDecimal("fpPreisnachlass");
                    dateBaubeginn = reader.GetZephirDate("dateBaubeginn");
                    dateBauende = reader.GetZephirDate("dateBauende");
                    lieferantID = reader.GetNullsafeInt("lieferantID");
                    belegNr = reader.GetString("BelegNr");
                    // The stored type ID is resolved to an AkVeränderung object through
                    // AkVeränderung.GetByID.
                    AkVeränderung = AnlageTeile.AkVeränderung.GetByID(reader.GetInt32("artAkVeraenderungID"));
                   }
            }
            // Runs even when dbConn is null, so the row still gets a locker for its ID.
            rowVersionInfo = CreateRowVersionInfo();
        }

        #region ILockableDatensatz Members
        public int ID
        {
            get { return anlageTeileID; }
        }
        #region IDatensatz Members

        public bool Modified
        {
            get { return modified; }
            set { modified = value; }
        }

        public void SetModified()
        {
            modified = true;
        }

        public bool IsNew
        {
            get { return isnew; }
            set { isnew = value; }
        }

        /// <summary>
        /// Only clears the flags. Values changed through the setters are not restored.
        /// </summary>
        public void Reject()
        {
            modified = false;
            isnew = false;
        }
        #endregion

        #region IDeletable
        public bool Deleted
        {
            get { return deleted; }
        }

        public void Delete()
        {
            // Throws if another user is editing the row, and in that case nothing is deleted.
            QueryEditmode();
            try
            {
            dbConn.nonquery("delete from AnlageTeile where AnlageTeileID = " + ID.ToString());
                deleted = true;
            }
            catch (ZephirConstraintException)
            {
                deleted = false;
                throw new ApplicationException(Sprachtools.Translate("Das Anlageteil kann nicht gelöscht werden"));
            }
        }
        #endregion
        #endregion


        #region methods
        public void Save()
        {

            // Both date checks run before any database work, so an invalid order never opens a
            // transaction.
            if (DateBaubeginn > DateBauende)
            {
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Datum Bauende darf nicht vor Datum Baubeginn liegen."));
            }
            if (DateKaufdatum > DateVerkaufsdatum)
            {
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Datum Verkauf darf nicht vor Datum Einkauf liegen."));
            }
            // The connection is fetched again, so the save uses the connection of the user who is
            // current at the time of saving.
            dbConn = User.Current.Datenbankverbindung;
            try
            {
                dbConn.BeginTransaction();
                // The parameter names are the column names of AnlageTeile. The two foreign-key IDs
                // are passed through DB_Connection.NullsafeInt.
                Parameter[] values = {
                         new Parameter("AnlagegutID", DB_Connection.NullsafeInt(anlagengutID)),
                         new Parameter("aBezeichnung", aBezeichnung),
                         new Parameter("dateKaufdatum", dateKaufdatum),
                         new Parameter("dateVerkaufdatum", dateVerkaufsdatum),
                         new Parameter("fpVerkaufspreis", verkaufspreis),
                         new Parameter("fpEinkaufspreis", einkaufspreis),
                         new Parameter("fpANK", ank),
                         new Parameter("fpPreisnachlass", preisnachlass),
                         new Parameter("dateBaubeginn", dateBaubeginn),
                         new Parameter("dateBauende", dateBauende),
                         new Parameter("lieferantID", DB_Connection.NullsafeInt(lieferantID)),
                         new Parameter("BelegNr", belegNr),
                         new Parameter("ArtAkVeraenderungID", AkVeränderung.ID)
                     };
                if (IsNew)
                {
                    // The insert returns the generated key, which becomes this part's ID.
                    anlageTeileID = dbConn.InsertValues_ID("AnlageTeile", values);
                    QueryEditmode();
                }
                else
                {
                    // An existing row is matched by its key.
                    dbConn.UpdateValues("AnlageTeile", "AnlageTeileID =" + ID.ToString(), values);
                }
                dbConn.Commit();
                // The flags are cleared only after the commit succeeds, so a failed save keeps
                // them as they were.
                IsNew = false;
                modified = false;
            }
            catch (Exception e)
            {
                // Any failure rolls back the whole transaction and is rethrown as an
                // ApplicationException that carries only the original message.
                dbConn.Rollback();
                throw new ApplicationException(e.Message);
            }

        } 

        #endregion

        #region IDatabaseRow Members

        /// <summary>
        /// The condition uses ||, so it returns null only when there is no current user and the ID
        /// is 0. A new part with a logged-in user gets a locker for ID 0.
        /// </summary>
        public DataRowLocker CreateRowVersionInfo()
        {
            if (User.Current != null || anlageTeileID != 0)
            {
                return new DataRowLocker(User.Current, "AnlageTeile", "AnlageTeileID", anlageTeileID);
            }
            else
            {
                return null;
            }
        }

        #endregion
        /// <summary>
        /// Builds the same locker as CreateRowVersionInfo with the same condition. This is the
        /// variant the RowVersionInfo property uses.
        /// </summary>
        public DataRowLocker CreateDataRowLocker()
        {
            if (User.Current != null || anlageTeileID != 0)
            {
                return new DataRowLocker(User.Current, "AnlageTeile", "AnlageTeileID", anlageTeileID);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// A new part returns false without locking. For a stored part, a granted lock is followed
        /// by a reload, so editing starts from the values currently in the database.
        /// </summary>
        public bool QueryEditmode() //Zum Schreiben
        {
            try
            {
                if (IsNew)
                {
                    return false;
                }
                else
                {
                    // The locker is taken from the RowVersionInfo property, so a part that was
                    // never loaded gets one created on first use.
                    if (RowVersionInfo.QueryEditmode())
                    {
                        Load(this.ID);
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }

            }
            catch (WindowsControlLibrary.EditmodeFailedException e)
            {
                // The message names the user who already holds the edit lock.
                throw new System.ApplicationException(Sprachtools.Translate("Das Anlageteil kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", e.User.VollName));
            }
        }

        public bool Editiermodus
        {
            // Reports the state of the locker, which is created here if it does not exist yet.
            get { return RowVersionInfo.Editiermodus; }
        }

        public void LeaveEditmode()
        {
            // Releases the edit lock through the same locker that QueryEditmode uses.
            RowVersionInfo.LeaveEditmode();
        }
    }
    #endregion
}
