/*
 * Wraps one row of the DynMenu table as an editable record. The user-only constructor reserves a
 * free ID and inserts a row holding just that ID. The ID constructor loads an existing row. The
 * copy constructor creates such a new row and then saves the source's values into it. Save
 * rewrites all five columns inside a transaction, and Delete first asks for edit mode. A
 * DataRowLocker keyed on the user, table, key column and ID decides edit mode, and entering it
 * reloads the row.
 */
using System;
using System.Collections;
using WindowsControlLibrary.Base;

namespace CustomizingModul
{
	/// <summary>
	/// Das Businessobjekt für die Tabelle DynMenu
	/// </summary>
	public class DynMenu: DatabaseLibrary.Base.IDatensatz, DatabaseLibrary.IDatabaseRow, DatabaseLibrary.Base.ILockableDatensatz
	{
		private DatabaseLibrary.DB_Connection dbConn;
		private WindowsControlLibrary.Benutzerverwaltung.User user;

		/// <summary>
		/// Save clears isnew and modified, and Delete sets deleted. Reject reads isnew to decide
		/// whether the stored row must be removed.
		/// </summary>
		private bool isnew=false;
		private bool deleted=false;
		private bool modified=false;

		public int DynMenuID;

		/// <summary>
		/// Every constructor path sets this locker, either through Load or through the new-row
		/// constructor. QueryEditmode, LeaveEditmode and Editiermodus all use it.
		/// </summary>
		private WindowsControlLibrary.DataRowLocker rowVersionInfo;
		private WindowsControlLibrary.DataRowLocker CreateRowVersionInfo()
		{
			return new WindowsControlLibrary.DataRowLocker(user,"DynMenu","DynMenuID",this.ID);
		}
		
public string aMenuPath="";
/// <summary>
/// Stored in the bUnderneath column as 1 or 0.
/// </summary>
public bool bAlignment=true;
public string aText="Neu";
public string aDll="";
public string aClass="";

