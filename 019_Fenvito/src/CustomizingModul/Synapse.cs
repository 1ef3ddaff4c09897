using System;
using System.Collections;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Base.Helper;


namespace CustomizingModul
{
	/*
	* Diese Lib verwendet Datenbankversionierung zum sperren eines Datensatzes
	*/

	public class Synapse : DatabaseLibrary.Base.IDatensatz, DatabaseLibrary.IDatabaseRow, ILockableDatensatz
	{
		private DatabaseLibrary.DB_Connection dbConn;
		private WindowsControlLibrary.Benutzerverwaltung.User user;

		private bool isnew=false;
		private bool deleted;
		private bool modified;

		public int SynapseID;
		public bool bEnabled;


		private DataRowLocker rowVersionInfo;

		private DataRowLocker CreateRowVersionInfo()
		{

			return new DataRowLocker(user, "synapse", "SynapseID", ID);
		}

        #region Klasseneigenschaften
        public string aModul = "Neu";
        public string aFormular = "";
        public string aMethode = "";
        public string aPfad = "";
        public string aKlasse = "";
        public string aBeschreibung = "";
        #endregion

        #region Konstruktor

        /// <summary>
        /// Erzeugt eine Synapse in der Datenbank 
        /// </summary>
        /// <param name="user"></param>
        public Synapse(WindowsControlLibrary.Benutzerverwaltung.User user)
		{
			try
			{
				this.user = user;
				this.dbConn = user.Datenbankverbindung;

				// The row is inserted at once with only the key, so the lock, Load and Save always
				// target an existing row; a new record exists in the database before any field is
				// saved.
				this.SynapseID = dbConn.NextAvailableID("Synapse", "SynapseID");

				dbConn.nonquery("insert into Synapse (SynapseID) values ("+this.SynapseID.ToString()+")");

				// Created only after the insert, so the locker refers to a row that exists.
				rowVersionInfo = CreateRowVersionInfo();

                isnew = true;
				this.modified = true;
			}
			catch(Exception ex)
			{
				// A failure before dbConn is assigned turns into a NullReferenceException here and
				// hides the original error.
				dbConn.Rollback();
				throw ex;
			}
		}

        /// <summary>
        /// Lädt eine bereits in der Datenbank verfügbare Synapse
        /// </summary>
        /// <param name="user"></param>
        /// <param name="SynapseID"></param>
        public Synapse(WindowsControlLibrary.Benutzerverwaltung.User user, int SynapseID)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.SynapseID = SynapseID;
			this.Load();
		}

		/// <summary>
		/// Exakte Kopie der Synapse erstellen (inkl. Besitzer)
		/// </summary>
		/// <param name="aktSynapse"></param>
		public Synapse(Synapse aktSynapse):this(aktSynapse.user)
		{
			this.aModul = aktSynapse.aModul;
			this.aFormular = aktSynapse.aFormular;
			this.aMethode = aktSynapse.aMethode;
			this.aPfad = aktSynapse.aPfad;
			this.aKlasse = aktSynapse.aKlasse;
			this.aBeschreibung = aktSynapse.aBeschreibung;
			bEnabled = aktSynapse.bEnabled;
			// The copy gets its own new ID and row; Save writes the copied fields, and isnew and
			// modified are then cleared.
			Save();
		}

		#endregion

		#region DB-Methoden

		/// <summary>
		/// Laden des Datensatzes
		/// </summary>
		private void Load()
		{
			IList row = dbConn.getSingleRow("select aModul, aFormular, aMethode, aPfad, aKlasse, aBeschreibung, bEnabled from Synapse where SynapseID=" + SynapseID.ToString());
			
			if (row != null)
			{
                this.aModul = row[0].ToString();
                this.aFormular = row[1].ToString();
                this.aMethode = row[2].ToString();
                this.aPfad = row[3].ToString();
                this.aKlasse = row[4].ToString();
                this.aBeschreibung = row[5].ToString();
                // Only a stored value whose text is exactly "1" counts as enabled; anything else
                // reads as false.
                this.bEnabled = row[6].ToString() == "1" ? true : false;
            }
			else
			{
				// A missing row throws here, so a loaded object always matches an existing record.
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", this.SynapseID));
			}

			this.rowVersionInfo = CreateRowVersionInfo();

		}

