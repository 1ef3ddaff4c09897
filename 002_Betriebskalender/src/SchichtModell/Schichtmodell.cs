/*
 * Loads, creates, saves, copies and deletes a shift model row in the schichtmodell table, together
 * with its week-day layout rows in ModellAufbau, and maintains the SchichtModellHistorySet entries
 * that assign models to sets over time. Edits are collected in memory: ArrInsert, ArrUpdate and
 * ArrDelete hold SchichtWoche cells that Save writes inside one transaction, while a DataRowLocker
 * guards the row against concurrent editing. The parameterless constructor already inserts the
 * model row and a placeholder ModellAufbau row and enters edit mode, so a new model should end in
 * Save or Reject. SchichtModellVerweisPruefung fills the history list that HistorySave later uses
 * to move current and future assignments from altesModellID to this model.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using Betriebskalender.Schichtmodell;


namespace Betriebskalender.SchichtModell
{
	/// <summary>
	/// Verwaltet die Schichtmodelle
	/// </summary>
	public class SchichtModell : ILockableDatensatz
	{
		/// <summary>
		/// Label that ModellAufbauAfterLoad puts on every cell whose SchichtID is 1, in place of
		/// the joined Betriebskalender name.
		/// </summary>
		private const char standardSchichtBezeichnung = '0';
		
		/// <summary>
		/// Connection of the current user; every constructor except the bool one takes it from
		/// User.Current, and all database methods run on it.
		/// </summary>
		private DB_Connection dbConn;
		private User user;
		/// <summary>
		/// Guards the schichtmodell row for editing; it is created in the parameterless constructor
		/// and in Load, and the bool constructor leaves it null.
		/// </summary>
		private DataRowLocker rowLocker;
		private LaufnummerAlpha lfdnr;
        private Betriebskalender.Schichtmodell.Status status;

        private bool aktiv;
        private bool copyFlag;
		private bool deleted;
		private bool isnew;
		private bool modified;
		private string bemerkung;
		private string beschreibung;
		private string nummer;

        private DateTime angelegtAm;

		private ZephirDate letzteÄnderung;
		
		/// <summary>
		/// Model whose history entries HistorySave moves to this model; Copy takes it over from the
		/// source.
		/// </summary>
		private int altesModellID;
		private int changeNr;
		/// <summary>
		/// Only stored and exposed through the property; the class itself never reads it.
		/// </summary>
		private int letzteAusgefuellteZeile;
		private int modellaufbauID;
		private int numberOfRows;
		/// <summary>
		/// Primary key of the schichtmodell row; set from NextAvailableID for new models and from
		/// the database when loading.
		/// </summary>
		private int schichtmodellID;
		private int woAnzahl;



		/// <summary>
		/// Filled by SchichtModellVerweisPruefung with history rows sorted by set and start date;
		/// HistorySave relies on that order when it looks at the next element.
		/// </summary>
		private ArrayList arrHistory = new ArrayList();
		/// <summary>
		/// Pending ModellAufbau changes applied by Save; Save does not clear them, so a second Save
		/// writes the same cells again.
		/// </summary>
		private ArrayList arrDelete = new ArrayList();
		private ArrayList arrInsert = new ArrayList();
		private ArrayList arrUpdate = new ArrayList();
        private ArrayList modellAufbauAfterClick = new ArrayList();

		private ZJson zjAlteBezeichnung;
		private ZJson zjBemerkung;
		private ZJson zjBezeichnung;
		private ZJson zjMatchCode;

		#region Constructors

		/// <summary>
		/// Erstellen eines neuen Schichtmodells
		/// </summary>
		public SchichtModell()
		{
			user       = User.Current;
			dbConn     = user.Datenbankverbindung;

			isnew      = true;
			CopyFlag   = false;

			modified   = true;
			ISOcode iso = User.Current.ISO639_2B;
		    
            zjMatchCode = new ZJson(iso, "");
			zjBemerkung = new ZJson(iso, "");
			zjBezeichnung = new ZJson(iso, "");
			zjAlteBezeichnung = new ZJson(iso, "");



			// The model row, the placeholder ModellAufbau row and the edit lock are all created in
			// one transaction, so a failure leaves none of them behind.
			try
			{
				dbConn.BeginTransaction();

				angelegtAm  = dbConn.GetDateTime();

				// Inserts an empty ModellAufbau row and keeps its ID; Save fills it with the first
				// inserted cell, or deletes it if no cell was inserted and CopyFlag is false.
				modellaufbauID = dbConn.InsertValues_ID("ModellAufbau");

				schichtmodellID  = dbConn.NextAvailableID("schichtmodell", "SchichtModellID");
				// Draws the next free value for aModellNummer, which becomes the model number of
				// the new row.
				lfdnr         = new LaufnummerAlpha(NummerTyp.Schichtmodell, "schichtmodell", "aModellNummer");
				nummer        = lfdnr.Nummer;

				dbConn.InsertValues("schichtmodell",
					new Parameter("SchichtModellID", schichtmodellID),
					new Parameter("aModellnummer", nummer),
					new Parameter("dateErstelltAm", angelegtAm));
			
					// The lock is created only after the row exists, and QueryEditmode then puts
					// the new model into edit mode at once.
					rowLocker     = CreateDataRowLocker();

					QueryEditmode();
					dbConn.Commit();
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				// Any failure is rethrown as an ApplicationException carrying only the original
				// message.
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Laden eines Schichtmodells über die ID
		/// </summary>
		public SchichtModell(int ID)
		{
			user       = User.Current;
			dbConn     = user.Datenbankverbindung;
			schichtmodellID = ID;

			// Load throws ZephirRecordNotFoundException if no row has this ID; the model is not
			// put into edit mode.
			Load(ID);
		}

        /// <summary>
        /// The argument is ignored. Only the four ZJson fields are set, with no user, connection or
        /// row locker, so such an instance carries little more than the ID it is given, as in
        /// SchichtModellVerweisPruefung.
        /// </summary>
        public SchichtModell(bool B)
        {

            ISOcode iso = User.Current.ISO639_2B;

            zjMatchCode = new ZJson(iso, "");
            zjBemerkung = new ZJson(iso, "");
            zjBezeichnung = new ZJson(iso, "");
            zjAlteBezeichnung = new ZJson(iso, "");
        }

        /// <summary>
        /// Laden eines Schichtmodells über die Nummer.
        /// </summary>
        public SchichtModell(string OrganisationseinheitNummer)
		{
			user       = User.Current;
			dbConn     = user.Datenbankverbindung;

			// The argument is matched against aModellNummer; only the ID is read here, and Load
			// then reads the full row a second time.
			using (IDataReaderEx reader = dbConn.getResultReaderEx(
				"SELECT SchichtModellID FROM schichtmodell WHERE aModellNummer=" + DbTools.ValueToDBValue(OrganisationseinheitNummer)))
			{
				if (!reader.Read())
				{
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Das SchichtModell wurde nicht gefunden!"));
				}
				schichtmodellID = reader.GetInt32("SchichtModellID");
			}

			Load(schichtmodellID);
		}

		#endregion

		#region Properties

		public DateTime AngelegtAm
		{
			get
			{
				return angelegtAm; 
			}
			set
			{
				angelegtAm = value; 
			}
		}

		public ZephirDate LetzteÄnderung
		{
			get{return letzteÄnderung;}
		}

		public ArrayList ArrDelete
		{
			set{arrDelete = value;}
			get{return arrDelete;}
		}

		public ArrayList ArrInsert
		{
			set{arrInsert = value;}
			get{return arrInsert;}
		}

		public ArrayList ArrUpdate
		{
			set{arrUpdate = value;}
			get{return arrUpdate;}
		}
        
        public ArrayList ModellAufbauAfterClick
        {
            get { return modellAufbauAfterClick; }
            set { modellAufbauAfterClick = value; }
        }
        
        public Betriebskalender.Schichtmodell.Status Status
		{
			set{status = value;}
			get{return status;}
		}

		public bool Aktiv
		{
			set{aktiv = value;}
			get{return aktiv;}
		}

		public bool CopyFlag
		{
			set{copyFlag = value;}
			get{return copyFlag;}
		}

		/// <summary>
		/// Ruft ab, ob der Datensatz gelöscht wurde.
		/// </summary>
		public bool Deleted
		{
			get{return deleted;}
		}

		/// <summary>
		/// Ruft den Editiermodus ab
		/// </summary>
		public bool Editiermodus
		{
			// Reflects the lock state held by the DataRowLocker, not any field of this class.
			get{	return rowLocker.Editiermodus; }
		}

		/// <summary>
		/// Status
		/// </summary>
		public bool IsNew
		{
			get{return isnew;}
			set{isnew = value;}
		}

		/// <summary>
		/// Wurde etwas geändert?
		/// </summary>
		public bool Modified
		{
			// True right after the parameterless constructor and after SetModified; cleared by
			// Save, Delete, Reject and SetModifiedFalse.
			get{return modified;}
		}

		public int AltesModellID
		{
			set{altesModellID = value;}
			get{return altesModellID;}
		}

		public int ChangeNr
		{
			set{changeNr = value;}
			get{return changeNr;}
		}

		public int ID
		{
			get{return schichtmodellID;}
			set{schichtmodellID = value;}
		}

		public int LetzteAusgefuellteZeile
		{
			set{letzteAusgefuellteZeile = value;}
			get{return letzteAusgefuellteZeile;}
		}

		public int NumberOfRows
		{
			set{numberOfRows = value;}
			get{return numberOfRows;}
		}

		public int WoAnzahl
		{
			set{woAnzahl = value;}
			get{return woAnzahl;}
		}

		public string AlteBezeichnung
		{
			// Text properties backed by ZJson are read and written in the language given by the
			// current user's ISO 639-2/B code; Save stores the whole JSON value.
			set{zjAlteBezeichnung.SetString(value);}
			get{return zjAlteBezeichnung.GetString();}
		}

		public string Bemerkung
		{
			set{zjBemerkung.SetString(value);}
			get{return zjBemerkung.GetString();}
		}

		public string Beschreibung
		{
			// Held only in memory; Load does not read it and Save does not write it.
			set{beschreibung = value;}
			get{return beschreibung;}
		}

		public string Bezeichnung
		{
			set{zjBezeichnung.SetString(value);}
			get{return zjBezeichnung.GetString();}
		}

        public string MatchCode
        {
            get { return zjMatchCode.GetString(); }
            set { zjMatchCode.SetString(value); }
        }

        public string Nummer
		{
			set{nummer = value;}
			get{return nummer;}
		}

		#endregion

		/// <summary>
		/// Liste der Schichtbezeichnungen und ihrer ID Laden 
		/// </summary>
		public ZephirDataTable CbSchichtLaden()
		{
			string sql;


			// The seven Arbeitstag columns are read as flags, one per weekday, next to each
			// calendar's ID and name.
			sql = "SELECT BetriebskalendarID, aBezeichnung, 1_Arbeitstag, 2_Arbeitstag, 3_Arbeitstag, 4_Arbeitstag, 5_Arbeitstag, 6_Arbeitstag, 7_Arbeitstag " +
						"FROM Betriebskalender";


			// The mask has one entry per selected column, in the same order, and the last argument
			// names BetriebskalendarID as the key of the table.
			ColumnDescriptor[] sqlMaske = new ColumnDescriptor[9]; 

			sqlMaske[0] = new ColumnDescriptor("BetriebskalendarID", "int");
			sqlMaske[1] = new ColumnDescriptor("aBezeichnung", "string");


			sqlMaske[2] = new ColumnDescriptor("1_Arbeitstag", "bool");
			sqlMaske[3] = new ColumnDescriptor("2_Arbeitstag", "bool");
			sqlMaske[4] = new ColumnDescriptor("3_Arbeitstag", "bool");
			sqlMaske[5] = new ColumnDescriptor("4_Arbeitstag", "bool");
			sqlMaske[6] = new ColumnDescriptor("5_Arbeitstag", "bool");
			sqlMaske[7] = new ColumnDescriptor("6_Arbeitstag", "bool");
			sqlMaske[8] = new ColumnDescriptor("7_Arbeitstag", "bool");
			

			ZephirDataTable aSchichtZeit = new ZephirDataTable(User.Current.Datenbankverbindung, "Betriebskalender", sql, sqlMaske, new string[] { "BetriebskalendarID" });

			return aSchichtZeit;
		}

		/// <summary>
		/// Kopiert das Schichtmodell
		/// </summary>
		public SchichtModell Copy(SchichtModell AktSchichtModell)
		{
			SchichtModell akt = new SchichtModell();
			
            akt.status        = AktSchichtModell.status;
			akt.copyFlag      = AktSchichtModell.copyFlag;
			akt.woAnzahl      = AktSchichtModell.woAnzahl;
			akt.changeNr      = AktSchichtModell.changeNr;
			// The update, delete and history lists are assigned by reference, so both models share
			// the same ArrayList instances; the text fields are cloned.
			akt.ArrUpdate     = AktSchichtModell.ArrUpdate;
			akt.ArrDelete     = AktSchichtModell.ArrDelete;
			akt.arrHistory    = AktSchichtModell.arrHistory;
            akt.altesModellID = AktSchichtModell.AltesModellID;
			akt.zjMatchCode   = AktSchichtModell.zjMatchCode.Clone();
			akt.zjBemerkung   = AktSchichtModell.zjBemerkung.Clone();
			akt.zjBezeichnung = AktSchichtModell.zjBezeichnung.Clone();
			akt.zjAlteBezeichnung = AktSchichtModell.zjAlteBezeichnung.Clone();

			// The source's saved layout comes first and its unsaved inserts are appended. Save
			// then puts the first cell into the placeholder row and inserts the rest.
			akt.ArrInsert	  = AktSchichtModell.ModellAufbauAfterLoad(AktSchichtModell.ID);
			akt.ArrInsert.AddRange(AktSchichtModell.ArrInsert);
			akt.Save();
			// Marked as new and modified again after saving, so that Reject on the copy calls
			// Delete and removes it from the database.
			akt.SetModified();
			akt.isnew         = true;

			return akt;
		}

	
		#region Helper-Methoden

		private DataRowLocker CreateDataRowLocker()
		{
			// Both helpers build the same locker; ID returns schichtmodellID.
			return new DataRowLocker(User.Current,"schichtmodell","SchichtModellID", ID);
		}

		private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(User.Current,"schichtmodell","SchichtModellID", schichtmodellID);
		}

		#endregion

		#region Datenbankoperationen

		/// <summary>
		/// Löscht das Schichtmodell aus der Datenbank
		/// </summary>
		public void Delete()
		{
			// Takes the edit lock first; if another user holds it, an ApplicationException naming
			// that user is thrown before anything is deleted.
			QueryEditmode();

			try
			{
				dbConn.BeginTransaction();
				// The first statement removes the placeholder row from the parameterless
				// constructor (modellaufbauID is 0 for a loaded model), the second all layout rows
				// of the model, and only then the model row.
				dbConn.DeleteRow("modellaufbau", "ModellAufbauID="+ modellaufbauID);
				dbConn.DeleteMultipleRows("modellaufbau", "SchichtModellID="+ schichtmodellID);
				dbConn.DeleteRow("schichtmodell", "SchichtModellID="+ ID );
		
				dbConn.Commit();

			}
			catch
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Das Schichtmodell wird verwendet und kann nicht gelöscht werden!")); 
			}

			deleted      = true;
			isnew        = false;
			modified     = false;
		}

		/// <summary>
		/// Speichert Änderungen im SchichtModellHistorySet und
		/// verschiebt ggf. die Eintragungen
		/// </summary>
		public void HistorySave()
		{
			// Today's date is taken from the database server, and the whole pass runs in one
			// transaction that is rolled back and rethrown on failure.
			DateTime heute = dbConn.GetDate();
			dbConn.BeginTransaction();
			try
			{
			// Tracks the foreach position by hand, so arrHistory[index+1] is the next entry. Every
			// path through the loop must increase it exactly once.
			int index = 0;

			foreach(SchichtModellHistorySet aSchichtModellHistorySet in arrHistory)
			{
				// Only entries of the old model are handled, and entries whose end date lies
				// before today stay as they are.
				if(aSchichtModellHistorySet.AktSchichtModell.ID != altesModellID)
				{
					index = index +1;
					continue;
				}
				if(aSchichtModellHistorySet.Austrittsdatum != null && heute>aSchichtModellHistorySet.Austrittsdatum)
				{
					index = index +1;
					continue;
				}

				// An entry that starts today or later is moved to this model as a whole.
				if(heute<=aSchichtModellHistorySet.Eintrittsdatum)
				{
					dbConn.UpdateValues(
						"SchichtModellHistorySet", 
						"SchichtModellHistorySetID = " + aSchichtModellHistorySet.SchichtModellHistorySetID, 
						new Parameter("SchichtModellID", schichtmodellID));
				}
				// An entry that started before today is split when it still runs, is open and last
				// in the list, is open and followed by another set, or is followed by an entry of
				// the same set that starts after today.
				if(heute>aSchichtModellHistorySet.Eintrittsdatum)
				{
					if((aSchichtModellHistorySet.Austrittsdatum != null && heute <= aSchichtModellHistorySet.Austrittsdatum)
						|| (aSchichtModellHistorySet.Austrittsdatum == null && index == arrHistory.Count-1)
						|| (aSchichtModellHistorySet.Austrittsdatum == null && index != arrHistory.Count-1 && aSchichtModellHistorySet.SchichtModellSetID != ((SchichtModellHistorySet)arrHistory[index+1]).SchichtModellSetID)
						|| (aSchichtModellHistorySet.Austrittsdatum == null && index != arrHistory.Count-1 && aSchichtModellHistorySet.SchichtModellSetID == ((SchichtModellHistorySet)arrHistory[index+1]).SchichtModellSetID && heute<((SchichtModellHistorySet)arrHistory[index+1]).Eintrittsdatum))
					{
						// Example: today is the 10th and an entry of the old model runs from the
						// 1st to the 20th. It is cut to end on the 9th, and a new entry for this
						// model runs from the 10th to the 20th.
						dbConn.UpdateValues(
							"SchichtModellHistorySet", 
							"SchichtModellHistorySetID = " + aSchichtModellHistorySet.SchichtModellHistorySetID, 
							new Parameter("Austrittsdatum", heute.AddDays(-1).Date));
						
						// The new entry takes over set, workplace, start shift and the original
						// end date; only the model and the start date change.
						int neueHistorySetID = dbConn.NextAvailableID("SchichtModellHistorySet", "SchichtModellHistorySetID");
						dbConn.InsertValues("SchichtModellHistorySet",
							new Parameter("SchichtModellHistorySetID", neueHistorySetID),
							new Parameter("SchichtmodellsetID", aSchichtModellHistorySet.SchichtModellSetID),
							new Parameter("SchichtModellID", schichtmodellID),
							new Parameter("Eintrittsdatum", heute),
							new Parameter("Austrittsdatum", aSchichtModellHistorySet.Austrittsdatum),
							new Parameter("ArbeitsplatzID", DB_Connection.NullsafeInt(aSchichtModellHistorySet.ArbeitsplatzID)),
							new Parameter("AnfangsschichtID", aSchichtModellHistorySet.AnfangsschichtID));
						}
						}
				index = index +1;
			}

			dbConn.Commit();
			}
			catch
			{
				dbConn.Rollback();
				throw;
			}


		}

		/// <summary>
		/// Statuswechsel in Editmode möglich
		/// </summary>
		public void LeaveEditmode()
		{
			// Releases the edit lock held by the DataRowLocker.
			rowLocker.LeaveEditmode();
		}

		/// <summary>
		/// Lädt ein Schichtmodell anhand der ID
		/// </summary>
		private void Load(int ID)
		{


			// Loads every column of the row, builds the four ZJson texts in the current user's
			// language and creates the row locker without entering edit mode.
			string sql = "SELECT * FROM schichtmodell WHERE SchichtModellID=" + ID;

			using (IDataReaderEx reader = dbConn.getResultReaderEx(sql))
			{
				if (!reader.Read())
				{
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Das SchichtModell wurde nicht gefunden!"));
				}

				ISOcode iso = User.Current.ISO639_2B;

				nummer           = reader.GetString("aModellNummer");
				changeNr         = reader.GetInt32("ChangeNummer");
				bemerkung        = reader.GetString("aBemerkung");
				angelegtAm       = reader.GetDateTime("dateErstelltAm");
                // eStatus may be NULL; it is read null-safe and turned into a Status object
                // through Status.GetByID.
                status = Betriebskalender.Schichtmodell.Status.GetByID(reader.GetNullsafeInt("eStatus"));

				zjMatchCode       = new ZJson(iso, reader.GetString("aMatchCode"));
				zjBemerkung       = new ZJson(iso, reader.GetString("aBemerkung"));
				zjBezeichnung     = new ZJson(iso, reader.GetString("aBezeichnung"));
				zjAlteBezeichnung = new ZJson(iso, reader.GetString("aAlteBezeichnung"));

				letzteÄnderung   = reader.GetZephirDate("dateletzteAenderung");
				
				schichtmodellID = reader.GetInt32("SchichtModellID");
				// WoAnzahl is read null-safe as well, while ChangeNummer and Aktiv are read
				// directly.
				woAnzahl        = reader.GetNullsafeInt("WoAnzahl");
				aktiv           = reader.GetBoolean("Aktiv");
			}

			rowLocker = CreateRowVersionInfo();

		}

		/// <summary>
		/// Lädt den Modellaufbau für ein Schichtmodell.
		/// </summary>
		public ArrayList ModellAufbauAfterLoad(int ID)
		{
			ArrayList arrModellAufbau = new ArrayList();
			
			arrModellAufbau.Clear();

			// A LEFT JOIN keeps layout rows whose SchichtID has no matching Betriebskalender row.
			string sql = "SELECT ma.Wochennummer,ma.WochenTag,ma.SchichtID,ma.SchichtModellID,bk.aBezeichnung as Bezeichnung " +
				        "FROM ModellAufbau ma LEFT JOIN Betriebskalender bk ON ma.SchichtID=bk.BetriebskalendarID " +
						"WHERE ma.SchichtModellID=" + ID;

			using (IDataReaderEx reader = dbConn.getResultReaderEx(sql))
			{
				ISOcode iso = User.Current.ISO639_2B;

				while (reader.Read())
				{
				    SchichtWoche aSchichtWoche    = new SchichtWoche();
					aSchichtWoche.woNummer   = reader.GetInt32("Wochennummer");
					aSchichtWoche.woTag      = reader.GetInt32("WochenTag");
					aSchichtWoche.schichtID  = reader.GetInt32("SchichtID");
					aSchichtWoche.SchichtModellID = reader.GetInt32("SchichtModellID");
					// The joined name is stored as ZJson and is reduced to the text of the current
					// user's language.
					aSchichtWoche.Bezeichnung     = new ZJson(iso, reader.GetString("Bezeichnung")).GetString();

					if(aSchichtWoche.schichtID == 1)
						aSchichtWoche.Bezeichnung = standardSchichtBezeichnung.ToString();

					arrModellAufbau.Add(aSchichtWoche);
				}
			}
			return arrModellAufbau;
		}

		/// <summary>
		/// Schichtmodell zur Bearbeitung in der Datenbank schützen.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if (rowLocker.QueryEditmode())
				{
					return true;
				}
				else
				{
					return false;
				}

			}

			catch (EditmodeFailedException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Das Schichtmodell kann nicht bearbeitet werden da es bereits von {0} bearbeitet wird", ex.User.VollName));
			}
			
		}

		/// <summary>
		/// Änderungen verwerfen.
		/// </summary>
		public void Reject()
		{
			// A model that was never saved is removed from the database, since the parameterless
			// constructor has already inserted it; otherwise only the lock is released.
			if (isnew)
			{
				Delete();
				return;
			}

			LeaveEditmode();
			modified = false;
		}

		/// <summary>
		/// Speichert und Aktualisiert die Datensätze
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();

				ISOcode iso = User.Current.ISO639_2B;
				
				// While ChangeNummer is 0, the old name is kept equal to the current one.
				if(changeNr == 0)
				{
					zjAlteBezeichnung = zjBezeichnung.Clone();
				}
				
				dbConn.UpdateValues("SchichtModell",
					"SchichtModellID = " + schichtmodellID,
					new Parameter("aAlteBezeichnung", zjAlteBezeichnung.JSON),
					new Parameter("aBezeichnung", zjBezeichnung.JSON),
					new Parameter("aMatchCode", zjMatchCode.JSON),
					new Parameter("aBemerkung", zjBemerkung.JSON),
					new Parameter("aModellNummer", nummer),
					new Parameter("WoAnzahl", woAnzahl),
					new Parameter("ChangeNummer", changeNr),
					new Parameter("eStatus", Status),
                    new Parameter("DateErstelltAm", angelegtAm));

				// For a new model, the first cell fills the placeholder row and clears isnew, so
				// every later cell is inserted as a new ModellAufbau row.
				if (ArrInsert != null)
				{
					foreach (SchichtWoche aSchichtWoche in ArrInsert)
					{
						if (isnew)
						{
							dbConn.UpdateValues("ModellAufbau",
								"ModellAufBauID = " + modellaufbauID,
								new Parameter("SchichtModellID", schichtmodellID),
								new Parameter("WochenNummer", aSchichtWoche.woNummer),
								new Parameter("WochenTag", aSchichtWoche.woTag),
								new Parameter("SchichtID", aSchichtWoche.schichtID));
							isnew         = false;
						}
						else
						dbConn.InsertValues_ID("ModellAufbau",
							new Parameter("SchichtModellID", schichtmodellID),
							new Parameter("WochenNummer", aSchichtWoche.woNummer),
							new Parameter("WochenTag", aSchichtWoche.woTag),
							new Parameter("SchichtID", aSchichtWoche.schichtID));
					}
				}
				if (ArrUpdate != null)
				{
					foreach (SchichtWoche aSchichtWoche in ArrUpdate)
					{
						// Updates and deletes find their rows by model, week number and weekday,
						// so one cell per week and day is assumed.
						dbConn.UpdateValues("ModellAufbau",
							"SchichtModellID = " + schichtmodellID + " AND WochenNummer = " + aSchichtWoche.woNummer + " AND WochenTag = " + aSchichtWoche.woTag,
							new Parameter("SchichtID", aSchichtWoche.schichtID));
					}
				}
				if (ArrDelete != null)
				{
					foreach (SchichtWoche aSchichtWoche in ArrDelete)
					{
						dbConn.DeleteRow("ModellAufbau", "SchichtModellID = " + schichtmodellID + " AND WochenNummer = " + aSchichtWoche.woNummer + " AND WochenTag = " + aSchichtWoche.woTag);
					}
				}

				// isnew is still true here only if no cell was inserted; the unused placeholder is
				// then deleted unless CopyFlag is set.
				if(isnew && !copyFlag)
				{
					dbConn.DeleteRow("ModellAufbau", "ModellAufbauID = " + modellaufbauID);
				}
			

				rowLocker.Modify();
				dbConn.Commit();

				isnew    = false;
				modified = false;

			}
			catch (ZephirDuplicateEntryException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Das SchichtModell ist bereits vergeben!\nBitte wählen Sie eine andere aus!"));
			}
			catch (ZephirIllegalOperationException ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
			catch (Exception ex)
			{
				dbConn.Rollback(); 
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Anhand des Historyset wird geprüft, ob das aktuelle Schichtmodell noch 
		/// verwendet wird bzw. in der Zukunft noch benutzt wird.
		/// </summary>
		public bool SchichtModellVerweisPruefung()
		{
			bool veraenderungsError = false;
			bool loeschenError = false;
			bool startError = false;
			bool weiterGeltenFlag = false;
			int index = 0;
			
			arrHistory.Clear();

			DateTime heute = dbConn.GetDate();

			// The sort by set and start date is required: the look-ahead at index+1 assumes
			// the following row is the next entry of the same set.
			string sql = "SELECT * FROM SchichtModellHistorySet " +
						"JOIN Schichtmodell ON SchichtmodellhistorySet.SchichtmodellID = Schichtmodell.SchichtmodellID " +
						"ORDER BY SchichtModellHistorySet.SchichtModellSetID, SchichtModellHistorySet.Eintrittsdatum";
				
			using (IDataReaderEx reader = dbConn.getResultReaderEx(sql))
			{
				while (reader.Read())
                {
                    // With no pending changes, rows whose model has the same week count as this
                    // model are skipped. If nothing differs, the list stays empty and the method
                    // returns false.
                    if(arrUpdate.Count != 0 || arrInsert.Count != 0 || arrDelete.Count != 0 || woAnzahl != reader.GetInt32("WoAnzahl"))
                    {
                        SchichtModellHistorySet aSchichtModellHistorySet = new SchichtModellHistorySet();

                        aSchichtModellHistorySet.SchichtModellHistorySetID = reader.GetInt32("SchichtModellHistorySetID");
                        aSchichtModellHistorySet.Eintrittsdatum = reader.GetZephirDate("Eintrittsdatum");
                        aSchichtModellHistorySet.Austrittsdatum = reader.GetZephirDate("Austrittsdatum");
                        aSchichtModellHistorySet.AnfangsschichtID = reader.GetInt32("AnfangsschichtID");
                        aSchichtModellHistorySet.SchichtModellSetID = reader.GetInt32("SchichtModellSetID");
                        // A bool-constructed model only carries the entry's SchichtmodellID for
                        // the comparisons below.
                        aSchichtModellHistorySet.AktSchichtModell = new SchichtModell(true);

                        aSchichtModellHistorySet.AktSchichtModell.ID = reader.GetInt32("SchichtmodellID");

                        aSchichtModellHistorySet.ArbeitsplatzID = reader.GetNullsafeInt("ArbeitsplatzID");
					
                        arrHistory.Add(aSchichtModellHistorySet);
                    }
                }
			}

			foreach(SchichtModellHistorySet aSchichtModellHistorySet in arrHistory)
			{
				if(aSchichtModellHistorySet.AktSchichtModell.ID != schichtmodellID)
				{
					index = index +1;
					continue;
				}
				// Set as soon as any entry of this model exists; the other flags then decide the
				// result.
				veraenderungsError = true;

				if(heute <= aSchichtModellHistorySet.Eintrittsdatum)
				{
					startError = true;
				}

				// Because && binds before ||, this reads as: started before today and either
				// ending today or later, or still open.
				if(heute > aSchichtModellHistorySet.Eintrittsdatum && 
					aSchichtModellHistorySet.Austrittsdatum!=null &&
					heute<=aSchichtModellHistorySet.Austrittsdatum
					|| heute > aSchichtModellHistorySet.Eintrittsdatum &&
					aSchichtModellHistorySet.Austrittsdatum==null)
				{
					loeschenError = true;
				}

				// An open entry whose next entry in the same set has already started counts as
				// superseded. It clears loeschenError and marks weiterGelten, though a later entry
				// can set loeschenError again.
				if(heute > aSchichtModellHistorySet.Eintrittsdatum 
					&& aSchichtModellHistorySet.Austrittsdatum==null
					&& index != arrHistory.Count-1
					&& aSchichtModellHistorySet.SchichtModellSetID == ((SchichtModellHistorySet)arrHistory[index+1]).SchichtModellSetID
					&& heute>= ((SchichtModellHistorySet)arrHistory[index+1]).Eintrittsdatum)
				{
					loeschenError = false;
					weiterGeltenFlag = true;

				}
				index = index +1;
				
			}

			// Example: today is the 10th, one entry of this model started on the 1st and is open,
			// and the next entry of the same set starts on the 5th, so weiterGelten is set. The
			// result is true only if another entry starts on or after the 10th.
			if(weiterGeltenFlag == true && startError == true)
			{
				return true;
			}


			if(loeschenError==true && veraenderungsError == true)
			{
				return true;
			}
			else
			{
				return false;
			}

		}
		/// <summary>
		/// Setzt den Modifiziertstatus auf true.
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}

		/// <summary>
		/// Setzt den Modifiertstatus auf false.
		/// </summary>
		public void SetModifiedFalse()
		{
			modified = false;
		}

		/// <summary>
		/// Setzt das Schichtmodell auf nicht aktiv (Aktiv = 0).
		/// </summary>
		public void SetNichtActiv()
		{
			// Only the Aktiv column in the database is changed; the in-memory aktiv field keeps
			// its old value.
			dbConn.BeginTransaction();
			try
			{
			dbConn.UpdateValues(
				"SchichtModell",
				"SchichtModellID = " + schichtmodellID,
				new Parameter("Aktiv",0));
			
			dbConn.Commit();
			}
			catch
			{
				dbConn.Rollback();
				throw;
			}
		}
		#endregion

	}
	/// <summary>
	/// One cell of a model's layout: week number, weekday and the Betriebskalender entry used as
	/// the shift, plus its display name. Save matches cells by week number and weekday.
	/// </summary>
	public class SchichtWoche
	{
		public int SchichtModellID;
		public int woNummer;
		public int woTag;
		public int schichtID;
		public string Bezeichnung;
	}
}
