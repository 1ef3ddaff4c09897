/*
 * Defines the finance module's fixed value sets as EnumWrapper subclasses. Each class has a
 * private constructor, a set of static instances that pair an integer ID with a label, and typed
 * GetByID/GetValues wrappers that call the base lookups for that type and cast the result. Labels
 * go through Sprachtools.Translate once, when the class's static fields are initialized.
 * KontenKategorie adds a one-level parent hierarchy, and Kontonummern carries number ranges for
 * each digit layout. KontoArt recomputes its customer and supplier letters from the current user's
 * FiBu parameters on every read, and those parameters hold a KennzeichenEinstellung value.
 */
using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using FiBuModul.Sachkonto;
using FiBuModul.FiBuEinrichtung;

namespace FiBuModul.Base
{
		// Hier liegen alle Enumerations des Moduls


		/// <summary>
		/// Kennzeichen für Buchungsperiodenstatus
		/// </summary>
		public class BPStatus: EnumWrapper
		{
			/// <summary>
			/// IDs 0 to 4 are the integers GetByID maps back to these instances. Each label is
			/// whatever Sprachtools.Translate returns when the class is first initialized, and this
			/// code does not translate it again later.
			/// </summary>
			public static readonly BPStatus Kein = new BPStatus(0, Sprachtools.Translate("Kein"));
			public static readonly BPStatus Aktuell = new BPStatus(1, Sprachtools.Translate("Aktuell"));
			public static readonly BPStatus Folgeperiode = new BPStatus(2, Sprachtools.Translate("Folgeperiode"));
			public static readonly BPStatus Vorperiode = new BPStatus(3, Sprachtools.Translate("Vorperiode"));
			public static readonly BPStatus LtzMonVorjahr = new BPStatus(4, Sprachtools.Translate("LtzMonVorjahr"));

			
			/// <summary>
			/// The constructor is private, so callers obtain values only through these fields,
			/// GetByID or GetValues.
			/// </summary>
			private BPStatus (int id, string bez) : base(id, bez) { }

			/// <summary>
			/// Calls the EnumWrapper lookup for this type and casts the untyped result to BPStatus;
			/// the same pattern repeats in every class below.
			/// </summary>
			public static BPStatus GetByID(int val) { return (BPStatus) GetByID(typeof (BPStatus), val); }
			/// <summary>
			/// The array cast works only if the base returns an array whose element type is
			/// BPStatus or derived from it. An object[] holding BPStatus items would throw
			/// InvalidCastException, and the same applies to every GetValues below.
			/// </summary>
			public static BPStatus[] GetValues() { return (BPStatus[]) GetValues(typeof (BPStatus)); }
		}
		/// <summary>
		/// Kennzeichen für Geschäftsjahr
		/// </summary>
		public class JahrTyp: EnumWrapper
		{
			/// <summary>
			/// IDs run consecutively from 0 to 3, with Kein at 0 as in BPStatus.
			/// </summary>
			public static readonly JahrTyp Kein = new JahrTyp(0, Sprachtools.Translate("Kein"));
			public static readonly JahrTyp Aktuell = new JahrTyp(1, Sprachtools.Translate("Aktuell"));
			public static readonly JahrTyp Vorjahr = new JahrTyp(2 , Sprachtools.Translate("Vorjahr"));
			public static readonly JahrTyp Vorvorjahr = new JahrTyp(3 , Sprachtools.Translate("Vorvorjahr"));

			
			private JahrTyp (int id, string bez) : base(id, bez) { }

			public static JahrTyp GetByID(int val) { return (JahrTyp) GetByID(typeof (JahrTyp), val); }
			public static JahrTyp[] GetValues() { return (JahrTyp[]) GetValues(typeof (JahrTyp)); }
		}

