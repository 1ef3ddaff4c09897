/*
 * Represents one plant area record in the werkbereich table, tied to a row in bereiche that
 * supplies its display name. The parameterless constructor inserts a row with a fresh ID and
 * running number at once, so a new object already exists in the database; Save then updates that
 * row, Reject deletes it again, and SaveInsert writes a copy under a database-generated ID.
 * Loading works by number or by ID, and both need a bereiche row pointing back at the area.
 * Setters for number, match code, description and area cost report changes to a HistoryLogHelper,
 * which is saved, deleted or rejected together with the record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;
using PPS.Konstanten;
using PPS.Planung.Technologien.Logging;
using PPS.Betriebsmittel;

namespace PPS.Organisationseinheiten
{
    public class Werkbereich : AbstractDetaildatensatz, IOrganisationseinheitInterface, IWerkbereich, IDatensatz
    {
        /// <summary>
        /// Null means caching is off. When it is set, GetWerkbereich returns the same instance for
        /// each ID, so an edit made on it is seen by every caller holding it.
        /// </summary>
        private static Dictionary<int, Werkbereich> dictCacheWerkbereich;

        private User user;
        private DB_Connection dbConn;
        private HistoryLogHelper histLogHelper;
        private LaufnummerAlpha lfdnr;
        private PersonalModul.Unternehmensstruktur.Bereich bereich;
        /// <summary>
        /// isnew stays true from creation until Save, SaveInsert or Delete succeeds; Reject uses it
        /// to decide whether the row inserted by the constructor must be removed.
        /// </summary>
        private bool isnew, modified, deleted, standardwerkbereich;
        private int werkbereichID, bereichID;
        private decimal flächenKostenProQm;

        //Neuen Datensatz anlegen
        public Werkbereich()
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            isnew = true;
            modified = true;

            // The ID lookup, the running number and the insert share one transaction. On any
            // failure the rollback removes the partial insert, and only the message is passed on
            // in an ApplicationException.
            try
            {
                dbConn.BeginTransaction();
                angelegtAm = dbConn.GetDateTime();
                werkbereichID = dbConn.NextAvailableID("werkbereich", "WerkbereichID");

                lfdnr = new LaufnummerAlpha(NummerTyp.Werkbereich, "werkbereich", "aWerkbereichNummer");
                nummer = lfdnr.Nummer;

                // Only the ID, creation date and number are written here; the other columns get
                // their values from the later Save.
                dbConn.InsertValues("werkbereich",
                    new Parameter("WerkbereichID", werkbereichID),
                    new Parameter("dateErstelltAm", angelegtAm),
                    new Parameter("aWerkBereichNummer", nummer)
                    );

                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Runs the inserting constructor first so that ID is valid, then links both sides: this
        /// object keeps the Bereich, and the Bereich gets this ID and instance before its update
        /// call.
        /// </summary>
        public Werkbereich(PersonalModul.Unternehmensstruktur.Bereich bereich) : this()
        {
			BereichID = bereich.ID;
            Bereich = bereich;
			Bereich.WerkbereichID = ID;
			Bereich.Werkbereich = this;
			Bereich.update();
        }

        //Vorhandenen Datensatz über OrganisationseinheitNummer laden
        public Werkbereich(string OrganisationseinheitNummer)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            // The inner join with bereiche means an area that no bereiche row points at is
            // reported as not found; if several rows point at it, only the first row read is used.
            using (IDataReaderEx dr = dbConn.getResultReaderEx(
                "SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " werkbereich.*,werkbereich.WerkBereichID AS ID,bereiche.BereicheID "+
                "FROM werkbereich JOIN bereiche ON bereiche.WerkbereichID=werkbereich.WERKBEREICHID " +
                "WHERE aWerkBereichNummer=" + OrganisationseinheitNummer.ValueToDBValue()
                ))
            {

                if (!dr.Read()) throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Werkbereich wurde nicht gefunden!"));

                // Nummer is assigned through its property, which reports to History, so history is
                // switched off while the stored values are copied in.
                History.Enabled = false;
                werkbereichID = dr.GetInt32("werkbereichID");
                bereichID = dr.GetInt32("bereicheid");
                matchCode = dr.GetString("aMatchCode");
                Nummer = dr.GetString("aWerkBereichNummer");
                angelegtAm = dr.GetDateTime("dateErstelltAm");
                letzteÄnderung = dr.GetZephirDate("dateLetzteAenderung");
                beschreibungRTF = dr.GetString("aBeschreibung");
                werkbereichID = dr.GetNullsafeInt("ID");
                kstID = dr.GetNullsafeInt("KostenstelleID");
                ktrID = dr.GetNullsafeInt("KostentraegerID");
                standardwerkbereich = dr.GetBoolean("bStandardwerkbereich");
                flächenKostenProQm = dr.GetDecimal("fpFlaechenKostenProQm");
                History.Enabled = true;
            }
        }
        

        //Vorhandenen Datensatz über WerkBereichID laden
        public Werkbereich(int id)
        {            
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            werkbereichID = id;

            using (IDataReaderEx dr = dbConn.getResultReaderEx(
                "SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " werkbereich.*,werkBereich.WerkBereichID AS ID,bereiche.BereicheID "+
                "FROM werkbereich JOIN bereiche ON bereiche.WerkbereichID=werkbereich.WerkbereichID " +
                "WHERE werkbereich.WerkBereichID=" + id.ToString()
                ))
            {

                if (!dr.Read()) throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Werkbereich wurde nicht gefunden!"));

                History.Enabled = false;
                bereichID = dr.GetInt32("bereicheid");
                matchCode = dr.GetString("aMatchCode");
                Nummer = dr.GetString("aWerkBereichNummer");
                angelegtAm = dr.GetDateTime("dateErstelltAm");
                letzteÄnderung = dr.GetZephirDate("dateLetzteAenderung");
                beschreibungRTF = dr.GetString("aBeschreibung");
                werkbereichID = dr.GetNullsafeInt("ID");
                kstID = dr.GetNullsafeInt("KostenstelleID");
                ktrID = dr.GetNullsafeInt("KostentraegerID");
                standardwerkbereich = dr.GetBoolean("bStandardwerkbereich");
                flächenKostenProQm = dr.GetDecimal("fpFlaechenKostenProQm");
                History.Enabled = true;
            }
        }

		/// <summary>
		/// Setting true while caching is already on keeps the existing entries; setting false
		/// discards all cached instances, and later GetWerkbereich calls load fresh objects.
		/// </summary>
		public static bool CacheDataFromDB 
        {
            get { return dictCacheWerkbereich != null; }
            set 
            {
                if (!value && dictCacheWerkbereich != null)
                    dictCacheWerkbereich = null;
                else if (value && dictCacheWerkbereich == null)
                    dictCacheWerkbereich = new Dictionary<int, Werkbereich>();
            }
        }

        public int BereichID
        {
            get { return bereichID; }
            set { bereichID = value; }
        }

		public PersonalModul.Unternehmensstruktur.Bereich Bereich 
        {
			get 
            {
                // A BereichID of 0 means there is no linked area. Otherwise the Bereich is loaded
                // on first access and kept for later calls.
                if (bereichID == 0)
                    return null;                
				return bereich ?? (bereich = new PersonalModul.Unternehmensstruktur.Bereich(bereichID));
			}
			set { bereich = value; }
		}

        public int ID
        {
            get { return werkbereichID; }
        }

        public override string Bezeichnung
        {
            get {
                // The name comes from the linked Bereich; an area without one shows an empty
                // string, and ToString returns the same.
                if (Bereich != null)
                    return Bereich.Bezeichnung;           
                else
                    return "";
            }
        }

        public bool Standardwerkbereich
        {
            get { return standardwerkbereich; }
            set { standardwerkbereich = value; }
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
            get { return modified; }
        }

        public override DateTime AngelegtAm
        {
            get { return angelegtAm; }
        }

        public override ZephirDate LetzteÄnderung
        {
            get { return letzteÄnderung; }
        }

        public decimal FlächenKostenProQm
        {
            get { return flächenKostenProQm; }
            set 
            {
                // Zero is allowed. A negative value throws before any history entry is made, so
                // the old cost stays. Example: changing 12.50 to 15 logs an entry with old value
                // 12.50 and new value 15.
                if (value < 0) throw new ApplicationException(Sprachtools.Translate("Die Kosten pro m² Fläche dürfen nicht unter 0 liegen!"));
                History.AddEntry(new HistoryCheckEntry(flächenKostenProQm, value, WerkbereichKonstanten.PROPERTYNAME_FLAECHENKOSTEN)); 
                flächenKostenProQm = value; 
            }
        }

        public override string MatchCode
        {
            get { return base.MatchCode; }
            set { History.AddEntry(new HistoryCheckEntry(base.MatchCode, value, Konstanten.Konstanten.MATCHCODE_PROPNAME)); base.MatchCode = value; }
        }
        public override string BeschreibungRTF
        {
            get { return base.BeschreibungRTF; }
            set { History.AddEntry(new HistoryCheckEntry(base.BeschreibungRTF, value, WerkbereichKonstanten.PROPERTYNAME_BESCHREIBUNG)); base.BeschreibungRTF = value; }
        }
        public override string Nummer
        {
            get { return base.Nummer; }
            // Number changes go through AendereNummer instead of a generic check entry.
            set { History.AendereNummer(base.Nummer, value); base.Nummer = value; }
        }

        public HistoryLogHelper History
        {
            get
            {
                // The helper is created on first use, so an object whose history is never touched
                // does not build one.
                if (histLogHelper == null)
                {
                    histLogHelper = new HistoryLogHelper(this, HistoryTables.Werkbereich);
                }
                return histLogHelper;
            }
        }

        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();
                // Writes every editable column over the row that the constructor inserted or the
                // load found, keyed by the current ID.
                dbConn.UpdateValues("werkbereich", "WerkBereichID=" + werkbereichID.ToString(),
                    new Parameter("aBeschreibung", beschreibungRTF),
                    new Parameter("aWerkBereichNummer", nummer),
                    new Parameter("aMatchCode", matchCode),
                    new Parameter("dateErstelltAm", angelegtAm),
                    new Parameter("dateLetzteAenderung", letzteÄnderung),
                    new Parameter("KostenstelleID", kst),
                    new Parameter("KostentraegerID", ktr),
                    new Parameter("bStandardwerkbereich", standardwerkbereich),
                    new Parameter("fpFlaechenKostenProQm", flächenKostenProQm)
                    );
                dbConn.Commit();

                // History is saved only after the row is committed, so a failed update leaves the
                // history untouched; only then are the new and modified flags cleared.
                History.Save();
                isnew = false;
                modified = false;
            }
            catch (ZephirDuplicateEntryException)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Der Werkbereich ist bereits vergeben!\nBitte wählen Sie eine andere Nummer aus!"));
            }
            catch (Exception)
            {
                dbConn.Rollback();
                throw;
            }
        }

        public void SaveInsert()
        {
            // A new area already has its row from the constructor, so that row is updated.
            if (isnew)
            {
                Save();
                return;
            }
            try
            {
                dbConn.BeginTransaction();
                // Inserts a second row and takes the ID the database generates. After this, the
                // object points at the new row and no longer at the row it was loaded from.
                werkbereichID = dbConn.InsertValues_ID("werkbereich",
                    new Parameter("aBeschreibung", beschreibungRTF),
                    new Parameter("aWerkBereichNummer", nummer),
                    new Parameter("aMatchCode", matchCode),
                    new Parameter("dateErstelltAm", angelegtAm),
                    new Parameter("dateLetzteAenderung", letzteÄnderung),
                    new Parameter("KostenstelleID", kst),
                    new Parameter("KostentraegerID", ktr),
                    new Parameter("bStandardwerkbereich", standardwerkbereich),
                    new Parameter("fpFlaechenKostenProQm", flächenKostenProQm)
                    );
                dbConn.Commit();

                // Unlike Save, this path does not save History; it only clears the flags.
                isnew = false;
                modified = false;
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw new ApplicationException(ex.Message);
            }
        }

        public void Delete()
        {
            try
            {
                dbConn.BeginTransaction();
                dbConn.nonquery("DELETE FROM werkbereich WHERE WerkBereichID=" + ID.ToString());
                dbConn.Commit();

                History.Delete();
                deleted = true;
                isnew = false;
                modified = false;
            }
            catch (Exception)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet!"));
            }
        }

        public void SetModified()
        {
            modified = true;
        }

        public void SetModifiedFalse()
        {
            modified = false;
        }

        public void Reject()
        {
            // A new object already has a row from its constructor, so rejecting it deletes that
            // row. A loaded object only drops its modified flag, and its fields keep their edited
            // values.
            if (isnew)
                Delete();
            else
                modified = false;
            History.Reject();
        }

        public override string ToString()
        {
            return Bezeichnung;
        }

        /// <summary>
        /// With caching on, the first call for an ID loads and stores the object, and later calls
        /// return that same object. With caching off, each call loads a new object. A missing ID
        /// throws, and nothing is cached for it.
        /// </summary>
        public static Werkbereich GetWerkbereich(int id)
        {
            if (dictCacheWerkbereich != null)
            {
                Werkbereich wb = null;
                if (!dictCacheWerkbereich.TryGetValue(id, out wb))
                {
                    wb = new Werkbereich(id);
                    dictCacheWerkbereich.Add(id, wb);
                }
                return wb;
            }
            else
                return new Werkbereich(id);
        }

        public static Werkbereich GetStandardwerkbereich()
        {
            try
            {
                // When no row is flagged as standard, the query gives null and ID 1 is used. If
                // that ID cannot be loaded, the not-found exception makes the method return null.
                object o = User.Current.Datenbankverbindung.getScalar("SELECT " + User.Current.Datenbankverbindung.Functions.SQL_Cache.ExpressionString + " WerkbereichID FROM werkbereich WHERE bStandardwerkbereich=1");
                return new Werkbereich(o == null ? 1 : Convert.ToInt32(o));
            }
            catch (ZephirRecordNotFoundException)
            {
                return null;
            }
        }

        public static int GetStandardwerkbereichID()
        {
            try
            {
                // Uses the same fallback to ID 1 as GetStandardwerkbereich, but without loading
                // the record; the catch returns 0.
                object o = User.Current.Datenbankverbindung.getScalar("SELECT " + User.Current.Datenbankverbindung.Functions.SQL_Cache.ExpressionString + " WerkbereichID FROM werkbereich WHERE bStandardwerkbereich=1");
                return o == null ? 1 : Convert.ToInt32(o);
            }
            catch (ZephirRecordNotFoundException)
            {
                return 0;
            }
        }
        /// <summary>
        /// Returns every area except aktWerkID. Each one is loaded through the ID constructor,
        /// which means one query per row and no use of the cache. An ID that matches no row
        /// excludes nothing.
        /// </summary>
        public static List<Werkbereich> GetAlleWerkbereiche(int aktWerkID)
        {
            List<Werkbereich> allewerke = new List<Werkbereich>();
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
                "SELECT WerkbereichID FROM werkbereich WHERE WerkbereichID<>" + aktWerkID.ToString()
                ))
            {
                while (dr.Read())
                {
                    Werkbereich wb = new Werkbereich(dr.GetInt32("WerkbereichID"));
                    allewerke.Add(wb);
                }
            }
            return allewerke;
        }
    }
}
