/*
 * DummyRabatt keeps the data of one discount or price entry in memory and implements IDatabaseRow.
 * Each linked record (article, customer, supplier, catalog item) is held as an ID plus an object
 * that is loaded from that ID on first read, and each setter keeps the two in step. Prices sit in
 * a six-slot array, and Wert picks a slot from the price list of the customer that was set.
 * ArtikelfaktorenInfo holds conversion factors, per-unit quantities, units and currency for an
 * article or catalog item. DummyRabatt fetches one through Rabatt.ArtikelfaktorenInfo and caches
 * it.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using ArtikelModul;
using WaWi.Geschäftspartner;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Rabatte;

using WindowsControlLibrary;
using FiBuModul.Base;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Rabatte
{
	/// <summary>
	/// The linked-object fields stay null until their getter loads them, so code inside the class
	/// should read the properties, not the fields, unless a getter has just run.
	/// </summary>
	public class DummyRabatt: DatabaseLibrary.IDatabaseRow
	{
		#region instance-Attribute

		// Preis
		private Artikel artikel;
        private int artikelID;
        private ZephirDate dateBis;
        private ZephirDate dateVon;
        private Lieferantenkatalog lieferantartikel;
        private int lieferantenartikelID;
        private Kunden kunde;
        private int kundenID;
        private Lieferant lieferant;
        private int lieferantID;
        private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit lieferzeit;
        private decimal menge;
        private readonly decimal[] preisliste = new decimal[6];
        private RabattTyp rabattTyp = RabattTyp.FestpreisAbMenge;
        private int techPosID;
        private int währungID;
        private WaWiBereich wawiBereich = WaWiBereich.EinkaufUndVerkauf;
        private decimal mMindestBestellwert;
        
        // kundenrabatt
        private int kundenpreisliste = -1;
		#endregion

		#region interfaces
		#region IRabatt Members
        public Artikel Artikel
        {
            get
            {
                // Lazy load: the article is read only when nothing is cached and the stored ID
                // passes IsValidID. Later reads return the cached object until the setter or
                // VariantenID replaces it.
                if(this.artikel == null && DatensatzToolkit.IsValidID(artikelID))
                {
                    this.artikel = Artikel.Load(artikelID);
                }

                return this.artikel;
            }
            set
            {
                this.artikel = value;
                // The ID is taken from the assigned object, so assigning null also resets
                // artikelID through GetNullSafeID.
                this.artikelID = DatensatzToolkit.GetNullSafeID(value);
            }
        }

       public int ArtikelID
        {
            get { return artikelID; }
        }

        public DatabaseLibrary.ZephirDate DateBis
        {
            get { return dateBis; }
            set { dateBis = value; }
        }

        public DatabaseLibrary.ZephirDate DateVon
        {
            get { return dateVon; }
            set { dateVon = value; }
        }

        public string Einheit
        {
            get 
            {
                // The Katalogartikel getter fills lieferantartikel as a side effect, which is why
                // the next line can read the field directly. A catalog item takes precedence over
                // the article, and with neither the result is an empty string.
                if(this.Katalogartikel != null)
                {
                    return this.lieferantartikel.WaWiEinheit.Bezeichnung;
                }
                else if(this.Artikel != null)
                {
                    return this.artikel.BasisArtikel.EKEinheit;
                }
                else
                {
                    return "";
                }
            }
        }

        public int ID
        {
            // Returns -1 whatever IDs or prices are set.
            get { return -1; }
        }

        public int KatalogartikelID
        {
            get { return lieferantenartikelID; }
        }

        public Kunden Kunde
        {
            get 
            {
                if(this.kunde == null && DatensatzToolkit.IsValidID(kundenID))
                {
                    this.kunde = new Kunden(kundenID);
                }

                return this.kunde;
            }
            set
            {
                kunde = value;
                kundenID = DatensatzToolkit.GetNullSafeID(value);
                // The customer's Preisliste is copied here, and only here, into the slot index
                // that Wert uses later. A customer that is only loaded lazily from kundenID does
                // not update that index.
                if( kunde != null )
                {
                    kundenpreisliste = kunde.Preisliste;
                }
                else
                {
                    kundenpreisliste = -1;
                }
            }
        }

        public Lieferant Lieferant
        {
            get
            {
                if(this.lieferant == null && DatensatzToolkit.IsValidID(lieferantID))
                {
                    this.lieferant = new Lieferant(lieferantID);
                }

                return this.lieferant;
            }
            set
            {
                this.lieferant = value;
                this.lieferantID = DatensatzToolkit.GetNullSafeID(value);
            }
        }

        public Lieferantenkatalog Katalogartikel
        {
            get 
            { 
                if(this.lieferantartikel == null && DatensatzToolkit.IsValidID(lieferantenartikelID))
                {
                    this.lieferantartikel = new Lieferantenkatalog(lieferantenartikelID);
                }

                return this.lieferantartikel;
            }
            set 
            {
                lieferantartikel = value;
                lieferantenartikelID = DatensatzToolkit.GetNullSafeID(value);
            }
        }

        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Lieferzeit
        {
            get { return lieferzeit; }
            set { lieferzeit = value; }
        }

        public decimal Menge
        {
            get { return menge; }
            set { menge = value; }
        }

        /// <summary>
        /// Returns the array itself rather than a copy, so writes through it change this object's
        /// prices.
        /// </summary>
        public decimal[] Preisliste
        {
            get { return preisliste; }
        }

        public decimal PreisPro
        {
            get
            {
                if(this.Katalogartikel != null)
                {
                    return this.lieferantartikel.MengeProPreis;
                }
                else if(this.Artikel != null)
                {
                    // In the Verkauf area the article's VKMenge is used. Any other area, including
                    // the default EinkaufUndVerkauf, uses EKMenge. If there is neither a catalog
                    // item nor an article, the price refers to 1 unit.
                    return (wawiBereich == WaWiBereich.Verkauf)?artikel.BasisArtikel.VKMenge:artikel.BasisArtikel.EKMenge;
                }
                return 1;
            }
        }
        
        public RabattTyp RabattTyp
        {
            get { return rabattTyp; }
            set { rabattTyp = value; }
        }

        public bool RabattTypMengeAb
        {
            // True for the three types that apply from a quantity on (fixed discount, percentage
            // discount, fixed price). Any other RabattTyp gives false.
            get { return rabattTyp == RabattTyp.NachlassFestAbMenge ||
						rabattTyp == RabattTyp.RabattAbMenge ||
						rabattTyp == RabattTyp.FestpreisAbMenge;}
        }

        public int TechnologiePositionsID
        {
            get { return techPosID; }
            set { techPosID = value; }
        }

        public int VariantenID
        {
            set 
            { 
                // Sets the article ID directly and drops the cached article, so the next Artikel
                // read loads the new one. The cached ArtikelfaktorenInfo is not cleared, so call
                // ArtikelfaktorenInfo(true) afterwards to refresh it.
                this.artikelID = value;
                this.artikel = null;
            }
        }

        public int Währung
        {
            get { return währungID; }
            set { währungID = value; }
        }

        public FiBuModul.Base.WaWiBereich WaWiBereich
        {
            get { return wawiBereich; }
            set { wawiBereich = value; }
        }

        public decimal Wert
        {
            get
            {
                if(DatensatzToolkit.IsValidID(kundenID))
                {
                    // With a valid customer ID, the slot is the customer's price list as captured
                    // by the Kunde setter. For example, a customer with Preisliste 2 reads
                    // preisliste[2]. Without a valid customer ID, slot 0 is used.
                    return preisliste[kundenpreisliste];
                }
                return preisliste[0];
            }
            set
            {
                // Writing Wert overwrites all six slots. Setting Wert = 10 leaves every price list
                // at 10, so per-list prices must be written through Preisliste after this.
                for(int i=0; i<preisliste.Length; i++)
                {
                    preisliste[i] = value; 
                }
            }
        }

        public decimal MindestBestellwert
        {
            get { return mMindestBestellwert; }
            set { mMindestBestellwert = value; }
        }
		#endregion
		#endregion
        public override int GetHashCode()
        {
            // The hash combines quantity, discount type and the article, catalog item, customer
            // and supplier IDs, but not dates or prices. Changing any of these fields changes the
            // hash, so the object should not be changed while it sits in a hash-based collection.
            return Rabatt.GetHash(menge, rabattTyp, artikelID, lieferantenartikelID, kundenID, lieferantID);
        }

        private ArtikelfaktorenInfo artikelfaktorenInfo;
        public ArtikelfaktorenInfo ArtikelfaktorenInfo(bool neuLaden)
        {
            // The info is computed from the current catalog-item and article IDs on first use or
            // when neuLaden is true. Otherwise the earlier result is returned even if those IDs
            // have changed since.
            if (neuLaden || artikelfaktorenInfo == null)
            {
                artikelfaktorenInfo = Rabatt.ArtikelfaktorenInfo(lieferantenartikelID, artikelID);
            }
            return artikelfaktorenInfo;
        }
    }


    public class ArtikelfaktorenInfo {
        #region Attribute
        
        public string NummerUndBezeichnung = "";
		public string EinheitKat = "Stück";
		public string EinheitEkStamm = "Stück";
		public string EinheitVkStamm = "Stück";
        /// <summary>
        /// These defaults are evaluated for each new instance, so every instance starts with its
        /// own unit and delivery-time objects.
        /// </summary>
        public WindowsControlLibrary.SpecialControls.Einheiten.Einheit EinheitPPS = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(32);
		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Lieferzeit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(0,WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(14));
		
        private decimal faktorEkZuVkKatZurAnzeige = 1;
		/// <summary>
		/// Faktoren, um Preise der lieferantenspezifischen Artikelkatalogpositionen in die gewünschten Werteinheiten umzurechenen.
		/// Die Bruttowährung des Preises, wie sie vom Lieferanten übermittelt wird, wird berücksichtigt.
		/// Die Einheitenumrechnung des Lieferantenkataloges wird nicht berücksichtigt.
		/// </summary>
        public Decimal FaktorEkZuVkKatZurAnzeige{
			get{
                // A zero or negative stored factor reads back as 1. For example, after setting -2
                // the getter returns 1, so a multiplication with it never zeroes or flips a price.
                // The other four factors behave the same way.
                return (faktorEkZuVkKatZurAnzeige <= 0)? 1:faktorEkZuVkKatZurAnzeige;
			}
			set{faktorEkZuVkKatZurAnzeige = value;}
		}
        private decimal faktorEkZuVkKatZurBerechnung = 1;
		/// <summary>
		/// Faktoren, um Preise der lieferantenspezifischen Artikelkatalogpositionen in die gewünschten Werteinheiten umzurechenen.
		/// Die Bruttowährung des Preises, wie sie vom Lieferanten übermittelt wird, wird berücksichtigt.
		/// Die Einheitenumrechnung des Lieferantenkataloges wird ebenfalls berücksichtigt.
		/// </summary>
        public decimal FaktorEkZuVkKatZurBerechnung{
			get{
                return (faktorEkZuVkKatZurBerechnung <= 0)?1:faktorEkZuVkKatZurBerechnung;
			}
			set{faktorEkZuVkKatZurBerechnung = value;}
		}
		
        private decimal faktorEkZuVkStammZurAnzeige = 1;
		/// <summary>
		/// Faktoren, um Preise der Stammdaten in die gewünschten Werteinheiten umzurechenen.
		/// Die Bruttowährung des Preises, wie sie vom Lieferanten übermittelt wird, wird berücksichtigt.
		/// Die Einheitenumrechnung der Stammdaten wird nicht berücksichtigt.
		/// </summary>
        public decimal FaktorEkZuVkStammZurAnzeige{
			get{
                return (faktorEkZuVkStammZurAnzeige <= 0)?1:faktorEkZuVkStammZurAnzeige;
			}
			set{faktorEkZuVkStammZurAnzeige = value;}
		}
        private decimal faktorEkZuVkStammZurBerechnung = 1;
		/// <summary>
		/// Faktoren, um Preise der Stammdaten in die gewünschten Werteinheiten umzurechenen.
		/// Die Bruttowährung des Preises, wie sie vom Lieferanten übermittelt wird, wird berücksichtigt.
		/// Die Einheitenumrechnung der Stammdaten wird ebenfalls berücksichtigt.
		/// </summary>
        public decimal FaktorEkZuVkStammZurBerechnung{
			get{
                return (faktorEkZuVkStammZurBerechnung <= 0 )?1:faktorEkZuVkStammZurBerechnung;
			}
			set{faktorEkZuVkStammZurBerechnung = value;}
		}
		
        private decimal faktorVkZuPPS = 1;
		/// <summary>
		/// Faktor, um den Verkaufsstammpreis in die PPS_Preiseinheit umzurechnen.
		/// Einheiten und Währungen werden entsprechend berücksichtigt.
		/// </summary>
        public decimal FaktorVkZuPPS{
			get{
                return (faktorVkZuPPS <= 0)?1:faktorVkZuPPS;
			}
			set{faktorVkZuPPS = value;}
		}
		
		// Die neueren Namen (EK zu Lager, Lager zu PPS) derselben Faktoren, wie WaWi.Artikel sie nennt.
		public decimal FaktorEkZuLagerKatZurAnzeige { get { return FaktorEkZuVkKatZurAnzeige; } set { FaktorEkZuVkKatZurAnzeige = value; } }
		/// <summary>
		/// These aliases go through the public properties above, so they share the same backing
		/// fields and the same fallback to 1.
		/// </summary>
		public decimal FaktorEkZuLagerKatZurBerechnung { get { return FaktorEkZuVkKatZurBerechnung; } set { FaktorEkZuVkKatZurBerechnung = value; } }
		public decimal FaktorEkZuLagerStammZurAnzeige { get { return FaktorEkZuVkStammZurAnzeige; } set { FaktorEkZuVkStammZurAnzeige = value; } }
		public decimal FaktorEkZuLagerStammZurBerechnung { get { return FaktorEkZuVkStammZurBerechnung; } set { FaktorEkZuVkStammZurBerechnung = value; } }
		public decimal FaktorLagerZuPPS { get { return FaktorVkZuPPS; } set { FaktorVkZuPPS = value; } }

		public Decimal PreisEkKatInKW = 0;
        private decimal preisProKat = 1;
		/// <summary>
		/// Der Preis dieses Lieferantenkatalogartikels.
		/// </summary>
        public decimal PreisProKat{
			get{
                // Only exactly 0 is replaced by 1 here, unlike the factors: a stored -3 is
                // returned as -3. The two stock properties below follow the same rule.
                return(preisProKat == 0)?1:preisProKat;
			}
			set{preisProKat = value;}
		}
        private decimal preisProEkStamm = 1;
		/// <summary>
		/// Der Preis des mit diesem Artikel verknüpften Artikelstammes.
		/// </summary>
        public decimal PreisProEkStamm {
			get{
                return (preisProEkStamm == 0)?1:preisProEkStamm;
			}
            set { preisProEkStamm = value; }
		}
        private decimal preisProVkStamm = 1;
		/// <summary>
		/// Der Verkaufsstammpreis des mit diesem Artikel verknüpften Artikelstammes.
		/// </summary>
        public decimal PreisProVkStamm {
			get{
                return (preisProVkStamm == 0)?1:preisProVkStamm;
			}
            set { preisProVkStamm = value; }
		}
		public Decimal PreisEkStammInMW = 0;
		public int VariantenID = 0;
		public int KatalogartikelID = 0;
		
        /// <summary>
        /// The initial value is the currency of the current user's client at the moment of
        /// construction.
        /// </summary>
        private WährungsModul.Währung währungKat = Benutzerverwaltung.User.Current.Mandant.Währung;
		/// <summary>
		/// Die Währung, welche angezeigt werden soll.
		/// Dieses sind Netto/Brutto-Preise in der entsprechenden Währung.
		/// </summary>
		public WährungsModul.Währung WährungKat{
			get{
                // If the currency is set to null, the getter falls back to the client's currency
                // as it is at the time of reading.
                return (währungKat != null) ? währungKat : Benutzerverwaltung.User.Current.Mandant.Währung;
			}
			set{währungKat = value;}
		}
		/// <summary>
		/// True, wenn die Währung dieses Artikels sich von der des Mandanten unterscheidet.
		/// </summary>
		public Boolean Fremdwährung {
			get{
                // Reads the field, not WährungKat, so a null currency counts as not foreign.
                // Otherwise the check compares currency IDs with the current client's currency.
                return (währungKat != null) && (währungKat.ID != Benutzerverwaltung.User.Current.Mandant.Währung.ID);
			}
		}
        #endregion
    }
}
