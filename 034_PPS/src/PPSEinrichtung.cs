/*
 * Holds the production-planning setup as one in-memory record that mirrors the single row of table
 * PPSEinrichtung. GetEinrichtung creates one shared instance on first use, and its constructor
 * calls ReLoad, which reads the row through Load and then fills in defaults for zero or missing
 * values. Most yes/no settings have no field of their own. They live as bits in the integer
 * optionen, and the properties read or flip those bits, several of them with inverted meaning.
 * Callers change properties, may flag the record with SetModified, and call Save, which replaces
 * the row inside a transaction and clears the modified flag only after the commit.
 */
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;
namespace PPS
{
	using System;
	using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
	using System.Data;
	using System.Windows.Forms;
	using System.Text;

	using PPS.Enumerations;

	using WindowsControlLibrary.Globalization;

	using WindowsControlLibrary;
	using WindowsControlLibrary.SpecialControls;
	using Planung.Technologien.Druckoptionen;

	using DatabaseLibrary;
	using DatabaseLibrary.Base;

	using FormularModul;
	using Planung.Kapazitätsplanung;
	using WindowsControlLibrary.Benutzerverwaltung;

	/// <summary>
	/// The edit-mode and lock members of the implemented interfaces are stubs: the record is never
	/// new, never in edit mode and always reports ID 0, so the table itself stands for its
	/// identity.
	/// </summary>
	public class PPSEinrichtung
		:
		ILockableDatensatz,
		IDatabaseRow
	{
		#region Member

		public static int AUTO	= 0;
		public static int MANUAL= 1;
		public static int QUERY	= 2;
			
		/// <summary>
		/// These are the bounds for the fast-print number: the FaSchnellDruck getter clamps the
		/// stored value into FAD_LETZTES..FAD_FA, that is 0 to 4.
		/// </summary>
		public static int FAD_LETZTES		= 0;
		public static int FAD_ML			= 1;
		public static int FAD_LS			= 2;
		public static int FAD_PDLS			= 3;
		public static int FAD_FA			= 4;

		public static string DocTableAG = "ArbeitsgangDokumente";

		public const int Zählschritte = 10;

		/// <summary>
		/// Loaded from and saved to the current user's settings under TechnologieEditForm, not to
		/// the PPSEinrichtung row.
		/// </summary>
		public bool BearbBaugrupp;

		private TechnologieStatus technologieStartStatus = TechnologieStatus.InEntwicklung;
		private KalkPrintOptions kalkPrintOptions = KalkPrintOptions.TechnologiePosition;
		private TechPrintOptions techPrintOptions = TechPrintOptions.TechPosition;
		private PPS.Fertigungsaufträge.Druckoptionen.FADruckOptionen faDruckOptionen = PPS.Fertigungsaufträge.Druckoptionen.FADruckOptionen.FALangtext;

		/// <summary>
		/// Single-bit flags inside optionen, each backing one bool property below. The initial
		/// value 255 sets bits 0 to 7, so without a stored row all four cost kinds, Durchlaufzeit
		/// and FifoStartDate read true.
		/// </summary>
		private const int	MATERIALKOSTEN			=		1;
		private const int	LOHNKOSTEN				=		2;
		private const int	FREMDLEISTUNGSKOSTEN	=		4;
		private const int	MASCHINENKOSTEN			=		8;
		private const int	DURCHLAUFZEIT			=      16;
		private const int	FIFO_STARTDATE			=      32;

		//	Nummern: 'System-Kalkulationsschema'
		private const int	KALKSCHEMAMASKE			=		16777216 + 448;
		/// <summary>
		/// The calculation scheme is a three-bit number in bits 6 to 8 of optionen, written as a
		/// multiple of 64: 64 is 1, 128 is 2, and so on up to 448 for 7. EKP_EINGESTELLT is the
		/// separate bit 24, and KALKSCHEMAMASKE covers all four bits. GetPPSKalkulationsSchema
		/// therefore recognises a scheme only when exactly one of these patterns is present.
		/// </summary>
		private const int	BILLIGSTER_ANBIETER		=		64;
		private const int	FESTER_ERANBIETER		=		128;
		private const int	LAGER_DURCHSCHNITT		=		192;
		private const int	HAUPT_LIEFERANT			=		256;
		private const int	MINIMALE_LIEFERZEIT		=		320;
		private const int	EKP_DURCHSCHNITT		=		384;
		private const int	EKP_MANUELL				=		448;
		private const int	EKP_EINGESTELLT			=		16777216;

		/// <summary>
		/// Single flags. AUSSCHUSSNACHPRODMENGE is stored directly, while ARTIKELTYP and
		/// BEDARF_IN_BEDARFSLISTE are stored inverted, so a set bit makes their properties false.
		/// </summary>
		public  const int   AUSSCHUSSNACHPRODMENGE  =       512;
		private const int   BEDARF_IN_BEDARFSLISTE  =      1024;
		public  const int   ARTIKELTYP				=      2048;

		/// <summary>
		/// The bits for work force, machine and tool filters are inverted: a cleared bit means the
		/// filter is on, so all three are active under the initial 255. The user filter bit is
		/// stored directly.
		/// </summary>
		private const int	FILTER_AK				=      4096;
		private const int	FILTER_MA				=      8192;
		private const int	FILTER_WZ				=     16384;
		private const int	FILTER_USER				=     32768;

		/// <summary>
		/// Planning-board bits are stored directly and are cleared in the initial value 255, so
		/// they read false without a stored row.
		/// </summary>
		private const int	PLAN_FA_VERSCHIEBEN		=     65536;
		private const int	PLAN_SCHICHTMODELLE		=    131072;
		private const int	PLAN_USER				=    262144;

		private const int	BEI_MEHRARBEIT_WARNEN	=    524288;

		private const int	KURZTEXTABGLEICHEN		=   1048576;

		private const int	UA_TERMINIEREN			=   2097152;

		/// <summary>
		/// Two bits that together encode the four Materialplanungstyp values; see the property of
		/// that name for the mapping.
		/// </summary>
		private const int	MAT_TERM1				=   4194304;
		private const int	MAT_TERM2				=   8388608;

		private const int	KALKSCHEMA_DEFAULT_EINGESTELLT	= 33554432;
		private const int	KALKSCHEMA_BG_KALKULIERT		= 67108864;

		/// <summary>
		/// Two bits encoding BGkalkschema. The setter keeps at most one of them set.
		/// </summary>
		private const int	KALKSCHEMA_BG_DEFAULT_EINGESTELLT	= 134217728;
		private const int	KALKSCHEMA_BG_DEFAULT_KALKULIERT	= 268435456;

		// PPS-Optionen
		private int optionen = 255;

		/// <summary>
		/// Loaded from column Optionen2 and written back unchanged by Save.
		/// </summary>
		private int optionen2;

		/// <summary>
		/// True while the FILTER_AK bit is cleared. Setting true clears the bit and setting false
		/// sets it.
		/// </summary>
		public bool FilterArbeitskraft
		{
			get { return ((optionen & FILTER_AK)!= FILTER_AK); }
			set { if (value == false)
					optionen = optionen | FILTER_AK;
				else
					optionen = optionen & ~FILTER_AK; }
		}

		public bool FilterMaschine
		{
			get { return ((optionen & FILTER_MA)!= FILTER_MA); }
			set { if (value == false)
					optionen = optionen | FILTER_MA;
				else
					optionen = optionen & ~FILTER_MA; }
		}

		public bool FilterWerkzeug
		{
			get { return ((optionen & FILTER_WZ)!= FILTER_WZ); }
			set { if (value == false)
					optionen = optionen | FILTER_WZ;
				else
					optionen = optionen & ~FILTER_WZ; }
		}

		public bool FilterNutzer
		{
			// Unlike the three filters above, this bit is stored directly: a set bit means true,
			// so the initial 255 leaves it false.
			get { return ((optionen & FILTER_USER)== FILTER_USER); }
			set { if (value == true)
					optionen = optionen | FILTER_USER;
				else
					optionen = optionen & ~FILTER_USER; }
		}

		public bool PlantafelFAganzVerschieben
		{
			get { return ((optionen & PLAN_FA_VERSCHIEBEN)== PLAN_FA_VERSCHIEBEN); }
			set { if (value == true)
					optionen = optionen | PLAN_FA_VERSCHIEBEN;
				else
					optionen = optionen & ~PLAN_FA_VERSCHIEBEN; }
		}

		public bool UnteraufträgeTerminieren
		{
			get { return ((optionen & UA_TERMINIEREN)== UA_TERMINIEREN); }
			set { if (value == true)
					optionen = optionen | UA_TERMINIEREN;
				else
					optionen = optionen & ~UA_TERMINIEREN; }
		}

		/// <summary>
		/// Decodes MAT_TERM1 and MAT_TERM2 as a two-bit value: neither bit set is aus, only
		/// MAT_TERM2 is vorlauf, only MAT_TERM1 is bestellungen, and both together are
		/// bestellungenBestätigt.
		/// </summary>
		public Materialplanungstyp Materialplanungstyp
		{
			get { if ((optionen & MAT_TERM1) == MAT_TERM1)
				{
					if ((optionen & MAT_TERM2) == MAT_TERM2)
						return Materialplanungstyp.bestellungenBestätigt;
					else 
						return Materialplanungstyp.bestellungen;
				}
				else
				{
					if ((optionen & MAT_TERM2) == MAT_TERM2)
						return Materialplanungstyp.vorlauf;
					else 
						return Materialplanungstyp.aus;
				}
			}
			// Any value other than the first three falls into the last branch and sets both bits,
			// so it reads back as bestellungenBestätigt.
			set { if (value == Materialplanungstyp.aus)
				{
					optionen = optionen & ~MAT_TERM1;
					optionen = optionen & ~MAT_TERM2;
				}
				else if (value == Materialplanungstyp.vorlauf)
				{
					optionen = optionen & ~MAT_TERM1;
					optionen = optionen | MAT_TERM2;
				}
				else if (value == Materialplanungstyp.bestellungen) 
				{
					optionen = optionen | MAT_TERM1;
					optionen = optionen & ~MAT_TERM2;
				}
				else
				{
					optionen = optionen | MAT_TERM1;
					optionen = optionen | MAT_TERM2;
				}
			}
		}


		public bool PlantafelSchichtmodelle
		{
			get { return ((optionen & PLAN_SCHICHTMODELLE)== PLAN_SCHICHTMODELLE); }
			set { if (value == true)
					optionen = optionen | PLAN_SCHICHTMODELLE;
				else
					optionen = optionen & ~PLAN_SCHICHTMODELLE; }
		}

		public bool PlantafelAnsichtNutzer
		{
			get { return ((optionen & PLAN_USER)== PLAN_USER); }
			set { if (value == true)
					optionen = optionen | PLAN_USER;
				else
					optionen = optionen & ~PLAN_USER; }
		}

		public bool BeiMehrArbeitWarnen
		{
			// Inverted like the filters: the warning is on while the bit is cleared.
			get { return ((optionen & BEI_MEHRARBEIT_WARNEN)!= BEI_MEHRARBEIT_WARNEN); }
			set { if (value == false)
					optionen = optionen | BEI_MEHRARBEIT_WARNEN;
				else
					optionen = optionen & ~BEI_MEHRARBEIT_WARNEN; }
		}

		public bool KurztextAutomatischÜbernehmen
		{
			get { return ((optionen & KURZTEXTABGLEICHEN)== KURZTEXTABGLEICHEN); }
			set { if (value == true)
					optionen = optionen | KURZTEXTABGLEICHEN;
				else
					optionen = optionen & ~KURZTEXTABGLEICHEN; }
		}

		public bool KalkDefaultEinstellungen
		{
			get { return ((optionen & KALKSCHEMA_DEFAULT_EINGESTELLT)== KALKSCHEMA_DEFAULT_EINGESTELLT); }
			set { if (value == true)
					optionen = optionen | KALKSCHEMA_DEFAULT_EINGESTELLT;
				else
					optionen = optionen & ~KALKSCHEMA_DEFAULT_EINGESTELLT; }
		}

		public bool KalkBGkalkuliert
		{
			get { return ((optionen & KALKSCHEMA_BG_KALKULIERT)== KALKSCHEMA_BG_KALKULIERT); }
			set { if (value == true)
					optionen = optionen | KALKSCHEMA_BG_KALKULIERT;
				else
					optionen = optionen & ~KALKSCHEMA_BG_KALKULIERT; }
		}

		public BGKalkschema BGkalkschema
		{
			// Both bits set, or neither, reads as EKPManuell. Only a single set bit selects
			// EKPEingestellt or EKPKalkuliert.
			get { int maske = optionen & (KALKSCHEMA_BG_DEFAULT_EINGESTELLT + KALKSCHEMA_BG_DEFAULT_KALKULIERT);
				if (maske == KALKSCHEMA_BG_DEFAULT_EINGESTELLT)
					return BGKalkschema.EKPEingestellt;
				else if (maske == KALKSCHEMA_BG_DEFAULT_KALKULIERT)
					return BGKalkschema.EKPKalkuliert;
				else
					return BGKalkschema.EKPManuell; }
			// Clears both bits first so that an earlier choice never stays combined with the new
			// one. EKPManuell, or any other value, leaves both cleared.
			set { optionen = optionen & ~(KALKSCHEMA_BG_DEFAULT_EINGESTELLT + KALKSCHEMA_BG_DEFAULT_KALKULIERT);
				if (value == BGKalkschema.EKPEingestellt)
					optionen = optionen | KALKSCHEMA_BG_DEFAULT_EINGESTELLT;
				else if (value == BGKalkschema.EKPKalkuliert)
					optionen = optionen | KALKSCHEMA_BG_DEFAULT_KALKULIERT; }
		}
		 
		/// <summary>
		/// Decimal places for quantities. ReLoad copies them from the general setup each time it
		/// runs.
		/// </summary>
		private int RundungAnzeige = 0;
		public int RundungRechnung = 0;

		/// <summary>
		/// true, wenn editiert wurde
		/// </summary>
		private bool	modified		= false;
		
		/// <summary>
		/// The only other assignment is in ReLoad, which sets it to true. Because the constructor
		/// calls ReLoad, BilligsterFremdleistungAnbieter reports true on every constructed
		/// instance.
		/// </summary>
		private bool billigFLA = false;

		/// <summary>
		/// Farbe Baugruppen
		/// </summary>
		private int		farbeBG = 0;

		/// <summary>
		/// Farbe Material
		/// </summary>
		private int		farbeMat = 0;

		/// <summary>
		/// Farbe Ressourcen
		/// </summary>
		private int		farbeRes = 0;

		/// <summary>
		/// Colours are kept as ARGB integers. A value of 0 means unset and makes the matching
		/// property return SystemColors.Control.
		/// </summary>
		private int		farbeTech = 0;

		private int		farbeArb = 0;

		private int		farbeEntMat = 0;

		private	bool	automatischEinlagern=false;

		/// <summary>
		/// automatisches Auslagern bei einstufiger BDE auf Beginn?
		/// </summary>
		private	bool	automatischAuslagernBeiBDE=false;

		/// <summary>
		/// automatisches Einlagern bei einstufiger BDE auf Beginn?
		/// </summary>
		private	bool	automatischEinlagernBDE=false;

		private	int		dispositionSchema=0;

		private	int		terminierungSchema=0;

		/// <summary>
		/// Traffic-light thresholds for GetImageIndexForChance. ReLoad replaces a zero with 75, 50
		/// and 25 respectively.
		/// </summary>
		private byte	greenHigh=0;

		private byte	greenMedium=0;

		private byte	redMedium=0;

		/// <summary>
		/// Assigned only by the RedMedium setter, always one below redMedium. Load and ReLoad set
		/// RedMedium through the property, so the two stay in step.
		/// </summary>
		private byte	redLow;

		/// <summary>
		/// When Load leaves this null, ReLoad replaces it with the value 2 in the unit with ID 14.
		/// ablaufWunschendeWE gets the same default.
		/// </summary>
		private WertEinheit ablaufAngebotWE;

		private bool termDel;

		private bool dispoDel;

		private WertEinheit ablaufWunschendeWE;

		private int produktionslistenAnzeigestart;

		// Nummer f. Schnelldruck im FA
		private int faSchnellDruck;
		
		// im  PPS-Artikelstamm
		private decimal materialZuschlag;
		private decimal maschineZuschlag;
		private decimal lohnZuschlag;
		private decimal fremdleistungZuschlag;
		private bool barchivtoartikelstamm;
		private int		staffelnummer;
		/// <summary>
		/// Stays at 14 only when no row exists; otherwise Load overwrites it.
		/// </summary>
		private	int maxZeitEinheit = 14;
		/// <summary>
		/// Default RTF text for the outside-work note, containing bracketed placeholders. Load uses
		/// it whenever the stored note is empty or the note column is not read.
		/// </summary>
		private string defaultFLNotiz =	
			@"{\rtf1\ansi\ansicpg1252\deff0\deflang1031{\fonttbl{\f0\fnil\fcharset0 Arial;}{\f1\fswiss\fcharset0 Arial;}}
\viewkind4\uc1\pard\tx720\tx1440\tx2160\tx2880\tx3600\tx4320\tx5040\tx5760\tx6480\tx7200\tx7920\tx8640\tx9360\tx10080\tx10800\tx11520\tx12240\tx12960\tx13680\tx14400\tx15120\fs18 Bestellung laut Zeichnungsnummer: [ZNr] \par
Fertigungsauftrag: [FANr] Position: [FAP] (Fremdleistung)\par
Technologie: [TNr] [TBez]\par
Arbeitsgang: [AGNr] [AGBez]\f1\fs20\par
}";
		// FL-Bestellung/Lieferschein Notiz (Neuanlage mit 2021.3.*)
		private string flNotiz = "";

