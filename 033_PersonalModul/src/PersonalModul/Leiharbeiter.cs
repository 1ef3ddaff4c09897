/*
 * Holds one row of the leiharbeiter table in memory as an IMitarbeiter. The ID constructor loads
 * the row with its joined lookup texts, its address, its passport image and a row locker. The
 * parameterless constructor inserts a new row inside a transaction; it draws a running number,
 * creates a shift model set and an address, and copies defaults, category assignments and shift
 * history from the record with ID 1. Edits go through QueryEditmode, which takes the lock and
 * reloads, and then Save, which turns lookup texts back into IDs and writes everything in one
 * transaction. Delete only marks the row inactive, DeleteFromDB removes it, and Reject calls
 * DeleteFromDB for records that were never saved.
 */
namespace PersonalModul {
    using WindowsControlLibrary.Interfaces;
    using WindowsControlLibrary.Base;
    using System;
    using WindowsControlLibrary.Misc;
    using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
    using System.Collections;
    using System.Windows.Forms;
    using WindowsControlLibrary.Benutzerverwaltung;
    using Betriebskalender.Betriebskalendar;
    using Betriebskalender.SchichtModell;
    using DatabaseLibrary;
    using DatabaseLibrary.Base;
    using FiBuModul;
    using Unternehmensstruktur;
    using WindowsControlLibrary;
    using WindowsControlLibrary.LaufendeNummern;
    using WindowsControlLibrary.KategorienControls;
    using WindowsControlLibrary.AnschriftControls;
    using WindowsControlLibrary.Globalization;
    using Fenvito.Personen;

    /// <summary>
    /// Reports itself as MitarbeiterTyp.Fremdpersonal. Most of its queries run on the connection
    /// taken from User.Current when the object is constructed.
    /// </summary>
    public class Leiharbeiter : IMitarbeiter

    {
        /// <summary>
        /// The template record. New records copy their defaults, category assignments and shift
        /// history from this ID, and Delete refuses to delete the record with ID 1.
        /// </summary>
        private const int DEFAULT_ID = 1;

        public ArrayList QualifikationList = new ArrayList();

        /// <summary>
        /// Created non-null so that Laden and the new-record constructor can assign
        /// BetriebskalenderID right away. Save writes its BetriebskalenderID back, and
        /// LoadSchichtBezeichnung fills its Bezeichnung.
        /// </summary>
        private Betriebskalendar schicht = new Betriebskalendar(true);
        /// <summary>
        /// Laden always overwrites this default. Save reads its ID to choose the KSatzEinheitID
        /// value it stores.
        /// </summary>
        private Kostensatzeinheit kostenPro = Kostensatzeinheit.Stunde;

        /// <summary>
        /// Laden creates it at its end, and the new-record constructor creates it after its
        /// inserts. Editiermodus, QueryEditmode and LeaveEditmode dereference it, so those members
        /// only work after one of these has run.
        /// </summary>
        private DataRowLocker rowLocker;

        /// <summary>
        ///     Referenz der verwendeten DB-Connection
        /// </summary>
        public readonly DB_Connection dbConn;

        /// <summary>
        /// Only the parameterless constructor sets this to true, and Save clears it. While it is
        /// true, Reject hard-deletes the row that the constructor already inserted.
        /// </summary>
        private bool isnew;
        private bool modified;
        private bool deleted;

        public User user;
        private bool nochaktiv;
        /// <summary>
        /// Read from bPPS and written back by Save. CreatePPSArbeitskraft overwrites it with its
        /// result, but that happens after Save has already written the column, so the new value is
        /// only stored by the next Save.
        /// </summary>
        private bool pps;

        public Qualifikation qualifikation;
        private KategorienListe kategorienListe;                           // Kategorienliste
        public decimal MaxÜberstunden;                                     // Maximale Überstunden pro Jahr
        private SchichtModell aktSchichtmodell;                            // ausgewähltes Schichtmodell
        /// <summary>
        /// The raw ID behind the lazy AktSchichtModell property; 0 means no model is assigned.
        /// </summary>
        private int schichtmodellID;
        /// <summary>
        /// The SchichtModellSet row that this record's SchichtModellHistorySet rows point to. The
        /// new-record constructor creates a fresh set, and DeleteFromDB deletes it.
        /// </summary>
        private int schichtmodellsetID;
        /// <summary>
        /// Holds the same array reference that was last loaded or written. SavePassbild compares by
        /// reference, so only assigning a different array to ImageData counts as a change.
        /// </summary>
        private byte[] oldImageData;
        public readonly int LeihArbID;
        /// <summary>
        /// The visible running number. LeiharbeiterLaden looks records up by it, and
        /// UpdatePPSArbeitskraft builds the PPS resource number from it.
        /// </summary>
        public int Nummer;
        private Anschrift anschrift;
        public Anschrift Anschrift => anschrift;

        public Kostensatzeinheit KostenPro {
            get => kostenPro;
            set => kostenPro = value;
        }

        public Quali Quali;
        public string Name;
        public string Vorname;
        public string Matchcode;
        public string Anrede;              // Anredeform (Sie/Ihr)
        public string Briefanrede;         // Briefanrede (sehr geehrte Frau Mustermann)
        public string Textanrede;          // Text (Sehr geehrte Frau)
        public string Titel;               // PersTitel
        public string Funktion;
        public string Personengruppe;
        public string Abteilung;           // Abteilung
        public string Web;
        public ZephirDate EintrittsDatum;
        public ZephirDate AustrittsDatum;
        public string AustrittsGrund;               // Grund des Ausscheidens
        /// <summary>
        /// The year of the annual closing, taken from the joined UJahresabschluss.jahr, or 0 when
        /// there is none. Save turns it back into a UJahresabschlussID.
        /// </summary>
        public int JabJahr;
        /// <summary>
        /// Always the first day of a month. Save finds the PMonatsabschlussID by this year and
        /// month, unless the value equals DateTime.MinValue.
        /// </summary>
        public DateTime dtAbschlussmonat;
        public string Vorw;          // Telefonvorwahl (Büro)
        public string Tel;           //
        public string FaxVorw;       // Faxvorwahl (Büro)
        public string Fax;           //
        public string HandyVorw;     // Telefonvorwahl (Handy)
        public string Handy;         //
        public string PagerVorw;     // Pagervorwahl
        public string Pager;         //
        public string PrivVorw;      // Telefonvorwahl (privat)
        public string PrivTel;       //
        public string PrivFaxVorw;   // Faxvorwahl (privat)
        public string PrivFax;       //
        public string PrivHandyVorw; // Telefonvorwahl (privat Handy)
        public string PrivHandy;     //
        public string PrivPagerVorw; // Pagervorwahl (privat)
        public string PrivPager;     //
        public string Email;
        public string PrivEmail;
        private Bereich bereich;
        /// <summary>
        /// The ID behind the lazy Bereich property. The Bereich setter keeps the two in step, and
        /// Save writes this ID.
        /// </summary>
        private int bereichID;

