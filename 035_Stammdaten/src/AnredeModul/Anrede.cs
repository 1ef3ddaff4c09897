/*
 * Holds one row of the Anrede table as an editable record: a bare row is inserted as soon as a new
 * record is constructed, and Save later fills it with an update. Loading reads the four columns by
 * ID, and Save writes them back inside a transaction. A DataRowLocker is built from the user and
 * the ID after each construct or load, and QueryEditmode must succeed before Delete goes ahead.
 * The isnew and modified flags record whether unsaved state exists, so Reject can remove a row
 * that was inserted but never saved.
 */
using WindowsControlLibrary.Interfaces;
using System;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Fenvito.Customizing;
using Fenvito.Dal;
using Fenvito.Interfaces;
using WindowsControlLibrary.Globalization;

namespace AnredeModul
{
	public class Anrede : ILockableDatensatz, WindowsControlLibrary.Interfaces.IAnrede, ICustomizedRecord{
		private DB_Connection dbConn;
		private User user;
		/// <summary>
		/// isnew and modified both become true when a row is inserted, and Save clears both after
		/// commit; deleted is set only once the delete has committed.
		/// </summary>
		private bool isnew = false, deleted = false, modified = false;
		public enum Geschlechter {Männlich, Weiblich, Unbekannt, Mehrzahl};

		public readonly int AnredeID;
		public string Bezeichnung = "Neue Anrede";
		public Geschlechter Geschlecht = Geschlechter.Mehrzahl;
		public string briefanrede;
		public string textanrede;

		#region constructors, Save, Delete

		public Anrede(User user)
		{
			try
			{
				this.user = user;
				this.dbConn = user.Datenbankverbindung;

				// Reserves the next ID and inserts a row holding only that ID, so the record
				// already exists in the database and Save only needs an update.
				AnredeID = dbConn.NextAvailableID("Anrede", "AnredeID");
				this.dbConn.nonquery("insert into Anrede (AnredeID) values ("+this.AnredeID+")");

				rowVersionInfo = CreateRowVersionInfo();
				this.isnew = true;
				this.modified = true;
			}
			catch(Exception ex)
			{
				// Any failure while reserving or inserting rolls back on the connection and
				// rethrows, so the object is never handed out half built.
				dbConn.Rollback();
				throw ex;
			}
		}
        /// <summary>
        /// Anrede laden
        /// </summary>
        /// <param name="user">Benutzer, der diesen Datensatz zum Bearbeiten öffnet</param>
        /// <param name="AnredeID">gewünschte ID</param>
		public Anrede(User user, int AnredeID)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;

			this.AnredeID = AnredeID;
			this.Load();
		}
        /// <summary>
        /// neue Anrede aus bestehender erstellen
        /// </summary>
        /// <param name="aktAnrede">aktuelle Anrede</param>
		public Anrede(Anrede aktAnrede): this(aktAnrede.user)
		{
			this.Bezeichnung = aktAnrede.Bezeichnung;
			this.Geschlecht = aktAnrede.Geschlecht;
			this.Briefanrede = aktAnrede.Briefanrede;
			this.Textanrede = aktAnrede.Textanrede;
			this.Save();
		}

        /// <summary>
        /// läd den Datensatz der entsprechenden AnredeID
        /// </summary>
		public void Load()
		{
			System.Collections.IList row = dbConn.getSingleRow("select aAnrede, eGeschlecht, aBriefanrede, aTextanrede from Anrede where AnredeID=" + AnredeID);
			// A missing row raises an ApplicationException that names the requested ID.
			if(row==null) throw new ApplicationException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", AnredeID));
			Bezeichnung = row[0].ToString();
			// An empty gender column leaves Geschlecht unchanged (Mehrzahl on a fresh object);
			// otherwise the stored number is cast, e.g. "1" gives Weiblich.
			if(row[1].ToString().Length > 0) Geschlecht = (Geschlechter)int.Parse(row[1].ToString());
			Briefanrede = row[2].ToString();
			Textanrede = row[3].ToString();
			// The lock helper is rebuilt after every load so it matches the row just read.
			this.rowVersionInfo = this.CreateRowVersionInfo();
		}

		public int ID
		{
			get{ return this.AnredeID; }
		}

		public string Geschl
		{
			get
			{
				return Geschlecht.ToString();
			}
		}

		public bool IsNew
		{
			get
			{
				return this.isnew;
			}
		}

		public bool Modified
		{
			get{ return this.modified; }
		}

		public void SetModified()
		{
			this.modified = true;
		}

		public bool Deleted
		{
			get{ return this.deleted; }
		}

