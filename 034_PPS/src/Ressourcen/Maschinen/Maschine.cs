/*
 * Represents a machine resource whose data is spread over the Maschine, RessourcenDetailDatensatz
 * and RessourcenHeader tables, with extra rows in Wartungsdaten, SchichtModellSet and
 * SchichtModellHistorySet and a photo blob in Maschine_Bild. The parameterless constructor inserts
 * all of these rows and takes the edit lock in one transaction. The id and number constructors
 * read one joined row through Load. Many property setters log the old and new value through a
 * lazily created HistoryLogHelper before assigning. Save writes the fields back and saves the
 * history after the commit. Delete, MaschineStillegen and SchichtModellLoeschen first call
 * QueryEditmode, which takes the lock on the header row and reloads the record.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using Betriebskalender.EinsatzPlanung;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.LaufendeNummern;
using PPS.Planung;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using AnlagenBuchhaltung.AnlagenGüter;
using PPS.Planung.Technologien.Zeitplanung;
using PPS.Ressourcen.Meldungen;
using PPS.Enumerations;
using PPS.Konstanten;
using PPS.Planung.Technologien.Logging;
using PPS.Organisationseinheiten;

namespace PPS.Ressourcen.Maschinen
{
	/// <summary>
	/// Inherited fields such as nummer, kst, typ, kostenobjekt, zjBezeichnung and detailDatensatzID
	/// are written directly by the constructors, Load and Copy, which skips the overridden setters
	/// and so writes no history entries.
	/// </summary>
	public class Maschine : PPS.Betriebsmittel.AbstractDetaildatensatz, IRessourcenInterface, IMeldung, IKostenRessource
	{
		// ob im Leitstand
		public  bool imLeitstand;

		// private fields
		private	bool			deleted;
		/// <summary>
		/// True only for a record built by the parameterless constructor, until the first Save
		/// succeeds; Reject uses it to choose between deleting the rows and only leaving edit mode.
		/// </summary>
		private	bool			isnew;
		/// <summary>
		/// Set for a new record and by SetModified, and cleared by Save, Reject and
		/// SchichtModellLoeschen.
		/// </summary>
		private	bool			modified;

		private	User					user;
		private	DB_Connection			dbConn;
		/// <summary>
		/// Lock and version handle on the RessourcenHeader row. The new-record constructor creates
		/// it without a version hash, and every Load replaces it with one that carries the header's
		/// VersionHash.
		/// </summary>
		private	DataRowLocker			rowLocker;

		/// <summary>
		/// Primary key of the Maschine row. It is separate from headerID (RessourcenHeader) and
		/// detailDatensatzID (RessourcenDetailDatensatz), and each of these keys addresses a
		/// different table.
		/// </summary>
		private	int						maschinenID;
		private string					serienNummer;
		/// <summary>
		/// Zero means there is no maintenance row, and Wartungsdaten then returns null; the wartung
		/// object stays null until it is first read or set through IMeldung.
		/// </summary>
		private int						wartungID;
		private Wartung					wartung;
		private byte[]					imageData;
		/// <summary>
		/// Zero means no long text is linked; for a loaded machine LangBeschreibung then stays
		/// null.
		/// </summary>
		private int						langtextID;
		private LaufnummerAlpha			lfdnr;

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

		private int nutzungsdauerKalkulatorisch;
		private int nutzungsdauerBilanziell;
		private int anschaffungsjahr;
		private decimal anschaffungskosten;
		private decimal wiederbeschaffungskosten;
		private decimal schrottwert;
		private decimal zinssatz;

		//Maschinenstillstandpunkt
		private bool bArchiv;					    //ob sie stillgelegt wird oder nicht

		/// <summary>
		/// Changes only the in-memory flag. Save later writes it to bArchiv, while
		/// MaschineStillegen writes true to the database without touching this flag.
		/// </summary>
		public bool MaschineStillgelegt
		{ 
			get{return this.bArchiv;}
			set{this.bArchiv = value;}
		}
		

		private ZephirDate datumStilllegung;//ab wann Maschine in Archiv verschoben wird

		/// <summary>
		/// MaschineStillegen reads this value when it writes the shutdown, so set it before calling
		/// that method.
		/// </summary>
		public ZephirDate DatumStillegung
		{ 
			get{return this.datumStilllegung;}
			set{this.datumStilllegung = value;}
		}


		private Anlagengut anlagenGut;
		/// <summary>
		/// A change from one asset to another is logged with both names. Adding or removing an
		/// asset is logged with the extra false argument, and a removal records two empty strings
		/// instead of the old name. A change from null to null logs nothing.
		/// </summary>
		public Anlagengut AnlagenGut
		{ 
			get{return anlagenGut;}
			set{ 
				if(this.anlagenGut != null && value != null)
				{
					// The getter still returns the old asset here because the field is only
					// overwritten at the end of the setter.
					this.History.AddEntry(new HistoryCheckEntry(this.AnlagenGut.Bezeichnung, value.Bezeichnung, MaschinenKonstanten.ANLAGENGUT_PROPNAME));
				}
				else if(this.anlagenGut == null && value != null)
				{
					this.History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, MaschinenKonstanten.ANLAGENGUT_PROPNAME), false);
				}
				else if(this.anlagenGut != null && value == null)
				{
					this.History.AddEntry(new HistoryCheckEntry("", "", MaschinenKonstanten.ANLAGENGUT_PROPNAME), false);
				}
				this.anlagenGut = value;			
			}
		}

		/// <summary>
		/// This setter and the cost setters below all pass the current value before they assign, so
		/// each history entry holds the previous and the new value under its own property-name
		/// constant.
		/// </summary>
		public WertEinheit LaufzeitTageProJahr
		{ 
			get{return this.laufzeitTageProJahr;}
			set
			{
				this.History.AddEntry(new HistoryCheckEntry(this.laufzeitTageProJahr, value, MaschinenKonstanten.LAUFZEIT_PROPNAME));
				this.laufzeitTageProJahr = value;
			}
		}

		public WertEinheit RüstenStundenProTag
		{ 
			get{return this.rüstenStundenProTag;}
			set
			{
				this.History.AddEntry(new HistoryCheckEntry(this.rüstenStundenProTag, value, MaschinenKonstanten.RUESTZEIT_PROPNAME));
				this.rüstenStundenProTag = value;
			}
		}

		public WertEinheit BearbeitenStundenProTag
		{ 
			get{return this.bearbeitenStundenProTag;}
			set
			{
				this.History.AddEntry(new HistoryCheckEntry(this.bearbeitenStundenProTag, value, MaschinenKonstanten.BEARBZEIT_PROPNAME));
				this.bearbeitenStundenProTag = value;
			}
		}

		public WertEinheit FlächenBedarfQm
		{ 
			get{return flächenBedarfQm;}
			set
			{
				this.History.AddEntry(new HistoryCheckEntry(this.flächenBedarfQm, value, MaschinenKonstanten.FBEDARF_PROPNAME));
				this.flächenBedarfQm = value;
			}
		}

		public decimal StromRüsten
		{ 
			get{return this.stromRüsten;}
			set
			{
				this.History.AddEntry(new HistoryCheckEntry(this.stromRüsten, value, MaschinenKonstanten.STROMRUESTEN_PROPNAME));
				this.stromRüsten = value;
			}
		}

		public decimal StromBearbeiten
		{ 
			get{return this.stromBearbeiten;}
			set
			{
				this.History.AddEntry(new HistoryCheckEntry(this.stromBearbeiten, value, MaschinenKonstanten.STROMBEARB_PROPNAME));
				this.stromBearbeiten = value;
			}
		}

		public decimal SonstigeKostenStundeRüsten
		{ 
			get{return this.sonstigeKostenStundeRüsten;}
			set
			{
				this.History.AddEntry(new HistoryCheckEntry(this.sonstigeKostenStundeRüsten, value, MaschinenKonstanten.SONSTKOSTEN_RUESTEN_PROPNAME));
				this.sonstigeKostenStundeRüsten = value;
			}
		}
		public decimal SonstigeKostenStundeBearbeiten
		{ 
			get{return this.sonstigeKostenStundeBearbeiten;}
			set
			{
				this.History.AddEntry(new HistoryCheckEntry(this.SonstigeKostenStundeBearbeiten, value, MaschinenKonstanten.SONSTKOSTEN_BEARB_PROPNAME));
				this.sonstigeKostenStundeBearbeiten = value;
			}
		}

		public decimal SonstigeKostenJahr
		{ 
			get{return this.sonstigeKostenJahr;}
			set
			{
				this.History.AddEntry(new HistoryCheckEntry(this.sonstigeKostenJahr, value, MaschinenKonstanten.SONSTKOSTEN_FIX_PROPNAME));
				this.sonstigeKostenJahr = value;
			}
		}

		public decimal InstandhaltungKostenJahr
		{ 
			get{return this.instandhaltungKostenJahr;}
			set
			{
				this.History.AddEntry(new HistoryCheckEntry(this.instandhaltungKostenJahr, value, MaschinenKonstanten.INSTANDKOSTEN_PROPNAME));
				this.instandhaltungKostenJahr = value;
			}
		}


		/// <summary>
		/// The depreciation values from here to Zinssatz are assigned without history entries,
		/// unlike the capacity and cost values above.
		/// </summary>
		public int NutzungsdauerKalkulatorisch
		{ 
			get{return this.nutzungsdauerKalkulatorisch;}
			set{this.nutzungsdauerKalkulatorisch = value;}
		}

		public int NutzungsdauerBilanziell
		{ 
			get{return this.nutzungsdauerBilanziell;}
			set{this.nutzungsdauerBilanziell = value;}
		}

		public int Anschaffungsjahr
		{ 
			get{return this.anschaffungsjahr;}
			set{this.anschaffungsjahr = value;}
		}

		public decimal Anschaffungskosten
		{ 
			get{return this.anschaffungskosten;}
			set{this.anschaffungskosten = value;}
		}

		public decimal Wiederbeschaffungskosten
		{ 
			get{return this.wiederbeschaffungskosten;}
			set{this.wiederbeschaffungskosten = value;}
		}

		public decimal Schrottwert
		{ 
			get{return this.schrottwert;}
			set{this.schrottwert = value;}
		}

		public decimal Zinssatz
		{ 
			get{return this.zinssatz;}
			set{this.zinssatz = value;}
		}

		/// <summary>
		/// A machine always reports false here.
		/// </summary>
		public bool IsHumanRessource
		{
			get
			{
				return false;
			}
		}

		private PPS.Organisationseinheiten.Werkbereich werkbereich;
		private int werkbereichID;
		/// <summary>
		/// Resolved lazily from werkbereichID and cached. If the record no longer exists, the id is
		/// reset to zero, so later reads skip the query and return null.
		/// </summary>
		public PPS.Organisationseinheiten.Werkbereich Werkbereich
		{
			get
			{
				if(werkbereich == null && DatensatzToolkit.IsValidID(werkbereichID))
				{
					try
					{
						werkbereich = Werkbereich.GetWerkbereich(werkbereichID);
					}
					catch(DatabaseLibrary.Base.ZephirRecordNotFoundException)
					{
						// werkbereich existiert nicht mehr.
						werkbereichID = 0;
					}
				}
				return werkbereich;
			}
			set
			{
				// The old area is read through the getter before the id changes. The cache is then
				// cleared and the getter reloads by the new id, so the history compares what the
				// database resolves, not the object that was passed in. If the new area's record
				// is gone, neu is null and an empty name is logged.
				Werkbereich old = Werkbereich;
				werkbereichID = DatensatzToolkit.GetNullSafeID(value);
				werkbereich = null;
				Werkbereich neu = Werkbereich;
				this.History.AddEntry(new HistoryCheckEntry(old == null ? "" : old.Bereich.Bezeichnung, neu == null ? "" : neu.Bereich.Bezeichnung, MaschinenKonstanten.PROPERTYNAME_WERKBEREICH));
			}
		}

		/// <summary>
		/// Key of the RessourcenHeader row. Reports, pool assignments, the row lock and the status
		/// update all address the machine by this key.
		/// </summary>
		private int headerID;
		public int RessourcenHeaderID
		{
			get{return this.headerID;}
		}

		public StrukturTyp StrukturTyp
		{
			get{return StrukturTyp.Maschine;}
		}

		private MehrsprachenText langBeschr;
		public MehrsprachenText LangBeschreibung
		{
			get
			{
				// A new machine gets an empty MehrsprachenText in the constructor. A loaded
				// machine with langtextID zero gets null, and Save then leaves LangtextID out of
				// its update.
				if(this.langBeschr == null && langtextID != 0)
				{
					langBeschr = new MehrsprachenText(langtextID);
				}
				return langBeschr;
			}
		}

		private ZeitPlanungObjekt zpObjekt;
		/// <summary>
		/// Created once for each instance; DataTablelvSchichtModell sets the field back to null so
		/// that the next read builds a new object.
		/// </summary>
		public override ZeitPlanungObjekt ZeitPlanungObjekt
		{
			get
			{
				if(this.zpObjekt == null)
				{
					this.zpObjekt = new ZeitPlanungObjekt(this);
				}

				return this.zpObjekt;
			}
		}


		/// <summary>
		/// Reading the status re-evaluates it against the database server's time. If the result
		/// differs, the getter writes it to RessourcenHeader.eStatus in its own transaction, so
		/// even a read can reach the database and throw ApplicationException.
		/// </summary>
		public PPS.Enumerations.RessourcenStatus StatusRessource
		{
			get
			{
				bool keineAktiveMeldung = true;
				bool statusGeändert = false;
				DateTime jetzt = User.Current.Datenbankverbindung.GetDateTime();
				// Status muss inzwischen auch noch einem Check unterzogen werden
				// Ist die Maschine inzwischen Gesperrt? Dann muss das jetzt berücksichtigt werden.

				if(this.AlleMeldungen.Count > 0)
				{
					// The first report whose period contains the current time makes the status
					// Gesperrt and ends the loop. Only the date parts are compared: a report
					// starting later today already counts from midnight, and one ending later
					// today has already stopped counting since midnight.
					foreach(Meldung meldung in this.AlleMeldungen)
					{
						//Bewegt sich DateTime.Now im Bereich der Meldung?
						if(jetzt > meldung.DatetimeVon.Date)
						{
							// A report with no end date stays active until it is closed.
							if(meldung.DatetimeBis == null || jetzt < meldung.DatetimeBis.Date)
							{
								if(ressourcenStatus != RessourcenStatus.Gesperrt)
								{
									ressourcenStatus = RessourcenStatus.Gesperrt;
									statusGeändert = true;
								}
								keineAktiveMeldung = false;
								break;
							}
						}
					}
				}
				else
				{
					keineAktiveMeldung = true;
				}

				// keineAktiveMeldung stays true here when the loop found no active report, including when
				// there are no reports at all.
				if(keineAktiveMeldung == true && (ressourcenStatus == RessourcenStatus.Gesperrt || ressourcenStatus == RessourcenStatus.Reparatur || ressourcenStatus == RessourcenStatus.Wartung))
				{
					// war mal gesperrt und wieder ok
					RessourcenChecker rch = new RessourcenChecker(jetzt, this);

					// Gesperrt, Reparatur or Wartung with no active report falls back to InProd
					// when RessourcenChecker finds the machine scheduled at this moment, and
					// otherwise to Frei.
					if(rch.InPoduktion(jetzt))
					{
						// Maschine ist schon vergeben
						ressourcenStatus = RessourcenStatus.InProd;
					}
					else
					{
						// status wieder neutral
						ressourcenStatus = RessourcenStatus.Frei;
					}
					statusGeändert = true;
				}
				else if(ressourcenStatus == RessourcenStatus.Frei || ressourcenStatus == RessourcenStatus.InProd)
				{
					// war ok
					RessourcenChecker rch = new RessourcenChecker(jetzt, this);

					// Frei and InProd are only swapped when the scheduling check disagrees with
					// the stored status. Any other status that has no active report is left as it
					// is.
					bool vergeben = rch.InPoduktion(jetzt);
					if(vergeben && ressourcenStatus == RessourcenStatus.Frei)
					{
						ressourcenStatus = RessourcenStatus.InProd;
						statusGeändert = true;
					}
					else if(!vergeben && ressourcenStatus == RessourcenStatus.InProd)
					{
						ressourcenStatus = RessourcenStatus.Frei;
						statusGeändert = true;
					}
				}

				// The update keys on headerID and stores the status ID only when a change was
				// found above.
				if (statusGeändert)
				{							
					try
					{
						this.dbConn.BeginTransaction();
						
						this.dbConn.UpdateValues("RessourcenHeader", "RessourcenHeaderID = " + headerID.ToString(),
							new Parameter("eStatus", this.ressourcenStatus.ID));
						
						this.dbConn.Commit();
					}
					catch (Exception e)
					{
						this.dbConn.Rollback();
						// Callers receive only the message, wrapped in an ApplicationException.
						throw new ApplicationException(e.Message);
					}
				}

				return ressourcenStatus;
			}
			set
			{
				// No history entry is written while the previous status is null. Load assigns
				// through this setter while History is disabled.
				if(ressourcenStatus != null)
				{
					History.AddEntry(new HistoryCheckEntry(this.ressourcenStatus.Bezeichnung, value.Bezeichnung, Konstanten.Konstanten.STATUS_PROPNAME));
				}
				this.ressourcenStatus = value;
			}
		}

		/// <summary>
		/// The setter reports the number change through AendereNummer and then writes the inherited
		/// nummer field directly; the getter returns the base Nummer.
		/// </summary>
		public string MaschinenNummer
		{
			get{return Nummer;}
			set{
				History.AendereNummer(this.Nummer, value);
				nummer = value;
			}
		}

		public string SerienNummer
		{
			get{return serienNummer;}
			set
			{
				this.History.AddEntry(new HistoryCheckEntry(this.serienNummer, value, Konstanten.Konstanten.SERIENNUMMER_PROPNAME));
				this.serienNummer = value;
			}
		}

		/// <summary>
		/// The description overrides only add a history entry before delegating to the base; Load
		/// assigns through them while History is disabled.
		/// </summary>
		public override string BeschreibungRTF
		{
			get{return base.BeschreibungRTF;}
			set
			{
				this.History.AddEntry(new HistoryCheckEntry(base.BeschreibungRTF, value, Konstanten.Konstanten.BEMERK_PROPNAME));
				base.BeschreibungRTF = value;
			}
		}

		public override string BeschreibungHistoryRTF
		{
			get{return base.BeschreibungHistoryRTF;}
			set
			{
				this.History.AddEntry(new HistoryCheckEntry(base.BeschreibungHistoryRTF, value, Konstanten.Konstanten.BEMERKHIST_PROPNAME));
				base.BeschreibungHistoryRTF = value;
			}
		}

		/// <summary>
		/// Set once the photo has been read from the database or assigned, and Savebild writes the
		/// blob only while it is true.
		/// </summary>
		private bool bildGeladen;
		/// <summary>
		/// The first read calls LoadBild. Assigning a value marks the photo loaded, so the next
		/// Save writes the assigned array, including a null.
		/// </summary>
		public byte[] ImageData
		{
			get
			{
				if(!bildGeladen)
				{
					LoadBild();
				}
				return imageData;
			}
			set
			{
				imageData = value;
				bildGeladen = true;
			}
		}

		private int schichtmodellsetID;
		public int SchichtModellSetID
		{
			get{return schichtmodellsetID;}
		}

		/// <summary>
		/// Cached report list used by StatusRessource; assigning null forces a reload on the next
		/// read.
		/// </summary>
		private List<Meldung> alleMeldungen;
		/// <summary>
		/// Fetched once with null as the date argument, unlike AbwesenheitLoad, which passes the
		/// current database date.
		/// </summary>
		public List<Meldung> AlleMeldungen
		{
			get
			{
				if(this.alleMeldungen == null)
				{
					this.alleMeldungen = Meldung.GetAlleMeldungen(null, this.RessourcenHeaderID);
				}

				return this.alleMeldungen;
			}
			set{this.alleMeldungen = value;}
		}

		/// <summary>
		/// Loads the Wartung row by wartungID on first access and keeps it; returns null while
		/// wartungID is zero.
		/// </summary>
		public override Wartung Wartungsdaten
		{
			get
			{
				if(wartung != null)
					return wartung;
				if(wartungID != 0)
					return wartung = new Wartung(wartungID);
				return null;
			}
		}

		/// <summary>
		/// Liste aller Abwesenheiten einer Ressource
		/// </summary>
		private List<AbwesenheitObj> abwesenheitListe;
		/// <summary>
		/// Built once from AbwesenheitLoad and not refreshed for the rest of the instance's life.
		/// </summary>
		public override List<AbwesenheitObj> AbwesenheitListe
		{
			get
			{
				if(this.abwesenheitListe == null)
				{
					this.abwesenheitListe = this.AbwesenheitLoad();
				}

				return this.abwesenheitListe;
			}
		}

		public int ID
		{
			get { return maschinenID; }
		}

		#region IDatensatz Members
		public bool IsNew
		{
			get { return isnew; }
		}

		public bool Deleted
		{
			get { return deleted; }
		}

		public bool Modified
		{
			get { return modified; }
		}
		#endregion
		public override string Bezeichnung
		{
			get
			{
				return base.Bezeichnung;
			}
			set
			{
				History.AddEntry(new HistoryCheckEntry(base.Bezeichnung, value, Konstanten.Konstanten.BEZ_PROPNAME));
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
				History.AddEntry(new HistoryCheckEntry(base.MatchCode, value, Konstanten.Konstanten.MATCHCODE_PROPNAME));
				base.MatchCode = value;
			}
		}

		/// <summary>
		/// The old cost centre name is read from the inherited kst field before base.KST replaces
		/// it. A change from null to null logs nothing.
		/// </summary>
		public override FiBuModul.Kostenstelle.Kostenstelle KST
		{
			get
			{
				return base.KST;
			}
			set
			{
				// Zunächst der Sonderfall, dass neu gesetzt wird.
				if(this.kst != null && value == null)
				{
					// Removing the cost centre logs two empty strings, like the asset setter.
					History.AddEntry(new HistoryCheckEntry("", "" , MaschinenKonstanten.KST_PROPNAME), false);
				}
				else if(this.kst == null && value != null)
				{
					History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, MaschinenKonstanten.KST_PROPNAME), false);
				}
				else 
				if(this.kst != null && value != null)
				{
					History.AddEntry(new HistoryCheckEntry(this.kst.Bezeichnung, value.Bezeichnung, MaschinenKonstanten.KST_PROPNAME));
				}
				base.KST = value;
			}
		}

		private PPS.Planung.Technologien.Logging.HistoryLogHelper histLogHelper;
		/// <summary>
		/// Created on first use and shared by all logging setters. Save, Delete and Reject finish
		/// it with Save, Delete and Reject after their own database work.
		/// </summary>
		public HistoryLogHelper History
		{
			get
			{
				if(histLogHelper == null)
				{
					this.histLogHelper = new HistoryLogHelper(this, HistoryTables.Maschine);
				}
				return this.histLogHelper;
			}
		}

		#region Constructors
		/// <summary>
		/// Constructing a new machine already inserts its rows and takes the edit lock, so
		/// discarding it requires Reject, which deletes the rows because isnew is true.
		/// </summary>
		public Maschine()
		{
			// für Vorlagebild
			this.bildGeladen = false;


			this.user				= User.Current;
			this.dbConn				= this.user.Datenbankverbindung;

			this.isnew				= true;
			this.modified			= true;

			this.kostenobjekt		= new Kostenobjekt();

			// Start values of 0.1 for the capacity quantities, each paired with its unit from
			// EinheitenTabelle.
			this.laufzeitTageProJahr			= new WertEinheit(0.1M, EinheitenTabelle.GetEinheitByID(14));
			this.rüstenStundenProTag			= new WertEinheit(0.1M, EinheitenTabelle.GetEinheitByID(13));
			this.bearbeitenStundenProTag		= new WertEinheit(0.1M, EinheitenTabelle.GetEinheitByID(13));
			this.flächenBedarfQm				= new WertEinheit(0.1M, EinheitenTabelle.GetEinheitByID(23)); // default 0,1 qm

			this.ressourcenStatus	= RessourcenStatus.Frei;

			this.langBeschr = new MehrsprachenText();

			// Auch Werkbereich verfügbar machen 
			this.werkbereich = Werkbereich.GetStandardwerkbereich();

			// Bezeichnung and MatchCode are held as ZJson texts tied to the current user's
			// language code.
			ISOcode iso = User.Current.ISO639_2B;
			this.zjBezeichnung = new ZJson(iso);
			this.zjMatchCode = new ZJson(iso);

			// Zunächst als neuer Datensatz	
			try 
			{
				this.dbConn.BeginTransaction();

				this.angelegtAm					= this.dbConn.GetDateTime();

				// The detail, Maschine, header, Wartungsdaten and SchichtModellSet rows are first
				// inserted to obtain generated IDs; the Maschine row is then updated with all the
				// foreign keys.
				this.detailDatensatzID			=
					this.dbConn.InsertValues_ID("RessourcenDetailDatensatz");

				this.typ						= new Struktur(User.Current, (int)StrukturTyp.Maschine);

				this.maschinenID				= this.dbConn.InsertValues_ID("Maschine");

				// Laufende Nummern beziehen: Kennung,TabelleMitNummerierung, SpaltenName in der Tabelle, ggf einschränkende Bedingung
				this.lfdnr						= new LaufnummerAlpha(NummerTyp.Maschine,"RessourcenHeader","aNummer","TypID = " + ((int)StrukturTyp.Maschine).ToString());
				// The running number drawn for machine headers becomes the initial number and is
				// stored with the header insert.
				this.nummer						= this.lfdnr.Nummer;
				this.headerID					=
					this.dbConn.InsertValues_ID("RessourcenHeader",
						new Parameter("dateAngelegtAm", angelegtAm),
						new Parameter("RessourcenID", maschinenID),
						new Parameter("aNummer", nummer),
						new Parameter("TypID", Typ.StrukturID));

				this.wartungID					= this.dbConn.InsertValues_ID("Wartungsdaten");

				// SchichtModellSet
				this.schichtmodellsetID			= this.dbConn.InsertValues_ID("SchichtModellSet");

				this.dbConn.UpdateValues("Maschine",
					"MaschinenID =" + maschinenID,
					new Parameter("WartungID", wartungID),
					new Parameter("DetailID", detailDatensatzID),
					new Parameter("RessourcenHeaderID", headerID),
					new Parameter("SchichtModellSetID", this.schichtmodellsetID));
			
				// setzt einen Schichteintrag auf 24 Stunden
				// erst muss mal die NextID geholt werden.
				int nextID = this.dbConn.NextAvailableID("SchichtModellHistorySet", "SchichtModellHistorySetID");
				string aSql = "INSERT INTO SchichtModellHistorySet (SchichtmodellhistorysetID, SchichtmodellsetID, SchichtmodellID, Eintrittsdatum, AnfangsschichtID) " +
					" VALUES (" + nextID.ToString() + "," + this.schichtmodellsetID.ToString() + "," + 1.ToString() + ",CURDATE()," + 1.ToString() + ")";

				this.dbConn.nonquery("update RessourcenHeader set RessourcenID =" + this.maschinenID.ToString() + " where RessourcenHeaderID =" + this.headerID.ToString());
				this.dbConn.nonquery(aSql);

				// When QueryEditmode obtains the lock it runs Load, which reads the rows just
				// inserted back over the same connection before the commit and replaces the fields
				// set above from them.
				this.rowLocker	= CreateDataRowLocker();
				QueryEditmode();

				this.dbConn.Commit();
			}
			catch (Exception e)
			{
				this.dbConn.Rollback();
				// Any failure rolls back every insert of this constructor; callers receive only
				// the message.
				throw new ApplicationException(e.Message);
			}
		}

		/// <summary>
		/// Loads by Maschine ID without taking the edit lock; throws ZephirRecordNotFoundException
		/// when no machine-type row matches.
		/// </summary>
		public Maschine(int id)
		{
			// für Vorlagebild
			this.bildGeladen = false;

			this.user	= User.Current;
			this.dbConn	= this.user.Datenbankverbindung;
			this.maschinenID = id;
			this.Load(id);
		}

		/// <summary>
		/// Looks up the machine ID through the header number and then loads it like the id
		/// constructor. If several rows match, the first one read is used.
		/// </summary>
		public Maschine(string maschinenNummer)
		{
			// für Vorlagebild
			this.bildGeladen = false;

			this.user	= User.Current;
			this.dbConn	= this.user.Datenbankverbindung;
			// Backslashes and single quotes are doubled so the number can be embedded as a literal.
			// A null number is searched as an empty string.
			using(IDataReaderEx rd = dbConn.getResultReaderEx("SELECT MaschinenID from Maschine a left join Ressourcenheader h on h.RessourcenHeaderID = a.ressourcenheaderId where aNummer='" + (maschinenNummer ?? "").Replace("\\", "\\\\").Replace("'", "''") + "'"))
			{
				// An unknown number throws the same not-found exception as Load.
				if(! rd.Read())
				{
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die Maschine wurde nicht gefunden."));
				}
				else
				{
					this.maschinenID = rd.GetInt32("MaschinenID");
				}
			}
			this.Load(maschinenID);
		}



		/// <summary>
		/// Switching on creates an empty static dictionary and switching off discards it;
		/// GetMaschine caches only while the dictionary exists.
		/// </summary>
		[Obsolete("NDOStyleCaching - function not supported any longer.")]
		public static bool CacheDataFromDB
		{
			get
			{
				return ht_cacheMaschine != null;
			}
			set
			{
				if(!value && ht_cacheMaschine != null)
					ht_cacheMaschine = null;
				if(value && ht_cacheMaschine == null)
					ht_cacheMaschine = new Dictionary<int, Maschine>();
			}
		}


		/// <summary>
		/// Static, so every caller in the process shares the cached instances and their unsaved
		/// in-memory changes.
		/// </summary>
		static Dictionary<int, Maschine> ht_cacheMaschine;
		/// <summary>
		/// Without a cache, each call builds and loads a new instance. With a cache, the first
		/// instance loaded for an id is returned on later calls.
		/// </summary>
		public static Maschine GetMaschine(int id)
		{
			if(ht_cacheMaschine == null)
				return new Maschine(id);	// gecachet wird nicht.
			if(ht_cacheMaschine.ContainsKey(id))
				return ht_cacheMaschine[id];
			Maschine maschine = new Maschine(id);
			if(ht_cacheMaschine != null && !ht_cacheMaschine.ContainsKey(id))
				ht_cacheMaschine.Add(id, maschine);
			return maschine;
		}

		/// <summary>
		/// Reads one joined row of Maschine, detail and header, limited to the machine structure
		/// type. History is disabled during the assignments, so setters such as BeschreibungRTF and
		/// StatusRessource record nothing. The version hash read here goes into a new row locker.
		/// </summary>
		private void Load(int id)
		{

			// by default on load mit JSON iso code ausstatten
			ISOcode iso = User.Current.ISO639_2B;
			this.zjBezeichnung = new ZJson(iso);
			this.zjMatchCode = new ZJson(iso);

			kostenobjekt = new	Kostenobjekt();
			ulong versionHash = 0;
			StringBuilder query = new StringBuilder();
			// The header's key, version hash, status and work area are read under alias names.
			// Maschine also has a RessourcenHeaderID column, and the detail row also has an
			// eStatus column.
			query.Append(@"Select m.*, d.*, h.*, h.RessourcenHeaderID as HeaderID, ");
			query.Append(@"h.VersionHash as vh, h.estatus as Status, h.werkbereichid as werkbereichID ");
			query.Append(@"from Maschine m, Ressourcendetaildatensatz d, RessourcenHeader h ");
			query.Append(@"where MaschinenID=");
			query.Append(id);
			query.Append(" and m.detailID = d.RessourcendetailID");
			query.Append(@" and h.RessourcenHeaderID = m.RessourcenHeaderID");
			query.Append(@" and h.TypID =");
			query.Append((int)StrukturTyp.Maschine);

			using(IDataReaderEx rd = dbConn.getResultReaderEx(query.ToString()))
			{
				if(!rd.Read())
				{
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die Maschine wurde nicht gefunden."));
				}
				else
				{
					this.zjBezeichnung.JSON = rd.GetString("aBezeichnung");
					this.zjMatchCode.JSON = rd.GetString("aMatchCode");

					History.Enabled = false;

					headerID					= rd.GetInt32("HeaderID");
					nummer						= rd.GetString("aNummer");
					
					BeschreibungRTF				= rd.GetString("aBemerkung");
					BeschreibungHistoryRTF		= rd.GetString("aBemerkungHistory");

					serienNummer				= rd.GetString("aSeriennummer");
					angelegtAm					= rd.GetDateTime("dateAngelegtAm");
					letzteÄnderung				= rd.GetZephirDate("dateLetzteAenderung");
					detailDatensatzID			= rd.GetInt32("DetailID");
					langtextID					= rd.GetNullsafeInt("LangtextID");
					typID						= rd.GetNullsafeInt("TypID");
					untertypID					= rd.GetNullsafeInt("UnterTypID");
					kstID						= rd.GetNullsafeInt("KostenstelleID");
					ktrID						= rd.GetNullsafeInt("KostentraegerID");
					kostenobjekt.KostenTS		= rd.GetDecimal("fpRuestkosten");
					kostenobjekt.KostenTPMasch	= rd.GetDecimal("fpStueckkosten");
					kostenobjekt.KostenFix		= rd.GetDecimal("fpKostenFIX");

					// Goes through the property setter; on a first load the previous status is
					// null, so no history entry would be written even with History enabled.
					StatusRessource				= RessourcenStatus.GetByID(rd.GetInt32("Status"));
					wartungID					= rd.GetNullsafeInt("WartungID");
					schichtmodellsetID			= rd.GetNullsafeInt("SchichtModellSetID");
					werkbereichID				= rd.GetNullsafeInt("werkbereichID");
					laufzeitTageProJahr			= new WertEinheit(rd.GetDecimal("fpLaufzeitTageProJahr"), EinheitenTabelle.GetEinheitByID(14));
					rüstenStundenProTag			= new WertEinheit(rd.GetDecimal("fpRuestenStundenProTag"), EinheitenTabelle.GetEinheitByID(13));
					bearbeitenStundenProTag		= new WertEinheit(rd.GetDecimal("fpBearbeitenStundenProTag"), EinheitenTabelle.GetEinheitByID(13));
					flächenBedarfQm				= new WertEinheit(rd.GetDecimal("fpFlaechenBedarf"), EinheitenTabelle.GetEinheitByID(23));
					stromRüsten					= rd.GetDecimal("fpStromRuesten");
					stromBearbeiten				= rd.GetDecimal("fpStromBearbeiten");
					sonstigeKostenStundeRüsten	= rd.GetDecimal("fpSonstKostenStundeRuesten");
					sonstigeKostenStundeBearbeiten = rd.GetDecimal("fpSonstKostenStundeBearbeiten");
					sonstigeKostenJahr			= rd.GetDecimal("fpSonstKostenJahr");
					instandhaltungKostenJahr	= rd.GetDecimal("fpInstandhaltungKostenJahr");
					this.datumStilllegung = DB_Connection.DBStringToZephirDate(rd["dateStillgelegt"]);
					this.bArchiv = rd.GetBoolean("bArchiv");
					imLeitstand					= rd.GetBoolean("bLeitstand");

					int anlgutid = rd.GetNullsafeInt("anlagenGutID");
					// The asset is loaded only when its id is non-zero and the asset module
					// licence count is above zero; otherwise anlagenGut keeps its previous value.
					if (anlgutid != 0 && CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.PPS_BasisModul_Anlagengüter) > 0)
						this.anlagenGut = new Anlagengut(anlgutid);

					// Abschreibung
					this.anschaffungsjahr		= rd.GetInt32("Anschaffungsjahr");
					this.anschaffungskosten		= rd.GetDecimal("fpAnschaffungskosten");
					this.wiederbeschaffungskosten = rd.GetDecimal("fpWiederbeschaffungskosten");
					this.nutzungsdauerKalkulatorisch = rd.GetInt32("NutzungsdauerKalkulatorisch");
					this.nutzungsdauerBilanziell = rd.GetInt32("NutzungsdauerBilanziell");
					this.schrottwert			= rd.GetDecimal("fpSchrottwert");
					this.zinssatz				= rd.GetDecimal("fpZinssatz"); 

					History.Enabled = true;
					// Kept until the reader is closed, then handed to the row locker.
					versionHash = (ulong)rd.GetInt64("vh");
				}
			}

			rowLocker = CreateRowVersionInfo(versionHash);
		}

		/// <summary>
		/// Reads the blob by MaschineID and marks the photo loaded even when none exists, so a
		/// missing photo is not queried again.
		/// </summary>
		private void LoadBild()
		{
			byte[] bildDaten = dbConn.ReadBlob("Maschine_Bild", "blobBild", "MaschineID", this.ID);

			this.bildGeladen = true;

			if (bildDaten == null)
			{
				this.imageData = null;
				return;
			}

			this.imageData = bildDaten;
		}
		#endregion
		/// <summary>
		/// Builds SQL that lists a production order's undeleted machine positions with their parent
		/// operation. The first part returns machines archived with a shutdown date in the past.
		/// The second returns machines with header eStatus 2 and an open report that started before
		/// now. UNION ALL keeps both parts, so a machine matching both appears twice.
		/// </summary>
		public static string GetSQLarchivierteRessourcen(int fertigungsauftragsID)
		{
			return "SELECT rh.ressourcenheaderid, m.maschinenid AS ressourcenid, rh.anummer, rh.abezeichnung, " +
				"fap.apositionsnummer AS positionsnummer, rh.typid, ag.abezeichnung AS agbez, ag.aarbeitsgangnummer " +
				"FROM fertigungsauftragsposition fap " +
				"JOIN maschine m ON fap.etyp=" + WindowsControlLibrary.Interfaces.FAPositionsTyp.Maschine.ID + " AND m.maschinenid = fap.komponentenid AND m.datestillgelegt < NOW() AND m.bArchiv=1 " +
				"JOIN ressourcenheader rh on rh.ressourcenheaderid=m.ressourcenheaderid " +
				"JOIN fertigungsauftragsposition o ON o.positionid=fap.oberpositionid AND o.etyp=" + WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang.ID + " " +
				"JOIN arbeitsgang ag ON ag.arbeitsgangid=o.komponentenid " +
				"WHERE fap.fapgeloeschtid IS NULL AND fap.auftragid=" + fertigungsauftragsID +
				" UNION ALL " +
				"SELECT rh.ressourcenheaderid, m.maschinenid AS ressourcenid, rh.anummer, rh.abezeichnung, " +
				"fap.apositionsnummer AS positionsnummer, rh.typid, ag.abezeichnung AS agbez, ag.aarbeitsgangnummer " +
				"FROM fertigungsauftragsposition fap " +
				"JOIN maschine m ON fap.etyp=" + WindowsControlLibrary.Interfaces.FAPositionsTyp.Maschine.ID + " AND m.maschinenid = fap.komponentenid " +
				"JOIN ressourcenheader rh on rh.ressourcenheaderid=m.ressourcenheaderid AND rh.eStatus=2 " +
				"JOIN Maschinenmeldung mm ON mm.RessourcenheaderID=rh.ressourcenheaderid AND mm.datetimeVon<Now() AND mm.datetimeBis IS NULL " +
				"JOIN fertigungsauftragsposition o ON o.positionid=fap.oberpositionid AND o.etyp=" + WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang.ID + " " +
				"JOIN arbeitsgang ag ON ag.arbeitsgangid=o.komponentenid " +
				"WHERE fap.fapgeloeschtid IS NULL AND fap.auftragid=" + fertigungsauftragsID;
		}

		public static string GetMaschinenMitMeldungen(int faid)
		{
			return "SELECT ";
		}

		#region Datenmanipulation
		/// <summary>
		/// Kopiert alle Werte der Quellmaschine in zielMaschine
		/// </summary>
		public void Copy(Maschine zielMaschine)
		{
			// Most fields are assigned directly on the target, so no history is written.
			// FlächenBedarfQm and ImageData go through their properties, and the first of these
			// does log a history entry on the target. IDs, number, serial number, cost centre and
			// shutdown fields keep the target's own values.
			zielMaschine.bezeichnung		= Sprachtools.Translate("Kopie von ") + this.bezeichnung;
			zielMaschine.angelegtAm			= this.dbConn.GetDateTime();

			zielMaschine.anschaffungsjahr	= this.anschaffungsjahr;
			zielMaschine.anschaffungskosten	= this.anschaffungskosten;
			// WertEinheit values are copied into new instances so the two machines do not share
			// them, while werkbereich, untertyp, status and anlagenGut are assigned as they are.
			zielMaschine.bearbeitenStundenProTag	= new WertEinheit(this.bearbeitenStundenProTag);
			zielMaschine.beschreibungHistoryRTF = this.beschreibungHistoryRTF;
			zielMaschine.beschreibungRTF	= this.beschreibungRTF;
			zielMaschine.FlächenBedarfQm	= new WertEinheit(this.flächenBedarfQm);
			// Going through ImageData forces the source photo to load before the array is cloned.
			// The target's photo is marked as loaded, so the target's Save writes it.
			zielMaschine.ImageData			= this.ImageData != null ? (byte[])this.imageData.Clone() : null;
			zielMaschine.instandhaltungKostenJahr = this.instandhaltungKostenJahr;
			zielMaschine.kostenBeschaffung	= this.kostenBeschaffung;
			zielMaschine.kostenFix			= this.kostenFix;
			zielMaschine.kostenLagerung		= this.kostenLagerung;
			// The cost values are duplicated through Kostenobjekt.Copy.
			zielMaschine.kostenobjekt		= this.kostenobjekt.Copy(this.kostenobjekt);
			zielMaschine.kostenTransport	= this.kostenTransport;
			zielMaschine.laufzeitTageProJahr	= new WertEinheit(this.laufzeitTageProJahr);
			zielMaschine.letzteÄnderung		= new ZephirDate(this.dbConn.GetDate());
			zielMaschine.matchCode			= this.matchCode;
			zielMaschine.nutzungsdauerKalkulatorisch = this.nutzungsdauerKalkulatorisch;
			zielMaschine.nutzungsdauerBilanziell = this.nutzungsdauerBilanziell;
			zielMaschine.rüstenStundenProTag	= new WertEinheit(this.rüstenStundenProTag);
			zielMaschine.schrottwert		= this.schrottwert;
			zielMaschine.sonstigeKostenJahr	= this.sonstigeKostenJahr;
			zielMaschine.sonstigeKostenStundeBearbeiten = this.sonstigeKostenStundeBearbeiten;
			zielMaschine.sonstigeKostenStundeRüsten = this.sonstigeKostenStundeRüsten;
			zielMaschine.status				= this.status;
			zielMaschine.stromBearbeiten	= this.stromBearbeiten;
			zielMaschine.stromRüsten		= this.stromRüsten;
			// The target gets a new machine Struktur instead of the source's type object.
			zielMaschine.typ				= new Struktur(User.Current, (int)StrukturTyp.Maschine);
			zielMaschine.untertyp			= this.untertyp;
			zielMaschine.user				= User.Current;
			zielMaschine.werkbereich		= this.werkbereich;
			zielMaschine.wiederbeschaffungskosten = this.wiederbeschaffungskosten;
			zielMaschine.zinssatz			= this.zinssatz;
			
			zielMaschine.langBeschr			= new MehrsprachenText(this.LangBeschreibung);
			// The copied long text is saved at once, independent of any later Save of the target.
			zielMaschine.langBeschr.Save();

			zielMaschine.anlagenGut = this.anlagenGut;
		}

		#endregion
		#region Abwesenheiten
		/// <summary>
		/// Turns each report returned for the current database date into an AbwesenheitObj. If the
		/// type lookup fails, the exception is swallowed and AbwesenheitArt stays unset.
		/// </summary>
		public List<AbwesenheitObj> AbwesenheitLoad()
		{
			List<AbwesenheitObj> absListe = new List<Betriebskalender.EinsatzPlanung.AbwesenheitObj>();
			foreach(Meldung meldung in Meldung.GetAlleMeldungen(new ZephirDate(User.Current.Datenbankverbindung.GetDate()), this.RessourcenHeaderID))
			{
				AbwesenheitObj abwObj = new Betriebskalender.EinsatzPlanung.AbwesenheitObj();
				abwObj.AbwesenheitVon = meldung.DatetimeVon;
				abwObj.AbwesenheitBis = meldung.DatetimeBis;
				try
				{
					abwObj.AbwesenheitArt = AbwesenheitsTyp.GetByID((int)meldung.MeldungsTyp);
				}
				catch
				{
				}
				// The time fields are taken only when the report has the matching date, because
				// .Date needs a non-null value.
				if(meldung.DatetimeVon != null)
					abwObj.AbwZeitVon = meldung.DatetimeVon.Date;
				if(meldung.DatetimeBis != null)
					abwObj.AbwZeitBis = meldung.DatetimeBis.Date;

				absListe.Add(abwObj);
			}
			return absListe;
		}
		#endregion
		#region Datentablellen
		/// <summary>
		/// Lists the machine's shift model history with model names and starting shift. The WHERE
		/// conditions on the joined tables drop rows without history, so a machine without history
		/// yields an empty table.
		/// </summary>
		public ZephirDataTable DataTablelvSchichtModell()
		{
			string strSQL = @"SELECT Maschine.maschinenID, Maschine.SchichtModellSetID, 
								SchichtModell.AModellNummer,
								SchichtModell.aBezeichnung, 
								SchichtModell.SchichtModellID,
								SchichtModellHistorySet.SchichtModellHistorySetID, 
								SchichtModellHistorySet.Eintrittsdatum, 
								SchichtModellHistorySet.Austrittsdatum, 
								Betriebskalender.aBezeichnung as Anfangsschicht,
								SchichtModellHistorySet.AnfangsschichtID
								FROM Maschine 
								LEFT JOIN SchichtModellHistorySet 
								ON Maschine.SchichtModellSetID = SchichtModellHistorySet.SchichtModellSetID, SchichtModell, Betriebskalender 
								WHERE SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID 
								AND SchichtModellHistorySet.AnfangsschichtID = Betriebskalender.BetriebskalendarID 
								AND Maschine.maschinenID = " + this.maschinenID.ToString();

			// These five columns are described to ZephirDataTable, and MaschinenID is its key
			// column.
			ColumnDescriptor[] aColumns = new ColumnDescriptor[]
			{
				new ColumnDescriptor("aBezeichnung", "string"),
				new ColumnDescriptor("Eintrittsdatum", "ZephirDate"),
				new ColumnDescriptor("Austrittsdatum", "ZephirDate"),
				new ColumnDescriptor("Anfangsschicht", "string"),
				new ColumnDescriptor("SchichtModellID", "int")
			};
			ZephirDataTable dt = new ZephirDataTable(User.Current.Datenbankverbindung, "Maschine", strSQL, aColumns, "MaschinenID");

			// ZeitPlanungObjekt is rebuilt on its next read after this table is fetched.
			zpObjekt = null;

			return dt;
		}
		#endregion
		#region Datenmanipulation
		/// <summary>
		/// Writes the Maschine, detail and header rows, the maintenance data and the photo in one
		/// transaction, and saves the history only after the commit. Every failure is rolled back
		/// and rethrown as ApplicationException; a duplicate key becomes a message about the
		/// machine number.
		/// </summary>
		public void Save()
		{
			try
			{
				// Speicherung der Werte im Objekt in die Datenbank
				ISOcode iso = User.Current.ISO639_2B;
				this.dbConn.BeginTransaction();

				// verhindert das Speichern mit leerer Nummer
				if(String.IsNullOrEmpty(this.nummer))
					throw new ApplicationException(Sprachtools.Translate("Nummer darf nicht leer sein."));

				// update the long text
				if(this.langBeschr != null)
				{
					// The long text is saved first so that its ID is ready for LangtextID below.
					this.langBeschr.Save();
				}

				ArrayList parameterListe = new ArrayList();
				parameterListe.Add(new Parameter("aSerienNummer", serienNummer));

				// With no subtype, UnterTypID is left out, so the stored value stays unchanged.
				if(this.UnterTyp != null)
					parameterListe.Add(new Parameter("UnterTypID", this.UnterTyp.StrukturID));

				parameterListe.Add(new Parameter("KostenstelleID", this.kst));

				parameterListe.Add(new Parameter("aBemerkungHistory", BeschreibungHistoryRTF));
				parameterListe.Add(new Parameter("aBemerkung", BeschreibungRTF));

				parameterListe.Add(new Parameter("aSerienNummer", serienNummer));
				parameterListe.Add(new Parameter("fpLaufzeitTageProJahr", laufzeitTageProJahr.Wert));
				parameterListe.Add(new Parameter("fpRuestenStundenProTag", rüstenStundenProTag.Wert));
				parameterListe.Add(new Parameter("fpBearbeitenStundenProTag", bearbeitenStundenProTag.Wert));
				parameterListe.Add(new Parameter("fpFlaechenBedarf", this.flächenBedarfQm.Wert));
				parameterListe.Add(new Parameter("fpStromRuesten", this.stromRüsten));
				parameterListe.Add(new Parameter("fpStromBearbeiten", this.stromBearbeiten));
				parameterListe.Add(new Parameter("fpSonstKostenStundeRuesten" , this.sonstigeKostenStundeRüsten));
				parameterListe.Add(new Parameter("fpSonstKostenStundeBearbeiten" , this.sonstigeKostenStundeBearbeiten));
				parameterListe.Add(new Parameter("fpSonstKostenJahr", this.sonstigeKostenJahr));
				parameterListe.Add(new Parameter("fpInstandhaltungKostenJahr", this.instandhaltungKostenJahr));
				parameterListe.Add(new Parameter("anlagenGutID", this.anlagenGut));
				parameterListe.Add(new Parameter("bArchiv", this.bArchiv));
				parameterListe.Add(new Parameter("dateStillgelegt", this.datumStilllegung));


				parameterListe.Add(new Parameter("bLeitstand", this.imLeitstand));

				parameterListe.Add(new Parameter("NutzungsdauerKalkulatorisch", this.nutzungsdauerKalkulatorisch));
				parameterListe.Add(new Parameter("NutzungsdauerBilanziell", this.nutzungsdauerBilanziell));
				parameterListe.Add(new Parameter("Anschaffungsjahr", this.anschaffungsjahr));
				parameterListe.Add(new Parameter("fpAnschaffungskosten", this.anschaffungskosten));
				parameterListe.Add(new Parameter("fpWiederbeschaffungskosten", this.wiederbeschaffungskosten));
				parameterListe.Add(new Parameter("fpSchrottwert", this.schrottwert));
				parameterListe.Add(new Parameter("fpZinssatz", this.zinssatz));

				// The getter is used, so a loaded machine with langtextID zero writes no
				// LangtextID.
				if(this.LangBeschreibung != null)
					parameterListe.Add(new Parameter("LangtextID", langBeschr.ID));


				// UpdateValues takes an array, so the ArrayList is copied into one.
				Parameter[] parameterFeld = new Parameter[parameterListe.Count];
				parameterListe.CopyTo(parameterFeld);

				this.dbConn.UpdateValues("maschine", "MaschinenID=" + this.maschinenID, parameterFeld);

				// Reading StatusRessource here re-runs the status check, which can itself update
				// RessourcenHeader.eStatus before these values are written.
				this.dbConn.UpdateValues("ressourcendetaildatensatz", "RessourcenDetailID=" + this.detailDatensatzID,
					new Parameter("eStatus", this.StatusRessource),
					new Parameter("fpKostenFix", this.Kostenobjekt.KostenFix),
					new Parameter("fpRuestkosten", this.Kostenobjekt.KostenTS),
					new Parameter("fpStueckkosten", this.Kostenobjekt.KostenTPMasch));

				// WerkbereichID falls back to DbTools.NullSafeID(0) when no area resolves.
				dbConn.UpdateValues("ressourcenheader", "RessourcenHeaderID=" + this.headerID,
					new Parameter("RessourcenID", this.ID),
					new Parameter("aBezeichnung", this.zjBezeichnung.JSON),
					new Parameter("aMatchCode", this.zjMatchCode.JSON),
					new Parameter("aNummer", this.Nummer),
					new Parameter("eStatus", this.ressourcenStatus),
					new Parameter("TypID", this.Typ.StrukturID),
					new Parameter("WerkbereichID", this.Werkbereich != null ? (object)this.Werkbereich.ID : (object)DbTools.NullSafeID(0))
					);

				// Maintenance data is saved only when this instance loaded or received a Wartung
				// object.
				if(this.wartung != null)
					this.wartung.Save();

				this.rowLocker.Modify();

				this.Savebild();

				this.dbConn.Commit();

				// History is saved only after the commit has succeeded.
				this.History.Save();

				// The flags are cleared only after the commit and the history save have both
				// succeeded.
				this.isnew = false;
				this.modified = false;
			}
			catch(ZephirDuplicateEntryException)
			{
				// A duplicate entry is turned into a translated message asking for another machine
				// number.
				this.dbConn.Rollback();
				throw new ApplicationException(
					Sprachtools.Translate("Die Maschinennummer ist bereits vergeben.\nBitte wählen Sie eine andere aus.")
					);
			}
			catch(ZephirIllegalOperationException e)
			{
				this.dbConn.Rollback();
				throw new ApplicationException(e.Message);
			}
			// weitergeworfen statt interpretiert, z.B. für Lizenzmeldungen in der UI
			catch(ApplicationException e)
			{
				this.dbConn.Rollback();
				throw e;
			}
			catch
			{
				// Any other error is replaced by a generic translated save error.
				this.dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern aufgetreten."));
			}
		}
		/// <summary>
		/// Writes the blob only while bildGeladen is true, so a photo that was never read or set
		/// stays as stored.
		/// </summary>
		private void Savebild()
		{
			if(bildGeladen)
			{
				dbConn.WriteBlob("Maschine_Bild", "blobBild", "MaschineID", ID, imageData);
			}
		}
		#endregion
		#region ToString()
		public override string ToString()
		{
			return Bezeichnung;
		}
		#endregion
		#region Datenmanipulation
		/// <summary>
		/// Takes the edit lock, which can reload the record. It then refuses when the header is
		/// still assigned in poolZuo, and deletes the rows and the shift set in one transaction.
		/// Every failure, including the pool check, ends in the same translated "still in use"
		/// ApplicationException.
		/// </summary>
		public void Delete()
		{
			// Zum Löschen muss der Satz zum Editieren gesperrt sein.
			QueryEditmode();

			try
			{
				this.dbConn.BeginTransaction();

				if(Convert.ToInt32(dbConn.gettext("SELECT COUNT(*) FROM poolZuo WHERE ressourcenHeaderID = " + this.RessourcenHeaderID)) > 0)
					throw new ZephirConstraintException(Sprachtools.Translate("Die Maschine wird noch in einem Maschinenpool verwendet."));

				// The Maschine row is deleted first, then the detail, maintenance and header rows,
				// and the shift set last.
				dbConn.DeleteRow("Maschine", "MaschinenID=" + ID);
				dbConn.DeleteRow("Ressourcendetaildatensatz", "RessourcenDetailID=" + detailDatensatzID);
				dbConn.DeleteRow("Wartungsdaten", "WartungID=" + wartungID);
				dbConn.DeleteRow("RessourcenHeader", "RessourcenHeaderID=" + this.headerID);
				DeleteSchichtModellSetUndHistory();

				this.isnew = false;
				this.deleted = true;
				this.modified = false;

				dbConn.Commit();
				// History is deleted only after the commit has succeeded.
				this.History.Delete();
			}
			catch
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Die Maschine kann nicht gelöscht werden, da sie noch verwendet wird"));
			}
		}

		/// <summary>
		/// Setzt die Maschine auf Stillgelegt.
		/// </summary>
		public void MaschineStillegen()
		{
			// Zum Stilllegen muss der Satz zum Editieren gesperrt sein.
			ZephirDate datum = this.datumStilllegung;
			// QueryEditmode can reload the record and overwrite datumStilllegung, so the caller's
			// date is kept beforehand and restored afterwards.
			QueryEditmode();
			this.datumStilllegung = datum;
			
			try
			{
				this.dbConn.BeginTransaction();

				// Writes only bArchiv true and the date part of the shutdown date. A null
				// DatumStillegung fails inside the try and ends in the generic error.
				dbConn.UpdateValues("Maschine", "MaschinenID = " + this.maschinenID, 
										new Parameter("bArchiv", true),
										new Parameter("dateStillgelegt", this.datumStilllegung.Date));

				this.dbConn.Commit();
			}
			catch
			{
				dbConn.Rollback();
				throw new ApplicationException("Die Maschine konnte nicht stillgelegt werden.");
			}	
		}

		/// <summary>
		/// Runs inside Delete's transaction, removing the history rows before their set. Its own
		/// exception is then replaced by Delete's message.
		/// </summary>
		private void DeleteSchichtModellSetUndHistory()
		{
			try
			{
				//History löschen
				dbConn.DeleteMultipleRows("SchichtModellHistorySet", "SchichtModellSetID = " + this.schichtmodellsetID.ToString());
				dbConn.DeleteRow("SchichtModellSet", "SchichtModellSetID = " + this.schichtmodellsetID.ToString());
			}
			catch
			{
				throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet."));
			}
		}

		/// <summary>
		/// Deletes the single history row with the given ID outside any transaction, after taking
		/// the edit lock, and resets the three state flags.
		/// </summary>
		public void SchichtModellLoeschen(int schichtModellHistorySetID)
		{
			// Zum Löschen muss der Satz zum Editieren gesperrt sein.
			QueryEditmode();

			try
			{
				dbConn.DeleteRow("SchichtModellHistorySet", "SchichtModellHistorySetID = " + schichtModellHistorySetID.ToString());

				this.isnew		= false;
				this.deleted	= false;
				this.modified	= false;
			}
			catch
			{
				throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet."));
			}
		}

		/// <summary>
		/// Gibt true zurück wenn die maximale Zeit ohne Wartung überschritten wird
		/// </summary>
		/// <returns></returns>
		public bool WartungFällig()
		{
			// Due when the latest maintenance report has ended and its end date plus 7 ×
			// WartungNachWochen days has been reached. For example, 4 weeks gives AddDays(28) from
			// midnight of the end day. No report, or no Wartungsdaten, gives false.
			if(this.Wartungsdaten != null)
			{
				Meldung meldung = PPS.Ressourcen.Meldungen.Meldung.GetLastMeldung(MeldungsTyp.Wartung, this.RessourcenHeaderID);
			
				// Wenn die Maschine in Wartung ist soll die Meldung verschwinden.
				if (meldung != null && meldung.DatetimeBis == null)
				{
					return false;
				}
				else if(meldung != null)
				{
					// .Date drops the time, so the interval counts from midnight of the end day.
					DateTime letzteWartung = meldung.DatetimeBis.Date;

					if(letzteWartung.AddDays(7 * this.Wartungsdaten.WartungNachWochen) <= User.Current.Datenbankverbindung.GetDateTime())
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Gibt true zurück wenn die maximale Zeit ohne Inspektion überschritten wird
		/// </summary>
		/// <returns></returns>
		public bool InspektionFällig()
		{
			// Same rule as WartungFällig, using Inspektion reports and InspektionNachWochen; 2
			// weeks, for example, means 14 days after the end date.
			if(this.Wartungsdaten != null)
			{
				Meldung meldung = PPS.Ressourcen.Meldungen.Meldung.GetLastMeldung(MeldungsTyp.Inspektion, RessourcenHeaderID);
			
				// Wenn die Maschine in Inspektion ist soll die Meldung verschwinden.
				if (meldung != null && meldung.DatetimeBis == null)
				{
					return false;
				}
				else if(meldung != null)
				{
					DateTime letzteInspektion = meldung.DatetimeBis.Date;

					if(letzteInspektion.AddDays(7 * this.Wartungsdaten.InspektionNachWochen) <= User.Current.Datenbankverbindung.GetDateTime())
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Gibt true zurück wenn die maximale Zeit ohne Prüflauf überschritten wird
		/// </summary>
		/// <returns></returns>
		public bool PrüflaufFällig()
		{
			// Same rule as WartungFällig, using Prüflauf reports and PrüflaufNachWochen.
			if(this.Wartungsdaten != null)
			{
				Meldung meldung = 
					PPS.Ressourcen.Meldungen.Meldung.GetLastMeldung(MeldungsTyp.Prüflauf, RessourcenHeaderID);
			
				// Wenn die Maschine im Prüflauf ist soll die Meldung verschwinden.
				if (meldung != null && meldung.DatetimeBis == null)
				{
					return false;
				}
				else if(meldung != null)
				{
					DateTime letzterPruefLauf = meldung.DatetimeBis.Date;

					if(letzterPruefLauf.AddDays(7 * this.Wartungsdaten.PrüflaufNachWochen) <= User.Current.Datenbankverbindung.GetDateTime())
					{
						return true;
					}
				}
			}
			return false;
		}
		#endregion


		#region IKostenRessource Members

		/// <summary>
		/// Rereads the three cost values from the detail row into the existing kostenobjekt,
		/// overwriting unsaved cost changes, and returns that same object. A missing detail row
		/// throws ApplicationException.
		/// </summary>
		public Kostenobjekt GetNeueKostenAusStamm()
		{
            // Falls back to the current user's connection if dbConn is null.
            if(this.dbConn == null)
                this.dbConn = User.Current.Datenbankverbindung;

			string sql = "select * from Ressourcendetaildatensatz where RESSOURCENDETAILID = " + this.detailDatensatzID;
			using(IDataReaderEx rd = dbConn.getResultReaderEx(sql))
			{
				if (! rd.Read())
				{
					throw new ApplicationException(Sprachtools.Translate("Daten konnten nicht erneut abgerufen werden."));
				}
				this.kostenobjekt.KostenTS		= rd.GetDecimal("fpRuestkosten");
				this.kostenobjekt.KostenTPMasch	= rd.GetDecimal("fpStueckkosten");
				this.kostenobjekt.KostenFix		= rd.GetDecimal("fpKostenFIX");
			}
			return kostenobjekt;
		}

		#endregion

		#region IDatensatz members
		
		public void SetModified()
		{
			this.modified = true;
		}

		/// <summary>
		/// A record that is still new is deleted entirely. Otherwise the lock is released and
		/// modified is cleared, but changed field values are not restored from the database.
		/// History changes are discarded afterwards.
		/// </summary>
		public void Reject()
		{
			if(this.isnew)
			{
				this.Delete();
			}
			else
			{
				LeaveEditmode();
				this.modified = false;
			}

			this.History.Reject();
		}

		#region Datenbankoperationen

		private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(this.user, "RessourcenHeader", "RessourcenHeaderID", this.headerID);
		}

		/// <summary>
		/// A lock without a version hash, used by the new-record constructor for the header it has
		/// just inserted.
		/// </summary>
		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(this.user, "RessourcenHeader", "RessourcenHeaderID", this.headerID);
		}

		/// <summary>
		/// A lock carrying the version hash that Load read from the header.
		/// </summary>
		private DataRowLocker CreateRowVersionInfo(ulong versionHash)
		{
			return new DataRowLocker(this.user, "RessourcenHeader", "RessourcenHeaderID", this.headerID, versionHash);
		}

		/// <summary>
		/// When the lock is obtained, reloads the record through Load, overwriting the loaded
		/// fields, and returns true. If the lock is refused, returns false and leaves the fields as
		/// they are. A lock held by another user becomes an ApplicationException naming that user.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if (this.rowLocker.QueryEditmode())
				{
					Load(this.ID);
					return true;
				}
				return false;
			}
			catch (EditmodeFailedException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Die Maschine kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird",ex.User.VollName));
			}

		}

		public void LeaveEditmode()
		{
			this.rowLocker.LeaveEditmode();
		}
		/// <summary>
		/// Reports the edit state held by the row locker.
		/// </summary>
		public bool Editiermodus
		{
			get
			{
				return this.rowLocker.Editiermodus;
			}
		}
		#endregion
		#endregion


		#region IMeldung Members

		/// <summary>
		/// Explicit interface member. The getter delegates to the lazy Wartungsdaten; the setter
		/// replaces the cached Wartung object, which the next Save then writes.
		/// </summary>
		Wartung IMeldung.Wartungsdaten
		{
			get
			{
				return this.Wartungsdaten;
			}
			set
			{
				wartung = value;
			}
		}

		#endregion
	}
}
