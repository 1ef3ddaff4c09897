/*
 * Holds one tax key row of table Steuerschluessel: its number, description, rate, key type, six
 * linked accounts, a cost centre and a cost unit. The User constructor and the copy constructor
 * insert a minimal row at once through InsertNew, while the ID constructor reads an existing row.
 * Save then writes every field after SchlüsselCheck has derived the key type from the number
 * range. Accounts and cost centres are kept as IDs and built as objects only when first read. An
 * optional static cache lets LoadSpeicherobjekt hand out copies of keys already read, and
 * FreieNummernSuchen and GetFreiNummerBackwards look for unused numbers inside a key type's range.
 */
#region Using-Direktiven

using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.LaufendeNummern;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

#endregion


namespace FiBuModul {
    public class Steuerschlüssel : IDatensatz, IDatabaseRow {
        #region constants

        /// <summary>
        /// Number of the null key; InsertNew writes a row with ID 0 and number 0 under the name
        /// Nullschlüssel.
        /// </summary>
        public const int NullSchlüssel = 0;
		/// <summary>
		/// The ranges are inclusive and used by SchlüsselCheck and FreieNummernSuchen: number 250
		/// gives Mehrwertsteuer, 500 gives Vorsteuer, 1000 or 0 gives NullSchlüssel.
		/// </summary>
		public const int MwStMin = 1;
		public const int MwStMax = 499;
		public const int VStMin = 500;
		public const int VStMax = 999;

        #endregion
        #region Member

        DB_Connection dbConn;
		User user;
		/// <summary>
		/// Set by InsertNew and SetModified, cleared by Reject.
		/// </summary>
		bool modified = false;
		/// <summary>
		/// True only after InsertNew has committed; Reject deletes the row only when this is set,
		/// so Clone sets it to false.
		/// </summary>
		bool isNew = false;

		int stSchlID;
		/// <summary>
		/// Set by InsertNew and copied by Clone; Save stores it in the same transaction as the row
		/// when it is not null.
		/// </summary>
		FreieLaufendeNummer stSchlNr;
		/// <summary>
		/// Number of the key this one was derived from, read from column NummerOriginal;
		/// CreateImportSchlüssel fills it with the source key's number.
		/// </summary>
		LaufendeNummer stSchlNrOriginal;
		string bezeichnung;
		decimal steuersatz;
		int datev;

		/// <summary>
		/// A value of 0 means not yet known; the StSchlNr getter then reads it from the database.
		/// </summary>
		int schlNr;
		SchlüsselArt schlüsselart; //oberste Schlüsselunterteilung 

		/// <summary>
		/// Each account is kept as an object and an ID; the ID is what the ID constructor reads,
		/// what Clone copies and what KontoNummerCheck compares.
		/// </summary>
		IKontoInterface kostenkonto;
        int kostenkontoID;

		IKontoInterface erlöskonto;
        int erlöskontoID;

		IKontoInterface vstKonto;
        int vstKontoID;

		IKontoInterface mwStKonto;
        int mwStKontoID;

		IKontoInterface skontoKonto;
        int skontoKontoID;

		IKontoInterface mwStNFKonto;
        int mwStNFKontoID;

		Kostenstelle kostenstelle;
        /// <summary>
        /// Starts at -1 rather than 0, while the setter stores 0 when given null.
        /// </summary>
        int kostenstelleID = -1;
		Kostenstelle kostenträger;
        int kostenträgerID = -1;
			
		#endregion

		#region Properties

		/// <summary>
		/// The object is built as a SachKonto from the stored ID on first read, if
		/// DatensatzToolkit.IsValidID accepts the ID; the setter keeps the ID in step with the
		/// object, storing 0 for null. The five account properties below follow the same pattern.
		/// </summary>
		public IKontoInterface Kostenkonto {
            get {
                if ((kostenkonto == null) && (DatensatzToolkit.IsValidID(kostenkontoID)))  {
                    kostenkonto = new SachKonto(kostenkontoID);
                }
                        
                return kostenkonto;
            }
            set {
                kostenkontoID = ((value == null) ? 0 : value.ID);
                kostenkonto = value;
            }
		}
		