        /// <summary>
        /// Datensatz der Datenbank aktualisieren
        /// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				// Gender is written as its enum number, e.g. Weiblich as '1', and text values are
				// passed through EscapeSql first.
				dbConn.nonquery("update Anrede set  aAnrede='"+EscapeSql(Bezeichnung)+"',eGeschlecht='"+(int)Geschlecht+"',aBriefanrede='"+EscapeSql(Briefanrede)+"',aTextanrede='"+EscapeSql(Textanrede)+"' where AnredeID="+AnredeID);
				dbConn.Commit();
				// The flags are cleared only after commit; on failure they keep their values and
				// the exception is rethrown.
				this.isnew = false;
				this.modified = false;
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw ex;
			}
		}

		private static string EscapeSql(string value)
		{
			// Doubles single quotes, e.g. O'Neil becomes O''Neil; null stays null, which string
			// concatenation in Save writes as an empty value.
			return value == null ? null : value.Replace("'", "''");
		}

        /// <summary>
        /// löscht den Datensatz aus der Datenbank heraus
        /// </summary>
		public void Delete()
		{
			// Throws if another user holds the lock; when the lock is granted the record is also
			// reloaded before deleting.
			QueryEditmode();
			try
			{
				dbConn.BeginTransaction();
				dbConn.nonquery("delete from Anrede where AnredeID="+AnredeID);
				dbConn.Commit();
				this.deleted = true;
			}
			catch(Exception)
			{
				dbConn.Rollback();
				// Any failure during the delete is reported with the same message saying the
				// salutation is still in use.
				throw new ApplicationException(Sprachtools.Translate("Die Anrede kann nicht gelöscht werden sie wird bereits verwendet!"));
			}
		}
		#region Datenänderungswunsch, Änderungen verwerfen

        /// <summary>
        /// nicht gespeicherte Änderungen verwerfen
        /// </summary>
		public void Reject()
		{
			// A new record already has a row from its constructor, so rejecting it deletes that
			// row.
			if(isnew) this.Delete();
			this.modified = false;
		}
		#endregion
		#endregion

		#region row locker related

		public bool QueryEditmode()
		{
			try
			{
				if(rowVersionInfo.QueryEditmode())
				{
					// Reloads after the lock is granted so that editing starts from the current
					// database values.
					this.Load();
					return true;
				}
				else return false;
			}
			catch(WindowsControlLibrary.EditmodeFailedException eEditmode)
			{
				// Turns the lock failure into an ApplicationException that names the user holding
				// the lock.
				throw new ApplicationException(Sprachtools.Translate("Die Anrede kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", eEditmode.User.VollName));
			}
		}

		public void LeaveEditmode()
		{
			rowVersionInfo.LeaveEditmode();
		}

		public bool Editiermodus
		{
			get{ return rowVersionInfo.Editiermodus;}
		}

		public void Modify()
		{
			rowVersionInfo.Modify();
		}

		private WindowsControlLibrary.DataRowLocker CreateRowVersionInfo()
		{
			// The lock is keyed on table anrede, column anredeID and this record's ID.
			return new WindowsControlLibrary.DataRowLocker(user, "anrede", "anredeID", ID);
		}

		WindowsControlLibrary.DataRowLocker rowVersionInfo;

		#endregion 

		#region IAnrede Members

		public string AllgemeineAnrede
		{
			get{ return this.Bezeichnung; }
			set{ this.Bezeichnung = value; }
		}

		public string Briefanrede
		{
			get
			{
				return this.briefanrede;
			}
			set
			{
				this.briefanrede = value;
			}
		}

		public string Textanrede
		{
			get
			{
				return this.textanrede;
			}
			set
			{
				this.textanrede = value;
			}
		}

		public int IntGeschlecht
		{
			get
			{
				return (int)this.Geschlecht;
			}
			set
			{
				// The value is cast without a range check, so 7 is stored as is and its ToString
				// gives "7".
				this.Geschlecht=(Geschlechter)value;
			}
		}

		public string StringGeschlecht
		{
			get
			{
				return this.Geschlecht.ToString();
			}
		}

		public string[] GeschlechterListing()
		{
            // Kept in enum order so each index equals the IntGeschlecht value: 0 Männlich to 3
            // Mehrzahl.
            return new string[] {"Männlich", "Weiblich", "Unbekannt", "Mehrzahl"};
		}
		#endregion

		#region customizing
		WindowsControlLibrary.Customizing.Record _customizing;
		public WindowsControlLibrary.Interfaces.IData Data
		{
			get
			{
				// Created on first access and reused on every later call.
				if(_customizing == null)			
					_customizing = new WindowsControlLibrary.Customizing.Record(this, Fenvito.Dal.Schema.Tables.Anrede);
				return _customizing;
			}
		}
		#endregion
	}
}