		/// <summary>
		/// Kontenkategorie
		/// </summary>
		public class KontenKategorie: EnumWrapper
		{
			/// <summary>
			/// Holds the ID of the group this category belongs to. A top-level entry stores its own
			/// ID (Anlagevermögen 100 → 100), and a sub-entry stores its group's ID
			/// (Anlagevermögen_Sachanlagen 102 → 100). Every ParentID used below names an entry
			/// whose ParentID is its own ID, so the hierarchy is exactly one level deep.
			/// </summary>
			public readonly int ParentID;

			/// <summary>
			/// Main groups take round IDs (50, 70, 100, 200, 220, 230 … 1200), and sub-entries
			/// count upward from their group's ID. When adding an entry, give it a ParentID that
			/// names an existing top-level entry, because VollBezeichnung resolves the parent
			/// through GetByID.
			/// </summary>
			public static readonly KontenKategorie AustehendeEinlagen = new KontenKategorie(50, Sprachtools.Translate("Ausstehende Einlagen"), 50);
			public static readonly KontenKategorie Ingangsetzungsaufwand = new KontenKategorie(70, Sprachtools.Translate("Ingangsetzungsaufwand"), 70);
			public static readonly KontenKategorie Anlagevermögen = new KontenKategorie(100, Sprachtools.Translate("Anlagevermögen"), 100);
			public static readonly KontenKategorie Anlagevermögen_GeschäftsOderFirmenwert = new KontenKategorie(101, Sprachtools.Translate("Geschäfts- oder Firmenwert"), 100);
			public static readonly KontenKategorie Anlagevermögen_Sachanlagen = new KontenKategorie(102, Sprachtools.Translate("Sachanlagen"), 100);
			public static readonly KontenKategorie Anlagevermögen_Finanzanlagen = new KontenKategorie(103, Sprachtools.Translate("Finanzanlagen"), 100);
			/// <summary>
			/// Several sub-entries share the label Sonstige (104, 224, 252, 503, 703), so
			/// Bezeichnung alone does not tell them apart; VollBezeichnung prefixes the group, for
			/// example "Anlagevermögen / Sonstige" versus "Forderungen / Sonstige".
			/// </summary>
			public static readonly KontenKategorie Anlagevermögen_Sonstige = new KontenKategorie(104, Sprachtools.Translate("Sonstige"), 100);
			public static readonly KontenKategorie Vorräte = new KontenKategorie(200, Sprachtools.Translate("Vorräte"), 200);
			public static readonly KontenKategorie Forderungen = new KontenKategorie(220, Sprachtools.Translate("Forderungen"), 220);
			public static readonly KontenKategorie Forderungen_LaufzeitBis1Jahr = new KontenKategorie(221, Sprachtools.Translate("Laufzeit bis 1 Jahr"), 220);
			public static readonly KontenKategorie Forderungen_Laufzeit1Bis5Jahre = new KontenKategorie(222, Sprachtools.Translate("Laufzeit 1 bis 5 Jahre"), 220);
			public static readonly KontenKategorie Forderungen_LaufzeitÜber5Jahre = new KontenKategorie(223, Sprachtools.Translate("Laufzeit über 5 Jahre"), 220);
			public static readonly KontenKategorie Forderungen_Sonstige = new KontenKategorie(224, Sprachtools.Translate("Sonstige"), 220);
			/// <summary>
			/// Vorsteuer (225) and Umsatzsteuervorauszahlung (226) fall under Forderungen through
			/// ParentID 220, whereas Umsatzsteuer (804) falls under Verbindlichkeiten through
			/// ParentID 800.
			/// </summary>
			public static readonly KontenKategorie Vorsteuer = new KontenKategorie(225, Sprachtools.Translate("Vorsteuer"), 220);
			public static readonly KontenKategorie Umsatzsteuervorauszahlung = new KontenKategorie(226, Sprachtools.Translate("Umsatzsteuervorauszahlung"), 220);
			public static readonly KontenKategorie Wertpapiere = new KontenKategorie(230, Sprachtools.Translate("Wertpapiere"), 230);
			public static readonly KontenKategorie Wertpapiere_Anteile = new KontenKategorie(231, Sprachtools.Translate("Anteile an verbundenen Unternehmen"), 230);
			public static readonly KontenKategorie Wertpapiere_EigeneAnteile = new KontenKategorie(232, Sprachtools.Translate("Eigene Anteile"), 230);
			public static readonly KontenKategorie Wertpapiere_Sonstige = new KontenKategorie(233, Sprachtools.Translate("Sonstige Wertpapiere"), 230);
			public static readonly KontenKategorie Finanzkonten = new KontenKategorie(240, Sprachtools.Translate("Finanzkonten"), 240);
			public static readonly KontenKategorie ARAP = new KontenKategorie(250, Sprachtools.Translate("Aktive Rechnungsabgrenzungsposten"), 250);
			public static readonly KontenKategorie ARAP_Disagio = new KontenKategorie(251, Sprachtools.Translate("Disagio"), 250);
			public static readonly KontenKategorie ARAP_Sonstige = new KontenKategorie(252, Sprachtools.Translate("Sonstige"), 250);


