using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using NPlot;
using System.Windows.Forms;
using System.Data.OleDb;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;

using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Geschäftspartner;


namespace PPS.Fertigungsaufträge.ProduktionbedarfListen
{
	/// <summary>
	/// Aggregiert die wichtigsten Angaben, um einen Bedarfsvorschlag an den Einkauf
	/// zu übergeben - kann als Datencontainer auch lokal verwendet werden
	/// </summary>
	public class ProduktionsvorschlagPPS : IDatabaseRow
	{
		/* Membervariablen für Attribute als Properties */

		/// <summary>
		/// Zeigt an, ob dieser Eintrag an den Einkauf übergeben werden muss
		/// </summary>
		public bool TemporärMarkiert;

		/// <summary>
		/// Zeigt an, ob dieser Eintrag überhaupt nicht für die Bedarfsermittlung
		/// beachtet werden soll
		/// </summary>
		public bool Ausgegraut;

		/// <summary>
		/// bestellte Menge in Lagereinheit
		/// </summary>
		public decimal Bestellt;

		/// <summary>
		/// verfügte Menge in Lagereinheiten
		/// </summary>
		public decimal Verfügt;

		/// <summary>
		/// reservierte Menge in Lagereinheiten
		/// </summary>
		public decimal Reserviert;

		/// <summary>
		/// in Produktion Menge in Lagereinheiten
		/// </summary>
		public decimal Produziert;

		/// <summary>
		/// Norm Menge in Lagereinheiten
		/// </summary>
		public decimal NormBestand;

		/// <summary>
		/// Bestand Menge in Lagereinheiten
		/// </summary>
		public decimal Bestand;

		/// <summary>
		/// Mindestbestand Menge in Lagereinheiten
		/// </summary>
		public decimal MinBestand;

		/// <summary>
		/// Maximalbestand Menge in Lagereinheiten
		/// </summary>
		public decimal MaxBestand;

        ///<summary>
        /// In diesem Eintrag definierte, ausstehende, reservierte, Bestellmenge
        /// </summary> 
        public WertEinheit InProduktion;

        /// <summary>
        /// Herausnehmbarer Teil aus der InProduktion Menge
        /// </summary>
        public WertEinheit InProduktionEingesteuert;

        /// <summary>
        /// Nettobestand
        /// </summary>
        public WertEinheit NettoBestand;

		/// <summary>
		/// Aggregiert Informationen zum Lager des betrachteten Artikels
		/// </summary>
		public LagerInfo LagerInfo;

		/// <summary>
		/// Wichtige Bemerkungen zur Bestellung, die auch in die Bestellung übernommen
		/// werden
		/// </summary>
		public string Bemerkungen;

		/// <summary>
		/// Produktionsmenge mit Wert und Einheit in PPS
		/// </summary>
		public WertEinheit ProduktionMenge;

		/// <summary>
		/// Bestelleinheit in PPS
		/// </summary>
		public Einheit Einheit;

		/// <summary>
		/// Kunde
		/// </summary>
		public Kunden Kunde;

		/// <summary>
		/// Lieferfrist in PPS
		/// </summary>
		public FenvitoDate Lieferfrist;

		/// <summary>
		/// Lagerort, an dem er angefordert wurde
		/// </summary>
		public LagerPlatz Lager;

		/// <summary>
		/// EKP vor Rabatt
		/// </summary>
		public decimal EKP;


		/// <summary>
		/// Rabatt in Prozent
		/// </summary>
		public decimal Rabatt;

		private decimal faktorLagerZuPPS;
		private Einheit ppsEinheit;
        private bool artikelEinheitGeladen;

		/// <summary>
		/// Kennzeichnung, ob ein Preisanfrage für diesen Posten erstellt wurde. Wird verwendet, um zu ermitteln,
        /// ob für einen Posten der Bedarfsliste bereits eine Preisanfrage aufgegeben wurde und ein AW abgewartet werden muss.
		/// </summary>
        public bool PreisanfrageErstellt;

        #region Variablen für Transparenz
        #region artikelblock
        /// <summary>
		/// Artikelnummer
		/// </summary>
		public string Artikelnummer, Zeichnungsnummer, Versionsnummer, Lieferantenbez;