		/// <summary>
		/// A selection value from 0 to 2, kept apart from its enable flag. In column
		/// eBezugInProdListe both share one number, with the flag adding 10.
		/// </summary>
		private int bezugInProdliste;

		private bool bezugInProdlisteVerwenden;

		/// <summary>
		/// Cache for NotizInDB, shared by all instances: -1 means not yet checked, 1 means the
		/// column is present and 0 means it is absent.
		/// </summary>
		private static int notizInDB = -1;

		#endregion Member

		/// <summary>
		/// Reads the stored row at once, so construction needs User.Current with a working database
		/// connection. GetEinrichtung returns the shared instance instead of a new one.
		/// </summary>
		public PPSEinrichtung( )
		{
			ReLoad();
		}


		/// <summary>
		/// Load runs first and the defaults follow, because a missing row or zeros in it would
		/// otherwise leave the thresholds at 0 and both period values null.
		/// </summary>
		internal void ReLoad()
		{
			Load();
			// Going through the properties matters for RedMedium, because its setter also
			// recomputes RedLow; for example, 25 gives 24.
			if (this.GreenHigh == 0)
				this.GreenHigh = 75;

			if (this.GreenMedium == 0)
				this.GreenMedium = 50;

			if (this.RedMedium == 0)
				this.RedMedium = 25;

			if (this.ablaufAngebotWE == null)
				this.ablaufAngebotWE = new WertEinheit(2, EinheitenTabelle.GetEinheitByID(14));

			if (this.ablaufWunschendeWE == null)
				this.ablaufWunschendeWE = new WertEinheit(2, EinheitenTabelle.GetEinheitByID(14));

			// If Load produced no status, technologies start in InEntwicklung.
			if (this.technologieStartStatus == null)
				this.technologieStartStatus = TechnologieStatus.InEntwicklung;

			billigFLA = true;
			
			// The decimal places come from the general setup, not from the PPSEinrichtung row, and
			// are refreshed on every ReLoad.
			RundungAnzeige = zephirEinrichtung.MengenAngabenNKS_PPS;
			RundungRechnung = zephirEinrichtung.MengenangabenNKS;

		}

