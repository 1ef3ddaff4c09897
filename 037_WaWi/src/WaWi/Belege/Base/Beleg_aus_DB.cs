/*
 * Reads one stored einkaufbeleg row, joined with its ort row, and exposes it through the IBeleg
 * contract. Most values are read from that row directly or cached on first use. When the Mandant's
 * currency differs from the document currency, the amount getters divide the stored columns by the
 * stored rate. The article positions are loaded on demand from two position queries, which also
 * fill the tax-key slots, the withholding amounts and the cash-discount values. QueryEditmode
 * locks the related main documents and then the row, and LeaveEditmode releases them. Save writes
 * the row, the lock version and the change history in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.Kostenstelle;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Steuerschlüssel.Quellensteuerschlüssel;
using FiBuModul.Zahlungsbedingungen;
using ProjektModul;
using Stammdaten.Rohstoffpreise;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel.Serials;
using WaWi.Belege.Allgemein;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner.Ansprechpartner;
using WaWi.Geschäftspartner.ProvisionsgruppenModul;
using Vertreter = ProvisionsgruppenModul.Vertreter;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Änderungsverfolgung;
using WährungsModul;
using WindowsControlLibrary.Base.Helper;

namespace WaWi.Belege.Base
{
    /// <summary>
    /// Values read straight from zdt follow in-memory column writes. The cached members (currency,
    /// tax keys, partner, payment terms, positions, main documents and similar) keep their first
    /// value for the life of the instance. A new instance is needed to see changes written to the
    /// database elsewhere.
    /// </summary>
    public class Beleg_aus_DB : BelegExt, IBeleg, ILockableDatensatz2, ILagerbewegung
    {
        #region Variablendeklaration
        /// <summary>
        /// Taken from User.Current when the instance is built. Its connection and Mandant serve
        /// every query and the currency comparison, so all reads of one instance go through the
        /// same connection.
        /// </summary>
        private readonly User                user;
        /// <summary>
        /// Holds the single einkaufbeleg row for this BelegID, including the columns of the joined
        /// ort row. Getters read columns from it, the writable setters put values into it, and Save
        /// pushes those values back through Update.
        /// </summary>
        private readonly ZephirDataTable zdt;
        private readonly DB_Connection   dbConn;
        /// <summary>
        /// Row lock on einkaufbeleg keyed by BelegID. The edit mode flags, the lock token and the
        /// lock version all come from this object. Save calls its Modify after the row update,
        /// inside the same transaction.
        /// </summary>
        private readonly DataRowLocker2      rowLocker;
        #endregion
        #region Eigenschaften

        private BelegTyp             belegtyp;
        /// <summary>
        /// Created on the first access to History and bound to this instance. Setters that log
        /// changes call OnUpdateValue on it before writing their column, and Save persists the
        /// collected entries in the same transaction as the row.
        /// </summary>
        private BelegHistory          history= null;
        public History History
        {
            get { return this.history ?? (this.history=new BelegHistory(this )); }
        }

        /// <summary>
        /// The value -1 marks the key as not yet read. The TypSchlüssel getter loads eTypSchluessel
        /// only while the field still holds that marker.
        /// </summary>
        private TypSchlüssel typSchlüssel = unchecked(( TypSchlüssel) (-1));

        private Anschrift                anschrift;
        public WertEinheit Gesamtgewicht
        {
            get { throw new NotImplementedException("Get Gesamtgewicht in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set Gesamtgewicht in Beleg_aus_DB ist noch nicht implementiert"); }
        }
        public Anschrift Anschrift
        {
            // Built once from the AnschriftID column and then cached for later calls.
            get { return this.anschrift ?? (this.anschrift = new Anschrift(this.zdt.GetNullsafeInt("AnschriftID"))); }
        }
        public List<int> HauptbelegeIDs{
            get { throw new NotImplementedException("GetHauptbelegeIDs() in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public List<Rohstoffpreis> TempRohstoffpreiseList{
            get { throw new NotImplementedException("Get TempRohstoffpreiseList in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public BelegeFormularBase BelegeForm{
            get { throw new NotImplementedException("Get BelegeForm in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set BelegeForm in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        /// <summary>
        /// Main documents that this instance has put into edit mode. QueryEditmode adds each one
        /// after locking it, and GesperrteHauptbelegeFreigeben and LeaveEditmode remove them again.
        /// The LeaveEditmode overloads without an explicit flag use its count to decide whether
        /// main documents must be released.
        /// </summary>
        private readonly List<IBeleg>            gesperrteHauptBelege = new List<IBeleg>();

        public HauptbelegeHelper HauptBelege
        {
            get {
                // The result is cached after the first query, so links created in the database
                // afterwards are not seen by this instance.
                if (this.hauptBelege != null) {
                    return this.hauptBelege;
                }
                this.hauptBelege = new HauptbelegeHelper(this);
                // Collects the BestellungID of every order position linked to an
                // einkaufartikelpositionen row of this document, directly or through up to two
                // successor steps: e2 names e1 as predecessor and e3 names e2, and this document
                // may own any of the three. For example, position A of document 10 points at an
                // order position of order 5, and position B of document 20 names A as predecessor;
                // document 20 then gets main document 5. DISTINCT and ORDER BY 1 list each order
                // once, in ascending order.
                using(var dt = this.dbConn.getResultReaderEx("SELECT DISTINCT b.BestellungID FROM einkaufartikelpositionen e1 JOIN bestellungartikelpositionen b ON b.BestellungArtikelPositionenID=e1.BestellungArtikelPositionenID LEFT JOIN einkaufartikelpositionen e2 ON e2.VorgaengerPositionID=e1.EinkaufArtikelPositionenID LEFT JOIN einkaufartikelpositionen e3 ON e3.VorgaengerPositionID=e2.EinkaufArtikelPositionenID WHERE " + this.belegID + " IN (e1.BelegID,e2.BelegID,e3.BelegID) ORDER BY 1")) {
                    while (dt.Read()) {
                        this.hauptBelege.Add(dt.GetInt32(0));
                    }
                }
                return this.hauptBelege;
            }
        }

        public ReadOnlyCollection<int>   GesperrteHauptBelegeIDs_List{
            get { throw new NotImplementedException("Get GesperrteHauptBelegeIDs_List in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public ZahlungsArt Zahlungsart
        {
            // Looked up once from the eZahlungsart column and then cached.
            get { return this.zahlungsart ?? ( this.zahlungsart = ZahlungsArt.GetByID(this.zdt.GetInt32("eZahlungsart"))); }
            set {throw new NotImplementedException("Set Geschäftspartner in Beleg_aus_DB ist noch nicht implementiert");}
        }

        public Ansprechpartner Ansprechpartner{
            get {
                // Each call with a valid AnspID builds a fresh Ansprechpartner for the current
                // Geschäftspartner and stores it. When the ID is not valid, the object built last
                // is returned, or null if none was built yet.
                int id = this.zdt.GetNullsafeInt("AnspID");
                if (DatensatzToolkit.IsValidID(id)) {
                    this.ansp = new Ansprechpartner(this.Geschäftspartner, id);
                }
                return this.ansp;
            }
            set {throw new NotImplementedException("Set GesperrteHauptBelegeIDs_List in Beleg_aus_DB ist noch nicht implementiert");}
        }

        public ChargenVorgabe ChargenVorgabe
        {
            get { throw new NotImplementedException("Get ChargenVorgabe in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set ChargenVorgabe in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public TypSchlüssel TypSchlüssel
        {
            // Reads eTypSchluessel only while the field still equals the -1 marker. A stored value
            // of -1 is therefore read again on every call.
            get { return this.typSchlüssel== (TypSchlüssel) (-1) ? ( this.typSchlüssel= (TypSchlüssel) this.zdt.GetInt32("eTypSchluessel")) : this.typSchlüssel; }
            set { throw new NotImplementedException("Set TypSchlüssel in Beleg_aus_DB ist noch nicht implementiert"); }
        }
        public override BruttoNetto BruttoNetto
        {
            // Not cached: a change of eBruttoNetto in zdt shows at once in every amount that
            // branches on BruttoNetto.
            get { return BruttoNetto.GetByID(this.zdt.GetInt32("eBruttoNetto")); }
            set { throw new NotImplementedException("Set BruttoNetto in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public User Bearbeiter
        {
            get { throw new NotImplementedException("Get Bearbeiter in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set Bearbeiter in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public PersonalModul.Personal Betreuer
        {
            get { throw new NotImplementedException("Get Betreuer in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set Betreuer in Beleg_aus_DB ist noch nicht implementiert"); }
        }
        public override BelegTyp BelegTyp
        {
            // Zero stands for not loaded here, so the BelegTyp column is read on first use and
            // then cached. A stored 0 is read again on each call.
            get { return this.belegtyp == 0 ? ( this.belegtyp= (BelegTyp) this.zdt.GetInt32("BelegTyp")) : this.belegtyp; }
        }

        public SerialVorgabe SerialVorgabe
        {
            get { throw new NotImplementedException("Get SerialVorgabe in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set SerialVorgabe in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public PositionsCollection Positionen
        {
            get { throw new NotImplementedException("Get Positionen in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        private ArtikelPositionsCollection apc;
        public ArtikelPositionsCollection ArtikelPositionen
        {
            // Loading the positions also computes the cash-discount fields. Skontobetrag1,
            // Skontobetrag2, Skontiert1 and Skontiert2 therefore stay at zero until this getter or
            // UpdateStats has triggered the load.
            get {
                if (null == this.apc)
                    this.ArtikelPositionenladen();
                return this.apc;
            }
        }

        public Kostenstelle DefaultKostenstelle
        {
            get { throw new NotImplementedException("Get DefaultKostenstelle in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set DefaultKostenstelle in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Kostenstelle DefaultKostenstelle2
        {
            get { throw new NotImplementedException("Get DefaultKostenstelle2 in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set DefaultKostenstelle2 in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Kostenstelle DefaultKostenstelle3
        {
            get { throw new NotImplementedException("Get DefaultKostenstelle3 in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set DefaultKostenstelle3 in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Kostenstelle DefaultKostenträger
        {
            get { throw new NotImplementedException("Get DefaultKostenträger in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set DefaultKostenträger in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Kostenstelle DefaultKostenträger2
        {
            get { throw new NotImplementedException("Get DefaultKostenträger2 in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set DefaultKostenträger2 in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Kostenstelle DefaultKostenträger3
        {
            get { throw new NotImplementedException("Get DefaultKostenträger3 in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set DefaultKostenträger3 in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Vertreter DefaultVertreter1
        {
            get { throw new NotImplementedException("Get DefaultVertreter1 in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set DefaultVertreter1 in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Vertreter DefaultVertreter2
        {
            get { throw new NotImplementedException("Get DefaultVertreter2 in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set DefaultVertreter2 in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Preisbasis PreisbasisÜberführung {
            get { throw new NotImplementedException("Get PreisbasisÜberführung in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set PreisbasisÜberführung in Beleg_aus_DB ist noch nicht implementiert"); }
        }
        
        private KonsistenzFehlerTyp fehlerTypen;
        public KonsistenzFehlerTyp KonsistenzFehlerTypen {
            get { throw new NotImplementedException("Get KonsistenzFehlerTypen in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public LieferanschriftCollection Lieferanschriften
        {
            get { throw new NotImplementedException("Get Lieferanschriften in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set Lieferanschriften in Beleg_aus_DB ist noch nicht implementiert"); }

        }

        public override Zahlungsbedingung Zahlungsbedingung
        {
            get {
                if (this.zahlungsbedingung == null) {
                    // Created once from ZahlungsBedID with the current user.
                    // ArtikelPositionenladen reads its two discount rates from it, and
                    // ZahlungsbedingungMatchcode reads its Matchcode.
                    this.zahlungsbedingung = new Zahlungsbedingung(this.user, this.zdt.GetInt32("ZahlungsBedID"));
                }
                return this.zahlungsbedingung;
            }
            set { throw new NotImplementedException("Set Zahlungsbedingung in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public ArtikelDruckAnsicht DefaultArtikelDruckAnsicht
        {
            get { throw new NotImplementedException("Get DefaultArtikelDruckAnsicht in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set DefaultArtikelDruckAnsicht in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public ArtikelDruckAnsicht DefaultArtikelDruckAnsichtVorbeleg
        {
            get { throw new NotImplementedException("Get DefaultArtikelDruckAnsichtVorbeleg in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set DefaultArtikelDruckAnsichtVorbeleg in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public BelegDruckeinstellungen BelegDruckeinstellungen
        {
            get { throw new NotImplementedException("Get BelegDruckeinstellungen in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set BelegDruckeinstellungen in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public override Steuerschlüsselwrapper Steuerschlüssel
        {
            get {
                if (this.stSchl == null) {
                    // Fills the three slots from the columns StSchlID1 to StSchlID3 on first use.
                    // A NULL column or the value -1 leaves the slot null. SteuerschlüsselTest may
                    // later put keys found on positions into such empty slots.
                    this.stSchl = new Steuerschlüsselwrapper();
                    for (int i = 0; i < 3; i++) {
                        string spalte = "StSchlID" + (i + 1);
                        if (this.zdt.IsDBNull(spalte)) {
                            this.stSchl[i] = null;
                        }
                        else {
                            int id = this.zdt.GetInt32(spalte);
                            this.stSchl[i] = id == -1 ? null : FiBuModul.Steuerschlüssel.Steuerschlüssel.LoadSpeicherobjekt(id);
                        }
                    }
                }
                return this.stSchl;
            }
        }

        public Token RowLockerToken
        {
            // The token identifies one edit session. QueryEditmode hands it to the main documents
            // it locks, so the main documents and this row are held under the same token.
            get { return this.rowLocker.Token; }
        }

        public LagerPlatz DefaultLagerplatz
        {
            get { throw new NotImplementedException("Get DefaultLagerplatz in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set DefaultLagerplatz in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public WaWi.Geschäftspartner.Geschäftspartner Geschäftspartner
        {
            // Resolved once through GeschäftspartnerID and then cached. After that,
            // GeschäftspartnerID takes the ID from this cached object instead of from the column.
            get { return this.geschäftspartner ?? (this.geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GetGeschäftspartner(this.GeschäftspartnerID)); }
            set { throw new NotImplementedException("Set Geschäftspartner in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        #endregion







        #region Felder

        // #####################################################################
        //  Felder
        // #####################################################################

        private FiBuModul.Zahlungsbedingungen.Zahlungsbedingung    zahlungsbedingung;


        private WaWi.Belege.Base.HauptbelegeHelper    hauptBelege;

        private FiBuModul.Base.ZahlungsArt    zahlungsart;

        private Steuerschlüsselwrapper stSchl;
        private Ansprechpartner        ansp;
        private WaWi.Geschäftspartner.Geschäftspartner geschäftspartner;
        /// <summary>
        /// Positions built by ArtikelPositionenladen in query order: first the
        /// einkaufartikelpositionen rows, then the bestellungartikelpositionen rows. They are
        /// copied into apc once both queries are done.
        /// </summary>
        private readonly List<IArtikelPosition> myArtikel = new List<IArtikelPosition>();

        /// <summary>
        /// Set once in the constructor by comparing the Mandant's currency ID with the document
        /// currency. When true, the converted amount getters divide the stored column by kurs and
        /// round to two places.
        /// </summary>
        private readonly Boolean       belegInFremdwährung;
        /// <summary>
        /// These four arrays are filled on first access and then cached, with one entry per tax-key
        /// slot.
        /// </summary>
        private Decimal[]              steuerschlüsselGesamtWert;
        private Decimal[]              steuerschlüsselSteuerBetrag;
        private Decimal[]              steuerschlüsselGesamtWertFremdwährung;
        private Decimal[]              steuerschlüsselSteuerBetragFremdwährung;
        /// <summary>
        /// Cash-discount values that are reset and recomputed by ArtikelPositionenladen and read by
        /// the Skonto properties.
        /// </summary>
        private Decimal skontoBetrag1;
        private Decimal skontoBetrag2;
        private Decimal skontoGesamtwert;
        /// <summary>
        /// Each QSt getter overwrites its field with the freshly computed value, so the field only
        /// holds the result of the last read.
        /// </summary>
        private Decimal                qStGewinnBetrag;
        private Decimal qStGwStBetrag;
        private Decimal                qStMwStBetrag;
        /// <summary>
        /// Decimal places of the document currency, stored when Währung is first loaded. It is used
        /// to round the statistics and discount values and to format the verification messages.
        /// </summary>
        private int              nks_Währung;
        /// <summary>
        /// OrtID and OrtName cache the location. Their setters change only these fields, not the
        /// row in zdt, so Save does not write them.
        /// </summary>
        private int                    ortID;
        private String                 ortName;
        #endregion


        // Statusvariablen
        private String warningMessage = null;

        #region Konstruktoren

        /// <summary>
        /// Ladekonstruktor, lädt die Belegdaten
        /// </summary>
        /// <param name="BelegID">ID des zu landenden Belegs</param>
        public Beleg_aus_DB (int BelegID) : this(BelegID, true) { }

        /// <summary>
        /// Ladekonstruktor, lädt die Belegdaten
        /// </summary>
        /// <param name="BelegID">ID des zu landenden Belegs</param>
        public Beleg_aus_DB(int BelegID, Boolean CheckABR)
        {
            // belegID must be set first, because CreateDataRowLocker2 builds the lock from it.
            this.belegID = BelegID;

            // The user is captured once, and dbConn is taken from it. Every later query of this
            // instance uses that connection.
            this.user = User.Current;

            this.dbConn = this.user.Datenbankverbindung;

            //Alles was benötigt wird ab hier vorbereiten….
            this.rowLocker = this.CreateDataRowLocker2();
            // The controller is kept for SetRowLockerToken, which reports a new token for this
            // BelegID to it.
            belegcontroller = BelegController.CreateBelegControllerWeak();

            // Loads the document row together with the columns of its ort row, so aOrt can later
            // be read from the same row without another query.
            this.zdt = new ZephirDataTable(this.dbConn, "einkaufbeleg", "SELECT * FROM einkaufbeleg LEFT JOIN ort ON ort.OrtID = einkaufbeleg.OrtID WHERE BelegID=" + BelegID, null, "BelegID");

            // kurs has to be read here, before any converted amount is requested, because those
            // getters divide by it.
            this.kurs   = this.zdt.GetDecimal   ("fpKurs");

            // The stored number is cast directly to BelegDruckeinstellungen.
            belegDruckeinstellungen = (BelegDruckeinstellungen)this.zdt.GetInt32("xBelegDruckeinstellungen");
            
            // Währung reads WaehrungID from zdt and caches it, so this comparison must come after
            // the row is loaded. As a side effect, the first access also stores the currency's
            // decimal places in nks_Währung.
            this.belegInFremdwährung = ( this.user.Mandant.WährungID != Währung.ID);
        }
        #endregion



        /// <summary>
        /// Builds the lock for the einkaufbeleg row keyed by BelegID for the current user. The
        /// constructor calls it once belegID is known.
        /// </summary>
        private DataRowLocker2 CreateDataRowLocker2() {
            return new DataRowLocker2(this.user, "einkaufbeleg", "BelegID", this.belegID);
        }

        public Währung AnzeigeWährung
        {
            get { throw new NotImplementedException("Get AnzeigeWährung in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public override Währung Währung
        {
            get {
                // The first access loads the currency from WaehrungID and also records its
                // Nachkommastellen, which the rounding of the statistics relies on.
                if (this.währung == null) {
                    this.währung = Währung.GetByID(this.zdt.GetInt32("WaehrungID"));
                    this.nks_Währung = this.währung.Nachkommastellen;
                }
                return this.währung;
            }
            set { throw new NotImplementedException("Set Währung in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public WaWiEinrichtung.WaWiEinrichtung Wawieinrichtung
        {
            get { throw new NotImplementedException("Get Wawieinrichtung in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        /// <summary>
        /// Assigned in the constructor and readonly, so the same controller serves every token
        /// change of this instance.
        /// </summary>
        private readonly BelegController belegcontroller;
        public BelegController Belegcontroller{
            get { return belegcontroller; }
        }

        public Projekt DefaultProjekt
        {
            get { throw new NotImplementedException("Get DefaultProjekt in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set DefaultProjekt in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public BelegStatistik BelegStat_BW
        {
            get { throw new NotImplementedException("BelegStat_BW in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public BelegStatistik BelegStat_MW
        {
            get { throw new NotImplementedException("BelegStat_MW in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public ZephirDate AUbestätigtAm
        {
            get { throw new NotImplementedException("Get AUbestätigtAm in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set AUbestätigtAm in Beleg_aus_DB ist noch nicht implementiert"); }
        }
        
        // Datumsvariablen
        private ZephirDate belegDatum;

        /// <summary>
        /// Ausgangsdatum des Belegs
        /// </summary>
        public override ZephirDate BelegDatum
        {
            get
            {
                // Takes dateAusgang. When that is null, it uses the date part of the connection's
                // GetDateTime instead. Whichever value comes first is cached, so later calls
                // return the same date even after midnight.
                return this.belegDatum ?? ( this.belegDatum= this.zdt.GetZephirDate("dateAusgang") ?? new ZephirDate(this.dbConn.GetDateTime().Date));
            }
            set
            {
                throw new NotImplementedException("Set BelegDatum in Beleg_aus_DB ist noch nicht implementiert");
            }
        }

        public ZephirDate Erstellt
        {
            get { return this.zdt.GetZephirDate("dateErstellung"); }
        }
        public ZephirDate FälligkeitsDatum
        {
            get { return this.zdt.GetZephirDate("dateFaellig"); }
            set { throw new NotImplementedException("Set FälligkeitsDatum in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public ZephirDate FälligkeitsDatum2
        {
            get { return this.zdt.GetZephirDate("dateFaellig2"); }
            set { throw new NotImplementedException("Set FälligkeitsDatum2 in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public ZephirDate FälligkeitsDatumBestätigt
        {
            get { return this.zdt.GetZephirDate("dateBestFaellig"); }
            set { throw new NotImplementedException("Set FälligkeitsDatumBestätigt in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public ZephirDate Geändert
        {
            get { return zdt.GetZephirDate("dateLetzteAenderung"); }
        }
        public ZephirDate KursDatum
        {
            get { return this.zdt.GetZephirDate("dateKursVom"); }
            set { throw new NotImplementedException("Set KursDatum in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public ZephirDate LetzteZahlung
        {
            get { return zdt.GetZephirDate("dateLetzteZahlung"); }
            set {
                // The old and new values are logged before the column changes, which is why
                // LetzteZahlung is read here first. The change reaches the database only through
                // Save.
                History.OnUpdateValue(Sprachtools.Translate("Datum letzte Zahlung"), LetzteZahlung, value);

                zdt["dateLetzteZahlung"] = value;
            }
        }

        


        #region Boolean-Werte


        public Boolean Abgeschlossen
        {
            get { return this.zdt.GetBoolean("bGebucht"); }
            // Writes bGebucht directly without a history entry, unlike LetzteZahlung or Verbucht.
            set { this.zdt["bGebucht"] = value; }
        }

        public bool AnschriftÄnderungsDialogAktiv
        {
            get { throw new NotImplementedException("Get AnschriftÄnderungsDialogAktiv in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set AnschriftÄnderungsDialogAktiv in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Boolean Archiv
        {
            get {
                return this.zdt.GetBoolean("bArchiv");
            }
            set { throw new NotImplementedException("Set Archiv in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Boolean Ausgedruckt
        {
            get {
                return zdt.GetBoolean("Druckstatus");
            }
            set { throw new NotImplementedException("Set Ausgedruckt in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Boolean Barzahlung
        {
            get { throw new NotImplementedException("Get Barzahlung in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set Barzahlung in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Boolean Bestätigt
        {
            get { return zdt.GetBoolean("bBestaetigt"); }
            set { throw new NotImplementedException("Set Bestätigt in Beleg_aus_DB ist noch nicht implementiert"); }
        }
        public Boolean Bezahlt
        {
            get { return zdt.GetBoolean("bBezahlt"); }
            // Like Abgeschlossen, writes the column without logging the change to the history.
            set { zdt["bBezahlt"] = value; }
        }

        public bool DatevAusgelagert {
            get { return this.zdt.GetBoolean("bDatevAusgelagert"); }
            set { throw new NotImplementedException("Set DatevAusgelagert in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Boolean DirektLieferung
        {
            get { throw new NotImplementedException("Get DirektLieferung in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set DirektLieferung in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public bool DruckAsAUBestätigung
        {
            get { throw new NotImplementedException("Get DruckAsAUBestätigung in Beleg_aus_DB ist noch nicht implementiert");}
            set { throw new NotImplementedException("Set DruckAsAUBestätigung in Beleg_aus_DB ist noch nicht implementiert"); }
        }


        


        public Boolean Editiermodus
        {
            // Edit-mode state is owned by the row locker, not by the row data, so it does not
            // change when columns are written.
            get { return this.rowLocker.Editiermodus; }
        }

        public Boolean EinlagerungErzeugen
        {
            get { throw new NotImplementedException("Get EinlagerungErzeugen in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Boolean FakturawerteGeschützt
        {
            get { throw new NotImplementedException("Get FakturawerteGeschützt in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Boolean Geschützt
        {
            get { return zdt.GetBoolean("bGeschuetzt"); }
            set { throw new NotImplementedException("Set Geschützt in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Boolean IsDeleted
        {
            get { throw new NotImplementedException("Get IsDeleted in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Boolean IsFremdwährung
        {
            get { return zdt.GetBoolean("bIsFremdwaehrung"); }
            set { throw new NotImplementedException("Set IsFremdwährung in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Boolean IstFix
        {
            get { return this.zdt.GetBoolean("bFix"); }
            set { throw new NotImplementedException("Set IstFix in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public bool IstGaebBeleg{
            get { return ( (int) this.TypSchlüssel>= (int) TypSchlüssel.Angebot || ( this.TypSchlüssel>= TypSchlüssel.Rechnung && this.TypSchlüssel<= TypSchlüssel.Abschlagsrechnung)); }
        }

        public Boolean IsNew
        {
            get { throw new NotImplementedException("Get IsNew in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Boolean KomplettLieferung
        {
            get { throw new NotImplementedException("Get KomplettLieferung in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set KomplettLieferung in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Boolean Konsignation
        {
            get { throw new NotImplementedException("Get Konsignation in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set Konsignation in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Boolean LagerpflegeBeleg
        {
            get { throw new NotImplementedException("Get LagerpflegeBeleg in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Boolean Modified
        {
            get { throw new NotImplementedException("Get Modified in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Boolean NeueLieferfristBerechnen()
        {
            throw new NotImplementedException("NeueLieferfristBerechnen() in Beleg_aus_DB ist noch nicht implementiert");
        }

        public Boolean NeueLieferfristBerechnen(bool Override)
        {
            throw new NotImplementedException("NeueLieferfristBerechnen(Override) in Beleg_aus_DB ist noch nicht implementiert");
        }

        public Boolean RealEditiermodus
        {
            // RealEditiermodus and TempEditiermodus are also read from the row locker; the row
            // locker decides how they differ from Editiermodus.
            get { return this.rowLocker.RealEditiermodus; }
        }

        public Boolean RechnungErhalten
        {
            get { return zdt.GetBoolean("bRechnungErhalten"); }
            set { throw new NotImplementedException("Set RechnungErhalten in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Boolean Repariert
        {
            get { throw new NotImplementedException("Get Repariert in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set Repariert in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Boolean RowLockerVersionChanged
        {
            get { return !this.rowLocker.VersionChanged; }
        }

        public Boolean TempEditiermodus
        {
            get { return this.rowLocker.TempEditiermodus; }
        }
        public Boolean Rechnungexportiert {
            get { return zdt.GetBoolean("eUBLXMLExportstatus"); }
            set { throw new NotImplementedException("Set Rechnungexportiert in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Boolean Umgerechnet
        {
            get { throw new NotImplementedException("Get Umgerechnet in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set Umgerechnet in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Boolean Verbucht
        {
            get { return zdt.GetBoolean("bVerbucht"); }
            set {
                // Logs the change of bVerbucht to the history first. Save then writes both the
                // column and the history entry.
                History.OnUpdateValue(Sprachtools.Translate("Verbucht"), Verbucht, value);

                zdt["bVerbucht"] = value;
            }
        }

        public Boolean VertreterAbgerechnet
        {
            get { throw new NotImplementedException("Get VertreterAbgerechnet in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set VertreterAbgerechnet in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public bool VorgangAbgeschlossen
        {
            get { return zdt.GetBoolean("bVorgangabgeschlossen"); }
            set { throw new NotImplementedException("Set VorgangAbgeschlossen in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Boolean WareErhalten
        {
            get { return zdt.GetBoolean("bWareErhalten"); }
            set { throw new NotImplementedException("Set WareErhalten in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        #endregion

        

        #region Float-DBBulkColumns

        public Decimal[] SteuerschlüsselGesamtWert
        {
            get {
                // On first access, each slot is read from fpStSchlWert1 to fpStSchlWert3. In a
                // foreign-currency document the value is divided by kurs and rounded to two
                // places, so 110.00 with kurs 1.10 gives 100.00. Otherwise the column value is
                // used as it is. The array is cached afterwards.
                if ( null == this.steuerschlüsselGesamtWert) {
                    this.steuerschlüsselGesamtWert = new Decimal[ 3];
                    for ( int i = 0; i < 3; i++) {
                        if ( this.belegInFremdwährung) {
                            this.steuerschlüsselGesamtWert[ i] = FMath.Round( this.zdt.GetDecimal( "fpStSchlWert" + ( i + 1)) / this.kurs, 2);
                        }
                        else {
                            this.steuerschlüsselGesamtWert[ i] = this.zdt.GetDecimal( "fpStSchlWert" + ( i + 1));
                        }
                    }
                }
                return this.steuerschlüsselGesamtWert;
            }
        }

        public Decimal[] SteuerschlüsselGesamtWertBrutto
        {
            get { throw new NotImplementedException("Get SteuerschlüsselGesamtWertBrutto in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Decimal[] SteuerschlüsselGesamtWertFremdwährung
        {
            get {
                if ( null == this.steuerschlüsselGesamtWertFremdwährung) {
                    this.steuerschlüsselGesamtWertFremdwährung = new Decimal[ 3];
                    for ( int i = 0; i < 3; i++) {
                        // Returns the stored columns without any rate conversion. UpdateStats
                        // compares its computed per-key totals against these values.
                        this.steuerschlüsselGesamtWertFremdwährung[ i] = this.zdt.GetDecimal( "fpStSchlWert" + ( i + 1));
                    }
                }
                return this.steuerschlüsselGesamtWertFremdwährung;
            }
        }

        public Decimal[] SteuerschlüsselGesamtWertNetto
        {
            get { throw new NotImplementedException("Get SteuerschlüsselGesamtWertNetto in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Decimal[] SteuerschlüsselSteuerBetrag
        {
            get {
                // Same scheme as SteuerschlüsselGesamtWert, applied to fpStSchlSteuerBetrag1 to
                // fpStSchlSteuerBetrag3: divided by kurs and rounded to two places only in a
                // foreign-currency document.
                if ( null == this.steuerschlüsselSteuerBetrag) {
                    this.steuerschlüsselSteuerBetrag = new Decimal[ 3];
                    for ( int i = 0; i < 3; i++) {
                        if ( this.belegInFremdwährung) {
                            this.steuerschlüsselSteuerBetrag[ i] = FMath.Round( this.zdt.GetDecimal( "fpStSchlSteuerBetrag" + ( i + 1)) / this.kurs, 2);
                        }
                        else {
                            this.steuerschlüsselSteuerBetrag[ i] = this.zdt.GetDecimal( "fpStSchlSteuerBetrag" + ( i + 1));
                        }
                    }
                }
                return this.steuerschlüsselSteuerBetrag;

            }
        }

        public Decimal[] SteuerschlüsselSteuerBetragFremdwährung
        {
            get {
                if ( null == this.steuerschlüsselSteuerBetragFremdwährung) {
                    this.steuerschlüsselSteuerBetragFremdwährung = new Decimal[ 3];
                    for ( int i = 0; i < 3; i++) {
                        // Raw column values, used as the stored reference when UpdateStats checks
                        // the per-key tax amounts.
                        this.steuerschlüsselSteuerBetragFremdwährung[ i] = this.zdt.GetDecimal( "fpStSchlSteuerBetrag" + ( i + 1));
                    }
                }
                return this.steuerschlüsselSteuerBetragFremdwährung;
            }
        }

        /// <summary>
        /// Gross total minus the sum of the three withholding amounts. For example, 119.00 gross
        /// and 10.00 withholding give 109.00. Both parts come from the converted getters.
        /// </summary>
        public Decimal BasisBetragSkonto => this.BruttoGesamtWert - this.QStGesamtBetrag;


        public override Decimal BelegRabatt{
            get { return this.zdt.GetDecimal("fpRabatt"); }
            set { throw new NotImplementedException("Set BelegRabatt in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Decimal BereitsBezahlt
        {
            get { return this.zdt.GetNullsafeDecimal("fpBezahlt");}
            set {
                History.OnUpdateValue(Sprachtools.Translate("Bereits bezahlt"), BereitsBezahlt, value);
                // Logs the old and new amounts, then stores the value through
                // DbTools.NullSafeDecimal. The getter reads the column through GetNullsafeDecimal.
                this.zdt["fpBezahlt"] = DbTools.NullSafeDecimal(value);
            }
        }
        /// <summary>
        /// Both parts are converted values. In a foreign-currency document the result is the sum of
        /// two quotients, each rounded separately to two places.
        /// </summary>
        public Decimal BruttoGesamtWert => this.NettoGesamtWert + this.SteuerBetrag;

        /// <summary>
        /// Unconverted counterpart built from the raw fpGesamtWert and fpSteuerBetrag columns.
        /// </summary>
        public Decimal BruttoGesamtWert_BW => this.NettoGesamtWert_BW + this.SteuerBetrag_BW;

        public override decimal EnergiekostenZuschlag{
            get { return this.zdt.GetDecimal("fpEnergieZuschlag"); }
            set { throw new NotImplementedException("Set EnergiekostenZuschlag in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Decimal Gesamtwert {
            get {
                // Any BruttoNetto other than Brutto returns the net total. Only Brutto documents
                // report the gross total here.
                if(this.BruttoNetto!=BruttoNetto.Brutto)
                {
                    return NettoGesamtWert;
                }
                return this.BruttoGesamtWert;
            }
        }

        public Decimal Kurs{
            get { return this.kurs; }
            set { throw new NotImplementedException("Set Kurs in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public decimal Marge
        {
            get { throw new NotImplementedException("Get Marge in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Decimal NettoGesamtWert
        {
            get {
                // In a foreign-currency document, fpGesamtWert is divided by kurs and rounded to
                // two places. NettoGesamtWert_BW and NettoGesamtWertFremdwährung both return the
                // raw column.
                if (!this.belegInFremdwährung) {
                    return this.zdt.GetDecimal("fpGesamtWert");
                }
                else {
                    return FMath.Round(this.zdt.GetDecimal("fpGesamtWert") / this.kurs, 2);
                }
            }
        }

        public Decimal NettoGesamtWert_BW => this.zdt.GetDecimal("fpGesamtWert");

        public Decimal NettoGesamtWertFremdwährung => this.zdt.GetDecimal("fpGesamtWert");

        public Decimal ProformarechnungBetrag
        {
            get { throw new NotImplementedException("Get ProformarechnungBetrag in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set ProformarechnungBetrag in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        /// <summary>
        /// Sums the three withholding getters, each of which rereads and converts its column on
        /// every call.
        /// </summary>
        public Decimal QStGesamtBetrag => this.QStGewinnBetrag + this.QStMwStBetrag + this.QStGwStBetrag;


        public decimal QStGewinnBetrag {
            get {
                // Read through GetNullsafeDecimal, then divided by kurs and rounded to two places
                // when the document is in foreign currency. The same pattern applies to the GwSt
                // and MwSt amounts below.
                this.qStGewinnBetrag = this.belegInFremdwährung
                    ? FMath.Round(this.zdt.GetNullsafeDecimal("fpBetragQStGewinn")/this.kurs,2)
                    : this.zdt.GetNullsafeDecimal("fpBetragQStGewinn");

                return this.qStGewinnBetrag;
            }
        }

        public Decimal QStGwStBetrag {
            get {
                this.qStGwStBetrag = this.belegInFremdwährung
                    ? FMath.Round(this.zdt.GetNullsafeDecimal("fpBetragQStGwSt") / this.kurs, 2)
                    : this.zdt.GetNullsafeDecimal("fpBetragQStGwSt");

                return this.qStGwStBetrag;
            }
        }

        public Decimal QStMwStBetrag {
            get {
                this.qStMwStBetrag = this.belegInFremdwährung
                    ? FMath.Round(this.zdt.GetNullsafeDecimal("fpBetragQStMwSt") / this.kurs, 2)
                    : this.zdt.GetNullsafeDecimal("fpBetragQStMwSt");

                return this.qStMwStBetrag;
            }
        }

        public decimal RabattAbsolutRohgesamtwertNetto
        {
            get { throw new NotImplementedException("Get RabattAbsolutRohgesamtwertNetto in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public decimal RohGesamtWert
        {
            get { throw new NotImplementedException("Get RohGesamtWert in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public decimal RohGesamtWertBrutto
        {
            get { throw new NotImplementedException("Get RohGesamtWertBrutto in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public decimal RohGesamtWertNetto
        {
            get { throw new NotImplementedException("Get RohGesamtWertNetto in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Decimal Rohgewinn
        {
            get { return this.zdt.GetDecimal("fpRohgewinn"); }
        }

        /// <summary>
        /// Amount left after the first cash discount. For example, a base of 1000.00 and a
        /// Skontobetrag1 of 20.00 give 980.00. Both values come from ArtikelPositionenladen.
        /// </summary>
        public decimal Skontiert1 => this.skontoGesamtwert - this.skontoBetrag1;

        public decimal Skontiert2 => this.skontoGesamtwert - this.skontoBetrag2;

        public decimal Skontobetrag1 => this.skontoBetrag1;

        public decimal Skontobetrag2 => this.skontoBetrag2;


        /// <summary>
        /// Same conversion as NettoGesamtWert, applied to fpSteuerBetrag. The _BW and Fremdwährung
        /// variants below return the raw column.
        /// </summary>
        public override Decimal SteuerBetrag {
            get {
                if (!this.belegInFremdwährung) {
                    return this.zdt.GetDecimal("fpSteuerBetrag");
                }
                else {
                    return FMath.Round(this.zdt.GetDecimal("fpSteuerBetrag") / this.kurs, 2);
                }
            }
        }

        public Decimal SteuerBetrag_BW => this.zdt.GetDecimal("fpSteuerBetrag");

        public Decimal SteuerBetragFremdwährung => this.zdt.GetDecimal("fpSteuerBetrag");

        public Decimal Wechselgeld
        {
            get { return this.zdt.GetNullsafeDecimal("fpRueckgeld"); }
            set {
                History.OnUpdateValue(Sprachtools.Translate("Wechselgeld"), Wechselgeld, value);
                // Logs the change, then writes fpRueckgeld as given, without the NullSafeDecimal
                // step used by BereitsBezahlt.
                this.zdt["fpRueckgeld"] = value;
            }
        }
        /// <summary>
        /// Converted gross total minus the amount already paid. For example, 119.00 and 50.00 give
        /// 69.00.
        /// </summary>
        public Decimal Zahlbetrag => this.BruttoGesamtWert - this.BereitsBezahlt;

        public decimal ZuschlagAbsolutRohgesamtwertNetto
        {
            get { throw new NotImplementedException("Get ZuschlagAbsolutRohgesamtwertNetto in Beleg_aus_DB ist noch nicht implementiert"); }
        }


        #endregion

        #region int-Felder

        public Int32 AngebotsStatusID
        {
            get { throw new NotImplementedException("Get AngebotsStatusID in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set AngebotsStatusID in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Int32 Chance
        {
            get { throw new NotImplementedException("Get Chance in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set Chance in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Int32 ChargenAddon
        {
            get { throw new NotImplementedException("Get ChargenAddon in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set ChargenAddon in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Int32 DefaultLieferanschriftID
        {
            get { throw new NotImplementedException("Get DefaultLieferanschriftID in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set DefaultLieferanschriftID in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Int32 DefaultVertreterAnteil2
        {
            get { throw new NotImplementedException("Get DefaultVertreterAnteil2 in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set DefaultVertreterAnteil2 in Beleg_aus_DB ist noch nicht implementiert"); }
        }


        

        public int FixeLieferanschriftID
        {
            get { throw new NotImplementedException("Get Lieferanschriften in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set Lieferanschriften in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public int GeschäftspartnerID
        {
            get {
                // Once the Geschäftspartner object has been loaded, its ID takes precedence over
                // the column.
                if (this.geschäftspartner != null) {
                    return this.geschäftspartner.ID;
                }
                return this.zdt.GetInt32("GeschaeftspartnerID");
            }
        }

        public WaWi.Geschäftspartner.Geschäftspartner RechnungGeschäftspartner{
            get { throw new NotImplementedException("Get RechnungGeschäftspartner in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set RechnungGeschäftspartner in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Ansprechpartner RechnungAnsp
        {
            get { throw new NotImplementedException("Get RechnungAnsp in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set RechnungAnsp in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public String RechnungAnspBezeichnung
        {
            get { throw new NotImplementedException("Get RechnungAnspBezeichnung in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set RechnungAnspBezeichnung in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public int ID{
            get { return this.belegID; }
        }

        public int Lieferantennummer{
            get { throw new NotImplementedException("Get Lieferantennummer in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public override int NksBelegwährung {
            get {
                if (this.Währung == null) {
                    this.nks_Währung = this.Währung.Nachkommastellen;
                }
                return this.nks_Währung;
            }
            set { this.nks_Währung = value; }
        }

        public int OrtID {
            get {
                // The column is reread whenever the cached ID fails DatensatzToolkit.IsValidID. A
                // setter value that is not valid is therefore replaced on the next read.
                if (!DatensatzToolkit.IsValidID(this.ortID)) {
                    this.ortID = this.zdt.GetNullsafeInt("OrtID");
                }
                return this.ortID;
            }
            set { this.ortID = value; }
        }

        public int PositionsnummernSchrittweite
        {
            get { throw new NotImplementedException("Get PositionsnummernSchrittweite in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set PositionsnummernSchrittweite in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public int PreisListe
        {
            get { throw new NotImplementedException("Get PreisListe in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set PreisListe in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public int RowLockerVersion
        {
            get { return this.rowLocker.Version; }
        }

        public Int32 SerialAddon
        {
            get { throw new NotImplementedException("Get SerialAddon in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set SerialAddon in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Int32 Version
        {
            // Read from the row's Version column, separate from RowLockerVersion, which comes from
            // the lock object.
            get { return zdt.GetInt32("Version"); }
            set { throw new NotImplementedException("Set Version in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public Int32 VertragID
        {
            get { throw new NotImplementedException("Get VertragID in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set VertragID in Beleg_aus_DB ist noch nicht implementiert"); }
        }
        #endregion

        #region Textfelder

        public Int64 BelegNummer
        {
            get { return zdt.GetInt64("BelegNummer"); }
            set { throw new NotImplementedException("Set BelegNummer in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public String BelegNummer2
        {
            get { return zdt.GetString("BelegNummer2"); }
            set { throw new NotImplementedException("Set BelegNummer2 in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public String FälligkeitsDatumBez
        {
            get { throw new NotImplementedException("FälligkeitsDatumBez in Beleg_aus_DB ist noch nicht implementiert");}
        }

        public String Fakturahinweis
        {
            get { return zdt.GetString("aFakturahinweis"); }
            set { throw new NotImplementedException("Set Fakturahinweis in Beleg_aus_DB ist noch nicht implementiert"); }

        }

        public String GeschäftspartnerBez
        {
            get { throw new NotImplementedException("GeschäftspartnerBez in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public String LieferantenAnsp
        {
            get { return zdt.GetString("aLieferantenAnsp"); }
            set { throw new NotImplementedException("Set LieferantenAnsp in Beleg_aus_DB ist noch nicht implementiert"); }

        }
        public String LieferantenBez
        {
            get { throw new NotImplementedException("Get LieferantenBez in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public String LieferantenBez2
        {
            get { throw new NotImplementedException("Get LieferantenBez2 in Beleg_aus_DB ist noch nicht implementiert"); }
        }
        public String LieferantenBez3
        {
            get { throw new NotImplementedException("Get LieferantenBez3 in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public String Notizen
        {
            get { throw new NotImplementedException("Get Notizen in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set Notizen in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public String ObjektBezeichnung
        {
            get { throw new NotImplementedException("Get ObjektBezeichnung in Beleg_aus_DB ist noch nicht implementiert"); }
            set { throw new NotImplementedException("Set ObjektBezeichnung in Beleg_aus_DB ist noch nicht implementiert"); }
        }

        public String OrtName {
            get {
                // aOrt comes from the joined ort row. It is reread while the cached name is null
                // or empty.
                if (String.IsNullOrEmpty(this.ortName)) {
                    this.ortName = this.zdt.GetNullsafeString("aOrt");
                }
                return this.ortName;
            }
            set { this.ortName = value; }
        }
        /// <summary>
        /// Joins the type abbreviation from BelegeToolkit.BelegTypKurzzeichen and BelegNummer
        /// without a separator.
        /// </summary>
        public string VolleNummer { get { return BelegeToolkit.BelegTypKurzzeichen(BelegTyp) + zdt.GetInt64("BelegNummer"); } }

        public string WarningMessage
        {
            // Null until AddWarning first runs. UpdateStats with Verify resets it to an empty
            // string before collecting new messages.
            get { return this.warningMessage; }
        }

        /// <summary>
        /// Touching this loads the Zahlungsbedingung if it is not cached yet.
        /// </summary>
        public String ZahlungsbedingungMatchcode => this.Zahlungsbedingung.Matchcode;

        public void AddWarning(string S, KonsistenzFehlerTyp Typ){
            // Messages are appended with CR LF; a null warningMessage counts as empty in C#
            // concatenation. A null S adds no text, but its Typ is still OR-ed into fehlerTypen,
            // so the flags build up across calls.
            if ( S != null) {
                this.warningMessage += S + "\r\n";
            }
            this.fehlerTypen |= Typ;
        }

        /// <summary>
        /// Runs once per instance, guarded by the apc null checks in ArtikelPositionen and
        /// UpdateStats. For every position of two queries it builds an Artikel_aus_DB and registers
        /// the position's tax key in a document slot. It adds discountable values to a sum per key
        /// and computes the position's withholding amounts. At the end it derives the discount base
        /// and the two cash-discount amounts.
        /// </summary>
        private void ArtikelPositionenladen()
        {
            // The discount fields are cleared first because the final loop adds to
            // skontoGesamtwert.
            this.skontoBetrag1 = 0;
            this.skontoBetrag2 = 0;
            this.skontoGesamtwert = 0;
            Artikel_aus_DB _apos;
            decimal Wert;
            int KostenkontoID, KostenstelleID, KostentraegerID, StSchlID, positionSortID, qstGewinnStID, qstMwStID, qstGwStID, eSammelkontoEK, eSammelkontoVK;
            bool eKonsi_ek, eKonsi_vk;
            AlternativPosition eAlternativPosition;
            // Total of all position withholding amounts. It is later subtracted once from the
            // discount base.
            decimal quellenSteuerBetrag = 0;
            decimal quell;
            // Für jeden Steuerschlüssel die Summe der skontierbaren Artikelpositionen.
            var swertlist = new Dictionary<int, decimal>(3 );
            string belegPositionsNummer;

            // First query: einkaufartikelpositionen rows of this document, each joined with its
            // bestellungartikelpositionen row. The joined row supplies the discount flag, cost
            // centers, withholding keys, type, location and consignment flags. Price, cost
            // account, tax key, collection accounts, predecessor and position number come from the
            // einkaufartikelpositionen row.
            using (DataReaderEx dt = this.dbConn.getResultReaderEx("SELECT e.fpGesamtpreis,b.bSkonto,b.KostenstelleID,b.KostentraegerID,e.KostenkontoID, e.SteuerschluesselID,e.EinkaufArtikelPositionenID,b.ePositionstyp, b.QStGwStID, b.QStMwStID, b.QStGewinnStID, b.OrtID, o.aOrt, e.SammelkontoEK, e.SammelkontoVK,b.bEinkauf,b.eAlternativPosition, e.VorgaengerPositionID, b.bVerkaufKonsignation, b.bEinkaufKonsignation, e.aBelegPositionsNummer FROM einkaufartikelpositionen e JOIN bestellungartikelpositionen b ON b.BestellungArtikelPositionenID=e.BestellungArtikelPositionenID LEFT JOIN ort o ON o.OrtID = b.OrtID  WHERE e.BelegID=" + this.belegID)) {
                while (dt.Read()) {
                    Wert            = dt.GetDecimal("fpGesamtpreis");
                    KostenkontoID   = dt.GetNullsafeInt("KostenkontoID");
                    KostenstelleID  = dt.GetNullsafeInt("KostenstelleID");
                    KostentraegerID = dt.GetNullsafeInt("KostentraegerID");
                    StSchlID        = dt.GetNullsafeInt("SteuerschluesselID");
                    // Registers the key in one of the three document slots. A fourth distinct key
                    // makes SteuerschlüsselTest throw ArgumentOutOfRangeException, which ends the
                    // load.
                    this.SteuerschlüsselTest(StSchlID);
                    qstGewinnStID   = dt.GetNullsafeInt("QStGewinnStID");
                    qstMwStID       = dt.GetNullsafeInt("QStMwStID");
                    qstGwStID       = dt.GetNullsafeInt("QStGwStID");
                    eSammelkontoEK  = dt.GetNullsafeInt("SammelkontoEK");
                    eSammelkontoVK  = dt.GetNullsafeInt("SammelkontoVK");
                    eAlternativPosition = AlternativPosition.GetByID(dt.GetInt32("eAlternativPosition"));
                    // VorgaengerPositionID is passed on as the sort ID. Positions from the second
                    // query get 0 instead.
                    positionSortID  = dt.GetNullsafeInt("VorgaengerPositionID");
                    eKonsi_ek       = dt.GetBoolean("bEinkaufKonsignation");
                    eKonsi_vk       = dt.GetBoolean("bVerkaufKonsignation");
                    belegPositionsNummer = dt.GetString("aBelegPositionsNummer");

                    // Zero IDs give a null cost account, cost center and cost bearer. A tax key
                    // equal to the ID of the key loaded for NullSchlüsselNummer becomes null.
                    // Withholding keys are null unless IsValidID accepts them.
                    _apos = new Artikel_aus_DB(this,
                                               dt.GetInt32("EinkaufArtikelPositionenID"),
                                               dt.GetBoolean("bSkonto"),
                                               Wert,
                                               KostenkontoID == 0 ? null : new SachKonto(KostenkontoID),
                                               KostenstelleID == 0 ? null : new Kostenstelle(this.user, KostenstelleID),
                                               KostentraegerID == 0 ? null : new Kostenstelle(this.user, KostentraegerID),
                                               StSchlID == FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(User.Current, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer).ID ? null : new Steuerschlüssel(this.user, StSchlID),
                                               (PositionsTyp) dt.GetInt32("ePositionsTyp"),
                                               !DatensatzToolkit.IsValidID(qstGewinnStID) ? null : new Steuerschlüssel(this.user, qstGewinnStID),
                                               !DatensatzToolkit.IsValidID(qstMwStID) ? null : new Steuerschlüssel(this.user, qstMwStID),
                                               !DatensatzToolkit.IsValidID(qstGwStID) ? null : new Steuerschlüssel(this.user, qstGwStID),
                                               dt.GetNullsafeInt("OrtID"),
                                               dt.GetNullsafeString("aOrt"),
                                               eSammelkontoEK,
                                               eSammelkontoVK,
                                               dt.GetBoolean("bEinkauf"),
                                               eAlternativPosition,
                                               positionSortID,
                                               eKonsi_ek,
                                               eKonsi_vk, 
                                               belegPositionsNummer);
                    // Only discountable positions add their fpGesamtpreis to the sum for their
                    // key. For example, two such positions of 100.00 and 50.00 with key 7 leave
                    // 150.00 under 7.
                    if ( _apos.Skontierbar) {
                        //Positionen nach ihren Steuerschlüsseln ordnen.
                        if (swertlist.ContainsKey(StSchlID)){
                            swertlist[StSchlID] += Wert;
                        }
                        else{
                            swertlist.Add(StSchlID, Wert);
                        }
                    }
                    // For each withholding key present, the base is computed from the position's
                    // net price as a Netto value. The calculation uses the document discount, the
                    // energy surcharge, the position's tax rate and the document decimals. The
                    // resulting amount is stored on the position and added to the total. In this
                    // first loop it is done for every position, discountable or not.
                    if (_apos.QStSchlüsselGewinn != null) {
                        quell = QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben(_apos.QStSchlüsselGewinn,
                                                                                      _apos.GesamtPreisNetto,
                                                                                      BruttoNetto.Netto,
                                                                                      this.BelegRabatt,
                                                                                      this.EnergiekostenZuschlag,
                                                                                      _apos.Steuerschlüssel.Steuersatz, 
                                                                                      this.NksBelegwährung);
                        _apos.QStGewinnBetrag = QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben(quell, _apos.QStSchlüsselGewinn);
                        quellenSteuerBetrag += _apos.QStGewinnBetrag;
                        quell = 0;
                    }
                    if (_apos.QStSchlüsselMwSt != null) {
                        quell = QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben(_apos.QStSchlüsselMwSt,
                                                                                      _apos.GesamtPreisNetto,
                                                                                      BruttoNetto.Netto,
                                                                                      this.BelegRabatt,
                                                                                      this.EnergiekostenZuschlag,
                                                                                      _apos.Steuerschlüssel.Steuersatz, 
                                                                                      this.NksBelegwährung);
                        _apos.QStMwStBetrag = QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben(quell, _apos.QStSchlüsselMwSt);
                        quellenSteuerBetrag += _apos.QStMwStBetrag;
                        quell = 0;
                    }
                    if (_apos.QStSchlüsselGwSt != null) {
                        quell = QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben(_apos.QStSchlüsselGwSt,
                                                                                      _apos.GesamtPreisNetto,
                                                                                      BruttoNetto.Netto,
                                                                                      this.BelegRabatt,
                                                                                      this.EnergiekostenZuschlag,
                                                                                      _apos.Steuerschlüssel.Steuersatz, 
                                                                                      this.NksBelegwährung);
                        _apos.QStGwStBetrag = QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben(quell, _apos.QStSchlüsselGwSt);
                        quellenSteuerBetrag += _apos.QStGwStBetrag;
                        quell = 0;
                    }
                    // Kept in myArtikel until both queries are finished, then copied into apc in
                    // this order.
                    this.myArtikel.Add( _apos);
                }
            }

            // Second query: bestellungartikelpositionen rows whose BestellungID equals this
            // BelegID, which finds rows when this document is itself an order. The predecessor
            // position is joined only to supply a fallback tax key.
            using( DataReaderEx subdt = this.dbConn.getResultReaderEx("SELECT b.fpGesamtpreis,b.bSkonto,b.KostenstelleID,b.KostentraegerID,b.KostenkontoID,b.SteuerschluesselID,bapv.SteuerschluesselID AS bapvStSchlID,b.BestellungArtikelPositionenID,b.ePositionstyp,b.QStGwStID,b.QStMwStID,b.QStGewinnStID,b.OrtID,o.aOrt,b.SammelkontoEK,b.SammelkontoVK,b.bEinkauf,b.eAlternativPosition,  b.bVerkaufKonsignation, b.bEinkaufKonsignation, b.aBelegPositionsNummer FROM bestellungartikelpositionen b  LEFT JOIN bestellungartikelpositionen bapv ON b.VorgaengerArtikelPositionenID=bapv.BestellungArtikelPositionenID  LEFT JOIN ort o ON o.OrtID=b.OrtID WHERE b.BestellungID=" + this.belegID)) {
                while (subdt.Read()) {
                    Wert            = subdt.GetDecimal("fpGesamtpreis");
                    KostenkontoID   = subdt.GetNullsafeInt("KostenkontoID");
                    KostenstelleID  = subdt.GetNullsafeInt("KostenstelleID");
                    KostentraegerID = subdt.GetNullsafeInt("KostentraegerID");
                    StSchlID        = subdt.GetNullsafeInt("SteuerschluesselID");
                    // Tax key fallback order: the position's own key, then its predecessor's, then
                    // slot 0 of the document, then the standard purchase or sales key, chosen by
                    // BelegTypen.IsEinkaufbeleg. For example, own key 0 and no predecessor give 0,
                    // which is not valid, so slot 0 with ID 12 is used.
                    if (StSchlID == 0) {
                        StSchlID = subdt.GetNullsafeInt("bapvStSchlID");
                    }
                    if ( !DatensatzToolkit.IsValidID(StSchlID)) {
                        // Steuerschlüssel[0] can be null when the StSchlID1 column is NULL or -1.
                        // In that case the standard-key fallback below is used.
                        StSchlID = this.Steuerschlüssel[0] == null ? -1 : this.Steuerschlüssel[0].ID;
                        if ( !DatensatzToolkit.IsValidID(StSchlID)) {
                            if (BelegTypen.IsEinkaufbeleg(this.BelegTyp)) {
                                StSchlID = FiBuModul.Steuerschlüssel.Steuerschlüssel.GetStandardSchlüsselEK(User.Current).ID;
                            }
                            else {
                                StSchlID = FiBuModul.Steuerschlüssel.Steuerschlüssel.GetStandardSchlüsselVK(User.Current).ID;
                            }
                        }
                    }
                    this.SteuerschlüsselTest( StSchlID);
                    qstGewinnStID   = subdt.GetNullsafeInt("QStGewinnStID");
                    qstMwStID       = subdt.GetNullsafeInt("QStMwStID");
                    qstGwStID       = subdt.GetNullsafeInt("QStGwStID");
                    eSammelkontoEK  = subdt.GetNullsafeInt("SammelkontoEK");
                    eSammelkontoVK  = subdt.GetNullsafeInt("SammelkontoVK");
                    eAlternativPosition = AlternativPosition.GetByID(subdt.GetInt32("eAlternativPosition"));
                    eKonsi_ek       = subdt.GetBoolean("bEinkaufKonsignation");
                    eKonsi_vk       = subdt.GetBoolean("bVerkaufKonsignation");
                    belegPositionsNummer = subdt.GetString("aBelegPositionsNummer");
                    _apos = new Artikel_aus_DB(
                        this,
                        subdt.GetInt32("BestellungArtikelPositionenID"),
                        subdt.GetBoolean("bSkonto"),
                        Wert,
                        KostenkontoID == 0 ? null : new SachKonto(KostenkontoID),
                        KostenstelleID == 0 ? null : new Kostenstelle(this.user, KostenstelleID),
                        KostentraegerID == 0 ? null : new Kostenstelle(this.user, KostentraegerID),
                        StSchlID == FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(User.Current, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer).ID ? null : new Steuerschlüssel(this.user, StSchlID),
                        (PositionsTyp) subdt.GetInt32("ePositionsTyp"),
                        !DatensatzToolkit.IsValidID(qstGewinnStID) ? null : new Steuerschlüssel(this.user, qstGewinnStID),
                        !DatensatzToolkit.IsValidID(qstMwStID) ? null : new Steuerschlüssel(this.user, qstMwStID),
                        !DatensatzToolkit.IsValidID(qstGwStID) ? null : new Steuerschlüssel(this.user, qstGwStID),
                        subdt.GetNullsafeInt("OrtID"), 
                        subdt.GetNullsafeString("aOrt"),
                        eSammelkontoEK,
                        eSammelkontoVK,
                        subdt.GetBoolean("bEinkauf"),
                        eAlternativPosition,
                        0,
                        eKonsi_ek,
                        eKonsi_vk, 
                        belegPositionsNummer);
                    if (_apos.Skontierbar) {
                        if (swertlist.ContainsKey(StSchlID)){
                            swertlist[StSchlID] += Wert;
                        }
                        else{
                            swertlist.Add(StSchlID, Wert);
                        }
                        // In this loop the withholding amounts are computed only for discountable
                        // positions, because these checks sit inside the Skontierbar branch.
                        if (_apos.QStSchlüsselGewinn != null) {
                            quell = QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben(_apos.QStSchlüsselGewinn,_apos.GesamtPreisNetto,BruttoNetto.Netto,this.BelegRabatt,this.EnergiekostenZuschlag,_apos.Steuerschlüssel.Steuersatz,this.NksBelegwährung);
                            _apos.QStGewinnBetrag = QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben(quell, _apos.QStSchlüsselGewinn);
                            quellenSteuerBetrag += _apos.QStGewinnBetrag;
                            quell = 0;
                        }
                        if (_apos.QStSchlüsselMwSt != null) {
                            quell = QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben(_apos.QStSchlüsselMwSt,_apos.GesamtPreisNetto,BruttoNetto.Netto,this.BelegRabatt,this.EnergiekostenZuschlag,_apos.Steuerschlüssel.Steuersatz,this.NksBelegwährung);
                            _apos.QStMwStBetrag = QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben(quell, _apos.QStSchlüsselMwSt);
                            quellenSteuerBetrag += _apos.QStMwStBetrag;
                            quell = 0;
                        }
                        if (_apos.QStSchlüsselGwSt != null) {
                            quell = QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben(_apos.QStSchlüsselGwSt,_apos.GesamtPreisNetto,BruttoNetto.Netto,this.BelegRabatt,this.EnergiekostenZuschlag,_apos.Steuerschlüssel.Steuersatz,this.NksBelegwährung);
                            _apos.QStGwStBetrag = QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben(quell, _apos.QStSchlüsselGwSt);
                            quellenSteuerBetrag += _apos.QStGwStBetrag;
                            quell = 0;
                        }
                    }
                    this.myArtikel.Add(_apos);
                }
            }



            // The PositionsCollection constructor hands back the new collection through the out
            // parameter, so apc exists before the positions are added in query order.
            new PositionsCollection(this, out this.apc);
            foreach (IArtikelPosition m in this.myArtikel) {
                this.apc.Add(m);
            }
            int nksBelegwährung = this.NksBelegwährung;
            // Turns percentages into factors: a BelegRabatt of 10 gives 0.9, and an
            // EnergiekostenZuschlag of 5 gives 1.05. A key sum of 100.00 then becomes 94.50 before
            // taxes.
            decimal rabatt = Decimal.One - (this.BelegRabatt / 100);
            decimal energiekostenZuschlag = Decimal.One + (this.EnergiekostenZuschlag / 100);
            decimal qstAbzug = quellenSteuerBetrag;
            // Walks the slots in order, and only slots whose key also has discountable positions
            // add to skontoGesamtwert. In a Netto document, tax at the slot's rate is applied
            // through FMath.NettoSteuernAufschlagen before the withholding total is subtracted. In
            // any other document the sum is used as it stands. If no slot matches, the withholding
            // total is never subtracted.
            for (int i = 0; i < 3; i++) {
                Steuerschlüssel ssv = this.Steuerschlüssel[i];
                if ((ssv != null) && swertlist.ContainsKey(ssv.ID)) {
                    if (this.BruttoNetto == BruttoNetto.Netto) {
                        // The total withholding amount for the whole document is subtracted only
                        // once, with the first tax key that has discountable positions.
                        this.skontoGesamtwert += FMath.Round((FMath.NettoSteuernAufschlagen(swertlist[ssv.ID] * rabatt * energiekostenZuschlag, ssv.Steuersatz) - qstAbzug),
                                                             nksBelegwährung);
                    }
                    else {
                        this.skontoGesamtwert += FMath.Round((swertlist[ssv.ID] * rabatt * energiekostenZuschlag - qstAbzug),
                                                             nksBelegwährung);
                    }
                    qstAbzug = 0;
                }
            }
            // Both amounts use the rounded base and one of the two Zahlungsbedingung rates, and
            // both are rounded to the document decimals.
            this.skontoBetrag1 = FMath.Round(FMath.SkontoBerechnen(this.skontoGesamtwert, this.Zahlungsbedingung.SkontoSatz), nksBelegwährung);
            this.skontoBetrag2 = FMath.Round(FMath.SkontoBerechnen(this.skontoGesamtwert, this.Zahlungsbedingung.SkontoSatz2), nksBelegwährung);

            nksBelegwährung = this.NksBelegwährung;

            // All three discount values are then divided by kurs, whether or not the document is
            // in foreign currency. A kurs of 1 leaves them unchanged; a kurs of 0 raises
            // DivideByZeroException.
            this.skontoBetrag1 = FMath.Round(this.skontoBetrag1 / this.kurs, nksBelegwährung);
            this.skontoBetrag2 = FMath.Round(this.skontoBetrag2 / this.kurs, nksBelegwährung);
            this.skontoGesamtwert = FMath.Round(this.skontoGesamtwert / this.kurs, nksBelegwährung);
        }

        #endregion

        #region Interface-Implementierungen
        public IArtikelPosition ArtikelPositionsÜberführung(IArtikelPosition QuellPos, decimal Abrufmenge) { throw new NotImplementedException("ArtikelPositionsÜberführung(IArtikelPosition quellPos, decimal abrufmenge) in Beleg_aus_DB ist noch nicht implementiert"); }

        public void BelegVerifizieren() { throw new NotImplementedException("BelegVerifizieren() in Beleg_aus_DB ist noch nicht implementiert"); }

        public WertEinheit BerechneGesamtGewicht(Einheit einheit) { throw new NotImplementedException("BerechneGesamtGewicht in Beleg_aus_DB ist noch nicht implementiert"); }

        public void ChangeBelegController(BelegController Belegcontroller){ throw new Exception("The method or operation is not implemented."); }

        public void ChangeBelegController(BelegController Belegcontroller, Boolean InklHauptbelege){ throw new Exception("The method or operation is not implemented."); }

        public void ChangeBelegController(BelegController BelegcontrollerOld, BelegController BelegcontrollerNew){ throw new Exception("The method or operation is not implemented."); }
        


        public SByte CheckEditmode ()
        {
            return this.rowLocker.CheckEditmode();
        }

        public SByte CheckEditmode(int BelegID)
        {
            return this.rowLocker.CheckEditmode( BelegID);
        }

        public void Delete() { throw new NotImplementedException("Delete() in Beleg_aus_DB ist noch nicht implementiert"); }

        public void Delete(bool Bestandzurücksetzen) { throw new NotImplementedException("Get Delete(bool bestandzurücksetzen) in Beleg_aus_DB ist noch nicht implementiert"); }

        public void Delete(bool Bestandzurücksetzen, bool IgnorePPSconstraints) { throw new NotImplementedException("Delete(bool bestandzurücksetzen, bool ignorePPSconstraints) in Beleg_aus_DB ist noch nicht implementiert"); }

        public void FälligkeitsDatumBerechnen() { throw new NotImplementedException("FälligkeitsDatumBerechnen() in Beleg_aus_DB ist noch nicht implementiert"); }

        /// <summary>
        /// Index 0 holds the base-currency statistics. Index 1 is the same object unless the
        /// Mandant's currency differs from the document currency, in which case a converted copy is
        /// built from index 0.
        /// </summary>
        public BelegStatistik[] GesamtWerteAktualisieren(IList<IArtikelPosition> Positionen)
        {
            BelegStatistik[] Res = new BelegStatistik[2];
            Res[0] = this.GesamtWerteAktualisieren_BW(Positionen);
            Res[1] = Res[0];
            if (this.user.Mandant.WährungID != Währung.ID) {
                Res[1] = this.GesamtWerteAktualisieren_MW(Res[0]);
            }
            return Res;
        }


        /// <summary>
        /// Builds converted statistics from the base values by dividing by kurs and rounding to the
        /// document decimals. Tax amounts are not divided; they are recomputed from the converted
        /// key totals. Net and gross totals are rebuilt from the sums of those values, so they
        /// agree exactly with the per-key figures.
        /// </summary>
        public BelegStatistik GesamtWerteAktualisieren_MW ( BelegStatistik BS_BW)
        {
            BelegStatistik bs_mw = new BelegStatistik();
            int nks = this.NksBelegwährung;

            bs_mw.RohGesamtWertBrutto = FMath.Round( BS_BW.RohGesamtWertBrutto / this.kurs, nks);
            bs_mw.RohGesamtWertNetto = FMath.Round( BS_BW.RohGesamtWertNetto / this.kurs, nks);

            bs_mw.Skontiert1 = FMath.Round( BS_BW.Skontiert1 / this.kurs, nks);
            bs_mw.Skontiert2 = FMath.Round( BS_BW.Skontiert2 / this.kurs, nks);
            bs_mw.Skontobetrag1 = FMath.Round( BS_BW.Skontobetrag1 / this.kurs, nks);
            bs_mw.Skontobetrag2 = FMath.Round( BS_BW.Skontobetrag2 / this.kurs, nks);

            decimal z, y = 0;
            decimal x = 0;
            for ( int i = 0; i < 3; i++) {
                z = this.Steuerschlüssel[ i] == null ? 0 : this.Steuerschlüssel[ i].Steuersatz; // z ist der Steuersatz

                // Netto example: a key total of 200.00 with kurs 2 becomes 100.00, and the tax is
                // the rounded taxed value minus 100.00. In a Brutto document the total counts as
                // gross, and the tax is the total minus the rounded value with the tax removed.
                if ( this.BruttoNetto == BruttoNetto.Netto) {
                    bs_mw.StSchlGesamtWert[ i] = FMath.Round( BS_BW.StSchlGesamtWert[ i] / this.kurs, nks);
                    bs_mw.StSchlSteuerBetrag[ i] = FMath.Round( FMath.NettoSteuernAufschlagen( bs_mw.StSchlGesamtWert[ i], z), nks) - bs_mw.StSchlGesamtWert[ i];
                }
                else {
                    bs_mw.StSchlGesamtWert[ i] = FMath.Round( BS_BW.StSchlGesamtWert[ i] / this.kurs, nks);
                    bs_mw.StSchlSteuerBetrag[ i] = bs_mw.StSchlGesamtWert[ i] - FMath.Round( FMath.BruttoSteuernAbschlagen( bs_mw.StSchlGesamtWert[ i], z), nks);
                }
                x += bs_mw.StSchlGesamtWert[ i];
                y += bs_mw.StSchlSteuerBetrag[ i];
            }

            bs_mw.QStGewinnSteuerBetrag = FMath.Round( BS_BW.QStGewinnSteuerBetrag / this.kurs, nks);
            bs_mw.QStMwStSteuerBetrag = FMath.Round( BS_BW.QStMwStSteuerBetrag / this.kurs, nks);
            bs_mw.QStGwStSteuerBetrag = FMath.Round( BS_BW.QStGwStSteuerBetrag / this.kurs, nks);

            // In a Netto document x is the net total and x + y the gross total. Otherwise x is the
            // gross total and x - y the net total.
            if ( this.BruttoNetto == BruttoNetto.Netto) {
                bs_mw.NettoGesamtWert = x;
                bs_mw.BruttoGesamtWert = x + y;
            } else {
                bs_mw.NettoGesamtWert = x - y;
                bs_mw.BruttoGesamtWert = x;
            }
            bs_mw.SteuerBetrag = y;
            return bs_mw;
        }

        /// <summary>
        /// Returns empty statistics for a null or empty list. PositionsSummen_Helper is expected to
        /// leave the raw per-key sums in StSchlGesamtWert; the loop then applies the discount,
        /// computes the taxes and builds the totals.
        /// </summary>
        public BelegStatistik GesamtWerteAktualisieren_BW(IList<IArtikelPosition> Positionen)
        {
            BelegStatistik _BelegStatistik = new BelegStatistik();
            if ((Positionen == null )|| (Positionen.Count == 0)) { return _BelegStatistik; }

            decimal Ergebnis = 0, ZwischenSumme = 0, ST;
            this.PositionsSummen_Helper(Positionen, ref _BelegStatistik);
            int nks = this.NksBelegwährung;

            decimal basisrabatt = decimal.One - (this.BelegRabatt / 100);
            decimal energiekostenzuschlag = decimal.One + (this.EnergiekostenZuschlag / 100);

            // iteriert über alle 3 Steuerschlüssel
            for ( int i = 0; i < 3; i++){
                // ZwischenSumme keeps the sum before discount and surcharge. It becomes
                // RohGesamtWertNetto or RohGesamtWertBrutto, depending on BruttoNetto.
                ZwischenSumme += _BelegStatistik.StSchlGesamtWert[i];
                // Example: raw slot sums of 100.00 and 50.00 with a 10 percent discount become
                // 90.00 and 45.00. Ergebnis is then 135.00, while ZwischenSumme is 150.00.
                _BelegStatistik.StSchlGesamtWert[i] = FMath.Round(_BelegStatistik.StSchlGesamtWert[i] * basisrabatt * energiekostenzuschlag, nks);

                // An empty slot has rate 0, so it adds no tax.
                ST = this.Steuerschlüssel[ i] == null ? 0 : this.Steuerschlüssel[ i].Steuersatz; // ST ist der Steuersatz des i-ten St-Schl.


                if ( this.BruttoNetto == BruttoNetto.Netto) {
                    
                    _BelegStatistik.StSchlSteuerBetrag[i] = FMath.Round(FMath.NettoSteuernAufschlagen(_BelegStatistik.StSchlGesamtWert[i], ST), nks) - _BelegStatistik.StSchlGesamtWert[i];
                }
                else {
                    
                    _BelegStatistik.StSchlSteuerBetrag[i] = _BelegStatistik.StSchlGesamtWert[i] - FMath.Round(FMath.BruttoSteuernAbschlagen(_BelegStatistik.StSchlGesamtWert[i], ST), nks);
                }

                Ergebnis += _BelegStatistik.StSchlGesamtWert[ i];       // die einzelnen Werte für die verschiedenen Steuerschlüssel aufaddieren
                _BelegStatistik.SteuerBetrag += _BelegStatistik.StSchlSteuerBetrag[ i];
            }

            // Netto documents treat Ergebnis as the net total and add the tax. Brutto documents
            // treat it as the gross total and subtract the tax.
            if ( this.BruttoNetto == BruttoNetto.Netto) {
                _BelegStatistik.NettoGesamtWert = Ergebnis;
                _BelegStatistik.BruttoGesamtWert = _BelegStatistik.NettoGesamtWert + _BelegStatistik.SteuerBetrag;
                _BelegStatistik.RohGesamtWertNetto = ZwischenSumme;
            } else {
                _BelegStatistik.BruttoGesamtWert = Ergebnis;
                _BelegStatistik.NettoGesamtWert = _BelegStatistik.BruttoGesamtWert - _BelegStatistik.SteuerBetrag;
                _BelegStatistik.RohGesamtWertBrutto = ZwischenSumme;
            }
            // Final rounding of the totals to the document decimals.
            _BelegStatistik.NettoGesamtWert = FMath.Round(_BelegStatistik.NettoGesamtWert, nks);
            _BelegStatistik.BruttoGesamtWert = FMath.Round(_BelegStatistik.BruttoGesamtWert, nks);
            _BelegStatistik.SteuerBetrag = FMath.Round(_BelegStatistik.SteuerBetrag, nks);
            _BelegStatistik.RohGesamtWertNetto = FMath.Round(_BelegStatistik.RohGesamtWertNetto, nks);
            _BelegStatistik.RohGesamtWertBrutto = FMath.Round(_BelegStatistik.RohGesamtWertBrutto, nks);
            for ( int i = 0; i < _BelegStatistik.StSchlSteuerBetrag.Length;i++ ) {
                _BelegStatistik.StSchlSteuerBetrag[ i] = FMath.Round( _BelegStatistik.StSchlSteuerBetrag[ i], nks);
            }
            for ( int i = 0; i < _BelegStatistik.StSchlGesamtWert.Length;i++ ) {
                _BelegStatistik.StSchlGesamtWert[ i] = FMath.Round( _BelegStatistik.StSchlGesamtWert[ i], nks);
            }
            return _BelegStatistik;
        }

        public BasisArtikelPosition GetBasisArtikelPositionByID(int ArtikelPositionID) { throw new NotImplementedException("GetBasisArtikelPositionByID(int artikelPositionID) in Beleg_aus_DB ist noch nicht implementiert"); }

        public Bewegungsobjekt GetBewegungsObjekt(Bewegungsbereich bereich) { throw new NotImplementedException("GetBewegungsObjekt() in Beleg_aus_DB ist noch nicht implementiert"); }

        public Lieferanschrift GetDefaultLieferanschrift() { throw new NotImplementedException("GetDefaultLieferanschrift() in Beleg_aus_DB ist noch nicht implementiert"); }

        public FolgeArtikelPosition GetFolgeArtikelPositionByID(int ArtikelPositionID) { throw new NotImplementedException("GetFolgeArtikelPositionByID(int artikelPositionID) in Beleg_aus_DB ist noch nicht implementiert"); }

        public IBeleg GetGesperrtenBeleg(int BelegID) { throw new NotImplementedException("GetGesperrtenBeleg(int BelegID) in Beleg_aus_DB ist noch nicht implementiert"); }

        public Lieferanschrift GetLieferanschriftFromID(int LieferanschriftID) { throw new NotImplementedException("GetLieferanschriftFromID(int lieferanschriftID) in Beleg_aus_DB ist noch nicht implementiert"); }

        public String GetNewPosNumber(int EinfügenBeiIndex) { throw new NotImplementedException("GetNewPosNumber(int einfügenBeiIndex) in Beleg_aus_DB ist noch nicht implementiert"); }

        public void HauptBelege_KomplettPrüfung() { throw new NotImplementedException("HauptBelege_KomplettPrüfung() in Beleg_aus_DB ist noch nicht implementiert"); }


        public void InitBelegÜberführung(IBeleg QuellBeleg, BelegAdressKopf BelegAdressKopf, List<int> HauptBelegIDListe) { throw new NotImplementedException("InitBelegÜberführung(IBeleg quellBeleg, BelegAdressKopf BelegAdressKopf) in Beleg_aus_DB ist noch nicht implementiert"); }


        public Boolean IstFolgeBelegVon(IBeleg Beleg) { throw new NotImplementedException("IstFolgeBelegVon(IBeleg beleg) in Beleg_aus_DB ist noch nicht implementiert"); }

        public Boolean IstStandardRechnung() { throw new NotImplementedException("IstStandardRechnung() in Beleg_aus_DB ist noch nicht implementiert"); }

        public void KomplettPrüfung() { throw new NotImplementedException("KomplettPrüfung() in Beleg_aus_DB ist noch nicht implementiert"); }


        public void Kunde_AP_ermitteln(
            IBeleg QuellBeleg,
            BelegAdressKopf BelegAdressKopf)
        {
            throw new NotImplementedException(
                "Kunde_AP_ermitteln(IBeleg quellBeleg, BelegAdressKopf BelegAdressKopf) in Beleg_aus_DB ist noch nicht implementiert");
        }

        public Ansprechpartner AP_für_Belegtyp_ermitteln(BelegTyp Belegtyp, WaWi.Geschäftspartner.Geschäftspartner TempGP){
            throw new NotImplementedException("Ansprechpartner AP_für_Belegtyp_ermitteln(BelegTyp Belegtyp, Geschäftspartner.Geschäftspartner TempGP) in Beleg_aus_DB ist noch nicht implementiert"); }



        public void LadeBelegkopf(bool PositionenZurücksetzen) { throw new NotImplementedException("LadeBelegkopf(bool PositionenZurücksetzen) in Beleg_aus_DB ist noch nicht implementiert"); }

        public void LadePositionen() { throw new NotImplementedException("LadePositionen() in Beleg_aus_DB ist noch nicht implementiert"); }

        /// <summary>
        /// The overloads without an explicit flag release main documents only if this instance has
        /// locked any. Each of the first five overloads forwards toward the four-argument overload
        /// that does the work.
        /// </summary>
        public void LeaveEditmode() {
            this.LeaveEditmode(this.gesperrteHauptBelege.Count != 0, this.rowLocker.Token, this);
        }

        public void LeaveEditmode(IBeleg MasterBeleg) {
            this.LeaveEditmode(this.gesperrteHauptBelege.Count != 0, this.rowLocker.Token, MasterBeleg);
        }

        public void LeaveEditmode(BelegController Belegcontroller, Token Token, IBeleg MasterBeleg) {
            this.LeaveEditmode(this.gesperrteHauptBelege.Count != 0, MasterBeleg);
        }

        public void LeaveEditmode(bool HauptbelegeEntsperren, IBeleg MasterBeleg) {
            this.LeaveEditmode(HauptbelegeEntsperren, this.rowLocker.Token, MasterBeleg);
        }

        public void LeaveEditmode(bool HauptbelegeEntsperren, Token Token, IBeleg MasterBeleg) {
            this.LeaveEditmode(HauptbelegeEntsperren, false, this.rowLocker.Token, MasterBeleg);
        }

        /// <summary>
        /// Löse den Beleg aus dem Editmodus heraus.
        /// </summary>
        /// <param name="HauptbelegeEntsperren"></param>
        /// <param name="NurHauptbelegeEntsperren"></param>
        /// <param name="Token"></param>
        /// <param name="MasterBeleg"></param>
        public void LeaveEditmode (bool HauptbelegeEntsperren, bool NurHauptbelegeEntsperren, Token Token, IBeleg MasterBeleg) {
            // Releases every main document returned by HauptBelege, which may run its query first.
            // Each one is removed from the locked list and passed true, so it releases its own
            // main documents too. The own row lock is released last, whatever the flag.
            if ( HauptbelegeEntsperren) {
                foreach ( IBeleg m in this.HauptBelege.Belege) {
                    this.gesperrteHauptBelege.Remove( m);
                    m.LeaveEditmode(true, Token, MasterBeleg);
                }
            }   //Hauptbelege gelockert …
            this.rowLocker.LeaveEditmode();
        }

        /// <summary>
        /// Löse den Beleg aus dem Editmodus heraus.
        /// Beim letzten Mal wurde noch eine BelegController-Komponente mit angegeben,
        /// aber diese wird nicht benötigt.
        /// </summary>
        /// <param name="HauptbelegeEntsperren"></param>
        /// <param name="Belegcontroller"></param>
        /// <param name="Token"></param>
        /// <param name="MasterBeleg"></param>
        public void LeaveEditmode(Boolean HauptbelegeEntsperren, BelegController Belegcontroller, Token Token, IBeleg MasterBeleg) {
            // Drops the controller argument and continues with the three-argument overload.
            this.LeaveEditmode( HauptbelegeEntsperren, Token, MasterBeleg);
        }


        public Boolean MarkiereHauptbelegAlsGesperrt(int HauptbelegID) { throw new NotImplementedException("MarkiereHauptbelegAlsGesperrt(int hauptbelegID) in Beleg_aus_DB ist noch nicht implementiert"); }

        public decimal MaxRückführungsmenge(IArtikelPosition pos) { throw new NotImplementedException("MaxRückführungsmenge(IArtikelPosition pos) in Beleg_aus_DB ist noch nicht implementiert"); }

        public decimal MaxÜberführungsmenge(IArtikelPosition pos) { throw new NotImplementedException("MaxÜberführungsmenge(IArtikelPosition pos) in Beleg_aus_DB ist noch nicht implementiert"); }

        public void NeuBerechnen() { throw new NotImplementedException("NeuBerechnen() in Beleg_aus_DB ist noch nicht implementiert"); }

        /// <summary>
        /// Delegates the search to BelegBase.Finde_Proformarechnungen, passing this document.
        /// </summary>
        public Boolean ProformarechnungFinden(out Boolean IstBezahlt, out Decimal GezahlterBetrag){ return BelegBase.Finde_Proformarechnungen( this, out IstBezahlt, out GezahlterBetrag); }
        public Boolean ProformarechnungFinden(out Boolean IstBezahlt, out Decimal GezahlterBetrag, int PosID) { throw new NotImplementedException("ProformarechnungFinden(out bool istBezahlt, out decimal gezahlterBetrag, int posID) in Beleg_aus_DB ist noch nicht implementiert"); }

        /// <summary>
        /// Versetzt den Beleg inkl. der HB in den Editmodus.
        /// </summary>
        /// <returns></returns>
        public Boolean QueryEditmode () {
            // Defaults: lock the main documents, use the row locker's current token, and start
            // with an empty list of already locked main document IDs.
            return this.QueryEditmode(true, this.rowLocker.Token, new List<Int32 >().AsReadOnly());
        }

        /// <summary>
        /// Versetzt den Beleg inkl. der HB in den Editmodus.
        /// </summary>
        /// <param name="HauptbelegeSperren"></param>
        /// <returns></returns>
        public Boolean QueryEditmode (Boolean HauptbelegeSperren) {
            return this.QueryEditmode(HauptbelegeSperren, this.rowLocker.Token, new List<Int32 >().AsReadOnly());
        }

        public Boolean QueryEditmode (Boolean HauptbelegeSperren, Token Token) {
            return this.QueryEditmode(HauptbelegeSperren, Token, new List<Int32 >().AsReadOnly());
        }
        
        /// <summary>
        /// Versetzt den Beleg inkl. der HB in den Editmodus.
        /// </summary>
        /// <param name="HauptbelegeSperren"></param>
        /// <param name="Token"></param>
        /// <param name="GesperrteHauptbelegePool"></param>
        /// <returns></returns>
        public Boolean QueryEditmode (Boolean HauptbelegeSperren, Token Token, ref HauptbelegeHelper GesperrteHauptbelegePool) {
            // Copies the IDs of the given pool into a read-only list; the pool itself is not
            // changed here.
            return this.QueryEditmode(HauptbelegeSperren, Token, new List<Int32 >(GesperrteHauptbelegePool.BelegIDs).AsReadOnly());
        }

        public Boolean QueryEditmode (Boolean HauptbelegeSperren, Token Token, ReadOnlyCollection<Int32 > GesperrteHauptBelegeIDs_List) {
            // Without a token, the locker's token is used, and a new Token is created first if the
            // locker has none. The main documents and this row then share one token.
            if (Token==null) {
                if (this.RowLockerToken == null) {
                    this.rowLocker.SetToken(new Token());
                }
                Token = this.rowLocker.Token;
            }
            // Main documents lock nothing further. Other types lock each main document without its
            // own main documents and record it. If one fails with ApplicationException, the ones
            // already locked are released before a translated message naming the blocking user is
            // thrown.
            if ( !BelegTypen.IsHauptbeleg(this.BelegTyp) && HauptbelegeSperren) {
                try {
                    foreach ( IBeleg m in this.HauptBelege.Belege) {
                        m.QueryEditmode(false, Token);
                        this.gesperrteHauptBelege.Add( m);
                    }   //Hauptbelege sperren …
                } catch ( ApplicationException ex) {
                    this.GesperrteHauptbelegeFreigeben(Token);
                    EditmodeFailedException ex2 = ( EditmodeFailedException) ex.InnerException;
                    throw new ApplicationException(Sprachtools.Translate("Der Beleg {0} kann nicht bearbeitet werden, da ein dazugehöriger Hauptbeleg bereits von {1} bearbeitet wird.", BelegeToolkit.BelegTypKurzzeichen(this.BelegTyp) + this.BelegNummer.ToString(), ex2.User.VollName));
                }
            }
            try {
                // Then the own row is locked, and a false result from the row locker returns
                // false. If the row is held elsewhere, the EditmodeFailedException releases the
                // main documents again and is wrapped in a translated message naming that user.
                if ( this.rowLocker.QueryEditmode(Token)) {
                    //Die Daten wurden neu geladen …
                    throw new NotImplementedException(String.Format("Die Ladenfunktion in BelegeBase ist noch nicht implementiert und der Beleg {0} {1} befand sich noch im Bearbeitungsmodus",this.belegtyp,this.BelegNummer));
                }
                return false;
            } catch ( EditmodeFailedException ex) {
                this.GesperrteHauptbelegeFreigeben(Token);
                throw new ApplicationException(Sprachtools.Translate("Der Beleg {0} kann nicht bearbeitet werden, da er bereits von {1} bearbeitet wird."
                                                                     , BelegeToolkit.BelegTypKurzzeichen(this.BelegTyp) + this.BelegNummer.ToString()
                                                                     , ex.User.VollName)
                                               ,ex);
            }
        }

        /// <summary>
        /// Releases each recorded main document with this instance as master, without their own
        /// main documents, then empties the list.
        /// </summary>
        private void GesperrteHauptbelegeFreigeben(Token Token) {
            foreach ( IBeleg m in this.gesperrteHauptBelege) {
                m.LeaveEditmode(false, Token, this);
            }
            this.gesperrteHauptBelege.Clear();
        }

        public BasisArtikelPosition QueryHauptBelegPos(int BestellungID, int BestellungsPositionID) { throw new NotImplementedException("QueryHauptBelegPos(int bestellungID, int bestellungsPositionID)in Beleg_aus_DB ist noch nicht implementiert"); }

        public void QuickSave(QuickSaveEnumBeleg Param)
        {
            Save();
        }

        public void RegisterArtikelPosition(IArtikelPosition Pos) { throw new NotImplementedException("RegisterArtikelPosition in Beleg_aus_DB ist noch nicht implementiert"); }

        public void Reject() { throw new NotImplementedException("Reject() in Beleg_aus_DB ist noch nicht implementiert"); }

        public void ResetModified() { throw new NotImplementedException("ResetModified() in Beleg_aus_DB ist noch nicht implementiert"); }

        /// <summary>
        /// Writes the row update, the lock modification and the history in one transaction opened
        /// on dbConn, in that order. On any exception the transaction is rolled back if it was
        /// opened, and the exception is rethrown with its original stack.
        /// </summary>
        public void Save()
        {
            IDbTransaction trans = null;
            try {
                trans = this.dbConn.BeginTransaction();
                this.zdt.Update();

                this.rowLocker.Modify();

                this.History.Save();

                trans.Commit();
            } catch {
                if (trans != null) {
                    trans.Rollback();
                }
                throw;
            }
        }

        public void SetGedruckt(Boolean Gedruckt) { throw new NotImplementedException("SetGedruckt(bool gedruckt) in Beleg_aus_DB ist noch nicht implementiert"); }

        public void SetModified() { throw new NotImplementedException("SetModified() in Beleg_aus_DB ist noch nicht implementiert"); }

        public void SetModifiedExt() { throw new NotImplementedException("SetModifiedExt() in Beleg_aus_DB ist noch nicht implementiert"); }

        /// <summary>
        /// Passes the current token as the old one, so the token comparison in the two-argument
        /// overload is satisfied.
        /// </summary>
        public Boolean SetRowLockerToken (Token Token) { return this.SetRowLockerToken(this.rowLocker.Token, Token); }


        public void LieferanschriftenLöschen() { throw new NotImplementedException("LieferanschriftenLöschen() in Beleg_aus_DB ist noch nicht implementiert"); }

        public bool SetRowLockerToken(Token TokenOld, Token TokenNew) {
            // Fails when the instance is not in edit mode and the row locker's check for this
            // BelegID returns nonzero. It also fails when the current token does not equal
            // TokenOld; object.Equals treats two nulls as equal.
            if ( !this.Editiermodus && this.rowLocker.CheckEditmode(this.belegID) !=0){
                Trace.WriteLine("SetRowLockerToken: CheckEditmode() FAIL!");
                return false;
            }
            if ( !object.Equals( this.rowLocker.Token, TokenOld)){
                Trace.WriteLine("SetRowLockerToken: Token sind abweichend!");
                return false;
            }
            // The controller is told about the new token even when SetToken reports false. The
            // method returns SetToken's result.
            bool BoolRes = this.rowLocker.SetToken(TokenNew);
            belegcontroller.SetRowLockerToken(this.belegID,TokenNew);
            return BoolRes;
        }

        /// <summary>
        /// Returns null for 0 or for the ID of the null key. Otherwise it returns the slot already
        /// holding the ID, or loads the key into the first empty slot. For example, with slots 5, 8
        /// and empty, ID 9 fills the third slot, and a later ID 11 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Steuerschlüssel SteuerschlüsselTest(int StSchlID) {
            if (StSchlID == 0 || StSchlID == FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(User.Current, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer).ID) { return null; }
            for (int i = 0; i < this.Steuerschlüssel.Length; i++) {
                if ((this.Steuerschlüssel[i] != null) && (this.Steuerschlüssel[i].ID == StSchlID)) { return this.Steuerschlüssel[i]; }
            }
            // The first loop went through the Steuerschlüssel getter, which builds stSchl, so
            // stSchl can be read directly here.
            for (int i = 0; i < this.stSchl.Length; i++) {
                if (this.Steuerschlüssel[i] == null) {
                    this.Steuerschlüssel[i] = FiBuModul.Steuerschlüssel.Steuerschlüssel.LoadSpeicherobjekt(StSchlID);
                    return this.Steuerschlüssel[i];
                }
            }
            throw new ArgumentOutOfRangeException(Sprachtools.Translate("Es dürfen maximal {0} Steuerschlüssel pro Beleg existieren!", 3));
        }

        /// <summary>
        /// Gibt den Index zurück, den der Schlüssel hat
        /// </summary>
        public override int StSchlIndex(Steuerschlüssel ss){
            // Compares with DatensatzToolkit.Vergleich and returns the first matching slot. A key
            // found nowhere also gives 0, the same result as a match in slot 0.
            for ( int i = 0; i < this.Steuerschlüssel.Length; i++) {
                if ( DatensatzToolkit.Vergleich( this.Steuerschlüssel[ i], ss)) {
                    return i;
                }
            }
            return 0;
        }

        public void SynchronisiereLieferanschriften(LieferanschriftCollection lanschriften) { throw new NotImplementedException("ynchronisiereLieferanschriften(LieferanschriftCollection lanschriften) in Beleg_aus_DB ist noch nicht implementiert"); }

        public IPosition TextPositionsÜberführung(ITextPosition QuellPos) { throw new NotImplementedException("TextPositionsÜberführung(ITextPosition quellPos) in Beleg_aus_DB ist noch nicht implementiert"); }

        public Steuerschlüssel TrySteuerschlüsselHinzufügen(int stSchlID, int variantenid){ throw new NotImplementedException("TrySteuerschlüsselHinzufügen(int stSchlID, int variantenid) in Beleg_aus_DB ist noch nicht implementiert"); }

        /// <summary>
        /// Berechnet die Gesamtwerte des Belegs und prüft sie auf Wunsch gegen die gespeicherten Werte
        /// </summary>
        /// <param name="Verify"></param>
        public void UpdateStats(bool Verify){
            // Loads the positions if needed and computes the statistics. With Verify, the warnings
            // are reset, and the base-currency statistics are compared with the stored,
            // unconverted columns: per tax-key slot, for the net total and for the tax amount.
            // Each mismatch reported by BelegBase.WertÜberprüfen adds a message with both values
            // formatted to the document decimals. fehlerTypen is not reset, so earlier flags
            // remain.
            try{
                if ( null == this.apc) this.ArtikelPositionenladen();
                BelegStatistik[] stats = this.GesamtWerteAktualisieren(this.ArtikelPositionen.Items);
                if (Verify)
                {
                    warningMessage = "";
                    int i = 0;
                    for (int j = 0; j < this.Steuerschlüssel.Length; j++)
                    {
                        var res = BelegBase.WertÜberprüfen(stats[i].StSchlGesamtWert[j], SteuerschlüsselGesamtWertFremdwährung[j], KonsistenzFehlerTyp.Anderes);
                        if (res != KonsistenzFehlerTyp.Fehlerfrei) AddWarning(Sprachtools.Translate("Die Steuerschl.-Gesamtwerte stimmen nicht. Errechnet: ") + stats[i].StSchlGesamtWert[j].ToString("n" + this.NksBelegwährung) + Sprachtools.Translate(" Gefunden: ") + SteuerschlüsselGesamtWertFremdwährung[j].ToString("n" + this.NksBelegwährung), res);
                    }
                    for (int j = 0; j < this.Steuerschlüssel.Length; j++)
                    {
                        var res = BelegBase.WertÜberprüfen(stats[i].StSchlSteuerBetrag[j], SteuerschlüsselSteuerBetragFremdwährung[j], KonsistenzFehlerTyp.Anderes);
                        if (res != KonsistenzFehlerTyp.Fehlerfrei) AddWarning(Sprachtools.Translate("Die Steuerbeträge für Steuerschl. {0} stimmen nicht. Errechnet: ", j + 1) + stats[i].StSchlSteuerBetrag[j].ToString("n" + this.NksBelegwährung) + Sprachtools.Translate(" Gefunden: ") + SteuerschlüsselSteuerBetragFremdwährung[j].ToString("n" + this.NksBelegwährung), res);
                    }
                    var m = BelegBase.WertÜberprüfen(stats[i].NettoGesamtWert, NettoGesamtWertFremdwährung, KonsistenzFehlerTyp.Anderes);
                    if (m != KonsistenzFehlerTyp.Fehlerfrei) AddWarning(Sprachtools.Translate("Der Nettogesamtwert stimmt nicht. Errechnet: ") + stats[i].NettoGesamtWert.ToString("n" + this.NksBelegwährung) + Sprachtools.Translate(" Gefunden: ") + NettoGesamtWertFremdwährung.ToString("n" + this.NksBelegwährung), m);
                    m = BelegBase.WertÜberprüfen(stats[i].SteuerBetrag, SteuerBetragFremdwährung, KonsistenzFehlerTyp.Anderes);
                    if (m != KonsistenzFehlerTyp.Fehlerfrei) AddWarning(Sprachtools.Translate("Der Steuerbetrag stimmt nicht. Errechnet: ") + stats[i].SteuerBetrag.ToString("n" + this.NksBelegwährung) + Sprachtools.Translate(" Gefunden: ") + SteuerBetragFremdwährung.ToString("n" + this.NksBelegwährung), m);
                }
            } catch ( Exception ex) {
                throw ex;
            }
        }

        public BelegTyp[] VorgängerBelegTypen() { throw new NotImplementedException("VorgängerBelegTypen() in Beleg_aus_DB ist noch nicht implementiert"); }


        public decimal WertAnzeigen(decimal Wert) { throw new NotImplementedException("WertAnzeigen(decimal wert) in Beleg_aus_DB ist noch nicht implementiert"); }

        public decimal WertAnzeigen(decimal Wert, Int32 AnzNKS) { throw new NotImplementedException("WertAnzeigen(decimal wert, int anzNKS) in Beleg_aus_DB ist noch nicht implementiert"); }

        public decimal WertAnzeigen(decimal Wert, Währung Währung) { throw new NotImplementedException("WertAnzeigen(decimal wert, Währung währung) in Beleg_aus_DB ist noch nicht implementiert"); }

        public decimal WertAnzeigen(decimal Wert, Int32 AnzNKS, Währung Währung) { throw new NotImplementedException("WertAnzeigen(decimal wert, int anzNKS, Währung währung) in Beleg_aus_DB ist noch nicht implementiert"); }

        public decimal WertAnzeigen2(decimal Wert) { throw new NotImplementedException("WertAnzeigen2(decimal wert) in Beleg_aus_DB ist noch nicht implementiert"); }

        public decimal WertAnzeigen2(decimal Wert, int AnzNKS) { throw new NotImplementedException("WertAnzeigen2(decimal wert, int anzNKS) in Beleg_aus_DB ist noch nicht implementiert"); }

        public decimal WertEingeben(decimal Wert) { throw new NotImplementedException("WertEingeben(decimal wert) in Beleg_aus_DB ist noch nicht implementiert"); }

        public decimal WertEingeben(decimal Wert, int AnzNKS) { throw new NotImplementedException("WertEingeben(decimal wert, int anzNKS) in Beleg_aus_DB ist noch nicht implementiert"); }

        #endregion

        #region Zephir-Pro IList-Implementierungen

        public IArtikelPosition GetVerknüpftePosition(IArtikelPosition ausgangsposition) {
            throw new NotImplementedException("GetVerknüpftePosition(IPosition ausgangsposition) in Beleg_aus_DB ist noch nicht implementiert");
        }
        #endregion
    }
}
