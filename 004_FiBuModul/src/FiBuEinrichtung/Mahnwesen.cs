/*
 * Holds the dunning settings, which are kept as the single row of table MahnwesenEinrichtung, and
 * archives or unarchives printed dunning notices. The constructor loads at once and inserts
 * defaults when the table is empty. QueryEditmode takes the row lock through a DataRowLocker and
 * reloads; callers then change fields, call SetModified, and finish with Save or Reject, and
 * LeaveEditmode releases the lock. The static aktEinrichtung is repointed to whichever instance
 * last loaded or saved.
 */
using WindowsControlLibrary;
using System;
using System.Data;
using System.Data.SqlClient;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Base = DatabaseLibrary.Base;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base.Helper;

namespace FiBuModul.FiBuEinrichtung
{
	public class MahnwesenEinrichtung : DatabaseLibrary.Base.ILockableDatensatz
	{
		private User user;
		private DB_Connection dbConn;
		/// <summary>
		/// Created on the first Load and reused on later reloads. Editiermodus, QueryEditmode and
		/// LeaveEditmode all go through it.
		/// </summary>
		private DataRowLocker rowVersionInfo;

		//Einstellungen für das Mahnwesen
		public bool AutomatischArchivieren;

		//Modified
		private bool modified = false;

		//Die akzuelle Mahnwesen-Einrichtung, die gerade aus der DB geladen wurde, bzw. in die DB gespeichert wurde.
		private static MahnwesenEinrichtung aktEinrichtung = null;

        //Die Zeit ab der Mahnungen archiviert werden
        public int ArchivierenAb;

		public MahnwesenEinrichtung(User User)
		{
			user = User;
			dbConn = User.Datenbankverbindung;
			Load();
		}

		#region ILockableDatensatz Member

		public bool Deleted
		{
			get
			{
				return false;
			}
		}

		public bool Editiermodus
		{
			get
			{
				return rowVersionInfo.Editiermodus;
			}
		}

		public bool IsNew
		{
			get
			{
				return false;
			}
		}

		public bool Modified
		{
			get
			{
				return modified;
			}
		}

		#endregion

		#region IDatensatz Member

		public int ID
		{
			get
			{
				return 1;
			}
		}

		#endregion

		#region Mahnung archivieren / dearchivieren
		/// <summary>
		/// Sets bArchiv on printed notices whose dateMahnung lies within the optional inclusive
		/// range. A null Von or Bis drops that bound, and with both null every row matches. When
		/// archiving, a notice is included only if no open item linked to it through
		/// opmahnungzuordnung has eStatus=1; unarchiving applies no such check. Returns the value
		/// nonquery reports.
		/// </summary>
		public int ArchiviereMahnungen(bool Archiv, ZephirDate Von, ZephirDate Bis)
		{
			// Falls back to the current user's connection if none was set.
			if(dbConn == null)
			{
				dbConn = User.Current.Datenbankverbindung;
			}

			int Ret = 0;
			// Starting with 1=1 lets each later condition be appended with AND, whichever of them
			// apply.
			string WhereClause = " WHERE 1=1 ";
			string arch = (Archiv ? "1" : "0");	//dient nur der Lesbarkeit der Queries
			string query;

			//********************			Query ergänzen 				********************
			query = "UPDATE gedrucktemahn gm SET bArchiv=" + arch;

			if(Von != null)
			{
				WhereClause += " AND dateMahnung>=" + DbTools.DateToDBValue(Von.Date);
			}
			if(Bis != null)
			{
				WhereClause += " AND dateMahnung<=" + DbTools.DateToDBValue(Bis.Date);
			}
			
			//bei Archivieren wird nur komplett bezahlte mahnung archviert
			if(Archiv) 
			{
				WhereClause += @"AND (SELECT COUNT(op.OPID) 
						FROM opmahnungzuordnung om 
						LEFT JOIN offene_posten op ON op.OPID=om.OPID 
						WHERE om.MahnungID=gm.MahnungID AND op.eStatus=1)=0";
			}

