/*
 * Represents one discount or tiered-price rule. It ties a quantity threshold and six price-list
 * values to an article or article category, a customer or customer group, a supplier or supplier
 * catalog article, a manufacturer or a project, for either purchasing or sales. Instances are
 * filled from a database reader, copied from another Rabatt, or created from the default values of
 * an owning RabattCollection, and they add themselves to that collection's list. Related records
 * are held both as an ID and as a lazily loaded object, and each property setter updates both.
 * Save validates the combination of references, rejects exact duplicates with a count query, and
 * inserts or updates the rabatte row inside an optional transaction. Refresh rereads the row by
 * ID, and Delete removes it and drops the object from its collection.
 */
using WindowsControlLibrary.Misc;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using System.Windows.Forms;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.KategorienControls;
using Fenvito;
using Fenvito.Dal.Schema;
using Logistik.Tools;
using WährungsModul;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Rabatte
{
	/// <summary>
	/// Beschreibt einen Rabatt, der bei einem Kunden oder für einen Artikel möglich ist.
	/// </summary>
	public class Rabatt : IRabatt, IDatabaseRow
		{
        #region Membervariablen

        /// <summary>
        /// Purchasing/sales area the discount belongs to. The default EinkaufUndVerkauf is rejected
        /// by Save, so a caller must set Einkauf or Verkauf before the record can be written.
        /// </summary>
        private WaWiBereich wawiBereich = WaWiBereich.EinkaufUndVerkauf;
        private string bemerkung = "";
        /// <summary>
        /// Setzt den Typ des Rabatts.
        /// </summary>
        private RabattTyp rabattTyp = RabattTyp.FestpreisAbMenge;
        /// <summary>
        /// One value per price list, where index 0 to 5 map to the columns fpPL1 to fpPL6. The
        /// array instance itself never changes, only its entries. Preisliste returns this same
        /// array, so callers who change its entries change this discount directly.
        /// </summary>
        private readonly decimal[] preisliste = new decimal[6];
        /// <summary>
        /// Index into preisliste used by Wert for a customer discount. A value of -1 means not yet
        /// known, and Wert then reads it from the loaded customer. It is set by the Kunde setter,
        /// by the view reader constructor and by DatenKopieren, and Refresh resets it to -1.
        /// </summary>
        private int kundenpreisliste = -1;
        /// <summary>
        /// Identifikation des Rabatts.
        /// </summary>
        private int id;
        /// <summary>
        /// Gibt an, ob der Datensatz ein Neuer ist.
        /// </summary>
        private bool isNew;
        /// <summary>
        /// Referenz auf die Liste, zu der der Datensatz gehört. Wird im Konstruktor gesetzt.
        /// </summary>
        private RabattCollection parent;
        /// <summary>
        /// Shared by all instances. Every reader constructor and Refresh overwrite it with the area
        /// of the record just read, so it holds the area of the most recently read discount, not of
        /// any particular object.
        /// </summary>
        private static WaWiBereich wawiBereichStatic;

        private DatabaseLibrary.ZephirDate dateVon;
        private DatabaseLibrary.ZephirDate dateBis;
        private decimal menge;
        private WertEinheit lieferzeit;
        private long preisQuelle;
        private int währung;
        private BelegeModul.BelegTyp quellBelegTyp;
        /// <summary>
        /// Each related record is kept as a pair of a cached object and its ID. The getter loads
        /// the object from the ID on first access, and the setter writes both. Code that writes
        /// only the ID, as the reader constructors and Refresh do, must leave the cached object
        /// null, or the getter keeps returning the old object.
        /// </summary>
        private Artikel artikel;
        private int artikelID;
        private int techPosID;
        private Kategorie artikelgruppe;
        private int artikelgruppeID;
        private KundenModul.Kunden kunde;
        private int kundenID;
        private Kategorie kundengruppe;
        private int kundengruppeID;
        private LieferantenModul.Lieferant lieferant;
        private int lieferantID;
        private LieferantenkatalogModul.Lieferantenkatalog lieferantartikel;
        /// <summary>
        /// This field is public. Writing it directly does not clear the cached lieferantartikel, so
        /// Katalogartikel would still return an earlier loaded catalog article.
        /// </summary>
        public int lieferantenartikelID;
        private LieferantenModul.Lieferant hersteller;
        private int herstellerID;
        private ProjektModul.Projekt projekt;
        private int projektID;
        private int kalkulationsschemaID;
        private string kundenArtikelnummer;
        /// <summary>
        /// These display strings are filled only by the view reader constructor. The ...bezeichnung
        /// and ...nummer getters fall back to them when no related object is loaded, so a list read
        /// from the view can show names without loading each record.
        /// </summary>
        private string artikelkategorienbezeichnung = "";
        private string kundenkategorienbezeichnung = "";
        private string artikelbezeichnung = "";
        private string zeichnungsnr = "";
        private string artikelnr = "";
        private string kundenbezeichnung = "";
        private string lieferantenbezeichnung = "";
        private string herstellerbezeichnung = "";
        private string projektbezeichnung = "";
        /// <summary>
        /// Translated once per instance. Save throws it as the duplicate message, and
        /// SaveNoMultiWarning recognises that case by comparing the exception text with this same
        /// field, so both sides always compare the same translated text.
        /// </summary>
        private string RabattBereitsVorhanden = Sprachtools.Translate("Es ist bereits ein Rabatt mit diesen Werten vorhanden.");
        private decimal mMindestBestellwert;

        #endregion

        #region Konstruktoren
        /// <summary>
        /// Erzeugt ein neues Rabatt-Objekt und setzt alle Felder auf Standard-Werte. Intern wird diese
        /// Methode dazu verwendet, um einen leeren Datensatz für Vergleichszwecke zur Verfügung zu
        /// stellen.
        /// </summary>
        internal Rabatt()
            {
            // Comparison record: isNew is false and there is no parent, so this object is not
            // registered in any collection and has no list to remove itself from.
            isNew = false;
            // The delivery time starts with the unit that EinheitenTabelle returns for ID 14. The
            // other fields keep their declared defaults.
            lieferzeit = new WertEinheit(EinheitenTabelle.GetEinheitByID(14));
            // Valid-from is taken from the database connection's date, not the local machine
            // clock.
            DateVon = (ZephirDate)Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
            }

        /// <summary>
        /// Erzeugt ein neues Rabatt-Objekt von der angegebenen Referenz und fügt es in die  Referenz-Liste der
        /// Collection ein. Dies wird benutzt, um einen neuen Datensatz zu erzeugen.
        /// </summary>
        /// <param name="parent">Referenz zur übergeordneten Collection</param>
        public Rabatt(RabattCollection parent)
            {
            // The object is added to the parent's list before the defaults are copied, so it is
            // already registered even if DatenKopieren throws.
            parent.liste.Add(this);
            this.parent = parent;
            // With isNew set, the first Save inserts a row and stores the generated ID.
            this.isNew = true;
            // Copies the collection defaults, including the related records, so a new discount
            // starts in the collection's article, customer or supplier context.
            DatenKopieren(parent.DefaultWerte);
            }

        /// <summary>
        /// Erzeugt eirn Rabatt-Objekt und fügt es in die Referenz-Liste der
        /// Collection ein. Und kopiert die Werte aus dem Datensatz 'original'.
        /// Dies wird benutzt, um einen neuen Datensatz zu erzeugen.
        /// </summary>
        /// <param name="parent">Referenz zur übergeordneten Collection</param>
        /// <param name="original">Ein Vorhandener Staffelpreis, dessen Werte genutzt werden sollen.</param>
        public Rabatt(RabattCollection parent, Rabatt original)
            {
            parent.liste.Add(this);
            this.parent = parent;
            this.isNew = true;
            // A null original falls back to the collection defaults, which gives the same result
            // as the one-argument constructor.
            if(original != null)
                DatenKopieren(original);
            else
                DatenKopieren(parent.DefaultWerte);
            }


        /// <summary>
        /// Stand-alone copy: it has no parent collection, isNew stays false and id keeps its
        /// default, so Save takes the update path and Delete has no list to remove itself from.
        /// </summary>
        public Rabatt(Rabatt original)
            {
            DatenKopieren(original);
            }

        #endregion
        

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

      public WertEinheit Lieferzeit
      {
         get
         {
            return lieferzeit;
         }
         set
         {
            lieferzeit = value;
         }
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

      /// <summary>
      /// Gibt die aktuelle Mengengrenze des Rabatts zurück.
      /// </summary>
      public decimal Menge
      {
         get
         {
            return menge;
         }
         set
         {
            menge = value;
         }
      }

      /// <summary>
      /// Converts the quantity threshold into sales units. When a catalog article is present, its
      /// factor always applies. Otherwise the base article's factor applies only in Verkauf with an
      /// article whose ID is above 1, and in every other case menge is returned unchanged. For
      /// example, a factor of 12 and menge 2 give 24. Reading Katalogartikel or Artikel may load
      /// the record from the database.
      /// </summary>
      public decimal MengeInVKE
      {
         get
         {
            if(Katalogartikel == null)
            {
               if (!wawiBereich.Equals(WaWiBereich.Verkauf) || this.Artikel == null || this.Artikel.ID <= 1)
                  return menge;

               return this.artikel.BasisArtikel.FaktorEkZuVKZurBerechnung * menge;
            }

            return this.Katalogartikel.FaktorEkZuVKZurBerechnung * menge;
         }
      }


      /// <summary>
      /// Resolution order: the catalog article's own PreisPro, then the base article's EK or VK
      /// quantity depending on the area, and 1 when there is no article at all.
      /// </summary>
      public decimal PreisPro
      {
         get
         {
            // "Preis pro" wurde bisher von anderen Objekten des Programms nicht anders erwartet als 
            // "bezahlter/berechneter Preis pro ..."

            // Bisher ist es aber so, dass die Rabatte immer mit dem Basisartikel gespeichert werden.
            // Deswegen gäbe es noch die Funktion RabattAnKatalogartikelAnpassen.
            // Eigentlich bräuchte es die Funktion gar nicht, würde sich aber sicher negativ auf die Performance ausweirken. :)
            // Jetzt wird zwar auch noch immer mit dem Basisartikel gespeichert. Aber PreisPro (hier) wird automatisch angepasst.
            // Die Funktion RabattAnKatalogartikelAnpassen behält deswegen noch ihre Bedeutung.

            if (Katalogartikel != null)
            {
               return this.lieferantartikel.PreisPro;
            }

            if (this.Artikel != null)
            {
               // The test "not Verkauf" covers both Einkauf and EinkaufUndVerkauf, so a
               // combined-area discount reports the purchase quantity here.
               if (!wawiBereich.Equals(WaWiBereich.Verkauf))
                  return artikel.BasisArtikel.EKMenge;
               return artikel.BasisArtikel.VKMenge;
            }

            return 1;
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
      /// Returns the catalog article's unit if one is present, otherwise the base article's unit,
      /// and an empty string when there is neither.
      /// </summary>
      public string Einheit
      {
         get
         {
            if (Katalogartikel != null)
            {
               return lieferantartikel.Einheit;
            }

            if (this.Artikel != null)
            {
               // Only Einkauf selects the EK unit. Verkauf and EinkaufUndVerkauf get the VK unit,
               // so for the combined area this property and PreisPro refer to different sides.
               if (wawiBereich == WaWiBereich.Einkauf)
                  return artikel.BasisArtikel.EKEinheit;
               else
                  return artikel.BasisArtikel.VKEinheit;
            }

            return "";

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

      public Artikel Artikel
      {
         get
         {
            // Loads the article once from a valid artikelID and caches it. Later reads return the
            // cached object even if artikelID has been changed through a path that does not clear
            // it.
            if (this.artikel == null && DatensatzToolkit.IsValidID(this.artikelID))
               this.artikel = Artikel.Load(this.artikelID);

            return this.artikel;
         }
         set
         {
            this.artikel = value;
            // The ID is always derived from the assigned object, so assigning null also resets
            // artikelID through GetNullSafeID.
            this.artikelID = DatensatzToolkit.GetNullSafeID(value);
         }
      }

      /// <summary>
      /// Write-only. It replaces the variant ID and drops the cached article, so the next Artikel
      /// read loads the new variant.
      /// </summary>
      public int VariantenID
      {
         set
         {
            artikelID = value;
            artikel = null;
         }
      }

     public decimal MindestBestellwert
     {
       get { return mMindestBestellwert; }
       set { mMindestBestellwert = value; }
     }

      /// <summary>
      /// Returns the first of these that applies: the loaded article's name, the name of a non-root
      /// article group, the view's article name when an article ID is set, and otherwise the view's
      /// category name. It reads fields, not the lazy getters, so it never triggers a database
      /// load.
      /// </summary>
      public string Artikelbezeichnung
      {
         get
         {
            if (this.artikel != null)
               return this.artikel.Bezeichnung;

            if (artikelgruppe != null && !artikelgruppe.IsRoot)
               return artikelgruppe.Bezeichnung;

            if (DatensatzToolkit.IsValidID(artikelID))
               return artikelbezeichnung;
            return artikelkategorienbezeichnung;

         }
      }


      public string Zeichnungsnummer
      {
         get
         {

            // Uses the loaded article's base article only if the article is already cached.
            // Otherwise it returns the view string, which is empty unless the view constructor
            // filled it.
            if (artikel == null)
               return zeichnungsnr;
            return artikel.BasisArtikel.Zeichnungsnummer;

         }
      }

      public string Artikelnummer
      {
         get
         {
            if (artikel == null)
               return artikelnr;
            return artikel.Artikelnummer;
         }
      }

      public int ArtikelID
      {
         get
         {
            return artikelID;
         }
      }

      /// <summary>
      /// Same fallback order as Artikelbezeichnung, applied to customer, customer group, the view's
      /// customer name and the view's customer-category name. Like that getter it uses only cached
      /// objects.
      /// </summary>
      public string Kundenbezeichnung
      {
         get
         {
            if (kunde != null)
               return this.kunde.FirmBez1;

            if (kundengruppe != null && !kundengruppe.IsRoot)
               return kundengruppe.Bezeichnung;

            if (DatensatzToolkit.IsValidID(kundenID))
               return kundenbezeichnung;

            return kundenkategorienbezeichnung;
         }
      }

      public string Lieferantenbezeichnung
      {
         get
         {
            // Supplier, manufacturer and project names follow one pattern: the loaded object's
            // name if cached, otherwise the string read from the view.
            if (lieferant == null)
               return lieferantenbezeichnung;
            return lieferant.FirmBez1;
         }
      }

      public string Herstellerbezeichnung
      {
         get
         {
            if (hersteller == null)
               return herstellerbezeichnung;
            return hersteller.FirmBez1;
         }
      }

      public string Projektbezeichnung
      {
         get
         {
            if (projekt == null)
               return projektbezeichnung;
            return projekt.Bezeichnung;
         }
      }

      /// <summary>
      /// The hash covers only quantity, type, variant, catalog article, customer and supplier.
      /// Discounts that differ in dates, prices or groups can therefore share a hash.
      /// </summary>
      public override int GetHashCode()
      {
         return GetHash(this.menge, this.rabattTyp, this.artikelID, this.lieferantenartikelID, this.kundenID, this.lieferantID);
      }

      internal static int GetHash(decimal menge, RabattTyp typ, int variantenID, int lieferantenartikelID, int kundenID, int lieferantID)
      {
         // The quantity is scaled by 10007 so that decimal places affect the hash. The loops
         // divide by 571 until the value is within ±2.1e9, so Convert.ToInt32 cannot overflow.
         // Example: menge 5 gives 50035 and stays as it is. Menge 300000 gives 3,002,100,000,
         // which is divided once to about 5,257,618.21.
         decimal x = menge * 10007;
         while (x > 2100000000)
            x /= 571;
         while (x < -2100000000)
            x /= 571;
         // Convert.ToInt32 rounds the decimal to the nearest integer, ties to even, rather than
         // truncating, so 5,257,618.21 becomes 5257618.
         int mengeHash = Convert.ToInt32(x);

         // Each ID is multiplied by its own constant so that values swapped between fields give
         // different results. Example: a type ID of 2 with all other IDs 0 gives 84067 * 2 =
         // 168134.
         int indirektHash = 84067 * (typ.ID + variantenID * 98663 + lieferantenartikelID * 16477)
            + 7 * (kundenID) + 75133 * (lieferantID);

         // The two parts are combined with XOR. A quantity of 0 makes mengeHash 0, so the result
         // then equals indirektHash alone.
         return mengeHash ^ indirektHash;
      }

      public KundenModul.Kunden Kunde
      {
         get
         {
            // Creates the customer from kundenID on first access and caches it.
            if (kunde == null && DatensatzToolkit.IsValidID(kundenID))
               kunde = new KundenModul.Kunden(kundenID);

            return kunde;
         }
         set
         {
            kunde = value;
            kundenID = DatensatzToolkit.GetNullSafeID(value);
            // The customer's price list is taken over at once, so Wert selects the right entry
            // without another lookup. Null gives -1, and Wert then looks it up again if a customer
            // ID is still set.
            if (kunde != null)
               kundenpreisliste = kunde.Preisliste;
            else
               kundenpreisliste = -1;
         }
      }

      public int KundenID
      {
         get
         {
            return kundenID;
         }
      }

      /// <summary>
      /// Gibt die Artikelgruppe wieder, wenn vorhanden
      /// Im Artikelobjekt wird die Artikelgruppe nicht gesetzt, aber aus 
      /// Performancegründen ein Objekt vorgehalten.
      /// </summary>
      public Kategorie Artikelgruppe
      {
         get
         {
            // Created on first access with the current user. Elsewhere in this class a root
            // category counts as "no group", both in the name fallback and in Save's checks.
            if (artikelgruppe == null && DatensatzToolkit.IsValidID(artikelgruppeID))
               artikelgruppe = new Kategorie(Benutzerverwaltung.User.Current, this.artikelgruppeID);

            return artikelgruppe;
         }
         set
         {
            artikelgruppe = value;
            artikelgruppeID = DatensatzToolkit.GetNullSafeID(value);
         }
      }

      /// <summary>
      /// Gibt die Kundengruppe wieder, wenn vorhanden.
      /// </summary>
      public Kategorie Kundengruppe
      {
          get
          {
             // Same lazy pattern as Artikelgruppe, for the customer category.
             if (kundengruppe == null && DatensatzToolkit.IsValidID(kundengruppeID))
                kundengruppe = new Kategorie(Benutzerverwaltung.User.Current, this.kundengruppeID);

             return kundengruppe;
          }
          set
          {
              kundengruppe = value;
              kundengruppeID = DatensatzToolkit.GetNullSafeID(value);
          }
      }

      /// <summary>
      /// Gibt Informationen zu den Artikelfaktoren des Artikels wieder.
      /// </summary>
      public ArtikelfaktorenInfo ArtikelfaktorenInfo(bool neuLaden)
      {
         // The result is cached per instance. Pass neuLaden after changing the variant or catalog
         // article ID. A null result is not treated as cached, so the next call queries again.
         if (neuLaden || artikelfaktorenInfo == null)
            artikelfaktorenInfo = ArtikelfaktorenInfo(lieferantenartikelID, artikelID);
         return artikelfaktorenInfo;
      }

      ArtikelfaktorenInfo artikelfaktorenInfo;

      /// <summary>
      /// Information from the catalog article wins when it is not null. Otherwise variant IDs of 1
      /// or lower return an empty info object without any query, and all other IDs read one row
      /// joining varianten, basisartikel and einkauffaktor.
      /// </summary>
      internal static ArtikelfaktorenInfo ArtikelfaktorenInfo(int lieferantenartikelID, int variantenID)
      {
         ArtikelfaktorenInfo infoLA = LieferantenkatalogModul.Lieferantenkatalog.ArtikelfaktorenInfoLaden(lieferantenartikelID);

         if (infoLA != null)
            return infoLA;

         ArtikelfaktorenInfo info = new ArtikelfaktorenInfo();

         if (variantenID <= 1)
            return info;

         string sql = "SELECT eb.fpfaktorekzuvk AS FaktorEkZuVkStamm"
            + ",eb.bFaktorVkZuEk AS bFaktorVkZuEkStamm,b.fpFaktorVKzuPPS"
            + ",eb.fpekmenge AS PreisProEkStamm,b.fpVKMenge,v.fpEKPmanuell"
            + ",eb.aEKEinheit AS EinheitEkStamm,b.aVKEinheit AS EinheitVkStamm"
            + ",b.ppseinheitid"
            + ",v.fpOffsetBestell,v.fpOffsetBestellWE"
            + ",v.aartikelnummer,v.abez"
            + " FROM varianten v JOIN basisartikel b ON v.basisartikelid=b.basisartikelid JOIN einkauffaktor eb ON b.ekfaktorid=eb.ekfaktorid"
            + " WHERE v.variantenid=" + variantenID;

         using (IDataReaderEx rd = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
         {
            // A missing variant row returns null, which differs from the empty info object
            // returned for IDs of 1 or lower, so callers must handle both.
            if (!rd.Read())
               return null;

            info.FaktorEkZuVkStammZurAnzeige = rd.GetNullsafeDecimal("FaktorEkZuVkStamm");

            // A display factor of 0 (or null) is replaced by 1 so that the reciprocal below and
            // later multiplications stay defined.
            if (info.FaktorEkZuVkStammZurAnzeige == 0)
               info.FaktorEkZuVkStammZurAnzeige = 1;

            bool bFaktorVkZuEkStamm = false;
            if (!rd.IsDBNull("bFaktorVkZuEkStamm"))
               bFaktorVkZuEkStamm = rd.GetBoolean("bFaktorVkZuEkStamm");

            // When bFaktorVkZuEkStamm is set, the calculation factor is the reciprocal of the
            // display factor. Example: a display factor of 4 gives 0.25 with the flag and 4
            // without it.
            info.FaktorEkZuVkStammZurBerechnung = bFaktorVkZuEkStamm ? 1 / info.FaktorEkZuVkStammZurAnzeige : info.FaktorEkZuVkStammZurAnzeige;

            info.FaktorVkZuPPS = rd.GetNullsafeDecimal("fpFaktorVKzuPPS");

            // Zero or negative PPS factors become 1, so conversions never multiply by zero or flip
            // the sign.
            if (info.FaktorVkZuPPS <= 0)
               info.FaktorVkZuPPS = 1;

            info.PreisProEkStamm = rd.GetNullsafeDecimal("PreisProEkStamm");

            info.PreisProVkStamm = rd.GetNullsafeDecimal("fpVKMenge");

            info.PreisEkStammInMW = rd.GetNullsafeDecimal("fpEKPmanuell");

            if (!rd.IsDBNull("EinheitEkStamm"))
               info.EinheitEkStamm = rd.GetString("EinheitEkStamm");

            if (!rd.IsDBNull("EinheitVkStamm"))
               info.EinheitVkStamm = rd.GetString("EinheitVkStamm");

            if (!rd.IsDBNull("ppseinheitid"))
               info.EinheitPPS = EinheitenTabelle.GetEinheitByID(rd.GetInt32("ppseinheitid"));

            info.Lieferzeit = WE.GetWertEinheit(rd, "fpOffsetBestell");

            info.VariantenID = variantenID;

            // Trim removes the separating space when the number or the name is empty.
            info.NummerUndBezeichnung = (rd.GetNullsafeString("aartikelnummer") + " " + rd.GetNullsafeString("abez")).Trim();
         }

         return info;
      }

      /// <summary>
      /// Gibt die Referenz auf den Lieferantenartikel zurück, wenn der Rabatt im Einkauf gelten soll.
      /// </summary>
      public LieferantenkatalogModul.Lieferantenkatalog Katalogartikel
      {
         get
         {
            // Creates the catalog article from lieferantenartikelID on first access. The setter
            // below keeps the public ID field in step.
            if (lieferantartikel == null && DatensatzToolkit.IsValidID(lieferantenartikelID))
               lieferantartikel = new LieferantenkatalogModul.Lieferantenkatalog(lieferantenartikelID);

            return lieferantartikel;
         }
         set
         {
            lieferantartikel = value;
            lieferantenartikelID = DatensatzToolkit.GetNullSafeID(value);
         }
      }

      public int Währung
      {
         get
         {
            return währung;
         }
         set
         {
            währung = value;
         }
      }

      public int KatalogartikelID
      {
         get
         {
            return lieferantenartikelID;
         }
      }

      /// <summary>
      /// Gibt eine Referenz auf den Lieferanten zurück, wenn der Rabatt im Einkauf gelten soll.
      /// </summary>
      public LieferantenModul.Lieferant Lieferant
      {
         get
         {
            // Loaded on first access. Save's Einkauf check reads this getter, so a valid
            // lieferantID is enough to satisfy that check once the supplier loads.
            if (lieferant == null && DatensatzToolkit.IsValidID(lieferantID))
               lieferant = new LieferantenModul.Lieferant(lieferantID);

            return lieferant;
         }
         set
         {
            lieferant = value;
            lieferantID = DatensatzToolkit.GetNullSafeID(value);
         }
      }

      /// <summary>
      /// Gibt die ID des Lieferanten zurück, wenn der Rabatt im Einkauf gelten soll.
      /// </summary>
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

       public bool  IstLieferantGeladen
       {
           get
           {
               // Reports whether the supplier object is cached without causing a load, unlike
               // reading Lieferant.
               return lieferant != null;
           }
       }

      /// <summary>
      /// Gibt eine Referenz auf den Hersteller zurück.
      /// </summary>
      public LieferantenModul.Lieferant Hersteller
      {
         get
         {
            // Manufacturer and project use the same lazy pattern as the supplier.
            if (hersteller == null && DatensatzToolkit.IsValidID(herstellerID))
               hersteller = new LieferantenModul.Lieferant(herstellerID);

            return hersteller;
         }
         set
         {
            hersteller = value;
            herstellerID = DatensatzToolkit.GetNullSafeID(value);
         }
      }

      /// <summary>
      /// Gibt die Referenz auf das Projekt im Verkauf zurück.
      /// </summary>
      public ProjektModul.Projekt Projekt
      {
         get
         {
            if (projekt == null && DatensatzToolkit.IsValidID(projektID))
               projekt = new ProjektModul.Projekt(this.projektID);

            return projekt;
         }
         set
         {
            projekt = value;
            projektID = DatensatzToolkit.GetNullSafeID(value);
         }
      }


      /// <summary>
      /// Zeitpunkt, von dem an der Rabatt gilt.
      /// </summary>
      public ZephirDate DateVon
      {
         get
         {
            return dateVon;
         }
         set
         {
            dateVon = value;
         }
      }

      /// <summary>
      /// Quellbeleg oder Quellangebot oder 0, wenn keine Quelle vorhanden ist.
      /// </summary>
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

      /// <summary>
      /// Quellbelegtyp oder leer, wenn keine Quelle vorhanden ist.
      /// </summary>
      public BelegeModul.BelegTyp QuellBelegTyp
      {
        get
        {
          return quellBelegTyp;
        }
        set
        {
          quellBelegTyp = value;
        }
      }

      /// <summary>
      /// Zeitpunkt, der angibt, bis wann der Rabatt gültig ist.
      /// </summary>
      public ZephirDate DateBis
      {
         get
         {
            return dateBis;
         }
         set
         {
            dateBis = value;
         }
      }

      /// <summary>
      /// Eine Bemerkung bzw. ein Programm-Text, der den Grund für diese Sondervereinbarung nennt, wie z.B.
      /// "Ein Sonderpreis für xyz", "Sondervereinbarung mit Kunde XY" etc.
      /// </summary>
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


      /// <summary>
      /// Gibt den aktuellen Wert der Rabatts wieder oder setzt einen neuen Wert
      /// Beim Setzen werden alle Preislisten auf den gleichen Wert gesetzt.
      /// </summary>
      public decimal Wert
      {
         get
         {
            // With a valid customer, the customer's price list selects one of the six entries.
            // kundenpreisliste is -1 when it was not read with the discount; it is then taken
            // from the customer.
            if (DatensatzToolkit.IsValidID(kundenID))
            {
               if (kundenpreisliste < 0)
                  kundenpreisliste = Kunde.Preisliste;
               // The price list number is used directly as an array index, so it must be 0 to 5.
               // For example, price list 2 returns preisliste[2], which comes from fpPL3. Any
               // other value throws IndexOutOfRangeException.
               return preisliste[kundenpreisliste];
            }
            // Without a valid customer ID, including discounts that are tied only to a customer
            // group, the first price list applies.
            return preisliste[0];
         }
         set
         {
            // Writes the same value into all six entries, so a discount set through Wert returns
            // that value whichever price list a customer has.
            for (int i = 0; i < this.preisliste.Length; i++)
            {
               this.preisliste[i] = value;
            }
         }
      }

      /// <summary>
      /// Gibt sechs Werte für die jeweilige Preisliste der Rabattstaffel zurück
      /// Anhand der Kundenpreisliste muss entschieden werden, welche Preisliste als
      /// Basis genutzt wird.
      /// </summary>
      public decimal[] Preisliste
      {
         get
         {
            return preisliste;
         }
      }


      /// <summary>
      /// Bestimmt, ob der Staffelpreis im Einkauf oder Verkauf gültig ist.
      /// </summary>
      public FiBuModul.Base.WaWiBereich WaWiBereich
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


      /// <summary>
      /// Read-only access to the shared area of the last record read.
      /// </summary>
      static WaWiBereich WaWiBereichStatic
      {
         get
         {
            return wawiBereichStatic;
         }
      }


      #region Datenhaltungsmethoden

      /// <summary>
      /// Erzeugt aus einem IDataReader ein Rabatt-Objekt und fügt es in die Liste der Collection ein.
      /// </summary>
      /// <param name="parent">Referenz zur übergeordneten Collection</param>
      /// <param name="rd">DataReader mit den Daten des zurückgegebenen Datensatzes</param>
      internal Rabatt(RabattCollection parent, IDataReaderEx rd, Benutzerimport.Base.ImportModus modus)
         {
         // Builds a discount from a row of the base table. The display strings and
         // kundenpreisliste are not read, so kundenpreisliste stays -1 and Wert loads the customer
         // on its first read. isNew stays false, so Save updates the existing row.
         parent.liste.Add(this);
         this.parent = parent;
         id = rd.GetInt32("RabattID");
         this.techPosID = rd.GetNullsafeInt("techPosID");
         artikelID = rd.GetNullsafeInt("variantenID");
         artikelgruppeID = rd.GetNullsafeInt("ArtikelKategorieID");
         kundenID = rd.GetNullsafeInt("KundenID");
         kundengruppeID = rd.GetNullsafeInt("KundenKategorieID");
         lieferantID = rd.GetNullsafeInt("LieferantID");
         lieferantenartikelID = rd.GetNullsafeInt("lieferantenartikelID");
         herstellerID = rd.GetNullsafeInt("HerstellerID");
         projektID = rd.GetNullsafeInt("ProjektID");
         // GetDecimal and GetString are used without null-safe variants here, so these columns
         // must contain values.
         menge = rd.GetDecimal("fpAbMenge");
         kundenArtikelnummer = rd.GetString("aKundenArtikelnummer");
         for (int i = 0; i < 6; i++)
            {
            // Column fpPL1 goes to index 0, up to fpPL6 at index 5.
            preisliste[i] = rd.GetDecimal("fpPL" + (i + 1));
            }
         rabattTyp = RabattTyp.GetByID(rd.GetInt32("eRabattTyp"));
         wawiBereich = WaWiBereich.GetByID(rd.GetInt32("eWawiBereich"));
         // Overwrites the area shared by all instances with the area of this row.
         wawiBereichStatic = wawiBereich;
         bemerkung = rd.GetString("aBemerkung");
         dateVon = rd.GetZephirDate("dateVon");
         dateBis = rd.GetZephirDate("dateBis");
          preisQuelle = rd.GetNullsafeInt("BelegNr");
          // The stored integer is cast directly to BelegTyp, and a null column is read through
          // GetNullsafeInt.
          quellBelegTyp = (BelegeModul.BelegTyp)rd.GetNullsafeInt("BelegTyp");
          // Goes through the Lieferzeit property, which stores the value that WE builds from the
          // lieferzeit column.
          Lieferzeit = WE.GetWertEinheit(rd, "lieferzeit");
          kalkulationsschemaID = rd.GetInt32("kalkulationsschemaID");
          währung = rd.GetNullsafeInt("WaehrungID");
          mMindestBestellwert = rd.GetDecimal(Tables.Rabatte.fpMinBestellwert.ColumnName);
         }

       /// <summary>
       /// Delegates to the view constructor with the parent's own list, so the reader must supply
       /// the view columns such as artikelbez, kundenbez and kundenpreisliste as well as the base
       /// columns.
       /// </summary>
       public Rabatt(RabattCollection parent, IDataReaderEx rd) : this(parent, rd, parent.liste) 
       {
       }

      /// <summary>
      /// Erzeugt aus einem IDataReader ein Rabatt-Objekt und fügt es in die Liste der Collection ein.
      /// In der View müssen ein paar Felder mehr, erwartet werden.
      /// </summary>
      /// <param name="parent">Referenz zur übergeordneten Collection</param>
      /// <param name="rd">DataReader mit den Daten des zurückgegebenen Datensatzes</param>
      internal Rabatt(RabattCollection parent, IDataReaderEx rd, List<Rabatt> parentListe)
         {
         // Adds the object to the list passed in, which need not be parent.liste. Delete, however,
         // always removes it from parent.liste.
         parentListe.Add(this);
         this.parent = parent;
         id = rd.GetInt32("RabattID");
         this.techPosID = rd.GetNullsafeInt("techPosID");
         artikelID = rd.GetNullsafeInt("variantenID");
         artikelgruppeID = rd.GetNullsafeInt("ArtikelKategorieID");
         kundenID = rd.GetNullsafeInt("KundenID");
         kundengruppeID = rd.GetNullsafeInt("KundenKategorieID");
         lieferantID = rd.GetNullsafeInt("LieferantID");
         lieferantenartikelID = rd.GetNullsafeInt("lieferantenartikelID");
         herstellerID = rd.GetNullsafeInt("HerstellerID");
         projektID = rd.GetNullsafeInt("ProjektID");
         menge = rd.GetDecimal("fpAbMenge");
         kundenArtikelnummer = rd.GetString("aKundenArtikelnummer");
         for (int i = 0; i < 6; i++)
            {
            preisliste[i] = rd.GetDecimal("fpPL" + (i + 1));
            }

         rabattTyp = RabattTyp.GetByID(rd.GetInt32("eRabattTyp"));
         wawiBereich = WaWiBereich.GetByID(rd.GetInt32("eWawiBereich"));
         wawiBereichStatic = wawiBereich;
         bemerkung = rd.GetString("aBemerkung");
         dateVon = rd.GetZephirDate("dateVon");
         dateBis = rd.GetZephirDate("dateBis");
          preisQuelle = rd.GetNullsafeInt("BelegNr");
          quellBelegTyp = (BelegeModul.BelegTyp) rd.GetNullsafeInt("BelegTyp");
          // The display strings from the view let the name getters work without loading the
          // related records.
          artikelbezeichnung = rd.GetString("artikelbez");
          zeichnungsnr = rd.GetString("zeichnungsnr");
          artikelnr = rd.GetString("artikelnr");

          artikelkategorienbezeichnung = rd.GetString("artikelkategorienbezeichnung");
          kundenbezeichnung = rd.GetString("kundenbez");
          kundenkategorienbezeichnung = rd.GetString("kundenkategorienbezeichnung");
          lieferantenbezeichnung = rd.GetString("lieferantenbez");
          herstellerbezeichnung = rd.GetString("herstellerbez");
          // The price list comes from the view, so Wert can select an entry without loading the
          // customer.
          kundenpreisliste = rd.GetNullsafeInt("kundenpreisliste");
          projektbezeichnung = rd.GetString("projektbezeichnung");
          Lieferzeit = WE.GetWertEinheit(rd, "lieferzeit");
          kalkulationsschemaID = rd.GetInt32("kalkulationsschemaID");
          währung = rd.GetNullsafeInt("WaehrungID");
          mMindestBestellwert = rd.GetDecimal(Tables.Rabatte.fpMinBestellwert.ColumnName);
         }

      /// <summary>
      /// Fixed-amount types get a "-" or "+" sign and the default currency from FBToolkit. Percent
      /// types get " %". Fixed prices use NKSMinAnzeige with the currency. Any other type throws
      /// ArgumentException. Example: RabattAbMenge with 3 gives "-" + Format.Einzelpreis(3) + " %".
      /// </summary>
      public static string WertFormat(decimal wert, RabattTyp typ)
         {
             if (typ == RabattTyp.NachlassFestAbMenge)
         return "-" + Format.Einzelpreis(wert) + FBToolkit.GetWährung();
             else if (typ == RabattTyp.AufschlagFestBisMenge)
         return "+" + Format.Einzelpreis(wert) + FBToolkit.GetWährung();
             else if (typ == RabattTyp.RabattAbMenge)
         return "-" + Format.Einzelpreis(wert) + " %";
             else if (typ == RabattTyp.AufschlagProzentBisMenge)
         return "+" + Format.Einzelpreis(wert) + " %";
             else if (typ == RabattTyp.FestpreisAbMenge || typ == RabattTyp.FestpreisBisMenge)
         return Format.NKSMinAnzeige(wert) + FBToolkit.GetWährung();
         else throw new ArgumentException(Sprachtools.Translate("unbekannter Rabatttyp"));
         }

      public static string WertFormat(decimal wert, RabattTyp typ, int währungsid)
         {
         // The currency is looked up before the ID is tested, so GetByID also runs when the
         // default currency is requested.
         WährungsModul.Währung w = WährungsModul.Währung.GetByID(währungsid);
         // A currency ID of 0 delegates to the default-currency overload. Every other ID appends
         // that currency's WKZ instead.
         if (währungsid == 0) //standard Währung
            return  WertFormat(wert, typ);
         else if (typ == RabattTyp.NachlassFestAbMenge)
            return "-" + Format.Einzelpreis(wert) + w.WKZ;
         else if (typ == RabattTyp.AufschlagFestBisMenge)
            return "+" + Format.Einzelpreis(wert) + w.WKZ;
         else if (typ == RabattTyp.RabattAbMenge)
            return "-" + Format.Einzelpreis(wert) + " %";
         else if (typ == RabattTyp.AufschlagProzentBisMenge)
            return "+" + Format.Einzelpreis(wert) + " %";
         else if (typ == RabattTyp.FestpreisAbMenge || typ == RabattTyp.FestpreisBisMenge)
            return Format.NKSMinAnzeige(wert) + w.WKZ;
         else throw new ArgumentException(Sprachtools.Translate("unbekannter rabatttyp"));
         }
      /// <summary>
      /// The three "ab" types show "&gt;=". Every other type, such as FestpreisBisMenge or the
      /// surcharge types, shows "&lt;=". Example: FestpreisBisMenge with 100 gives "&lt;= " +
      /// Format.Menge(100).
      /// </summary>
      public static string MengeFormat(decimal menge, RabattTyp typ)
         {
             if(typ == RabattTyp.NachlassFestAbMenge || typ == RabattTyp.RabattAbMenge || typ == RabattTyp.FestpreisAbMenge)
            return ">= " + Format.Menge(menge);
         else return "<= " + Format.Menge(menge);
         }

      public bool RabattTypMengeAb
      {
         // True for the same three types that MengeFormat shows with ">=".
         get { return this.rabattTyp == RabattTyp.NachlassFestAbMenge || this.rabattTyp == RabattTyp.RabattAbMenge || this.rabattTyp == RabattTyp.FestpreisAbMenge; }
      }

      /// <summary>
      /// Gibt <c>true</c> zurück, wenn sich der übergebene Rabatt vom aktuellen Rabatt unterscheidet und ein Löschen des übergebenen
      /// Rabatts somit nicht in Frage kommt.
      /// </summary>
      /// <param name="vergleich">Ein anderer Rabatt.</param>
      /// <returns></returns>
      public bool ReferenzLöschen(Rabatt vergleich)
      {
         // Compares quantity, currency, PreisPro and Wert. PreisPro and Wert may load the article,
         // catalog article or customer on either object, and Wert compares only the currently
         // selected price list, not all six.
         return this.menge != vergleich.Menge || this.währung != vergleich.Währung || PreisPro != vergleich.PreisPro || Wert != vergleich.Wert;
      }

      public bool IsGültig()
         {
         // The time comes from the database connection, so validity is checked against server
         // time.
         ZephirDate now = new ZephirDate(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
         // Both bounds are inclusive and a null bound is open. Example: dateVon null and dateBis
         // yesterday gives false, while dateBis today at the current time or later gives true.
         if (dateVon == null && dateBis == null)
            return true;
         else if (dateVon == null && dateBis != null && dateBis >= now)
            return true;
         else if (dateVon != null && dateBis == null && dateVon <= now)
            return true;
         else if (dateVon != null && dateBis != null && dateVon <= now && dateBis >= now)
            return true;
         else return false;
         }

      /// <summary>
      /// Same test against a time supplied by the caller, so many discounts can be checked against
      /// one instant without a database query each.
      /// </summary>
      public bool IsGültig(ZephirDate now)
      {
          if (dateVon == null && dateBis == null)
              return true;
          else if (dateVon == null && dateBis != null && dateBis >= now)
              return true;
          else if (dateVon != null && dateBis == null && dateVon <= now)
              return true;
          else if (dateVon != null && dateBis != null && dateVon <= now && dateBis >= now)
              return true;
          else return false;
      }
      /// <summary>
      /// Überträgt die Inhalte des angegebenen Datensatzes in diesen Datensatz, ohne dabei IDs, Fremdschlüssel
      /// oder Listenzugehörigkeit zu ändern. Dies wird bei "Speichern unter..." angewendet, um einen neuen Datensatz zu erzeugen.
      /// </summary>
      /// <param name="original">Ein Vorhandener Staffelpreis, dessen Werte genutzt werden sollen.</param>
      public void DatenKopieren(Rabatt original)
         {
         // Copies through the property setters so each ID follows its object. Reading the
         // original's getters may load those objects on the original. id, isNew, parent and the
         // view display strings of this object are left unchanged.
         this.techPosID = original.techPosID;
         Artikel = original.Artikel;
         Artikelgruppe = original.Artikelgruppe;
         Kunde = original.Kunde;
         Kundengruppe = original.Kundengruppe;
         Lieferant = original.Lieferant;
         Hersteller = original.Hersteller;
         Projekt = original.Projekt;
         Katalogartikel = original.Katalogartikel;
         this.kalkulationsschemaID = original.kalkulationsschemaID;
         // Takes the delivery time from the catalog article when there is one, otherwise from the
         // original discount.
         if (original.Katalogartikel != null)
            lieferzeit = original.Katalogartikel.Lieferzeit;
         else
            Lieferzeit = original.Lieferzeit;
         this.menge = original.Menge;
         for (int i = 0; i < 6; i++)
            {
            // The values are copied into this object's own array, so the two discounts do not
            // share price-list storage.
            this.preisliste[i] = original.Preisliste[i];
            }
         this.rabattTyp= original.RabattTyp;
         this.wawiBereich = original.WaWiBereich;
         this.bemerkung = original.Bemerkung;
         this.währung = original.Währung;
         dateVon = original.DateVon;
         dateBis = original.DateBis;
         // This runs after the Kunde setter, so the original's index, which may be -1, replaces
         // the one just taken from the customer.
         this.kundenpreisliste = original.kundenpreisliste;
         this.mMindestBestellwert = original.MindestBestellwert;
         this.kundenArtikelnummer = original.KundenArtikelnummer;
          this.quellBelegTyp = original.QuellBelegTyp;
          this.preisQuelle = original.PreisQuelle;
         }

      /// <summary>
      /// Daten aktualisieren (aus der Datenbank neu lesen)
      /// </summary>
      public void Refresh()
         {
         try
            {
            // Rereads the row for the current ID. A new, unsaved discount has no row and ends in
            // the not-found case.
            using(IDataReaderEx row = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM Rabatte WHERE RabattID = " + ID))
               {
               if (!row.Read())
                  throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der gesuchte Rabatt konnte in der Datenbank nicht gefunden werden."));
               this.techPosID = row.GetNullsafeInt("techPosID");
               artikelID = row.GetNullsafeInt("variantenID");
               artikelgruppeID = row.GetNullsafeInt("ArtikelKategorieID");
               kundenID = row.GetNullsafeInt("KundenID");
               kundengruppeID = row.GetNullsafeInt("KundenKategorieID");
               lieferantID = row.GetNullsafeInt("LieferantID");
               lieferantenartikelID = row.GetNullsafeInt("lieferantenartikelID");
               herstellerID = row.GetNullsafeInt("HerstellerID");
               projektID = row.GetNullsafeInt("ProjektID");
               // The cached objects are cleared so that the getters load the records for the
               // reread IDs. kundenpreisliste is reset for the same reason, and Wert looks it up
               // again.
               artikel = null;
               artikelgruppe = null;
               kunde = null;
               kundengruppe = null;
               lieferant = null;
               lieferantartikel = null;
               hersteller = null;
               projekt = null;
               kundenpreisliste = -1;
               menge = row.GetDecimal("fpAbMenge");
               kundenArtikelnummer = row.GetString("aKundenArtikelnummer");
               for (int i = 0; i < 6; i++)
                  {
                  this.preisliste[i] = row.GetDecimal("fpPL" + (i + 1));
                  }

               this.rabattTyp = RabattTyp.GetByID(row.GetInt32("eRabattTyp"));
               this.wawiBereich = WaWiBereich.GetByID(row.GetInt32("eWawiBereich"));
               wawiBereichStatic = wawiBereich;
               this.bemerkung = row.GetString("aBemerkung");
               dateVon = row.GetZephirDate("dateVon");
               dateBis = row.GetZephirDate("dateBis");
                preisQuelle = row.GetNullsafeInt("BelegNr");
                quellBelegTyp = (BelegeModul.BelegTyp) row.GetNullsafeInt("BelegTyp");
                Lieferzeit = WE.GetWertEinheit(row, "lieferzeit");
                kalkulationsschemaID = row.GetInt32("kalkulationsschemaID");
                währung = row.GetNullsafeInt("WaehrungID");
                mMindestBestellwert = row.GetDecimal(Tables.Rabatte.fpMinBestellwert.ColumnName);
             }
            }
         catch (Exception ex)
            {
            // Every failure, including the not-found case above, is rethrown as an
            // ApplicationException whose text contains only the original message.
            throw new ApplicationException("Fehler beim Auslesen des Rabattes: \n\n\r" + ex.Message);
            }
         }

      /// <summary>
      /// Speichert den Datensatz in der Datenbank in der Tabelle Rabatt.
      /// Dabei wird bestimmt, ob der Datensatz eingefügt oder aktualisiert wird.
      /// Ohne Warnmeldung über doppelte Einträge.
      /// </summary>
      public void SaveNoMultiWarning()
         {
         // Save(false) does not open its own transaction. A duplicate is found before anything is
         // written, so swallowing that one exception leaves the database unchanged, while any
         // other error propagates.
         try {
            this.Save(false);
         } catch (ZephirIllegalOperationException ex) {
            if (ex.Message != this.RabattBereitsVorhanden) {
               throw ex;
            }
         }
         }

        /// <summary>
        /// Writes the fields directly, with no validation, no duplicate query and no transaction.
        /// Price lists and delivery time are part of the single parameter array.
        /// </summary>
        public void ImportSave()
        {
            Parameter[] row = new Parameter[] { 
                                                new Parameter("techPosID", DB_Connection.NullsafeInt(this.techPosID)), 
                                                new Parameter("variantenID", DB_Connection.NullsafeInt(artikelID)),
                                                new Parameter("ArtikelKategorieID",  DB_Connection.NullsafeInt(this.artikelgruppeID)),
                                                new Parameter("KundenID", DB_Connection.NullsafeInt(this.kundenID)),
                                                new Parameter("KundenKategorieID",  DB_Connection.NullsafeInt(this.kundengruppeID)),
                                                new Parameter("LieferantID",  DB_Connection.NullsafeInt(this.lieferantID)),
                                                new Parameter("LieferantenartikelID",  DB_Connection.NullsafeInt(this.lieferantenartikelID)),
                                                new Parameter("HerstellerID",  DB_Connection.NullsafeInt(this.herstellerID)),
                                                new Parameter("ProjektID",  DB_Connection.NullsafeInt(this.projektID)),
                                                new Parameter("fpAbMenge", this.menge),
                                                new Parameter("dateVon", this.dateVon), 
                                                new Parameter("dateBis", this.dateBis),
                                                new Parameter("BelegNr", this.preisQuelle), 
                                                new Parameter("BelegTyp", this.quellBelegTyp), 
                                                new Parameter("eWaWiBereich", this.WaWiBereich),
                                                new Parameter("eRabattTyp", this.rabattTyp),
                                                new Parameter("aKundenArtikelnummer", this.kundenArtikelnummer),
                                                new Parameter("kalkulationsschemaID", kalkulationsschemaID), 
                                                new Parameter("aBemerkung", this.bemerkung), 
                                                new Parameter("fpPL1", this.preisliste[0]), 
                                                new Parameter("fpPL2", this.preisliste[1]), 
                                                new Parameter("fpPL3", this.preisliste[2]), 
                                                new Parameter("fpPL4", this.preisliste[3]),
                                                new Parameter("fpPL5", this.preisliste[4]),
                                                new Parameter("fpPL6", this.preisliste[5]),
                                                new Parameter("lieferzeit", this.Lieferzeit.Wert),
                                                new Parameter("lieferzeitWE", this.Lieferzeit.AktEinheit),
                                                new Parameter(Tables.Rabatte.fpMinBestellwert.ColumnName, this.mMindestBestellwert)
                                             };

            if (isNew)
            {

                // InsertValues_ID returns the generated key. Clearing isNew makes later saves
                // update this row instead of inserting again.
                id = Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID("rabatte", row);
                isNew = false;
            }
            else
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("rabatte", "rabattID=" + id, row);
            }
        }


      /// <summary>
      /// Speichert den Datensatz in der Datenbank in der Tabelle Rabatt.
      /// Dabei wird bestimmt, ob der Datensatz eingefügt oder aktualisiert wird.
      /// Mit Warnmeldung über doppelte Einträge.
      /// </summary>
      public void Save()
         {
         // The public Save always runs inside its own transaction.
         this.Save(true);
         }

      /// <summary>
      /// Runs in this order: validation checks, an optional transaction, a duplicate count over the
      /// key columns, insert or update with the key and value columns, and commit. Pass false only
      /// when no own transaction is wanted, as SaveNoMultiWarning does.
      /// </summary>
      private void Save(bool transact)
      {
         // Only Einkauf or Verkauf can be stored. A null area or the combined default is rejected.
         if(this.WaWiBereich == null || this.WaWiBereich == WaWiBereich.EinkaufUndVerkauf)
         {
            throw new ZephirIllegalOperationException();
         }

         if (this.WaWiBereich == WaWiBereich.Einkauf && this.Lieferant == null)
         {
            throw new ZephirIllegalOperationException(Sprachtools.Translate("Bei Einkaufsstaffelpreisen/Rabatten muß ein Lieferant hinterlegt sein."));
         }

         // A quantity of zero is allowed. Only negative thresholds are refused.
         if(Menge < 0)
         {
            throw new ZephirIllegalOperationException(Sprachtools.Translate("Staffelmenge darf nicht negativ sein."));
         }

         if(this.RabattTyp == null)
         {
            throw new ZephirIllegalOperationException(Sprachtools.Translate("Bitte geben Sie den Typ des Rabatts/Staffelpreises an."));
         }

         // A root customer category counts as no group, so a customer together with the root group
         // passes this check.
         if(Kunde != null && Kundengruppe != null && !Kundengruppe.IsRoot)
         {
            throw new ZephirIllegalOperationException(Sprachtools.Translate("Es darf nicht Kunde und Kundengruppe gleichzeitig festgelegt werden."));
         }

         // Same rule for article and article category, where a root category again counts as no
         // category.
         if(this.Artikel != null && Artikelgruppe != null && !Artikelgruppe.IsRoot)
         {
            throw new ZephirIllegalOperationException(Sprachtools.Translate("Es darf nicht Artikel und Artikelkategorie gleichzeitig festgelegt werden."));
         }

        if (this.MindestBestellwert < 0)
        {
            throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Mindestbestellwert darf nicht negativ sein."));
        }

         
         
         
         // All the reference checks below apply only when there is no valid technology position
         // ID. With one, they are skipped completely.
         if(!DatensatzToolkit.IsValidID(this.TechnologiePositionsID))
         {
            // && binds tighter than ||, so this means: neither catalog article nor article, or a
            // catalog article without an article. In that case a fixed price needs a non-root
            // article group. Example: FestpreisAbMenge for a customer only, with no article, is
            // rejected.
            if(this.Katalogartikel == null && this.Artikel == null ||
            this.Katalogartikel != null && this.Katalogartikel.Artikel == null)
            {
               if(Artikelgruppe == null || Artikelgruppe.IsRoot)
               {
                  if(this.RabattTyp.Equals(RabattTyp.FestpreisAbMenge) || this.RabattTyp.Equals(RabattTyp.FestpreisBisMenge))
                  {
                     throw new ZephirIllegalOperationException(Sprachtools.Translate("Festpreise dürfen nur für Artikel oder Artikelkategorien angegeben werden."));
                  }
               }
            }

            // Purchasing discounts also need a consistent combination of supplier, article and
            // catalog article.
            if(this.WaWiBereich.Equals(WaWiBereich.Einkauf))
            {
               // keinen Lieferantenartikel, aber einen Lieferanten und einen Artikel
               if(!DatensatzToolkit.IsValidID(this.lieferantenartikelID) && DatensatzToolkit.IsValidID(this.lieferantID) && DatensatzToolkit.IsValidID(this.artikelID))
               {
                  throw new ZephirIllegalOperationException(Sprachtools.Translate("Einkaufsstaffelpreise müssen zu einem Katalogartikel zugeordnet sein."));
               }

               // Katalogartikel aber ohne Lieferant und ohne Artikel
               if(DatensatzToolkit.IsValidID(this.lieferantenartikelID) && !DatensatzToolkit.IsValidID(this.lieferantID) && !DatensatzToolkit.IsValidID(this.artikelID))
               {
                  throw new ZephirIllegalOperationException(Sprachtools.Translate("Einem Katalogartikel zugeordnete Einkaufsstaffelpreise müssen zu einem Artikel und einem Lieferant zugeordnet sein."));
               }

               // Festpreise müssen zu einem Katalogartikel gehören
               if(!DatensatzToolkit.IsValidID(this.lieferantenartikelID))
               {
                  if(this.RabattTyp.Equals(RabattTyp.FestpreisAbMenge) || this.RabattTyp.Equals(RabattTyp.FestpreisBisMenge))
                  {
                     throw new ZephirIllegalOperationException(Sprachtools.Translate("Festpreise müssen einem Katalogartikel zugeordnet werden."));
                  }
               }

               // Prüfung der Korrektheit der Referenzierung
               if(DatensatzToolkit.IsValidID(this.lieferantenartikelID))
               {
                  // The catalog article's own article must match Artikel when Artikel is set, and
                  // its supplier ID must equal lieferantID.
                  if((this.Artikel != null && !DatensatzToolkit.Vergleich(this.Katalogartikel.Artikel, this.Artikel)) || this.Katalogartikel.LieferantenID != this.lieferantID)
                  {
                     string sArtikelnummer = "";
                     string sArtikelbezeichnung = "";
                     string sLieferantennummer = "";

                     // Each detail part is built in its own try, so a missing object leaves that
                     // part empty instead of replacing the validation message with another
                     // exception.
                     try
                     {
                        sArtikelnummer = "\r\nStammartikel: " + this.Artikel.Artikelnummer + " / " + this.artikel.Bezeichnung;
                     }
                     catch
                     {
                     }
                     
                     try
                     {
                        sArtikelbezeichnung = "\r\nKatalogartikel: " + this.Katalogartikel.Bestellnummer + " / " + this.Katalogartikel.Bezeichnung1;
                     }
                     catch
                     {
                     }

                     try
                     {
                        sLieferantennummer =
                           "\r\nLieferant: " + this.Katalogartikel.Lieferant.Nummer +
                           " / " + this.Katalogartikel.Lieferant.Firmenname;
                     }
                     catch
                     {
                     }

                     throw new ZephirIllegalOperationException(
                        Sprachtools.Translate(
                           "Der Staffelpreis ist ungültig. Es liegt eine fehlerhafte Zuordnung zum Katalogartikel oder dem Stammartikel vor.\r\n{0}{1}{2}",
                           sArtikelnummer,sArtikelbezeichnung,
                           sLieferantennummer));
                  }
               }
            }
         }

         

         // isOK becomes true only after the write and the optional commit. The finally block rolls
         // back in every other case, including the duplicate exception thrown inside the try.
         bool isOK = false;
         try
            {
              // die gesamte Sparechoperation wird zwischen Transaktionsklammern gesetzt, 
              // da möglicherweise mehr als ein SQL-Statement nötig ist.
              if(transact)
                Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

              // These key columns define sameness for the duplicate check. Remark, price lists and
              // delivery time are appended only afterwards and are not compared. Example: two
              // discounts with the same quantity 10, type, customer, dates and currency but
              // different fpPL1 still count as duplicates.
              Parameter[] row = new Parameter[] { 
                                                new Parameter("techPosID", DB_Connection.NullsafeInt(this.techPosID)), 
                                                new Parameter("variantenID", DB_Connection.NullsafeInt(artikelID)),
                                                new Parameter("ArtikelKategorieID",  DB_Connection.NullsafeInt(this.artikelgruppeID)),
                                                new Parameter("KundenID", DB_Connection.NullsafeInt(this.kundenID)),
                                                new Parameter("KundenKategorieID",  DB_Connection.NullsafeInt(this.kundengruppeID)),
                                                new Parameter("LieferantID",  DB_Connection.NullsafeInt(this.lieferantID)),
                                                new Parameter("LieferantenartikelID",  DB_Connection.NullsafeInt(this.lieferantenartikelID)),
                                                new Parameter("HerstellerID",  DB_Connection.NullsafeInt(this.herstellerID)),
                                                new Parameter("ProjektID",  DB_Connection.NullsafeInt(this.projektID)),
                                                new Parameter("fpAbMenge", this.menge),
                                                new Parameter("dateVon", this.dateVon), 
                                                new Parameter("dateBis", this.dateBis),
                                                new Parameter("BelegNr", this.preisQuelle), 
                                                new Parameter("BelegTyp", this.quellBelegTyp), 
                                                new Parameter("eWaWiBereich", this.WaWiBereich),
                                                new Parameter("eRabattTyp", this.rabattTyp),
                                                new Parameter("aKundenArtikelnummer", this.kundenArtikelnummer),
                                                new Parameter("kalkulationsschemaID", kalkulationsschemaID), 
                                                new Parameter("WaehrungID", this.währung),
                                                new Parameter(Tables.Rabatte.fpMinBestellwert.ColumnName, this.mMindestBestellwert)
                                             };

            string sTestVorhanden = "select count(*)"+
                                        "from rabatte where ";
            // Null parameters become "is null", and all others become "name = value" converted by
            // DbTools. The parts are joined with "and", and the final condition on rabattID closes
            // the chain.
            foreach (Parameter p in row)
            {
              if (p.odbcparm.Value == null || p.odbcparm.Value == DBNull.Value)
                sTestVorhanden += p.odbcparm.ParameterName + " is null and ";
              else
                sTestVorhanden += p.odbcparm.ParameterName + "=" + DbTools.ValueToDBValue(p.odbcparm.Value) + " and ";
            }
            // die eigene rabattid ausschliessen (gibt ja einen Treffer bei "Bearbeiten")
            sTestVorhanden += " rabattID!=" + ID;


            // Any count other than "0" counts as a duplicate.
            if (Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(sTestVorhanden) != "0")
            {
              throw new ZephirIllegalOperationException(RabattBereitsVorhanden);
            }
            else
            {
                // den Rest rechts dran hängen, die Inhalte dürfen geändert werden.
                ArrayList rowl = new ArrayList(row);
                // The value columns are added only after the duplicate test, so they are written
                // but do not take part in it.
                rowl.AddRange(new Parameter[] { 
                                                new Parameter("aBemerkung", this.bemerkung), 
                                                new Parameter("fpPL1", this.preisliste[0]), 
                                                new Parameter("fpPL2", this.preisliste[1]), 
                                                new Parameter("fpPL3", this.preisliste[2]), 
                                                new Parameter("fpPL4", this.preisliste[3]),
                                                new Parameter("fpPL5", this.preisliste[4]),
                                                new Parameter("fpPL6", this.preisliste[5]),
                                                new Parameter("lieferzeit", this.Lieferzeit.Wert),
                                                new Parameter("lieferzeitWE", this.Lieferzeit.AktEinheit)
                                                    });
                // Turned back into a Parameter array for the insert or update call.
                row = (Parameter[])rowl.ToArray(typeof(Parameter));
                // A new record is inserted and receives its generated ID. An existing record is
                // updated by rabattID.
                if (isNew)
                {

                    id = Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID("rabatte", row);
                    isNew = false;
                }
                else
                {
                    Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("rabatte", "rabattID=" + id, row);
                }
  
              if(transact)
                Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();

              isOK = true;

            }  // Ende Duplicate Prüfung

         }
         catch (ZephirDuplicateEntryException dup)
            {
              // A duplicate reported by the database layer is wrapped with a translated message
              // and keeps the original as inner exception.
              throw new ApplicationException(Sprachtools.Translate("Ein Rabatt mit diesen Werten ist bereits vorhanden."), dup);
            }
         finally
            {
              // Rolls back only a transaction this method opened itself.
              if(!isOK && transact)
                 Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
            }


         }

      /// <summary>
      /// Löscht diesen Datensatz.
      /// </summary>
      public void Delete()
         {
         // Deletes the row by ID and then removes the object from its parent's list. A parent is
         // set only by the collection-based constructors.
         Benutzerverwaltung.User.Current.Datenbankverbindung.DeleteRow("rabatte", "rabattID=" + id);
         parent.liste.Remove(this);
         }
      #endregion
      }
   }