		/// <summary>
		/// Reads only the first row. If the table is empty, every field keeps its initial value,
		/// including optionen 255. BearbBaugrupp is read from the user settings in either case.
		/// </summary>
		private void Load()
		{
			using (IDataReaderEx odr = User.Current.Datenbankverbindung.getResultReaderEx(
				"Select * from PPSEinrichtung"))
			{
				if (odr.Read())
				{
					// The colours go through the properties, whose setters store ToArgb of the
					// colour.
					FarbeBaugruppen			= System.Drawing.Color.FromArgb(odr.GetInt32("FarbeBG"));
					FarbeRessourcen			= System.Drawing.Color.FromArgb(odr.GetInt32("FarbeRes"));
					FarbeMaterial			= System.Drawing.Color.FromArgb(odr.GetInt32("FarbeMat"));
					FarbeTechnologie		= System.Drawing.Color.FromArgb(odr.GetInt32("FarbeTech"));
					FarbeArbeitsgang		= System.Drawing.Color.FromArgb(odr.GetInt32("FarbeArb"));
					FarbeEntnommenesMaterial= System.Drawing.Color.FromArgb(odr.GetInt32("FarbeEntMat"));
					AutomatischEinlagern	= odr.GetBoolean("bautoEinlagern");
					AutomatischEinlagernBDE	= odr.GetBoolean("bautoEinlagernBDE");
					AutomatischAuslagernBeiBDE = odr.GetBoolean("bautoAuslagern");
					GreenHigh				= odr.GetByte("greenHigh");
					GreenMedium				= odr.GetByte("greenMedium");
					RedMedium				= odr.GetByte("redMedium");
					TermDel					= odr.GetBoolean("bTermDel");
					DispoDel				= odr.GetBoolean("bDispoDel");
					AblaufAngebotWE			= WE.GetWertEinheit(odr,"ablaufAngebot");
					AblaufWunschendeWE		= WE.GetWertEinheit(odr, "ablaufWunschende");
					TechnologieStartStatus	= PPS.Enumerations.TechnologieStatus.GetByID(odr.GetInt32("technologieStartStatus"));
					this.produktionslistenAnzeigestart = odr.GetInt32("produktionslistenAnzeigestart");
					kalkPrintOptions			= (KalkPrintOptions)odr.GetInt32("xDruckOption"); 
					techPrintOptions			= (TechPrintOptions)odr.GetInt32("xTechDruckOption"); 
					materialZuschlag			= odr.GetDecimal("fpMaterialZuschlag");
					maschineZuschlag			= odr.GetDecimal("fpMaschineZuschlag");
					lohnZuschlag				= odr.GetDecimal("fpLohnZuschlag");
					fremdleistungZuschlag		= odr.GetDecimal("fpFremdleistungZuschlag");
					barchivtoartikelstamm		= odr.GetBoolean("bArchivToArtikelstamm");
					staffelnummer				= odr.GetInt32("Staffelnummer");
					// Overwrites the whole option word, so from here on every bit-backed property
					// reflects the stored row.
					optionen					= odr.GetInt32("Optionen");
					optionen2					= odr.GetInt32("Optionen2");
			
					faDruckOptionen		= (PPS.Fertigungsaufträge.Druckoptionen.FADruckOptionen)odr.GetInt32("xFADruckOption"); 
					maxZeitEinheit			= odr.GetInt32("MaxZeitEinheit");
					// Decodes the combined column: the tens mark the enable switch and the last
					// digit is the selection. For example, 12 gives BezugInProdlisteVerwenden true
					// and BezugInProdliste 2, while 2 gives false and 2.
					bezugInProdlisteVerwenden = ((odr.GetInt16("eBezugInProdListe") / 10) >= 1);
					bezugInProdliste		= odr.GetInt32("eBezugInProdListe")%10;
					// The schema fields are assigned directly, so the 0 to 2 clamp in their
					// setters does not apply to loaded values.
					terminierungSchema		= odr.GetInt16("eTerminierungSchema");
					dispositionSchema		= odr.GetInt16("eDispositionSchema");
					faSchnellDruck			= odr.GetInt16("eFaSchnellDruck");
					// The note column is read only when the tenant database has it; otherwise
					// flNotiz stays empty and the default text is used.
					if (NotizInDB)
					{
						this.flNotiz = odr.GetString("aFLnotiz");
					}
					if (flNotiz == "")
						flNotiz = defaultFLNotiz;
				}
				// A per-user setting with default true, read even when the table has no row.
				BearbBaugrupp = User.Current.GetBoolValue(typeof(Planung.Technologien.TechnologieEditForm), "UBGtechSpeichernWarnung", true);
			}
		}

