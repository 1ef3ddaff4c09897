/*
 * Represents one row of the table vertreterbelege, keyed by BelegeID, holding sales, gross profit,
 * booking and payment dates, position data and the booked and closed flags. The constructors
 * either load an existing row by id, insert a new row holding only VertreterID and keep its
 * generated id, or copy values from a ZephirDataRow. Property setters change only memory: Save
 * writes every column back, while Save_Verbucht and Save_Abschluss update a single column each.
 * The Modified, IsNew and Deleted flags track state; setters never raise Modified themselves, so
 * callers use SetModified, and Reject removes a row that was inserted but never saved.
 */
using System;
using System.Text;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using System.Windows.Forms;
using WindowsControlLibrary;

using ProvisionsgruppenModul;
namespace WaWi.Geschäftspartner.ProvisionsgruppenModul
{
    public class VertreterBelege : IDatabaseRow
    {
        #region member
        /// <summary>
        /// Connection used by every read and write of this object, taken from the user or from the
        /// passed Vertreter depending on the constructor.
        /// </summary>
        public readonly DB_Connection dbConn;


        private User user;
        /// <summary>
        /// Set by the inserting constructor and cleared by Save or Reject; no property setter
        /// touches it.
        /// </summary>
        private bool modified = false;
		private bool deleted = false;
        /// <summary>
        /// True only between the inserting constructor and the first successful Save; Reject uses
        /// it to decide whether the inserted row must be deleted again.
        /// </summary>
        private bool isnew = false;



        /// <summary>
        /// Primary key BelegeID, used in the WHERE clause of every update and of the delete.
        /// </summary>
        int vertreterbelegeID;

        int fremdID;
        int vertreterID;

        bool abgeschlossen;
        int belegnummer;
        int positionsnummer;
        PositionTyp positionTyp;
        decimal umsatz = 0.00M;
        decimal rohgewinn = 0.00M;
        string objekt;
        ZephirDate datebuchung;
        ZephirDate zahlungsdatum;
        bool verbucht;
        ZuweisungsHerkunft herkunft;
        int anteil;
        int ursprBelegID;
        int vertreterKonditionID;

        /// <summary>
        /// Cache for the Kondition property, filled on first access.
        /// </summary>
        VertreterKonditionen kondition;


        public bool Abgeschlossen
        {
            get { return abgeschlossen; }
            set { abgeschlossen = value; }
        }
        #endregion
        #region access
        public int ID
        {
            get { return vertreterbelegeID; }
        }
        public int FremdID
        {
            get { return fremdID; }
            set { fremdID = value; }
        }

        public int UrsprBelegID
        {
            get { return ursprBelegID; }
            set { ursprBelegID = value; }
        }

        public int VertreterKonditionID
        {
            get { return vertreterKonditionID; }
            set { vertreterKonditionID = value; }
        }

        public decimal Umsatz
        {
            get { return umsatz; }
            set { umsatz = value; }
        }
        public decimal Rohgewinn
        {
            get { return rohgewinn; }
            set { rohgewinn = value; }
        }
        public PositionTyp PositionTyp
        {
            get { return positionTyp; }
            set { positionTyp = value; }
        }

        /// <summary>
        /// Loads the condition lazily through User.Current, not through this object's user. With
        /// VertreterKonditionID 0 it returns null; with 5 it builds the object once and keeps it,
        /// so a later change of VertreterKonditionID does not replace the cached object.
        /// </summary>
        public VertreterKonditionen Kondition
        {
            get
            {
                if (kondition == null && VertreterKonditionID != 0)
                    kondition = new VertreterKonditionen(User.Current, VertreterKonditionID);

                return kondition;
            }
        }
        public int Belegnummer
        {
            get { return belegnummer; }
            set { belegnummer = value; }
        }

        public string Objekt
        {
            get { return objekt; }
            set { objekt = value; }
        }

        
        public ZephirDate Datebuchung
        {
            get { return datebuchung; }
            set { datebuchung = value; }
        }

        public ZephirDate Zahlungsdatum
        {
            get { return zahlungsdatum; }
            set { zahlungsdatum = value; }
        }

        
        public int Positionsnummer
        {
            get { return positionsnummer; }
            set { positionsnummer = value; }
        }

        public bool Verbucht
        {
            get { return verbucht; }
            set { verbucht = value; }
        }

        public ZuweisungsHerkunft Herkunft
        {
            get { return herkunft; }
            set { herkunft = value; }
        }

        public int Anteil
        {
            get { return anteil; }
            set { anteil = value; }
        }

