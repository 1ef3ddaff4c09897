/*
 * Models one article line of a sales or purchase document, stored as a row of
 * bestellungartikelpositionen; the line may be an article, a supplier catalogue item, a bill of
 * materials, a text or a subtotal. A position is built from a database row (Load), created empty
 * for a document, or derived from a line of another document, where prices, tax keys, addresses,
 * due dates and the predecessor link are translated between document types. Save writes the row in
 * one transaction, calling Insert first for new lines. Lagerplanung_buchen, Lagerplanen and
 * LagerplanungLöschen keep stock plans matched to quantity and document type. Related objects are
 * loaded lazily from stored IDs.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using ArtikelModul;
using ArtikelModul.Folgeverarbeitung;
using StücklistenModul;
using PPS.Fertigungsaufträge;
using System.Data;
using VDA;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace BelegeModul
{
	public class BasisArtikelPosition : IArtikelPosition, IPosition, IDatabaseRow, LagerModul.ILagerplanung
	{
		/// <summary>
		/// Bits of the LagerbelegeErzeugen column: Load tests 0x01 for the picking slip and 0x02
		/// for putaway, and Insert writes the same bits, so a stored value of 3 turns both on.
		/// </summary>
		public const int F_RÜSTSCHEIN    = 0x01;
		public const int F_EINLAGERUNG   = 0x02;
		public const int F_LEBENSLAUF    = 0x03;

		IBeleg beleg;
		private User user;
		private DB_Connection dbConn= null;
		private int id=0;
		private bool isnew=false;

		private int fremdleistungFlag = 0;

		private string artikelNummer = "";
		private string artikelNummer2 = "";
		private string bestellnummer = "";

		private string kundenPosition = "";
		private string zeichenKunde = "";
		private string lagerKunde = "";
		private string quellBelegIdOhneQuellbeleg = "";

		private string bezeichnung1 = "";
		private string bezeichnung2 = "";
		private string notizen = "";
		private string einheit = "Stück";
		private string zeichnungsnummer = "";
		private string version = "";
		private decimal menge = 1;
		private decimal einzelPreis = 0;
		private decimal gesamtPreis = 0;
		private decimal rabatt = 0;
		private decimal rohertrag = 0;
		private decimal inRechnung = 0;
		private decimal retoureMenge = 0;
		private decimal abschlagMenge1 = 0;
		private decimal abgerufeneMenge = 0;

		private int belegPosition = 0;
		private int stSchlID = 0;

		private bool deleted = false;

		private bool wirdGelöscht = false;

		private FiBuModul.Base.IKontoInterface fibukonto = null;
		private FiBuModul.Kostenstelle kostenträger = null;
		private FiBuModul.Kostenstelle kostenstelle = null;
		private LagerModul.LagerPlatz ausgangslager = null;
		private LagerModul.LagerPlatz zielLager = null;
		/// <summary>
		/// Cache of this line's stock plans; RefreshLagerplanungen and the Lagerplanungen getter
		/// fill it from the database, CreateLagerplanung appends to it, and Lagerplanen removes an
		/// entry whose Save left it with ID 0.
		/// </summary>
		private System.Collections.Generic.List<LagerModul.Lagerplanung> lagerPlanungen = null;
		private int kostenkontoID = 0;

		private int kostenträgerID = 0;
		private int kostenstelleID = 0;
		/// <summary>
		/// lieferfrist backs FälligkeitsDatum (column dateLieferfrist). The column dateFaellig2 is
		/// read into fälligkeitsDatum2 for inquiries and quotes and into bestLieferfrist for
		/// orders, and Save writes back whichever of the two matches the document type.
		/// </summary>
		private DatabaseLibrary.ZephirDate lieferfrist = null;
		private DatabaseLibrary.ZephirDate fälligkeitsDatum2 = null;
		private DatabaseLibrary.ZephirDate bestLieferfrist = null;

		private Lieferanschrift lieferanschrift = null;
		/// <summary>
		/// Starts at -1 and is replaced by the row value in Load or by the Lieferanschrift setter;
		/// the Lieferanschrift getter resolves this ID through the document.
		/// </summary>
		private int lieferanschriftID = -1;

		public bool PositionsCache
		{
			get { return positionsCache; }
			set { positionsCache = value; }
		}
		public List<LagerModul.ArtikelObjekt> listPositionsCache
		{
			get { return list_PositionsCache; }
		}

		private int belegID = 0;
		private decimal ekp = 0;
		/// <summary>
		/// ekMenge backs PreisProMenge (read as 1 when 0), and faktor is the unit conversion
		/// factor, also read as 1 when 0. Load takes both from the EinkaufFaktor row, and Save
		/// finds or creates that row's ID again from quantity, factor, unit and direction.
		/// </summary>
		private decimal ekMenge = 1;
		private bool bfaktorVkZuEk = false;
		private decimal faktor = 1;
		private PositionsTyp typ = PositionsTyp.Artikel;
		private FiBuModul.Steuerschlüssel steuerschlüssel = null;
		private bool lagerbebucht = false;

		private ExportType stücklistenImportType = ExportType.None;
		private int stücklistenImportObjekte = 0;
		private string kurzText = "";
		private string langText = "";

		//alternativ zu StammartikelPositionen
		private int artikelID = 0;
		private int stücklisteID = 0;

		private int katalogartikelID = 0;
		private int ekfaktorID = 0;

		private int teilsummenZugehörigkeit = 0;

		/// <summary>
		/// Global settings that supply the decimal places used when quantities are rounded in
		/// GetMaximaleObjektMengeUmrechnung, EinzelPreisInEinkaufsEinheit and GetMaxLieferMenge.
		/// </summary>
		ZephirEinrichtung einr = ZephirEinrichtung.GetEinrichtung();

		private bool einlagerungErzeugen = false;
		private bool rüstscheinErzeugen = false;
		private bool lebenslaufErzeugen = false;

		private ArtikelDruckAnsicht artikelDruckAnsicht = ArtikelDruckAnsicht.Normal;
		private string belegPositionsNummer = "";
		private string belegPositionsNummerAlternativ = "";

		private bool direktlieferung = false;

		VDAverwendungsschlüssel vdaVerwSchl = VDAverwendungsschlüssel.Serie;

		/// <summary>
		/// vorgängerPosID is the stored link and decides which line counts as predecessor; the
		/// VorgängerPosition getter reloads vorgängerPos whenever the cached object's ID no longer
		/// matches it.
		/// </summary>
		private IArtikelPosition vorgängerPos = null;
		private int vorgängerPosID = 0;

		private ProvisionsgruppenModul.Vertreter vertreter1 = null;
		private int vertreterID1 = 0;

		private ProvisionsgruppenModul.Vertreter vertreter2 = null;
		private int vertreterID2 = 0;
		private int prozentFürVertreter2 = 0;
		List<LagerModul.ArtikelObjekt> list_PositionsCache = new List<LagerModul.ArtikelObjekt>();

		private AlternativPosition alternativPosition = AlternativPosition.Normal;
		private bool skontierbar = true;
		private bool provisionierbar = true;
		private decimal tempÜberführungsMenge = 0;
		private bool markiert = false;
		private GeschäftspartnerModul.Geschäftspartner zugeordneterGeschäftspartner;
		private int zugeordneterGeschäftspartnerID;
		/// <summary>
		/// Management kinds read straight from the row, so Save and callers can use them without
		/// loading the article; the SerienNrVerw and ChargenNrVerw getters overwrite them whenever
		/// they are evaluated from the article.
		/// </summary>
		private ArtikelModul.SerienNrVerw serienNrVerwOhneArtikelLaden;
		private ArtikelModul.ChargenNrVerw chargenNrVerwOhneArtikelLaden;
		private bool positionsCache;
		private bool positionReservieren = false;
		/// <summary>
		/// Set by GetHauptartikelpositionZuFolgeartikelPosition when this line is linked as a
		/// follow-up article to a main line; Save then writes IsFolgeArtikelPositionAktiv back to
		/// the link row.
		/// </summary>
		private bool isFolgeArtikelPosition;
		public bool IsFolgeArtikelPositionAktiv = false;
		/// <summary>
		/// Angelegte Artikelobjekte
		/// </summary>
		private BasisPositionsObjektCollection objekte = null;
		private WaWi.Artikel.Artikelstamm.Artikel artikel;
		private StücklistenModul.Stückliste stückliste;
		private LieferantenkatalogModul.Lieferantenkatalog lieferantenartikel;
		private int projektID;
		private ProjektModul.Projekt projekt;
		/// <summary>
		/// Loads a stored position by ID. With elternbelegladen set, the parent document is loaded
		/// too and its list entry with the same ID is replaced by this instance, so the document
		/// and the caller share one object.
		/// </summary>
		public BasisArtikelPosition(User user, int id, bool elternbelegladen)
		{
			this.id=id;
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.fremdleistungFlag = 0;

			// A missing row throws instead of leaving an empty position; otherwise Load fills
			// every field from the row, including belegID, which the parent lookup below depends
			// on.
			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT * FROM bestellungartikelpositionen WHERE BestellungArtikelPositionenID=" + ID))
			if (!rd.Read()) throw new System.ApplicationException(Sprachtools.Translate("Position nicht in Datenbank vorhanden"));
			else Load(rd);

			if (elternbelegladen && belegID != 0)
			{
				beleg = Belege.BelegLaden(belegID);
				for (int i = 0; i < beleg.Positionen.Count; i++)
					if (beleg.Positionen[i] is BasisArtikelPosition &&
						((BasisArtikelPosition)beleg.Positionen[i]).ID == ID)
					{
						beleg.Positionen[i] = this;
						break;
					}
			}
		}
		/// <summary>
		/// Kind wird von Belegbasisklasse beim Laden erzeugt. Nicht wie ein normaler Konstruktor
		/// zu benutzen.
		/// </summary>
		/// <param name="beleg"></param>
		/// <param name="dr"></param>
		public BasisArtikelPosition(IBeleg beleg, IDataRecordEx dr)
		{
			// Used while a document loads its lines from a record set: the document is known, so
			// Beleg never has to reload it, and the current user's connection is used.
			this.beleg = beleg;
			this.belegID = ((IDatabaseRow)beleg).ID;
			this.user = User.Current;
			this.dbConn = User.Current.Datenbankverbindung;
			this.fremdleistungFlag = 0;
			Load(dr);
			#region Prüfung
			// When prices have at most two decimals, the total recomputed from unit price,
			// quantity and discount is compared with the stored total, and the document gets a
			// warning if they differ; a stored total of 99.90 against a recomputed 100.00 is
			// reported with both values.
			if (Beleg.NksPreise <= 2)
			{
				KonsistenzFehlerTyp hinweis = BelegBase.WertÜberprüfen(GesamtPreis, gesamtPreis, KonsistenzFehlerTyp.Anderes);
				if (hinweis != KonsistenzFehlerTyp.Kein)
					beleg.AddWarning("Der Gesamtpreis der Position" + BelegPositionsNummer +
						" stimmt nicht. Errechnet: " + GesamtPreis.ToString("n2") + " Gefunden: " + gesamtPreis.ToString("n2"), hinweis);
				// The recomputed gross profit is first converted to the document currency with two
				// decimals, because the stored fpRohertrag is in that currency (Save stores
				// Rohertrag_BW).
				hinweis = BelegBase.WertÜberprüfen(Beleg.GUI_zu_BW(Rohertrag, 2, null), rohertrag, KonsistenzFehlerTyp.Rohgewinn);
				if (hinweis != KonsistenzFehlerTyp.Kein)
					beleg.AddWarning("Der Rohertrag der Position" + BelegPositionsNummer + " stimmt nicht. Errechnet: "
						+ Rohertrag.ToString("n2") + " Gefunden: " + rohertrag.ToString("n2"), hinweis);
			}
			#endregion
		}
		/// <summary>
		/// Erzeugt neue Artikelposition im Partnerbeleg. Die Position hat den Positionstyp Stückliste.
		/// Die Stückliste (sl) wird übernommen.
		/// </summary>
		/// <param name="beleg">Partnerbeleg</param>
		/// <param name="sl">Stücklistenverweis</param>
		public BasisArtikelPosition(IBeleg beleg, Stückliste sl)
			: this(beleg, PositionsTyp.Stückliste)
		{
			// The bill of materials is put into the field directly, skipping the Stückliste
			// setter, so the given list is referenced as it is instead of being duplicated as a
			// new copy.
			stückliste = sl;
			this.fremdleistungFlag = 0;
		}
		/// <summary>
		/// Creates an empty new line for a document and fills it from the document defaults:
		/// storage place, cost centre, cost unit, representatives and their share, print view,
		/// project, direct delivery and due date; the stock document flags come from the WaWi
		/// settings.
		/// </summary>
		public BasisArtikelPosition(IBeleg beleg, PositionsTyp typ)
		{
			this.beleg = beleg;
			this.belegID = ((IDatabaseRow)beleg).ID;
			this.user = User.Current;
			this.dbConn = User.Current.Datenbankverbindung;
			this.einlagerungErzeugen = WaWiEinrichtung.GetEinrichtung().EinlagerungErzeugen;
			this.rüstscheinErzeugen = WaWiEinrichtung.GetEinrichtung().RüstscheinErzeugen;
			this.lebenslaufErzeugen = false;
			this.fremdleistungFlag = 0;
			// If the document has no delivery addresses of its own, the address of its first
			// article position is used. Without such a position the document default is used.
			if(beleg.DefaultLieferanschriftID == 0 && beleg.Lieferanschriften.Count == 0 && beleg.ArtikelPositionen.Count > 0)
				Lieferanschrift = beleg.ArtikelPositionen[0].Lieferanschrift;
			else Lieferanschrift = beleg.GetDefaultLieferanschrift();
			this.typ = typ;
			isnew = true;
			if (this.beleg.DefaultLagerplatz != null)
				ZielLager =  this.beleg.DefaultLagerplatz;
			else
				ZielLager = null;
			Kostenstelle = this.beleg.DefaultKostenstelle;
			Kostenträger = this.beleg.DefaultKostenträger;
			Vertreter1 = this.beleg.DefaultVertreter1;
			Vertreter2 = this.beleg.DefaultVertreter2;
			VertreterAnteil2 = this.beleg.DefaultVertreterAnteil2;
			ArtikelDruckAnsicht = this.beleg.DefaultArtikelDruckAnsicht;
			Projekt = this.beleg.DefaultProjekt;
			Direktlieferung = Beleg.DirektLieferung;
			FälligkeitsDatum = Beleg.FälligkeitsDatum;
			// If the mapped due date is still empty after taking the document's due date, the
			// lead-time default is used; for inquiries and quotes this maps to FälligkeitsDatum2.
			if (MappedLieferfrist == null)
				MappedLieferfrist = LieferfristVoreinstellung();
		}
		/// <summary>
		/// Constructor zum Erstellen einer neuen Artikelposision im angegebenen Beleg
		/// </summary>
		/// <param name="beleg"> Der gewünschte Beleg</param>
		/// <param name="quellPos">die Position die übergeben wurde</param>
		/// <param name="menge"></param>
		/// <param name="preisbasis"></param>
		public BasisArtikelPosition(IBeleg beleg, BasisArtikelPosition quellPos, decimal menge, PreisbasisEnum preisbasis)
		{
			// Derives a new line from a line of another document, for example quote to order or
			// order to purchase order, with the given quantity. What is copied depends on whether
			// source and target are on the sales or the purchase side.
			isnew = true;
			this.beleg = beleg;
			this.belegID = ((IDatabaseRow)beleg).ID;
			this.user = User.Current;
			this.dbConn = user.Datenbankverbindung;
			this.einlagerungErzeugen = quellPos.EinlagerungErzeugen;
			this.rüstscheinErzeugen = quellPos.RüstscheinErzeugen;
			this.lebenslaufErzeugen = false;
			this.typ = quellPos.PositionsTyp;
			this.fremdleistungFlag = 0;
			BelegTyp quellBelegtyp = quellPos.Beleg.BelegTyp;

			// Direct delivery is only taken over from a customer order line; from other source
			// types the flag stays false.
			if (quellBelegtyp == BelegTyp.Auftrag && quellPos.Direktlieferung)
				Direktlieferung = quellPos.Direktlieferung;

			// The Stückliste setter does not keep the reference: for a bill-of-materials line it
			// duplicates the source's list in the database, so each line owns its own copy.
			this.Artikel = quellPos.Artikel;
			this.Stückliste = quellPos.Stückliste;
			this.Lieferantenartikel = quellPos.Lieferantenartikel;
			this.ArtikelNummer = quellPos.ArtikelNummer;
			this.ArtikelNummer2 = quellPos.ArtikelNummer2;
			this.Bestellnummer = quellPos.Bestellnummer;
			this.Notizen = quellPos.Notizen;
			this.bezeichnung1 = quellPos.bezeichnung1;
			this.bezeichnung2 = quellPos.bezeichnung2;
			this.einheit = quellPos.einheit;
			this.EinheitUmrechnungsFaktor = quellPos.EinheitUmrechnungsFaktorZurAnzeige;
			this.bfaktorVkZuEk = quellPos.bfaktorVkZuEk;
			this.Zeichnungsnummer = quellPos.Zeichnungsnummer;
			this.Version = quellPos.Version;

			// A line assigned to a partner keeps that partner only for quote-to-order or
			// inquiry-to-purchase-order; when the line crosses between sales and purchase, the
			// source document's own partner becomes the assigned partner.
			if (BelegTypen.IsVerkaufbeleg(Beleg.BelegTyp) == BelegTypen.IsVerkaufbeleg(quellBelegtyp))
			{
				if (quellBelegtyp == BelegTyp.Angebot && Beleg.BelegTyp == BelegTyp.Auftrag || quellBelegtyp == BelegTyp.Anfrage && Beleg.BelegTyp == BelegTyp.Bestellung)
				{
					this.ZugeordneterGeschäftspartner = quellPos.ZugeordneterGeschäftspartner;
				}
			}
			else
			{
				this.ZugeordneterGeschäftspartner = quellPos.Beleg.Geschäftspartner;
			}

			// A bill of materials with serial numbers can only be moved one piece at a time
			// outside quotes and inquiries, so a requested quantity of, say, 3 is reset to 1 and
			// the user is told.
			if (quellPos.Stückliste != null &&
				quellPos.Stückliste.HatSeriennummernführung &&
				Beleg.BelegTyp != BelegTyp.Angebot &&
				Beleg.BelegTyp != BelegTyp.Anfrage &&
				menge != 1)
			{
				Menge = 1;
				ZephirEvents.Notification(Sprachtools.Translate("Die Menge einer seriennummernpflichtigen Stückliste wurde auf 1 zurückgesetzt"));
			}
			else
				Menge = menge;

			// On the same side, unit price and discount are copied. From sales to purchase, the
			// price is looked up as a purchase price for the target partner, or the source's
			// assigned partner when the target has none, using the given price basis.
			if (BelegTypen.IsVerkaufbeleg(quellBelegtyp) == BelegTypen.IsVerkaufbeleg(beleg.BelegTyp))
			{
				this.EinzelPreis = quellPos.einzelPreis;
				this.rabatt = quellPos.rabatt;
			}
			else if (BelegTypen.IsVerkaufbeleg(quellBelegtyp) && BelegTypen.IsEinkaufbeleg(this.Beleg.BelegTyp))
			{
				this.EinzelPreis = PositionsToolkit.GetEinkaufspreis(quellPos, quellPos.Menge, beleg.Geschäftspartner != null ? beleg.Geschäftspartner : quellPos.ZugeordneterGeschäftspartner, preisbasis);
			}
			// From purchase to sales, the sales price comes from the article's price list for this
			// document, and the purchase price becomes the source unit price times the article's
			// sales quantity divided by the source's quantity multiplied by price-per-quantity and
			// unit factor; other directions copy EKP.
			if (BelegTypen.IsVerkaufbeleg(this.Beleg.BelegTyp) && BelegTypen.IsEinkaufbeleg(quellBelegtyp))
			{
				decimal pumEinheitFaktor = 1;
				if (quellPos.Artikel != null)
				{
					pumEinheitFaktor = quellPos.Artikel.BasisArtikel.VKMenge;
					this.EinzelPreis = quellPos.Artikel.GetVK(quellPos.Artikel.PreisListe[this.Beleg.PreisListe], this.Beleg.BruttoNetto);
				}
				this.EKP = FMath.Round(quellPos.einzelPreis * pumEinheitFaktor / PositionsToolkit.GetArtikelpositionMengeMultipliziert(quellPos, quellPos.PreisProMenge, quellPos.EinheitUmrechnungsFaktorZurBerechnung));
			}
			else
				this.EKP = quellPos.EKP;

			Projekt = quellPos.Projekt;

			this.Kostenstelle = quellPos.Kostenstelle;
			this.Kostenträger = quellPos.Kostenträger;
			this.FiBuKonto = quellPos.FiBuKonto;
			// For a line without an article, only an account carries the tax. If the account's tax
			// key is of the wrong kind for this side, a key of the other kind with the same rate
			// is searched and its account taken.
			if (artikel == null && fibukonto != null)
			{
				string fehler = "";
				string steuerschlüsselALT = fibukonto.Steuerschlüssel.Bezeichnung;

				if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp) && fibukonto.Funktion == KontoFunktion.Mehrwertst)
				{
					// For purchase documents, a VAT account is swapped for the cost account of an
					// input-tax key with the same rate; the ID exclusion skips the current key.
					string ssql = String.Format("SELECT Kostenkonto FROM steuerschluessel WHERE SteuerschluesselID<>{0} and fpsteuersatz={1} and eSchluesselart={2}", fibukonto.Steuerschlüssel.ID, DbTools.ValueToDBValue(fibukonto.Steuerschlüssel.Steuersatz), ((EnumWrapper)FiBuModul.SchlüsselArt.Vorsteuer).ID);
					IList accounts = dbConn.getSingleColumn_Raw(ssql);
					if (accounts != null && accounts.Count > 0)
					{
						this.FiBuKonto = new FiBuModul.SachKonto((int)accounts[0]);
						fehler = fibukonto.Steuerschlüssel.Bezeichnung;
					}
					else
						fehler = null;
				}
				else if (BelegTypen.IsVerkaufbeleg(beleg.BelegTyp) && fibukonto.Funktion == KontoFunktion.Vorst)
				{
					string ssql = String.Format("SELECT Erloeskonto FROM steuerschluessel WHERE SteuerschluesselID<>{0} and fpsteuersatz={1} and eSchluesselart={2}", fibukonto.Steuerschlüssel.ID, DbTools.ValueToDBValue(fibukonto.Steuerschlüssel.Steuersatz), ((EnumWrapper)FiBuModul.SchlüsselArt.Mehrwertsteuer).ID);
					IList accounts = dbConn.getSingleColumn_Raw(ssql);
					if (accounts != null && accounts.Count > 0)
					{
						this.FiBuKonto = new FiBuModul.SachKonto((int)accounts[0]);
						fehler = fibukonto.Steuerschlüssel.Bezeichnung;
					}
					else
						fehler = null;
				}
				// fehler stays "" when no swap was needed and no message appears. It becomes null
				// when no matching key exists, which gives the error message, and it holds the new
				// key's name after a swap, which gives the correction message.
				if (fehler == null)
					ZephirEvents.Notification(Sprachtools.Translate("Der Steuerschlüssel '{0}' für den Direktartikel '{1}' ist fehlerhaft und muß angepaßt werden!", new object[] { steuerschlüsselALT, quellPos.Bezeichnung1 }));
				else if (fehler != "")
					ZephirEvents.Notification(Sprachtools.Translate("Der vorhandene Steuerschlüssel '{0}' für den Direktartikel '{1}' hatte den falschen Schlüsseltyp und wurde korrigiert. Der neue Steuerschlüssel lautet nun '{2}'.", new object[] { steuerschlüsselALT, quellPos.Bezeichnung1, fehler }));
			}
			this.Ausgangslager = quellPos.Ausgangslager;
			this.ZielLager = quellPos.ZielLager;
			this.Vertreter1 = quellPos.Vertreter1;
			this.Vertreter2 = quellPos.Vertreter2;
			this.VertreterAnteil2 = quellPos.VertreterAnteil2;
			this.Steuerschlüssel = quellPos.Steuerschlüssel;
			this.TeilsummenZugehörigkeit = quellPos.TeilsummenZugehörigkeit;
			this.PreisProMenge = quellPos.PreisProMenge;
			this.Skontierbar = quellPos.Skontierbar;
			this.kurzText = quellPos.kurzText;
			this.langText = quellPos.langText;
			// Quote to order and inquiry to purchase order keep the source's distance between
			// document date and due date: a source due 10 days after its document date gives a due
			// date 10 days after this document's date. Purchase order to purchase order does the
			// same with FälligkeitsDatum.
			if (quellBelegtyp == BelegTyp.Angebot && Beleg.BelegTyp == BelegTyp.Auftrag || quellBelegtyp == BelegTyp.Anfrage && Beleg.BelegTyp == BelegTyp.Bestellung)
			{
				if (quellPos.FälligkeitsDatum2 != null)
					FälligkeitsDatum = (DatabaseLibrary.ZephirDate)(Beleg.BelegDatum.Date + (quellPos.FälligkeitsDatum2.Date - quellPos.Beleg.BelegDatum.Date));
			}
			else if (quellBelegtyp == BelegTyp.Bestellung && Beleg.BelegTyp == BelegTyp.Bestellung)
				FälligkeitsDatum = (DatabaseLibrary.ZephirDate)(Beleg.BelegDatum.Date + (quellPos.FälligkeitsDatum.Date - quellPos.Beleg.BelegDatum.Date));
			else if (quellBelegtyp != Beleg.BelegTyp)
				FälligkeitsDatum = quellPos.FälligkeitsDatum;
			// Falls back to the document's due date, then the mapped lead-time default, so a
			// derived line gets a date whenever one can be worked out.
			if (FälligkeitsDatum == null)
				FälligkeitsDatum = Beleg.FälligkeitsDatum;
			if (MappedLieferfrist == null)
				MappedLieferfrist = LieferfristVoreinstellung();

			// When crossing sides, the tax key is assigned again for the new side and the
			// article's cost or revenue account replaces the copied one. On the same side, the
			// source key is checked against this document, and the key is assigned fresh only if
			// the source had none.
			if (BelegTypen.IsVerkaufbeleg(quellBelegtyp) && BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
			{
				Steuerschlüssel = Belege.SteuerschlüsselZuweisen(this, Artikel);
				if (Artikel != null) FiBuKonto = Artikel.BasisArtikel.Kostenkonto;
			}
			else if (BelegTypen.IsEinkaufbeleg(quellBelegtyp) && BelegTypen.IsVerkaufbeleg(beleg.BelegTyp))
			{
				Steuerschlüssel = Belege.SteuerschlüsselZuweisen(this, Artikel);
				if (Artikel != null) FiBuKonto = Artikel.BasisArtikel.Erlöskonto;
			}
			else if (quellPos.Steuerschlüssel != null)
			{
				Steuerschlüssel = beleg.SteuerschlüsselTest(quellPos.Steuerschlüssel.ID);
			}
			else
				Steuerschlüssel = Belege.SteuerschlüsselZuweisen(this, Artikel);

			// Only these pairs record the source as predecessor: orders from quote, framework
			// order or purchase order, and purchase orders from framework purchase order, inquiry
			// or customer order. Mengenüberführung and Delete use this link.
			if (Beleg.BelegTyp == BelegTyp.Auftrag && (quellBelegtyp == BelegTyp.Angebot || quellBelegtyp == BelegTyp.Rahmenauftrag || quellBelegtyp == BelegTyp.Bestellung) ||
				Beleg.BelegTyp == BelegTyp.Bestellung && (quellBelegtyp == BelegTyp.Rahmenbestellung || quellBelegtyp == BelegTyp.Anfrage || quellBelegtyp == BelegTyp.Auftrag))
				this.VorgängerPosition = quellPos;
			// A purchase order for a direct-delivery customer order ships to the customer's
			// address. An address of this document whose QuellLieferanschrift is the same object
			// is reused, and otherwise a copy is saved once and later lines find it.
			if (Beleg.BelegTyp == BelegTyp.Bestellung && quellBelegtyp == BelegTyp.Auftrag && quellPos.Direktlieferung)
			{
				Direktlieferung = quellPos.Direktlieferung; this.VorgängerPosition = quellPos;
				Lieferanschrift direktLieferanschrift = null;
				bool lieferanschriftVorhanden = false;
				foreach (Lieferanschrift lieferanschrift in Beleg.Lieferanschriften)
					if (lieferanschrift.QuellLieferanschrift == quellPos.Lieferanschrift)
					{
						lieferanschriftVorhanden = true;
						direktLieferanschrift = lieferanschrift;
						break;
					}
				if (!lieferanschriftVorhanden)
				{
					direktLieferanschrift = new Lieferanschrift(Beleg);
					direktLieferanschrift.Anschrift.Übernehmen(quellPos.Lieferanschrift.Anschrift);
					direktLieferanschrift.SetGeschäftspartner(quellPos.Lieferanschrift.Geschäftspartner, true);
					direktLieferanschrift.Ansprechpartner = quellPos.Lieferanschrift.Ansprechpartner;
					direktLieferanschrift.AnsprechpartnerName = quellPos.Lieferanschrift.AnsprechpartnerName;
					direktLieferanschrift.Telefon = quellPos.Lieferanschrift.Telefon;
					direktLieferanschrift.Bezeichnung = quellPos.Lieferanschrift.Bezeichnung;
					direktLieferanschrift.Bezeichnung2 = quellPos.Lieferanschrift.Bezeichnung2;
					direktLieferanschrift.Lieferbedingung = quellPos.Lieferanschrift.Lieferbedingung;
					direktLieferanschrift.PaketNummer = quellPos.Lieferanschrift.PaketNummer;
					direktLieferanschrift.Transportart = quellPos.Lieferanschrift.Transportart;
					direktLieferanschrift.VersandInfo = quellPos.Lieferanschrift.VersandInfo;

					direktLieferanschrift.QuellLieferanschrift = quellPos.Lieferanschrift;
					direktLieferanschrift.Save();
				}
				this.Lieferanschrift = direktLieferanschrift;
			}
			else
			{
				// Otherwise an address of this document with the same partner and equal content is
				// reused by ID, and only when none matches is the source address copied, linked to
				// its source and saved.
				bool lieferanschriftVorhanden = false;
				int lieferanschriftID = 0;
				foreach (Lieferanschrift lieferanschrift in Beleg.Lieferanschriften)
					if (lieferanschrift.GeschäftspartnerID == quellPos.Lieferanschrift.GeschäftspartnerID &&
						lieferanschrift.LieferanschriftenGleich(quellPos.Lieferanschrift))
					{
						lieferanschriftVorhanden = true;
						lieferanschriftID = lieferanschrift.ID;
						break;
					}
				if (!lieferanschriftVorhanden)
				{
					Lieferanschrift neuelieferanschrift = new Lieferanschrift(Beleg);
					neuelieferanschrift.Anschrift.Übernehmen(quellPos.Lieferanschrift.Anschrift);
					neuelieferanschrift.SetGeschäftspartner(quellPos.Lieferanschrift.Geschäftspartner, true);
					neuelieferanschrift.Ansprechpartner = quellPos.Lieferanschrift.Ansprechpartner;
					neuelieferanschrift.AnsprechpartnerName = quellPos.Lieferanschrift.AnsprechpartnerName;
					neuelieferanschrift.Telefon = quellPos.Lieferanschrift.Telefon;
					neuelieferanschrift.Bezeichnung = quellPos.Lieferanschrift.Bezeichnung;
					neuelieferanschrift.Bezeichnung2 = quellPos.Lieferanschrift.Bezeichnung2;
					neuelieferanschrift.Lieferbedingung = quellPos.Lieferanschrift.Lieferbedingung;
					neuelieferanschrift.PaketNummer = quellPos.Lieferanschrift.PaketNummer;
					neuelieferanschrift.Transportart = quellPos.Lieferanschrift.Transportart;
					neuelieferanschrift.VersandInfo = quellPos.Lieferanschrift.VersandInfo;
					neuelieferanschrift.QuellLieferanschrift = quellPos.Lieferanschrift;
					neuelieferanschrift.Save();
					this.Lieferanschrift = neuelieferanschrift;
				}
				else
					this.Lieferanschrift = beleg.GetLieferanschriftFromID(lieferanschriftID);
			}
			// A reservation moves from quote to order: the quote line's stock plans are removed
			// and its flag is cleared both in memory and in its row, so the quantity is not
			// reserved twice.
			if (Beleg.BelegTyp == BelegTyp.Auftrag && quellBelegtyp == BelegTyp.Angebot && quellPos.PositionReservieren)
			{
				this.PositionReservieren = true;
				quellPos.LagerplanungLöschen();
				quellPos.PositionReservieren = false;
				dbConn.UpdateValues("bestellungartikelpositionen",
					"BestellungArtikelPositionenID=" + quellPos.ID, new Parameter("bPositionReservieren", false));
			}

			if (quellBelegtyp == BelegTyp.Angebot || quellBelegtyp == BelegTyp.Anfrage)
			{
				if (Beleg.BelegTyp == BelegTyp.Angebot || Beleg.BelegTyp == BelegTyp.Anfrage)
				{
					this.AlternativPosition = quellPos.AlternativPosition;
				}
			}
			// The source print flags are adapted for this line; a line with a nonzero total cannot
			// stay hidden in print, so DruckUnterdrücken is cleared for it.
			Belege.DruckFlagsAnpassen(this, quellPos.ArtikelDruckAnsicht);
			if (this.GesamtPreis != 0)
				this.ArtikelDruckAnsicht &= ~ArtikelDruckAnsicht.DruckUnterdrücken;

			// Alternative lines only make sense in inquiries and quotes, so the flag is copied
			// from any source type whenever the target is one of those.
			if (Beleg.BelegTyp == BelegTyp.Anfrage || Beleg.BelegTyp == BelegTyp.Angebot)
			{
				this.AlternativPosition = quellPos.AlternativPosition;
			}
			BelegPositionsNummerAlternativ = quellPos.BelegPositionsNummerAlternativ;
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

		public int FremdleistungFlag
		{
			get { return fremdleistungFlag; }
			set { fremdleistungFlag = value; }
		}

		public LagerModul.LagerPlatz Ausgangslager
		{
			get { return ausgangslager; }
			set { ausgangslager = value; }
		}

		public LagerModul.LagerPlatz ZielLager
		{
			get { return zielLager; }
			set { zielLager = value; }
		}

		/// <summary>
		/// The partner is loaded on first access from its stored ID, and the setter keeps the ID in
		/// sync, writing 0 for null.
		/// </summary>
		public GeschäftspartnerModul.Geschäftspartner ZugeordneterGeschäftspartner
		{
			get
			{
				if (zugeordneterGeschäftspartner == null && zugeordneterGeschäftspartnerID != 0)
				{
					zugeordneterGeschäftspartner = GeschäftspartnerModul.Geschäftspartner.GeschäftspartnerLaden(zugeordneterGeschäftspartnerID);
				}

				return zugeordneterGeschäftspartner;
			}
			set
			{
				zugeordneterGeschäftspartner = value;
				zugeordneterGeschäftspartnerID = DatensatzToolkit.GetNullSafeID(zugeordneterGeschäftspartner);
			}
		}

		/// <summary>
		/// Partial call-off is refused only for a line with a valid bill-of-materials ID whose list
		/// has serial numbers.
		/// </summary>
		public bool TeilabrufZulässig
		{
			get
			{
				return !DatensatzToolkit.IsValidID(stücklisteID) || !Stückliste.HatSeriennummernführung;
			}
		}

		/// <summary>
		/// Throws when partial call-off is refused and the amount is neither 0 nor the full
		/// quantity: with Menge 3, amounts 0 and 3 pass and 2 throws.
		/// </summary>
		public void DemandTeilabrufMenge(decimal abrufmenge)
		{
			if (!TeilabrufZulässig &&
				abrufmenge != 0 &&
				Menge != abrufmenge)
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Kein Teilabruf zulässig"));
		}

		/// <summary>
		/// Each assigned transfer quantity is checked through DemandTeilabrufMenge before it is
		/// stored.
		/// </summary>
		public decimal TempÜberführungsMenge
		{
			get
			{
				return tempÜberführungsMenge;
			}
			set
			{
				DemandTeilabrufMenge(value);
				tempÜberführungsMenge = value;
			}
		}
		/// <summary>
		/// Adds up the transfer quantities of all single objects (serials or batches) of this line,
		/// loading the collection if needed.
		/// </summary>
		public decimal ZuÜberführendeSeriennummern
		{
			get
			{
				decimal summe = 0;
				foreach (IPositionsEinzelObjekt obj in this.EinzelObjekte)
				{
					summe = summe + obj.ÜberführungsMenge;
				}

				return summe;
			}
		}

		/// <summary>
		/// Liefert die Voreinstellung der Lieferfrist für die Position
		/// </summary>
		/// <returns></returns>
		private ZephirDate LieferfristVoreinstellung()
		{
			// The partner's lead time in days wins when nonzero; otherwise the sales or purchase
			// default from the settings is used. The days are counted as working days from the
			// document date, and null is returned for documents that are neither sales nor
			// purchase.
			if (Beleg.Geschäftspartner != null && Beleg.Geschäftspartner.LieferfristTage != 0)
				return Beleg.BelegDatum.AddDays_WorkWeek(Beleg.Geschäftspartner.LieferfristTage);
			else if (BelegTypen.IsVerkaufbeleg(Beleg.BelegTyp))
				return Beleg.BelegDatum.AddDays_WorkWeek(WaWiEinrichtung.GetEinrichtung().Lieferfrist);
			else if (BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp))
				return Beleg.BelegDatum.AddDays_WorkWeek(WaWiEinrichtung.GetEinrichtung().EKLieferfrist);
			return null;
		}
		/// <summary>
		/// Fills every field from a row of bestellungartikelpositionen. Related objects keep only
		/// their IDs here and load on first access; the storage places and the EK factor are
		/// resolved right away.
		/// </summary>
		public void Load(IDataRecordEx rd)
		{
			int newArtikelID = 0;

			id = rd.GetInt32("bestellungartikelpositionenID");
			artikelNummer = rd.GetString("aArtikelNummer");
			artikelNummer2 = rd.GetString("aArtikelNummer2");
			bestellnummer = rd.GetString("aLieferantennummer");
			menge = rd.GetDecimal("fpMenge");
			zeichnungsnummer = rd.GetString("aZeichnungsnummer");
			version = rd.GetString("aVersion");
			einzelPreis = rd.GetDecimal("fpEinzelPreis");
			gesamtPreis = rd.GetDecimal("fpGesamtPreis");
			rohertrag = rd.GetDecimal("fpRohertrag");
			bezeichnung1 = rd.GetString("aBez1");
			bezeichnung2 = rd.GetString("aBez2");
			notizen = rd.GetString("aNotizen");
			rabatt = rd.GetDecimal("fpRabatt");
			retoureMenge = rd.GetDecimal("fpRetoureMenge");
			abgerufeneMenge = rd.GetDecimal("fpAbgerufeneMenge");
			belegPosition = rd.GetInt32("BelegPosition");
			FälligkeitsDatum = rd.GetZephirDate("dateLieferfrist");
			// The meaning of dateFaellig2 depends on the document type. Without a document no type
			// is known, so both secondary dates are cleared.
			if (beleg != null)
			{
				if (beleg.BelegTyp == BelegTyp.Anfrage || beleg.BelegTyp == BelegTyp.Angebot)
				{
					fälligkeitsDatum2 = rd.GetZephirDate("dateFaellig2");
					bestFälligkeitsDatum = null;
				}
				else if (beleg.BelegTyp == BelegTyp.Bestellung || beleg.BelegTyp == BelegTyp.Auftrag)
				{
					fälligkeitsDatum2 = null;
					bestFälligkeitsDatum = rd.GetZephirDate("dateFaellig2");
				}
				else
				{
					fälligkeitsDatum2 = null;
					bestFälligkeitsDatum = null;
				}
			}
			else
			{
				FälligkeitsDatum2 = null;
				bestFälligkeitsDatum = null;
			}
			stSchlID = rd.GetInt32("SteuerschluesselID");
			kostenstelleID = DB_Connection.DBToInt(rd["KostenstelleID"]);
			kostenträgerID = DB_Connection.DBToInt(rd["KostentraegerID"]);
			kostenkontoID = DB_Connection.DBToInt(rd["KostenkontoID"]);
			vertreterID1 = rd.GetNullsafeInt("VertreterID1");
			vertreterID2 = rd.GetNullsafeInt("VertreterID2");
			prozentFürVertreter2 = rd.GetInt32("ProzentFuerVertreter2");
			ausgangslager = LagerModul.LagerManager.GetLagerPlatzEx(rd.GetNullsafeInt("AusgangslagerplatzID"));
			zielLager = LagerModul.LagerManager.GetLagerPlatzEx(rd.GetNullsafeInt("LagerplatzID"));
			typ = (PositionsTyp)rd.GetInt32("ePositionsTyp");
			ekp = rd.GetDecimal("fpEKP");
			ekfaktorID = rd.GetNullsafeInt("EKFaktorID");
			// An EinkaufFaktor row supplies factor, direction, unit and price-per-quantity;
			// without one the line falls back to unit "Stück" and factor and quantity 1.
			if (ekfaktorID > 0)
			{
				ArtikelModul.EinkaufFaktor ekf = new ArtikelModul.EinkaufFaktor(ekfaktorID);
				this.faktor = ekf.FaktorEKzuVKZurAnzeige;
				this.bfaktorVkZuEk = ekf.bFaktorVkZuEk;
				this.einheit = ekf.EKEinheit;
				this.ekMenge = ekf.EKMenge;
			}
			else
			{
				this.bfaktorVkZuEk = false;
				this.einheit = "Stück";
				this.ekMenge = 1;
				this.faktor = 1;
			}

			this.lieferanschriftID = DB_Connection.DBToInt(rd["lieferanschriftID"]);
			this.belegID = rd.GetInt32("bestellungID");
			this.katalogartikelID = rd.GetNullsafeInt("LieferantenArtikelstammID");
			newArtikelID = rd.GetNullsafeInt("artikelID");
			this.stücklisteID = rd.GetNullsafeInt("stuecklisteID");
			this.inRechnung = rd.GetDecimal("fpInRechnung");
			this.abschlagMenge1 = rd.GetNullsafeDecimal("fpAbschlagMenge");
			this.lagerbebucht = rd.GetBoolean("bLagerbebucht");
			this.direktlieferung = rd.GetBoolean("bDirektlieferung");
			this.positionReservieren = rd.GetBoolean("bPositionReservieren");
			this.vorgängerPosID = rd.GetNullsafeInt("VorgaengerArtikelPositionenID");
			Skontierbar = rd.GetBoolean("bSkonto");
			Provisionierbar = rd.GetBoolean("bProvision");
			this.artikelDruckAnsicht = (ArtikelDruckAnsicht)rd.GetInt32("xArtikelDruckAnsicht");
			this.stücklistenImportType = (ExportType)rd.GetInt32("xStuecklistenImportType");
			this.stücklistenImportObjekte = rd.GetInt32("xStuecklistenImportObjekte");
			this.teilsummenZugehörigkeit = rd.GetInt32("xTeilsumme");
			// Only the picking slip and putaway bits are decoded; the life-record flag is always
			// false on load.
			int läUndRü = rd.GetInt32("LagerbelegeErzeugen");
			this.lebenslaufErzeugen = false;
			this.rüstscheinErzeugen = (läUndRü & F_RÜSTSCHEIN) == F_RÜSTSCHEIN;
			this.einlagerungErzeugen = (läUndRü & F_EINLAGERUNG) == F_EINLAGERUNG;
			this.projektID = rd.GetNullsafeInt("projektID");
			this.BelegPositionsNummer = rd.GetString("aBelegPositionsNummer");
			this.BelegPositionsNummerAlternativ = rd.GetString("aBelegPositionsNummerAlternativ");

			// aKundenPositionsNummer packs five newline-separated fields: customer position,
			// customer mark, customer storage, VDA use key and source document ID. Missing
			// trailing fields become empty, so "12\nAB" gives position "12", mark "AB" and empty
			// storage.
			string kpn = rd.GetString("aKundenPositionsNummer");
			string[] s = kpn.Split('\n');
			this.KundenPositionsNummer = s.Length > 0 ? s[0] : "";
			this.ZeichenKunde = s.Length > 1 ? s[1] : "";
			this.LagerKunde = s.Length > 2 ? s[2] : "";
			// Only a first character from 1 to 8 is parsed as a VDA key; anything else, or a
			// failed lookup, falls back to Serie.
			if (s.Length > 3 && s[3].Length > 0 && s[3][0] > '0' && s[3][0] <= '8')
				try { this.vdaVerwSchl = VDAverwendungsschlüssel.GetByID(Int32.Parse(s[3].Substring(0, 1))); }
				catch { this.vdaVerwSchl = VDAverwendungsschlüssel.Serie; }
			else
				this.vdaVerwSchl = VDAverwendungsschlüssel.Serie;

			this.quellBelegIdOhneQuellbeleg = s.Length >4 && s[4].Trim().Length >0 ? s[4].Trim() : "";

			KurzText = rd.GetString("aKurzText");
			LangText = rd.GetString("aLangText");
			this.AlternativPosition = AlternativPosition.GetByID(rd.GetInt32("eAlternativPosition"));
			this.zugeordneterGeschäftspartnerID = rd.GetNullsafeInt("ZugeordneterGeschaeftspartnerID");
			// Stock plans are read by this row's ID, so they are reloaded after every Load.
			RefreshLagerplanungen();
			this.serienNrVerwOhneArtikelLaden = ArtikelModul.SerienNrVerw.GetByID(rd.GetInt32("eSerienNrVerw"));
			this.chargenNrVerwOhneArtikelLaden = ArtikelModul.ChargenNrVerw.GetByID(rd.GetInt32("eChargenNrVerw"));
			// The article ID is written straight to the field at the end, so the ArtikelID
			// setter's type check is not applied while loading.
			this.artikelID = newArtikelID;
		}

		public void RefreshLagerplanungen()
		{
			this.lagerPlanungen = LagerModul.Lagerplanung.GetLagerplanungen2(this.id, false);
		}

		/// <summary>
		/// Parses the same packed customer-position string as Load without touching an instance;
		/// the first field is ignored and the VDA key follows the same 1 to 8 rule.
		/// </summary>
		public static void VDAdatenAusKundenposition(string kpn, out string zeichenKunde, out string lagerKunde, out VDAverwendungsschlüssel verwschl)
		{
			string[] s = kpn.Split('\n');
			zeichenKunde = s.Length > 1 ? s[1] : "";
			lagerKunde = s.Length > 2 ? s[2] : "";
			if (s.Length > 3 && s[3].Length > 0 && s[3][0] > '0' && s[3][0] <= '8')
				try { verwschl = VDAverwendungsschlüssel.GetByID(Int32.Parse(s[3].Substring(0, 1))); }
				catch { verwschl = VDAverwendungsschlüssel.Serie; }
			else
				verwschl = VDAverwendungsschlüssel.Serie;
		}

		/// <summary>
		/// For a new order line derived from a quote, moves the production-order assignments of
		/// every production article in the line from the quote line to this line, and marks the
		/// production orders and resource bookings as sales-order type.
		/// </summary>
		private void FertigungsauftragBelegzuordnungUpdaten()
		{
			if (DatensatzToolkit.IsValidID(ArtikelID) || DatensatzToolkit.IsValidID(stücklisteID))
				foreach (LagerModul.ArtikelObjekt objekt in
					Belege.BasisPositionsArtikelIDListe((IArtikelPosition)this, LagerführungsDatensatz, Menge, true))
					if (DatensatzToolkit.IsValidID(objekt.ArtikelID) &&
						objekt.Artikel.BasisArtikel.ArtikelTyp == ArtikelTyp.Produktionsartikel)
					{
						// The ? placeholders appear to be filled in the order the parameters are
						// listed, so the fifth value, the predecessor's ID, selects the assignment
						// rows through anp, and the second and third values re-point them to this
						// line and document. The quantity is converted from the sales unit to the
						// production unit.
						dbConn.nonquery(@"
						update FeAuftragBelegZuordnung fbz, bestellungartikelpositionen anp, Fertigungsauftrag feau
						set 
						feau.bFertigungsauftragTyp = ?,
						fbz.BestellungArtikelPositionenID = ?,
						fbz.WaWiBelegID = ?, 
						fbz.fpMenge = ?
						where 
						feau.AuftragID=fbz.FeAuftragID
						and fbz.BestellungArtikelPositionenID = anp.BestellungArtikelPositionenID 
						and anp.BestellungArtikelPositionenID = ?
						and fbz.variantenID = anp.artikelID 
						and fbz.variantenID =?",
							new Parameter("bFertigungsauftragTyp", FertigungsauftragTyp.OrderSales),
							new Parameter("BestellungArtikelPositionenID", ID),
							new Parameter("bestellungID", ((IDatabaseRow)Beleg).ID),
							new Parameter("fpMenge", objekt.Artikel.BasisArtikel.VkEinheitZuPpsEinheit(objekt.Menge)),
							new Parameter("VorgaengerArtikelPositionenID", vorgängerPosID),
							new Parameter("variantenID", objekt.ArtikelID));

						// Runs after the first update, so the assignments now point to this line's
						// ID, and the resource bookings of those production orders get the same
						// order type.
						dbConn.nonquery(@"
						UPDATE RessourcenBelegung rb, FeAuftragBelegZuordnung fbz, Fertigungsauftrag feau, BestellungArtikelPositionen bap
						SET rb.eFertigungsAuftragTyp = ? 
						WHERE
						rb.FeAuID = feau.AuftragID
						AND feau.AuftragID = fbz.FeAuftragID
						AND fbz.BestellungArtikelPositionenID = bap.BestellungArtikelPositionenID
						AND bap.BestellungArtikelPositionenID =?",
							new Parameter("bFertigungsauftragTyp", FertigungsauftragTyp.OrderSales),
							new Parameter("BestellungArtikelPositionenID", ID));
					}
		}

		/// <summary>
		/// Copies each single object of the predecessor whose transfer quantity is nonzero; the
		/// object is constructed with this line as owner and the reference is not kept here.
		/// </summary>
		private void SerialÜbernahme()
		{
			if (vorgängerPos != null)
				foreach (PositionsEinzelObjekt obj in vorgängerPos.EinzelObjekte)
				{
					if (obj.ÜberführungsMenge != 0)
					{
						new PositionsEinzelObjekt(this, obj);
					}
				}
		}

		/// <summary>
		/// Marks the document as modified, takes the next free ID, and writes a minimal row; Save
		/// fills the remaining columns with an update right after. The ID must be set first because
		/// the ID getter throws on 0.
		/// </summary>
		private void Insert()
		{
			((IDatensatz)Beleg).SetModified();
			//neue id erzeugen für die neue position
			id = dbConn.NextAvailableID("bestellungartikelpositionen", "BestellungArtikelPositionenID");
			dbConn.InsertValues("bestellungartikelpositionen",
				new Parameter("BestellungArtikelPositionenID", id),
				new Parameter("BestellungID", ((IDatabaseRow)Beleg).ID),
				new Parameter("LieferanschriftID", Lieferanschrift),
				new Parameter("ePositionsTyp", typ),
				new Parameter("LagerPlatzID", zielLager == null ? null : (object)zielLager.ID),
				new Parameter("LagerbelegeErzeugen", ((rüstscheinErzeugen ? 0x01 : 0x00) + (einlagerungErzeugen ? 0x02 : 0x00)))
			);
			// Production assignments are moved only for a brand-new order line whose predecessor
			// line lies in a quote.
			if (isnew && DatensatzToolkit.IsValidID(vorgängerPosID) && VorgängerPosition != null &&
				Beleg.BelegTyp == BelegTyp.Auftrag && ((IPosition)VorgängerPosition).Beleg.BelegTyp == BelegTyp.Angebot)
				FertigungsauftragBelegzuordnungUpdaten();
		}

		/// <summary>
		/// Writes only the sort order and the position number, so a caller can renumber lines
		/// without saving them in full.
		/// </summary>
		public void SetPosition()
		{
			//Bindet die Position von Außen in die Reihenfolge des Beleges ein
			dbConn.UpdateValues("bestellungartikelpositionen",
				"bestellungartikelpositionenID=" + ID,
				new Parameter("BelegPosition", BelegPosition),
				new Parameter("aBelegPositionsNummer", BelegPositionsNummer));
		}

		/// <summary>
		/// Converts the line quantity into the unit of single objects: when the sales unit is
		/// selected, Menge is used as it is, otherwise it is multiplied by the unit factor. Menge 3
		/// with factor 12 gives 36; batches keep the set decimals, everything else is rounded to a
		/// whole number.
		/// </summary>
		public decimal GetMaximaleObjektMengeUmrechnung()
		{
			decimal mng = 0;
			if (this.bVerkaufseinheitAusgewählt)
				mng = Menge;
			else
				mng = Menge * (FaktorEinheitZuVKZurBerechnung);

			if (this.SerialBehandlung == SerialBehandlung.Chargen) return Math.Round(mng, einr.MengenangabenNKS);
			else return Math.Round(mng);
		}

		public DatabaseLibrary.Base.IDatensatz LagerführungsDatensatz
		{
			get
			{
				if (this.PositionsTyp == PositionsTyp.Stückliste) return Stückliste;
				else return Artikel;
			}
		}

		/// <summary>
		/// Loads the parent document on first access and puts this instance into its line list in
		/// place of the copy with the same ID, as the ID constructor does.
		/// </summary>
		public IBeleg Beleg
		{
			get
			{
				if (beleg == null)
				{
					beleg = Belege.BelegLaden(belegID);
					for (int i = 0; i < beleg.Positionen.Count; i++)
						if (beleg.Positionen[i] is BasisArtikelPosition &&
							((BasisArtikelPosition)beleg.Positionen[i]).ID == ID)
						{
							beleg.Positionen[i] = this;
							break;
						}
				}
				return beleg;
			}
		}

		public AlternativPosition AlternativPosition
		{
			get { return alternativPosition; }
			set { alternativPosition = value; }
		}

		public bool Skontierbar
		{
			get { return skontierbar; }
			set { skontierbar = value; }
		}

		public bool Provisionierbar
		{
			get { return provisionierbar; }
			set { provisionierbar = value; }
		}

		public bool PositionReservieren
		{
			get { return positionReservieren; }
			set { positionReservieren = value; }
		}

		public bool Direktlieferung
		{
			get { return direktlieferung; }
			set { direktlieferung = value; }
		}

		/// <summary>
		/// Factor used in calculations: 0 counts as 1, and when the factor is stored as
		/// sales-to-purchase it is inverted, so a stored 4 gives 0.25.
		/// </summary>
		public decimal EinheitUmrechnungsFaktorZurBerechnung
		{
			get
			{
				if (faktor != 0)
				{
					if (!this.bFaktorVkZuEk)
						return faktor;
					else
						return 1 / faktor;
				}
				else
					return 1;
			}
		}
		/// <summary>
		/// Display factor without inversion, only 0 mapped to 1. EinheitUmrechnungsFaktor below
		/// reads the same way, but its setter writes faktor directly.
		/// </summary>
		public decimal EinheitUmrechnungsFaktorZurAnzeige
		{
			get
			{
				if (faktor != 0)
					return faktor;
				else
					return 1;
			}
		}

		public bool bFaktorVkZuEk
		{
			get { return this.bfaktorVkZuEk; }
			set { this.bfaktorVkZuEk = value; }
		}

		/// <summary>
		/// sum. welche EK_VK Einheiten sich unterscheiden
		/// </summary>
		public bool bEkVkEinheitenUnterschiedlich
		{
			// True only in purchase documents for a stock-managed article with a sales unit: the
			// supplier item's unit, or else the article's purchase unit, must be set and differ
			// from the sales unit.
			get
			{
				if (this.Artikel != null &&
					this.Beleg != null &&
					this.Artikel.BasisArtikel != null &&
					BelegTypen.IsEinkaufbeleg(this.Beleg.BelegTyp) &&
					this.Artikel.BasisArtikel.Bestandführung &&
					!String.IsNullOrEmpty(this.Artikel.BasisArtikel.VKEinheit))
					if (Lieferantenartikel != null) return !String.IsNullOrEmpty(Lieferantenartikel.Einheit) && Lieferantenartikel.Einheit != this.Artikel.BasisArtikel.VKEinheit;
					else return !String.IsNullOrEmpty(this.Artikel.BasisArtikel.EKEinheit) && this.Artikel.BasisArtikel.EKEinheit != this.Artikel.BasisArtikel.VKEinheit;
				else return false;
			}
		}

		public bool bVerkaufseinheitAusgewählt
		{
			get
			{
				// Both preceding conditions require a loaded article, so the article's sales unit
				// is only read when one exists; the result is true when the line's unit equals
				// that sales unit.
				return (this.bEkVkEinheitenUnterschiedlich || this.bLieferantenartikelMitBasisartikelVerkauf) && this.einheit == Artikel.BasisArtikel.VKEinheit;
			}
		}

		public bool bLieferantenartikelMitBasisartikelVerkauf
		{
			get
			{
				// A supplier catalogue item linked to an article that is sold on a sales document.
				return this.Beleg != null && this.Lieferantenartikel != null && this.Artikel != null && this.Artikel.BasisArtikel != null &&
						   BelegTypen.IsVerkaufbeleg(this.Beleg.BelegTyp);
			}
		}


		public decimal EinheitUmrechnungsFaktor
		{
			get
			{
				if (faktor != 0)
					return faktor;
				else
					return 1;
			}
			set { faktor = value; }
		}

		internal int EKFaktorID
		{
			get { return ekfaktorID; }
		}

		#region Implementation of IArtikelPosition
		/// <summary>
		/// Serial, batch and drawing-number handling are looked up from the document type, the
		/// management kind and whether a putaway document is produced.
		/// </summary>
		public SerialBehandlung SerialBehandlung
		{
			get
			{
				return Belege.GetSerialBehandlung(beleg.BelegTyp, this.SerienNrVerw, EinlagerungErzeugen);
			}
		}

		public ChargenBehandlung ChargenBehandlung
		{
			get
			{
				return Belege.GetChargenBehandlung(beleg.BelegTyp, this.ChargenNrVerw, EinlagerungErzeugen);
			}
		}

		public ZeichnungsnummerBehandlung ZeichnungsnummerBehandlung
		{
			get
			{
				return Belege.GetZeichnungsnummerBehandlung(beleg.BelegTyp, this.ZeichnungsNrVerw, EinlagerungErzeugen);
			}
		}

		/// <summary>
		/// The single-object collection is created on first access and bound to this line.
		/// </summary>
		public ZephirReadOnlyCollection EinzelObjekte
		{
			get
			{
				if (objekte == null)
					objekte = new BasisPositionsObjektCollection(this);
				return (ZephirReadOnlyCollection)objekte;
			}
		}

		public IArtikelPosition BestellungsPosition
		{
			get { return this; }
		}

		public bool EinlagerungErzeugen
		{
			get { return einlagerungErzeugen; }
		}

		public bool RüstscheinErzeugen
		{
			get { return rüstscheinErzeugen; }
		}

		/// <summary>
		/// Life records are not produced for this line type: the getter reports false and
		/// assignments are ignored.
		/// </summary>
		public bool LebenslaufErzeugen
		{
			get { return false; }
			set {  }
		}

		/// <summary>
		/// Without an article the kind is Keine. For direct delivery, sales-only tracking becomes
		/// stock-plus-sales, because the goods pass the line without entering stock; each call also
		/// refreshes the cached value that Save writes.
		/// </summary>
		public SerienNrVerw SerienNrVerw
		{
			get
			{
				SerienNrVerw ret = ArtikelModul.SerienNrVerw.Keine;
				if (this.Artikel != null)
					ret = Artikel.BasisArtikel.SerienNrVerw;

				if (Direktlieferung && ret == SerienNrVerw.Verkauf)
					ret = SerienNrVerw.LagerPlusVerkauf;

				this.serienNrVerwOhneArtikelLaden = ret;

				return ret;
			}
		}

		/// <summary>
		/// Returns the kind read from the row without loading the article, and evaluates the
		/// article only if nothing was cached.
		/// </summary>
		public SerienNrVerw SerienNrVerwOhneArtikelLaden
		{
			get
			{
				if (this.serienNrVerwOhneArtikelLaden == null)
					this.serienNrVerwOhneArtikelLaden = this.SerienNrVerw;
				return this.serienNrVerwOhneArtikelLaden;
			}
			set
			{
				this.serienNrVerwOhneArtikelLaden = value;
			}
		}

		public ChargenNrVerw ChargenNrVerw
		{
			get
			{
				ChargenNrVerw ret = ArtikelModul.ChargenNrVerw.Keine;
				if (this.Artikel != null)
					ret = Artikel.BasisArtikel.ChargenNrVerw;

				if (Direktlieferung && ret == ChargenNrVerw.Verkauf)
					ret = ChargenNrVerw.LagerPlusVerkauf;

				this.chargenNrVerwOhneArtikelLaden = ret;

				return ret;
			}
		}

		public ChargenNrVerw ChargenNrVerwOhneArtikelLaden
		{
			get
			{
				if (this.chargenNrVerwOhneArtikelLaden == null)
					this.chargenNrVerwOhneArtikelLaden = this.ChargenNrVerw;
				return this.chargenNrVerwOhneArtikelLaden;
			}
			set
			{
				this.chargenNrVerwOhneArtikelLaden = value;
			}
		}

		public ZeichnungsNrVerw ZeichnungsNrVerw
		{
			get
			{
				ZeichnungsNrVerw ret = ArtikelModul.ZeichnungsNrVerw.Keine;
				if (this.Artikel != null) ret = Artikel.BasisArtikel.ZeichnungsNrVerw;

				if (Direktlieferung && ret == ZeichnungsNrVerw.Verkauf) ret = ZeichnungsNrVerw.LagerPlusVerkauf;

				return ret;
			}
		}
		#endregion

		#region Implementation of IPosition
		/// <summary>
		/// Throws for ID 0, which marks a line not yet inserted, or one deleted or never stored, so
		/// code that needs a stored row fails early.
		/// </summary>
		public int ID
		{
			get { if (id == 0) throw new InvalidOperationException(Sprachtools.Translate("Die ID ist ungültig. Die Position ist entweder bereits gelöscht oder noch nicht erzeugt worden.")); return id; }
		}
		public ArtikelDruckAnsicht ArtikelDruckAnsicht
		{
			get { return artikelDruckAnsicht; }
			set { artikelDruckAnsicht = value; }
		}
		public ExportType StücklistenImportType
		{
			get { return stücklistenImportType; }
			set { stücklistenImportType = value; }
		}
		public int StücklistenImportObjekte
		{
			get { return stücklistenImportObjekte; }
			set { stücklistenImportObjekte = value; }
		}
		/// <summary>
		/// Teilsummenzugehörigkeit
		/// </summary>
		public int TeilsummenZugehörigkeit
		{
			get
			{
				return teilsummenZugehörigkeit;
			}
			set
			{
				teilsummenZugehörigkeit = value;
			}
		}

		/// <summary>
		/// A bill of materials exists only for lines of that type; other lines get null even if an
		/// ID is stored.
		/// </summary>
		public Stückliste Stückliste
		{
			get
			{
				if (PositionsTyp != PositionsTyp.Stückliste)
					return null;
				if (stückliste == null && DatensatzToolkit.IsValidID(stücklisteID))																// Wenn noch nicht geladen..
				stückliste = new Stückliste(user.Datenbankverbindung, stücklisteID);			//..dann laden

				return stückliste;																											// Ansonsten aktuelle zurückgeben
			}
			// Setting a different list deletes this line's own copy, after removing its stock
			// plans, and stores a fresh copy of the new list. Failures while deleting are only
			// written to the console, and stücklisteID always follows the field.
			set
			{
				if (value != null && PositionsTyp != PositionsTyp.Stückliste)
					throw new System.InvalidOperationException(Sprachtools.Translate("In dieser Position dürfen keine Stücklistenpositionen gespeichert werden, da der Positionstyp nicht übereinstimmt."));

				if (value == null && Stückliste != null || value != null && value.ID != stücklisteID)
				{
					if (Stückliste != null && !DatensatzToolkit.Vergleich(Stückliste, value))
					{
						try
						{
							LagerplanungLöschen();
							Stückliste.Delete(user.Datenbankverbindung, null, stücklisteID, 0);
						}
						catch (ApplicationException meldung)
						{
							Console.WriteLine("Stücklistenkopie der Position kann nicht gelöscht werden weil: " + meldung);
						}
					}
					if (value != null)
						stückliste = StücklisteKopieren(value);//die Stückliste in der Position wird überschrieben durch die Neue
					else stückliste = null;
				}
				stücklisteID = DatensatzToolkit.GetNullSafeID(stückliste);
			}
		}

		/// <summary>
		/// Duplicates the list in its own transaction and carries the source's serial and batch
		/// data over to the copy, so the serials intended for this line survive the duplication.
		/// Any exception rolls back, because success is only set after the commit.
		/// </summary>
		private Stückliste StücklisteKopieren(Stückliste stklst)
		{
			bool success = false;
			try
			{
				dbConn.BeginTransaction();
				int newSlNr = Stückliste.Duplizieren(user, stklst.ID, 0, stklst.SL_Nummer,
					true, true);

				Stückliste st = new Stückliste(user.Datenbankverbindung, newSlNr);
				st.QueryEditmode();

				st.HatSeriennummernführung = stklst.HatSeriennummernführung;
				st.HatChargennummernführung = stklst.HatChargennummernführung;

				//die für die Pos vorgesehenen Serials dürfen nicht durch die bei der Duplizierung erhaltenen ersetzt
				//werden, hier werden deshalb die angezählten Serials in die duplizierte Stückliste (im eigentlichen Position)
				//übertragen
				System.Collections.IEnumerator stnewenum = st.GetEnumerator();
				LagerModul.LagerPlatz standlblatz = LagerModul.LagerEinrichtung.GetEinrichtung().Standardlager;
				// Source and copy are walked side by side, so their positions are assumed to line
				// up one to one; for each source position with objects, a new object list is built
				// on the copy.
				foreach (StücklistenPosition newpos in stklst)
				{
					stnewenum.MoveNext();
					if (newpos.Objekte != null)
					{
						StücklistenPosition stlstPos = (StücklistenPosition)stnewenum.Current;
						Artikel art = DatensatzToolkit.IsValidID(stlstPos.ArtikelID) ? Artikel.Load(stlstPos.ArtikelID) : null;

						//die neue Objektliste
						stlstPos.Objekte = new SingleObjects(st.ID, stlstPos.ID, art, stlstPos.Menge);

						foreach (SingleObject obj in newpos.Objekte)
						{
							// Each object is first created on the standard storage place, and
							// LagerplatzID is then overwritten with the source object's place.
							SingleObject newobj = stlstPos.Objekte.New(standlblatz.ID);
							newobj.Charge = obj.Charge;
							newobj.Serial = obj.Serial;
							newobj.Version = obj.Version;
							newobj.Zeichnungsnummer = obj.Zeichnungsnummer;
							newobj.LagerplatzID = obj.LagerplatzID;
							newobj.Bemerkungen = obj.Bemerkungen;
							newobj.Bezeichnung = obj.Bezeichnung;
							newobj.Menge = obj.Menge;
							newobj.EKP = obj.EKP;
							newobj.Lieferant = obj.Lieferant;
							newobj.Hersteller = obj.Hersteller;
							newobj.EinkaufsDatum = obj.EinkaufsDatum;
							newobj.VerfallsDatum = obj.VerfallsDatum;
							newobj.HerstellungsDatum = obj.HerstellungsDatum;
						}
					}
				}
				st.Save();
				st.LeaveEditmode();
				dbConn.Commit();
				success = true;
				return st;
			}
			finally
			{
				if (!success)
					dbConn.Rollback();
			}
		}

		/// <summary>
		/// Artikelreferenz (wenn es ein Artikel ist)
		/// Ist null wenn der Artikelobjekt der Position aus der Datenbank nicht vorhanden ist.
		/// </summary>
		public Artikel Artikel
		{
			// Loaded on first access; if the article no longer exists, the ID is reset to 0 so
			// later accesses do not retry the load.
			get
			{
				if (artikel == null && DatensatzToolkit.IsValidID(ArtikelID))
				{
					try { artikel = Artikel.Load(ArtikelID); }
					catch (ZephirRecordNotFoundException) { artikel = null; ArtikelID = 0; }
				}
				return artikel;
			}
			// Bill-of-materials lines reject an article, and the ID is kept in sync with the
			// object.
			set
			{
				if (value != null && PositionsTyp == PositionsTyp.Stückliste)
					throw new System.InvalidOperationException(Sprachtools.Translate("In dieser Position dürfen keine Stammartikelpositionen gespeichert werden, da der Positionstyp nicht übereinstimmt."));
				artikel = value;
				ArtikelID = DatensatzToolkit.GetNullSafeID(value);
			}
		}
		/// <summary>
		/// Hier ein Lieferantenartikel (nur für Lieferantenartikelpositionen gültig, sonst null).
		/// Die Positionen werden über das Feld ArtikelID zusätzlich mit dem Artikel verbunden.
		/// </summary>
		public LieferantenkatalogModul.Lieferantenkatalog Lieferantenartikel
		{
			// Only supplier-item lines return an item; a missing catalogue row resets
			// katalogartikelID to 0.
			get
			{
				if (PositionsTyp != PositionsTyp.Lieferantenartikel)
					return null;
				if (lieferantenartikel == null && DatensatzToolkit.IsValidID(katalogartikelID))
				{
					try { lieferantenartikel = new LieferantenkatalogModul.Lieferantenkatalog(katalogartikelID); }
					catch (ZephirRecordNotFoundException) { lieferantenartikel = null; katalogartikelID = 0; }
				}
				return lieferantenartikel;
			}
			set
			{
				if (value != null && PositionsTyp != PositionsTyp.Lieferantenartikel)
					throw new System.InvalidOperationException(Sprachtools.Translate("In dieser Position dürfen keine Lieferantenartikelpositionen gespeichert werden, da der Positionstyp nicht übereinstimmt."));

				lieferantenartikel = value;
				katalogartikelID = DatensatzToolkit.GetNullSafeID(value);
				// Setting an item links the article variant and takes over the article data, then
				// price-per-quantity, unit, factor, direction, order number and drawing data from
				// the item. A supplier item sold on a sales document uses the article's sales
				// unit.
				if (this.PositionsTyp == PositionsTyp.Lieferantenartikel) PreisProMenge = 1;
				if (value != null)
				{
					ArtikelID = value.VariantenID;
					if (DatensatzToolkit.IsValidID(value.VariantenID))
					{
						Artikel artikel = Artikel.Load(value.VariantenID);
						Belege.ArtikeldatenInPosÜbernehmen(this, artikel);
					}
					PreisProMenge = value.PreisPro;
					if (this.bLieferantenartikelMitBasisartikelVerkauf) Einheit = value.Artikel.BasisArtikel.VKEinheit;
					else Einheit = value.Einheit;
					EinheitUmrechnungsFaktor = (decimal)value.FaktorEkZuVKZurAnzeige;
					this.bfaktorVkZuEk = value.bFaktorVkZuEk;
					Bestellnummer = value.Bestellnummer;
					ArtikelNummer = value.Bestellnummer;
					Zeichnungsnummer = value.Zeichnungsnummer;
					Version = value.Version;
				}
			}
		}

		/// <summary>
		/// die ID des Artikels im Einkaufskatalog ist aber im HB ungleich 0, wenn der Artikel aus dem
		/// Einkaufskatalog in den Beleg kommt
		/// </summary>
		public int LieferantenartikelID
		{
			get { return katalogartikelID; }
		}

		/// <summary>
		/// Referenz auf den Artikel im Artikelstamm (wird benutzt, wenn die Position ein Artikel ist).
		/// Für Positionen, die eine Stückliste repräsentieren, muss StücklistenID auf einen gültigen Wert gesetzt sein.
		/// </summary>
		public int ArtikelID
		{
			get { return artikelID; }
			// A bill-of-materials line may not get a valid article ID; 0 is always accepted.
			set
			{
				if (DatensatzToolkit.IsValidID(value) && PositionsTyp == PositionsTyp.Stückliste)
					throw new InvalidOperationException(Sprachtools.Translate("unzulässige zuweisung"));
				artikelID = value;
			}
		}

		public int BelegID
		{
			get { return belegID; }
		}
		public bool BelegGeladen
		{
			get { return beleg != null; }
		}

		public PositionsTyp PositionsTyp
		{
			get { return typ; }
			set { typ = value; }
		}
		public PositionsTyp Positionstyp
		{
			get { return typ; }
		}

		public string ArtikelNummer
		{
			get { return artikelNummer; }
			set { artikelNummer = value; }
		}

		public string ArtikelNummer2
		{
			get { return artikelNummer2; }
			set { artikelNummer2 = value; }
		}

		///<summary>
		/// aLieferantenNummer
		/// </summary>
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

		public string Notizen
		{
			get { return notizen; }
			set { notizen = value; }
		}

		public string Einheit
		{
			get { return einheit; }
			set { einheit = value; }
		}

		public decimal Menge
		{
			get { return menge; }
			set { menge = value; }
		}
		/// <summary>
		/// Same backing field as Menge.
		/// </summary>
		public decimal MaxMenge
		{
			get { return menge; }
			set { menge = value; }
		}

		/// <summary>
		/// Supplier-item lines use the item's factor; article lines in purchase documents use the
		/// article's purchase-to-sales factor when its ID is above 1; every other line uses 1.
		/// </summary>
		public decimal FaktorEinheitZuVKZurAnzeige
		{
			get
			{
				if (PositionsTyp == PositionsTyp.Lieferantenartikel && Lieferantenartikel != null)
					return lieferantenartikel.FaktorEkZuVKZurAnzeige;
				else if (PositionsTyp == PositionsTyp.Artikel && Artikel != null && Artikel.ID > 1 && BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp))
					return Artikel.BasisArtikel.FaktorEkZuVKZurAnzeige;
				else
					return 1;
			}
		}
		public decimal FaktorEinheitZuVKZurBerechnung
		{
			get
			{
				if (PositionsTyp == PositionsTyp.Lieferantenartikel && Lieferantenartikel != null)
					return lieferantenartikel.FaktorEkZuVKZurBerechnung;
				else if (PositionsTyp == PositionsTyp.Artikel && Artikel != null && Artikel.ID > 1 && BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp))
					return Artikel.BasisArtikel.FaktorEkZuVKZurBerechnung;
				else
					return 1;
			}
		}

		public decimal AbgerufeneMenge
		{
			get { return abgerufeneMenge; }
			set { abgerufeneMenge = value; }
		}

		public decimal InRechnung
		{
			get { return inRechnung; }
			set { inRechnung = value; }
		}

		public decimal AbschlagsMenge
		{
			get { return abschlagMenge1; }
			set { abschlagMenge1 = value; }
		}

		public decimal PosMengeImHB
		{
			get { return Menge; }
			set { throw new Exception("The method or operation is not implemented."); }
		}
		public decimal RetoureMenge
		{
			get { return retoureMenge; }
			set { retoureMenge = value; }
		}
		/// <summary>
		/// Prices are kept to six decimals: 1.23456789 is stored as 1.234568.
		/// </summary>
		public decimal EinzelPreis
		{
			get { return einzelPreis; }
			set { einzelPreis = FMath.Round(value, 6); }
		}
		/// <summary>
		/// Diese ist die Einzelpreisangabe in der GUI in der auch verfügt wird, wenn die EKEinheit von der VKEinheit im
		/// jeweiligen Artikel abweicht.
		/// </summary>
		public decimal EinzelPreisInEinkaufsEinheit
		{
			// When the sales unit is selected, the stored price is per sales unit and is
			// multiplied by the factor for display in the purchase unit: 2.50 with factor 12 shows
			// 30.00, rounded to the set maximum decimals.
			get
			{
				decimal ret = new decimal(1);
				if (bVerkaufseinheitAusgewählt)
					ret = einzelPreis * EinheitUmrechnungsFaktorZurBerechnung;
				else
					ret = einzelPreis;
				return Math.Round(ret, einr.MengenAngabenMaxNKS);
			}
		}

		/// <summary>
		/// Always recomputed from price, price-per-quantity, quantity, discount and the document's
		/// price decimals; the stored fpGesamtPreis only serves the load-time check.
		/// </summary>
		public decimal GesamtPreis
		{
			get { return Belege.PositionsGesamtpreisBerechnen(EinzelPreis, PreisProMenge, Menge, Rabatt, this.Beleg.NksPreise, bVerkaufseinheitAusgewählt); }
		}

		/// <summary>
		/// Gibt den netto-Einzelpreis zurück (im Prinzip steht ein netto-kennzeichen im Belegstamm)
		/// </summary>
		public decimal EinzelPreisNetto
		{
			// The net and gross variants return the price unchanged when the document already uses
			// that basis, and otherwise remove or add tax at the key's rate, 0 without a key,
			// rounded to the price decimals.
			get
			{
				if (this.Beleg.BruttoNetto == BruttoNetto.Netto)
					return EinzelPreis;
				return FMath.Round(FMath.BruttoSteuernAbschlagen(EinzelPreis, Steuerschlüssel == null ? 0 : Steuerschlüssel.Steuersatz), this.Beleg.NksPreise);
			}
		}

		/// <summary>
		/// Gibt den brutto-Einzelpreis zurück (im Prinzip steht ein brutto-kennzeichen im Belegstamm)
		/// </summary>
		public decimal EinzelPreisBrutto
		{
			get
			{
				if (this.Beleg.BruttoNetto == BruttoNetto.Brutto)
					return EinzelPreis;
				return FMath.Round(FMath.NettoSteuernAufschlagen(EinzelPreis, Steuerschlüssel == null ? 0 : Steuerschlüssel.Steuersatz), this.Beleg.NksPreise);
			}
		}

		/// <summary>
		/// Gibt den Brutto-Gesamtpreis zurück
		/// </summary>
		public decimal GesamtPreisBrutto
		{
			get
			{
				if (this.Beleg.BruttoNetto == BruttoNetto.Brutto)
					return GesamtPreis;
				return FMath.Round(FMath.NettoSteuernAufschlagen(GesamtPreis, Steuerschlüssel == null ? 0 : Steuerschlüssel.Steuersatz), this.Beleg.NksPreise);
			}
		}

		/// <summary>
		/// Gibt den Netto-Gesamtpreis zurück
		/// </summary>
		public decimal GesamtPreisNetto
		{
			get
			{
				if (this.Beleg.BruttoNetto == BruttoNetto.Netto)
					return GesamtPreis;
				return FMath.Round(FMath.BruttoSteuernAbschlagen(GesamtPreis, Steuerschlüssel == null ? 0 : Steuerschlüssel.Steuersatz), this.Beleg.NksPreise);
			}
		}

		public decimal Rabatt
		{
			get { return rabatt; }
			set { rabatt = value; }
		}

		public ProjektModul.Projekt Projekt
		{
			get
			{
				if (projekt == null && projektID != 0) projekt = new ProjektModul.Projekt(projektID);
				return projekt;
			}
			set
			{
				projekt = value;
				projektID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		/// <summary>
		/// Cost centre, cost unit, account, project and representatives follow one pattern: a
		/// cached object loaded on first access from its stored ID, with the setter storing the
		/// object and its ID or 0.
		/// </summary>
		public FiBuModul.Kostenstelle Kostenstelle
		{
			get
			{
				if (kostenstelle == null && DatensatzToolkit.IsValidID(kostenstelleID))
					kostenstelle = FiBuModul.Kostenstelle.GetKostenstelle(user, kostenstelleID);
				return kostenstelle;
			}
			set
			{
				kostenstelle = value;
				kostenstelleID = DatensatzToolkit.GetNullSafeID(value);
			}
		}
		public FiBuModul.Kostenstelle Kostenträger
		{
			get
			{
				if (kostenträger == null && DatensatzToolkit.IsValidID(kostenträgerID))
					kostenträger = FiBuModul.Kostenstelle.GetKostenstelle(user, kostenträgerID);
				return kostenträger;
			}
			set { kostenträger = value; kostenträgerID = DatensatzToolkit.GetNullSafeID(value); }
		}
		public FiBuModul.Base.IKontoInterface FiBuKonto
		{
			get
			{
				if (fibukonto == null && DatensatzToolkit.IsValidID(kostenkontoID))
					fibukonto = new FiBuModul.SachKonto(kostenkontoID);
				return fibukonto;
			}
			set { fibukonto = value; kostenkontoID = DatensatzToolkit.GetNullSafeID(value); }
		}

		/// <summary>
		/// Entspricht der ID bezogen auf den Ausdruck (wird als Positionsnummer angezeigt).
		/// </summary>
		public int BelegPosition
		{
			get { return belegPosition; }
			set { belegPosition = value; }
		}

		public string BelegPositionsNummer
		{
			get { return belegPositionsNummer; }
			set { belegPositionsNummer = value; }
		}

		/// <summary>
		/// Documents with manual position numbering print the alternative number, all others the
		/// generated one.
		/// </summary>
		public string BelegPositionsNummerAngezeigt
		{
			get
			{
				if ((Beleg.BelegDruckeinstellungen & BelegDruckeinstellungen.ManuellePositionsnummern) != 0)
					return BelegPositionsNummerAlternativ;
				else return BelegPositionsNummer;
			}
		}
		public string BelegPositionsNummerAlternativ
		{
			get { return belegPositionsNummerAlternativ; }
			set { belegPositionsNummerAlternativ = value; }
		}

		public string KundenPositionsNummer
		{
			get { return kundenPosition; }
			// Newlines, returns and tabs are stripped because the value is packed with newline
			// separators into aKundenPositionsNummer; a stray newline would shift every later
			// field on reload.
			set { kundenPosition = value == null ? "" : value.Replace("\n", "").Replace("\r", "").Replace("\t", "").Trim(); }
		}

		public string ZeichenKunde
		{
			get { return zeichenKunde; }
			set
			{
				if (value == null) zeichenKunde = "";
				else
				{
					// Cleaned like the customer position and cut to 4 characters: "ABCDE" becomes
					// "ABCD".
					zeichenKunde = value.Replace("\n", "").Replace("\r", "").Replace("\t", "").Trim();
					if (zeichenKunde.Length > 4) zeichenKunde = zeichenKunde.Substring(0, 4);
				}
			}
		}

		public string LagerKunde
		{
			get { return lagerKunde; }
			set
			{
				if (value == null) lagerKunde = "";
				else
				{
					// Cleaned the same way and cut to 7 characters.
					lagerKunde = value.Replace("\n", "").Replace("\r", "").Replace("\t", "").Trim();
					if (lagerKunde.Length > 7) lagerKunde = lagerKunde.Substring(0, 7);
				}
			}
		}
		public VDAverwendungsschlüssel VDAverwSchl
		{
			get { return vdaVerwSchl; }
			set { vdaVerwSchl = value; }
		}

		public string QuellBelegIdOhneQuellbeleg
		{
			get { return quellBelegIdOhneQuellbeleg; }
			set { quellBelegIdOhneQuellbeleg = value; }
		}

		public ZephirDate FälligkeitsDatum
		{
			get { return lieferfrist; }
			set { lieferfrist = value; }
		}
		public ZephirDate FälligkeitsDatum2
		{
			get { return fälligkeitsDatum2; }
			set { fälligkeitsDatum2 = value; }
		}

		public ZephirDate bestFälligkeitsDatum
		{
			get { return bestLieferfrist; }
			set { bestLieferfrist = value; }
		}

		/// <summary>
		/// Gives inquiries and quotes their delivery date in FälligkeitsDatum2 and every other type
		/// in FälligkeitsDatum, so callers need not know the type.
		/// </summary>
		public ZephirDate MappedLieferfrist
		{
			get
			{
				if (Beleg.BelegTyp == BelegTyp.Anfrage || Beleg.BelegTyp == BelegTyp.Angebot)
					return FälligkeitsDatum2;
				else
					return FälligkeitsDatum;
			}
			set
			{
				if (Beleg.BelegTyp == BelegTyp.Anfrage || Beleg.BelegTyp == BelegTyp.Angebot)
					FälligkeitsDatum2 = value;
				else
					FälligkeitsDatum = value;
			}
		}

		public decimal EKP
		{
			get
			{
				return ekp;
			}
			// Purchase price is rounded to the set unit-price decimals on assignment.
			set { ekp = FMath.Round(value, ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS); }
		}
		public decimal PreisProMenge
		{
			get
			{
				// 0 is replaced by 1 on read, and the field itself is corrected too, so callers
				// never get a price-per-quantity of 0.
				if (ekMenge == 0) ekMenge = 1;
				return ekMenge;
			}
			set { ekMenge = value; }
		}

		public bool Lagerbebucht
		{
			get { return lagerbebucht; }
		}
		public ProvisionsgruppenModul.Vertreter Vertreter1
		{
			get
			{
				if (vertreter1 == null && vertreterID1 != 0)
					vertreter1 = new ProvisionsgruppenModul.Vertreter(user, vertreterID1);
				return vertreter1;
			}
			set { vertreter1 = value; vertreterID1 = DatensatzToolkit.GetNullSafeID(vertreter1); }
		}
		public ProvisionsgruppenModul.Vertreter Vertreter2
		{
			get
			{
				if (vertreter2 == null && vertreterID2 != 0)
					vertreter2 = new ProvisionsgruppenModul.Vertreter(user, vertreterID2);
				return vertreter2;
			}
			set { vertreter2 = value; vertreterID2 = DatensatzToolkit.GetNullSafeID(vertreter2); }
		}
		public int VertreterAnteil2
		{
			get { return prozentFürVertreter2; }
			set { prozentFürVertreter2 = value; }
		}

		/// <summary>
		/// Beschreiben eine optionale zusätzliche Zeile innerhalb der Positionsanzeige. 
		/// Sollte eventuelle Zeilenumrüche durch \r\n darstellen. Bei einem nicht leerem Wert, wird vor dem Druck der
		/// ggf. schon im LangText vorhanden Text, im LangText überschrieben (neue und alte Daten gehen verloren).
		/// </summary>
		public string KurzText
		{
			get
			{
				return kurzText;
			}
			set { kurzText = (value == null || value == "" || value.Trim() == null) ? "" : value; }
		}

		/// <summary>
		/// Beschreiben eine optionale zusätzliche Zeile innerhalb der Positionsanzeige. 
		/// Sollte eventuelle Zeilenumrüche durch \r\n darstellen. Bei einem nicht leerem Wert, wird vor dem Druck der
		/// ggf. schon im KurzText vorhanden Text, im KurzText überschrieben (neue und alte Daten gehen verloren).
		/// </summary>
		public string LangText
		{
			get
			{
				return langText;
			}
			set { langText = (value == null || value == "" || value.Trim() == null) ? "" : value; }
		}

		/// <summary>
		/// Gibt zurück, ob die Position am Lager geführt wird. Hierbei wird unterschiedlich unterschieden
		/// Artikel oder Stückliste
		/// </summary>
		public bool Bestandsführung
		{
			get
			{
				// A bill of materials always counts as stock-managed; article lines follow the
				// article's setting, and lines without an article do not.
				if (this.PositionsTyp == PositionsTyp.Stückliste) return true;
				else return Artikel != null && Artikel.BasisArtikel.Bestandführung;
			}
		}

		/// <summary>
		/// Does nothing unless stock has been booked. Otherwise it removes the line's stock plans
		/// and stores bLagerBebucht = false.
		/// </summary>
		private void LagerUpdateRückgängig()
		{
			if (!lagerbebucht)
				return;
			LagerplanungLöschen();
			SetLagerBebucht_(false);
		}
		/// <summary>
		/// Appends the new plan to the cached list, so lagerPlanungen must already be loaded.
		/// </summary>
		private LagerModul.Lagerplanung CreateLagerplanung(LagerModul.LagerplanungsTyp Typ)
		{
			LagerModul.Lagerplanung LP = new LagerModul.Lagerplanung(Typ);
			lagerPlanungen.Add(LP);
			return LP;
		}

		/// <summary>
		/// Gibt alle Lagerplanungen zur Position zurück
		/// </summary>
		/// 
		/// <value>Die Lagerplanungen</value>
		public System.Collections.ObjectModel.ReadOnlyCollection<LagerModul.Lagerplanung> Lagerplanungen
		{
			// An empty cache is read again from the database, so plans created elsewhere appear
			// after the list becomes empty.
			get
			{
				if (lagerPlanungen == null || lagerPlanungen.Count == 0)
					lagerPlanungen = LagerModul.Lagerplanung.GetLagerplanungen2(id, false);
				return lagerPlanungen.AsReadOnly();
			}
		}

		/// <summary>
		/// Diese Funktion plant die Position und alle auf den Lagerstammdaten basierenden Unterpositionen
		/// </summary>
		/// <param name="typ">Der Planungstyp</param>
		internal void Lagerplanen_(LagerModul.LagerplanungsTyp typ)
		{
			// Only the part not yet called off is planned. With nothing left, plans are removed
			// only for a zero quantity or a framework contract, since call-offs there have already
			// taken the quantity.
			decimal Benötigt = Menge - AbgerufeneMenge;
			if (Benötigt == 0)
			{
				if (this.menge == 0 || this.beleg.BelegTyp == BelegTyp.Rahmenauftrag || this.beleg.BelegTyp == BelegTyp.Rahmenbestellung)
					LagerplanungLöschen();
				return;
			}

			// The needed quantity is expanded into article objects, with a bill of materials
			// giving one per component, and grouped by article ID so each article's objects are
			// planned together.
			Dictionary<int, List<LagerModul.ArtikelObjekt>> artikelBedarfsListe = new Dictionary<int, List<LagerModul.ArtikelObjekt>>();
			foreach (LagerModul.ArtikelObjekt artObj in Belege.BasisPositionsArtikelIDListe((IArtikelPosition)this, this.LagerführungsDatensatz, Benötigt, true))
			{
				if (artikelBedarfsListe.ContainsKey(artObj.ArtikelID))
					artikelBedarfsListe[artObj.ArtikelID].Add(artObj);
				else
				{
					List<LagerModul.ArtikelObjekt> artObjListe = new List<LagerModul.ArtikelObjekt>();
					artikelBedarfsListe.Add(artObj.ArtikelID, artObjListe);
					artObjListe.Add(artObj);
				}
			}

			foreach (int artObjListID in artikelBedarfsListe.Keys)
			{
				List<LagerModul.ArtikelObjekt> artObjListe = artikelBedarfsListe[artObjListID];
				// Objects are walked backwards so the one at index 0 comes last and is passed as
				// the closing call (j == 0).
				for (int j = artObjListe.Count - 1; j >= 0; j--)
				{
					LagerModul.ArtikelObjekt artObj = (LagerModul.ArtikelObjekt)artObjListe[j];
					if (artObj.LagerplanungsObjekt != null)
					{
						decimal artikelMenge = artObj.Menge;

						// Planned for the due date, or today when there is none or it holds the
						// default date value.
						if (artikelMenge != 0)
							artObj.LagerplanungsObjekt.Lagerplanen(typ, artikelMenge,
								(FälligkeitsDatum != null && FälligkeitsDatum.Date != new DateTime()) ? FälligkeitsDatum.Date : DateTime.Today, this.Beleg, id, artObj.LagerPlatz, LagerModul.Option.Normal, true, j == 0);
					}
				}
			}
		}
		/// <summary>
		/// Reverses this line's stock plans for the full quantity by calling Lagerplanen with
		/// Option.Rückgängig per article object, the first object last. Lines without a bill of
		/// materials and without a stock-managed article return at once.
		/// </summary>
		internal void LagerplanungLöschen()
		{
			if (Stückliste == null)
				if (Artikel == null || !artikel.BasisArtikel.Bestandführung)
					return;
			decimal Menge;

			BelegTyp beleg = this.beleg.BelegTyp;
			List<LagerModul.ArtikelObjekt> list = Belege.BasisPositionsArtikelIDListe((IArtikelPosition)this, this.LagerführungsDatensatz, this.menge, true);
			LagerModul.ArtikelObjekt artObj;
			LagerModul.LagerplanungsTyp lPT;
			for (int i = list.Count - 1; i >= 0; i--)
			{
				artObj = (LagerModul.ArtikelObjekt)list[i];
				Menge = artObj.Menge;

				// The plan type is derived from document type, line type, quantity and the
				// reservation flag, so it matches the type used when planning.
				lPT = LagerModul.LagerplanungsTyp.GetPlanungstyp(beleg, typ, menge, positionReservieren);

				artObj.LagerplanungsObjekt.Lagerplanen(lPT, Menge,
					DateTime.MinValue, this.Beleg, id, artObj.LagerPlatz, LagerModul.Option.Rückgängig, true, i == 0);
			}
		}

		/// <summary>
		/// Erstellt die Lagerplanungen für diese Position.
		/// </summary>
		/// <param name="Planungstyp">Typ der Planung</param>
		/// <param name="menge"></param>
		/// <param name="datum">Wenn nicht angeben heute</param>
		/// <param name="beleg"></param>
		/// <param name="PosID">ID der Position im Ausgangsbeleg</param>
		/// <param name="Lagerplatz"></param>
		/// <param name="Option"></param>
		/// <param name="RelativeMenge"></param>
		/// <param name="Abschluß"></param>
		public void Lagerplanen
			(
			LagerModul.LagerplanungsTyp Planungstyp,
			decimal menge,
			System.DateTime datum,
			IBeleg beleg,
			int PosID,
			LagerModul.LagerPlatz Lagerplatz,
			LagerModul.Option Option,
			bool RelativeMenge,
			bool Abschluß
			)
		{
			// Books one planning change on this line for an article at a storage place. A type of
			// None is derived from the document: purchase returns give Rückgabe, sales returns
			// Rücknahme, purchase documents Bestellt, and sales documents Reserviert or Verfügt.
			RelativeMenge = true;
			if (Planungstyp == LagerModul.LagerplanungsTyp.None)
			{
				if (BelegTypen.IsRetourebelegEK(beleg.BelegTyp))
					Planungstyp = LagerModul.LagerplanungsTyp.Rückgabe;
				else if (BelegTypen.IsRetourebelegVK(beleg.BelegTyp))
					Planungstyp = LagerModul.LagerplanungsTyp.Rücknahme;
				else if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
					Planungstyp = LagerModul.LagerplanungsTyp.Bestellt;
				else if (BelegTypen.IsVerkaufbeleg(beleg.BelegTyp))
					Planungstyp = this.positionReservieren ? LagerModul.LagerplanungsTyp.Reserviert : LagerModul.LagerplanungsTyp.Verfügt;
				else
					Planungstyp = LagerModul.LagerplanungsTyp.None;
			}

			if (!RelativeMenge)
				Abschluß = true;

			// An existing plan at the same place is reused: for Verfügt, any plan of type Verfügt,
			// Reserviert or Bestellt; for other types, the same type or its negation. When the
			// type changes, the plan is switched to the new type.
			LagerModul.Lagerplanung LP = null;
			foreach (LagerModul.Lagerplanung LP2 in this.Lagerplanungen)
			{
				if (LP2.LagerPlatz == Lagerplatz)
					if (Planungstyp == LagerModul.LagerplanungsTyp.Verfügt)
					{
						if (LP2.LagerplanungsTyp != LagerModul.LagerplanungsTyp.Verfügt &&
							LP2.LagerplanungsTyp != LagerModul.LagerplanungsTyp.Reserviert &&
							LP2.LagerplanungsTyp != LagerModul.LagerplanungsTyp.Bestellt) continue;
						LP = LP2; break;
					}
					else
					{
						if (LP2.LagerplanungsTyp == Planungstyp ||
							LP2.LagerplanungsTyp == Planungstyp.Negate())
						{
							LP = LP2; break;
						}
					}
			}
			// With no plan found, a normal call creates one, turning Verfügt into Reserviert when
			// the line is reserved, while an undo has nothing to reverse and returns.
			if (LP == null)		// Keine Lagerplanung gefunden
			{
				if (Option == LagerModul.Option.Normal)
				// Lagerplanung erzeugen
				{
					if (Planungstyp == LagerModul.LagerplanungsTyp.Verfügt)
						LP = CreateLagerplanung(this.positionReservieren ? LagerModul.LagerplanungsTyp.Reserviert : LagerModul.LagerplanungsTyp.Verfügt);
					else
						LP = CreateLagerplanung(Planungstyp);
				}
				else
					return;
			}
			else
			{
				LP.LagerplanungsTyp = Planungstyp;
			}
			LP.Artikel = Artikel;
			LP.LagerPlatz = Lagerplatz;

			if (Option == LagerModul.Option.Normal)
				LP.Termin = (datum != new DateTime()) ? datum : dbConn.GetDate();


			// Framework contracts set the quantity outright, and undo subtracts. A negative
			// quantity (goods receipt) is subtracted on a normal call, so -5 on 0 gives 5, and
			// added on undo. Otherwise normal calls add and undo subtracts.
			if (this.Beleg.BelegTyp == BelegTyp.Rahmenauftrag || this.Beleg.BelegTyp == BelegTyp.Rahmenbestellung)
			{
				if (Option == LagerModul.Option.Rückgängig)
					LP.Menge = LP.Menge - menge;
				else
					LP.Menge = menge;
			}
			else if (menge < 0)
			{              //Integration von Warenzugang mit negativer Menge
				if (Option == LagerModul.Option.Rückgängig)
					LP.Menge = LP.Menge + menge;
				else
					LP.Menge = LP.Menge - menge;
			}
			else
			{
				if (Option == LagerModul.Option.Rückgängig)
				{
					LP.Menge = LP.Menge - menge;
				}
				else // Normaler Aufruf
				{
					LP.Menge = LP.Menge + menge;
				}
			}

			LP.Geschäftspartner = beleg.Geschäftspartner == null ? "" : beleg.Geschäftspartner.Firmenname;
			LP.Belegnummer = beleg.VolleNummer;
			LP.Erstellt = beleg.Erstellt.Date;
			LP.WaWiBelegID = ((IDatabaseRow)beleg).ID;
			LP.WaWiBelegPosID = id;

			// A plan whose ID is 0 after Save has been deleted, and it is dropped from the cache.
			LP.Save();
			if (LP.ID == 0)
				// LP wurde gelöscht
				lagerPlanungen.Remove(LP);
		}

		/// <summary>
		/// Only lines with a loaded article, supplier item or bill of materials are planned,
		/// checked on the fields without loading anything. Follow-up article lines get the same
		/// plan type, and the line is marked as booked even when Planung is false.
		/// </summary>
		public void Lagerplanung_buchen(bool Planung)
		{
			if (Planung)
			{
				if (artikel != null || lieferantenartikel != null || stückliste != null)
				{
					BelegTyp bt = this.Beleg.BelegTyp;
					LagerModul.LagerplanungsTyp pt = LagerModul.LagerplanungsTyp.None;
					pt = LagerModul.LagerplanungsTyp.GetPlanungstyp(bt, typ, menge, positionReservieren);
					if (pt != LagerModul.LagerplanungsTyp.None)
					{
						Lagerplanen_(pt);
						foreach (FolgeartikelBelegzuordnung folgeartikel in FolgeartikelBelegzuordnung.GetFolgeartikelPositionen(this, true))
						{
							BasisArtikelPosition folgeBelegPosition = folgeartikel.Belegposition;
							folgeBelegPosition.Lagerplanen_(pt);
						}
					}
				}
			}
			SetLagerBebucht_(true);
		}

		/// <summary>
		/// Writes the flag straight into the row, outside Save, so it persists even if the line is
		/// not saved afterwards.
		/// </summary>
		private void SetLagerBebucht_(bool Lagerbebucht)
		{
			this.lagerbebucht = Lagerbebucht;
			dbConn.UpdateValues("bestellungartikelpositionen",
				"BestellungartikelpositionenID=" + ID, new Parameter("bLagerBebucht", lagerbebucht));
		}
		/// <summary>
		/// Position speichern
		/// </summary>
		public void Save()
		{
			// A stock-managed article needs a target storage place; for every other line the place
			// is cleared before saving.
			if (artikel != null && artikel.BasisArtikel.Bestandführung)
			{
				if (zielLager == null)
					throw new ZephirIllegalOperationException(Sprachtools.Translate("Lager darf nicht null sein"));
			}
			else zielLager = null;
			// The placeholder transaction lets the catch blocks call Rollback even when the check
			// below fails before the real transaction starts.
			System.Data.IDbTransaction tran = DummyTransaction.Instance;
			try
			{
				Belege.WerteÜberprüfen(this);

				// Invoice and credit-note documents, and text or subtotal lines, count as fully
				// invoiced, so HatFolgeposition and Vorgangabgeschlossen treat them as settled.
				if (beleg != null && (Beleg.BelegTyp == BelegTyp.Rechnung ||
									  Beleg.BelegTyp == BelegTyp.EingangsRechnung ||
									  Beleg.BelegTyp == BelegTyp.Gutschrift ||
									  Beleg.BelegTyp == BelegTyp.Lieferantengutschrift ||
									  Beleg.BelegTyp == BelegTyp.Sammelrechnung ||
									  Beleg.BelegTyp == BelegTyp.EingangsSammelrechnung) ||
									  (this.PositionsTyp == PositionsTyp.Teilsumme ||
									  this.PositionsTyp == PositionsTyp.Text))
					InRechnung = Menge;  //ist in Rechnung
				// Invoice lines start with the full quantity as returnable.
				if (beleg != null && BelegTypen.IsRechnungsbeleg(beleg.BelegTyp))
					retoureMenge = menge; //erstmal keine Retoure

				tran = dbConn.BeginTransaction();
				if (isnew)
				{
					// For a new line, the call-off is moved first, and it throws if the framework
					// contract would be exceeded; the insert, serial transfer and history entry
					// follow, and any exception rolls back the whole transaction.
					Mengenüberführung(true); // Muss vorher laufen
					Insert();
					SerialÜbernahme();
					BelegHistoryHelper.ItemHinzugefügt(Beleg, this);
				}
				else
					BelegHistoryHelper.ItemGeändert(Beleg, this);

				EinzelObjekte.Save();
				if (beleg != null)
					((IDatensatz)Beleg).SetModified();
				// Selects which secondary date goes into dateFaellig2, the reverse of Load; other
				// document types write null.
				ZephirDate Lieferfrist2 = null;
				if (beleg.BelegTyp == BelegTyp.Anfrage || beleg.BelegTyp == BelegTyp.Angebot)
					Lieferfrist2 = FälligkeitsDatum2;
				else if (beleg.BelegTyp == BelegTyp.Bestellung || beleg.BelegTyp == BelegTyp.Auftrag)
					Lieferfrist2 = bestFälligkeitsDatum;

				// If the catalogue item has been deleted meanwhile, the link is cleared before
				// saving so the row does not point to a missing item.
				if (katalogartikelID > 0)
				{
					IList result = dbConn.getSingleRow("SELECT LieferantenArtikelstammID FROM LieferantenArtikelstamm WHERE LieferantenArtikelstammID=" + katalogartikelID);
					if (result == null || result.Count == 0)
						Lieferantenartikel = null;
				}

				// The stored gross profit is recomputed in document currency, which the load-time
				// check compares against.
				rohertrag = this.Rohertrag_BW;
				dbConn.UpdateValues("BestellungArtikelPositionen",
					"BestellungArtikelPositionenID=" + ID,
					new Parameter("aArtikelNummer", artikelNummer),
					new Parameter("aArtikelNummer2", artikelNummer2),
					new Parameter("aBez1", bezeichnung1),
					new Parameter("aBez2", bezeichnung2),
					new Parameter("aNotizen", notizen),
					new Parameter("aZeichnungsnummer", zeichnungsnummer),
					new Parameter("aVersion", version),
					new Parameter("fpGesamtPreis", GesamtPreis),
					new Parameter("fpEinzelPreis", einzelPreis),
					new Parameter("fpMenge", Menge),
					new Parameter("fpRetoureMenge", retoureMenge),
					new Parameter("fpAbgerufeneMenge", abgerufeneMenge),
					new Parameter("fpRabatt", rabatt),
					new Parameter("BelegPosition", BelegPosition),
					new Parameter("steuerschluesselID", DB_Connection.NullsafeInt(stSchlID)),
					new Parameter("kostenkontoID", DB_Connection.NullsafeInt(kostenkontoID)),
					new Parameter("kostenstelleID", DB_Connection.NullsafeInt(kostenstelleID)),
					new Parameter("kostentraegerID", DB_Connection.NullsafeInt(kostenträgerID)),
					new Parameter("VertreterID1", DB_Connection.NullsafeInt(vertreterID1)),
					new Parameter("VertreterID2", DB_Connection.NullsafeInt(vertreterID2)),
					new Parameter("ProzentFuerVertreter2", VertreterAnteil2),
					new Parameter("AusgangslagerplatzID", ausgangslager == null ? null : (object)ausgangslager.ID),
					new Parameter("LagerPlatzID", ZielLager == null ? null : (object)zielLager.ID),
					new Parameter("dateLieferfrist", lieferfrist),
					new Parameter("datefaellig2", Lieferfrist2),
					new Parameter("fpInRechnung", inRechnung),
					new Parameter("fpAbschlagmenge", DbTools.NullSafeDecimal(abschlagMenge1)),
					new Parameter("LieferanschriftID", DB_Connection.NullsafeInt(lieferanschriftID)),
					new Parameter("fpEKP", ekp),
					new Parameter("EKFaktorID", DB_Connection.NullsafeInt(EinkaufFaktor.GetEinkaufFaktorID(PreisProMenge, this.faktor, this.Einheit, this.bFaktorVkZuEk))),
					new Parameter("ePositionsTyp", this.PositionsTyp),
					new Parameter("xArtikelDruckAnsicht", artikelDruckAnsicht),
					new Parameter("xStuecklistenImportType", stücklistenImportType),
					new Parameter("xStuecklistenImportObjekte", stücklistenImportObjekte),
					new Parameter("xTeilsumme", teilsummenZugehörigkeit),
					new Parameter("ArtikelID", DB_Connection.NullsafeInt(artikelID)),
					new Parameter("StuecklisteID", DB_Connection.NullsafeInt(stücklisteID)),
					new Parameter("LieferantenArtikelstammID", DB_Connection.NullsafeInt(katalogartikelID)),
					new Parameter("projektID", DB_Connection.NullsafeInt(projektID)),
					new Parameter("bSkonto", Skontierbar),
					new Parameter("bProvision", Provisionierbar),
					new Parameter("bDirektlieferung", direktlieferung),
					new Parameter("bPositionReservieren", positionReservieren),
					new Parameter("aBelegPositionsNummer", BelegPositionsNummer),
					new Parameter("aBelegPositionsNummerAlternativ", BelegPositionsNummerAlternativ),
					new Parameter("aKundenPositionsNummer", KundenPositionsNummer + "\n"
						+ ZeichenKunde + "\n"
						+ LagerKunde + "\n"
						+ (int)vdaVerwSchl + "\n"
						+ quellBelegIdOhneQuellbeleg
						),
					new Parameter("aLieferantenNummer", Bestellnummer),
					new Parameter("fpRohertrag", rohertrag),
					new Parameter("VorgaengerArtikelPositionenID", DB_Connection.NullsafeInt(vorgängerPosID)),
					new Parameter("eAlternativPosition", this.AlternativPosition),
					new Parameter("ZugeordneterGeschaeftspartnerID", DB_Connection.NullsafeInt(zugeordneterGeschäftspartnerID)),
					new Parameter("eSerienNrVerw", this.SerienNrVerwOhneArtikelLaden.ID),
					new Parameter("eChargenNrVerw", this.ChargenNrVerwOhneArtikelLaden.ID)
				);

				// Texts are written by separate updates that apply the RTF and size rules.
				// Registering with the document comes before the commit, and isnew is only cleared
				// after a successful commit.
				SaveKurzText();
				SaveLangText();
				if (isFolgeArtikelPosition)
					SaveFolgeartikelpositionAktiv();
				((BelegBase)this.beleg).RegisterArtikelPosition(this);
				tran.Commit();
				isnew = false;
			}
			catch (ZephirDuplicateEntryException duplicateEx)
			{
				// Every failure rolls back and is rethrown as ApplicationException, keeping the
				// original as inner exception; a duplicate entry gets its own message.
				tran.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Für diese Position existiert bereits ein Eintrag."), duplicateEx);
			}
			catch (Exception ex)
			{
				tran.Rollback();
				throw new ApplicationException(ex.Message, ex);
			}
		}
		/// <summary>
		/// Speichert die Kurztexte der Artikelpositionen auf dem Beleg ab. Leeres RTF Dok führt zu einem Leerstring.
		/// </summary>
		public void SaveKurzText()
		{
			// RTF whose plain text is empty is stored as "", and RTF the converter rejects with
			// ArgumentException is also stored as "".
			string ktToSave = null;
			try
			{
				if ((Converter.ConvertRtfToText(kurzText) == ""))
					ktToSave = "";
				else
					ktToSave = kurzText;
			}
			catch (ArgumentException) { ktToSave = ""; }
			// The text must fit into one database packet with 64 bytes to spare for the rest of
			// the statement; longer text throws instead of being cut.
			if (ktToSave.Length > dbConn.MaxPacketSize - 64)
				throw new ApplicationException("Der Kurztext kann auf Grund seiner Länge nicht gespeichert werden.");

			dbConn.UpdateValues("BestellungArtikelPositionen",
				"BestellungArtikelPositionenID=" + ID,
				new Parameter("aKurzText", ktToSave)
			);
		}
		/// <summary>
		/// Speichert die Langtexte der Artikelpositionen auf dem Beleg ab. Analog zu SaveKurzText.
		/// </summary>
		public void SaveLangText()
		{
			// Same rules as SaveKurzText for the long text.
			string ktToSave = null;
			try
			{
				if ((Converter.ConvertRtfToText(langText) == ""))
					ktToSave = "";
				else
					ktToSave = langText;
			}
			catch (ArgumentException) { ktToSave = ""; }
			if (ktToSave.Length > dbConn.MaxPacketSize - 64)
				throw new ApplicationException("Der Langtext kann auf Grund seiner Länge nicht gespeichert werden.");

			dbConn.UpdateValues("BestellungArtikelPositionen",
				"BestellungArtikelPositionenID=" + ID,
				new Parameter("aLangText", ktToSave)
			);
		}


		/// <summary>
		/// Nur zur Verwendung innnerhalb der PositionsBasisklasse
		/// </summary>
		public bool Deleted
		{
			get { return deleted; }
			set { deleted = value; }
		}

		public bool WirdGelöscht
		{
			get { return this.wirdGelöscht; }
		}

		/// <summary>
		/// Löscht eine Position
		/// </summary>
		public void Delete(bool bestandzurücksetzen, bool deletingBeleg, bool ignorePPSconstraints)
		{
			// Already deleted or never stored lines skip the database work but are still removed
			// from the document below. wirdGelöscht is set during the deletion and reset in
			// finally.
			if (!deleted && id != 0)
			{
				try
				{
					dbConn.BeginTransaction();
					wirdGelöscht = true;
					if (PositionsTyp != PositionsTyp.Optionen)
						LagerUpdateRückgängig();
					// With ignorePPSconstraints, outsourced-work and production-order assignments
					// are deleted first so they do not block the row delete.
					if (ignorePPSconstraints)
					{
						dbConn.nonquery("DELETE FROM fremdleistung WHERE bapid=" + ID);
						dbConn.nonquery("DELETE FROM feauftragbelegzuordnung WHERE BestellungArtikelPositionenID=" + ID);
					}
					dbConn.nonquery("DELETE FROM bestellungartikelpositionen WHERE BestellungArtikelPositionenID=" + ID);
					// Removing the row reverses the call-off on the predecessor and replans its
					// stock.
					if (PositionsTyp != PositionsTyp.Optionen)
					{
						Mengenüberführung(false);
						if (DatensatzToolkit.IsValidID(vorgängerPosID))
							this.VorgängerPosition.Lagerplanung_buchen(true);
					}
					// This line's own bill-of-materials copy is deleted as well; a failure is
					// swallowed so the line delete still goes through.
					if (PositionsTyp == PositionsTyp.Stückliste && DatensatzToolkit.IsValidID(stücklisteID))
					{
						try
						{
							Stückliste.Delete(user.Datenbankverbindung, null, stücklisteID, 0);
						}
						catch (System.ApplicationException)
						// Sollte passieren, wenn die Stückliste in einer anderen Position verwendet wird
						{
						}
					}
					BelegHistoryHelper.ItemGelöscht(this.Beleg, this);
					((IDatensatz)Beleg).SetModified();
					dbConn.Commit();
				}
				catch (ZephirConstraintException)
				{
					// A constraint violation means other rows still refer to this line. The
					// message mentions production orders only when their assignments were not
					// already removed.
					dbConn.Rollback();
					string fetxt = ignorePPSconstraints ? "" : "Fertigungsauftrag oder ";
					throw new ApplicationException(Sprachtools.Translate(
						"Die Position konnte nicht gelöscht werden da sie bereits in einem Folgebeleg verwendet wird oder eine Zuordnung zu einem " + fetxt + "Vertrag hat."
						));
				}
				catch (Exception)
				{
					dbConn.Rollback();
					throw;
				}
				finally
				{
					wirdGelöscht = false;
				}
			}

			// When only this line is deleted, both this document and the predecessor's document
			// are checked completely; while the whole document is being deleted this is skipped.
			if (!deletingBeleg)
			{
				((IPosition)BestellungsPosition).Beleg.KomplettPrüfung();
				if (VorgängerPosition != null)
					((IPosition)VorgängerPosition).Beleg.KomplettPrüfung();
			}
			deleted = true;
			Beleg.Positionen.Remove(this);
		}

		/// <summary>
		/// Returns the first outsourced-work ID tied to this line, or 0 when there is none; the
		/// next method lists all production-order assignment IDs.
		/// </summary>
		public int ConstraintFremdleistungID()
		{
			using (IDataReaderEx rd = dbConn.getResultReaderEx(
				"SELECT flid FROM fremdleistung WHERE bapid=" + ID))
				if (!rd.Read())
					return 0;
				else
					return rd.GetInt32("flid");
		}
		public int[] ConstraintFeAuftragBelegZuordnungIDs()
		{
			System.Collections.Generic.List<int> al = new System.Collections.Generic.List<int>();
			using (IDataReaderEx rd = dbConn.getResultReaderEx(
				"SELECT ZuordnungID FROM feauftragbelegzuordnung WHERE BestellungArtikelPositionenID=" + ID))
				while (rd.Read())
					al.Add(rd.GetInt32("ZuordnungID"));

			return al.ToArray();
		}
		/// <summary>
		/// Default delete: stock is reset, the document is not being deleted, and production
		/// constraints apply.
		/// </summary>
		public void Delete()
		{
			this.Delete(true, false, false);
		}

		/// <summary>
		/// A line has follow-up lines when anything has been called off, or when it was invoiced
		/// outside return documents. Text and subtotal lines are excluded because Save marks them
		/// as invoiced anyway.
		/// </summary>
		public bool HatFolgeposition
		{
			get
			{
				return abgerufeneMenge != 0 ||
					(inRechnung != 0 && !BelegTypen.IsRetourebelegEK(Beleg.BelegTyp) && !BelegTypen.IsRetourebelegVK(Beleg.BelegTyp)
					 && typ != PositionsTyp.Teilsumme && typ != PositionsTyp.Text);
			}
		}

		public Lieferanschrift Lieferanschrift
		{
			get
			{
				if (lieferanschrift == null)
				{
					// The address is resolved through the document by its stored ID on first
					// access.
					lieferanschrift = Beleg.GetLieferanschriftFromID(lieferanschriftID);
				}
				return lieferanschrift;
			}
			set
			{
				lieferanschrift = value;
				lieferanschriftID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		/// <summary>
		/// Re-reads address and tax key from the given document by the stored IDs, replacing cached
		/// objects.
		/// </summary>
		public void BelegAbhängigeWerteLaden(IBeleg beleg)
		{
			this.lieferanschrift = beleg.GetLieferanschriftFromID(lieferanschriftID);
			this.steuerschlüssel = beleg.SteuerschlüsselTest(stSchlID);
		}

		public FiBuModul.Steuerschlüssel Steuerschlüssel
		{
			get
			{
				// A stored key ID is checked against the document. Without one, the article's
				// purchase or sales key is taken, or else the document's first key, and the
				// standard key for that side if that is missing or has ID 0; the chosen ID is then
				// stored.
				if (steuerschlüssel == null)
				{
					if (DatensatzToolkit.IsValidID(stSchlID))
					{
						steuerschlüssel = beleg.SteuerschlüsselTest(stSchlID);
					}
					else
					{
						if (BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp))
						{
							if (artikel != null)
								steuerschlüssel = artikel.BasisArtikel.SteuerschlüsselEK;
							else
								steuerschlüssel = Beleg.Steuerschlüssel[0];
							if (steuerschlüssel == null || steuerschlüssel.ID == 0)
								steuerschlüssel = FiBuModul.Steuerschlüssel.GetStandardSchlüsselEK(User.Current);
						}
						else
						{
							if (artikel != null)
								steuerschlüssel = artikel.BasisArtikel.SteuerschlüsselVK;
							else
								steuerschlüssel = Beleg.Steuerschlüssel[0];
							if (steuerschlüssel == null || steuerschlüssel.ID == 0)
								steuerschlüssel = FiBuModul.Steuerschlüssel.GetStandardSchlüsselVK(User.Current);
						}
						if (steuerschlüssel != null)
							stSchlID = steuerschlüssel.ID;
					}
				}
				return steuerschlüssel;
			}
			set { stSchlID = DatensatzToolkit.GetNullSafeID(value); steuerschlüssel = value; }
		}

		private decimal GesamtEKP
		{
			get
			{
				// Purchase cost for the line: when the sales unit is selected and the line is not
				// a supplier item sold on a sales document, the quantity is converted to the
				// purchase unit first, so 24 pieces with factor 12 count as 2 purchase units.
				return FMath.Round(Belege.GesamtEkpBerechnen(EKP, this.bVerkaufseinheitAusgewählt && !this.bLieferantenartikelMitBasisartikelVerkauf ? Menge / EinheitUmrechnungsFaktorZurBerechnung : Menge, PreisProMenge));
			}
		}
		/// <summary>
		/// EKP is kept in main currency. Rohertrag converts the net total from document to main
		/// currency before subtracting cost, unless the document prints in its own currency, where
		/// Rohertrag_BW converts the cost to document currency instead.
		/// </summary>
		public decimal Rohertrag
		{
			get
			{
				if (beleg.DruckInBelegwährung) return this.Rohertrag_BW;
				return beleg.Wert_BW2MW(this.GesamtPreisNetto, 10, null) - GesamtEKP;
			}

		}
		private decimal Rohertrag_BW
		{
			get
			{
				return GesamtPreisNetto - beleg.Wert_MW2BW(GesamtEKP, 10, null);
			}
		}
		public decimal Marge
		{
			// Margin of cost against net total, both in main currency.
			get { return FMath.Round(FMath.Marge(GesamtEKP, beleg.Wert_BW2MW(this.GesamtPreisNetto, 10, null))); }
		}
		public bool Markiert
		{
			get { return markiert; }
			set { markiert = value; }
		}

		public IArtikelPosition VorgängerPosition
		{
			get
			{
				// Loads the predecessor when none is cached or the cached one's ID no longer
				// matches, without loading its document. The call below then reloads this line's
				// address and tax key from its own document.
				if (vorgängerPos == null && DatensatzToolkit.IsValidID(vorgängerPosID)
					|| vorgängerPos != null && vorgängerPos.ID != vorgängerPosID)
				{
					vorgängerPos = new BasisArtikelPosition(user, vorgängerPosID, false);
					this.BestellungsPosition.BelegAbhängigeWerteLaden(Beleg);
				}
				return vorgängerPos;
			}
			set
			{
				vorgängerPosID = DatensatzToolkit.GetNullSafeID(value);
				vorgängerPos = value;
			}
		}

		/// <summary>
		/// Only the predecessor ID is known here; the follow-up ID is always 0.
		/// </summary>
		public void GetVorgängerPositionID(out int hauptBelegPositionID, out int folgeBelegPositionID)
		{
			hauptBelegPositionID = vorgängerPosID;
			folgeBelegPositionID = 0;
		}
		/// <summary>
		/// Returns five strings: document caption, position number, quantity with purchase unit,
		/// description and document ID. All five are empty when there is no predecessor or its row
		/// is not found.
		/// </summary>
		public string[] VorgängerBelegPosInfo()
		{
			string[] s = new string[5];//Belegnummer, Zeilennummer, Bestellmenge, Bezeichnung, BelegID
			s[0] = "";
			s[1] = "";
			s[2] = "";
			s[3] = "";
			s[4] = "";
			if (vorgängerPosID > 0)
			{
				string select = "SELECT p.fpMenge,ekf.aEKEinheit,b.Belegnummer,b.Belegtyp,b.dateErstellung,aBelegpositionsnummer,p.aBez1,p.bestellungID AS BelegID FROM einkaufbeleg b JOIN bestellungartikelpositionen p ON b.BelegID=p.BestellungID AND p.BestellungartikelpositionenID=" + vorgängerPosID + " LEFT JOIN einkauffaktor ekf ON ekf.EkFaktorID=p.EkFaktorID";
				using (IDataReaderEx rd = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(select))
					if (rd.Read())
					{
						s[0] = Sprachtools.Translate("{0} {1} vom {2}",
							((BelegTyp)rd.GetInt32("Belegtyp")).ToString(),
							rd.GetInt64("Belegnummer").ToString(),
							rd.GetDateTime("dateErstellung").ToShortDateString()
							);
						s[1] = rd.GetNullsafeString("aBelegpositionsnummer");
						s[2] = rd.GetNullsafeDecimal("fpMenge").ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS) + " " + rd.GetNullsafeString("aEKEinheit");		//menge in einkaufseinheit
						s[3] = rd.GetNullsafeString("aBez1");
						s[4] = rd.GetNullsafeString("BelegID");
					}
			}
			return s;
		}
		/// <summary>
		/// Only purchase orders and customer orders have follow-up lines here. The rows are counted
		/// first to size the array, then filled; null means another document type or no follow-up
		/// lines.
		/// </summary>
		public string[,] FolgeBelegPosInfo(int einkaufsArtikelPositionsID, BelegTyp bTyp)
		{
			if (bTyp == BelegTyp.Bestellung || bTyp == BelegTyp.Auftrag)
			{
				string[,] FolgeBelegInfo;
				int Menge = int.Parse(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT COUNT(*) FROM einkaufartikelpositionen e JOIN einkaufbeleg b ON b.belegid=e.belegid WHERE e.VorgaengerPositionID IS NULL AND e.bestellungartikelpositionenid=" + this.BestellungsPosition.ID));
				if (Menge > 0)
				{
					FolgeBelegInfo = new string[Menge, 5];
					string selectstr = "SELECT e.fpMenge,ekf.aEKEinheit,b.belegnummer,b.belegtyp,b.dateErstellung,e.abelegpositionsnummer,p.aBez1,e.BelegID FROM einkaufartikelpositionen e JOIN einkaufbeleg b ON b.belegid=e.belegid JOIN bestellungartikelpositionen p ON p.bestellungartikelpositionenid=e.bestellungartikelpositionenid LEFT JOIN einkauffaktor ekf ON ekf.ekfaktorid=p.ekfaktorid WHERE e.VorgaengerPositionID IS NULL AND e.bestellungartikelpositionenid=" + this.BestellungsPosition.ID;
					// Filling stops at the counted number of rows or when the reader runs out,
					// whichever comes first.
					using (IDataReaderEx rd = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(selectstr))
						if (rd.Read())
							for (int i = 0; i < Menge; i++)
							{
								FolgeBelegInfo[i, 0] = Sprachtools.Translate("{0} {1} vom {2}",
									((BelegTyp)rd.GetInt32("belegtyp")).ToString(),
									rd.GetInt64("belegnummer").ToString(),
									rd.GetDateTime("dateErstellung").ToShortDateString()
									);
								FolgeBelegInfo[i, 1] = rd.GetNullsafeString("abelegpositionsnummer");
								FolgeBelegInfo[i, 2] = rd.GetNullsafeDecimal("fpMenge").ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS) + " " + rd.GetNullsafeString("aEKEinheit");
								FolgeBelegInfo[i, 3] = rd.GetNullsafeString("aBez1");
								FolgeBelegInfo[i, 4] = rd.GetNullsafeString("BelegID");
								if (!rd.Read())
									break;
							}
					return FolgeBelegInfo;
				}
			}
			return null;
		}
		/// <summary>
		/// Looks up this line in the follow-up article links. If the main line is in this document,
		/// it is returned through the ref parameter, the follow-up flag is set, and the result is
		/// whether the link is active (eParam 1); otherwise false.
		/// </summary>
		public bool GetHauptartikelpositionZuFolgeartikelPosition(ref IArtikelPosition hauptartikelPosition)
		{
			this.isFolgeArtikelPosition = false;
			using (
				IDataReaderEx rd =
					Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
						"SELECT DISTINCT BestellPosID,eParam FROM folgeartikelbelegzuordnung WHERE FolgeartikelPosID=" + this.id))
				if (rd.Read())
				{
					int hauptbelegpositionsid = rd.GetInt32("bestellposid");
					foreach (IPosition pos in this.beleg.Positionen)
						if (pos is IArtikelPosition && hauptbelegpositionsid == pos.ID)
						{
							hauptartikelPosition = pos as IArtikelPosition;
							this.isFolgeArtikelPosition = true;
							return this.IsFolgeArtikelPositionAktiv = rd.GetInt16("eparam") == 1;
						}
				}
			return false;
		}
		public void LöscheFolgeartikelBezug()
		{
			dbConn.nonquery("DELETE FROM folgeartikelbelegzuordnung WHERE FolgeartikelPosID=" + this.id);
		}
		/// <summary>
		/// The old link is removed first, so a follow-up line is linked to at most one main line;
		/// eParam stores 1 for active and 0 for inactive.
		/// </summary>
		public void SetHauptartikelPosition(int hauptartikelPositionID, int folgeartikelid, bool aktiv)
		{
			this.LöscheFolgeartikelBezug();
			dbConn.nonquery("INSERT INTO folgeartikelbelegzuordnung (BestellPosID,FolgeartikelPosID,FolgeartikelID,eParam) VALUES (" + hauptartikelPositionID + "," + this.id + "," + folgeartikelid + (aktiv ? ",1)" : ",0)"));
		}

		public void SaveFolgeartikelpositionAktiv()
		{
			dbConn.nonquery("UPDATE folgeartikelbelegzuordnung SET eParam=" + (this.IsFolgeArtikelPositionAktiv ? "1" : "0") + " WHERE FolgeartikelPosID=" + this.ID);
		}



		#endregion
		#region Implementation of IArtikelPosition

		/// <summary>
		/// Shares the predecessor field, so setting it changes VorgängerPosition as well.
		/// </summary>
		public int DirektlieferungsAuftragsPositionID
		{
			get { return this.vorgängerPosID; }
			set { this.vorgängerPosID = value; }
		}

		/// <summary>
		/// A document counts as closed by type when everything is called off (or putaway is
		/// produced), everything is invoiced, and with putaway the call-off is also complete.
		/// </summary>
		public bool Vorgangabgeschlossen()
		{
			return Belege.VorgangIsAbgeschlossen(Beleg.BelegTyp, EinlagerungErzeugen || Menge - AbgerufeneMenge == 0, Menge == InRechnung, EinlagerungErzeugen ? Menge - AbgerufeneMenge == 0 : true);
		}

		/// <summary>
		/// Default overloads: no warnings, and articles that may go negative count as fully
		/// deliverable.
		/// </summary>
		public decimal GetMaxLieferMenge(LieferbarkeitsTyp typ)
		{
			return GetMaxLieferMenge(typ, false, true);
		}
		public decimal GetMaxLieferMenge(LieferbarkeitsTyp typ, decimal benötigt)
		{
			return GetMaxLieferMenge(typ, false, true, benötigt);
		}
		/// <summary>
		/// Gibt die maximale liefermenge zurück unter Berücksichtigung von Lagerplanungen
		/// </summary>
		public decimal GetMaxLieferMenge(LieferbarkeitsTyp typ, bool warnungenAnzeigen, bool negativZulässigeAlsLieferbarAnzeigen)
		{
			// Works out how much of the line can be delivered now from stock at the due date.
			// Lines without stock management deliver their full quantity, except that indirect
			// availability is then 0.
			decimal Ergebnis = Menge;

			//Die Lagerplanungen der eigenen Position werden hier nicht
			//in die Berechnung einbezogen, da sie im Normalfall nicht
			//verändert werden. Deshalb ist immer die volle bestellte
			//Menge lieferbar
			DatabaseLibrary.Base.IDatensatz Datensatz = LagerführungsDatensatz;
			if (Datensatz == null || !Bestandsführung)
				if (typ == LieferbarkeitsTyp.Indirekt)
					return 0;
				else return this.Menge; // Warenzugang kann immer bestellt werden


			// Free quantities are summed per article ID, so several objects of the same article
			// form one entry.
			Dictionary<LagerModul.ArtikelObjekt, decimal> VerfügbareMenge = new Dictionary<LagerModul.ArtikelObjekt, decimal>();
			foreach (LagerModul.ArtikelObjekt artikelObjekt in Belege.BasisPositionsArtikelIDListe((IArtikelPosition)this, Datensatz, Menge, true))
			{
				if (artikelObjekt.Artikel != null && artikelObjekt.Artikel.BasisArtikel.Bestandführung)
				{
					decimal freieMenge = 0;
					if (artikelObjekt.Artikel.BasisArtikel.NegativbestandZulassen == true && negativZulässigeAlsLieferbarAnzeigen == true)
					{
						if (this.PositionsTyp == PositionsTyp.Stückliste)
							freieMenge = artikelObjekt.Menge;
						else
							freieMenge = Menge;
					}
					else
					{
						// Indirect availability is the stock available at the due date minus
						// current stock at the object's storage place; direct availability counts
						// only that place; every other type counts all places. This line's own
						// plans are passed in so they are left out.
						if (typ == LieferbarkeitsTyp.Indirekt)
							freieMenge = LagerModul.Lagerplanung.VerfügbarerLagerbestandAnDatum(artikelObjekt.ArtikelID, null, FälligkeitsDatum == null ? System.DateTime.Now : FälligkeitsDatum.Date, 0, false, lagerPlanungen, null, false, false, true, false) - LagerModul.Lagerplanung.Bestand(artikelObjekt.ArtikelID, artikelObjekt.LagerPlatz, false, null, LagerModul.LEOTyp.Bestand);
						else
						{
							LagerModul.LagerPlatz lp = artikelObjekt.LagerPlatz;
							if (typ == LieferbarkeitsTyp.Direkt)
								freieMenge = LagerModul.Lagerplanung.VerfügbarerLagerbestandAnDatum(artikelObjekt.ArtikelID, lp, FälligkeitsDatum == null ? System.DateTime.Now : FälligkeitsDatum.Date, 0, false, lagerPlanungen, null, false, false, true, false);
							else
								freieMenge = LagerModul.Lagerplanung.VerfügbarerLagerbestandAnDatum(artikelObjekt.ArtikelID, null, FälligkeitsDatum == null ? System.DateTime.Now : FälligkeitsDatum.Date, 0, false, lagerPlanungen, null, false, false, true, false);
						}
						// Free stock is converted into the line's unit unless the sales unit is
						// selected: 120 pieces with factor 12 become 10.
						if (!bVerkaufseinheitAusgewählt)
						{
							freieMenge = Math.Round(freieMenge / EinheitUmrechnungsFaktorZurBerechnung, einr.MengenAngabenMaxNKS);
						}
					}
					bool artikelpositionsobjektvorhanden = false;
					foreach (LagerModul.ArtikelObjekt art in VerfügbareMenge.Keys)
					{
						if (art.ArtikelID == artikelObjekt.ArtikelID)
						{ VerfügbareMenge[art] += freieMenge; artikelpositionsobjektvorhanden = true; break; }
					}
					if (!artikelpositionsobjektvorhanden)
						VerfügbareMenge.Add(artikelObjekt, freieMenge);
				}
			}

			foreach (LagerModul.ArtikelObjekt artikelObjekt in VerfügbareMenge.Keys)
			{
				decimal freieMenge = VerfügbareMenge[artikelObjekt];
                if (warnungenAnzeigen)
                {
                    // Warns when free stock is below the quantity not yet called off, except for a
                    // bill of materials with negative stock; the wording depends on the article's
                    // negative-stock warning.
                    if (!(this.PositionsTyp == PositionsTyp.Stückliste && freieMenge < 0))
                        if (freieMenge < Menge - AbgerufeneMenge)
                        {
                            WaWi.Artikel.Artikelstamm.Artikel artikel = artikelObjekt.Artikel;

                            if (artikel.BasisArtikel.Negativbestandwarnung == true)
                            {
                                ZephirEvents.Notification(
                                    Sprachtools.Translate("Achtung: Der Lagerbestand des Artikels '{0}' ({1}) wird negativ",
                                    artikel.Bezeichnung, artikel.Artikelnummer));
                            }
                            else
                                ZephirEvents.Notification(
                                    Sprachtools.Translate("Der Artikel '{0}' ({1}) hat ungenügenden Lagerbestand",
                                    artikel.Bezeichnung, artikel.Artikelnummer));
                        }
                }

                // For a bill of materials, each component limits the result in proportion: 6 free
                // of a component needing 10 for quantity 5 allows 3. A single article returns the
                // smaller of quantity and free stock after the first entry.
                if (this.PositionsTyp == PositionsTyp.Stückliste)
                {
                    if (artikelObjekt.Menge > 0)
                    {
                        decimal test3 = freieMenge / artikelObjekt.Menge * Menge;
                        if (test3 < Ergebnis)
                            Ergebnis = test3;
                    }
                }
                else
                {
                    Ergebnis = Math.Min(Menge, freieMenge);
                    return Ergebnis;
                }
			}

			// Negative results are clamped to 0.
			if (Ergebnis < 0) Ergebnis = 0;
			return Ergebnis;
		}

		/// <summary>
		/// Gibt die maximale liefermenge zurück unter Berücksichtigung von Lagerplanungen
		/// bezogen auf die benötigte Menge
		/// </summary>
		public decimal GetMaxLieferMenge(LieferbarkeitsTyp typ, bool warnungenAnzeigen, bool negativZulässigeAlsLieferbarAnzeigen, decimal benötigt)
		{
			// Same calculation based on a needed quantity instead of the line quantity, and
			// without summing objects per article; each object limits the result on its own.
			decimal Ergebnis = benötigt;

			//Die Lagerplanungen der eigenen Position werden hier nicht
			//in die Berechnung einbezogen, da sie im Normalfall nicht
			//verändert werden. Deshalb ist immer die volle bestellte
			//Menge lieferbar
			DatabaseLibrary.Base.IDatensatz Datensatz = LagerführungsDatensatz;
			if (Datensatz == null || !Bestandsführung)
				if (typ == LieferbarkeitsTyp.Indirekt)
					return 0;
				else return benötigt; // Warenzugang kann immer bestellt werden

			decimal freieMenge;
			foreach (LagerModul.ArtikelObjekt artikelObjekt in Belege.BasisPositionsArtikelIDListe((IArtikelPosition)this, Datensatz, benötigt))
			{
				if (artikelObjekt.Artikel.BasisArtikel.Bestandführung)
				{
					if (artikelObjekt.Artikel.BasisArtikel.NegativbestandZulassen == true && negativZulässigeAlsLieferbarAnzeigen == true)
					{
						if (this.PositionsTyp == PositionsTyp.Stückliste)
							freieMenge = artikelObjekt.Menge;
						else
							freieMenge = benötigt;
					}
					else
					{
						if (typ == LieferbarkeitsTyp.Indirekt)
							freieMenge = LagerModul.Lagerplanung.VerfügbarerLagerbestandAnDatum(artikelObjekt.ArtikelID, null, FälligkeitsDatum == null ? System.DateTime.Now : FälligkeitsDatum.Date, 0, false, lagerPlanungen, null, false, false, true, false) - LagerModul.Lagerplanung.Bestand(artikelObjekt.ArtikelID, artikelObjekt.LagerPlatz, false, null, LagerModul.LEOTyp.Bestand);
						else if (typ == LieferbarkeitsTyp.Direkt)
							freieMenge = LagerModul.Lagerplanung.VerfügbarerLagerbestandAnDatum(artikelObjekt.ArtikelID, artikelObjekt.LagerPlatz, FälligkeitsDatum == null ? System.DateTime.Now : FälligkeitsDatum.Date, 0, false, lagerPlanungen, null, false, false, true, false);
						else
							freieMenge = LagerModul.Lagerplanung.VerfügbarerLagerbestandAnDatum(artikelObjekt.ArtikelID, null, FälligkeitsDatum == null ? System.DateTime.Now : FälligkeitsDatum.Date, 0, false, lagerPlanungen, null, false, false, true, false);
						if (!bVerkaufseinheitAusgewählt)
						{
							freieMenge=Math.Round(freieMenge / EinheitUmrechnungsFaktorZurBerechnung,einr.MengenAngabenMaxNKS);
						}
					}
					if (warnungenAnzeigen)
					{
						if (freieMenge < benötigt - AbgerufeneMenge)
						{
							if (artikelObjekt.Artikel.BasisArtikel.Negativbestandwarnung == true)
							{
								WaWi.Artikel.Artikelstamm.Artikel artikel = artikelObjekt.Artikel;
								ZephirEvents.Notification(
									Sprachtools.Translate("Achtung: Der Lagerbestand des Artikels {0} wird negativ", artikel.Artikelnummer));
							}
							else
							{
								ZephirEvents.Notification(
									Sprachtools.Translate("Der Artikel '{0}' ({1}) hat ungenügenden Lagerbestand", artikelObjekt.Artikel.Bezeichnung, artikelObjekt.Artikel.Artikelnummer));
							}
						}
					}

					if (this.PositionsTyp == PositionsTyp.Stückliste)
					{
						if (artikelObjekt.Menge > 0)
						{
							// Scales by the needed quantity: 6 free of a component needing 10 for
							// 5 needed allows 3.
							decimal test = freieMenge / artikelObjekt.Menge * benötigt;
							if (test < Ergebnis)
								Ergebnis = test;
						}
					}
					else
					{
						Ergebnis = Math.Min(benötigt, freieMenge);
						return Ergebnis;

					}
				}
			}



			if (Ergebnis < 0) Ergebnis = 0;
			return Ergebnis;
		}

		/// <summary>
		/// Zurücksetzen der Artikelbasis aus der Datenbank
		/// </summary>
		public void Reload()
		{
			// Discards unsaved changes by reading the row again; a missing row throws.
			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT * FROM bestellungartikelpositionen WHERE BestellungArtikelPositionenID=" + ID))
				if (!rd.Read())
					throw new System.ApplicationException(Sprachtools.Translate("Position nicht in Datenbank vorhanden"));
				else Load(rd);
		}


		/// <summary>
		/// Updated abgerufene Menge in der vorhandenen Vorgängerposition
		/// </summary>
		/// <param name="positiv"></param>
		void Mengenüberführung(bool positiv)
		{
			// Moves a call-off between a framework contract and its order line: positive adds this
			// quantity to the contract's called-off quantity, negative takes it back. A zero
			// quantity or no predecessor does nothing.
			if (menge == 0)
				return;
			if (!DatensatzToolkit.IsValidID(vorgängerPosID))
				return;
			IArtikelPosition vorgäng = VorgängerPosition;

			// Only framework order to order and framework purchase order to purchase order are
			// handled; other predecessor pairs keep their called-off quantity.
			if (((IPosition)vorgäng).Beleg.BelegTyp == BelegTyp.Rahmenauftrag && beleg.BelegTyp == BelegTyp.Auftrag
				|| ((IPosition)vorgäng).Beleg.BelegTyp == BelegTyp.Rahmenbestellung && beleg.BelegTyp == BelegTyp.Bestellung)
			{
				decimal faktor = positiv ? 1 : -1;
				// Adding may not exceed the contract: 90 of 100 called off plus 20 throws, while
				// taking back 20 from 90 leaves 70.
				if (positiv && Math.Abs(vorgäng.AbgerufeneMenge + faktor * menge) > Math.Abs(vorgäng.Menge))
					throw new ApplicationException(Sprachtools.Translate("Achtung die abgerufene Menge ist zu groß"));
				vorgäng.AbgerufeneMenge += faktor * menge;

				// Negative results become 0, and any overshoot is set to this line's quantity.
				if (vorgäng.AbgerufeneMenge < 0) vorgäng.AbgerufeneMenge = 0;
				else if (vorgäng.AbgerufeneMenge > vorgäng.Menge)
					vorgäng.AbgerufeneMenge = Menge; // Alles abgerufen...

				// The contract's stock plans are rebooked for the new remaining quantity, and the
				// called-off quantity is written directly to its row.
				vorgängerPos.Lagerplanung_buchen(true);

				dbConn.nonquery("update bestellungartikelpositionen set fpAbgerufeneMenge=? where bestellungartikelpositionenID=" + vorgäng.ID,
					new Parameter("fpAbgerufeneMenge", vorgäng.AbgerufeneMenge));

			}
		}

		/// <summary>
		/// Liefert die Beleg-ID zur angegebenen basisartikelpositionsid
		/// </summary>
		/// <param name="basisArtikelPositionID"></param>
		/// <returns></returns>
		public static int LoadBelegID(int basisArtikelPositionID)
		{
			// Returns the document ID of a stored line, or 0 if the line does not exist.
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT bestellungid FROM bestellungartikelpositionen WHERE bestellungartikelpositionenid=" + basisArtikelPositionID))
				if (rd.Read()) return rd.GetInt32("bestellungid");
			return 0;
		}

		/// <summary>
		/// Returns the quantity converted through the supplier item's purchase factor: quantity 5
		/// with factor 10 gives 50, or 0.5 if the factor runs sales-to-purchase. A missing or
		/// non-positive factor counts as 1, and a missing line gives 0.
		/// </summary>
		public static decimal LoadStammartikelMenge(int basisArtikelPositionID)
		{
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT p.fpMenge,ekf.fpFaktorEkZuVk,IFNULL(ekf.bFaktorVkZuEk,0) AS bFaktorVkZuEk FROM bestellungartikelpositionen p LEFT JOIN lieferantenartikelstamm las ON las.LieferantenartikelstammID=p.LieferantenartikelstammID LEFT JOIN einkauffaktor ekf ON ekf.EkFaktorID=las.EkFaktorID WHERE p.BestellungartikelpositionenID=" + basisArtikelPositionID))
				if (rd.Read())
				{
					decimal pumEinheitFaktor = rd.GetNullsafeDecimal("fpfaktorekzuvk");
					if (pumEinheitFaktor <= 0) pumEinheitFaktor = 1;
					if (rd.GetBoolean("bFaktorVkZuEk")) pumEinheitFaktor = 1 / pumEinheitFaktor;
					return pumEinheitFaktor * rd.GetDecimal("fpMenge");
				}
			return 0;
		}
		#endregion
	}
}
