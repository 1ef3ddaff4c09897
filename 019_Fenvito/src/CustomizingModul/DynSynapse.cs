/*
 * Maps one row of the DynSynapse table to an object with one public field per column. The
 * single-user constructor reserves the next free ID and inserts a row holding only that ID. The ID
 * constructor reads an existing row through Load, and the copy constructor chains to the insert
 * path and then saves the copied fields. Save writes every field back in one update inside a
 * transaction, and Delete removes the row. Editing goes through a DataRowLocker built for this
 * table, key column and ID: QueryEditmode asks it for the lock and reloads the row on success, and
 * LeaveEditmode releases it.
 */
using System;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using DatabaseLibrary.Base;

namespace CustomizingModul {
    #region Documentation
      #region KlassenDefinotion
        /// <summary>
        /// Eigenschaftsbasierternde Beschreibung der Klassen 
        /// Bitte führen sie hier ihre Klassen Beschreibungen auf
        /// 
        /// KlassenVersion:1.0
        /// GeneratorVersion:1.0
        /// ErstellungsZeit:10.01.2012 08:00:00
        /// Beschreibung:"Klasse für die Datenbanken Tabelle:DynSynapse in der Datenbank:CustomizingModul"
        /// </summary>
        /// <returns>
        /// Parent : object  ,
        /// 
        /// </returns> 
      #endregion
      #region FunktionsDefinition 
        /// <summary>
        /// Eigenschaftsbasierternde Beschreibung der Funktionen 
        /// Bitte führen sie hier ihre Funktionsbeschreibungen auf
        /// ******************************************************
        /// FunktionsVersion:1.0
        /// GeneratorVersion:1.0
        /// ErstellungsZeit:10.01.2012 08:00:00
        /// FunktionsName:DynSynapse 
        /// Funktionsbeschreibung:DynSynapse 
        /// Parameter:
        /// 	Keine 
        /// </summary>
        /// <returns>
        /// Parent : void  
        /// </returns> 
      #endregion
    #endregion Documentation
    public class DynSynapse : IDatensatz, IDatabaseRow, ILockableDatensatz  {
        /// <summary>
        /// Taken from the user's database connection; every query, transaction and rollback of this
        /// record runs through it.
        /// </summary>
        DB_Connection dbConn;
        User user;
        /// <summary>
        /// The insert constructor sets isnew and modified, and a committed Save clears them;
        /// deleted is set only after a committed delete.
        /// </summary>
        bool isnew = false;
        bool deleted = false;
        bool modified = false;
        
        public  Int32 DynSynapseID;
        /// <summary>
        /// These defaults exist in memory only. The insert constructor stores just the ID, so they
        /// reach the row on the first Save.
        /// </summary>
        public  string aModul="Neu";
        public  string aFormular="";
        public  string aKartei="";
        public  string aTyp="";
        public  string aDynControlModul="";
        public  string aDynControlPK="";
        public  string aDynControlDestination="";
        public  string aDynControlSource="";
        public  string aDynControlConfig="";
        public  Int32 TabIndex;
        public  bool bSynapseEnabled;
        public  string aPfad="";
        public  string aKlasse="";
        public  string aBeschreibung="";
        public  string aBeschriftung="";
        DataRowLocker rowVersionInfo ;
        /// <summary>
        /// Keys the lock on table name, key column and the current ID, so it must be called only
        /// after DynSynapseID is set.
        /// </summary>
        DataRowLocker CreateRowVersionInfo() { 
            return new DataRowLocker(this.user,"DynSynapse","DynSynapseID",this.ID);
        }
        
        public DynSynapse(User user)  {
          
			try{
				this.user=user;
                this.dbConn = user.Datenbankverbindung;
                // The ID is reserved first and a row with only that column is inserted, so Save
                // can later use a plain update on that ID.
                this.DynSynapseID=dbConn.NextAvailableID("DynSynapse","DynSynapseID");
                //Daten in die Datenbank kopieren
                dbConn.nonquery("insert into DynSynapse (DynSynapseID) values ("+this.DynSynapseID.ToString()+")");
                rowVersionInfo = CreateRowVersionInfo();
                // Marking the record new lets Reject delete the row this constructor inserted.
                isnew = true;  
                modified = true;
            }
            catch(Exception ex){
                // No transaction is begun here and dbConn may still be null, so a failing rollback
                // must not replace the original error.
                try { if (dbConn != null) dbConn.Rollback(); }
                catch (Exception) { }
                throw ex;
            }
        }

	
        /// <summary>
        /// Opens an existing record. Load throws a translated ApplicationException if no row has
        /// this ID.
        /// </summary>
        public DynSynapse(User user, Int32 DynSynapseID)  {
          
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.DynSynapseID = DynSynapseID; 
            Load();
           
        }

