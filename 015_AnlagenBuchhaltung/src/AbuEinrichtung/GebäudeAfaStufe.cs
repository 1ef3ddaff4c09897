using WindowsControlLibrary;
using System;
using System.Data;
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Globalization;

namespace AnlagenBuchhaltung.AbuEinrichtung
{
	/// <summary>
	/// configObjecte of table "GebaeudeAfaStufe".
	/// </summary>
	public class GebäudeAfaStufe
	{
		// private data
		private SonderGebäudeAfa sonderGebäudeAfa;
		private DataRowLocker rowVersionInfo = null;
		private User user;
		private DB_Connection dbConn;
		private bool deleted;
		private bool isnew;
		private bool modified;
		private decimal afaProzent;
		private int dauer;
		private int gebäudeAfaStufeID;
        private int gebäudeAfaStufeNr;

		public static readonly char[] Separators = {'\\', '/', '.'};

		/// <summary>
		/// Loads an existing row from the table "GebaeudeAfaStufe".
		/// </summary>
		public GebäudeAfaStufe(int ID)
		{
            user = User.Current;
            dbConn = User.Current.Datenbankverbindung;

            // With ID 0 nothing is loaded and no lock object is created, so QueryEditmode returns
            // false for such an object.
            if (ID != 0)
                Load(ID);
		}
		
		/// <summary>
		/// Loads an existing row from the table "GebaeudeAfaStufe".
		/// </summary>
		public GebäudeAfaStufe(User User, int GebäudeAfaStufeID)
		{
			this.user = User;
			this.dbConn = user.Datenbankverbindung;

			this.gebäudeAfaStufeID=GebäudeAfaStufeID;
			Load (gebäudeAfaStufeID);

			// Load has already set rowVersionInfo. This replaces it with a new locker for the same
			// table, key column and ID.
			rowVersionInfo=CreateDataRowLocker();
		}

		/// <summary>
		/// Creates a new row in the table "GebaeudeAfaStufe".
		/// </summary>
		public GebäudeAfaStufe(SonderGebäudeAfa SGA)
		{
			// The new-stage constructor sets no user and no lock object. QueryEditmode therefore
			// returns false until the object is loaded again by ID.
			this.dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;

			this.gebäudeAfaStufeID=0;
			this.sonderGebäudeAfa=SGA;
			isnew=true;
		}

		/// <summary>
		/// Returns the "SonderGebaeudeAfaID" column value.
		/// </summary>
		public SonderGebäudeAfa SonderGebäudeAfa
		{
			get {return sonderGebäudeAfa;}
		}

		/// <summary>
		/// Returns if the configObject has been deleted.
		/// </summary>
		public bool Deleted{get {return deleted;}}

		/// <summary>
		/// Returns true if this DataObject is in Editmode.
		/// </summary>
		public bool Editiermodus{get{return rowVersionInfo!=null && rowVersionInfo.Editiermodus;}}

		/// <summary>
		/// Returns if this is a new configObject, or a configObject being loaded from the database.
		/// </summary>
		public bool IsNew {get {return isnew;}}

		/// <summary>
		/// Returns if the configObject has changed since it was loaded or last saved.
		/// </summary>
		public bool Modified {get {return modified;}}

		/// <summary>
		/// Gets or sets the "fpAfaProzent" column value.
		/// </summary>
		public decimal AfaProzent
		{
			set {afaProzent=value;}
			get {return afaProzent;}
		}

		/// <summary>
		/// Gets or sets the "Dauer" column value.
		/// </summary>
		public int Dauer
		{
			set {dauer=value;}
			get {return dauer;}
		}


		/// <summary>
		/// Returns the "GebaeudeAfaStufeID" column value.
		/// </summary>
		public int ID {get {return gebäudeAfaStufeID;}}


        /// <summary>
        /// Gets or sets the "GebaeudeAfaStufeNr" column value.
        /// </summary>
        public int Nr
        {
            set { gebäudeAfaStufeNr = value; }
            get { return gebäudeAfaStufeNr; }
        }

		public DataRowLocker CreateDataRowLocker()
		{
			if(User.Current != null || gebäudeAfaStufeID != 0)
				return new DataRowLocker(User.Current,"GebaeudeAfaStufe","GebaeudeAfaStufeID",gebäudeAfaStufeID);

			return null;
		}