		public IKontoInterface Erlöskonto {
            get {
                if ((erlöskonto == null) && (DatensatzToolkit.IsValidID(erlöskontoID)))  {
                    erlöskonto = new SachKonto(erlöskontoID);
                }
                        
                return erlöskonto;
            }
            set {
                erlöskontoID = ((value == null) ? 0 : value.ID);
                erlöskonto = value;
            }
		}

		public IKontoInterface VstKonto {
            get {
                if ((vstKonto == null) && (DatensatzToolkit.IsValidID(vstKontoID)))  {
                    vstKonto = new SachKonto(vstKontoID);
                }
                        
                return vstKonto;
            }
            set {
                vstKontoID = ((value == null) ? 0 : value.ID);
                vstKonto = value;
            }
		}
		
		public IKontoInterface MwStKonto {
            get {
                if ((mwStKonto == null) && (DatensatzToolkit.IsValidID(mwStKontoID)))  {
                    mwStKonto = new SachKonto(mwStKontoID);
                }
                        
                return mwStKonto;
            }
            set {
                mwStKontoID = ((value == null) ? 0 : value.ID);
                mwStKonto = value;
            }
		}
		
		public IKontoInterface SkontoKonto {
            get {
                if ((skontoKonto == null) && (DatensatzToolkit.IsValidID(skontoKontoID)))  {
                    skontoKonto = new SachKonto(skontoKontoID);
                }
                        
                return skontoKonto;
            }
            set {
                skontoKontoID = ((value == null) ? 0 : value.ID);
                skontoKonto = value;
            }
		}
		
		public IKontoInterface MwStNFKonto {
            get {
                if ((mwStNFKonto == null) && (DatensatzToolkit.IsValidID(mwStNFKontoID)))  {
                    mwStNFKonto = new SachKonto(mwStNFKontoID);
                }
                        
                return mwStNFKonto;
            }
            set {
                mwStNFKontoID = ((value == null) ? 0 : value.ID);
                mwStNFKonto = value;
            }
		}
		
		/// <summary>
		/// The cost centre is built with the user stored in this object, so objects made by Clone
		/// use the user copied from their source.
		/// </summary>
		public Kostenstelle Kostenstelle {
            get {
                if ((kostenstelle == null) && (DatensatzToolkit.IsValidID(kostenstelleID))) {
                    kostenstelle = new Kostenstelle(user, kostenstelleID);
                }
                        
                return kostenstelle;
            }
            set {
                kostenstelleID = ((value == null) ? 0 : value.ID);
                kostenstelle = value;
            }
		}
		
        public Kostenstelle Kostenträger {
            get {
                if ((kostenträger == null) && (DatensatzToolkit.IsValidID(kostenträgerID))) {
                    kostenträger = new Kostenstelle(user, kostenträgerID);
                }
                        
                return kostenträger;
            }
            set {
                kostenträgerID = ((value == null) ? 0 : value.ID);
                kostenträger = value;
            }
		}

        public string Bezeichnung {
            get { return bezeichnung; }
            set { bezeichnung = value; } 
        }
 
        public decimal Steuersatz {
            get { return steuersatz; }
            set { steuersatz = value; }
        }
 
        public int Datev {
            get { return datev; }
            set { datev = value; }
        }
 
