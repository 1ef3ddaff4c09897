/*
 * Represents one supplier catalogue item: a row of lieferantenartikelstamm is read into fields by
 * Reload, exposed through properties and written back by Save inside a transaction, together with
 * its image, the dependent rows in rabatte and, when copying, its category assignments. Editing is
 * gated by a DataRowLocker. A record loaded by ID gets a locker and must pass QueryEditmode before
 * Save. QueryEditmode reloads the fields from the database when it grants the lock. A record built
 * with the parameterless constructor has no locker and may be saved at once; its first insert
 * creates the locker. Static helpers look up IDs, load lists of items, derive delivery times and
 * the EK-to-VK factor (with an optional process-wide cache), and gather price factors for the
 * item, its variant and base article in one joined query.
 */
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Misc;

using WindowsControlLibrary;
using WindowsControlLibrary.KategorienControls;

using ArtikelModul;
using WährungsModul;
using WindowsControlLibrary.Benutzerverwaltung;
using BelegeModul;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace LieferantenkatalogModul
{
  /// <summary>
  /// Artikel aus dem Katalog eines Lieferanten
  /// </summary>
  public class Lieferantenkatalog : ILockableDatensatz, IDatensatz, IDatabaseRow
  {
    #region Felder

    /// <summary>
    /// Taken from User.Current.Datenbankverbindung in both constructors; the transactions of
    /// CreateCopy, Save and Delete are opened on this object.
    /// </summary>
    private DB_Connection dbConn;
    private bool modified;
    private bool isnew;
    private bool deleted;
    private WaWi.Artikel.Artikelstamm.Artikel artikel;
    /// <summary>
    /// When true the stored factor is meant in the VK-to-EK direction, so FaktorEkZuVKZurBerechnung
    /// returns its reciprocal; the flag is persisted only through the EinkaufFaktor ID that Save
    /// computes.
    /// </summary>
    private bool bfaktorVkZuEk;
    private decimal einkaufspreis;
    private decimal evp;
    private decimal rabattgruppe;
    private decimal kupferaufschlag;
    private decimal kupfergewicht;
    private decimal kupferzahl;
    private decimal lohnminuten;
    private int variantenID;
    private int lieferantenkatalogID;
    private int rohstoffID;
    private LieferantenModul.Lieferant lieferant;
    private DatabaseLibrary.ZephirDate preisVom;
    private DatabaseLibrary.ZephirDate gueltigkeit;
    private WertEinheit lieferzeit;
    private int garantieEK;
    private LieferantenArtikelImage image;
    private WährungsModul.Währung währung;
    private KategorienListe kategorienListe;
    /// <summary>
    /// Filled by Reload only; Save does not write this value back but asks
    /// EinkaufFaktor.GetEinkaufFaktorID for an ID matching preisPro, faktorEkZuVK, einheit and
    /// bfaktorVkZuEk.
    /// </summary>
    private int ekFaktorID;
    private bool bekFaktorBezugGeändert;
    /// <summary>
    /// Stays null for a record that has never been inserted, which makes Editiermodus true; Reload
    /// replaces it on every load and Save creates it after the first insert.
    /// </summary>
    private DataRowLocker rowLocker;
    /// <summary>
    /// Static and shared by all instances; null means caching is off. Entries are added once per
    /// catalogue ID and never refreshed, so a factor changed later is only seen again after the
    /// cache is switched off and on.
    /// </summary>
    private static Hashtable ht_cacheFaktor;

    private string url = "";
    private string bemerkungen = "";
    private string bestellnummer = "";
    private string bezeichnung1 = "";
    private string bezeichnung2 = "";
    private string matchcode = "";
    private string einheit = "Stück";
    private string zeichnungsnummer = "";
    private string version = "";
    private string barcode = "";
    private string hersteller = "";
    private string herstellernummer = "";
    private decimal minBestellmenge = 1;
    private decimal gebinde = 1;
    private decimal faktorEkZuVK = 1;
    private decimal preisPro = 1;
    private ArtikelModul.Kupfermerker kupfermerker = ArtikelModul.Kupfermerker.KeineVerarbeitung;
    private int warengruppenID = (int)(EnumWrapper)KategorienTyp.WarenKategorien;
    private int lieferantenID = -1;
    private bool preisVorschlagen = true;

    #endregion

    #region Eigenschaften

    /// <summary>
    /// Factor used for calculation. Example: a stored 4 gives 4 when bfaktorVkZuEk is false and 1 /
    /// 4 = 0.25 when it is true; a stored 0 or a negative value gives 1 in both cases, which also
    /// rules out dividing by zero.
    /// </summary>
    public decimal FaktorEkZuVKZurBerechnung
    {
      get
      {
        if (faktorEkZuVK <= 0)
          return 1;
        if (!bfaktorVkZuEk)
          return faktorEkZuVK;
        return 1 / faktorEkZuVK;
      }
    }

    /// <summary>
    /// Write-only; callers read the value through FaktorEkZuVKZurBerechnung or
    /// FaktorEkZuVKZurAnzeige, while Save uses the raw field.
    /// </summary>
    public decimal FaktorEkZuVK
    {
      set { faktorEkZuVK = value; }
    }

    /// <summary>
    /// Returns the factor as entered, without inversion, with 0 or negative values shown as 1;
    /// CreateCopy copies this value, so a copy of an item whose factor is 0 gets 1.
    /// </summary>
    public decimal FaktorEkZuVKZurAnzeige
    {
      get
      {
        if (faktorEkZuVK <= 0)
          return 1;
        return faktorEkZuVK;
      }
    }

    public bool bFaktorVkZuEk
    {
      get { return bfaktorVkZuEk; }
      set { bfaktorVkZuEk = value; }
    }

    public string Matchcode
    {
      get { return matchcode; }
      set { matchcode = value; }
    }

    /// <summary>
    /// A stored 0 reads as 1, while negative values pass through; Save writes this getter's value,
    /// so a 0 becomes 1 in the database on the next save.
    /// </summary>
    public decimal MinBestellmenge
    {
      get
      {
        if (minBestellmenge == 0)
          return 1;
        return minBestellmenge;
      }
      set { minBestellmenge = value; }
    }

    /// <summary>
    /// Rounded to one decimal because Save stores tenths of a minute as an unsigned 16-bit value
    /// and Reload divides by 10. Example: 12.34 becomes 12.3, is written as 123 and loads as 12.3.
    /// A negative value or one above 6553.5 makes Convert.ToUInt16 in Save throw an
    /// OverflowException, and Save then rolls back.
    /// </summary>
    public decimal Lohnminuten
    {
      get { return lohnminuten; }
      set { lohnminuten = Math.Round(value, 1); }
    }

    public string Bemerkungen
    {
      get { return bemerkungen; }
      set { bemerkungen = value; }
    }

    public string URL
    {
      get { return url; }
      set { url = value; }
    }

    public WertEinheit Lieferzeit
    {
      get { return lieferzeit; }
      set { lieferzeit = value; }
    }

    public bool Preisvorschlagen
    {
      get { return preisVorschlagen; }
      set { preisVorschlagen = value; }
    }

    public int GarantieEK
    {
      get { return garantieEK; }
      set { garantieEK = value; }
    }

    public DatabaseLibrary.ZephirDate PreisGültigBis
    {
      get { return gueltigkeit; }
      set { gueltigkeit = value; }
    }

    #endregion

    #region Kopieren

    /// <summary>
    /// Copy for another variant that keeps this item's supplier.
    /// </summary>
    public Lieferantenkatalog CreateCopy(bool staffelpreiseKopieren, string bestellnummer, WaWi.Artikel.Artikelstamm.Artikel variante)
    {
      return CreateCopy(staffelpreiseKopieren, bestellnummer, variante, Lieferant);
    }

    /// <summary>
    /// Copy for another supplier that keeps this item's article.
    /// </summary>
    public Lieferantenkatalog CreateCopy(bool staffelpreiseKopieren, string bestellnummer, LieferantenModul.Lieferant lieferant)
    {
      return CreateCopy(staffelpreiseKopieren, bestellnummer, Artikel, lieferant);
    }

    /// <summary>
    /// Runs on a transaction on dbConn and builds a new, unsaved item; because it has no locker,
    /// the Save inside is allowed. Any exception rolls the transaction back, including the category
    /// and scale-price inserts, and is rethrown.
    /// </summary>
    private Lieferantenkatalog CreateCopy(bool staffelpreiseKopieren, string bestellnummer, WaWi.Artikel.Artikelstamm.Artikel variante, LieferantenModul.Lieferant lieferant)
    {
      try
      {
        dbConn.BeginTransaction();

        Lieferantenkatalog kopie = new Lieferantenkatalog();
        // Setting the supplier first also sets lieferantenID, which SetEindeutigeBestellnummer
        // needs in order to check uniqueness against the target supplier.
        kopie.Lieferant = lieferant;
        kopie.Artikel = variante;
        kopie.Barcode = Barcode;
        kopie.Bestellnummer = bestellnummer;
        kopie.Bezeichnung1 = "Kopie von " + Bezeichnung1;
        kopie.Bezeichnung2 = Bezeichnung2;
        kopie.Einheit = Einheit;
        kopie.Einkaufspreis = Einkaufspreis;
        kopie.EVP = EVP;
        kopie.Gebinde = Gebinde;
        kopie.Hersteller = Hersteller;
        kopie.Herstellernummer = Herstellernummer;
        kopie.ImageData = ImageData;
        kopie.Kupferaufschlag = Kupferaufschlag;
        kopie.Kupfermerker = Kupfermerker;
        kopie.Kupfergewicht = Kupfergewicht;
        kopie.Kupferzahl = Kupferzahl;
        kopie.Matchcode = Matchcode;
        kopie.PreisPro = PreisPro;
        kopie.Rabattgruppe = Rabattgruppe;
        kopie.WarengruppenID = WarengruppenID;
        kopie.Währung = währung;
        kopie.Zeichnungsnummer = Zeichnungsnummer;
        kopie.version = Version;
        kopie.Lieferzeit = Lieferzeit;
        // Copies the displayed factor plus the direction flag rather than the calculated value, so
        // the copy's calculated factor comes out the same; a non-positive factor turns into 1.
        kopie.FaktorEkZuVK = FaktorEkZuVKZurAnzeige;
        kopie.bFaktorVkZuEk = bFaktorVkZuEk;
        kopie.Bemerkungen = Bemerkungen;
        kopie.URL = URL;
        kopie.PreisVom = PreisVom;
        kopie.PreisGültigBis = PreisGültigBis;
        kopie.GarantieEK = GarantieEK;
        kopie.preisVorschlagen = preisVorschlagen;
        kopie.Lohnminuten = lohnminuten;
        kopie.rohstoffID = rohstoffID;
        // The copy is still new, so IstEindeutig does not exclude any row and a number that
        // already exists for the target supplier gets a suffix.
        kopie.SetEindeutigeBestellnummer();
        // Save has to come before the category inserts because they need the copy's new ID.
        kopie.Save();

        // Kategorien übernehmen
        foreach (Kategorie kategorie in KategorienListe.Items)
        {
          // Reads this item's category list, which is loaded lazily by this item's ID, and links
          // each category to the copy.
          User.Current.Datenbankverbindung.nonquery("INSERT INTO lieferantenartikelkategorienzuordnung (KategorienID, LieferantenArtikelstammID) VALUES (" + kategorie.ID + "," + kopie.ID + ")", new Parameter[0]);
        }

        // Scale prices are copied only when asked for and only when a target variant is given,
        // since the copy routine is passed that variant's ID.
        if (staffelpreiseKopieren && variante != null)
          ArtikelModul.Rabatte.RabattCollection.KatalogartikelRabatteKopieren(ID, kopie.ID, variante.ID);

        dbConn.Commit();
        return kopie;
      }
      catch (Exception)
      {
        dbConn.Rollback();
        throw;
      }
    }

    #endregion

    #region Eigenschaften

    /// <summary>
    /// Loads the article lazily from VariantenID on first access and caches it; the setter keeps
    /// variantenID in step with the assigned object.
    /// </summary>
    public WaWi.Artikel.Artikelstamm.Artikel Artikel
    {
      get
      {
        if (artikel != null)
          return artikel;
        if (DatensatzToolkit.IsValidID(VariantenID))
          return artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(VariantenID);
        return null;
      }
      set
      {
        artikel = value;
        variantenID = DatensatzToolkit.GetNullSafeID(value);
      }
    }

    /// <summary>
    /// Unlike Artikel, this does not load the article object: it uses the cached one if present,
    /// otherwise it reads only the name column, and it returns "" when no valid variant ID is set.
    /// </summary>
    public string ArtikelBezeichnung
    {
      get
      {
        if (artikel != null)
          return artikel.Bezeichnung;
        if (DatensatzToolkit.IsValidID(variantenID))
          return dbConn.gettext("SELECT aBez FROM varianten WHERE VariantenID=" + variantenID, new Parameter[0]);
        return "";
      }
    }

    public int VariantenID
    {
      get { return variantenID; }
      set { variantenID = value; }
    }

    /// <summary>
    /// Delegates to the image object, which the constructors create and Reload replaces with one
    /// built for the current ID.
    /// </summary>
    public byte[] ImageData
    {
      get { return image.ImageData; }
      set { image.ImageData = value; }
    }

    public string Bestellnummer
    {
      get { return bestellnummer; }
      set { bestellnummer = value; }
    }

    public string Bezeichnung1
    {
      get { return bezeichnung1; }
      set { bezeichnung1 = value; }
    }

    public string Bezeichnung2
    {
      get { return bezeichnung2; }
      set { bezeichnung2 = value; }
    }

    public string Einheit
    {
      get { return einheit; }
      set { einheit = value; }
    }

    public string Zeichnungsnummer
    {
      get { return zeichnungsnummer; }
      set { zeichnungsnummer = value; }
    }

    public string Version
    {
      get { return version; }
      set { version = value; }
    }

    public string Barcode
    {
      get { return barcode; }
      set { barcode = value; }
    }

    public string Hersteller
    {
      get { return hersteller; }
      set { hersteller = value; }
    }

    public string Herstellernummer
    {
      get { return herstellernummer; }
      set { herstellernummer = value; }
    }

    public decimal Einkaufspreis
    {
      get { return einkaufspreis; }
      set { einkaufspreis = value; }
    }

    /// <summary>
    /// A stored 0 reads as 1; Save writes the getter's value.
    /// </summary>
    public decimal Gebinde
    {
      get
      {
        if (gebinde == 0)
          return 1;
        return gebinde;
      }
      set { gebinde = value; }
    }

    /// <summary>
    /// A stored 0 reads as 1. This value is also passed to EinkaufFaktor.GetEinkaufFaktorID on save
    /// as the EK quantity.
    /// </summary>
    public decimal PreisPro
    {
      get
      {
        if (preisPro == 0)
          return 1;
        return preisPro;
      }
      set { preisPro = value; }
    }

    public decimal EVP
    {
      get { return evp; }
      set { evp = value; }
    }

    public decimal Rabattgruppe
    {
      get { return rabattgruppe; }
      set { rabattgruppe = value; }
    }

    public ArtikelModul.Kupfermerker Kupfermerker
    {
      get { return kupfermerker; }
      set { kupfermerker = value; }
    }

    public decimal Kupferaufschlag
    {
      get { return kupferaufschlag; }
      set { kupferaufschlag = value; }
    }

    public decimal Kupfergewicht
    {
      get { return kupfergewicht; }
      set { kupfergewicht = value; }
    }

    public decimal Kupferzahl
    {
      get { return kupferzahl; }
      set { kupferzahl = value; }
    }

    /// <summary>
    /// Read-only; it is 0 until the constructor that takes an ID sets it or the first Save inserts
    /// the row.
    /// </summary>
    public int ID
    {
      get { return lieferantenkatalogID; }
    }

    public int WarengruppenID
    {
      get { return warengruppenID; }
      set { warengruppenID = value; }
    }

    public WährungsModul.Währung Währung
    {
      get { return währung; }
      set { währung = value; }
    }

    /// <summary>
    /// Built on first access with the ID current at that moment and then kept for the life of the
    /// object.
    /// </summary>
    public KategorienListe KategorienListe
    {
      get
      {
        if (kategorienListe == null)
          kategorienListe = new KategorienListe(User.Current, ID, "LieferantenartikelKategorienZuordnung", "LieferantenArtikelstammID", KategorienTyp.WarenKategorien);
        return kategorienListe;
      }
    }

    public int LieferantenID
    {
      get { return lieferantenID; }
      set { lieferantenID = value; }
    }

    /// <summary>
    /// Builds the supplier from lieferantenID on first access; the setter keeps lieferantenID in
    /// step, so both stay consistent whichever side is assigned.
    /// </summary>
    public LieferantenModul.Lieferant Lieferant
    {
      get
      {
        if (lieferant == null && DatensatzToolkit.IsValidID(lieferantenID))
          lieferant = new LieferantenModul.Lieferant(lieferantenID);
        return lieferant;
      }
      set
      {
        lieferant = value;
        lieferantenID = DatensatzToolkit.GetNullSafeID(value);
      }
    }

    public DatabaseLibrary.ZephirDate PreisVom
    {
      get { return preisVom; }
      set { preisVom = value; }
    }

    public bool bEkFaktorBezugGeändert
    {
      get { return bekFaktorBezugGeändert; }
      set { bekFaktorBezugGeändert = value; }
    }

    #endregion

    #region Konstruktoren

    /// <summary>
    /// New, unsaved record: isnew and modified start true, no locker is created, and the currency
    /// comes from the current client's settings.
    /// </summary>
    public Lieferantenkatalog()
    {
      dbConn = User.Current.Datenbankverbindung;
      isnew = true;
      modified = true;
      image = new LieferantenArtikelImage();
      Währung = User.Current.Mandant.Währung;
      Lieferzeit = new WertEinheit(EinheitenTabelle.GetEinheitByID(14));
    }

    /// <summary>
    /// Reload throws ZephirRecordNotFoundException when the row does not exist. The loaded record
    /// has a locker but is not yet in edit mode, so QueryEditmode must succeed before Save.
    /// </summary>
    public Lieferantenkatalog(int lieferantenkatalogID)
    {
      dbConn = User.Current.Datenbankverbindung;
      this.lieferantenkatalogID = lieferantenkatalogID;
      Reload(lieferantenkatalogID);
    }

    #endregion

    #region Bestellnummer

    /// <summary>
    /// Macht die Bestellnummer für den Lieferanten eindeutig
    /// </summary>
    public string SetEindeutigeBestellnummer()
    {
      // Leaves the number unchanged when it is free for this supplier. Otherwise it appends the
      // current time and, if needed, a counter. Example: "A-100" is taken, so "A-100 <time>" is
      // tried, then "A-100 <time>, Kopieversion 1", then "…, Kopieversion 2", until a free one is
      // found. The time is taken once, so only the counter changes between attempts, and its text
      // follows the current culture.
      if (IstEindeutig(bestellnummer, lieferantenID))
        return bestellnummer;

      int kopieversion = 0;
      string zusatz = "";
      DateTime jetzt = DateTime.Now;
      while (!IstEindeutig(bestellnummer + " " + jetzt.ToString() + zusatz, lieferantenID))
      {
        kopieversion = kopieversion + 1;
        zusatz = ", Kopieversion " + kopieversion;
      }
      bestellnummer = bestellnummer + " " + jetzt.ToString() + zusatz;
      return bestellnummer;
    }

    public bool IstEindeutig(string bestellnummer, int lieferantid)
    {
      // Counts rows with the same order number for the supplier; for a saved record its own row is
      // excluded, so keeping an unchanged number does not count as a clash.
      string sql = "SELECT COUNT(lieferantenartikelstammid) AS cnt FROM lieferantenartikelstamm WHERE aBestellnummer = ? AND lieferantid = ?";
      if (!IsNew)
        sql = sql + " AND lieferantenartikelstammid != " + lieferantenkatalogID;

      using (IDataReaderEx reader = dbConn.getResultReaderEx(sql, new Parameter[] { new Parameter("aBestellnummer", bestellnummer), new Parameter("LieferantID", lieferantid) }))
      {
        // An empty result counts as not unique.
        if (!reader.Read())
          return false;
        return reader.GetInt32("cnt") == 0;
      }
    }

    /// <summary>
    /// Static variant that excludes no row, so an item's own row counts as existing.
    /// </summary>
    public static bool IstVorhanden(string bestellnummer, int lieferantid)
    {
      string sql = "SELECT COUNT(lieferantenartikelstammid) AS cnt FROM lieferantenartikelstamm WHERE aBestellnummer = ? AND lieferantid = ?";
      using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql, new Parameter[] { new Parameter("aBestellnummer", bestellnummer), new Parameter("LieferantID", lieferantid) }))
      {
        return reader.Read() && reader.GetInt32("cnt") > 0;
      }
    }

    #endregion

    #region Laden und Speichern

    /// <summary>
    /// Overwrites every persisted field from the row and throws ZephirRecordNotFoundException when
    /// the row is missing.
    /// </summary>
    private void Reload(int lieferantenkatalogID)
    {
      using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM lieferantenartikelstamm WHERE LieferantenArtikelstammID = " + lieferantenkatalogID.ToString(), new Parameter[0]))
      {
        if (!reader.Read())
          throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Katalogartikel konnte nicht gefunden werden."));

        bestellnummer = reader.GetString("aBestellnummer");
        bezeichnung1 = reader.GetString("aBezeichnung1");
        bezeichnung2 = reader.GetString("aBezeichnung2");
        Matchcode = reader.GetString("aLiefMatchcode");
        währung = WährungsModul.Währung.GetByID(reader.GetInt32("WaehrungID"));
        zeichnungsnummer = reader.GetString("aZeichnungsnummer");
        version = reader.GetString("aVersion");
        barcode = reader.GetString("aBarcode");
        hersteller = reader.GetString("aHersteller");
        herstellernummer = reader.GetString("aHerstellernummer");
        einkaufspreis = reader.GetDecimal("fpPreis");
        evp = reader.GetDecimal("fpEVP");
        rabattgruppe = reader.GetDecimal("fpRabatt");
        kupferaufschlag = reader.GetDecimal("fpKupferpreis");
        kupfergewicht = reader.GetDecimal("fpGewicht");
        kupferzahl = reader.GetDecimal("fpKupferzahl");
        kupfermerker = ArtikelModul.Kupfermerker.GetByID(reader.GetInt32("eKupfermerker"));
        lohnminuten = reader.GetDecimal("deziLohnminuten") / 10;

        ekFaktorID = reader.GetNullsafeInt("EKFaktorID");
        // Unit, price quantity, factor and direction come from the linked EinkaufFaktor. Without a
        // positive ID these four fields keep whatever they already held: the defaults on a fresh
        // object, or the previous values when QueryEditmode reloads.
        if (ekFaktorID > 0)
        {
          EinkaufFaktor faktor = new EinkaufFaktor(ekFaktorID);
          einheit = faktor.EKEinheit;
          preisPro = faktor.EKMenge;
          faktorEkZuVK = faktor.FaktorEKzuVKZurAnzeige;
          bfaktorVkZuEk = faktor.bFaktorVkZuEk;
        }

        warengruppenID = reader.GetNullsafeInt("WarengruppenID");
        variantenID = reader.GetNullsafeInt("VariantenID");
        // A variant ID of 0 is stored as -1 in memory, which IsValidID checks treat as no linked
        // article.
        if (variantenID == 0)
          variantenID = -1;
        lieferantenID = reader.GetInt32("LieferantID");
        preisVom = reader.GetZephirDate("dateVon");
        Lieferzeit = WE.GetWertEinheit(reader, "fpLieferzeit");
        Gebinde = reader.GetDecimal("fpGebinde");
        PreisGültigBis = reader.GetZephirDate("dateGueltig");
        Preisvorschlagen = reader.GetBoolean("bSpezifischerPreis");
        GarantieEK = reader.GetInt32("GarantieEK");
        Bemerkungen = reader.GetString("aBemerkung");
        MinBestellmenge = reader.GetDecimal("fpMinBestellmenge");
        URL = reader.GetString("aURL");
        rohstoffID = reader.GetNullsafeInt("RohstoffID");
        // Each reload replaces the locker with one holding the row's current VersionHash.
        rowLocker = CreateDataRowLocker(Convert.ToUInt64(reader.GetInt64("VersionHash")));
        bEkFaktorBezugGeändert = false;
      }
      // Created after the reader is closed, so the image is loaded for this ID separately from the
      // main row.
      image = new LieferantenArtikelImage(ID);
    }

    /// <summary>
    /// Rabattgruppe acts as a percentage. Example: price 200 with Rabattgruppe 15 gives 200 * 85 /
    /// 100 = 170.
    /// </summary>
    public decimal ZielEKP
    {
      get { return Einkaufspreis * (100 - Rabattgruppe) / 100; }
    }

    [ZephirNonSerialisable]
    public bool IsNew
    {
      get { return isnew; }
      set { isnew = value; }
    }

    [ZephirNonSerialisable]
    public bool Deleted
    {
      get { return deleted; }
    }

    [ZephirNonSerialisable]
    public bool Modified
    {
      get { return modified; }
      set { modified = value; }
    }

    public int RohstoffID
    {
      get { return rohstoffID; }
      set { rohstoffID = value; }
    }

    public void SetModified()
    {
      modified = true;
    }

    /// <summary>
    /// Throws when a locker exists but is not in edit mode. The whole write, including image and
    /// discount rows, runs in one transaction. On any exception it rolls back and rethrows, leaving
    /// modified, isnew and bEkFaktorBezugGeändert as they were.
    /// </summary>
    public void Save()
    {
      if (!Editiermodus)
        throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Katalogartikel war nicht im Bearbeitungsmodus"));

      try
      {
        dbConn.BeginTransaction();

        Parameter[] parameter = new Parameter[]
        {
          new Parameter("fpPreis", einkaufspreis),
          new Parameter("fpEVP", evp),
          new Parameter("fpKupferpreis", Kupferaufschlag),
          new Parameter("fpGewicht", Kupfergewicht),
          new Parameter("fpKupferzahl", kupferzahl),
          new Parameter("eKupfermerker", Kupfermerker),
          new Parameter("dateVon", preisVom),
          new Parameter("aBestellnummer", bestellnummer),
          new Parameter("EKFaktorID", DB_Connection.NullsafeInt(EinkaufFaktor.GetEinkaufFaktorID(preisPro, faktorEkZuVK, einheit, bfaktorVkZuEk))),
          new Parameter("WaehrungID", währung.ID),
          new Parameter("aBarcode", barcode),
          new Parameter("aBezeichnung1", bezeichnung1),
          new Parameter("aBezeichnung2", bezeichnung2),
          new Parameter("aLiefMatchcode", Matchcode),
          new Parameter("aZeichnungsnummer", zeichnungsnummer),
          new Parameter("aVersion", version),
          new Parameter("aHersteller", hersteller),
          new Parameter("aHerstellernummer", herstellernummer),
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
          new Parameter("deziLohnminuten", Convert.ToUInt16(lohnminuten * 10)),
          new Parameter("RohstoffID", DB_Connection.NullsafeInt(rohstoffID))
        };

        // The insert returns the new ID, which the new locker needs. QueryEditmode then reloads
        // the fields from the row just written and replaces the image with one loaded from the
        // database. The unsaved in-memory image is therefore kept aside and put back, so the next
        // steps save it.
        if (isnew)
        {
          lieferantenkatalogID = dbConn.InsertValues_ID("lieferantenartikelstamm", parameter);
          LieferantenArtikelImage neuesImage = image;
          rowLocker = CreateDataRowLocker();
          QueryEditmode();
          image = neuesImage;
        }
        else
        {
          dbConn.UpdateValues("lieferantenartikelstamm", "LieferantenArtikelstammID = " + lieferantenkatalogID, parameter);
        }

        // ohne Stammartikel keine Festpreise
        if (!DatensatzToolkit.IsValidID(variantenID))
        {
          User.Current.Datenbankverbindung.nonquery("DELETE FROM rabatte WHERE lieferantenartikelid=" + ID
            + " AND (erabatttyp=" + ArtikelModul.Rabatte.RabattTyp.FestpreisAbMenge.ID
            + " OR erabatttyp=" + ArtikelModul.Rabatte.RabattTyp.FestpreisBisMenge.ID + ")", new Parameter[0]);
        }

        // Keeps all discount rows of this item in line with its current currency and variant; a
        // missing currency or currency ID 0 and an invalid variant ID are written as NULL.
        User.Current.Datenbankverbindung.nonquery("UPDATE rabatte SET waehrungid=" + (währung == null || währung.ID == 0 ? "NULL" : währung.ID.ToString())
          + ", variantenid=" + (!DatensatzToolkit.IsValidID(variantenID) ? "NULL" : variantenID.ToString())
          + " WHERE lieferantenartikelid=" + ID, new Parameter[0]);

        // The image gets its ID only now, because a new item has no ID until the insert above.
        image.SetID(ID);
        image.Save();
        rowLocker.Modify();

        // Reading Lieferant may load the supplier from lieferantenID here if it has not been
        // loaded yet.
        if (Lieferant != null)
          ArtikelModul.Rabatte.RabattCollection.KatalogartikelLieferantSetzen(lieferantenkatalogID, Lieferant.ID);

        dbConn.Commit();
        modified = false;
        isnew = false;
        bEkFaktorBezugGeändert = false;
      }
      catch (Exception)
      {
        dbConn.Rollback();
        throw;
      }
    }

    /// <summary>
    /// Rechnet die Staffelpreise des Katalogartikels in die neue Währung um
    /// </summary>
    public void WährungUmrechnenUndSpeichern(WährungsModul.Währung alt, WährungsModul.Währung neu)
    {
      // Example: old rate 1.0 and new rate 1.1 give 1.100000. The invariant culture keeps a '.'
      // decimal separator in the SQL text whatever the user's culture. An old rate of 0 throws
      // DivideByZeroException.
      decimal kurs = neu.Kurs / alt.Kurs;
      string faktor = kurs.ToString("F6", CultureInfo.InvariantCulture);

      // Multiplies the six price columns of the listed discount types. waehrungid is taken from
      // this item's währung field, not from the neu argument. The statement runs without its own
      // transaction and does not save the item itself.
      User.Current.Datenbankverbindung.nonquery("UPDATE rabatte SET waehrungid=" + (währung == null || währung.ID == 0 ? "NULL" : währung.ID.ToString())
        + ", variantenid=" + (!DatensatzToolkit.IsValidID(variantenID) ? "NULL" : variantenID.ToString())
        + ",fpPL1=fpPL1*'" + faktor
        + "',fpPL2=fpPL2*'" + faktor
        + "',fpPL3=fpPL3*'" + faktor
        + "',fpPL4=fpPL4*'" + faktor
        + "',fpPL5=fpPL5*'" + faktor
        + "',fpPL6=fpPL6*'" + faktor
        + "' WHERE erabatttyp IN (1,2,4,5) AND lieferantenartikelid=" + ID, new Parameter[0]);
    }

    /// <summary>
    /// Returns the IDs of all catalogue items of one supplier; the array is empty when there are
    /// none.
    /// </summary>
    public static int[] GetLieferantenartikelIDs(int geschäftspartnerID)
    {
      List<int> ids = new List<int>();
      using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT LieferantenartikelstammID FROM Lieferantenartikelstamm WHERE LieferantID=" + geschäftspartnerID, new Parameter[0]))
      {
        while (reader.Read())
          ids.Add(reader.GetInt32("LieferantenartikelstammID"));
      }
      return ids.ToArray();
    }

    /// <summary>
    /// Distinct supplier IDs offering the variant, limited to supplier IDs above 2.
    /// </summary>
    public static int[] GetLieferantenIDs(int variantenID)
    {
      List<int> ids = new List<int>();
      using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT lieferantid FROM Lieferantenartikelstamm WHERE lieferantid>2 AND variantenID=" + variantenID, new Parameter[0]))
      {
        while (reader.Read())
          ids.Add(reader.GetInt32("lieferantid"));
      }
      return ids.ToArray();
    }

    /// <summary>
    /// QueryEditmode first reloads the record and throws ApplicationException if another user holds
    /// the lock; its true/false result is not checked. Deleted is set only after the commit.
    /// </summary>
    public void Delete()
    {
      QueryEditmode();
      try
      {
        dbConn.BeginTransaction();
        Delete(lieferantenkatalogID);
        dbConn.Commit();
        deleted = true;
        bEkFaktorBezugGeändert = false;
      }
      catch (Exception)
      {
        dbConn.Rollback();
        throw;
      }
    }

    /// <summary>
    /// Opens no transaction of its own; the instance Delete wraps it in one. Discount rows with a
    /// techposid are detached first so that deleting the catalogue row leaves them in place.
    /// </summary>
    public static void Delete(int id)
    {
      SichereFLRabatteVormLöschen(new ArrayList() { id }, null);
      User.Current.Datenbankverbindung.DeleteRow("lieferantenartikelstamm", "LieferantenArtikelstammID = " + id);
    }

    /// <summary>
    /// A new record is removed through Delete; for a saved record only the change flags are
    /// cleared, and the fields keep their edited values.
    /// </summary>
    public void Reject()
    {
      if (isnew)
        this.Delete();
      modified = false;
      bEkFaktorBezugGeändert = false;
    }

    /// <summary>
    /// With a supplier the lookup is by order number and supplier; without one, the first row with
    /// that order number is used, whichever supplier it belongs to. Throws ApplicationException
    /// when nothing is found.
    /// </summary>
    public static Lieferantenkatalog Laden(LieferantenModul.Lieferant lieferant, string nummer)
    {
      string id;
      if (lieferant != null)
      {
        id = User.Current.Datenbankverbindung.gettext("select LieferantenArtikelstammID from LieferantenArtikelstamm where aBestellnummer=? and lieferantID=?",
          new Parameter[] { new Parameter("aBestellnummer", nummer), new Parameter("LieferantID", lieferant.ID) });
      }
      else
      {
        id = User.Current.Datenbankverbindung.gettext("select LieferantenArtikelstammID from LieferantenArtikelstamm where aBestellnummer=?",
          new Parameter[] { new Parameter("aBestellnummer", nummer) });
      }

      if (id != null)
        return new Lieferantenkatalog(int.Parse(id));

      throw new ApplicationException(Sprachtools.Translate("Der Katalogartikel wurde nicht gefunden."));
    }

    #endregion

    #region Sperren

    private DataRowLocker CreateDataRowLocker()
    {
      return new DataRowLocker(User.Current, "LieferantenArtikelstamm", "LieferantenArtikelstammID", ID);
    }

    private DataRowLocker CreateDataRowLocker(ulong VersionHash)
    {
      return new DataRowLocker(User.Current, "LieferantenArtikelstamm", "LieferantenArtikelstammID", ID, VersionHash);
    }

    /// <summary>
    /// Returns false when there is no locker (record never inserted) or the lock is refused. When
    /// the lock is granted the record is reloaded, so unsaved in-memory changes are replaced by the
    /// stored values. A lock held by another user becomes an ApplicationException naming that user.
    /// </summary>
    public bool QueryEditmode()
    {
      if (rowLocker == null)
        return false;

      try
      {
        if (rowLocker.QueryEditmode())
        {
          Reload(lieferantenkatalogID);
          return true;
        }
        return false;
      }
      catch (EditmodeFailedException ex)
      {
        throw new ApplicationException(Sprachtools.Translate("Der Artikel kann nicht bearbeitet werden, da er bereits von {0} bearbeitet wird.", new object[] { ex.User.VollName }));
      }
    }

    public void LeaveEditmode()
    {
      if (rowLocker != null)
        rowLocker.LeaveEditmode();
    }

    /// <summary>
    /// True when there is no locker, so new records can be saved without locking.
    /// </summary>
    [ZephirNonSerialisable]
    public bool Editiermodus
    {
      get { return rowLocker == null || rowLocker.Editiermodus; }
    }

    #endregion

    #region Stammartikel

    /// <summary>
    /// Legt aus dem Katalogartikel einen Stammartikel an
    /// </summary>
    public BasisArtikel StammartikelAnlegen()
    {
      bool gespeichert = false;
      // The proposed article number is used for the first attempt only; each retry starts from the
      // order number.
      string artikelnummer = WaWi.Artikel.Artikelstamm.Artikel.ArtikelNummerVorschlagen().Nummer;

      try
      {
        BasisArtikel basisArtikel = null;
        while (!gespeichert)
        {
          try
          {
            User.Current.Datenbankverbindung.BeginTransaction();

            basisArtikel = new BasisArtikel(User.Current);
            basisArtikel.QueryEditmode();
            basisArtikel.DefaultVariante.Artikelnummer = artikelnummer;
            basisArtikel.DefaultVariante.Artikelnummer2 = Bestellnummer;
            basisArtikel.DefaultVariante.Bezeichnung = Bezeichnung1;
            basisArtikel.DefaultVariante.Beschreibung = Bezeichnung2;
            basisArtikel.DefaultVariante.Herstellernummer = Herstellernummer;
            basisArtikel.DefaultVariante.VorlaufBestellung = Lieferzeit;
            basisArtikel.DefaultVariante.Barcode = Barcode;
            basisArtikel.DefaultVariante.EKPmanuell = Einkaufspreis;
            basisArtikel.DefaultVariante.BasisArtikel.Zeichnungsnummer = Zeichnungsnummer;
            basisArtikel.DefaultVariante.BasisArtikel.Version = Version;
            basisArtikel.GarantieEK = GarantieEK;
            basisArtikel.Matchcode = Matchcode;
            basisArtikel.EKEinheit = Einheit;
            basisArtikel.VKEinheit = Einheit;
            basisArtikel.EKMenge = PreisPro;
            basisArtikel.EkpSchema = EkpSchema.EkpManuell;
            // All six price lists, indexes 0 to 5, get the recommended retail price.
            for (int i = 0; i < 6; i++)
              basisArtikel.DefaultVariante.PreisListe[i] = EVP;
            basisArtikel.Save();

            // Sets variantenID only on this object; the catalogue row keeps its old link until
            // Save is called.
            Artikel = basisArtikel.DefaultVariante;
            gespeichert = true;
          }
          catch (ZephirDuplicateEntryException)
          {
            User.Current.Datenbankverbindung.Rollback();
            artikelnummer = Bestellnummer;
            ArtikelnummerneingabeDlg dlg = new ArtikelnummerneingabeDlg(artikelnummer, true);
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
              artikelnummer = dlg.Artikelnummer;
            else
              return null;
          }
          catch (ZephirIllegalOperationException)
          {
            User.Current.Datenbankverbindung.Rollback();
            artikelnummer = Bestellnummer;
            ArtikelnummerneingabeDlg dlg = new ArtikelnummerneingabeDlg(artikelnummer, false);
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
              artikelnummer = dlg.Artikelnummer;
            else
              return null;
          }
        }

        // Commits the transaction opened in the last, successful loop pass.
        User.Current.Datenbankverbindung.Commit();
        return basisArtikel;
      }
      catch (Exception)
      {
        User.Current.Datenbankverbindung.Rollback();
        return null;
      }
    }

    #endregion

    #region Statische Ladefunktionen

    /// <summary>
    /// Loads each item with its own constructor call, so every ID costs one further query plus an
    /// image load; no match gives an empty array.
    /// </summary>
    public static Lieferantenkatalog[] KatalogartikelFürArtikelLaden(int artikelID)
    {
      IList ids = User.Current.Datenbankverbindung.getSingleColumn_Raw("select LieferantenArtikelstammID from LieferantenArtikelstamm where VariantenID=" + artikelID, new Parameter[0]);
      ArrayList liste = new ArrayList(ids.Count);
      foreach (int id in ids)
      {
        Lieferantenkatalog katalogartikel = new Lieferantenkatalog(id);
        liste.Add(katalogartikel);
      }
      return (Lieferantenkatalog[])liste.ToArray(typeof(Lieferantenkatalog));
    }

    public static Lieferantenkatalog[] KatalogartikelFürArtikelLaden(int artikelID, int lieferantID)
    {
      IList ids = User.Current.Datenbankverbindung.getSingleColumn_Raw("select LieferantenArtikelstammID from LieferantenArtikelstamm where VariantenID=" + artikelID + " and lieferantid =" + lieferantID, new Parameter[0]);
      ArrayList liste = new ArrayList(ids.Count);
      foreach (int id in ids)
      {
        Lieferantenkatalog katalogartikel = new Lieferantenkatalog(id);
        liste.Add(katalogartikel);
      }
      return (Lieferantenkatalog[])liste.ToArray(typeof(Lieferantenkatalog));
    }

    /// <summary>
    /// Limit 2 is enough to return the first match and report whether at least one more exists; no
    /// match returns null and sets more to false.
    /// </summary>
    public static Lieferantenkatalog KatalogartikelFürArtikelLaden(int artikelID, int lieferantID, out bool more)
    {
      IList ids = User.Current.Datenbankverbindung.getSingleColumn_Raw("select LieferantenArtikelstammID from LieferantenArtikelstamm where VariantenID=" + artikelID + " and lieferantid =" + lieferantID + " limit 2", new Parameter[0]);
      Lieferantenkatalog katalogartikel = null;
      if (ids.Count > 0)
        katalogartikel = new Lieferantenkatalog((int)ids[0]);
      more = ids.Count > 1;
      return katalogartikel;
    }

    /// <summary>
    /// With SetLieferant every item shares one supplier object assigned to the field directly,
    /// instead of each item loading its own supplier on first access.
    /// </summary>
    public static Lieferantenkatalog[] KatalogartikelFürLieferantLaden(int lieferantID, bool SetLieferant)
    {
      IList ids = User.Current.Datenbankverbindung.getSingleColumn_Raw("select LieferantenArtikelstammID from LieferantenArtikelstamm where lieferantID=" + lieferantID, new Parameter[0]);
      ArrayList liste = new ArrayList(ids.Count);

      LieferantenModul.Lieferant lieferant = null;
      if (SetLieferant)
        lieferant = new LieferantenModul.Lieferant(lieferantID);

      foreach (int id in ids)
      {
        Lieferantenkatalog katalogartikel = new Lieferantenkatalog(id);
        if (SetLieferant)
          katalogartikel.lieferant = lieferant;
        liste.Add(katalogartikel);
      }
      return (Lieferantenkatalog[])liste.ToArray(typeof(Lieferantenkatalog));
    }

    #endregion

    #region Stammartikel lösen

    /// <summary>
    /// The IN lists start with 0 so they stay valid SQL whatever follows. Entries may be catalogue
    /// objects or plain ints; anything else is skipped. Example: entries 5 and an item with ID 7,
    /// variants with ID 11, give "IN (0,5,7) AND VariantenID IN (0,11)". Only rows linked to one of
    /// the given variants are unlinked.
    /// </summary>
    public static void SetStammartikelNull(ArrayList lieferantenkatalogArtikel, VariantenCollection varianten)
    {
      if (lieferantenkatalogArtikel == null || lieferantenkatalogArtikel.Count == 0)
        return;

      string sql = "UPDATE LieferantenArtikelstamm SET VariantenID = NULL WHERE LieferantenArtikelstammID IN (0";
      foreach (object eintrag in lieferantenkatalogArtikel)
      {
        if (eintrag is Lieferantenkatalog)
          sql = sql + "," + ((Lieferantenkatalog)eintrag).ID;
        else if (eintrag is int)
          sql = sql + "," + (int)eintrag;
      }
      sql += ") AND VariantenID IN (0";
      foreach (WaWi.Artikel.Artikelstamm.Artikel variante in varianten)
        sql = sql + "," + variante.ID;

      User.Current.Datenbankverbindung.nonquery(sql + ")", new Parameter[0]);
    }

    /// <summary>
    /// Clears the catalogue link of discount rows that have a techposid, so a later delete of the
    /// catalogue rows leaves them in place. When variants are passed, it also blanks the article
    /// number in fremdleistungtechposzuo rows matching those variants' article numbers. An empty or
    /// null item list does nothing, not even the second step.
    /// </summary>
    public static void SichereFLRabatteVormLöschen(ArrayList lieferantenkatalogArtikel, VariantenCollection varianten)
    {
      if (lieferantenkatalogArtikel == null || lieferantenkatalogArtikel.Count == 0)
        return;

      string sql = "UPDATE rabatte r SET r.lieferantenartikelid = NULL WHERE r.techposid IS NOT NULL AND r.lieferantenartikelid IN (0";
      foreach (object eintrag in lieferantenkatalogArtikel)
      {
        if (eintrag is Lieferantenkatalog)
          sql = sql + "," + ((Lieferantenkatalog)eintrag).ID;
        else if (eintrag is int)
          sql = sql + "," + (int)eintrag;
      }
      User.Current.Datenbankverbindung.nonquery(sql + ")", new Parameter[0]);

      if (varianten != null && varianten.Count > 0)
      {
        sql = "UPDATE fremdleistungtechposzuo f JOIN varianten v ON f.aartikelnummer = v.aartikelnummer SET f.aartikelnummer = \"\" WHERE v.variantenid IN (0";
        foreach (WaWi.Artikel.Artikelstamm.Artikel variante in varianten)
          sql = sql + "," + variante.ID;
        User.Current.Datenbankverbindung.nonquery(sql + ")", new Parameter[0]);
      }
    }

    #endregion

    #region Lieferzeit und Preise

    /// <summary>
    /// Starts from value 0 with unit 14, the value also returned when the row is missing. A
    /// catalogue value of 0 falls back to the variant's order lead time only when
    /// stammartikelPrüfen is set and the variant ID is above 1.
    /// </summary>
    public static WertEinheit GetLieferzeit(int katalogartikelID, bool stammartikelPrüfen)
    {
      WertEinheit lieferzeit = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(14));
      WertEinheit gelesen = null;
      int variantenID = 0;

      using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT fpLieferzeit, fpLieferzeitWE, variantenid FROM lieferantenartikelstamm WHERE lieferantenartikelstammid = " + katalogartikelID, new Parameter[0]))
      {
        if (reader.Read())
        {
          gelesen = WE.GetWertEinheit(reader, "fpLieferzeit");
          variantenID = reader.GetNullsafeInt("variantenid");
        }
      }
      if (gelesen != null)
        lieferzeit = gelesen;

      // ohne Lieferzeit den Bestellvorlauf des Stammartikels nehmen
      if (lieferzeit.Wert == 0)
      {
        if (stammartikelPrüfen && variantenID > 1)
        {
          using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT fpOffsetBestell, fpOffsetBestellWE FROM varianten WHERE variantenid = " + variantenID, new Parameter[0]))
          {
            if (reader.Read())
              gelesen = WE.GetWertEinheit(reader, "fpOffsetBestell");
          }
          if (gelesen != null)
            lieferzeit = gelesen;
        }
      }
      return lieferzeit;
    }

    /// <summary>
    /// Joins with AND only the filters that are set: katartid and variantenid when positive, and
    /// the supplier when not null. Example: katartid 0, variantenid 12, supplier 40 give
    /// "variantenid=12 AND LieferantID=40". With no filter, or when no row matches, it returns
    /// false; otherwise the first row's flag decides.
    /// </summary>
    public static bool EinkaufspreisVorschlagen(LieferantenModul.Lieferant lf, int katartid, int variantenid)
    {
      string bedingung = katartid > 0 ? "LieferantenartikelstammID=" + katartid : "";

      if (variantenid > 0)
      {
        if (bedingung == "")
          bedingung = "variantenid=" + variantenid;
        else
          bedingung = bedingung + " AND variantenid=" + variantenid;
      }

      if (lf != null)
      {
        if (bedingung == "")
          bedingung = "LieferantID=" + lf.ID;
        else
          bedingung = bedingung + " AND LieferantID=" + lf.ID;
      }

      if (bedingung != "")
      {
        using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT bSpezifischerPreis FROM Lieferantenartikelstamm WHERE " + bedingung, new Parameter[0]))
        {
          if (reader.Read())
            return reader.GetInt16("bSpezifischerPreis") == 1;
        }
      }
      return false;
    }

    /// <summary>
    /// Setting true creates an empty cache only if none exists and keeps any existing entries;
    /// setting false discards the cache.
    /// </summary>
    public static bool GetFaktorEKzuVK_Cache
    {
      get { return ht_cacheFaktor != null; }
      set
      {
        if (!value && ht_cacheFaktor != null)
        {
          ht_cacheFaktor = null;
          return;
        }
        if (value && ht_cacheFaktor == null)
          ht_cacheFaktor = new Hashtable();
      }
    }

    /// <summary>
    /// Returns the cached value when caching is on. Otherwise it reads the factor and direction
    /// flag of the item's EinkaufFaktor; a NULL flag counts as false. Example: 2.5 with the flag
    /// set gives 0.4, and 2.5 without it gives 2.5. A missing row or a result of 0 gives 1. A
    /// non-positive value with the flag set gives 1, but a negative value without it is returned
    /// unchanged.
    /// </summary>
    public static decimal GetFaktorEKzuVK(int id)
    {
      decimal faktor = 1;

      if (ht_cacheFaktor != null && ht_cacheFaktor.ContainsKey(id))
        return (decimal)ht_cacheFaktor[id];

      string sql = "SELECT ekf.fpfaktorekzuvk, ekf.bFaktorVkZuEk FROM lieferantenartikelstamm las JOIN einkauffaktor ekf ON ekf.ekfaktorid=las.ekfaktorid AND lieferantenartikelstammid=" + id;
      using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql, new Parameter[0]))
      {
        if (reader.Read())
        {
          bool faktorVkZuEk = false;
          if (!reader.IsDBNull("bFaktorVkZuEk"))
            faktorVkZuEk = reader.GetBoolean("bFaktorVkZuEk");

          if (faktorVkZuEk)
            faktor = reader.GetNullsafeDecimal("fpfaktorekzuvk") > 0 ? 1 / reader.GetNullsafeDecimal("fpfaktorekzuvk") : 1;
          else
            faktor = reader.GetNullsafeDecimal("fpfaktorekzuvk");
        }
      }

      if (faktor == 0)
        faktor = 1;

      if (ht_cacheFaktor != null && !ht_cacheFaktor.ContainsKey(id))
        ht_cacheFaktor.Add(id, faktor);

      return faktor;
    }

    /// <summary>
    /// Both arguments are dereferenced for their IDs, so neither may be null.
    /// </summary>
    public static Lieferantenkatalog[] KatalogartikelLaden(LieferantenModul.Lieferant lieferant, WaWi.Artikel.Artikelstamm.Artikel artikel)
    {
      return KatalogartikelLaden(lieferant.ID, artikel.ID);
    }

    public static Lieferantenkatalog[] KatalogartikelLaden(int lieferantID, int artikelID)
    {
      IList ids = User.Current.Datenbankverbindung.getSingleColumn_Raw("select LieferantenArtikelstammID from LieferantenArtikelstamm \r\n\t\t\t\twhere LieferantID=? and VariantenID=?",
        new Parameter[] { new Parameter("lieferantID", lieferantID), new Parameter("VariantenID", artikelID) });

      Lieferantenkatalog[] katalogartikel = new Lieferantenkatalog[ids.Count];
      int i = 0;
      foreach (int id in ids)
        katalogartikel[i++] = new Lieferantenkatalog(id);
      return katalogartikel;
    }

    /// <summary>
    /// Returns null for IDs below 1 and when the row is missing. The LEFT JOINs keep the catalogue
    /// row even without a factor, variant or base article; the missing columns then come back as
    /// NULL and are read null-safe or skipped.
    /// </summary>
    public static ArtikelModul.Rabatte.ArtikelfaktorenInfo ArtikelfaktorenInfoLaden(int lieferantenkatalogID)
    {
      if (lieferantenkatalogID < 1)
        return null;

      ArtikelModul.Rabatte.ArtikelfaktorenInfo info = new ArtikelModul.Rabatte.ArtikelfaktorenInfo();

      string sql = "SELECT el.fpfaktorekzuvk AS FaktorEkZuVkKat, el.bFaktorVkZuEk AS bFaktorVkZuEkKat,"
        + "eb.fpfaktorekzuvk AS FaktorEkZuVkStamm, eb.bFaktorVkZuEk AS bFaktorVkZuEkStamm,"
        + "b.fpFaktorVKzuPPS,el.fpekmenge AS PreisProKat,eb.fpekmenge AS PreisProEkStamm,b.fpVKMenge,"
        + "l.fpPreis,v.fpEKPmanuell,el.aEKEinheit AS EinheitKat,eb.aEKEinheit AS EinheitEkStamm,"
        + "b.aVKEinheit AS EinheitVkStamm,b.ppseinheitid,l.waehrungid,l.fplieferzeit,l.fplieferzeitWE,"
        + "l.variantenid,l.abezeichnung1,l.abestellnummer "
        + "FROM lieferantenartikelstamm l "
        + "LEFT JOIN einkauffaktor el ON l.ekfaktorid=el.ekfaktorid "
        + "LEFT JOIN varianten v ON v.variantenid=l.variantenid "
        + "LEFT JOIN basisartikel b ON v.basisartikelid=b.basisartikelid "
        + "LEFT JOIN einkauffaktor eb ON b.ekfaktorid=eb.ekfaktorid "
        + "WHERE l.lieferantenartikelstammid=" + lieferantenkatalogID;

      using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql, new Parameter[0]))
      {
        if (!reader.Read())
          return null;

        info.FaktorEkZuVkKatZurAnzeige = reader.GetNullsafeDecimal("FaktorEkZuVkKat");
        // Unlike the instance property a stored zero is kept as is and is then not inverted.
        info.FaktorEkZuVkKatZurBerechnung = !reader.IsDBNull("bFaktorVkZuEkKat") && reader.GetBoolean("bFaktorVkZuEkKat") && info.FaktorEkZuVkKatZurAnzeige != 0 ? 1 / info.FaktorEkZuVkKatZurAnzeige : info.FaktorEkZuVkKatZurAnzeige;
        info.FaktorEkZuVkStammZurAnzeige = reader.GetNullsafeDecimal("FaktorEkZuVkStamm");
        // The base article's factor is inverted by the same rule as the catalogue factor: only
        // when its flag is set and the value is not 0.
        info.FaktorEkZuVkStammZurBerechnung = !reader.IsDBNull("bFaktorVkZuEkStamm") && reader.GetBoolean("bFaktorVkZuEkStamm") && info.FaktorEkZuVkStammZurAnzeige != 0 ? 1 / info.FaktorEkZuVkStammZurAnzeige : info.FaktorEkZuVkStammZurAnzeige;
        info.FaktorVkZuPPS = reader.GetNullsafeDecimal("fpFaktorVKzuPPS");
        info.PreisProKat = reader.GetNullsafeDecimal("PreisProKat");
        info.PreisProEkStamm = reader.GetNullsafeDecimal("PreisProEkStamm");
        info.PreisProVkStamm = reader.GetNullsafeDecimal("fpVKMenge");
        info.PreisEkKatInKW = reader.GetNullsafeDecimal("fpPreis");
        info.PreisEkStammInMW = reader.GetNullsafeDecimal("fpEKPmanuell");
        info.EinheitKat = reader.GetString("EinheitKat");
        if (!reader.IsDBNull("EinheitEkStamm"))
          info.EinheitEkStamm = reader.GetString("EinheitEkStamm");
        if (!reader.IsDBNull("EinheitVkStamm"))
          info.EinheitVkStamm = reader.GetString("EinheitVkStamm");
        if (!reader.IsDBNull("ppseinheitid"))
          info.EinheitPPS = EinheitenTabelle.GetEinheitByID(reader.GetInt32("ppseinheitid"));
        info.WährungKat = WährungsModul.Währung.GetByIDnullSafe(reader.GetInt32("waehrungid"));
        info.Lieferzeit = WE.GetWertEinheit(reader, "fplieferzeit");
        info.VariantenID = reader.GetNullsafeInt("variantenid");
        info.KatalogartikelID = lieferantenkatalogID;
        // Trim removes the separating space when the order number or the name is empty.
        info.NummerUndBezeichnung = (reader.GetNullsafeString("abestellnummer") + " " + reader.GetNullsafeString("abezeichnung1")).Trim();
      }
      return info;
    }

    #endregion
  }
}
