/*
 * Keeps one supplier catalog entry, a row of lieferantenartikelstamm, in memory, and offers static
 * helpers that query or update many catalog rows at once. An instance is either created new, which
 * flags it new and modified, or read by ID through Reload; Load fills it from a positional row
 * that KatalogartikelFürLieferantLaden fetches in chunks. Most setters of stored fields pass the
 * old and new value to the lazily created History, and Save writes that history inside its own
 * transaction. A DataRowLocker guards editing: Save requires Editiermodus, QueryEditmode takes the
 * lock and reloads the row, and a new entry only gets a locker after its first insert. The
 * purchase-unit conversion lives in an EinkaufsFaktor, which the setters never change in place but
 * replace with one from EinkaufsFaktor.GetEinkaufsFaktor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using DatabaseLibrary;
using ArtikelModul.Rabatte;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using DatabaseLibrary.Misc;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Kalkulation;
using WaWi.Artikel.Rabatte;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner;
using WindowsControlLibrary;
using WindowsControlLibrary.Änderungsverfolgung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WährungsModul;
using WindowsControlLibrary.ZephirEinrichtung;
using CallaTia;
using System.Linq;

namespace WaWi.Artikel.Lieferantenkatalog {
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;

	/// <summary>
	/// Meets ILockableDatensatz through Editiermodus, QueryEditmode and LeaveEditmode, which all
	/// hand off to rowLocker; while there is no locker the entry counts as editable.
	/// </summary>
	public class Lieferantenkatalog : ILockableDatensatz {
		private DB_Connection dbConn;
		private Artikel artikel;
		private EinkaufsFaktor ekf;
		private Kupfermerker kupfermerker = Kupfermerker.KeineVerarbeitung;
		/// <summary>
		/// The image is held apart from the row: Reload and Load build it by ID after the row is
		/// read, and Save writes it after the row.
		/// </summary>
		private LieferantenArtikelImage image;
		private LieferantenkatalogHistory history;
		private WaWiEinheit einheit;
		private WaWi.Geschäftspartner.Lieferant lieferant;
		private Währung währung;
		private ZephirDate preisVom;
		private ZephirDate gueltigkeit;
		private ZephirDate ltzEinkauf;
		private ZephirDate ltzVerkauf;
		/// <summary>
		/// Null until the row has been read or first inserted; Reload and Load each replace it with
		/// a locker built from the row's VersionHash.
		/// </summary>
		private DataRowLocker rowLocker;
		private KategorienListe kategorienListe;
		private WertEinheit lieferzeit;
		private bool bArchiviert = false;
		/// <summary>
		/// Reload, Load, Save, Delete and Reject clear this flag; only the public setter sets it.
		/// </summary>
		private bool bekFaktorBezugGeändert = false;
		private bool deleted = false;
		private bool einkaufkonsignation = false;
		private bool isnew = false;
		private bool modified = false;
		/// <summary>
		/// Set once per process by the static constructor; when it is false, Reload ignores any EK
		/// factor ID that a caller passes in and uses the one stored in the row.
		/// </summary>
		private static bool pelsaviaEinheitenModus;
		private bool preisVorschlagen = true;
		private bool verkaufkonsignation = false;
		private decimal einkaufspreis = new decimal();
		private decimal evp = new decimal();
		/// <summary>
		/// Starts at one, and the Gebinde getter also reads a stored zero as one.
		/// </summary>
		private decimal gebinde = decimal.One;
		private decimal kupferaufschlag = new decimal();
		private decimal kupfergewicht = new decimal();
		private decimal kupferzahl = new decimal();
		private decimal lohnminuten = new decimal();
		/// <summary>
		/// Starts at one, and the MinBestellmenge getter also reads a stored zero as one.
		/// </summary>
		private decimal minBestellmenge = decimal.One;
		private decimal rabattgruppe = new decimal();
		private int garantieEK = 0;
		private int lieferantenkatalogID = 0;
		/// <summary>
		/// Starts at -1 until a supplier is set through Lieferant or LieferantenID, or until the
		/// row is read.
		/// </summary>
		private int lieferantenID = -1;
		/// <summary>
		/// Upper bound on the IDs in one IN list in KatalogartikelFürLieferantLaden; a larger set
		/// of IDs is split into several queries of at most this many IDs, so 120000 IDs become
		/// three queries.
		/// </summary>
		private const int maxSqlIdsInQuery = 50000;
		private int rohstoffID;
		/// <summary>
		/// Master article (variant) ID; Reload and Load store -1 instead of zero when the row has
		/// none, and Save passes the value through DB_Connection.NullsafeInt.
		/// </summary>
		private int variantenID = 0;
		/// <summary>
		/// Starts with the numeric value of KategorienTyp.ArtikelKategorien; loading a row replaces
		/// it with the stored WarengruppenID.
		/// </summary>
		private int warengruppenID = (int)(EnumWrapper)KategorienTyp.ArtikelKategorien;
		/// <summary>
		/// Process-wide cache of GetFaktorEkZuLager results, keyed by catalog ID; null means
		/// caching is off, and GetFaktorEkZuLager_Cache switches it.
		/// </summary>
		private static ZDictionary<int, decimal> ht_cacheFaktor = null;
		private string barcode = "";
		private string bemerkungen = "";
		private string bestellnummer = "";
		private string bezeichnung1 = "";
		private string bezeichnung2 = "";
		private string hersteller = "";
		private string herstellernummer = "";
		private string matchcode = "";
		private string url = "";
		private string version = "";
		private string zeichnungsnummer = "";

		/// <summary>
		/// Turns the multi-unit mode on if the licence check passes or if the user's registry value
		/// is 1 or true, ignoring case. Because of the |=, the registry can only switch the mode
		/// on, never off. Any error while reading the registry is swallowed and leaves the licence
		/// result in place.
		/// </summary>
		static Lieferantenkatalog() {
			pelsaviaEinheitenModus = Lizenzen.CheckExtendedFeature(8);
			try {
				using (Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(User.Current.RegistryBasePath + @"\Anpassungen\Pelsavia"))
				if (regKey != null) {
					// A missing value defaults to 0, whose text is neither "1" nor "true", so the
					// licence result stays unchanged.
					string einheitenModus = regKey.GetValue("Multi-Einheiten", 0).ToString();
					pelsaviaEinheitenModus |= einheitenModus == "1" || einheitenModus.ToLower() == "true";
				}
			} catch {}
		}

		/// <summary>
		/// Creates an unsaved entry with the tenant's currency, the standard unit and the standard
		/// purchase factor. No row locker exists yet, so Editiermodus is true until the first Save
		/// inserts the row and creates one.
		/// </summary>
		public Lieferantenkatalog() {
			dbConn = User.Current.Datenbankverbindung;
			isnew = true;
			modified = true;

			image = new LieferantenArtikelImage();
			währung = User.Current.Mandant.Währung;
			einheit = WaWiEinheit.StandardEinheit;
			ekf = EinkaufsFaktor.StandardEinkaufsFaktor;
			// The delivery time starts in the same unit that GetLieferzeit uses for its zero
			// default.
			lieferzeit = new WertEinheit(EinheitenTabelle.GetEinheitByID(14));
		}

		/// <summary>
		/// Reads an existing entry; Reload throws ZephirRecordNotFoundException when no row has
		/// this ID.
		/// </summary>
		public Lieferantenkatalog(int LieferantenkatalogID) {
			dbConn = User.Current.Datenbankverbindung;
			lieferantenkatalogID = LieferantenkatalogID;
			// A static switch on Währung; it is set here before the currency is read and is not
			// reset afterwards.
			Währung.CacheDataFromDB_Währung = true;
			Reload(LieferantenkatalogID, null);
		}

		/// <summary>
		/// Works like the one-argument constructor but asks Reload to use EKFaktorID in place of
		/// the stored factor; Reload honours this only in the multi-unit mode.
		/// </summary>
		public Lieferantenkatalog(int LieferantenkatalogID, int EKFaktorID) {
			dbConn = User.Current.Datenbankverbindung;

			lieferantenkatalogID = LieferantenkatalogID;
			Währung.CacheDataFromDB_Währung = true;
			Reload(lieferantenkatalogID, EKFaktorID);
		}

		/// <summary>
		/// Letztes Einkaufsdatum in den Belegen (ArtikelKatalog)
		/// </summary>
		public ZephirDate LtzEinkauf {
			get { return ltzEinkauf; }
			set { ltzEinkauf = value; }
		}
		/// <summary>
		/// Letztes Verkaufsdatum in den Belegen (ArtikelKatalog)
		/// </summary>
		public ZephirDate LtzVerkauf {
			get { return ltzVerkauf; }
			set { ltzVerkauf = value; }
		}
		public ZephirDate PreisGültigBis {
			get { return gueltigkeit; }
			set { gueltigkeit = value; }
		}
		/// <summary>
		/// Records the change in the history, skipped when no unit was set before. When the new
		/// unit differs from the factor's unit, the factor is replaced by one with the same
		/// quantity, display factor and direction but the new unit's ID. value must not be null,
		/// since its Bezeichnung and Einheit are read.
		/// </summary>
		public WaWiEinheit WaWiEinheit {
			get { return einheit; }
			set {
				if (einheit != null)
					UpdateHistory("Einheit", this.einheit.Bezeichnung, value.Bezeichnung);
				einheit = value;
				if (ekf.EkEinheit != value.Einheit) {
					this.ekf = EinkaufsFaktor.GetEinkaufsFaktor(this.ekf.EKMenge, this.ekf.FaktorEkZuLagerZurAnzeige,
						value.Einheit.ID, this.ekf.bFaktorLagerZuEk);
				}
			}
		}
		public WertEinheit Lieferzeit {
			get { return lieferzeit; }
			set { lieferzeit = value; }
		}
		/// <summary>
		/// The history object is created on first access and kept for the life of the instance, so
		/// every recorded change collects in the same object until Save writes it.
		/// </summary>
		public History History { get { return history ?? (history = new LieferantenkatalogHistory(this)); } }
		/// <summary>
		/// Returns the cached article or, on first access, loads it from VariantenID and caches it;
		/// it returns null while the ID is not valid.
		/// </summary>
		public Artikel Artikel {
			get {
				if (artikel != null)
					return artikel;
				if (DatensatzToolkit.IsValidID(VariantenID))
					return artikel = Artikel.Load(VariantenID);
				return null;
			}
			// Records the change, then derives variantenID from the article, so null clears the
			// link as far as GetNullSafeID maps null.
			set {
				UpdateHistory("Stammartikel", artikel, value);
				artikel = value;
				variantenID = DatensatzToolkit.GetNullSafeID(value);
			}
		}
		public Kupfermerker Kupfermerker {
			get { return kupfermerker; }
			set { kupfermerker = value; }
		}
		public Währung Währung {
			get { return währung; }
			set {
				UpdateHistory("Währung", währung, value);
				währung = value;
			}
		}
		/// <summary>
		/// Created on first access, bound to whatever ID the entry has at that moment, and kept for
		/// the life of the object; KatalogartikelAnlegen reads it only after Save, when the ID has
		/// been assigned.
		/// </summary>
		public KategorienListe KategorienListe {
			get {
				if (kategorienListe == null) {
					kategorienListe = new KategorienListe(User.Current, ID,
						"LieferantenartikelKategorienZuordnung", "LieferantenArtikelstammID", KategorienTyp.ArtikelKategorien);
				}
				return kategorienListe;
			}
		}

		/// <summary>
		/// Gibt den Geschäftspartner zurück, von dem der Artikel bezogen wird
		/// </summary>
		public WaWi.Geschäftspartner.Lieferant Lieferant {
			// Loads the supplier lazily from lieferantenID and caches it; it returns null while
			// the ID is not valid.
			get { return lieferant ?? (DatensatzToolkit.IsValidID(lieferantenID) ? (lieferant = new WaWi.Geschäftspartner.Lieferant(lieferantenID)) : null); }
			// Sets the ID first through LieferantenID, which records the change and clears the
			// cache, and stores the object only afterwards, so the instance passed in is kept
			// rather than one loaded freshly.
			set {
				LieferantenID = DatensatzToolkit.GetNullSafeID(value);
				lieferant = value;
			}
		}
		public ZephirDate PreisVom {
			get { return preisVom; }
			set {
				UpdateHistory("Preis vom", preisVom, value);
				preisVom = value;
			}
		}
		public bool Archiviert {
			get { return bArchiviert; }
			set {
				UpdateHistory("Archiv", Archiviert, value);
				bArchiviert = value;
			}
		}
		/// <summary>
		/// Not stored with the row and not used by Save; it only carries a flag that the methods
		/// named on the field clear again.
		/// </summary>
		public bool bEkFaktorBezugGeändert {
			get { return bekFaktorBezugGeändert; }
			set { bekFaktorBezugGeändert = value; }
		}
		/// <summary>
		/// Changing the direction replaces the factor with one that keeps the quantity and display
		/// factor but uses the current unit's ID and the new direction.
		/// </summary>
		public bool bFaktorLagerZuEk {
			get { return ekf.bFaktorLagerZuEk; }
			set { ekf = EinkaufsFaktor.GetEinkaufsFaktor(ekf.EKMenge, ekf.FaktorEkZuLagerZurAnzeige, einheit.ID, value); }
		}
		[ZephirNonSerialisable]
		public bool Deleted {
			get { return deleted; }
		}
		[ZephirNonSerialisable]
		public bool Editiermodus {
			// A missing locker, as on a new entry, counts as editable; otherwise the locker
			// decides.
			get { return rowLocker == null || rowLocker.Editiermodus; }
		}
		public bool EinkaufKonsignation {
			get { return einkaufkonsignation; }
			set { einkaufkonsignation = value; }
		}
		/// <summary>
		/// Setting it to true creates an empty cache if there is none, and setting it to false
		/// throws the cache away; setting the value it already has keeps the existing cache and its
		/// entries.
		/// </summary>
		public static bool GetFaktorEkZuLager_Cache {
			get {
				return ht_cacheFaktor != null;
			}
			set {
				if (value && (ht_cacheFaktor == null)) {
					ht_cacheFaktor = new ZDictionary<int, decimal>();
				} else if (!value && (ht_cacheFaktor != null)) {
					ht_cacheFaktor = null;
				}
			}
		}
		[ZephirNonSerialisable]
		public bool IsNew {
			get { return isnew; }
			set { isnew = value; }
		}
		[ZephirNonSerialisable]
		public bool Modified {
			get { return modified; }
			set { modified = value; }
		}
		public bool Preisvorschlagen {
			get { return preisVorschlagen; }
			set { preisVorschlagen = value; }
		}
		public bool VerkaufKonsignation {
			get { return verkaufkonsignation; }
			set { verkaufkonsignation = value; }
		}
		public byte[] ImageData {
			get { return image.ImageData; }
			set { image.ImageData = value; }
		}
		public decimal Einkaufspreis {
			get { return einkaufspreis; }
			set {
				UpdateHistory("Einkaufspreis", einkaufspreis, value);
				einkaufspreis = value;
			}
		}
		public decimal EVP {
			get { return evp; }
			set {
				UpdateHistory("EVP", evp, value);
				evp = value;
			}
		}
		/// <summary>
		/// Write-only. It replaces the factor with one that has the new display factor but keeps
		/// the quantity, the factor's unit ID and the direction.
		/// </summary>
		public decimal FaktorEkZuLager {
			set {
				ekf = EinkaufsFaktor.GetEinkaufsFaktor(ekf.EKMenge, value, ekf.EkEinheitID, ekf.bFaktorLagerZuEk);
			}
		}
		public decimal FaktorEkZuLagerZurAnzeige {
			get { return ekf.FaktorEkZuLagerZurAnzeige; }
		}
		public decimal FaktorEkZuLagerZurBerechnung {
			get { return ekf.FaktorEkZuLagerZurBerechnung; }
		}
		/// <summary>
		/// A stored zero reads as one; Save also reads through this getter, so a zero is written
		/// back as one.
		/// </summary>
		public decimal Gebinde {
			get { return gebinde == decimal.Zero ? decimal.One : gebinde; }
			set { gebinde = value; }
		}
		public decimal Kupferaufschlag {
			get { return kupferaufschlag; }
			set { kupferaufschlag = value; }
		}
		public decimal Kupfergewicht {
			get { return kupfergewicht; }
			set { kupfergewicht = value; }
		}
		public decimal Kupferzahl {
			get { return kupferzahl; }
			set { kupferzahl = value; }
		}
		/// <summary>
		/// Gibt den Einkaufspreis oder den EVP abhängig von der Preisvorschlag-Einstellung zurück
		/// bzw. setzt beide abhängig von der Einstellung.
		/// </summary>
		public decimal Listenpreis {
			// With Preisvorschlagen the list price is the EVP; otherwise it is the purchase price
			// itself.
			get { return Preisvorschlagen ? EVP : einkaufspreis; }
			set {
				// Rounds to the larger of the configured unit-price decimals and the tenant
				// currency's decimals; 4 and 2 give 4.
				int NKS = ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS >= User.Current.Mandant.Währung.Nachkommastellen
					? ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS : User.Current.Mandant.Währung.Nachkommastellen;

				// Here the value is the purchase price, and the EVP is worked back by removing the
				// discount: price 90 with discount 10 gives 90 / 0.9 = 100. With a discount of 100
				// the divisor is zero and decimal division throws. Both prices go through their
				// setters, so both changes are recorded in the history.
				if (!Preisvorschlagen) {
					Einkaufspreis = value;
					EVP = FMath.Round(Einkaufspreis / (decimal.One - Rabattgruppe / new decimal(100)), NKS);
				} else {
					EVP = value;
					Einkaufspreis = FMath.Round(EVP - (EVP * (Rabattgruppe / new decimal(100))), NKS);
				}
			}
		}
		/// <summary>
		/// Arbeitsvorbereitung Lohnminuten. Als Zehntel Minuten speicherbar
		/// </summary>
		public decimal Lohnminuten {
			get { return lohnminuten; }
			// Rounded to one decimal because Save stores tenths of minutes as an unsigned 16-bit
			// number: 2.46 becomes 2.5 and is stored as 25. Values above 6553.5 or below zero make
			// Convert.ToUInt16 throw OverflowException in Save.
			set { lohnminuten = Math.Round(value, 1); }
		}
		public decimal MinBestellmenge {
			// A stored zero reads as one, and Save writes through this getter.
			get { return minBestellmenge == decimal.Zero ? decimal.One : minBestellmenge; }
			set { minBestellmenge = value; }
		}
		/// <summary>
		/// The factor is replaced only when the quantity really changes, and the display factor,
		/// unit ID and direction are kept.
		/// </summary>
		public decimal MengeProPreis {
			get { return ekf.EKMenge; }
			set {
				if (ekf.EKMenge != value) {
					this.ekf = EinkaufsFaktor.GetEinkaufsFaktor(value, ekf.FaktorEkZuLagerZurAnzeige, ekf.EkEinheitID, ekf.bFaktorLagerZuEk);
				}
			}
		}
		public decimal Rabattgruppe {
			get { return rabattgruppe; }
			set {
				UpdateHistory("Rabattgruppe", rabattgruppe, value);
				rabattgruppe = value;
			}
		}
		/// <summary>
		/// Purchase price less the discount percentage: 80 with discount 25 gives 80 * 75 / 100 =
		/// 60. Unlike Listenpreis, the result is not rounded.
		/// </summary>
		public decimal ZielEKP {
			get {
				return this.Einkaufspreis * (new decimal(100) - Rabattgruppe) / new decimal(100);
			}
		}
		public int EKFaktorID {
			get { return ekf.ID; }
		}
		public int GarantieEK {
			get { return garantieEK; }
			set { garantieEK = value; }
		}
		public int ID {
			get { return lieferantenkatalogID; }
		}
		/// <summary>
		/// Acts only on a real change. It reads the old supplier's company name, loading the
		/// supplier if needed, switches the ID, drops the cached supplier so that the getter loads
		/// the new one, and records both names. An invalid ID gives an empty name.
		/// </summary>
		public int LieferantenID {
			get { return lieferantenID; }
			set {
				if (value != lieferantenID) {
					string oldFirma = Lieferant == null ? "" : Lieferant.Firmenname;
					lieferantenID = value;
					lieferant = null;
					string newFirma = Lieferant == null ? "" : Lieferant.Firmenname;
					UpdateHistory("Lieferant", oldFirma, newFirma);
				}
			}
		}
		public int RohstoffID {
			get { return rohstoffID; }
			set { rohstoffID = value; }
		}
		/// <summary>
		/// Returns 0 for any ID that IsValidID rejects, the -1 marker included.
		/// </summary>
		public int StammartikelID {
			get { return DatensatzToolkit.IsValidID(variantenID) ? variantenID : 0; }
		}
		public int VariantenID {
			get { return variantenID; }
			set { variantenID = value; }
		}
		public int WarengruppenID {
			get { return warengruppenID; }
			set { warengruppenID = value; }
		}
		/// <summary>
		/// Uses the cached article if one is loaded; otherwise it reads only the name column from
		/// varianten, without loading or caching the article.
		/// </summary>
		public string ArtikelBezeichnung {
			get {
				if (artikel != null)
					return artikel.Bezeichnung;
				if (DatensatzToolkit.IsValidID(variantenID))
					return dbConn.gettext("SELECT aBez FROM varianten WHERE VariantenID=" + variantenID);
				return "";
			}
		}
		public string Barcode {
			get { return barcode; }
			set {
				UpdateHistory("Barcode", barcode, value);
				barcode = value;
			}
		}
		/// <summary>
		/// Like Matchcode and URL, this setter records nothing in the history.
		/// </summary>
		public string Bemerkungen {
			get { return bemerkungen; }
			set { bemerkungen = value; }
		}
		public string Bestellnummer {
			get { return bestellnummer; }
			set {
				UpdateHistory("Bestellnummer", bestellnummer, value);
				bestellnummer = value;
			}
		}
		public string Bezeichnung1 {
			get { return bezeichnung1; }
			set {
				UpdateHistory("Bezeichnung1", bezeichnung1, value);
				bezeichnung1 = value;
			}
		}
		public string Bezeichnung2 {
			get { return bezeichnung2; }
			set {
				UpdateHistory("Bezeichnung2", bezeichnung2, value);
				bezeichnung2 = value;
			}
		}
		public string Hersteller {
			get { return hersteller; }
			set {
				UpdateHistory("Hersteller", hersteller, value);
				hersteller = value;
			}
		}
		public string Herstellernummer {
			get { return herstellernummer; }
			set {
				UpdateHistory("Herstellernummer", herstellernummer, value);
				herstellernummer = value;
			}
		}
		public string Matchcode {
			get { return matchcode; }
			set { matchcode = value; }
		}
		public string URL {
			get { return url; }
			set { url = value; }
		}
		public string Version {
			get { return version; }
			set {
				UpdateHistory("Version", version, value);
				version = value;
			}
		}
		public string Zeichnungsnummer {
			get { return zeichnungsnummer; }
			set {
				UpdateHistory("Zeichnungsnummer", zeichnungsnummer, value);
				zeichnungsnummer = value;
			}
		}

		/// <summary>
		/// Copies onto another master article and keeps this entry's supplier, which the Lieferant
		/// getter loads if needed.
		/// </summary>
		public Lieferantenkatalog CreateCopy(bool StaffelpreiseKopieren, string Bestellnummer, Artikel Variante) {
			return CreateCopy(StaffelpreiseKopieren, Bestellnummer, Variante, Lieferant);
		}
		/// <summary>
		/// Copies to another supplier and keeps the master article, which the Artikel getter loads
		/// if needed.
		/// </summary>
		public Lieferantenkatalog CreateCopy(bool StaffelpreiseKopieren, string Bestellnummer, WaWi.Geschäftspartner.Lieferant Lieferant) {
			return CreateCopy(StaffelpreiseKopieren, Bestellnummer, Artikel, Lieferant);
		}
		/// <summary>
		/// Builds and saves a new entry from this one inside one transaction. It copies the fields,
		/// makes the order number unique for the target supplier, saves, then links the same
		/// categories and, if asked, the graduated prices. Any failure rolls back and rethrows the
		/// exception.
		/// </summary>
		private Lieferantenkatalog CreateCopy(bool StaffelpreiseKopieren, string Bestellnummer, Artikel Variante, WaWi.Geschäftspartner.Lieferant Lieferant) {
			try {
				dbConn.BeginTransaction();

				Lieferantenkatalog newLk = new Lieferantenkatalog();
				// The supplier is set before SetEindeutigeBestellnummer below, which checks
				// uniqueness against lieferantenID.
				newLk.Lieferant = Lieferant;
				newLk.Artikel = Variante;
				newLk.Barcode = this.Barcode;
				newLk.Bestellnummer = Bestellnummer;
				// The first designation gets a translated copy prefix in front of the source's
				// text.
				newLk.Bezeichnung1 = Sprachtools.Translate("Kopie von ") + this.Bezeichnung1;
				newLk.Bezeichnung2 = this.Bezeichnung2;
				newLk.WaWiEinheit = this.WaWiEinheit;
				newLk.Einkaufspreis = this.Einkaufspreis;
				newLk.EVP = this.EVP;
				newLk.Gebinde = this.Gebinde;
				newLk.Hersteller = this.Hersteller;
				newLk.Herstellernummer = this.Herstellernummer;
				newLk.ImageData = this.ImageData;
				newLk.Kupferaufschlag = this.Kupferaufschlag;
				newLk.Kupfermerker = this.Kupfermerker;
				newLk.Kupfergewicht = this.Kupfergewicht;
				newLk.Kupferzahl = this.Kupferzahl;
				newLk.Matchcode = this.Matchcode;
				newLk.MengeProPreis = this.MengeProPreis;
				newLk.Rabattgruppe = this.Rabattgruppe;
				newLk.WarengruppenID = this.WarengruppenID;
				newLk.Währung = währung;
				newLk.Zeichnungsnummer = this.Zeichnungsnummer;
				// Version, preisVorschlagen and rohstoffID are assigned to fields directly, so
				// they leave no history entry on the copy.
				newLk.version = this.Version;
				newLk.Lieferzeit = this.Lieferzeit;
				newLk.VerkaufKonsignation = this.VerkaufKonsignation;
				newLk.EinkaufKonsignation = this.EinkaufKonsignation;
				newLk.Archiviert = this.Archiviert;
				newLk.Bemerkungen = this.Bemerkungen;
				newLk.URL = this.URL;
				newLk.PreisVom = this.PreisVom;
				newLk.PreisGültigBis = this.PreisGültigBis;
				newLk.GarantieEK = this.GarantieEK;
				newLk.preisVorschlagen = this.preisVorschlagen;
				newLk.Lohnminuten = this.lohnminuten;
				newLk.rohstoffID = this.rohstoffID;

				// Runs on the new entry, whose ID is still 0, so the number gets a suffix whenever
				// an entry of the target supplier already uses it.
				newLk.SetEindeutigeBestellnummer();
				// The factor is copied after the unit and quantity setters above, each of which
				// may replace it, so the copy ends up with the source's factor.
				newLk.ekf = this.ekf;

				// The new entry has no locker, so Editiermodus is true; Save inserts the row,
				// creates the locker and takes edit mode.
				newLk.Save();

				// Categories are read from this source entry and inserted for the new ID, one
				// INSERT each, inside the same transaction.
				foreach (Kategorie kat in KategorienListe.Items) {
					User.Current.Datenbankverbindung.nonquery("INSERT INTO lieferantenartikelkategorienzuordnung (KategorienID, LieferantenArtikelstammID) VALUES (" + kat.ID + "," + newLk.ID + ")");
				}

				// Graduated prices are copied to the copy's master article, when it has one.
				if (StaffelpreiseKopieren && Variante != null) {
					RabattCollection.KatalogartikelRabatteKopieren(ID, newLk.ID, Variante.ID);
				}

				dbConn.Commit();
				return newLk;
			} catch (Exception) {
				dbConn.Rollback();
				throw;
			}
		}

		private DataRowLocker CreateDataRowLocker() {
			return new DataRowLocker(User.Current, "LieferantenArtikelstamm", "LieferantenArtikelstammID", ID);
		}

		/// <summary>
		/// Passes the VersionHash read with the row to the locker; the overload without it is used
		/// right after an insert.
		/// </summary>
		private DataRowLocker CreateDataRowLocker(ulong VersionHash) {
			return new DataRowLocker(User.Current, "LieferantenArtikelstamm", "LieferantenArtikelstammID", ID, VersionHash);
		}

		/// <summary>
		/// Takes edit mode first, then deletes the row in a transaction. QueryEditmode throws
		/// ApplicationException if another user holds the lock, and for an entry without a locker
		/// it returns false and the delete still runs. The object keeps its values and is only
		/// flagged Deleted.
		/// </summary>
		public void Delete() {
			QueryEditmode();

			try {
				dbConn.BeginTransaction();
				Delete(ID);
				dbConn.Commit();

				deleted = true;
				bEkFaktorBezugGeändert = false;
			} catch (Exception) {
				dbConn.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Unlinks technical-position rebates from the entry before the row goes, then deletes the
		/// row; it opens no transaction of its own, so callers wrap it as Delete() does.
		/// </summary>
		public static void Delete(int ID) {
			SichereFLRabatteVormLöschen(new List<int> { ID }, null);
			User.Current.Datenbankverbindung.DeleteRow("lieferantenartikelstamm", "LieferantenArtikelstammID = " + ID);
		}

		/// <summary>
		/// True only when the number is not empty and no other entry of the given supplier uses it.
		/// This entry's own row is left out of the count by its ID, so a saved entry does not
		/// collide with itself.
		/// </summary>
		public bool IstEindeutig(string Bestellnummer, int Lieferantid) {
			if (string.IsNullOrEmpty(Bestellnummer))
				return false;

			string sql = "SELECT COUNT(LieferantenartikelstammID) AS cnt FROM lieferantenartikelstamm " +
			  "WHERE aBestellnummer='" + DbTools.EscapeFullText(Bestellnummer) + "' AND LieferantID=" + Lieferantid;
			sql += " AND LieferantenartikelstammID != " + lieferantenkatalogID;

			using (IDataReaderEx dr = dbConn.getResultReaderEx(sql))
				return (dr.Read() && dr.GetInt32("cnt") == 0);
		}

		public void LeaveEditmode() {
			if (rowLocker != null)
				rowLocker.LeaveEditmode();
		}

		/// <summary>
		/// Returns false when there is no locker or when the lock is not granted. On success it
		/// reloads the row, so in-memory changes made before the call are replaced by the stored
		/// values. A lock held by another user becomes an ApplicationException that names that
		/// user.
		/// </summary>
		public bool QueryEditmode() {
			if (rowLocker == null)
				return false;

			try {
				if (rowLocker.QueryEditmode()) {
					Reload(lieferantenkatalogID, null);
					return true;
				}
				return false;
			} catch (EditmodeFailedException ex) {
				throw new ApplicationException(Sprachtools.Translate("Der Artikel kann nicht bearbeitet werden, da er bereits von {0} bearbeitet wird.", ex.User.VollName), ex);
			}
		}

		/// <summary>
		/// Refills the stored fields from the row, builds a new locker from the row's VersionHash
		/// and reloads the image by ID. The cached article, cached supplier, category list and
		/// history are not reset here.
		/// </summary>
		private void Reload(int LieferantenkatalogID, int? NeueEKFaktorID) {
			using (IDataReaderEx dbReader = dbConn.getResultReaderEx("SELECT * FROM lieferantenartikelstamm " +
				"WHERE LieferantenArtikelstammID=" + LieferantenkatalogID)) {
				if (!dbReader.Read())
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Lieferantenkatalogartikel konnte nicht gefunden werden."));

				bestellnummer = dbReader.GetString("aBestellnummer");
				bezeichnung1 = dbReader.GetString("aBezeichnung1");
				bezeichnung2 = dbReader.GetString("aBezeichnung2");
				Matchcode = dbReader.GetString("aLiefMatchcode");
				währung = Währung.GetByID(dbReader.GetInt32("WaehrungID"));
				zeichnungsnummer = dbReader.GetString("aZeichnungsnummer");
				version = dbReader.GetString("aVersion");
				barcode = dbReader.GetString("aBarcode");
				hersteller = dbReader.GetString("aHersteller");
				herstellernummer = dbReader.GetString("aHerstellernummer");
				einkaufspreis = dbReader.GetDecimal("fpPreis");
				evp = dbReader.GetDecimal("fpEVP");
				rabattgruppe = dbReader.GetDecimal("fpRabatt");
				// The column holds tenths of minutes, so 25 becomes 2.5.
				lohnminuten = (dbReader.GetDecimal("deziLohnminuten")) / 10m;
				kupferzahl = dbReader.GetDecimal("fpKupferzahl");
				kupfergewicht = dbReader.GetDecimal("fpGewicht");
				kupferaufschlag = dbReader.GetDecimal("fpKupferpreis");
				kupfermerker = Kupfermerker.GetByID(dbReader.GetInt32("eKupfermerker"));
				// Outside the multi-unit mode, a factor ID supplied by a caller is ignored and the
				// stored one is used.
				if (!pelsaviaEinheitenModus)
					NeueEKFaktorID = null;
				SetEkFaktorID(NeueEKFaktorID ?? dbReader.GetNullsafeInt("EKFaktorID"));
				// The unit is rebuilt from the factor's unit and the display mode stored in the
				// row; because it goes through the WaWiEinheit setter, it is also recorded in the
				// history.
				WaWiEinheit = new WaWiEinheit(ekf.EkEinheit, (WaWiEinheitModus)dbReader.GetInt32("eEkEinheitModus"));
				warengruppenID = dbReader.GetNullsafeInt("WarengruppenID");
				variantenID = dbReader.GetNullsafeInt("VariantenID");
				// A row without a master article is kept as -1, the same as in Load.
				if (variantenID == 0)
					variantenID = -1;
				lieferantenID = dbReader.GetInt32("LieferantID");
				preisVom = dbReader.GetZephirDate("dateVon");
				Lieferzeit = WE.GetWertEinheit(dbReader, "fpLieferzeit");
				Gebinde = dbReader.GetDecimal("fpGebinde");
				PreisGültigBis = dbReader.GetZephirDate("dateGueltig");
				Preisvorschlagen = dbReader.GetBoolean("bSpezifischerPreis");
				ltzEinkauf = dbReader.GetZephirDate("dateLtzEinkauf");
				ltzVerkauf = dbReader.GetZephirDate("dateLtzVerkauf");
				GarantieEK = dbReader.GetInt32("GarantieEK");
				Bemerkungen = dbReader.GetString("aBemerkung");
				MinBestellmenge = dbReader.GetDecimal("fpMinBestellmenge");
				URL = dbReader.GetString("aURL");
				rohstoffID = dbReader.GetNullsafeInt("RohstoffID");
				rowLocker = CreateDataRowLocker(Convert.ToUInt64(dbReader.GetInt64("VersionHash")));
				bEkFaktorBezugGeändert = false;

				VerkaufKonsignation = dbReader.GetBoolean("bVerkaufKonsignation");
				EinkaufKonsignation = dbReader.GetBoolean("bEinkaufKonsignation");
				bArchiviert = dbReader.GetBoolean("bArchiv");
			}
			// The image is read separately, by ID, after the reader has been closed.
			image = new LieferantenArtikelImage(ID);
		}

		/// <summary>
		/// Fills the entry from a row whose column order follows the SELECT list in
		/// KatalogartikelFürLieferantLaden, so the indexes here must change together with that
		/// list. Most values go straight into fields, so only the WaWiEinheit assignment records
		/// history; the isnew and modified flags are left as they were.
		/// </summary>
		public void Load(IList row) {
			if (row.Count <= 0)
				throw new ArgumentException(Sprachtools.Translate("Der Lieferantenkatalogartikel konnte nicht aufgebaut werden."));

			lieferantenkatalogID = Convert.ToInt32(row[0]);
			lieferantenID = Convert.ToInt32(row[1]);
			// A NULL master article becomes 0 and then -1, the same as in Reload.
			variantenID = row[2] is DBNull ? 0 : Convert.ToInt32(row[2]);
			if (variantenID == 0)
				variantenID = -1;
			warengruppenID = Convert.ToInt32(row[3]);
			// A missing valid-until date is read as open-ended (DateTime.MaxValue), and the other
			// missing dates as DateTime.MinValue.
			PreisGültigBis = row[4] is DBNull ? new ZephirDate(DateTime.MaxValue) : new ZephirDate(Convert.ToDateTime(row[4]));
			preisVom = row[5] is DBNull ? new ZephirDate(DateTime.MinValue) : new ZephirDate(Convert.ToDateTime(row[5]));
			preisVorschlagen = Convert.ToBoolean(row[6]);
			bezeichnung1 = Convert.ToString(row[7]);
			bezeichnung2 = Convert.ToString(row[8]);
			matchcode = Convert.ToString(row[9]);
			währung = Währung.GetByID(Convert.ToInt32(row[10]));
			bestellnummer = Convert.ToString(row[11]);
			zeichnungsnummer = Convert.ToString(row[12]);
			barcode = Convert.ToString(row[13]);
			herstellernummer = Convert.ToString(row[14]);
			hersteller = Convert.ToString(row[15]);
			einkaufspreis = Convert.ToDecimal(row[16]);
			evp = Convert.ToDecimal(row[17]);
			Gebinde = Convert.ToDecimal(row[18]);
			rabattgruppe = Convert.ToDecimal(row[19]);
			kupfergewicht = Convert.ToDecimal(row[20]);
			kupferaufschlag = Convert.ToDecimal(row[21]);
			kupferzahl = Convert.ToDecimal(row[22]);
			garantieEK = Convert.ToInt32(row[23]);
			bemerkungen = Convert.ToString(row[24]);
			minBestellmenge = Convert.ToDecimal(row[25]);
			url = Convert.ToString(row[26]);
			rowLocker = CreateDataRowLocker(Convert.ToUInt64(row[27]));
			kupfermerker = Kupfermerker.GetByID(Convert.ToInt32(row[28]));
			lieferzeit = new WertEinheit(Convert.ToDecimal(row[29]), EinheitenTabelle.GetEinheitByID(Convert.ToInt32(row[30])));
			rohstoffID = row[31] is DBNull ? 0 : Convert.ToInt32(row[31]);
			lohnminuten = Convert.ToDecimal(row[32]) / 10;
			// The factor column must hold a value, because Convert.ToInt32 on DBNull throws
			// InvalidCastException.
			SetEkFaktorID(Convert.ToInt32(row[33]));
			version = Convert.ToString(row[34]);
			verkaufkonsignation = Convert.ToBoolean(row[35]);
			einkaufkonsignation = Convert.ToBoolean(row[36]);
			bArchiviert = Convert.ToBoolean(row[37]);
			//row[38] nicht importierbar //dateGeaendert
			ltzEinkauf = row[39] is DBNull ? new ZephirDate(DateTime.MinValue) : new ZephirDate(Convert.ToDateTime(row[39]));
			ltzVerkauf = row[40] is DBNull ? new ZephirDate(DateTime.MinValue) : new ZephirDate(Convert.ToDateTime(row[40]));
			// The unit is set last because it is built from ekf, which the factor ID above has
			// just set.
			WaWiEinheit = new WaWiEinheit(ekf.EkEinheit, (WaWiEinheitModus)Convert.ToInt32(row[41]));
			bEkFaktorBezugGeändert = false;

			image = new LieferantenArtikelImage(ID);
		}

		/// <summary>
		/// Deletes a new entry (Delete asks for edit mode first) and clears the change flags in
		/// every case; field values are not restored.
		/// </summary>
		public void Reject() {
			if (isnew)
				this.Delete();

			modified = false;
			bEkFaktorBezugGeändert = false;
		}

		/// <summary>
		/// Requires edit mode. In one transaction it inserts the row, for a new entry without an
		/// ID, or updates it by ID. It then brings the dependent rebates in line, saves the image,
		/// calls Modify on the locker, passes the supplier on to the rebates and saves the history.
		/// A failure rolls back and rethrows, and the flags stay as they were.
		/// </summary>
		public void Save() {
			if (!Editiermodus)
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Katalogartikel war nicht im Bearbeitungsmodus"));

			try {
				dbConn.BeginTransaction();
				// The supplier column gets the Lieferant object, and WarengruppenID, VariantenID
				// and RohstoffID go through NullsafeInt; the delivery time is split into a value
				// parameter and a unit parameter.
				Parameter[] param = new Parameter[]{
					new Parameter("fpPreis", einkaufspreis),
					new Parameter("fpEVP", evp),
					new Parameter("fpKupferpreis", Kupferaufschlag),
					new Parameter("fpGewicht", Kupfergewicht),
					new Parameter("fpKupferzahl", kupferzahl),
					new Parameter("eKupfermerker", Kupfermerker),
					new Parameter("dateVon", preisVom),
					new Parameter("aBestellnummer", this.bestellnummer),
					new Parameter("EKFaktorID", ekf.ID),
					new Parameter("eEkEinheitModus", einheit.Modus),
					new Parameter("bVerkaufKonsignation", verkaufkonsignation),
					new Parameter("bEinkaufKonsignation", einkaufkonsignation),
					new Parameter("bArchiv", bArchiviert),
					new Parameter("WaehrungID", währung.ID),
					new Parameter("aBarcode", this.barcode),
					new Parameter("aBezeichnung1",this.bezeichnung1),
					new Parameter("aBezeichnung2", this.bezeichnung2),
					new Parameter("aLiefMatchcode", this.Matchcode),
					new Parameter("aZeichnungsnummer", this.zeichnungsnummer),
					new Parameter("aVersion", version),
					new Parameter("aHersteller", this.hersteller),
					new Parameter("aHerstellernummer", this.herstellernummer),
					new Parameter("WarengruppenID", DB_Connection.NullsafeInt(warengruppenID)),
					new Parameter("VariantenID", DB_Connection.NullsafeInt(variantenID)),
					new Parameter("LieferantID", Lieferant),
					new Parameter("fpRabatt", rabattgruppe),
					new WertParameter("fpLieferzeit", Lieferzeit),
					new EinheitParameter("fpLieferzeitWE", Lieferzeit),
					new Parameter("fpGebinde", Gebinde),
					new Parameter("dateGueltig", PreisGültigBis),
					new Parameter("bSpezifischerPreis", Preisvorschlagen),
					new Parameter("GarantieEK", GarantieEK),
					new Parameter("aBemerkung", Bemerkungen),
					new Parameter("aURL", URL),
					new Parameter("fpMinBestellmenge", MinBestellmenge),
					new Parameter("deziLohnminuten", Convert.ToUInt16(lohnminuten * 10m)),
					new Parameter("RohstoffID", DB_Connection.NullsafeInt(rohstoffID))
				};
				if (isnew && !DatensatzToolkit.IsValidID(this.lieferantenkatalogID)) {
					this.lieferantenkatalogID = dbConn.InsertValues_ID("lieferantenartikelstamm", param);
					// The record only has an ID after the insert, so the locker is created now and
					// edit mode is taken, which also reloads the row. The image is not in the row,
					// so the one set before is kept.
					LieferantenArtikelImage neuesImage = image;
					rowLocker = CreateDataRowLocker();
					QueryEditmode();
					image = neuesImage;
				} else {
					dbConn.UpdateValues("lieferantenartikelstamm", "LieferantenArtikelstammID="+this.lieferantenkatalogID, param);
				}
				// Entries without a master article lose their fixed-price-by-quantity rebates.
				if (!DatensatzToolkit.IsValidID(variantenID)) {
					User.Current.Datenbankverbindung.nonquery(
						"DELETE FROM rabatte WHERE LieferantenartikelID=" + ID + " AND (" +
						"eRabattTyp=" + RabattTyp.FestpreisAbMenge.ID + " OR eRabattTyp=" + RabattTyp.FestpreisBisMenge.ID + ")");
				}
				// Keeps the rebates of this entry in step with its currency and master article.
				// Currency ID 0 and a missing master article are written as NULL.
				User.Current.Datenbankverbindung.nonquery(
					"UPDATE rabatte SET WaehrungID=" + ((währung == null) || (währung.ID == 0) ? "NULL" : währung.ID.ToString()) +
					",VariantenID=" + (!DatensatzToolkit.IsValidID(variantenID) ? "NULL" : variantenID.ToString()) +
					" WHERE LieferantenartikelID=" + ID);
				// The image is keyed by the entry's ID, which a new entry only has after the
				// insert, so the ID is set on the image just before it is saved.
				this.image.SetID(ID);
				image.Save();
				// Runs after the row is written; on the insert path this is the locker created
				// just above.
				rowLocker.Modify();
				// Uses the cached supplier or one freshly loaded from lieferantenID; this step is
				// skipped when no supplier is set.
				if (Lieferant != null)
					RabattCollection.KatalogartikelLieferantSetzen(lieferantenkatalogID, Lieferant.ID);
				History.Save();
				dbConn.Commit();

				// The flags are cleared only after the commit, so after a failed save the entry
				// still counts as new or modified.
				modified = false;
				isnew = false;
				bEkFaktorBezugGeändert = false;
			} catch (Exception) {
				dbConn.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Keeps the number if it is already unique for the supplier; an empty number returns ""
		/// and leaves the field as it is. Otherwise suffixes are tried until IstEindeutig accepts
		/// one, and the field is updated and returned.
		/// </summary>
		public string SetEindeutigeBestellnummer() {
			if (IstEindeutig(this.bestellnummer, lieferantenID))
				return bestellnummer;
			if (string.IsNullOrEmpty(Bestellnummer))
				return "";

			int kopieversion = 0;
			string zusatz = "";
			// The first pass tests the bare number again. After that, each pass tests the number,
			// a space and the translated copy marker with a counter of 1, 2 and so on, one query
			// per try. If 1 is taken, 2 is tried next.
			while (!IstEindeutig(this.bestellnummer + (string.IsNullOrEmpty(zusatz) ? "" : " " + zusatz), lieferantenID))
				zusatz = Sprachtools.Translate(", Kopieversion ") + ++kopieversion;

			bestellnummer += " " + zusatz;
			return this.bestellnummer;
		}

		/// <summary>
		/// Replaces the factor with the one looked up by ID; the unit in einheit is not changed to
		/// match.
		/// </summary>
		public void SetEkFaktorID(int EKFID) {
			this.ekf = EinkaufsFaktor.GetEinkaufsFaktor(EKFID);
		}

		public void SetModified() {
			modified = true;
		}

		/// <summary>
		/// Creates a master article from this entry after the user confirms or edits the proposed
		/// numbers in a dialog, then links this entry to the new default variant. Cancelling any
		/// dialog returns null. The entry itself is not saved here; only its in-memory Artikel and
		/// VariantenID change.
		/// </summary>
		public BasisArtikel StammartikelAnlegen() {
			bool ArtikelGespeichert = false;
			LaufnummerAlpha nr = Artikel.ArtikelNummerVorschlagen();
			string artikelnummer = "";
			string artikelnummer2 = "";
			artikelnummer = nr.Nummer;
			artikelnummer2 = this.bestellnummer;

			using (var nummerneingabeDlg = new ArtikelnummerneingabeDlg (artikelnummer, artikelnummer2, false)) {
				DialogResult dlgResult = nummerneingabeDlg.ShowDialog(ZephirBaseForm4.MainWindow);
				if (dlgResult == DialogResult.OK) {
					artikelnummer = nummerneingabeDlg.Artikelnummer;
					artikelnummer2 = nummerneingabeDlg.Artikelnummer2;
				} else return null;
			}

			try {
				BasisArtikel ba = null;
				while (!ArtikelGespeichert) {
					try {

						User.Current.Datenbankverbindung.BeginTransaction();
						ba = new BasisArtikel(User.Current);
						ba.QueryEditmode();
						ba.DefaultVariante.Artikelnummer = artikelnummer;
						// The second number gets the order number unless the chosen first number
						// is already the order number, in which case it stays empty.
						ba.DefaultVariante.Artikelnummer2 = artikelnummer == Bestellnummer ? "" : this.bestellnummer;
						ba.DefaultVariante.Bezeichnung = Bezeichnung1;
						ba.DefaultVariante.Beschreibung = Bezeichnung2;
						ba.DefaultVariante.Herstellernummer = Herstellernummer;
						ba.DefaultVariante.VorlaufBestellung = this.Lieferzeit;
						ba.DefaultVariante.Barcode = Barcode;
						ba.DefaultVariante.EKPmanuell = this.Einkaufspreis;
						ba.DefaultVariante.BasisArtikel.Zeichnungsnummer = this.Zeichnungsnummer;
						ba.DefaultVariante.BasisArtikel.Version = this.Version;
						ba.GarantieEK = this.GarantieEK;
						ba.Matchcode = Matchcode;
						ba.EkEinheit = WaWiEinheit;
						ba.VkEinheit = WaWiEinheit;
						ba.EKMenge = this.MengeProPreis;
						ba.EkpSchema = EkpSchema.EkpManuell;
						ba.Zeichnungsnummer = zeichnungsnummer;
						ba.Version = version;
						ba.EinkaufKonsignation = einkaufkonsignation;
						ba.VerkaufKonsignation = verkaufkonsignation;
						// The EVP is written into all six price-list slots of the default variant.
						for (int i = 0; i < 6; i++) ba.DefaultVariante.PreisListe[i] = this.EVP;
						ba.Save();

						KategorienListe kl = ba.KategorienListe;
						foreach (Kategorie kat in KategorienListe.Items) kl.Add(kat.ID, kat.Bezeichnung);

						// Links this entry to the new default variant through the Artikel setter,
						// which records the change and sets variantenID.
						this.Artikel = ba.DefaultVariante;
						ArtikelGespeichert = true;

					} catch (ZephirDuplicateEntryException) {
						// A duplicate number rolls back this attempt and asks again with the order
						// number proposed as first number; the dialog is opened with its last
						// argument true here and false in the other branches.
						User.Current.Datenbankverbindung.Rollback();
						artikelnummer = Bestellnummer;
						using (var nummerneingabeDlg = new ArtikelnummerneingabeDlg(artikelnummer, artikelnummer2, true)) {
							DialogResult dlgResult = nummerneingabeDlg.ShowDialog(ZephirBaseForm4.MainWindow);
							if (dlgResult == DialogResult.OK) {
								artikelnummer = nummerneingabeDlg.Artikelnummer;
								artikelnummer2 = nummerneingabeDlg.Artikelnummer2;
							} else return null;
						}
					} catch (ZephirIllegalOperationException){
						// An illegal operation also rolls back and asks again with the order
						// number proposed, then retries the whole attempt in a new transaction.
						User.Current.Datenbankverbindung.Rollback();
						artikelnummer = Bestellnummer;
						using (var nummerneingabeDlg = new ArtikelnummerneingabeDlg(artikelnummer, artikelnummer2, false)) {
							DialogResult dlgResult = nummerneingabeDlg.ShowDialog(ZephirBaseForm4.MainWindow);
							if (dlgResult == DialogResult.OK) {
								artikelnummer = nummerneingabeDlg.Artikelnummer;
								artikelnummer2 = nummerneingabeDlg.Artikelnummer2;
							} else return null;
						}
					}
				}

				// Commits the one transaction that was left open by the attempt that succeeded.
				User.Current.Datenbankverbindung.Commit();
				return ba;
			} catch (Exception ex) {
				// Any other exception rolls back, is reported through ZephirEvents.Notification
				// and gives null.
				User.Current.Datenbankverbindung.Rollback();
				ZephirEvents.Notification(ex);
				return null;
			}
		}

		private void UpdateHistory(string Feld, object OldValue, object NewValue) {
			this.History.OnUpdateValue(Feld, OldValue, NewValue);
		}

		/// <summary>
		/// Converts the six prices of each graduated-price rebate of this entry from that rebate's
		/// currency into Neu by the ratio of the two rates. Rates of 1.2 and 0.8 give 1.5, so 10
		/// becomes 15. Each rebate is saved on its own, without a transaction, and the entry's own
		/// currency and prices stay unchanged.
		/// </summary>
		public void WährungUmrechnenUndSpeichern(Währung Neu) {

			foreach (Rabatt rab in RabattCollection.EinkaufKatalogartikelStaffelpreise(this).Rabatte) {
				// A rate of zero for Neu makes the decimal division throw.
				decimal WrkGes = Währung.GetByID(rab.WährungID).FremdwährungsKurs / Neu.FremdwährungsKurs;

				rab.Preisliste[0] *= WrkGes;
				rab.Preisliste[1] *= WrkGes;
				rab.Preisliste[2] *= WrkGes;
				rab.Preisliste[3] *= WrkGes;
				rab.Preisliste[4] *= WrkGes;
				rab.Preisliste[5] *= WrkGes;
				rab.Save();
			}
		}

		/// <summary>
		/// Lädt die wichtigsten Artikelfakoren zum Lieferantenkatalogartikel und dem Basisartikel, um sie direkt anzeigen zu können.
		/// </summary>
		/// <param name="LieferantenkatalogID">ID des Lieferantenkatalogartikels</param>
		public static ArtikelfaktorenInfo ArtikelfaktorenInfoLaden(int LieferantenkatalogID) {
			if (LieferantenkatalogID < 1) return null;

			ArtikelfaktorenInfo faktoren = new ArtikelfaktorenInfo();
			ISOcode sprache = User.Current.ISO639_2B;
			// For each unit text, ELT returns the symbol, name or plural name column for display
			// mode 1, 2 or 3 and NULL for any other mode, and IFNULL then falls back to the
			// symbol.
			string SQL = "SELECT " +
						 "el.fpfaktorekzuvk AS FaktorEkZuVkKat, " +
						 "el.bFaktorVkZuEk AS bFaktorVkZuEkKat," +
						 "eb.fpfaktorekzuvk AS FaktorEkZuVkStamm, " +
						 "eb.bFaktorVkZuEk AS bFaktorVkZuEkStamm," +
						 "b.fpFaktorVKzuPPS," +
						 "el.fpekmenge AS PreisProKat," +
						 "eb.fpekmenge AS PreisProEkStamm," +
						 "b.fpVKMenge," +
						 "l.fpPreis," +
						 "v.fpEKPmanuell," +
						 "IFNULL(ELT(l.eEkEinheitModus,ehl.aEinheitenzeichen,ehl.aBez,ehl.aBezeichnungMZ),ehl.aEinheitenzeichen) AS EinheitKat," +
						 "IFNULL(ELT(b.eEkEinheitModus,ehb.aEinheitenzeichen,ehb.aBez,ehb.aBezeichnungMZ),ehb.aEinheitenzeichen) AS EinheitEkStamm," +
						 "IFNULL(ELT(b.eVkEinheitModus,ehbv.aEinheitenzeichen,ehbv.aBez,ehbv.aBezeichnungMZ),ehbv.aEinheitenzeichen) AS EinheitVkStamm," +
						 "b.ppseinheitid," +
						 "l.waehrungid," +
						 "l.fplieferzeit," +
						 "l.fplieferzeitWE," +
						 "l.variantenid," +
						 "l.abezeichnung1,l.abestellnummer " +
						 "FROM lieferantenartikelstamm l " +
						 "JOIN einkauffaktor el ON l.EkFaktorID=el.EkFaktorID JOIN ppseinheit ehl ON ehl.EinheitID=el.EkEinheitID " +
						 "LEFT JOIN varianten v ON v.VariantenID=l.VariantenID " +
						 "LEFT JOIN basisartikel b ON v.BasisartikelID=b.BasisartikelID " +
						 "LEFT JOIN einkauffaktor eb ON b.EkFaktorID=eb.EkFaktorID LEFT JOIN ppseinheit ehb ON ehb.EinheitID=eb.EkEinheitID " +
						 "LEFT JOIN ppseinheit ehbv ON ehbv.EinheitID=b.VkEinheitID " +
						 "WHERE l.LieferantenartikelstammID=" + LieferantenkatalogID;

			using (IDataReaderEx dbReader = User.Current.Datenbankverbindung.getResultReaderEx(SQL)) {
				if (!dbReader.Read()) return null;

				faktoren.FaktorEkZuLagerKatZurAnzeige = dbReader.GetNullsafeDecimal("FaktorEkZuVkKat");
				// The stored factor is inverted for calculation when its direction flag is set; a
				// stored zero is kept as is.
				faktoren.FaktorEkZuLagerKatZurBerechnung = dbReader.GetBoolean("bFaktorVkZuEkKat") && faktoren.FaktorEkZuLagerKatZurAnzeige != 0 ? decimal.One / faktoren.FaktorEkZuLagerKatZurAnzeige : faktoren.FaktorEkZuLagerKatZurAnzeige;
				faktoren.FaktorEkZuLagerStammZurAnzeige = dbReader.GetNullsafeDecimal("FaktorEkZuVkStamm");
				// Same rule as above for the master article's factor: a stored 4 with the flag set
				// gives 0.25 for calculation.
				faktoren.FaktorEkZuLagerStammZurBerechnung = dbReader.GetBoolean("bFaktorVkZuEkStamm") && faktoren.FaktorEkZuLagerStammZurAnzeige != 0 ? decimal.One / faktoren.FaktorEkZuLagerStammZurAnzeige : faktoren.FaktorEkZuLagerStammZurAnzeige;
				faktoren.FaktorLagerZuPPS = dbReader.GetNullsafeDecimal("fpFaktorVKzuPPS");
				faktoren.PreisProKat = dbReader.GetNullsafeDecimal("PreisProKat");
				faktoren.PreisProVkStamm = dbReader.GetNullsafeDecimal("fpVKMenge");
				faktoren.PreisProEkStamm = dbReader.GetNullsafeDecimal("PreisProEkStamm");
				faktoren.PreisEkStammInMW = dbReader.GetNullsafeDecimal("fpEKPmanuell");
				faktoren.PreisEkKatInKW = dbReader.GetNullsafeDecimal("fpPreis");
				// The unit text is stored as JSON and read for the user's language.
				faktoren.EinheitKat = new ZJson(sprache, dbReader.GetString("EinheitKat")).GetString();
				if (!dbReader.IsDBNull("EinheitEkStamm")) faktoren.EinheitEkStamm = new ZJson(sprache, dbReader.GetString("EinheitEkStamm")).GetString();
				if (!dbReader.IsDBNull("EinheitVkStamm")) faktoren.EinheitVkStamm = new ZJson(sprache, dbReader.GetString("EinheitVkStamm")).GetString();
				if (!dbReader.IsDBNull("ppsEinheitID")) faktoren.EinheitPPS = EinheitenTabelle.GetEinheitByID(dbReader.GetInt32("ppsEinheitID"));
				faktoren.WährungKat = Währung.GetByIDnullSafe(dbReader.GetInt32("WaehrungID"));
				faktoren.Lieferzeit = WE.GetWertEinheit(dbReader, "fpLieferzeit");
				faktoren.VariantenID = dbReader.GetNullsafeInt("VariantenID");
				faktoren.KatalogartikelID = LieferantenkatalogID;
				// Order number and designation are joined with a space and trimmed, so a missing
				// part leaves no stray space at either end.
				faktoren.NummerUndBezeichnung = (dbReader.GetNullsafeString("aBestellnummer") + " " + dbReader.GetNullsafeString("aBezeichnung1")).Trim();
			}

			return faktoren;
		}

		/// <summary>
		/// Builds a filter from a positive catalog ID, a positive variant ID and the supplier,
		/// joined with AND; if none of them is given, it returns false without running a query.
		/// </summary>
		public static bool EinkaufspreisVorschlagen(WaWi.Geschäftspartner.Lieferant LF, int Variantenid, int Katartid) {
			string where = Katartid > 0 ? "LieferantenartikelstammID=" + Katartid : "";
			if (Variantenid > 0) {
				if (where == "") where = "VariantenID=" + Variantenid;
				else where += " AND VariantenID=" + Variantenid;
			}
			if (LF != null) {
				if (where == "") where = "LieferantID=" + LF.ID;
				else where += " AND LieferantID=" + LF.ID;
			}

			if (where.Trim() == "") return false;
			return Convert.ToBoolean(User.Current.Datenbankverbindung.getScalar("SELECT bSpezifischerPreis FROM Lieferantenartikelstamm WHERE " + where));
		}

		/// <summary>
		/// Returns the factor used for calculation: the stored factor, or its reciprocal when
		/// bFaktorVkZuEk is set, so a stored 4 with the flag gives 0.25. A missing row, a zero
		/// factor or a flagged factor that is not positive each give one. While caching is on, the
		/// result is stored per ID.
		/// </summary>
		public static decimal GetFaktorEkZuLager(int ID) {
			decimal faktor = decimal.One;
			// On a cache miss TryGetValue sets faktor to 0; if no row is found, the zero check
			// below turns it back into one.
			if (ht_cacheFaktor != null && ht_cacheFaktor.TryGetValue(ID, out faktor))
				return faktor;

			string sql =
				"SELECT ekf.fpfaktorekzuvk,ekf.bFaktorVkZuEk " +
				"FROM lieferantenartikelstamm las JOIN einkauffaktor ekf ON ekf.ekfaktorid=las.ekfaktorid AND lieferantenartikelstammid=" + ID;

			using (IDataReaderEx dbReader = User.Current.Datenbankverbindung.getResultReaderEx(sql)) {
				if (dbReader.Read()) {
					bool FaktorVkzuEk = false;
					if (!dbReader.IsDBNull("bFaktorVkZuEk"))
						FaktorVkzuEk = dbReader.GetBoolean("bFaktorVkZuEk");
					if (FaktorVkzuEk) {
						// A flagged factor of zero or below gives one rather than a division by
						// zero.
						faktor = dbReader.GetNullsafeDecimal("fpfaktorekzuvk") > decimal.Zero ? (decimal.One / dbReader.GetNullsafeDecimal("fpfaktorekzuvk")) : decimal.One;
					} else {
						faktor = dbReader.GetNullsafeDecimal("fpfaktorekzuvk");
					}
				}
			}

			// A stored zero, or no row at all, gives a factor of one, so callers can always
			// multiply by the result.
			if (faktor == decimal.Zero)
				faktor = decimal.One;

			// The entry is added only after a miss, so the same ID is not added twice from this
			// method.
			if (ht_cacheFaktor != null)
				ht_cacheFaktor.Add(ID, faktor);

			return faktor;
		}

		public static int[] GetLieferantenartikelIDs(int GeschäftspartnerID) {
			List<int> aIDs = new List<int>();
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
			  "SELECT LieferantenartikelstammID FROM lieferantenartikelstamm WHERE LieferantID=" + GeschäftspartnerID)) {
				while (dr.Read())
					aIDs.Add(dr.GetInt32("LieferantenartikelstammID"));
			}
			return aIDs.ToArray();
		}

		/// <summary>
		/// Returns each supplier with at least one entry for the variant, once, leaving out
		/// supplier IDs of 2 and below.
		/// </summary>
		public static int[] GetLieferantenIDs(int VariantenID) {
			List<int> aIDs = new List<int>();
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT DISTINCT LieferantID FROM lieferantenartikelstamm WHERE LieferantID>2 AND VariantenID=" + VariantenID)) {
				while (dr.Read())
					aIDs.Add(dr.GetInt32("LieferantID"));
			}
			return aIDs.ToArray();
		}

		/// <summary>
		/// Returns the entry's delivery time. When that is zero or the entry is missing,
		/// StammartikelPrüfen is set and the variant ID is above 1, it falls back to the variant's
		/// order lead time. The default is zero in the same unit the constructor uses.
		/// </summary>
		public static WertEinheit GetLieferzeit(int KatalogartikelID, bool StammartikelPrüfen) {
			WertEinheit katLieferzeit = new WertEinheit(decimal.Zero, EinheitenTabelle.GetEinheitByID(14));
			WertEinheit tmpLieferzeit = null;
			int VariantenID = 0;
			IDataReaderEx dbReader = User.Current.Datenbankverbindung.getResultReaderEx(
			  "SELECT fpLieferzeit, fpLieferzeitWE,VariantenID FROM lieferantenartikelstamm WHERE LieferantenartikelstammID="
			  + KatalogartikelID);
			if (dbReader.Read()) {
				tmpLieferzeit = WE.GetWertEinheit(dbReader, "fpLieferzeit");
				VariantenID = dbReader.GetNullsafeInt("Variantenid");
			}
			if (tmpLieferzeit != null)
				katLieferzeit = tmpLieferzeit;
			// Only a zero value triggers the fallback; a delivery time that was set on the entry
			// always wins.
			if (katLieferzeit.Wert == decimal.Zero && StammartikelPrüfen && VariantenID > 1) {
				dbReader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT fpOffsetBestell, fpOffsetBestellWE FROM varianten WHERE variantenid = " + VariantenID);
				if (dbReader.Read())
					tmpLieferzeit = WE.GetWertEinheit(dbReader, "fpOffsetBestell");
				if (tmpLieferzeit != null)
					katLieferzeit = tmpLieferzeit;
			}
			return katLieferzeit;
		}

		/// <summary>
		/// Unlike IstEindeutig, it counts every row of the supplier, excludes none, and does not
		/// turn down an empty number.
		/// </summary>
		public static bool IstVorhanden(string Bestellnummer, int Lieferantid) {
			string sql = "SELECT COUNT(lieferantenartikelstammid) AS cnt FROM lieferantenartikelstamm " +
			  "WHERE aBestellnummer='" + DbTools.EscapeFullText(Bestellnummer) + "' AND LieferantID=" + Lieferantid;

			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql))
				return (dr.Read()) ? dr.GetInt32("cnt") > 0 : false;
		}

		/// <summary>
		/// Creates and saves a catalog entry for the article of a document position and a supplier.
		/// Matchcode, drawing number, version, factor and categories come from the base article;
		/// discount, price quantity and net unit price come from the position.
		/// </summary>
		public static Lieferantenkatalog KatalogartikelAnlegen(IArtikelPosition Pos, string Bestellnummer, string Bezeichnung1, string Bezeichnung2, WaWi.Geschäftspartner.Lieferant Lieferant, bool VerkaufsEinheitAusgewählt) {
			Artikel VariantenArtikel = Pos.Artikel;
			BasisArtikel BAktArtikel = VariantenArtikel.BasisArtikel;
			Lieferantenkatalog KatArtikel = new Lieferantenkatalog();

			// A fresh entry has no locker, so this returns false, yet Editiermodus is still true
			// and Save works.
			KatArtikel.QueryEditmode();
			KatArtikel.Lieferant = Lieferant;
			KatArtikel.Bezeichnung1 = Bezeichnung1;
			KatArtikel.Bezeichnung2 = Bezeichnung2;
			KatArtikel.Bestellnummer = Bestellnummer;
			KatArtikel.SetEindeutigeBestellnummer();
			KatArtikel.Matchcode = BAktArtikel.Matchcode;
			KatArtikel.Zeichnungsnummer = BAktArtikel.Zeichnungsnummer;
			KatArtikel.Version = BAktArtikel.Version;
			KatArtikel.VariantenID = VariantenArtikel.ID;
			// The unit is set before the factor, so the base article's factor set next replaces
			// any factor the unit setter may have created.
			KatArtikel.WaWiEinheit = VerkaufsEinheitAusgewählt ? BAktArtikel.EkEinheit : Pos.WaWiEinheit;
			KatArtikel.SetEkFaktorID(BAktArtikel.EKFaktorID);
			KatArtikel.Rabattgruppe = Pos.Rabatt;
			// With Preisvorschlagen true, Listenpreis below sets the EVP and works out the
			// purchase price by removing the position's discount.
			KatArtikel.Preisvorschlagen = true;
			KatArtikel.MengeProPreis = Pos.MengeProPreis;
			KatArtikel.PreisVom = new ZephirDate(DateTime.Now);
			// When the sales unit was chosen, the price per purchase unit is scaled by the base
			// article's EK quantity, so 2.50 with quantity 10 gives a list price of 25.
			KatArtikel.Listenpreis = VerkaufsEinheitAusgewählt ? Pos.EinzelPreisInEinkaufsEinheitNetto * Pos.BasisArtikel.EKMenge : Pos.EinzelPreisInEinkaufsEinheitNetto;

			KatArtikel.Save();
			// Releases the lock that Save took after the insert.
			KatArtikel.LeaveEditmode();
			// The category list is first touched here, after Save, so it is bound to the new ID.
			KategorienListe kl = KatArtikel.KategorienListe;
			foreach (Kategorie kat in BAktArtikel.KategorienListe.Items)
				kl.Add(kat.ID, kat.Bezeichnung);

			return KatArtikel;
		}

		/// <summary>
		/// Loads every entry of a variant with one query per entry, through the ID constructor.
		/// </summary>
		public static Lieferantenkatalog[] KatalogartikelFürArtikelLaden(int ArtikelID) {
			IList katalogIDs = User.Current.Datenbankverbindung.getSingleColumn_Raw(
			  "SELECT LieferantenArtikelstammID FROM lieferantenartikelstamm WHERE VariantenID=" + ArtikelID);

			List<Lieferantenkatalog> erg = new List<Lieferantenkatalog>(katalogIDs.Count);
			foreach (int LaID in katalogIDs) {
				Lieferantenkatalog la = new Lieferantenkatalog(LaID);
				erg.Add(la);
			}

			return erg.ToArray();
		}
		/// <summary>
		/// Indeterminate means no archive filter; any other state is clamped to 0 or 1, so Checked
		/// gives bArchiv=1.
		/// </summary>
		public static Lieferantenkatalog[] KatalogartikelFürArtikelLaden(int ArtikelID, CheckState ArchivStatus) {
			string where = ArchivStatus == CheckState.Indeterminate ? "" : " AND bArchiv="
			  + FMath.Clamp((int)ArchivStatus, (int)CheckState.Unchecked, (int)CheckState.Checked);

			IList katalogIDs = User.Current.Datenbankverbindung.getSingleColumn_Raw(
			  "SELECT LieferantenArtikelstammID FROM lieferantenartikelstamm WHERE VariantenID=" + ArtikelID + where);

			List<Lieferantenkatalog> erg = new List<Lieferantenkatalog>(katalogIDs.Count);
			foreach (int LaID in katalogIDs) {
				Lieferantenkatalog la = new Lieferantenkatalog(LaID);
				erg.Add(la);
			}
			return erg.ToArray();
		}
		public static Lieferantenkatalog[] KatalogartikelFürArtikelLaden(int ArtikelID, int LieferantID) {
			IList katalogIDs = User.Current.Datenbankverbindung.getSingleColumn_Raw(
			  "SELECT LieferantenArtikelstammID FROM lieferantenartikelstamm WHERE VariantenID=" + ArtikelID + " AND LieferantID=" + LieferantID);

			List<Lieferantenkatalog> erg = new List<Lieferantenkatalog>(katalogIDs.Count);
			foreach (int LaID in katalogIDs) {
				Lieferantenkatalog la = new Lieferantenkatalog(LaID);
				erg.Add(la);
			}

			return erg.ToArray();
		}

		/// <summary>
		/// Ermittelt den ersten Katalogeintrag des angegebenen Lieferanten
		/// </summary>
		public static Lieferantenkatalog KatalogartikelFürArtikelLaden(int ArtikelID, int LieferantID, out bool More) {
			IList katalogIDs = User.Current.Datenbankverbindung.getSingleColumn_Raw(
			  "SELECT LieferantenArtikelstammID FROM lieferantenartikelstamm WHERE VariantenID=" + ArtikelID + " AND LieferantID=" + LieferantID + " LIMIT 2");

			Lieferantenkatalog erg = null;
			if (katalogIDs.Count > 0)
				erg = new Lieferantenkatalog((int)katalogIDs[0]);
			More = katalogIDs.Count > 1;
			return erg;
		}

		/// <summary>
		/// Reads the IDs first, then loads the full rows in chunks through Load instead of one
		/// query per entry. ArchivStatus 2 means no archive filter, and other values are clamped to
		/// 0 or 1, so 5 becomes 1.
		/// </summary>
		public static Lieferantenkatalog[] KatalogartikelFürLieferantLaden(int LieferantID, bool SetLieferant, int ArchivStatus) {
			string where = ArchivStatus == 2 ? "" : " AND bArchiv=" + FMath.Clamp(ArchivStatus, 0, 1);

			IList katalogIDs = User.Current.Datenbankverbindung.getSingleColumn_Raw(
			  "SELECT LieferantenArtikelstammID FROM lieferantenartikelstamm WHERE LieferantID=" + LieferantID + where);

			List<Lieferantenkatalog> erg = new List<Lieferantenkatalog>(katalogIDs.Count);
			WaWi.Geschäftspartner.Lieferant lieferant = null;
			if (SetLieferant)
				lieferant = new WaWi.Geschäftspartner.Lieferant(LieferantID);
			if (katalogIDs.Count > 0) {
				// Splits the IDs into lists of at most maxSqlIdsInQuery so that each IN list stays
				// within that size.
				IEnumerable<List<int>> LaIdsChunked = katalogIDs.Split<int>(maxSqlIdsInQuery);
				foreach (List<int> LaIds in LaIdsChunked) {
				  // The column order here is the index order that Load reads; the two must match.
				  string SQL = string.Format("SELECT LieferantenArtikelstammID,LieferantID,VariantenID,WarengruppenID,dateGueltig,dateVon,bSpezifischerPreis,aBezeichnung1,aBezeichnung2,aLiefMatchcode,WaehrungID,aBestellnummer,aZeichnungsnummer,aBarcode,aHerstellernummer,aHersteller,fpPreis,fpEVP,fpGebinde,fpRabatt,fpGewicht,fpKupferpreis,fpKupferzahl,GarantieEK,aBemerkung,fpMinBestellmenge,aURL,VersionHash,eKupfermerker,fpLieferzeit,fpLieferzeitWE,RohstoffID,deziLohnminuten,EkFaktorID,aVersion,bVerkaufKonsignation,bEinkaufKonsignation,bArchiv,dateGeaendert,dateLtzEinkauf,dateLtzVerkauf,eEkEinheitModus " +
				    " FROM lieferantenartikelstamm WHERE LieferantenArtikelstammID IN ({0})", string.Join(",", LaIds.ToArray()));

				  foreach (IList row in User.Current.Datenbankverbindung.getmore(SQL)) {
					Lieferantenkatalog ka = new Lieferantenkatalog();
					ka.Load(row);
					if (SetLieferant)
					  ka.lieferant = lieferant;
					erg.Add(ka);
				  }
				}
			}
			return erg.ToArray();
		}

		/// <summary>
		/// A null supplier gives an empty array, but Artikel must not be null because its ID is
		/// read.
		/// </summary>
		public static Lieferantenkatalog[] KatalogartikelLaden(WaWi.Geschäftspartner.Lieferant Lieferant, Artikel Artikel) {
			if (Lieferant == null) return new Lieferantenkatalog[0];
			return KatalogartikelLaden(Lieferant.ID, Artikel.ID, "");
		}

		/// <summary>
		/// Returns only entries that are not archived. Without a valid article ID it matches
		/// entries with no master article (VariantenID IS NULL). When an order number is given, it
		/// is passed as a query parameter.
		/// </summary>
		public static Lieferantenkatalog[] KatalogartikelLaden(int LieferantID, int ArtikelID, string Bestellnummer) {
			if (!DatensatzToolkit.IsValidID(LieferantID)) return new Lieferantenkatalog[0];

			Parameter[] param = string.IsNullOrEmpty(Bestellnummer) ? new Parameter[0] : new Parameter[] { new Parameter("aBestellnummer", Bestellnummer) };
			IList katalogIDs = User.Current.Datenbankverbindung.getSingleColumn_Raw(
			  "SELECT LieferantenArtikelstammID FROM LieferantenArtikelstamm " +
			  "WHERE LieferantID=" + LieferantID + " AND VariantenID" + (DatensatzToolkit.IsValidID(ArtikelID) ? " = " + ArtikelID : " IS NULL") +
			  (string.IsNullOrEmpty(Bestellnummer) ? "" : " AND aBestellnummer = ?") + " AND bArchiv = 0", param);
			Lieferantenkatalog[] erg = new Lieferantenkatalog[katalogIDs.Count];
			int Index = 0;
			foreach (int LaID in katalogIDs) {
				erg[Index++] = new Lieferantenkatalog(LaID);
			}

			return erg;
		}

		/// <summary>
		/// Finds an entry by order number, narrowed to the supplier when one is given; without a
		/// supplier, whichever matching row getScalar returns is used. Throws ApplicationException
		/// when nothing is found.
		/// </summary>
		public static Lieferantenkatalog Laden(WaWi.Geschäftspartner.Lieferant Lieferant, string Nummer) {
			object katalogID;
			if (Lieferant != null)
				katalogID = User.Current.Datenbankverbindung.getScalar("SELECT LieferantenArtikelstammID FROM lieferantenartikelstamm " +
				  "WHERE LieferantID=? AND aBestellnummer=?", new Parameter("LieferantID", Lieferant.ID), new Parameter("aBestellnummer", Nummer));
			else
				katalogID = User.Current.Datenbankverbindung.getScalar("SELECT LieferantenArtikelstammID FROM lieferantenartikelstamm " +
				  "WHERE aBestellnummer=?", new Parameter("aBestellnummer", Nummer));

			if (katalogID == null)
				throw new ApplicationException(Sprachtools.Translate("Der Katalogartikel wurde nicht gefunden."));
			return new Lieferantenkatalog(Convert.ToInt32(katalogID));
		}

		/// <summary>
		/// Collects catalog IDs into a new list, and article IDs into the caller's list, from the
		/// document's positions, skipping positions with a parts list and IDs of zero; the two
		/// lists fit the ID parameters of UpdateEKVK_Timestamp.
		/// </summary>
		public static ZList<int> PrepareEKVK_Timestamp(IBeleg Beleg, ZList<int> BasisArtikelIDs) {
			ZList<int> KatalogIDs = new ZList<int>();

			foreach (IArtikelPosition pos in Beleg.ArtikelPositionen)
				if (pos.Stückliste == null) {
					if (pos.LieferantenartikelID != 0) KatalogIDs.TryAdd(pos.LieferantenartikelID);
					if (pos.ArtikelID != 0) BasisArtikelIDs.TryAdd(pos.ArtikelID);
				}

			return KatalogIDs;
		}

		/// <summary>
		/// Clears the master-article link of the listed entries, but only where it points to one of
		/// the given variants; a null or empty entry list does nothing.
		/// </summary>
		public static void SetStammartikelNull(List<int> LieferantenkatalogArtikel, VariantenCollection Varianten) {
			if (LieferantenkatalogArtikel == null || LieferantenkatalogArtikel.Count == 0) return;
			string SQL = "UPDATE LieferantenArtikelstamm SET VariantenID=NULL WHERE LieferantenArtikelstammID IN" + DbTools.Tuple2String(LieferantenkatalogArtikel);
			SQL += " AND VariantenID IN" + DbTools.Tuple2String(Varianten);
			User.Current.Datenbankverbindung.nonquery(SQL);
		}

		/// <summary>
		/// Unlinks rebates that belong to a technical position from the listed entries, so those
		/// rebates no longer reference them; a null or empty list does nothing.
		/// </summary>
		public static void SichereFLRabatteVormLöschen(List<int> LieferantenkatalogArtikel, VariantenCollection Varianten) {
			if (LieferantenkatalogArtikel == null || LieferantenkatalogArtikel.Count == 0) return;

			string SQL = "UPDATE rabatte r SET r.lieferantenartikelid=NULL WHERE r.techposid IS NOT NULL AND r.lieferantenartikelid IN" + DbTools.Tuple2String(LieferantenkatalogArtikel);
			User.Current.Datenbankverbindung.nonquery(SQL);

			if (Varianten != null && Varianten.Count > 0) {
				// With variants given, it also clears the article number in
				// fremdleistungtechposzuo rows that match those variants' article numbers.
				SQL = "UPDATE fremdleistungtechposzuo f JOIN varianten v ON f.aArtikelnummer=v.aArtikelnummer SET f.aArtikelnummer='' WHERE v.VariantenID IN" + DbTools.Tuple2String(Varianten);
				User.Current.Datenbankverbindung.nonquery(SQL);
			}
		}

		/// <summary>
		/// Setzt den LtzEinkauf für lieferantenkatalogArtikel/Basisartikel falls Belegtyp EK ist, sonst den LtzVerkauf
		/// </summary>
		/// <param name="LieferantenKatIDs">ZList = null, um alle Artikel des Lieferantenkatalog zu aktualisieren. Anzahl = 0 tut nichts im Katalog. Ansonsten wird nur die vorhandenen IDs geprüft.</param>
		/// <param name="BasisArtikelIDs">ZList = null, um alle Artikel des Basisartikel zu aktualisieren. Anzahl = 0 tut nichts im BasisArtikel. Ansonsten wird nur die vorhandenen IDs geprüft.</param>
		public static void UpdateEKVK_Timestamp(DB_Connection DBConn, BelegTyp Belegtyp, ZList<int> LieferantenKatIDs, ZList<int> BasisArtikelIDs) {
			try {
				string SQL;

				if (LieferantenKatIDs == null || LieferantenKatIDs.Count > 0) {
					DBConn.EnableExceptionsPermanent = true;
					if (Belegtyp != BelegTyp.Angebot) {
						DBConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmplas");
						// Per entry, takes the creation date of delivery notes reached through
						// order and purchase positions, sorted newest first, and GROUP BY keeps
						// one row per entry. An entry with no matching document gets NULL, which
						// the UPDATE then writes.
						SQL = "CREATE TEMPORARY TABLE tmplas " +
							  "SELECT * FROM ( " +
							  "SELECT las.LieferantenArtikelstammID,eb.dateErstellung FROM " +
							  "lieferantenartikelstamm las " +
							  "LEFT JOIN bestellungartikelpositionen bap ON las.LieferantenArtikelstammID=bap.LieferantenArtikelstammID " +
							  "LEFT JOIN einkaufartikelpositionen eap ON bap.BestellungArtikelPositionenID=eap.BestellungArtikelPositionenID " +
							  "LEFT JOIN einkaufbeleg eb ON eap.BelegID=eb.BelegID AND eb.BelegTyp=" + (int)BelegTyp.Lieferschein +
							  (LieferantenKatIDs == null ? "" : " WHERE las.LieferantenArtikelstammID IN" + DbTools.Tuple2String(LieferantenKatIDs)) +
							  " ORDER BY las.LieferantenArtikelstammID,eb.dateErstellung DESC LIMIT 18446744073709551615) a " +
							  "GROUP BY LieferantenArtikelstammID";
						DBConn.nonquery(SQL);
						DBConn.nonquery("UPDATE lieferantenartikelstamm,tmplas SET lieferantenartikelstamm.dateLtzEinkauf=tmplas.dateErstellung WHERE lieferantenartikelstamm.LieferantenArtikelstammID=tmplas.LieferantenArtikelstammID");
						DBConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmplas");
					}
					// The sale date is taken from documents of type Angebot in the same
					// purchase-document tables, by the same sorted-then-grouped query.
					if (Belegtyp != BelegTyp.Lieferschein) {
						DBConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmplas");
						SQL = "CREATE TEMPORARY TABLE tmplas " +
							  "SELECT * FROM ( " +
							  "SELECT las.LieferantenArtikelstammID,eb.dateErstellung FROM " +
							  "lieferantenartikelstamm las " +
							  "LEFT JOIN bestellungartikelpositionen bap ON las.LieferantenArtikelstammID=bap.LieferantenArtikelstammID " +
							  "LEFT JOIN einkaufartikelpositionen eap ON bap.BestellungArtikelPositionenID=eap.BestellungArtikelPositionenID " +
							  "LEFT JOIN einkaufbeleg eb ON eap.BelegID=eb.BelegID AND eb.BelegTyp=" + (int)BelegTyp.Angebot +
							  (LieferantenKatIDs == null ? "" : " WHERE las.LieferantenArtikelstammID IN" + DbTools.Tuple2String(LieferantenKatIDs)) +
							  " ORDER BY las.LieferantenArtikelstammID,eb.dateErstellung DESC LIMIT 18446744073709551615) a " +
							  "GROUP BY LieferantenArtikelstammID";
						DBConn.nonquery(SQL);
						DBConn.nonquery("UPDATE lieferantenartikelstamm,tmplas SET lieferantenartikelstamm.dateLtzVerkauf=tmplas.dateErstellung WHERE lieferantenartikelstamm.LieferantenArtikelstammID=tmplas.LieferantenArtikelstammID");
						DBConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmplas");
					}
				}

				if (BasisArtikelIDs == null || BasisArtikelIDs.Count > 0) {
					DBConn.EnableExceptionsPermanent = true;
					if (Belegtyp != BelegTyp.Angebot) {
						DBConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmplas");
						// For articles, MAX gives the newest date per variant directly, and the
						// UPDATE writes it to the variant's base article; when several variants
						// share a base article, each of them writes to it.
						SQL = "CREATE TEMPORARY TABLE tmplas " +
							  "SELECT v.VariantenID,MAX(eb.dateErstellung) AS dateErstellung FROM " +
							  "varianten v " +
							  "LEFT JOIN bestellungartikelpositionen bap ON v.VariantenID=bap.ArtikelID " +
							  "LEFT JOIN einkaufartikelpositionen eap ON bap.BestellungArtikelPositionenID=eap.BestellungArtikelPositionenID " +
							  "LEFT JOIN einkaufbeleg eb ON eap.BelegID=eb.BelegID AND eb.BelegTyp=" + (int)BelegTyp.Lieferschein +
							  (BasisArtikelIDs == null ? "" : " WHERE v.VariantenID IN" + DbTools.Tuple2String(BasisArtikelIDs)) +
							  " GROUP BY v.VariantenID LIMIT 18446744073709551615";
						DBConn.nonquery(SQL);
						DBConn.nonquery("UPDATE basisartikel,varianten,tmplas SET basisartikel.dateLtzEinkauf=tmplas.dateErstellung WHERE basisartikel.BasisartikelID=varianten.BasisartikelID AND varianten.VariantenID=tmplas.VariantenID");
						DBConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmplas");
					}
					if (Belegtyp != BelegTyp.Lieferschein) {
						DBConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmplas");
						SQL = "CREATE TEMPORARY TABLE tmplas " +
							  "SELECT v.VariantenID,MAX(eb.dateErstellung) AS dateErstellung FROM " +
							  "varianten v " +
							  "LEFT JOIN bestellungartikelpositionen bap ON v.VariantenID=bap.ArtikelID " +
							  "LEFT JOIN einkaufartikelpositionen eap ON bap.BestellungArtikelPositionenID=eap.BestellungArtikelPositionenID " +
							  "LEFT JOIN einkaufbeleg eb ON eap.BelegID=eb.BelegID AND eb.BelegTyp=" + (int)BelegTyp.Angebot +
							  (BasisArtikelIDs == null ? "" : " WHERE v.VariantenID IN" + DbTools.Tuple2String(BasisArtikelIDs)) +
							  " GROUP BY v.VariantenID";
						DBConn.nonquery(SQL);
						DBConn.nonquery("UPDATE basisartikel,varianten,tmplas SET basisartikel.dateLtzVerkauf=tmplas.dateErstellung WHERE basisartikel.BasisartikelID=varianten.BasisartikelID AND varianten.VariantenID=tmplas.VariantenID");
						DBConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmplas");
					}
				}
			} catch {
				// Any error in any step is swallowed, and the method simply returns; steps already
				// run keep their effect.
				return;
			} finally {
				// Runs on every path, so the connection's exception setting turned on above never
				// stays on after the method.
				DBConn.EnableExceptionsPermanent = false;
			}
		}
	}
}
