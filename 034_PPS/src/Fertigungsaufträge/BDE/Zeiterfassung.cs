/*
 * Records working time for one production order position, worker and machine, using three
 * independent timers named TA, TSLohn and TSMaschine. Each timer has a run flag, a start time and
 * a count of seconds already finished. The start and stop methods read the current time from the
 * database connection, change those fields and persist them through Save, which inserts a new row
 * once and updates it afterwards. The TA and TSMaschine methods also call LEFmaschZeiterfassung
 * and FLSZeitErfassung inside a transaction. The static methods find rows by SQL, load them
 * through the shared reader method and stop every timer on each row.
 */
using PPS.Ressourcen.Maschinen;
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;

using Fenvito.Dal.Schema;

namespace PPS.Fertigungsaufträge.BDE
{
	public class Zeiterfassung : IDatensatz, IDatabaseRow
	{
        /// <summary>
        /// Table schema shared by every query and by Save; its column names build all SQL strings
        /// in this class.
        /// </summary>
        private static FertigungsauftragpositionzeiterfassungTable tab = Tables.Fertigungsauftragpositionzeiterfassung;          

		/// <summary>
		/// Primary key of the row; it stays 0 for a new object until Save inserts it and stores the
		/// generated value.
		/// </summary>
		private int id;
		private int fapID;
		private int mitarbeiter;
		private int maschine;
        
		/// <summary>
		/// Each start time is meaningful only while its run flag is true; the stop methods reset it
		/// to DateTime.MinValue.
		/// </summary>
		private DateTime startTA;
		private DateTime startTSLohn;
		private DateTime startTSMasch;
		
		private bool TArun;
		private bool TSLohnrun;
		private bool TSMaschrun;

		/// <summary>
		/// Seconds from finished intervals of each timer; a stop adds the elapsed interval here, so
		/// the value only grows until Delete clears it.
		/// </summary>
		private int tasec;
		private int tslsec;
		private int tsmsec;

		private bool deleted;
		private bool isnew;
		private bool modified;
        /// <summary>
        /// When false, Save returns at once; the static stop methods use this to write all three
        /// stopped timers with a single Save.
        /// </summary>
        private bool saveActive = true;

        /// <summary>
        /// Taken from the current user when the object is built; instance methods use it, while the
        /// static methods ask User.Current again.
        /// </summary>
        private DB_Connection dbConn = null;

        /// <summary>
        /// Builds an unsaved record for the parent's position. The cast to IDatabaseRow throws
        /// InvalidCastException if Parent does not implement it. Nothing reaches the database until
        /// the first start method or Save, and the duplicate check in Save runs at that point.
        /// </summary>
        public Zeiterfassung(IDatensatz Parent, int MitarbeiterID, int MaschineID)
		{
            dbConn = User.Current.Datenbankverbindung;

            fapID = ((IDatabaseRow)Parent).ID;

			mitarbeiter = MitarbeiterID;
			maschine = MaschineID; // 0 wenn keine Maschine erfasst werden soll

			isnew = true;
			modified = false;
			deleted = false;

			TArun = false;
			TSLohnrun = false;
			TSMaschrun = false;
		}

		/// <summary>
		/// Loads an existing row by key; if no row matches, every field except id keeps its default
		/// and isnew stays false.
		/// </summary>
		public Zeiterfassung(int ID)
		{
            dbConn = User.Current.Datenbankverbindung;

			isnew = false;
			modified = false;
			deleted = false;

			id = ID;
			
			Load();
		}		

        /// <summary>
        /// Used only by the static methods, which set id or let Load fill every field right after
        /// construction.
        /// </summary>
        private Zeiterfassung()
        {
            dbConn = User.Current.Datenbankverbindung;

            isnew = false;
            modified = false;
            deleted = false;
        }

