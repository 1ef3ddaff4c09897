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
using PPS.Planung.Kapazitätsplanung.Einplanung;

namespace PPS.Planung.Kapazitätsplanung
{
	/// <summary>
	/// Grobplanungsposition Klasse, die von IDatensatz und die vom Interface IDatabaseRow erbt
	/// 
	///
	/// </summary>
	/// <remarks>
	/// Erstellt am: 	08.09.2004
	/// Zuletzt bearbeitet am: 	08.09.2004 
	/// 
	/// </remarks>
	public class GrobplanungPosition : IDatensatz, IDatabaseRow, ILockableDatensatz
	{

		#region Member


		//members
		User user;
		DB_Connection dbConn;
		
		bool isnew, ismodified;

		
		int posID;
		int posNr;
		int grplID;
		int techPosID;
		ArrayList unterbrechungen = new ArrayList();
		ArrayList bedingungspositionen = new ArrayList();
		
		/// <summary>
		/// These fields hold MinValue until the positions are scheduled.
		/// </summary>
		DateTime dateStart, dateEnde, dateRZEnde, dateDZStart;
		
		TechnologiePosition techPos;

		string techPosKomponentenBez = "";
		string techPosKomponentenNr ="";
		int techPosKomponentenID;
		
		ArrayList ressourcen = new ArrayList();

		DrawObject drawObject;

		/// <summary>
		/// The capacity builders and the draw object are held only in memory. Save and Load never
		/// touch them.
		/// </summary>
		SchichtKapazitätBuilder skb_einrichten;
		SchichtKapazitätBuilder skb_bearbeiten;

		#endregion

		#region public method

		/// <summary>
		/// Setter und Getter für die Attribute der GrobplanungPosition
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public int TechPosKomponentenID
		{
			get
			{
				return techPosKomponentenID;
			}
			set
			{
				techPosKomponentenID = value;
			}
		}

		public ArrayList Ressourcen
		{
			get
			{
				return ressourcen;
			}
			set
			{
				ressourcen = value;
			}
		}

		public SchichtKapazitätBuilder SKB_Einrichten
		{
			get
			{
				return skb_einrichten;
			}
			set
			{
				skb_einrichten = value;
			}
		}

		public SchichtKapazitätBuilder SKB_Bearbeiten
		{
			get
			{
				return skb_bearbeiten;
			}
			set
			{
				skb_bearbeiten = value;
			}
		}

		public ArrayList Unterbrechungen
		{
			get
			{
				return unterbrechungen;
			}
		}

		public string TechPosKomponentenNr
		{
			get
			{
				return techPosKomponentenNr;
			}
			set
			{
				techPosKomponentenNr = value;
			}
		}

		public string TechPosKomponentenBez
		{
			get
			{
				return techPosKomponentenBez;
			}
			set
			{
				techPosKomponentenBez = value;
			}
		}

		/// <summary>
		/// PosNr is write-only. Its value is assigned only through the owning plan's Save order,
		/// and it is read back from the database in Load.
		/// </summary>
		public int PosNr
		{
			set
			{
				posNr = value;
			}
		}

		public DrawObject DrawObject
		{
			get
			{
				return drawObject;
			}
			set
			{
				drawObject = value;
			}
		}

		/// <summary>
		/// Setter und Getter für die Attribute der GrobplanungPosition
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public ArrayList Bedingungspositionen
		{
			get
			{
				return bedingungspositionen;
			}
			set
			{
				bedingungspositionen = value;
			}
		}

		/// <summary>
		/// gibt einen entsprechenden Tooltip zurück, falls der Mauspointer auf einem dieser Steuerelemente ist
		/// definition des ToolTip-String (200 Zeichen sind erlaubt Alle Sonderzeichen werden übernommen)
		/// </summary>
		public string ToolTipText
		{
			get 
			{
				// The tooltip joins the name, start, end and DZStart on separate lines using the
				// current culture's date format. MinValue dates appear as they are.
				return techPosKomponentenBez + '\n'+"Start: "+this.Start.ToString()+'\n'+"Ende: "+this.Ende.ToString()+'\n'+"DZStart: "+this.DZStart.ToString();
			}
		}