        /// <summary>
        /// Stays null for objects built by the two constructors that take a Vertreter together with
        /// an id or a data row, because they never assign user.
        /// </summary>
        public User User
        {
            get { return user; }
            set { user = value; }
        }
        public int VertreterID
        {
            get { return vertreterID; }
            set { vertreterID = value; }
        }
        public bool IsNew
        {
            get { return isnew; }
        }
        public bool Deleted
        {
            get { return deleted; }
        }
        public bool Modified
        {
            get
            {
                return modified;
            }
            set { modified = value; }
        }
        public void SetModified()
        {
            modified = true;
        }

              


        #endregion
        #region constructor

        /// <summary>
        /// Reads the row right away; an id with no matching row throws from Load, so no half-filled
        /// object is returned.
        /// </summary>
        public VertreterBelege(User user, int vertreterbelegeID)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.vertreterbelegeID = vertreterbelegeID;
            this.Load();
        }

        /// <summary>
        /// The INSERT runs immediately with only VertreterID, so the row exists in the database
        /// before Save fills the other columns; isnew marks it so that Reject can remove it again.
        /// </summary>
        public VertreterBelege(Vertreter vertreter)
        {
            this.user = vertreter.User;
            this.vertreterID = vertreter.ID;
            this.dbConn = vertreter.dbConn;

            this.vertreterbelegeID = dbConn.InsertValues_ID("vertreterbelege",
                new Parameter("VertreterID", vertreter.ID)
            );
            this.isnew = true;
            this.modified = true;
        }

        public VertreterBelege(Vertreter vertreter, int vertreterbelegeID)
        {
            this.vertreterID = vertreter.ID;
            this.dbConn = vertreter.dbConn;
            this.vertreterbelegeID = vertreterbelegeID;

            Load();
        }

        /// <summary>
        /// The id is not set before Load, so it comes only from the row's BelegeID column.
        /// </summary>
        public VertreterBelege(Vertreter vertreter, ZephirDataRow zdrVertreterbeleg)
        {
            this.vertreterID = vertreter.ID;
            this.dbConn = vertreter.dbConn;

            this.Load(zdrVertreterbeleg);
        }


        #endregion
        #region methods
        

        /// <summary>
        /// Reads all columns of the row with the current id and overwrites every field. This column
        /// list must stay in step with Load(ZephirDataRow) and with Save.
        /// </summary>
        private void Load()
        {
            using (IDataReaderEx dr = this.dbConn.getResultReaderEx("SELECT * FROM vertreterbelege WHERE BelegeID=" + this.vertreterbelegeID.ToString()))
            {

                // No row for the id ends in a translated ApplicationException rather than an
                // object filled with defaults.
                if (!dr.Read())
                {
                    throw new System.ApplicationException(Sprachtools.Translate("Der Vertreterbeleg Nr. \"{0}\" konnte nicht gefunden werden.", this.vertreterbelegeID));

                }


                this.belegnummer = dr.GetInt32("Belegnummer");
                this.positionsnummer = dr.GetInt32("Positionsnummer");
                // The stored integers are turned back into PositionTyp and ZuweisungsHerkunft
                // objects by their GetByID lookups; Save casts positionTyp back to int.
                this.positionTyp = PositionTyp.GetByID(dr.GetInt32("ePositionTyp"));
                this.herkunft = ZuweisungsHerkunft.GetByID(dr.GetInt32("eHerkunft"));

                this.umsatz = dr.GetDecimal("fpUmsatz");
                this.rohgewinn = dr.GetDecimal("fpRohgewinn");
                this.datebuchung = dr.GetZephirDate("dateBuchung");
                this.zahlungsdatum = dr.GetZephirDate("datezahlung");
                this.abgeschlossen = dr.GetBoolean("bAbgeschlossen");
                this.verbucht = dr.GetBoolean("bVerbucht");
                this.objekt = dr.GetString("aObjekt");
                this.anteil = dr.GetInt32("Anteil");

                // FremdID, UrsprBelegID and VertreterKonditionID are read with GetNullsafeInt, the
                // counterpart of the NullsafeInt conversion Save applies to them.
                this.fremdID = dr.GetNullsafeInt("FremdID");
                this.vertreterID = dr.GetInt32("VertreterID");
                this.vertreterbelegeID = dr.GetInt32("BelegeID");                
                this.ursprBelegID = dr.GetNullsafeInt("UrsprBelegID");
                this.vertreterKonditionID = dr.GetNullsafeInt("VertreterKonditionID");

            }

        }