		/// <summary>
		/// VarianteID
		/// </summary>
		public int ArtikelID;

		/// <summary>
		/// Artikel/<c>null</c>
		/// </summary>
		private Artikel artikel;

        /// <summary>
        /// LieferantenID
        /// </summary>
        public int LieferantID;

        /// <summary>
        /// Lieferant/<c>null</c>
        /// </summary>
        Lieferant lieferant;

        /// <summary>
        /// LieferantenartikelstammID
        /// </summary>
        public int LieferantenartikelID;

        /// <summary>
        /// Der Artikel wird beim Lieferanten unter diesem Lieferantenartikel geführt,
        /// kann aber auch <c>null</c> sein
        /// </summary>
        private Lieferantenkatalog lieferantenartikel;

		/// <summary>
		/// Zusätzlich zur Artikelnummer noch die Bezeichnungen
		/// </summary>
		public string Bez1, Bez2;

        /// <summary>
        /// Die Bestellungen, die für diesen Artikel vorliegen, um die Verrechnung
        /// bestehender Bestellungen und Aufträge richtig durchführen zu können
        /// </summary>
        public List<ArtikelBestandsbedingung> Bestellungen
        {
            get { return bestellungen; }
        }

        /// <summary>
        /// Liste der Aufträge, die mit diesem Artikel verfüt werden könnten
        /// </summary>
        public List<ArtikelBestandsbedingung> Aufträge
        {
            get { return aufträge; }
        }

        /// <summary>
        /// Summiert über alle Bestellung
        /// </summary>
        public decimal BestelltMenge
        {
            get
            {
                decimal sum = 0;
                // Example: open orders of 3 and 5 give 8. An empty list gives 0.
                foreach (ArtikelBestandsbedingung elem in Bestellungen)
                {
                    sum += elem.Menge;
                }
                return sum;
            }
        }

        /// <summary>
        /// Summiert über alle Aufträge
        /// </summary>
        public decimal VerfügtMenge
        {
            get
            {
                decimal sum = 0;
                foreach (ArtikelBestandsbedingung elem in Aufträge)
                {
                    sum += elem.Menge;
                }
                return sum;
            }
        }

        /// <summary>
        /// Defaults to the zero-stock rule, which subtracts the full stock in
        /// BestellMengenVorschlag.
        /// </summary>
        private PPSArtikelBedarfsAlgorithmus alg = PPSArtikelBedarfsAlgorithmus.NullBestand;

        /// <summary>
        /// Mit welchem Algorithmus es berechnet wurde
        /// </summary>
        public PPSArtikelBedarfsAlgorithmus PPSArtikelBedarfsAlgorithmus
        {
            get { return alg; }
            set { alg = value; }
        }

        /// <summary>
        /// Bestellungen und Aufträge zu diesem Artikel
        /// </summary>
        private List<ArtikelBestandsbedingung> bestellungen = new List<ArtikelBestandsbedingung>();
        private List<ArtikelBestandsbedingung> aufträge = new List<ArtikelBestandsbedingung>();
        #endregion

		#region artikelproperties
		/// <summary>
		/// Liefert den Lieferanten für den Artikel zurück, nachladen, falls nötig
		/// </summary>
		public Lieferant Lieferant
		{
			get
			{
				// The supplier is loaded only once, on the first get with a valid ID.
				// Lieferantenbez is filled at that point only, not by the setter.
				if (DatensatzToolkit.IsValidID(LieferantID) && this.lieferant==null)
				{	this.lieferant = new Lieferant(LieferantID);
					Lieferantenbez = lieferant.FirmBez1;
				}
				return lieferant;
			}
			set		
			{	LieferantID = DatensatzToolkit.GetNullSafeID(value);
				this.lieferant = value;
			}
		}

		/// <summary>
		/// PPS-Einheit des Artikels, wird bei Bedarf nachgeladen
		/// </summary>
		public Einheit PPSEinheit
		{	get 
			{	if (!artikelEinheitGeladen) ArtikelEinheitLaden();
				return ppsEinheit;
			}
		}

		/// <summary>
		/// Faktor, um die Lagereinheit in die PPSEinheit umrechnen zu können
		/// </summary>
		public decimal FaktorLagerZuPPS
		{	get 
			{	if (!artikelEinheitGeladen) ArtikelEinheitLaden();
				return faktorLagerZuPPS;
			}
		}