			public static readonly KontenKategorie Kapital = new KontenKategorie(300, Sprachtools.Translate("Kapital"), 300);
			public static readonly KontenKategorie Kapital_GezeichnetesKapital = new KontenKategorie(301, Sprachtools.Translate("Gezeichnetes Kapital"), 300);
			public static readonly KontenKategorie Kapital_GesetzlicheRücklagen = new KontenKategorie(302, Sprachtools.Translate("Gesetzliche Rücklagen"), 300);
			public static readonly KontenKategorie Kapital_FreieRücklagen = new KontenKategorie(303, Sprachtools.Translate("Freie Rücklagen"), 300);
			public static readonly KontenKategorie Kapital_Gewinnrücklagen = new KontenKategorie(304, Sprachtools.Translate("Gewinnrücklagen"), 300);
			public static readonly KontenKategorie Kapital_GewinnUndVerlustvortrag = new KontenKategorie(305, Sprachtools.Translate("Gewinn- und Verlustvortrag"), 300);
			/// <summary>
			/// Erträge, Aufwendungen and Abschreibungen use sub-IDs 401–408, 501–508 and 601–605.
			/// IDs such as 409–499 are not used in this class.
			/// </summary>
			public static readonly KontenKategorie Erträge = new KontenKategorie(400, Sprachtools.Translate("Erträge"), 400);
			public static readonly KontenKategorie Erträge_Umsatzerlöse = new KontenKategorie(401, Sprachtools.Translate("Umsatzerlöse"), 400);
			public static readonly KontenKategorie Erträge_Bestandsveränderungen = new KontenKategorie(402, Sprachtools.Translate("Bestandsveränderungen"), 400);
			public static readonly KontenKategorie Erträge_Eigenleistungen = new KontenKategorie(403, Sprachtools.Translate("Andere aktivierte Eigenleistungen"), 400);
			public static readonly KontenKategorie Erträge_Sonstige = new KontenKategorie(404, Sprachtools.Translate("Sonstige betriebliche Erträge"), 400);
			public static readonly KontenKategorie Erträge_Wertpapiere = new KontenKategorie(405, Sprachtools.Translate("Aus anderen Wertpapieren und Ausleihungen des FAVs"), 400);
			public static readonly KontenKategorie Erträge_Zinserträge = new KontenKategorie(406, Sprachtools.Translate("Zinserträge"), 400);
			public static readonly KontenKategorie Erträge_AußerordentlicheErträge = new KontenKategorie(407, Sprachtools.Translate("Außerordentliche Erträge"), 400);
			public static readonly KontenKategorie Erträge_PeriodenfremdeErträge = new KontenKategorie(408, Sprachtools.Translate("Periodenfremde Erträge"), 400);

