/*
 * Stores which user may read, write and delete in which Postbuch, as one row of the postbuchuser
 * table keyed by pbUserID. A new assignment stays in memory with ID 0 and no locker until its
 * first Save inserts the row, creates the locker on the new key and locks it. A loaded one gets
 * its locker at construction. Save writes inside a transaction, takes the lock if it is not held,
 * records the new version, commits and then releases the lock, so a successful Save always ends
 * outside edit mode.
 */
using System;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using GeschäftspartnerModul;
using WindowsControlLibrary.Globalization;


namespace PostbuchModul
{
	/// <summary>
	/// Zusammenfassung für Postbuchuser.
	/// </summary>
	public class Postbuchuser : ILockableDatensatz
	{

		/// <summary>
		/// user is the acting user whose connection is used; pbUser is the user who receives the
		/// rights.
		/// </summary>
		public User user;
		public DB_Connection dbConn;
		User pbUser; 
		Postbuch postbuch;
		int id;
		bool isNew;
		bool isModified;
		bool isDeleted;
		bool leserecht;
		bool schreibrecht;
		bool löschrecht;
		private DataRowLocker rowVersionInfo;


		public int ID
		{
			get
			{
				return id;
			}
		}


		public Postbuch Postbuch
		{
			get{return postbuch;}
			set{postbuch = value;}
		}
		
		public User PBUser
		{
			get{return pbUser;}
			set{pbUser = value;}
		}
		
		public bool IsNew
		{
			get
			{
				return isNew;
			}
		}
		
		public bool IsDeleted
		{
			get
			{
				return isDeleted;
			}
		}

		public bool Modified
		{
			get
			{
				return isModified;
			}
		}

		public bool Editiermodus
		{
			get
			{
				// False while no locker exists, which is the case for an assignment that was never
				// saved.
				return rowVersionInfo != null && rowVersionInfo.Editiermodus;
			}
		}

		public bool Leserecht
		{
			get{return leserecht;}
			set{leserecht = value;}
		}
		public bool Schreibecht
		{
			get{return schreibrecht;}
			set{schreibrecht = value;}
		}
		public bool Löschrecht
		{
			get{return löschrecht;}
			set{löschrecht = value;}
		}

		/// <summary>
		/// No database access here; ID stays 0 and rowVersionInfo stays null until Save inserts the
		/// row.
		/// </summary>
		public Postbuchuser(User user, Postbuch postbuch, User pbUser)
		{
			// Parameter müssen in Datenbank geschrieben werden
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.postbuch = postbuch;
			this.pbUser = pbUser;
			
			isNew = true;
			isModified = true;
		}


		/// <summary>
		/// The locker is created before Load; Load throws when no row has this pbUserID.
		/// </summary>
		public Postbuchuser(User user, int id)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.id = id;
			rowVersionInfo = CreateDataRowLocker();
			Load();
		}

		//postbuchuserrecht aus der Datenbank holen
		// mit pbUserID
		private void Load()
		{
			string query = "SELECT UserID,PostbuchID,Leserecht,Schreibrecht,Loeschrecht FROM postbuchuser WHERE PBUserID = " + id;
			using(IDataReaderEx dr = dbConn.getResultReaderEx(query))
			{
				if(!dr.Read())
					throw new ApplicationException(Sprachtools.Translate("Der gesuchte Posteintrag konnte nicht gefunden werden."));
				
				pbUser = new User(user, dr.GetInt32("UserID"));
				postbuch = new Postbuch(user, dr.GetInt32("PostbuchID"));
				leserecht = dr.GetBoolean("Leserecht");
				schreibrecht = dr.GetBoolean("Schreibrecht");
				löschrecht = dr.GetBoolean("Loeschrecht");
	}
		}

		#region Save, Delete, Reject
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				
				// Modifiziert muss auch gesperrt werden
				// Vorher muss man auch checken ob ein modifizierter Datensatz noch vom gleichen User gesperrt ist
				if(rowVersionInfo != null && !Editiermodus)
				{
					// For an existing row, the lock is taken inside the transaction. A conflict
					// throws from the locker, and the catch below rolls back and rethrows it as an
					// ApplicationException.
					rowVersionInfo.QueryEditmode();
				}
				
				Parameter[] parameter = new Parameter[]
				{
					new Parameter("userID", pbUser.ID)
					,new Parameter("postbuchID", postbuch.ID)
					,new Parameter("Leserecht", leserecht)
					,new Parameter("Schreibrecht", schreibrecht)
					,new Parameter("Loeschrecht", löschrecht)
					};
				if(isNew)
				{
					// Locking the freshly inserted row gives Modify below a locker to work on.
					id = dbConn.InsertValues_ID("Postbuchuser", parameter);
					rowVersionInfo = CreateDataRowLocker();
					rowVersionInfo.QueryEditmode();
				}
				else
					dbConn.UpdateValues("postbuchUser", "pbUserID = " + id, parameter);

				rowVersionInfo.Modify();

				dbConn.Commit();
				// The lock is released after Commit, even if the caller held it before calling
				// Save.
				LeaveEditmode();
				isNew = false;
				isModified = false;
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				// A rolled-back insert leaves no row, so its ID and locker are dropped and a
				// retry inserts again.
				if(isNew)
				{
					rowVersionInfo = null;
					id = 0;
				}
				throw new ApplicationException(ex.Message);
			}
			}

		/// <summary>
		/// True when at least one postbuchuser row already links this user to this Postbuch.
		/// </summary>
		private bool UserExists()
		{
			// ist der Nutzer diesem Postbuch bereits zugeordnet?
			int count = int.Parse(dbConn.gettext(@"SELECT COUNT(DISTINCT p.pbUserID) FROM postbuchuser p WHERE p.userID = " +
				pbUser.ID + @" AND p.postbuchID = " + postbuch.ID));
			if(count != 0)
				return true;
			return false;
		}

	/// <summary>
	/// Deletes by the current ID without taking a lock; any failure is reported as the "already in
	/// use" message.
	/// </summary>
	public void Delete()
		{
			try
			{
				dbConn.DeleteRow("postbuchuser", "pbUserID = " + id);
				isDeleted = true;
				isModified = false;
			}
			catch(Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Dieser Postbuchuser kann nicht gelöscht werden da er bereits verwendet wird."));
			}
		}

		/// <summary>
		/// Unlike Postbucheintrag, this never deletes anything. An unsaved assignment simply stays
		/// in memory, and edited fields are not reverted.
		/// </summary>
		public void Reject()
		{
			isModified = false;
			LeaveEditmode();
		}
		#endregion
		#region ILockableDatensatz Member

		public void SetModified()
		{
			isModified = true;
		}


		public void LeaveEditmode()
		{
			if(rowVersionInfo != null)
			{
				rowVersionInfo.LeaveEditmode();
			}
		}


		/// <summary>
		/// The locker is null until the row exists, so this may only be called on a loaded or saved
		/// assignment. On success, Load overwrites the fields.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if(rowVersionInfo.QueryEditmode())
				{
					Load();
					return true;
				}
				return false;
				
			}
			catch(EditmodeFailedException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Dieser Postbuchuser kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", ex.User.VollName));
			}
		}
		private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(user, "postbuchuser", "pbUserID", id);
		}
		/// <summary>
		/// Keyed on the current id, so after an insert it must be recreated, as Save does.
		/// </summary>
		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(user, "postbuchuser", "pbUserID", id);
		}
		#endregion
	}
}
