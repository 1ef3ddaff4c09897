using System;
using System.Windows.Forms;


namespace PPS.Fertigungsaufträge.ProduktionbedarfListen
{
	/// <summary>
	/// Entscheidungsklasse für die Produktionsvorschläge
	/// </summary>
	public class Produktionsvorschlag : VorschlagBase
	{
		#region Attributes
		private BelegZuordnungCollection bzColl;

		//-- Information für einen neue Produktion
		private PPS.Planung.Technologien.Technologie prodTech;			//die Technologie, die produziert werden soll
		private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit menge;						//Menge in ME der Technologie
		private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit zusatzMenge;				//zusätzliche Menge in ME des Zubehörs für Verpackungen u.ä.
		private WaWi.Geschäftspartner.Geschäftspartner aktKunde;		//ggf. ist der Vorschlag speziell für einen Kunden bestimmt

		private DatabaseLibrary.ZephirDate lieferfrist;			//fertige Menge muss zu diesem Zeitpunkt da sein
		private bool istLieferfristFix;			//Fix: soll die Lieferfrist fix sein, oder soll versucht werden früher zu liefern?
		private DatabaseLibrary.ZephirDate angebotsfrist;
		private bool raffen;					//sollen die Mengen aufgerufen werden zum Minimieren der Losanzahl?
		private bool isAngebot;	//für die Kalkulationsmemofeldangabe muss gespeichert werden, welches das endgütliche Liefer- und welches das Angebotsdatum ist.
		#endregion
		#region Public Attribute
		//wichtiges Feld: Weil der Diffver manche Produktionsvorschläge wegschmeißt oder zusammenlegt,
		//kann man die Fertigungsaufträge nicht aus den ProduktionsvorschlägenListen holen.
		public int FaID;	//Wird Produktionsvorschläge genutzt und es ist eine FaID gesetzt, werden die Einstellungen (bei neuen ODER geänderten!) der dort gesplitteten Mengen in den FAs nachgepflegt.
		public int InterneID;	//Das ist die ID, die in der ProduktionsvorschlagCollection vergeben wird. Die dient extra zur eindeutigen Identifizierung der Produktionsvorschläge

		//Produktionsvorschlag kann auch Produktion erweitern. besonders hilfreich beim Losesplitting
		public bool ExtendsVorschlag;
		public ProduktionvorschlagArt PVArt;//nur für DialogLagerUsw (da muss getrennt werden, ob es sonstige Prodverwendung oder Lagerartikelverwendung gibt, die gedeckt wird. Das muss man nun zusammenlegen.
		#endregion
		#region Public Methods
		public Fertigungsauftrag ÄnderungsAuftrag;	//Der Auftrag auf den sich dieser PV bezieht, wenn ein Vorschlag für eine indirekte Planung aus dem Dialog kommt, ohne Änderungen im Kalender zu erfassen. Reine Statusänderung reicht, oder wenn die AG-Positionsfillung nach Stücklistenermittlung ohne Konstruktionszusatz vorgenommen wurde.
		#endregion
		#region Properties
		public BelegZuordnungCollection BelegZuordnungCollection{ get {return bzColl;} }
		
		/// <summary>
		/// Technologie die producziert werden soll
		/// </summary>
		public PPS.Planung.Technologien.Technologie ProduzierteTechnologie
		{
			get{return prodTech;}
			set{prodTech = value;}
		}

		/// <summary>
		/// Menge die Produziert werden soll
		/// Diese Menge muss es möglich sein in die Planung zu legen.
		/// </summary>
		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit ProduzierendeMenge
		{
			get{return menge;}
			set{menge = value;}
		}
		public DatabaseLibrary.ZephirDate Angebotsfrist
		{
			get{return angebotsfrist;}
			set{angebotsfrist = value;}
		}

		public DatabaseLibrary.ZephirDate Lieferfrist
		{
			get{return lieferfrist;}
			set{lieferfrist = value;}
		}