			public static readonly KontenKategorie Aufwendungen = new KontenKategorie(500, Sprachtools.Translate("Aufwendungen"), 500);
			public static readonly KontenKategorie Aufwendungen_Materialaufwand = new KontenKategorie(501, Sprachtools.Translate("Materialaufwand"), 500);
			public static readonly KontenKategorie Aufwendungen_Personalaufwand = new KontenKategorie(502, Sprachtools.Translate("Personalaufwand"), 500);
			public static readonly KontenKategorie Aufwendungen_Sonstige = new KontenKategorie(503, Sprachtools.Translate("Sonstige"), 500);
			public static readonly KontenKategorie Aufwendungen_Zinsen = new KontenKategorie(504, Sprachtools.Translate("Zinsen"), 500);
			public static readonly KontenKategorie Aufwendungen_betrieblicheSteuern = new KontenKategorie(505, Sprachtools.Translate("Betriebliche Steuern"), 500);
			public static readonly KontenKategorie Aufwendungen_AußerordentlicheAufwendung = new KontenKategorie(506, Sprachtools.Translate("Außerordentliche Aufwendungen"), 500);
			public static readonly KontenKategorie Aufwendungen_PeriodenfremdeAufwendung = new KontenKategorie(507, Sprachtools.Translate("Periodenfremde Aufwendungen"), 500);
			public static readonly KontenKategorie Aufwendungen_Verlustübernahme = new KontenKategorie(508, Sprachtools.Translate("Aufwendungen aus Verlustübernahme"), 500);

			public static readonly KontenKategorie Abschreibungen = new KontenKategorie(600, Sprachtools.Translate("Abschreibungen"), 600);
			public static readonly KontenKategorie Abschreibungen_Sachanlagen = new KontenKategorie(601, Sprachtools.Translate("Immat.Vermögensgegenstände und Sachanlagen"), 600);
			public static readonly KontenKategorie Abschreibungen_Umlaufvermögen = new KontenKategorie(602, Sprachtools.Translate("Umlaufvermögen"), 600);
			public static readonly KontenKategorie Abschreibungen_Finanzanlagen = new KontenKategorie(603, Sprachtools.Translate("Finanzanlagen"), 600);
			public static readonly KontenKategorie Abschreibungen_Außerplanmäßige = new KontenKategorie(604, Sprachtools.Translate("Außerplanmäßige Abschreibungen"), 600);
			public static readonly KontenKategorie Abschreibungen_Steuerliche = new KontenKategorie(605, Sprachtools.Translate("Steuerliche Abschreibungen"), 600);

			public static readonly KontenKategorie Rückstellungen = new KontenKategorie(700, Sprachtools.Translate("Rückstellungen"), 700);
			public static readonly KontenKategorie Rückstellungen_Pensionsrückstellungen = new KontenKategorie(701, Sprachtools.Translate("Pensionsrückstellungen"), 700);
			public static readonly KontenKategorie Rückstellungen_Steuerrückstellungen = new KontenKategorie(702, Sprachtools.Translate("Steuerrückstellungen"), 700);
			public static readonly KontenKategorie Rückstellungen_Sonstige = new KontenKategorie(703, Sprachtools.Translate("Sonstige"), 700);

			public static readonly KontenKategorie Verbindlichkeiten = new KontenKategorie(800, Sprachtools.Translate("Verbindlichkeiten"), 800);
			public static readonly KontenKategorie Verbindlichkeiten_LaufzeitBis1Jahr = new KontenKategorie(801, Sprachtools.Translate("Verbindlichkeiten (Laufzeit bis 1 Jahr)"), 800);
			public static readonly KontenKategorie Verbindlichkeiten_Laufzeit1Bis5Jahre = new KontenKategorie(802, Sprachtools.Translate("Verbindlichkeiten (Laufzeit 1 bis 5 Jahre)"), 800);
			public static readonly KontenKategorie Verbindlichkeiten_LaufzeitÜber5Jahre = new KontenKategorie(803, Sprachtools.Translate("Verbindlichkeiten (Laufzeit über 5 Jahre)"), 800);
			public static readonly KontenKategorie Umsatzsteuer = new KontenKategorie(804, Sprachtools.Translate("Umsatzsteuer"), 800);
			/// <summary>
			/// PRAP (900), Saldovortrag (1000), Interimskonto (1100) and Privatkonten (1200) are
			/// top-level entries with no sub-entries here.
			/// </summary>
			public static readonly KontenKategorie PRAP = new KontenKategorie(900, Sprachtools.Translate("Passive Rechnungsabgrenzungsposten"), 900);