		/// <summary>
		/// immer false
		/// </summary>
		public bool QueryEditmode()
		{
			return false;
		}

		/// <summary>
		/// immer false
		/// </summary>
		public bool Editiermodus
		{
			get{return false;}
		}

		/// <summary>
		/// ändert nichts
		/// </summary>
		public void LeaveEditmode()
		{
		}
		

		/// <summary>
		/// immer false
		/// </summary>
		public bool IsNew
		{
			get {return false;}
		}

		/// <summary>
		/// wurde editiert?
		/// </summary>
		public bool Modified
		{
			get {return modified;}
		}

		/// <summary>
		/// Clears the modified flag without writing anything to the database.
		/// </summary>
		internal void DeleteModified()
		{
			modified = false;
		}

		/// <summary>
		/// The properties never set the flag themselves, so Modified reports a change only after a
		/// caller has called this.
		/// </summary>
		public void SetModified()
		{
			modified= true;
		}

		/// <summary>
		/// Alias für <see cref="PPS.PPSEinrichtung.Delete()"/>
		/// </summary>
		public void Reject()
		{
			Delete();
		}


		// da wir nur eine Int 0 nicht klar, was gelöscht werden soll; also auch nicht möglich
		/// <summary>
		/// keine Aktion
		/// </summary>
		public void Delete()
		{
		}