        public string FiBuKonto;
        public int KostenstelleID;           // Kostenstelle
        public Kostenstelle aktKostenstelle;
        public int KostenträgerID;           // Kostenträger
        public Kostenstelle aktKostenträger;
        public string SozialversNr;
        /// <summary>
        /// Save compares this with KostensatzVal. If they differ, the rate counts as entered by the
        /// user and is stored unchanged; if they are equal, the rate is converted before it is
        /// stored.
        /// </summary>
        public decimal Kostensatz;         // Eingegebener Kostensatz
        /// <summary>
        /// Laden sets this from the same column as Kostensatz, so right after loading the two are
        /// equal.
        /// </summary>
        public decimal KostensatzVal;         // zurückgerechnter Kostensatz
        private int anredeID;
        public int lieferantPersNr;
        public int LieferantID;        //
        /// <summary>
        /// Set only through the Text setter. Save writes this value when it is non-null; otherwise
        /// it writes the text that the Text getter reads from the database.
        /// </summary>
        private string text;
        /// <summary>
        /// Only set for new records. Save saves it after everything else has succeeded, so the
        /// number is taken for good only when the record is saved.
        /// </summary>
        private FreieLaufendeNummer laufnummer;

        /// <summary>
        /// Static, so it is shared by every caller in the process. Entries are keyed by LeihArbID,
        /// and null means caching is off.
        /// </summary>
        private static Hashtable? ht_cache;

        /// <summary>
        /// Setting false drops the whole cache. Setting true creates an empty cache only if none
        /// exists, so setting true twice keeps the entries already cached.
        /// </summary>
        public static bool CacheDataFromDB {
            get => ht_cache != null;
            set {
                if (!value && ht_cache != null) {
                    ht_cache = null;
                } else if (value && ht_cache is null) {
                    ht_cache = new Hashtable();
                }
            }
        }
        /// <summary>
        /// On a cache hit it returns the same instance every time, so a change made by one caller
        /// shows up for all callers. On a miss it loads a new object from the database and stores
        /// it only if caching is on; with caching off, every call loads again.
        /// </summary>
        public static Leiharbeiter LoadCached(int leihArbID)
        {
            if (ht_cache != null && ht_cache.ContainsKey(leihArbID))
                return (Leiharbeiter)ht_cache[leihArbID];
            var cacheItem = new Leiharbeiter(leihArbID);
            if (ht_cache != null && !ht_cache.ContainsKey(leihArbID))
                ht_cache.Add(leihArbID, cacheItem);
            return cacheItem;
        }


        public int AnredeID {
            get => anredeID;
            set => anredeID = value;
        }

        /// <summary>Gibt den Typ des Mitarbeiters zurück.</summary>
        public MitarbeiterTyp MitarbeiterTyp => MitarbeiterTyp.Fremdpersonal;

        private Kontaktdaten kontaktdaten;

        /// <summary>
        /// Created on first access and then kept for the life of this instance.
        /// </summary>
        public Kontaktdaten Kontaktdaten {
            get {
                if (kontaktdaten is null) {
                    kontaktdaten = new LeiharbeiterKontaktdaten(this);
                }

                return kontaktdaten;
            }
        }

        /// <summary>
        /// The interface-level ID; it is the same value as LeihArbID.
        /// </summary>
        public int ID => this.LeihArbID;


        /// <summary>
        /// Returns -1 when no address object is present.
        /// </summary>
        public int AnschriftID {
            get {
                if (Anschrift != null) return Anschrift.ID;
                else return -1;
            }
        }

        public byte[] ImageData { get; set; }

        /// <summary>
        /// The getter loads the model from schichtmodellID on first use and keeps it. Setting null
        /// also resets schichtmodellID to 0, so the next read returns null. Setting a non-null
        /// model leaves schichtmodellID unchanged.
        /// </summary>
        public SchichtModell AktSchichtModell {
            get {
                if (aktSchichtmodell is not null) {
                    return aktSchichtmodell;
                } else if (schichtmodellID != 0) {
                    return aktSchichtmodell = new SchichtModell(schichtmodellID);
                } else {
                    return null;
                }
            }
            set {
                aktSchichtmodell = value;
                if (aktSchichtmodell is null) {
                    schichtmodellID = 0;
                }
            }
        }

        public Betriebskalendar Schicht {
            get => schicht;
            set => schicht = value;
        }

        public int SchichtmodellsetID => schichtmodellsetID;

        public KategorienListe KategorienListe => kategorienListe;

        /// <summary>
        /// Loaded lazily from KostenstelleID on first read and then kept. Changing KostenstelleID
        /// after that does not change what this returns; assign the property itself instead.
        /// </summary>
        public Kostenstelle AktKostenstelle {
            get {
                if (aktKostenstelle != null) {
                    return aktKostenstelle;
                } else if (KostenstelleID != 0) {
                    aktKostenstelle = new Kostenstelle(User.Current, KostenstelleID);
                    return aktKostenstelle;
                } else {
                    return null;
                }
            }
            set => aktKostenstelle = value;
        }

        /// <summary>
        /// Works like AktKostenstelle, but uses KostenträgerID. The cost object is also represented
        /// by the Kostenstelle class.
        /// </summary>
        public Kostenstelle AktKostenträger {
            get {
                if (aktKostenträger != null) {
                    return aktKostenträger;
                } else if (KostenträgerID != 0) {
                    aktKostenträger = new Kostenstelle(User.Current, KostenträgerID);
                    return aktKostenträger;
                } else {
                    return null;
                }
            }
            set => aktKostenträger = value;
        }

        public bool NochAktiv {
            get => nochaktiv;
            set => nochaktiv = value;
        }

        /// <summary>
        /// Compares strictly against the database server's current time. An exit date of today is
        /// midnight, which is not later than the current time, so the record counts as inactive on
        /// its exit day. An entry date of today counts as started as soon as midnight has passed.
        /// </summary>
        public bool AktivLautDatum {
            get =>
                EintrittsDatum != null && EintrittsDatum.Date < User.Current.Datenbankverbindung.GetDateTime() &&
                (AustrittsDatum == null || AustrittsDatum.Date > User.Current.Datenbankverbindung.GetDateTime());
        }

        /// <summary>
        /// An ID of 0 returns an empty string without running a query. Otherwise it joins the two
        /// firm name columns of the kunden row with a space.
        /// </summary>
        public string LieferantName {
            get => LieferantID == 0
                ? ""
                : dbConn.gettext("select ConCat(aFirm1,' ',aFirm2) from kunden where kundenID=" + LieferantID);
        }

        public string VollName => this.Vorname + " " + this.Name;

        /// <summary>
        /// Every read builds a new Quali from the database and also stores it in the Quali field.
        /// </summary>
        public Quali QualiLaden {
            get => this.Quali = new Quali(this);
        }

        /// <summary>l
        ///     Neuladen der Kategorienliste
        /// </summary>
        public KategorienListe KategorienListeLaden {
            // Every read rebuilds the list from PersonalKategorienZuordnung and replaces the
            // cached kategorienListe.
            get => this.kategorienListe = new KategorienListe(user, LeihArbID, "PersonalKategorienZuordnung",
                "LeihArbID", KategorienTyp.PersonalKategorien);
        }

        /// <summary>
        /// The getter always reads aText from the database, not the value last set. The setter only
        /// stages the text for Save and turns null into an empty string.
        /// </summary>
        public string Text {
            get => dbConn.gettext("select aText from Leiharbeiter where LeihArbID=" + this.LeihArbID);
            set {
                if (value != null) {
                    text = value;
                } else {
                    text = "";
                }
            }
        }

        /// <summary>
        /// Loaded lazily, and only when bereichID is a valid ID. Setting null resets bereichID to
        /// 0.
        /// </summary>
        public Bereich Bereich {
            get {
                if (bereich is null && DatensatzToolkit.IsValidID(bereichID)) {
                    bereich = new Bereich(bereichID);
                }

                return bereich;
            }

            set {
                bereich = value;
                if (value is not null) {
                    bereichID = bereich.ID;
                } else {
                    bereichID = 0;
                }
            }
        }

