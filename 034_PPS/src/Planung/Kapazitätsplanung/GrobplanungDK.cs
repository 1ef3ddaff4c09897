using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary.Base;

using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

using PPS.Fertigungsaufträge;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections;

namespace PPS.Planung.Kapazitätsplanung
{
	/// <summary>
	/// Grobplanungsklasse, die von IDatensatz und die vom Interface IDatabaseRow erbt
	/// 
	///
	/// </summary>
	/// <remarks>
	/// Erstellt am: 	08.09.2004
	/// Zuletzt bearbeitet am: 	08.09.2004 
	/// 
	/// </remarks>
	public class GrobplanungDK : IDatensatz, IDatabaseRow, ILockableDatensatz
	{
		#region Member
		//members
		ArrayList positionen=new ArrayList();

		User user;
		DB_Connection dbConn;

		int grobplanungID;
		
		int auftragID;
		DateTime dateErstelltAn, dateGeändertAn, dateVon, dateBis;

		Planungstyp planTyp;

		bool isnew, ismodified;
		#endregion
		#region public methods

		/// <summary>
		/// Setter und Getter für die Attribute der Grobplanung
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	13.11.2004 
		/// </remarks>
		public ArrayList Positionen
		{
			get
			{ 
				return positionen; 
			}
			set
			{ 
				positionen = value; 
			}
		}

		/// <summary>
		/// Setter und Getter für die Attribute der Grobplanung
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public DateTime Start
		{
			get
			{
				return dateVon;
			}
			set
			{
				dateVon = value;
			}
		}

		/// <summary>
		/// Setter und Getter für die Attribute der Grobplanung
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public DateTime Ende
		{
			get
			{
				return dateBis;
			}
			set
			{
				dateBis = value;
			}
		}

		/// <summary>
		/// Setter und Getter für die Attribute der Grobplanung
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public Planungstyp Typ
		{
			get
			{
				return planTyp;
			}
			set
			{
				planTyp = value;
			}
		}

		/// <summary>
		/// Setter und Getter für die Attribute der Grobplanung
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public DateTime ErstelltAn
		{
			get
			{
				return dateErstelltAn;
			}
			set
			{
				dateErstelltAn = value;
			}
		}

		/// <summary>
		/// Setter und Getter für die Attribute der Grobplanung
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public DateTime GeändertAn
		{
			get
			{
				return dateGeändertAn;
			}
			set
			{
				dateGeändertAn = value;
			}
		}



		/// <summary>
		/// public methods die auch in IDatensatz als Interface Methode definiert wurden
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		#region public only methods can come from IDatensatz
		//public only methods can come from IDatensatz
		public int ID
		{
			get{ return grobplanungID;}
		}

		public bool IsNew
		{
			get{ return isnew; }
		}

		public bool Modified
		{
			get{ return ismodified; }
		}

		public void SetModified()
		{
			ismodified = true;
		}

		/// <summary>
		/// Verwirft Änderungen am Datensatz, wenn isnew true dann Datensatz löschen
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public void Reject()
		{
			ismodified = false;
			if(!isnew)
			{
				// For a stored plan, rejecting means reloading the fields and positions from the
				// database.
				Load();
				LeaveEditmode();
			}
			else
			{
				// A new plan has no earlier state to reload. Its row already exists from the
				// constructor, so rejecting it deletes that row.
				this.Delete();
			}
		}

		/// <summary>
		/// Löscht den Datensatz aus der Datenbank
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public void Delete()
		{
			try
			{
				dbConn.BeginTransaction();
				this.dbConn.DeleteRow("Grobplanung", "GrPlID = "+grobplanungID);
				dbConn.Commit();
			}
			catch(Exception e)
			{
				// Roll back before wrapping the error so the connection is not left inside an open
				// transaction. The original message is carried into the translated text.
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen der Grobplanung: {0}",new object[]{e.Message}));
			}
		}

		/// <summary>
		/// speichert Grobplanung in die Datenbank
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				dbConn.UpdateValues("Grobplanung", "GrPlID = "+grobplanungID,
					new Parameter("dateGeandertAn", DateTime.Now),
					new Parameter("dateVon", dateVon),
					new Parameter("dateBis", dateBis),
					new Parameter("eTyp", (int)planTyp));

