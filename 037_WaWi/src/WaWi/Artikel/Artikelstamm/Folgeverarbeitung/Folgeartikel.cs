/*
 * Represents one follow-up article rule attached to a parent article, with its quantity, unit
 * price, validity area, two thresholds and several flags, and reads and writes that rule as one
 * row of the folgeartikel table. The reader constructor unpacks the eVorschlagen column as a bit
 * field: the remainder modulo 4 becomes the FolgeartikelAnwendung, bit 4 sets KBS and bit 8 sets
 * LBS. Save packs them back the same way. The follow-up article itself is held by ID and loaded on
 * first access through FolgeArtikel. Save picks insert or update depending on IsNew.
 */
using System;
using System.Data;
using FiBuModul.Base;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Artikelstamm.Folgeverarbeitung
{
    public class Folgeartikel: FolgeverarbeitungsObjekt
    {
        /// <summary>
        /// While true, the Einzelpreis getter ignores the stored price and returns the follow-up
        /// article's first list price.
        /// </summary>
        private bool listenpreis = true;
        /// <summary>
        /// New rules start with a quantity of one; rows read from the database overwrite it from
        /// fpMenge.
        /// </summary>
        private decimal menge = Decimal.One;

        /// <summary>
        /// Cache for the article behind folgeArtikelID, filled lazily by the FolgeArtikel getter.
        /// </summary>
        private Artikel folgeArtikel;

        private FolgeartikelAnwendung fbaa;
        private bool kbs;
        private bool lbs;

        private bool mengeFixiert;
        private bool skontierbar;
        private decimal einzelpreis;

        /// <summary>
        /// Both thresholds are kept non-negative: the reader, the setters and Save all apply
        /// Math.Abs.
        /// </summary>
        private decimal oberSchwellenwert;
        private decimal unterschwellenwert;

        private int folgeArtikelID;
        private WaWiBereich gültigkeitsBereich = WaWiBereich.EinkaufUndVerkauf;

        //In den Konstruktoren wird auch der Typ des FVO initialisiert.
        public Folgeartikel(Artikel Artikel)
            : base(Artikel, FolgeverarbeitungsTyp.FolgeArtikel)
		{ }
		public Folgeartikel(Artikel Artikel, IDataReaderEx RD)
            : base(Artikel, FolgeverarbeitungsTyp.FolgeArtikel, RD.GetInt32("FolgeArtikel"))
		{
			// For example, eVorschlagen 13 decodes to 13 % 4 = 1 for the Anwendung, 13 & 4 = 4 so
			// KBS is true, and 13 & 8 = 8 so LBS is true.
			int num = RD.GetInt32("eVorschlagen");
            listenpreis = RD.GetBoolean("bListenpreis");
            skontierbar = RD.GetBoolean("bSkontierbar");
            mengeFixiert = RD.GetBoolean("bMengeFixiert");
			this.gültigkeitsBereich = WaWiBereich.GetByID(RD.GetInt32("eWaWiBereich"));
			try
			{
                this.fbaa = (FolgeartikelAnwendung)(num % 4);
			}
			catch
			{
			}
            this.kbs = ((num & 4) == 4);
            this.lbs = ((num & 8) == 8);
            // Negative stored thresholds come back positive, so -5 reads as 5.
            this.oberSchwellenwert = Math.Abs(RD.GetDecimal("fpSchwelleBis"));
            this.unterschwellenwert = Math.Abs(RD.GetDecimal("fpSchwelle"));
            this.menge = RD.GetDecimal("fpMenge");
            this.einzelpreis = RD.GetDecimal("fpEinzelpreis");

            // Only the ID is read here; the article object is loaded on the first FolgeArtikel
            // access.
            this.folgeArtikelID = RD.GetInt32("FolgeArtikelID");
		}
        //Simple-Properties

        public Artikel FolgeArtikel
        {
            get
            {
                // Loads only when the ID is valid and nothing is cached yet. Otherwise it returns
                // the cache, which stays null for an invalid ID.
                if (DatensatzToolkit.IsValidID(this.folgeArtikelID) &&
                    this.folgeArtikel == null)
                    this.folgeArtikel = Artikel.Load(this.folgeArtikelID);
                return this.folgeArtikel;
            }
            set
            {
                this.folgeArtikel = value;
                // Keeps the ID in step with the assigned article, so a later Save writes the new
                // reference.
                this.folgeArtikelID = DatensatzToolkit.GetNullSafeID(value);
            }
        }

        public FolgeartikelAnwendung FolgeartikelAnwendung
        {
            get { return fbaa; }
            set { fbaa = value; }
        }

        public WaWiBereich GültigkeitsBereich
        {
            get { return gültigkeitsBereich; }
            set { gültigkeitsBereich = value; }
        }

        public bool KBS
        {
            get { return kbs; }
            set { kbs = value; }
        }

        public bool LBS
        {
            get { return lbs; }
            set { lbs = value; }
        }

        public bool Listenpreis
        {
            get { return this.listenpreis; }
            set { this.listenpreis = value; }
        }

        public bool MengeFixiert
        {
            get { return this.mengeFixiert; }
            set { this.mengeFixiert = value; }
        }

        public bool Skontierbar
        {
            get { return this.skontierbar; }
            set { this.skontierbar = value; }
        }

        public decimal Einzelpreis
        {
            get
            {
                // Because Save reads this property, a rule with Listenpreis set stores the current
                // list price in fpEinzelpreis rather than the value last assigned.
                if (this.Listenpreis && this.FolgeArtikel != null)
                    return this.FolgeArtikel.PreisListe[0];
                else
                    return einzelpreis;
            }
            set { this.einzelpreis = value; }
        }

        public decimal Menge
        {
            get { return menge; }
            set { this.menge = value; }
        }

        public decimal OberSchwellenwert
        {
            get { return oberSchwellenwert; }
            // For example, assigning -12.5 stores 12.5.
            set { oberSchwellenwert = Math.Abs(value); }
        }

        public decimal UnterSchwellenwert
        {
            get { return unterschwellenwert; }
            set { unterschwellenwert = Math.Abs(value); }
        }
        //abstrakte Methoden

        public override string Beschreibung
        {
            // For example, Menge 2 gives "2", then the translated " mal ", then the follow-up
            // article's Bezeichnung. This access may trigger the lazy load.
            get { return Menge.ToString() + Sprachtools.Translate(" mal ") + FolgeArtikel.Bezeichnung; }
        }

        public override void Delete()
        {
            // Removes the row whose FolgeArtikel key equals this object's id.
            User.Current.Datenbankverbindung.DeleteRow("folgeartikel", "FolgeArtikel=" + id.ToString());
        }

        public override void Save()
        {
            // A rule cannot be stored without the article it belongs to.
            if (this.ParentArtikel == null)
                throw new ZephirIllegalOperationException();

            // The eVorschlagen value reverses the constructor's decoding. For example, Anwendung 2
            // with KBS true and LBS false gives 2 + 4 + 0 = 6, which reads back as 6 % 4 = 2 and 6
            // & 4 = 4.
            Parameter[] parameters = new Parameter[]{new Parameter("eTyp", FolgeverarbeitungsTyp.FolgeArtikel.ID),
                                                            new Parameter("bListenpreis", Listenpreis),
                                                            new Parameter("bSkontierbar", this.Skontierbar),
                                                            new Parameter("bMengeFixiert", this.MengeFixiert),
                                                            new Parameter("fpEinzelpreis", this.Einzelpreis),
                                                            new Parameter("eWaWiBereich", this.GültigkeitsBereich),
                                                            new Parameter("eVorschlagen", ((short)this.fbaa + (short)(this.kbs ? 4 : 0) + (short)(this.lbs ? 8 : 0))),
                                                            new Parameter("fpMenge", this.Menge),
                                                            new Parameter("FolgeArtikelID", this.FolgeArtikel),
                                                            new Parameter("ArtikelID", this.ParentArtikel),
                                                            new Parameter("fpSchwelleBis", Math.Abs(oberSchwellenwert)),
                                                           new Parameter("fpSchwelle", Math.Abs(unterschwellenwert))};
            // An insert assigns id from the generated key, and later updates and deletes match on
            // it.
            if (this.IsNew)
            {
                this.id = User.Current.Datenbankverbindung.InsertValues_ID("folgeartikel", parameters);
            }
            else
            {
                User.Current.Datenbankverbindung.UpdateValues("folgeartikel", "FolgeArtikel=" + id.ToString(), parameters);
            }
        }


    }
}