        /// <summary>Gibt zurück ob der Datensatz gelöscht ist.</summary>
        public bool Deleted => deleted;

        /// <summary>Gibt zurück ob der Datensatz noch nicht gepeichert wurde.</summary>
        public bool IsNew => isnew;

        /// <summary>Gibt zurück ob der Datensatz verändert wurde.</summary>
        public bool Modified => modified;

        /// <summary>Gibt zurück ob der Datensatz im Editmode ist.</summary>
        public bool Editiermodus => rowLocker.Editiermodus;

        /// <summary>
        /// Reads the category IDs assigned to the template record and inserts one assignment for
        /// the new record per ID, with PersID null. IDs arrive as strings and are parsed. Any
        /// exception is reported through ZephirEvents and is not rethrown, so the constructor
        /// carries on.
        /// </summary>
        private void CopyKategorienListe(int leihArbID) {
            try {
                var kategorien = this.dbConn.getSingleColumn("select KategorienID from PersonalKategorienZuordnung where LeihArbID=" +
                                                    DEFAULT_ID);
                foreach (string item in kategorien) {
                    dbConn.BeginTransaction();
                    this.dbConn.InsertValues_ID("PersonalKategorienZuordnung",
                        new Parameter("KategorienID", int.Parse(item)),
                        new Parameter("PersID", null),
                        new Parameter("LeihArbID", leihArbID)
                    );
                    dbConn.Commit();
                }
            } catch (Exception e) {
                ZephirEvents.Notification(e, Sprachtools.Translate("Kategorien kopieren"));
                dbConn.Rollback();
            }
        }

        /// <summary>
        /// Copies the template's shift history into this record's set. Each copied row keeps its
        /// model, start shift and change date, gets today's server date as its entry date, and has
        /// no exit date. Errors are reported and rolled back, not rethrown.
        /// </summary>
        private void CopySchichtmodell() {
            try {
                string query = dbConn.gettext("select schichtmodellsetid from leiharbeiter where leiharbID=" + DEFAULT_ID);
                ColumnDescriptor[] columns =
                [
                    new ColumnDescriptor("schichtmodellID", "int"),
                    new ColumnDescriptor("Eintrittsdatum", "date"),
                    new ColumnDescriptor("Austrittsdatum", "date"),
                    new ColumnDescriptor("dateAenderung", "date"),
                    new ColumnDescriptor("AnfangsSchichtID", "int")
                ];
                // The variable first holds the template's set ID as text and is then reused for
                // the SQL that reads that set's history rows.
                query = "select * from Schichtmodellhistoryset where schichtmodellsetid=" + query;
                var data = new ZephirDataTable(this.dbConn, "schichtmodellhistoryset", query, columns,
                    "SchichtmodellHistorySetID");
                // When the template has no history, one row is inserted with model 1, start shift
                // 1 and today's entry date, so the new record still has a shift assignment.
                if (data.RowCount == 0) {
                    dbConn.InsertValues_ID("SchichtmodellHistorySet",
                        new Parameter("SchichtmodellID", 1),
                        new Parameter("SchichtmodellSetID", schichtmodellsetID),
                        new Parameter("Eintrittsdatum", dbConn.GetDate()),
                        new Parameter("AnfangsSchichtID", 1));
                    return;
                }

                dbConn.BeginTransaction();
                foreach (ZephirDataRow item in data) {
                    dbConn.InsertValues_ID("SchichtmodellHistorySet",
                        new Parameter("SchichtmodellID", item.GetInt32("SchichtmodellID")),
                        new Parameter("SchichtmodellSetID", schichtmodellsetID),
                        new Parameter("Eintrittsdatum", this.dbConn.GetDate()),
                        new Parameter("Austrittsdatum", null),
                        new Parameter("dateAenderung", item["dateAenderung"]),
                        new Parameter("AnfangsSchichtID", item.GetInt32("AnfangsSchichtID"))
                    );
                }

                dbConn.Commit();
            } catch (Exception e) {
                ZephirEvents.Notification(e, Sprachtools.Translate("Schichtmodell kopieren"));
                dbConn.Rollback();
            }
        }

        /// <summary>
        /// Laden alone does not refresh the address. This wrapper reloads the address afterwards
        /// with a separate query on AnschriftID.
        /// </summary>
        private void Load() {
            Laden();

            anschrift = new Anschrift(Int32.Parse(dbConn.gettext(
                "select AnschriftID from leiharbeiter where LeihArbID=" + this.LeihArbID)));
        }

