/*
 * Builds an article position of a business document (Beleg) in one of four ways, and keeps its
 * pricing, stock, accounting and commission data in instance fields. A constructor that takes a
 * data record fills the fields through Load, then checks the stored total price against the
 * recomputed one. For sales documents it does the same with the stored gross profit, and each
 * mismatch becomes a warning on the document. The constructor that takes a position type creates a
 * new, unsaved position whose defaults come from the document and the warehouse setup, and the
 * bill-of-materials constructor chains into it. The position-ID constructor reads one row from the
 * database and hands it to Load, failing if no row exists. Every path needs a non-null document
 * and takes the database connection from the current user.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FiBuModul;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Kostenstelle;
using FiBuModul.Steuerschlüssel;
using DatabaseLibrary;
using ProjektModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;
using WaWi;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Artikel.Kundenkatalog;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WaWi.Belege.WaWiEinrichtung;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.ProvisionsgruppenModul;
using Vertreter = ProvisionsgruppenModul.Vertreter;
using WaWi.Stückliste;
using WaWi.Artikel.Lieferantenkatalog;

namespace WaWi.Belege.Base {
    /// <summary>
    /// Basisklasse für jegliche Artikelpositionen. Rechnet die Positionen bei Änderung um.
    /// Lädt basierende Informationen aus der Datenbank, wie z.B. Preise, Standorte, etc.
    /// </summary>
    public partial class BasisArtikelPosition : IArtikelPosition, IPosition, IDatabaseRow, ILagerplanung, IDisposable {
        private BasisPositionsObjektCollection objekte;
        private User user;
        private DB_Connection dbConn;
        private IBeleg beleg;
        private Kostenstelle kostenstelle;
        private Kostenstelle kostenträger;
        private List<Lagerplanung> lagerPlanungen;
        private LagerPlatz ausgangslager;
        private LagerPlatz zielLager;
        private WertEinheit gewicht = WertEinheit.GetWertEinheit(0, 19);
        private ExportType stücklistenImportType;
        private Kundenkatalog kundenartikel;
        private ZephirDate bestLieferfrist;
        private ZephirDate lieferfrist;
        private ZephirDate fälligkeitsDatum2;
        private Lieferanschrift lieferanschrift;
        private ArtikelDruckAnsicht artikelDruckAnsicht = default(ArtikelDruckAnsicht);
        /// <summary>
        /// The general setup is fetched once for each position, when the instance is created.
        /// </summary>
        private ZephirEinrichtung einr = ZephirEinrichtung.GetEinrichtung();
        private WaWi.Belege.Interfaces.VDAverwendungsschlüssel vdaVerwSchl = WaWi.Belege.Interfaces.VDAverwendungsschlüssel.Serie;
        private EinkaufsFaktor ekf;
        private WaWiEinheit einheit;
        private PositionsTyp positionsTyp;
        private Steuerschlüssel qStSchlüsselGewinn;
        private Steuerschlüssel qStSchlüsselGwSt;
        private Steuerschlüssel qStSchlüsselMwSt;
        private Projekt projekt;
        private Vertreter vertreter1;
        private Vertreter vertreter2;
        private WaWi.Geschäftspartner.Geschäftspartner zugeordneterGeschäftspartner;
        /// <summary>
        /// Starts empty for every instance, so a position never shares cached article objects with
        /// another.
        /// </summary>
        private List<ArtikelObjekt> list_PositionsCache = new List<ArtikelObjekt>();
        private SerienNrVerw serienNrVerwOhneArtikelLaden;
        private ChargenNrVerw chargenNrVerwOhneArtikelLaden;
        private WaWi.Artikel.Artikelstamm.Artikel artikel;
        private WaWi.Stückliste.Stückliste stückliste;

        private WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog lieferantenartikel;
        private BasisArtikelPosition verknuepfteBasisArtikelPosition;
        
        private FolgeverarbeitungsTyp folgeverarbeitungsTyp = FolgeverarbeitungsTyp.Unbekannt;

        private Steuerschlüssel steuerschlüssel;
        private IKontoInterface fibukonto;
        private IKontoInterface sammelkontoEK;
        private IKontoInterface sammelkontoVK;
        private FiBuParameter fibuParameter;
        /// <summary>
        /// Ein Disposer, der prüft ob der Destructor ausgeführt wurde.
        /// </summary>
        private bool _disposed_ = false;
        public bool belegpositonsnummerhistorieverwenden = false;
        private bool deleted;
        private bool direktlieferung = false;
        private bool einkaufbedarfsliste = true;
        private bool einkaufkonsignation = false;
        private bool einlagerungErzeugen;
        /// <summary>
        /// Flag zur Kennzeichnung, dass diese Position lokal aus einer Folgeverarbeitung entstanden ist, aber noch nicht in der Datenbank steht.
        /// </summary>
        private bool isFolgeArtikelPosition = false;
        /// <summary>
        /// Unlike the private flag above, these public fields can be set directly by other code
        /// without going through a property.
        /// </summary>
        public bool IsFolgeArtikelPositionAktiv = false;
        /// <summary>
        /// Only the constructor that takes a position type sets this to true, so positions built
        /// from a record or an ID keep the default false.
        /// </summary>
        private bool isnew;
        private bool istFix = false;
        private bool istRetourePos = false;
        private bool konditionsArtikel = false;
        private bool lagerbebucht = false;
        private bool markiert = false;
        private bool positionReservieren = false;
        private bool positionsCache;
        private bool provisionierbar = true;
        private bool rohstoffpreisAbfragen = true;
        private bool rüstscheinErzeugen;
        private bool skontierbar = true;
        private bool verkaufkonsignation = false;
        public bool verkaufsbelegberücksichtigen = false;
        private bool wirdGelöscht = false;
        private byte teilsummenZugehörigkeit = 0;
        private decimal abgerufeneMenge = 0;
        private decimal abschlagsMenge = 0;
        private decimal einzelPreis = 0;
        private decimal ekp = 0;
        private decimal gesamtPreis = 0;
        private decimal inRechnung = 0;
        private decimal lieferantenrabatt = 0;
        /// <summary>
        /// A new position starts with quantity 1 unless Load overwrites it from a stored row.
        /// </summary>
        private decimal menge = 1;
        private decimal qStGewinnBetrag = 0;
        private decimal qStGwStBetrag = 0;
        private decimal qStMwStBetrag = 0;
        private decimal rabatt = 0;
        private decimal retoureMenge = 0;
        private decimal rohertrag = 0;
        private decimal tempÜberführungsMenge = 0;
        private decimal vkpreis = 0;
        private int artikelID;
        private int belegID;
        private int belegPosition;
        public const int F_EINLAGERUNG = 2;
        public const int F_LEBENSLAUF = 3;
        public const int F_RÜSTSCHEIN = 1;
        private int folgeverarbeitungsParentID;
        private int fremdleistungFlag;
        private int id = 0;
        private int katalogartikelID;
        private int kostenkontoID;
        private int kostenstelleID;
        private int kostenträgerID;
        private int kundenArtikelstammID;
        private int lieferanschriftID = -1;
        private int ortID;
        private int projektID;
        private int prozentFürVertreter2;
        private int qStSchlüsselGewinnID;
        private int qStSchlüsselGwStID;
        private int qStSchlüsselMwStID;
        private int sammelkontoEKID;
        private int sammelkontoVKID;
        private int stSchlID;
        private int stücklisteID;
        private int stücklistenImportObjekte;
        private int vertreterID1;
        private int vertreterID2;
        private int vorgaengerFolgeVerarbeitungsID;
        private int vorgängerBelegID;
        private int vorgängerPositionID;
        private int zugeordneterGeschäftspartnerID;
        private int verknuepfteBasisArtikelPositionID;
        private string artikelbezeichnung2Sprachvariante;
        private string artikelbezeichnungSprachvariante;
        private string artikelNummer = "";
        private string artikelNummer2 = "";
        private string belegPositionsNummer = "";
        private string belegPositionsNummerAlternativ = "";
        private string belegPositionsNummerHistorie = "";
        private string bestellnummer = "";
        private string bezeichnung1 = "";
        private string bezeichnung2 = "";
        private string flnotiz;
        private string kundenartikelnummer = "";
        private string kundenPosition = "";
        private string kurzText;
        private string langText;
        private string lagerKunde = "";
        private string notizen = "";
        private string ortName;
        private string quellBelegIdOhneQuellbeleg = "";
        private string version = "";
        private string zeichenKunde = "";
        private string zeichnungsnummer = "";
        private AlternativPosition alternativPosition = AlternativPosition.Normal;

        /// <summary>
        /// Initialisiert die Basisartikelposition mit anderem Beleg.
        /// </summary>
        /// <param name="Beleg"></param>
        /// <param name="DR"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public BasisArtikelPosition (IBeleg Beleg, IDataRecordEx DR) {
            // The check comes first because the steps below read beleg.ID and the document
            // defaults straight away.
            if (Beleg == null) throw new ArgumentNullException(Sprachtools.Translate("Der Parameter 'Beleg' darf nicht 'null' sein."));
                
            fibuParameter = FiBuParameter.GetFibuParameter();
            beleg = Beleg;
            belegID = beleg.ID;
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            fremdleistungFlag = 0;
            // Load fills the fields from the record, so the checks below compare the stored field
            // values with the values the properties recompute from those fields.
            Load(DR);
            // The consistency check runs only when the document's price decimals do not exceed its
            // currency decimals. For example, with 2 and 2 it runs, but with 4 price decimals and
            // 2 currency decimals it is skipped.
            if (beleg.NksPreise <= beleg.NksBelegwährung) {
                var bwg = gesamtPreis;
                var errechneteBelegwährung = GesamtPreis;
                // WertÜberprüfen returns 0 when the two values agree. Any other value is the error
                // code that goes to AddWarning with the message.
                var fehler = BelegBase.WertÜberprüfen(errechneteBelegwährung, bwg, KonsistenzFehlerTyp.Anderes);

                if (fehler != 0) {
                    beleg.AddWarning(Sprachtools.Translate("Der Gesamtpreis der Position{0} stimmt nicht. Errechnet: ", BelegPositionsNummer) + errechneteBelegwährung.ToString("n2") + Sprachtools.Translate(" Gefunden: ") + bwg.ToString("n2"), fehler);
                }

                // Gross profit is checked only for sales documents, so purchase documents get at
                // most the total-price warning.
                if (BelegTypen.IsVerkaufbeleg(beleg.BelegTyp))
                {
                    bwg = rohertrag;
                    errechneteBelegwährung = Rohertrag;
                    // The recomputed profit is first converted with GUI_zu_BW, with 2 as the
                    // rounding argument. Only then is it compared with the stored field rohertrag.
                    fehler = BelegBase.WertÜberprüfen(beleg.GUI_zu_BW(errechneteBelegwährung, 2), bwg, KonsistenzFehlerTyp.Rohgewinn);

                    if (fehler != 0)
                    {
                        beleg.AddWarning(Sprachtools.Translate("Der Rohertrag der Position{0} stimmt nicht. Errechnet: ", BelegPositionsNummer) + errechneteBelegwährung.ToString("n2") + Sprachtools.Translate(" Gefunden: ") + bwg.ToString("n2"), fehler);
                    }
                }
            }
        }
        /// <summary>
        /// Initialisiert die Basisartikelposition mit der aktuellen Vorgangsart.
        /// </summary>
        /// <param name="Beleg"></param>
        /// <param name="Typ"></param>
        public BasisArtikelPosition(IBeleg Beleg, PositionsTyp Typ) {
            if (Beleg == null) throw new ArgumentNullException(Sprachtools.Translate("Der Parameter 'Beleg' darf nicht 'null' sein."));
            
            fibuParameter = FiBuParameter.GetFibuParameter();
            beleg = Beleg;
            belegID = beleg.ID;
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            // New positions start with the standard purchase factor and unit. The record-based
            // constructors leave setting these to Load.
            ekf = EinkaufsFaktor.StandardEinkaufsFaktor;
            einheit = WaWiEinheit.StandardEinheit;
            
            var einrichtung = WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung();

            // Whether stock-in and picking-slip follow-ups are created is taken from the warehouse
            // setup at creation time. Later changes to the setup do not affect existing positions.
            einlagerungErzeugen = einrichtung.EinlagerungErzeugen;
            rüstscheinErzeugen = einrichtung.RüstscheinErzeugen;
            fremdleistungFlag = 0;

            // The delivery address falls back to the first existing position's address only when
            // three things hold: the document has no default address ID (0), it has no delivery
            // addresses, and it already has positions. For example, with ID 0, no addresses and 3
            // positions, the new position copies position 0's address. Otherwise the document's
            // default address is used.
            Lieferanschrift = beleg.DefaultLieferanschriftID == 0 && beleg.Lieferanschriften.Count == 0 && beleg.ArtikelPositionen.Count > 0 ? beleg.ArtikelPositionen[0].Lieferanschrift : beleg.GetDefaultLieferanschrift();

            positionsTyp = Typ;
            // A picking-slip position is marked at once as a container-carrier follow-up. Every
            // other type keeps the default Unbekannt.
            if (positionsTyp == PositionsTyp.Rüstschein) {
                folgeverarbeitungsTyp = FolgeverarbeitungsTyp.Gebindeträger;
            }
            isnew = true;

            // The target storage place is written to the field directly, while the commission,
            // cost and project defaults below go through their property setters.
            zielLager = beleg.DefaultLagerplatz;
            Vertreter1 = beleg.DefaultVertreter1;
            Vertreter2 = beleg.DefaultVertreter2;
            VertreterAnteil2 = beleg.DefaultVertreterAnteil2;
            Kostenstelle = beleg.DefaultKostenstelle;
            Kostenträger = beleg.DefaultKostenträger;
            ArtikelDruckAnsicht = beleg.DefaultArtikelDruckAnsicht;
            Projekt = beleg.DefaultProjekt;

            direktlieferung = beleg.DirektLieferung;
            
            // For order positions, the due date and the delivery deadline both start at the
            // document date. The document's own due date goes to bestFälligkeitsDatum instead.
            if (positionsTyp == PositionsTyp.Bestellung) {
                FälligkeitsDatum = beleg.BelegDatum;
                MappedLieferfrist = beleg.BelegDatum;
                bestFälligkeitsDatum = beleg.FälligkeitsDatum;
            }
            else {
                FälligkeitsDatum = beleg.FälligkeitsDatum;
                // The preset delivery deadline is applied only when no deadline has been set yet.
                if(MappedLieferfrist == null) {
                    MappedLieferfrist = LieferfristVoreinstellung();
                }
            }

            // On a return document every new position is flagged as a return position. Other
            // document types leave the flag false.
            if (BelegTypen.IsRetourebeleg(beleg.BelegTyp))
            {
                istRetourePos = true;
            }
        }
        /// <summary>
        /// Initialisiert die Basisartikelposition mit aktuellem Beleg, Vorgangsart und der Stückliste.
        /// </summary>
        /// <param name="Beleg"></param>
        /// <param name="SL"></param>
        internal BasisArtikelPosition(IBeleg Beleg, WaWi.Stückliste.Stückliste SL) : this(Beleg, PositionsTyp.VKStückliste) {
            stückliste = SL;
            fremdleistungFlag = 0;
        }
        /// <summary>
        /// Initialisiert die Basisartikelposition mit aktuellem Beleg, sowie aus der Datenbank geladener PositionsID. Nicht verwendbar für neue Positionen.
        /// </summary>
        /// <param name="Beleg"></param>
        /// <param name="PosID"></param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ApplicationException"></exception>
        internal BasisArtikelPosition(IBeleg Beleg, int PosID) {
            if (Beleg == null) throw new ArgumentNullException(Sprachtools.Translate("Der Parameter 'Beleg' darf nicht 'null' sein."));
            
            fibuParameter = FiBuParameter.GetFibuParameter();
            // The ID is stored before the query because the WHERE clause is built from this field.
            id = PosID;
            beleg = Beleg;
            
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            
            fremdleistungFlag = 0;

            // The self join on the predecessor position supplies the predecessor's document ID as
            // VgBelegID. The join on the place table supplies the place name as aOrt, so Load gets
            // both in the same row.
            using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT bap.*,bapv.BestellungID AS VgBelegID, o.aOrt FROM bestellungartikelpositionen bap LEFT JOIN bestellungartikelpositionen bapv ON bap.VorgaengerArtikelPositionenID=bapv.BestellungArtikelPositionenID LEFT JOIN ort o ON o.OrtID = bap.OrtID  WHERE bap.BestellungArtikelPositionenID=" + id, Array.Empty<Parameter>())) {
                // If the ID matches no row, an exception is thrown instead of returning an empty
                // position. The using block disposes the reader in both cases.
                if (dr.Read())
                    Load(dr);
                else
                    throw new ApplicationException(Sprachtools.Translate("Position nicht in Datenbank vorhanden."));
            }
        }
    }
}