		/// <summary>
		/// Copies a record by first running the insert constructor, which gives the copy a new ID
		/// and row, then saves the copied fields, including aDynControlConfig, into that row.
		/// </summary>
		public DynSynapse(DynSynapse aktDynSynapse) 
		 : this( aktDynSynapse.user){
					            
		    this.aModul = aktDynSynapse.aModul;
            this.aFormular = aktDynSynapse.aFormular;
            this.aKartei = aktDynSynapse.aKartei;
            this.aTyp = aktDynSynapse.aTyp;
            this.aDynControlModul = aktDynSynapse.aDynControlModul;
            this.aDynControlPK = aktDynSynapse.aDynControlPK;
            this.aDynControlDestination = aktDynSynapse.aDynControlDestination;
            this.aDynControlSource = aktDynSynapse.aDynControlSource;
            this.aDynControlConfig = aktDynSynapse.aDynControlConfig;
            this.TabIndex = aktDynSynapse.TabIndex;
            this.bSynapseEnabled = aktDynSynapse.bSynapseEnabled;
            this.aPfad = aktDynSynapse.aPfad;
            this.aKlasse = aktDynSynapse.aKlasse;
            this.aBeschreibung = aktDynSynapse.aBeschreibung;
            this.aBeschriftung = aktDynSynapse.aBeschriftung;
	        Save();
	    }
 
        private void Load() {


            // Columns are read by position, so the select list must keep the same order as the
            // assignments below.
            System.Collections.IList list = dbConn.getSingleRow("select aModul, aFormular, aKartei, aTyp, aDynControlModul, aDynControlPK, aDynControlDestination, aDynControlSource, aDynControlConfig, TabIndex, bSynapseEnabled, aPfad, aKlasse, aBeschreibung, aBeschriftung  from DynSynapse where DynSynapseID="+this.DynSynapseID.ToString());
            if(list == null) {
                throw new ApplicationException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden",new object[]{this.DynSynapseID}));
            }
            int pos = 0;
            this.aModul = list[pos++].ToString();
            this.aFormular = list[pos++].ToString();
            this.aKartei = list[pos++].ToString();
            this.aTyp = list[pos++].ToString();
            this.aDynControlModul = list[pos++].ToString();
            this.aDynControlPK = list[pos++].ToString();
            this.aDynControlDestination = list[pos++].ToString();
            this.aDynControlSource = list[pos++].ToString();
            this.aDynControlConfig = list[pos++].ToString();
            this.TabIndex =Convert.ToInt32(list[pos++]);
            // Only the text "1" counts as enabled; any other stored value, including one whose
            // text is "True", gives false.
            this.bSynapseEnabled = list[pos++].ToString()=="1"?true:false;
            this.aPfad = list[pos++].ToString();
            this.aKlasse = list[pos++].ToString();
            this.aBeschreibung = list[pos++].ToString();
            this.aBeschriftung = list[pos++].ToString();
            // Each load makes a new locker for this ID, replacing the previous one.
            this.rowVersionInfo = this.CreateRowVersionInfo();
        }
        /// <returns>
        /// Parent      : int 
        /// Funnktionsname  : int (Get-Methode)
        /// Beschreibung    : der Wert des Prmärschlüssels
        /// </returns>
        public int ID {
             get { 
                return DynSynapseID;
            }
        }

        public bool IsNew { get { return isnew; } }
        /// <summary>
        /// Set by the insert constructor and by SetModified; assigning a public field does not set
        /// it.
        /// </summary>
        public bool Modified { get { 
            return modified;
            }
        }
        /// <summary>
        /// Callers use this to mark a change, because assigning the public fields does not update
        /// the flag.
        /// </summary>
        public void SetModified() {
            this.modified = true;
        }
        public bool Deleted { get { return deleted; } }