				// Positions are renumbered 0, 1, 2, … in list order on every Save. Load reads them
				// back ORDER BY PosNr, so reordering the list is enough to change the stored
				// order. Three positions get PosNr 0, 1 and 2.
				int i=0;
				// Each position's Save runs while this plan's transaction is open. The plan's
				// Commit at the end comes only after every position has been written.
				foreach(GrobplanungPosition gp in this.positionen)
				{
					gp.PosNr=i;
					gp.Save();
					i++;
				}

				this.dbConn.Commit();
				// The flags are cleared only after Commit succeeds. If any step fails, the plan
				// stays new and modified.
				ismodified = false;
				isnew = false;
			}
			catch(Exception e)
			{
				this.dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Grobplanung: {0}",new object[]{e.Message}));
			}
		}
		#endregion
		#endregion
		
		#region private DataBase methodes

		/// <summary>
		///  der Standard Konstruktor wird dann aufgerufen wenn ein neuer Grobplanung angelegt werden soll
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public GrobplanungDK(int auftragID, Planungstyp typ)
		{
			// The connection always comes from the current user, so a plan cannot be built without
			// a logged-in user.
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			isnew = true;
			ismodified = true;

			this.auftragID = auftragID;
			this.planTyp = typ;

			// The row is inserted as soon as the object is built, so the plan has its database ID
			// before the first Save. That is why Save can only update and never insert. Von and
			// Bis start as DateTime.MinValue to mean "not planned yet". The search panel shows any
			// date with a year below 2 as blank.
			this.grobplanungID = this.dbConn.InsertValues_ID("grobplanung",
							new Parameter("AuftragID", this.auftragID),
							new Parameter("dateErstelltAn", DateTime.Now),
							new Parameter("dateGeandertAn", DateTime.Now),
							new Parameter("dateVon", DateTime.MinValue),
							new Parameter("dateBis", DateTime.MinValue),
							new Parameter("eTyp", (int)this.planTyp));

		}

		/// <summary>
		/// dieser Konstruktor wird aufgerufen wenn eine vorhandene Grobplanung geladen werden soll
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public GrobplanungDK(int grobplanungID)
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;

			this.grobplanungID = grobplanungID;
			Load();
		}

		/// <summary>
		/// läd aus der Datenbank die Daten an
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		private void Load()
		{
			

			string sql = "SELECT AuftragID, dateErstelltAn, dateGeandertAn, dateVon, dateBis, eTYp "+
				"FROM Grobplanung WHERE GrPlID = "+grobplanungID;

			using(DataReaderEx drE = dbConn.getResultReaderEx(sql))
			{
				// Load requires the row to exist. A missing GrPlID throws instead of leaving the
				// fields at their defaults.
				if(!drE.Read())
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die Grobplanung konnte nicht gefunden werden!"));

				this.auftragID = drE.GetInt32("AuftragID");
				dateErstelltAn = drE.GetDateTime("dateErstelltAn");
				dateGeändertAn = drE.GetDateTime("dateGeandertAn");
				dateVon = drE.GetDateTime("dateVon");
				dateBis = drE.GetDateTime("dateBis");
				planTyp = (Planungstyp)drE.GetInt32("eTyp");

			}
			//Assoziation zur Grobplanung
			sql = "SELECT PosID FROM GrobplanungPositionen WHERE GrPlID = "+grobplanungID+" ORDER BY PosNr ASC";
			ZephirDataTable dtbl = new ZephirDataTable(dbConn, sql);
			
			// Clear first, because Reject calls Load again on the same object. Without it, the
			// positions would be listed twice.
			this.positionen.Clear();
			while(!dtbl.EOF)
			{
				// Each position is loaded through its second constructor. The bool argument only
				// selects that overload.
				this.positionen.Add(new GrobplanungPosition(dtbl.GetInt32("PosID"), true));

				dtbl.Next();
			}
		}

		/// <summary>
		/// Methoden nicht verwendet, da der Datensatz nicht editierbar ist
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public bool QueryEditmode()
		{
			// This record never enters edit mode, so the edit-mode members return fixed values.
			return false;
		}

		/// <summary>
		/// Methoden nicht verwendet, da der Datensatz nicht editierbar ist
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public bool Editiermodus
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Methoden nicht verwendet, da der Datensatz nicht editierbar ist
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public  void LeaveEditmode()
		{
		}
		#endregion
		
	}
}
