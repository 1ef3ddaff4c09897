/*
 * Holds a production order in memory and derives its figures from the position tree under
 * HauptPosition. The constructors either start a fresh record with a reserved order number and a
 * default kind and status, or load an existing one by database ID or by order number and then
 * create its row locker. Related objects are fetched on first access and kept in fields. These
 * include the technology, long text, pre-calculation, sub-orders, document assignments and
 * material withdrawal slip. The time properties walk the operation positions and add up piece and
 * setup times, converted to one common unit. Several setters write straight to the database or the
 * history log instead of waiting for a save.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Einrichtung;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using PPS.Fertigungsaufträge.ProduktionbedarfListen;
using PPS.Organisationseinheiten;
using PPS.Planung;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.Logging;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Customizing;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using History = PPS.Planung.Technologien.Logging.History;

namespace PPS.Fertigungsaufträge
{
    public partial class Fertigungsauftrag : ILockableDatensatz, ICustomizedRecord, IFertigungsauftrag
    {
        /// <summary>
        /// Starts as SimpleBottomUp; AusschussNachProduktionsmenge switches it between the Simple
        /// and Absolute variant of the same direction.
        /// </summary>
        private AusschussStrategie ausschuss_strategie = AusschussStrategie.SimpleBottomUp;
        private Unterpositionen unterpos = new Unterpositionen();
        private User user;

        /// <summary>
        /// Assigned from the current user in both constructors; UnterAufträge runs its query
        /// through this connection.
        /// </summary>
        private DB_Connection dbConn;
        /// <summary>
        /// The parameterless constructor sets neu, geaendert and techKopie to true for a record
        /// created in memory; the loading constructor does not touch them.
        /// </summary>
        private bool neu = false;
        private bool geaendert = false;
        private bool techKopie = false;
        private bool restriktiveBDE = false;
        private bool inEditFormGeladen;
        private bool techPositionCaching;

        private bool bArchiv;
        private bool bFehlersammelkarte;
        private bool bLieferTerminFix;
        private bool bQualitaetskontrollkarte;
        private bool bPackanweisung;
        private bool bKooperation;
        private bool bMuster;
        private bool bMaterialschein;
        private bool bLohnschein;
        private bool bDurchlauf;
        private bool abbruchwegenArtikelsperre;

        /// <summary>
        /// While true, MaterialEntnahmeSchein reuses the slip it read last if the ID still matches;
        /// while false, the cache is dropped on the next read.
        /// </summary>
        public bool IsLoading = false;
        public bool VorSynchronisation;

        public bool MaterialEntnahmeKorrektrur = false;

        private const int TECHNOLOGIE_GEÄNDERT_WARNUNG = 1;
        private const int GROBTERMINIERUNG_AS_LAST = 2;

        #region Database-fields + Data

        private User bearbeiter;
        private int auftragID;
        private int auftragNummer;
        private int erstelltVonID;
        private int iDruckoption;
        private int iOptionen;
        private int langtextID;
        private int left;
        private int leveleigenleistungcache;
        private int originalTechnologieID;
        private int parentFAID;
        private int parentFapID;
        private int parentMatPosID;
        private int right;
        private int technologieID;
        private int vorkalkulationID;
        private int werkbereichID;
        private string bez2;
        private string version;
        private string zeichnungsNummer;

        private MehrsprachenText langText;
        private PPSEinrichtung ppseinrichtung;
        private Werkbereich werkbereich;
        private Dictionary<int, Eigenleistung> dictEigenleistungen;
        private Technologie technologie;
        private User erstelltVon;
        private WertEinheit fpMinSollmenge;
        private WertEinheit fpSollmenge;
        private WertEinheit fpZusatzmenge;
        /// <summary>
        /// Filled on demand by UnterAufträge; an empty list counts as not loaded, so an order
        /// without sub-orders queries again on each access.
        /// </summary>
        private List<Fertigungsauftrag> unterAufträge;
        private FertigungsauftragPosition hauptPosition;
        /// <summary>
        /// Target unit for AKZeit, FAZeit and MaschZeit; every time they add up is converted into
        /// this unit first.
        /// </summary>
        private Einheit sekunde = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(11);
        private List<Unterpositionen> oldBau;
        private List<Unterpositionen> oldMat;
        private List<Unterpositionen> oldRes;
        private Unterpositionen oldAG;
        private FertigungsauftragArt eArt;
        private FertigungsauftragStatus eStatus;
        private DataRowLocker rowVersionInfo;
        private FreieLaufendeNummer laufendeNummer;
        private FertigungsauftragTyp fertigungsauftragTyp;
        /// <summary>
        /// Kept only while IsLoading is true; see MaterialEntnahmeSchein.
        /// </summary>
        private Materialentnahmeschein cachedEntnahmeSchein;
        /// <summary>
        /// Starts as an empty WertEinheit, so Ausschuss returns null only if a caller assigns null.
        /// </summary>
        private WertEinheit mAusschuss = new WertEinheit();
        private BelegZuordnungCollection belegZuordnungCollection;
        private BelegZuordnungCollection belegZuordnungCollectionRootauftrag;
        private PPS.Planung.Technologien.Kalkulation.Kalkulation vorkalkulation;
        private StringBuilder message = new StringBuilder();
        private List<string> history = new List<string>();
        #region Datum

        private ZephirDate dateAngebotsfrist;
        private ZephirDate dateAngelegt;
        private ZephirDate dateEingesteuert;
        private ZephirDate dateEinzusteuernBis;
        private ZephirDate dateFertiggestellt;
        private ZephirDate dateFruehester;
        private ZephirDate dateLieferfrist;
        private ZephirDate dateSpaetester;
        private ZephirDate dateVersionVon;
        private ZephirDate dateWunschFertig;
        private ZephirDate dateWunschStart;

        #endregion Datum

        #endregion Database-fields + Data

        private Record _customizing;

        public Fertigungsauftrag()
        {
            // In demo mode the number of stored orders is capped; the count comes back as text and
            // is parsed only when it is not null.
            if (User.Current.Demo)
            {
                const int maxCount = 100;
                string BezeichnungObjekt = Sprachtools.Translate("Fertigungsauftrag");

                string count = User.Current.Datenbankverbindung.gettext("SELECT COUNT(*) FROM fertigungsauftrag");
                Trace.WriteLine(count, "Neuer Fertigungsauftrag");
                if (count != null && Convert.ToInt32(count) >= maxCount)
                {
                    // On reaching the cap the constructor shows a warning and returns before any
                    // field below is assigned, so user, connection and order number stay unset.
                    MessageBox.Show(ZephirBaseForm4.MainWindow,
                        Sprachtools.Translate("Sie können in der Demo-Version nur {0} {1} verwalten.", maxCount, BezeichnungObjekt),
                        Sprachtools.Translate("Zephir Avenue Demo"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            erstelltVonID = User.Current.ID;
            erstelltVon = User.Current;

            neu = true;
            geaendert = true;
            techKopie = true;
            bArchiv = false;
            // Art and Status are set through their properties; the Status setter writes history
            // only when IsNew is false.
            Art = FertigungsauftragArt.Lagerauftrag;
            Status = FertigungsauftragStatus.Erstellt;
            langText = new MehrsprachenText();

            // The order number comes from a FreieLaufendeNummer on table fertigungsauftrag, column
            // aAuftragnummer, so a new order has its number before it is first saved.
            laufendeNummer = new FreieLaufendeNummer("fertigungsauftrag", "Fertigungsauftrag", "aAuftragnummer");
            auftragNummer = (int)laufendeNummer.Nummer;
        }

        /// <summary>
        /// Treats the argument as database ID.
        /// </summary>
        public Fertigungsauftrag(int ID)
            : this(ID, true)
        {
        }

        /// <summary>
        /// IsDBID chooses whether ID is the primary key or the order number; Load then reads the
        /// row in the chosen way.
        /// </summary>
        public Fertigungsauftrag(int ID, bool IsDBID)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            if (IsDBID)
                auftragID = ID;
            else
                AuftragNummer = ID;
            Load(IsDBID);
            // Only this loading constructor creates the row locker; the parameterless constructor
            // leaves rowVersionInfo unset.
            rowVersionInfo = CreateDataRowLocker();
        }

        /// <summary>
        /// Reads the plant setup once and keeps it for the life of this object.
        /// </summary>
        private PPSEinrichtung aktPPSEinrichtung
        {
            get
            {
                if (ppseinrichtung != null)
                    return ppseinrichtung;
                return ppseinrichtung = PPSEinrichtung.GetEinrichtung();
            }
        }

        public Werkbereich Werkbereich
        {
            get
            {
                // A zero ID yields null even after the setter stored an object, because the setter
                // replaces only the cached instance and not werkbereichID.
                if (this.werkbereichID == 0)
                    return null;
                if (this.werkbereich == null)
                    this.werkbereich = new Werkbereich(this.werkbereichID);
                return this.werkbereich;
            }
            set
            {
                this.werkbereich = value;
            }
        }

        public FertigungsauftragTyp Fertigungsauftragtyp
        {
            get { return fertigungsauftragTyp; }
            set
            {
                // Resource bookings are copied only on a simulated order and only when the type
                // changes away from Standard; setting the same type again or moving between
                // non-Standard types does nothing extra.
                if (fertigungsauftragTyp == FertigungsauftragTyp.Standard &&
                    value != FertigungsauftragTyp.Standard &&
                    Simuliert)
                {
                    //  Ressourcen aus Angebot kopieren
                    RessourcenbelegungsLoader.SetRessourcenbelegungenFromAngebot2Auftrag(this);
                }
                fertigungsauftragTyp = value;
            }
        }

        /// <summary>
        /// Wird bei Bedarf geladen. Kann daher deutlich langsamer laden, wenn in einer Schleife aufgerufen.
        /// </summary>
        public Materialentnahmeschein MaterialEntnahmeSchein
        {
            get
            {
                // The slip ID is looked up on every access, so a cached slip is reused only while
                // it still matches.
                int scheinID = GetMaterialEntnahmeScheinID();
                if (scheinID == 0) return null;
                if (IsLoading && cachedEntnahmeSchein != null && cachedEntnahmeSchein.ID == scheinID)
                    return cachedEntnahmeSchein;
                var scheinFromDB = new Materialentnahmeschein(scheinID, this);
                // Outside loading the cache is cleared, so each call builds a new
                // Materialentnahmeschein from the database.
                cachedEntnahmeSchein = IsLoading ? scheinFromDB : null;
                return scheinFromDB;
            }
        }

        public PPS.Planung.Technologien.Kalkulation.Kalkulation Vorkalkulation
        {
            get
            {
                if (vorkalkulation != null)
                {
                    return vorkalkulation;
                }

                // A missing pre-calculation record resets vorkalkulationID to 0, so later calls
                // return null without reading the database again.
                if (vorkalkulation == null && vorkalkulationID != 0)
                {
                    try
                    {
                        vorkalkulation = new PPS.Planung.Technologien.Kalkulation.Kalkulation(vorkalkulationID);
                        return vorkalkulation;
                    }
                    catch (ZephirRecordNotFoundException)
                    {
                        vorkalkulationID = 0;
                    }
                }

                return null;
            }
        }

        public BelegZuordnungCollection BelegZuordnungCollection
        {
            get
            {
                if (belegZuordnungCollection == null)
                {
                    // Loaded once by this order's ID; the setter can replace it, and setting null
                    // makes the next read load it again.
                    belegZuordnungCollection = BelegZuordnungCollection.GetBelegzuordnungenByFeAUID(ID);
                }

                return belegZuordnungCollection;
            }
            set { belegZuordnungCollection = value; }
        }

        public BelegZuordnungCollection BelegZuordnungCollectionRootauftrag
        {
            get
            {
                if (belegZuordnungCollectionRootauftrag == null)
                {
                    // Only sub-orders look up a root: the root ID is resolved from ParentFAID and
                    // that order's assignments are loaded, while any other kind gets an empty
                    // collection. The result is cached either way.
                    belegZuordnungCollectionRootauftrag = Art != FertigungsauftragArt.Unterauftrag
                        ? new BelegZuordnungCollection()
                        : BelegZuordnungCollection.GetBelegzuordnungenByFeAUID(LoadAbsoluteRootID(ParentFAID));
                }
                return belegZuordnungCollectionRootauftrag;
            }
        }

        public MehrsprachenText LangText
        {
            get
            {
                if (langText == null && langtextID != 0)
                    langText = new MehrsprachenText(langtextID);
                return this.langText;
            }
            set
            {
                // Reading LangText here may load the stored text first, so the comparison below
                // works on the text currently linked in the database.
                if (LangText != null)
                {
                    // Read as (value not null and a different ID) or value null: a replaced or
                    // removed text is unlinked in the row before it is deleted, so the row no
                    // longer references it when the delete runs.
                    if (value != null && value.ID != langText.ID || value == null)
                    {
                        User.Current.Datenbankverbindung.nonquery("UPDATE fertigungsauftrag SET langtextID = NULL WHERE auftragid = " + ID);
                        langText.Delete();
                    }
                    else if (value != null && value.ID == langText.ID)
                        return;
                }
                langText = value;
                if (langText == null)
                {
                    langtextID = 0;
                }
                else
                {
                    // An unsaved text is saved first so that its new ID can be written into the
                    // row.
                    if (langText.ID == 0)
                        langText.Save();
                    langtextID = langText.ID;
                }
                // Writes the link at once, apart from the record's normal save; a zero ID is
                // stored as NULL.
                User.Current.Datenbankverbindung.nonquery("UPDATE fertigungsauftrag SET LangtextID=" + (langtextID != 0 ? langtextID.ToString() : "NULL") + " WHERE AuftragID=" + ID);
            }
        }

        public WertEinheit AKZeit
        {
            get
            {
                // Sums labour piece time for the order in the sekunde unit.
                WertEinheit erg = new WertEinheit(sekunde);

                // Only direct sub-positions of the main position are visited; each
                // own-manufacturing operation adds at most once.
                foreach (FertigungsauftragPosition pos in HauptPosition.UnterPositionen)
                {
                    if (pos.Typ == FAPositionsTyp.Arbeitsgang && pos.IstEigenfertigung)
                    {
                        Zeitobjekt zeitobjekt = new Zeitobjekt();
                        // Cached Eigenleistung data is used when caching is on and this position
                        // has an entry; otherwise the time comes from the operation of the
                        // technology position.
                        if (CacheEigenleistungen && DictEigenleistungenCache.ContainsKey(pos.ID))
                            zeitobjekt = dictEigenleistungen[pos.ID].Zeitobjekt;
                        else
                            zeitobjekt = pos.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt;

                        foreach (FertigungsauftragPosition unterpos in pos.UnterPositionen)
                        {
                            // The break after the first labour-type sub-position makes an
                            // operation with several workers or labour pools count once. Example:
                            // MengeAGSoll 200, MengeVar 100 and a TPLohn of 30 seconds add 200 /
                            // 100 * 30 = 60 seconds.
                            if (unterpos.Typ == FAPositionsTyp.Arbeitskraftgruppe
                                || unterpos.Typ == FAPositionsTyp.LohnPool
                                || unterpos.Typ == FAPositionsTyp.Mitarbeiter)
                            {
                                // A MengeVar of 0 skips the operation's labour share rather than
                                // dividing by zero.
                                if (zeitobjekt.TPLohn != null && pos.TechPosition.MengeVar != 0)
                                    erg.Wert += ((pos.MengeAGSoll / pos.TechPosition.MengeVar)) * zeitobjekt.TPLohn.Convert(sekunde).Wert;
                                break;
                            }
                        }
                    }
                }

                return erg;
            }
        }

        public WertEinheit Ausschuss
        {
            get
            {
                return mAusschuss;
            }
            set
            {
                this.mAusschuss = value;
            }
        }

        public WertEinheit FAZeit
        {
            get //  Fertigungszeit inkl. Auftragsrüstzeit.
            {
                WertEinheit erg = new WertEinheit(sekunde);

                // Unlike AKZeit and MaschZeit, no sub-position check is made: every
                // own-manufacturing operation adds machine piece time, setup time TS and labour
                // piece time.
                foreach (FertigungsauftragPosition pos in HauptPosition.UnterPositionen)
                {
                    if (pos.Typ == FAPositionsTyp.Arbeitsgang && pos.IstEigenfertigung)
                    {
                        Zeitobjekt zeitobjekt = new Zeitobjekt();
                        if (CacheEigenleistungen && DictEigenleistungenCache.ContainsKey(pos.ID))
                            zeitobjekt = dictEigenleistungen[pos.ID].Zeitobjekt;
                        else
                            zeitobjekt = pos.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt;

                        // Example: MengeAGSoll 50, MengeVar 10, TPMasch 6 s, TS 120 s and TPLohn
                        // 12 s give 30 + 120 + 60 = 210 seconds.
                        if (zeitobjekt.TPMasch != null && pos.TechPosition.MengeVar != 0)
                            erg.Wert += ((pos.MengeAGSoll / pos.TechPosition.MengeVar) * zeitobjekt.TPMasch.Convert(sekunde).Wert);
                        // Setup time is added once per operation and does not scale with quantity;
                        // it is still added when MengeVar is 0.
                        if (zeitobjekt.TS != null)
                            erg.Wert += zeitobjekt.TS.Convert(sekunde).Wert;
                        if (zeitobjekt.TPLohn != null && pos.TechPosition.MengeVar != 0)
                            erg.Wert += ((pos.MengeAGSoll / pos.TechPosition.MengeVar)) * zeitobjekt.TPLohn.Convert(sekunde).Wert;
                    }
                }
                return erg;
            }
        }

        public WertEinheit MaschZeit
        {
            get
            {
                WertEinheit erg = new WertEinheit(sekunde);

                foreach (FertigungsauftragPosition pos in HauptPosition.UnterPositionen)
                {
                    if (pos.Typ == FAPositionsTyp.Arbeitsgang && pos.IstEigenfertigung)
                    {
                        Zeitobjekt zeitobjekt = new Zeitobjekt();
                        if (CacheEigenleistungen && DictEigenleistungenCache.ContainsKey(pos.ID))
                            zeitobjekt = dictEigenleistungen[pos.ID].Zeitobjekt;
                        else
                            zeitobjekt = pos.TechPosition.Arbeitsgang.Eigenleistung.Zeitobjekt;

                        // Machine time counts only for operations with a machine or machine pool
                        // sub-position, and the break keeps it to once per operation.
                        foreach (FertigungsauftragPosition unterpos in pos.UnterPositionen)
                        {
                            if (unterpos.Typ == FAPositionsTyp.Maschine
                                || unterpos.Typ == FAPositionsTyp.MaschPool)
                            {
                                if (zeitobjekt.TPMasch != null && pos.TechPosition.MengeVar != 0)
                                    erg.Wert += ((pos.MengeAGSoll / pos.TechPosition.MengeVar)) * zeitobjekt.TPMasch.Convert(sekunde).Wert;
                                break;
                            }
                        }
                    }
                }
                return erg;
            }
        }

        public WertEinheit Mehrmenge
        {
            get
            {
                // Without a technology there is no extra quantity; a technology without positions
                // gives zero in the unit of the main position's target quantity.
                if (Technologie == null) return null;
                if (Technologie.Positioncollection.Count == 0)
                    return new WertEinheit(0, HauptPosition.SollMenge.AktEinheit);
                // Otherwise the extra work of the main position is returned in the unit of its
                // target quantity.
                return new WertEinheit(HauptPosition.Mehrarbeit.Wert, HauptPosition.SollMenge.AktEinheit);
            }
        }

        public WertEinheit MengeGesamt
        {
            // Total quantity is target plus additional quantity, added as WertEinheit values.
            get { return fpSollmenge + fpZusatzmenge; }
        }

        public WertEinheit MinSollmenge
        {
            [DebuggerStepThrough]
            get { return fpMinSollmenge; }
            set { fpMinSollmenge = value; }
        }

        public WertEinheit Sollmenge
        {
            [DebuggerStepThrough]
            get { return fpSollmenge; }
            set { fpSollmenge = value; }
        }

        public WertEinheit Zusatzmenge
        {
            [DebuggerStepThrough]
            get { return fpZusatzmenge; }
            set { fpZusatzmenge = value; }
        }

        public FertigungsauftragArt Art
        {
            [DebuggerStepThrough]
            get { return eArt; }
            set { eArt = value; }
        }

        public FertigungsauftragStatus Status
        {
            [DebuggerStepThrough]
            get { return eStatus; }
            set
            {
                // Every status assignment on a stored order writes a history entry, even when the
                // value does not change.
                eStatus = value;
                if (!IsNew)
                    History.SaveLogInfo(VolleNummer + ": " + Sprachtools.Translate("Status wurde geändert zu") + ": " + Sprachtools.TranslateVar(Status.Bezeichnung), this, HistoryTables.Fertigungsauftrag);
            }
        }

        public ZephirDate AngebotsFrist
        {
            [DebuggerStepThrough]
            get { return dateAngebotsfrist; }
        }

        public ZephirDate AngelegtAm
        {
            [DebuggerStepThrough]
            get { return dateAngelegt; }
            set { dateAngelegt = value; }
        }

        public ZephirDate EingesteuertAm
        {
            [DebuggerStepThrough]
            get { return dateEingesteuert; }
            set { dateEingesteuert = value; }
        }

        public ZephirDate EinzusteuernBis
        {
            [DebuggerStepThrough]
            get { return dateEinzusteuernBis; }
            set { dateEinzusteuernBis = value; }
        }

        public ZephirDate FertiggestelltAm
        {
            [DebuggerStepThrough]
            get { return dateFertiggestellt; }
            set { dateFertiggestellt = value; }
        }

        public ZephirDate FruehestensFertigAm
        {
            [DebuggerStepThrough]
            get { return dateFruehester; }
            set { dateFruehester = value; }
        }

        public ZephirDate LieferFrist
        {
            [DebuggerStepThrough]
            get { return dateLieferfrist; }
        }

        public ZephirDate SpaetestensBeginnAm
        {
            [DebuggerStepThrough]
            get { return dateSpaetester; }
            set { dateSpaetester = value; }
        }

        public ZephirDate VersionVon
        {
            [DebuggerStepThrough]
            get { return dateVersionVon; }
            set { dateVersionVon = value; }
        }

        public ZephirDate WunschFertig
        {
            [DebuggerStepThrough]
            get { return dateWunschFertig; }
            set { dateWunschFertig = value; }
        }

        public ZephirDate WunschStart
        {
            [DebuggerStepThrough]
            get { return dateWunschStart; }
            set { dateWunschStart = value; }
        }

        public User ErstelltVon
        {
            get
            {
                // Loaded on demand from erstelltVonID, with the user of this order passed along.
                if (erstelltVon == null)
                    erstelltVon = new User(user, erstelltVonID);
                return erstelltVon;
            }
        }

        public Technologie Technologie
        {
            get
            {
                if (technologie == null)
                {
                    try
                    {
                        // A zero technology ID returns null without a database read. Any exception
                        // while loading also gives null, and because null is not cached the next
                        // access tries again.
                        if (technologieID == 0)
                        {
                            technologie = null;
                            return null;
                        }
                        technologie = new Technologie(technologieID);
                    }
                    catch (Exception)
                    {
                        technologie = null;
                    }
                }
                return technologie;
            }
            set
            {
                // Keeps the ID in step with the object; null clears the ID to 0.
                technologie = value;
                technologieID = technologie == null ? 0 : technologie.ID;
            }
        }

        public FertigungsauftragPosition ErstePosition
        {
            get
            {
                // Linear scan with the position comparer; returns null when the main position has
                // no sub-positions, and on ties the position met first is kept.
                GenericFertigungsauftragPositionComparer comparer = new GenericFertigungsauftragPositionComparer();
                FertigungsauftragPosition firstPos = null;
                foreach (FertigungsauftragPosition pos in HauptPosition.UnterPositionen)
                {
                    if (firstPos == null || comparer.Compare(firstPos, pos) > 0)
                        firstPos = pos;
                }
                return firstPos;
            }
        }

        public FertigungsauftragPosition HauptPosition
        {
            [DebuggerStepThrough]
            get { return hauptPosition; }
            set { hauptPosition = value; }
        }

        public FertigungsauftragPosition LetztePosition
        {
            get
            {
                // Mirror of ErstePosition: the greatest position by the comparer, null when there
                // are none, the earliest one kept on ties.
                GenericFertigungsauftragPositionComparer comparer = new GenericFertigungsauftragPositionComparer();
                FertigungsauftragPosition lastPos = null;
                foreach (FertigungsauftragPosition pos in HauptPosition.UnterPositionen)
                {
                    if (lastPos == null || comparer.Compare(lastPos, pos) < 0)
                        lastPos = pos;
                }
                return lastPos;
            }
        }

        public List<Fertigungsauftrag> UnterAufträge
        {
            get
            {
                // Sub-orders are found through the root column equal to this order's ID, and each
                // one is built through the loading constructor, which reads its full row.
                if (unterAufträge.IsNullOrEmpty())
                {
                    unterAufträge = new List<Fertigungsauftrag>();
                    string sql = "SELECT AuftragID FROM Fertigungsauftrag WHERE root=" + ID;
                    using (IDataReaderEx rdr = dbConn.getResultReaderEx(sql))
                    {
                        while (rdr.Read())
                        {
                            int auftragID = rdr.GetNullsafeInt("AuftragID");
                            // Rows with an ID that DatensatzToolkit rejects are skipped.
                            if (DatensatzToolkit.IsValidID(auftragID))
                            {
                                var auftrag = new Fertigungsauftrag(auftragID);
                                unterAufträge.Add(auftrag);
                            }
                        }
                    }
                }
                return unterAufträge;
            }
        }

        public List<Fertigungsauftrag> UnteraufträgeRekursiv
        {
            get
            {
                // Depth-first: each child is followed directly by all of its own descendants.
                // Example: children A and B, where A has child A1, give A, A1, B.
                List<Fertigungsauftrag> result = UnterAufträge;
                List<Fertigungsauftrag> rslts = new List<Fertigungsauftrag>();
                for (int i = 0; i < result.Count; i++)
                {
                    rslts.Add(result[i]);
                    rslts.AddRange(result[i].UnteraufträgeRekursiv);
                }
                return rslts;
            }
        }

        public User Bearbeiter
        {
            [DebuggerStepThrough]
            get { return bearbeiter; }
            set
            {
                // Null is rejected with a translated exception, though the field itself may still
                // be null before any assignment.
                if (value == null)
                    throw new ApplicationException(Sprachtools.Translate("Geben Sie bitte einen Bearbeiter ein."));
                bearbeiter = value;
            }
        }

        /// <summary>
        ///  strategie für Ausschussberechnung
        /// </summary>
        public AusschussStrategie AusschussStrategie
        {
            [DebuggerStepThrough]
            get { return ausschuss_strategie; }

            set { this.ausschuss_strategie = value; }
        }

        public Dictionary<int, Eigenleistung> DictEigenleistungenCache
        {
            get { return this.dictEigenleistungen; }
        }

        public IData Data
        {
            get
            {
                // Customizing record over the Fertigungsauftrag schema table, created on first
                // access and reused afterwards.
                if (_customizing == null) _customizing = new Record(this, Fenvito.Dal.Schema.Tables.Fertigungsauftrag);
                return _customizing;
            }
        }

        public bool AbbruchwegenArtikelsperre
        {
            get { return abbruchwegenArtikelsperre; }
            set { abbruchwegenArtikelsperre = value; }
        }

        public bool AllesGedruckt
        {
            // True only when MaterialGedruckt, LohnscheinGedruckt, DurchlaufGedruckt and
            // PackanweisungGedruckt are all true.
            get { return MaterialGedruckt && LohnscheinGedruckt && DurchlaufGedruckt && PackanweisungGedruckt; }
        }

        public bool AusschussNachProduktionsmenge
        {
            // True for both Absolute strategies, whatever the direction.
            get { return AusschussStrategie == AusschussStrategie.AbsoluteTopDown || AusschussStrategie == AusschussStrategie.AbsoluteBottomUp; }
            set
            {
                // The setter keeps the direction, TopDown or BottomUp, and only swaps Simple and
                // Absolute; a strategy that already matches the requested mode, or any other
                // value, stays as it is.
                if (value)
                {
                    if (AusschussStrategie == AusschussStrategie.SimpleTopDown)
                        AusschussStrategie = AusschussStrategie.AbsoluteTopDown;
                    else if (AusschussStrategie == AusschussStrategie.SimpleBottomUp)
                        AusschussStrategie = AusschussStrategie.AbsoluteBottomUp;
                }
                else
                {
                    if (AusschussStrategie == AusschussStrategie.AbsoluteTopDown)
                        AusschussStrategie = AusschussStrategie.SimpleTopDown;
                    else if (AusschussStrategie == AusschussStrategie.AbsoluteBottomUp)
                        AusschussStrategie = AusschussStrategie.SimpleBottomUp;
                }
            }
        }
    }
}
