/*
 * Represents one production machine as an editable database record spread over the Maschine,
 * RessourcenDetailDatensatz and RessourcenHeader rows, with maintenance data, a shift-model set
 * and an optional picture blob attached. The parameterless constructor inserts all these rows in
 * one transaction and enters edit mode. The id and number constructors read an existing record
 * through Load, which also captures the header's version hash for the row locker. Property setters
 * record old and new values through a lazily created HistoryLogHelper. Save writes the rows, the
 * maintenance data and the picture in one transaction and persists the history only after the
 * commit. Delete, MaschineStillegen and SchichtModellLoeschen first call QueryEditmode, which
 * reloads the record when edit mode is granted.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Collections;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.SpecialControls;
using PPS.Enumerations;
using AnlagenBuchhaltung.AnlagenGüter;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Technologien.Zeitplanung;
using PPS.Planung.Technologien.Logging;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;

namespace PPS.Ressourcen {
	/// <summary>
	/// Summary description for Maschine.
	/// </summary>
	public class Maschine : PPS.Betriebsmittel.AbstractDetaildatensatz, IRessourcenInterface, ILockableDatensatz, ITechnologiePositionInterface, IMeldung 
		{
		private bool deleted;
		/// <summary>
		/// Only the parameterless constructor sets this to true, and Save, Delete and
		/// SchichtModellLoeschen clear it; Reject uses it to decide between deleting the rows and
		/// just leaving edit mode.
		/// </summary>
		private bool isnew;
		private bool modified;
		private Benutzerverwaltung.User user;//filled by constructor
		private DB_Connection dbConn;//filled by constructor

		/// <summary>
		/// Replaced by Load with a locker that carries the header's version hash, so every
		/// constructor leaves a locker bound to headerID; QueryEditmode, LeaveEditmode,
		/// Editiermodus and Save all dereference it.
		/// </summary>
		private DataRowLocker rowLocker=null;

		/// <summary>
		/// Key of the Maschine row and the value returned by ID; the picture blob is also keyed by
		/// it.
		/// </summary>
		private int maschinenID=0;
		private string serienNummer;
		private int wartungID=0;
		/// <summary>
		/// Key of the RessourcenHeader row; status updates, row locking, message lookups and the
		/// pool check in Delete all go through this key rather than maschinenID.
		/// </summary>
		private int headerID=0;

		/// <summary>
		/// Created lazily from wartungID by Wartungsdaten or assigned through
		/// IMeldung.Wartungsdaten; Save writes it only when it is not null.
		/// </summary>
		Wartung wartung=null;
		/// <summary>
		/// Filled on first access of AlleMeldungen and kept for the lifetime of the instance, so
		/// the status getter does not see messages added later.
		/// </summary>
		private ArrayList alleMeldungen=null;

		private int schichtmodellsetID=0;

		/// <summary>
		/// Built lazily by ZeitPlanungObjekt and cleared by DataTablelvSchichtModell so that the
		/// next access builds a new one.
		/// </summary>
		private ZeitPlanungObjekt zpObjekt=null;
		private ArrayList abwesenheitListe=null;
		private byte[] imageData;
		/// <summary>
		/// Zero means no stored long text, in which case LangBeschreibung yields null for a loaded
		/// machine.
		/// </summary>
		private int langtextID;

		private PPS.Organisationseinheiten.Werkbereich werkbereich;
		/// <summary>
		/// Kept next to werkbereich so that the area object can be loaded lazily; the Werkbereich
		/// setter keeps both in step.
		/// </summary>
		private int werkbereichID;

		//Kosten
		private WindowsControlLibrary.LaufendeNummern.LaufnummerAlpha lfdnr=null;
		private WindowsControlLibrary.SpecialControls.MehrsprachenText langBeschr = null;

		// Kostendaten V2
		private WertEinheit laufzeitTageProJahr;
		private WertEinheit rüstenStundenProTag;
		private WertEinheit bearbeitenStundenProTag;
		private WertEinheit flächenBedarfQm;
		private decimal stromRüsten;
		private decimal stromBearbeiten;
		private decimal sonstigeKostenStundeRüsten;
		private decimal sonstigeKostenStundeBearbeiten;
		private decimal sonstigeKostenJahr;
		private decimal instandhaltungKostenJahr;

		private Anlagengut anlagenGut;

		//Afa
		private int nutzungsdauerKalkulatorisch;
		private int nutzungsdauerBilanziell;
		private int anschaffungsjahr;
		private decimal anschaffungskosten;
		private decimal wiederbeschaffungskosten;
		private decimal schrottwert;
		private decimal zinssatz;

		/// <summary>
		/// Set by LoadBild and by the ImageData setter; Savebild writes the blob only when this is
		/// true.
		/// </summary>
		private bool bildGeladen=false;

		private HistoryLogHelper histLogHelper=null;
		private ZephirDate datumStilllegung;
		private bool bArchiv;

		public bool MaschineStillgelegt
		{
			get { return bArchiv; }
			set { bArchiv = value; }
		}

		public ZephirDate DatumStillegung
		{
			get { return datumStilllegung; }
			set { datumStilllegung = value; }
		}

		public Anlagengut AnlagenGut
		{
			get
			{
				return anlagenGut;
			}
			set
			{
				// Logs only when an asset is assigned or removed; assigning null over null records
				// nothing. The entries for a first assignment and for a removal pass false as the
				// second argument, and a removal records empty strings for both values.
				if (anlagenGut != null && value != null)
					History.AddEntry(new HistoryCheckEntry(AnlagenGut.Bezeichnung,
						value.Bezeichnung, "Zugew. Anlagengut"));
				else if (anlagenGut == null && value != null)
					History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, "Zugew. Anlagengut"), false);
				else if (anlagenGut != null && value == null)
					History.AddEntry(new HistoryCheckEntry("", "", "Zugew. Anlagengut"), false);
				anlagenGut = value;
			}
		}

		public WertEinheit LaufzeitTageProJahr
		{
			get
			{
				return laufzeitTageProJahr;
			}
			set
			{
				// Like the other cost setters, this logs before overwriting, so the entry holds
				// the previous value. Load assigns the fields directly and so produces no entries.
				History.AddEntry(new HistoryCheckEntry(laufzeitTageProJahr, value, "Laufzeit"));
				laufzeitTageProJahr = value;
			}
		}

		public WertEinheit RüstenStundenProTag
		{
			get
			{
				return rüstenStundenProTag;
			}
			set
			{
				History.AddEntry(new HistoryCheckEntry(rüstenStundenProTag, value, "Rüstzeit"));
				rüstenStundenProTag = value;
			}
		}
		public WertEinheit BearbeitenStundenProTag
		{
			get
			{
				return bearbeitenStundenProTag;
			}
			set
			{
				History.AddEntry(new HistoryCheckEntry(bearbeitenStundenProTag, value, "Bearbeitungszeit"));
				bearbeitenStundenProTag = value;
			}
		}
		public WertEinheit FlächenBedarfQm
		{
			get
			{
				return flächenBedarfQm;
			}
			set
			{
				History.AddEntry(new HistoryCheckEntry(flächenBedarfQm, value, "Flächenbedarf"));
				flächenBedarfQm = value;
			}
		}
		public decimal StromRüsten
		{
			get
			{
				return stromRüsten;
			}
			set
			{
				History.AddEntry(new HistoryCheckEntry(stromRüsten, value, "Stromverbrauch Rüsten"));
				stromRüsten = value;
			}
		}
		public decimal StromBearbeiten
		{
			get
			{
				return stromBearbeiten;
			}
			set
			{
				History.AddEntry(new HistoryCheckEntry(stromBearbeiten, value, "Stromverbrauch Bearbeiten"));
				stromBearbeiten = value;
			}
		}
		public decimal SonstigeKostenStundeRüsten
		{
			get
			{
				return sonstigeKostenStundeRüsten;
			}
			set
			{
				History.AddEntry(new HistoryCheckEntry(sonstigeKostenStundeRüsten, value, "Sonstige Kosten Rüsten"));
				sonstigeKostenStundeRüsten = value;
			}
		}
		public decimal SonstigeKostenStundeBearbeiten
		{
			get
			{
				return sonstigeKostenStundeBearbeiten;
			}
			set
			{
				History.AddEntry(new HistoryCheckEntry(SonstigeKostenStundeBearbeiten, value, "Sonstige Kosten Bearbeiten"));
				sonstigeKostenStundeBearbeiten = value;
			}
		}
		public decimal SonstigeKostenJahr
		{
			get
			{
				return sonstigeKostenJahr;
			}
			set
			{
				History.AddEntry(new HistoryCheckEntry(sonstigeKostenJahr, value, "Sonstige Kosten Fix"));
				sonstigeKostenJahr = value;
			}
		}
		public decimal InstandhaltungKostenJahr
		{
			get
			{
				return instandhaltungKostenJahr;
			}
			set
			{
				History.AddEntry(new HistoryCheckEntry(instandhaltungKostenJahr, value, "Instandhaltungskosten"));
				instandhaltungKostenJahr = value;
			}
		}

		// AFA
		public int NutzungsdauerKalkulatorisch
		{
			get { return nutzungsdauerKalkulatorisch; }
			set { nutzungsdauerKalkulatorisch = value; }
		}
		public int NutzungsdauerBilanziell
		{
			get { return nutzungsdauerBilanziell; }
			set { nutzungsdauerBilanziell = value; }
		}
		public int Anschaffungsjahr
		{
			get { return anschaffungsjahr; }
			set { anschaffungsjahr = value; }
		}
		public decimal Anschaffungskosten
		{
			get { return anschaffungskosten; }
			set { anschaffungskosten = value; }
		}
		public decimal Wiederbeschaffungskosten
		{
			get { return wiederbeschaffungskosten; }
			set { wiederbeschaffungskosten = value; }
		}
		public decimal Schrottwert
		{
			get { return schrottwert; }
			set { schrottwert = value; }
		}
		public decimal Zinssatz
		{
			get { return zinssatz; }
			set { zinssatz = value; }
		}

		public bool IsHumanRessource
		{
			get { return false; }
		}

		public PPS.Organisationseinheiten.Werkbereich Werkbereich
		{
			get
			{
				// Loads the area only when none is cached and the stored ID is valid; an area that
				// was already loaded is not reloaded after werkbereichID changes.
				if(werkbereich == null && DatensatzToolkit.IsValidID(werkbereichID))
				{
					werkbereich = PPS.Organisationseinheiten.Werkbereich.GetWerkbereich(werkbereichID);
				}
				return this.werkbereich;
			}
			set
			{
				// Reads the getter for the old value, which may load the previous area first;
				// passing null records an empty name and clears werkbereichID through
				// GetNullSafeID.
				History.AddEntry(new HistoryCheckEntry(Werkbereich == null ? "" : Werkbereich.Bezeichnung, value == null ? "" : value.Bezeichnung, "Werkbereich"));
				this.werkbereich = value;
				this.werkbereichID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		#region IRessourcenInterface Members

		public int RessourcenHeaderID
		{
			get
			{
				return this.headerID;
			}
		}

		public StrukturTyp StrukturTyp
		{
			get
			{
				return StrukturTyp.MASCHINE;
			}
		}

		public MehrsprachenText LangBeschreibung
		{
			get
			{
				// New machines get an empty MehrsprachenText from the constructor; a loaded
				// machine with langtextID zero returns null here.
				if (langBeschr == null && langtextID != 0)
					langBeschr = new MehrsprachenText(langtextID);
				return langBeschr;
			}
		}

		public override ZeitPlanungObjekt ZeitPlanungObjekt
		{
			get
			{
				if(zpObjekt==null)
					zpObjekt=new ZeitPlanungObjekt(this);
				return zpObjekt;
			}
		}

		//von der Datenbank laden
		public PPS.Enumerations.RessourcenStatus StatusRessource
		{
			// Recomputes the status on every read. The first message active now (now after the
			// start day's midnight and, if it has an end, before the end day's midnight) forces
			// Wartung, Reparatur or Gesperrt for any other type, and the scan stops there. If no
			// message is active, a blocking status falls back to InProd or Frei according to
			// RessourcenChecker.IsBelegt, and Frei and InProd are rechecked the same way. For
			// example, an active Reparatur message while the status is Frei yields Reparatur; once
			// it has ended, the next read yields Frei or InProd.
			get 
			{
				bool boolLadenVonDB=true;
				bool neuesStatusFestgelegt=false;
				DateTime dtNow=Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();

				if (AlleMeldungen.Count > 0)
				{
					foreach (Meldung m in AlleMeldungen)
					{
						if(dtNow > m.DatetimeVon.Date && (m.DatetimeBis==null ||dtNow <m.DatetimeBis.Date))
						{
							if(m.MeldungsTyp == PPS.Enumerations.MeldungsTyp.Wartung && ressourcenStatus != PPS.Enumerations.RessourcenStatus.Wartung)
							{
								ressourcenStatus = PPS.Enumerations.RessourcenStatus.Wartung; 
								neuesStatusFestgelegt=true;
							}
							else if(m.MeldungsTyp == PPS.Enumerations.MeldungsTyp.Reparatur && ressourcenStatus != PPS.Enumerations.RessourcenStatus.Reparatur)
							{
								ressourcenStatus = PPS.Enumerations.RessourcenStatus.Reparatur; 
								neuesStatusFestgelegt=true;
							}
							else if(m.MeldungsTyp != PPS.Enumerations.MeldungsTyp.Wartung &&  
								m.MeldungsTyp != PPS.Enumerations.MeldungsTyp.Reparatur && ressourcenStatus != PPS.Enumerations.RessourcenStatus.Gesperrt)
							{
								ressourcenStatus = PPS.Enumerations.RessourcenStatus.Gesperrt;
								neuesStatusFestgelegt=true;
							}
							// Stops at the first active message even when its type already matches
							// the current status; in that case nothing is written.
							boolLadenVonDB =false;
							break;
						}
					}
				}
				else 
				{
					boolLadenVonDB=true;
				}

				// Reached with boolLadenVonDB true only when no message is active, so a blocking
				// status here is left over and must be replaced.
				if(boolLadenVonDB && (ressourcenStatus == PPS.Enumerations.RessourcenStatus.Gesperrt || 
					ressourcenStatus == PPS.Enumerations.RessourcenStatus.Reparatur ||
					ressourcenStatus == PPS.Enumerations.RessourcenStatus.Wartung))
				{
					if(new RessourcenChecker(dtNow, this).IsBelegt(dtNow))
					{
						ressourcenStatus = PPS.Enumerations.RessourcenStatus.InProd; 
					}
					else
						ressourcenStatus = PPS.Enumerations.RessourcenStatus.Frei;
					neuesStatusFestgelegt=true;
				}
				else if(ressourcenStatus == PPS.Enumerations.RessourcenStatus.Frei ||
					ressourcenStatus == PPS.Enumerations.RessourcenStatus.InProd)
				{
					bool myStatus = new RessourcenChecker(dtNow, this).IsBelegt(dtNow);
					if(myStatus && ressourcenStatus == PPS.Enumerations.RessourcenStatus.Frei)
					{
						ressourcenStatus = PPS.Enumerations.RessourcenStatus.InProd; 
						neuesStatusFestgelegt=true;
					}
					else if(!myStatus && ressourcenStatus == PPS.Enumerations.RessourcenStatus.InProd)
					{
						ressourcenStatus = PPS.Enumerations.RessourcenStatus.Frei; 
						neuesStatusFestgelegt=true;
					}
				}

				// Writes the changed status straight to the header row in its own transaction.
				// Save also reads this getter for the detail row, so saving recomputes the status
				// as well.
				if(neuesStatusFestgelegt)
				{
					try
					{
						dbConn.BeginTransaction();
						dbConn.UpdateValues("RessourcenHeader", "RessourcenHeaderID = " + headerID, new Parameter("eStatus", this.ressourcenStatus.ID));
						dbConn.Commit();
					}
					catch(Exception e)
					{
						dbConn.Rollback();
						// Only the message of the original exception is kept.
						throw new ApplicationException(e.Message);
					}
				}
				return ressourcenStatus; 
			}
			set
			{
				// When an old status exists, value must not be null because its Bezeichnung is
				// read; Load sets the status through here while history is disabled.
				if (this.ressourcenStatus != null)
					History.AddEntry(new HistoryCheckEntry(ressourcenStatus.Bezeichnung, value.Bezeichnung, "Status"));
				ressourcenStatus = value;			
			}
		}
		#endregion

		public string MaschinenNummer
		{
			get
			{
				return Nummer;
			}
			set
			{
				// History gets the number change through its own AendereNummer call, and the base
				// field is then assigned directly.
				History.AendereNummer(Nummer, value);
				nummer = value;
			}
		}

		public string SerienNummer
		{
			get
			{
				return serienNummer;
			}
			set
			{
				History.AddEntry(new HistoryCheckEntry(serienNummer, value, "Seriennummer"));
				this.serienNummer=value;
			}
		}

		public override string BeschreibungRTF
		{
			get
			{
				return base.BeschreibungRTF;
			}
			set
			{
				History.AddEntry(new HistoryCheckEntry(base.BeschreibungRTF, value, "Bemerkungen"));
				base.BeschreibungRTF = value;
			}
		}

		public override string BeschreibungHistoryRTF
		{
			get
			{
				return base.BeschreibungHistoryRTF;
			}
			set
			{
				History.AddEntry(new HistoryCheckEntry(base.BeschreibungHistoryRTF, value, "Historie-Bemerkungen"));
				base.BeschreibungHistoryRTF = value;
			}
		}

		public byte[] ImageData
		{
			get
			{
				// Loads the blob on first read; the setter marks the picture as loaded, so
				// assigning any value, even null, makes Savebild write it.
				if(!bildGeladen)
					LoadBild();
				return this.imageData;
			}
			set
			{
				this.imageData=value;
				bildGeladen=true;
			}
		}

		public int SchichtModellSetID
		{
			get {return schichtmodellsetID;}
		}
		
		public ArrayList AlleMeldungen
		{
			get 
			{
				if(alleMeldungen != null)
					return alleMeldungen;
				// Requested with null as the date argument, unlike AbwesenheitLoad, which passes
				// today's date.
				return alleMeldungen = Meldung.GetAlleMeldungen(null, RessourcenHeaderID);
			}
		}


		public override Wartung Wartungsdaten
		{
			get 
			{
				// Lazily creates the maintenance object from wartungID; returns null when no
				// maintenance row is linked.
				if(wartung != null)
					return this.wartung;
				else if(wartungID != 0)
					return this.wartung=new Wartung(wartungID);
				else 
					return null;
			}				
		}

		public override ArrayList AbwesenheitListe
		{
			get 
			{
				if(this.abwesenheitListe != null)
					return this.abwesenheitListe;
				// Cached after the first call; later message changes are not reflected until a new
				// instance is used.
				return abwesenheitListe=AbwesenheitLoad();
			}
		}



		#region ILockableDatensatz Members

		public int ID
		{
			get
			{
				// Returns the Maschine key, not the header key that RessourcenHeaderID exposes.
				return maschinenID;
			}
		}

		public bool IsNew
		{
			get
			{
				return isnew;
			}
		}

		public bool Deleted
		{
			get
			{
				return deleted;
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

		#region IRessourcenInterface Members

		public override string Bezeichnung
		{
			get
			{
				return base.Bezeichnung ;
			}
			set
			{
				History.AddEntry(new HistoryCheckEntry(base.Bezeichnung, value, "Bezeichnung"));
				base.Bezeichnung = value;
			}
		}

		public override string MatchCode
		{
			get
			{
				return base.MatchCode;
			}
			set
			{
				History.AddEntry(new HistoryCheckEntry(base.MatchCode, value, "Matchcode"));
				base.MatchCode = value;
			}
		}

		public override FiBuModul.Kostenstelle KST
		{
			get
			{
				return base.KST;
			}
			set
			{
				// Same pattern as the asset setter: nothing is logged for null over null, and only
				// a change between two cost centres uses the default AddEntry overload.
				if (kst != null && value == null)
					History.AddEntry(new HistoryCheckEntry("", "", "Kostenstelle"), false);
				else if (kst == null && value != null)
					History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, "Kostenstelle"), false);
				else if (kst != null && value != null)
					History.AddEntry(new HistoryCheckEntry(kst.Bezeichnung, value.Bezeichnung, "Kostenstelle"));
				base.KST = value;
			}
		}

		#endregion
		public HistoryLogHelper History
		{
			get
			{
				// Created on first use and bound to this instance and the machine history table;
				// Load switches it off while filling fields.
				if (histLogHelper == null) histLogHelper = new HistoryLogHelper(this, HistoryTables.Maschine);
				return histLogHelper;
			}
		}


		/// <summary>
		/// Creates a complete new machine in the database at once, so the object has real IDs and a
		/// number before the user edits anything; Reject later deletes these rows again.
		/// </summary>
		public Maschine() : base()
		{
			bildGeladen=false;
			this.user = Benutzerverwaltung.User.Current;
			dbConn=user.Datenbankverbindung;
			isnew=true;
			modified=true;
			kostenobjekt=new Kostenobjekt();

			//Kosten Ansatzdaten für Kosten vorbelegen
			laufzeitTageProJahr = new WertEinheit(0.0m, EinheitenTabelle.GetEinheitByID(14));
			rüstenStundenProTag = new WertEinheit(0.0m, EinheitenTabelle.GetEinheitByID(13));
			bearbeitenStundenProTag = new WertEinheit(0.0m, EinheitenTabelle.GetEinheitByID(13));
			flächenBedarfQm = new WertEinheit(0.0m, EinheitenTabelle.GetEinheitByID(23));
			ressourcenStatus = PPS.Enumerations.RessourcenStatus.Frei;
			langBeschr = new MehrsprachenText();
			// A new machine starts in the standard plant area, while werkbereichID stays zero;
			// Save writes the area object through the Werkbereich property.
			werkbereich = PPS.Organisationseinheiten.Werkbereich.GetStandardwerkbereich();

			try
			{
				dbConn.BeginTransaction();
				angelegtAm = dbConn.GetDateTime();
				// The insert order matters: the detail, Maschine and header rows must exist before
				// their IDs can be linked, which is why the Maschine row is updated with its
				// foreign keys after all the inserts.
				detailDatensatzID = dbConn.InsertValues_ID("RessourcenDetailDatensatz");
				typ = new WindowsControlLibrary.Strukturen.Struktur(Benutzerverwaltung.User.Current, (int)StrukturTyp.MASCHINE);
				maschinenID = dbConn.InsertValues_ID("Maschine");
				// Draws the next sequential number among header rows of machine type; the number
				// is written into the header insert that follows.
				lfdnr = new WindowsControlLibrary.LaufendeNummern.LaufnummerAlpha(WindowsControlLibrary.LaufendeNummern.NummerTyp.Maschine, "RessourcenHeader", "aNummer", "TypID = " + (int)StrukturTyp.MASCHINE);
				nummer = lfdnr.Nummer;
				headerID = dbConn.InsertValues_ID("RessourcenHeader", new Parameter("dateAngelegtAm", AngelegtAm), new Parameter("RessourcenID", maschinenID), new Parameter("aNummer", nummer), new Parameter("TypID", Typ.StrukturID));
				wartungID = dbConn.InsertValues_ID("Wartungsdaten");
				schichtmodellsetID = dbConn.InsertValues_ID("SchichtModellSet");
				dbConn.UpdateValues("Maschine", "MaschinenID =" + maschinenID, 
					new Parameter("WartungID", wartungID), 
					new Parameter("DetailID", detailDatensatzID), new Parameter("RessourcenHeaderID", headerID), 
					new Parameter("SchichtModellSetID", schichtmodellsetID)
					);

				// Gives the new shift-model set an initial history entry starting on the
				// database's current date, with model ID 1 and starting shift ID 1.
				int id = dbConn.NextAvailableID("SchichtModellHistorySet", "SchichtModellHistorySetID");
				string sql = "INSERT INTO SchichtModellHistorySet (SchichtmodellhistorysetID, SchichtmodellsetID, SchichtmodellID, Eintrittsdatum, AnfangsschichtID) " 
					+ " VALUES ("+id+","+schichtmodellsetID+","+1+",CURDATE(),"+1+")";
				
				dbConn.nonquery("update RessourcenHeader set RessourcenID ="+ maschinenID+" where RessourcenHeaderID ="+headerID);
				dbConn.nonquery(sql);

				// QueryEditmode reloads the freshly inserted rows through Load inside the
				// transaction, which also replaces this locker with one carrying the version hash.
				this.rowLocker=CreateDataRowLocker();
				QueryEditmode();
				dbConn.Commit();
			}
			catch(Exception e)
			{
				// Any failure rolls back every insert, so no partial machine remains; only the
				// message of the original exception survives.
				dbConn.Rollback();
				throw new ApplicationException(e.Message);
			}
		}

		public Maschine(int id) : base()
		{
			this.bildGeladen=false;
			this.user = Benutzerverwaltung.User.Current;
			this.dbConn=user.Datenbankverbindung;
			this.maschinenID=id;
			// Load throws ZephirRecordNotFoundException when no machine of this type has this ID.
			Load(id);
		}


		public Maschine(string maschinenNummer) : base()
		{
			bildGeladen=false;
			this.user = Benutzerverwaltung.User.Current;
			this.dbConn=user.Datenbankverbindung;

			// maschinenID durch nummer ermitteln. 
			string nummerSql = (maschinenNummer ?? "").Replace("\\", "\\\\").Replace("'", "''");
			using(IDataReaderEx idr=dbConn.getResultReaderEx("SELECT MaschinenID from Maschine a left join Ressourcenheader h on h.RessourcenHeaderID = a.ressourcenheaderId where aNummer='" + nummerSql + "'"))
			{
				// Only the first matching row is used; no match throws the same not-found
				// exception as Load.
				if(!idr.Read())
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die Maschine wurde nicht gefunden."));
				maschinenID=idr.GetInt32("MaschinenID");
			}

			Load(this.maschinenID);
		}

        /// <summary>
        /// HashTable für Caching, damit bei Auswertungen nur einmal geladen wird.
        /// Diese Table muss gepflegt werden. D.h falls Datensätze geändert werden so muss dieser Eintrag wieder gelöscht werden.
        /// </summary>
        private static Hashtable ht_cacheMaschine = null;

        /// <summary>
        /// Setting true creates an empty table only when none exists, so existing entries stay;
        /// setting false discards the whole table. Entries are never invalidated here.
        /// </summary>
        public static bool CacheDataFromDB
        {
            get
            {
                return (ht_cacheMaschine != null);
            }
            set
            {
                if (!value && ht_cacheMaschine != null)
                    ht_cacheMaschine = null;
                else
                {
                    if (value && ht_cacheMaschine == null)
                        ht_cacheMaschine = new Hashtable();
                }
            }
        }

		/// <summary>
		/// With the cache off, every call loads a new instance. With it on, the first call for an
		/// ID loads and stores it, and later calls return that same shared object even after the
		/// database changes. A failed load throws before anything is cached.
		/// </summary>
		public static Maschine GetMaschine(int id)
		{
            if (ht_cacheMaschine == null)
            {
                return new Maschine(id);
            }
            else
            {
                if (ht_cacheMaschine.ContainsKey(id))
                {
                    return (Maschine)ht_cacheMaschine[id];
                }
                else
                {
                    Maschine maschine = new Maschine(id); ;
                    if (ht_cacheMaschine != null && !ht_cacheMaschine.ContainsKey(id))
                        ht_cacheMaschine.Add(id, maschine);

                    return maschine;
                }
            }
		}

		/// <summary>
		/// Reads the machine, its detail row and its header in one joined query restricted to
		/// machine type. Because QueryEditmode calls this, entering edit mode discards unsaved
		/// property changes.
		/// </summary>
		private void Load(int id)
		{
			ulong vh=0;
			kostenobjekt=new Kostenobjekt();		

			using(IDataReaderEx idr=dbConn.getResultReaderEx("Select m.*, d.*,h.*,h.RessourcenHeaderID as HeaderID,h.VersionHash as vh,h.estatus as Status, h.werkbereichid as werkbereichID from Maschine m, Ressourcendetaildatensatz d,RessourcenHeader h where MaschinenID=" + id + " and m.detailID = d.RessourcendetailID and h.RessourcenHeaderID = m.RessourcenHeaderID and h.TypID ="+(int)StrukturTyp.MASCHINE))
			{
				if(!idr.Read())
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die Maschine wurde nicht gefunden."));
				// Turned off before the property setters for remarks and status are used below, so
				// reloading records no history; it is turned back on after the last field.
				History.Enabled=false;
 

				this.headerID=idr.GetInt32("HeaderID");
				this.nummer=idr.GetString("aNummer"); 
				this.bezeichnung = idr.GetString("aBezeichnung"); 
				this.matchCode = idr.GetString("aMatchCode"); 
				this.BeschreibungRTF=idr.GetString("aBemerkung");
				this.BeschreibungHistoryRTF=idr.GetString("aBemerkungHistory");  
				this.serienNummer=idr.GetString("aSeriennummer");
				this.angelegtAm=idr.GetDateTime("dateAngelegtAm");
				this.letzteÄnderung=idr.GetZephirDate("dateLetzteAenderung");
				this.detailDatensatzID=idr.GetInt32("DetailID");
				this.langtextID = idr.GetNullsafeInt("LangtextID");
				this.typID = idr.GetNullsafeInt("TypID");
				this.untertypID = idr.GetNullsafeInt("UnterTypID");
				this.kstID = idr.GetNullsafeInt("KostenstelleID");
				this.ktrID = idr.GetNullsafeInt("KostentraegerID");
				this.kostenobjekt.KostenTA=idr.GetDecimal("fpRuestkosten");
				this.kostenobjekt.KostenTSMasch=idr.GetDecimal("fpStueckkosten");
				this.kostenobjekt.KostenFix=idr.GetDecimal("fpKostenFIX"); 
				// Goes through the StatusRessource setter, not the recomputing getter.
				StatusRessource=PPS.Enumerations.RessourcenStatus.GetByID(idr.GetInt32("Status"));

				this.wartungID=idr.GetNullsafeInt("WartungID");
				schichtmodellsetID=idr.GetNullsafeInt("SchichtModellSetID");
				werkbereichID = idr.GetNullsafeInt("werkbereichID");

				//Kosten Ansatzdaten
 
				this.laufzeitTageProJahr=new WertEinheit(idr.GetDecimal("fpLaufzeitTageProJahr"), EinheitenTabelle.GetEinheitByID(14));
				this.rüstenStundenProTag=new WertEinheit(idr.GetDecimal("fpRuestenStundenProTag"), EinheitenTabelle.GetEinheitByID(13));
				this.bearbeitenStundenProTag=new WertEinheit(idr.GetDecimal("fpBearbeitenStundenProTag"), EinheitenTabelle.GetEinheitByID(13));
				this.flächenBedarfQm=new WertEinheit(idr.GetDecimal("fpFlaechenBedarf"), EinheitenTabelle.GetEinheitByID(23));
				this.stromRüsten=idr.GetDecimal("fpStromRuesten");
				this.stromBearbeiten=idr.GetDecimal("fpStromBearbeiten");
				this.sonstigeKostenStundeRüsten=idr.GetDecimal("fpSonstKostenStundeRuesten");
				this.sonstigeKostenStundeBearbeiten=idr.GetDecimal("fpSonstKostenStundeBearbeiten");
				this.sonstigeKostenJahr=idr.GetDecimal("fpSonstKostenJahr");
				this.instandhaltungKostenJahr=idr.GetDecimal("fpInstandhaltungKostenJahr");
				int agID = idr.GetNullsafeInt("anlagenGutID");
				// An asset is loaded only when an ID is stored; with zero the field is left as it
				// is.
				if(agID !=0)
					this.anlagenGut = new Anlagengut(agID);

				this.bArchiv = idr.GetBoolean("bArchiv");
				this.datumStilllegung = DB_Connection.DBStringToZephirDate(idr["dateStillgelegt"]);

				//Afa
				nutzungsdauerKalkulatorisch = idr.GetInt32("NutzungsdauerKalkulatorisch");
				nutzungsdauerBilanziell = idr.GetInt32("NutzungsdauerBilanziell");
				anschaffungsjahr = idr.GetInt32("Anschaffungsjahr");
				anschaffungskosten = idr.GetDecimal("fpAnschaffungskosten");
				wiederbeschaffungskosten = idr.GetDecimal("fpWiederbeschaffungskosten");
				schrottwert = idr.GetDecimal("fpSchrottwert");
				zinssatz = idr.GetDecimal("fpZinssatz");

				History.Enabled=true;

				// The version hash is read last and turned into a row locker after the reader is
				// closed; the locker compares against it to detect changes by others.
				vh=(ulong)idr.GetInt64("vh");
			}
			//Koservierung des Datums
			rowLocker=CreateRowVersionInfo(vh);
		}

        private void LoadBild()
        {
            // Reads the picture keyed by the machine ID and marks it loaded even when none is
            // stored, so the database is queried only once.
            byte[] buffer = dbConn.ReadBlob("Maschine_Bild", "blobBild", "MaschineID", ID);
            bildGeladen = true;
            if (buffer == null)
                this.imageData = null;
            else
                this.imageData = buffer;
        }

		/// <summary>
		/// Listet alle bereits archivierten maschinen heraus
		/// </summary>
		/// <param name="fertigungsauftragsID"></param>
		/// <returns></returns>
		public static string GetSQLarchivierteRessourcen(int fertigungsauftragsID)
		{
			return
				"SELECT rh.ressourcenheaderid, m.maschinenid AS ressourcenid, rh.anummer, rh.abezeichnung, fap.apositionsnummer, rh.typid, ag.abezeichnung AS agbez, ag.aarbeitsgangnummer "+
				"FROM fertigungsauftragsposition fap " +
				"JOIN maschine m ON fap.etyp="+ PPS.Planung.Technologien.PositionsTyp.Maschine.ID + " AND m.maschinenid = fap.komponentenid AND m.datestillgelegt < NOW() "+
				"JOIN ressourcenheader rh on rh.ressourcenheaderid=m.ressourcenheaderid "+
				"JOIN fertigungsauftragsposition o ON o.positionid=fap.oberpositionid AND o.etyp=" + PPS.Planung.Technologien.PositionsTyp.Arbeitsgang.ID + " " +
				"JOIN arbeitsgang ag ON ag.arbeitsgangid=o.komponentenid " +
				"WHERE fap.fapgeloeschtid IS NULL AND fap.auftragid="+fertigungsauftragsID; 
		}

		/// <summary>
		/// Fills an existing target mostly through its fields, so only FlächenBedarfQm, which goes
		/// through its setter, records history on the target. Quantities, the picture and the cost
		/// object are duplicated, while number, IDs, serial number, maintenance and shift data are
		/// not copied. The long text is copied and saved immediately; everything else reaches the
		/// database only when the target is saved.
		/// </summary>
		public void Copy(Maschine zielMaschine)
		{
			zielMaschine.bezeichnung="Kopie von " + bezeichnung;		
			zielMaschine.angelegtAm=dbConn.GetDateTime();
			zielMaschine.anschaffungsjahr=anschaffungsjahr;
			zielMaschine.anschaffungskosten=anschaffungskosten;
			zielMaschine.bearbeitenStundenProTag=new WertEinheit(bearbeitenStundenProTag);
			zielMaschine.beschreibungHistoryRTF=beschreibungHistoryRTF;
			zielMaschine.beschreibungRTF=beschreibungRTF;
			zielMaschine.FlächenBedarfQm=new WertEinheit(flächenBedarfQm);
			// ImageData is read through the getter, so the source picture is loaded before it is
			// cloned. The target's setter marks its picture as loaded.
			zielMaschine.ImageData=ImageData==null ? null : (Byte[])imageData.Clone();
			zielMaschine.instandhaltungKostenJahr=instandhaltungKostenJahr;
			zielMaschine.kostenBeschaffung=kostenBeschaffung;
			zielMaschine.kostenFix=kostenFix;
			zielMaschine.kostenLagerung=kostenLagerung;
			zielMaschine.kostenobjekt=kostenobjekt.Copy(kostenobjekt);
			zielMaschine.kostenTransport=kostenTransport;
			zielMaschine.laufzeitTageProJahr=new WertEinheit(laufzeitTageProJahr);
			zielMaschine.letzteÄnderung=new ZephirDate(dbConn.GetDate());
			zielMaschine.matchCode=matchCode;
			zielMaschine.nutzungsdauerKalkulatorisch=nutzungsdauerKalkulatorisch;
			zielMaschine.nutzungsdauerBilanziell=nutzungsdauerBilanziell;
			zielMaschine.rüstenStundenProTag=new WertEinheit(rüstenStundenProTag);
			zielMaschine.schrottwert=schrottwert;
			zielMaschine.sonstigeKostenJahr=sonstigeKostenJahr;
			zielMaschine.sonstigeKostenStundeBearbeiten=sonstigeKostenStundeBearbeiten;
			zielMaschine.sonstigeKostenStundeRüsten=sonstigeKostenStundeRüsten;
			zielMaschine.status=status;
			zielMaschine.stromBearbeiten=stromBearbeiten;
			zielMaschine.stromRüsten=stromRüsten;
			zielMaschine.typ=typ;
			zielMaschine.untertyp=untertyp;
			zielMaschine.user=Benutzerverwaltung.User.Current;
			zielMaschine.werkbereich=werkbereich;
			zielMaschine.wiederbeschaffungskosten=wiederbeschaffungskosten;
			zielMaschine.zinssatz=zinssatz;
			zielMaschine.langBeschr=new MehrsprachenText(LangBeschreibung);
			zielMaschine.langBeschr.Save();
			zielMaschine.anlagenGut=anlagenGut;
		}

		public ArrayList AbwesenheitLoad()
		{
			// Converts each message from today onwards into an absence whose date fields are set
			// only where the message has that boundary; results are not cached here.
			ArrayList abwesenheiten=new ArrayList();

			foreach(Meldung m in Meldung.GetAlleMeldungen(new ZephirDate(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate()), RessourcenHeaderID))
			{
				Betriebskalender.EinsatzPlanung.AbwesenheitObj abw= new Betriebskalender.EinsatzPlanung.AbwesenheitObj();
				abw.AbwesenheitVon = m.DatetimeVon;
				abw.AbwesenheitBis = m.DatetimeBis;
				if(m.DatetimeVon != null)
					abw.AbwZeitVon = m.DatetimeVon.Date;
				if(m.DatetimeBis != null)
					abw.AbwZeitBis = m.DatetimeBis.Date;
				abwesenheiten.Add(abw);
			}
			return abwesenheiten;
		}

		/// <summary>
		/// Lists the shift-model history of this machine with model name, entry and exit dates and
		/// starting shift, keyed by MaschinenID. Because of the WHERE conditions, a row appears
		/// only for a history entry with a matching model and starting shift.
		/// </summary>
		public DatabaseLibrary.ZephirDataTable DataTablelvSchichtModell()
		{
			string sql="SELECT ";
			sql+="Maschine.maschinenID, Maschine.SchichtModellSetID, SchichtModell.AModellNummer, SchichtModell.aBezeichnung, SchichtModell.SchichtModellID, SchichtModellHistorySet.SchichtModellHistorySetID, SchichtModellHistorySet.Eintrittsdatum, SchichtModellHistorySet.Austrittsdatum, ";
			sql+="Betriebskalender.aBezeichnung as Anfangsschicht, SchichtModellHistorySet.AnfangsschichtID ";
			sql+="FROM Maschine LEFT JOIN SchichtModellHistorySet ON Maschine.SchichtModellSetID = SchichtModellHistorySet.SchichtModellSetID, SchichtModell, Betriebskalender ";
			sql+="WHERE SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID AND SchichtModellHistorySet.AnfangsschichtID = Betriebskalender.BetriebskalendarID AND Maschine.maschinenID = " + maschinenID;
			ZephirDataTable dt=new DatabaseLibrary.ZephirDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, "Maschine", sql, new ColumnDescriptor[]{new ColumnDescriptor("aBezeichnung", "string"), new ColumnDescriptor("Eintrittsdatum", "ZephirDate"), new ColumnDescriptor("Austrittsdatum", "ZephirDate"), new ColumnDescriptor("Anfangsschicht", "string"), new ColumnDescriptor("SchichtModellID", "int")}, new string[]{"MaschinenID"});
			zpObjekt=null; //um Neustart der Abfrage zu gewährleisten
			return dt;
		}

		/// <summary>
		/// All writes share one transaction. The empty-number check throws inside it and is rolled
		/// back by the ApplicationException handler.
		/// </summary>
		public void Save()
		{
			try
			{	
				dbConn.BeginTransaction();
				if (string.IsNullOrEmpty(nummer))
					throw new ApplicationException(Sprachtools.Translate("Nummer darf nicht leer sein."));
				
				// Saved first so that the long text has an ID for the LangtextID column below.
				if(langBeschr != null)
					langBeschr.Save();
				ArrayList param=new ArrayList();
				param.Add(new Parameter("aSerienNummer", serienNummer));
				param.Add(new Parameter("UnterTypID", UnterTyp.StrukturID));
				param.Add(new Parameter("KostenstelleID", kst));
				param.Add(new Parameter("aBemerkungHistory", BeschreibungHistoryRTF));
				param.Add(new Parameter("aBemerkung", BeschreibungRTF));
				param.Add(new Parameter("aSerienNummer", serienNummer));
				param.Add(new Parameter("fpLaufzeitTageProJahr", laufzeitTageProJahr.Wert));
				param.Add(new Parameter("fpRuestenStundenProTag", rüstenStundenProTag.Wert));
				param.Add(new Parameter("fpBearbeitenStundenProTag", bearbeitenStundenProTag.Wert));
				param.Add(new Parameter("fpFlaechenBedarf", flächenBedarfQm.Wert));
				param.Add(new Parameter("fpStromRuesten", stromRüsten));
				param.Add(new Parameter("fpStromBearbeiten", stromBearbeiten));
				param.Add(new Parameter("fpSonstKostenStundeRuesten", sonstigeKostenStundeRüsten));
				param.Add(new Parameter("fpSonstKostenStundeBearbeiten", sonstigeKostenStundeBearbeiten));
				param.Add(new Parameter("fpSonstKostenJahr", sonstigeKostenJahr));
				param.Add(new Parameter("fpInstandhaltungKostenJahr", instandhaltungKostenJahr));
				param.Add(new Parameter("anlagenGutID", anlagenGut));
				param.Add(new Parameter("bArchiv", bArchiv));
				param.Add(new Parameter("dateStillgelegt", datumStilllegung));

				param.Add(new Parameter("NutzungsdauerKalkulatorisch", nutzungsdauerKalkulatorisch));
				param.Add(new Parameter("NutzungsdauerBilanziell", nutzungsdauerBilanziell));
				param.Add(new Parameter("Anschaffungsjahr", anschaffungsjahr));
				param.Add(new Parameter("fpAnschaffungskosten", anschaffungskosten));
				param.Add(new Parameter("fpWiederbeschaffungskosten", wiederbeschaffungskosten));
				param.Add(new Parameter("fpSchrottwert", schrottwert));
				param.Add(new Parameter("fpZinssatz", zinssatz));
				if (LangBeschreibung != null)
					param.Add(new Parameter("LangtextID", langBeschr.ID));
				Parameter[] parameter = new Parameter[param.Count];
				param.CopyTo(parameter);
				
				// The Maschine row, the detail row and the header row are written in this order;
				// the header takes the number, name, status, type and area.
				dbConn.UpdateValues("Maschine", "MaschinenID = " + maschinenID, parameter);

				dbConn.UpdateValues("RessourcenDetaildatensatz", "RessourcenDetailID = "+detailDatensatzID, 
						new Parameter("eStatus", StatusRessource), new Parameter("fpKostenFix",Kostenobjekt.KostenFix),
						new Parameter("fpRuestkosten",Kostenobjekt.KostenTA), new Parameter("fpStueckkosten",Kostenobjekt.KostenTSMasch));
				dbConn.UpdateValues("RessourcenHeader", "RessourcenHeaderID = " + headerID,
					new Parameter("RessourcenID", ID), new Parameter("aBezeichnung", bezeichnung), 
					new Parameter("amatchCode", matchCode), new Parameter("aNummer", Nummer),	new Parameter("eStatus", ressourcenStatus), 
					new Parameter("TypID", Typ.StrukturID), new Parameter("werkbereichID", Werkbereich));

				if(wartung != null)
					wartung.Save();

				// Records the modification on the header row through the locker before the commit.
				rowLocker.Modify();

				Savebild();
				dbConn.Commit();
				// History is written only after the commit, and the flags are cleared only when
				// all steps have succeeded.
				History.Save();
				isnew=false;
				modified=false;
			}
			catch (ZephirDuplicateEntryException)
			{
				dbConn.Rollback();
				// A duplicate key is reported as a machine number already in use.
				throw new ApplicationException(Sprachtools.Translate("Die Maschinennummer ist bereits vergeben.\nBitte wählen Sie eine andere aus."));
			}
			catch (ZephirIllegalOperationException e)
			{
				dbConn.Rollback();
				throw new ApplicationException(e.Message);
			}
			catch(ApplicationException ae)
			{
				dbConn.Rollback();
				throw ae;
			}
			catch(Exception)
			{
				dbConn.Rollback();
				// Any other exception is replaced by a generic save error, and the original
				// message is lost.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern aufgetreten."));
			}
		}

		private void Savebild()
		{
			// Skipping the write for a picture that was never loaded keeps the stored blob from
			// being overwritten with null.
			if(bildGeladen)
				dbConn.WriteBlob("Maschine_Bild", "blobBild", "MaschineID", ID, imageData);
		}

		public override string ToString()
		{
			return Bezeichnung;
		}

		public void Delete()
		{
			// Called before the transaction and outside the try, so a lock conflict reaches the
			// caller with its own message.
			QueryEditmode();
			try
			{
				dbConn.BeginTransaction();
				// A machine still referenced by a pool assignment is refused; the catch below
				// replaces that message with the generic one.
				if(System.Convert.ToInt32(dbConn.gettext("SELECT COUNT(*) FROM poolZuo WHERE ressourcenHeaderID = "+RessourcenHeaderID))>0)
					throw new ZephirConstraintException(Sprachtools.Translate("Die Maschine wird noch in einem Maschinenpool verwende."));
				dbConn.DeleteRow("Maschine", "MaschinenID=" + ID);
				dbConn.DeleteRow("Ressourcendetaildatensatz", "RessourcenDetailID=" + detailDatensatzID);
				dbConn.DeleteRow("Wartungsdaten", "WartungID=" + wartungID);
				dbConn.DeleteRow("RessourcenHeader", "RessourcenHeaderID=" + headerID);
				// Runs inside the same transaction, so a failure there rolls back the row
				// deletions too.
				DeleteSchichtModellSetUndHistory();
				isnew=false;
				deleted=true;
				modified=false;
				dbConn.Commit();
				// History is removed only after the deletion has been committed.
				History.Delete();
			}
			catch(Exception)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet."));
			}
		}
		public void MaschineStillegen()
		{
			// Keeps the shutdown date set by the caller, because QueryEditmode reloads and would
			// overwrite it with the stored value.
			ZephirDate datum = datumStilllegung;
			QueryEditmode();
			datumStilllegung = datum;
			try
			{
				dbConn.BeginTransaction();
				// Writes only the archive flag and the shutdown date to the Maschine row, without
				// going through Save or the history.
				dbConn.UpdateValues("Maschine", "MaschinenID = " + maschinenID,
					new Parameter("bArchiv", true),
					new Parameter("dateStillgelegt", datumStilllegung.Date));
				dbConn.Commit();

			}
			catch(Exception)
			{
				dbConn.Rollback();
				throw new ApplicationException("Die Maschine konnte nicht stillgelegt werden.");
			}
		}

		private void DeleteSchichtModellSetUndHistory()
		{
			try
			{
				// History rows go first, then the set that they refer to; errors are reported with
				// the generic still-in-use message.
				dbConn.DeleteMultipleRows("SchichtModellHistorySet", "SchichtModellSetID = " + schichtmodellsetID);
				dbConn.DeleteRow("SchichtModellSet", "SchichtModellSetID = " + schichtmodellsetID);
			}
			catch(Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet."));
			}
		}

		public void SchichtModellLoeschen(int schichtModellHistorySetID)
		{			
			QueryEditmode();
			try
			{
				// Deletes the history entry directly without a transaction of its own, after edit
				// mode has been granted.
				dbConn.DeleteRow("SchichtModellHistorySet", "SchichtModellHistorySetID = " + schichtModellHistorySetID);
				isnew=false;
				deleted=false;
				modified=false;
			}
			catch(Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet."));
			}
		}


		/// <summary>
		/// False without maintenance data or without any Wartung message, and also while the last
		/// one has no end, meaning it is still running. Otherwise maintenance is due once the end
		/// day plus WartungNachWochen weeks has passed; with an end on day D and 4 weeks, it is due
		/// from midnight of D plus 28 days.
		/// </summary>
		public bool WartungFällig()
		{
			if(Wartungsdaten != null)
			{
				Meldung m = Meldung.GetLastMeldung(PPS.Enumerations.MeldungsTyp.Wartung, RessourcenHeaderID);
				if(m != null && m.DatetimeBis == null)
					return false;
				else if(m != null)
				{
					DateTime bisDatum = m.DatetimeBis.Date;
					if(bisDatum.AddDays(Wartungsdaten.WartungNachWochen * 7) <= Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime())
							return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Same rule as WartungFällig, applied to the last Inspektion message and
		/// InspektionNachWochen.
		/// </summary>
		public bool InspektionFällig()
		{
			if(Wartungsdaten != null)
			{
				Meldung m = Meldung.GetLastMeldung(PPS.Enumerations.MeldungsTyp.Inspektion, RessourcenHeaderID);
				if(m != null && m.DatetimeBis == null)
					return false;
				else if(m != null)
				{
					DateTime bisDatum = m.DatetimeBis.Date;
					if(bisDatum.AddDays(Wartungsdaten.InspektionNachWochen * 7) <= Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime())
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Rereads the three cost values of the detail row into the existing cost object,
		/// overwriting unsaved edits, and returns that same instance.
		/// </summary>
		public Kostenobjekt GetNeueKostenAusStamm()
		{
			if(dbConn==null)
				dbConn=Benutzerverwaltung.User.Current.Datenbankverbindung;

			string sql;
			sql="select * from Ressourcendetaildatensatz where RESSOURCENDETAILID = " + detailDatensatzID;

			using(IDataReaderEx idr=dbConn.getResultReaderEx(sql))
			{
				if(!idr.Read())
					throw new ApplicationException(Sprachtools.Translate("Daten konnten nicht erneut abgerufen werden."));
				this.kostenobjekt.KostenTA=idr.GetDecimal("fpRuestkosten");
				this.kostenobjekt.KostenTSMasch=idr.GetDecimal("fpStueckkosten");
				this.kostenobjekt.KostenFix=idr.GetDecimal("fpKostenFIX");
			}
			return kostenobjekt;
		}
		#region ILockableDatensatz Members

		public void SetModified()
		{
			this.modified=true;
		}

		public void Reject()
		{
			// A new record is deleted, removing the rows its constructor inserted; otherwise edit
			// mode is left. If Delete throws, History.Reject is not reached.
			if (isnew) Delete();
				else
			{LeaveEditmode(); modified=false;}
			History.Reject();
		}

		#endregion

		private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(Benutzerverwaltung.User.Current, "RessourcenHeader", "RessourcenHeaderID", headerID);
		}
		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(Benutzerverwaltung.User.Current, "RessourcenHeader", "RessourcenHeaderID", headerID);
		}
		/// <summary>
		/// Carries the version hash read by Load, so the locker can tell whether the header row has
		/// changed since the record was read.
		/// </summary>
		private DataRowLocker CreateRowVersionInfo(ulong versionHash)
		{
			return new DataRowLocker(Benutzerverwaltung.User.Current, "RessourcenHeader", "RessourcenHeaderID", headerID, versionHash);
		}
		#region ILockableDatensatz Members

		/// <summary>
		/// On success the record is reloaded, so editing starts from the current database state.
		/// False means that the locker refused without an exception; a lock held by another user
		/// becomes a message naming that user.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if(this.rowLocker.QueryEditmode())
				{
					Load(ID);
					return true;
				}
				else
					return false;
			}
			catch(EditmodeFailedException e)
			{
				throw new ApplicationException(Sprachtools.Translate("Die Maschine kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", new object[]{ e.User.VollName }));
			}
		}

		public void LeaveEditmode()
		{
			rowLocker.LeaveEditmode();
		}

		public bool Editiermodus
		{
			get
			{
				return rowLocker.Editiermodus;
			}
		}

		#endregion
		/// <summary>
		/// Unlike the public Wartungsdaten, this returns the field without loading it lazily and
		/// allows it to be replaced; Save then writes whatever object is assigned.
		/// </summary>
		Wartung IMeldung.Wartungsdaten
		{
			get
			{
				return wartung;
			}
			set
			{
				this.wartung=value;
			}
		}
	}
}