		/// <summary>
		/// Setter und Getter für die Attribute der GrobplanungPosition
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public TechnologiePosition TechPos
		{
			get
			{
				return techPos;
			}
			set
			{
				techPos = value;
			}
		}

		/// <summary>
		/// Setter und Getter für die Attribute der GrobplanungPosition
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public int TechPosID
		{
			get
			{
				return techPosID;
			}
			set
			{
				techPosID = value;
			}
		}

		/// <summary>
		/// Setter und Getter für die Attribute der GrobplanungPosition
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public DateTime Start
		{
			get
			{
				return dateStart;
			}
			set
			{
				dateStart = value;
			}
		}

		/// <summary>
		/// Setter und Getter für die Attribute der GrobplanungPosition
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public DateTime Ende
		{
			get
			{
				return dateEnde;
			}
			set
			{
				dateEnde = value;
			}
		}

		/// <summary>
		/// Setter und Getter für die Attribute der GrobplanungPosition
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public DateTime RZEnde
		{
			get
			{
				return dateRZEnde;
			}
			set
			{
				dateRZEnde=value;
			}
		}

		/// <summary>
		/// Setter und Getter für die Attribute der GrobplanungPosition
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public DateTime DZStart
		{
			get
			{
				return dateDZStart;
			}
			set
			{
				dateDZStart = value;
			}
		}



		/// <summary>
		/// public method die auch in IDatensatz als Interface Method(en) definiert wurden
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		#region public only methods can come from IDatensatz
		//public only methods can come from IDatensatz
		public int ID
		{
			get{ return posID; }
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
		/// Verwirft Änderungen am Datensatz
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public void Reject()
		{
			ismodified = false;
			// A new position has nothing to reload. Unlike the plan, rejecting a new position does
			// not delete its row.
			if(!isnew)
			{
				Load();
				LeaveEditmode();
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
				this.dbConn.DeleteRow("GrobplanungPositionen", "PosID = "+posID);
				dbConn.Commit();
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen der Grobplanungposition: {0}",new object[]{e.Message}));
			}
		}

		/// <summary>
		/// speichert Datensatz in die Datenbank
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
				dbConn.UpdateValues("GrobplanungPositionen", "PosID = "+posID,
					new Parameter("PosNr", this.posNr),
					new Parameter("GrPlID", this.grplID),
					new Parameter("techPosID", this.techPosID),
					new Parameter("dateStart", this.dateStart),
					new Parameter("dateEnde", this.dateEnde),
					new Parameter("dateRZEnde", this.dateRZEnde),
					new Parameter("techPosKomponentenID", this.techPosKomponentenID),
					new Parameter("dateDZStart", this.dateDZStart));

				this.dbConn.nonquery("DELETE FROM GrobplanungAbhaengigePositionen WHERE PosID = ?", new Parameter("posID", posID));

				//insert new relations
				foreach(int tpid in this.bedingungspositionen)
				{
					// The insert runs inside the same transaction as the update above, so a
					// failure rolls back both.
					dbConn.InsertValues("GrobplanungAbhaengigePositionen",
						new Parameter("techPosID", tpid),
						new Parameter("posID", posID));
				}

				dbConn.Commit();

				// The flags are reset only after a successful Commit.
				ismodified = false;
				isnew = false;

			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Grobplanungposition: {0}",new object[]{ex.Message}));
			}
		}
		#endregion

		#endregion

		#region private database methods

