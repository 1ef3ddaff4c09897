/*
 * Holds the global PPS settings as one object that is read from, and written back to, the
 * PPSEinrichtung table. GetEinrichtung hands out one cached instance. Its constructor loads the
 * row through Load and fills in defaults in ReLoad; when the row locker reports no record, it
 * saves those defaults at once. Many boolean options are packed as bits into the two integers
 * optionen and optionen2, next to multi-bit codes that are read through masks. Editing follows the
 * lock cycle: QueryEditmode reloads under the lock, callers set properties, and Save replaces the
 * row inside a transaction.
 */
using System;
using System.Text;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using System.Windows.Forms;
using System.Drawing;
using PPS.Enumerations;
using PPS.Fertigungsaufträge.BDE;
using PPS.Fertigungsaufträge.Druckoptionen;
using PPS.Planung.Kapazitätsplanung;
using PPS.Planung.Technologien.Druckoptionen;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Einrichtung
{
	/// <summary>
	/// Globale Einstellungen für die PPS
	/// </summary>
	public class PPSEinrichtung: IDatensatz, IDatabaseRow, ILockableDatensatz
	{
		#region Bitmasken
		/// <summary>
		/// Single-bit flags stored in optionen. The default optionen value 0xFF has all six set, so
		/// every one of these properties reads true until a stored row overwrites optionen.
		/// </summary>
		private const int
			MATERIALKOSTEN			= 0x1,
			LOHNKOSTEN				= 0x2,
			FREMDLEISTUNGSKOSTEN	= 0x4,
			MASCHINENKOSTEN			= 0x8,
			DURCHLAUFZEIT			= 0x10,
			FIFO_STARTDATE			= 0x20;

		/// <summary>
		/// Mask for the calculation-scheme code in optionen: the three bits 0x40, 0x80 and 0x100,
		/// plus the separate bit 0x1000000.
		/// </summary>
		private const int
			KALKSCHEMAMASKE		= 0x10001C0;
		/// <summary>
		/// These are codes inside KALKSCHEMAMASKE, not independent flags. For example,
		/// LAGER_DURCHSCHNITT 0xC0 is BILLIGSTER_ANBIETER plus FESTER_ERANBIETER, so they must be
		/// compared against the whole masked value and never tested bit by bit.
		/// </summary>
		private const int
			BILLIGSTER_ANBIETER				= 0x0000040,
			FESTER_ERANBIETER				= 0x0000080,
			LAGER_DURCHSCHNITT				= 0x00000C0,
			HAUPT_LIEFERANT					= 0x0000100,
			MINIMALE_LIEFERZEIT				= 0x0000140,
			EKP_DURCHSCHNITT				= 0x0000180,
			EKP_MANUELL						= 0x00001C0,
			EKP_EINGESTELLT					= 0x1000000;

		public const int
			AUSSCHUSSNACHPRODMENGE			= 0x0000200;

		private const int
			BEDARF_IN_BEDARFSLISTE			= 0x0000400;
		public const int
			ARTIKELTYP						= 0x0000800;
		/// <summary>
		/// These bits are still read and written by the obsolete properties below. Reusing any of
		/// them for a new option would make those properties report it.
		/// </summary>
		private const int
			FILTER_AK						= 0x0001000,	// OLD
			FILTER_MA						= 0x0002000,	// OLD
			FILTER_WZ						= 0x0004000,	// OLD
			FILTER_USER						= 0x0008000,	// OLD
			PLAN_FA_VERSCHIEBEN				= 0x0010000,	// OLD
			PLAN_SCHICHTMODELLE				= 0x0020000,	// OLD
			PLAN_USER						= 0x0040000;	// OLD

		private const int
			BEI_MEHRARBEIT_WARNEN			= 0x0080000;

		private const int
			KURZTEXTABGLEICHEN				= 0x0100000;

		private const int
			UA_TERMINIEREN					= 0x0200000;
		/// <summary>
		/// The KALKSCHEMA_* bits in this and the next group live in optionen, above the
		/// calculation-scheme mask.
		/// </summary>
		private const int			// Default Einstellung für die Kalkulationsansicht
			KALKSCHEMA_DEFAULT_EINGESTELLT	= 0x2000000;

		private const int			// Kalkulationsoptionen für die BG only kalkulierte Technologien
			KALKSCHEMA_BG_KALKULIERT		= 0x4000000,
			KALKSCHEMA_BG_DEFAULT_EINGESTELLT	= 0x8000000,
			KALKSCHEMA_BG_DEFAULT_KALKULIERT	= 0x10000000;

		/// <summary>
		/// Two-bit field in optionen that the Materialplanungstyp property decodes into four
		/// states.
		/// </summary>
		private const int
			MAT_TERM1						= 0x0400000,
			MAT_TERM2						= 0x0800000;

		/// <summary>
		/// Strategy code in optionen2, compared as a whole masked value. FERTIGSTELLEN_GUT 0x30 is
		/// MANUELL and GESAMT_GUT together, so testing single bits would confuse them.
		/// </summary>
		public const int
			FERTIGSTELLEN_STRATEGIE			= 0x170,
            FERTIGSTELLEN_MANUELL           = 0x10,
            FERTIGSTELLEN_GESAMT_GUT        = 0x20,
            FERTIGSTELLEN_GUT               = 0x30,
            FERTIGSTELLEN_SOLLMENGE         = 0x40;
        /// <summary>
        /// Flags in optionen2, not optionen. The same numeric value means different things in the
        /// two words; for example, 0x1 is RESTRIKTIVE_BDE here and MATERIALKOSTEN in optionen.
        /// </summary>
        private const int
			RESTRIKTIVE_BDE					= 0x001,
			AUTO_ZEITMELDEN					= 0x002,
			AUTO_UNTERAUFTRÄGEFERTIG		= 0x004,
			PREISE_AUS_PPS					= 0x008,
			AUSSCHUSSGRUNDE					= 0x080;

		#endregion

		/// <summary>
		/// Captured from User.Current in the constructor. It supplies the database connection, the
		/// row locker's identity and the per-user BearbBaugrupp setting.
		/// </summary>
		private WindowsControlLibrary.Benutzerverwaltung.User user;
		private DatabaseLibrary.DB_Connection dbcon;
		/// <summary>
		/// Lock and version holder for the settings row, keyed on EinrichtungID with the value of
		/// ID. Editiermodus, QueryEditmode and Save all go through it.
		/// </summary>
		private DataRowLocker rowVersionInfo;

		/// <summary>
		/// Set only by SetModified. Save, Reject and DeleteModified clear it; property setters do
		/// not touch it.
		/// </summary>
		private bool modified=false;
		public const int Zählschritte=10;

		/// <summary>
		/// Not a table column. Load reads it from the user's stored settings with a default of
		/// true, and Save writes it back there.
		/// </summary>
		public bool BearbBaugrupp=false;

		PPS.Enumerations.TechnologieStatus technologieStartStatus = PPS.Enumerations.TechnologieStatus.InEntwicklung;

		#region Datenbankstruktur
		/// <summary>
		/// Both rounding values come from ZephirEinrichtung in ReLoad and are not stored in the
		/// PPSEinrichtung table.
		/// </summary>
		private int RundungAnzeige = 0;
		public int RundungRechnung = 0;
		private bool billigFLA=false;
		private int farbeBG=0;
		private int farbeMat=0;
		private int farbeRes=0;
		private int farbeTech=0;
		private int farbeArb=0;
		private int farbeEntMat = 0;
		private bool automatischEinlagern=false;
		private bool automatischAuslagernBeiBDE=false;
		private bool automatischEinlagernBDE=false;
		private int dispositionSchema = 0;
		private int inventurSchema = 0;
		private int terminierungSchema = 0;
		private byte greenHigh=0;
		private byte greenMedium=0;
		private byte redMedium=0, redLow=0;
		PPS.Planung.Technologien.Druckoptionen.KalkPrintOptions kalkPrintOptions=PPS.Planung.Technologien.Druckoptionen.KalkPrintOptions.TechnologiePosition;
		private int maxZeitEinheit = 14;

		WertEinheit ablaufAngebotWE;
		private bool termDel, dispoDel; // Löschliste terminieren, Löschliste disponieren
		WertEinheit ablaufWunschendeWE;

		private int produktionslistenAnzeigestart;
		private int faSchnellDruck;
		private PPS.Planung.Technologien.Druckoptionen.TechPrintOptions techPrintOptions = PPS.Planung.Technologien.Druckoptionen.TechPrintOptions.TechPosition;
		private PPS.Fertigungsaufträge.Druckoptionen.FADruckOptionen faDruckOptionen = PPS.Fertigungsaufträge.Druckoptionen.FADruckOptionen.FALangtext;
		private decimal materialZuschlag=0;
		private decimal maschineZuschlag=0;
		private decimal lohnZuschlag=0;
		private decimal fremdleistungZuschlag=0;
		private bool barchivtoartikelstamm=false;
		private int staffelnummer=0;
		/// <summary>
		/// Second option word. It holds the BDE flags and the finishing strategy and starts at 0,
		/// so all of those read false or MANUELL until a row is loaded.
		/// </summary>
		private int optionen2=0;

		private bool teilBestellungenZulassen = false;
		private bool grobterminierung = false;
		private bool kwTerminierung = false;
		private int kwVorlauf = 5;
		private bool leitstandanzeigennachteminierung = false;
		private Lagerhaltungsstrategien lagerhaltungsstrategie;

		/// <summary>
		/// RTF template with translated labels and bracketed tokens such as [ZNr] and [FANr]. It is
		/// built per instance with the language active at construction, and Load falls back to it
		/// when no note text was obtained.
		/// </summary>
		private string defaultFLNotiz=@"{\rtf1\ansi\ansicpg1252\deff0\deflang1031{\fonttbl{\f0\fnil\fcharset0 Arial;}{\f1\fswiss\fcharset0 Arial;}}"+
@"\viewkind4\uc1\pard\tx720\tx1440\tx2160\tx2880\tx3600\tx4320\tx5040\tx5760\tx6480\tx7200\tx7920\tx8640\tx9360"+
@"\tx10080\tx10800\tx11520\tx12240\tx12960\tx13680\tx14400\tx15120\fs18 "+Sprachtools.Translate("Bestellung laut Zeichnungsnummer:")+
@"[ZNr] \par "+Sprachtools.Translate("Fertigungsauftrag:")+" [FANr] "+Sprachtools.Translate("Position")+": [FAP] "+Sprachtools.Translate("Fremdleistung")+
@"\par "+Sprachtools.Translate("Technologie:")+@" [TNr] [TBez]\par "+Sprachtools.Translate("Arbeitsgang:")+@" [AGNr] [AGBez]\f1\fs20\par}";
		private string flNotiz="";
		/// <summary>
		/// Process-wide cache for NotizInDB: -1 not yet computed, 1 yes, 0 no.
		/// </summary>
		private static int notizInDB=-1;
		/// <summary>
		/// Default before any row is read. Through the masks above, 0xFF turns on the six cost and
		/// time flags and yields calculation scheme 0xC0, that is Lagerdurchschnitt.
		/// </summary>
		private int optionen=0xFF;
		#endregion

		public PPS.Enumerations.TechnologieStatus TechnologieStartStatus
		{
			get	{ return technologieStartStatus; }
			set	{ technologieStartStatus = value; }
		}

		#region Old or removed Optionen
		/// <summary>
		/// Not available cause the new control panel 'Fertigungsleistand'
		/// </summary>
		[Obsolete( "Not available cause the new control panel 'Fertigungsleistand'")]
		public bool FilterArbeitskraft
		{
			// Inverted storage, as in FilterMaschine and FilterWerkzeug: the filter is on while
			// the bit is cleared.
			get { return (optionen & FILTER_AK) != FILTER_AK; }
			set { if (value) optionen &= ~FILTER_AK; else optionen |= FILTER_AK; }
		}
		/// <summary>
		/// Not avialable cause the new control panel 'Fertigungsleistand'
		/// </summary>
		[Obsolete("Not avialable cause the new control panel 'Fertigungsleistand'")]
		public bool FilterMaschine
		{
			get { return (optionen & FILTER_MA) != FILTER_MA; }
			set { if (value) optionen &= ~FILTER_MA; else optionen |= FILTER_MA; }
		}
		/// <summary>
		/// Not avialable cause the new control panel 'Fertigungsleistand'
		/// </summary>
		[Obsolete("Not avialable cause the new control panel 'Fertigungsleistand'")]
		public bool FilterWerkzeug
		{
			get { return (optionen & FILTER_WZ) != FILTER_WZ; }
			set { if (value) optionen &= ~FILTER_WZ; else optionen |= FILTER_WZ; }
		}
		/// <summary>
		/// Not avialable cause the new control panel 'Fertigungsleistand'
		/// </summary>
		[Obsolete("Not avialable cause the new control panel 'Fertigungsleistand'")]
		public bool FilterNutzer
		{
			get { return (optionen & FILTER_USER) == FILTER_USER; }
			set { if (value) optionen |= FILTER_USER; else optionen &= ~FILTER_USER; }
		}

		/// <summary>
		/// Not avialable cause the new control panel 'Fertigungsleistand'
		/// </summary>
		[Obsolete("Not avialable cause the new control panel 'Fertigungsleistand'")]
		public bool PlantafelFAganzVerschieben
		{
			get { return (optionen & PLAN_FA_VERSCHIEBEN) == PLAN_FA_VERSCHIEBEN; }
			set { if (value) optionen |= PLAN_FA_VERSCHIEBEN; else optionen &= ~PLAN_FA_VERSCHIEBEN; }
		}

		public bool UnteraufträgeTerminieren
		{
			get { return (optionen & UA_TERMINIEREN) == UA_TERMINIEREN; }
			set { if (value) optionen |= UA_TERMINIEREN; else optionen &= ~UA_TERMINIEREN; }
		}

		/// <summary>
		/// Einstellung für die Fertigungsmaterialliste (FML)
		/// </summary>
		public Materialplanungstyp Materialplanungstyp
		{
			// Bit pairs (MAT_TERM1, MAT_TERM2): both clear gives aus, only TERM2 gives vorlauf,
			// only TERM1 gives bestellungen, both set gives bestellungenBestätigt.
			get
			{
				if ((optionen & MAT_TERM1) == MAT_TERM1)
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
			set
			{
				if (value == Materialplanungstyp.aus)
				{
					optionen &= ~MAT_TERM1;
					optionen &= ~MAT_TERM2;
				}
				else if (value == Materialplanungstyp.vorlauf)
				{
					optionen &= ~MAT_TERM1;
					optionen |= MAT_TERM2;
				}
				else if (value == Materialplanungstyp.bestellungen)
				{
					optionen |= MAT_TERM1;
					optionen &= ~MAT_TERM2;
				}
				else
				{
					// Any value not matched above, including bestellungenBestätigt, sets both
					// bits.
					optionen |= MAT_TERM1;
					optionen |= MAT_TERM2;
				}
			}
		}

		[System.Obsolete("Not avialable cause the new control panel 'Fertigungsleistand'")]
		public bool PlantafelSchichtmodelle
		{
			get { return (optionen & PLAN_SCHICHTMODELLE) == PLAN_SCHICHTMODELLE; }
			set { if (value) optionen |= PLAN_SCHICHTMODELLE; else optionen &= ~PLAN_SCHICHTMODELLE; }
		}

		/// <summary>
		/// Not avialable cause the new control panel 'Fertigungsleistand'
		/// </summary>
		[Obsolete( "Not avialable cause the new control panel 'Fertigungsleistand'")]
		public bool PlantafelAnsichtNutzer
		{
			get { return (optionen & PLAN_USER) == PLAN_USER; }
			set { if (value) optionen |= PLAN_USER; else optionen &= ~PLAN_USER; }
		}


		public bool BeiMehrArbeitWarnen
		{
			// Inverted: warning is on while the bit is cleared. The 0xFF default leaves 0x80000
			// clear, so it starts as true.
			get { return (optionen & BEI_MEHRARBEIT_WARNEN) != BEI_MEHRARBEIT_WARNEN; }
			set { if (value) optionen &= ~BEI_MEHRARBEIT_WARNEN; else optionen |= BEI_MEHRARBEIT_WARNEN; }
		}

		public bool KurztextAutomatischÜbernehmen
		{
			get { return (optionen & KURZTEXTABGLEICHEN) == KURZTEXTABGLEICHEN; }
			set { if (value) optionen |= KURZTEXTABGLEICHEN; else optionen &= ~KURZTEXTABGLEICHEN; }
		}

		public bool KalkDefaultEinstellungen
		{
			get { return (optionen & KALKSCHEMA_DEFAULT_EINGESTELLT) == KALKSCHEMA_DEFAULT_EINGESTELLT; }
			set { if (value) optionen |= KALKSCHEMA_DEFAULT_EINGESTELLT; else optionen &= ~KALKSCHEMA_DEFAULT_EINGESTELLT; }
		}

		public bool KalkBGkalkuliert
		{
			get { return (optionen & KALKSCHEMA_BG_KALKULIERT) == KALKSCHEMA_BG_KALKULIERT; }
			set { if (value) optionen |= KALKSCHEMA_BG_KALKULIERT; else optionen &= ~KALKSCHEMA_BG_KALKULIERT; }
		}
		public BGKalkschema BGkalkschema
		{
			get
			{
				// Adding the two distinct bits equals OR-ing them. If both bits are set, neither
				// comparison matches and the result is EKPManuell, the same as when both are
				// clear.
				int tmpVal = optionen & (KALKSCHEMA_BG_DEFAULT_EINGESTELLT + KALKSCHEMA_BG_DEFAULT_KALKULIERT);
				if (tmpVal == KALKSCHEMA_BG_DEFAULT_EINGESTELLT)
					return BGKalkschema.EKPEingestellt;
				else if (tmpVal == KALKSCHEMA_BG_DEFAULT_KALKULIERT)
					return BGKalkschema.EKPKalkuliert;
				else
					return BGKalkschema.EKPManuell;
			}
			set
			{
				// Clears both bits first, so EKPManuell, or any other value, leaves them cleared.
				// The += is then safe because the target bit is known to be zero.
				optionen &= (~(KALKSCHEMA_BG_DEFAULT_EINGESTELLT + KALKSCHEMA_BG_DEFAULT_KALKULIERT));
				if (value == BGKalkschema.EKPEingestellt)
					optionen += KALKSCHEMA_BG_DEFAULT_EINGESTELLT;
				else if (value == BGKalkschema.EKPKalkuliert)
					optionen += KALKSCHEMA_BG_DEFAULT_KALKULIERT;
			}
		}

		#endregion

		#region Options 2
		public bool PreiseAusPPS
		{
			get { return (optionen2 & PREISE_AUS_PPS) == PREISE_AUS_PPS; }
			set { if (value) optionen2 |= PREISE_AUS_PPS; else optionen2 &= ~PREISE_AUS_PPS; }
		}

		/// <summary>
		/// Die BDE bucht restriktiv (Abwahl von Arbeit T oder B ist nicht möglich)
		/// </summary>
		public bool RestriktiveBDE
		{
			get { return (optionen2 & RESTRIKTIVE_BDE) == RESTRIKTIVE_BDE; }
			set { if (value) optionen2 |= RESTRIKTIVE_BDE; else optionen2 &= ~RESTRIKTIVE_BDE; }
		}
		/// <summary>
		/// Der eigene Arbeitsgang wird bebucht und mit der eingegebenen Meldezeit bzw. -menge gemeldet (Rüsten, Stücktermin)
		/// </summary>
		public bool AutoZeitMelden
		{
			get { return (optionen2 & AUTO_ZEITMELDEN) == AUTO_ZEITMELDEN; }
			set { if (value) optionen2 |= AUTO_ZEITMELDEN; else optionen2 &= ~AUTO_ZEITMELDEN; }
		}

		public bool Ausschussgruende
		{
			get { return (optionen2 & AUSSCHUSSGRUNDE) == AUSSCHUSSGRUNDE; }
			set { if (value) optionen2 |= AUSSCHUSSGRUNDE; else optionen2 &= ~AUSSCHUSSGRUNDE; }
		}
		/// <summary>
		/// Fügt die vollständige Menge aller stillgelegten Unteraufträge am Fertigungsauftrag als Unteraufträge abgeschlossen hinzu
		/// </summary>
		public bool UnteraufträgeAutoFertig
		{
			get { return (optionen2 & AUTO_UNTERAUFTRÄGEFERTIG) == AUTO_UNTERAUFTRÄGEFERTIG; }
			set { if (value) optionen2 |= AUTO_UNTERAUFTRÄGEFERTIG; else optionen2 &= ~AUTO_UNTERAUFTRÄGEFERTIG; }
		}

		public int FaSchnellDruck
		{
			get
			{
				// Clamps the stored value into FAD_LETZTES..FAD_FA, 0 to 4; a stored 7 reads as 4
				// and -1 as 0. The setter and Save keep the raw value.
				return Math.Max( FAD_LETZTES, Math.Min( FAD_FA, faSchnellDruck ) );
			}
			set { faSchnellDruck = value; }
		}

		public string FLnotiz
		{
			get { return flNotiz; }
			set { flNotiz = value;}
		}

		#endregion

		#region Options
		public bool AusschussNachProduktionsmenge
		{
			get { return (optionen & AUSSCHUSSNACHPRODMENGE) == AUSSCHUSSNACHPRODMENGE; }
			set
			{
				if (value) optionen |= AUSSCHUSSNACHPRODMENGE;
				else optionen &= ~AUSSCHUSSNACHPRODMENGE;
			}
		}

		public FADruckOptionen FAPrintOptions
		{
			get { return faDruckOptionen; }
			set { faDruckOptionen = value; }
		}

		public TechPrintOptions TechPrintOptions
		{
			get { return techPrintOptions; }
			set { techPrintOptions = value; }
		}

		public decimal MaterialZuschlag
		{
			get { return materialZuschlag; }
			set { materialZuschlag = value; }
		}

		public decimal MaschineZuschlag
		{
			get { return maschineZuschlag; }
			set { maschineZuschlag = value; }
		}

		public decimal LohnZuschlag
		{
			get { return lohnZuschlag; }
			set { lohnZuschlag = value; }
		}

		public decimal FremdleistungZuschlag
		{
			get { return fremdleistungZuschlag; }
			set { fremdleistungZuschlag = value; }
		}

		public bool ArchivToArtikelstamm
		{
			get { return barchivtoartikelstamm; }
			set { barchivtoartikelstamm = value; }
		}

		public int StaffelNummer
		{
			get { return staffelnummer; }
			set { staffelnummer = value; }
		}

		#region Einrichtung der PPS Kalkulationsschema

		/// <summary>
		/// Reads the scheme from the masked optionen. With the default 0xFF, 0xFF &amp; 0x10001C0 =
		/// 0xC0 gives Lagerdurchschnitt. Combinations such as 0x10000C0 match no case and give
		/// Unbekannt.
		/// </summary>
		public PPSEinrichtungKalkSchema GetPPSKalkulationsSchema()
		{
			int schema = ( KALKSCHEMAMASKE & optionen );
			PPSEinrichtungKalkSchema res;
			switch (schema)
			{
				case BILLIGSTER_ANBIETER : res = PPSEinrichtungKalkSchema.BilligsterAnbieter; break;
				case FESTER_ERANBIETER : res = PPSEinrichtungKalkSchema.FesterAnbieter; break;
				case LAGER_DURCHSCHNITT : res = PPSEinrichtungKalkSchema.Lagerdurchschnitt; break;
				case HAUPT_LIEFERANT : res = PPSEinrichtungKalkSchema.Hauptlieferant; break;
				case MINIMALE_LIEFERZEIT : res = PPSEinrichtungKalkSchema.MinimaleLieferzeit; break;
				case EKP_DURCHSCHNITT : res = PPSEinrichtungKalkSchema.EKPDurchschnitt; break;
				case EKP_MANUELL : res = PPSEinrichtungKalkSchema.EKPManuell; break;
				case EKP_EINGESTELLT : res = PPSEinrichtungKalkSchema.EKP; break;
				default : res = PPSEinrichtungKalkSchema.Unbekannt; break;
			}
			return res;
		}

		/// <summary>
		/// The whole mask is cleared before the new code is OR-ed in, so switching schemes cannot
		/// leave bits of the old code behind.
		/// </summary>
		public void SetPPSKalkulationsSchema(PPSEinrichtungKalkSchema schema)
		{
			// Zuerst alle bits löschen
			optionen = ( optionen & ~KALKSCHEMAMASKE );
			int tmp;
			switch (schema)
			{
				case PPSEinrichtungKalkSchema.BilligsterAnbieter : tmp = BILLIGSTER_ANBIETER; break;
				case PPSEinrichtungKalkSchema.FesterAnbieter : tmp = FESTER_ERANBIETER; break;
				case PPSEinrichtungKalkSchema.Lagerdurchschnitt : tmp = LAGER_DURCHSCHNITT; break;
				case PPSEinrichtungKalkSchema.Hauptlieferant : tmp = HAUPT_LIEFERANT; break;
				case PPSEinrichtungKalkSchema.MinimaleLieferzeit : tmp = MINIMALE_LIEFERZEIT; break;
				case PPSEinrichtungKalkSchema.EKPDurchschnitt : tmp = EKP_DURCHSCHNITT; break;
				case PPSEinrichtungKalkSchema.EKPManuell : tmp = EKP_MANUELL; break;
				case PPSEinrichtungKalkSchema.EKP : tmp = EKP_EINGESTELLT; break;
				// Unbekannt and unmatched values leave the field at zero, which
				// GetPPSKalkulationsSchema again reads as Unbekannt.
				default : tmp = 0; break;
			}
			optionen |= tmp;
		}

		public bool MaterialKosten
		{
			get { return (optionen & MATERIALKOSTEN) == MATERIALKOSTEN; }
			set { if (value)	optionen |= MATERIALKOSTEN; else optionen &= ~MATERIALKOSTEN; }
		}
		public bool LohnKosten
		{
			get { return (optionen & LOHNKOSTEN) == LOHNKOSTEN; }
			set { if (value)	optionen |= LOHNKOSTEN; else optionen &= ~LOHNKOSTEN; }
		}
		public bool FremdleistungsKosten
		{
			get { return (optionen & FREMDLEISTUNGSKOSTEN) == FREMDLEISTUNGSKOSTEN; }
			set { if (value) optionen |= FREMDLEISTUNGSKOSTEN; else optionen &= ~FREMDLEISTUNGSKOSTEN; }
		}
		public bool MaschinenKosten
		{
			get { return (optionen & MASCHINENKOSTEN) == MASCHINENKOSTEN; }
			set { if (value) optionen |= MASCHINENKOSTEN; else optionen &= ~MASCHINENKOSTEN; }
		}
		public bool Durchlaufzeit
		{
			get { return (optionen & DURCHLAUFZEIT) == DURCHLAUFZEIT; }
			set { if (value) optionen |= DURCHLAUFZEIT; else optionen &= ~DURCHLAUFZEIT; }
		}
		public bool FifoStartDate
		{
			get { return (optionen & FIFO_STARTDATE) == FIFO_STARTDATE; }
			set { if (value) optionen |= FIFO_STARTDATE; else optionen &= ~FIFO_STARTDATE; }
		}
		public bool BedarfInProduktionsliste
		{
			// Inverted: the property is true while the bit is cleared.
			get { return (optionen & BEDARF_IN_BEDARFSLISTE) != BEDARF_IN_BEDARFSLISTE; }
			set { if (value) optionen &= ~BEDARF_IN_BEDARFSLISTE; else optionen |= BEDARF_IN_BEDARFSLISTE; }
		}

		public bool FLArtikelTyp
		{
			// Inverted storage: a cleared bit means true, a set bit means false.
			get { return (optionen & ARTIKELTYP) != ARTIKELTYP; }
			set { if (value) optionen &= ~ARTIKELTYP; else optionen |= ARTIKELTYP; }
		}
		#endregion

		public PPS.Planung.Technologien.Druckoptionen.KalkPrintOptions KalkDruckOptionen
		{
			get { return kalkPrintOptions; }
			set { kalkPrintOptions = value; }
		}

		public int DispositionSchema
		{
			get { return dispositionSchema; }
			// Clamped to 0..2, so 5 is stored as 2 and -1 as 0. Load assigns the field directly
			// and so bypasses this clamp, as it does in the next two setters.
			set { dispositionSchema = Math.Min(2, Math.Max(0, value )); }
		}

		public int InventurSchema
		{
			get { return inventurSchema; }
			set { inventurSchema = Math.Min(2, Math.Max(0, value )); }
		}

		public int TerminierungSchema
		{
			get { return terminierungSchema; }
			set { terminierungSchema = Math.Min(2, Math.Max(0, value )); }
		}

		public bool AutomatischAuslagernBeiBDE
		{
			get { return automatischAuslagernBeiBDE; }
			set { automatischAuslagernBeiBDE = value;}
		}

		public int ProduktionslistenAnzeigestart
		{
			get { return produktionslistenAnzeigestart; }
			set { produktionslistenAnzeigestart = value; }
		}

		public WertEinheit AblaufAngebotWE
		{
			get { return ablaufAngebotWE; }
			set { ablaufAngebotWE = value; }
		}
		public bool TermDel
		{
			get { return termDel; }
			set { termDel = value; }
		}
		public bool DispoDel
		{
			get { return dispoDel; }
			set { dispoDel = value; }
		}
		public WertEinheit AblaufWunschendeWE
		{
			get { return ablaufWunschendeWE; }
			set { ablaufWunschendeWE = value; }
		}
		public byte GreenHigh
		{
			get { return greenHigh; }
			set { greenHigh = value; }
		}
		public byte GreenMedium
		{
			get { return greenMedium; }
			set { greenMedium = value; }
		}
		public byte RedMedium
		{
			get { return redMedium; }
			// redLow is always derived as one below redMedium; the 25 default set in ReLoad gives
			// 24. It has no setter of its own, and Save does not store it.
			set { redMedium = value; redLow = (byte)(redMedium-1); }
		}
		public byte RedLow
		{
			get { return redLow; }
		}
		public Color FarbeRessourcen
		{
			get
			{
				// Zero means no colour was chosen, so the system control colour is shown instead.
				// The same rule holds for every Farbe* property, and Load round-trips the stored
				// integer through FromArgb and ToArgb unchanged.
				if (farbeRes == 0)
					return SystemColors.Control;
				else
					return Color.FromArgb(farbeRes);
			}
			set { farbeRes = value.ToArgb(); }
		}
		public Color FarbeMaterial
		{
			get
			{
				if (farbeMat == 0)
					return SystemColors.Control;
				else
					return Color.FromArgb(farbeMat);
			}
			set{ farbeMat = value.ToArgb(); }
		}
		public Color FarbeBaugruppen
		{
			get
			{
				if (farbeBG == 0)
					return SystemColors.Control;
				else
					return Color.FromArgb(farbeBG);
			}
			set{ farbeBG = value.ToArgb(); }
		}

		public Color FarbeTechnologie
		{
			get
			{
				if (farbeTech == 0)
					return SystemColors.Control;
				else
					return Color.FromArgb(farbeTech);
			}
			set{ farbeTech = value.ToArgb(); }
		}

		public Color FarbeArbeitsgang
		{
			get
			{
				if (farbeArb == 0)
					return SystemColors.Control;
				else
					return Color.FromArgb(farbeArb);
			}
			set { farbeArb = value.ToArgb(); }
		}

		public Color FarbeEntnommenesMaterial
		{
			get
			{
				if (farbeEntMat == 0)
				{
					return SystemColors.Control;
				}
				else
				{
					return Color.FromArgb(farbeEntMat);
				}
			}
			set { farbeEntMat = value.ToArgb(); }
		}

		public bool AutomatischEinlagern
		{
			get { return automatischEinlagern; }
			set { automatischEinlagern = value; }
		}

		public bool AutomatischEinlagernBDE
		{
			get { return automatischEinlagernBDE; }
			set { automatischEinlagernBDE = value; }
		}

		public int MaxZeitEinheit
		{
			get { return maxZeitEinheit; }
			set { maxZeitEinheit = value; }
		}

		/// <summary>
		/// Backed by billigFLA, which ReLoad sets to true. Nothing else assigns it, so it reads
		/// true after construction with a user.
		/// </summary>
		public bool BilligsterFremdleistungAnbieter
		{
			get { return billigFLA; }
		}

		#region Properties = ZephirEinrichtung
		/// <summary>
		/// Lazily fetches the ZephirEinrichtung on first use and caches it in zEinrichtung for the
		/// life of this instance.
		/// </summary>
		private ZephirEinrichtung zephirEinrichtung
		{
			get
			{
				if (zEinrichtung == null)
					return zEinrichtung = ZephirEinrichtung.GetEinrichtung();
				else
					return zEinrichtung;
			}
		}
		#endregion
		#endregion

		ZephirEinrichtung zEinrichtung = null;

		#region statischer Member
		/// <summary>
		/// Without a current user it returns at once, leaving dbcon and the locker unset. Every
		/// method that touches the database then depends on them.
		/// </summary>
		public PPSEinrichtung()
		{
			user = User.Current;
			if (user == null) return;
			this.dbcon = user.Datenbankverbindung;
			bool edit = false;
			// A ZephirRecordNotFoundException here marks that no settings record exists. The
			// fallback locker is built with an extra 0, and edit is set so the defaults get
			// written below.
			try
			{
				rowVersionInfo = CreateRowVersionInfo();
			}
			catch (ZephirRecordNotFoundException)
			{
				rowVersionInfo = new DataRowLocker(user, "ppseinrichtung", "EinrichtungID", ID, 0);
				edit = true;
			}
			ReLoad();

			// Saving needs edit mode, so a temporary edit mode wraps the Save that writes the
			// freshly defaulted row. It is then switched back with the parameterless call.
			if (edit)
			{
				rowVersionInfo.SetTempEditiermodus(true);
				Save();
				rowVersionInfo.SetTempEditiermodus();
			}
		}

		/// <summary>
		/// Load first, then replace zero thresholds with 75, 50 and 25 and missing time values with
		/// defaults. The rounding values are taken from ZephirEinrichtung each time.
		/// </summary>
		internal void ReLoad()
		{
			this.Load();
			if (GreenHigh == 0) GreenHigh = 75;
			if (GreenMedium == 0) GreenMedium = 50;
			if (RedMedium == 0) RedMedium = 25;
			if (ablaufAngebotWE == null)
				ablaufAngebotWE = new WertEinheit(2, EinheitenTabelle.GetEinheitByID(14));
			if (ablaufWunschendeWE == null)
				ablaufWunschendeWE = new WertEinheit(2, EinheitenTabelle.GetEinheitByID(14));
			if ( technologieStartStatus == null )
				technologieStartStatus = TechnologieStatus.InEntwicklung;

			billigFLA = true;
			RundungAnzeige = zephirEinrichtung.MengenAngabenNKS_PPS;
			RundungRechnung = zephirEinrichtung.MengenangabenNKS;
		}

		/// <summary>
		/// Shared cache behind GetEinrichtung.
		/// </summary>
		static PPSEinrichtung einrichtung;

		/// <summary>
		/// The first call constructs and loads the settings; every later call returns the same
		/// object, which ReLoad and QueryEditmode refresh in place.
		/// </summary>
		public static PPSEinrichtung GetEinrichtung()
		{
			if (einrichtung == null)
				einrichtung = new PPSEinrichtung();
			return einrichtung;
		}

		private void Load()
		{
			// Only the first row is read. Save deletes all rows before inserting one, so the table
			// is expected to hold a single row. With no row, all fields keep their current values.
			using (IDataReaderEx reader = dbcon.getResultReaderEx("Select * from PPSEinrichtung"))
			{
				if (reader.Read())
				{
					// These go through the property setters, so RedMedium also recomputes redLow.
					// The fields further down are assigned directly and skip the setter clamps.
					FarbeBaugruppen = Color.FromArgb(reader.GetInt32("FarbeBG"));
					FarbeRessourcen = Color.FromArgb(reader.GetInt32("FarbeRes"));
					FarbeMaterial = Color.FromArgb(reader.GetInt32("FarbeMat"));
					FarbeTechnologie = Color.FromArgb(reader.GetInt32("FarbeTech"));
					FarbeArbeitsgang = Color.FromArgb(reader.GetInt32("FarbeArb"));
					FarbeEntnommenesMaterial = Color.FromArgb(reader.GetInt32("FarbeEntMat"));
					AutomatischEinlagern = reader.GetBoolean("bautoEinlagern");
					AutomatischEinlagernBDE = reader.GetBoolean("bautoEinlagernBDE");
					AutomatischAuslagernBeiBDE = reader.GetBoolean("bautoAuslagern");
					GreenHigh = reader.GetByte("greenHigh");
					GreenMedium = reader.GetByte("greenMedium");
					RedMedium = reader.GetByte("redMedium");
					TermDel = reader.GetBoolean("bTermDel");
					DispoDel = reader.GetBoolean("bDispoDel");
					AblaufAngebotWE = WindowsControlLibrary.Misc.WE.GetWertEinheit(reader, "ablaufAngebot");
					AblaufWunschendeWE = WindowsControlLibrary.Misc.WE.GetWertEinheit(reader, "ablaufWunschende");
					TechnologieStartStatus = PPS.Enumerations.TechnologieStatus.GetByID( reader.GetInt32( "technologieStartStatus" ) );

					produktionslistenAnzeigestart = reader.GetInt32("produktionslistenAnzeigestart");
					kalkPrintOptions = (KalkPrintOptions)reader.GetInt32("xDruckOption");
					techPrintOptions = (TechPrintOptions)reader.GetInt32("xTechDruckOption");
					materialZuschlag = reader.GetDecimal("fpMaterialZuschlag");
					maschineZuschlag = reader.GetDecimal("fpMaschineZuschlag");
					lohnZuschlag = reader.GetDecimal("fpLohnZuschlag");
					fremdleistungZuschlag = reader.GetDecimal("fpFremdleistungZuschlag");
					barchivtoartikelstamm = reader.GetBoolean("bArchivToArtikelstamm");
					staffelnummer = reader.GetInt32("Staffelnummer");
					// Loading optionen and optionen2 replaces every packed flag and code at once,
					// including the 0xFF default.
					optionen = reader.GetInt32("Optionen");
					optionen2 = reader.GetInt32("Optionen2");
					faDruckOptionen = (FADruckOptionen)reader.GetInt32("xFADruckOption");
					maxZeitEinheit = reader.GetInt32("MaxZeitEinheit");
					terminierungSchema = reader.GetInt16("eTerminierungSchema");
					dispositionSchema = reader.GetInt16("eDispositionSchema");
					inventurSchema = reader.GetInt16("eInventurSchema");

					// Stored raw; only the FaSchnellDruck getter clamps it.
					faSchnellDruck = reader.GetInt16( "eFaSchnellDruck" );
					if ( NotizInDB )
						flNotiz = reader.GetString("aFLnotiz");
					// Covers both an empty stored note and the case where NotizInDB is false and
					// nothing was read.
					if ( flNotiz == "" ) flNotiz = defaultFLNotiz;

					teilBestellungenZulassen = reader.GetBoolean("bTeilbestellungen");
					grobterminierung = reader.GetBoolean("bGrobterminierung");
					kwTerminierung = reader.GetBoolean("bKwTerminierung");
					kwVorlauf = reader.GetInt16( "kwVorlauf" );

					lagerhaltungsstrategie = Lagerhaltungsstrategien.GetByID( reader.GetInt32( "eLagerhaltungsstrategie" ) );
					leitstandanzeigennachteminierung = reader.GetBoolean("bLeitstandAnzeigen");
				}
				// Read outside the row check, so it is refreshed from the user settings even when
				// the table is empty.
				BearbBaugrupp = User.Current.GetBoolValue( typeof(PPS.Planung.Technologien.TechnologieEditForm), "UBGtechSpeichernWarnung", true );
			}
		}
		#endregion

		#region IDatensatz Members

		/// <summary>
		/// On success it reloads from the database, so editing starts from the current stored
		/// state. Load is used rather than ReLoad, so the zero-threshold defaults are not applied
		/// again here.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if (rowVersionInfo.QueryEditmode())
				{
					this.Load();
					return true;
				}
				return false;
			}
			catch (EditmodeFailedException ex)
			{
				// A lock held by another user surfaces as an ApplicationException naming that
				// user.
				throw new ApplicationException(Sprachtools.Translate("Die Einrichtung kann nicht bearbeitet werden, da sie bereits von {0} bearbeitet wird.", ex.User.VollName));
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

		/// <summary>
		/// Locks the row whose EinrichtungID equals ID, which is always 0.
		/// </summary>
		public DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(user, "ppseinrichtung", "EinrichtungID", ID);
		}

		/// <summary>
		/// Always false: the settings row is treated as existing, since the constructor writes it
		/// when it is missing.
		/// </summary>
		public bool IsNew
		{
			get { return false; }
		}

		public bool Modified
		{
			get
			{
				return modified;
			}
		}

		internal void DeleteModified()
		{
			modified = false;
		}

		public void SetModified()
		{
			this.modified = true;
		}

		/// <summary>
		/// Only the flag is cleared; property values keep their changes until the next Load.
		/// </summary>
		public void Reject()
		{
			modified = false;
		}

		public void Delete()
		{
		}
		#endregion

		/// <summary>
		/// Static and computed once per process from the client's ZephirVersion. It decides whether
		/// the aFLnotiz column is read and written.
		/// </summary>
		public static bool NotizInDB
		{
			get
			{
				if ( notizInDB == -1)
				{
					string[] v = User.Current.Mandant.ZephirVersion.Split( '.' );
					// The version must have at least three numeric, dot-separated parts. They are
					// weighted as a*1000000 + b*10000 + c*100, and the note is stored when the sum
					// reaches 2021300; otherwise parsing or indexing throws.
					notizInDB = Convert.ToInt32( v[0] ) * 1000000 + Convert.ToInt32( v[1] ) * 10000 + Convert.ToInt32( v[2] ) * 100 >= 2021300 ? 1 : 0;
				}

				return notizInDB == 1;
			}
		}
		/// <summary>
		/// Replaces the whole row inside one transaction: delete, insert, store the user setting,
		/// bump the locker, then commit. Any exception rolls everything back and is rethrown as an
		/// ApplicationException that carries only the message.
		/// </summary>
		public void Save()
		{
			try
			{
				dbcon.BeginTransaction();
				// The delete-then-insert keeps the table at one row. It must stay inside the
				// transaction, or a failed insert would leave the table empty.
				dbcon.nonquery("delete from PPSEinrichtung");
				// The two inserts differ only in the aFLnotiz column, which is written only when
				// NotizInDB allows it.
				if ( NotizInDB )
				{
					dbcon.InsertValues("PPSEinrichtung",
						new Parameter("FarbeRes", FarbeRessourcen.ToArgb()),
						new Parameter("FarbeMat", FarbeMaterial.ToArgb()),
						new Parameter("FarbeBG", FarbeBaugruppen.ToArgb()),
						new Parameter("FarbeTech", FarbeTechnologie.ToArgb()),
						new Parameter("FarbeArb", FarbeArbeitsgang.ToArgb()),
						new Parameter("FarbeEntMat", FarbeEntnommenesMaterial.ToArgb ()),
						new Parameter("bautoEinlagern",automatischEinlagern),
						new Parameter("bautoEinlagernBDE",automatischEinlagernBDE),
						new Parameter("greenHigh",greenHigh),
						new Parameter("greenMedium",greenMedium),
						new Parameter("redMedium",redMedium),
						new Parameter("bTermDel", termDel),
						new Parameter("bDispoDel", dispoDel),
						new WertParameter("ablaufAngebot", ablaufAngebotWE),
						new EinheitParameter("ablaufAngebotWE", ablaufAngebotWE),
						new WertParameter("ablaufWunschende", ablaufWunschendeWE),
						new EinheitParameter("ablaufWunschendeWE", ablaufWunschendeWE),
						new Parameter( "technologieStartStatus", (int) TechnologieStartStatus ),
						new Parameter("produktionslistenAnzeigestart", produktionslistenAnzeigestart),
						new Parameter("bAutoAuslagern", automatischAuslagernBeiBDE),
						new Parameter("xDruckOption", kalkPrintOptions),
						new Parameter("xTechDruckOption", techPrintOptions),
						new Parameter("fpMaterialZuschlag", materialZuschlag),
						new Parameter("fpMaschineZuschlag", maschineZuschlag),
						new Parameter("fpLohnZuschlag", lohnZuschlag),
						new Parameter("fpFremdleistungZuschlag", fremdleistungZuschlag),
						new Parameter("bArchivToArtikelstamm", barchivtoartikelstamm),
						new Parameter("Staffelnummer", staffelnummer),
						new Parameter("Optionen", optionen),
						new Parameter("Optionen2", optionen2),
						new Parameter("xFADruckOption", faDruckOptionen),
						new Parameter("MaxZeitEinheit", maxZeitEinheit),
						new Parameter("eTerminierungSchema", terminierungSchema),
						new Parameter("eDispositionSchema", dispositionSchema),
						new Parameter("eInventurSchema", inventurSchema),
						new Parameter("aFLnotiz", flNotiz),
						new Parameter("eFaSchnellDruck", faSchnellDruck),
						new Parameter("bTeilbestellungen", teilBestellungenZulassen),
						new Parameter("bGrobterminierung", grobterminierung),
						new Parameter("eLagerhaltungsstrategie", Lagerhaltungsstrategie),
						new Parameter( "bKwTerminierung", kwTerminierung ),
						new Parameter( "kwVorlauf", kwVorlauf ),
						new Parameter("bLeitstandAnzeigen", leitstandanzeigennachteminierung));
				}
				else
				{
					dbcon.InsertValues("PPSEinrichtung",
						new Parameter("FarbeRes", FarbeRessourcen.ToArgb()),
						new Parameter("FarbeMat", FarbeMaterial.ToArgb()),
						new Parameter("FarbeBG", FarbeBaugruppen.ToArgb()),
						new Parameter("FarbeTech", FarbeTechnologie.ToArgb()),
						new Parameter("FarbeArb", FarbeArbeitsgang.ToArgb()),
						new Parameter("FarbeEntMat", FarbeEntnommenesMaterial.ToArgb()),
						new Parameter("bautoEinlagern", automatischEinlagern),
						new Parameter("bautoEinlagernBDE", automatischEinlagernBDE),
						new Parameter("greenHigh", greenHigh),
						new Parameter("greenMedium", greenMedium),
						new Parameter("redMedium", redMedium),
						new Parameter("bTermDel", termDel),
						new Parameter("bDispoDel", dispoDel),
						new WertParameter("ablaufAngebot", ablaufAngebotWE),
						new EinheitParameter("ablaufAngebotWE", ablaufAngebotWE),
						new WertParameter("ablaufWunschende", ablaufWunschendeWE),
						new EinheitParameter("ablaufWunschendeWE", ablaufWunschendeWE),
						new Parameter("technologieStartStatus", (int) TechnologieStartStatus),

						new Parameter("produktionslistenAnzeigestart", produktionslistenAnzeigestart),
						new Parameter("bAutoAuslagern", automatischAuslagernBeiBDE),
						new Parameter("xDruckOption", kalkPrintOptions),
						new Parameter("xTechDruckOption", techPrintOptions),
						new Parameter("fpMaterialZuschlag", materialZuschlag),
						new Parameter("fpMaschineZuschlag", maschineZuschlag),
						new Parameter("fpLohnZuschlag", lohnZuschlag),
						new Parameter("fpFremdleistungZuschlag", fremdleistungZuschlag),
						new Parameter("bArchivToArtikelstamm", barchivtoartikelstamm),
						new Parameter("Staffelnummer", staffelnummer),
						new Parameter("Optionen", optionen),
						new Parameter("Optionen2", optionen2),
						new Parameter("xFADruckOption", faDruckOptionen),
						new Parameter("MaxZeitEinheit", maxZeitEinheit),
						new Parameter("eTerminierungSchema", terminierungSchema),
						new Parameter("eDispositionSchema", dispositionSchema),
						new Parameter("eInventurSchema", inventurSchema),
						new Parameter("eFaSchnellDruck", faSchnellDruck),
						new Parameter("bTeilbestellungen", teilBestellungenZulassen),
						new Parameter("bGrobterminierung", grobterminierung),
						new Parameter("eLagerhaltungsstrategie", Lagerhaltungsstrategie),
						new Parameter( "bKwTerminierung", kwTerminierung ),
						new Parameter( "kwVorlauf", kwVorlauf ),
						new Parameter("bLeitstandAnzeigen", leitstandanzeigennachteminierung));
				}

				// Written inside the try but to the user's settings, not to the PPSEinrichtung
				// row.
				user.SetBoolValue( typeof(PPS.Planung.Technologien.TechnologieEditForm), "UBGtechSpeichernWarnung",  BearbBaugrupp );

				// The locker is updated before Commit, so the version change belongs to the same
				// transaction as the new row.
				rowVersionInfo.Modify();
				dbcon.Commit();
				modified = false;
			}
			catch (Exception ce)
			{
				dbcon.Rollback();
				throw new ApplicationException(ce.Message);
			}
		}

		/// <summary>
		/// Constant 0. The locker uses it as the EinrichtungID key of the single settings row.
		/// </summary>
		public int ID
		{
			get
			{
				return 0;
			}
		}
		#region Tools
		/// <summary>
		/// Gibt an, ob eine Ress. je nach Einstellung wie eine Lohnressource berechnet werden soll.
		/// </summary>
		public static bool IsLohnTS(PPS.Ressourcen.IRessourcenInterface ress)
		{
			// A null resource counts as labour, as do the three Arbeitskraft structure types;
			// every other type returns false.
			if (ress == null)
				return true;
			else if (ress.StrukturTyp == StrukturTyp.Arbeitskraft ||
				ress.StrukturTyp == StrukturTyp.Arbeitskraftgruppe ||
				ress.StrukturTyp == StrukturTyp.Arbeitskraftpool)
				return true;
			else return false;
		}

		public int GetImageIndexForChance(byte chance)
		{
			int index;
			// Strict comparisons against the thresholds. With 75, 50 and 25, chance 80 gives 0, 60
			// gives 1, 30 gives 2, and 25 or less gives 3.
			if (chance > greenHigh)
				index = 0;
			else if (chance > greenMedium)
				index = 1;
			else if (chance > redMedium)
				index = 2;
			else
				index = 3;
			return index;
		}
		#endregion

		#region Event Methods
		/// <summary>
		/// Gibt eine Beschreibung der Kalkulationsschema-Option zurück.
		/// </summary>
		/// <param name="kalkulationsSchema">Best. KalkSchema-Option. Wenn nicht ermittelbar wird "unbekannt" zurückgegeben.</param>
		/// <returns>Die Beschreibung</returns>
		public static string KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema kalkulationsSchema)
		{
			string name;
			switch (kalkulationsSchema)
			{
				case PPSEinrichtungKalkSchema.EKPDurchschnitt : name = Sprachtools.Translate("EKP Durchschnitt"); break;
				case PPSEinrichtungKalkSchema.EKPManuell : name = Sprachtools.Translate("EKP manuell"); break;
				case PPSEinrichtungKalkSchema.EKP : name = Sprachtools.Translate("EKP aus Artikelstamm"); break;
				case PPSEinrichtungKalkSchema.FesterAnbieter : name = Sprachtools.Translate("frei gewählter Anbieter"); break;
				case PPSEinrichtungKalkSchema.BilligsterAnbieter : name = Sprachtools.Translate("günstigster Anbieter"); break;
				case PPSEinrichtungKalkSchema.Hauptlieferant : name = Sprachtools.Translate("Hauptlieferant"); break;
				case PPSEinrichtungKalkSchema.Lagerdurchschnitt : name = Sprachtools.Translate("Lagerdurchschnitt"); break;
				case PPSEinrichtungKalkSchema.MinimaleLieferzeit : name = Sprachtools.Translate("minimale Lieferzeit"); break;
				default : name = Sprachtools.Translate("unbekannt"); break;
			}
			return name;
		}
		#endregion

		public bool TeilBEzulassen
		{
			get { return teilBestellungenZulassen; }
			set { teilBestellungenZulassen = value; }
		}

		public bool GrobTerminierung
		{
			get { return grobterminierung; }
			set { grobterminierung = value; }
		}

		/// <summary>
		/// Zeitraum ab Start Kalenderwoche
		/// </summary>
		public bool KwTerminierung
		{
			get { return kwTerminierung; }
			set { kwTerminierung = value; }
		}

		public int KwVorlauf
		{
			get { return kwVorlauf; }
			set { kwVorlauf = value; }
		}

		public bool LeitstandAnzeigenNachTerminierung
		{
			get { return leitstandanzeigennachteminierung; }
			set { leitstandanzeigennachteminierung = value; }
		}

		public Lagerhaltungsstrategien Lagerhaltungsstrategie
		{
			// A null strategy reads as Unbekannt, which is also what Save writes for it.
			get { return lagerhaltungsstrategie ?? Lagerhaltungsstrategien.Unbekannt; }
			set { lagerhaltungsstrategie = value; }
		}

		public AutoFertistellenStrategie PPSEinrichtungFertigstellenStrategie
		{
			get
			{
				// Masks optionen2 with 0x170. A masked 0x30 gives GUTMENGE and 0x20 gives
				// GESAMT_GUTMENGE; 0 and any other value fall back to MANUELL.
				int strategie = ( FERTIGSTELLEN_STRATEGIE & optionen2 );
				AutoFertistellenStrategie res;
				switch (strategie)
				{
					case FERTIGSTELLEN_MANUELL : res = AutoFertistellenStrategie.MANUELL; break;
					case FERTIGSTELLEN_GUT : res = AutoFertistellenStrategie.GUTMENGE; break;
					case FERTIGSTELLEN_GESAMT_GUT : res = AutoFertistellenStrategie.GESAMT_GUTMENGE; break;
					case FERTIGSTELLEN_SOLLMENGE : res = AutoFertistellenStrategie.SOLLMENGE; break;
					default : res = AutoFertistellenStrategie.MANUELL; break;
				}
				return res;
			}
			set
			{
				// Clears the whole strategy mask before OR-ing in the new code, so a previous 0x30
				// cannot combine with a new 0x40.
				optionen2 = ( optionen2 & ~FERTIGSTELLEN_STRATEGIE );
				int tmp;
				switch (value)
				{
					case AutoFertistellenStrategie.MANUELL : tmp = FERTIGSTELLEN_MANUELL; break;
					case AutoFertistellenStrategie.GUTMENGE : tmp = FERTIGSTELLEN_GUT; break;
					case AutoFertistellenStrategie.GESAMT_GUTMENGE : tmp = FERTIGSTELLEN_GESAMT_GUT; break;
					case AutoFertistellenStrategie.SOLLMENGE : tmp = FERTIGSTELLEN_SOLLMENGE; break;
					default : tmp = 0; break;
				}
				optionen2 |= tmp;
			}
		}

		/// <summary>
		/// caseOption 1 selects the TerminalForm handling and 2 the BDEDialog handling in
		/// CheckIfFormIsOpen.
		/// </summary>
		public void RefreshTerminal()
		{
			int caseOption = 1;
			this.CheckIfFormIsOpen( "TerminalForm", caseOption );
			caseOption++;
			this.CheckIfFormIsOpen( "BDEDialog", caseOption );
		}

		private void CheckIfFormIsOpen(string formname, int caseOption)
		{
            // Every open form whose Name matches is handled, so several open instances are each
            // notified.
            foreach (Form opnedForm in System.Windows.Forms.Application.OpenForms)
            {
                if (opnedForm.Name == formname)
                {
                    if ( caseOption == 1 )
                    {
                        ITerminalForm terminalForm = opnedForm as ITerminalForm;
                        // Flips EinrichtungChanged instead of setting it to true, so a form sees a
                        // change of value on each refresh.
                        if (terminalForm.EinrichtungChanged)
                            terminalForm.EinrichtungChanged = false;
                        else
                            terminalForm.EinrichtungChanged = true;
                    }
                    else if ( caseOption == 2 )
                    {
						BDEDialog bdeDialog = opnedForm as BDEDialog;
						if (bdeDialog.EinrichtungChanged)
							bdeDialog.EinrichtungChanged = false;
						else
							bdeDialog.EinrichtungChanged = true;
					}
                }
            }
        }

        #region Anzeigestart

        public static int
            AUTO = 0,
            MANUAL = 1,
            QUERY = 2;

        /// <summary>
        /// Range of the quick-print selection; FaSchnellDruck clamps its value between FAD_LETZTES
        /// and FAD_FA.
        /// </summary>
        public const int
            FAD_LETZTES = 0,
            FAD_ML = 1,
            FAD_LS = 2,
            FAD_PDLS = 3,
            FAD_FA = 4;


        /// <summary>
        /// Values 0 to 2, the same range to which InventurSchema clamps.
        /// </summary>
        public static int
            INVENTURNACHKALKULATION = 0,
            INVENTURVORKALKULATION = 1,
            INVENTURMANUELL = 2;

        #endregion

        public static string
            DocTableAG = "ArbeitsgangDokumente";
	}
}