        /// <summary>
        /// When the number is 0 but an ID is set, it is read from the database through
        /// User.Current's connection, not dbConn; any error is swallowed and 0 is returned. A key
        /// whose stored number is 0 therefore queries again on every read.
        /// </summary>
        public int StSchlNr {
            get { 
                if ( ( schlNr == 0 ) && ( stSchlID != 0 ) ) {
                    try {
                        object obj = User.Current.Datenbankverbindung.getScalar( "SELECT Nummer FROM steuerschluessel WHERE SteuerschluesselID=" + stSchlID );
                        if ( obj != null ) {
                            schlNr = Convert.ToInt32( obj );
                        }
                    } catch {
                    }
                }
                return schlNr;
            }
            set {
                schlNr = value;
            }
        }

        #endregion

        #region Cachefunktionen

        /// <summary>
        /// Cache of keys by ID; null means caching is switched off.
        /// </summary>
        private static Hashtable ht_cacheStSchl;

        public static bool CacheDataFromDB {

            get { return ( ht_cacheStSchl != null ); }

            // Setting false discards all cached keys, while setting true creates an empty cache
            // only if none exists, so setting true again keeps the entries.
            set { 

                if ( ( ! value )  && ( ht_cacheStSchl != null ) ) {

                    ht_cacheStSchl = null;

                } else if ( ( value ) && ( ht_cacheStSchl == null ) ) {

                    ht_cacheStSchl = new Hashtable();

                }

            }

        }

        

        /// <summary>
        /// Without a cache each call reads a fresh object for User.Current. With a cache, the first
        /// request for an ID reads the row, stores it and returns the stored object itself; later
        /// requests return a Clone of it without database access.
        /// </summary>
        public static Steuerschlüssel LoadSpeicherobjekt( int id ) {

            if ( !(CacheDataFromDB) ) {

                return new Steuerschlüssel( User.Current, id );

            }



            Steuerschlüssel ss = (Steuerschlüssel)ht_cacheStSchl[ id ];

            if ( ss == null) {

                ss = new Steuerschlüssel( User.Current, id );

                // Hashtable.Add throws for a key already present, so the add is guarded.
                if ( ! ( ht_cacheStSchl.ContainsKey( id ) ) ) {

                    ht_cacheStSchl.Add( id, ss );

                }



                return ss;

            }

            return Clone( ss );

            

        }
        #endregion

        #region Constructors

        /// <summary>
        /// Used only by Clone; dbConn and user stay null until Clone sets them.
        /// </summary>
        private Steuerschlüssel() {}

        /// <summary>
        /// The new object already owns a row in the database with a fresh ID and number; Reject
        /// removes that row again.
        /// </summary>
        public Steuerschlüssel( User user ) {
            this.user = user;
			dbConn = user.Datenbankverbindung;

			InsertNew();
        }

        /// <summary>
        /// Throws an ApplicationException if no row has this ID; SteuerschlüsselLaden passes -1
        /// when no number matches. Nullable account, cost centre and DATEV columns are read with
        /// GetNullsafeInt.
        /// </summary>
        public Steuerschlüssel( User user, int StSchlID ) {
            this.user = user;
			dbConn = user.Datenbankverbindung;
            this.stSchlID = StSchlID;

            using (IDataReaderEx dr = dbConn.getResultReaderEx("select * from Steuerschluessel where SteuerschluesselID=" + this.stSchlID)) {
                if (!dr.Read()) {
                    throw new ApplicationException (Sprachtools.Translate("Steuerschlüssel existiert nicht!"));
                }

                this.schlNr = dr.GetInt32("Nummer");
                this.bezeichnung = dr.GetString("aBezeichnung");
                this.steuersatz = dr.GetDecimal("fpSteuersatz");
                this.schlüsselart = SchlüsselArt.GetByID(dr.GetInt32("eSchluesselart"));
				this.erlöskontoID = dr.GetNullsafeInt("Erloeskonto");
				this.mwStKontoID = dr.GetNullsafeInt("MwStKonto");
				this.mwStNFKontoID = dr.GetNullsafeInt("MwStNFKonto");
				this.kostenkontoID = dr.GetNullsafeInt("KostenKonto");
				this.vstKontoID = dr.GetNullsafeInt("VStKonto");
				this.skontoKontoID = dr.GetNullsafeInt("SkontoKonto");
                this.datev = dr.GetNullsafeInt("Datev");
                this.stSchlNrOriginal = new LaufendeNummer( dr["NummerOriginal"].ToString() );

                this.kostenstelleID = dr.GetNullsafeInt("KostenstelleID");
                this.kostenträgerID = dr.GetNullsafeInt("KostentraegerID");
            }
		}
		