			public static readonly KontenKategorie Saldovortrag = new KontenKategorie(1000, Sprachtools.Translate("Saldovortrag"), 1000);
			public static readonly KontenKategorie Interimskonto = new KontenKategorie(1100, Sprachtools.Translate("Interimskonten"), 1100);
			public static readonly KontenKategorie Privatkonten = new KontenKategorie(1200, Sprachtools.Translate("Privatkonten"), 1200);

			/// <summary>
			/// parentID is stored as given, without any check against the defined entries; the only
			/// place it is resolved is VollBezeichnung.
			/// </summary>
			private KontenKategorie(int id, string bez, int parentID) : base (id, bez)
			{
				this.ParentID = parentID;
			}
			/// <summary>
			/// Returns the label together with its group. For a sub-entry this is the parent's
			/// Bezeichnung, " / " and its own label: Forderungen_LaufzeitBis1Jahr (221, parent 220)
			/// gives "Forderungen / Laufzeit bis 1 Jahr" with untranslated labels. A top-level
			/// entry returns just its own label. The parent's plain Bezeichnung is enough because
			/// every parent is top-level.
			/// </summary>
			public string VollBezeichnung
			{
				get
				{
					// An ID equal to ParentID marks a top-level entry, so no parent lookup is
					// needed.
					if (this.ID != this.ParentID)
						return KontenKategorie.GetByID(this.ParentID).Bezeichnung + " / " + base.Bezeichnung;
					else
						return base.Bezeichnung;
				}
			}
			public static KontenKategorie GetByID(int val) { return (KontenKategorie) GetByID(typeof (KontenKategorie), val); }
			public static KontenKategorie[] GetValues() { return (KontenKategorie[]) GetValues(typeof (KontenKategorie)); }
		}
		/// <summary>
		/// Konfigurierte Kontonummern
		/// </summary>
		public class Kontonummern: EnumWrapper
		{
			/// <summary>
			/// Inclusive bounds of two adjoining number ranges. In every entry below MinLiNr equals
			/// MaxKuNr + 1, so the ranges neither overlap nor leave a gap.
			/// </summary>
			public readonly long MinKuNr;
			public readonly long MaxKuNr;
			public readonly long MinLiNr;
			public readonly long MaxLiNr;
		
			/// <summary>
			/// The ID equals the Sachkonto digit count named in the label, and the bounds follow
			/// from it. MinKuNr is 10^ID, MaxLiNr is 10^(ID+1) − 1, and the split falls at leading
			/// digit 7, so together the two ranges cover every number with ID+1 digits. For S5P6
			/// (ID 5) this gives 100000–699999 and 700000–999999.
			/// </summary>
			public static readonly Kontonummern S4P5 = new Kontonummern(4, Sprachtools.Translate("4-stellige Sach-/ 5-stellige Personenkonten"), 10000L, 69999L, 70000L, 99999L);
			public static readonly Kontonummern S5P6 = new Kontonummern(5, Sprachtools.Translate("5-stellige Sach-/ 6-stellige Personenkonten"), 100000L, 699999L, 700000L, 999999L);
			public static readonly Kontonummern S6P7 = new Kontonummern(6, Sprachtools.Translate("6-stellige Sach-/ 7-stellige Personenkonten"), 1000000L, 6999999L, 7000000L, 9999999L);
			public static readonly Kontonummern S7P8 = new Kontonummern(7, Sprachtools.Translate("7-stellige Sach-/ 8-stellige Personenkonten"), 10000000L, 69999999L, 70000000L, 99999999L);
			public static readonly Kontonummern S8P9 = new Kontonummern(8, Sprachtools.Translate("8-stellige Sach-/ 9-stellige Personenkonten"), 100000000L, 699999999L, 700000000L, 999999999L);
			
