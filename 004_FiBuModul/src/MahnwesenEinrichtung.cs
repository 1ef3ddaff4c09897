/*
 * Keeps the dunning settings in a single-row MahnwesenEinrichtung table, whose record always
 * reports ID 1, and archives printed dunning letters. Load reads the row, or inserts defaults when
 * the table is empty. Every load and every save stores the instance in a static field. Editing
 * goes through a DataRowLocker on that row, and a failed lock is reported as FormFailedException
 * naming the user who holds it.
 */
using System;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;

namespace FiBuModul
{
	public class MahnwesenEinrichtung : ILockableDatensatz
	{
		User user;
		DB_Connection dbConn;
		private DataRowLocker rowVersionInfo;
		private bool modified;
		/// <summary>
		/// Replaced by the last instance that loaded, saved or was created through
		/// GetMahnwesenEinrichtung.
		/// </summary>
		static MahnwesenEinrichtung aktEinrichtung = null;

		public int ArchivierenAb;
		public bool AutomatischArchivieren;

		#region Konstruktoren/init
		public MahnwesenEinrichtung(User user)
		{
			this.user=user;
			this.dbConn = user.Datenbankverbindung;
			Load();
		}
		#endregion
		#region Datensatzbehandlung
		public int ID
		{
			get { return 1; }
		}

		public bool IsNew
		{
			get { return false; }
		}
		public bool Modified
		{
			get { return modified; }
		}
		public void SetModified()
		{
			modified = true;
		}
		public bool Deleted
		{
			get { return false; }
		}

		public void Delete()
		{
			// The settings row cannot be removed, so deletion always throws.
			throw new ZephirIllegalOperationException();
		}
		public void Reject()
		{
			// Cancelling discards edits by rereading the stored values.
			this.Load();
			this.modified = false;
		}
		public void Save()
		{

			try
			{
				// The condition 1=1 updates whatever rows the table holds, which fits the
				// single-row design.
				dbConn.UpdateValues("MahnwesenEinrichtung","1=1",
				                    new Parameter("ArchivierenAb", ArchivierenAb),
				                    new Parameter("bAutomatischArchivieren", AutomatischArchivieren));
			
				aktEinrichtung = this;
				this.modified = false;
			}
			catch(Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

		private void Load()
		{
			using(DatabaseLibrary.IDataReaderEx r = dbConn.getResultReaderEx("select * from MahnwesenEinrichtung"))
			{
				if(!r.Read())
				{
					// An empty table gets a row with these defaults at once, so later loads and
					// saves find a row.
					ArchivierenAb = 10;
					AutomatischArchivieren = false;

					dbConn.InsertValues("MahnwesenEinrichtung",
					                    new Parameter("ArchivierenAb", ArchivierenAb),
					                    new Parameter("bAutomatischArchivieren", AutomatischArchivieren));
				}
				else
				{
					ArchivierenAb = r.GetInt32("ArchivierenAb");
					AutomatischArchivieren = r.GetBoolean("bAutomatischArchivieren");
				}
			}
			// The locker is created on the first load only, and QueryEditmode also reloads.
			if(this.rowVersionInfo == null)
				this.rowVersionInfo = this.CreateRowVersionInfo();

			aktEinrichtung = this;
		}

		public static MahnwesenEinrichtung GetMahnwesenEinrichtung()
		{
			aktEinrichtung = new MahnwesenEinrichtung(User.Current);
			return aktEinrichtung;
		}

		public int ArchiviereMahnungen(bool archiv, ZephirDate von, ZephirDate bis)
		{
			// Falls back to the current user's connection when the instance has none.
			if(dbConn == null)
				dbConn = User.Current.Datenbankverbindung;

			int cnt = 0;
			string attributsBeit="";
			// Example: archiv true with only von set gives UPDATE gedrucktemahn gm SET bArchiv=1
			// WHERE 1=1, then the condition dateMahnung>= that date, then the open-item condition.
			// Both date bounds are inclusive, and either may be left out.
			string datumBeit = " WHERE 1=1 ";
			string buch = archiv?"1":"0";

			string stmt = "UPDATE gedrucktemahn gm SET bArchiv=" + buch;

			if(von != null)
			{
				attributsBeit = " AND dateMahnung>=" + DbTools.DateToDBValue(von.Date);
				datumBeit += attributsBeit;
			}

			if(bis != null)
			{
				attributsBeit = " AND dateMahnung<=" + DbTools.DateToDBValue(bis.Date);
				datumBeit += attributsBeit;
			}

			if(archiv) // beim zurücksetzen der Archivierungsmerkmals interessieren offene Posten sowieso nicht
			{
				// Only dunning letters with no linked offene_posten row of eStatus 1 are archived.
				attributsBeit = "AND " +
					"(SELECT COUNT(op.OPID) " + 
					"FROM opmahnungzuordnung om " +
					"LEFT JOIN offene_posten op ON op.OPID=om.OPID " +
					"WHERE om.MahnungID=gm.MahnungID AND op.eStatus=1)=0";

				datumBeit += attributsBeit;
			}

			try
			{
				dbConn.BeginTransaction();
				// The result is the number of rows the update reported.
				cnt += dbConn.nonquery(stmt + datumBeit);
				dbConn.Commit();
				return cnt;
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler beim Archivieren der Mahnungen aufgetreten!"),ex);
			}
		}

		#endregion

		#region Editiermodus und Sperre
		public bool QueryEditmode()
		{
			try
			{
				// Once the lock is granted, the settings are reloaded so that editing starts from
				// the stored values.
				if(this.rowVersionInfo.QueryEditmode())
				{
					this.Load();
					return true;
				}
				return false;
			}
			catch(EditmodeFailedException ex)
			{
				throw new FormFailedException(ex.User);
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


        private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(user, "MahnwesenEinrichtung", "EinrichtungID", this.ID);
		}


		#endregion
	}

	public class FormFailedException : ApplicationException
	{
		public readonly User User;

		/// <summary>
		/// The message is built from the lock holder's user name and first and last name.
		/// </summary>
		public FormFailedException(User user) : base("Das Mahnwesen wird bereits vom Benutzer " + user.Username + " (" + user.Vorname + " " + user.Nachname + ") bearbeitet und ist somit gesperrt.")
		{
			this.User = user;
		}

	}

}
