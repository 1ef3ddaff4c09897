/*
 * Represents one commission group with its entries and writes it back to the provisionsgruppen
 * table. The constructor that takes only a user inserts a placeholder row at once to get an ID and
 * draws the next number from a running-number generator. The other two constructors load an
 * existing group by ID or by number and build a ProvisionsgruppenEintrag for each stored entry.
 * Save updates the name and number in a transaction, Delete removes the entries and the group
 * together, and Reject deletes a group that was never saved; the isnew, modified and deleted flags
 * follow this life cycle.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using WindowsControlLibrary.Globalization;

using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.LaufendeNummern;

namespace ProvisionsgruppenModul
{
	public class Provisionsgruppen : IDatensatz, IDatabaseRow
	{
		private User user = null;
		/// <summary>
		/// Taken from the user when the object is built; every query of this object runs on this
		/// connection.
		/// </summary>
		public DB_Connection dbConn = null;
		
		#region Felder
		private int provisionsgruppenID = -1;	
		private string provisionsgruppennummer = null;
		/// <summary>
		/// Only the constructor for new groups sets this, so Save records a drawn number only for
		/// those groups.
		/// </summary>
		private LaufnummerAlpha lfdnr = null;
		private string bezeichnung = null;
		private string basis = null;
		private decimal provision = 0;
        protected bool modified = false;
        private bool deleted = false;
        private bool isnew = false;
		#endregion
        
        #region Eigenschaften
		public string Nummer
		{
			get {return provisionsgruppennummer;}
			set {provisionsgruppennummer = value;}
		}
		
		public decimal Provision
		{
			get { return provision; }
			set { provision = value;}
		}
		
		public string Basis
		{
			get {return basis;}
			set {basis = value;}
		}
      
		public string Bezeichnung
		{
			get { return bezeichnung;}
			set{ bezeichnung = value;}
		}
      
		/// <summary>
		/// Returns the internal list itself, so a caller who changes it changes this group's
		/// entries.
		/// </summary>
		public IList Provisionsgruppeneinträge
		{
			get { return provisionsgruppeneinträge; }
		}
		#endregion
		
        #region IDatensatz Member
        
		public int ID
        {
         	get { return provisionsgruppenID; }	
        }

        
        /// <summary>
        /// True wenn das Datenobjekt noch nicht in der Datenbank gespeichert wurde
        /// </summary>
        public bool IsNew
        {         	
         	get{return isnew;}
         	set{isnew = value;}
        }

        
        /// <summary>
        /// Zeigt an ob das Datenobjekt in der Datenbank gelöscht wurde
        /// </summary>
        public bool Deleted
        {
        	get {return this.deleted;}
        }
        
        
        /// <summary>
        /// Zeigt an ob in diesem Datenobjekt bereits Änderungen vorgenommen wurden, welche mit Save() in die Datenbank geschrieben werden können
        /// </summary>
        public bool Modified
        {
        	get {return this.modified;}
        	set {this.modified = value;}
        }
        
        
        /// <summary>
        /// Markiert das Datenobjekt als geändert
        /// </summary>
        public void SetModified()
        {
        	this.modified = true;
        }
        #endregion
        
		#region  Provisionsgruppeneinträge
		// die Einträge
		private IList provisionsgruppeneinträge = new ArrayList();
		#endregion

		#region  Konstruktoren
        
		public Provisionsgruppen(User user)
		{		
			try
			{				
				this.user = user;
				dbConn = this.user.Datenbankverbindung;
				// The row is inserted with an empty name before any input, so the group has an ID
				// at once. A group that is never saved keeps this row unless Reject deletes it.
				provisionsgruppenID = dbConn.InsertValues_ID("provisionsgruppen",new Parameter ("aBezeichnung",""));
				this.lfdnr = new WindowsControlLibrary.LaufendeNummern.LaufnummerAlpha(NummerTyp.Provisionsgruppen,"Provisionsgruppen","Nummer");
                lfdnr.SetAllowAlpha("Provisionsgruppen", false); // für die Provisionsgruppen numerisch ist hier besser.
				provisionsgruppennummer = lfdnr.Nummer;
                // A new group starts as modified and new, so it counts as unsaved until Save runs.
                modified = true;
                isnew = true;
			}
			catch(Exception e)
			{
				this.dbConn.Rollback();
				throw e;
			}
		}
       
		public Provisionsgruppen(User user,int ProvisionsgruppenID)
		{			
			this.user = user;
			dbConn = this.user.Datenbankverbindung;
			provisionsgruppenID = ProvisionsgruppenID;
           
			using(IDataReaderEx drEx = dbConn.getResultReaderEx("select aBezeichnung, nummer from provisionsgruppen where ProvisionsgruppenID="+provisionsgruppenID))
			{
                // A missing ID throws instead of returning an empty object.
                if (!drEx.Read())
                    throw new ApplicationException(Sprachtools.Translate("Die Provisionsgruppe \"{0}\" konnte nicht gefunden werden",provisionsgruppenID));

					bezeichnung	= drEx.GetString("aBezeichnung");
					provisionsgruppennummer	= drEx.GetString("nummer");
			}		
			// Entry IDs come back as strings and are parsed one by one, and each entry gets this
			// group as its parent.
			IList tmpIDs = dbConn.getSingleColumn("select ProvisionsgruppenEintragID from provisionsgruppeneintrag where ProvisionsgruppenID="+ provisionsgruppenID);
			foreach(string id in tmpIDs)
			{
				this.provisionsgruppeneinträge.Add(new ProvisionsgruppenEintrag(this,int.Parse(id)));
			}
		}
        
		public Provisionsgruppen(User user, string nummer)
		{
			this.user = user;
			dbConn = this.user.Datenbankverbindung;
			provisionsgruppennummer	= nummer;
            
			// Backslashes and single quotes are doubled before the number is placed inside the
			// quoted literal, so 12'A is sent as 12''A.
			string nummerSql = (provisionsgruppennummer ?? "").Replace("\\", "\\\\").Replace("'", "''");
			using(IDataReaderEx drEx = dbConn.getResultReaderEx("select aBezeichnung, ProvisionsgruppenID from provisionsgruppen where nummer ='"+nummerSql+"'"))
			{
                if(!drEx.Read())
                    throw new ApplicationException(Sprachtools.Translate("Die Provisionsgruppe \"{0}\" konnte nicht gefunden werden",provisionsgruppennummer));

                provisionsgruppenID = drEx.GetInt32("ProvisionsgruppenID");
                bezeichnung = drEx.GetString("aBezeichnung");
			}
			
			IList tmpIDs = dbConn.getSingleColumn( "select ProvisionsgruppenEintragID from provisionsgruppeneintrag where ProvisionsgruppenID="+ provisionsgruppenID);
			foreach(string id in tmpIDs)
			{
				this.provisionsgruppeneinträge.Add(new ProvisionsgruppenEintrag(this,int.Parse(id)));
			}
		}
		#endregion
		
		#region Methoden
		public void Save()
		{
			try
			{
				// The update and the running-number save share one transaction, so a failure in
				// either one keeps neither.
				dbConn.BeginTransaction();
				
				dbConn.UpdateValues("Provisionsgruppen","ProvisionsgruppenID = "+this.ID,
										new Parameter("aBezeichnung", Bezeichnung),
											new Parameter("nummer",provisionsgruppennummer));
				if(lfdnr != null)
					lfdnr.Save(this.Nummer);				
				
				dbConn.Commit();
			    // The flags are cleared only after a successful commit.
			    this.modified = false;
                this.isnew = false;
			}
            catch (FenvitoDuplicateEntryException)
            {
                // A duplicate number is rolled back and then reported as a message.
                this.dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Provisionsgruppennummer schon vergeben!"));
            }
			catch(Exception e)
			{
				this.dbConn.Rollback();
				throw e;
			}
		}
       
		public void Delete()
		{			
			try
			{
				dbConn.BeginTransaction();
                // The entries are deleted before the group row, and both deletes run in one
                // transaction.
                dbConn.nonquery("delete from ProvisionsgruppenEintrag where ProvisionsgruppenID=" + this.ID);
                dbConn.nonquery("delete from Provisionsgruppen where ProvisionsgruppenID=" + this.ID);

			    dbConn.Commit();
                // deleted is set only after the commit, and modified is cleared so no change is
                // left pending.
                this.deleted = true;
                this.modified = false;
			}
			catch(Exception e)
			{
				this.dbConn.Rollback();
                throw e;
			}
		}
        
		public void Reject()
		{
			// A new group already exists as a row from the constructor, so rejecting it deletes
			// that row. For a loaded group only the flag is cleared, and the field values are not
			// reloaded.
			if(isnew)
				Delete();
			modified = false;
		}
		
		private int GetInt(string query) 
		{
			string str = dbConn.gettext(query );
			if(str == null)
				return -1;
			return int.Parse(str);
		}     
        
		#endregion
	}
}