        /// <summary>
        /// Reads everything in one joined query. The join on anrede is an inner join, so a row
        /// whose AnredeID has no match in anrede returns nothing and ends in the "invalid ID"
        /// exception. The other joins are left joins, and their missing texts are read null-safely.
        /// </summary>
        public void Laden() {
            // Keeps the PMonatsabschlussID from the reader so that dtAbschlussmonat can be built
            // after the reader is closed.
            var uj = 0;
            try {
                using (var reader =
                       dbConn.getResultReaderEx(
                           "SELECT l.*, a.aAustrittsgrund, an.aAnrede AS ANRaAnrede, an.aBriefAnrede AS ANRaBriefAnrede, u.jahr AS ujahrjahr, an.aTextAnrede AS ANRaTextAnrede, t.aTitel AS TITaTitel, an.AnredeID AS ANRAnredeID, ab.aAbtName, f.aFunktion, g.aPersGrup FROM leiharbeiter l JOIN anrede an ON an.AnredeID=l.AnredeID LEFT JOIN UJahresabschluss u ON l.UJahresabschlussID=u.UJahresabschlussID LEFT JOIN Titel t ON t.TitelID=l.TitelID LEFT JOIN austrittsgrund a ON a.AusGrundID=l.AusGrundID LEFT JOIN Abteilung ab ON ab.AbtID=l.AbtID LEFT JOIN Funktion f ON f.FunkID=l.FunkID LEFT JOIN Personengruppe g ON g.PersGrupID=l.PersGrupID WHERE LeihArbID=" +
                           LeihArbID)) {
                    if (!reader.Read()) {
                        throw new ApplicationException(Sprachtools.Translate("Die Leiharbeiter ID war ungültig."));
                    }

                    {
                        NochAktiv = reader.GetBoolean("bNochaktiv");
                        pps = reader.GetBoolean("bPPS");
                        _ = reader.GetNullsafeInt("UJahresabschlussID");
                        uj = reader.GetNullsafeInt("PMonatsabschlussID");
                        this.MaxÜberstunden = (decimal)reader["fpUeberstunden"];
                        KostenstelleID = reader.GetNullsafeInt("KostenstelleID");
                        KostenträgerID = reader.GetNullsafeInt("KostentraegerID");
                        SozialversNr = reader["sozialvers_nr"].ToString();
                        kostenPro = Kostensatzeinheit.GetByID(reader.GetInt32("KSatzEinheitID"));
                        if (kostenPro == null) {
                            kostenPro = Kostensatzeinheit.Minute;
                        } else {
                            kostenPro = Kostensatzeinheit.Stunde;
                        }

                        // Both fields are filled from the same column, so Save's conversion logic
                        // starts from equal values.
                        Kostensatz = reader.GetDecimal("fpKostensatz");
                        KostensatzVal = reader.GetDecimal("fpKostensatz");
                        EintrittsDatum = DB_Connection.DBStringToZephirDate(reader["dateEintritt"]);
                        AustrittsDatum = DB_Connection.DBStringToZephirDate(reader["dateAustritt"]);
                        schichtmodellID = reader.GetNullsafeInt("SchichtModellID");
                        schicht.BetriebskalenderID = reader.GetNullsafeInt("BetriebskalenderID");
                        schichtmodellsetID = reader.GetNullsafeInt("SchichtModellSetID");
                        Nummer = (int)reader["Nummer"];
                        lieferantPersNr = (int)reader["aLieferantNummer"];
                        LieferantID = reader.GetNullsafeInt("LieferantID");
                        PrivVorw = reader.GetString("aPrivTelVorw");
                        PrivTel = reader.GetString("aPrivTel");
                        PrivFaxVorw = reader.GetString("aPrivFaxVorw");
                        PrivFax = reader.GetString("aPrivFax");
                        PrivHandyVorw = reader.GetString("aPrivHandyVorw");
                        PrivHandy = reader.GetString("aPrivHandy");
                        PrivPagerVorw = reader.GetString("aPrivPagerVorw");
                        PrivPager = reader.GetString("aPrivPager");
                        PrivEmail = reader.GetString("aPrivEmail");
                        Web = reader.GetString("aWeb");
                        Name = reader.GetString("aName");
                        Vorname = reader.GetString("aVName");
                        Matchcode = reader.GetString("Matchcode");
                        Vorw = reader.GetString("aVorw");
                        Tel = reader.GetString("aTel");
                        FaxVorw = reader.GetString("aFaxVorw");
                        Fax = reader.GetString("aFax");
                        HandyVorw = reader.GetString("aHandyVorw");
                        Handy = reader.GetString("aHandy");
                        PagerVorw = reader.GetString("aPagerVorw");
                        Pager = reader.GetString("aPager");
                        Email = reader.GetString("aEmail");
                        bereichID = reader.GetNullsafeInt("BereichID");
                        AustrittsGrund = reader.GetNullsafeString("aAustrittsgrund");
                        Anrede = reader.GetNullsafeString("ANRaAnrede");
                        Briefanrede = reader.GetNullsafeString("ANRaBriefAnrede");
                        Textanrede = reader.GetNullsafeString("ANRaTextAnrede");
                        Titel = reader.GetNullsafeString("TITaTitel");
                        anredeID = reader.GetInt32("ANRAnredeID");
                        Abteilung = reader.GetNullsafeString("aAbtName");
                        Funktion = reader.GetNullsafeString("aFunktion");
                        Personengruppe = reader.GetNullsafeString("aPersGrup");
                        JabJahr = reader.GetNullsafeInt("ujahrjahr");
                    }
                }

                // Builds the first day of the closing month from two lookups. IF(...=0,1,...) maps
                // a zero year or month to 1, so year 0 and month 0 become year 1, month 1, day 1,
                // which equals DateTime.MinValue. Save then writes "0" as the closing ID.
                this.dtAbschlussmonat = new DateTime(
                    int.Parse(dbConn.gettext(
                        "SELECT IF(Jahr=0,1,Jahr) FROM PMonatsabschluss WHERE PMonatsabschlussID=" + uj)),
                    int.Parse(dbConn.gettext(
                        "SELECT IF(Monat=0,1,Monat) FROM PMonatsabschluss WHERE PMonatsabschlussID=" + uj)), 1);


                // The image and the locker are only set up after all fields have loaded, so a
                // failed read leaves no locker behind.
                LoadPassBild();
                rowLocker = CreateDataRowLocker();
            } catch (ApplicationException e) {
                throw e;
            }
        }

        /// <summary>
        /// ID 0 gives an empty name without a query. If several rows match, the last one wins; if
        /// none match, Bezeichnung keeps its previous value.
        /// </summary>
        private void LoadSchichtBezeichnung(int schichtID) {
            if (schichtID == 0) {
                this.schicht.Bezeichnung = "";
                return;
            }

            using var reader =
                dbConn.getResultReaderEx("SELECT aBezeichnung FROM Betriebskalender WHERE BetriebskalendarID = " +
                                         schichtID);
            while (reader.Read()) {
                this.schicht.Bezeichnung = reader.GetString("aBezeichnung");
            }
        }

        /// <summary>
        /// Returns the shifts of one model for the weekday of the given date. DayOfWeek counts
        /// Sunday as 0, so this remaps it to 7 and uses the range Monday 1 to Sunday 7. For
        /// example, Sunday gives 7 and Wednesday stays 3.
        /// </summary>
        public ZephirDataTable CobSchichtArtLaden(int schichtModellID, DateTime datum) {
            var date = datum.Date;
            int weekDay = (int)date.DayOfWeek;
            if (weekDay == 0) {
                weekDay = 7;
            }
            var query =
                $"SELECT DISTINCT modellaufbau.SchichtModellID, modellaufbau.SchichtID, modellaufbau.WochenTag, betriebskalender.BetriebskalendarID, betriebskalender.aBezeichnung FROM modellaufbau LEFT JOIN betriebskalender ON modellaufbau.schichtID = betriebskalender.BetriebskalendarID WHERE modellaufbau.SchichtModellID = {schichtModellID} AND  modellaufbau.WochenTag = {weekDay}";
            ColumnDescriptor[] columns =
            [
                new ColumnDescriptor("BetriebskalendarID", "int"),
                new ColumnDescriptor("aBezeichnung", "string")
            ];
            return new ZephirDataTable(User.Current.Datenbankverbindung, "Betriebskalender", query, columns,
                "BetriebskalendarID");
        }

        /// <summary>
        /// If there is no stored image, ImageData becomes null and oldImageData is left as it was.
        /// </summary>
        private void LoadPassBild() {
            var data = dbConn.ReadBlob("pers_bild", "blobPassbild", "LeihArbID", LeihArbID);

            if (data == null) {
                ImageData = null;
                return;
            }

            this.ImageData = data;
            this.oldImageData = data;
        }

        /// <summary>
        /// Looks up the ID by running number. If nothing is found it passes -1 to the ID
        /// constructor, whose Laden throws an ApplicationException unless a row with that ID
        /// exists.
        /// </summary>
        public static Leiharbeiter LeiharbeiterLaden(int nummer) {
            var query = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
                "select LeihArbID from leiharbeiter where Nummer=" + nummer);
            if (query == null) {
                return new Leiharbeiter(-1);
            }

            return new Leiharbeiter(Int32.Parse(query));
        }

        /// <summary>
        /// Lists this record's shift history with the model name, the start-shift name and the
        /// workplace. SchichtModell and Betriebskalender are joined through WHERE conditions, so
        /// history rows without a matching model or start shift drop out. A record with no history
        /// returns no rows.
        /// </summary>
        public ZephirDataTable DataTableLvSchichtModell() {
            var query =
                $"SELECT Leiharbeiter.LeihArbID, Leiharbeiter.SchichtModellSetID, SchichtModell.aBezeichnung, SchichtModell.aModellNummer, SchichtModell.SchichtModellID, SchichtModellHistorySet.SchichtModellHistorySetID, SchichtModellHistorySet.Eintrittsdatum, SchichtModellHistorySet.Austrittsdatum, SchichtModellHistorySet.DateAenderung, Betriebskalender.aBezeichnung as Anfangsschicht, SchichtModellHistorySet.AnfangsschichtID, SchichtModellHistorySet.ArbeitsplatzID, Arbeitsplaetze.aBezeichnung AS Arbeitsplatz FROM Leiharbeiter LEFT JOIN SchichtModellHistorySet ON Leiharbeiter.SchichtModellSetID = SchichtModellHistorySet.SchichtModellSetID LEFT JOIN Arbeitsplaetze ON Arbeitsplaetze.ArbeitsplatzID = SchichtModellHistorySet.ArbeitsplatzID, SchichtModell, Betriebskalender WHERE SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID AND SchichtModellHistorySet.AnfangsschichtID = Betriebskalender.BetriebskalendarID AND Leiharbeiter.LeihArbID = {LeihArbID}";
            ColumnDescriptor[] columns =
            [
                new ColumnDescriptor("aBezeichnung", "string"),
                new ColumnDescriptor("Eintrittsdatum", "ZephirDate"),
                new ColumnDescriptor("Austrittsdatum", "ZephirDate"),
                new ColumnDescriptor("Anfangsschicht", "string"),
                new ColumnDescriptor("SchichtModellID", "int"),
                new ColumnDescriptor("ArbeitsplatzID", "int"),
                new ColumnDescriptor("Arbeitsplatz", "string"),
            ];
            return new ZephirDataTable(User.Current.Datenbankverbindung, "Leiharbeiter", query, columns,
                "LeihArbID");
        }