		/// <summary>
		/// Rechnet die angegebene Menge der VK-Einheit in die PPS-Einheit um
		/// </summary>
		/// <param name="mengeVkEinheit">Menge in VK-Einheit</param>
		/// <returns>entsprechende Menge in PPS-Einheit</returns>
		public decimal VkEinheitZuPpsEinheit(decimal mengeVkEinheit)
		{	
			// Example: 12 in stock units with factor 0.5 gives 6 in PPS units. Reading
			// FaktorLagerZuPPS may trigger a database load.
			return mengeVkEinheit*FaktorLagerZuPPS;
		}

		private void ArtikelEinheitLaden()
		{	
			// The flag is set before the query runs, so a missing row or ArtikelID 0 is not
			// retried on every access. Such a line then keeps factor 1 and no PPS unit.
			artikelEinheitGeladen = true;
			if (ArtikelID!=0)
			{	
				using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT b.fpFaktorVKzuPPS, b.PPSEinheitID FROM basisartikel b JOIN varianten v ON b.BasisartikelID=v.BasisartikelID WHERE VariantenID=" + ArtikelID.ToString()))
				{
					if (reader.Read())
					{
						faktorLagerZuPPS = reader.GetDecimal("fpFaktorVKzuPPS");
						ppsEinheit = EinheitenTabelle.GetEinheitByID(reader.GetNullsafeInt("PPSEinheitID"));
						return;
					}
				}
			}
			// Reached when ArtikelID is 0 or no row was found. Factor 1 makes the conversion leave
			// quantities unchanged.
			faktorLagerZuPPS = 1;
			ppsEinheit = null;
		}

		public void SetArtikelEinheit(Einheit ppsEinheit, decimal faktorLagerZuPPS)
		{	this.faktorLagerZuPPS = faktorLagerZuPPS; 
			this.ppsEinheit = ppsEinheit;
			artikelEinheitGeladen = true;
		}

		/// <summary>
		/// Liefert den Artikel für die Zeile zurück
		/// </summary>
		public Artikel Artikel
		{
			get
			{
				if (DatensatzToolkit.IsValidID(ArtikelID) && artikel==null)
				{	
					// Loading the article also sets the unit and factor from its base article, so
					// a later ArtikelEinheitLaden query is skipped.
					artikel = Artikel.Load(ArtikelID);
					artikelEinheitGeladen = true;
					ppsEinheit = artikel.BasisArtikel.PPSEinheit;
					faktorLagerZuPPS = artikel.BasisArtikel.FaktorLagerZuPPS;
				}
				return artikel;
			}
			set
			{	ArtikelID = DatensatzToolkit.GetNullSafeID(value);
				this.artikel = value;
				// A null article clears the loaded flag, so the next unit access queries the
				// database again and falls back to factor 1 when ArtikelID is 0.
				if (value!=null)
				{
					Artikelnummer = value.Artikelnummer;
					artikelEinheitGeladen = true;
					// This reads the field that was just assigned, so it is the same object as
					// value.
					ppsEinheit = artikel.BasisArtikel.PPSEinheit;
					faktorLagerZuPPS = artikel.BasisArtikel.FaktorLagerZuPPS;
				}
				else artikelEinheitGeladen = false;
			}
		}

		/// <summary>
		/// Liefert den Lieferantenartikel für den Artikel
		/// </summary>
		public Lieferantenkatalog Lieferantenartikel
		{
			get
			{
				if (DatensatzToolkit.IsValidID(LieferantenartikelID) && this.lieferantenartikel==null)
					this.lieferantenartikel = new Lieferantenkatalog(LieferantenartikelID);
				return lieferantenartikel;
			}
			set		
			{	
				LieferantenartikelID = DatensatzToolkit.GetNullSafeID(value);
				this.lieferantenartikel = value;
                // The article number is overwritten with the supplier's order number, so the last
                // setter called (Artikel or Lieferantenartikel) decides which number is shown.
                if (value != null)
                    Artikelnummer = value.Bestellnummer;
			}
		}