		/// <summary>
		///  der Standard Konstruktor wird dann aufgerufen wenn ein neuer Datensatz angelegt werden soll
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public GrobplanungPosition(int GrPlID, TechnologiePosition tp)
		{
			user=User.Current;
			dbConn=user.Datenbankverbindung;

			isnew=true;
			ismodified=true;

			grplID=GrPlID;
			// tp and its Arbeitsgang must be non-null. The number, name and component ID are
			// copied here, and the insert below uses the copied values.
			this.TechPosID=tp.PosID;

			techPosKomponentenBez = tp.Arbeitsgang.Bezeichnung;

			techPosKomponentenNr = tp.Arbeitsgang.Nummer;

			this.TechPosKomponentenID = tp.KomponentID;

			this.TechPos = tp;
			
			
			
			// Like the plan, a position writes its row immediately. It starts with PosNr 0 and
			// MinValue dates, and the owning plan's Save later sets the real PosNr. The dependency
			// rows are written only by Save.
			posID=dbConn.InsertValues_ID("GrobplanungPositionen",
						new Parameter("PosNr", 0),
						new Parameter("GrPlID", this.grplID),
						new Parameter("techPosID", this.techPosID),
						new Parameter("dateStart", DateTime.MinValue),
						new Parameter("dateEnde", DateTime.MinValue),
						new Parameter("dateRZEnde", DateTime.MinValue),
						new Parameter("dateDZStart", DateTime.MinValue),
						new Parameter("techPosKomponentenID", TechPosKomponentenID)
					);		
		}

		/// <summary>
		/// dieser Konstruktor wird aufgerufen wenn ein vorhandener Datensatz geladen werden soll
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		public GrobplanungPosition(int posID, bool temp)
		{
			user=User.Current;
			dbConn=user.Datenbankverbindung;

			this.posID=posID;
			Load();
		}

		/// <summary>
		/// läd aus der Datenbank
		/// </summary>
		/// <remarks>
		/// Erstellt am: 	08.09.2004
		/// Zuletzt bearbeitet am: 	08.09.2004 
		/// </remarks>
		private void Load()
		{
			string sql;
			sql = "SELECT PosNr, GrPlID, techPosID, dateStart, dateEnde, dateRZEnde, dateDZStart, techPosKomponentenID "+
				"FROM GrobplanungPositionen WHERE PosID = "+posID;

			using(DataReaderEx drE = dbConn.getResultReaderEx(sql))
			{
				// Load requires the row to exist and throws if PosID is unknown.
				if(!drE.Read())
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die Grobplanungposition konnte nicht gefunden werden!"));

				posNr = drE.GetInt32("PosNr");
				grplID = drE.GetInt32("GrPlID");
				techPosID = drE.GetInt32("techPosID");
				dateStart = drE.GetDateTime("dateStart");
				dateEnde = drE.GetDateTime("dateEnde");
				dateRZEnde = drE.GetDateTime("dateRZEnde");
				dateDZStart = drE.GetDateTime("dateDZStart");

				techPosKomponentenID = drE.GetInt32("techPosKomponentenID");
			}
			// The work step number and name are not stored on the position. They are looked up
			// through techPosition, where komponentID points to the arbeitsgang row.
			sql = "SELECT ag.aBezeichnung, ag.aArbeitsgangNummer "+
				"FROM techPosition tp, arbeitsgang ag "+
				"WHERE tp.komponentID = ag.arbeitsgangID AND tp.positionID = "+this.techPosID;
			ZephirDataTable dtbl1 = new ZephirDataTable(dbConn, sql);

			// If no work step matches, the number and name keep their current values. These are
			// empty strings on a freshly loaded object.
			if(!dtbl1.EOF)
			{
				techPosKomponentenNr = dtbl1.GetString("aArbeitsgangNummer");
				techPosKomponentenBez = dtbl1.GetString("aBezeichnung");
			}

			sql = "SELECT TechPosID FROM GrobplanungAbhaengigePositionen WHERE PosID = "+posID;
			ZephirDataTable dtbl = new ZephirDataTable(dbConn, sql);
			// Clear before filling so that repeated loads through Reject do not duplicate the IDs.
			bedingungspositionen.Clear();
			while(!dtbl.EOF)
			{
				bedingungspositionen.Add(dtbl.GetInt32("TechPosID"));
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
		public void LeaveEditmode()
		{
		}
		#endregion
	}
}
