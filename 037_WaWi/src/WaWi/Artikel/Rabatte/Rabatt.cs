/*
 * Represents one discount or tiered-price row of the rabatte table and stores it. A row can be
 * scoped to an article or article category, a supplier catalog article, a customer or customer
 * group, a supplier, a manufacturer, a project, a technology position or a
 * material/own-performance entry. It carries six price-list values, a quantity threshold, validity
 * dates and a purchase/sales area. Constructors that take a collection or an original add the new
 * instance to the owner's list, and linked entities are loaded lazily from their stored IDs. Save
 * validates the scope combination and runs a COUNT query to reject duplicate key columns, then
 * inserts or updates inside a transaction, while ImportSave writes without those checks. Static
 * helpers compute hash values, load article unit factors and format quantity and value text.
 */
using DatabaseLibrary;
using ArtikelModul.Rabatte;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using FiBuModul.Base;
using Logistik.Tools;
using System;
using System.Collections.Generic;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WährungsModul;
namespace WaWi.Artikel.Rabatte
{
	public class Rabatt : IRabatt, IDatabaseRow
	{
		/// <summary>
		/// Matches the length of preisliste and the value returned by MaximalNumberOfPreisliste.
		/// The loops below use the literal 6, so all three must change together.
		/// </summary>
		private const int NUMBER_OF_PREISLISTE = 6;

		/// <summary>
		/// Owning collection. Its liste receives this instance on construction and loses it on
		/// Delete. It stays null for instances made by the parameterless constructor.
		/// </summary>
		private RabattCollection parent;

		/// <summary>
		/// Database key RabattID. It is set from a reader, copied from an original, or assigned by
		/// the insert in Save or ImportSave.
		/// </summary>
		private int id;

		/// <summary>
		/// Each ...ID field below pairs with a cached object field further down. The public
		/// property getters load the object from the ID on first access, and the setters keep both
		/// in step.
		/// </summary>
		private int artikelgruppeID;

		private int herstellerID;

		private int kalkulationsschemaID;

		private int kundenID;

		private int kundengruppeID;

		/// <summary>
		/// Public field. Writing it directly does not clear the cached lieferantartikel, so
		/// Katalogartikel may keep returning the catalog article loaded earlier.
		/// </summary>
		public int lieferantenartikelID;

		private int lieferantID;

		private int projektID;

		private int matEigenlesitungID;

		private int techPosID;

		/// <summary>
		/// Defaults to the combined area, which Save rejects under validation. A concrete purchase
		/// or sales area must be chosen before a validated save.
		/// </summary>
		private WaWiBereich wawiBereich = WaWiBereich.EinkaufUndVerkauf;

		private decimal mMindestBestellwert;

		private RabattTyp rabattTyp = RabattTyp.FestpreisAbMenge;

		/// <summary>
		/// One value per price list. Wert picks the entry for the customer's price list, so any
		/// index used must lie in 0..5.
		/// </summary>
		private readonly decimal[] preisliste = new decimal[6];

		/// <summary>
		/// -1 means not yet known, and Wert resolves it from the customer on demand. It is set by
		/// the Kunde setter, the full reader constructor and DatenKopieren.
		/// </summary>
		private int kundenpreisliste = -1;

		private int währung;

		/// <summary>
		/// Decimal places for purchase and sales prices. They stay at 2 until WährungID is
		/// assigned, which recomputes both.
		/// </summary>
		private int nksEinkauf = 2;

		private int nksVerkauf = 2;

		/// <summary>
		/// Static and shared by all instances. Each reader constructor and RabbatNeuLaden overwrite
		/// it with the area of the row just read, so it holds the area of the last row loaded by
		/// any instance.
		/// </summary>
		private static WaWiBereich wawiBereichStatic;

		private Währung währungobjekt;

		private string angebotNr = "";

		/// <summary>
		/// Description strings filled from joined columns by the full reader constructor. The
		/// matching display properties return them only while the related object is not loaded.
		/// </summary>
		private string artikelbezeichnung = "";

		private string artikelkategorienbezeichnung = "";

		private string artikelnr = "";

		private string bemerkung = "";

		private string herstellerbezeichnung = "";

		private string kundenArtikelnummer = "";

		private string kundenbezeichnung = "";

		private string kundenkategorienbezeichnung = "";

		private string lieferantenbezeichnung = "";

		/// <summary>
		/// -1 marks no source document. Any other value is the document number stored in BelegNr.
		/// </summary>
		private long preisQuelle = -1L;

		private string projektbezeichnung = "";

		/// <summary>
		/// Translated once per instance. SaveNoMultiWarning compares exception messages against
		/// this exact text to recognise the duplicate case.
		/// </summary>
		private string RabattBereitsVorhanden = Sprachtools.Translate("Es ist bereits ein Rabatt mit diesen Werten vorhanden.");

		private string zeichnungsnr = "";

		private WaWi.Artikel.Artikelstamm.Artikel artikel;

		private Kategorie artikelgruppe;

		private Kategorie kundengruppe;

		private WaWi.Geschäftspartner.Kunden kunde;

		private WaWi.Geschäftspartner.Lieferant hersteller;

		private WaWi.Geschäftspartner.Lieferant lieferant;

		private WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog lieferantartikel;

		private ProjektModul.Projekt projekt;

		private ArtikelfaktorenInfo artikelfaktorenInfo;

		/// <summary>
		/// Selects insert (true) or update (false) in Save and ImportSave, and both reset it to
		/// false after an insert. The parameterless and reader constructors leave it false, and the
		/// collection and copy constructors set it true.
		/// </summary>
		public bool isNew;

		public WertEinheit Lieferzeit
		{
			get;
			set;
		}

		/// <summary>
		/// The catalog article's unit wins. Otherwise the article's purchase unit applies in the
		/// purchase area and its sales unit in both the sales and the combined areas. Without
		/// either object, the standard unit is returned.
		/// </summary>
		public WaWiEinheit Einheit
		{
			get
			{
				if (Katalogartikel != null)
				{
					return lieferantartikel.WaWiEinheit;
				}
				if (Artikel != null)
				{
					if (wawiBereich == WaWiBereich.Einkauf)
					{
						return artikel.BasisArtikel.EkEinheit;
					}
					return artikel.BasisArtikel.VkEinheit;
				}
				return WaWiEinheit.StandardEinheit;
			}
		}

		public RabattTyp RabattTyp
		{
			get
			{
				return rabattTyp;
			}
			set
			{
				rabattTyp = value;
			}
		}

