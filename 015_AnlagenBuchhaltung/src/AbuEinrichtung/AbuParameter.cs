namespace AnlagenBuchhaltung.AbuEinrichtung
{
	using System;
	using System.Data;
	using System.Windows.Forms;
	using DatabaseLibrary;
	using DatabaseLibrary.Base;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Base;
	using WindowsControlLibrary.BaseControls;
	using WindowsControlLibrary.BaseControls.ListViewControl;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.Misc;
	using WindowsControlLibrary.SpecialControls;
	
	public class AbuParameter : ILockableDatensatz
	{
		private decimal afaDegressiv;
		private decimal betragGwG;
		private decimal kalkulatorischerZinssatz;
		/// <summary>
		/// Process-wide cache returned by every GetAbuParameter overload. Once set, later calls
		/// return this instance and ignore the User and ErsteEinrichtung arguments.
		/// </summary>
		private static AbuParameter staticParameter = null;

		private DB_Connection dbConn = null;
		private User user;
		private WindowsControlLibrary.DataRowLocker rowVersionInfo = null;

		/// <summary>
		/// Befindet sich der Datensatz im Editiermodus?
		/// </summary>
		public bool Editiermodus
		{
			get
			{
				// Valid only after Load or ErsteAbuEinrichtung has created rowVersionInfo.
				// Instances from the public constructor have none.
				return rowVersionInfo.Editiermodus;
			}
		}

		/// <summary>
		/// Einstellung für weiterlaufende AfA-Berechnungen
		/// </summary>
		public bool Erinnerungswert { get; set; }

		/// <summary>
		/// Ist ein noch nicht gespeicherter neuer Datensatz
		/// </summary>
		public bool IsNew { get; set; } = false;

		/// <summary>
		/// Parameter wurden geändert
		/// </summary>
		public bool Modified { get; set; } = false;

		/// <summary>
		/// steuersatz für degressive Abschreibung
		/// </summary>
		public decimal AfaDegressiv
		{
			get
			{
				return this.afaDegressiv;
			}
			set
			{
				this.afaDegressiv = value;
			}
		}

		/// <summary>
		/// Netto-Wert zu dem Anlagegegenstände sofort abgeschrieben werden
		/// </summary>
		public decimal BetragGwG
		{
			get
			{
				return this.betragGwG;
			}
			set
			{
				this.betragGwG = value;
			}
		}

		public decimal KalkulatorischerZinssatz
		{
			get
			{
				return this.kalkulatorischerZinssatz;
			}
			set
			{
				this.kalkulatorischerZinssatz = value;
			}
		}

		/// <summary>
		/// ID des Datensatzes in der Datenbank-AbuParameter ID
		/// </summary>
		public int ID { get; set; }

		/// <summary>
		/// Konstruktor für neuen Datensatz
		/// </summary>
		public AbuParameter()
		{
			this.dbConn = User.Current.Datenbankverbindung;

            ID = 0;
			IsNew = true;
		}

		/// <summary>
		/// AbuParameter-Konstruktor
		/// </summary>
		private AbuParameter(User User, bool ErsteEinrichtung)
		{
			this.user = User;
			this.dbConn = this.user.Datenbankverbindung;
			// These defaults apply only until ErsteAbuEinrichtung or Load runs. Load overwrites
			// them from the database row.
			this.AfaDegressiv = 20;
			this.BetragGwG = 410;
			this.Erinnerungswert = false;
			if (ErsteEinrichtung)
			{
				this.ErsteAbuEinrichtung();
			}
			else
			{
				this.Load();
			}
		}

        private WindowsControlLibrary.DataRowLocker CreateRowVersionInfo()
        {
            return new WindowsControlLibrary.DataRowLocker(this.user, "AbuParameter", "AbuParameterID", this.ID);
        }

        public void Delete()
        {
		}

		/// <summary>
		/// Daten Löschen und Neueinrichtung der Anlagenbuchhaltung
		/// </summary>
		private void ErsteAbuEinrichtung()
		{
			try
			{
				IsNew = true;
				Delete();

				// The delete and the insert run in one transaction, so a failure in either leaves
				// the old parameter row in place through the rollback.
				this.dbConn.BeginTransaction();
				// Removes every parameter row, so afterwards exactly one row exists: the one
				// inserted next.
				this.dbConn.nonquery("DELETE FROM abuparameter");
                this.ID = this.dbConn.InsertValues_ID("AbuParameter");
				// The lock helper is keyed on the new ID, so it can only be built after the insert
				// has assigned that ID.
				this.rowVersionInfo = this.CreateRowVersionInfo();
				IsNew = true;
                this.Modified = true;
				this.dbConn.Commit();
			}
			catch 
			{	
				// Any failure is rolled back and rethrown as a translated message, and the
				// original exception is not kept.
				this.dbConn.Rollback();
				throw new Exception(Sprachtools.Translate("Das Rücksetzen der Anlagenbuchhaltung ist fehlgeschlagen"));
			}
		}

		/// <summary>
		/// Beendet den Editiervorgang (gibt die Daten wieder frei)
		/// </summary>
		public void LeaveEditmode()
		{
			this.rowVersionInfo.LeaveEditmode();
		}

		/// <summary>
		/// Daten aus der Datenbank Laden
		/// </summary>
		private void Load()
		{
			using (IDataReaderEx dr = dbConn.getResultReaderEx(" select * from AbuParameter "))
			{
				// An empty table means the setup has never run. Loading fails here instead of
				// falling back to the constructor defaults.
				if (!dr.Read())
				{
					// no parameter found
					throw new ApplicationException(Sprachtools.Translate("Richten Sie bitte die Anlagenbuchhaltung ein!"));
				}

				IsNew = false;
                ID = dr.GetInt32("AbuParameterID");
				AfaDegressiv = dr.GetDecimal("fpAfaDegressiv");
				Erinnerungswert = dr.GetBoolean("bErinnerungswert");
				BetragGwG = dr.GetDecimal("fpBetragGwg");
				KalkulatorischerZinssatz = dr.GetDecimal("fpKalkulatorischerZinssatz");
			}
            
            this.rowVersionInfo = this.CreateRowVersionInfo();
		}

		/// <summary>
		/// Fragt den Editiermodus ab
		/// </summary>
		/// <returns>fals Localisiert werden konnte, dann aber die Daten zwischenzeitlich von einem anderem User geändert wurden so gibt diese Methode false zurück</returns>
		public bool QueryEditmode()
		{
			try
			{
				if (this.rowVersionInfo.QueryEditmode())
				{
					// Reloads once the lock is held, so edits start from the stored values rather
					// than a copy another user may have changed since.
					this.Load();
					return true;
				}
				return false;
			}
			catch (EditmodeFailedException ex)
			{
				// Turns a lock held by someone else into a message that names the user holding it.
				throw new ApplicationException(Sprachtools.Translate("Die Abu - Einrichtung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", ex.User.VollName));
			}
		}

		/// <summary>
		/// Verwirft die Änderungen (nach Möglichkeit müssen vorgenommene Änderungen rückgängig gemacht werden)
		/// </summary>
		public void Reject()
		{
		}

		/// <summary>
		/// Datenbankinhalte aktualisieren
		/// </summary>
		public void Save()
		{
			// Writes only the row with this ID. A new instance from the public constructor (ID 0)
			// gets its row inserted first.
			if (ID == 0)
				ID = dbConn.InsertValues_ID("AbuParameter");
			dbConn.UpdateValues("AbuParameter", "AbuParameterID = " + ID.ToString(),
                    new Parameter("fpAfaDegressiv", AfaDegressiv),
                    new Parameter("bErinnerungswert", Erinnerungswert),
                    new Parameter("fpBetragGwg", BetragGwG),
                    new Parameter("fpKalkulatorischerZinssatz", KalkulatorischerZinssatz));

            Modified = false;
            IsNew = false;

			// aktuelle Parameter global behalten
			staticParameter = this;
		}

		/// <summary>
		/// Markiert diesen Datensatz als verändert
		/// </summary>
        public void SetModified()
        {
			Modified = true;
        }

		public static AbuParameter GetAbuParameter()
		{
			return GetAbuParameter(User.Current, false);
		}

		public static AbuParameter GetAbuParameter(User User)
		{
			return GetAbuParameter(User, false);
		}

		/// <summary>
		/// ErsteEinrichtung only matters on the first call. After that the cached instance is
		/// returned, so a reset through this method only happens while nothing is cached.
		/// </summary>
		public static AbuParameter GetAbuParameter(User User, bool ErsteEinrichtung)
		{
			if (staticParameter == null)
				staticParameter = new AbuParameter(User, ErsteEinrichtung);

			return staticParameter;
		}

	}
}