			/// <summary>
			/// The bounds are stored without ordering checks; each entry above supplies min ≤ max
			/// for both ranges.
			/// </summary>
			private Kontonummern (int id, string bez, long minKuNr, long maxKuNr, long minLiNr, long maxLiNr) : base(id, bez)
			{
				this.MinKuNr = minKuNr;
				this.MaxKuNr = maxKuNr;
				this.MinLiNr = minLiNr;
				this.MaxLiNr = maxLiNr;
			}

			/// <summary>
			/// The ID passed here is the digit count 4 to 8, not a position in the list; the
			/// integers 0 to 3 match no entry of this class.
			/// </summary>
			public static Kontonummern GetByID(int val) { return (Kontonummern) GetByID(typeof (Kontonummern), val); }
			public static Kontonummern[] GetValues() { return (Kontonummern[]) GetValues(typeof (Kontonummern)); }
		}
		/// <summary>
		/// Wawi-Bereich
		/// </summary>
		public class WaWiBereich: EnumWrapper
		{
			/// <summary>
			/// IDs start at 1 and there is no 0 entry. EinkaufUndVerkauf is 3, numerically 1 + 2,
			/// but nothing in this class combines or tests the values as bit flags.
			/// </summary>
			public static readonly WaWiBereich Einkauf = new WaWiBereich(1, Sprachtools.Translate("Einkauf"));
			public static readonly WaWiBereich Verkauf = new WaWiBereich(2, Sprachtools.Translate("Verkauf"));
			public static readonly WaWiBereich EinkaufUndVerkauf = new WaWiBereich(3, Sprachtools.Translate("Ein- und Verkauf"));

			private WaWiBereich (int id, string bez) : base(id, bez) {}

			public static WaWiBereich GetByID(int val) { return (WaWiBereich)GetByID(typeof(WaWiBereich), val); }
			public static WaWiBereich[] GetValues() { return (WaWiBereich[]) GetValues(typeof(WaWiBereich)); }
		}
		/// <summary>
		/// Kontoart
		/// </summary>
		public class KontoArt: EnumWrapper
		{
			/// <summary>
			/// Letter for supplier accounts. When the current user's FiBu parameters hold the
			/// DebitorKreditor setting, it translates "K"; otherwise it translates "L". With no
			/// current user, the &amp;&amp; stops before the parameter lookup and "L" is used. An
			/// ApplicationException from the lookup or translation returns an empty string instead
			/// of propagating.
			/// </summary>
			private static string FibuKennzeichenLieferant
			{
				get
				{
					try
					{
						if(User.Current != null && FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter(User.Current).KennzeichenEinstellung == FiBuModul.Base.KennzeichenEinstellung.DebitorKreditor)
							return Sprachtools.TranslateDom(Domain.fibu, "K");
						return Sprachtools.TranslateDom(Domain.Fibu, "L");
					}
					catch (ApplicationException)
					{
						return "";
					}
				}
			}
			/// <summary>
			/// Letter for customer accounts, built the same way: "D" under DebitorKreditor,
			/// otherwise "K". The letter "K" therefore means suppliers under one setting and
			/// customers under the other.
			/// </summary>
			private static string FibuKennzeichenKunde
			{
				get
				{
					try
					{
						if(User.Current != null && FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter(User.Current).KennzeichenEinstellung == FiBuModul.Base.KennzeichenEinstellung.DebitorKreditor)
							return Sprachtools.TranslateDom(Domain.fibu, "D");
						return Sprachtools.TranslateDom(Domain.Fibu, "K");
					}
					catch (ApplicationException)
					{
						return "";
					}
				}
			}