        /// <summary>
        /// Everything up to Commit runs in one transaction: the address, the shift fields, the main
        /// row and the image. PPS work, clearing the flags and saving the running number happen
        /// after the commit. A duplicate key is rolled back and reported as a number error.
        /// </summary>
        public void Save() {
            try {
                dbConn.BeginTransaction();

                this.Anschrift.Save();
                // Only the Schicht setter can make schicht null. In that case the model and set
                // IDs are written; otherwise the model and the calendar ID are written.
                if (this.schicht == null) {
                    dbConn.UpdateValues("leiharbeiter", "LeihArbID=" + LeihArbID,
                        new Parameter("SchichtModellID", this.aktSchichtmodell),
                        new Parameter("SchichtModellSetID", this.schichtmodellsetID));

                } else {
                    dbConn.UpdateValues("leiharbeiter", "LeihArbID=" + LeihArbID,
                        new Parameter("SchichtModellID", this.AktSchichtModell),
                        new Parameter("BetriebskalenderID", this.schicht.BetriebskalenderID));

                }

                // Decides KSatzEinheitID (0 or 1) and converts the rate. If the rate was edited,
                // ID 60 stores 1 and any other unit stores 0, and the rate is kept as entered. If
                // the rate is unchanged, ID 1 divides it by 60 (30 becomes 0.5) and ID 60
                // multiplies it by 60 (0.5 becomes 30). The in-memory Kostensatz is changed too,
                // so a later Save no longer sees it as unchanged.
                var kostenProValue = 0;
                if (this.Kostensatz != this.KostensatzVal) {
                    if (KostenPro.ID == 1) kostenProValue = 0;
                    if (KostenPro.ID == 60) kostenProValue = 1;
                }
                // Stunden wurde nicht verändert
                else if (KostenPro.ID == 1 && this.Kostensatz == this.KostensatzVal) {
                    kostenProValue = 0;
                    this.Kostensatz /= 60m;
                }
                // Minuten wurde nicht verändert
                else if (KostenPro.ID == 60 && this.Kostensatz == this.KostensatzVal) {
                    kostenProValue = 1;
                    this.Kostensatz *= KostenPro.ID;
                }

                // Turns each lookup text back into its ID. Null becomes an empty string, and
                // GetInt returns -1 when no row matches, so unknown texts are written as -1.
                int austrittsgrundid = GetInt("select AusGrundID from austrittsgrund where aAustrittsgrund=?",
                                             new Parameter("aAustrittsgrund", AustrittsGrund ?? ""));
                int personengruppeid = GetInt(
                    "select PersGrupID from Personengruppe where aPersGrup=?", new Parameter("aPersGrup", Personengruppe ?? ""));
                int titelid = GetInt("select TitelID from Titel where aTitel=?", new Parameter("aTitel", Titel ?? ""));
                int abteilungid = GetInt("select AbtID from Abteilung where aAbtname=?", new Parameter("aAbtname", Abteilung ?? ""));
                int funktionid = GetInt("select FunkID from Funktion where aFunktion=?", new Parameter("aFunktion", Funktion ?? ""));
                int anredeid = GetInt("select AnredeID from Anrede where aAnrede=?", new Parameter("aAnrede", Anrede ?? ""));

                // Stays "0" when no year is set. Otherwise it holds whatever ID the query finds
                // for that year.
                string JabJahrid = "0";
                if (JabJahr != 0)
                    JabJahrid = dbConn.gettext("select UJahresabschlussID from UJahresabschluss where Jahr=" + JabJahr);

                string Monatid = "0";
                // DateTime.MinValue here means no closing month, which Laden produces when the
                // closing has year 0 and month 0.
                if (dtAbschlussmonat != DateTime.MinValue)
                    Monatid = dbConn.gettext("select PMonatsabschlussID from PMonatsabschluss where jahr=" +
                                             dtAbschlussmonat.Year + " and monat=" + dtAbschlussmonat.Month);

                this.dbConn.UpdateValues("leiharbeiter", "LeihArbID=" + this.LeihArbID,
                    new Parameter("KostenstelleID", this.aktKostenstelle),
                    new Parameter("KostentraegerID", this.aktKostenträger),
                    new Parameter("KSatzEinheitID", kostenProValue),
                    new Parameter("fpKostensatz", this.Kostensatz),
                    new Parameter("sozialvers_nr", this.SozialversNr),
                    new Parameter("dateEintritt", this.EintrittsDatum),
                    new Parameter("dateAustritt", this.AustrittsDatum),
                    new Parameter("aLieferantNummer", this.lieferantPersNr),
                    new Parameter("LieferantID", this.LieferantID),
                    new Parameter("aVName", this.Vorname),
                    new Parameter("aName", this.Name),
                    new Parameter("Matchcode", this.Matchcode),
                    new Parameter("Nummer", this.Nummer),
                    new Parameter("AusGrundId", austrittsgrundid),
                    new Parameter("AnredeID", anredeid),
                    new Parameter("TitelID", titelid),
                    new Parameter("AbtID", abteilungid),
                    new Parameter("FunkID", funktionid),
                    new Parameter("PersGrupID", personengruppeid),
                    new Parameter("aVorw", this.Vorw),
                    new Parameter("aTel", this.Tel),
                    new Parameter("aFaxVorw", FaxVorw),
                    new Parameter("aFax", Fax),
                    new Parameter("aHandyVorw", HandyVorw),
                    new Parameter("aHandy", Handy),
                    new Parameter("aPagerVorw", PagerVorw),
                    new Parameter("aPager", Pager),
                    new Parameter("aEmail", Email),
                    new Parameter("aWeb", Web),
                    new Parameter("aPrivTelVorw", PrivVorw),
                    new Parameter("aPrivTel", PrivTel),
                    new Parameter("aPrivFaxVorw", PrivFaxVorw),
                    new Parameter("aPrivFax", PrivFax),
                    new Parameter("aPrivHandyVorw", PrivHandyVorw),
                    new Parameter("aPrivHandy", PrivHandy),
                    new Parameter("aPrivPagerVorw", PrivPagerVorw),
                    new Parameter("aPrivPager", PrivPager),
                    new Parameter("bNochaktiv", this.NochAktiv),
                    new Parameter("bPPS", this.pps),
                    new Parameter("BereichID", DB_Connection.NullsafeInt(this.bereichID)),
                    new Parameter("aText", this.text ?? this.Text),
                    new Parameter("aPrivEmail", this.PrivEmail),
                    new Parameter("PMonatsabschlussID", Monatid),
                    new Parameter("UJahresabschlussID", JabJahrid),
                    new Parameter("fpUeberstunden", this.MaxÜberstunden)
                );
                // Written before Commit, so the image change is rolled back together with the row
                // if anything fails.
                this.SavePassbild();
                this.dbConn.Commit();


                // ArbeitskraftPPS queries the database on each read. A PPS resource is created
                // only when none exists and PPSArbeitskraftAnlegen is set; an existing one has its
                // number and name updated. This runs after Commit, so the record changes are
                // already stored if PPS creation throws.
                if ((!ArbeitskraftPPS) && (PPSArbeitskraftAnlegen)) {
                    CreatePPSArbeitskraft();
                } else if (ArbeitskraftPPS) {
                    UpdatePPSArbeitskraft();
                }

                this.isnew = false;
                this.modified = false;
                // Only new records have a running number object. Saving it last keeps the number
                // free if any earlier step throws.
                if (this.laufnummer != null)
                    laufnummer.Save();
            } catch (ZephirDuplicateEntryException) {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten"));
            } catch (Exception e) {
                dbConn.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Compares array references, not contents. Writing also happens when ImageData was set to
        /// null after an image had been loaded.
        /// </summary>
        private void SavePassbild() {
            if (this.oldImageData != this.ImageData) {
                this.oldImageData = this.ImageData;

                dbConn.WriteBlob("pers_bild", "blobPassbild", "LeihArbID", LeihArbID, ImageData);
            }
        }

        /// <summary>
        /// Takes edit mode first, which also reloads the record, and then deletes one history row
        /// by its own ID. Any failure, such as a row that is still referenced, becomes a translated
        /// "still in use" message.
        /// </summary>
        public void SchichtModellLoeschen(int schichtModellHistorySetID) {
            QueryEditmode();
            try {
                dbConn.DeleteRow("SchichtModellHistorySet", "SchichtModellHistorySetID = " + schichtModellHistorySetID);
                isnew = false;
                deleted = true;
            } catch (Exception) {
                throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet!"));
            }
        }

        /// <summary>
        /// A soft delete: it stores the current AustrittsDatum and clears bNochaktiv, and the row
        /// stays in the table. NochAktiv is cleared in memory before the transaction starts, so it
        /// stays false even if the update fails.
        /// </summary>
        public void Delete() {
            if (LeihArbID == 1) {
                throw new ApplicationException(Sprachtools.Translate(
                    "Der Standard-Leiharbeiter darf nicht gelöscht werden."));
            }

            try {
                NochAktiv = false;

                dbConn.BeginTransaction();
                dbConn.UpdateValues("Leiharbeiter", "LeihArbID=" + LeihArbID,
                    new Parameter("dateAustritt", AustrittsDatum),
                    new Parameter("bNochaktiv", false));
                dbConn.Commit();

                deleted = true;
            } catch (Exception e) {
                dbConn.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Removes the row and its SchichtModellSet. Contacts and appointments that point to this
        /// record are set to participant type Kein with NullsafeInt(0) as participant ID, all in
        /// one transaction.
        /// </summary>
        public void DeleteFromDB() {
            try {
                dbConn.BeginTransaction();
                dbConn.DeleteRow("leiharbeiter", "LeihArbID=" + LeihArbID);
                dbConn.nonquery("DELETE FROM SchichtModellSet WHERE SchichtModellSetID = " + schichtmodellsetID);
                User.Current.Datenbankverbindung.UpdateValues("Kontakte",
                    " eTeilnehmerTyp = " + ((EnumWrapper)TeilnehmerTyp.Leiharbeiter).ID + " and TeilnehmerID=" + ID,
                    new Parameter("eTeilnehmerTyp", TeilnehmerTyp.Kein),
                    new Parameter("TeilnehmerID", DB_Connection.NullsafeInt(0)));
                User.Current.Datenbankverbindung.UpdateValues("Termine",
                    " eTeilnehmerTyp = " + ((EnumWrapper)TeilnehmerTyp.Leiharbeiter).ID + " and TeilnehmerID=" + ID,
                    new Parameter("eTeilnehmerTyp", TeilnehmerTyp.Kein),
                    new Parameter("eTeilnehmerTyp", TeilnehmerTyp.Kein),
                    new Parameter("TeilnehmerID", DB_Connection.NullsafeInt(0)));
                dbConn.Commit();

                deleted = true;
            } catch (Exception e) {
                dbConn.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// A new record already exists in the database because the constructor inserted it, so
        /// cancelling removes it for good. For an existing record only the modified flag is
        /// cleared; nothing is reloaded.
        /// </summary>
        public void Reject() {
            if (isnew) {
                // Datensatz wurde abgebrochen -> ist neu und wird auch nicht gespeichert
                DeleteFromDB();
            }
            modified = false;
        }

        /// <summary>
        /// Counts open, not deleted appointments that have a date and belong to this record as
        /// Leiharbeiter participant. Returns 0 when there is no connection.
        /// </summary>
        public int GetAnzahlTermine() {
            var anz = 0;
            if (dbConn != null) {
                anz = int.Parse(dbConn.gettext("SELECT count(*) FROM termine WHERE dateDatum!='NULL' and bErledigt =0 and bDeleted =0 and eTeilnehmerTyp = " +
                                               ((EnumWrapper)TeilnehmerTyp.Leiharbeiter).ID + " and TeilnehmerID=" + ID));
            }

            return anz;
        }

        /// <summary>
        /// Counts every contact assigned to this record as Leiharbeiter participant, whatever its
        /// state.
        /// </summary>
        public int GetAnzahlKontakte() {
            var anz = 0;
            if (dbConn != null) {
                anz = int.Parse(dbConn.gettext(
                    "SELECT count(*) FROM kontakte WHERE eTeilnehmerTyp = " + ((EnumWrapper)TeilnehmerTyp.Leiharbeiter).ID +
                    " and TeilnehmerID=" + ID));
            }

            return anz;
        }

        /// <summary>
        /// Counts loans of this record that still have a remaining quantity above zero.
        /// </summary>
        public int GetAnzahlAusleihen() {
            var anz = 0;
            if (dbConn != null) {
                anz = int.Parse(dbConn.gettext("SELECT count(*) FROM  Ausleihe where LeihArbID=" + ID +
                                               " and fpRestmenge>0"));
            }

            return anz;
        }

        /// <summary>
        /// Gets the shift start and end for the date from the operating calendar and returns the
        /// difference. A shift from 06:00 to 14:00 gives 8 hours; when no shift is found it returns
        /// zero.
        /// </summary>
        public TimeSpan Arbeitsstunden(DateTime datum) {
            DateTime von = DateTime.MinValue;
            DateTime bis = DateTime.MinValue;
            int slist = 0;

            if (Betriebskalendar.PersonalToSchicht(datum, this.ID, ref slist, ref von, ref bis, false)) {
                return bis - von;
            }

            return TimeSpan.Zero;
        }

        /// <returns>True wenn der Mitarbeiter zu jedem Tag im angegeben Zeitraum einer Schicht zugewiesen ist.</returns>
        public bool SchichtZugeordnet(DateTime von, DateTime bis) {
            var tmt = this.DataTableLvSchichtModell();
            var check = false;
            for (var de = von; de <= bis; de = de.AddDays(1)) {
                foreach (ZephirDataRow dr in tmt) {
                    if (dr.GetZephirDate("Eintrittsdatum").Date <= de) {
                        if (dr.GetZephirDate("Austrittsdatum") == null ||
                            dr.GetZephirDate("Austrittsdatum").Date >= de) {
                            check = true;
                            break;
                        }
                    }
                }

                if (check == false) {
                    return false;
                }

                check = false;
            }

            return true;
        }

        /// <summary>
        /// Returns true when no record has this name pair, or when one of the matching records is
        /// this record. It returns false only when the name is used by other records alone.
        /// </summary>
        public bool CheckLeiharbeiterNamen(string name, string vorname) {
            bool retValue = false;
            IList chList = dbConn.getSingleColumn("select LeihArbID from Leiharbeiter where (aname=? and avname=?)",
                                                  new Parameter("aname", name ?? ""),
                                                  new Parameter("avname", vorname ?? ""));
            if (chList.Count == 0) return true;
            else {
                foreach (string i in chList) {
                    if (this.LeihArbID == int.Parse(i))
                        retValue = true;
                }
            }

            return retValue;
        }

        /// <summary>
        /// Finds records still flagged active whose exit date is before the server's current date.
        /// Each one is fully loaded as its own object, with one set of queries per ID.
        /// </summary>
        public static IList AusgeschiedenenListe(DB_Connection dbConn) {
            IList l = dbConn.getSingleColumn_Raw(
                "select LeihArbID from leiharbeiter where bNochaktiv=1 and dateAustritt is not NULL and dateAustritt<?",
                new Parameter("dateAustritt", dbConn.GetDate()));
            IList chList = new ArrayList();
            foreach (int i in l) {
                Leiharbeiter ch = new Leiharbeiter(i);
                chList.Add(ch);
            }

            return chList;
        }

        /// <summary>
        /// For callers that do not need the end time.
        /// </summary>
        public static PersonalStatus GetStatus(int leiharbeiterID) {
            return GetStatus(leiharbeiterID, out DateTime notused);
        }

        /// <summary>
        /// Reads the first attendance row of today for this ID. Marked out of office with an end
        /// time at or before now gives AußerHaus; otherwise an end time at or after now gives
        /// Anwesend, and an earlier end gives Abwesend. No row gives NichtErfaßt with bis set to
        /// DateTime.MinValue. For example, an end at 12:00 checked at 10:00 gives Anwesend.
        /// </summary>
        public static PersonalStatus GetStatus(int leiharbeiterID, out DateTime bis) {
            var now = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
            using var dr = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
                "select bAusserHaus,timeBis from anwesenheit where LeihArbID=? and ? = dateDatum limit 1",
                new Parameter("persID", leiharbeiterID),
                new Parameter("datum", now.Date));
            if (dr.Read()) {
                bis = dr.GetDateTime("timeBis");
                if (dr.GetBoolean("bAusserHaus") && bis <= now) return PersonalStatus.AußerHaus;
                else if (bis >= now) return PersonalStatus.Anwesend;
                else return PersonalStatus.Abwesend;
            } else {
                bis = DateTime.MinValue;
                return PersonalStatus.NichtErfaßt;
            }
        }

        /// <summary>
        /// Returns -1 when the query finds no value, so Save can tell a missing lookup apart from
        /// real IDs.
        /// </summary>
        private int GetInt(string query, params Parameter[] parameters) {
            var ret = dbConn.gettext(query, parameters);
            if (ret == null)
                return -1;

            return Int32.Parse(ret);
        }


        /// <summary>
        ///     Setzt den Datensatz auf verändert.
        /// </summary>
        public void SetModified() {
            modified = true;
        }

        /// <summary>
        /// Sets the closing month to the closing of the month before the given date; for a date in
        /// January, AddMonths makes this December of the previous year. Both lookups must return a
        /// value; otherwise it falls back to the latest closing overall. New records, or records
        /// with no year, get the previous calendar year if it has an annual closing and the latest
        /// annual closing if not. All other records always get the latest annual closing.
        /// </summary>
        public void SetPeriodenabschluss(ZephirDate date) {
            string xmonat = dbConn.gettext(
                $"select max(jahr) from PMonatsabschluss where jahr={date.Date.AddMonths(-1).Year} and monat={date.Date.AddMonths(-1).Month}");
            string monat = dbConn.gettext(
                $"select monat from PMonatsabschluss where jahr={date.Date.AddMonths(-1).Year} and monat={date.Date.AddMonths(-1).Month}");

            if (xmonat != null && monat != null) {
                dtAbschlussmonat = new DateTime(int.Parse(xmonat), int.Parse(monat), 1);
            } else {
                dtAbschlussmonat = new DateTime(
                    int.Parse(dbConn.gettext(
                        "SELECT IF(Jahr=0,1,Jahr) FROM pmonatsabschluss ORDER BY Jahr DESC, Monat DESC LIMIT 1")),
                    int.Parse(dbConn.gettext(
                        "SELECT IF(Monat=0,1,Monat) FROM pmonatsabschluss ORDER BY Jahr DESC, Monat DESC LIMIT 1")), 1);
            }

            if (isnew || JabJahr == 0) {
                // Wenn der Eintritt nach dem gültigen Monatsabschluss liegt wird kein Jahresabschluss vom selben Jahr gebraucht sondern der vorhergehende
                var lastJahr = dbConn.gettext(
                    "select UJahresabschlussID from UJahresabschluss where Jahr=" + date.Date.AddYears(-1).Year);
                JabJahr = lastJahr == null
                    ? Jahresabschluss.LetzterJahresabschluss()
                    : date.Date.AddYears(-1).Year;
            } else {
                JabJahr = Jahresabschluss.LetzterJahresabschluss();
            }
        }

        /// <summary>
        ///     Erstellen einer Instanz des Datenbank Editmode überwachers
        /// </summary>
        /// <returns></returns>
        private DataRowLocker CreateDataRowLocker() {
            return new DataRowLocker(user, "leiharbeiter", "LeihArbID", LeihArbID);
        }

        /// <summary>
        /// Öffnet den Datensatz zum Bearbeiten im Edit-Modus
        /// </summary>
        /// <exception cref="ApplicationException">Wenn der Datensatz von einem anderen Nutzer bearbeitet wird.</exception>
        public bool QueryEditmode() {
            try {
                if (rowLocker.QueryEditmode()) {
                    // wenn der Datensatz erfolgreich zum schreiben geöffnet werden konnte. neu Laden
                    Load();
                    return true;
                }
                return false;
            } catch (EditmodeFailedException e) {
                throw new ApplicationException(Sprachtools.Translate("Der Leiharbeiter kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird.", e.User.VollName));
            }
        }

        /// <summary>
        /// Schließt den Edit-Modus.
        /// </summary>
        /// <exception cref="ApplicationException">Wenn der Datensatz von einem anderen Nutzer bearbeitet wird.</exception>
        public void LeaveEditmode() {
            rowLocker.LeaveEditmode();
        }

        /// <summary>
        /// Checks whether any Arbeitskraft row points to this ID through LeiharbeiterID.
        /// </summary>
        private bool CheckPPSZugehörigkeit() {
            var query = "select ArbeitskraftID from Arbeitskraft where LeiharbeiterID=" + ID;
            var chCol = User.Current.Datenbankverbindung.getmore(query);
            return chCol.Count > 0;
        }

        /// <summary>
        /// Loads the PPS component at runtime by class name and calls it through
        /// IPPSPersonalLoader. Any failure is turned into a translated ApplicationException that
        /// carries the original message.
        /// </summary>
        private void CreatePPSArbeitskraft() {
            try {
                var iface = (IPPSPersonalLoader)ObjectSupport.ObjectLoader(Dlls.PPS,
                    "PPS.Ressourcen.Arbeitskraft");
                pps = iface.CreatePPSArbeitskraft(ID, 2);
            } catch (Exception ex) {
                throw new ApplicationException(
                    Sprachtools.Translate(
                        "Es ist ein Fehler beim Speichern des Leihpersonals in der PPS aufgetreten!\nDetails:{0}",
                        ex.Message));
            }
        }

        /// <summary>
        /// Sets the PPS resource number to "P" followed by Nummer (Nummer 17 gives "P17") and the
        /// name to "Name, Vorname". Exceptions are ignored, so a failed update does not stop Save.
        /// </summary>
        private void UpdatePPSArbeitskraft() {
            {
                try {
                    var query = "";
                    query += "UPDATE ressourcenheader rh, arbeitskraft ak, personal pers ";
                    query += "SET rh.aNummer = 'P" + Nummer + "', ";
                    query += "rh.aBezeichnung = ? ";
                    query += "WHERE ak.ressourcenHeaderID = rh.ressourcenHeaderID ";
                    query += "AND pers.persID = ak.persID ";
                    query += "AND pers.persID = " + ID + " ";
                    query += "AND rh.typID = 4 ";

                    User.Current.Datenbankverbindung.nonquery(query,
                        new Parameter("aBezeichnung", Name + ", " + Vorname));
                } catch (Exception) {
                    // mach nix
                }
            }
        }

        public bool ArbeitskraftPPS => CheckPPSZugehörigkeit();

        private bool createPPSAK;
        /// <summary>
        /// Only Save reads this flag, and only when no PPS resource exists yet.
        /// </summary>
        public bool PPSArbeitskraftAnlegen { get => createPPSAK; set => createPPSAK = value; }

        /// <summary>
        /// The user argument is ignored; the other constructor always uses User.Current.
        /// </summary>
        [Obsolete("bitte Leiharbeiter(int PersID) benutzen")]
        public Leiharbeiter(User user, int leihArbID) : this(leihArbID) { }

        /// <summary>
        /// Loads the row, address, image and locker through Load, then the name of the shift
        /// calendar. It throws an ApplicationException when no row has this ID.
        /// </summary>
        public Leiharbeiter(int leihArbID) {
            this.modified = false;
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            this.LeihArbID = leihArbID;
            this.Load();
            this.LoadSchichtBezeichnung(schicht.BetriebskalenderID);
        }

        /// <summary>
        ///     Erzeugt einen leeren neuen Leiharbeitermitarbeiter im Arbeitsspeicher und wartet auf das Speichern
        /// </summary>
        public Leiharbeiter() {
            // Inserts the new row right away inside one transaction. Unlike an existing record,
            // the object therefore already has a database row before Save. An ApplicationException
            // raised inside is rolled back and replaced with a generic creation error.
            this.user = User.Current;
            dbConn = this.user.Datenbankverbindung;
            isnew = true;
            modified = true;

            try {
                dbConn.BeginTransaction();

                // Takes the next free running number now. The number is stored for good only when
                // Save calls laufnummer.Save().
                laufnummer = new FreieLaufendeNummer("Fremdpersonalnummer", "Leiharbeiter", "Nummer");
                this.Nummer = (int)laufnummer.Nummer;

                //Anlegen eines SchichtModellSet für diesen Mitarbeiter
                this.schichtmodellsetID = dbConn.InsertValues_ID("SchichtModellSet");

                //Anlegen einer Anschrift für diesen Mitarbeiter
                this.anschrift = new Anschrift();

                //Anlegen einer Leiharbeiter für diesen Mitarbeiter
                LeihArbID = dbConn.InsertValues_ID("leiharbeiter",
                    new Parameter("Nummer", this.Nummer),
                    new Parameter("AnschriftID", this.Anschrift.AnschriftID),
                    new Parameter("SchichtModellSetID", this.schichtmodellsetID),
                    new Parameter("KostenstelleID", DB_Connection.NullsafeInt(0)),
                    new Parameter("KostentraegerID", DB_Connection.NullsafeInt(0)),
                    new Parameter("UJahresabschlussID", 0));

                NochAktiv = true;
                this.EintrittsDatum = new ZephirDate(dbConn.GetDate());
                // Uses today's server date as entry date, from which the closing month and annual
                // closing year are derived.
                SetPeriodenabschluss(this.EintrittsDatum);

                // Copies numeric defaults from the template record. KostensatzVal stays 0 here, so
                // with a non-zero template rate the first Save takes the "edited" branch and
                // stores the rate without conversion.
                using (var reader =
                       this.dbConn.getResultReaderEx(
                           "select * from leiharbeiter where LeihArbID=" + DEFAULT_ID))
                {
                    if (!reader.Read()) {
                        throw new ApplicationException(Sprachtools.Translate("Die Leiharbeiter ID war ungültig."));
                    }

                    schichtmodellID = reader.GetNullsafeInt("SchichtModellID");
                    schicht.BetriebskalenderID = reader.GetNullsafeInt("BetriebskalenderID");
                    Kostensatz = (decimal)reader["fpKostensatz"];
                    MaxÜberstunden = (decimal)reader["fpUeberstunden"];
                    LieferantID = reader.GetNullsafeInt("LieferantID");
                }

                // Lookup values are copied as texts, not IDs, because Save turns these texts back
                // into IDs through GetInt.
                Abteilung = this.dbConn.gettext(
                    "select a.aAbtName from leiharbeiter l,Abteilung a where a.AbtID=l.AbtID and l.LeihArbID=" +
                    DEFAULT_ID);
                Funktion = this.dbConn.gettext(
                    "select f.aFunktion from leiharbeiter l,Funktion f where f.FunkID=l.FunkID and l.LeihArbID=" +
                    DEFAULT_ID);
                Personengruppe = this.dbConn.gettext(
                    "select g.aPersGrup from leiharbeiter l,Personengruppe g where g.PersGrupID=l.PersGrupID and l.LeihArbID=" +
                    DEFAULT_ID);
                Anrede = this.dbConn.gettext(
                    "select a.aAnrede from leiharbeiter l,Anrede a where a.AnredeID=l.AnredeID and l.LeihArbID=" +
                    DEFAULT_ID);
                Briefanrede = this.dbConn.gettext(
                    "select a.aBriefAnrede from leiharbeiter l,Anrede a where a.AnredeID=l.AnredeID and l.LeihArbID=" +
                    DEFAULT_ID);
                Textanrede = this.dbConn.gettext(
                    "select a.aTextAnrede from leiharbeiter l,Anrede a where a.AnredeID=l.AnredeID and l.LeihArbID=" +
                    DEFAULT_ID);
                Titel = this.dbConn.gettext(
                    "select t.aTitel from leiharbeiter l,Titel t where t.TitelID=l.TitelID and l.LeihArbID=" +
                    DEFAULT_ID);
                rowLocker = CreateDataRowLocker();

                // The category list is built only after the template's assignments have been
                // copied, so it includes them.
                CopyKategorienListe(LeihArbID);
                kategorienListe = new KategorienListe(this.user, LeihArbID, "PersonalKategorienZuordnung", "LeihArbID",
                    KategorienTyp.PersonalKategorien);
                this.CopySchichtmodell();

                dbConn.Commit();
            } catch (ApplicationException) {
                dbConn.Rollback();

                throw new ApplicationException(Sprachtools.Translate("Fehler beim Anlegen des Datensatzes aufgetreten"));
            }
        }
    }
}
