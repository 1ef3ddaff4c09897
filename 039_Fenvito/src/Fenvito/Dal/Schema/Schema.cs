/*
 * Declares one sealed Table subclass per database table; each constructor hands a fixed table name
 * and a caller-supplied alias to the Table base constructor. It then creates one TableColumn per
 * public readonly field, passing the instance itself and a literal column name, so each column
 * object is tied to the instance and alias that built it. Each constructor also stores its
 * first-created column in the inherited primaryKey, and eight of the ten set the inherited autoInc
 * to true. No class adds methods: callers read the fields after construction, and each field is
 * assigned only inside its own constructor.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// Table class for 'krankmeldungen'.
    /// </summary>
    public sealed class KrankmeldungenTable : Table
    {
        /// <summary>
        /// Key column of this table; the constructor creates it first and then copies the same
        /// reference into the inherited primaryKey, so both names point at one TableColumn object.
        /// </summary>
        public readonly TableColumn KrankmeldID;

        /// <summary>
        /// Column object for "PersID"; like every field here it holds a column reference bound to
        /// this table instance, not a row value.
        /// </summary>
        public readonly TableColumn PersID;

        /// <summary>
        /// Carries the same column name as the key of KrankmeldungsartTable; this class declares no
        /// link between the two, so any join is written by the code that uses both fields.
        /// </summary>
        public readonly TableColumn KrankmeldungsartID;

        public readonly TableColumn dateKrankVon;

        public readonly TableColumn dateKrankBis;

        /// <summary>
        /// The field is capitalised but the constructor passes the lowercase string "jahr"; the
        /// string is what the column receives, so renaming the field does not change the column it
        /// refers to.
        /// </summary>
        public readonly TableColumn Jahr;

        public readonly TableColumn aArztName;

        /// <summary>
        /// Column object for "AnschriftArztID", created in the constructor in the same position as
        /// its field declaration.
        /// </summary>
        public readonly TableColumn AnschriftArztID;

        public readonly TableColumn aArztVorw;

        public readonly TableColumn aArztTel;

        public readonly TableColumn aArztVorwFax;

        public readonly TableColumn aArztFax;

        public readonly TableColumn aBemerkungen;

        /// <summary>
        /// Last column created for this table; the constructor builds the columns in declaration
        /// order, after the key.
        /// </summary>
        public readonly TableColumn bGebucht;

        /// <summary>
        /// Each call makes a fresh set of column objects under the given alias, so two instances
        /// with different aliases can appear in one query without sharing columns.
        /// </summary>
        public KrankmeldungenTable(string alias) : base("krankmeldungen", alias)
        {
            // The key column has to exist before primaryKey is assigned; if the two steps were
            // swapped, primaryKey would copy the still-null readonly field.
            this.KrankmeldID = new TableColumn(this, "KrankmeldID");
            // This constructor does not set autoInc, so the key keeps whatever value Table starts
            // autoInc with, unlike the eight tables here that set it to true.
            this.primaryKey = KrankmeldID;
            this.PersID = new TableColumn(this, "PersID");
            this.KrankmeldungsartID = new TableColumn(this, "KrankmeldungsartID");
            this.dateKrankVon = new TableColumn(this, "dateKrankVon");
            this.dateKrankBis = new TableColumn(this, "dateKrankBis");
            // The string "jahr" differs in case from the field name Jahr; copy the string as
            // written when matching column names.
            this.Jahr = new TableColumn(this, "jahr");
            this.aArztName = new TableColumn(this, "aArztName");
            this.AnschriftArztID = new TableColumn(this, "AnschriftArztID");
            this.aArztVorw = new TableColumn(this, "aArztVorw");
            this.aArztTel = new TableColumn(this, "aArztTel");
            this.aArztVorwFax = new TableColumn(this, "aArztVorwFax");
            this.aArztFax = new TableColumn(this, "aArztFax");
            this.aBemerkungen = new TableColumn(this, "aBemerkungen");
            // Creating columns after the key and primaryKey steps keeps the order used by every
            // constructor in this schema: key, table flags, then the other columns.
            this.bGebucht = new TableColumn(this, "bGebucht");
        }
    }

    /// <summary>
    /// Table class for 'krankmeldungsart'.
    /// </summary>
    public sealed class KrankmeldungsartTable : Table
    {
        /// <summary>
        /// Key column of this two-column table; its name matches the KrankmeldungsartID column of
        /// KrankmeldungenTable.
        /// </summary>
        public readonly TableColumn KrankmeldungsartID;

        public readonly TableColumn Krankmeldungsart;

        /// <summary>
        /// Builds a lookup-shaped table with a key and one further column under the caller's alias.
        /// </summary>
        public KrankmeldungsartTable(string alias) : base("krankmeldungsart", alias)
        {
            this.KrankmeldungsartID = new TableColumn(this, "KrankmeldungsartID");
            // As in KrankmeldungenTable, autoInc is left untouched here, so this key keeps the
            // base class default for autoInc.
            this.primaryKey = KrankmeldungsartID;
            this.Krankmeldungsart = new TableColumn(this, "Krankmeldungsart");
        }
    }

    /// <summary>
    /// Table class for 'kreditkarte'.
    /// </summary>
    public sealed class KreditkarteTable : Table
    {
        /// <summary>
        /// Get the primary key.
        /// </summary>
        public readonly TableColumn KredID;

        /// <summary>
        /// Uses the same column name as the key of KreditkartenTable and a column of KundenTable;
        /// the classes declare no relation, so joins are built by callers from these fields.
        /// </summary>
        public readonly TableColumn KreditkartenID;

        /// <summary>
        /// Shares its column name with the key of KreditkartenfirmaTable.
        /// </summary>
        public readonly TableColumn KredFirmID;

        public readonly TableColumn aNummer;

        /// <summary>
        /// The field is written Cvv2 but the column string passed is the uppercase "CVV2".
        /// </summary>
        public readonly TableColumn Cvv2;

        public readonly TableColumn dateGueltigVon;

        public readonly TableColumn dateGueltigBis;

        public readonly TableColumn aInhaberVName;

        public readonly TableColumn aInhaberName;

        /// <summary>
        /// Column object for "bStandard", the last column this constructor creates.
        /// </summary>
        public readonly TableColumn bStandard;

        /// <summary>
        /// Creates the key, marks the table as auto-incrementing, and then builds the nine further
        /// columns in declaration order.
        /// </summary>
        public KreditkarteTable(string alias) : base("kreditkarte", alias)
        {
            this.KredID = new TableColumn(this, "KredID");
            // primaryKey is set only after KredID holds its new column, so the key reference is
            // never null.
            this.primaryKey = KredID;
            // autoInc is set on the table, not on the column; it is assigned once, after the key
            // has been chosen.
            this.autoInc = true;
            this.KreditkartenID = new TableColumn(this, "KreditkartenID");
            this.KredFirmID = new TableColumn(this, "KredFirmID");
            this.aNummer = new TableColumn(this, "aNummer");
            this.Cvv2 = new TableColumn(this, "CVV2");
            this.dateGueltigVon = new TableColumn(this, "dateGueltigVon");
            this.dateGueltigBis = new TableColumn(this, "dateGueltigBis");
            this.aInhaberVName = new TableColumn(this, "aInhaberVName");
            this.aInhaberName = new TableColumn(this, "aInhaberName");
            this.bStandard = new TableColumn(this, "bStandard");
        }
    }

    /// <summary>
    /// Table class for 'kreditkarten'.
    /// </summary>
    public sealed class KreditkartenTable : Table
    {
        /// <summary>
        /// Get the primary key.
        /// </summary>
        public readonly TableColumn KreditkartenID;

        /// <summary>
        /// Creates only the key column, so an instance exposes just KreditkartenID alongside
        /// whatever Table provides.
        /// </summary>
        public KreditkartenTable(string alias) : base("kreditkarten", alias)
        {
            this.KreditkartenID = new TableColumn(this, "KreditkartenID");
            this.primaryKey = KreditkartenID;
            // Marks this single-column table as auto-incrementing, like the other key-only or
            // key-first tables below.
            this.autoInc = true;
        }
    }

    /// <summary>
    /// Table class for 'kreditkartenfirma'.
    /// </summary>
    public sealed class KreditkartenfirmaTable : Table
    {
        /// <summary>
        /// Get the primary key.
        /// </summary>
        public readonly TableColumn KredFirmID;

        /// <summary>
        /// The only non-key column of this table.
        /// </summary>
        public readonly TableColumn aKredName;

        /// <summary>
        /// Builds the key, flags autoInc, then adds aKredName; the steps follow the same order as
        /// the other constructors here.
        /// </summary>
        public KreditkartenfirmaTable(string alias) : base("kreditkartenfirma", alias)
        {
            this.KredFirmID = new TableColumn(this, "KredFirmID");
            this.primaryKey = KredFirmID;
            this.autoInc = true;
            this.aKredName = new TableColumn(this, "aKredName");
        }
    }

    /// <summary>
    /// Table class for 'kstkontozuordnung'.
    /// </summary>
    public sealed class KstkontozuordnungTable : Table
    {
        /// <summary>
        /// Get the primary key.
        /// </summary>
        public readonly TableColumn KostenstelleKontoID;

        /// <summary>
        /// Shares its column name with no other class in this schema; it sits beside SachKontoID as
        /// the two non-key columns created right after the flags.
        /// </summary>
        public readonly TableColumn KostenstelleID;

        /// <summary>
        /// Column object for "SachKontoID", created directly after KostenstelleID.
        /// </summary>
        public readonly TableColumn SachKontoID;

        /// <summary>
        /// First of the twenty fp-prefixed columns; each is a plain TableColumn whose string equals
        /// its field name.
        /// </summary>
        public readonly TableColumn fpPlanVorjahr;

        public readonly TableColumn fpPlanGesamt;

        public readonly TableColumn fpPlanaktJahr;

        public readonly TableColumn fpSaldo2Vorjahr;

        public readonly TableColumn fpUmsatzSollFolgeperiode;

        public readonly TableColumn fpUmsatzHabenFolgeperiode;

        public readonly TableColumn fpUmsatzSollLMVorjahr;

        public readonly TableColumn fpUmsatzHabenLMVorjahr;

        public readonly TableColumn fpUmsatzSollJahr;

        public readonly TableColumn fpUmsatzHabenJahr;

        public readonly TableColumn fpUmsatzSollVorjahr;

        public readonly TableColumn fpUmsatzHabenVorjahr;

        public readonly TableColumn fpUmsatzSollAktPeriode;

        public readonly TableColumn fpUmsatzHabenAktPeriode;

        public readonly TableColumn fpUmsatzHabenGesamt;

        /// <summary>
        /// The Soll/Haben pairs are not kept in a strict order: for Gesamt the Haben column is
        /// declared and created before the Soll column, the reverse of the neighbouring pairs.
        /// </summary>
        public readonly TableColumn fpUmsatzSollGesamt;

        /// <summary>
        /// Column object for "fpEroeffnungsWert", created between the Gesamt pair and the
        /// Vorperiode pair.
        /// </summary>
        public readonly TableColumn fpEroeffnungsWert;

        public readonly TableColumn fpUmsatzSollVorperiode;

        public readonly TableColumn fpUmsatzHabenVorperiode;

        /// <summary>
        /// Creates the key, flags autoInc, then builds the other twenty-two columns; field
        /// declarations and creation calls follow the same sequence.
        /// </summary>
        public KstkontozuordnungTable(string alias) : base("kstkontozuordnung", alias)
        {
            this.KostenstelleKontoID = new TableColumn(this, "KostenstelleKontoID");
            // Stores the freshly created key column in primaryKey, so later reads of either name
            // return the same object.
            this.primaryKey = KostenstelleKontoID;
            this.autoInc = true;
            this.KostenstelleID = new TableColumn(this, "KostenstelleID");
            this.SachKontoID = new TableColumn(this, "SachKontoID");
            this.fpPlanVorjahr = new TableColumn(this, "fpPlanVorjahr");
            this.fpPlanGesamt = new TableColumn(this, "fpPlanGesamt");
            this.fpPlanaktJahr = new TableColumn(this, "fpPlanaktJahr");
            this.fpSaldo2Vorjahr = new TableColumn(this, "fpSaldo2Vorjahr");
            this.fpUmsatzSollFolgeperiode = new TableColumn(this, "fpUmsatzSollFolgeperiode");
            this.fpUmsatzHabenFolgeperiode = new TableColumn(this, "fpUmsatzHabenFolgeperiode");
            this.fpUmsatzSollLMVorjahr = new TableColumn(this, "fpUmsatzSollLMVorjahr");
            this.fpUmsatzHabenLMVorjahr = new TableColumn(this, "fpUmsatzHabenLMVorjahr");
            this.fpUmsatzSollJahr = new TableColumn(this, "fpUmsatzSollJahr");
            this.fpUmsatzHabenJahr = new TableColumn(this, "fpUmsatzHabenJahr");
            this.fpUmsatzSollVorjahr = new TableColumn(this, "fpUmsatzSollVorjahr");
            this.fpUmsatzHabenVorjahr = new TableColumn(this, "fpUmsatzHabenVorjahr");
            this.fpUmsatzSollAktPeriode = new TableColumn(this, "fpUmsatzSollAktPeriode");
            this.fpUmsatzHabenAktPeriode = new TableColumn(this, "fpUmsatzHabenAktPeriode");
            this.fpUmsatzHabenGesamt = new TableColumn(this, "fpUmsatzHabenGesamt");
            this.fpUmsatzSollGesamt = new TableColumn(this, "fpUmsatzSollGesamt");
            this.fpEroeffnungsWert = new TableColumn(this, "fpEroeffnungsWert");
            this.fpUmsatzSollVorperiode = new TableColumn(this, "fpUmsatzSollVorperiode");
            // Last column created for this table.
            this.fpUmsatzHabenVorperiode = new TableColumn(this, "fpUmsatzHabenVorperiode");
        }
    }
    /// <summary>
    /// Table class for 'kunden'.
    /// </summary>
    public sealed class KundenTable : Table
    {

        /// <summary>
        /// Get the primary key.
        /// </summary>
        /// <value>
        /// Kunden.
        /// </value>
        public readonly TableColumn KundenID;

        /// <summary>
        /// Column object for "AnschriftID", the first column created after the key and autoInc
        /// steps.
        /// </summary>
        public readonly TableColumn AnschriftID;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn BoniID;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn KontoID;

        /// <summary>
        /// Get the Nummer.
        /// </summary>
        /// <value>
        /// Kunden.
        /// </value>
        public readonly TableColumn Nummer;

        /// <summary>
        /// Column object for "eTyp"; its string matches the field name exactly.
        /// </summary>
        public readonly TableColumn eTyp;

        public readonly TableColumn eStatus;

        public readonly TableColumn eLieferantenTyp;

        public readonly TableColumn eZahlungsart;

        public readonly TableColumn eRechnungsSchnelldruck;

        /// <summary>
        /// Column object for "Angebotsfrist"; one of three consecutive columns whose strings equal
        /// their field names.
        /// </summary>
        public readonly TableColumn Angebotsfrist;

        public readonly TableColumn Auftragsbestaetigungsfrist;

        /// <summary>
        /// Column object for "Lieferzeit", created just before Preisliste.
        /// </summary>
        public readonly TableColumn Lieferzeit;

        /// <summary>
        /// Get the preisliste.
        /// </summary>
        /// <value>
        /// Kunden.
        /// </value>
        public readonly TableColumn Preisliste;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn WaehrungID;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn LieferbedingungID;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn KreditkartenID;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn BankverbindungenID;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn KstTraeID;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn KstStID;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn ZBedID;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn TransportartID;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn VerkaufsgebietID;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn MahnStufeID;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn KundenLieferantenID;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn ZahlungAnID;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn LieferungAnID;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn BetreuerID;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn KundenZuschussID;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn TourID;

        /// <summary>
        /// Column object for "eMehrwertsteuerBerechnungsart"; it is created between TourID and
        /// aABC, matching its declaration position.
        /// </summary>
        public readonly TableColumn eMehrwertsteuerBerechnungsart;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn aABC;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn aNotizen;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn aFakturaNotizen;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn aVersandInfo;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn aMatchCode;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn aWeb;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn aEmail;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn aMobil;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn aMobilVorw;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn aTelefon;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn aTelefonVorw;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn aFax;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn aFaxVorw;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn aFirm1;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn aFirm2;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn bDirektlieferung;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn bNurKomplettlieferung;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn aVersicherung;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn aEigeneNummer;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn DatevNr;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn Ust;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn aSteuernr;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn bMahnsperre;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn bLiefersperre;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn bLiefersperreLimit;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn bAuftragssperre;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn dateLtzZahlung;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn dateLtzMahnung;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn Kulanztage1;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn Kulanztage2;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn Kulanztage3;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn MahnRhythmus;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn LieferMahnSt;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn VersionHash;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn bDatevAusgelagert;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn bKeinePreiseSpeichern;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn bArchiv;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn aVDADateiPrefix;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn aVDATransferOrdner;

        /// <summary>
        /// The digits belong to the column name itself: the constructor passes
        /// "bVDA4913Einstellung" unchanged.
        /// </summary>
        public readonly TableColumn bVDA4913Einstellung;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn eSteuerregelung;

        /// <summary>
        /// Column object for "eSteuerzahlerTyp", created directly after eSteuerregelung.
        /// </summary>
        public readonly TableColumn eSteuerzahlerTyp;

        /// <summary>
        /// Column object for "eUStIDArt"; the string matches the field name, including its mixed
        /// case.
        /// </summary>
        public readonly TableColumn eUStIDArt;

        public readonly TableColumn eSteuerNrArt;

        /// <summary>
        /// One of three similarly named columns created in sequence: bQStGewinnBefreit,
        /// bQStMwStBefreit and bQStGwStBefreit.
        /// </summary>
        public readonly TableColumn bQStGewinnBefreit;

        public readonly TableColumn bQStMwStBefreit;

        /// <summary>
        /// Kunden.
        /// </summary>
        public readonly TableColumn bQStGwStBefreit;

        /// <summary>
        /// Last column created for this table, after the three bQSt columns.
        /// </summary>
        public readonly TableColumn StSchlID;

        /// <summary>
        /// Create an instance of class KundenTable.
        /// </summary>
        public KundenTable(string alias) : base("kunden", alias)
        {
            // The key is created first so that the very next statement can hand the same object to
            // primaryKey.
            this.KundenID = new TableColumn(this, "KundenID");
            this.primaryKey = KundenID;
            // Marks the table auto-incrementing before any of the other seventy-odd columns are
            // created.
            this.autoInc = true;
            this.AnschriftID = new TableColumn(this, "AnschriftID");
            this.BoniID = new TableColumn(this, "BoniID");
            this.KontoID = new TableColumn(this, "KontoID");
            this.Nummer = new TableColumn(this, "Nummer");
            this.eTyp = new TableColumn(this, "eTyp");
            this.eStatus = new TableColumn(this, "eStatus");
            this.eLieferantenTyp = new TableColumn(this, "eLieferantenTyp");
            this.eZahlungsart = new TableColumn(this, "eZahlungsart");
            this.eRechnungsSchnelldruck = new TableColumn(this, "eRechnungsSchnelldruck");
            this.Angebotsfrist = new TableColumn(this, "Angebotsfrist");
            this.Auftragsbestaetigungsfrist = new TableColumn(this, "Auftragsbestaetigungsfrist");
            this.Lieferzeit = new TableColumn(this, "Lieferzeit");
            // The Preisliste field receives the lowercase string "preisliste"; the string, not the
            // field name, names the column.
            this.Preisliste = new TableColumn(this, "preisliste");
            this.WaehrungID = new TableColumn(this, "WaehrungID");
            this.LieferbedingungID = new TableColumn(this, "LieferbedingungID");
            // Same column name as the key of KreditkartenTable and a column of KreditkarteTable;
            // no link between the classes is declared here.
            this.KreditkartenID = new TableColumn(this, "KreditkartenID");
            this.BankverbindungenID = new TableColumn(this, "BankverbindungenID");
            this.KstTraeID = new TableColumn(this, "KstTraeID");
            this.KstStID = new TableColumn(this, "KstStID");
            this.ZBedID = new TableColumn(this, "ZBedID");
            this.TransportartID = new TableColumn(this, "TransportartID");
            this.VerkaufsgebietID = new TableColumn(this, "VerkaufsgebietID");
            this.MahnStufeID = new TableColumn(this, "MahnStufeID");
            this.KundenLieferantenID = new TableColumn(this, "KundenLieferantenID");
            this.ZahlungAnID = new TableColumn(this, "ZahlungAnID");
            this.LieferungAnID = new TableColumn(this, "LieferungAnID");
            this.BetreuerID = new TableColumn(this, "BetreuerID");
            this.KundenZuschussID = new TableColumn(this, "KundenZuschussID");
            this.TourID = new TableColumn(this, "TourID");
            this.eMehrwertsteuerBerechnungsart = new TableColumn(this, "eMehrwertsteuerBerechnungsart");
            this.aABC = new TableColumn(this, "aABC");
            this.aNotizen = new TableColumn(this, "aNotizen");
            this.aFakturaNotizen = new TableColumn(this, "aFakturaNotizen");
            this.aVersandInfo = new TableColumn(this, "aVersandInfo");
            this.aMatchCode = new TableColumn(this, "aMatchCode");
            this.aWeb = new TableColumn(this, "aWeb");
            this.aEmail = new TableColumn(this, "aEmail");
            this.aMobil = new TableColumn(this, "aMobil");
            this.aMobilVorw = new TableColumn(this, "aMobilVorw");
            this.aTelefon = new TableColumn(this, "aTelefon");
            this.aTelefonVorw = new TableColumn(this, "aTelefonVorw");
            this.aFax = new TableColumn(this, "aFax");
            this.aFaxVorw = new TableColumn(this, "aFaxVorw");
            this.aFirm1 = new TableColumn(this, "aFirm1");
            this.aFirm2 = new TableColumn(this, "aFirm2");
            this.bDirektlieferung = new TableColumn(this, "bDirektlieferung");
            this.bNurKomplettlieferung = new TableColumn(this, "bNurKomplettlieferung");
            this.aVersicherung = new TableColumn(this, "aVersicherung");
            this.aEigeneNummer = new TableColumn(this, "aEigeneNummer");
            this.DatevNr = new TableColumn(this, "DatevNr");
            // The field is named Ust but the column string is the uppercase "UST".
            this.Ust = new TableColumn(this, "UST");
            this.aSteuernr = new TableColumn(this, "aSteuernr");
            this.bMahnsperre = new TableColumn(this, "bMahnsperre");
            this.bLiefersperre = new TableColumn(this, "bLiefersperre");
            this.bLiefersperreLimit = new TableColumn(this, "bLiefersperreLimit");
            this.bAuftragssperre = new TableColumn(this, "bAuftragssperre");
            this.dateLtzZahlung = new TableColumn(this, "dateLtzZahlung");
            this.dateLtzMahnung = new TableColumn(this, "dateLtzMahnung");
            this.Kulanztage1 = new TableColumn(this, "Kulanztage1");
            this.Kulanztage2 = new TableColumn(this, "Kulanztage2");
            this.Kulanztage3 = new TableColumn(this, "Kulanztage3");
            this.MahnRhythmus = new TableColumn(this, "MahnRhythmus");
            this.LieferMahnSt = new TableColumn(this, "LieferMahnSt");
            // A column named "VersionHash" also appears in KundenartikelstammTable; each class
            // creates its own separate TableColumn for it.
            this.VersionHash = new TableColumn(this, "VersionHash");
            this.bDatevAusgelagert = new TableColumn(this, "bDatevAusgelagert");
            this.bKeinePreiseSpeichern = new TableColumn(this, "bKeinePreiseSpeichern");
            this.bArchiv = new TableColumn(this, "bArchiv");
            this.aVDADateiPrefix = new TableColumn(this, "aVDADateiPrefix");
            this.aVDATransferOrdner = new TableColumn(this, "aVDATransferOrdner");
            this.bVDA4913Einstellung = new TableColumn(this, "bVDA4913Einstellung");
            this.eSteuerregelung = new TableColumn(this, "eSteuerregelung");
            this.eSteuerzahlerTyp = new TableColumn(this, "eSteuerzahlerTyp");
            this.eUStIDArt = new TableColumn(this, "eUStIDArt");
            this.eSteuerNrArt = new TableColumn(this, "eSteuerNrArt");
            this.bQStGewinnBefreit = new TableColumn(this, "bQStGewinnBefreit");
            this.bQStMwStBefreit = new TableColumn(this, "bQStMwStBefreit");
            this.bQStGwStBefreit = new TableColumn(this, "bQStGwStBefreit");
            // Final column created; the constructor finishes with every readonly field assigned.
            this.StSchlID = new TableColumn(this, "StSchlID");
        }
    }

    /// <summary>
    /// Table class for 'kunden_bilder'.
    /// </summary>
    public sealed class KundenBilderTable : Table
    {
        /// <summary>
        /// Key column of this table; the constructor stores it in primaryKey and sets autoInc.
        /// </summary>
        public readonly TableColumn BildID;

        /// <summary>
        /// Shares its name with the key of KundenTable; the join condition is left to the code that
        /// uses both classes.
        /// </summary>
        public readonly TableColumn KundenID;

        /// <summary>
        /// The field BlobBild is capitalised, but the string passed is "blobBild".
        /// </summary>
        public readonly TableColumn BlobBild;

        /// <summary>
        /// Builds a three-column table: key, then KundenID, then the blob column.
        /// </summary>
        public KundenBilderTable(string alias) : base("kunden_bilder", alias)
        {
            this.BildID = new TableColumn(this, "BildID");
            this.primaryKey = BildID;
            this.autoInc = true;
            this.KundenID = new TableColumn(this, "KundenID");
            // The string "blobBild" differs from the field name only in its first letter.
            this.BlobBild = new TableColumn(this, "blobBild");
        }
    }

    /// <summary>
    /// Table class for 'kundenartikelstamm'.
    /// </summary>
    public sealed class KundenartikelstammTable : Table
    {
        /// <summary>
        /// Key column; the constructor assigns it to primaryKey right after creating it.
        /// </summary>
        public readonly TableColumn KundenartikelStammID;

        /// <summary>
        /// Column object for "VariantenID", the first column created after the key and flag.
        /// </summary>
        public readonly TableColumn VariantenID;

        /// <summary>
        /// Same column name as the key of KundenTable, with no declared relation between the
        /// classes.
        /// </summary>
        public readonly TableColumn KundenID;

        public readonly TableColumn aNummer;

        public readonly TableColumn aBez1;

        public readonly TableColumn aBez2;

        public readonly TableColumn bVorschlagen;

        /// <summary>
        /// Separate from the "VersionHash" column object of KundenTable, even though the strings
        /// are equal.
        /// </summary>
        public readonly TableColumn VersionHash;

        public readonly TableColumn bVerkaufKonsignation;

        public readonly TableColumn bEinkaufKonsignation;

        /// <summary>
        /// Creates the key, flags autoInc, then nine further columns in declaration order.
        /// </summary>
        public KundenartikelstammTable(string alias) : base("kundenartikelstamm", alias)
        {
            this.KundenartikelStammID = new TableColumn(this, "KundenartikelStammID");
            this.primaryKey = KundenartikelStammID;
            this.autoInc = true;
            this.VariantenID = new TableColumn(this, "VariantenID");
            this.KundenID = new TableColumn(this, "KundenID");
            this.aNummer = new TableColumn(this, "aNummer");
            this.aBez1 = new TableColumn(this, "aBez1");
            this.aBez2 = new TableColumn(this, "aBez2");
            this.bVorschlagen = new TableColumn(this, "bVorschlagen");
            this.VersionHash = new TableColumn(this, "VersionHash");
            this.bVerkaufKonsignation = new TableColumn(this, "bVerkaufKonsignation");
            // Last column created for this table.
            this.bEinkaufKonsignation = new TableColumn(this, "bEinkaufKonsignation");
        }
    }

    /// <summary>
    /// Table class for 'kundendokumente'.
    /// </summary>
    public sealed class KundendokumenteTable : Table
    {
        /// <summary>
        /// Key column; the field is named Id, while the string passed is the uppercase "ID".
        /// </summary>
        public readonly TableColumn Id;

        /// <summary>
        /// The field is mixed case but the string passed is the uppercase "DOKUMENTENID".
        /// </summary>
        public readonly TableColumn DokumentenID;

        public readonly TableColumn aPfad;

        public readonly TableColumn aDateiname;

        public readonly TableColumn aVerzeichnis;

        public readonly TableColumn aTyp;

        public readonly TableColumn dateErstellt;

        public readonly TableColumn dateGeaendert;

        public readonly TableColumn fpGroesse;

        public readonly TableColumn bMove;

        public readonly TableColumn aQuelle;

        public readonly TableColumn aBeschreibung;

        public readonly TableColumn dateRunat;

        public readonly TableColumn dateRunto;

        /// <summary>
        /// From this field on the strings switch back to mixed case: "aZielVerzeichnis", "aPcName"
        /// and "aUser" are passed as written, while the fourteen columns before them use
        /// all-uppercase strings.
        /// </summary>
        public readonly TableColumn aZielVerzeichnis;

        public readonly TableColumn aPcName;

        public readonly TableColumn aUser;

        /// <summary>
        /// Builds seventeen columns: the key, thirteen more with uppercase strings, and three with
        /// mixed-case strings.
        /// </summary>
        public KundendokumenteTable(string alias) : base("kundendokumente", alias)
        {
            this.Id = new TableColumn(this, "ID");
            // primaryKey receives the column built from "ID", so it refers to the same object as
            // the Id field.
            this.primaryKey = Id;
            // autoInc is set after the key is chosen, as in the other auto-incrementing tables
            // here.
            this.autoInc = true;
            this.DokumentenID = new TableColumn(this, "DOKUMENTENID");
            this.aPfad = new TableColumn(this, "APFAD");
            this.aDateiname = new TableColumn(this, "ADATEINAME");
            this.aVerzeichnis = new TableColumn(this, "AVERZEICHNIS");
            this.aTyp = new TableColumn(this, "ATYP");
            this.dateErstellt = new TableColumn(this, "DATEERSTELLT");
            this.dateGeaendert = new TableColumn(this, "DATEGEAENDERT");
            this.fpGroesse = new TableColumn(this, "FPGROESSE");
            this.bMove = new TableColumn(this, "BMOVE");
            this.aQuelle = new TableColumn(this, "AQUELLE");
            this.aBeschreibung = new TableColumn(this, "ABESCHREIBUNG");
            this.dateRunat = new TableColumn(this, "DATERUNAT");
            this.dateRunto = new TableColumn(this, "DATERUNTO");
            // First column whose string keeps its field name's mixed case; match column names
            // against the string, not against the surrounding uppercase pattern.
            this.aZielVerzeichnis = new TableColumn(this, "aZielVerzeichnis");
            this.aPcName = new TableColumn(this, "aPcName");
            // Final column created; every readonly field of this class is assigned by this point.
            this.aUser = new TableColumn(this, "aUser");
        }
    }
}