		/// <summary>
		/// Erzeugt einen neuen Menüeintrag
		/// </summary>
		/// <param name="user">Angemeldeter Sachbearbeiter</param>
		public DynMenu(WindowsControlLibrary.Benutzerverwaltung.User user)
		{
			try
			{
				this.user=user;
				this.dbConn=user.Datenbankverbindung;
	
				// Freie Nummer holen
				DynMenuID=dbConn.NextAvailableID("DynMenu","DynMenuID");

				// The row exists from this point on, so Save only ever needs an update statement
				// and never an insert.
				dbConn.nonquery("insert into DynMenu (DynMenuID) values ("+DynMenuID.ToString()+")");

				this.rowVersionInfo=CreateRowVersionInfo();

				// Marking the record new lets Reject delete this placeholder row if the entry is
				// abandoned.
				isnew=true;
				modified=true;
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}

		/// <summary>
		/// Lädt einen vorhandenen Menüeintrag
		/// </summary>
		/// <param name="user">Angemeldeter Sachbearbeiter</param>
		/// <param name="DynMenuID">ID des Menüeintrags der geladen werden soll</param>
		public DynMenu(WindowsControlLibrary.Benutzerverwaltung.User user, int DynMenuID)
		{
			this.user=user;
			dbConn=user.Datenbankverbindung;

			this.DynMenuID=DynMenuID;

			this.Load();
		}

		/// <summary>
		/// Erstellt eine Kopie eines Menüeintrags
		/// </summary>
		/// <param name="aktDynMenu">Zu kopierendes DynMenu</param>
		public DynMenu(DynMenu aktDynMenu):this(aktDynMenu.user)
		{
			this.aMenuPath=aktDynMenu.aMenuPath;
			this.bAlignment=aktDynMenu.bAlignment;
			this.aText=aktDynMenu.aText;
			this.aDll=aktDynMenu.aDll;
			this.aClass=aktDynMenu.aClass;
			// The chained constructor inserted only the ID, so the copied values reach the
			// database only through this save.
			this.Save();
		}

		private void Load()
		{
			IList row=dbConn.getSingleRow("select aMenuPath, bUnderneath, aText, aDll, aClass from DynMenu where DynMenuID="+this.DynMenuID.ToString());
			// A missing row raises a translated error that contains the requested ID.
			if(row==null)
			{
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden",this.DynMenuID));
			}

			aMenuPath=row[0].ToString();
			// Only the exact text "1" yields true; "0", an empty value or any other text gives
			// false.
			bAlignment=(row[1].ToString()=="1");
			aText=row[2].ToString();
			aDll=row[3].ToString();
			aClass=row[4].ToString();

			this.rowVersionInfo=CreateRowVersionInfo();
		}

		#region IDatensatz-Members

		public int ID
		{
			get{return DynMenuID;}
		}
		public bool IsNew
		{
			get{return this.isnew;}
		}
		public bool Modified
		{
			get{return this.modified;}
		}
		public void SetModified()
		{
			this.modified=true;
		}
		public bool Deleted
		{
			get{return this.deleted;}
		}
		/// <summary>
		/// Speichert den Menüeintrag in der Datenbank
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				dbConn.nonquery("update DynMenu set "+
					" aMenuPath='"+DatabaseLibrary.DbTools.Escape(this.aMenuPath)+"'"+
					",bUnderneath="+(this.bAlignment?"1":"0")+""+
					",aText='"+DatabaseLibrary.DbTools.Escape(this.aText)+"'"+
					",aDll='"+DatabaseLibrary.DbTools.Escape(this.aDll)+"'"+
					",aClass='"+DatabaseLibrary.DbTools.Escape(this.aClass)+"'"+
" where DynMenuID="+DynMenuID.ToString());
				dbConn.Commit();

				isnew=false;
				modified=false;
			}
			catch(Exception exc)
			{
				dbConn.Rollback();
				throw exc;
			}
		}
		/// <summary>
		/// Löscht diesen Datensatz in der Datenbank
		/// </summary>
		public void Delete()
		{
			// Entering edit mode reloads the row, and it throws an ApplicationException if another
			// user holds the row.
			this.QueryEditmode();
			try
			{
				dbConn.BeginTransaction();
				dbConn.nonquery("delete from DynMenu where DynMenuID="+DynMenuID.ToString());
				dbConn.Commit();

				deleted=true;
			}
			catch(Exception)
			{
				dbConn.Rollback();
				// Any failure of the delete, whatever its cause, is reported as the entry still
				// being in use.
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Synapse kann nicht gelöscht werden. Sie wird bereits verwendet!"));
			}
		}

		/// <summary>
		/// Setzt alle Änderungen an diesem Datensatz zurück
		/// </summary>
		public void Reject()
		{
			// Reverting a new entry means removing the row inserted by the constructor. For an
			// existing entry only the flag is reset.
			if(isnew)
			{
				Delete();
			}
			modified=false;
		}
		/// <summary>
		/// Erkennt ob am Datensatz gearbeitet werden kann
		/// </summary>
		/// <returns>Ob der Datensatz im Editiermodus ist</returns>
		public bool QueryEditmode()
		{
			try
			{
				// When edit mode is granted, the row is reread so edits start from the stored
				// values.
				if(this.rowVersionInfo.QueryEditmode())
				{
					this.Load();
					return true;
				} 
				return false;
			}
			catch(WindowsControlLibrary.EditmodeFailedException exc)
			{
				// The exception carries the user currently holding the row, and that user's full
				// name goes into the message.
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Synapse kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird",exc.User.VollName));
			}
		}
		public void LeaveEditmode()
		{
			this.rowVersionInfo.LeaveEditmode();
		}
		public bool Editiermodus
		{
			get{return this.rowVersionInfo.Editiermodus;}
		}
		#endregion
	}
}