		#region Public static
        /// <summary>
        /// Alle bereits laufenden Zeiterfassungen zu Positionen des übergebenen Fertigungsauftrags beenden
        /// </summary>
        public static void ZeiterfassungenBeenden(Fertigungsauftrag fa)
        {
            using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx("SELECT z." + tab.FapzID.ColumnName + " FROM " + tab.TableName + " z JOIN fertigungsauftragsposition fap ON fap.positionid=z." + tab.PositionID.ColumnName + " AND fap.auftragid=" + fa.ID.ToString(), new Parameter[0]))            
            {
                while (r.Read())
                {
                    // For each record, Load fills the fields, the three stops run with Save
                    // suppressed, and the final Save writes all of them at once. The stops still
                    // open and commit their own transactions around the LEFmaschZeiterfassung and
                    // FLSZeitErfassung calls.
                    Zeiterfassung z = new Zeiterfassung();
                    z.id = r.GetInt32(tab.FapzID.ColumnName);

                    z.Load();

                    z.saveActive = false;

                    z.StoppeTA();                    
                    z.StoppeTSLohn();
                    z.StoppeTSMaschine();                    

                    z.saveActive = true;

                    z.Save();
                }
            }
        }

        /// <summary>
        /// Same stop sequence as the overload above, but the query selects the rows of one position
        /// instead of all positions of an order.
        /// </summary>
        public static void ZeiterfassungenBeenden(FertigungsauftragPosition fap)
        {
            using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx("SELECT " + tab.FapzID.ColumnName + " FROM " + tab.TableName + " WHERE " + tab.PositionID.ColumnName + "=" + fap.ID.ToString(), new Parameter[0]))
            {
                // Every record of the position is stopped.
                while (r.Read())
                {
                    Zeiterfassung z = new Zeiterfassung();
                    z.id = r.GetInt32(tab.FapzID.ColumnName);


                    z.Load();

                    z.saveActive = false;

                    z.StoppeTA();
                    z.StoppeTSLohn();
                    z.StoppeTSMaschine();

                    z.saveActive = true;

                    z.Save();

                }
            }
        }

        /// <summary>
        /// Selects every row that has at least one of the three run flags set.
        /// </summary>
        public static bool AlleLfdZeiterfasungenBeenden()
        {
            bool running = false;

            using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx("SELECT " + tab.FapzID.ColumnName + " FROM " + tab.TableName + " WHERE " + tab.bTArunning.ColumnName + " = 1 OR " + tab.bTSLohnrunning.ColumnName + " = 1 OR " + tab.bTSMaschinerunning.ColumnName + " = 1", new Parameter[0]))
            {
                // FieldCount counts the columns in the result, not the rows. The result is true
                // only when at least one running record was read and stopped.
                if (r.FieldCount > 0)
                {
                    while (r.Read())
                    {
                        Zeiterfassung z = new Zeiterfassung();
                        z.id = r.GetInt32(tab.FapzID.ColumnName);

                        z.Load();

                        z.saveActive = false;

                        z.StoppeTA();
                        z.StoppeTSLohn();
                        z.StoppeTSMaschine();

                        z.saveActive = true;

                        z.Save();

                        running = true;
                    }
                }
            }


            return running;
        }
		#endregion

		#region Public
		public int FertigungsAuftragPosition
		{
			get { return fapID; }
		}

		public bool TARunning
		{
			get { return TArun; }
		}

		public bool TSLohnRunning
		{
			get { return TSLohnrun; }
		}

		public bool TSMaschineRunning
		{
			get { return TSMaschrun; }
		}

		public int MitarbeiterID
		{
			get { return mitarbeiter; }
		}

		public int MaschinenID
		{
			get { return maschine; }
		}

		public DateTime StartTA
		{
			get { return startTA; }
		}

		public DateTime StartTSLohn
		{
			get { return startTSLohn; }
		}

		public DateTime StartTSMasch
		{
			get { return startTSMasch; }
		}

		/// <summary>
		/// Finished seconds only; the Aktuell properties add the interval that is still running.
		/// </summary>
		public int TAnichtAbgeschlossen
		{
			get { return tasec; }
		}

		public int TSLohnNichtAbgeschlossen
		{
			get { return tslsec; }
		}

		public int TSMaschineNichtAbgeschlossen
		{
			get { return tsmsec; }
		}

		/// <summary>
		/// Returns the total TA time as a DateTime offset from DateTime.MinValue. For example, with
		/// 90 stored seconds and a timer started 30 seconds ago, the result lies two minutes after
		/// DateTime.MinValue. Both times are converted to UTC, so the difference is taken on one
		/// basis.
		/// </summary>
		public DateTime TAAktuell
		{
			get 
			{
				DateTime ret = new DateTime();

				if (this.TArun)
				{
					// The database clock is used, not the local clock, so every client measures
					// against the same time source as the start methods.
					TimeSpan d = (dbConn.GetDateTime().ToUniversalTime() - this.startTA.ToUniversalTime());
					ret = ret.AddSeconds(d.TotalSeconds);
					ret = ret.AddSeconds(this.tasec);
				}
				else
				{
					ret = ret.AddSeconds(this.tasec);
				}

				return ret;
			}
		}

		public DateTime TSLohnAktuell
		{
			get 
			{
				DateTime ret = new DateTime();

				if (this.TSLohnrun)
				{
					TimeSpan d = (dbConn.GetDateTime().ToUniversalTime() - this.startTSLohn.ToUniversalTime());
					ret = ret.AddSeconds(d.TotalSeconds);
					ret = ret.AddSeconds(this.tslsec);
				}
				else
				{
					ret = ret.AddSeconds(this.tslsec);
				}

				return ret;
			}
		}

		public DateTime TSMaschineAktuell
		{
			get 
			{
				DateTime ret = new DateTime();

				if (this.TSMaschrun)
				{
					TimeSpan d = (dbConn.GetDateTime().ToUniversalTime() - this.startTSMasch.ToUniversalTime());
					ret = ret.AddSeconds(d.TotalSeconds);
					ret = ret.AddSeconds(this.tsmsec);
				}
				else
				{
					ret = ret.AddSeconds(this.tsmsec);
				}

				return ret;
			}
		}

		/// <summary>
		/// Same sum as TAAktuell, but returned as whole seconds. Convert.ToInt32 rounds the running
		/// interval to the nearest second: 90 stored seconds plus 30.4 elapsed gives 120.
		/// </summary>
		public int TAAktuellint
		{
			get 
			{				

				if (this.TArun)
				{
					TimeSpan d = (dbConn.GetDateTime().ToUniversalTime() - this.startTA.ToUniversalTime());
					return Convert.ToInt32(d.TotalSeconds) + this.tasec;
				}
				else
				{
					return this.tasec;
				}				
			}
		}

		public int TSLohnAktuellint
		{
			get 
			{
				if (this.TSLohnrun)
				{
					TimeSpan d = (dbConn.GetDateTime().ToUniversalTime() - this.startTSLohn.ToUniversalTime());
					return Convert.ToInt32(d.TotalSeconds) + this.tslsec;
				}
				else
				{
					return this.tslsec;
				}				
			}
		}

		public int TSMaschineAktuellint
		{
			get 
			{				

				if (this.TSMaschrun)
				{
					TimeSpan d = (dbConn.GetDateTime().ToUniversalTime() - this.startTSMasch.ToUniversalTime());
					return Convert.ToInt32(d.TotalSeconds) + this.tsmsec;
				}
				else
				{
					return this.tsmsec;
				}				
			}
		}

		#endregion
        
		#region Zeiterfassung Methoden
		/// <summary>
		/// Returns the key of the row for this position, worker and machine. A machine ID of 0
		/// matches rows whose machine column is NULL or 0, because Save writes NULL for machine 0.
		/// </summary>
		public static int GetID(int FertigungsauftragPositionID, int mitarbeiterID, int maschinenID)
		{
            return Convert.ToInt32(User.Current.Datenbankverbindung.gettext("SELECT " + tab.FapzID.ColumnName + " FROM " + tab.TableName + " WHERE " + tab.PositionID.ColumnName + "=" + FertigungsauftragPositionID.ToString() + " AND " + tab.Mitarbeiter.ColumnName + "=" + mitarbeiterID.ToString() + " AND " + (maschinenID == 0 ? "(" + tab.Maschine.ColumnName + " IS NULL OR " + tab.Maschine.ColumnName + "=0)" : tab.Maschine.ColumnName + "=" + maschinenID.ToString()), new Parameter[0]));            
		}

		/// <summary>
		/// Does nothing if TA is already running, so a repeated start keeps the first start time.
		/// For a new record, the first Save inserts the row and clears isnew, so the Save inside
		/// the transaction updates that row. It also registers the start with both planning classes
		/// as Bearbeitungstyp.Rüst.
		/// </summary>
		public void StarteTA()
		{
			if (TArun) return;

            startTA = dbConn.GetDateTime();
            TArun = true;

            Save();

            dbConn.BeginTransaction();
            Save();

            LEFmaschZeiterfassung.Beginnen(startTA.ToUniversalTime(), this.maschine, this.mitarbeiter, this.fapID, Bearbeitungstyp.Rüst);
            FLSZeitErfassung.Beginnen(startTA.ToUniversalTime(), this.maschine, this.mitarbeiter, this.fapID, Bearbeitungstyp.Rüst);

            dbConn.Commit();
		}

		/// <summary>
		/// TSLohn only saves its own fields; it opens no transaction and calls neither
		/// LEFmaschZeiterfassung nor FLSZeitErfassung.
		/// </summary>
		public void StarteTSLohn()
		{
			if (TSLohnrun) return;
            
            startTSLohn = dbConn.GetDateTime();
            TSLohnrun = true;

            Save();
		}

		/// <summary>
		/// Like StarteTA but with Bearbeitungstyp.Durchlauf. Save runs only inside the transaction,
		/// together with both Beginnen calls.
		/// </summary>
		public void StarteTSMaschine()
		{
			if (TSMaschrun) return;

            startTSMasch = dbConn.GetDateTime();
            TSMaschrun = true;
            
            dbConn.BeginTransaction();
            Save();

            LEFmaschZeiterfassung.Beginnen(startTSMasch.ToUniversalTime(), this.maschine, this.mitarbeiter, this.fapID, Bearbeitungstyp.Durchlauf);
            FLSZeitErfassung.Beginnen(startTSMasch.ToUniversalTime(), this.maschine, this.mitarbeiter, this.fapID, Bearbeitungstyp.Durchlauf);

            dbConn.Commit();
		}

		/// <summary>
		/// Adds the elapsed seconds, rounded by Convert.ToInt32, to tasec, clears the run flag and
		/// the start time, and saves. It then closes the Rüst entries in both planning classes. It
		/// returns early if TA is not running, so stopping twice adds no time.
		/// </summary>
		public void StoppeTA()
		{
			if (!TArun) return;

            // Must be computed before startTA is reset to DateTime.MinValue a few lines below, or
            // the interval would span from MinValue.
            TimeSpan d = (dbConn.GetDateTime().ToUniversalTime() - startTA.ToUniversalTime());
			tasec += Convert.ToInt32(d.TotalSeconds);

			TArun = false;
			startTA = DateTime.MinValue;

            Save();

            dbConn.BeginTransaction();
            Save();

            LEFmaschZeiterfassung.Beenden(this.maschine, this.mitarbeiter, this.fapID, Bearbeitungstyp.Rüst);
            FLSZeitErfassung.Beenden(this.maschine, this.mitarbeiter, this.fapID, Bearbeitungstyp.Rüst);

            dbConn.Commit();
		}

		public void StoppeTSLohn()
		{
			if (!TSLohnrun) return;

            TimeSpan d = (dbConn.GetDateTime().ToUniversalTime() - startTSLohn.ToUniversalTime());
			tslsec += Convert.ToInt32(d.TotalSeconds);

			TSLohnrun = false;
			startTSLohn = DateTime.MinValue;

            Save();
		}

		/// <summary>
		/// Mirrors StoppeTA for the TSMaschine timer, with Bearbeitungstyp.Durchlauf; Save and both
		/// Beenden calls run inside one transaction.
		/// </summary>
		public void StoppeTSMaschine()
		{
			if (!TSMaschrun) return;

            TimeSpan d = (dbConn.GetDateTime().ToUniversalTime() - startTSMasch.ToUniversalTime());
            tsmsec += Convert.ToInt32(d.TotalSeconds);

			TSMaschrun = false;
			startTSMasch = DateTime.MinValue;

            dbConn.BeginTransaction();
            Save();
            
            LEFmaschZeiterfassung.Beenden(this.maschine, this.mitarbeiter, this.fapID, Bearbeitungstyp.Durchlauf);
            FLSZeitErfassung.Beenden(this.maschine, this.mitarbeiter, this.fapID, Bearbeitungstyp.Durchlauf);

            dbConn.Commit();
		}
		#endregion
        
		#region Load/Save
		/// <summary>
		/// Reuses the shared reader with this object as the target, so the selected row overwrites
		/// the fields in place.
		/// </summary>
		private void Load()
		{
            Load(this, "SELECT * FROM " + tab.TableName + " WHERE " + tab.FapzID.ColumnName + " = " + this.ID.ToString());
		}

		/// <summary>
		/// Each argument adds a filter only when it is positive, and the first filter gets WHERE
		/// while later ones get AND. For example, position 5, worker 0 and machine 3 give a WHERE
		/// on position 5 AND machine 3. With all three at 0, every row is returned.
		/// </summary>
		public static ArrayList GetZeiterfassungen(int fapID, int mitarbeiterID, int maschinenID)
		{
			bool first = false;
            string query = "SELECT * FROM " + tab.TableName;

			if (fapID > 0)
			{
                query += " WHERE " + tab.PositionID.ColumnName + "=" + fapID.ToString();
				first = true;
			}

			if (mitarbeiterID > 0)
			{
                query += (first ? " AND " : " WHERE ") + tab.Mitarbeiter.ColumnName + "=" + mitarbeiterID.ToString();
				first = true;
			}

			if (maschinenID > 0)
			{
                query += (first ? " AND " : " WHERE ") + tab.Maschine.ColumnName + "=" + maschinenID.ToString();
			}

			return Zeiterfassung.Load(null, query);
		}

		/// <summary>
		/// With ze null, each row becomes a new object; otherwise every row is written into ze and
		/// ze is added once per row. If the query finds no row, the list is empty and ze keeps its
		/// previous values.
		/// </summary>
		private static ArrayList Load(Zeiterfassung ze, string query)
		{
			ArrayList ret = new ArrayList();
            
			using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(query, new Parameter[0]))
			{
				while (r.Read())
				{
					Zeiterfassung n;

                    if (ze == null)
                    {
                        n = new Zeiterfassung();
                    }
                    else
                    {
                        n = ze;
                    }
					
					ret.Add(n);

					n.id = r.GetInt32(tab.FapzID.ColumnName);
					n.fapID = r.GetInt32(tab.PositionID.ColumnName);
					n.mitarbeiter = r.GetNullsafeInt(tab.Mitarbeiter.ColumnName);
					// The machine column can be NULL because Save writes DBNull for machine 0, so
					// it is read with the null-tolerant getter.
					n.maschine = r.GetNullsafeInt(tab.Maschine.ColumnName);
					
                    n.startTA = r.GetDateTime(tab.DatetimeStartTA.ColumnName);                    
                    n.startTSLohn = r.GetDateTime(tab.DatetimeStartTSLohn.ColumnName);
                    n.startTSMasch = r.GetDateTime(tab.DatetimeStartTSMaschine.ColumnName);

                    n.TArun = r.GetBoolean(tab.bTArunning.ColumnName);
                    n.TSLohnrun = r.GetBoolean(tab.bTSLohnrunning.ColumnName);
                    n.TSMaschrun = r.GetBoolean(tab.bTSMaschinerunning.ColumnName);

                    n.tasec = r.GetInt32(tab.TASec.ColumnName);
                    n.tslsec = r.GetInt32(tab.TSLohnSec.ColumnName);
                    n.tsmsec = r.GetInt32(tab.TSMaschSec.ColumnName);
				}
			}

			return ret;
		}

		#region IPersist Member
		public bool Deleted
		{
			get { return deleted; }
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

		/// <summary>
		/// Discards unsaved field changes by reloading the row with the current id.
		/// </summary>
		public void Reject()
		{
			Load();
		}

		/// <summary>
		/// Deletes the row first, then closes entries in the planning classes. FLSZeitErfassung is
		/// called only for timers that are still running. The calls read maschine, mitarbeiter and
		/// fapID, so they must come before the fields are cleared below. After this, any Save
		/// throws.
		/// </summary>
		public void Delete()
		{
            dbConn.BeginTransaction();
            dbConn.nonquery("delete from " + tab.TableName + " where " + tab.FapzID.ColumnName + " = " + this.ID.ToString(), new Parameter[0]);
            dbConn.Commit();

            LEFmaschZeiterfassung.Beenden(this.fapID);
            if (TArun)
                FLSZeitErfassung.Beenden(this.maschine, this.mitarbeiter, this.fapID, Bearbeitungstyp.Rüst);
            if (TSMaschrun)
                FLSZeitErfassung.Beenden(this.maschine, this.mitarbeiter, this.fapID, Bearbeitungstyp.Durchlauf);

			deleted = true;

			fapID = 0;
			id = 0;
			mitarbeiter = 0;
			startTA = DateTime.MinValue;
			startTSLohn = DateTime.MinValue;
			startTSMasch = DateTime.MinValue;

			TArun = false;
			TSLohnrun = false;
			TSMaschrun = false;

			tasec = 0;
			tslsec = 0;
			tsmsec = 0;
		}
        
		/// <summary>
		/// Runs in this order: it returns early while saveActive is false, throws for a deleted
		/// object, and for a new object rejects a second row with the same position, worker and
		/// machine. Only then does it open the transaction. A new row is inserted and gets its
		/// generated key; an existing row is updated by key with all fields.
		/// </summary>
		public void Save()
		{
            if (!saveActive) return;

			if (deleted)
				throw new ApplicationException(Sprachtools.Translate("Objekt wurde gelöscht."));

			// At most one record per position, worker and machine. The check runs before the
			// transaction for the insert is opened.
			if (isnew && Zeiterfassung.GetID(fapID, mitarbeiter, maschine) != 0)
				throw new InvalidOperationException(Sprachtools.Translate("Zu einer Fertigungsauftragsposition darf nicht mehr als eine Zeitmessung gleichzeitig erfolgen."));

            dbConn.BeginTransaction();            
            
			if (isnew)
			{

                this.id = dbConn.InsertValues_ID(tab.TableName
                    , new Parameter(tab.PositionID.ColumnName, fapID)
		            , new Parameter(tab.Mitarbeiter.ColumnName, mitarbeiter)
		            , (maschine == 0 ? new Parameter(tab.Maschine.ColumnName, DBNull.Value) : new Parameter(tab.Maschine.ColumnName, maschine))		            
                    , new Parameter(tab.DatetimeStartTA.ColumnName, startTA)
                    , new Parameter(tab.DatetimeStartTSLohn.ColumnName, startTSLohn)
                    , new Parameter(tab.DatetimeStartTSMaschine.ColumnName, startTSMasch)
                    , new Parameter(tab.bTArunning.ColumnName, TArun)
                    , new Parameter(tab.bTSLohnrunning.ColumnName, TSLohnrun)
                    , new Parameter(tab.bTSMaschinerunning.ColumnName, TSMaschrun)
                    , new Parameter(tab.TASec.ColumnName, tasec)
                    , new Parameter(tab.TSLohnSec.ColumnName, tslsec)
                    , new Parameter(tab.TSMaschSec.ColumnName, tsmsec));

				// From now on, Save updates this row instead of inserting it, and the duplicate
				// check is skipped.
				isnew = false;
			}
			else
			{
                dbConn.UpdateValues(tab.TableName
                    , tab.FapzID.ColumnName + " = " + this.id.ToString()
                    , new Parameter(tab.PositionID.ColumnName, fapID)
		            , new Parameter(tab.Mitarbeiter.ColumnName, mitarbeiter)
		            , (maschine == 0 ? new Parameter(tab.Maschine.ColumnName, DBNull.Value) : new Parameter(tab.Maschine.ColumnName, maschine))		            
		            , new Parameter(tab.DatetimeStartTA.ColumnName, startTA)
                    , new Parameter(tab.DatetimeStartTSLohn.ColumnName, startTSLohn)
                    , new Parameter(tab.DatetimeStartTSMaschine.ColumnName, startTSMasch)
                    , new Parameter(tab.bTArunning.ColumnName, TArun)
                    , new Parameter(tab.bTSLohnrunning.ColumnName, TSLohnrun)
                    , new Parameter(tab.bTSMaschinerunning.ColumnName, TSMaschrun)
                    , new Parameter(tab.TASec.ColumnName, tasec)
                    , new Parameter(tab.TSLohnSec.ColumnName, tslsec)
                    , new Parameter (tab.TSMaschSec.ColumnName, tsmsec));
            }
            dbConn.Commit();            
		}
        
		public int ID
		{
			get { return id; }
		}

        #endregion
        #endregion
	}
}