        public DataRowLocker CreateRowVersionInfo()
        {
            if (User.Current != null || gebäudeAfaStufeID != 0)
                return new DataRowLocker(User.Current, "GebaeudeAfaStufe", "GebaeudeAfaStufeID", gebäudeAfaStufeID);

            return null;
        }

		/// <summary>
		/// Deletes the "GebaeudeAfaStufe".
		/// </summary>
		public void Delete()
		{
			// Taking the row lock comes before the delete. If another user holds it, QueryEditmode
			// throws with that user's name and no delete statement runs. That exception is raised
			// outside the try, so it is not replaced by the generic delete message below.
			QueryEditmode();
			try
			{
				// ID is an int, so the concatenated text holds only digits and a sign.
				dbConn.nonquery("delete from GebaeudeAfaStufe where GebaeudeAfaStufeID = " + ID.ToString());
				
				this.deleted=true;
			}
			catch(ApplicationException)
			{
				// Only ApplicationException is caught here. Any other exception type leaves
				// Deleted unchanged and propagates as it is.
				this.deleted=false;
				throw new ApplicationException(Sprachtools.Translate("Die Stufe der Gebäudeabschreibung kann nicht gelöscht werden"));
			}
		}

		public void LeaveEditmode()
		{
			if(rowVersionInfo!=null)
				rowVersionInfo.LeaveEditmode();
		}

	    private void Load()
	    {
	        try
	        {
	            using (var reader = dbConn.getResultReaderEx(
	                       $"SELECT * FROM GebaeudeAfaStufe WHERE GebaeudeAfaStufeID ={ID}"))
	            {
	                if (reader.Read() == false)
	                    throw new ApplicationException(
	                        Sprachtools.Translate("Die Stufe der Gebäudeabschreibung konnte nicht gefunden werden"));

	                this.sonderGebäudeAfa
	                    = new SonderGebäudeAfa(User.Current, reader.GetNullsafeInt("SonderGebaeudeAfaID"));
	                this.afaProzent = reader.GetDecimal("fpAfaProzent");
	                this.dauer = reader.GetInt32("dauer");
	                this.gebäudeAfaStufeNr = reader.GetInt32("GebaeudeAfaStufeNr");
	            }

	            rowVersionInfo = CreateRowVersionInfo();
	        }
	        catch (Exception)
	        {
	            throw new ApplicationException(Sprachtools.Translate(
	                @"Fehler beim Laden der Stufe der Gebäudeabschreibung #{0}"" aufgetreten",
	                ID));
	        }

	    }
		
		/// <summary>
		/// Loads a DataRow from the database.
		/// </summary>
		/// <param name="ID">The value of the "GebaeudeAfaStufeID" field to look for.</param>
		private void Load(int ID)
		{
			// Without a connection no row is read, but a lock object is still created for the
			// current ID.
			if(dbConn!=null)
			{
				string sql=string.Format("SELECT * FROM GebaeudeAfaStufe WHERE GebaeudeAfaStufeID ={0}",ID);

				using(IDataReaderEx reader=dbConn.getResultReaderEx(sql))
				{					
					if(reader.Read()==false)
						throw new ApplicationException(Sprachtools.Translate("Die Stufe der Gebäudeabschreibung konnte nicht gefunden werden"));

					this.gebäudeAfaStufeID=ID;
					this.sonderGebäudeAfa=new SonderGebäudeAfa (User.Current, reader.GetNullsafeInt("SonderGebaeudeAfaID"));
					this.afaProzent = reader.GetDecimal("fpAfaProzent");
					this.dauer = reader.GetInt32("dauer");
					this.gebäudeAfaStufeNr = reader.GetInt32("GebaeudeAfaStufeNr");
				}
			}

			rowVersionInfo=CreateRowVersionInfo();
		}