        /// <summary>
        /// Same mapping as Load(), taken from an already fetched row instead of a new query.
        /// </summary>
        private void Load(ZephirDataRow Zdr)
        {
            if(Zdr==null)
            {
                // Called from the row constructor, the id field is still 0 here, so the message
                // shows 0.
                throw new System.ApplicationException(Sprachtools.Translate("Der Vertreterbeleg Nr. \"{0}\" konnte nicht gefunden werden.", this.vertreterbelegeID));

            }
            this.belegnummer = Zdr.GetInt32("Belegnummer");
            this.positionsnummer = Zdr.GetInt32("Positionsnummer");
            this.positionTyp = PositionTyp.GetByID(Zdr.GetInt32("ePositionTyp"));
            this.herkunft = ZuweisungsHerkunft.GetByID(Zdr.GetInt32("eHerkunft"));

            this.umsatz = Zdr.GetDecimal("fpUmsatz");
            this.rohgewinn = Zdr.GetDecimal("fpRohgewinn");
            this.datebuchung = Zdr.GetZephirDate("dateBuchung");
            this.zahlungsdatum = Zdr.GetZephirDate("datezahlung");
            this.abgeschlossen = Zdr.GetBoolean("bAbgeschlossen");
            this.verbucht = Zdr.GetBoolean("bVerbucht");
            this.objekt = Zdr.GetString("aObjekt");
            this.anteil = Zdr.GetInt32("Anteil");

            this.fremdID = Zdr.GetNullsafeInt("FremdID");
            this.vertreterID = Zdr.GetInt32("VertreterID");
            this.vertreterbelegeID = Zdr.GetInt32("BelegeID");
            this.ursprBelegID = Zdr.GetNullsafeInt("UrsprBelegID");
            this.vertreterKonditionID = Zdr.GetNullsafeInt("VertreterKonditionID");

        }

        /// <summary>
        /// Writes every column of the row in one UPDATE by BelegeID, whether or not it was changed.
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.UpdateValues("vertreterbelege",
                    "BelegeID=" + vertreterbelegeID.ToString(),
                    new Parameter("VertreterID", DB_Connection.NullsafeInt(vertreterID))
                    , new Parameter("Belegnummer", belegnummer)
                    , new Parameter("Positionsnummer", positionsnummer)
                    , new Parameter("ePositionTyp", (int)positionTyp)
                    , new Parameter("aObjekt", objekt)
                    , new Parameter("FremdID", DB_Connection.NullsafeInt(fremdID))
                    , new Parameter("UrsprBelegID", DB_Connection.NullsafeInt(ursprBelegID))
                    , new Parameter("VertreterKonditionID", DB_Connection.NullsafeInt(vertreterKonditionID))
                    , new Parameter("bVerbucht", verbucht)
                    , new Parameter("eHerkunft", herkunft)
                    , new Parameter("bAbgeschlossen", abgeschlossen)
                    , new Parameter("Anteil", this.Anteil)
                    , new Parameter("fpUmsatz", umsatz)
                    , new Parameter("fpRohgewinn", rohgewinn)
                    , new Parameter("dateBuchung", datebuchung)
                    , new Parameter("datezahlung", zahlungsdatum)
                );
                // Clearing isnew here means a later Reject no longer deletes the row.
                modified = false;
				isnew = false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        

        /// <summary>
        /// Sets bVerbucht to true only in the database; the verbucht field and the modified flag in
        /// memory stay as they were.
        /// </summary>
        public void Save_Verbucht()
        {
            try
            {
                dbConn.UpdateValues("vertreterbelege",
                    "BelegeID=" + vertreterbelegeID.ToString(),
                    new Parameter("bVerbucht", true));
                    
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Writes the current abgeschlossen value, so set Abgeschlossen before calling it; no other
        /// column is touched.
        /// </summary>
        public void Save_Abschluss()
        {
                dbConn.UpdateValues("vertreterbelege", 
                    "BelegeID=" + vertreterbelegeID.ToString(),
                    new Parameter("bAbgeschlossen", abgeschlossen));
        }

        /// <summary>
        /// The transaction is opened, committed or rolled back on User.Current's connection, while
        /// the DELETE runs through dbConn.
        /// </summary>
        public void Delete()
        {
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();                
                
                dbConn.nonquery("DELETE FROM vertreterbelege WHERE BelegeID=" + vertreterbelegeID.ToString());

                User.Current.Datenbankverbindung.Commit();
                // Deleted becomes true only after the commit has succeeded.
                deleted = true;
            }
            catch (Exception)
            {
                // After the rollback, the original exception is replaced by a translated message,
                // so its details do not reach the caller.
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Die Belegposition kann nicht gelöscht werden!"));
            }
        }

        /// <summary>
        /// Only a row inserted by the inserting constructor and never saved is deleted; for any
        /// other row the flag is cleared, but the changed values in memory are not reloaded.
        /// </summary>
        public void Reject()
        {
            if (isnew)
                Delete();
            modified = false;
        }

        #endregion
    }
}
