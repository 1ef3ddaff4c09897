/*
 * Represents one postbuchuser row, which links a user to a Postbuch with the Leserecht,
 * Schreibrecht and Loeschrecht flags, and keeps that row in step with the database. An existing
 * row is loaded by ID when the object is built and is guarded by a DataRowLocker keyed on
 * pbUserID. A new object starts without a locker and with IsNew and Modified set. Callers take the
 * lock with QueryEditmode, which reloads the row, and then call Save or Reject. Save runs in a
 * transaction: it inserts or updates, marks the locker modified, commits and then releases the
 * lock.
 */
using System;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Postbuch
{
	public class Postbuchuser: ILockableDatensatz
	{
		public User			user;
		public DB_Connection dbConn;
		/// <summary>
		/// Null for a new record until its first successful Save, so Editiermodus and LeaveEditmode
		/// both treat null as not editing.
		/// </summary>
		private WindowsControlLibrary.DataRowLocker 	rowVersionInfo;
		private Postbuch			postbuchx;
		


		#region Konstruktoren +Initialisierung
		/// <summary>
		/// Loads at once and throws ApplicationException if no row has this ID.
		/// </summary>
		public Postbuchuser(User User, int ID)
		{
			user = User;
			this.dbConn = user.Datenbankverbindung;
			this.ID = ID;
			rowVersionInfo = CreateDataRowLocker();
			Load();
		}

		/// <summary>
		/// ID stays 0 and no locker exists, so the first Save takes the insert path.
		/// </summary>
		public Postbuchuser(User User, Postbuch Postbuch, User PbUser)
		{
			user = User;
			this.dbConn = user.Datenbankverbindung;
			this.Postbuch = Postbuch;
			this.PBUser = PbUser;
			this.IsNew = true;
			this.Modified = true;
		}

		#endregion

		#region Properties
		
		public Postbuch Postbuch {
			get { return postbuchx; }
			set { postbuchx  = value;}
		}

		public User PBUser {get ; set;}

		public bool Editiermodus
		{
			get { return rowVersionInfo != null && rowVersionInfo.Editiermodus; }
	
		}

		public bool IsDeleted		{get ; set;}

		public bool IsNew			{get ; set;}

		public bool Löschrecht		{get ; set;}

		public bool Leserecht		{get ; set;}

		public bool Modified		{get ; set;}


		public bool Schreibrecht	{get ; set;}

		#endregion
		#region ILockableDatensatz Member
		public int ID				{get ; set;}

		private WindowsControlLibrary.DataRowLocker CreateDataRowLocker()
		{
			return new WindowsControlLibrary.DataRowLocker(user, "postbuchuser", "pbUserID", ID);
		}

		private WindowsControlLibrary.DataRowLocker CreateRowVersionInfo()
		{
			return new WindowsControlLibrary.DataRowLocker(user, "postbuchuser", "pbUserID", ID);
		}

		#endregion

		#region IDatensatz Member
		public void Delete()
		{
			try
			{	
				// Every failure here is reported as the row being in use, and the original
				// exception is dropped.
				this.dbConn.DeleteRow("postbuchuser", "pbUserID = "+ this.ID.ToString());
				this.IsDeleted = true;
				this.Modified = false;
			}
			catch
			{
				throw new System.ApplicationException(Sprachtools.Translate("Dieser Postbuchuser kann nicht gelöscht werden da er bereits verwendet wird."));
			}
		}

		public void LeaveEditmode()
		{
			if (this.rowVersionInfo != null)
				this.rowVersionInfo.LeaveEditmode();
		}

		private void Load()
		{
			
			string sql = "SELECT UserID,PostbuchID,Leserecht,Schreibrecht,Loeschrecht" +
							" FROM postbuchuser WHERE PBUserID = " + this.ID.ToString();
			using (IDataReaderEx sqlResult = dbConn.getResultReaderEx(sql))
			{
				if (!sqlResult.Read())
				{
					throw new System.ApplicationException(Sprachtools.Translate("Der gesuchte Posteintrag konnte nicht gefunden werden."));
				}
				else
				{

					// The linked user and Postbuch are rebuilt from the stored IDs on each Load,
					// replacing any earlier objects.
					this.PBUser = new User(user, sqlResult.GetInt32("UserID"));
					this.Postbuch = new Postbuch(this.user, sqlResult.GetInt32("PostbuchID"));
					this.Leserecht = sqlResult.GetBoolean("Leserecht");
					this.Schreibrecht = sqlResult.GetBoolean("Schreibrecht");
					this.Löschrecht = sqlResult.GetBoolean("Loeschrecht");
				}
			}
			
		}

		public bool QueryEditmode()
		{
			try
			{
				// After the lock succeeds the row is reloaded, so edits start from the current
				// database values and not from stale fields.
				if (this.rowVersionInfo.QueryEditmode())
				{
					this.Load();
					return true;
				}
				else
				{
					return false;
				}
				
			}
			catch(WindowsControlLibrary.EditmodeFailedException Ex)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Dieser Postbuchuser kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", new object[] {Ex.User.VollName}));
			}
		}

		public void Reject()
		{
			this.Modified = false;
			this.LeaveEditmode();
		}

		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();

				// For an existing row not yet in edit mode, the lock is taken inside the
				// transaction; the result of QueryEditmode is not checked.
				if (this.rowVersionInfo != null && !this.Editiermodus)
					this.rowVersionInfo.QueryEditmode();


				Parameter[]parameter = {
										   new Parameter("userID", this.PBUser.ID),
										   new Parameter("postbuchID", this.Postbuch.ID),
										   new Parameter("Leserecht", this.Leserecht),
										   new Parameter("Schreibrecht", this.Schreibrecht),
										   new Parameter("Loeschrecht", this.Löschrecht)
									   };

				if (this.IsNew)
				{
					// The locker can only be built once the insert has returned the new ID, and it
					// must hold the lock before Modify is called.
					this.ID =this.dbConn.InsertValues_ID("Postbuchuser", parameter);
					this.rowVersionInfo = CreateDataRowLocker();
					this.rowVersionInfo.QueryEditmode();
				}
				else
				{
					dbConn.UpdateValues("postbuchUser", "pbUserID = " + this.ID.ToString(), parameter);
				}

				// Runs before Commit, so the lock change is part of the same transaction as the
				// data.
				this.rowVersionInfo.Modify();
				
				dbConn.Commit();
				
				// The lock is released only after a successful commit; on failure, the catch path
				// leaves any lock in place.
				this.LeaveEditmode();
				this.IsNew = false;
				this.Modified = false;
			}
			catch(Exception Ex)
			{
				dbConn.Rollback();
				// A rolled-back insert leaves no row, so its ID and locker are dropped and a
				// retry inserts again.
				if (this.IsNew)
				{
					this.rowVersionInfo = null;
					this.ID = 0;
				}
				throw new System.ApplicationException(Ex.Message);
			}

		}

		public void SetModified()
		{
			this.Modified = true;
		}

		private bool UserExists()
		{
			// Counts rows that pair this user with this Postbuch; any nonzero count means the
			// pairing already exists, regardless of pbUserID.
			string sql = "SELECT COUNT(DISTINCT p.pbUserID) " +
							"FROM postbuchuser p " +
							"WHERE p.userID = " + this.PBUser.ID + 
							" AND p.postbuchID = " + this.Postbuch.ID;
			
			
			int count = int.Parse(dbConn.gettext(sql));
			return count != 0;

		}
		#endregion
	}
}