		/// <summary>
		/// Gibt an, ob die Manipulation des Datensatzes in der DB abgespeichert werden muss
		/// oder ob es sich nur um einen temporären Datensatz handelt
		/// </summary>
		public bool Permanent
		{	get { return permanent; }
			set { permanent = value; }
		}

		/// <summary>
		/// Gesamtwert der Position nach Rabatt
		/// </summary>
		public decimal Gesamtwert
		{	get { return FMath.ProzentAbschlagen(EKP*Menge,Rabatt); }
		}
		#endregion

		/// <summary>
		/// Menge in Lagereinheiten
		/// </summary>
		public decimal Menge=1;


		#endregion

        public String BgKundenBezeichner = "";
        public String BgBelegBezeichner = "";

        /// <summary>
        /// Legt einen neuen Datensatz mit dem Standardlager an
        /// </summary>
        public ProduktionsvorschlagPPS(bool permanent)
        { 

            // User and connection are taken from the current user when the object is created, and
            // all later DB calls use this connection.
            User = User.Current;
            dbConn = User.Datenbankverbindung;
            this.permanent = permanent;
            Ausgegraut = false;
            isnew = true;

            WaWi.Artikel.Lagerverwaltung.LagerEinrichtung einr = WaWi.Artikel.Lagerverwaltung.LagerEinrichtung.GetEinrichtung();
            // New lines start at the standard location from the location setup.
            Lager = einr.Standardlager;
        }

		/// <summary>
		/// Lädt einen Datensatz aus der DB
		/// </summary>
		/// <param name="id">die ID des zu ladeneden Datensatzes</param>
		public ProduktionsvorschlagPPS(int id)
		{  	User = User.Current;
			dbConn = User.Datenbankverbindung;
			permanent=true;

			this.id = id;
			int baID, lID, kID;
			// The line with this ID must exist, otherwise the constructor throws
			// InvalidOperationException. Reading is finished and the reader disposed before any
			// further loads.
			IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM bedarfsliste WHERE BedarfsListeID="+ID.ToString());
			try
			{	if(!reader.Read()) throw new InvalidOperationException(Sprachtools.Translate("Position nicht in Datenbank vorhanden"));
				baID = DB_Connection.DBToInt(reader["VariantenID"]);
				lID = DB_Connection.DBToInt(reader["LieferantID"]);
				LieferantenartikelID = reader.GetNullsafeInt("LieferantenartikelstammID");
				kID = DB_Connection.DBToInt(reader["KundenID"]);
				Menge = reader.GetDecimal("fpMenge");
				EKP = reader.GetDecimal("fpEKP");
				Rabatt = reader.GetDecimal("fpRabatt");
				this.Bemerkungen = reader.GetString("aBemerkungen");
                this.Lieferfrist = reader.GetFenvitoDate("dateLieferfrist");
                this.Lager = WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(reader.GetInt32("LagerplatzID"));
                this.PreisanfrageErstellt = reader.GetBoolean("bPreisanfrageErstellt");
				this.Bez1= reader.GetString("aBez1");
				this.Bez2= reader.GetString("aBez2");

			}
			finally
			{	reader.Dispose();
			}

			// A value of -1 from DBToInt means no reference, so that object stays null.
			if (lID!=-1) this.Lieferant = new Lieferant(lID);
			// Going through the Artikel setter also sets Artikelnummer and the PPS unit and
			// factor.
			if (baID!=-1) this.Artikel = Artikel.Load(baID);
			if (kID!=-1) this.Kunde = new Kunden(kID);
			
			// Stock figures are filled only when an article is present. Otherwise they keep their
			// default of 0.
			if (this.Artikel!=null) UpdateLagerInformationen();
			// A line with neither an article nor a supplier article shows "*" as its article
			// number.
			if (!DatensatzToolkit.IsValidID(LieferantenartikelID) && !DatensatzToolkit.IsValidID(ArtikelID))
			{	Artikelnummer = "*";
			}
			inDbAngelegt=true;
			Ausgegraut = false;
		}

