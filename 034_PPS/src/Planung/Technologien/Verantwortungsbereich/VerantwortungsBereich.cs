/*
 * Represents one responsibility area of a technology as a record with change tracking against the
 * verantwortungsbereich table. An instance either comes from the ID constructor, which loads the
 * row at once, or from a field constructor, which marks it new. Setters flag modified when a value
 * changes. Save then inserts or updates inside a transaction. Delete removes the row in its own
 * transaction and marks the instance deleted. Both need the connection that the loading and field
 * constructors take from the current user.
 */
using System;
using System.Data;
using DatabaseLibrary;

namespace PPS.Planung.Technologien.Verantwortungsbereich
{
	public class VerantwortungsBereich
	{
		private int             id;
		/// <summary>
		/// Table name used by Load, the insert in Save and Delete.
		/// </summary>
		private string dbtable = "verantwortungsbereich";
		private int             technologieID;
		private string          tätigkeit;
		private StatusVerantwortungsBereich status;
		private WindowsControlLibrary.Benutzerverwaltung.User bearbeiter;
    private PersonalModul.Unternehmensstruktur.Bereich unternehmensBereich;
  	/// <summary>
  	/// Both field constructors set this to User; Load reads it from eArt; every save writes it
  	/// back.
  	/// </summary>
  	private ArtAngelegtVerantwortungsBereich art;
		private DatabaseLibrary.DB_Connection dbConn;
		/// <summary>
		/// Only the field constructors set isNew; Save clears it after a successful commit, so a
		/// second Save on the same object updates instead of inserting.
		/// </summary>
		private bool isNew;
		private bool modified;
		/// <summary>
		/// isDeleted is set only after a committed Delete; from then on Save and Delete both refuse
		/// to run.
		/// </summary>
		private bool isDeleted;
    private bool notedDelete;

		#region Properties
    /// <summary>
    /// Null is rejected with an exception; assigning a status that does not differ from the current
    /// one leaves modified unchanged.
    /// </summary>
    public StatusVerantwortungsBereich Status
    {
      get
      {
        return this.status;
      }
      set
      {
        if(value != null)
        {
          if(value != this.status)
          {
            this.status = value;
            this.modified = true;
          }
        }
        else 
        {
          throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Ein Status muss gesetzt sein. Die Zuweisung von null ist unzulässig."));
        }
      }
    }

    /// <summary>
    /// Compares by reference through the object casts, so assigning a different User object that
    /// represents the same user still sets modified.
    /// </summary>
    public WindowsControlLibrary.Benutzerverwaltung.User Bearbeiter
    {
      get
      {
        return this.bearbeiter;
      }
      set
      {
        if((object)this.bearbeiter != (object)value)
        {
          this.bearbeiter = value;
          this.modified = true;
        }
      }
    }

    public PersonalModul.Unternehmensstruktur.Bereich UnternehmensBereich
    {
      get
      {
        return this.unternehmensBereich;
      }
      set
      {
        if((object)this.unternehmensBereich != (object)value)
        {
          this.unternehmensBereich = value;
          this.modified = true;
        }
      }
    }

    /// <summary>
    /// Strings compare by value here, so assigning equal text does not set modified.
    /// </summary>
    public string Tätigkeit
    {
      get
      {
        return this.tätigkeit;
      }
      set
      {
        if(this.tätigkeit != value)
        {
          this.tätigkeit = value;
          this.modified = true;
        }
      }
    }

    public int ID
    {
      get
      {
        return this.id;
      }
    }

    /// <summary>
    /// The range check runs only when the value changes: with a current value of 0, assigning 0 is
    /// a no-op; with a current value of 5, assigning -1 throws and 7 is stored and sets modified.
    /// </summary>
    public int TechnologieID
    {	
      get
      {
        return this.technologieID;
      }
      set
      {
        if(value != this.technologieID)
        {
          if(value > 0)
          {    
            this.technologieID = value;
            this.modified = true;
          }
          else
          {          
            throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Standarddatensatz darf nicht verwendet werden"));
          }		
        }
      }	
    }