		public WaWi.Artikel.Artikelstamm.Artikel Artikel
		{
			get
			{
				// Lazy load: the article is fetched once when the ID is valid and nothing is
				// cached. Later changes to ArtikelID alone do not refresh the cache; VariantenID
				// and RabbatNeuLaden clear it.
				if (artikel == null && DatensatzToolkit.IsValidID(ArtikelID))
				{
					artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(ArtikelID);
				}
				return artikel;
			}
			set
			{
				artikel = value;
				// Keeps ArtikelID in step with the assigned object, including when null is
				// assigned.
				ArtikelID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		public WaWi.Geschäftspartner.Kunden Kunde
		{
			get
			{
				if (kunde == null && DatensatzToolkit.IsValidID(kundenID))
				{
					kunde = new WaWi.Geschäftspartner.Kunden(kundenID);
				}
				return kunde;
			}
			set
			{
				kunde = value;
				kundenID = DatensatzToolkit.GetNullSafeID(value);
				// A new customer also resets the price-list index used by Wert. No customer gives
				// -1.
				kundenpreisliste = ((kunde == null) ? (-1) : kunde.Preisliste);
			}
		}

		public Kategorie Artikelgruppe
		{
			get
			{
				if (artikelgruppe == null && DatensatzToolkit.IsValidID(artikelgruppeID))
				{
					artikelgruppe = new Kategorie(User.Current, artikelgruppeID);
				}
				return artikelgruppe;
			}
			set
			{
				artikelgruppe = value;
				artikelgruppeID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		public Kategorie Kundengruppe
		{
			get
			{
				if (kundengruppe == null && DatensatzToolkit.IsValidID(kundengruppeID))
				{
					kundengruppe = new Kategorie(User.Current, kundengruppeID);
				}
				return kundengruppe;
			}
			set
			{
				kundengruppe = value;
				kundengruppeID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		public WaWiBereich WaWiBereich
		{
			get
			{
				return wawiBereich;
			}
			set
			{
				wawiBereich = value;
			}
		}

		private static WaWiBereich WaWiBereichStatic => wawiBereichStatic;

		public WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog Katalogartikel
		{
			get
			{
				if (lieferantartikel == null && DatensatzToolkit.IsValidID(lieferantenartikelID))
				{
					lieferantartikel = new WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog(lieferantenartikelID);
				}
				return lieferantartikel;
			}
			set
			{
				lieferantartikel = value;
				lieferantenartikelID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		public WaWi.Geschäftspartner.Lieferant Hersteller
		{
			get
			{
				if (hersteller == null && DatensatzToolkit.IsValidID(herstellerID))
				{
					hersteller = new WaWi.Geschäftspartner.Lieferant(herstellerID);
				}
				return hersteller;
			}
			set
			{
				hersteller = value;
				herstellerID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		public WaWi.Geschäftspartner.Lieferant Lieferant
		{
			get
			{
				if (lieferant == null && DatensatzToolkit.IsValidID(lieferantID))
				{
					lieferant = new WaWi.Geschäftspartner.Lieferant(lieferantID);
				}
				return lieferant;
			}
			set
			{
				lieferant = value;
				lieferantID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		public ProjektModul.Projekt Projekt
		{
			get
			{
				if (projekt == null && DatensatzToolkit.IsValidID(projektID))
				{
					projekt = new ProjektModul.Projekt(projektID);
				}
				return projekt;
			}
			set
			{
				projekt = value;
				projektID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		public ZephirDate DateBis
		{
			get;
			set;
		}

		public ZephirDate DateVon
		{
			get;
			set;
		}

		public long PreisQuelle
		{
			get
			{
				return preisQuelle;
			}
			set
			{
				preisQuelle = value;
			}
		}

		public BelegTyp QuellBelegTyp
		{
			get;
			set;
		}

		/// <summary>
		/// True only when the supplier object is already cached. It does not trigger a load.
		/// </summary>
		public bool IstLieferantGeladen => lieferant != null;

		public bool KalkulationSperre
		{
			get;
			set;
		}

		/// <summary>
		/// True for the three from-quantity types (fixed price, fixed reduction and percentage
		/// discount from a quantity). Every other type gives false.
		/// </summary>
		public bool RabattTypMengeAb
		{
			get
			{
				if (rabattTyp != RabattTyp.NachlassFestAbMenge && rabattTyp != RabattTyp.RabattAbMenge)
				{
					return rabattTyp == RabattTyp.FestpreisAbMenge;
				}
				return true;
			}
		}

		public bool Technologiespezifisch
		{
			get;
			set;
		}

		public int MaximalNumberOfPreisliste => 6;

		/// <summary>
		/// Returns the live array, so callers' writes change this row's prices directly.
		/// </summary>
		public decimal[] Preisliste => preisliste;

		public decimal Menge
		{
			get;
			set;
		}

		/// <summary>
		/// Converts the threshold with the purchase-to-stock factor. A catalog article's factor
		/// always applies. Without one, only the sales area with an article ID above 1 uses the
		/// article's factor; otherwise Menge is returned unchanged. Example: factor 12 and Menge 5
		/// give 60.
		/// </summary>
		public decimal MengeInVKE
		{
			get
			{
				if (Katalogartikel == null)
				{
					if (wawiBereich == WaWiBereich.Verkauf && Artikel != null && Artikel.ID > 1)
					{
						return artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung * Menge;
					}
					return Menge;
				}
				return Katalogartikel.FaktorEkZuLagerZurBerechnung * Menge;
			}
		}

		public decimal MindestBestellwert
		{
			get
			{
				return mMindestBestellwert;
			}
			set
			{
				mMindestBestellwert = value;
			}
		}

		/// <summary>
		/// Quantity a price refers to. The catalog article comes first, then the article's sales
		/// quantity in the sales area or its purchase quantity in the purchase and combined areas,
		/// else 1. The combined area takes the purchase quantity here but the sales unit in
		/// Einheit.
		/// </summary>
		public decimal MengeProPreis
		{
			get
			{
				if (Katalogartikel != null)
				{
					return lieferantartikel.MengeProPreis;
				}
				if (Artikel != null)
				{
					if (wawiBereich == WaWiBereich.Verkauf)
					{
						return artikel.BasisArtikel.VKMenge;
					}
					return artikel.BasisArtikel.EKMenge;
				}
				return decimal.One;
			}
		}

		/// <summary>
		/// The getter reads the customer's price list slot when a customer is set, otherwise slot
		/// 0. kundenpreisliste is -1 until a customer or a database row sets it; it is then taken
		/// from the customer. The setter writes the same value into all six lists.
		/// </summary>
		public decimal Wert
		{
			get
			{
				if (DatensatzToolkit.IsValidID(kundenID))
				{
					if (kundenpreisliste < 0)
					{
						kundenpreisliste = Kunde.Preisliste;
					}
					// A customer price-list index outside 0..5 throws IndexOutOfRangeException
					// here.
					return preisliste[kundenpreisliste];
				}
				return preisliste[0];
			}
			set
			{
				for (int i = 0; i < preisliste.Length; i++)
				{
					preisliste[i] = value;
				}
			}
		}

		public int ArtikelID
		{
			get;
			set;
		}

		public int ID
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public int KalkulationsschemaID
		{
			get
			{
				return kalkulationsschemaID;
			}
			set
			{
				kalkulationsschemaID = value;
			}
		}

		public int KatalogartikelID => lieferantenartikelID;

		public int KundenID => kundenID;

		public int LieferantID
		{
			get
			{
				return lieferantID;
			}
			set
			{
				lieferantID = value;
			}
		}

		public int MaterialEigenleistungID
		{
			get
			{
				return matEigenlesitungID;
			}
			set
			{
				matEigenlesitungID = value;
			}
		}

		public int NKSEinkauf => nksEinkauf;

		public int NKSVerkauf => nksVerkauf;

		public int TechnologiePositionsID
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
		/// Write-only alias of ArtikelID. It also drops the cached article, so the next Artikel
		/// access loads the new one.
		/// </summary>
		public int VariantenID
		{
			set
			{
				ArtikelID = value;
				artikel = null;
			}
		}

		public int WährungID
		{
			get
			{
				return währung;
			}
			set
			{
				währung = value;
				int nksWährung = 0;
				int nksVerkaufEinrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK;
				int nksEinkaufEinrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS;
				if (DatensatzToolkit.IsValidID(währung))
				{
					währungobjekt = Währung.GetByID(währung);
					nksWährung = währungobjekt.Nachkommastellen;
				}
				// Each side uses the larger of the currency's and the setup's decimal places.
				// Example: currency 3, sales setup 2 and purchase setup 4 give nksVerkauf 3 and
				// nksEinkauf 4. Without a valid currency ID, nksWährung stays 0 and the setup
				// values apply.
				nksVerkauf = ((nksWährung >= nksVerkaufEinrichtung) ? nksWährung : nksVerkaufEinrichtung);
				nksEinkauf = ((nksWährung >= nksEinkaufEinrichtung) ? nksWährung : nksEinkaufEinrichtung);
			}
		}

		public string AngebotNr
		{
			get
			{
				return angebotNr;
			}
			set
			{
				angebotNr = value;
			}
		}

		/// <summary>
		/// Reads the field, not the Artikel property, so it never triggers a load. The stored text
		/// is used until an article object is loaded or assigned, and from then on the setter's
		/// value is hidden.
		/// </summary>
		public string Artikelbezeichnung
		{
			get
			{
				if (artikel == null)
				{
					return artikelbezeichnung;
				}
				return artikel.Bezeichnung;
			}
			set
			{
				artikelbezeichnung = value;
			}
		}

		public string Artikelnummer
		{
			get
			{
				if (artikel == null)
				{
					return artikelnr;
				}
				return artikel.Artikelnummer;
			}
		}

		public string Bemerkung
		{
			get
			{
				return bemerkung;
			}
			set
			{
				bemerkung = value;
			}
		}

		public string Herstellerbezeichnung
		{
			get
			{
				if (hersteller == null)
				{
					return herstellerbezeichnung;
				}
				return hersteller.FirmBez1;
			}
		}

		public string KundenArtikelnummer
		{
			get
			{
				return kundenArtikelnummer;
			}
			set
			{
				kundenArtikelnummer = value;
			}
		}

		/// <summary>
		/// Priority order: the loaded customer, then a loaded non-root customer group, then the
		/// joined customer name when a customer ID exists, else the joined customer-category name.
		/// Only cached objects are consulted, so nothing is loaded here.
		/// </summary>
		public string Kundenbezeichnung
		{
			get
			{
				if (kunde != null)
				{
					return kunde.FirmBez1;
				}
				if (kundengruppe != null && !kundengruppe.IsRoot)
				{
					return kundengruppe.Bezeichnung;
				}
				if (DatensatzToolkit.IsValidID(kundenID))
				{
					return kundenbezeichnung;
				}
				return kundenkategorienbezeichnung;
			}
		}

		public string Lieferantenbezeichnung
		{
			get
			{
				if (lieferant == null)
				{
					return lieferantenbezeichnung;
				}
				return lieferant.FirmBez1;
			}
		}

		public string Projektbezeichnung
		{
			get
			{
				if (projekt == null)
				{
					return projektbezeichnung;
				}
				return projekt.Bezeichnung;
			}
		}

		public string Zeichnungsnummer
		{
			get
			{
				if (artikel == null)
				{
					return zeichnungsnr;
				}
				return artikel.BasisArtikel.Zeichnungsnummer;
			}
		}

		/// <summary>
		/// Creates an unowned instance that is not added to any list. Validity starts at the
		/// database server's current date, and the delivery time uses the unit-table entry with the
		/// given ID.
		/// </summary>
		internal Rabatt()
		{
			isNew = false;
			Lieferzeit = new WertEinheit(EinheitenTabelle.GetEinheitByID(14));
			DateVon = (ZephirDate)User.Current.Datenbankverbindung.GetDate();
			kundenArtikelnummer = string.Empty;
		}

		/// <summary>
		/// Registers in the parent list before copying the collection's DefaultWerte, so the list
		/// already contains the instance even if copying throws.
		/// </summary>
		public Rabatt(RabattCollection Parent)
		{
			Parent.liste.Add(this);
			parent = Parent;
			isNew = true;
			DatenKopieren(parent.DefaultWerte);
		}

		/// <summary>
		/// Joins the original's collection. The copy takes the original's id but stays new, so a
		/// later Save inserts a fresh row and replaces the id.
		/// </summary>
		public Rabatt(Rabatt Original)
		{
			if (Original == null)
			{
				throw new ArgumentNullException("original", "Bitte den richtigen Parameter übergeben");
			}
			parent = Original.parent;
			parent.liste.Add(this);
			isNew = true;
			DatenKopieren(Original);
		}

		/// <summary>
		/// A null original falls back to the collection defaults.
		/// </summary>
		public Rabatt(RabattCollection Parent, Rabatt Original)
		{
			Parent.liste.Add(this);
			parent = Parent;
			isNew = true;
			DatenKopieren(Original ?? parent.DefaultWerte);
		}

		/// <summary>
		/// Delegates to the list-taking constructor with the collection's own list.
		/// </summary>
		public Rabatt(RabattCollection Parent, IDataReaderEx RD)
			: this(Parent, RD, Parent.liste)
		{
		}

		/// <summary>
		/// The import variant reads no descriptive join columns, lock and technology flags, or
		/// offer number, so those fields keep their defaults.
		/// </summary>
		internal Rabatt(RabattCollection Parent, IDataReaderEx RD, WindowsControlLibrary.Interfaces.ImportModus Modus)
		{
			ArtikelID = RD.GetNullsafeInt("VariantenID");
			lieferantenartikelID = RD.GetNullsafeInt("lieferantenartikelID");
			Parent.liste.Add(this);
			parent = Parent;
			id = RD.GetInt32("RabattID");
			techPosID = RD.GetNullsafeInt("TechPosID");
			artikelgruppeID = RD.GetNullsafeInt("ArtikelKategorieID");
			kundenID = RD.GetNullsafeInt("KundenID");
			kundengruppeID = RD.GetNullsafeInt("KundenKategorieID");
			lieferantID = RD.GetNullsafeInt("LieferantID");
			herstellerID = RD.GetNullsafeInt("HerstellerID");
			projektID = RD.GetNullsafeInt("ProjektID");
			Menge = RD.GetDecimal("fpAbMenge");
			kundenArtikelnummer = RD.GetNullsafeString("aKundenArtikelnummer");
			for (int i = 0; i < 6; i++)
			{
				preisliste[i] = RD.GetDecimal("fpPL" + (i + 1));
			}
			rabattTyp = RabattTyp.GetByID(RD.GetInt32("eRabattTyp"));
			wawiBereich = WaWiBereich.GetByID(RD.GetInt32("eWawiBereich"));
			// Overwrites the shared static area, as every load does.
			wawiBereichStatic = wawiBereich;
			bemerkung = RD.GetString("aBemerkung");
			DateVon = RD.GetZephirDate("dateVon");
			DateBis = RD.GetZephirDate("dateBis");
			// A NULL document number maps to -1, meaning no source document.
			preisQuelle = (RD.IsDBNull("BelegNr") ? (-1L) : RD.GetInt64("BelegNr"));
			QuellBelegTyp = (BelegTyp)RD.GetNullsafeInt("BelegTyp");
			Lieferzeit = WE.GetWertEinheit(RD, "lieferzeit");
			kalkulationsschemaID = RD.GetInt32("kalkulationsschemaID");
			// Goes through the property so the decimal places are recomputed from the currency.
			WährungID = RD.GetNullsafeInt("WaehrungID");
			mMindestBestellwert = RD.GetDecimal(Fenvito.Dal.Schema.Tables.Rabatte.fpMinBestellwert.ColumnName);
			matEigenlesitungID = RD.GetNullsafeInt("MatEigenleistungID");
		}

		/// <summary>
		/// Lets the caller choose which list receives the instance while parent still points to the
		/// collection. Delete later removes the instance from parent.liste, which need not be
		/// ParentListe.
		/// </summary>
		internal Rabatt(RabattCollection Parent, IDataReaderEx RD, List<Rabatt> ParentListe)
		{
			ParentListe.Add(this);
			parent = Parent;
			id = RD.GetInt32("RabattID");
			techPosID = RD.GetNullsafeInt("techPosID");
			ArtikelID = RD.GetNullsafeInt("variantenID");
			artikelgruppeID = RD.GetNullsafeInt("ArtikelKategorieID");
			kundenID = RD.GetNullsafeInt("KundenID");
			kundengruppeID = RD.GetNullsafeInt("KundenKategorieID");
			lieferantID = RD.GetNullsafeInt("LieferantID");
			lieferantenartikelID = RD.GetNullsafeInt("lieferantenartikelID");
			herstellerID = RD.GetNullsafeInt("HerstellerID");
			projektID = RD.GetNullsafeInt("ProjektID");
			Menge = RD.GetDecimal("fpAbMenge");
			kundenArtikelnummer = RD.GetNullsafeString("aKundenArtikelnummer");
			for (int i = 0; i < 6; i++)
			{
				preisliste[i] = RD.GetDecimal("fpPL" + (i + 1));
			}
			rabattTyp = RabattTyp.GetByID(RD.GetInt32("eRabattTyp"));
			wawiBereich = WaWiBereich.GetByID(RD.GetInt32("eWawiBereich"));
			wawiBereichStatic = wawiBereich;
			bemerkung = RD.GetNullsafeString("aBemerkung");
			DateVon = RD.GetZephirDate("dateVon");
			DateBis = RD.GetZephirDate("dateBis");
			preisQuelle = (RD.IsDBNull("BelegNr") ? (-1L) : RD.GetInt64("BelegNr"));
			QuellBelegTyp = (BelegTyp)RD.GetNullsafeInt("BelegTyp");
			// These joined descriptions feed the display properties until the related objects are
			// loaded.
			artikelbezeichnung = RD.GetNullsafeString("Artikelbez");
			zeichnungsnr = RD.GetNullsafeString("zeichnungsnr");
			artikelnr = RD.GetNullsafeString("artikelnr");
			artikelkategorienbezeichnung = RD.GetNullsafeString("artikelkategorienbezeichnung");
			kundenbezeichnung = RD.GetNullsafeString("kundenbez");
			kundenkategorienbezeichnung = RD.GetNullsafeString("kundenkategorienbezeichnung");
			lieferantenbezeichnung = RD.GetNullsafeString("lieferantenbez");
			herstellerbezeichnung = RD.GetNullsafeString("herstellerbez");
			// Price-list index taken from the join. Wert uses it directly whenever it is 0 or
			// more.
			kundenpreisliste = RD.GetNullsafeInt("kundenpreisliste");
			projektbezeichnung = RD.GetNullsafeString("projektbezeichnung");
			Lieferzeit = WE.GetWertEinheit(RD, "lieferzeit");
			kalkulationsschemaID = RD.GetInt32("kalkulationsschemaID");
			WährungID = RD.GetNullsafeInt("WaehrungID");
			mMindestBestellwert = RD.GetDecimal(Fenvito.Dal.Schema.Tables.Rabatte.fpMinBestellwert.ColumnName);
			KalkulationSperre = RD.GetBoolean("bKalkulationsSperre");
			Technologiespezifisch = RD.GetBoolean("bTechnologiespezifisch");
			angebotNr = RD.GetNullsafeString("aAngebotnummer");
			matEigenlesitungID = RD.GetNullsafeInt("MatEigenleistungID");
		}

		/// <summary>
		/// Caches the unit-factor info. Pass true to reload after the article or catalog article
		/// has changed.
		/// </summary>
		public ArtikelfaktorenInfo ArtikelfaktorenInfo(bool NeuLaden)
		{
			if (NeuLaden || artikelfaktorenInfo == null)
			{
				artikelfaktorenInfo = ArtikelfaktorenInfo(lieferantenartikelID, ArtikelID);
			}
			return artikelfaktorenInfo;
		}

		/// <summary>
		/// Copies every persisted field plus the cached objects. Linked entities go through the
		/// property setters, so IDs follow the objects, and reading them from the original may load
		/// them from the database. id is copied too, and kundenpreisliste is copied after the Kunde
		/// setter, so the original's index overrides the one derived from the customer.
		/// </summary>
		public void DatenKopieren(Rabatt Original)
		{
			id = Original.id;
			techPosID = Original.techPosID;
			matEigenlesitungID = Original.MaterialEigenleistungID;
			Artikel = Original.Artikel;
			Artikelbezeichnung = Original.Artikelbezeichnung;
			Artikelgruppe = Original.Artikelgruppe;
			Kunde = Original.Kunde;
			Kundengruppe = Original.Kundengruppe;
			Lieferant = Original.Lieferant;
			Hersteller = Original.Hersteller;
			Projekt = Original.Projekt;
			Katalogartikel = Original.Katalogartikel;
			kalkulationsschemaID = Original.kalkulationsschemaID;
			// With a catalog article, the delivery time comes from the catalog article instead of
			// the original's own value.
			if (Original.Katalogartikel == null)
			{
				Lieferzeit = Original.Lieferzeit;
			}
			else
			{
				Lieferzeit = Original.Katalogartikel.Lieferzeit;
			}
			Menge = Original.Menge;
			for (int i = 0; i < 6; i++)
			{
				preisliste[i] = Original.Preisliste[i];
			}
			rabattTyp = Original.RabattTyp;
			wawiBereich = Original.WaWiBereich;
			bemerkung = Original.Bemerkung;
			// The setter recomputes the decimal places for this instance.
			WährungID = Original.WährungID;
			DateVon = Original.DateVon;
			DateBis = Original.DateBis;
			kundenpreisliste = Original.kundenpreisliste;
			mMindestBestellwert = Original.MindestBestellwert;
			kundenArtikelnummer = Original.kundenArtikelnummer;
			KalkulationSperre = Original.KalkulationSperre;
			Technologiespezifisch = Original.Technologiespezifisch;
			angebotNr = Original.angebotNr;
			QuellBelegTyp = Original.QuellBelegTyp;
			preisQuelle = Original.PreisQuelle;
		}

		/// <summary>
		/// Deletes the row by RabattID, then removes the instance from the collection list. Any
		/// exception is passed to the notification handler and not rethrown. If the database delete
		/// itself throws, the list keeps the instance.
		/// </summary>
		public void Delete()
		{
			try
			{
				User.Current.Datenbankverbindung.DeleteRow("rabatte", "RabattID=" + id);
				parent.liste.Remove(this);
			}
			catch (Exception e)
			{
				ZephirEvents.Notification(e);
			}
		}

		/// <summary>
		/// Combines threshold quantity, discount type, article, catalog article, customer and
		/// supplier through GetHash. Price lists, dates and the other fields do not affect the
		/// result.
		/// </summary>
		public override int GetHashCode()
		{
			return GetHash(Menge, rabattTyp, ArtikelID, lieferantenartikelID, kundenID, lieferantID);
		}

		/// <summary>
		/// Throws unless the given database name, lower-cased, contains the checked substring. It
		/// then sets the catalog article ID without touching the cached object.
		/// </summary>
		public void ImportOnly_SetKatalogartikelID(int Value, string Datenbank)
		{
			if (!Datenbank.ToLower().Contains("hema"))
			{
				throw new ArgumentException("Diese Methode ist nur für den Datenbankimport vorgesehen.");
			}
			lieferantenartikelID = Value;
		}

		/// <summary>
		/// Writes the row without validation, duplicate check or transaction. Unlike Save, it omits
		/// currency, lock flag, technology flag, offer number and article text. An update leaves
		/// those stored columns unchanged, and an insert does not supply them.
		/// </summary>
		public void ImportSave()
		{
			Parameter[] spaltenwerte = new Parameter[29]
			{
				new Parameter("TechPosID", DB_Connection.NullsafeInt(techPosID)),
				new Parameter("VariantenID", DB_Connection.NullsafeInt(ArtikelID)),
				new Parameter("ArtikelKategorieID", DB_Connection.NullsafeInt(artikelgruppeID)),
				new Parameter("KundenID", DB_Connection.NullsafeInt(kundenID)),
				new Parameter("KundenKategorieID", DB_Connection.NullsafeInt(kundengruppeID)),
				new Parameter("LieferantID", DB_Connection.NullsafeInt(lieferantID)),
				new Parameter("LieferantenartikelID", DB_Connection.NullsafeInt(lieferantenartikelID)),
				new Parameter("HerstellerID", DB_Connection.NullsafeInt(herstellerID)),
				new Parameter("ProjektID", DB_Connection.NullsafeInt(projektID)),
				new Parameter("fpAbMenge", Menge),
				new Parameter("dateVon", DateVon),
				new Parameter("dateBis", DateBis),
				new Parameter("BelegNr", preisQuelle),
				new Parameter("BelegTyp", QuellBelegTyp),
				new Parameter("eWaWiBereich", WaWiBereich),
				new Parameter("eRabattTyp", rabattTyp),
				new Parameter("aKundenArtikelnummer", kundenArtikelnummer ?? ""),
				new Parameter("KalkulationsschemaID", kalkulationsschemaID),
				new Parameter("aBemerkung", bemerkung),
				new Parameter("fpPL1", preisliste[0]),
				new Parameter("fpPL2", preisliste[1]),
				new Parameter("fpPL3", preisliste[2]),
				new Parameter("fpPL4", preisliste[3]),
				new Parameter("fpPL5", preisliste[4]),
				new Parameter("fpPL6", preisliste[5]),
				new Parameter("lieferzeit", Lieferzeit.Wert),
				new Parameter("lieferzeitWE", Lieferzeit.AktEinheit),
				new Parameter(Fenvito.Dal.Schema.Tables.Rabatte.fpMinBestellwert.ColumnName, mMindestBestellwert),
				new Parameter("MatEigenleistungID", DB_Connection.NullsafeInt(matEigenlesitungID))
			};
			// An insert stores the generated key and flips isNew, so a second call updates the
			// same row.
			if (isNew)
			{
				id = User.Current.Datenbankverbindung.InsertValues_ID("rabatte", spaltenwerte);
				isNew = false;
			}
			else
			{
				User.Current.Datenbankverbindung.UpdateValues("rabatte", "RabattID=" + id, spaltenwerte);
			}
		}

		/// <summary>
		/// Checks validity against the database server's current date and time, not the local
		/// clock.
		/// </summary>
		public bool IsGültig()
		{
			ZephirDate now = new ZephirDate(User.Current.Datenbankverbindung.GetDateTime());
			return IsGültig(now);
		}

		/// <summary>
		/// An open bound counts as unlimited. No dates means always valid. Only DateBis means valid
		/// up to and including it, and only DateVon means valid from it on. Both dates need DateVon
		/// &lt;= Now &lt;= DateBis. Example: DateVon the 1st, DateBis the 10th and Now the 11th
		/// give false.
		/// </summary>
		public bool IsGültig(ZephirDate Now)
		{
			if (!(DateVon == null) || !(DateBis == null))
			{
				if (DateVon == null && DateBis != null && DateBis >= Now)
				{
					return true;
				}
				if (DateVon != null && DateBis == null && DateVon <= Now)
				{
					return true;
				}
				if (DateVon != null && DateBis != null && DateVon <= Now && DateBis >= Now)
				{
					return true;
				}
				return false;
			}
			return true;
		}

		public void Save()
		{
			Save(true);
		}

		/// <summary>
		/// With Validierung false, all checks below are skipped, and a detected duplicate makes
		/// Save return without writing.
		/// </summary>
		public void Save(bool Validierung)
		{
			if (Validierung)
			{
				// The combined area is not allowed for a stored row.
				if (WaWiBereich == null || WaWiBereich == WaWiBereich.EinkaufUndVerkauf)
				{
					throw new ZephirIllegalOperationException();
				}
				if (WaWiBereich == WaWiBereich.Einkauf && Lieferant == null)
				{
					throw new ZephirIllegalOperationException(Sprachtools.Translate("Bei Einkaufsstaffelpreisen/Rabatten muß ein Lieferant hinterlegt sein."));
				}
				// A threshold of zero is allowed; only negative values are rejected.
				if (Menge < decimal.Zero)
				{
					throw new ZephirIllegalOperationException(Sprachtools.Translate("Staffelmenge darf nicht negativ sein."));
				}
				if (RabattTyp == null)
				{
					throw new ZephirIllegalOperationException(Sprachtools.Translate("Bitte geben Sie den Typ des Rabatts/Staffelpreises an."));
				}
				// A customer and a non-root customer group exclude each other, and the next check
				// applies the same rule to an article and a non-root article category. A root
				// category counts as no group.
				if (Kunde != null && Kundengruppe != null && !Kundengruppe.IsRoot)
				{
					throw new ZephirIllegalOperationException(Sprachtools.Translate("Es dürfen nicht Kunde und Kundengruppe gleichzeitig festgelegt werden."));
				}
				if (Artikel != null && Artikelgruppe != null && !Artikelgruppe.IsRoot)
				{
					throw new ZephirIllegalOperationException(Sprachtools.Translate("Es dürfen nicht Artikel und Artikelkategorie gleichzeitig festgelegt werden."));
				}
				if (MindestBestellwert < decimal.Zero)
				{
					throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Mindestbestellwert darf nicht negativ sein."));
				}
				// The article-related rules apply only when neither a technology position nor a
				// material/own-performance entry is set.
				if (!DatensatzToolkit.IsValidID(TechnologiePositionsID) && !DatensatzToolkit.IsValidID(MaterialEigenleistungID))
				{
					// Fixed-price types require an article or a catalog article.
					if (Katalogartikel == null && Artikel == null && (RabattTyp == RabattTyp.FestpreisAbMenge || RabattTyp == RabattTyp.FestpreisBisMenge))
					{
						throw new ZephirIllegalOperationException(Sprachtools.Translate("Festpreise dürfen nur für Artikel angegeben werden."));
					}
					if (wawiBereich == WaWiBereich.Einkauf)
					{
						// Purchase rules, in order: a supplier plus an article without a catalog
						// article is rejected. A catalog article with neither supplier nor article
						// is rejected. Fixed prices need a catalog article. A catalog article must
						// belong to the same article, when one is set, and to the same supplier.
						if (!DatensatzToolkit.IsValidID(lieferantenartikelID) && DatensatzToolkit.IsValidID(lieferantID) && DatensatzToolkit.IsValidID(ArtikelID))
						{
							throw new ZephirIllegalOperationException(Sprachtools.Translate("Einkaufsstaffelpreise müssen einem Katalogartikel zugeordnet sein."));
						}
						if (DatensatzToolkit.IsValidID(lieferantenartikelID) && !DatensatzToolkit.IsValidID(lieferantID) && !DatensatzToolkit.IsValidID(ArtikelID))
						{
							throw new ZephirIllegalOperationException(Sprachtools.Translate("Einem Katalogartikel zugeordnete Einkaufsstaffelpreise müssen einem Artikel und einem Lieferanten zugeordnet sein."));
						}
						if (!DatensatzToolkit.IsValidID(lieferantenartikelID) && (RabattTyp == RabattTyp.FestpreisAbMenge || RabattTyp == RabattTyp.FestpreisBisMenge))
						{
							throw new ZephirIllegalOperationException(Sprachtools.Translate("Festpreise müssen einem Katalogartikel zugeordnet werden."));
						}
						if (DatensatzToolkit.IsValidID(lieferantenartikelID) && ((Artikel != null && !DatensatzToolkit.Vergleich(Katalogartikel.Artikel, Artikel)) || Katalogartikel.LieferantenID != lieferantID))
						{
							// Each detail part is built in its own try block. A missing article,
							// catalog article or supplier just leaves that part empty, and the
							// main message is still thrown.
							string stammartikelAngabe = "";
							string katalogartikelAngabe = "";
							string lieferantAngabe = "";
							try
							{
								stammartikelAngabe = Sprachtools.Translate("\r\nStammartikel: {0} / {1}", Artikel.Artikelnummer, artikel.Bezeichnung);
							}
							catch
							{
							}
							try
							{
								katalogartikelAngabe = Sprachtools.Translate("\r\nKatalogartikel: {0} / {1}", Katalogartikel.Bestellnummer, Katalogartikel.Bezeichnung1);
							}
							catch
							{
							}
							try
							{
								lieferantAngabe = Sprachtools.Translate("\r\nLieferant:  {0} / {1}", Katalogartikel.Lieferant.Nummer, Katalogartikel.Lieferant.Firmenname);
							}
							catch
							{
							}
							throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Staffelpreis ist ungültig. Es liegt eine fehlerhafte Zuordnung zum Katalogartikel oder dem Stammartikel vor.") + "\r\n" + stammartikelAngabe + katalogartikelAngabe + lieferantAngabe);
						}
					}
				}
			}
			try
			{
				// The columns in this array form the uniqueness key, and the COUNT query compares
				// all of them. A row that differs only in values added later (price lists, remark,
				// delivery time, lock, offer number) therefore counts as a duplicate.
				ParameterArray parameterArray = new ParameterArray(new Parameter("techPosID", DB_Connection.NullsafeInt(techPosID)), new Parameter("variantenID", DB_Connection.NullsafeInt(ArtikelID)), new Parameter("ArtikelKategorieID", DB_Connection.NullsafeInt(artikelgruppeID)), new Parameter("KundenID", DB_Connection.NullsafeInt(kundenID)), new Parameter("KundenKategorieID", DB_Connection.NullsafeInt(kundengruppeID)), new Parameter("LieferantID", DB_Connection.NullsafeInt(lieferantID)), new Parameter("LieferantenartikelID", DB_Connection.NullsafeInt(lieferantenartikelID)), new Parameter("HerstellerID", DB_Connection.NullsafeInt(herstellerID)), new Parameter("ProjektID", DB_Connection.NullsafeInt(projektID)), new Parameter("fpAbMenge", Menge), new Parameter("BelegNr", preisQuelle), new Parameter("BelegTyp", QuellBelegTyp), new Parameter("eWaWiBereich", WaWiBereich), new Parameter("eRabattTyp", rabattTyp), new Parameter("kalkulationsschemaID", kalkulationsschemaID), new Parameter("WaehrungID", währung), new Parameter(Fenvito.Dal.Schema.Tables.Rabatte.fpMinBestellwert.ColumnName, mMindestBestellwert), new Parameter("bTechnologiespezifisch", Technologiespezifisch), new Parameter("MatEigenleistungID", DB_Connection.NullsafeInt(matEigenlesitungID)), new Parameter("aKundenArtikelnummer", kundenArtikelnummer ?? ""), new Parameter("aArtikelBez", Artikelbezeichnung));
				Parameter dateVonParameter = new Parameter("dateVon", DateVon);
				Parameter dateBisParameter = new Parameter("dateBis", DateBis);
				parameterArray.Add(dateVonParameter);
				parameterArray.Add(dateBisParameter);
				// Empty dates are detected on the ODBC parameter value, so both null and DBNull
				// count as missing.
				bool dateVonLeer = dateVonParameter.odbcparm.Value == null || dateVonParameter.odbcparm.Value == DBNull.Value;
				bool dateBisLeer = dateBisParameter.odbcparm.Value == null || dateBisParameter.odbcparm.Value == DBNull.Value;
				string cmd = "SELECT COUNT(*) FROM rabatte WHERE ";
				// Builds one condition per key column: NULL values become IS NULL, and other
				// values an equality with the formatted value. If both dates are empty, no date
				// condition is added. If only one is set, the empty one becomes IS NULL and the
				// set one is left out. If both are set, an existing range that encloses the new
				// one matches.
				foreach (Parameter spalte in parameterArray)
				{
					if (spalte.odbcparm.Value == null || spalte.odbcparm.Value == DBNull.Value)
					{
						if ((spalte.odbcparm.ParameterName != "dateVon" && spalte.odbcparm.ParameterName != "dateBis") || !(dateVonLeer && dateBisLeer))
						{
							cmd = cmd + spalte.odbcparm.ParameterName + " IS NULL AND ";
						}
					}
					else if (spalte.odbcparm.ParameterName == "dateVon")
					{
						if (!dateBisLeer)
						{
							cmd = cmd + spalte.odbcparm.ParameterName + "<=" + DbTools.DateToDBValue(DateVon) + " AND ";
						}
					}
					else if (spalte.odbcparm.ParameterName == "dateBis")
					{
						if (!dateVonLeer)
						{
							cmd = cmd + spalte.odbcparm.ParameterName + ">=" + DbTools.DateToDBValue(DateBis) + " AND ";
						}
					}
					else
					{
						cmd = cmd + spalte.odbcparm.ParameterName + "=" + DbTools.ValueToDBValue(spalte.odbcparm.Value) + " AND ";
					}
				}
				// Every condition ends in AND, so this last term closes the chain. On update it
				// excludes the row itself; on insert it adds an always-true term.
				if (!isNew)
				{
					cmd = cmd + " RabattID!=" + ID;
				}
				else
				{
					cmd += " (1=1)";
				}
				// Any count text other than "0" counts as a duplicate.
				if (User.Current.Datenbankverbindung.gettext(cmd) != "0")
				{
					if (Validierung)
					{
						throw new ZephirIllegalOperationException(RabattBereitsVorhanden);
					}
					return;
				}
				// These columns are written but were not compared in the duplicate query.
				parameterArray.AddRange(new Parameter("bKalkulationsSperre", KalkulationSperre), new Parameter("aAngebotnummer", angebotNr ?? ""), new Parameter("aBemerkung", bemerkung), new Parameter("fpPL1", preisliste[0]), new Parameter("fpPL2", preisliste[1]), new Parameter("fpPL3", preisliste[2]), new Parameter("fpPL4", preisliste[3]), new Parameter("fpPL5", preisliste[4]), new Parameter("fpPL6", preisliste[5]), new Parameter("lieferzeit", Lieferzeit.Wert), new Parameter("lieferzeitWE", Lieferzeit.AktEinheit));
				// Only the insert or update runs inside the transaction; the duplicate check has
				// already finished.
				User.Current.Datenbankverbindung.BeginTransaction();
				if (isNew)
				{
					id = User.Current.Datenbankverbindung.InsertValues_ID("rabatte", (Parameter[])parameterArray);
					isNew = false;
				}
				else
				{
					User.Current.Datenbankverbindung.UpdateValues("rabatte", "RabattID=" + id, (Parameter[])parameterArray);
				}
				User.Current.Datenbankverbindung.Commit();
			}
			catch (ZephirDuplicateEntryException ex)
			{
				// A database duplicate-entry error rolls back and is rethrown as
				// ApplicationException, with the original as its inner exception. Other exceptions
				// propagate unchanged.
				User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Ein Rabatt mit diesen Werten ist bereits vorhanden."), ex);
			}
		}

		/// <summary>
		/// Re-reads the row by ID. It does nothing for an invalid ID, and it leaves all fields
		/// unchanged if no row comes back.
		/// </summary>
		public void RabbatNeuLaden()
		{
			if (!DatensatzToolkit.IsValidID(ID))
			{
				return;
			}
			string cmd = "SELECT DISTINCT \r\n\t\t\t\tr.*,vd.aBez AS Artikelbez,\r\n\t\t\t\tvd.aArtikelNummer AS ArtikelNr,\r\n\t\t\t\tba.aZeichnungsnummer AS ZeichnungsNr,\r\n\t\t\t\tekef.fpEKmenge AS ekfEKmenge,\r\n\t\t\t\tekef2.fpEKmenge AS ekfEKLAmenge,\r\n\t\t\t\tba.fpFaktorVkZuPPS,\r\n\t\t\t\tekef.fpFaktorekzuvk AS ekfEKzuVK,\r\n\t\t\t\tekef.bFaktorVkZuEk AS ekfbFaktorVkZuEk,\r\n\t\t\t\tekef2.fpFaktorekzuvk AS ekfEKLAzuVK,\r\n\t\t\t\tekef2.bFaktorVkZuEk AS ekf2bFaktorVkZuEk,\r\n\t\t\t\tkd.aFirm1 AS Kundenbez,\r\n\t\t\t\tkd.Nummer AS KundenNr,\r\n\t\t\t\tkd.Preisliste AS Kundenpreisliste,\r\n\t\t\t\thd.aFirm1 AS Herstellerbez,\r\n\t\t\t\thd.Nummer AS HerstellerNr,\r\n\t\t\t\tld.aFirm1 AS Lieferantenbez,\r\n\t\t\t\tld.Nummer AS LieferantenNr,\r\n\t\t\t\txkkat.aBez AS kundenkategorienbezeichnung,\r\n\t\t\t\txakat.aBez AS Artikelkategorienbezeichnung,\r\n\t\t\t\tproj.aBezeichnung AS Projektbezeichnung \r\n\t\t\tFROM rabatte r \r\n\t\t\tLEFT JOIN lieferantenartikelstamm katart \r\n\t\t\t\tON katart.LieferantenartikelstammID=r.LieferantenartikelID \r\n\t\t\tLEFT JOIN einkauffaktor ekef2 \r\n\t\t\t\tON katart.ekFaktorID=ekef2.ekFaktorID\r\n\t\t\tLEFT JOIN varianten vd \r\n\t\t\t\tON (r.VariantenID=vd.VariantenID \r\n\t\t\t\tOR vd.VariantenID=katart.VariantenID)\r\n\t\t\tLEFT JOIN basisartikel ba \r\n\t\t\t\tON ba.BasisartikelID=vd.BasisartikelID\r\n\t\t\tLEFT JOIN einkauffaktor ekef \r\n\t\t\t\tON ba.ekFaktorID=ekef.ekFaktorID \r\n\t\t\tLEFT JOIN kunden kd \r\n\t\t\t\tON r.KundenID=kd.KundenID \r\n\t\t\tLEFT JOIN kunden hd \r\n\t\t\t\tON r.HerstellerID=hd.KundenID \r\n\t\t\tLEFT JOIN kunden ld \r\n\t\t\t\tON r.LieferantID=ld.KundenID \r\n\t\t\tLEFT JOIN kategorien xkkat \r\n\t\t\t\tON r.KundenKategorieID=xkkat.KategorienID \r\n\t\t\tLEFT JOIN kategorien xakat \r\n\t\t\t\tON r.ArtikelKategorieID=xakat.KategorienID \r\n\t\t\tLEFT JOIN projekte proj \r\n\t\t\t\tON r.ProjektID=proj.ProjektID \r\n\t\t\tWHERE r.RabattID=" + ID;
			using (DataReaderEx rabattZeile = User.Current.Datenbankverbindung.getResultReaderEx(cmd))
			{
				while (rabattZeile.Read())
				{
					// Linked IDs are set first, so the cached objects cleared below reload from
					// these fresh values.
					ArtikelID = rabattZeile.GetNullsafeInt("VariantenID");
					lieferantenartikelID = rabattZeile.GetNullsafeInt("LieferantenartikelID");
					id = rabattZeile.GetInt32("RabattID");
					techPosID = rabattZeile.GetNullsafeInt("TechposID");
					artikelgruppeID = rabattZeile.GetNullsafeInt("ArtikelKategorieID");
					kundenID = rabattZeile.GetNullsafeInt("KundenID");
					kundengruppeID = rabattZeile.GetNullsafeInt("KundenKategorieID");
					lieferantID = rabattZeile.GetNullsafeInt("LieferantID");
					herstellerID = rabattZeile.GetNullsafeInt("HerstellerID");
					projektID = rabattZeile.GetNullsafeInt("ProjektID");
					artikel = null;
					artikelgruppe = null;
					kunde = null;
					kundengruppe = null;
					lieferant = null;
					lieferantartikel = null;
					hersteller = null;
					projekt = null;
					// Reset so Wert resolves the customer's price list again.
					kundenpreisliste = -1;
					Menge = rabattZeile.GetDecimal("fpAbMenge");
					kundenArtikelnummer = rabattZeile.GetNullsafeString("aKundenArtikelnummer");
					for (int i = 0; i < 6; i++)
					{
						preisliste[i] = rabattZeile.GetDecimal(string.Format("fpPL{0}", i + 1));
					}
					rabattTyp = RabattTyp.GetByID(rabattZeile.GetInt32("eRabattTyp"));
					wawiBereich = WaWiBereich.GetByID(rabattZeile.GetInt32("eWaWiBereich"));
					wawiBereichStatic = wawiBereich;
					bemerkung = rabattZeile.GetString("aBemerkung");
					// Unlike the reader constructors, NULL dates are mapped to null explicitly.
					DateVon = (rabattZeile.IsDBNull("dateVon") ? null : rabattZeile.GetZephirDate("dateVon"));
					DateBis = (rabattZeile.IsDBNull("dateBis") ? null : rabattZeile.GetZephirDate("dateBis"));
					preisQuelle = rabattZeile.GetNullsafeInt("BelegNr");
					QuellBelegTyp = (BelegTyp)rabattZeile.GetNullsafeInt("BelegTyp");
					kalkulationsschemaID = rabattZeile.GetNullsafeInt("kalkulationsschemaID");
					mMindestBestellwert = rabattZeile.GetDecimal(Fenvito.Dal.Schema.Tables.Rabatte.fpMinBestellwert.ColumnName);
					matEigenlesitungID = rabattZeile.GetNullsafeInt("MatEigenleistungID");
					angebotNr = rabattZeile.GetString("aAngebotNummer");
					KalkulationSperre = rabattZeile.GetBoolean("bKalkulationsSperre");
				}
			}
		}

		/// <summary>
		/// Saves with validation but swallows the duplicate error, which it recognises by comparing
		/// the message with RabattBereitsVorhanden. In that case the row is simply not written.
		/// Every other validation error is rethrown.
		/// </summary>
		public void SaveNoMultiWarning()
		{
			try
			{
				Save(Validierung: true);
			}
			catch (ZephirIllegalOperationException ex)
			{
				if (ex.Message != RabattBereitsVorhanden)
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// Prefers the catalog article's factor info. Without it and with VariantenID above 1, it
		/// loads the master article's factors and returns null if that article row is missing. For
		/// VariantenID 1 or below, it returns an empty default info object.
		/// </summary>
		internal static ArtikelfaktorenInfo ArtikelfaktorenInfo(int LieferantenartikelID, int VariantenID)
		{
			ArtikelfaktorenInfo faktoren = WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog.ArtikelfaktorenInfoLaden(LieferantenartikelID);
			if (faktoren == null)
			{
				faktoren = new ArtikelfaktorenInfo();
				if (VariantenID > 1)
				{
					// ELT picks the unit symbol, singular name or plural name by the unit mode 1,
					// 2 or 3. Any other mode yields NULL, and IFNULL then falls back to the
					// symbol.
					string cmd = "SELECT eb.fpFaktorEkZuVk AS FaktorEkZuVkStamm,eb.bFaktorVkZuEk AS bFaktorLagerZuEkStamm,b.fpFaktorVKzuPPS,eb.fpEkMenge AS PreisProEkStamm,b.fpVKMenge,v.fpEKPmanuell,IFNULL(ELT(b.eEkEinheitModus,ee.aEinheitenzeichen,ee.aBez,ee.aBezeichnungMZ),ee.aEinheitenzeichen) AS EinheitEkStamm,IFNULL(ELT(b.eVkEinheitModus,ev.aEinheitenzeichen,ev.aBez,ev.aBezeichnungMZ),ev.aEinheitenzeichen) AS EinheitVkStamm,b.PpsEinheitID,v.fpOffsetBestell,v.fpOffsetBestellWE,v.aArtikelnummer,v.aBez FROM varianten v JOIN basisartikel b ON v.BasisartikelID=b.BasisartikelID JOIN einkauffaktor eb ON b.EkFaktorID=eb.EkFaktorID JOIN ppseinheit ee ON eb.EkEinheitID=ee.EinheitID JOIN ppseinheit ev ON b.VkEinheitID=ev.EinheitID WHERE v.VariantenID=" + VariantenID;
					using (IDataReaderEx stammartikelZeile = User.Current.Datenbankverbindung.getResultReaderEx(cmd))
					{
						if (!stammartikelZeile.Read())
						{
							return null;
						}
						faktoren.FaktorEkZuLagerStammZurAnzeige = stammartikelZeile.GetNullsafeDecimal("FaktorEkZuVkStamm");
						// A zero factor would make the inversion below divide by zero, so it
						// becomes 1.
						if (faktoren.FaktorEkZuLagerStammZurAnzeige == decimal.Zero)
						{
							faktoren.FaktorEkZuLagerStammZurAnzeige = decimal.One;
						}
						bool faktorInvertiert = false;
						if (!stammartikelZeile.IsDBNull("bFaktorLagerZuEkStamm"))
						{
							faktorInvertiert = stammartikelZeile.GetBoolean("bFaktorLagerZuEkStamm");
						}
						// When the flag is set, the stored factor is inverted for calculation.
						// Example: a displayed factor 4 gives 0.25, and with the flag unset it
						// stays 4.
						faktoren.FaktorEkZuLagerStammZurBerechnung = (faktorInvertiert ? (decimal.One / faktoren.FaktorEkZuLagerStammZurAnzeige) : faktoren.FaktorEkZuLagerStammZurAnzeige);
						faktoren.FaktorLagerZuPPS = stammartikelZeile.GetNullsafeDecimal("fpFaktorVKzuPPS");
						// Non-positive PPS factors default to 1.
						if (faktoren.FaktorLagerZuPPS <= decimal.Zero)
						{
							faktoren.FaktorLagerZuPPS = decimal.One;
						}
						faktoren.PreisProEkStamm = stammartikelZeile.GetNullsafeDecimal("PreisProEkStamm");
						faktoren.PreisProVkStamm = stammartikelZeile.GetNullsafeDecimal("fpVKMenge");
						faktoren.PreisEkStammInMW = stammartikelZeile.GetNullsafeDecimal("fpEKPmanuell");
						ISOcode sprache = User.Current.ISO639_2B;
						if (!stammartikelZeile.IsDBNull("EinheitEkStamm"))
						{
							// Unit texts are stored as JSON and resolved to the current user's
							// language.
							faktoren.EinheitEkStamm = new ZJson(sprache, stammartikelZeile.GetString("EinheitEkStamm")).GetString();
						}
						if (!stammartikelZeile.IsDBNull("EinheitVkStamm"))
						{
							faktoren.EinheitVkStamm = new ZJson(sprache, stammartikelZeile.GetString("EinheitVkStamm")).GetString();
						}
						if (!stammartikelZeile.IsDBNull("PpsEinheitID"))
						{
							faktoren.EinheitPPS = EinheitenTabelle.GetEinheitByID(stammartikelZeile.GetInt32("PpsEinheitID"));
						}
						faktoren.Lieferzeit = WE.GetWertEinheit(stammartikelZeile, "fpOffsetBestell");
						faktoren.VariantenID = VariantenID;
						// Number and name are joined by a space and trimmed, so a missing part
						// leaves no stray space at either end.
						faktoren.NummerUndBezeichnung = (stammartikelZeile.GetNullsafeString("aArtikelnummer") + " " + stammartikelZeile.GetNullsafeString("aBez")).Trim();
					}
				}
			}
			return faktoren;
		}

		internal static int GetHash(decimal Menge, RabattTyp Typ, int VariantenID, int LieferantenartikelID, int KundenID, int LieferantID)
		{
			decimal skalierteMenge;
			// Scales the quantity by 10007 and divides by 571 until it fits inside the int range
			// with margin. Example: Menge 5 gives 50035 directly. Menge 300000 gives 3002100000,
			// which is divided once to about 5257618.21.
			for (skalierteMenge = Menge * new decimal(10007); skalierteMenge > new decimal(2100000000); skalierteMenge /= 571m)
			{
			}
			while (skalierteMenge < new decimal(-2100000000))
			{
				skalierteMenge /= 571m;
			}
			// Convert.ToInt32 rounds the decimal to the nearest integer, with halves going to
			// even, so 5257618.21 becomes 5257618.
			int mengenHash = Convert.ToInt32(skalierteMenge);
			// The ID terms use int arithmetic. In an unchecked context, large IDs wrap around
			// instead of throwing.
			int schlüsselHash = 84067 * (Typ.ID + VariantenID * 98663 + LieferantenartikelID * 16477) + 7 * KundenID + 75133 * LieferantID;
			// XOR mixes the quantity part with the key part. Equal inputs always give equal
			// hashes, but different rows can still collide.
			int hash = mengenHash ^ schlüsselHash;
			return hash;
		}

		/// <summary>
		/// '&gt;= ' marks the three from-quantity types, and '&lt;= ' every other type, followed by
		/// the formatted quantity. Example: 10 with FestpreisAbMenge gives '&gt;= ' plus
		/// Format.Menge(10).
		/// </summary>
		public static string MengeFormat(decimal Menge, RabattTyp Typ)
		{
			return ((Typ == RabattTyp.NachlassFestAbMenge || Typ == RabattTyp.RabattAbMenge || Typ == RabattTyp.FestpreisAbMenge) ? ">= " : "<= ") + Format.Menge(Menge);
		}

		/// <summary>
		/// EK selects purchase formatting with NKSeinkauf or sales formatting with NKSverkauf.
		/// Amount types append the currency from FBToolkit after a space, and percentage types
		/// append ' %'. Reductions get '-', surcharges '+', and fixed prices no sign. Any other
		/// type throws ArgumentException.
		/// </summary>
		public static string WertFormat(decimal Wert, RabattTyp Typ, bool EK, int NKSverkauf, int NKSeinkauf)
		{
			if (Typ == RabattTyp.NachlassFestAbMenge)
			{
				string nachlass = EK ? Format.Einzelpreis(Wert, NKSeinkauf) : Format.EinzelpreisVK(Wert, NKSverkauf);
				return "-" + nachlass + " " + FBToolkit.GetWährung();
			}
			if (Typ == RabattTyp.AufschlagFestBisMenge)
			{
				string aufschlag = EK ? Format.Einzelpreis(Wert, NKSeinkauf) : Format.EinzelpreisVK(Wert, NKSverkauf);
				return "+" + aufschlag + " " + FBToolkit.GetWährung();
			}
			if (Typ == RabattTyp.RabattAbMenge)
			{
				string rabattProzent = EK ? Format.Einzelpreis(Wert, NKSeinkauf) : Format.EinzelpreisVK(Wert, NKSverkauf);
				return "-" + rabattProzent + " %";
			}
			if (Typ == RabattTyp.AufschlagProzentBisMenge)
			{
				string aufschlagProzent = EK ? Format.Einzelpreis(Wert, NKSeinkauf) : Format.EinzelpreisVK(Wert, NKSverkauf);
				return "+" + aufschlagProzent + " %";
			}
			if (Typ == RabattTyp.FestpreisAbMenge || Typ == RabattTyp.FestpreisBisMenge)
			{
				string festpreis = EK ? Format.Einzelpreis(Wert, NKSeinkauf) : Format.EinzelpreisVK(Wert, NKSverkauf);
				return festpreis + " " + FBToolkit.GetWährung();
			}
			throw new ArgumentException(Sprachtools.Translate("unbekannter Rabatttyp"));
		}

		/// <summary>
		/// Currency ID 0 falls back to the EK overload with the default currency. Any other ID
		/// always uses purchase formatting with NKSEinkauf, followed by the currency's WKZ code or
		/// '%' with no space between. The currency lookup runs before the check for 0.
		/// </summary>
		public static string WertFormat(decimal Wert, RabattTyp Typ, int Währungsid, int NKSVerkauf, int NKSEinkauf)
		{
			Währung wertWährung = Währung.GetByID(Währungsid);
			if (Währungsid == 0)
			{
				return WertFormat(Wert, Typ, EK: true, NKSVerkauf, NKSEinkauf);
			}
			string betrag = Format.Einzelpreis(Wert, NKSEinkauf);
			if (Typ == RabattTyp.FestpreisAbMenge || Typ == RabattTyp.FestpreisBisMenge)
			{
				return betrag + wertWährung.WKZ;
			}
			if (Typ == RabattTyp.NachlassFestAbMenge)
			{
				return "-" + betrag + wertWährung.WKZ;
			}
			if (Typ == RabattTyp.AufschlagFestBisMenge)
			{
				return "+" + betrag + wertWährung.WKZ;
			}
			if (Typ == RabattTyp.RabattAbMenge)
			{
				return "-" + betrag + "%";
			}
			if (Typ == RabattTyp.AufschlagProzentBisMenge)
			{
				return "+" + betrag + "%";
			}
			throw new ArgumentException(Sprachtools.Translate("unbekannter Rabatttyp"));
		}
	}
}