		/// <summary>
		/// Enthält einen Vorschlag für die Menge, die aufgrund der Bestellungen, Aufträge und
		/// Lagermengen bestellt werden muss in Lagereinheit
		/// </summary>
		public decimal BestellMengenVorschlag
		{	get
			{	
				// Sums are taken fresh from the lists on every read, so the proposal always
				// follows the current lists and never the stored Bestellt or Verfügt fields.
				decimal verfügt = 0;
				decimal bestellt = 0;

				foreach (ArtikelBestandsbedingung elem in Aufträge)
				{	verfügt += elem.Menge;
				}

				foreach (ArtikelBestandsbedingung elem in Bestellungen)
				{	bestellt += elem.Menge;
				}

				// Proposal = customer orders minus open orders, then a stock rule is applied.
				// Example with the norm rule, orders 10, open orders 4, Min 5, Norm 8, stock 3:
				// 10-4 = 6, plus max(5,8)-3 = 5, gives 11. The result can be negative, and nothing
				// here clamps it.
				decimal menge=verfügt-bestellt;
				// NullBestand and NurNachAufträgen both fall to the last branch and subtract the
				// whole stock.
				if (alg == PPSArtikelBedarfsAlgorithmus.MinBestand)
					menge+= MinBestand-Bestand;
				else if (alg == PPSArtikelBedarfsAlgorithmus.NormBestand)
					menge += Math.Max(MinBestand, NormBestand) - Bestand;
				else menge+= - Bestand;

				return menge;
			}
		}

		/// <summary>
		/// Fügt eine neuen Datensatz in die Datenbank hinzu und aktualisiert die ID
		/// des Objektes
		/// </summary>
		private void Insert()
		{	id = dbConn.NextAvailableID("BedarfsListe", "BedarfsListeID");
			// Only the key is inserted here. All other columns are written by the UpdateValues
			// call that follows in Save.
			dbConn.nonquery("insert into BedarfsListe (BedarfsListeID) values("+ID.ToString()+")");
		}

		/// <summary>
		/// Die ID des Datensatzes für Vergleichszwecke
		/// </summary>
		public int ID
		{	get { return id; }
		}

		/// <summary>
		/// Speichert die Werte des Datensatzes ab bzw. löscht ihn, falls er nur
		/// temporär ist; ändert die ID des Datensatzes, falls er neu angelegt wird
		/// </summary>
		public void Save()
		{
			// A temporary line is never written. If it was stored before, saving deletes it
			// instead.
			if (!Permanent)
			{	if (inDbAngelegt) Delete();
			}
			else	
			{	try
				{
					// Insert and update run in one transaction, so a failed update also rolls back
					// the new ID row.
					User.Datenbankverbindung.BeginTransaction();
			
					// isnew is cleared only after the commit, so a retry after a rollback
					// inserts the row again.
					if (isnew)
					{	Insert();
					}
				
					dbConn.UpdateValues("BedarfsListe", "BedarfsListeID=" + ID.ToString(),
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
					isnew = false;
					// Marks the row as stored, so a later Save with Permanent set to false, or
					// Delete, removes it.
					inDbAngelegt=true;
				}
				catch (Exception)
				{	User.Datenbankverbindung.Rollback();
					throw;
				}
			}
		}

		/// <summary>
		/// die ID des Datensatzes
		/// </summary>
		private int id;
		
		/// <summary>
		/// gibt an, ob der Datensatz dauerhaft gespeichert wird
		/// </summary>
		private bool permanent;

		/// <summary>
		/// Löscht den aktuellen Datensatz aus der Datenbank
		/// </summary>
		public void Delete()
		{	if (inDbAngelegt) 
			{	try	
				{	dbConn.DeleteRow("BedarfsListe", "BedarfsListeID=" + ID.ToString());
					// A constraint failure is raised as an ApplicationException, and inDbAngelegt
					// then stays true.
					inDbAngelegt=false;
				}
				catch (DatabaseLibrary.Base.FenvitoConstraintException)
				{	throw new ApplicationException(Sprachtools.Translate("Der Datensatz konnte nicht gelöscht werden"));
				}
			}
		}

        /// <summary>
		/// Liest Informationen zum Bestand des Artikels im Lager ein
		/// </summary>
		public void UpdateLagerInformationen()
		{	
			// Only articles with stock tracking at a known location get real figures. All others
			// reset every figure to 0, which makes the proposal depend on the lists alone.
			if (Lager!=null && Artikel!=null && Artikel.BasisArtikel.Bestandführung) 
			{
				LagerVariante lvar = new LagerVariante(Artikel, Lager);
				Bestand=lvar.Bestand;
				Bestellt=lvar.Bestellt;
				Verfügt=lvar.Verfügt;
				Reserviert = lvar.Reserviert;
				Produziert = lvar.InProduktion;
				NormBestand=lvar.Norm;
				MinBestand=lvar.Min;
				MaxBestand = lvar.Max;
			}
			else
			{	Bestand=0;
				Bestellt=0;
				Verfügt=0;
                Produziert = 0;
				Reserviert = 0;
                NormBestand = 0;
                MinBestand = 0;
                MaxBestand = 0;
			}
		}

		public override int GetHashCode()
		{	
			// Matches Equals, which compares by article and location. XOR of the two IDs makes
			// swapped pairs collide, which is allowed for a hash code.
			return ArtikelID^DatensatzToolkit.GetNullSafeID(Lager);
		}

        /// <summary>
        /// Vergleicht Artikel und Lager
        /// </summary>
		public override bool Equals(object obj) {
            // The direct cast throws for any object of another type. For null, reading aep.Artikel
            // throws NullReferenceException.
            ProduktionsvorschlagPPS aep = (ProduktionsvorschlagPPS)obj;
            return DatensatzToolkit.Vergleich(this.Artikel, aep.Artikel) &&
                DatensatzToolkit.Vergleich(this.Lager, aep.Lager);
        }
		
		/// <summary>
		/// die aktuelle Datenbankverbindung
		/// </summary>
		private DB_Connection dbConn;

		/// <summary>
		/// das Identifikationsobjekt zur Benutzeridentität
		/// </summary>
		private User User;

		private bool inDbAngelegt;
		private bool isnew;
	}