		/// <summary>
		/// Copies the fields through the properties, which builds the source's account objects,
		/// then inserts a new row, whose number InsertNew draws from the sequence. That number is
		/// then replaced in memory by the first free number in the source's key type range; the new
		/// row receives it only on Save.
		/// </summary>
		public Steuerschlüssel( Steuerschlüssel aktSteuerschlüssel ) {
			user = aktSteuerschlüssel.user;
			dbConn = aktSteuerschlüssel.dbConn;

			this.Bezeichnung = aktSteuerschlüssel.Bezeichnung;
			this.Steuersatz = aktSteuerschlüssel.Steuersatz;
			this.Schlüsselart = aktSteuerschlüssel.Schlüsselart;
			this.Datev = aktSteuerschlüssel.Datev;
			this.Erlöskonto = aktSteuerschlüssel.Erlöskonto;
			this.MwStKonto = aktSteuerschlüssel.MwStKonto;
			this.MwStNFKonto = aktSteuerschlüssel.MwStNFKonto;
			this.SkontoKonto = aktSteuerschlüssel.SkontoKonto;
			this.Kostenkonto = aktSteuerschlüssel.Kostenkonto;
			this.VstKonto = aktSteuerschlüssel.VstKonto;
			this.Kostenstelle = aktSteuerschlüssel.Kostenstelle;
			this.Kostenträger = aktSteuerschlüssel.Kostenträger;

			InsertNew();

			// For a source with the null key type the free list is empty and indexing it throws,
			// so the freshly inserted row is deleted before the exception is passed on.
			try {
				IList stSchlList = aktSteuerschlüssel.FreieNummernSuchen();
				this.StSchlNr = Int32.Parse( stSchlList[0].ToString() );
			} catch {
				Delete();
				throw;
			}
		}

        /// <summary>
        /// Clone-Konstruktor ohne DB-Zugriff
        /// </summary>
        /// <param name="aktSteuerschlüssel">Das zu klonende Steuerschlüsselobjekt</param>
        public static Steuerschlüssel Clone( Steuerschlüssel aktSteuerschlüssel ) {
            // Account and cost centre IDs are copied instead of objects, so the copy builds its
            // own objects on first read. schlNr is not copied, so the copy's StSchlNr reads the
            // number from the database on first access when the ID is nonzero.
            Steuerschlüssel ss = new Steuerschlüssel();

            ss.user = aktSteuerschlüssel.user;
            ss.dbConn = aktSteuerschlüssel.dbConn;
            
            ss.Bezeichnung = aktSteuerschlüssel.Bezeichnung;
            ss.Steuersatz = aktSteuerschlüssel.Steuersatz;
            ss.Schlüsselart = aktSteuerschlüssel.Schlüsselart;
            ss.Datev = aktSteuerschlüssel.Datev;
            ss.erlöskontoID = aktSteuerschlüssel.erlöskontoID;
            ss.mwStKontoID = aktSteuerschlüssel.mwStKontoID;
            ss.mwStNFKontoID = aktSteuerschlüssel.mwStNFKontoID;
            ss.skontoKontoID = aktSteuerschlüssel.skontoKontoID;
            ss.kostenkontoID = aktSteuerschlüssel.kostenkontoID;
            ss.vstKontoID = aktSteuerschlüssel.vstKontoID;
            ss.kostenstelleID = aktSteuerschlüssel.kostenstelleID;
            ss.kostenträgerID = aktSteuerschlüssel.kostenträgerID;

            
            ss.stSchlNr = aktSteuerschlüssel.stSchlNr;
            ss.stSchlID = aktSteuerschlüssel.stSchlID;
            ss.stSchlNrOriginal = aktSteuerschlüssel.stSchlNrOriginal;

            ss.isNew = false;
            ss.modified = false;

            return ss;
        }
        #endregion