        public void Save() {
            try{
                // Strings pass through DbTools.Escape, and TabIndex is written as a quoted number.
                // The enabled flag is stored as given only when aPfad and aKlasse are both
                // non-empty. Otherwise false is stored: with aPfad "" and bSynapseEnabled true,
                // the row gets false while the field in memory stays true.
                dbConn.BeginTransaction();
                //Daten in die Datenbank kopieren
                dbConn.nonquery("update DynSynapse set "+
                        
                        " aModul='"+DbTools.Escape(this.aModul)+ 
                        "',aFormular='"+DbTools.Escape(this.aFormular)+ 
                        "',aKartei='"+DbTools.Escape(this.aKartei)+ 
                        "',aTyp='"+DbTools.Escape(this.aTyp)+ 
                        "',aDynControlModul='"+DbTools.Escape(this.aDynControlModul)+ 
                        "',aDynControlPK='"+DbTools.Escape(this.aDynControlPK)+ 
                        "',aDynControlDestination='"+DbTools.Escape(this.aDynControlDestination)+ 
                        "',aDynControlSource='"+DbTools.Escape(this.aDynControlSource)+ 
                        "',aDynControlConfig='"+DbTools.Escape(this.aDynControlConfig)+ 
                        "',TabIndex='"+this.TabIndex.ToString()+ 
                        "',bSynapseEnabled="+ (
                        this.aPfad !="" && this.aKlasse != ""?DbTools.ValueToDBValue(this.bSynapseEnabled):DbTools.ValueToDBValue(false))+ 
                        ",aPfad='"+DbTools.Escape(this.aPfad)+ 
                        "',aKlasse='"+DbTools.Escape(this.aKlasse)+ 
                        "',aBeschreibung='"+DbTools.Escape(this.aBeschreibung)+ 
                        "',aBeschriftung='"+DbTools.Escape(this.aBeschriftung)+ 

                        "' where DynSynapseID="+DynSynapseID.ToString());
                dbConn.Commit();
                // The flags are cleared only after the commit, so a failed save leaves the record
                // still new and modified.
                isnew = false;
                modified = false;
                // Runs only after the commit, so it changes the in-memory path but not the stored
                // one; a doubled backslash such as "C:\\x" becomes "C:\x" for later use here. A
                // leading network-path prefix stays.
                this.aPfad = this.aPfad.StartsWith(@"\\") ? @"\\" + this.aPfad.Substring(2).Replace(@"\\",@"\") : this.aPfad.Replace(@"\\",@"\");
            } catch(Exception ex){
                // Undoes the update, then passes the error to the caller.
                dbConn.Rollback();
                throw ex;
            }
        }

        public void Delete() {
            // Takes the edit lock first. This reloads the row or throws if another user holds the
            // lock; a false result does not stop the delete.
            QueryEditmode();
            try{
                dbConn.BeginTransaction();
                //Daten in der Datenbank löschen 
                dbConn.nonquery("delete from DynSynapse where DynSynapseID="+DynSynapseID.ToString());
                dbConn.Commit();
                deleted = true;
            }
            catch{
                // Any failure is reported with the in-use message, and the original exception is
                // not passed on.
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Die DynSynapse kann nicht gelöscht werden sie wird bereits verwendet!"));
            }
        }

        public void Reject() { 
            // A new record already has a row from the insert constructor, so rejecting it deletes
            // that row. An existing record keeps its row and its in-memory field values.
            if(isnew) {
                 Delete();
            }
            modified = false;
        }
        public bool QueryEditmode() {  
            try{
                // On success the row is reloaded, so unsaved changes to the fields are replaced by
                // the stored values.
                if(this.rowVersionInfo.QueryEditmode()) {
                    this.Load();
                    return true;
                }
                return false;
            } catch(EditmodeFailedException exc) {
                // The locker's exception names the user holding the lock, and that user's VollName
                // goes into the translated message.
                throw new ApplicationException(Sprachtools.Translate("Die DynSynapse kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", new object[]{exc.User.VollName}));
            }
        }
        public void LeaveEditmode() {  
           // Releases the lock taken by QueryEditmode through the same locker.
           this.rowVersionInfo.LeaveEditmode();
        }
        /// <summary>
        /// Reports the locker's edit state for this record.
        /// </summary>
        public bool Editiermodus { get {return this.rowVersionInfo.Editiermodus;}}


    }
}
