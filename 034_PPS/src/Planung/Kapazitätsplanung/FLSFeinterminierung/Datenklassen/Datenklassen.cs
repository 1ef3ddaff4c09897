/*
 * Holds the data classes for FLS fine scheduling: a list of fine assignments, drag-and-drop
 * coordinates, a document-position record, a detector that times one assignment, and a lockable
 * record for table flsplantafel. FLSCollisionDetector gets an assignment and one time bound.
 * StartCollisionDetection opens a transaction and loads the production order. CheckForCollision
 * then has CheckForCollisionOnEnd compute the other bound from the technology position's times and
 * the resources' shift capacity, and saves the assignment as FEINTERMINIERT. FLShilfsklasse
 * inserts its row on first construction, locks it through a DataRowLocker and saves the current
 * user's ID into it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.Text;

using WindowsControlLibrary;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung;
using DatabaseLibrary.Base;
using System.ComponentModel.Design.Serialization;
using WindowsControlLibrary.Base.Helper;


namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen
{
	/// <summary>
	/// Gelesen is a plain field with no logic attached and starts as false.
	/// </summary>
	public class Listfeinzuordnung : List<feinzuordnung>
	{
		public Listfeinzuordnung()
		{
		}
		public bool Gelesen;
	}

	/// <summary>
	/// Summary description for DragDropDaten.
	/// </summary>
	public class DragDropDaten
	{
		/// <summary>
		/// Plain value holder with four draw coordinates, a point X/Y, LimitX and a dragMode, and
		/// no logic relating them.
		/// </summary>
		public int DrawCoordLeft;
		public int DrawCoordRight;
		public int DrawCoordTop;
		public int DrawCoordBottom;
		public int X;
		public int Y;
		public int LimitX;
		public dragMode Mode;
	}

	/// <summary>
	/// Summary description for flsBelegZuordnungen.
	/// </summary>
	public class flsBelegZuordnungen
	{
		private int faZuordnungID;
		private int belegPosID;
		private string belegPositionsNummer;
		private string belegName;
		private string kunde;
		private string kundenNr;
		private DateTime lieferTermin;
		private decimal preisProVKE;
		private decimal mengeVKE;
		private int variantenid;

		#region Properties

		public int FaZuordnungID
		{
			get{return faZuordnungID;}
			set{faZuordnungID = value;}
		}

		public string BelegPositionsNummer
		{
			get{return belegPositionsNummer;}
			set{belegPositionsNummer = value;}
		}

		public int BelegPosID
		{
			get{return belegPosID;}
			set{belegPosID = value;}
		}

		public string BelegName
		{
			get{return belegName;}
			set{belegName = value;}
		}

		public DateTime LieferTermin
		{
			get{return lieferTermin;}
			set{lieferTermin = value;}
		}

		public int Variantenid
		{
			get{return variantenid;}
			set{variantenid = value;}
		}

		public decimal MengeVKE
		{
			get{return mengeVKE;}
			set{mengeVKE = value;}
		}

		public decimal PreisProVKE
		{
			get{return preisProVKE;}
			set{preisProVKE = value;}
		}

		public string KundenNr
		{
			get{return kundenNr;}
			set{kundenNr = value;}
		}

		public string Kunde
		{
			get{return kunde;}
			set{kunde = value;}
		}

		#endregion

		/// <summary>
		/// Konstruktor
		/// </summary>
		public flsBelegZuordnungen(int faZuordnungID, int belegPosID, string belegPositionsNummer, string belegName, string kundenNr,
			string kunde, decimal preisProVKE, decimal mengeVKE, int variantenid, DateTime lieferTermin)
		{
			// The parameter order differs from the field order: kundenNr comes before kunde, and
			// lieferTermin is last, so positional arguments must follow the signature.
			this.faZuordnungID = faZuordnungID;
			this.belegPosID = belegPosID;
			this.belegPositionsNummer = belegPositionsNummer;
			this.belegName = belegName;
			this.kunde = kunde;
			this.kundenNr = kundenNr;
			this.preisProVKE = preisProVKE;
			this.mengeVKE = mengeVKE;
			this.variantenid = variantenid;
			this.lieferTermin = lieferTermin;
		}
	}

	/// <summary>
	/// Dient der Kollisionserkennung bei der FLS-Einplanung, untersucht Zuordnung "vorwärts" und liefert ggf. Collisionsbesbereibung
	/// </summary>
	public class FLSCollisionDetector
	{
		private ArrayList collisionen = new ArrayList();
		private feinzuordnung fz;
    
    /// <summary>
    /// The constructor sets only one of globalStart and globalEnde, chosen by richtung;
    /// CheckForCollision computes the other.
    /// </summary>
    private DateTime globalStart;
		private DateTime globalEnde;
    /// <summary>
    /// These are filled by CheckForCollisionOnEnd from the work step's time object, or set to 0
    /// when the value is absent.
    /// </summary>
    private int warteZeit;
    private int transportZeit;

    private FLSFein form;
    private TechPosBelegungZuordnung belegungen;
    private Fertigungsauftrag aktAuftrag;
    private Planungstyp richtung;
    private ArrayList undoObjekte;
    private ArrayList redoObjekte;

		/// <summary>
		/// Konstruktor der initialisiert wird.
		/// </summary>
    public FLSCollisionDetector(feinzuordnung zuo, DateTime start, FLSFein form, TechPosBelegungZuordnung bel, Planungstyp richtung)
    {
      // In the forward direction, start is the start time; in any other direction, it is taken as
      // the end time and the start is computed backwards.
      fz = zuo;
      this.form = form;
      this.belegungen = bel;
      this.richtung = richtung;
			if(this.richtung == Planungstyp.vorwärts)
      {
				globalStart = start;
      }
			else
      {
				globalEnde = start;
      }
    }

		/// <summary>
		/// Startet die Kollisionserkennung
		/// </summary>
    public bool StartCollisionDetection(ProgressDialog3 pd, bool queryEditMode)
    {
      try
      {
        // The transaction covers loading the order, computing the times and fz.Save(), so any
        // failure rolls the saved assignment back; the exception is reported and turned into a
        // false return.
        User.Current.Datenbankverbindung.BeginTransaction();
        
				// This must be set before CheckForCollision, because CheckForCollisionOnEnd uses
				// it to determine the quantity.
				aktAuftrag = new Fertigungsauftrag(fz.FertigungsauftragID);
				this.CheckForCollision(pd);

				User.Current.Datenbankverbindung.Commit();
        return true;
      }
      catch(Exception ex)
      {
        User.Current.Datenbankverbindung.Rollback();
        ZephirEvents.Notification(ex);
        return false;
      }
      finally
      {
				// This runs on success and on failure, so the progress dialog always gets closed.
				if(pd != null)
        {
          pd.CloseDialog(false);
				}
		
        // aktAuftrag is still null if the Fertigungsauftrag constructor threw; in that case no
        // edit mode is left.
        if (queryEditMode && (aktAuftrag != null && !aktAuftrag.InEditFormGeladen))
        {
          aktAuftrag.LeaveEditmode();
        }
      }
		}

		/// <summary>
		/// Prüft auf Kollisionen
		/// </summary>
		private void CheckForCollision(ProgressDialog3 pd)
		{
			if(pd != null)
			{
				pd.SetValue(0);
			}

			// The computed value fills the open bound: forward with start 08:00 and a computed end
			// of 12:00 gives 08:00–12:00, while backward with end 12:00 and a computed start of
			// 08:00 gives the same span.
			if(this.richtung == Planungstyp.vorwärts)
			{
				this.globalEnde = this.CheckForCollisionOnEnd();
				fz.StartZeit = this.globalStart;
				fz.EndeZeit = this.globalEnde;
			}
			else
			{
				this.globalStart = this.CheckForCollisionOnEnd();
				fz.StartZeit = this.globalStart;
				fz.EndeZeit = this.globalEnde;
			}

			// The status is set even when no resources were found; start and end then both equal
			// the given time.
			fz.Status = ZuordnungStatus.FEINTERMINIERT;
			fz.Save();
		}

		private DateTime CheckForCollisionOnEnd()
		{
			// Looks up the technology that owns the assignment's position, so that its position
			// collection can be searched.
			string sql = "SELECT technologieID FROM techposition WHERE positionID = " + fz.TechPosID.ToString();
			string technologieID = User.Current.Datenbankverbindung.gettext(sql, null);

			DateTime baseTime;
			if(this.richtung == Planungstyp.vorwärts)
			{
        baseTime = this.globalStart;
			}
			else
      {
        baseTime = this.globalEnde;
			}

			Fertigungsauftrag faAuftrag = this.aktAuftrag;
			Arbeitsgang arga = new Arbeitsgang(this.fz.Ressourcenbelegung.ArbeitsgangID);
			Technologie tech = new Technologie(Convert.ToInt32(technologieID));
			TechnologiePosition pos = null;

			// Linear search for the position whose PosID matches fz.TechPosID; the first match is
			// used.
			foreach(TechnologiePosition myPos in tech.Positioncollection)
			{
				if(this.fz.TechPosID == myPos.PosID)
				{
					pos = myPos;
					break;
				}
			}

			if(pos == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Die zugehörige Technologieposition konnte nicht gefunden werden!"));
			}

			// zeit stays 0 when the required time value is null, and the scheduling then uses a
			// zero duration.
			int zeit = 0;
			// For Durchlauf, TPMax is multiplied by the quantity from MengeBestimmen and the int
			// cast truncates, so 0.5 × 9 = 4.5 becomes 4; for any other type, TS alone is used,
			// independent of quantity.
			if(fz.Ressourcenbelegung.BearbTyp == Bearbeitungstyp.Durchlauf)
			{
				if(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax != null)
				{
					zeit = (int)(((WertEinheit)pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax
						.Convert(EinheitenTabelle.GetEinheitByID(12))).Wert*Feineinplaner.MengeBestimmen(this.fz.TechPosID, faAuftrag)); //alle Einheiten in Stunden UMRECHNEN!
				}
			}
			else
			{
				if(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null)
				{
					zeit = (int)((WertEinheit)pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS
						.Convert(EinheitenTabelle.GetEinheitByID(12))).Wert; //alle Einheiten in Stunden UMRECHNEN!
				}
			}

			// The wait and transport times are kept in fields but do not enter the returned time.
			if(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null)
			{
				this.warteZeit = (int)((WertEinheit)pos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit
					.Convert(EinheitenTabelle.GetEinheitByID(12))).Wert; //alle Einheiten in Stunden UMRECHNEN!
			}
			else
      {
        this.warteZeit = 0;
      }

			if(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null)
			{
				this.transportZeit = (int)((WertEinheit)pos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit
					.Convert(EinheitenTabelle.GetEinheitByID(12))).Wert; //alle Einheiten in Stunden UMRECHNEN!
			}
			else
      {
        this.transportZeit = 0;
      }

			ArrayList ressourcen;
			// The assignment table is built from fz only when the constructor received null, and
			// it is kept for any later call.
			if(this.belegungen == null)
			{
				this.belegungen = new TechPosBelegungZuordnung(this.fz);
			}

			// Resources are requested in the planning direction, starting from baseTime.
			ressourcen = Feineinplaner.GetRessourcen(this.belegungen, pos, baseTime, zeit, this.richtung, this.fz.Ressourcenbelegung.BearbTyp);

			// Without resources, baseTime is returned unchanged, so start and end coincide.
			if(ressourcen.Count == 0)
			{
				return baseTime;
			}

			// The builder derives shift capacity from the resources; EndeBestimmen places zeit
			// forward from baseTime, and StartBestimmen places it backward.
			SchichtKapazitätBuilder builder = new SchichtKapazitätBuilder(ressourcen); 

			DateTime ende;
			if(this.richtung == Planungstyp.vorwärts)
			{
				ende = Feineinplaner.EndeBestimmen(zeit, baseTime, builder);
			}
			else
			{
				ende = Feineinplaner.StartBestimmen(zeit, baseTime, builder);
			}
	
			if(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null)
			{
				zeit = (int)((WertEinheit)pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS
					.Convert(EinheitenTabelle.GetEinheitByID(12))).Wert; //alle Einheiten in Stunden UMRECHNEN!
			}

			return ende;
	}
	}

	/// <summary>
	/// Summary description for FLSFelherMeldung.
	/// </summary>
	class FLSFelherMeldung
	{
		public FLSFelherMeldung()
		{
		}
	}

	/// <summary>
	/// Lockable record over table flsplantafel, keyed by FlsID, whose only written column is
	/// UserID.
	/// </summary>
	public class FLShilfsklasse : IDatensatz, IDatabaseRow, ILockableDatensatz
	{
		private User user;
		private DB_Connection dbConn;
		private DataRowLocker rowVersionInfo;
		private bool modified = false;
		private bool isNeu = false;
		private int id = 0;
    	/// <summary>
    	/// Without a current user, the constructor returns early and leaves dbConn and
    	/// rowVersionInfo unset.
    	/// </summary>
    	public FLShilfsklasse()
		{
			user = User.Current;
			if(user == null)
				return;

			dbConn = user.Datenbankverbindung;

			bool insertNeeded = false;

			try
			{
				// ID is still 0 here; if no locked row exists, a locker is built with an extra 0
				// argument and the row is inserted.
				rowVersionInfo = CreateRowVersionInfo();
			}
			catch(ZephirRecordNotFoundException)
			{
				rowVersionInfo = new DataRowLocker(user, "flsplantafel", "FlsID", ID, 0);
				insertNeeded = true;
				isNeu = true;
			}

			if(insertNeeded)
			{
				// Save is wrapped in temporary edit mode 1, which is switched off again once the
				// insert is done.
				rowVersionInfo.SetTempEditiermodus(true, 1);
				Save();
				rowVersionInfo.SetTempEditiermodus(false, 1);
			}
		}
		internal void DeleteModified()
		{
			modified = false;
		}

		public void SetModified()
		{
			modified = true;
		}
		/// <summary>
		/// When the lock is obtained, the ID is reloaded; a lock held by another user becomes an
		/// ApplicationException that names that user.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if(rowVersionInfo.QueryEditmode())
				{
					Load();
					return true;
				}
				else
				{
					return false;
				}
			}
			catch(EditmodeFailedException eFfExn)
			{
				throw new ApplicationException(Sprachtools.Translate("Der Leitstand kann nicht bearbeitet werden, da er bereits " +
					"von {0} bearbeitet wird.", eFfExn.User.VollName));
			}
		}

		private void Load()
		{
			// Reads the first row returned from flsplantafel and takes its flsid as Int16 for ID.
			using(IDataReaderEx rsAbtList = dbConn.getResultReaderEx("Select * from flsplantafel"))
			{
				if(rsAbtList.Read())
				{
					id = rsAbtList.GetInt16("flsid");
				}
			}
		}
		public bool Editiermodus
		{
			get
			{
				return rowVersionInfo.Editiermodus;
			}
		}
		public void LeaveEditmode()
		{
			rowVersionInfo.LeaveEditmode();
		}
		public DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(user, "flsplantafel", "FlsID", ID);
		}
		public bool IsNew
		{
			get
			{
				return isNeu;
			}
		}
		public bool Modified
		{
			get
			{
				return modified;
			}
		}
		public int ID
		{
			get
			{
				return id;
			}
		}
		/// <summary>
		/// Only clears the modified flag; no data is reloaded.
		/// </summary>
		public void Reject()
		{
			modified = false;
		}
		public void Delete()
		{

		}
		/// <summary>
		/// Inserts when new and otherwise updates the row flsid=ID; the locker's Modify runs inside
		/// the same transaction. Any error rolls back and is rethrown with only its message.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				Parameter[] parameter = { new Parameter("UserID", user.ID) };
				// isNeu is reset and the ID read once the first insert is committed.
				if(IsNew)
				{
					dbConn.InsertValues("flsplantafel", parameter);
				}
				else
				{
					dbConn.UpdateValues("flsplantafel", "flsid=" + ID.ToString(), parameter);
				}
				
				rowVersionInfo.Modify();

				dbConn.Commit();
				if(IsNew)
				{
					Load();
					isNeu = false;
				}
				modified = false;
			}
			catch(Exception exn)
			{
				dbConn.Rollback();
				throw new ApplicationException(exn.Message);
			}
		}
	}
}
