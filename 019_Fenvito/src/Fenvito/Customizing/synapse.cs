/*
 * Wraps one row of the Synapse table, keyed by SynapseID. The new-record constructor reserves an
 * ID and inserts a bare row at once, so the record exists in the database before Save writes its
 * fields; Reject deletes that row while the record is still new. Load reads the seven columns into
 * the public fields, and Save writes them back in a transaction. Edit locking is delegated to a
 * DataRowLocker that is rebuilt after the ID is known and after each Load.
 */
using System;
using System.Collections;
using DatabaseLibrary.Base;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;

namespace Fenvito.Customizing
{
	/// <summary>
	/// Zusammenfassung für Synapse.
	/// </summary>
	public class Synapse : ILockableDatensatz
	{
		DB_Connection dbConn;
		User user;

		/// <summary>
		/// True only from the new-record constructor until the first successful Save; Reject uses
		/// it to decide whether to delete the inserted row.
		/// </summary>
		bool isnew = false;
		bool deleted = false;
		bool modified = false;

		public int SynapseID;

		public string aModul="Neu", aFormular="", aMethode="", aPfad="", aKlasse="", aBeschreibung="";
		public bool bEnabled;

		DataRowLocker rowVersionInfo;

		/// <summary>
		/// Must run after SynapseID is set, since it passes ID as the locked row's key.
		/// </summary>
		DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker( user, "synapse", "SynapseID", this.ID );
		}

		public Synapse( User user )
		{
			try
			{
				this.user = user;
			
				dbConn = user.Datenbankverbindung;

				// The ID is reserved and the row inserted immediately, so columns other than
				// SynapseID hold database defaults until Save.
				SynapseID = dbConn.NextAvailableID( "Synapse", "SynapseID" );
				
				dbConn.nonquery("insert into Synapse (SynapseID) values ("+SynapseID+")");

				rowVersionInfo = CreateRowVersionInfo();

				isnew = true;
				modified = true;
			}
			catch( Exception ex )
			{
				dbConn.Rollback();
				throw ex;
			}
		}

		public Synapse( User user, int SynapseID )
		{
			this.user = user;
			
			dbConn = user.Datenbankverbindung;
			this.SynapseID = SynapseID;

			Load();
		}

		// Kopie-Konstruktor
		public Synapse( Synapse aktSynapse ) : this(aktSynapse.user)
		{
			// Werte kopieren
			aModul = aktSynapse.aModul;
			// Every field except SynapseID is copied; the chained constructor already gave this
			// copy its own new ID and row, and Save below writes these values into it.
			aFormular = aktSynapse.aFormular;
			aMethode = aktSynapse.aMethode;
			aPfad = aktSynapse.aPfad;
			aKlasse = aktSynapse.aKlasse;
			aBeschreibung = aktSynapse.aBeschreibung;
			bEnabled = aktSynapse.bEnabled;
			
			// Speichern...
			Save();
		}

		private void Load()
		{
			// The select order fixes the indexes 0 to 6 used below.
			IList aktSynapse = dbConn.getSingleRow(
				"select aModul, aFormular, aMethode, aPfad, aKlasse, aBeschreibung, bEnabled " +
				"from Synapse where SynapseID="+SynapseID);

			if( aktSynapse == null )
			{
				throw new ApplicationException( WindowsControlLibrary.Globalization.Sprachtools.Translate( "Der Datensatz \"{0}\" konnte nicht gefunden werden", SynapseID) );
			}
			else
			{
				aModul = aktSynapse[0].ToString();
				aFormular = aktSynapse[1].ToString();
				aMethode = aktSynapse[2].ToString();
				aPfad = aktSynapse[3].ToString();
				aKlasse = aktSynapse[4].ToString();
				aBeschreibung = aktSynapse[5].ToString();
				// True only when the stored value's text is exactly "1", matching Save, which
				// writes 1 or 0.
				bEnabled = (aktSynapse[6].ToString()=="1");
			}

			rowVersionInfo = CreateRowVersionInfo();
		}

		#region IDatensatz Member

		public int ID
		{
			get { return SynapseID; }
		}

		public bool IsNew
		{
			get { return isnew; }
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
			get { return deleted; }
		}

		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();

				// Text fields go through DbTools.Escape before being placed inside quotes; ID and
				// bEnabled are numbers and are inserted directly.
				dbConn.nonquery("update Synapse set "+
					" aModul='" + DbTools.Escape( aModul ) + "'," +
					"aFormular='" + DbTools.Escape( aFormular ) + "'," +
					"aMethode='" + DbTools.Escape( aMethode ) + "'," +
					"aPfad='" + DbTools.Escape( aPfad ) + "'," +
					"aKlasse='" + DbTools.Escape( aKlasse ) + "'," +
                    "aBeschreibung='" + DbTools.Escape(aBeschreibung) + "'," +
					" bEnabled=" + ((bEnabled)?1:0) +
					" where SynapseID=" + SynapseID );
				
				dbConn.Commit();
				// Flags are cleared only after the commit succeeds, so a failed save leaves the
				// record marked new and modified.
				isnew = false;
				modified = false;
				
				// Collapses doubled backslashes in the in-memory path only after the commit, so
				// the stored value is not changed by this step. A leading network-path prefix stays.
				aPfad = aPfad.StartsWith("\\\\") ? "\\\\" + aPfad.Substring(2).Replace("\\\\","\\") : aPfad.Replace("\\\\","\\");
			}
			catch( Exception ex )
			{
				dbConn.Rollback();
				throw ex;
			}
		}

		public void Delete()
		{
			// On success this reloads the fields from the database before deleting; a lock held by
			// another user surfaces as an ApplicationException from here.
			QueryEditmode();

			try
			{
				dbConn.BeginTransaction();

				dbConn.nonquery("delete from Synapse where SynapseID="+SynapseID );

				dbConn.Commit();

				deleted = true;
			}
			catch( Exception )
			{
				dbConn.Rollback();
				// Any failure inside the transaction is reported with the same "in use" message,
				// and the original exception is not passed on.
				throw new ApplicationException( WindowsControlLibrary.Globalization.Sprachtools.Translate( "Die Synapse kann nicht gelöscht werden sie wird bereits verwendet!" ) );
			}
		}

		public void Reject()
		{
			// For an existing record Reject only clears the flag and does not reload the fields.
			if( isnew )
				Delete();

			modified = false;
		}

		public bool QueryEditmode()
		{
			try
			{
				if( rowVersionInfo.QueryEditmode() )
				{
					// Reloads so editing starts from the stored values.
					Load();
					return true;
				}
				else
				{
					return false;
				}
			}
			catch( EditmodeFailedException e )
			{
				throw new ApplicationException( WindowsControlLibrary.Globalization.Sprachtools.Translate( "Die Synapse kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", e.User.VollName ));
			}
		}

		public void LeaveEditmode()
		{
			rowVersionInfo.LeaveEditmode();
		}

		public bool Editiermodus { get { return rowVersionInfo.Editiermodus; } }

		#endregion
	}
}