			// Die Reihenfolge darf nicht geändert werden, da sie bei 
			// der Erstellung der Kontonummernfilternsgliste benötigt wird
			// Sachkonto, Debitor, Kreditor, Kein
			public static readonly KontoArt Sachkonto = new KontoArt(0, Sprachtools.TranslateDom(Domain.Fibu, "S"));
			/// <summary>
			/// The label stored here is computed once, during type initialization, when the current
			/// user and parameters may differ from later ones. The Bezeichnung override below
			/// bypasses this stored value for IDs 1 and 2.
			/// </summary>
			public static readonly KontoArt Kunde = new KontoArt(1, FibuKennzeichenKunde);
			public static readonly KontoArt Lieferant = new KontoArt(2, FibuKennzeichenLieferant);
			public static readonly KontoArt Kein = new KontoArt(3, " ");

			/// <summary>
			/// Konstruktor der Aufzählung
			/// </summary>
			private KontoArt (int id, string bez) : base(id, bez) { }

			/// <summary>
			/// The letters of customers and suppliers are read each time, so they follow the user and setting in effect.
			/// </summary>
			public override string Bezeichnung
			{
				// IDs 1 and 2 are tied to the customer and supplier letters by number. If entries
				// are renumbered, these literals must change with them, or the wrong letter will
				// show.
				get { return ID == 1 ? FibuKennzeichenKunde : ID == 2 ? FibuKennzeichenLieferant : base.Bezeichnung; }
				// Writes the base label. For IDs 1 and 2 the getter never reads that label back,
				// so setting it has no visible effect for them.
				set { base.Bezeichnung = value; }
			}

			/// <summary>
			/// ID 0 resolves to Sachkonto, the only KontoArt that KontoFactory treats separately.
			/// </summary>
			public static KontoArt GetByID(int val) { return (KontoArt) GetByID(typeof (KontoArt), val); }
			public static KontoArt[] GetValues() { return (KontoArt[]) GetValues(typeof (KontoArt)); }
		}
		/// <summary>
		/// Kennzeichen-Tranlation
		/// </summary>
		public class KennzeichenEinstellung: EnumWrapper
		{
			/// <summary>
			/// Stored in the FiBu parameters and read by KontoArt. DebitorKreditor (0) gives
			/// customers "D" and suppliers "K"; any other value gives "K" and "L". The labels spell
			/// out each letter scheme for display in a selection.
			/// </summary>
			public static readonly KennzeichenEinstellung DebitorKreditor = new KennzeichenEinstellung(0, Sprachtools.Translate("D = Debitor, K = Kreditor, S = Sachkonto"));
			public static readonly KennzeichenEinstellung KundeLieferant = new KennzeichenEinstellung(1, Sprachtools.Translate("K = Kunde, L = Lieferant, S = Sachkonto"));

			private KennzeichenEinstellung (int id, string bez) : base(id, bez) { }

			public static KennzeichenEinstellung GetByID(int val) { return (KennzeichenEinstellung) GetByID(typeof(KennzeichenEinstellung), val); }
			public static KennzeichenEinstellung[] GetValues() { return (KennzeichenEinstellung[]) GetValues(typeof(KennzeichenEinstellung)); }
		}
		/// <summary>
		///  Voranmeldungsart je Steuer für UST-Voranmeldung
		/// </summary>
		public class UStVoranmeldungSteuerart : EnumWrapper
		{
			/// <summary>
			/// Umsatzsteuer (0) and Quellensteuer (1) are the only IDs GetByID matches for this
			/// class.
			/// </summary>
			public static UStVoranmeldungSteuerart Umsatzsteuer = new UStVoranmeldungSteuerart(0, Sprachtools.Translate("Umsatzsteuer"));
			public static UStVoranmeldungSteuerart Quellensteuer = new UStVoranmeldungSteuerart(1, Sprachtools.Translate("Quellensteuer"));