        #region Funktionen
        public int ID {
            get { return this.stSchlID; }   
        }
        /// <summary>
        /// Returns -1 when no original number is set or its text is not an integer.
        /// </summary>
        public int StSchlNrOriginal {
            get {
                int retVal;
                if ( this.stSchlNrOriginal != null ) {
                    try {
                        retVal = Int32.Parse( this.stSchlNrOriginal.Nummer );
                    } catch ( FormatException ) {
                        retVal = -1;
                    }
                } else {
                    retVal = -1;
                }
                return retVal;
            }
            set { this.stSchlNrOriginal = new LaufendeNummer( value.ToString() ); }
        }

		/// <summary>
		/// Runs in one transaction: it reserves the next ID, draws a free number from the sequence
		/// "Mehrwertsteuer" and inserts a row holding only ID and number. A duplicate number rolls
		/// back and becomes an ApplicationException, and any other error rolls back and is thrown
		/// again.
		/// </summary>
		public void InsertNew() {
			try {
				dbConn.BeginTransaction();
				modified = true;

				stSchlID = dbConn.NextAvailableID("Steuerschluessel", "SteuerschluesselID");
				// When NextAvailableID returns 0, the null key row with ID 0 is written first and
				// this key takes ID 1.
				if (stSchlID == 0) {
					dbConn.InsertValues("Steuerschluessel",
						new Parameter("SteuerschluesselID", (int) 0),
						new Parameter("Nummer", (int) 0),
						new Parameter("NummerOriginal", null),
						new Parameter("eSchluesselart", SchlüsselArt.NullSchlüssel),
						new Parameter("aBezeichnung", "Nullschlüssel"),
						new Parameter("fpSteuersatz", (int) 0),
						new Parameter("Kostenkonto", null),
						new Parameter("Erloeskonto", null),
						new Parameter("MwStkonto", null),
						new Parameter("Vstkonto", null),
						new Parameter("Skontokonto", null),
						new Parameter("MwStNFkonto", null),
						new Parameter("KostenstelleID", null),
						new Parameter("KostentraegerID", null),
						new Parameter("DATEV", null));
					stSchlID = 1;
				}

				stSchlNr = new FreieLaufendeNummer("Mehrwertsteuer", "Steuerschluessel", "Nummer");
				// Goes through the property, so the drawn number lands in schlNr, which Save
				// writes.
				StSchlNr = (int) stSchlNr.Nummer;

				dbConn.InsertValues("Steuerschluessel",
					new Parameter("SteuerschluesselID", stSchlID),
					new Parameter("Nummer", StSchlNr));

				dbConn.Commit();
				isNew = true;
			} catch (ZephirDuplicateEntryException) {
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Achtung die Steuerschlüsselnummer ist bereits vergeben bitte wählen Sie eine andere Nummer."));
			} catch (Exception e) {
				dbConn.Rollback();
				throw e;
			} 
		}

