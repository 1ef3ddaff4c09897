/*
 * Represents one production proposal row of the table BedarfsListe, with its article, supplier,
 * catalog item, customer, storage location, quantity, prices and a snapshot of stock figures. One
 * constructor creates an unsaved proposal at the default storage location; the other loads a
 * stored row by ID, resolves the linked objects through their property setters and refreshes the
 * stock figures. Article, supplier and catalog item load lazily from their IDs, and the article
 * also fills the cached PPS unit and conversion factor. Save writes the row inside a transaction,
 * while Delete removes it. BestellMengenVorschlag combines the caller-filled order and reservation
 * lists with the stock figures, using the algorithm held in alg.
 */
using WindowsControlLibrary.Base;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WaWi.Geschäftspartner;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lieferantenkatalog;
using ArtikelModul;
using WindowsControlLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Two instances count as equal when they share article and storage location (see Equals and
	/// GetHashCode).
	/// </summary>
	public class ProduktionsvorschlagPPS : IDatabaseRow
	{
		User User;
        DB_Connection dbConn;
		private int id;
		bool permanent;
		/// <summary>
		/// True once a BedarfsListe row exists for id; it is set by the loading constructor and by
		/// Save, and cleared by Delete.
		/// </summary>
		bool inDbAngelegt;
		/// <summary>
		/// Only the creating constructor sets this, and Save uses it to decide whether Insert must
		/// run first.
		/// </summary>
		bool isnew;
		public bool TemporärMarkiert;
		public bool Ausgegraut;

		/// <summary>
		/// Filled by UpdateLagerInformationen from LagerVariante, or zeroed when no stock data
		/// applies.
		/// </summary>
		public decimal Bestellt, Verfügt, Reserviert, Produziert;
		public decimal NormBestand, Bestand, MinBestand, MaxBestand;		
		public WertEinheit InProduktion;
		public WertEinheit InProduktionEingesteuert;
		public WertEinheit NettoBestand;
		public LagerInfo LagerInfo;

		public string Bemerkungen;
		/// <summary>
		/// New proposals start at quantity 1, and the loading constructor overwrites it with
		/// fpMenge.
		/// </summary>
		public decimal Menge=1;
		public WertEinheit ProduktionMenge;
		public Einheit Einheit;
		public Kunden Kunde;
		public FenvitoDate Lieferfrist;

		public LagerPlatz Lager;
		public decimal EKP;
		public decimal Rabatt;
        /// <summary>
        /// Cache for PPSEinheit and FaktorVkZuPPS, and artikelEinheitGeladen marks it valid; it is
        /// filled from the article, from SetArtikelEinheit or from ArtikelEinheitLaden.
        /// </summary>
        decimal faktorVkZuPPS;
        Einheit ppsEinheit;
        bool artikelEinheitGeladen;

        

		public bool PreisanfrageErstellt;
		
		public PPS.Fertigungsaufträge.PPSArtikelBedarfsAlgorithmus PPSArtikelBedarfsAlgorithmus
		{
			get{ return alg; }
			set{ alg = value; }
		}

		/// <summary>
		/// NullBestand falls to the else branch of BestellMengenVorschlag, where only Bestand is
		/// subtracted.
		/// </summary>
		private PPS.Fertigungsaufträge.PPSArtikelBedarfsAlgorithmus alg = PPSArtikelBedarfsAlgorithmus.NullBestand;

		public string Artikelnummer;
		public string Zeichnungsnummer;

		public string Lieferantenbez;

		public int ArtikelID;
		WaWi.Artikel.Artikelstamm.Artikel artikel;
		public WaWi.Artikel.Artikelstamm.Artikel Artikel
		{
			get
			{
				// Loads once for a valid ID and fills the unit cache from BasisArtikel as well, so
				// later PPSEinheit reads need no extra query.
				if(DatensatzToolkit.IsValidID(ArtikelID) && artikel == null)
				{
					artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(ArtikelID);
                    artikelEinheitGeladen = true;
                    ppsEinheit = artikel.BasisArtikel.PPSEinheit;
                    faktorVkZuPPS = artikel.BasisArtikel.FaktorLagerZuPPS;
				}
				return artikel;
			}
			set
			{
				// Keeps ArtikelID in step with the object, and a null value clears the cache flag
				// so the next unit access runs ArtikelEinheitLaden.
				ArtikelID = DatensatzToolkit.GetNullSafeID(value);
				artikel = value;
				if (value != null)
				{
					Artikelnummer = value.Artikelnummer;
                    artikelEinheitGeladen = true;
                    ppsEinheit = artikel.BasisArtikel.PPSEinheit;
                    faktorVkZuPPS = artikel.BasisArtikel.FaktorLagerZuPPS;
				}
                else
                {
                    artikelEinheitGeladen = false;
                }
			}
		}

        public Einheit PPSEinheit
        {
            get
            {
               if (!artikelEinheitGeladen)
               {
                    ArtikelEinheitLaden();                           
               }
               return ppsEinheit;
            }
        }

        public decimal FaktorVkZuPPS
        {
            get
            {
                if (!artikelEinheitGeladen)
                {
                    ArtikelEinheitLaden();
                }
                return faktorVkZuPPS;
            }
        }


        /// <summary>
        /// Example: 5 units with FaktorVkZuPPS 2.5 give 12.5 in the PPS unit.
        /// </summary>
        public decimal VkEinheitZuPpsEinheit(decimal mengeVkEinheit)
        {
            return mengeVkEinheit*FaktorVkZuPPS;
        }

        /// <summary>
        /// The flag is set first, so a lookup that finds nothing is not repeated. ArtikelID is a
        /// variant ID, which is why varianten is joined to basisartikel. With ArtikelID 0 or no
        /// matching row, the factor becomes 1 and the unit null.
        /// </summary>
        private void ArtikelEinheitLaden()
        {
            artikelEinheitGeladen = true;
            if (ArtikelID != 0)
            {
                using (IDataReaderEx r = dbConn.getResultReaderEx("SELECT b.fpFaktorVKzuPPS, b.PPSEinheitID FROM basisartikel b JOIN varianten v ON b.basisartikelid = v.basisartikelid WHERE variantenid = " + ArtikelID))
                {
                    if (r.Read())
                    {
                        faktorVkZuPPS = r.GetDecimal("fpFaktorVKzuPPS");
                        ppsEinheit = EinheitenTabelle.GetEinheitByID(r.GetNullsafeInt("PPSEinheitID"));
                        return;
                    }
                }
            }
            faktorVkZuPPS = 1;
            ppsEinheit = null;
        }


        /// <summary>
        /// Lets a caller that already knows the unit data skip both the article load and the query.
        /// </summary>
        public void SetArtikelEinheit(Einheit ppsEinheit, decimal faktorVkZuPPS)
        {
            this.faktorVkZuPPS = faktorVkZuPPS;
            this.ppsEinheit = ppsEinheit;
            artikelEinheitGeladen = true;
        }
		public string Bez1;
		public string Bez2;

		public int LieferantID;
		Lieferant lieferant;
		public Lieferant Lieferant
		{
			get
			{
				// Lieferantenbez is copied only on this lazy load, not when the supplier is
				// assigned through the setter.
				if(DatensatzToolkit.IsValidID(LieferantID) && lieferant == null)
				{
					lieferant = new Lieferant(LieferantID);
					Lieferantenbez = lieferant.FirmBez1;
				}
				return lieferant;
			}
			set
			{
				LieferantID = DatensatzToolkit.GetNullSafeID(value);
				lieferant = value;
			}
		}

		public int LieferantenartikelID;
		Lieferantenkatalog lieferantenartikel;
		public Lieferantenkatalog Lieferantenartikel
		{
			get
			{
				if(DatensatzToolkit.IsValidID(LieferantenartikelID) && lieferantenartikel == null)
				{
					lieferantenartikel = new Lieferantenkatalog(LieferantenartikelID);
				}
				return lieferantenartikel;
			}
			set
			{
				LieferantenartikelID = DatensatzToolkit.GetNullSafeID(value);
				lieferantenartikel = value;
				// Overwrites Artikelnummer with the catalog order number, so whichever of Artikel
				// or Lieferantenartikel is set last decides the number.
				if (value != null)
				{
					Artikelnummer = value.Bestellnummer;
				}
			}
		}

		public bool Permanent
		{
			get { return permanent; }
			set { permanent = value; }
		}

		/// <summary>
		/// Konstruktor erzeugt einen neuen Bedarfsvorschlag
		/// </summary>
		/// <param name="permanent">wenn false wird die erzeugte Instanz nocht nicht verwendet und deshalb nicht gespeichert</param>
		public ProduktionsvorschlagPPS(bool permanent)
		{
			// id stays 0 until Save calls Insert.
			User = User.Current;
			dbConn = User.Datenbankverbindung;
			this.permanent = permanent;
			Ausgegraut = false;
			isnew = true;

			LagerEinrichtung leis = LagerEinrichtung.GetEinrichtung();
			Lager = leis.Standardlager;
		}

		/// <summary>
		/// Konstruktor lädt einen bestehenden Bedarfsvorschlag aus der Datenbank
		/// </summary>
		/// <param name="id"></param>
		public ProduktionsvorschlagPPS(int id)
		{
			User = User.Current;
			dbConn = User.Datenbankverbindung;
			permanent = true;
			
			this.id = id;
			int artID, lieferantID, kundenID;

			
			// ID returns the id assigned just above, and a missing row aborts construction with a
			// translated InvalidOperationException.
			using (IDataReaderEx r = dbConn.getResultReaderEx("select * from BedarfsListe where BedarfsListeID=" + ID))
			{
				if (!r.Read())
				{
					throw new InvalidOperationException(Sprachtools.Translate("Position nicht in Datenbank vorhanden"));	
				}
				artID = DB_Connection.DBToInt(r["VariantenID"]);		
				lieferantID = DB_Connection.DBToInt(r["LieferantID"]);
				LieferantenartikelID = r.GetNullsafeInt("LieferantenartikelstammID");		
				kundenID = DB_Connection.DBToInt(r["KundenID"]);		
				Menge = r.GetDecimal("fpMenge");
				EKP = r.GetDecimal("fpEKP");
				Rabatt = r.GetDecimal("fpRabatt");
				Bemerkungen = r.GetString("aBemerkungen");
				Lieferfrist = r.GetFenvitoDate("dateLieferfrist");
				Lager = LagerManager.GetLagerPlatz(r.GetInt32("LagerplatzID"));
				PreisanfrageErstellt = r.GetBoolean("bPreisanfrageErstellt");

				Bez1 = r.GetString("aBez1");
				Bez2 = r.GetString("aBez2");
			}
			// A value of -1 is taken to mean no linked record. Objects are assigned through the
			// property setters, so the Artikel setter also sets Artikelnummer and the unit cache.
			if (lieferantID != -1)
			{
				Lieferant = new Lieferant(lieferantID);
			}

			if (artID != -1)
			{
				Artikel = Artikel.Load(artID);
			}

			if (kundenID != -1)
			{
				Kunde = new Kunden(kundenID);
			}

			// Without an article, the stock fields keep their default of 0.
			if (Artikel != null)
				this.UpdateLagerInformationen();

			// A free-text position with neither catalog item nor article gets "*" as article
			// number.
			if (!DatensatzToolkit.IsValidID(LieferantenartikelID) && !DatensatzToolkit.IsValidID(ArtikelID))
				Artikelnummer = "*";

			inDbAngelegt=true;
			Ausgegraut = false;
		}
		public string BgKundenBezeichner = "";
		public string BgBelegBezeichner = "";
		/// <summary>
		/// Uses the sums of the Aufträge and Bestellungen lists, not the Verfügt and Bestellt
		/// fields. Example: reservations 30 and orders 10 give 20; with MinBestand 15 and Bestand
		/// 12, MinBestand yields 23, NormBestand with norm 25 yields 20+25-12=33, and any other
		/// algorithm yields 20-12=8. The result may be negative.
		/// </summary>
		public decimal BestellMengenVorschlag
		{
			get
			{
				decimal verfügt = 0;
				decimal bestellt = 0;
				foreach (ArtikelBestandsbedingung a in Aufträge)
				{
					verfügt += a.Menge;
				}
				foreach (ArtikelBestandsbedingung a in Bestellungen)
				{
					bestellt += a.Menge;
				}

				decimal bedarf = verfügt - bestellt;
				if (alg == PPS.Fertigungsaufträge.PPSArtikelBedarfsAlgorithmus.MinBestand)
				{
					bedarf = bedarf + MinBestand-Bestand;
				}
				else if (alg == PPS.Fertigungsaufträge.PPSArtikelBedarfsAlgorithmus.NormBestand)
				{
					bedarf = bedarf + Math.Max(MinBestand, NormBestand)-Bestand;
				}
				else
                {
					bedarf = bedarf - Bestand;
				}
				return bedarf;
			}
		}

		/// <summary>
		/// Creates only the key row. Save fills the columns right after, inside the same
		/// transaction.
		/// </summary>
		private void Insert()
		{
			id = dbConn.NextAvailableID("BedarfsListe", "BedarfsListeID");
			dbConn.nonquery("insert into BedarfsListe (BedarfsListeID) values(" + ID + ")");
		}

		/// <summary>
		/// Both lists start empty and are filled by callers through the getters, which return the
		/// lists themselves.
		/// </summary>
		List<ArtikelBestandsbedingung> bestellungen = new List<ArtikelBestandsbedingung>();

		List<ArtikelBestandsbedingung> aufträge = new List<ArtikelBestandsbedingung>();

		public List<ArtikelBestandsbedingung> Bestellungen
		{
			get { return bestellungen; }
		}

		public List<ArtikelBestandsbedingung> Aufträge
		{
			get { return aufträge; }
		}

		public decimal BestelltMenge
		{
			get
			{
				decimal menge=0;
				foreach (ArtikelBestandsbedingung abb in Bestellungen)
				{
					menge += abb.Menge;
				}
				return menge;
			}
		}

		public decimal VerfügtMenge
		{
			get
			{
				decimal menge=0;
				foreach (ArtikelBestandsbedingung abb in Aufträge)
				{
					menge += abb.Menge;
				}
				return menge;
			}
		}

		public int ID
		{
			get
			{
				return id;
			}
		}

		public void Save()
		{
			// A non-permanent proposal is never written, and if it was stored before, its row is
			// removed.
			if (!Permanent)
			{
				if (inDbAngelegt)
					Delete();
				return;
			}
			try
			{
				User.Datenbankverbindung.BeginTransaction();
				if (isnew)
				{
					Insert();
				}
				// Reading Artikel, Lieferant and Lieferantenartikel here can trigger their lazy
				// loads.
				dbConn.UpdateValues("BedarfsListe", "BedarfsListeID=" + ID,
					new Parameter("VariantenID", Artikel),
					new Parameter("LieferantenartikelstammID", Lieferantenartikel),
					new Parameter("aBemerkungen", Bemerkungen),
					new Parameter("fpMenge", Menge),
					new Parameter("fpEKP", EKP),
					new Parameter("fpRabatt", Rabatt),
					new Parameter("LieferantID", Lieferant),
					new Parameter("dateLieferfrist", Lieferfrist),
					new Parameter("LagerplatzID", Lager),
					new Parameter("bPreisanfrageErstellt", PreisanfrageErstellt),
					new Parameter("aBez1", Bez1),
					new Parameter("aBez2", Bez2));
				User.Datenbankverbindung.Commit();
				// The flags change only after Commit. After a rollback, isnew stays true, so the
				// next Save inserts again with a fresh ID.
				isnew = false;
				inDbAngelegt=true;

			}
			catch(Exception)
			{
				User.Datenbankverbindung.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Does nothing for rows not in the database. A constraint violation becomes an
		/// ApplicationException, and inDbAngelegt then stays true.
		/// </summary>
		public void Delete()
		{
			if (inDbAngelegt)
			{
				try
				{
					dbConn.DeleteRow("BedarfsListe", "BedarfsListeID=" + ID);
					inDbAngelegt=false;
				}
				catch(DatabaseLibrary.Base.FenvitoConstraintException)
				{
					throw new ApplicationException(Sprachtools.Translate("Der Datensatz konnte nicht gelöscht werden"));
				}
			}
		}

		public void UpdateLagerInformationen()
		{
			// Stock figures are read only with a storage location, an article and a stock-tracked
			// base article; otherwise every figure is set to 0.
			if (Lager != null && Artikel != null && Artikel.BasisArtikel.Bestandführung)
			{
				LagerVariante var = new LagerVariante(Artikel, Lager);
				Bestand = var.Bestand;
				Bestellt = var.Bestellt;
				Verfügt = var.Verfügt;
				Reserviert = var.Reserviert;
				// Produziert takes the LagerVariante quantity InProduktion.
				Produziert = var.InProduktion;
				NormBestand = var.Norm;
				MinBestand = var.Min;
				MaxBestand = var.Max;
			}
			else
			{
				Bestand = 0;
				Bestellt = 0;
				Verfügt = 0;
				Produziert = 0;
				Reserviert = 0;
				NormBestand = 0;
				MinBestand = 0;
				MaxBestand = 0;
			}
		}
		public decimal Gesamtwert
		{
			get
			{
				// Total value is EKP times Menge, reduced by the Rabatt percentage through
				// FMath.ProzentAbschlagen.
				return FMath.ProzentAbschlagen(EKP*Menge, Rabatt);
			}
		}

		public override int  GetHashCode()
		{
			// Built from the same two keys that Equals compares, so equal instances hash alike.
			return ArtikelID ^ DatensatzToolkit.GetNullSafeID(Lager);
		}

		public override bool Equals(object obj)
		{
			var other = (ProduktionsvorschlagPPS)obj;
			// Quantities, supplier and prices play no part in equality.
			return (DatensatzToolkit.Vergleich(Artikel, other.Artikel) && DatensatzToolkit.Vergleich(Lager, other.Lager));

		}
	}



	/// <summary>
	/// Typed set of demand algorithms with IDs 1 to 4 and display names. GetByID and GetValues cast
	/// the results of the EnumWrapper base lookups.
	/// </summary>
	public class PPSArtikelBedarfsAlgorithmus : EnumWrapper
	{
		
		private PPSArtikelBedarfsAlgorithmus(int id, string bez) : base(id, bez)	{}

		public static readonly PPSArtikelBedarfsAlgorithmus NormBestand = new PPSArtikelBedarfsAlgorithmus(1, "Normbestand");
		public static readonly PPSArtikelBedarfsAlgorithmus MinBestand = new PPSArtikelBedarfsAlgorithmus(2, "Mindestbestand");
		public static readonly PPSArtikelBedarfsAlgorithmus NullBestand = new PPSArtikelBedarfsAlgorithmus(3, "Nullbestand");
		public static readonly PPSArtikelBedarfsAlgorithmus NurNachAufträgen = new PPSArtikelBedarfsAlgorithmus(4, "Nur nach Aufträgen");
		

		public static new PPSArtikelBedarfsAlgorithmus GetByID(int val)
		{
			return (PPSArtikelBedarfsAlgorithmus)EnumWrapper.GetByID(typeof(PPSArtikelBedarfsAlgorithmus), val);
		}
		public new static PPSArtikelBedarfsAlgorithmus[] GetValues()
		{
			return (PPSArtikelBedarfsAlgorithmus[])EnumWrapper.GetValues(typeof(PPSArtikelBedarfsAlgorithmus));
		}
	}
}