			try
			{
				dbConn.BeginTransaction();

				Ret += dbConn.nonquery(query + WhereClause);

				dbConn.Commit();

				return Ret;
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler beim Archivieren der Mahnungen aufgetreten!"), e);
			}
		}
		#endregion

		private DataRowLocker CreateRowVersionInfo()
		{
			// Locks by EinrichtungID, using the constant ID 1.
			return new DataRowLocker(user, "MahnwesenEinrichtung", "EinrichtungID", ID);	
		}
		public void Delete()
		{
			throw new DatabaseLibrary.Base.ZephirIllegalOperationException();
		}

		public void LeaveEditmode()
		{
			rowVersionInfo.LeaveEditmode();
		}

		private void Load()
		{
			using(IDataReaderEx reader = this.dbConn.getResultReaderEx("select * from MahnwesenEinrichtung"))
			{
				// An empty table gets a row with the defaults 10 and false, so a row exists after
				// construction.
				if(!reader.Read())
				{
                    this.ArchivierenAb = 10;
					AutomatischArchivieren = false;
                    Parameter[] values = {new Parameter("ArchivierenAb", ArchivierenAb), new Parameter("bAutomatischArchivieren", AutomatischArchivieren)};
					dbConn.InsertValues("MahnwesenEinrichtung", values);	
				}
				else
				{
                    ArchivierenAb = reader.GetInt32("ArchivierenAb");
                    AutomatischArchivieren = reader.GetBoolean("bAutomatischArchivieren");
				}
			}

			if (rowVersionInfo == null)
				rowVersionInfo = CreateRowVersionInfo();

			aktEinrichtung = this;
		}

		public bool QueryEditmode()
		{
			try
			{
				// Reloading after the lock is granted means editing starts from the values
				// currently stored, not from values read earlier.
				if (rowVersionInfo.QueryEditmode())
				{
					Load();
					return true;
				}
				return false;
			}
			catch(WindowsControlLibrary.EditmodeFailedException e)
			{
				// The exception names the user who holds the lock.
				throw new FormFailedException(e.User);
			}
		}

		public void Reject()
		{
			// Discards unsaved field changes by reading the stored values again.
			Load();
			modified = false;
		}

		public void Save()
		{
            try
            {
                Parameter[] values = {new Parameter("ArchivierenAb", ArchivierenAb), new Parameter("bAutomatischArchivieren", AutomatischArchivieren)};
                // The condition 1=1 updates every row in the table, which fits the one-row layout
                // that Load reads.
                dbConn.UpdateValues("MahnwesenEinrichtung", "1=1", values);
                modified = false;

                aktEinrichtung = this;
            }
            catch(Exception e)
            {
                throw new ApplicationException(e.Message);
            }
		}

		public void SetModified()
		{
			modified = true;
		}

		public static MahnwesenEinrichtung GetMahnwesenEinrichtung()
		{
			// Each call builds a fresh instance for User.Current, which loads from the database,
			// instead of returning the cached one.
			aktEinrichtung = new MahnwesenEinrichtung(WindowsControlLibrary.Benutzerverwaltung.User.Current);
            return aktEinrichtung;
        }

	}
	#region Exceptions

	/// <summary>
	/// Wird ausgelöst wenn das Mahnwesen bereits von einem anderen Benutzer bearbeitet wird.
	/// </summary>
	public class FormFailedException : ApplicationException
	{
		public readonly User User = null;

		/// <summary>
		/// Reads Username, Vorname and Nachname to build the message, so User must not be null.
		/// </summary>
		public FormFailedException(User User)
			: base(WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Mahnwesen wird bereits vom Benutzer {0} ({1} {2}) bearbeitet und ist somit gesperrt.",
						User.Username, User.Vorname, User.Nachname))
		{
			this.User = User;
		}
	}

	#endregion

}