		/// <summary>
		/// The left operand reads the current key type before SchlüsselCheck overwrites it, so the
		/// check fails when the type does not match the number's range. Example: type Vorsteuer
		/// with number 250 throws, but Schlüsselart is already changed to Mehrwertsteuer when the
		/// exception leaves.
		/// </summary>
		public void Save() {
			try {
				if (Schlüsselart != SchlüsselCheck()) {
					throw new ZephirIllegalOperationException(Sprachtools.Translate("Die Schlüsselnummer passt nicht zur Schlüsselart"));

				}
				dbConn.BeginTransaction();

				// Every column is rewritten, so the object must hold all fields, as after the ID
				// constructor or the copy constructor; DATEV goes through NullsafeInt.
				dbConn.UpdateValues("Steuerschluessel", "SteuerschluesselID = " + stSchlID,
					new Parameter("Nummer", StSchlNr),
					new Parameter("NummerOriginal", stSchlNrOriginal),
					new Parameter("eSchluesselart", Schlüsselart),
					new Parameter("aBezeichnung", Bezeichnung),
					new Parameter("fpSteuersatz", Steuersatz),
					new Parameter("Kostenkonto", Kostenkonto),
					new Parameter("Erloeskonto", Erlöskonto),
					new Parameter("MwStkonto", MwStKonto),
					new Parameter("Vstkonto", VstKonto),
					new Parameter("Skontokonto", SkontoKonto),
					new Parameter("MwStNFkonto", MwStNFKonto),
					new Parameter("KostenstelleID", Kostenstelle),
					new Parameter("KostentraegerID", Kostenträger),
                    new Parameter("DATEV", DB_Connection.NullsafeInt(Datev))
					);

				if (stSchlNr != null) {
					stSchlNr.Save();
				}
				dbConn.Commit();
			} catch (ZephirDuplicateEntryException) {
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Achtung die Steuerschlüsselnummer ist bereits vergeben bitte wählen Sie eine andere Nummer."));
			} catch (Exception e) {
				dbConn.Rollback();
				throw e;
			} 
		}
		
		/// <summary>
		/// Runs outside a transaction; a constraint violation, as when the key is still in use,
		/// becomes an ApplicationException with the original as inner exception.
		/// </summary>
		public void Delete() {
            try {
                dbConn.nonquery("DELETE FROM Steuerschluessel WHERE SteuerschluesselID = " + this.stSchlID);
            } catch ( ZephirConstraintException e ) {
                throw new ApplicationException (Sprachtools.Translate("Der Steuerschlüssel kann nicht gelöscht werden da er bereits verwendet wird."), e );
            }
		}

		/// <summary>
		/// Prüfung, ob Steuerschlüssel ein gültiges Ranges hat
		/// </summary>
		public SchlüsselArt SchlüsselCheck() {
			// Assigns the key type as a side effect as well as returning it; Save relies on this.
			if (StSchlNr >= MwStMin && StSchlNr <= MwStMax) {
				this.Schlüsselart = SchlüsselArt.Mehrwertsteuer;
			} else if (StSchlNr >= VStMin && StSchlNr <= VStMax) {
				this.Schlüsselart = SchlüsselArt.Vorsteuer;
			} else {
				this.Schlüsselart = SchlüsselArt.NullSchlüssel;
			}
			return Schlüsselart;
		}
		
		/// <summary>
		/// Kontonummernabgleich, ob Kontonummern dem Steuerschlüssel passen.
		/// </summary>
		public bool KontoNummerCheck() {
			// Accounts are compared by their IDs. Only the null key type always gives false.
			if (Schlüsselart == SchlüsselArt.Mehrwertsteuer) {
				// With neither account set both IDs are 0, so the check returns true.
				if (mwStKontoID == erlöskontoID) {
					return true;
				} else {
					return false;
				}
			} else if (Schlüsselart == SchlüsselArt.Vorsteuer) {
				if (kostenkontoID == vstKontoID) {
					return true;
				} else {
					return false;
				}
			} else {
				return false;
			}
		}