		public bool IstLieferfristFix
		{
			get{return istLieferfristFix;}
			set{istLieferfristFix = value;}
		}

		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit ZusatzMenge
		{
			get{return zusatzMenge;}
			set{zusatzMenge = value;}
		}

		public WaWi.Geschäftspartner.Geschäftspartner Kunde{get{return aktKunde;}}
		#endregion
		#region Construktors
		/// <summary>
		/// Constructor für enen Komponentenbedarf einer Technologie
		/// </summary>
		/// <param name="gewTechnologie">Technologie die produziert werden soll</param>
		/// <param name="menge">in Technologie benötigte Komponente</param>
		public Produktionsvorschlag(PPS.Planung.Technologien.Technologie gewTechnologie, int variantenID, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit menge, WaWi.Belege.Interfaces.IBeleg beleg, WaWi.Geschäftspartner.Geschäftspartner kunde, bool raffen, DatabaseLibrary.ZephirDate lieferfrist, DatabaseLibrary.ZephirDate lieferfrist2, bool istFix, int bestellArtikelPositionID)
		{
			this.prodTech = gewTechnologie;
			this.menge = menge;
			this.aktKunde = kunde;
			this.raffen = raffen;
			this.isnew = true;
			this.bzColl = new BelegZuordnungCollection();
			// A second date means an offer: the first date becomes the offer date and the second
			// the delivery date. Without a second date, the first is the delivery date and
			// isAngebot stays false.
			if(lieferfrist2 != null)
			{
				this.angebotsfrist = lieferfrist;
				this.lieferfrist = lieferfrist2;
				this.isAngebot = true;
			}
			else
			{
				this.lieferfrist = lieferfrist;
			}
			this.istLieferfristFix = istFix;
			
			// The constructor dereferences beleg and kunde without checks, so both must be
			// non-null. The first assignment always records the first date passed, even for an
			// offer.
			this.bzColl.Add(new BelegZuordnung(bestellArtikelPositionID, menge,null,beleg.BelegNummer,((DatabaseLibrary.IDatabaseRow)beleg).ID,variantenID,kunde.ID,kunde.Nummer,kunde.FirmBez1,0,lieferfrist));
		}
		/// <summary>
		/// Constructor für eine Artikelbestandsbedingung
		/// </summary>
		public Produktionsvorschlag(ArtikelBestandsbedingung bed, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit menge, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit zusatz, int bestellArtikelPositionID)
		{
			this.menge = menge;
			aktKunde = bed.Geschäftspartner;
			if(bed.Lieferfrist2 != null)
			{
				this.angebotsfrist = bed.Lieferfrist;
				this.lieferfrist = bed.Lieferfrist2;
				this.isAngebot = true;
			}
			else
			{
				this.lieferfrist = bed.Lieferfrist;
			}
			this.istLieferfristFix = bed.IstFix;

			this.Artikel = bed.Artikel;
			// A technology is only created for default articles. For other articles prodTech stays
			// null.
			if(bed.Artikel.IsDefault)
			{
				this.prodTech = new PPS.Planung.Technologien.Technologie(bed.Artikel.TechnologieID);
			}
			this.zusatzMenge = zusatz;
			//wenn die Bedinung von einem Beleg stammt
			bzColl = new BelegZuordnungCollection();
			// Which assignment is added depends on BelegID: when it is 0, the document number and
			// ID are stored as 0. With a document but no business partner, the partner fields are
			// 0, 0 and "".
			if(bed.BelegID != 0)
			{
				if(bed.Geschäftspartner == null)
				{
					this.bzColl.Add(new BelegZuordnung(bestellArtikelPositionID, menge,zusatz,bed.Beleg.BelegNummer,((DatabaseLibrary.IDatabaseRow)bed.Beleg).ID,bed.Artikel.ID, 0,0,"",0,bed.Lieferfrist));
				}
				else
				{
					this.bzColl.Add(new BelegZuordnung(bestellArtikelPositionID, menge,zusatz,bed.Beleg.BelegNummer,((DatabaseLibrary.IDatabaseRow)bed.Beleg).ID, 
									bed.Artikel.ID,bed.Geschäftspartner.ID,
									bed.Geschäftspartner.Nummer,bed.Geschäftspartner.FirmBez1,0,bed.Lieferfrist));
				}
			}
			else
				this.bzColl.Add(new BelegZuordnung(bestellArtikelPositionID, menge,zusatz,0L,0,bed.Artikel.ID,0,0,"",0,bed.Lieferfrist));
		}