			private UStVoranmeldungSteuerart(int id, string bez) : base(id, bez) { }

			public static UStVoranmeldungSteuerart GetByID(int val) { return (UStVoranmeldungSteuerart)GetByID(typeof(UStVoranmeldungSteuerart), val); }
			public static UStVoranmeldungSteuerart[] GetValues() { return (UStVoranmeldungSteuerart[])GetValues(typeof(UStVoranmeldungSteuerart)); }
		}
		/// <summary>
		///  Abrechnungsintervall
		/// </summary>
		public class Abrechnungsintervall : EnumWrapper
		{
			/// <summary>
			/// The IDs are positions, not month counts: Zweimonatlich is 1, Viermonatlich 2,
			/// Vierteljährliche 3 and Jährliche 4. The interval length therefore cannot be derived
			/// from the ID.
			/// </summary>
			public static Abrechnungsintervall Monatliche = new Abrechnungsintervall(0, Sprachtools.Translate("Monatlich"));
			public static Abrechnungsintervall Zweimonatlich = new Abrechnungsintervall(1, Sprachtools.Translate("2-monatlich"));
			public static Abrechnungsintervall Viermonatlich = new Abrechnungsintervall(2, Sprachtools.Translate("4-monatlich"));
			public static Abrechnungsintervall Vierteljährliche = new Abrechnungsintervall(3, Sprachtools.Translate("Vierteljährlich"));
			public static Abrechnungsintervall Jährliche = new Abrechnungsintervall(4, Sprachtools.Translate("Jährlich"));

			private Abrechnungsintervall(int id, string bez) : base(id, bez) { }

			public static Abrechnungsintervall GetByID(int val) { return (Abrechnungsintervall)GetByID(typeof(Abrechnungsintervall), val); }
			public static Abrechnungsintervall[] GetValues() { return (Abrechnungsintervall[])GetValues(typeof(Abrechnungsintervall)); }
		}
		/// <summary>
		/// Die verschiedenen Arten der Auswertung
		/// </summary>
		public class AuswertungsArt: EnumWrapper
		{
			/// <summary>
			/// IDs 0 to 2 are the integers GetByID accepts for the evaluation type.
			/// </summary>
			public static readonly AuswertungsArt Einfach = new AuswertungsArt(0, Sprachtools.Translate("Einfache Auswertung"));
			public static readonly AuswertungsArt Periodenvergleich = new AuswertungsArt(1, Sprachtools.Translate("Periodenvergleich"));
			public static readonly AuswertungsArt Prozent = new AuswertungsArt(2, Sprachtools.Translate("% - Anteil"));

			private AuswertungsArt(int id, string bez) : base(id, bez) {}

			public static AuswertungsArt GetByID(int val) { return (AuswertungsArt)GetByID(typeof(AuswertungsArt), val); }
			public static AuswertungsArt[] GetValues() { return (AuswertungsArt[])GetValues(typeof(AuswertungsArt)); }
		}
		/// <summary>
		/// Auswertungsbereiche
		/// </summary>
		public class AuswertungsBereich: EnumWrapper
		{
			/// <summary>
			/// Alle (0) is a value of its own, not a combination of Journal (1) and Stapel (2).
			/// </summary>
			public static readonly AuswertungsBereich Alle = new AuswertungsBereich(0, Sprachtools.Translate("Alle Buchungen"));
			public static readonly AuswertungsBereich Journal = new AuswertungsBereich(1, Sprachtools.Translate("Buchungsjournal"));
			public static readonly AuswertungsBereich Stapel = new AuswertungsBereich(2, Sprachtools.Translate("Stapel"));

			private AuswertungsBereich(int id, string bez) : base(id, bez) {}

			public static AuswertungsBereich GetByID(int val) { return (AuswertungsBereich)GetByID(typeof(AuswertungsBereich), val); }
			public static AuswertungsBereich[] GetValues() { return (AuswertungsBereich[])GetValues(typeof(AuswertungsBereich)); }
		}
}
