/*
 * Wraps one row of the DynMenu table as an ILockableDatensatz: the public fields mirror its
 * columns, and the row ID is the record's identity. One constructor inserts a fresh row right
 * away, one loads an existing row, and one copies another record into a new row and saves it. Save
 * writes every field in a single transaction. Delete first asks for edit mode through the row
 * locker, and QueryEditmode reloads the row whenever that lock is granted.
 */
namespace Fenvito.Customizing
{
	using System;
	using DatabaseLibrary.Base;
	using System.Collections;
	using WindowsControlLibrary.Benutzerverwaltung;
	using DatabaseLibrary;
	using System.Windows.Forms;
	using WindowsControlLibrary.Globalization;

	public class DynMenu : DatabaseLibrary.Base.ILockableDatensatz
	{
		private DB_Connection dbConn;
		private User user;
		private bool isnew;
		private bool deleted;
		private bool modified;

		public int DynMenuID;
		public string aMenuPath="";
        public bool bAlignment=true;
        public string aText="Neu";
        public string aDll="";
        public string aClass="";
		WindowsControlLibrary.DataRowLocker rowVersionInfo;

		private WindowsControlLibrary.DataRowLocker CreateRowVersionInfo()
		{
            return new WindowsControlLibrary.DataRowLocker(this.user, "DynMenu", "DynMenuID", this.ID);
		}

		/// <summary>
		/// The row is inserted with only its ID before any field is saved, so IsNew and Modified
		/// start out true. Reject uses this to remove the row again.
		/// </summary>
		public DynMenu(User user)
		{
			try
			{
				this.user=user;

				this.dbConn=user.Datenbankverbindung;
				this.DynMenuID=this.dbConn.NextAvailableID("DynMenu", "DynMenuID");
				this.dbConn.nonquery("insert into DynMenu (DynMenuID) values ("+this.DynMenuID+")");
				this.rowVersionInfo=CreateRowVersionInfo();

				this.isnew=true;
				this.modified=true;
			}
			catch(Exception e2)
			{
				dbConn.Rollback();
				throw(e2);
			}
		}

		public DynMenu(User user, int DynMenuID)
		{
			this.user=user;
			this.dbConn=user.Datenbankverbindung;

			this.DynMenuID=DynMenuID;

			this.Load();
		}

		/// <summary>
		/// Chains to the inserting constructor, so the copy gets a new ID and its own row; the
		/// copied values are written at once by Save.
		/// </summary>
		public DynMenu(DynMenu aktDynMenu):this(aktDynMenu.user)
		{
            this.aMenuPath=aktDynMenu.aMenuPath;
            this.bAlignment=aktDynMenu.bAlignment;
            this.aText=aktDynMenu.aText;
            this.aDll=aktDynMenu.aDll;
            this.aClass=aktDynMenu.aClass;
			this.Save();
		}

		private void Load()
		{
			IList Row=this.dbConn.getSingleRow("select aMenuPath, bUnderneath, aText, aDll, aClass from DynMenu where DynMenuID="+DynMenuID);

			if(Row==null)
			{
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", DynMenuID));
			}

            this.aMenuPath=Row[0].ToString();
            // The column bUnderneath is read into bAlignment; only the text "1" counts as true.
            this.bAlignment=Row[1].ToString()=="1";
            this.aText=Row[2].ToString();
            this.aDll=Row[3].ToString();
            this.aClass=Row[4].ToString();

			this.rowVersionInfo=CreateRowVersionInfo();
		}

		public int ID { get { return this.DynMenuID; } }

		/// <summary>
		/// Indicates whether this record has been newly created and not yet saved.
		/// </summary>
		public bool IsNew { get { return this.isnew; } }

		public bool Modified { get { return this.modified; } }
		public void SetModified()
		{
			this.modified=true;
		}


		public bool Deleted { get { return this.deleted; } }

		public void Save()
		{
			try
			{
				this.dbConn.BeginTransaction();

                this.dbConn.nonquery("update DynMenu set " +
                    " aMenuPath='"+DbTools.Escape(this.aMenuPath)+"',"+
                    "bUnderneath="+(this.bAlignment==true ? "1" : "0")+","+
                    "aText='"+DbTools.Escape(this.aText)+"',"+
                    "aDll='"+DbTools.Escape(this.aDll)+"',"+
                    "aClass='"+DbTools.Escape(this.aClass)+"'"+
                    " where DynMenuID="+DynMenuID);

				this.dbConn.Commit();

				this.isnew=false;
				this.modified=false;

                // Runs after the commit, so it changes only the value in memory. Each pair of
                // consecutive backslashes in aDll becomes one.
                this.aDll = this.aDll.Replace("\\\\", "\\");
			}
			catch(Exception e2)
			{
				dbConn.Rollback();
				throw(e2);
			}
		}

		public void Delete()
		{
			// Its result is ignored, but a lock held by another user makes it throw before
			// anything is deleted.
			this.QueryEditmode();

			try
			{
				this.dbConn.BeginTransaction();
				this.dbConn.nonquery("delete from DynMenu where DynMenuID="+DynMenuID);
				this.dbConn.Commit();

				this.deleted=true;
			}
			catch(Exception)
			{
				dbConn.Rollback();
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Synapse kann nicht gelöscht werden sie wird bereits verwendet!"));
            }
		}

		public void Reject()
		{
			// A record that was never saved has its placeholder row removed; a saved one keeps its
			// row, and only the flag is cleared.
			if(this.isnew)
			{
				this.Delete();
			}

			this.modified=false;
		}

		public bool QueryEditmode()
		{
			try
			{
				// When the lock is granted, the fields are reloaded so that editing starts from
				// the values now stored.
				if(this.rowVersionInfo.QueryEditmode())
				{
					this.Load();
					return true;
				}

				return false;
			}
			catch(WindowsControlLibrary.EditmodeFailedException e)
			{
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Synapse kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", e.User.VollName));
			}
		}
		public void LeaveEditmode()
		{
			this.rowVersionInfo.LeaveEditmode();
		}
		public bool Editiermodus { get { return rowVersionInfo.Editiermodus; } }
	}
}