		public void AddBelegZuordungForProduktionsvorschlag(ArtikelBestandsbedingung bed, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit menge, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit mengezusatz, int bestellArtikelPositionID)
		{
			// An offer only ever moves its offer date. Any other proposal moves its delivery date
			// and takes over the fix flag from that same need.
			if(isAngebot)			
			{
				// Only dates after now count, and the date only moves earlier. Example: with a
				// stored date of the 20th, a need on the 15th sets the 15th, while one on the 25th
				// changes nothing.
				if(bed.Lieferfrist != null && bed.Lieferfrist.Date > DateTime.Now )
				{
					if(angebotsfrist == null || angebotsfrist.Date > bed.Lieferfrist.Date )
					{
						angebotsfrist= new DatabaseLibrary.ZephirDate(bed.Lieferfrist.Date);
					}
				}
			
			}
			else
			{
				if(bed.Lieferfrist != null && bed.Lieferfrist.Date > DateTime.Now)
				{
					if(lieferfrist == null || lieferfrist.Date > bed.Lieferfrist.Date)
					{
						lieferfrist = new DatabaseLibrary.ZephirDate(bed.Lieferfrist.Date);
						istLieferfristFix = bed.IstFix;
					}
				}
			}
			// The assignment is added whether or not the date changed, so the proposal covers
			// every need merged into it.
			if(bzColl != null)	
			{
				if(bed.BelegID != 0 && bed.Geschäftspartner == null)
					this.bzColl.Add(new BelegZuordnung(bestellArtikelPositionID, menge,mengezusatz,bed.Beleg.BelegNummer,((DatabaseLibrary.IDatabaseRow)bed.Beleg).ID,bed.Artikel.ID,0,0,"",0,bed.Lieferfrist));
				else if(bed.BelegID != 0)
					this.bzColl.Add(new BelegZuordnung(bestellArtikelPositionID, menge,mengezusatz,bed.Beleg.BelegNummer,((DatabaseLibrary.IDatabaseRow)bed.Beleg).ID,bed.Artikel.ID,bed.Geschäftspartner.ID,bed.Geschäftspartner.Nummer,bed.Geschäftspartner.FirmBez1,0,bed.Lieferfrist));
				else
					this.bzColl.Add(new BelegZuordnung(bestellArtikelPositionID, menge,mengezusatz,0L,0,bed.Artikel.ID,0,0,"",0,bed.Lieferfrist));

			}

		}
		#endregion
		#region methods
		/// <summary>
		/// Erzeugt einen Fertigungsauftrag auf Basis des Produktionsvorschlags.
		/// </summary>
		public Fertigungsauftrag CreateFertigungsauftrag(WindowsControlLibrary.Interfaces.FertigungsauftragTyp typ)
		{
			try
			{
				bool drucken = false;
				// Only the Produktion type prints. Every other type is created with drucken set to
				// false.
				if(typ == (WindowsControlLibrary.Interfaces.FertigungsauftragTyp.Produktion))
					drucken = true;
				
				// The order is built from the assignment collection and this proposal, and it is
				// saved at once.
				Fertigungsauftrag fa = Fertigungsauftrag.CreateFertigungsauftrag(this.BelegZuordnungCollection,this,drucken);
				fa.Save();
				return fa;
			}
			catch(Exception ex)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
				return null;
			}
		}
		
		#endregion

		}
}