    /// <summary>
    /// Builds a new Technologie object from the ID on every read, and returns null while no
    /// technology is assigned.
    /// </summary>
    public Technologie Tech
    {
      get
      {
        if(this.technologieID != 0)
        {
          return new Technologie(this.technologieID);
        }
        else
        {
          return null;
        }
        
      }
      
    }

    public bool IsNew
    {
      get
      {
        return this.isNew;
      }
    }

    public bool Modified
    {
      get
      {
        return this.modified;
      }
    }

    public bool IsDeleted
    {
      get
      {
        return this.isDeleted;
      }
    }

    /// <summary>
    /// Marking does not set modified; the record is removed only when Save or the collection's
    /// UpdateDB acts on the mark. New records cannot be marked because no row exists yet.
    /// </summary>
    public bool NotedDelete
    {
      get
      {
        return  this.notedDelete;
      }
      set
      {
        if(!this.isNew)
        {
          this.notedDelete = value;
        }
        else
        {
          throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Einem noch nicht gespeicherten Verantwortungsbereich darf nicht zum löschen vorgemerkt werden."));
        }
      }
    }
    
	 
		#endregion

		#region ctors

		/// <summary>
		/// Leaves dbConn null and isNew false, so Save stops at its checks and Delete reports the
		/// missing connection.
		/// </summary>
		public VerantwortungsBereich()
		{
		}

		/// <summary>
		/// Load runs inside the constructor, so an ID without a row throws and no instance is
		/// returned.
		/// </summary>
		public VerantwortungsBereich(int id)
		{
			this.dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
			this.id = id;
			this.Load();
			this.isNew = false;
		}

    /// <summary>
    /// Starts as a new record with modified false; the values passed in count as the initial state,
    /// not as changes.
    /// </summary>
    public VerantwortungsBereich(string tätigkeit, WindowsControlLibrary.Benutzerverwaltung.User bearbeiter, PersonalModul.Unternehmensstruktur.Bereich unternehmensBereich, StatusVerantwortungsBereich status, int technologieID)
    {
      this.dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
      this.tätigkeit = tätigkeit;
      this.bearbeiter = bearbeiter;
      this.unternehmensBereich = unternehmensBereich;
      this.status = status;
      this.technologieID = technologieID;
      this.art = ArtAngelegtVerantwortungsBereich.User;
      this.isNew = true;
      this.modified = false;
    }

    /// <summary>
    /// Leaves technologieID at 0, so Save throws until a positive TechnologieID is assigned, which
    /// the collection's UpdateDB does before saving.
    /// </summary>
    public VerantwortungsBereich(string tätigkeit, WindowsControlLibrary.Benutzerverwaltung.User bearbeiter, PersonalModul.Unternehmensstruktur.Bereich unternehmensBereich, StatusVerantwortungsBereich status)
    {

      this.dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
      this.tätigkeit = tätigkeit;
      this.bearbeiter = bearbeiter;
      this.unternehmensBereich = unternehmensBereich;
      this.status = status;
      this.art = ArtAngelegtVerantwortungsBereich.User;
      this.isNew = true;
      this.modified = false;
    }
    #endregion