	/// <summary>
	/// Diese Klasse beschreibt den Algorithmus, nach dem ein Artikel bestellt
	/// werden kann.
	/// </summary>
	public class PPSArtikelBedarfsAlgorithmus : WindowsControlLibrary.Base.EnumWrapper
	{	

		/// <summary>
		/// Initialisiert einen neuen ArtikelBestellAlgorithmus
		/// </summary>
		/// <param name="id">die ID des Objektes</param>
		/// <param name="bez">die Bezeichnung</param>
		private PPSArtikelBedarfsAlgorithmus(int id, string bez) : base(id, bez)
		{
		}

		/// <summary>
		/// Liefert eine Algorithmusart anhand ihrer ID
		/// </summary>
		public static PPSArtikelBedarfsAlgorithmus GetByID(int val)
		{	return (PPSArtikelBedarfsAlgorithmus) WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(PPSArtikelBedarfsAlgorithmus), val);
		}
		
		/// <summary>
		/// Liefert alle ArtikelBestellAlgorithmen in der Artikel bestellt werden können
		/// </summary>
		public static new PPSArtikelBedarfsAlgorithmus[] GetValues()
		{	return (PPSArtikelBedarfsAlgorithmus[]) WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(PPSArtikelBedarfsAlgorithmus));
		}

		/// <summary>
		/// Der Normbestand-Algorithmus
		/// </summary>
		public static readonly PPSArtikelBedarfsAlgorithmus NormBestand =
			new PPSArtikelBedarfsAlgorithmus(1, Sprachtools.Translate("Normbestand"));

		/// <summary>
		/// Der Mindestbestandalgorithmus
		/// </summary>
		public static readonly PPSArtikelBedarfsAlgorithmus MinBestand =
			new PPSArtikelBedarfsAlgorithmus(2, Sprachtools.Translate("Mindestbestand"));

		/// <summary>
		/// Der Nullbestandalgorithmus
		/// </summary>
		public static readonly PPSArtikelBedarfsAlgorithmus NullBestand =
			new PPSArtikelBedarfsAlgorithmus(3, Sprachtools.Translate("Nullbestand"));

		/// <summary>
		/// keine Bestandsverrechnung
		/// </summary>
		public static readonly PPSArtikelBedarfsAlgorithmus NurNachAufträgen =
			new PPSArtikelBedarfsAlgorithmus(4, Sprachtools.Translate("Nur nach Aufträgen"));
	}
}