		/// <summary>
		/// Walks the range and the used numbers in step and collects every number not in use.
		/// Example for Mehrwertsteuer with 1, 2 and 5 used: 1 and 2 are skipped, 3 and 4 are added,
		/// 5 is skipped and then 6 to 499 are added by the trailing loop. The null key type returns
		/// an empty list.
		/// </summary>
		public IList FreieNummernSuchen() {
			int von;
			int bis;
			IList retVal = new ArrayList();

			if (Schlüsselart == SchlüsselArt.Mehrwertsteuer) {
				von = MwStMin;
				bis = MwStMax;
			} else if (Schlüsselart == SchlüsselArt.Vorsteuer) {
				von = VStMin;
				bis = VStMax;
			} else {
				return retVal;
			}

			// Filters only by number range, not by key type column, and the walk below depends on
			// the ascending order.
			IList idList = dbConn.getSingleColumn("select Nummer "
				+ " from Steuerschluessel where Nummer>=" + von
				+ " and Nummer<=" + bis
				+ " order by Nummer");
			int actSs = 0;
			int iNummer = von;

			while ((iNummer <= bis) && (actSs < idList.Count)) {
				// Adds every number below the next used one; the used number itself is skipped by
				// the increment after actSs moves on.
				while (iNummer < Int32.Parse(idList[actSs].ToString())) {
					retVal.Add(iNummer);
					iNummer++;
				}
				actSs++;

				iNummer++;
			}
			while (iNummer <= bis) {
				retVal.Add(iNummer);
				iNummer++;
			}
			return retVal;
		}

        /// <summary>
        /// Only a row created by this object's InsertNew is deleted; for keys read from the
        /// database or made by Clone only the modified flag is cleared.
        /// </summary>
        public void Reject() {
            if (isNew) Delete();
            modified = false;
		}

		public bool Vorhanden {
			get {
				// True when any row carries this number, including this key's own row once it is
				// saved.
				string result = dbConn.gettext("SELECT Nummer FROM steuerschluessel WHERE Nummer=" + StSchlNr);
				return (result != null);
			}
		}
		
		// Getter/Setter isNew
		public bool IsNew {
			get { return this.isNew;  }
			set { this.isNew = value; }
		}
		
        public void SetModified() {
            modified = true;
		}
		
		// Setter/Getter Modified
		public bool Modified {
			get { return this.modified;  }
			set { this.modified = value; }
        }

        public SchlüsselArt Schlüsselart {
            get { return this.schlüsselart; }
            set { this.schlüsselart = value; }
        }
       
        #endregion

		/// <summary>
		/// Validates first, so an invalid account leaves both accounts unchanged; Mehrwertsteuer
		/// keys replace the revenue account, all other types the cost account.
		/// </summary>
		public void KontoÜberschreiben(IKontoInterface konto) {
			AbweichendesKontoValidieren(konto);
			if (Schlüsselart == SchlüsselArt.Mehrwertsteuer) {
				Erlöskonto = konto;
			} else {
				Kostenkonto = konto;
			}
		}

		/// <summary>
		/// A null account or one without a tax key is rejected for every key type; after that,
		/// Mehrwertsteuer keys need a Mehrwertst account and Vorsteuer keys a Vorst account, while
		/// the null key type passes.
		/// </summary>
		public void AbweichendesKontoValidieren(IKontoInterface konto) {
			if ((konto == null) || (konto.Steuerschlüssel == null)) {
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Konten mit Nullschlüssel sind für diesen Steuerschlüssel nicht zulässig."));
			}
			if ((Schlüsselart == SchlüsselArt.Mehrwertsteuer) && (konto.Funktion != KontoFunktion.Mehrwertst)) {
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Für diesen Schlüssel sind nur Mehrwertsteuerkonten zulässig."));
			}

			if ((Schlüsselart == SchlüsselArt.Vorsteuer) && (konto.Funktion != KontoFunktion.Vorst)) {
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Für diesen Schlüssel sind nur Vorsteuerkonten zulässig."));
			}
		}

		/// <summary>
		/// Reads the default sales key from the FiBu parameters; ApplicationException is thrown
		/// again, other exceptions pass unchanged.
		/// </summary>
		public static Steuerschlüssel GetStandardSchlüsselVK(User user) {
			try {
				FiBuParameter param = FiBuParameter.GetFibuParameter(user);
				return param.SteuerschlüsselVerkauf;
			} catch (ApplicationException e) {
				throw e;
			}
		}
		