    /// <summary>
    /// Reads the single row with this.id and fills every field except the connection and the flags
    /// other than modified.
    /// </summary>
    private void Load()
    {
      try
      {
        using(IDataReaderEx reader = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM " + dbtable + " v where v.VerantwortBereichID=" + this.id.ToString()))
        {
          if(reader.Read())
          {
            // A technology ID of 0 is kept as "none", which Save rejects.
            this.technologieID  = reader.GetNullsafeInt("TechnologieID");
            int tempBereichsID = reader.GetNullsafeInt("BereicheID");
            // A company area ID of 0 leaves unternehmensBereich null instead of building a
            // Bereich.
            if(tempBereichsID != 0)
            {
              this.unternehmensBereich = new PersonalModul.Unternehmensstruktur.Bereich(tempBereichsID);
            }			
            this.tätigkeit         = reader.GetString("aTaetigkeit");
            this.status            = StatusVerantwortungsBereich.GetByID(reader.GetInt32("eStatus"));
            // The same temporary variable is reused here for the assignee's user ID; 0 again
            // leaves the field null.
            tempBereichsID = reader.GetNullsafeInt("BearbeiterID");
            if(tempBereichsID != 0)
            {
              this.bearbeiter        = new WindowsControlLibrary.Benutzerverwaltung.User(WindowsControlLibrary.Benutzerverwaltung.User.Current, tempBereichsID);
            }									
            // The stored number is cast straight to the enum without a range check.
            this.art               = (ArtAngelegtVerantwortungsBereich)reader.GetInt32("eArt");
            this.modified          = false;
          }
          else
          {
            throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler beim Laden. Es wurde kein Datensatz zu dieser ID in der Datenbank gefunden."));
          }
        }  
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// A record marked for deletion is deleted first. Then the record's state is checked in a fixed
    /// order: deleted, no technology, no status, no connection. The first check that fails throws
    /// before any transaction starts.
    /// </summary>
    public void Save()
    {
      if(this.notedDelete)
      {
        this.Delete();
      }
      if(this.isDeleted)
      {
        throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Ein bereit gelöschter Verantwortungsbereich kann nicht wieder gespeichert werden."));
      }
      else if(this.technologieID == 0)
      {
        throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Keine Technologie zugewiesen."));
      }
      else if(this.status == null)
      {
        throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Verantwortungsbereich hat keinen Status."));
      }
      else if(this.dbConn == null)
      {
        throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Keine DB_Verbindung!"));
      }
      try
      {
        // Insert or update runs inside one transaction on this record's connection.
        this.dbConn.BeginTransaction();
        if(this.isNew)
        {
          // InsertValues_ID returns the new row's key, which becomes this record's ID for later
          // updates and deletes.
          this.id = this.dbConn.InsertValues_ID(dbtable,
            new Parameter("BearbeiterID", this.bearbeiter),
            new Parameter("TechnologieID", this.technologieID),
            new Parameter("BereicheID", this.unternehmensBereich),
            new Parameter("eArt", (int)this.art),
            new Parameter("aTaetigkeit", this.tätigkeit),
            new Parameter("eStatus", this.status.ID));        	
        }
        else
        {
          // Writes all columns back to the row matching this.id, whether or not each one changed.
          this.dbConn.UpdateValues("verantwortungsbereich",
            "verantwortBereichId =" + this.id,
            new Parameter("BearbeiterID", this.bearbeiter),
            new Parameter("TechnologieID", this.technologieID),
            new Parameter("BereicheID", this.unternehmensBereich),
            new Parameter("eArt", (int)this.art),
            new Parameter("aTaetigkeit", this.tätigkeit),
            new Parameter("eStatus", this.status.ID));      	
        }
        // modified and isNew are cleared only after Commit succeeds, so a rolled-back save keeps
        // them as they were.
        this.dbConn.Commit();
        this.modified = false;
        this.isNew = false;
      }
      catch(Exception exc)
      {
        // The transaction is rolled back before rethrowing; the new exception keeps only the
        // message, not the original type or stack.
        this.dbConn.Rollback();
        throw new ApplicationException(exc.Message);
      }
    }
  
    /// <summary>
    /// Allowed only for a stored, not yet deleted record with a connection; the row is deleted by
    /// its ID in its own transaction.
    /// </summary>
    public void Delete()
    {
      if(this.isNew)
      {
        throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Datensatz kann nicht gelöscht werden da er nicht in der Datenbank gespeichert ist."));
      }
      else if(this.isDeleted)
      {
        throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Datensatz wurde bereits gelöscht."));
      }
      else if(this.dbConn == null)
      {
        throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Keine DB_Verbindung!"));
      }
      try
      {
        this.dbConn.BeginTransaction();
        this.dbConn.nonquery("delete from " +  this.dbtable + " where verantwortBereichId =" + this.id);
        // Every exception type leads to a rollback here.
        this.dbConn.Commit();
        this.isDeleted = true;
      }
      catch(ApplicationException exc)
      {
        this.dbConn.Rollback();
        // Application errors are rethrown with the translated prefix and the original message
        // inserted at {0}; other exception types pass through unchanged after the rollback.
        throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Zuordnung konnte nicht gelöscht werden!{0}",exc.Message));
      }
      catch(Exception)
      {
        this.dbConn.Rollback();
        throw;
      }
    }
  }
}