		/// <summary>
		/// true, wenn die Mandantenversion (ab 2021.3) die Spalte für die FL-Notiz enthält
		/// </summary>
		public static bool NotizInDB
		{
			get
			{
				// Computed on the first access and then kept in notizInDB for the rest of the
				// process, across all instances.
				if (notizInDB == -1)
				{
					string aktuelleMandantenVersion = Benutzerverwaltung.User.Current.Mandant.ZephirVersion;
					// Expects a version with at least three dot-separated numeric parts. With
					// fewer parts the index access throws, and with a non-numeric part
					// Convert.ToInt32 throws a FormatException.
					string[] versionen = aktuelleMandantenVersion.Split('.');
					// Packs the parts as major times 1,000,000, plus minor times 10,000, plus
					// patch times 100.
					int versionInINT = Convert.ToInt32(versionen[0]) * 1000000
						+ Convert.ToInt32(versionen[1]) * 10000
						+ Convert.ToInt32(versionen[2]) * 100;
					notizInDB = (versionInINT >= 2021300 ? 1 : 0);
				}
				return (notizInDB == 1 ? true : false);
			}
		}
		/// <summary>
		/// Writes the whole record as the only row of PPSEinrichtung by deleting every row and then
		/// inserting one, all inside one transaction.
		/// </summary>
		public void Save()
		{
			try
			{
				// Re-encodes the enable flag as plus 10 on the selection, the inverse of Load;
				// selection 1 with the flag set is stored as 11.
				int prodliste = bezugInProdliste;
				if (bezugInProdlisteVerwenden)
					prodliste += 10;
				User.Current.Datenbankverbindung.BeginTransaction();
				
				// Deleting before inserting keeps the table at one row, which matters because Load
				// reads only the first row.
				User.Current.Datenbankverbindung.nonquery("delete from PPSEinrichtung");

				// Both inserts write the same columns, except that only this branch writes
				// aFLnotiz, which NotizInDB reports as present.
				if (NotizInDB)
				{
					User.Current.Datenbankverbindung.InsertValues("PPSEinrichtung", 
						new Parameter("FarbeRes", this.FarbeRessourcen.ToArgb()),
						new Parameter("FarbeMat", this.FarbeMaterial.ToArgb()),
						new Parameter("FarbeBG", this.FarbeBaugruppen.ToArgb()),
						new Parameter("FarbeTech", this.FarbeTechnologie.ToArgb()),
						new Parameter("FarbeArb", this.FarbeArbeitsgang.ToArgb()),
						new Parameter("FarbeEntMat", this.FarbeEntnommenesMaterial.ToArgb()),
						new Parameter("bautoEinlagern", this.automatischEinlagern),
						new Parameter("bautoEinlagernBDE", this.automatischEinlagernBDE),
						new Parameter("greenHigh", this.greenHigh),
						new Parameter("greenMedium", this.greenMedium),
						new Parameter("redMedium", this.redMedium),
						new Parameter("bTermDel", this.termDel),
						new Parameter("bDispoDel", this.dispoDel),
						new WertParameter("ablaufAngebot", ablaufAngebotWE),
						new EinheitParameter("ablaufAngebotWE", ablaufAngebotWE),
						new WertParameter("ablaufWunschende", ablaufWunschendeWE),
						new EinheitParameter("ablaufWunschendeWE", ablaufWunschendeWE),
						new Parameter("technologieStartStatus", (int)this.technologieStartStatus),
						new Parameter("produktionslistenAnzeigestart", this.produktionslistenAnzeigestart),
						new Parameter("bAutoAuslagern", this.automatischAuslagernBeiBDE),
						new Parameter("xDruckOption", this.kalkPrintOptions),
						new Parameter("xTechDruckOption", this.techPrintOptions),
						new Parameter("fpMaterialZuschlag", this.materialZuschlag),
						new Parameter("fpMaschineZuschlag", this.maschineZuschlag),
						new Parameter("fpLohnZuschlag", this.lohnZuschlag),
						new Parameter("fpFremdleistungZuschlag", this.fremdleistungZuschlag),
						new Parameter("bArchivToArtikelstamm", this.barchivtoartikelstamm),
						new Parameter("Staffelnummer", this.staffelnummer),
						new Parameter("Optionen", this.optionen),
						new Parameter("Optionen2", this.optionen2),
						new Parameter("xFADruckOption", this.faDruckOptionen),
						new Parameter("MaxZeitEinheit", this.maxZeitEinheit),
						new Parameter("eBezugInProdListe", prodliste),
						new Parameter("eTerminierungSchema", terminierungSchema),
						new Parameter("eDispositionSchema", dispositionSchema),
						new Parameter("aFLnotiz", flNotiz),
						new Parameter("eFaSchnellDruck", faSchnellDruck));
				}
				else
				{
					User.Current.Datenbankverbindung.InsertValues("PPSEinrichtung", 
						new Parameter("FarbeRes", this.FarbeRessourcen.ToArgb()),
						new Parameter("FarbeMat", this.FarbeMaterial.ToArgb()),
						new Parameter("FarbeBG", this.FarbeBaugruppen.ToArgb()),
						new Parameter("FarbeTech", this.FarbeTechnologie.ToArgb()),
						new Parameter("FarbeArb", this.FarbeArbeitsgang.ToArgb()),
						new Parameter("FarbeEntMat", this.FarbeEntnommenesMaterial.ToArgb()),
						new Parameter("bautoEinlagern", this.automatischEinlagern),
						new Parameter("bautoEinlagernBDE", this.automatischEinlagernBDE),
						new Parameter("greenHigh", this.greenHigh),
						new Parameter("greenMedium", this.greenMedium),
						new Parameter("redMedium", this.redMedium),
						new Parameter("bTermDel", this.termDel),
						new Parameter("bDispoDel", this.dispoDel),
						new WertParameter("ablaufAngebot", ablaufAngebotWE),
						new EinheitParameter("ablaufAngebotWE", ablaufAngebotWE),
						new WertParameter("ablaufWunschende", ablaufWunschendeWE),
						new EinheitParameter("ablaufWunschendeWE", ablaufWunschendeWE),
						new Parameter("technologieStartStatus", (int)this.technologieStartStatus),
						new Parameter("produktionslistenAnzeigestart", this.produktionslistenAnzeigestart),
						new Parameter("bAutoAuslagern", this.automatischAuslagernBeiBDE),
						new Parameter("xDruckOption", this.kalkPrintOptions),
						new Parameter("xTechDruckOption", this.techPrintOptions),
						new Parameter("fpMaterialZuschlag", this.materialZuschlag),
						new Parameter("fpMaschineZuschlag", this.maschineZuschlag),
						new Parameter("fpLohnZuschlag", this.lohnZuschlag),
						new Parameter("fpFremdleistungZuschlag", this.fremdleistungZuschlag),
						new Parameter("bArchivToArtikelstamm", this.barchivtoartikelstamm),
						new Parameter("Staffelnummer", this.staffelnummer),
						new Parameter("Optionen", this.optionen),
						new Parameter("Optionen2", this.optionen2),
						new Parameter("xFADruckOption", this.faDruckOptionen),
						new Parameter("MaxZeitEinheit", this.maxZeitEinheit),
						new Parameter("eBezugInProdListe", prodliste),
						new Parameter("eTerminierungSchema", terminierungSchema),
						new Parameter("eDispositionSchema", dispositionSchema),
						new Parameter("eFaSchnellDruck", faSchnellDruck));
				}
				// The per-user flag is written inside the same try block before the commit, so a
				// failure here also rolls back the row.
				User.Current.SetBoolValue(typeof(Planung.Technologien.TechnologieEditForm), 
										  "UBGtechSpeichernWarnung", 
										  BearbBaugrupp);
				// modified is cleared only after a successful commit; on error it keeps its
				// previous value.
				User.Current.Datenbankverbindung.Commit();
				this.modified = false;
			}
			catch(Exception ex)
			{
				// Any failure, including one in the delete, triggers the rollback. It is then
				// rethrown as ApplicationException carrying only the original message.
				User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// immer 0
		/// </summary>
		public int ID{get {return 0;}}

		/// <summary>
		/// Counts a resource as wage-based when it is a worker, a group or a shift worker. A null
		/// resource also counts as wage-based, and any other structure type does not.
		/// </summary>
		public static bool IsLohnTS(IRessourcenInterface ress)
		{
			if(ress != null)
				if(ress.StrukturTyp == StrukturTyp.Arbeitskraft ||
					ress.StrukturTyp == StrukturTyp.Gruppe ||
					ress.StrukturTyp == StrukturTyp.Schichtarbeiter)

					return true;
				else
					return false;
			else
				return true;
		}

		// Singleton ----------------------------------
		
		private static PPSEinrichtung einrichtung = null;

		/// <summary>
		/// Creates the shared instance on the first call. Later calls return the same object
		/// without reading the table again, so new values from the database appear only after
		/// ReLoad.
		/// </summary>
		public static PPSEinrichtung GetEinrichtung()
		{
			if (einrichtung == null)
				einrichtung = new PPSEinrichtung();
			return einrichtung;
		}

		private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung zEinrichtung = null;

		/// <summary>
		/// Fetches the general setup once per instance and caches it in zEinrichtung.
		/// </summary>
		private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung zephirEinrichtung
		{
			get
			{ 
				if (zEinrichtung != null)
					return this.zEinrichtung;
				return zEinrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();
			}
		}

		/// <summary>
		/// gibt den ImageIndex farbige (absteigend nach Höhe der Chance sortiert) Ampel zurück
		/// </summary>
		/// <param name="chance">das zugrundeliegende Datenbanktiefstfeld</param>
		/// <returns> ImageIndex der Ampel</returns>
		public int GetImageIndexForChance(byte chance )
		{
			// The thresholds are compared with strict greater-than, from highest down. With the
			// defaults 75, 50 and 25, a chance of 80 gives 0, 75 gives 1, 50 gives 2 and 25 gives
			// 3.
			if (chance > greenHigh)
				return 0;
			else if (chance > greenMedium )
				return 1;
			else if (chance > redMedium)
				return 2;
			else
				return 3;
		}



		/// <summary>
		/// 0: automatisch auswählen
		/// 1: manuell auswählen
		/// 2: nachfragen
		/// </summary>
		public int BezugInProdliste
		{
			get{return this.bezugInProdliste;}
			set{this.bezugInProdliste = value;}
		}

		public bool BezugInProdlisteVerwenden
		{
			get{return this.bezugInProdlisteVerwenden;}
			set{this.bezugInProdlisteVerwenden = value;}
		}

		/// <summary>
		/// Nummer, der beim Schnelldruck im FA / Ankommende Aufträge die Dokumente parametrisiert
		/// </summary>
		public int FaSchnellDruck
		{
			get
			{
				// Only the getter clamps; the setter stores any value and Save writes it
				// unclamped. For example, a stored 7 reads as 4 and a stored -1 reads as 0.
				return Math.Max(FAD_LETZTES, Math.Min(FAD_FA, this.faSchnellDruck));
			}
			set
			{
				this.faSchnellDruck = value;
			}
		}


		public string FLnotiz
		{
			get
			{
				return this.flNotiz;
			}
			set
			{
				this.flNotiz = value;
			}
		}

		/// <summary>
		/// Für Artikel Ausschuss / Nacharbeit  = ((AusschussNachProduktionsmenge == true) ? true : false),
		/// 
		/// für FA (bei Endbearbeiten) AusschussNachProduktionsmenge == true
		/// </summary>
		public bool AusschussNachProduktionsmenge
		{
			get
			{
				return ((optionen & AUSSCHUSSNACHPRODMENGE) == AUSSCHUSSNACHPRODMENGE);
			}
			set
			{
				if (value == true)
					optionen = optionen | AUSSCHUSSNACHPRODMENGE;
				else
					optionen = optionen & ~AUSSCHUSSNACHPRODMENGE;
			}
		}

		public PPS.Fertigungsaufträge.Druckoptionen.FADruckOptionen FAPrintOptions
		{
			get{return faDruckOptionen;}
			set{faDruckOptionen = value;}
		}

		public TechPrintOptions TechPrintOptions
		{
			get{return techPrintOptions;}
			set{techPrintOptions = value;}
		}

		public decimal MaterialZuschlag
		{
			get{return materialZuschlag;}
			set{materialZuschlag = value;}
		}

		public decimal MaschineZuschlag
		{
			get{return maschineZuschlag;}
			set{maschineZuschlag = value;}
		}

		public decimal LohnZuschlag
		{
			get{return lohnZuschlag;}
			set{lohnZuschlag = value;}
		}

		public decimal FremdleistungZuschlag
		{
			get{return fremdleistungZuschlag;}
			set{fremdleistungZuschlag = value;}
		}

		public bool ArchivToArtikelstamm
		{
			get{return barchivtoartikelstamm;}
			set{barchivtoartikelstamm = value;}
		}

		public int StaffelNummer
		{
			get{return staffelnummer;}
			set{staffelnummer = value;}
		}

		public PPSEinrichtungKalkSchema GetPPSKalkulationsSchema()
		{
			// Masks out everything except the scheme bits, then looks for one exact pattern. The
			// initial optionen 255 masks to 192, which is LAGER_DURCHSCHNITT. A value with both
			// bit 24 and 64 set matches no pattern and gives Unbekannt.
			int kalkSchemaEingestellt = PPSEinrichtung.KALKSCHEMAMASKE & optionen;

			if (kalkSchemaEingestellt == PPSEinrichtung.BILLIGSTER_ANBIETER)
			{
				return PPSEinrichtungKalkSchema.BilligsterAnbieter;
			} 
			else if	(kalkSchemaEingestellt == PPSEinrichtung.FESTER_ERANBIETER)
			{
				return PPSEinrichtungKalkSchema.FesterAnbieter;
			}
			else if (kalkSchemaEingestellt == PPSEinrichtung.LAGER_DURCHSCHNITT)
			{
				return PPSEinrichtungKalkSchema.Lagerdurchschnitt;
			}
			else if (kalkSchemaEingestellt == PPSEinrichtung.HAUPT_LIEFERANT)
			{
				return PPSEinrichtungKalkSchema.Hauptlieferant;
			} 
			else if (kalkSchemaEingestellt == PPSEinrichtung.MINIMALE_LIEFERZEIT)
			{
				return PPSEinrichtungKalkSchema.MinimaleLieferzeit;
			} 
			else if (kalkSchemaEingestellt == PPSEinrichtung.EKP_DURCHSCHNITT)
			{
				return PPSEinrichtungKalkSchema.EKPDurchschnitt;
			} 
			else if (kalkSchemaEingestellt == PPSEinrichtung.EKP_MANUELL)
			{
				return PPSEinrichtungKalkSchema.EKPManuell;
			}
			else if (kalkSchemaEingestellt == PPSEinrichtung.EKP_EINGESTELLT)
			{
				return PPSEinrichtungKalkSchema.EKP;
			}

			return PPSEinrichtungKalkSchema.Unbekannt;
		}
		/// <summary>
		/// Clears all scheme bits before setting the new pattern, so it never mixes with the
		/// previous one. Unbekannt or any unlisted value leaves the field cleared, which reads back
		/// as Unbekannt.
		/// </summary>
		public void SetPPSKalkulationsSchema(PPSEinrichtungKalkSchema schema)
		{
			// Neues Schema setzen
			this.optionen = this.optionen & ~PPSEinrichtung.KALKSCHEMAMASKE;

			if (schema == PPSEinrichtungKalkSchema.BilligsterAnbieter)
			{
				this.optionen = this.optionen | PPSEinrichtung.BILLIGSTER_ANBIETER;
			} 
			else if (schema == PPSEinrichtungKalkSchema.FesterAnbieter)
			{
				this.optionen = this.optionen | PPSEinrichtung.FESTER_ERANBIETER;
			}
			else if (schema == PPSEinrichtungKalkSchema.Lagerdurchschnitt)
			{
				this.optionen = this.optionen | PPSEinrichtung.LAGER_DURCHSCHNITT;
			}
			else if (schema == PPSEinrichtungKalkSchema.Hauptlieferant)
			{
				this.optionen = this.optionen | PPSEinrichtung.HAUPT_LIEFERANT;
			} 
			else if (schema == PPSEinrichtungKalkSchema.MinimaleLieferzeit)
			{
				this.optionen = this.optionen | PPSEinrichtung.MINIMALE_LIEFERZEIT;;
			} 
			else if (schema == PPSEinrichtungKalkSchema.EKPDurchschnitt)
			{
				this.optionen = this.optionen | PPSEinrichtung.EKP_DURCHSCHNITT;
			} 
			else if (schema == PPSEinrichtungKalkSchema.EKPManuell)
			{
				this.optionen = this.optionen | PPSEinrichtung.EKP_MANUELL;
			}
			else if (schema == PPSEinrichtungKalkSchema.EKP)
			{
				this.optionen = this.optionen | PPSEinrichtung.EKP_EINGESTELLT;
			}
		}

		/// <summary>
		/// Eigenschaften
		/// </summary>
		public bool MaterialKosten
		{
			get { return ((optionen & MATERIALKOSTEN) == MATERIALKOSTEN); }
			set { if (value == true)
					optionen = optionen | MATERIALKOSTEN;
				else
					optionen = optionen & ~MATERIALKOSTEN; }
		}

		public bool LohnKosten
		{
			get { return ((optionen & LOHNKOSTEN) == LOHNKOSTEN); }
			set { if (value == true)
					optionen = optionen | LOHNKOSTEN;
				else
					optionen = optionen & ~LOHNKOSTEN; }
		}

		public bool FremdleistungsKosten
		{
			get { return ((optionen & FREMDLEISTUNGSKOSTEN)== FREMDLEISTUNGSKOSTEN); }
			set { if (value == true)
					optionen = optionen | FREMDLEISTUNGSKOSTEN;
				else
					optionen = optionen & ~FREMDLEISTUNGSKOSTEN; }
		}

		public bool MaschinenKosten
		{
			get { return ((optionen & MASCHINENKOSTEN)== MASCHINENKOSTEN); }
			set { if (value == true)
					optionen = optionen | MASCHINENKOSTEN;
				else
					optionen = optionen & ~MASCHINENKOSTEN; }
		}

		public bool Durchlaufzeit
		{
			get { return ((optionen & DURCHLAUFZEIT)== DURCHLAUFZEIT); }
			set { if (value == true)
					optionen = optionen | DURCHLAUFZEIT;
				else
					optionen = optionen & ~DURCHLAUFZEIT; }
		}


		public bool FifoStartDate
		{
			get { return ((optionen & FIFO_STARTDATE)== FIFO_STARTDATE); }
			set { if (value == true)
					optionen = optionen | FIFO_STARTDATE;
				else
					optionen = optionen & ~FIFO_STARTDATE; }
		}

		public bool BedarfInProduktionsliste
		{
			// Inverted: true while BEDARF_IN_BEDARFSLISTE is cleared.
			get { return ((optionen & BEDARF_IN_BEDARFSLISTE)!= BEDARF_IN_BEDARFSLISTE); }
			set { if (value == false)
					optionen = optionen | BEDARF_IN_BEDARFSLISTE;
				else
					optionen = optionen & ~BEDARF_IN_BEDARFSLISTE; }
		}

		public bool FLArtikelTyp
		{
			// Inverted: true while ARTIKELTYP is cleared, so the initial 255 reports true.
			get { return ((optionen & ARTIKELTYP)!= ARTIKELTYP); }
			set { if (value == false)
					optionen = optionen | ARTIKELTYP;
				else
					optionen = optionen & ~ARTIKELTYP; }
		}

		public KalkPrintOptions KalkDruckOptionen
		{
			get{return kalkPrintOptions;}
			set{kalkPrintOptions = value;}
		}

		public int DispositionSchema
		{
			get{return dispositionSchema;}
			// Clamps into 0 to 2; for example, 5 becomes 2 and -3 becomes 0. TerminierungSchema
			// below clamps the same way.
			set{dispositionSchema = System.Math.Min(2, System.Math.Max(0, value));}
		}

		public int TerminierungSchema
		{
			get{return terminierungSchema;}
			set{terminierungSchema = System.Math.Min(2, System.Math.Max(0, value));}
		}

		public bool AutomatischAuslagernBeiBDE
		{
			get{return automatischAuslagernBeiBDE;}
			set{automatischAuslagernBeiBDE = value;}
		}

		public TechnologieStatus TechnologieStartStatus
		{
			get{return technologieStartStatus;}
			set{technologieStartStatus = value;}
		}

		public int ProduktionslistenAnzeigestart
		{
			get{return produktionslistenAnzeigestart;}
			set{produktionslistenAnzeigestart = value;}
		}

		public WertEinheit AblaufAngebotWE
		{
			get{return ablaufAngebotWE;}
			set{ablaufAngebotWE = value;}
		}

		public bool TermDel
		{
			get{return termDel;}
			set{termDel = value;}
		}

		public bool DispoDel
		{
			get{return dispoDel;}
			set{dispoDel = value;}
		}

		public WertEinheit AblaufWunschendeWE
		{
			get{return ablaufWunschendeWE;}
			set{ablaufWunschendeWE = value;}
		}


		public byte GreenHigh{get{return greenHigh;}set{greenHigh = value;}}

		public byte GreenMedium{get{return greenMedium;}set{greenMedium = value;}}

		/// <summary>
		/// Also sets redLow to one below the new value; RedLow has no setter of its own.
		/// </summary>
		public byte RedMedium{get{return redMedium;}set{redMedium = value; redLow = (byte)(redMedium - 1);}}

		public byte RedLow{get{return redLow;}}

		/// <summary>
		/// Farbe Ressourcen
		/// </summary>
		public System.Drawing.Color FarbeRessourcen
		{
			// Returns SystemColors.Control while no colour is stored. Because Save writes this
			// property, an unset colour is then stored as the ARGB value of Control.
			get{return farbeRes != 0 ? System.Drawing.Color.FromArgb(farbeRes): System.Drawing.SystemColors.Control;}
			set{farbeRes = value.ToArgb();}
		}

		/// <summary>
		/// Farbe Material
		/// </summary>
		public System.Drawing.Color FarbeMaterial
		{
			get{return farbeMat != 0 ? System.Drawing.Color.FromArgb(farbeMat):System.Drawing.SystemColors.Control;}
			set{farbeMat = value.ToArgb();}
		}
		
		/// <summary>
		/// Farbe Baugruppen
		/// </summary>
		public System.Drawing.Color FarbeBaugruppen
		{
			get{return farbeBG != 0 ? System.Drawing.Color.FromArgb(farbeBG):System.Drawing.SystemColors.Control;}
			set{farbeBG = value.ToArgb();}
		}

		public System.Drawing.Color FarbeTechnologie
		{
			get{return farbeTech != 0 ? System.Drawing.Color.FromArgb(farbeTech):System.Drawing.SystemColors.Control;}
			set{farbeTech = value.ToArgb();}
		}

		public System.Drawing.Color FarbeArbeitsgang
		{
			get{return farbeArb != 0 ? System.Drawing.Color.FromArgb(farbeArb):System.Drawing.SystemColors.Control;}
			set{farbeArb = value.ToArgb();}
		}

		public System.Drawing.Color FarbeEntnommenesMaterial
		{
			get{return farbeEntMat != 0 ? System.Drawing.Color.FromArgb(farbeEntMat):System.Drawing.SystemColors.Control;}
			set{farbeEntMat = value.ToArgb();}
		}

		public bool AutomatischEinlagern
		{
			get{return automatischEinlagern;}
			set{automatischEinlagern = value;}
		}

		public bool AutomatischEinlagernBDE
		{
			get{return automatischEinlagernBDE;}
			set{automatischEinlagernBDE = value;}
		}

		public int MaxZeitEinheit{get{return maxZeitEinheit;}set{maxZeitEinheit = value;}}
		/// <summary>
		/// Always true once the constructor has run; see ReLoad.
		/// </summary>
		public bool BilligsterFremdleistungAnbieter
		{
			get{return this.billigFLA;}
		}

		/// <summary>
		/// Maps each scheme to a translated display text. Unbekannt and any unlisted value fall
		/// through to "unbekannt".
		/// </summary>
		public static string KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema kalkulationsSchema)
		{
			if (kalkulationsSchema == PPSEinrichtungKalkSchema.EKPDurchschnitt)
				return Sprachtools.Translate("EKP Durchschnitt");
			if (kalkulationsSchema == PPSEinrichtungKalkSchema.EKPManuell)
				return Sprachtools.Translate("EKP manuell");
			if (kalkulationsSchema == PPSEinrichtungKalkSchema.EKP)
				return Sprachtools.Translate("EKP aus Artikelstamm");
			if (kalkulationsSchema == PPSEinrichtungKalkSchema.FesterAnbieter)
				return Sprachtools.Translate("frei gewählter Anbieter");
			if (kalkulationsSchema == PPSEinrichtungKalkSchema.BilligsterAnbieter)
				return Sprachtools.Translate("günstigster Anbieter");
			if (kalkulationsSchema == PPSEinrichtungKalkSchema.Hauptlieferant)
				return Sprachtools.Translate("Hauptlieferant");
			if (kalkulationsSchema == PPSEinrichtungKalkSchema.Lagerdurchschnitt)
				return Sprachtools.Translate("Lagerdurchschnitt");
			if (kalkulationsSchema == PPSEinrichtungKalkSchema.MinimaleLieferzeit)
				return Sprachtools.Translate("minimale Lieferzeit");
			return Sprachtools.Translate("unbekannt");
		}
	}
}