		public bool QueryEditmode()
		{
			try
			{
				if(this.rowVersionInfo==null)
					return false;

				// A lock was just obtained for this stage, so the stored values are read again
				// before returning true. Edits then start from what is in the database, not from
				// values read before the lock.
				if(rowVersionInfo.QueryEditmode()==true)	
				{	
					Load();
					return true;
				}

				return false;

			}
			catch(EditmodeFailedException exc)
			{
				// A lock conflict is turned into a translated message naming the full name of the
				// user who holds the stage.
				throw new ApplicationException(
					Sprachtools.Translate("Die Stufe der Gebäudeabschreibung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird",exc.User.VollName));
			}
		}

		/// <summary>
		/// Resets the modified and new flags of this configObject.
		/// </summary>
		public void Reject()
		{
			// Only the flags are reset. Field values changed since loading are not restored.
			this.modified=false;
			this.isnew=false;
		}

        /// <summary>
        /// Saves any changes or new configObjects to the database.
        /// </summary>
        public void Save()
        {
            // Objects built by the loading constructor with ID 0 or by the new-stage constructor
            // may reach Save before any connection is set, so the current user's connection is
            // taken here.
            if (dbConn == null)
                dbConn = User.Current.Datenbankverbindung;

            try
            {
                // The insert or update and the commit run in one transaction. On any exception the
                // work is rolled back and only the message is passed on, so IsNew and Modified
                // keep their old values and a later Save repeats the same branch.
                dbConn.BeginTransaction();

                if (IsNew)
                {
                    // The new key comes from the insert. Once the commit succeeds IsNew is false,
                    // so the next Save updates this row instead of inserting another.
                    this.gebäudeAfaStufeID
                        = dbConn.InsertValues_ID("GebaeudeAfaStufe",
                                                 new Parameter("SonderGebaeudeAfaID",
                                                               DB_Connection.NullsafeInt(this.sonderGebäudeAfa.ID)),
                                                 new Parameter("GebaeudeAfaStufeNr", this.gebäudeAfaStufeNr),
                                                 new Parameter("fpAfaProzent", this.afaProzent),
                                                 new Parameter("Dauer", this.dauer));

                }

                else
                {
                    dbConn.UpdateValues("GebaeudeAfaStufe", "GebaeudeAfaStufeID =" + ID.ToString(),
                                        new Parameter("SonderGebaeudeAfaID",
                                                      DB_Connection.NullsafeInt(this.sonderGebäudeAfa.ID)),
                                        new Parameter("GebaeudeAfaStufeNr", this.gebäudeAfaStufeNr),
                                        new Parameter("fpAfaProzent", this.afaProzent),
                                        new Parameter("Dauer", this.dauer));
                }

                dbConn.Commit();

                // The flags are cleared only after a successful commit.
                isnew = false;
                modified = false;
            }
            catch (Exception exc)
            {
                dbConn.Rollback();

                throw new ApplicationException(
                    exc.Message);
            }
        }

		/// <summary>
		/// Sets this configObjects state as modified.
		/// </summary>
		public void SetModified()
		{
			modified=true;
		}

		/// <summary>
		/// Returns a collection of GebäudeAfaStufe configObjects.
		/// </summary>
		public static IList GetGebäudeAfaStufeListe(User User, int GebäudeAfaID)
		{
			// Erstelle ArrayList (kommt als Result zurück)
			IList l_gebäudeAfaStufeListe = new ArrayList();
			// The scheme ID is an int, so the formatted SQL holds only digits in that position.
			string sql = string.Format("SELECT GebaeudeAfaStufeID FROM GebaeudeAfaStufe where SonderGebaeudeAfaID = {0}",GebäudeAfaID);
			if(l_gebäudeAfaStufeListe.Count>=0)
			{
				// Each stage is built through the loading constructor, which reads its row again
				// by ID and creates its own lock object. A scheme with n stages therefore costs n
				// + 1 queries.
				using(IDataReaderEx reader=User.Datenbankverbindung.getResultReaderEx(sql))
				{
                    while (reader.Read())
                    {
                        var gebäudeAfaStufe
                            = new GebäudeAfaStufe(User, reader.GetInt32("GebaeudeAfaStufeID"));

                        l_gebäudeAfaStufeListe.Add(gebäudeAfaStufe);
                    }
				}
			}

			// Return the collection to the caller

			return l_gebäudeAfaStufeListe;
		}
	}
}