		#endregion		


		#region public Management Interface...

		public int ID
		{
			get
			{
				return SynapseID;
			}
		}

		/// <summary>
		/// Der Datensatz ist neu und muss mit INSERT in die DB eingefügt werden
		/// </summary>
		public bool IsNew
		{
			get
			{
				return isnew;
			}
		}

		/// <summary>
		/// Der Datensatz wurde im Speicher veändert und sollte mit Save() gespeichert werden
		/// </summary>
		public bool Modified
		{
			get
			{
				return modified;
			}
		}

		public void SetModified()
		{
			modified = true;
		}
		
		/// <summary>
		/// Der Datensatz wurde in der DB gelöscht
		/// </summary>
		public bool Deleted
		{
			get
			{
				return deleted;
			}
		}


		/// <summary>
		/// Alle gemachten Änderungen am Objekt in der Datenbank speichern.
		/// </summary>
		public void Save()
		{
			try
			{
                dbConn.BeginTransaction();

                // Text fields go through DbTools.Escape, while the flag is inserted as its .NET
                // text form.
                dbConn.nonquery("update Synapse set  aModul='" + DatabaseLibrary.DbTools.Escape(this.aModul) + "',aFormular='" + DatabaseLibrary.DbTools.Escape(this.aFormular) + "',aMethode='" + DatabaseLibrary.DbTools.Escape(this.aMethode) + "',aPfad='" + DatabaseLibrary.DbTools.Escape(this.aPfad) + "',aKlasse='" + DatabaseLibrary.DbTools.Escape(this.aKlasse) + "',aBeschreibung='" + DatabaseLibrary.DbTools.Escape(this.aBeschreibung) + "', bEnabled=" + bEnabled.ToString() + " where SynapseID=" + SynapseID.ToString());
			
				dbConn.Commit();
				//Hier am Schluss das Modified/IsNew-Flag löschen
				isnew = false;
				modified = false;

				// Runs only after the commit, so the written value keeps doubled backslashes and
				// only the in-memory path loses them, except a leading network-path prefix.
				aPfad = aPfad.StartsWith(@"\\") ? @"\\" + aPfad.Substring(2).Replace(@"\\", @"\") : aPfad.Replace(@"\\", @"\");
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw ex;
			}
		
		}

		

		/// <summary>
		/// Löschen des Datensatzes
		/// </summary>
		public void Delete()
		{
			// Deleting needs the edit lock first; if another user holds it, the conflict message
			// is raised and nothing is deleted.
			QueryEditmode();
			try
			{
                dbConn.BeginTransaction();
                dbConn.nonquery("delete from Synapse where SynapseID=" + SynapseID.ToString());
				dbConn.Commit();

				deleted = true;
			}
			catch
			{
				dbConn.Rollback();
				throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Synapse kann nicht gelöscht werden. Sie wird bereits verwendet!"));
			}
		}


		/// <summary>
		/// Alle Änderungen am Datensatz verwerfen. Ein neuer Datensatz wird dabei gelöscht.
		/// </summary>
		public void Reject()
		{
			if(isnew)
				Delete();
			modified = false;
		}


		/// <summary>
		/// Fragt ab, ob es sich bei der aktuellen Instanz um die aktuellste handelt. War es die letzte Änderung des Datensatzes am Client, wird der Ändernde im Fehlerfall ermittelt.
		/// </summary>
		/// <returns></returns>
		public bool QueryEditmode()
		{
            try
            {
                if (rowVersionInfo.QueryEditmode())
                {
                    // A granted lock reloads the row, so any unsaved field changes in memory are
                    // replaced by the stored values.
                    this.Load();
                    return true;
                }
                return false;
            }
            catch (WindowsControlLibrary.EditmodeFailedException ex)
            {
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Synapse kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", ex.User.VollName));
            }
		}

		/// <summary>
		/// Der Datensatz wird nicht mehr bearbeitet
		/// </summary>
		public void LeaveEditmode()
		{
			rowVersionInfo.LeaveEditmode();
		}


		/// <summary>
		/// Ist der Datensatz gelockt?
		/// </summary>
		public bool Editiermodus
		{
			get
			{
				return rowVersionInfo.Editiermodus;
			}
		}
		#endregion
	}
}