		/// <summary>
		/// Same as the sales variant, but returns the purchase default key.
		/// </summary>
		public static Steuerschlüssel GetStandardSchlüsselEK(User user) {
			try {
				FiBuParameter param = FiBuParameter.GetFibuParameter(user);
				return param.SteuerschlüsselEinkauf;
			} catch (ApplicationException e) {
				throw e;
			}
		}

		/// <summary>
		/// Uses the StSchlNr getter, so it may query the database.
		/// </summary>
		public override string ToString() {
			return StSchlNr.ToString();
		}

		/// <summary>
		/// Looks up the ID by number; when no row has that number the constructor is called with
		/// -1, and it throws if no row has that ID.
		/// </summary>
		public static Steuerschlüssel SteuerschlüsselLaden(User user, int nummer) {
			string ss_id  = user.Datenbankverbindung.gettext("select SteuerschluesselID from Steuerschluessel where Nummer=" 
				+ nummer);
			if (ss_id == null) {
				return new Steuerschlüssel(user, -1);
			} else {
				return new Steuerschlüssel(user, Int32.Parse( ss_id ));
			}
		}

        /// <summary>
        /// Any type other than the Mehrwertsteuer ID uses the Vorsteuer range start; it queries
        /// through User.Current's connection, not dbConn.
        /// </summary>
        public int GetFreiNummerBackwards( int typ ) {
            DB_Connection dbConnection = User.Current.Datenbankverbindung;
            int minStSchl = 1;

            if (typ == SchlüsselArt.Mehrwertsteuer.ID) {
                minStSchl = MwStMin;
            } else {
                minStSchl = VStMin;
            }

            // Picks the highest number of this type, above the range start, whose
            // predecessor is not in use, and returns that predecessor. Example: with 500 to 510
            // and 520 to 525 in use, 520 is found and 519 is returned. If no row matches, the text
            // is null and Int32.Parse throws.
            string strSQL = "select t1.Nummer from Steuerschluessel as t1 " +
                " left join Steuerschluessel t2 on t2.Nummer=t1.Nummer-1 " +
                " where t1.Nummer>" + minStSchl + 
                "  and  t1.eSchluesselart = " + typ + 
                "  and t2.Nummer is null order by t1.nummer desc limit 1";

            int result = Int32.Parse(dbConnection.gettext(strSQL));
            return result - 1;

        }

        /// <summary>
        /// Loads the source key, copies it into a new row, names it after the source's rate and
        /// number, takes a number below a gap in the source type's numbers, records the source
        /// number as original, sets the new rate and saves. On any failure the new row is removed
        /// through Reject, if the copy was created, and the error is wrapped.
        /// </summary>
        public static Steuerschlüssel CreateImportSchlüssel( int schlüsselID, decimal stSatz ) {
            Steuerschlüssel newSsl = null;
            try {
                Steuerschlüssel oldSsl = new Steuerschlüssel( User.Current, schlüsselID );
                newSsl = new Steuerschlüssel( oldSsl );
                newSsl.Bezeichnung = "Importschlüssel " + oldSsl.Steuersatz + "% aus Originalschlüssel " + oldSsl.StSchlNr;
                // Replaces the number chosen by the copy constructor; Save then throws if this
                // number lies outside the range of the copied key type.
                newSsl.StSchlNr = oldSsl.GetFreiNummerBackwards( (int)oldSsl.Schlüsselart );
                newSsl.StSchlNrOriginal = oldSsl.StSchlNr;
                newSsl.Steuersatz = stSatz;
                newSsl.Save();

                return newSsl;
            } catch ( Exception e ) {
                if ( newSsl != null ) {
                    newSsl.Reject();
                }
                throw new ApplicationException ( Sprachtools.Translate("Importschlüssel konnte nicht erzeugt werden!"), e );
            }
        }
	}
}
